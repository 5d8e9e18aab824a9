using Xamarin.Forms;
namespace TallaVan.Icons
{
public class account_convert : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public account_convert()
{
	Source = "resource://TallaVan.Assets.Svg.account-convert.svg?assembly=TallaVan";
}
}
}

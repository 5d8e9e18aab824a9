using Xamarin.Forms;
namespace TallaVan.Icons
{
public class account_circle : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public account_circle()
{
	Source = "resource://TallaVan.Assets.Svg.account-circle.svg?assembly=TallaVan";
}
}
}

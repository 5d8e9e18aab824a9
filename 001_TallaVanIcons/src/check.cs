using Xamarin.Forms;
namespace TallaVan.Icons
{
public class check : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public check()
{
	Source = "resource://TallaVan.Assets.Svg.check.svg?assembly=TallaVan";
}
}
}

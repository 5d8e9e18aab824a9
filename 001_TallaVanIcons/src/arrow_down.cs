using Xamarin.Forms;
namespace TallaVan.Icons
{
public class arrow_down : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public arrow_down()
{
	Source = "resource://TallaVan.Assets.Svg.arrow-down.svg?assembly=TallaVan";
}
}
}

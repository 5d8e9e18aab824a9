using Xamarin.Forms;
namespace TallaVan.Icons
{
public class flash : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public flash()
{
	Source = "resource://TallaVan.Assets.Svg.flash.svg?assembly=TallaVan";
}
}
}

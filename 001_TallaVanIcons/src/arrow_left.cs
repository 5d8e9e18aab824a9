using Xamarin.Forms;
namespace TallaVan.Icons
{
public class arrow_left : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public arrow_left()
{
	Source = "resource://TallaVan.Assets.Svg.arrow-left.svg?assembly=TallaVan";
}
}
}

using Xamarin.Forms;
namespace TallaVan.Icons
{
public class magnify : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public magnify()
{
	Source = "resource://TallaVan.Assets.Svg.magnify.svg?assembly=TallaVan";
}
}
}

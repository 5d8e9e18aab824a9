using Xamarin.Forms;
namespace TallaVan.Icons
{
public class pin : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public pin()
{
	Source = "resource://TallaVan.Assets.Svg.pin.svg?assembly=TallaVan";
}
}
}

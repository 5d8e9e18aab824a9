using Xamarin.Forms;
namespace TallaVan.Icons
{
public class camera : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public camera()
{
	Source = "resource://TallaVan.Assets.Svg.camera.svg?assembly=TallaVan";
}
}
}

/*
 * Shows the embedded camera-wireless SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class camera_wireless : TallaVan.Base.IconBase
{
public camera_wireless()
{
	Source = "resource://TallaVan.Assets.Svg.camera-wireless.svg?assembly=TallaVan";
}
}
}

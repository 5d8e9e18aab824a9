/*
 * Shows the embedded camera-wireless-outline SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class camera_wireless_outline : TallaVan.Base.IconBase
{
public camera_wireless_outline()
{
	Source = "resource://TallaVan.Assets.Svg.camera-wireless-outline.svg?assembly=TallaVan";
}
}
}

/*
 * Shows the embedded camera-outline SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class camera_outline : TallaVan.Base.IconBase
{
public camera_outline()
{
	Source = "resource://TallaVan.Assets.Svg.camera-outline.svg?assembly=TallaVan";
}
}
}

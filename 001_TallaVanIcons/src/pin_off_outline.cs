/*
 * Shows the embedded pin-off-outline SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class pin_off_outline : TallaVan.Base.IconBase
{
public pin_off_outline()
{
	Source = "resource://TallaVan.Assets.Svg.pin-off-outline.svg?assembly=TallaVan";
}
}
}

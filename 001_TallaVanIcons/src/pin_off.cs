/*
 * Shows the embedded pin-off SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class pin_off : TallaVan.Base.IconBase
{
public pin_off()
{
	Source = "resource://TallaVan.Assets.Svg.pin-off.svg?assembly=TallaVan";
}
}
}

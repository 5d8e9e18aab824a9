/*
 * Shows the embedded flash-off SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class flash_off : TallaVan.Base.IconBase
{
public flash_off()
{
	Source = "resource://TallaVan.Assets.Svg.flash-off.svg?assembly=TallaVan";
}
}
}

/*
 * Shows the embedded flash-auto SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class flash_auto : TallaVan.Base.IconBase
{
public flash_auto()
{
	Source = "resource://TallaVan.Assets.Svg.flash-auto.svg?assembly=TallaVan";
}
}
}

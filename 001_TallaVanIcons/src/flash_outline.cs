/*
 * Shows the embedded flash-outline SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class flash_outline : TallaVan.Base.IconBase
{
public flash_outline()
{
	Source = "resource://TallaVan.Assets.Svg.flash-outline.svg?assembly=TallaVan";
}
}
}

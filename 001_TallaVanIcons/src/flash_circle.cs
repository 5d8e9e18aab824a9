/*
 * Shows the embedded flash-circle SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class flash_circle : TallaVan.Base.IconBase
{
public flash_circle()
{
	Source = "resource://TallaVan.Assets.Svg.flash-circle.svg?assembly=TallaVan";
}
}
}

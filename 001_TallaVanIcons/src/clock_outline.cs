/*
 * Shows the embedded clock-outline SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class clock_outline : TallaVan.Base.IconBase
{
public clock_outline()
{
	Source = "resource://TallaVan.Assets.Svg.clock-outline.svg?assembly=TallaVan";
}
}
}

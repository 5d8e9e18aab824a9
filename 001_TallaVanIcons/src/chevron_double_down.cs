/*
 * Shows the embedded chevron-double-down SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class chevron_double_down : TallaVan.Base.IconBase
{
public chevron_double_down()
{
	Source = "resource://TallaVan.Assets.Svg.chevron-double-down.svg?assembly=TallaVan";
}
}
}

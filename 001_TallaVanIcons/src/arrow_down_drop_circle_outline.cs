/*
 * Shows the embedded arrow-down-drop-circle-outline SVG resource using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class arrow_down_drop_circle_outline : TallaVan.Base.IconBase
{
public arrow_down_drop_circle_outline()
{
	Source = "resource://TallaVan.Assets.Svg.arrow-down-drop-circle-outline.svg?assembly=TallaVan";
}
}
}

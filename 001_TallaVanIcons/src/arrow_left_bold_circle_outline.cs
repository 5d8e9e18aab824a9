/*
 * Shows the embedded arrow-left-bold-circle-outline SVG resource using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class arrow_left_bold_circle_outline : TallaVan.Base.IconBase
{
public arrow_left_bold_circle_outline()
{
	Source = "resource://TallaVan.Assets.Svg.arrow-left-bold-circle-outline.svg?assembly=TallaVan";
}
}
}

/*
 * Shows the embedded check-circle-outline SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class check_circle_outline : TallaVan.Base.IconBase
{
public check_circle_outline()
{
	Source = "resource://TallaVan.Assets.Svg.check-circle-outline.svg?assembly=TallaVan";
}
}
}

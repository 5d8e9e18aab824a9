/*
 * Shows the embedded stop-circle-outline SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class stop_circle_outline : TallaVan.Base.IconBase
{
public stop_circle_outline()
{
	Source = "resource://TallaVan.Assets.Svg.stop-circle-outline.svg?assembly=TallaVan";
}
}
}

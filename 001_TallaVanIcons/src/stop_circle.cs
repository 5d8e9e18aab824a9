/*
 * Shows the embedded stop-circle SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class stop_circle : TallaVan.Base.IconBase
{
public stop_circle()
{
	Source = "resource://TallaVan.Assets.Svg.stop-circle.svg?assembly=TallaVan";
}
}
}

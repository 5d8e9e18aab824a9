/*
 * Shows the embedded map-marker SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class map_marker : TallaVan.Base.IconBase
{
public map_marker()
{
	Source = "resource://TallaVan.Assets.Svg.map-marker.svg?assembly=TallaVan";
}
}
}

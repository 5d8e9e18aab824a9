/*
 * Shows the embedded play-circle-outline SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class play_circle_outline : TallaVan.Base.IconBase
{
public play_circle_outline()
{
	Source = "resource://TallaVan.Assets.Svg.play-circle-outline.svg?assembly=TallaVan";
}
}
}

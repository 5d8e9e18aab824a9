/*
 * Shows the embedded play-circle SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class play_circle : TallaVan.Base.IconBase
{
public play_circle()
{
	Source = "resource://TallaVan.Assets.Svg.play-circle.svg?assembly=TallaVan";
}
}
}

/*
 * Shows the embedded minus-circle-outline SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class minus_circle_outline : TallaVan.Base.IconBase
{
public minus_circle_outline()
{
	Source = "resource://TallaVan.Assets.Svg.minus-circle-outline.svg?assembly=TallaVan";
}
}
}

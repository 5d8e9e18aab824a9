/*
 * Shows the embedded minus-circle SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class minus_circle : TallaVan.Base.IconBase
{
public minus_circle()
{
	Source = "resource://TallaVan.Assets.Svg.minus-circle.svg?assembly=TallaVan";
}
}
}

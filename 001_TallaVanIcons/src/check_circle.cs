/*
 * Shows the embedded check-circle SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class check_circle : TallaVan.Base.IconBase
{
public check_circle()
{
	Source = "resource://TallaVan.Assets.Svg.check-circle.svg?assembly=TallaVan";
}
}
}

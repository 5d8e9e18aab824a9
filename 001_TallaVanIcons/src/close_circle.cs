/*
 * Shows the embedded close-circle SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class close_circle : TallaVan.Base.IconBase
{
public close_circle()
{
	Source = "resource://TallaVan.Assets.Svg.close-circle.svg?assembly=TallaVan";
}
}
}

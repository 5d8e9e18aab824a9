/*
 * Shows the embedded checkbox-marked-circle SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class checkbox_marked_circle : TallaVan.Base.IconBase
{
public checkbox_marked_circle()
{
	Source = "resource://TallaVan.Assets.Svg.checkbox-marked-circle.svg?assembly=TallaVan";
}
}
}

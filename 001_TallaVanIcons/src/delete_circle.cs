/*
 * Shows the embedded delete-circle SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class delete_circle : TallaVan.Base.IconBase
{
public delete_circle()
{
	Source = "resource://TallaVan.Assets.Svg.delete-circle.svg?assembly=TallaVan";
}
}
}

/*
 * Shows the embedded delete-outline SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class delete_outline : TallaVan.Base.IconBase
{
public delete_outline()
{
	Source = "resource://TallaVan.Assets.Svg.delete-outline.svg?assembly=TallaVan";
}
}
}

/*
 * Shows the embedded wrench-outline SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class wrench_outline : TallaVan.Base.IconBase
{
public wrench_outline()
{
	Source = "resource://TallaVan.Assets.Svg.wrench-outline.svg?assembly=TallaVan";
}
}
}

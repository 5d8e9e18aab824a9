/*
 * Shows the embedded dots-horizontal SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class dots_horizontal : TallaVan.Base.IconBase
{
public dots_horizontal()
{
	Source = "resource://TallaVan.Assets.Svg.dots-horizontal.svg?assembly=TallaVan";
}
}
}

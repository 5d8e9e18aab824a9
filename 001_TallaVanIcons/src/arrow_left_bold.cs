/*
 * Shows the embedded arrow-left-bold SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class arrow_left_bold : TallaVan.Base.IconBase
{
public arrow_left_bold()
{
	Source = "resource://TallaVan.Assets.Svg.arrow-left-bold.svg?assembly=TallaVan";
}
}
}

/*
 * Shows the embedded information-outline SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class information_outline : TallaVan.Base.IconBase
{
public information_outline()
{
	Source = "resource://TallaVan.Assets.Svg.information-outline.svg?assembly=TallaVan";
}
}
}

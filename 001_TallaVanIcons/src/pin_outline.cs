/*
 * Shows the embedded pin-outline SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class pin_outline : TallaVan.Base.IconBase
{
public pin_outline()
{
	Source = "resource://TallaVan.Assets.Svg.pin-outline.svg?assembly=TallaVan";
}
}
}

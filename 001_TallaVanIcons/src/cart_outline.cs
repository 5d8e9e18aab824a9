/*
 * Shows the embedded cart-outline SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class cart_outline : TallaVan.Base.IconBase
{
public cart_outline()
{
	Source = "resource://TallaVan.Assets.Svg.cart-outline.svg?assembly=TallaVan";
}
}
}

/*
 * Shows the embedded cellphone-iphone SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class cellphone_iphone : TallaVan.Base.IconBase
{
public cellphone_iphone()
{
	Source = "resource://TallaVan.Assets.Svg.cellphone-iphone.svg?assembly=TallaVan";
}
}
}

/*
 * Shows the embedded information-variant SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class information_variant : TallaVan.Base.IconBase
{
public information_variant()
{
	Source = "resource://TallaVan.Assets.Svg.information-variant.svg?assembly=TallaVan";
}
}
}

/*
 * Shows the embedded cards-outline SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class cards_outline : TallaVan.Base.IconBase
{
public cards_outline()
{
	Source = "resource://TallaVan.Assets.Svg.cards-outline.svg?assembly=TallaVan";
}
}
}

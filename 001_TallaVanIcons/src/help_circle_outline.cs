/*
 * Shows the embedded help-circle-outline SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class help_circle_outline : TallaVan.Base.IconBase
{
public help_circle_outline()
{
	Source = "resource://TallaVan.Assets.Svg.help-circle-outline.svg?assembly=TallaVan";
}
}
}

/*
 * Shows the embedded help-circle SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class help_circle : TallaVan.Base.IconBase
{
public help_circle()
{
	Source = "resource://TallaVan.Assets.Svg.help-circle.svg?assembly=TallaVan";
}
}
}

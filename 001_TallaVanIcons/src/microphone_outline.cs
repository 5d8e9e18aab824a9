/*
 * Shows the embedded microphone-outline SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class microphone_outline : TallaVan.Base.IconBase
{
public microphone_outline()
{
	Source = "resource://TallaVan.Assets.Svg.microphone-outline.svg?assembly=TallaVan";
}
}
}

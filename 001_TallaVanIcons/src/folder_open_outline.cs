/*
 * Shows the embedded folder-open-outline SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class folder_open_outline : TallaVan.Base.IconBase
{
public folder_open_outline()
{
	Source = "resource://TallaVan.Assets.Svg.folder-open-outline.svg?assembly=TallaVan";
}
}
}

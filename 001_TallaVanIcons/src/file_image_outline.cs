/*
 * Shows the embedded file-image-outline SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class file_image_outline : TallaVan.Base.IconBase
{
public file_image_outline()
{
	Source = "resource://TallaVan.Assets.Svg.file-image-outline.svg?assembly=TallaVan";
}
}
}

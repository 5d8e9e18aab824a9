/*
 * Shows the embedded file-image SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class file_image : TallaVan.Base.IconBase
{
public file_image()
{
	Source = "resource://TallaVan.Assets.Svg.file-image.svg?assembly=TallaVan";
}
}
}

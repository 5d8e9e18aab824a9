/*
 * Shows the embedded file-pdf-outline SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class file_pdf_outline : TallaVan.Base.IconBase
{
public file_pdf_outline()
{
	Source = "resource://TallaVan.Assets.Svg.file-pdf-outline.svg?assembly=TallaVan";
}
}
}

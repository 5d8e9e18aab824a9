/*
 * Shows the embedded file-pdf SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class file_pdf : TallaVan.Base.IconBase
{
public file_pdf()
{
	Source = "resource://TallaVan.Assets.Svg.file-pdf.svg?assembly=TallaVan";
}
}
}

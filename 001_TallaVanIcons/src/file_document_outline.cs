/*
 * Shows the embedded file-document-outline SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class file_document_outline : TallaVan.Base.IconBase
{
public file_document_outline()
{
	Source = "resource://TallaVan.Assets.Svg.file-document-outline.svg?assembly=TallaVan";
}
}
}

/*
 * Shows the embedded content-save SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class content_save : TallaVan.Base.IconBase
{
public content_save()
{
	Source = "resource://TallaVan.Assets.Svg.content-save.svg?assembly=TallaVan";
}
}
}

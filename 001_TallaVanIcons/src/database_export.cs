/*
 * Shows the embedded database-export SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class database_export : TallaVan.Base.IconBase
{
public database_export()
{
	Source = "resource://TallaVan.Assets.Svg.database-export.svg?assembly=TallaVan";
}
}
}

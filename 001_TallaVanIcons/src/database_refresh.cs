/*
 * Shows the embedded database-refresh SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class database_refresh : TallaVan.Base.IconBase
{
public database_refresh()
{
	Source = "resource://TallaVan.Assets.Svg.database-refresh.svg?assembly=TallaVan";
}
}
}

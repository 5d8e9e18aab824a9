/*
 * Shows the embedded database-search SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class database_search : TallaVan.Base.IconBase
{
public database_search()
{
	Source = "resource://TallaVan.Assets.Svg.database-search.svg?assembly=TallaVan";
}
}
}

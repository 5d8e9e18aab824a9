/*
 * Shows the embedded database-check SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class database_check : TallaVan.Base.IconBase
{
public database_check()
{
	Source = "resource://TallaVan.Assets.Svg.database-check.svg?assembly=TallaVan";
}
}
}

/*
 * Shows the embedded server-network SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class server_network : TallaVan.Base.IconBase
{
public server_network()
{
	Source = "resource://TallaVan.Assets.Svg.server-network.svg?assembly=TallaVan";
}
}
}

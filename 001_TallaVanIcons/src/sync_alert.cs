/*
 * Shows the embedded sync-alert SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class sync_alert : TallaVan.Base.IconBase
{
public sync_alert()
{
	Source = "resource://TallaVan.Assets.Svg.sync-alert.svg?assembly=TallaVan";
}
}
}

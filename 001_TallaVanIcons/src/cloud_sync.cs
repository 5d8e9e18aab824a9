/*
 * Shows the embedded cloud-sync SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class cloud_sync : TallaVan.Base.IconBase
{
public cloud_sync()
{
	Source = "resource://TallaVan.Assets.Svg.cloud-sync.svg?assembly=TallaVan";
}
}
}

/*
 * Shows the embedded cloud-check SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class cloud_check : TallaVan.Base.IconBase
{
public cloud_check()
{
	Source = "resource://TallaVan.Assets.Svg.cloud-check.svg?assembly=TallaVan";
}
}
}

/*
 * Shows the embedded lock-clock SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class lock_clock : TallaVan.Base.IconBase
{
public lock_clock()
{
	Source = "resource://TallaVan.Assets.Svg.lock-clock.svg?assembly=TallaVan";
}
}
}

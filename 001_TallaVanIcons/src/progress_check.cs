/*
 * Shows the embedded progress-check SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class progress_check : TallaVan.Base.IconBase
{
public progress_check()
{
	Source = "resource://TallaVan.Assets.Svg.progress-check.svg?assembly=TallaVan";
}
}
}

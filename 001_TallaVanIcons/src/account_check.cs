/*
 * Shows the embedded account-check SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class account_check : TallaVan.Base.IconBase
{
public account_check()
{
	Source = "resource://TallaVan.Assets.Svg.account-check.svg?assembly=TallaVan";
}
}
}

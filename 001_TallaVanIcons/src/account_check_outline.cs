/*
 * Shows the embedded account-check-outline SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class account_check_outline : TallaVan.Base.IconBase
{
public account_check_outline()
{
	Source = "resource://TallaVan.Assets.Svg.account-check-outline.svg?assembly=TallaVan";
}
}
}

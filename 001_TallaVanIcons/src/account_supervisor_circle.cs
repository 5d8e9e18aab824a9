/*
 * Shows the embedded account-supervisor-circle SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class account_supervisor_circle : TallaVan.Base.IconBase
{
public account_supervisor_circle()
{
	Source = "resource://TallaVan.Assets.Svg.account-supervisor-circle.svg?assembly=TallaVan";
}
}
}

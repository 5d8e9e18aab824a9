/*
 * Shows the embedded cellphone-key SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class cellphone_key : TallaVan.Base.IconBase
{
public cellphone_key()
{
	Source = "resource://TallaVan.Assets.Svg.cellphone-key.svg?assembly=TallaVan";
}
}
}

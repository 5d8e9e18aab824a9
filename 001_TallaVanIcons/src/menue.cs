/*
 * Shows the embedded menu SVG (not "menue") using IconBase's sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class menue : TallaVan.Base.IconBase
{
public menue()
{
	Source = "resource://TallaVan.Assets.Svg.menu.svg?assembly=TallaVan";
}
}
}

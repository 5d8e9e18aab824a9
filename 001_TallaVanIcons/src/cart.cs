using Xamarin.Forms;
namespace TallaVan.Icons
{
public class cart : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public cart()
{
	Source = "resource://TallaVan.Assets.Svg.cart.svg?assembly=TallaVan";
}
}
}

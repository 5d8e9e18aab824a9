using Xamarin.Forms;
namespace TallaVan.Icons
{
public class cards : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public cards()
{
	Source = "resource://TallaVan.Assets.Svg.cards.svg?assembly=TallaVan";
}
}
}

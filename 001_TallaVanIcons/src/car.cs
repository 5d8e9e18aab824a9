using Xamarin.Forms;
namespace TallaVan.Icons
{
public class car : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public car()
{
	Source = "resource://TallaVan.Assets.Svg.car.svg?assembly=TallaVan";
}
}
}

using Xamarin.Forms;
namespace TallaVan.Icons
{
public class timer : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public timer()
{
	Source = "resource://TallaVan.Assets.Svg.timer.svg?assembly=TallaVan";
}
}
}

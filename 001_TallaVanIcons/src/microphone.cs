using Xamarin.Forms;
namespace TallaVan.Icons
{
public class microphone : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public microphone()
{
	Source = "resource://TallaVan.Assets.Svg.microphone.svg?assembly=TallaVan";
}
}
}

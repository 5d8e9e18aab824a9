using Xamarin.Forms;
namespace TallaVan.Icons
{
public class restart : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public restart()
{
	Source = "resource://TallaVan.Assets.Svg.restart.svg?assembly=TallaVan";
}
}
}

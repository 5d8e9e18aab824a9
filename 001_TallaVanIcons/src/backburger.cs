using Xamarin.Forms;
namespace TallaVan.Icons
{
public class backburger : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public backburger()
{
	Source = "resource://TallaVan.Assets.Svg.backburger.svg?assembly=TallaVan";
}
}
}

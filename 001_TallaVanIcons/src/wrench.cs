using Xamarin.Forms;
namespace TallaVan.Icons
{
public class wrench : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public wrench()
{
	Source = "resource://TallaVan.Assets.Svg.wrench.svg?assembly=TallaVan";
}
}
}

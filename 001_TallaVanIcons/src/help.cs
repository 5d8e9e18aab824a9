using Xamarin.Forms;
namespace TallaVan.Icons
{
public class help : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public help()
{
	Source = "resource://TallaVan.Assets.Svg.help.svg?assembly=TallaVan";
}
}
}

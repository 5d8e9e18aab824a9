using Xamarin.Forms;
namespace TallaVan.Icons
{
public class web : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public web()
{
	Source = "resource://TallaVan.Assets.Svg.web.svg?assembly=TallaVan";
}
}
}

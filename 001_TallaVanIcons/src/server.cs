using Xamarin.Forms;
namespace TallaVan.Icons
{
public class server : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public server()
{
	Source = "resource://TallaVan.Assets.Svg.server.svg?assembly=TallaVan";
}
}
}

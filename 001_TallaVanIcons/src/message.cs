using Xamarin.Forms;
namespace TallaVan.Icons
{
public class message : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public message()
{
	Source = "resource://TallaVan.Assets.Svg.message.svg?assembly=TallaVan";
}
}
}

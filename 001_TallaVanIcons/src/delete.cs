using Xamarin.Forms;
namespace TallaVan.Icons
{
public class delete : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public delete()
{
	Source = "resource://TallaVan.Assets.Svg.delete.svg?assembly=TallaVan";
}
}
}

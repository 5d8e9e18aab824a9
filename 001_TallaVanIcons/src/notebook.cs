using Xamarin.Forms;
namespace TallaVan.Icons
{
public class notebook : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public notebook()
{
	Source = "resource://TallaVan.Assets.Svg.notebook.svg?assembly=TallaVan";
}
}
}

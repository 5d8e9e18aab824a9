using Xamarin.Forms;
namespace TallaVan.Icons
{
public class undo : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public undo()
{
	Source = "resource://TallaVan.Assets.Svg.undo.svg?assembly=TallaVan";
}
}
}

using Xamarin.Forms;
namespace TallaVan.Icons
{
public class coffee : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public coffee()
{
	Source = "resource://TallaVan.Assets.Svg.coffee.svg?assembly=TallaVan";
}
}
}

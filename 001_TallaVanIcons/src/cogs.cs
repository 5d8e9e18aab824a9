using Xamarin.Forms;
namespace TallaVan.Icons
{
public class cogs : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public cogs()
{
	Source = "resource://TallaVan.Assets.Svg.cogs.svg?assembly=TallaVan";
}
}
}

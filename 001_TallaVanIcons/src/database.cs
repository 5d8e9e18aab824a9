using Xamarin.Forms;
namespace TallaVan.Icons
{
public class database : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public database()
{
	Source = "resource://TallaVan.Assets.Svg.database.svg?assembly=TallaVan";
}
}
}

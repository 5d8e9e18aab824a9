using Xamarin.Forms;
namespace TallaVan.Icons
{
public class sync : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public sync()
{
	Source = "resource://TallaVan.Assets.Svg.sync.svg?assembly=TallaVan";
}
}
}

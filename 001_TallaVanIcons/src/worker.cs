using Xamarin.Forms;
namespace TallaVan.Icons
{
public class worker : TallaVan.Base.IconBase
{
/// <summary>
/// Loads the embedded SVG from the TallaVan assembly's Assets.Svg folder.
/// </summary>
public worker()
{
	Source = "resource://TallaVan.Assets.Svg.worker.svg?assembly=TallaVan";
}
}
}

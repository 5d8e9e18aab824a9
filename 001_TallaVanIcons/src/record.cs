/*
 * Shows the embedded record SVG; the class name uses the @ prefix.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class @record : TallaVan.Base.IconBase
{
public @record()
{
	Source = "resource://TallaVan.Assets.Svg.record.svg?assembly=TallaVan";
}
}
}

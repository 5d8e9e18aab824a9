/*
 * Shows the embedded weather-lightning-rainy SVG using IconBase's tint and sizing.
 */
using Xamarin.Forms;
namespace TallaVan.Icons
{
public class weather_lightning_rainy : TallaVan.Base.IconBase
{
public weather_lightning_rainy()
{
	Source = "resource://TallaVan.Assets.Svg.weather-lightning-rainy.svg?assembly=TallaVan";
}
}
}

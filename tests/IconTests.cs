using System.Linq;
using FFImageLoading.Transformations;
using PhotoApp.Host;
using Xunit;

namespace PhotoApp.Tests
{
    public class IconTests
    {
        public IconTests()
        {
            Phone.Init();
        }

        private static string Tint(TallaVan.Base.IconBase icon) => icon.Transformations.OfType<TintTransformation>().SingleOrDefault()?.HexColor;

        [Fact]
        public void IconLoadsItsOwnSvgTintsAndSizes()
        {
            Phone.MainThread.Invoke(() =>
            {
                var icon = new TallaVan.Icons.menue();
                Assert.Contains("<svg", icon.SvgData);
                Assert.Equal("#000000", Tint(icon));

                icon.IconColor = "#FF0000";
                Assert.Equal("#FF0000", Tint(icon));
                icon.IconColor = null;
                Assert.Empty(icon.Transformations);

                // The phone is Android at density 2.625, a high-density display: without an HQ size
                // the low-quality size is doubled on load, and reloading does not double it again.
                icon.LQSize = 12;
                icon.ReloadImage();
                icon.ReloadImage();
                Assert.Equal(24, icon.WidthRequest);
                Assert.Equal(24, icon.HeightRequest);

                var copy = new TallaVan.Icons.check { IconColor = "#00FF00" };
                copy.UpdatePropertys(icon);
                Assert.Equal(icon.Source, copy.Source);
                Assert.Null(copy.IconColor);
                Assert.Empty(copy.Transformations);
                Assert.Equal(24, copy.WidthRequest);

                // With both sizes set, the high-density display takes the HQ size, halved on Android.
                copy.HQSize = 40;
                copy.ReloadImage();
                Assert.Equal(20, copy.WidthRequest);
            });
        }

        [Fact]
        public void EveryIconFindsItsResource()
        {
            Phone.MainThread.Invoke(() =>
            {
                var icons = typeof(TallaVan.Base.IconBase).Assembly.GetTypes().Where(t => t.Namespace == "TallaVan.Icons");
                foreach (var type in icons)
                {
                    var icon = (TallaVan.Base.IconBase)System.Activator.CreateInstance(type);
                    Assert.Contains("<svg", icon.SvgData);
                    // Each icon loads the SVG of its own name (menue loads menu.svg).
                    string name = type.Name == "menue" ? "menu" : type.Name.Replace('_', '-');
                    Assert.Contains(".Svg." + name + ".svg", icon.Source);
                }
            });
        }
    }
}

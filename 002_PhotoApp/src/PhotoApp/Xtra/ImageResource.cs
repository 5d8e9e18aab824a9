using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PhotoApp.Xtra
{
    /// <summary>
    /// XAML-Erweiterung für eingebettete Bilder: Source ist der volle Ressourcenname,
    /// z.B. {markup:ImageResource Source=PhotoApp.Assets.Icons.restart.png}.
    /// </summary>
    [ContentProperty(nameof(Source))]
    public class ImageResource : IMarkupExtension
    {
        public string Source { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Source == null)
                return null;
            return ImageSource.FromResource(Source, typeof(ImageResource).Assembly);
        }
    }
}

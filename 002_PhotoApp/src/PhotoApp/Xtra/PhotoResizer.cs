using System;
using CalneVel.Xtra.Imageing;
using SkiaSharp;

namespace PhotoApp.Xtra
{
    /// <summary>
    /// Scales an image to fit into width x height, keeping its aspect and never enlarging it, and
    /// encodes it as JPEG. Null when the data is no image.
    /// </summary>
    public class PhotoResizer : IPhotoResizer
    {
        public byte[] ResizeImage(byte[] imageData, float width, float height, int quality)
        {
            using (SKBitmap original = SKBitmap.Decode(imageData))
            {
                if (original == null)
                    return null;
                float scale = Math.Min(1f, Math.Min(width / original.Width, height / original.Height));
                var info = new SKImageInfo(Math.Max(1, (int)(original.Width * scale)), Math.Max(1, (int)(original.Height * scale)));
                using (SKBitmap resized = original.Resize(info, SKFilterQuality.Medium))
                using (SKImage image = SKImage.FromBitmap(resized))
                using (SKData data = image.Encode(SKEncodedImageFormat.Jpeg, quality))
                    return data.ToArray();
            }
        }
    }

    public class AppVersionAndBuild : IAppVersionAndBuild
    {
        public string GetVersionNumber() => typeof(App).Assembly.GetName().Version.ToString();
    }
}

/*
 * Writes an image and a thumbnail into a directory under names built from the current time in
 * ticks, and returns both paths. On iOS the bytes first pass through the registered image editor
 * service with the given orientation, and the result replaces the image. The thumbnail comes from
 * the photo resizer service. When the resizer returns null, the full image is written as the
 * thumbnail.
 */
using CalneVel.Xtra.Imageing;
using System;
using System.IO;
using Xamarin.Forms;

namespace CalneVel.Xtra.Imageing
{
    public static class FileHelper
    {

        /// <summary>
        /// Speichert ein Bild und ein verkleinertes Thumbname
        /// </summary>
        public static void SaveImageWithThumb(string baseSaveDir, byte[] image, out string imageFilePath, out string thumbFilePath, int? image_orientation = null, int thumbnailsize = 1024)
        {
            // Both names share this id; for example, id 123 gives 123.jpg and 123_thumbnail.jpg.
            string fileid = DateTime.Now.Ticks.ToString();

            string imageFileName = Path.Combine(baseSaveDir, fileid + ".jpg");
            string thumbFileName = Path.Combine(baseSaveDir, fileid + "_thumbnail.jpg");
            

            if (Device.RuntimePlatform == Device.iOS)
            {
                using (MemoryStream originalStream = new MemoryStream(image))
                {
                    originalStream.Position = 0;
                    var adjustedStream = DependencyService.Get<IImageEditorDependencyService>()
                            .ChangeOrientation(originalStream, image_orientation);
                    adjustedStream.Position = 0;
                    byte[] temp = new byte[adjustedStream.Length];
                    int read = 0;
                    // Read may return fewer bytes than requested, so the loop continues from
                    // offset read until the whole length has been copied.
                    while (read < adjustedStream.Length)
                    {
                        read += adjustedStream.Read(temp, read, Convert.ToInt32(adjustedStream.Length) - read);
                    }
                    image = temp;
                }
            }

            // WriteAllBytes replaces an existing file and throws if baseSaveDir does not exist.
            File.WriteAllBytes(imageFileName, image);

            // The resize starts from the already rotated bytes and uses thumbnailsize as both
            // bounds, 1024 by default.
            byte[] thumbData = DependencyService.Get<IPhotoResizer>().ResizeImage(image, thumbnailsize, thumbnailsize, 50);
            if (thumbData != null)
            {
                File.WriteAllBytes(thumbFileName, thumbData);
            }
            else
            {
                File.WriteAllBytes(thumbFileName, image);
            }

            // Only reached after both writes; an exception earlier goes to the caller.
            imageFilePath = imageFileName;
            thumbFilePath = thumbFileName;

        }
    }
}

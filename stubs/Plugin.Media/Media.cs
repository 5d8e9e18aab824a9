// Stand-in for Plugin.Media (CrossMedia, StoreCameraMediaOptions, MediaFile): the phone's camera.
// A capture hands over the next picture of the folder that PHOTOAPP_CAMERA names (*.jpg, *.jpeg,
// *.png in ordinal name order), each picture once per process: the pictures handed over are kept
// in a static set, so the next capture takes the first one by name not yet in it, and a new process
// starts again at the first. Like the phone's camera, it writes the picture as JPEG at
// CompressionQuality (taken as given), scaled to CustomPhotoSize percent when PhotoSize is Custom
// (else at full size), into Pictures below the app data folder, where the app may delete it; none
// left (or no folder) is a cancelled capture (null).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;
using SkiaSharp;

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize { Small, Medium, Large, Full, Custom, MaxWidthHeight }

    public class StoreCameraMediaOptions
    {
        public bool SaveToAlbum { get; set; }
        public bool? AllowCropping { get; set; }
        public int CompressionQuality { get; set; } = 100;
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
        public int CustomPhotoSize { get; set; } = 100;
    }

    public class MediaFile : IDisposable
    {
        private bool _disposed;

        public MediaFile(string path) { Path = path; }

        public string Path { get; }

        public Stream GetStream() => _disposed ? throw new ObjectDisposedException(nameof(MediaFile)) : File.OpenRead(Path);

        public void Dispose() => _disposed = true;
    }

    public interface IMedia
    {
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new CameraFolder();
    }

    /// <summary>The camera: the pictures of the PHOTOAPP_CAMERA folder, each handed over once.</summary>
    public class CameraFolder : IMedia
    {
        private static readonly HashSet<string> Taken = new HashSet<string>();

        /// <summary>The next picture not yet handed over, or null when none is left.</summary>
        public static string NextPicture()
        {
            string folder = Environment.GetEnvironmentVariable("PHOTOAPP_CAMERA");
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return null;
            string[] types = { ".jpg", ".jpeg", ".png" };
            lock (Taken)
            {
                string next = Directory.GetFiles(folder).Select(Path.GetFullPath)
                    .Where(f => types.Contains(Path.GetExtension(f).ToLowerInvariant()) && !Taken.Contains(f))
                    .OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
                if (next != null)
                    Taken.Add(next);
                return next;
            }
        }

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            string picture = NextPicture();
            if (picture == null)
                return Task.FromResult<MediaFile>(null);
            string folder = Directory.CreateDirectory(Path.Combine(Xamarin.Essentials.AppData.Folder, "Pictures")).FullName;
            string copy = Path.Combine(folder, $"IMG_{Guid.NewGuid():N}.jpg");
            using (SKBitmap original = SKBitmap.Decode(picture))
            {
                int percent = options.PhotoSize == PhotoSize.Custom ? options.CustomPhotoSize : 100;
                var info = new SKImageInfo(Math.Max(1, original.Width * percent / 100), Math.Max(1, original.Height * percent / 100));
                using (SKBitmap scaled = original.Resize(info, new SKSamplingOptions(SKFilterMode.Linear)))
                using (SKData data = scaled.Encode(SKEncodedImageFormat.Jpeg, options.CompressionQuality))
                    File.WriteAllBytes(copy, data.ToArray());
            }
            return Task.FromResult(new MediaFile(copy));
        }
    }
}

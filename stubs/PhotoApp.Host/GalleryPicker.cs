// Stand-in for the phone's gallery picker (IMultiMediaPickerService of the platform): a person
// picks every picture of the album folder PHOTOAPP_ALBUM; each comes as a copy with a preview.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CalneVel.Xtra.Imageing;
using PhotoApp.Xtra.GalleryImagePicker;
using Xamarin.Forms;

namespace PhotoApp.Host
{
    public class GalleryPicker : IMultiMediaPickerService
    {
        public event EventHandler<MediaFile> OnMediaPicked;
        public event EventHandler<IList<MediaFile>> OnMediaPickedCompleted;

        public Task<IList<MediaFile>> PickPhotosAsync()
        {
            string album = Environment.GetEnvironmentVariable("PHOTOAPP_ALBUM");
            string temp = Directory.CreateDirectory(Path.Combine(Phone.DataFolder, "picked")).FullName;
            var picked = new List<MediaFile>();
            if (!string.IsNullOrEmpty(album) && Directory.Exists(album))
            {
                foreach (string picture in Directory.GetFiles(album).Where(IsImage).OrderBy(x => x))
                {
                    string name = Guid.NewGuid().ToString("N");
                    var file = new MediaFile
                    {
                        Path = Path.Combine(temp, name + ".jpg"),
                        PreviewPath = Path.Combine(temp, name + "_preview.jpg"),
                        Type = MediaFileType.Image,
                        CreatingDate = File.GetLastWriteTimeUtc(picture)
                    };
                    File.Copy(picture, file.Path);
                    File.WriteAllBytes(file.PreviewPath, DependencyService.Get<IPhotoResizer>().ResizeImage(File.ReadAllBytes(picture), 256, 256, 50) ?? File.ReadAllBytes(picture));
                    picked.Add(file);
                    OnMediaPicked?.Invoke(this, file);
                }
            }
            OnMediaPickedCompleted?.Invoke(this, picked);
            return Task.FromResult<IList<MediaFile>>(picked);
        }

        public Task<IList<MediaFile>> PickVideosAsync() => Task.FromResult<IList<MediaFile>>(new List<MediaFile>());

        public void Clean()
        {
            string temp = Path.Combine(Phone.DataFolder, "picked");
            if (Directory.Exists(temp))
                Directory.Delete(temp, true);
        }

        private static bool IsImage(string path)
        {
            string ext = Path.GetExtension(path).ToLowerInvariant();
            return ext == ".jpg" || ext == ".jpeg" || ext == ".png";
        }
    }
}

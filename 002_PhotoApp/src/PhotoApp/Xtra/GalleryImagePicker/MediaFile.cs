/*
 * Plain data holder for one media item, with its preview path, full path, type and creation date.
 */
using System;

namespace PhotoApp.Xtra.GalleryImagePicker
{
    public class MediaFile
    {
        public string PreviewPath { get; set; }


        public string Path { get; set; }


        public MediaFileType Type { get; set; }


        public DateTime CreatingDate { get; set; }
    }
}

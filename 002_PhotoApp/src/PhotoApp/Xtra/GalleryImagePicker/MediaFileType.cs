/*
 * Kind of a picked media file: an image or a video.
 */
namespace PhotoApp.Xtra.GalleryImagePicker
{
    public enum MediaFileType
    {
        Image,
        Video
    }
}

/*
 * Contract that resizes image bytes to a given width, height and quality.
 */
namespace CalneVel.Xtra.Imageing
{
    public interface IPhotoResizer
    {
        byte[] ResizeImage(byte[] imageData, float width, float height, int quality);
    }
}

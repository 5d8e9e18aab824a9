/*
 * Selects which camera to use: the rear one or the front one.
 */
namespace PhotoApp.Control.Camera
{
    public enum CameraOptions
    {
        Rear, Front
    }
}

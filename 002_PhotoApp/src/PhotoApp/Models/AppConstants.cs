namespace PhotoApp.Models
{
    public static class AppConstants
    {
        /// <summary>
        /// Log file in the cache directory.
        /// </summary>
        public const string LOGFILENAME = "PhotoApp.log.txt";

        /// <summary>
        /// Device ident of the demo mode.
        /// </summary>
        public const string DEMODEVICE_ID = "00000000-0000-0000-0000-00000000de70";

        /// <summary>
        /// On the demo device the upload is only simulated.
        /// </summary>
        public const bool DISABLE_UPLOAD_ON_DEMO = true;

        public static readonly CameraOption STDCAMERAOPTIONS = new CameraOption
        {
            SaveToAlbum = false,
            Cropping = false,
            Compression = 25,
            CustomPhotoSize = 100,
            PhotoSize = Plugin.Media.Abstractions.PhotoSize.Custom
        };

        public static readonly ImageEditorSettings STDIMAGEEDITOR = new ImageEditorSettings
        {
            SaveToAlbum = false
        };
    }

    /// <summary>
    /// Camera settings of the Info screen, handed to the camera as StoreCameraMediaOptions.
    /// </summary>
    public class CameraOption
    {
        public bool SaveToAlbum { get; set; }
        public bool Cropping { get; set; }
        public int Compression { get; set; }
        public int CustomPhotoSize { get; set; }
        public Plugin.Media.Abstractions.PhotoSize PhotoSize { get; set; }
    }

    public class ImageEditorSettings
    {
        public bool SaveToAlbum { get; set; }
    }

    /// <summary>
    /// Entry of the photo size picker.
    /// </summary>
    public class PhotoSize
    {
        public string Name { get; set; }
        public int Value { get; set; }
    }

    /// <summary>
    /// Entry of the compression picker.
    /// </summary>
    public class PhotoCompression
    {
        public string Name { get; set; }
        public int Value { get; set; }
    }
}

/*
 * Wraps a camera control (cam) so its captures are saved under the app cache directory, with
 * thumbnail size taken from settings and thumbnails downsampled to the view size on iOS only.
 * Dispose releases the camera and clears cam and Content.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using CalneVel.Control.Camera;
using Plugin.Media.Abstractions;
using PhotoApp.Xtra.Storage;

namespace PhotoApp.View
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PhotoCameraView : ContentView
    {
        /// <summary>
        /// A new Guid per instance, exposed as text through IDString.
        /// </summary>
        Guid ID { get; set; } = Guid.NewGuid();
        public string IDString { get => ID.ToString(); }

		public PhotoCameraView()
		{
            InitializeComponent();

            cam.BaseSaveDir = FileSystem.CacheDirectory;
            cam.ThumbnailSize = AppSettings.NewCameraThumbnailSize;
            if (Device.RuntimePlatform == Device.iOS)
            {
                cam.ThumbnailDownsampleToViewSize = true;
            }
            else
            {
                cam.ThumbnailDownsampleToViewSize = false;
            }
        }

        public void ResetCameraView()
        {
            // Dispose sets cam to null, so a reset after Dispose does nothing.
            cam?.ResetCameraView();
        }

        public void Dispose()
        {
            cam.Dispose();
            cam = null;
            Content = null;
        }
    }
}

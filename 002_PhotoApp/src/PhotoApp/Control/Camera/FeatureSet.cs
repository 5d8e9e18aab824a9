using Xamarin.Forms;

namespace PhotoApp.Control.Camera
{
    /// <summary>
    /// Camera capabilities of the whole device, as opposed to one CameraDescription per camera.
    /// </summary>
    public class FeatureSet
    {

        /// <summary>
        /// Geräte hat Frontkamera
        /// </summary>
        public bool HasFrontCamera { get; set; }

        /// <summary>
        /// Geräte hat Rückkamera
        /// </summary>
        public bool HasRearCamera { get; set; }


        /// <summary>
        /// Geräte bzw. Kamera hat Blitzlicht 
        /// </summary>
        public bool HasFlashLight { get; set; }

        /// <summary>
        /// Zoomemöglichkeit der Frontkamera
        /// </summary>
        public bool FrontCameraHasZoom { get; set; }

        /// <summary>
        /// Zoomemöglichkeit der Rückkamera
        /// </summary>
        public bool RearCameraHasZoom { get; set; }

        /// <summary>
        /// Belichtungsautomatik (AELock) wird unterstützt, anders als iOS gibt es im Android keinen AELock - 
        /// der Versuch den AELock zu setzen führt bei Android zum Kameraabsturz - derzeit sollte der AE-Button daher für Android-Geräte nicht angezeigt werden. 
        /// </summary>
        public bool CameraSupportsAELock { get; set; }
    }
}

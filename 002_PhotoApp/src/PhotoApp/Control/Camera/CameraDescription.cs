namespace PhotoApp.Control.Camera
{
    /// <summary>
    /// Describes a single camera. Description may name the opposite facing, so the facing should be
    /// read from the flags.
    /// </summary>
    public class CameraDescription
    {
        /// <summary>
        /// Handelt es sich um die Frontkamera
        /// </summary>
        public bool IsFrontCamera { get; set; }


        /// <summary>
        /// handelt es sich um die Rückkamera
        /// </summary>
        public bool IsRearCamera { get; set; }


        /// <summary>
        /// Richtung unbbekannt
        /// </summary>
        public bool FacingUnknown { get; set; }


        /// <summary>
        /// Beschreibung der Kamera (kann bei Frontkamera bereits Rückkamera sein bzw. umgekehrt)
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        ///  Kamera hat Blitzlicht 
        /// </summary>
        public bool HasFlashLight { get; set; }


        /// <summary>
        /// maximaler Zoom
        /// </summary>
        public float MaxZoom { get; set; }


        /// <summary>
        /// Belichtungsautomatik (AELock) wird diese Kamera unterstützt, anders als iOS gibt es im Android keinen AELock - 
        /// der Versuch den AELock zu setzen führt bei Android zum Kameraabsturz - derzeit sollte der AE-Button daher für Android-Geräte nicht angezeigt werden. 
        /// </summary>
        public bool CameraSupportsAELock { get; set; }
    }
}

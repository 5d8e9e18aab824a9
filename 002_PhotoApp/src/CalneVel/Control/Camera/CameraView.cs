

/*
 * A Xamarin.Forms view that stores camera settings and relays camera actions as events and
 * commands, without doing any camera work itself. Each public method only raises its matching
 * event, or runs its assigned Command if one is set. A capture has two halves: StartGrabPicture
 * announces the request, and EndGrabPicture later hands over the picture bytes and orientation.
 * Setting WithFlash raises OnFlashChangedEvent.
 */
using Xamarin.Forms;


namespace CalneVel.Control.Camera
{
    public class CameraView : ContentView
    {

        private Command cameraClick;
        private Command cameraToggle;
        private Command cameraClear;
        private Command flashToggle;
        /// <summary>
        /// Both zoom limits default to 1, and nothing in this class reads or clamps them.
        /// </summary>
        public int DeviceMaxCamaraZoom { get; set; }=1;
        public int DeviceMinCameraZoom { get; set; }=1;


        /// <summary>
        /// WithFlash is assigned through its setter, but no handler can be subscribed yet during
        /// construction, so its change event fires to nobody here.
        /// </summary>
        public CameraView(string cameraID, int compression, bool withFlash)
        {
            CameraID = cameraID;
            WithFlash = withFlash;
            CompressionQuality = compression;
        }
        public delegate void PictureGrabbedEventArgs(byte[] picture,int orientation);
        public event PictureGrabbedEventArgs PictureGrabbed;
        public delegate void GrabPictureEventArgs(int orientationAngle);
        public event GrabPictureEventArgs GrabPicture;
        public delegate void ToggleCameraEventArgs();
        public event ToggleCameraEventArgs ToggleCameraEvent;
        public delegate void ToggleFlashEventArgs();
        public event ToggleFlashEventArgs ToggleFlashEvent;
        public delegate void FlashDetected(bool hasFlash);
        public event FlashDetected FlashDetectedEvent;
        public void OnFlashDetected(bool hasFlash)
        {
            FlashDetectedEvent?.Invoke(hasFlash);
        }
        public Command CameraClear
        {
            get
            {
                return this.cameraClear;
            }

            set
            {
               this. cameraClear = value;
            }
        }

        public Command CameraToggle
        {
            get
            {
                return this.cameraToggle;
            }

            set
            {
                this.cameraToggle = value;
            }
        }

        public Command CameraClick
        {
            get
            {
                return this.cameraClick;
            }

            set
            {
                this.cameraClick = value;
            }
        }
        public void DoStartToggleiOSCamera()
        {
            ToggleCameraEvent?.Invoke();
        }
        public void DoStartToggleiOSCFlash()
        {
            ToggleFlashEvent?.Invoke();
        }



        public delegate void ZoomChangedEventArgs(double zoomfactor);
        public event ZoomChangedEventArgs ZoomChanged;

        public void ZoomChange(double zoomfactor)
        {
            ZoomChanged?.Invoke(zoomfactor);
        }
        /// <summary>
        /// Handlers of GrabPicture run before the CameraClick command, so subscribers see the
        /// request first; the angle is passed to both, as the command parameter for the second.
        /// </summary>
        public void StartGrabPicture(int orientationAngle)
        {
            GrabPicture?.Invoke(orientationAngle);
            CameraClick?.Execute(orientationAngle);
        }

        /// <summary>
        /// Delivers the captured bytes to PictureGrabbed subscribers; if none are attached the
        /// picture is dropped.
        /// </summary>
        public void EndGrabPicture(byte[] picture,int orientation)
        {
            PictureGrabbed?.Invoke(picture,orientation);
        }

        public void DoClearPhysicalCamera()
        {
            // Runs the assigned clear command with a null parameter; does nothing when CameraClear
            // is unset.
            this.CameraClear?.Execute(null);
        }
       
        public string CameraID { get; set; }

        bool _withFlash { get; set; }
        public bool WithFlash
        {
            get
            {
                return _withFlash;
            }
            set
            {
                _withFlash = value;
                // Fires on every assignment, even when the value is unchanged, and passes the
                // newly stored value.
                OnFlashChangedEvent?.Invoke(this.WithFlash);
            }
        }
        public delegate void WithFlashChanged(bool hasFlash);
        public event WithFlashChanged OnFlashChangedEvent;
        public int CompressionQuality { get; set; }
    }
}

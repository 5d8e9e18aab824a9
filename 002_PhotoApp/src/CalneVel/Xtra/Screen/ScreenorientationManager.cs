/*
 * Shared relay for screen orientation. ChangeScreenorientation raises Scrennorientationrequest,
 * and InvokeSreenorientationChanged raises DisplayOrientationChanged. No orientation is stored,
 * and each call does nothing when no handler is attached.
 */
namespace CalneVel.Xtra.Screen
{
    public class ScreenorientationManager
    {
        public ScreenorientationManager() { }

        public delegate void SreenorientationrequestEventHandler(Screenorientation orientation);
        public event SreenorientationrequestEventHandler Scrennorientationrequest;

        public delegate void SreenorientationChangedEventHandler(Screenorientation orientation);
        public event SreenorientationChangedEventHandler DisplayOrientationChanged;

        /// <summary>
        /// Current returns this instance, but the public constructor still allows separate
        /// instances whose events are not shared.
        /// </summary>
        private static readonly ScreenorientationManager _instance = new ScreenorientationManager();

        public static ScreenorientationManager Current
        {
            get
            {
                return _instance;
            }
        }

        public void ChangeScreenorientation(Screenorientation orientation) {
            Scrennorientationrequest?.Invoke(orientation);
        }

        public void InvokeSreenorientationChanged(Screenorientation orientation)
        {
            DisplayOrientationChanged?.Invoke(orientation);
        }
    }
}

/*
 * Extends the Xamarin.Forms Entry so that outside code can learn the width and height it receives
 * from each layout pass.
 */
using Xamarin.Forms;

namespace CalneVel.Control.Input
{
    public class CleanEntry : Entry
    {
        public delegate void OnSizeAllocatedEventHandler(double width, double height);
        public event OnSizeAllocatedEventHandler SizeAllocated;
     
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // The event fires only after the base layout has run, and it is skipped when no
            // handler is attached.
            if(SizeAllocated != null)
                SizeAllocated(width, height);
        }
        
    }
}

/*
 * Subclasses the Xamarin.Forms Picker and adds no members of its own.
 */
using Xamarin.Forms;

namespace CalneVel.Control.Input
{
    public class CleanPicker : Picker
    {
    }
}

/*
 * Subclasses the Xamarin.Forms TimePicker and adds no members of its own.
 */
using Xamarin.Forms;

namespace CalneVel.Control.Input
{
    public class CleanTimePicker : TimePicker
    {

    }
}

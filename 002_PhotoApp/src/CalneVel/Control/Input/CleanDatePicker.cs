/*
 * Subclasses the Xamarin.Forms DatePicker and adds no members of its own.
 */
using Xamarin.Forms;

namespace CalneVel.Control.Input
{
    public class CleanDatePicker : DatePicker
    {
    }
}

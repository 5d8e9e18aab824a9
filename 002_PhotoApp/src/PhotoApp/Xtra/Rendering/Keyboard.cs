/*
 * Declares a class with only an empty parameterless constructor and no fields, properties or
 * behavior.
 */
namespace PhotoApp.Xtra.Rendering
{
    public  class Keyboard
    {
        public Keyboard()
        {
        }
    }
}

/*
 * Page transition styles: right on top, left from back, or none.
 */
namespace CalneVel.Navigation
{
    public enum TransitionDirection
    {
        RightOnTop,
        LeftFromBack,
        None
    }
}

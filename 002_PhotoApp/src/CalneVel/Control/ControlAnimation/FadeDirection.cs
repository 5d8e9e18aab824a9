/*
 * Two fade orders: out then in, or in then out.
 */
namespace CalneVel.Control.ControlAnimation
{
    public enum FadeDirection
    {
        OutIn,
        InOut,
    }
}

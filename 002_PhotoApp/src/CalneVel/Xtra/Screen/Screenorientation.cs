/*
 * Screen orientation choices: full sensor, landscape, or portrait.
 */
namespace CalneVel.Xtra.Screen
{
    public enum Screenorientation
    {
        FullSensor, Landscape, Portrait
    }
}

/*
 * Sound player states: none, playing, stopped, or recording.
 */
namespace PhotoApp.Models
{
    public enum Soundplayerstate
    {
        None,
        Playing,
        Stopped,
        Recording
    }
}

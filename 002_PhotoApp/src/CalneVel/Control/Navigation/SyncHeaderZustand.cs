/*
 * Sync header states: syncing, offline, done, or none.
 */
namespace CalneVel.Control.Navigation
{
    public enum SyncHeaderZustand
    {
        syncing,
        offline,
        done,
        none
    }
}

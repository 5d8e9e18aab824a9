/*
 * Contract for entries that expose a readable and writable label width.
 */
namespace CalneVel.Control.Input
{
    public interface ILabeledEntry
    {
        double LabelWidth { get; set; }
    }
}

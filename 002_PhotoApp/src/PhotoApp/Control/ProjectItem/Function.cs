/*
 * Eight item functions, from BildNeu through Save, as plain enum values.
 */
namespace PhotoApp.Control.ProjectItem
{
    public enum Function
    {
        BildNeu,
        LoescheVersendeteBilder,
        BilderVersenden,
        Sprachrecord,
        GeoTag,
        Textnotiz,
        Microphone,
        Save
    }
}

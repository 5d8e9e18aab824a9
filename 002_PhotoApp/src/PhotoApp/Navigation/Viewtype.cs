/*
 * Identifies the app's views, such as Willkommen, Projekte, PhotoCamera and ExportFoto, plus a
 * None value.
 */
namespace PhotoApp.Navigation
{
    public enum Viewtype
    {
        None,
        Willkommen,
        Registrierung,
        Projekte,
        ProjektItems,
        About,
        ProjektItemImage,
        ProjektItemVoicenote,
        ProjektItemTextNote,
        SoundPlayer,
        PhotoCamera,
        RegistrierungInfo,
        ExportFoto
    }
}

/*
 * Local item kinds: picture, voice note, or video.
 */
namespace PhotoApp.LocalDatabase.Entry
{
    public enum ProjektItemType
    {
        Picture,
        Voicenote,
        Video
    }
}

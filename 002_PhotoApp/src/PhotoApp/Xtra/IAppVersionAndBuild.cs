/*
 * Contract that returns the app version number as a string.
 */
namespace PhotoApp.Xtra
{
    public interface IAppVersionAndBuild
    {
        string GetVersionNumber();
    }
}

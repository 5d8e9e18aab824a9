using System.IO;
using Xamarin.Essentials;

namespace PhotoApp.LocalDatabase
{
    /// <summary>
    /// The database file in the app's data directory.
    /// </summary>
    public class DataBaseAccess : IDataBaseAccess
    {
        public string DatabasePath() => Path.Combine(FileSystem.AppDataDirectory, "PhotoApp.db");

        public long DatabaseSize()
        {
            var file = new FileInfo(DatabasePath());
            return file.Exists ? file.Length : 0;
        }
    }
}

using System.Threading.Tasks;
using LiteDB;
using ZeitApp.LocalDatabase.Entry;

namespace PhotoApp.LocalDatabase
{
    /// <summary>
    /// Key-value settings of the app in the local database, such as the server's base address.
    /// </summary>
    public class ArchivDataStore
    {
        /// <summary>
        /// Base address of the server's services.
        /// </summary>
        public const string CODEX_BASE_SERVCIES = "CODEX_BASE_SERVCIES";

        private static ILiteCollection<GeneralKonfiguration> Collection => LocalDatabaseFile.Current.GetCollection<GeneralKonfiguration>(nameof(GeneralKonfiguration));

        /// <summary>
        /// Null when nothing is stored under the key.
        /// </summary>
        public Task<string> GetKonfigurationAsync(string key)
        {
            return Task.Run(() => Collection.FindOne(x => x.Key == key)?.Value);
        }

        public Task SetKonfigurationAsync(string key, string value)
        {
            return Task.Run(() =>
            {
                GeneralKonfiguration entry = Collection.FindOne(x => x.Key == key) ?? new GeneralKonfiguration { Key = key };
                entry.Value = value;
                Collection.Upsert(entry);
            });
        }
    }
}

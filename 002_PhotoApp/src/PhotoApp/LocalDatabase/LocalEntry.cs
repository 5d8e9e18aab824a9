using System.Collections.Generic;
using System.Linq;
using LiteDB;
using Xamarin.Forms;

namespace PhotoApp.LocalDatabase
{
    /// <summary>
    /// The app's one LiteDB file at IDataBaseAccess.DatabasePath(), opened once per path and
    /// shared by every store.
    /// </summary>
    public static class LocalDatabaseFile
    {
        private static readonly Dictionary<string, LiteDatabase> _open = new Dictionary<string, LiteDatabase>();

        public static LiteDatabase Current
        {
            get
            {
                string path = DependencyService.Get<IDataBaseAccess>().DatabasePath();
                lock (_open)
                {
                    if (!_open.TryGetValue(path, out LiteDatabase db))
                    {
                        db = new LiteDatabase(path);
                        _open[path] = db;
                    }
                    return db;
                }
            }
        }
    }

    /// <summary>
    /// Stores the entries of one type in a collection named after it.
    /// </summary>
    public class LocalEntry<T>
    {
        private ILiteCollection<T> Collection => LocalDatabaseFile.Current.GetCollection<T>(typeof(T).Name);

        public List<T> ReadAllItems() => Collection.FindAll().ToList();

        public T ReadItem(long id) => Collection.FindById(id);

        public void CreateItem(T entry) => Collection.Upsert(entry);

        public void UpdateItem(T entry) => Collection.Update(entry);

        public bool DeleteItem(long id) => Collection.Delete(id);
    }
}


/*
 * Contract that reports the local database file path and its size.
 */
namespace PhotoApp.LocalDatabase
{
    public interface IDataBaseAccess
    {
        string DatabasePath();

        long DatabaseSize();
    }
}

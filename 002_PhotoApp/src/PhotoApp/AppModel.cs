using CalneVel.Navigation;
using PhotoApp.LocalDatabase.Entry;
using PhotoApp.LocalDatabase.Syncronisation;
using PhotoApp.Navigation;
using PhotoApp.Xtra.GalleryImagePicker;

namespace PhotoApp
{
    /// <summary>
    /// Data shared by every view model: the projects and their items, each kept in step with the
    /// local database.
    /// </summary>
    public class AppModel : CalneVel.Models.AppModel
    {
        public AppModel(Provider<Viewtype> navigation)
        {
            Projekte = new SyncronizedObservableCollection<Projekt>();
            ProjectItems = new SyncronizedObservableCollection<ProjektItem>();
        }

        public SyncronizedObservableCollection<Projekt> Projekte { get; }

        public SyncronizedObservableCollection<ProjektItem> ProjectItems { get; }

        /// <summary>
        /// Gallery picker of the platform, handed in by the host.
        /// </summary>
        public IMultiMediaPickerService MultiMediaPickerService;
    }
}

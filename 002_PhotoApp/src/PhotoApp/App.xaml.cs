using CalneVel.Xtra.Imageing;
using CalneVel.Xtra.Logging;
using PhotoApp.LocalDatabase;
using PhotoApp.Xtra;
using PhotoApp.Xtra.GalleryImagePicker;
using PhotoApp.Xtra.Logging;
using Xamarin.Forms;

namespace PhotoApp
{
    public partial class App : Application
    {
        /// <summary>
        /// Start of the app: the platform hands in its gallery picker.
        /// </summary>
        public App(IMultiMediaPickerService multiMediaPickerService)
        {
            // The loggers of the classes are static fields, so the services are registered
            // before any of them is touched.
            DependencyService.Register<ILogManager, LogManager>();
            DependencyService.Register<IPhotoResizer, PhotoResizer>();
            DependencyService.Register<IDataBaseAccess, DataBaseAccess>();
            DependencyService.Register<IAppVersionAndBuild, AppVersionAndBuild>();

            InitializeComponent();

            MainPage = new MainPage(multiMediaPickerService);
        }
    }
}

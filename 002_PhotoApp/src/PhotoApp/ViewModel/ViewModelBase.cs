using CalneVel.Navigation;
using CalneVel.Xtra.Logging;
using PhotoApp.Navigation;
using Xamarin.Forms;

namespace PhotoApp.ViewModel
{
    /// <summary>
    /// Base of the app's view models: the shared AppModel and the one navigation provider.
    /// </summary>
    public class ViewModelBase : CalneVel.ViewModel.ViewModelBase<Viewtype>
    {
        public ViewModelBase(AppModel appmodel, Provider<Viewtype> navigationprovider)
        {
            Model = appmodel;
            Navigation = navigationprovider;
            Logger = DependencyService.Get<ILogManager>().GetLog(GetType().Name);
        }

        public AppModel Model { get; }

        public Provider<Viewtype> Navigation { get; }

        protected ILogger Logger { get; }
    }
}

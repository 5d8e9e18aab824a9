using System;
using System.Windows.Input;
using CalneVel.Navigation;
using PhotoApp.Models;
using PhotoApp.Navigation;
using PhotoApp.Xtra.Storage;
using Xamarin.Forms;

namespace PhotoApp.ViewModel
{
    /// <summary>
    /// First screen of a device that was never unlocked: register, or use the demo mode.
    /// </summary>
    public class WelcomeViewModel : ViewModelBase
    {
        public override string DisplayTitel => "Willkommen";

        public override bool CanBackstackCall => false;

        public WelcomeViewModel(AppModel appmodel, Provider<Viewtype> navigationprovider) : base(appmodel, navigationprovider)
        {
        }

        public override void OnEnter(Viewtype caller, object param)
        {
            OnPropertyChanged(nameof(RegistraPending));
            base.OnEnter(caller, param);
        }

        /// <summary>
        /// A registration was sent and the device is not unlocked yet: the pending text replaces
        /// the buttons.
        /// </summary>
        public bool RegistraPending => AppSettings.Registrierungszeitpunkt.HasValue && AppSettings.DeviceLicenseState?.Active != true;

        public ICommand RegistrierenCommand => new Command(() => Navigation.ShowView(Viewtype.Registrierung, null, TransitionDirection.RightOnTop));

        /// <summary>
        /// Unlocks the app as the demo device, whose uploads are only simulated.
        /// </summary>
        public ICommand DemoModusCommand => new Command(() =>
        {
            AppSettings.DeviceIdent = Guid.Parse(AppConstants.DEMODEVICE_ID);
            AppSettings.Freischaltezeitpunkt = DateTime.Now;
            Navigation.ShowView(Viewtype.Projekte, null, TransitionDirection.RightOnTop);
        });
    }
}

using System;
using System.Windows.Input;
using CalneVel.Navigation;
using CodexApiClient.Api.Models;
using PhotoApp.Navigation;
using PhotoApp.ServerInterface;
using PhotoApp.Xtra.Storage;
using Xamarin.Forms;

namespace PhotoApp.ViewModel
{
    /// <summary>
    /// Licence information of a registered device. Only an active answer of the server unlocks the
    /// app and opens the projects.
    /// </summary>
    public class RegistrierungInfoViewModel : ViewModelBase
    {
        private RegistrierungStatus _RegistrierungStatus;

        public override string DisplayTitel => "Lizenzinformation";

        public override bool CanBackstackCall => false;

        public RegistrierungInfoViewModel(AppModel appmodel, Provider<Viewtype> navigationprovider) : base(appmodel, navigationprovider)
        {
        }

        /// <summary>
        /// Shows the answer passed in by the registration, else the stored licence state. The
        /// screen is a start screen, so nothing lies behind it.
        /// </summary>
        public override void OnEnter(Viewtype caller, object param)
        {
            RegistrierungStatus = param as RegistrierungStatus ?? AppSettings.DeviceLicenseState;
            Navigation.ClearBackstack();
            base.OnEnter(caller, param);
        }

        public RegistrierungStatus RegistrierungStatus
        {
            get => _RegistrierungStatus;
            private set
            {
                _RegistrierungStatus = value;
                OnPropertyChanged(nameof(RegistrierungStatus));
                OnPropertyChanged(nameof(RegistraPending));
            }
        }

        public bool RegistraPending => RegistrierungStatus != null && !RegistrierungStatus.Active;

        /// <summary>
        /// Asks the server again for this device and stores the answer.
        /// </summary>
        public ICommand ReProofCommand => new Command(async () =>
        {
            Navigation.ShowLoading("Lizenz wird geprüft");
            try
            {
                RegistrierungStatus status = await Server.Lizenzstatus(AppSettings.DeviceIdent);
                AppSettings.DeviceLicenseState = status;
                RegistrierungStatus = status;
                Navigation.HideLoading();
                if (status?.Active == true)
                {
                    AppSettings.Freischaltezeitpunkt = DateTime.Now;
                    Navigation.ShowView(Viewtype.Projekte, null, TransitionDirection.RightOnTop);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Lizenz prüfen ", ex);
                Navigation.HideLoading();
                await Navigation.CreateMessage("Die Lizenz konnte nicht geprüft werden." + Environment.NewLine + ex.Message, "Fehler", "OK");
            }
        });
    }
}

using System;
using System.Text.RegularExpressions;
using CalneVel.Navigation;
using CodexApiClient.Api.Models;
using PhotoApp.Navigation;
using PhotoApp.ServerInterface;
using PhotoApp.Xtra.Storage;
using Xamarin.Forms;

namespace PhotoApp.ViewModel
{
    /// <summary>
    /// Registration form: Firma, Ort and E-Mail are sent with the device id; the server's answer
    /// is stored as the device's licence state.
    /// </summary>
    public class RegistraViewModel : ViewModelBase
    {
        public override string DisplayTitel => "Registrierung";

        public RegistraViewModel(AppModel appmodel, Provider<Viewtype> navigationprovider) : base(appmodel, navigationprovider)
        {
            RegistraCommand = new Command(RegistraCommandFired, () => CanRegistraCommand);
            Registrierung.PropertyChanged += (s, e) =>
            {
                OnPropertyChanged(nameof(CanRegistraCommand));
                RegistraCommand.ChangeCanExecute();
            };
        }

        public Registrierung Registrierung { get; } = new Registrierung();

        /// <summary>
        /// All fields filled and the mail looks like an address.
        /// </summary>
        public bool CanRegistraCommand => !string.IsNullOrWhiteSpace(Registrierung.Firma) && !string.IsNullOrWhiteSpace(Registrierung.Ort)
            && Registrierung.Mail != null && Regex.IsMatch(Registrierung.Mail.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        public Command RegistraCommand { get; }

        /// <summary>
        /// A server error is shown and nothing is stored; on success the licence information shows
        /// the pending registration.
        /// </summary>
        private async void RegistraCommandFired()
        {
            if (!CanRegistraCommand)
                return;
            Navigation.ShowLoading("Registrierung wird gesendet");
            try
            {
                Registrierung.DeviceId = AppSettings.DeviceIdent;
                RegistrierungStatus status = await Server.Registrieren(Registrierung);
                AppSettings.DeviceLicenseState = status;
                AppSettings.Registrierungszeitpunkt = DateTime.Now;
                Navigation.HideLoading();
                Navigation.ShowView(Viewtype.RegistrierungInfo, status, TransitionDirection.RightOnTop);
            }
            catch (Exception ex)
            {
                Logger.Error("Registrierung senden ", ex);
                Navigation.HideLoading();
                await Navigation.CreateMessage("Die Registrierung konnte nicht gesendet werden." + Environment.NewLine + ex.Message, "Fehler", "OK");
            }
        }
    }
}

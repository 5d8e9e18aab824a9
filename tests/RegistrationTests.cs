using System.IO;
using System.Linq;
using CalneVel.Control.Input;
using CodexApiClient.Api.Models;
using PhotoApp.Host;
using PhotoApp.LocalDatabase;
using PhotoApp.Models;
using PhotoApp.ViewModel;
using PhotoApp.Xtra.Storage;
using Xunit;

namespace PhotoApp.Tests
{
    public class RegistrationTests : AppTest
    {
        /// <summary>
        /// Finds the entry by its placeholder text and sets its text.
        /// </summary>
        private static void Type(string placeholder, string text) => Run(() => Find<CleanEntry>(Content, e => e.Placeholder == placeholder).Text = text);

        private static bool AbsendenEnabled => Run(() => ButtonWithText("Absenden").IsEnabled);

        [Fact]
        public void RegistrationIsSentAndARestartShowsTheServersInfo()
        {
            using var server = new CodexServerProcess(Path.Combine(DataFolder, "server"));
            Start();
            Tap(ButtonWithText("Registrieren"));
            Assert.Equal("Registrierung", Title);
            Type("Firma", "Bau GmbH");
            Type("Ort", "Ulm");
            // Firm and place alone do not enable sending.
            Assert.False(AbsendenEnabled);
            Type("Mail", "info@bau");
            Assert.False(AbsendenEnabled);
            Type("Mail", "info@bau.de");
            Assert.True(AbsendenEnabled);

            // A server that cannot be reached: the message shows, nothing is stored.
            new ArchivDataStore().SetKonfigurationAsync(ArchivDataStore.CODEX_BASE_SERVCIES, "http://127.0.0.1:1").Wait();
            // Port 1 on the loopback address refuses the connection, so the send fails.
            Tap(ButtonWithText("Absenden"));
            WaitFor(() => Phone.Questions.Count == 1, "the error message");
            Assert.Equal("Fehler", Phone.Questions[0].Title);
            Assert.IsType<RegistraViewModel>(ViewModel<object>());
            // After the failure, neither the licence state nor the registration time is stored.
            Assert.Null(Run(() => AppSettings.DeviceLicenseState));
            Assert.Null(Run(() => AppSettings.Registrierungszeitpunkt));

            // Points the app at the running server for the second attempt.
            server.SaveAddressInApp();
            Tap(ButtonWithText("Absenden"));
            WaitFor(() => Drawer.ViewContent.BindingContext is RegistrierungInfoViewModel, "Lizenzinformation");
            // The server keeps each registration as a JSON file named after the device ident.
            string held = File.ReadAllText(Path.Combine(server.DataFolder, "registrations", Run(() => AppSettings.DeviceIdent) + ".json"));
            Assert.Contains("Bau GmbH", held);
            Assert.Contains("info@bau.de", held);
            // The info text combines firm and place as "Bau GmbH, Ulm".
            string info = Texts.Single(t => t.Contains("Bau GmbH, Ulm"));
            Assert.Contains("geprüft", info);

            // A restart opens the licence information straight away, showing the same text.
            Start();
            Assert.Equal("Lizenzinformation", Title);
            Assert.Contains(info, Texts);
        }

        [Fact]
        public void ErneutPruefenStaysRefused()
        {
            using var server = new CodexServerProcess(Path.Combine(DataFolder, "server"));
            Start();
            server.SaveAddressInApp();
            // A stored inactive licence; the next Start opens the licence information with its
            // "Gesperrt" info.
            Run(() => AppSettings.DeviceLicenseState = new RegistrierungStatus { Active = false, Info = "Gesperrt" });
            Start();
            Assert.Contains("Gesperrt", Texts);

            // The server has no registration for this device, so its answer replaces "Gesperrt"
            // without raising a question.
            Tap(ButtonWithText("Erneut prüfen"));
            WaitFor(() => !Texts.Contains("Gesperrt"), "the server's answer");
            Assert.Contains(Texts, t => t.Contains("keine Registrierung"));
            Assert.Empty(Phone.Questions);
            Start();
            Assert.IsType<RegistrierungInfoViewModel>(ViewModel<object>());
            Assert.Contains(Texts, t => t.Contains("keine Registrierung"));
            // Checking again never unlocks the app.
            Assert.Null(Run(() => AppSettings.Freischaltezeitpunkt));
        }

        [Fact]
        public void DemoModeOpensProjekte()
        {
            Start();
            Tap(ButtonWithText("Demo Modus"));
            Assert.IsType<ProjectViewModel>(ViewModel<object>());
            // Demo mode sets the device ident to the demo id, and the projects view still opens
            // after a restart.
            Assert.Equal(AppConstants.DEMODEVICE_ID, Run(() => AppSettings.DeviceIdent.ToString()));
            Start();
            Assert.IsType<ProjectViewModel>(ViewModel<object>());
        }
    }
}

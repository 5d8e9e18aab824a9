using System;
using CalneVel.Control.Navigation;
using CalneVel.Navigation;
using CodexApiClient.Api.Models;
using PhotoApp.Navigation;
using PhotoApp.ViewModel;
using PhotoApp.Xtra.Storage;
using PhotoApp.Host;
using Xamarin.Forms;
using Xunit;

namespace PhotoApp.Tests
{
    public class StartTests : AppTest
    {
        [Fact]
        public void FreshDeviceOpensWillkommenAndInactiveLicenceOpensLizenzinformation()
        {
            Start();
            Assert.IsType<WelcomeViewModel>(ViewModel<object>());
            Assert.Contains("Registrieren", Texts);
            Assert.Contains("Demo Modus", Texts);

            Run(() => AppSettings.DeviceLicenseState = new RegistrierungStatus { Active = false, Info = "Gesperrt" });
            Start();
            Assert.IsType<RegistrierungInfoViewModel>(ViewModel<object>());
            Assert.Contains("Lizenzinformation", Texts);
            Assert.Contains("Gesperrt", Texts);
        }

        [Fact]
        public void HeaderButtonsBackGestureAndPopups()
        {
            Start();
            Run(() => AppSettings.Freischaltezeitpunkt = DateTime.Now);
            Start();
            Assert.IsType<ProjectViewModel>(ViewModel<object>());
            string projekteTitle = Title;

            AppHeader header = Find<AppHeader>(Drawer);
            Tap(Run(() => header.FindByName<Grid>("GRight")));
            Assert.IsType<AboutViewModel>(ViewModel<object>());
            Assert.Equal("Info", Title);

            Tap(Run(() => header.FindByName<Grid>("GBack")));
            Assert.IsType<ProjectViewModel>(ViewModel<object>());
            Assert.Equal(projekteTitle, Title);

            // A popup shows over the content; the phone's back gesture closes it.
            var nav = ViewModel<ProjectViewModel>().Navigation;
            Run(() => nav.ShowView(Viewtype.ProjektItemVoicenote, null, TransitionDirection.None));
            AppHost.Settle();
            Assert.NotNull(Run(() => Drawer.PopUp));
            Assert.IsType<ProjectViewModel>(ViewModel<object>());
            Run(() => BackStackProvider<Viewtype>.Instance.CallBackstackFromNativApp());
            AppHost.Settle();
            Assert.Null(Run(() => Drawer.PopUp));
            Assert.Equal(Viewtype.Projekte, nav.CurrentViewType);
        }
    }
}

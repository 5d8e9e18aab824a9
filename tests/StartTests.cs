/*
 * Tests where the app opens and how its shell behaves. A fresh device opens the welcome view, and
 * an inactive licence opens the licence information. An unlocked app opens the projects view. From
 * there the header's right button opens Info, a popup closes with the native back gesture before
 * back leaves Info, and GBack returns to the projects. The last test checks that every rotation
 * step of the sync header's icon runs on the main thread.
 */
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

            // An inactive licence state outranks the welcome view at the next Start.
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
            // An unlock time plus a restart leads to the projects view.
            Run(() => AppSettings.Freischaltezeitpunkt = DateTime.Now);
            Start();
            Assert.IsType<ProjectViewModel>(ViewModel<object>());
            string projekteTitle = Title;

            AppHeader header = Find<AppHeader>(Drawer);
            // The header's touch grid holds the tap columns; column 2 belongs to the right button.
            Grid touch = Run(() => header.FindByName<Grid>("NavTouchHandler"));
            // GRight opens Info.
            Tap(Run(() => header.FindByName<Grid>("GRight")));
            Assert.IsType<AboutViewModel>(ViewModel<object>());
            Assert.Equal("Info", Title);

            // Info hides the right button: its tap column stays closed when the header is laid out
            // again with a sized function icon.
            Run(() =>
            {
                header.IconFunction = new TallaVan.Icons.check { LQSize = 12 };
                header.Layout(new Rectangle(0, 0, 400, 60));
            });
            // The function button gets a width, yet its tap column stays at zero.
            Assert.True(Run(() => header.FindByName<VisualElement>("functionbutton").Width) > 0);
            Assert.Equal(0, Run(() => touch.ColumnDefinitions[2].Width.Value));

            // A popup shows over the content; the phone's back gesture closes it, and back then
            // leaves Info for the view before it.
            var nav = ViewModel<AboutViewModel>().Navigation;
            // The voice-note view opens as a popup over Info, while the view model stays
            // AboutViewModel.
            Run(() => nav.ShowView(Viewtype.ProjektItemVoicenote, null, TransitionDirection.None));
            AppHost.Settle();
            Assert.NotNull(Run(() => Drawer.PopUp));
            Assert.IsType<AboutViewModel>(ViewModel<object>());
            // The native back closes only the popup; the current view stays About.
            Run(() => BackStackProvider<Viewtype>.Instance.CallBackstackFromNativApp());
            AppHost.Settle();
            Assert.Null(Run(() => Drawer.PopUp));
            Assert.Equal(Viewtype.About, nav.CurrentViewType);

            // Back from Info returns to the projects view with its earlier title.
            Tap(Run(() => header.FindByName<Grid>("GBack")));
            Assert.IsType<ProjectViewModel>(ViewModel<object>());
            Assert.Equal(projekteTitle, Title);
        }

        [Fact]
        public void SyncHeaderSpinsOnTheMainThread()
        {
            Start();
            Image icon = Run(() => Find<SyncHeader>(Drawer).FindByName<Image>("icon_sync_sync"));
            // A concurrent bag, since the handler may run on any thread.
            var threads = new System.Collections.Concurrent.ConcurrentBag<bool>();
            icon.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(VisualElement.Rotation))
                    threads.Add(Phone.MainThread.IsCurrent);
            };
            // Setting syncing starts the turn; setting done stops it.
            Run(() => Drawer.SyncZustand = SyncHeaderZustand.syncing);
            // One turn takes 1500 ms; the reset to 0 follows it.
            WaitFor(() => icon.Rotation == 0 && threads.Count > 2, "a full turn");
            // Waits a little longer so that rotation changes after the reset are recorded before
            // the check.
            System.Threading.Thread.Sleep(300);
            Run(() => Drawer.SyncZustand = SyncHeaderZustand.done);
            Assert.All(threads, onMain => Assert.True(onMain));
        }
    }
}

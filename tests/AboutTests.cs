/*
 * Drives the Info screen of the running app through its UI and checks what it shows and stores.
 * Each test starts the app, sets Freischaltezeitpunkt, starts it again and opens Info from the
 * header's right grid. The helpers then read texts in display order, turn file sizes into the
 * screen's Kb form, and save a server address through the entry and its button. The tests cover
 * settings kept across a restart, font scaling of labels, the technical figures with the text
 * views, and opening, sending and deleting the log file, the last against a server process on
 * loopback.
 */
using System;
using System.IO;
using System.Linq;
using CalneVel.Control.Navigation;
using PhotoApp.Host;
using PhotoApp.LocalDatabase.Entry;
using PhotoApp.Control.Output;
using PhotoApp.Models;
using PhotoApp.ViewModel;
using PhotoApp.Xtra.Storage;
using Xamarin.Forms;
using Xunit;

namespace PhotoApp.Tests
{
    public class AboutTests : AppTest
    {
        /// <summary>
        /// Read anew on each use, because the folder follows PHOTOAPP_DATA, which every test sets
        /// to its own data folder.
        /// </summary>
        private static string Cache => Xamarin.Essentials.FileSystem.CacheDirectory;

        /// <summary>Starts the unlocked app (again) and opens Info with the right header button.</summary>
        private static AboutViewModel StartAndOpenInfo()
        {
            Start();
            // The first start gives a running app in which the unlock time can be set on the main
            // thread. The second start is the one the checks see, with that time already stored.
            Run(() => AppSettings.Freischaltezeitpunkt = DateTime.Now);
            Start();
            // The project list has no server to load from (none saved or none running) and logs it.
            WaitFor(() => File.Exists(Path.Combine(Cache, AppConstants.LOGFILENAME)), "the log file");
            // The grid named GRight is tapped through its tap gestures. The view model bound to
            // the new content is returned, so callers can set and read the Info settings directly.
            Tap(Run(() => Find<AppHeader>(Drawer).FindByName<Grid>("GRight")));
            return ViewModel<AboutViewModel>();
        }

        /// <summary>The text shown right after a caption, as "Projekte:" "2".</summary>
        private static string Shown(string caption)
        {
            // Texts walks the visible tree on every read, so it is read once here. A caption that
            // is not shown gives IndexOf -1 and so returns the first text rather than failing.
            var texts = Texts;
            return texts[texts.IndexOf(caption) + 1];
        }

        /// <summary>
        /// The size as the screen is expected to show it: under 1024 bytes the plain count, else
        /// whole kilobytes by a 10-bit shift. So 1500 bytes gives 1Kb, and 2047 also gives 1Kb.
        /// </summary>
        private static string Kb(string file)
        {
            long length = new FileInfo(file).Length;
            return length < 1024 ? length.ToString() : (length >> 10) + "Kb";
        }

        private static void SaveAddress(string address)
        {
            // The first Entry in the content is taken as the address field. The tap then runs the
            // button's click and lets the app settle.
            Run(() => Find<Entry>(Content).Text = address);
            Tap(ButtonWithText("Basisadresse speichern"));
        }

        [Fact]
        public void SettingsAndServerAddressSurviveARestart()
        {
            var vm = StartAndOpenInfo();
            Run(() =>
            {
                // Each setting is set through the view model. The picks at index 3 and 2 of the
                // compression and size lists are checked after the restart as the values 75 and
                // 50.
                vm.Appsettings_BoldFont = true;
                vm.IconFactorSize = 1.5;
                vm.FontFactor = 1.2;
                vm.Appsettings_Camera_UseMultiCameraModul = false;
                vm.Appsettings_Camera_Compression = vm.PhotoCompressions[3];
                vm.Appsettings_Camera_CustomPhotoSize = vm.PhotoSizes[2];
                vm.Appsettings_Camera_SaveToAlbum = true;
                vm.Appsettings_ImageEditor_SaveToAlbum = true;
            });
            SaveAddress("http://127.0.0.1:5999");

            // Restarts on the same data folder, so only what the app stored can show up. The view
            // model is fetched anew from the new content.
            vm = StartAndOpenInfo();
            Run(() =>
            {
                Assert.True(vm.Appsettings_BoldFont);
                Assert.Equal(1.5, vm.IconFactorSize);
                Assert.Equal(1.2, vm.FontFactor);
                Assert.False(vm.Appsettings_Camera_UseMultiCameraModul);
                Assert.Equal(75, vm.Appsettings_Camera_Compression.Value);
                Assert.Equal(50, vm.Appsettings_Camera_CustomPhotoSize.Value);
                Assert.True(vm.Appsettings_Camera_SaveToAlbum);
                Assert.True(vm.Appsettings_ImageEditor_SaveToAlbum);
            });
            // Waited for rather than asserted, since the entry may be filled only after the screen
            // opens.
            WaitFor(() => Find<Entry>(Content).Text == "http://127.0.0.1:5999", "the saved address");

            // The quality slider may store a compression that the picker does not list.
            Run(() => Find<Slider>(Content).Value = 80);
            // Both sides are read back: the raw compression keeps 80 while the picker's selected
            // entry is null.
            Assert.Equal(80, Run(() => vm.Camera_Compression));
            Assert.Null(Run(() => vm.Appsettings_Camera_Compression));
        }

        [Fact]
        public void LabelsScaleFromTheirOwnSizeAndAreNotKeptAlive()
        {
            var vm = StartAndOpenInfo();
            // The label is made before the factor changes. Setting 1.5 then 2 must give 28, which
            // is 14 × 2 and not 14 × 1.5 × 2 = 42, so each change scales from the label's own
            // size.
            XamLabel label = Run(() => new XamLabel { FontSize = 14 });
            Run(() =>
            {
                vm.FontFactor = 1.5;
                vm.FontFactor = 2;
            });
            Assert.Equal(28, Run(() => label.FontSize));
            // Nothing but the weak reference points at this second label, so true means the font
            // scaling keeps no strong hold on it.
            Assert.True(Collected(() => new XamLabel { FontSize = 14 }));
        }

        [Fact]
        public void TechnicalFiguresAndTexts()
        {
            Start();
            var model = ViewModel<WelcomeViewModel>().Model;
            // Files named as cache entries are written before Info opens: a 1500-byte photo, its
            // 2500-byte thumbnail and a 3000-byte voice note.
            Directory.CreateDirectory(Cache);
            File.WriteAllBytes(Path.Combine(Cache, "1.jpg"), new byte[1500]);
            File.WriteAllBytes(Path.Combine(Cache, "1_thumbnail.jpg"), new byte[2500]);
            File.WriteAllBytes(Path.Combine(Cache, "2.wav"), new byte[3000]);
            Run(() =>
            {
                // The two projects and three items are added to the running model and are expected
                // to survive the restart in StartAndOpenInfo.
                model.Projekte.Add(new Projekt { IDProjekt = 1, PrjNr = "1", Suchbegriff = "A" });
                model.Projekte.Add(new Projekt { IDProjekt = 2, PrjNr = "2", Suchbegriff = "B" });
                for (int i = 0; i < 3; i++)
                    model.ProjectItems.Add(new ProjektItem { IDProjekt = 1, CreationTime = DateTime.Now });
            });

            StartAndOpenInfo();
            Assert.Equal(typeof(App).Assembly.GetName().Version.ToString(), Shown("Version:"));
            Assert.Equal("2", Shown("Projekte:"));
            Assert.Equal("3", Shown("Projekt-Items:"));
            // The database and log sizes are computed from the files themselves, since their
            // lengths are not fixed in advance.
            Assert.Equal(Kb(Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "PhotoApp.db")), Shown("DB-Filesize:"));
            // Both .jpg files count, giving 2; their 1500 + 2500 = 4000 bytes shift to 3Kb, and
            // the voice note's 3000 bytes to 2Kb.
            Assert.Equal("2", Shown("Photo-Anzahl:"));
            Assert.Equal("3Kb", Shown("Photos-Filesize:"));
            Assert.Equal("1", Shown("Voice-Anzahl:"));
            Assert.Equal("2Kb", Shown("Voice-Filesize:"));
            Assert.Equal("1", Shown("Log-Anzahl:"));
            Assert.Equal(Kb(Path.Combine(Cache, AppConstants.LOGFILENAME)), Shown("Log-Filesize:"));

            // Each text view must show the trimmed content of the embedded resource of the same
            // name and hide the technical figures. AGB's instead opens an address on the phone,
            // and App-Info brings the figures back.
            foreach (string text in new[] { "Impressum", "Datenschutz" })
            {
                Tap(ButtonWithText(text));
                using (var reader = new StreamReader(typeof(App).Assembly.GetManifestResourceStream("PhotoApp.Assets." + text + ".txt")))
                    Assert.Contains(reader.ReadToEnd().Trim(), Texts);
                Assert.DoesNotContain("Technische Daten", Texts);
            }
            Tap(ButtonWithText("AGB's"));
            Assert.Equal("https://www.nordwerk.example/fileadmin/redaktion/download/NORDWERK_AGB_s.pdf", Phone.OpenedUris.Last().ToString());
            Tap(ButtonWithText("App-Info"));
            Assert.Contains("Technische Daten", Texts);
        }

        [Fact]
        public void LogFileOpenSendDelete()
        {
            StartAndOpenInfo();
            string log = Path.Combine(Cache, AppConstants.LOGFILENAME);
            // The project list's load attempt at start has already written to the log, so the file
            // has content before it is opened.
            Assert.Contains("Projekte laden", File.ReadAllText(log));

            Tap(ButtonWithText("Logfile öffnen"));
            // Opening shows the log as a question titled log whose message is the whole file text.
            WaitFor(() => Phone.Questions.Any(q => q.Title == "log"), "the log");
            Assert.Equal(File.ReadAllText(log), Phone.Questions.Single(q => q.Title == "log").Message);

            // The server process lives below the test's folder; the using declaration kills it
            // when the test ends.
            using var server = new CodexServerProcess(Path.Combine(DataFolder, "server"));
            SaveAddress(server.Url);
            // The bytes are read before the tap and compared with the single file the server keeps
            // under logs.
            byte[] sent = File.ReadAllBytes(log);
            Tap(ButtonWithText("Logfile senden"));
            WaitFor(() => Directory.Exists(Path.Combine(server.DataFolder, "logs")) && Directory.GetFiles(Path.Combine(server.DataFolder, "logs")).Length == 1, "the log at the server");
            Assert.Equal(sent, File.ReadAllBytes(Directory.GetFiles(Path.Combine(server.DataFolder, "logs")).Single()));

            Tap(ButtonWithText("Logfile löschen"));
            // Deleting removes the file and reports it, after which Info counts no log file.
            WaitFor(() => !File.Exists(log) && Phone.Questions.Last().Message == "Logfile wurde gelöscht", "the deletion");
            Assert.Equal("0", Shown("Log-Anzahl:"));
        }
    }
}

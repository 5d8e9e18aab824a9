/*
 * Tests the export of project items to a server process that knows project 1042. Items with
 * photos, voice notes or both are written into the cache, added to the model, and chosen and sent
 * by taps on the export screen. One test sends three of four items and checks the server's folders
 * and the stored Uploaded flags. Another expects the demo device to mark an item uploaded without
 * sending it. The last expects errors for an unknown project number, a stop after the fourth, and
 * a single message once the server is gone.
 */
using System;
using System.IO;
using System.Linq;
using PhotoApp.Control.ProjectItem;
using PhotoApp.Host;
using PhotoApp.LocalDatabase.Entry;
using PhotoApp.ViewModel;
using PhotoApp.Xtra.Storage;
using SkiaSharp;
using Xamarin.Forms;
using Xunit;

namespace PhotoApp.Tests
{
    public class ExportTests : AppTest
    {
        /// <summary>
        /// The server knows project 1042; the phone is unlocked as an activated licence leaves it
        /// (not the demo device) and shows the projects it loaded.
        /// </summary>
        private CodexServerProcess StartUnlockedWithServer()
        {
            // The server's project has Id 11, so items added with project 11 belong to it and show
            // as 1042 Neubau Halle.
            var server = new CodexServerProcess(Path.Combine(DataFolder, "server"), "[{\"Id\":11,\"PrjNr\":\"1042\",\"Suchbegriff\":\"Neubau Halle\",\"Reparatur\":false}]");
            Start();
            // Stored between the two starts, so the second start loads the project from this
            // server.
            server.SaveAddressInApp();
            Run(() => { AppSettings.Freischaltezeitpunkt = DateTime.Now; AppSettings.DeviceIdent = Guid.NewGuid(); });
            Start();
            WaitFor(() => ViewModel<ProjectViewModel>().ViewProjects.Count == 1, "the server's project");
            return server;
        }

        private static ProjektItem AddItem(long project, string note, bool photo, bool voice)
        {
            // A fresh hex GUID name keeps items from sharing files. Photo and thumbnail get the
            // same 40 × 30 JPEG, but only the photo's path goes on the item.
            string cache = Xamarin.Essentials.FileSystem.CacheDirectory, name = Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(cache);
            var item = new ProjektItem { IDProjekt = project, TextNote = note, CreationTime = DateTime.Now };
            if (photo)
            {
                using (var bitmap = new SKBitmap(40, 30))
                using (var data = bitmap.Encode(SKEncodedImageFormat.Jpeg, 90))
                {
                    File.WriteAllBytes(Path.Combine(cache, name + ".jpg"), data.ToArray());
                    File.WriteAllBytes(Path.Combine(cache, name + "_thumbnail.jpg"), data.ToArray());
                }
                item.PhotoFilename = Path.Combine(cache, name + ".jpg");
            }
            if (voice)
            {
                // Six fixed bytes; only the file's presence and its upload are checked, not its
                // content.
                File.WriteAllBytes(Path.Combine(cache, name + ".wav"), new byte[] { 82, 73, 70, 70, 1, 2 });
                item.VoicenoteFilename = Path.Combine(cache, name + ".wav");
            }
            // Added through the model of the project view, which must be the content showing when
            // this runs.
            Run(() => ViewModel<ProjectViewModel>().Model.ProjectItems.Add(item));
            return item;
        }

        /// <summary>
        /// The rows of the first ListView as cells; the cast needs every templated item to be a
        /// ViewCell.
        /// </summary>
        private static ViewCell[] Rows() => Run(() => Find<ListView>(Content).TemplatedItems.Cast<ViewCell>().ToArray());

        /// <summary>
        /// The stack layout with StyleId btnSyncToServer: tapped from the project list it opens the
        /// export screen, and tapped there it sends the chosen items.
        /// </summary>
        private static void TapExport() => Tap(Find<StackLayout>(Content, s => s.StyleId == "btnSyncToServer"));

        [Fact]
        public void ThreeChosenOfFourItemsArriveAtTheServerAndAreMarkedSent()
        {
            using var server = StartUnlockedWithServer();
            ProjektItem photo = AddItem(11, "Riss in der Wand", photo: true, voice: true);
            ProjektItem voice = AddItem(11, null, photo: false, voice: true);
            ProjektItem other = AddItem(11, "Tor", photo: true, voice: false);
            // A photo whose voice note is gone from the cache is sent without it.
            ProjektItem silent = AddItem(11, "Ohne Ton", photo: true, voice: true);
            File.Delete(silent.VoicenoteFilename);
            var projects = ViewModel<ProjectViewModel>();
            // Opening the one project and picking BilderVersenden in its function strip leads to
            // the export screen checked next.
            Execute(projects.OpenProjectCommand, Run(() => projects.ViewProjects.Single()));
            Execute(ViewModel<ProjectItemsViewModel>().FunctionstripeCommand, Function.BilderVersenden);

            Assert.IsType<ExportFotoViewModel>(ViewModel<object>());
            Assert.Equal(4, Rows().Length);
            var texts = Rows().SelectMany(r => AppHost.VisibleTexts(r.View)).ToList();
            // Every row shows the project as number and search term; a voice note is shown as
            // Sprachnotiz.
            Assert.Equal(4, texts.Count(t => t == "1042 Neubau Halle"));
            Assert.Contains("Riss in der Wand", texts);
            Assert.Contains("Sprachnotiz", texts);
            // Each row except the one for other is tapped to choose it, three in all.
            foreach (ViewCell row in Rows().Where(r => r.BindingContext is UploadContainer c && c.Item != other))
                Tap(Run(() => row.View));
            // A chosen row shows a visible image 40 high, counted here as the mark of choice.
            Assert.Equal(3, Rows().Count(r => Run(() => Find<Image>(r.View, i => i.IsVisible && i.HeightRequest == 40)) != null));

            TapExport();
            WaitFor(() => Drawer.ViewContent.BindingContext is ProjectViewModel, "the return to Projekte");
            Assert.Empty(Phone.Questions);
            // The server keeps each received item in its own folder under the project number 1042,
            // not under its Id 11.
            string[] received = Directory.GetDirectories(Path.Combine(server.DataFolder, "items", "1042"));
            Assert.Equal(3, received.Length);
            string[] files = received.SelectMany(d => Directory.GetFiles(d).Select(Path.GetFileName)).OrderBy(f => f).ToArray();
            // The sorted names across all three folders are compared, so which folder holds which
            // file is left open.
            Assert.Equal(new[] { "item.json", "item.json", "item.json", "photo.jpg", "photo.jpg", "voicememo.wav", "voicenote.wav", "voicenote.wav" }, files);
            Assert.Contains(received, d => File.ReadAllText(Path.Combine(d, "item.json")).Contains("Riss in der Wand"));

            // A restart reads the items back, so the flags below are the stored ones; other, never
            // chosen, must stay unsent.
            Start();
            var items = Run(() => ViewModel<ProjectViewModel>().Model.ProjectItems.ToList());
            Assert.True(items.Single(i => i.IDProjektItem == photo.IDProjektItem).Uploaded);
            Assert.True(items.Single(i => i.IDProjektItem == voice.IDProjektItem).Uploaded);
            Assert.True(items.Single(i => i.IDProjektItem == silent.IDProjektItem).Uploaded);
            Assert.False(items.Single(i => i.IDProjektItem == other.IDProjektItem).Uploaded);
        }

        [Fact]
        public void OnTheDemoDeviceTheUploadIsOnlySimulated()
        {
            using var server = new CodexServerProcess(Path.Combine(DataFolder, "server"), "[{\"Id\":11,\"PrjNr\":\"1042\",\"Suchbegriff\":\"Neubau Halle\",\"Reparatur\":false}]");
            Start();
            server.SaveAddressInApp();
            // Demo Modus on the start screen, instead of an unlock, is what makes this the demo
            // device.
            Tap(ButtonWithText("Demo Modus"));
            WaitFor(() => ViewModel<ProjectViewModel>().ViewProjects.Count == 1, "the server's project");
            ProjektItem photo = AddItem(11, "Demo", photo: true, voice: false);
            // The first tap opens the export screen, the row tap chooses the one item, and the
            // second tap exports.
            TapExport();
            Tap(Run(() => Rows().Single().View));
            TapExport();
            WaitFor(() => Drawer.ViewContent.BindingContext is ProjectViewModel, "Projekte after the export");
            // photo is the object added to the model, so its flag is read without a restart.
            Assert.True(photo.Uploaded);
            Assert.False(Directory.Exists(Path.Combine(server.DataFolder, "items")));
        }

        [Fact]
        public void ServerErrorsAreShownStopAfterTheFourthAndAnUnreachableServerStopsTheUpload()
        {
            using var server = StartUnlockedWithServer();
            // Project 99, number 9999, exists only on the phone, so the server is expected to
            // reject each of its five items as an unknown project number.
            Run(() => ViewModel<ProjectViewModel>().Model.Projekte.Add(new Projekt { IDProjekt = 99, PrjNr = "9999", Suchbegriff = "Fremd" }));
            for (int i = 0; i < 5; i++)
                AddItem(99, "Notiz " + i, photo: true, voice: false);
            TapExport();
            Assert.IsType<ExportFotoViewModel>(ViewModel<object>());
            foreach (ViewCell row in Rows())
                Tap(Run(() => row.View));

            TapExport();
            // Five questions are expected: errors for the first four items, then the stop message
            // instead of a fifth error, with the export screen still showing.
            WaitFor(() => Phone.Questions.Count == 5, "four errors and the stop");
            Assert.All(Phone.Questions.Take(4), q => Assert.EndsWith("Unbekannte Projektnummer: 9999", q.Message));
            Assert.StartsWith("Anscheinend besteht ein grundlegendes Problem", Phone.Questions[4].Message);
            Assert.IsType<ExportFotoViewModel>(ViewModel<object>());

            // With the server killed, the next export should find it unreachable, show one message
            // and mark nothing uploaded.
            server.Stop();
            // Cleared under its lock, so the count of one below covers only this attempt.
            lock (Phone.Questions)
                Phone.Questions.Clear();
            TapExport();
            WaitFor(() => Phone.Questions.Count == 1, "the message");
            Assert.StartsWith("Es steht keine stabile Internet Verbindung zur Verfügung", Phone.Questions[0].Message);
            Assert.IsType<ExportFotoViewModel>(ViewModel<object>());
            Assert.DoesNotContain(Run(() => ViewModel<ExportFotoViewModel>().Model.ProjectItems.ToList()), i => i.Uploaded);
        }
    }
}

/*
 * Tests the photo app's voice note feature end to end through its view models and views. The first
 * test records a note on a photo, plays it back, and checks that the list's microphone marker is
 * still there after a restart. The second test deletes a note after confirmation and checks that a
 * sent photo keeps its note. The helpers set up one project holding one photo, open that project
 * and photo, read the current popup's binding context and the single list row's microphone color,
 * and tap the back area. Each test sets Phone.Answer before any step that asks a question.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CalneVel.Control.Navigation;
using PhotoApp.Control.ProjectItem;
using PhotoApp.LocalDatabase.Entry;
using PhotoApp.Models;
using PhotoApp.ViewModel;
using PhotoApp.Host;
using PhotoApp.Xtra.Storage;
using SkiaSharp;
using Xamarin.Forms;
using Xunit;

namespace PhotoApp.Tests
{
    public class VoiceTests : AppTest
    {
        /// <summary>An unlocked phone with project "1042" holding one photo; returns the photo.</summary>
        private ProjektItem PhotoInProject()
        {
            Start();
            // Start is called again after this setting changes, so the app under test runs with it
            // in place.
            Run(() => AppSettings.Freischaltezeitpunkt = DateTime.Now);
            Start();
            var model = ViewModel<ProjectViewModel>().Model;
            string cache = Xamarin.Essentials.FileSystem.CacheDirectory;
            Directory.CreateDirectory(cache);
            // A 40 by 30 JPEG is written both as the photo and as its thumbnail, so the list and
            // the detail view have real image files to load.
            using (var bitmap = new SKBitmap(40, 30))
            using (var data = bitmap.Encode(SKEncodedImageFormat.Jpeg, 90))
            {
                File.WriteAllBytes(Path.Combine(cache, "1.jpg"), data.ToArray());
                File.WriteAllBytes(Path.Combine(cache, "1_thumbnail.jpg"), data.ToArray());
            }
            var photo = new ProjektItem { IDProjekt = 7, PhotoFilename = Path.Combine(cache, "1.jpg"), CreationTime = DateTime.Now };
            Run(() =>
            {
                model.Projekte.Add(new Projekt { IDProjekt = 7, PrjNr = "1042", Suchbegriff = "Halle 3" });
                model.ProjectItems.Add(photo);
            });
            return photo;
        }

        private static void OpenProjectAndPhoto(bool photo = true)
        {
            var projects = ViewModel<ProjectViewModel>();
            // Single throws unless exactly one project exists, so this helper only fits the setup
            // from PhotoInProject.
            Execute(projects.OpenProjectCommand, Run(() => projects.Model.Projekte.Single()));
            if (photo)
                Execute(ViewModel<ProjectItemsViewModel>().OpenItemCommand, Run(() => ViewModel<ProjectItemsViewModel>().ProjektItems.Single()));
        }

        /// <summary>
        /// Yields default when no popup is open, and the cast throws if the popup is bound to a
        /// different view model.
        /// </summary>
        private static T Popup<T>() => Run(() => (T)Drawer.PopUp?.BindingContext);

        /// <summary>
        /// Reads the icon of the only row in the project's item list, so it assumes that list is
        /// the current content and holds exactly one item.
        /// </summary>
        private static string MicrophoneColor => Run(() =>
            Find<PictureItem>(Find<ListView>(Content).TemplatedItems.Cast<ViewCell>().Single().View).FindByName<TallaVan.Icons.microphone>("icnMicro").IconColor);

        private static void Back() => Tap(Run(() => Find<AppHeader>(Drawer).FindByName<Grid>("GBack")));

        [Fact]
        public void RecordingOnAPhotoPlaysBackToItsEndAndMarksTheList()
        {
            ProjektItem photo = PhotoInProject();
            // Questions that offer "Nein" get that answer, and any other question gets its last
            // button.
            Phone.Answer = q => q.Buttons.Contains("Nein") ? "Nein" : q.Buttons.Last();
            OpenProjectAndPhoto(photo: false);
            // #e0e0e0 is the marker color before any note exists, and it later changes to #757575.
            Assert.Equal("#e0e0e0", MicrophoneColor);
            Execute(ViewModel<ProjectItemsViewModel>().OpenItemCommand, photo);
            Execute(ViewModel<ProjectItemImageViewModel>().FunctionStripeCommand, Function.Sprachrecord);

            var recorder = Popup<ProjectItemVoicenoteViewModel>();
            Execute(recorder.RecorderCommand);
            Assert.True(Run(() => recorder.Recording));
            Assert.Equal("Aufnahme läuft ...", Run(() => recorder.RecoringInfoString));
            WaitFor(() => recorder.RecoringtimeString == "00:01", "the running time");
            Execute(recorder.RecorderCommand);
            WaitFor(() => photo.VoicenoteFilename != null, "the recording on the photo");
            Assert.Equal("Sprachnotiz gespeichert", Run(() => recorder.RecoringInfoString));
            long length = new FileInfo(photo.VoicenoteFilename).Length;
            // Recording stopped once the timer showed 00:01, so a file from 88244 to 176444 bytes
            // is accepted.
            Assert.InRange(length, 44 + 88200, 44 + 88200 * 2);
            Tap(Find<Button>(Drawer.PopUp, b => b.Text == "Schließen"));
            Assert.Null(Run(() => Drawer.PopUp));

            // With a voice note the same function plays it.
            Execute(ViewModel<ProjectItemImageViewModel>().FunctionStripeCommand, Function.Sprachrecord);
            var player = Popup<SoundPlayerViewModel>();
            var clock = Stopwatch.StartNew();
            Execute(player.PlayCommand);
            Assert.Equal(Soundplayerstate.Playing, Run(() => player.PlayerState));
            WaitFor(() => player.PlayerState == Soundplayerstate.Stopped, "the end of the playback");
            // The recording ran for at least one second, so playing it to the end should take
            // roughly as long, and 950 ms leaves some margin.
            Assert.True(clock.ElapsedMilliseconds >= 950, "played for " + clock.ElapsedMilliseconds + " ms");
            Execute(player.CloseCommand);

            // Back from the detail and from the list after the popups (no stale history entry).
            Back();
            Assert.Equal("#757575", MicrophoneColor);
            Back();
            Assert.IsType<ProjectViewModel>(ViewModel<object>());

            // The note is stored with the photo.
            Start();
            OpenProjectAndPhoto(photo: false);
            Assert.Equal("#757575", MicrophoneColor);
        }

        [Fact]
        public void DeleteAsksAndIsNotOfferedOnceSent()
        {
            ProjektItem photo = PhotoInProject();
            string wav = Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, "2.wav");
            // An empty file is enough here, because only its existence is checked.
            File.WriteAllBytes(wav, new byte[0]);
            Run(() => photo.VoicenoteFilename = wav);
            OpenProjectAndPhoto();
            Execute(ViewModel<ProjectItemImageViewModel>().FunctionStripeCommand, Function.Sprachrecord);
            var player = Popup<SoundPlayerViewModel>();

            Phone.Answer = q => "Nein";
            // With "Nein" as the answer, the tap must leave both the file and the popup in place.
            Tap(Find<CalneVel.Control.Button.ContentButton>(Drawer.PopUp, b => b.StyleId == "bt_delete"));
            Assert.True(File.Exists(wav));
            Assert.NotNull(Run(() => Drawer.PopUp));

            Phone.Answer = q => "Ja";
            Execute(player.DeleteCommand);
            // The last question asked is checked, which shows the command asked for confirmation
            // before it deleted the file.
            Assert.Equal("Wollen Sie die Sprachnotiz wirklich löschen?", Phone.Questions.Last().Message);
            Assert.False(File.Exists(wav));
            Assert.Null(Run(() => photo.VoicenoteFilename));
            Assert.Null(Run(() => Drawer.PopUp));

            // A sent photo keeps its note: no delete button, and the command does nothing.
            File.WriteAllBytes(wav, new byte[0]);
            Run(() => { photo.VoicenoteFilename = wav; photo.Uploaded = true; });
            Execute(ViewModel<ProjectItemImageViewModel>().FunctionStripeCommand, Function.Sprachrecord);
            // Once Uploaded is true, the button stays in the view but is hidden.
            Assert.False(Run(() => Find<CalneVel.Control.Button.ContentButton>(Drawer.PopUp, b => b.StyleId == "bt_delete").IsVisible));
            // The player from the earlier popup is reused, so the command itself is checked to do
            // nothing for a sent photo.
            Execute(player.DeleteCommand);
            Assert.True(File.Exists(wav));
        }
    }
}

/*
 * Tests a project's item list end to end and provides helpers that the other test classes reuse.
 * Picture writes one-colour images into folders. SetUpPhone hands those folders and a position to
 * the phone through the PHOTOAPP_* environment variables. OpenProject starts and unlocks the app,
 * adds project 7 and opens it. TapRow, TapFunction, Rows and DeleteRow then act on the ListView
 * shown in Content. Photos are added by the camera screen, by single or repeated captures without
 * the camera module, or from the album. Each added photo must land in the cache directory with the
 * project's id and position. Items are deleted only after confirmation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalneVel.Control.Button;
using PhotoApp.Host;
using PhotoApp.LocalDatabase.Entry;
using PhotoApp.ViewModel;
using PhotoApp.Xtra.Storage;
using SkiaSharp;
using Xamarin.Forms;
using Xunit;

namespace PhotoApp.Tests
{
    public class ProjectItemsTests : AppTest
    {
        /// <summary>Writes a JPEG of one colour into the folder and returns its bytes.</summary>
        internal static byte[] Picture(string folder, string name, int width, int height, SKColor color)
        {
            // The bytes are always JPEG-encoded at quality 90, whatever extension the name
            // carries, so "b.png" below is also a JPEG.
            using var bitmap = new SKBitmap(width, height);
            bitmap.Erase(color);
            byte[] jpeg = bitmap.Encode(SKEncodedImageFormat.Jpeg, 90).ToArray();
            // Directory.CreateDirectory returns an existing folder as well, so several pictures
            // can go into the same folder.
            if (folder != null)
                File.WriteAllBytes(Path.Combine(Directory.CreateDirectory(folder).FullName, name), jpeg);
            return jpeg;
        }

        /// <summary>The phone's camera, album and position for this test (null: none).</summary>
        internal static void SetUpPhone(string camera, string album, string location)
        {
            // A null value deletes the variable, so a camera, album or position from an earlier
            // test does not carry over.
            Environment.SetEnvironmentVariable("PHOTOAPP_CAMERA", camera);
            Environment.SetEnvironmentVariable("PHOTOAPP_ALBUM", album);
            Environment.SetEnvironmentVariable("PHOTOAPP_LOCATION", location);
        }

        /// <summary>Unlocks the app, adds a project and opens it (again after a restart).</summary>
        internal static AppModel OpenProject(bool unlock = true)
        {
            // The first Start runs the app before it is unlocked. Setting Freischaltezeitpunkt and
            // starting again opens the projects view.
            Start();
            if (unlock)
            {
                Run(() => AppSettings.Freischaltezeitpunkt = DateTime.Now);
                Start();
            }
            AppModel model = ViewModel<ProjectViewModel>().Model;
            // Project 7 is added only on the first opening. After a restart, the stored project is
            // reopened, which keeps the Single below valid.
            if (unlock)
                Run(() => model.Projekte.Add(new Projekt { IDProjekt = 7, PrjNr = "P-7", Suchbegriff = "Halle Nord" }));
            TapRow(Run(() => model.Projekte.Single()));
            Assert.Equal("Halle Nord", Title);
            return model;
        }

        /// <summary>A tap on a row of the list shown.</summary>
        internal static void TapRow(object row)
        {
            // Setting SelectedItem stands in for a tap. Settle lets the resulting navigation
            // finish before the test goes on.
            Run(() => Find<ListView>(Content).SelectedItem = row);
            AppHost.Settle();
        }

        /// <summary>
        /// Matches the ContentButton that holds a Label with exactly this text.
        /// </summary>
        internal static void TapFunction(string text) => Tap(Find<ContentButton>(Content, b => Find<Label>(b, l => l.Text == text) != null));

        /// <summary>Every question is answered with the button, where it has one.</summary>
        internal static void Answer(string button) => Phone.Answer = q => q.Buttons.Contains(button) ? button : q.Buttons.Last();

        /// <summary>
        /// A snapshot of the list: later changes to the list do not alter it.
        /// </summary>
        internal static List<ProjektItem> Rows => Run(() => ((IEnumerable<ProjektItem>)Find<ListView>(Content).ItemsSource).ToList());

        private static void AssertInCache(ProjektItem item)
        {
            string cache = Xamarin.Essentials.FileSystem.CacheDirectory;
            // The photo must sit directly in the cache directory. Both the photo and its thumbnail
            // must exist; the photo's file name is the failure message.
            Assert.Equal(cache, Path.GetDirectoryName(item.ImagePath));
            Assert.True(File.Exists(item.ImagePath) && File.Exists(item.ImageThumbnailPath), item.PhotoFilename);
        }

        [Fact]
        public void CameraScreenAddsItsPhotosAndDiscardsACancelledVisit()
        {
            // Three pictures are ready to be taken, though this test keeps only two.
            string camera = Path.Combine(DataFolder, "camera");
            foreach (string name in new[] { "1.jpg", "2.jpg", "3.jpg" })
                Picture(camera, name, 640, 480, SKColors.Red);
            SetUpPhone(camera, null, "48.4;9.99");
            OpenProject();

            // "Kamera" answers the question about the photo source and leads to the camera screen.
            Answer("Kamera");
            TapFunction("Neues Photo");
            Assert.IsType<PhotoCameraViewModel>(ViewModel<object>());
            Tap(ButtonWithText("Auslösen"));
            // "abbrechen" asks whether to discard everything, and "Ja" confirms it.
            Answer("Ja");
            Tap(ButtonWithText("abbrechen"));
            Assert.Equal("Alles verwerfen?", Phone.Questions.Last().Message);
            // The cancelled visit added no row.
            Assert.Empty(Rows);

            // The next visit starts empty: the discarded picture neither shows nor is added.
            Answer("Kamera");
            TapFunction("Neues Photo");
            // No preview image remains from the discarded capture.
            Assert.Null(Find<Image>(Content));
            Tap(ButtonWithText("Auslösen"));
            Tap(ButtonWithText("Auslösen"));
            Assert.Equal(2, Run(() => Descendants<Image>(Content).Count()));
            Tap(ButtonWithText("fertig"));
            // "fertig" adds the captures and returns to the list.
            Assert.IsType<ProjectItemsViewModel>(ViewModel<object>());
            List<ProjektItem> rows = Rows;
            Assert.Equal(2, rows.Count);
            foreach (ProjektItem item in rows)
            {
                AssertInCache(item);
                Assert.Equal(7, item.IDProjekt);
                // The position "48.4;9.99" is split into latitude and longitude.
                Assert.Equal(48.4, item.ImageLatitude);
                Assert.Equal(9.99, item.ImageLonditude);
            }
            // The count expects two JPEGs for each kept item and none from the discarded capture.
            Assert.Equal(4, Directory.GetFiles(Xamarin.Essentials.FileSystem.CacheDirectory, "*.jpg").Length);

            // After a restart, the same file names come back from storage.
            OpenProject(unlock: false);
            Assert.Equal(rows.Select(x => x.PhotoFilename).OrderBy(x => x), Rows.Select(x => x.PhotoFilename).OrderBy(x => x));
        }

        [Fact]
        public void WithoutCameraModuleEinzelphotoTakesOneAndMehrerePhotosUntilCancelled()
        {
            string camera = Path.Combine(DataFolder, "camera");
            foreach (string name in new[] { "1.jpg", "2.jpg", "3.jpg" })
                Picture(camera, name, 1200, 800, SKColors.Blue);
            SetUpPhone(camera, null, null);
            OpenProject();
            // Without the multi-camera module, "Neues Photo" offers "Einzelphoto" and "mehrere
            // Photos" instead.
            Run(() => AppSettings.UseMultiCameraModul = false);
            // Reads CamaraSettings, changes CustomPhotoSize and assigns the whole option back
            // through the setter.
            void PhotoSize(int percent) => Run(() =>
            {
                PhotoApp.Models.CameraOption settings = AppSettings.CamaraSettings;
                settings.CustomPhotoSize = percent;
                AppSettings.CamaraSettings = settings;
            });

            // At 50 percent, a 1200x800 capture is stored as 600x400, which is checked just below.
            PhotoSize(50);
            Answer("Einzelphoto");
            TapFunction("Neues Photo");
            // PhotoFilename is passed to Size as a path.
            string half = Assert.Single(Rows).PhotoFilename;
            Assert.Equal(new SKSizeI(600, 400), PhotoDetailTests.Size(half));
            // Captures go on until the camera is cancelled (no picture left).
            PhotoSize(100);
            Answer("mehrere Photos");
            TapFunction("Neues Photo");
            List<ProjektItem> rows = Rows;
            // One row comes from "Einzelphoto". The other two take the remaining camera pictures
            // until none is left.
            Assert.Equal(3, rows.Count);
            foreach (ProjektItem item in rows)
            {
                AssertInCache(item);
                // No position was set for the phone, so no latitude is stored.
                Assert.Null(item.ImageLatitude);
                if (item.PhotoFilename != half)
                    Assert.Equal(new SKSizeI(1200, 800), PhotoDetailTests.Size(item.PhotoFilename));
            }
            // The processing notice is gone once the captures are done.
            Assert.DoesNotContain("Wir verarbeiten Ihr Bild ...", Texts);
        }

        [Fact]
        public void AlbumAddsThePickedPictures()
        {
            string album = Path.Combine(DataFolder, "album");
            Picture(album, "a.jpg", 640, 480, SKColors.Green);
            Picture(album, "b.png", 480, 640, SKColors.Green);
            SetUpPhone(null, album, "1.5;2.5");
            OpenProject();

            Answer("Photoalbum");
            TapFunction("Neues Photo");
            // The album pick is asynchronous, so the test waits for both rows.
            WaitFor(() => Rows.Count == 2, "the picked pictures");
            foreach (ProjektItem item in Rows)
            {
                AssertInCache(item);
                Assert.Equal(1.5, item.ImageLatitude);
            }
        }

        [Fact]
        public void DeleteAsksFirstThenDeletesItemsAndFiles()
        {
            string album = Path.Combine(DataFolder, "album");
            Picture(album, "a.jpg", 640, 480, SKColors.Green);
            Picture(album, "b.jpg", 640, 480, SKColors.Green);
            SetUpPhone(null, album, null);
            AppModel model = OpenProject();
            // One voice note file is shared by two items.
            string voice = Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, "v.wav");
            File.WriteAllBytes(voice, new byte[] { 1 });
            // This item belongs to project 8 and is uploaded. Deleting every sent item in project
            // 7 must leave it.
            var elsewhere = new ProjektItem { IDProjekt = 8, VoicenoteFilename = voice, Uploaded = true };
            // Created a day earlier, this item sorts below the new photos.
            Run(() => model.ProjectItems.Add(new ProjektItem { IDProjekt = 7, VoicenoteFilename = voice, CreationTime = DateTime.Now.AddDays(-1) }));
            Run(() => model.ProjectItems.Add(elsewhere));
            Answer("Photoalbum");
            TapFunction("Neues Photo");
            WaitFor(() => Rows.Count == 3, "the picked pictures");
            // Newest first; the voice note lists too.
            Assert.Equal(voice, Rows.Last().VoicenoteFilename);
            // Newest first, so rows 0 and 1 are the two album photos.
            ProjektItem sent = Rows[0], other = Rows[1];
            Run(() => { sent.Uploaded = true; model.ProjectItems.DoSaveOnly(sent); });
            // The paths are read before deleting, while the item still holds them.
            string sentPhoto = sent.ImagePath, otherPhoto = other.ImagePath, otherThumb = other.ImageThumbnailPath;

            Answer("Nein");
            // With "Nein", the row and its photo both stay.
            DeleteRow(other);
            Assert.Equal(3, Rows.Count);
            Assert.True(File.Exists(otherPhoto));
            Answer("Ja");
            DeleteRow(other);
            // What remains is the sent photo, then the voice-note item, which has no photo file
            // name.
            Assert.Equal(new[] { sent.PhotoFilename, null }, Rows.Select(x => x.PhotoFilename));
            Assert.False(File.Exists(otherPhoto) || File.Exists(otherThumb));

            Answer("Nein");
            // "Löschen" asks before deleting every sent item; "Nein" keeps both rows.
            TapFunction("Löschen");
            Assert.Equal("Wirklich alle versendeten Elemente löschen?", Phone.Questions.Last().Message);
            Assert.Equal(2, Rows.Count);
            Answer("Ja");
            TapFunction("Löschen");
            // "Ja" removes the sent photo and its file. The unsent voice-note item stays, and so
            // does project 8's sent item in the model.
            Assert.Equal(voice, Rows.Single().VoicenoteFilename);
            Assert.False(File.Exists(sentPhoto));
            Assert.Contains(elsewhere, Run(() => model.ProjectItems.ToList()));

            // The deletions are still in effect after a restart.
            OpenProject(unlock: false);
            Assert.Equal(voice, Rows.Single().VoicenoteFilename);
        }

        /// <summary>The row's context action "Löschen".</summary>
        private static void DeleteRow(ProjektItem item)
        {
            Run(() =>
            {
                ListView list = Find<ListView>(Content);
                // TemplatedItems follows the order of ItemsSource, so the item's index there finds
                // its cell. Activating the "Löschen" context action stands in for the row's menu.
                Cell cell = ((ITemplatedItemsView<Cell>)list).TemplatedItems[((IEnumerable<ProjektItem>)list.ItemsSource).ToList().IndexOf(item)];
                ((IMenuItemController)cell.ContextActions.Single(m => m.Text == "Löschen")).Activate();
            });
            // Lets the confirmation and the deletion finish.
            AppHost.Settle();
        }

        /// <summary>
        /// Walks the logical tree depth first and includes the root itself when it matches.
        /// </summary>
        private static IEnumerable<T> Descendants<T>(Element root) where T : Element
        {
            if (root is T t)
                yield return t;
            foreach (Element child in ((IElementController)root).LogicalChildren)
                foreach (T element in Descendants<T>(child))
                    yield return element;
        }
    }
}

/*
 * Drives the photo detail screen end to end. Each test builds a project holding one picture picked
 * from an album folder, taps its row to reach "Details", and then edits, saves, leaves, annotates,
 * locates or resends it. The image editor is fed whole JPEG byte arrays through AddEdit, so a
 * saved file can be compared byte for byte with Portrait or with the original. The phone, project
 * and list are driven by the helpers imported from ProjectItemsTests. An Answer rule is set before
 * each tap that raises a question.
 */
using System;
using System.IO;
using System.Linq;
using CalneVel.Control.Navigation;
using PhotoApp.Control;
using PhotoApp.LocalDatabase.Entry;
using PhotoApp.ViewModel;
using SkiaSharp;
using Xamarin.Forms;
using Xunit;
using static PhotoApp.Tests.ProjectItemsTests;

namespace PhotoApp.Tests
{
    public class PhotoDetailTests : AppTest
    {
        /// <summary>
        /// Picture is called with a null folder, so these bytes are only encoded and never written.
        /// At 300x600 and 400x400 they differ in shape and colour, which tells which edit ended up
        /// saved.
        /// </summary>
        private static readonly byte[] Portrait = Picture(null, null, 300, 600, SKColors.Blue);
        private static readonly byte[] Square = Picture(null, null, 400, 400, SKColors.Yellow);

        /// <summary>Opens a project holding one photo from the album (at the position given, or none).</summary>
        private AppModel ProjectWithAlbum(string location)
        {
            // a.jpg is 800x600 and so wider than tall; a taller thumbnail later can only come from
            // an edit.
            string album = Path.Combine(DataFolder, "album");
            Picture(album, "a.jpg", 800, 600, SKColors.Red);
            // No camera. The location is a "latitude;longitude" string, or null for no position.
            SetUpPhone(null, album, location);
            AppModel model = OpenProject();
            Answer("Photoalbum");
            TapFunction("Neues Photo");
            // Picking from the album finishes asynchronously, so the test waits for the row
            // instead of reading Rows at once.
            WaitFor(() => Rows.Count == 1, "the picked picture");
            return model;
        }

        /// <summary>
        /// The header's GBack grid. The phone's back gesture takes another path, through
        /// BackStackProvider.
        /// </summary>
        private static void Back() => Tap(Run(() => Find<AppHeader>(Drawer).FindByName<Grid>("GBack")));

        private static bool ListShown => Run(() => Drawer.ViewContent.BindingContext is ProjectItemsViewModel);

        /// <summary>
        /// Questions accumulate over the whole test, so Last is the one asked most recently.
        /// </summary>
        private static Host.Question LastQuestion => Host.Phone.Questions.Last();

        private static XamSfImageEditor Editor => Find<XamSfImageEditor>(Content);

        /// <summary>
        /// AddEdit pushes a whole image as one edit step, after which CurrentImage holds exactly
        /// these bytes.
        /// </summary>
        private static void Edit(byte[] image) => Run(() => Editor.AddEdit(image));

        private static void TapTool(string name) => Run(() => Editor.TapToolbarItem(Editor.ToolbarSettings.ToolbarItems.Single(x => x.Name == name)));

        private static void Open(ProjektItem item)
        {
            TapRow(item);
            Assert.Equal("Details", Title);
        }

        /// <summary>
        /// Decodes the file from disk. ProjectItemsTests also uses it to check scaled photo sizes.
        /// </summary>
        internal static SKSizeI Size(string path)
        {
            using var bitmap = SKBitmap.Decode(path);
            return new SKSizeI(bitmap.Width, bitmap.Height);
        }

        [Fact]
        public void SaveWritesTheEditedImageAndANewThumbnail()
        {
            ProjectWithAlbum(null);
            ProjektItem item = Rows.Single();
            byte[] original = File.ReadAllBytes(item.ImagePath);
            Open(item);
            // The editor starts from the stored file's bytes, unchanged.
            Assert.Equal(original, Run(() => Editor.CurrentImage));

            Edit(Square);
            // Reset drops every edit, including Square, and returns to the original.
            TapTool("Reset_");
            Assert.Equal(original, Run(() => Editor.CurrentImage));
            Edit(Portrait);
            Edit(Square);
            // The edits stack as Portrait, then Square. Undo removes only the last one, so
            // Portrait is the image that gets saved.
            TapTool("Undo_");
            TapFunction("Speichern");
            WaitFor(() => ListShown, "the list");
            // The saved file equals Portrait's bytes exactly, not a re-encoded copy.
            Assert.Equal(Portrait, File.ReadAllBytes(item.ImagePath));
            SKSizeI thumb = Size(item.ImageThumbnailPath);
            // The thumbnail is rebuilt from the saved image. Portrait is 300x600 and gives a tall
            // thumbnail; the 800x600 original would give a wide one.
            Assert.True(thumb.Height > thumb.Width);
            // Saving explicitly leaves the view without asking the leave question.
            Assert.DoesNotContain(Host.Phone.Questions, q => q.Title == "Wirklich verlassen?");
        }

        [Fact]
        public void LeavingAsksWhetherToSave()
        {
            ProjectWithAlbum(null);
            ProjektItem item = Rows.Single();
            byte[] original = File.ReadAllBytes(item.ImagePath);
            // The thumbnail is kept as Base64 text so that its later comparison is a string
            // equality.
            string thumb = Convert.ToBase64String(File.ReadAllBytes(item.ImageThumbnailPath));

            Open(item);
            Edit(Portrait);
            // "Nein" to the leave question discards the edit; the checks below show that neither
            // file changed.
            Answer("Nein");
            Back();
            Assert.True(ListShown);
            Assert.Equal("Wirklich verlassen?", LastQuestion.Title);
            Assert.Equal(original, File.ReadAllBytes(item.ImagePath));
            Assert.Equal(thumb, Convert.ToBase64String(File.ReadAllBytes(item.ImageThumbnailPath)));

            // The phone's back gesture asks too; "Ja" saves.
            Open(item);
            Edit(Portrait);
            Answer("Ja");
            // The native back path raises the same question, and the "Ja" set above saves
            // Portrait.
            Run(() => CalneVel.Navigation.BackStackProvider<PhotoApp.Navigation.Viewtype>.Instance.CallBackstackFromNativApp());
            WaitFor(() => ListShown, "the list");
            Assert.Equal(Portrait, File.ReadAllBytes(item.ImagePath));
        }

        [Fact]
        public void NoteSurvivesARestartAndIsReadOnlyOnceSent()
        {
            ProjectWithAlbum(null);
            Open(Rows.Single());
            TapFunction("Notiz");
            Assert.Equal("Notiz", Title);
            Run(() => Find<Editor>(Content).Text = "Riss in der Wand");
            // Back from the note view returns to Details, not to the list.
            Back();
            Assert.Equal("Details", Title);

            // With unlock false, no project is added again; the note must come back from storage
            // after the restart.
            AppModel model = OpenProject(unlock: false);
            ProjektItem item = Rows.Single();
            Assert.Equal("Riss in der Wand", item.TextNote);
            // Marking the item as uploaded and storing it with DoSaveOnly turns it into a sent
            // item.
            Run(() => { item.Uploaded = true; model.ProjectItems.DoSaveOnly(item); });
            Open(item);
            TapFunction("Notiz");
            Assert.Equal("Riss in der Wand", Run(() => Find<Editor>(Content).Text));
            // A sent item's note is shown but cannot be edited.
            Assert.False(Run(() => Find<Editor>(Content).IsEnabled));

            // A note view that is no longer used is not kept alive by the app's broadcaster.
            Assert.True(Collected(() => new PhotoApp.View.ImageNoteView()));
        }

        [Fact]
        public void PositionOpensTheMapOrSaysThereIsNone()
        {
            ProjectWithAlbum("47.5;8.25");
            Open(Rows.Single());
            TapFunction("Position");
            // Map.Opened records every location passed to the map; the last one must be the
            // picture's position.
            Assert.Equal((47.5, 8.25), Run(() => Xamarin.Essentials.Map.Opened.Select(l => (l.Latitude, l.Longitude)).Last()));
            // The count is kept to prove that the second tap opens no map.
            int opened = Xamarin.Essentials.Map.Opened.Count;
            Answer("Nein");
            Back();

            // The same picture once more, picked where the phone knows no position.
            SetUpPhone(null, Path.Combine(DataFolder, "album"), null);
            Answer("Photoalbum");
            TapFunction("Neues Photo");
            WaitFor(() => Rows.Count == 2, "the picked picture");
            Open(Rows.Single(x => x.ImageLatitude == null));
            TapFunction("Position");
            Assert.Equal("Das Photo enthält keine Geoposition", LastQuestion.Message);
            // No map was opened, only the message was shown.
            Assert.Equal(opened, Xamarin.Essentials.Map.Opened.Count);
        }

        [Fact]
        public void SentPhotoClosesWithoutSavingAndErneutSendenUploadsIt()
        {
            AppModel model = ProjectWithAlbum(null);
            ProjektItem item = Rows.Single();
            byte[] original = File.ReadAllBytes(item.ImagePath);
            Run(() => { item.Uploaded = true; model.ProjectItems.DoSaveOnly(item); });
            Open(item);
            // A sent photo offers "Schließen" instead of "Speichern".
            Assert.DoesNotContain("Speichern", Texts);
            Edit(Portrait);
            TapFunction("Schließen");
            WaitFor(() => ListShown, "the list");
            // Closing a sent photo discards the edit.
            Assert.Equal(original, File.ReadAllBytes(item.ImagePath));

            Open(item);
            // "Ja" confirms the resend question before the tap.
            Answer("Ja");
            TapFunction("Erneut senden");
            // No server address is stored: the upload reports its error.
            WaitFor(() => Host.Phone.Questions.Any(q => q.Message?.StartsWith("Fehler beim Übertragen eines Bildes") == true), "the upload");
            // After the upload reports its error, the app still returns to the list.
            WaitFor(() => ListShown, "the list");
        }
    }
}

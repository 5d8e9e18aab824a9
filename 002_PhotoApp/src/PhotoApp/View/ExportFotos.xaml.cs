/*
 * Uploads the photo entries that the user selected in a list, one after another, and then returns
 * to the project view. The constructor links the view and its view model both ways and wires the
 * sync button to UploadToServer. A flag stops a second run from starting while one is in progress.
 * A run stops early when there is no internet connection or after too many failed items. The
 * static ProjektItem flags for missing images are reset before and after each run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;


using CalneVel.Xtra.Logging;
using CalneVel.Xtra;

using PhotoApp.LocalDatabase.Entry;
using PhotoApp.Navigation;
using PhotoApp.ServerInterface;
using PhotoApp.Xtra;
using PhotoApp.ViewModel;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PhotoApp.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExportFotos : ContentView
    {
        /// <summary>
        /// Shared by every instance and resolved through the DependencyService when the type is
        /// first used.
        /// </summary>
        public static ILogger Logger = DependencyService.Get<ILogManager>().GetLog();

        private ExportFotoViewModel MyModel { get; set; }

        public ExportFotos(ExportFotoViewModel model): base()
        {
            InitializeComponent();

            MyModel = model;
            // Gives the view model a reference back to this view.
            MyModel.MyView = this;

            TapGestureRecognizer tap = new TapGestureRecognizer();
            // A button can be tapped repeatedly, so BlockUploading makes later taps return at once
            // while a run is active.
            tap.Tapped += async (s, e) => { await UploadToServer(); };
            btnSyncToServer.GestureRecognizers.Add(tap);
        }

        public void SetList(List<UploadContainer> fotos)
        {
            // Setting a new empty list first means that passing the same list instance again still
            // changes the property, so the list reloads.
            this.lstItems.ItemsSource = new List<UploadContainer>();
            this.lstItems.ItemsSource = fotos;
        }

        /// <summary>
        /// Set before the first await, so a tap that arrives during an upload sees it as true.
        /// </summary>
        private bool BlockUploading = false;

        private async Task UploadToServer()
        {
            if (BlockUploading)
            {
                return;
            }

            BlockUploading = true;

            MyModel.Navigation.ShowLoading("Bilder werden hochgeladen. Dies kann je nach Bildmenge und Verbindung länger dauern.");


            int ErrorsInUpload = 0;
            // Clears any missing-image choice left from an earlier run, so this run starts without
            // it.
            ProjektItem.DeleteOnImageMissing = false;
            ProjektItem.DeleteOnImageMissingChecked = false;

            // Only selected containers are uploaded, one at a time, in the order of Displayed.
            foreach (UploadContainer container in MyModel.Displayed.Where(c => c.Selected))
            {
                // The connection is checked before each item, so losing it mid-run ends the loop
                // and leaves the remaining items unsent.
                if (Server.HasInternetConnection())
                {
                    bool uploadOK = await container.Item.Upload(MyModel.Model);

                    if (uploadOK)
                    { }
                    else
                    {
                        ErrorsInUpload++;

                        // Three failed items are tolerated; the fourth ends the run.
                        if (ErrorsInUpload > 3)
                        {
                            MyModel.Navigation.HideLoading();
                            await MyModel.Navigation.CreateMessage("Anscheinend besteht ein grundlegendes Problem beim Senden." + Environment.NewLine + "Bitte versuchen Sie es später erneut.", "Hinweis", "OK");
                            // Cleared on every exit path so the button works again.
                            BlockUploading = false;
                            return;
                        }
                    }
                }
                else
                {
                    MyModel.Navigation.HideLoading();
                    await MyModel.Navigation.CreateMessage("Es steht keine stabile Internet Verbindung zur Verfügung und das Senden wird beendet." + Environment.NewLine + "Bitte versuchen Sie es später erneut.", "Hinweis", "OK");
                    BlockUploading = false;
                    return;
                }
            }

            ProjektItem.DeleteOnImageMissing = false;
            ProjektItem.DeleteOnImageMissingChecked = false;

            MyModel.Navigation.HideLoading();
            BlockUploading = false;
            // Reached after the loop finishes, even when up to three items failed.
            MyModel.Navigation.ShowView(Viewtype.Projekte, null, CalneVel.Navigation.TransitionDirection.LeftFromBack);
        }

        public async Task<bool> Upload(UploadContainer container)
        {
            try
            {
                await container.Item.Upload(MyModel.Model);
                // Set only when Upload returns without throwing, whatever bool it returns.
                container.Item.Uploaded = true;
            }
            catch (FileNotFoundException fex)
            {
                Logger.Error("Error uploading ProjectItem, ", fex);

                // "Ja" lets the following uploads mark entries with missing images as done, as
                // ProjektItem.Upload does; the method returns false either way.
                ProjektItem.DeleteOnImageMissing = await MainPage.Instanze.DisplayAlert("Achtung", "Fehler beim Übertragen eines Bildes. Das Bild wurde nicht gefunden. Die übrigen Bilder werden weiter übertragen. Sollen diese Einträge automatisch gelöscht werden?", "Ja", "Nein");
                // Records that the user has already answered the missing-image question.
                ProjektItem.DeleteOnImageMissingChecked = true;

                return false;
            }
            catch (Exception ex)
            {
                Logger.Error("Error uploading ProjectItem, ",ex);

                // The exception text is appended to the message shown to the user.
                await MainPage.Instanze.DisplayAlert("Achtung", "Fehler beim Übertragen eines Bildes. Die übrigen Bilder werden weiter übertragen." + Environment.NewLine + ex, "OK");

                return false;
            }

            return true;
        }
    }
}

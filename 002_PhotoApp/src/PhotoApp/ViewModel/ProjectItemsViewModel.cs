/*
 * Lists the items of one project and adds, opens, sends and deletes them. OnEnter from outside its
 * own sub-views stores the project, sets the title from it and filters the shared
 * Model.ProjectItems collection to that project; OnLeave clears the project unless the target is
 * one of those sub-views. ProjektItems reads the filtered view newest first, and the collection's
 * ViewChanged event makes bindings re-read it. New photos come from a looping camera capture, the
 * PhotoCamera view, or the gallery picker, whose results arrive later through
 * OnMediaPickedCompleted. That handler and the capture loop both build items for CurrentProjekt,
 * so the project must be set before photos arrive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

using TallaVan.Icons;

using CalneVel.Control.Functions;
using CalneVel.Models;
using CalneVel.Navigation;

using PhotoApp.Control.ProjectItem;
using PhotoApp.LocalDatabase.Syncronisation;
using PhotoApp.Navigation;
using PhotoApp.Xtra.GalleryImagePicker;
using PhotoApp.Xtra.Storage;
using PhotoApp.View;

using Xamarin.Essentials;
using Xamarin.Forms;
using Plugin.Media;
using Plugin.Media.Abstractions;
using PhotoApp.LocalDatabase.Entry;
using System.IO;
using CalneVel.Xtra.Imageing;
using Plugin.AudioRecorder;

namespace PhotoApp.ViewModel
{
    public class ProjectItemsViewModel : ViewModelBase
    {
        /// <summary>
        /// Filled from the project's Suchbegriff in OnEnter, and empty until a project has been
        /// entered.
        /// </summary>
        private string _displayTitel= string.Empty;
        public override string DisplayTitel => _displayTitel;
        /// <summary>
        /// Used to hide and unhide the page around the camera plugin capture.
        /// </summary>
        private ProjectItemsView MyView { get; set; }
        private Projekt _CurrentProjekt;

        AudioPlayer _audioplayer = new AudioPlayer();

        public ProjectItemsViewModel(ProjectItemsView view,AppModel appmodel, Provider<Viewtype> navigationprovider) : base(appmodel, navigationprovider)
        {
            MyView = view;

            // Re-raises ProjektItems whenever the shared collection reports a view change, so a
            // binding reads the sorted list again.
            Model.ProjectItems.ViewChanged+= () =>
            {
                OnPropertyChanged(nameof(ProjektItems));
            };
        }

        /// <summary>
        /// Coming back from one of its own sub-views keeps the current project and filter. That
        /// return leaves the method at once, skipping the title, the filter, base.OnEnter and the
        /// picker subscription below. From any other caller param should be a Projekt; if it is
        /// not, CurrentProjekt is null, the title line throws, and the error is logged with
        /// base.OnEnter skipped.
        /// </summary>
        public override void OnEnter(Viewtype caller, object param)
        {
            // Raised before the early return, so the stripe refreshes on every entry.
            OnPropertyChanged(nameof(Functions));
            try
            {
                if (caller == Viewtype.About || caller == Viewtype.ProjektItemImage || caller == Viewtype.ProjektItemVoicenote || caller == Viewtype.SoundPlayer || caller == Viewtype.ProjektItems || caller == Viewtype.ProjektItemTextNote)
                    return;

                CurrentProjekt = param as Projekt;
                _displayTitel = CurrentProjekt.Suchbegriff;
                // The list, the export and the deletion of sent items take this project's items.
                Model.ProjectItems.FilterView(CurrentProjekt.IDProjekt.ToString());

                base.OnEnter(caller, param);

            }
            catch (Exception e)
            {
                Logger.Error($"Pojektitems OnEnter ", e);
            }

            // Removing before adding keeps a single subscription of this handler across repeated
            // entries.
            Model.MultiMediaPickerService.OnMediaPickedCompleted -= MultiMediaPickerService_OnMediaPickedCompleted;
            Model.MultiMediaPickerService.OnMediaPickedCompleted += MultiMediaPickerService_OnMediaPickedCompleted;
        }

        public override void OnLeave(Viewtype destination)
        {
            try 
            {
                // Same sub-view list as in OnEnter: leaving for one of them keeps the project so a
                // return resumes it, and any other destination clears it.
                if (destination != Viewtype.About && destination != Viewtype.ProjektItemImage && destination != Viewtype.ProjektItemVoicenote && destination != Viewtype.SoundPlayer && destination != Viewtype.ProjektItems && destination != Viewtype.ProjektItemTextNote )
                    CurrentProjekt = null;

                base.OnLeave(destination);

            }
            catch (Exception e)
            {
                Logger.Error($"OnLeave Projektitems ", e);
            }
        }

        public ICommand OpenItemCommand => new Command(OpenItemCommandFired);
        /// <summary>
        /// param must be a ProjektItem. Only items with a PhotoFilename open the image view, and
        /// the item itself is passed as the view parameter.
        /// </summary>
        public void OpenItemCommandFired(object param)
        {
            if ((param as ProjektItem).Uploading) return;

            // Falls das Bild noch auf den Server gesendet wird soll das bild nicht einsehbar sein!
            if (!string.IsNullOrEmpty((param as ProjektItem).PhotoFilename))
                Navigation.ShowView(Viewtype.ProjektItemImage, param, TransitionDirection.RightOnTop);
        }

        public ICommand DeleteItemCommand => new Command(DeleteItemCommandFired);
        /// <summary>
        /// On confirmation the item's files are deleted first, then the item is removed from the
        /// shared collection.
        /// </summary>
        public async void DeleteItemCommandFired(object param)
        {
            if (await Navigation.CreateMessage("Wollen Sie den Eintrag wirklich löschen?", "Eintrag löschen", "Nein", "Ja"))
            {
                (param as ProjektItem).DeleteFileItems();
                Model.ProjectItems.Remove(param as ProjektItem);
            }
        }

        public ICommand SendItemCommand => new Command(SendItemCommandFired);
        public async void SendItemCommandFired(object param)
        {
            // An item already uploading is ignored, so the same item does not start a second
            // upload; otherwise the upload is awaited.
            if ((param as ProjektItem).Uploading) return;

            await (param as ProjektItem).Upload(Model);
        }

        /// <summary>
        /// fromLibrary opens the gallery picker, whose results arrive through
        /// OnMediaPickedCompleted rather than as a return value. newCameraModul opens the
        /// PhotoCamera view for the current project; otherwise the camera plugin runs with settings
        /// from AppSettings. loop keeps taking photos until the camera returns null; with loop
        /// false, one photo is taken. Callers do not await this method, so errors only reach the
        /// catch blocks and the log.
        /// </summary>
        private async void takePhoto(bool loop, bool fromLibrary = false, bool newCameraModul = false)
        {
            try
            {
                if (!fromLibrary)
                {
                    if (newCameraModul)
                    {
                        Navigation.ShowView(Viewtype.PhotoCamera, CurrentProjekt, TransitionDirection.None);
                    }
                    else
                    {
                        StoreCameraMediaOptions mediaSettings = new StoreCameraMediaOptions
                        {
                            SaveToAlbum = AppSettings.CamaraSettings.SaveToAlbum,
                            AllowCropping = AppSettings.CamaraSettings.Cropping,
                            CompressionQuality = AppSettings.CamaraSettings.Compression,
                            PhotoSize = AppSettings.CamaraSettings.PhotoSize,
                            CustomPhotoSize = AppSettings.CamaraSettings.CustomPhotoSize
                        };

                        Plugin.Media.Abstractions.MediaFile result;
                        // Example with loop true: three photos followed by a cancelled capture
                        // give three new items, because the fourth call returns null and ends the
                        // loop.
                        do
                        {
                            result = await CrossMedia.Current.TakePhotoAsync(mediaSettings);

                            // The view is hidden during capture and unhidden once the loop ends,
                            // or by the catch below when an exception ends it.
                            MyView.HideAll();

                            if (result != null)
                            {
                                // The photo is copied into memory so it can still be saved after
                                // the media file is disposed.
                                MemoryStream ms = new MemoryStream();
                                // The photo stream and the media file are released before the
                                // original is deleted.
                                using (Stream s = result.GetStream())
                                    CopyStream(s, ms);
                                result.Dispose();

                                // Writes the photo and a thumbnail of size
                                // AppSettings.NewCameraThumbnailSize into the cache directory;
                                // only the returned filename is stored on the item.
                                FileHelper.SaveImageWithThumb(FileSystem.CacheDirectory, ms.ToArray(), out string filename, out string thumbnail, image_orientation: null, thumbnailsize: AppSettings.NewCameraThumbnailSize);

                                if (!AppSettings.CamaraSettings.SaveToAlbum)
                                {
                                    File.Delete(result.Path); //Die originale löschen damit sie nicht in die Gallerie gespeichert werden
                                }
                                // The item takes the capture time as CreationTime, which sorts it
                                // near the top of the newest-first ProjektItems. It is added to
                                // the collection before Geolocate is called.
                                ProjektItem It = new ProjektItem { IDProjekt = CurrentProjekt.IDProjekt, PhotoFilename = filename, CreationTime = DateTime.Now };
                                Model.ProjectItems.Add(It);
                                It.Geolocate();
                            }
                        } while (result != null && loop);
                    }

                    // Also runs on the PhotoCamera view path, where nothing was hidden.
                    MyView.UnhideAll();
                }
                else
                {
                    try
                    {
                        // Only starts the picking; the picked files are handled later by
                        // MultiMediaPickerService_OnMediaPickedCompleted.
                        await Model.MultiMediaPickerService.PickPhotosAsync();
                    }
                    catch (Exception e)
                    {
                        Logger.Error($"PickPhoto Error ", e);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error($"ProjectItems takePhoto ", e);
                MyView.UnhideAll();
            }
        }


        public IEnumerable<ProjektItem> ProjektItems
        {
            get
            {
                // Each read rewrites PhotoFilename to the cache directory plus the last segment of
                // ImagePath, starting with '/'. For example, ".../x/123.jpg" becomes
                // CacheDirectory + "/123.jpg". An item whose ImagePath has no '/', or without a photo
                // (a voice note), keeps its names.
                var ortedProjectItems = Model.ProjectItems.ViewCollection.OrderByDescending(x => x.CreationTime).ToList();

                foreach (var Photo in ortedProjectItems)
                {
                    if (Photo.ImagePath == null || Photo.ImagePath.LastIndexOf('/') < 0)
                        continue;
                    string imagepathlastword =  Photo.ImagePath.Substring(Photo.ImagePath.LastIndexOf('/'));
                    Photo.PhotoFilename = FileSystem.CacheDirectory + imagepathlastword;
                }

                // The sorted copy is returned, not the live view, so later collection changes
                // reach bindings only through the ViewChanged notification.
                return ortedProjectItems;
            }
        }

        /// <summary>
        /// Set in OnEnter and set to null in OnLeave; the setter raises a change only when the
        /// value differs.
        /// </summary>
        public Projekt CurrentProjekt
        {
            get => _CurrentProjekt;
            set
            {
                if (_CurrentProjekt != value)
                {
                    _CurrentProjekt = value;
                    OnPropertyChanged(nameof(CurrentProjekt));
                }
            }
        }

        /// <summary>
        /// The body runs on the main thread, where the loading indicator, the file moves and the
        /// collection adds happen. A null or empty pick does nothing, not even the loading
        /// indicator. A file is imported only when both its image and its preview exist; other
        /// files are skipped without a message. Each import moves the picked files into the cache
        /// directory and stamps the image with the picker's CreatingDate. The new item for
        /// CurrentProjekt gets that same date, so the list orders picked photos by their date
        /// rather than by import time.
        /// </summary>
        private void MultiMediaPickerService_OnMediaPickedCompleted(object sender, System.Collections.Generic.IList<PhotoApp.Xtra.GalleryImagePicker.MediaFile> e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (e != null && e.Any())
                {
                    Navigation.ShowLoading("Bilder werden gespeichert ...");

                    foreach (var MediaFile in e)
                    {
                        if (File.Exists(MediaFile.Path) && File.Exists(MediaFile.PreviewPath))
                        {
                            // The current tick count plus the file's place in the pick names both
                            // the photo and its thumbnail, for example "638…_thumbnail.jpg", so two
                            // files picked within the same tick do not collide.
                            string ticksString = (DateTime.Now.Ticks + e.IndexOf(MediaFile)).ToString();

                            string filename = Path.Combine(FileSystem.CacheDirectory,ticksString + ".jpg");
                            File.Move(MediaFile.Path, filename);
                            File.SetCreationTimeUtc(filename, MediaFile.CreatingDate);

                            string thumbnailFilename = Path.Combine(FileSystem.CacheDirectory, ticksString + "_thumbnail.jpg");

                            if (File.Exists(MediaFile.PreviewPath))
                            {
                                File.Move(MediaFile.PreviewPath, thumbnailFilename);
                            }
                            else
                            {
                                // The platform IPhotoResizer makes a thumbnail from the stored
                                // image with the arguments shown; a null result leaves no
                                // thumbnail file.
                                byte[] thumb = DependencyService.Get<IPhotoResizer>().ResizeImage(File.ReadAllBytes(filename), 1024f, 1024f, 50);
                                if (thumb != null)
                                {
                                    File.WriteAllBytes(thumbnailFilename, thumb);
                                }
                            }

                            // Unlike the camera path, Geolocate runs here before the item is
                            // added.
                            ProjektItem It = new ProjektItem { IDProjekt = CurrentProjekt.IDProjekt, PhotoFilename = filename, CreationTime = MediaFile.CreatingDate };
                            It.Geolocate();

                            Model.ProjectItems.Add(It);
                        }
                    }

                    Navigation.HideLoading();
                }
            });
        }

        public ICommand FunctionstripeCommand => new Command(FunctionstripeCommandFired);
        /// <summary>
        /// param must be a Function value; a value with no branch does nothing.
        /// </summary>
        public async void FunctionstripeCommandFired(object param)
        {
            Function f = (Function)param;
            if (f == Function.BildNeu)
            {
                string result;
                // The offered choices depend on UseMultiCameraModul. "Kamera" opens the
                // PhotoCamera view, "Photoalbum" the picker, "mehrere Photos" the camera loop, and
                // "Einzelphoto" a single photo. Any other result, such as cancelling, matches no
                // branch.
                if (!AppSettings.UseMultiCameraModul)
                    result = await Navigation.CreateActionSheet("Photoauswahl", null, "Abbrechen", new[] { "mehrere Photos", "Einzelphoto", "Photoalbum" });
                else
                    result = await Navigation.CreateActionSheet("Photoauswahl", null, "Abbrechen", new[] { "Kamera", "Photoalbum" });

                // takePhoto is async void and is not awaited, so this command finishes before the
                // capture does.
                if (result == "Kamera")
                {
                    takePhoto(true,false, true);
                }
                else if (result == "Photoalbum")
                {
                    takePhoto(false, true); // Took from library
                }
                else if (result == "mehrere Photos")
                {
                    takePhoto(true);
                }
                else if (result == "Einzelphoto")
                {
                    takePhoto(false);
                }

            }
            else if(f == Function.BilderVersenden)
            {
                try
                {
                    // Takes the not yet uploaded items of the current project's filtered view and
                    // hands that list to the ExportFoto view. An exception while building the list
                    // or navigating shows a retry message instead.
                    List<ProjektItem> enqueued = Model.ProjectItems.ViewCollection.Where(x => !x.Uploaded).ToList();

                    Navigation.ShowView(Viewtype.ExportFoto, enqueued, true, TransitionDirection.None);
                }
                catch (Exception e)
                {
                    await Navigation.CreateMessage("Fehler beim Versenden." + Environment.NewLine + "Bitte versuchen Sie es erneut.", "Hinweis", "OK");
                }
            }
            else if(f == Function.Sprachrecord)
            {
                // This passes the current project to the voice note view, where the image view
                // passes a single item.
                Navigation.ShowView(Viewtype.ProjektItemVoicenote, CurrentProjekt, TransitionDirection.None);
            }
            else if(f == Function.LoescheVersendeteBilder)
            {
                if (await Navigation.CreateMessage("Wirklich alle versendeten Elemente löschen?", "Frage",  "Nein", "Ja"))
                {
                    // For each uploaded item in the filtered view, its files are deleted, then the
                    // matching item is found in the full collection by IDProjektItem and removed.
                    // Single throws if no item, or more than one, has that id.
                    foreach (ProjektItem item in Model.ProjectItems.ViewCollection.Where(x => x.Uploaded))
                    {
                        item.DeleteFileItems();

                        ProjektItem Toremove = Model.ProjectItems.Single(x => x.IDProjektItem == item.IDProjektItem);

                        Model.ProjectItems.Remove(Toremove);
                    }
                }
            }
        }

        /// <summary>
        /// Three fixed entries, rebuilt on each read, with icons sized 35 times IconFactorSize.
        /// </summary>
        public List<FunctionstripeFunction> Functions
        {
            get
            {
                return new List<FunctionstripeFunction>()
                {
                    new FunctionstripeFunction
                    {
                        FunctionIcon= new camera(){HQSize = 35 * AppSettings.IconFactorSize, LQSize = 35 * AppSettings.IconFactorSize,IconColor= "#757575"},
                        Function= Function.BildNeu,
                        FunctionText="Neues Photo"
                    },

                    new FunctionstripeFunction
                    {
                        FunctionIcon= new cloud_sync(){HQSize = 35 * AppSettings.IconFactorSize, LQSize = 35 * AppSettings.IconFactorSize,IconColor= "#757575"},
                        Function= Function.BilderVersenden,
                        FunctionText="Elementversand"
                    },

                    new FunctionstripeFunction
                    {
                        FunctionIcon= new delete(){HQSize= 35 * AppSettings.IconFactorSize , LQSize = 35 * AppSettings.IconFactorSize,IconColor= "#757575"},
                        Function= Function.LoescheVersendeteBilder,
                        FunctionText="Löschen"
                    }
                };
            }
        }


        /// <summary>
        /// Copies in 16 KB chunks until Read returns 0, then rewinds output so the next reader
        /// starts at byte 0, and returns the same stream. Example: a 40,000-byte photo is read as
        /// 16,384, 16,384 and 7,232 bytes, and the fourth read returns 0 and ends the loop.
        /// </summary>
        private static MemoryStream CopyStream(Stream input, MemoryStream output)
        {
            byte[] buffer = new byte[16 * 1024];
            int bytesRead;

            while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, bytesRead);
            }
            output.Position = 0;
            return output;
        }
    }
}

/*
 * Holds one captured entry of a project: photo, voice note and video file names, a text note and
 * an optional location. Upload reads the files from the app cache directory and builds a server
 * item. On success it marks the entry Uploaded and writes it through the app model's item
 * collection with DoSaveOnly. Most setters raise PropertyChanged only on a real change, and none
 * do while PreventOnPropertyChanged is set. A SyncronizedObservableCollection holding the entry
 * subscribes to these events to save it.
 */
using CodexApiClient.Api.Models;
using CodexApiClient.Api.Models.Geography;
using PhotoApp.Models;
using PhotoApp.ServerInterface;
using PhotoApp.Xtra.Storage;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace PhotoApp.LocalDatabase.Entry
{
    public class ProjektItem : INotifyPropertyChanged, IEntry
    {
        public static CalneVel.Xtra.Logging.ILogger Logger = DependencyService.Get<CalneVel.Xtra.Logging.ILogManager>().GetLog();
        /// <summary>
        /// Being async void, this cannot be awaited, so the coordinates are set some time after the
        /// call returns. Any failure is swallowed and leaves both coordinates unchanged, including
        /// a null last known location that makes the property access throw.
        /// </summary>
        public async void Geolocate()
        {
            try
            {
                var location = await Geolocation.GetLastKnownLocationAsync();
                ImageLatitude = location.Latitude;
                ImageLonditude = location.Longitude;
            }
            catch (Exception)
            {
            }
        }
        public long IDProjektItem { get;  set; }
        public long IDProjekt { get; set; }
        public DateTime LastSyncUpdate { get; set; }
        /// <summary>
        /// The project id as text, so filtering a collection of items matches digits of the project
        /// id.
        /// </summary>
        public string FilterField => IDProjekt.ToString();

        /// <summary>
        /// A set Delete flag hides the entry from the collection's ViewCollection, and its change
        /// event makes that collection save the entry.
        /// </summary>
        public bool Delete { get => _Delete; set { if (_Delete != value) { _Delete = value; OnPropertyChanged(nameof(Delete)); } } }
        private bool _Delete;
        public DateTime CreationTime { get; set; }

        public long LocalId => IDProjektItem;

        public string PhotoFilename
        {
            get => _PhotoFilename;
            set
            {
                if (_PhotoFilename != value)
                {
                    _PhotoFilename = value;
                    OnPropertyChanged(nameof(PhotoFilename));
                    OnPropertyChanged(nameof(PhotoThumbFilename));
                }
            }
        }
        /// <summary>
        /// Example: 'a.jpg' gives 'a_thumbnail.jpg'. Every lowercase '.jpg' is replaced, and a name
        /// without one comes back unchanged.
        /// </summary>
        public string PhotoThumbFilename => string.IsNullOrEmpty(PhotoFilename)? null: PhotoFilename.Replace(".jpg", "_thumbnail.jpg");
        public string VoicenoteFilename
        {
            get => _VoicenoteFilename;
            set
            {
                if (_VoicenoteFilename != value)
                {
                    _VoicenoteFilename = value;
                    OnPropertyChanged(nameof(VoicenoteFilename));
                }
            }
        }
        public string VideoFilename
        {
            get => _VideoFilename;
            set
            {
                if (_VideoFilename != value)
                {
                    _VideoFilename = value;
                    OnPropertyChanged(nameof(VideoFilename));
                }
            }
        }

        public bool IsReadonly => Uploaded || Uploading;
        public bool Uploading
        {
            get => _Uploading;
            set
            {
                if (_Uploading != value)
                {
                    _Uploading = value;
                    OnPropertyChanged(nameof(Uploading));
                }
            }
        }
        /// <summary>
        /// This setter raises no PropertyChanged, so setting it updates no binding and triggers no
        /// automatic save; Upload calls DoSaveOnly itself afterwards.
        /// </summary>
        public bool Uploaded
        {
            get => _Uploaded;
            set
            {
                if (_Uploaded != value)
                {
                    _Uploaded = value;
                }
            }
        }

        public string TextNote
        {
            get => _TextNote;
            set
            {
                if (_TextNote != value)
                {
                    _TextNote = value;
                    OnPropertyChanged(nameof(TextNote));
                }
            }
        }
        /// <summary>
        /// Returns false on a server error message or an unexpected exception. Returns true on
        /// success, and also whenever a file is missing, whether or not the entry was then marked
        /// uploaded. Failures are shown as alerts, so a caller can go on with the next item.
        /// </summary>
        public async Task<bool> Upload(AppModel appModel)
        {
            try
            {
                // On the demo device with demo uploads disabled, it only waits four seconds and
                // marks the entry uploaded, sending and saving nothing.
                if (AppConstants.DISABLE_UPLOAD_ON_DEMO)
                {
                    if (AppSettings.DeviceIdent.ToString() == AppConstants.DEMODEVICE_ID)
                    {
                        await Task.Delay(4000);
                        Uploaded = true;
                        return true;
                    }
                }
                // Single throws when no project, or more than one, has this id; the general catch
                // then shows the error and returns false.
                var project = appModel.Projekte.Single(x => x.IDProjekt == IDProjekt);
                var cacheImg = PhotoFilename;
                // If the stored path does not exist as given, its part from the last '/' on is
                // appended to the cache directory. Example: '/old/dir/a.jpg' becomes
                // CacheDirectory + '/a.jpg'. A name without '/' makes Substring throw.
                if (!string.IsNullOrEmpty(cacheImg) && !System.IO.File.Exists(cacheImg))
                {
                    var imgname = cacheImg.Substring(cacheImg.LastIndexOf('/'));
                    cacheImg = FileSystem.CacheDirectory + imgname;
                }
                // The item counts as a photo whenever a photo name is set, and otherwise as a
                // voice note. Voice note bytes are also sent separately in VoicenoteData when that
                // file exists. A location is sent only when both coordinates are set.
                var item = new CodexApiClient.Api.Models.ProjektItem()
                {
                    Textnote = TextNote,
                    Itemtype = !string.IsNullOrEmpty(PhotoFilename) ? CodexApiClient.Api.Models.ProjektItemType.Image : CodexApiClient.Api.Models.ProjektItemType.Voicememo,
                    Data = !string.IsNullOrEmpty(PhotoFilename) ? System.IO.File.ReadAllBytes(cacheImg) : System.IO.File.ReadAllBytes(System.IO.Path.Combine(FileSystem.CacheDirectory,VoicenoteFilename)), 
                    Location = ImageLatitude == null || ImageLonditude == null ? null : new CodexApiClient.Api.Models.Geography.Point() { Latitude = (decimal)ImageLatitude.Value, Longitude = (decimal)ImageLonditude.Value },
                    Creationtime = CreationTime,
                    Repair = project.Reparatur == null? false: project.Reparatur.Value,
                    ProjektNr = project.PrjNr,
                    VoicenoteData = !string.IsNullOrEmpty(VoicenoteFilename) && System.IO.File.Exists(System.IO.Path.Combine(FileSystem.CacheDirectory, VoicenoteFilename)) ? System.IO.File.ReadAllBytes(System.IO.Path.Combine(FileSystem.CacheDirectory, VoicenoteFilename)) : null
                };
                // A null or empty reply means success; any other text is the server's error
                // message. If neither a photo nor a voice note name is set, building the item
                // throws before this call.
                var ret = (await Server.SendProjektItem(item));
                if (string.IsNullOrEmpty(ret))
                {
                    Uploaded = true;
                   appModel.ProjectItems.DoSaveOnly(this);
                }
                else
                {
                    await MainPage.Instanze.DisplayAlert("Achtung", "Fehler beim Übertragen eines Bildes. Die übrigen Bilder werden weiter übertragen." + Environment.NewLine + Environment.NewLine+ ret, "OK");
                    return false;
                }
                return true;
            }
            catch (System.IO.FileNotFoundException ex)
            {
                // The static flags make the user answer only once per process whether entries with
                // missing images should be dropped. That answer is reused for every later missing
                // file; with yes the entry is marked uploaded and saved.
                Logger.Error("Error uploading ProjectItem, ", ex);
                if (!DeleteOnImageMissingChecked)
                {
                    DeleteOnImageMissing = await MainPage.Instanze.DisplayAlert("Achtung", "Fehler beim Übertragen eines Bildes. Das Bild wurde nicht gefunden. Die übrigen Bilder werden weiter übertragen. Sollen Einträge mit fehlenden Bildern automatisch gelöscht werden?", "Ja", "Nein");
                    DeleteOnImageMissingChecked = true;
                }
                if (DeleteOnImageMissing)
                {
                    Uploaded = true;
                   appModel.ProjectItems.DoSaveOnly(this);
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("Error uploading ProjectItem, ", ex);
                await MainPage.Instanze.DisplayAlert("Achtung", "Fehler beim Übertragen eines Bildes. Die übrigen Bilder werden weiter übertragen." + Environment.NewLine + Environment.NewLine + ex, "OK");
                return false;
            }
        }
        public static bool DeleteOnImageMissingChecked { get; set; } = false;
        public static bool DeleteOnImageMissing { get; set; } = false;
        /// <summary>
        /// Deletes photo and thumbnail through their cache paths, but the voice note by its stored
        /// name as given, then clears both names. The video file is left alone. File.Delete ignores
        /// absent files. Any exception skips clearing the names and is only logged.
        /// </summary>
        public void DeleteFileItems()
        {
            try
            {
                if (!string.IsNullOrEmpty(PhotoFilename))
                {
                    File.Delete(PhotoThumbFilename);
                    File.Delete(ImagePath);
                }
                if (!string.IsNullOrEmpty(VoicenoteFilename))
                {
                    File.Delete(VoicenoteFilename);
                }
                PhotoFilename = null;
                VoicenoteFilename = null;
            }
            catch (Exception ex)
            {
                Logger.Error("Fehler beim löschen der FileItems ", ex);
            }
        }
        public void DeleteVoiceNote()
        {
            try
            {
                if (!string.IsNullOrEmpty(VoicenoteFilename))
                {
                    File.Delete(VoicenoteFilename);
                }
                VoicenoteFilename = null;
            }
            catch (Exception ex)
            {
                Logger.Error("Fehler beim löschen der Sprachnotiz ", ex);
            }
        }

        /// <summary>
        /// Replaces the photo file, reads the bytes back and rebuilds the thumbnail with
        /// NewCameraThumbnailSize for both dimensions. A null result keeps the old thumbnail.
        /// PhotoFilename must be set, because a null ImagePath makes WriteAllBytes throw, and
        /// nothing is caught here. The notifications reload bound images although the names are
        /// unchanged.
        /// </summary>
        public void OverrideImage(byte[] image)
        {
            if (File.Exists(ImagePath))
            {
                File.Delete(ImagePath);
            }
            File.WriteAllBytes(ImagePath, image);
            image = System.IO.File.ReadAllBytes(ImagePath);
            var thumb = DependencyService.Get<CalneVel.Xtra.Imageing.IPhotoResizer>().ResizeImage(image, AppSettings.NewCameraThumbnailSize, AppSettings.NewCameraThumbnailSize, 100);
            if (thumb != null)
            {
                if (File.Exists(ImageThumbnailPath))
                {
                    File.Delete(ImageThumbnailPath);
                }
                File.WriteAllBytes(ImageThumbnailPath, thumb);
            }
            OnPropertyChanged(nameof(Imagesource));
            OnPropertyChanged(nameof(ImageThumbSource));
        }
        /// <summary>
        /// The setter discards any value; the source is always rebuilt from PhotoFilename.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public ImageSource Imagesource
        {
            get
            {
                if (string.IsNullOrEmpty(PhotoFilename))
                    return null;
                return ImageSource.FromFile(System.IO.Path.Combine(FileSystem.CacheDirectory, PhotoFilename));
            }
            set { }
        }
        [ExcludeFromCodeCoverage]
        public ImageSource ImageThumbSource
        {
            get
            {
                if (string.IsNullOrEmpty(PhotoThumbFilename))
                    return null;
                return ImageSource.FromFile(System.IO.Path.Combine(FileSystem.CacheDirectory, PhotoThumbFilename));
            }
            set { }
        }
        [ExcludeFromCodeCoverage]
        public string ImagePath
        {
            get
            {
                if (string.IsNullOrEmpty(PhotoFilename))
                    return null;
                return System.IO.Path.Combine(FileSystem.CacheDirectory, PhotoFilename);
            }
        }
        [ExcludeFromCodeCoverage]
        public string ImageThumbnailPath
        {
            get
            {
                if (string.IsNullOrEmpty(PhotoThumbFilename))
                    return null;
                return System.IO.Path.Combine(FileSystem.CacheDirectory, PhotoThumbFilename);
            }
        }
        public double? ImageLonditude { get => _ImageLonditude; set { if (_ImageLonditude != value) { _ImageLonditude = value; OnPropertyChanged(nameof(ImageLonditude)); } } }
        private bool _Uploading;
        private bool _Uploaded;
        private string _TextNote;
        private double? _ImageLonditude;
        private double? _ImageLatitude;
        private string _PhotoFilename;
        private string _VoicenoteFilename;
        private string _VideoFilename;

        public double? ImageLatitude { get => _ImageLatitude; set { if (_ImageLatitude != value) { _ImageLatitude = value; OnPropertyChanged(nameof(ImageLatitude)); } } }
        /// <summary>
        /// While true, no setter raises PropertyChanged, so bindings keep stale values and the
        /// holding collection neither saves the entry nor refreshes its view.
        /// </summary>
        public bool PreventOnPropertyChanged { get; set; }
        protected void OnPropertyChanged(string propertyName)
        {
            if (PreventOnPropertyChanged)
                return;
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        [ExcludeFromCodeCoverage]
        public event PropertyChangedEventHandler PropertyChanged;
    }
}

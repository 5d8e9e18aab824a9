/*
 * Backs an info and settings page. The constructor builds fixed option lists. Read-write
 * properties pass values through to AppSettings, and read-only properties report counts and sizes
 * of files in the cache directory. OnEnter calls RefreshView, which raises change notifications
 * for the computed storage figures so bindings re-read them on each entry. Commands switch between
 * app info and a text loaded from an embedded resource, open a link, or show, send or delete the
 * log file in the cache directory. Camera settings are copied from AppSettings.CamaraSettings,
 * changed and assigned back as a whole.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using CalneVel.Models;
using CalneVel.Navigation;
using PhotoApp.LocalDatabase;
using PhotoApp.LocalDatabase.Entry;
using PhotoApp.Models;
using PhotoApp.Navigation;
using PhotoApp.ServerInterface;
using PhotoApp.Xtra;
using PhotoApp.Xtra.Storage;
using Xamarin.Essentials;
using Xamarin.Forms;
using Command = Xamarin.Forms.Command;

namespace PhotoApp.ViewModel
{
	public class AboutViewModel : ViewModelBase
	{
		public override string DisplayTitel => "Info";

		public override bool CanBackstackCall
		{
			get
			{
				return true;
			}
		}

		public override bool CanRightNavButtonCall
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Starts true, so the page opens on the app info until a resource text is chosen.
		/// </summary>
		private bool _ShowAppInfo = true;
		private string _CurrentTxt;
		private string _CurrentGeoLocation;
		private List<PhotoSize> _PhotoSizes;
		private List<PhotoCompression> _PhotoCompressions;
		private List<double> _IconSizeSelection;
		private List<double> _FontFactorSelection;
		private List<int> _NewCameraThumbnailSizes;

		/// <summary>
		/// The Appsettings_Camera_CustomPhotoSize getter uses Single on PhotoSizes, so the stored
		/// CustomPhotoSize has to be one of 100, 75, 50 or 25 for that getter to return.
		/// </summary>
		public AboutViewModel(AppModel appmodel, Provider<Viewtype> navigationprovider) : base(appmodel, navigationprovider)
		{			

			PhotoSizes = new List<PhotoSize>()
			{
				new PhotoSize() { Name = "100 %", Value = 100 },
				new PhotoSize() { Name = "75 %", Value = 75 },
				new PhotoSize() { Name = "50 %", Value = 50 },
				new PhotoSize() { Name = "25 %", Value = 25 }
			};
			// Appsettings_Camera_Compression shows one of these or, for a Compression that the
			// quality slider set to another value, none.
			PhotoCompressions = new List<PhotoCompression>()
			{
				new PhotoCompression { Name = "0 %", Value = 0 },
				new PhotoCompression { Name = "25 %", Value = 25 },
				new PhotoCompression { Name = "50 %", Value = 50 },
				new PhotoCompression { Name = "75 %", Value = 75 }
			};
			// Offers 18 scale factors from 0.3 to 2 in steps of 0.1 for IconFactorSize.
			IconSizeSelection = new List<double>()
			{
				0.3, 0.4, 0.5, 0.6, 0.7, 0.8, 0.9,
				1, 1.1, 1.2, 1.3, 1.4, 1.5, 1.6, 1.7, 1.8, 1.9,
				2
			};
			// Offers 28 factors from 0.3 to 3 in steps of 0.1 for FontFactor.
			FontFactorSelection = new List<double>()
			{
				0.3, 0.4, 0.5, 0.6, 0.7, 0.8, 0.9,
				1, 1.1, 1.2, 1.3, 1.4, 1.5, 1.6, 1.7, 1.8, 1.9,
				2, 2.1, 2.2, 2.3, 2.4, 2.5, 2.6, 2.7, 2.8,
				2.9, 3
			};
			// Powers of two from 16 to 2048 offered for Appsettings_NewCameraThumbnailSize.
			NewCameraThumbnailSizes = new List<int>()
			{
				16, 32, 64, 128, 256, 512, 1024, 2048
			};
		}

		/// <summary>
		/// RefreshView runs before the base handler, so file counts, sizes and database figures are
		/// re-read each time the page is entered, not only when it is first built.
		/// </summary>
		public override void OnEnter(Viewtype caller, object param)
		{
			RefreshView();
			base.OnEnter(caller, param);
		}

		/// <summary>
		/// Each read of the property creates a new Command bound to ChangeInfoTypeCommandFired.
		/// </summary>
		public ICommand ChangeInfoTypeCommand
		{
			get
			{
				return new Command(ChangeInfoTypeCommandFired);
			}
		}

		/// <summary>
		/// The string param picks one of three paths: exactly "Info" shows the app info, a value
		/// starting with "http" (ordinal, so case-sensitive) is opened through Device.OpenUri, and
		/// any other value is taken as the name of a manifest resource in the assembly of App,
		/// whose text becomes CurrentTxt.
		/// </summary>
		public void ChangeInfoTypeCommandFired(object param)
		{
			if ((string)param == "Info")
			{
				ShowAppInfo = true;
				return;
			}

			if (((string)param).StartsWith("http", StringComparison.Ordinal))
			{
				Device.OpenUri(new Uri((string)param));
				return;
			}

			// ShowAppInfo is switched off before the resource is read. An unknown name gives a
			// null stream, and the StreamReader constructor then throws ArgumentNullException,
			// leaving CurrentTxt unchanged.
			ShowAppInfo = false;          
			string manifestResourceInfo = (string)param;
			Stream stream = typeof(App).GetTypeInfo().Assembly.GetManifestResourceStream(manifestResourceInfo);
			string text = "";

			// Disposing the reader also closes the resource stream.
			using (var reader = new StreamReader(stream))
			{
				text = reader.ReadToEnd();
			}

			CurrentTxt = text;
		}

		public ICommand OpenLogCommand
		{
			get
			{
				return new Command(OpenLogCommandFired);
			}
		}

		/// <summary>
		/// Reads the whole log file from the cache directory and shows it as a message titled
		/// "log". A missing file throws inside the try and is only written to Logger.Error.
		/// </summary>
		public async void OpenLogCommandFired(object param)
		{
			try
			{
				string t = File.ReadAllText(Path.Combine(FileSystem.CacheDirectory, AppConstants.LOGFILENAME));
				Navigation.CreateMessage(t, "log", "OK");
			}
			catch (Exception ex)
			{
				Logger.Error("About OpenLog ", ex);
			}
		}

		public ICommand SendLogCommand
		{
			get
			{
				return new Command(SendLogCommandFired);
			}
		}

		/// <summary>
		/// The file is read before ShowLoading, so a missing log fails without a loading indicator.
		/// Any failure while reading or sending is logged and answered with an error message.
		/// </summary>
		public async void SendLogCommandFired(object param)
		{
			try
			{
                byte[] buffer = File.ReadAllBytes(Path.Combine(FileSystem.CacheDirectory, AppConstants.LOGFILENAME));

                Navigation.ShowLoading("Datei wird gesendet");

                await Server.SendLogfile(buffer);
			}
			catch (System.Exception ex)
			{
				Logger.Error("About SendLogCommand ", ex);
				await Navigation.CreateMessage("Fehler beim senden.", "Fehler", "OK");
			}
            // Runs after both the success and the error path, and on the error path only once the
            // awaited error message has completed.
            Navigation.HideLoading();
		}

		public ICommand DeleteLogCommand
		{
			get
			{
				return new Command(DeleteLogCommandFired);
			}
		}


		/// <summary>
		/// File.Delete does not throw for a file that does not exist, so the confirmation also
		/// appears when there was no log. RefreshView then updates the storage figures.
		/// </summary>
		public async void DeleteLogCommandFired(object param)
		{
			try
			{
				File.Delete(Path.Combine(FileSystem.CacheDirectory, AppConstants.LOGFILENAME));
				await Navigation.CreateMessage("Logfile wurde gelöscht", "Erflog", "OK");
				RefreshView();
			}
			catch (Exception ex)
			{
				Logger.Error("About DeleteLog ", ex);
			}
		}

		public bool ShowAppInfo
		{
			get
			{
				return _ShowAppInfo;
			}
			set
			{
				if (_ShowAppInfo != value)
				{
					_ShowAppInfo = value;
					OnPropertyChanged("ShowAppInfo");
				}
			}
		}

		public string CurrentTxt
		{
			get
			{
				return _CurrentTxt;
			}
			set
			{
				if (_CurrentTxt != value)
				{
					_CurrentTxt = value;
					OnPropertyChanged("CurrentTxt");
				}
			}
		}
		public string CurrentGeoLocation
		{
			get
			{
				return _CurrentGeoLocation;
			}
			set
			{
				if (_CurrentGeoLocation != value)
				{
					_CurrentGeoLocation = value;
					OnPropertyChanged("CurrentGeoLocation");
				}
			}
		}


		/// <summary>
		/// Raises notifications for properties that are computed on every read and have no setter
		/// that notifies. Most names are string literals, so renaming one of those properties means
		/// changing the string here too.
		/// </summary>
		private void RefreshView()
		{
			OnPropertyChanged("DB_ProjektCount");
			OnPropertyChanged("DB_Filesize");
			OnPropertyChanged("IMAGES_Filesize");
			OnPropertyChanged("DB_ProjektItemsCount");
			OnPropertyChanged("LocalPictureFilesCount");
			OnPropertyChanged("LocalPictureFilesSize");
			OnPropertyChanged("LocalVoiceFilesCount");
			OnPropertyChanged("LocalVoiceFilesSize");
			OnPropertyChanged("LocalLogFilesCount");
			OnPropertyChanged("LocalLogFilesSize");
			OnPropertyChanged(nameof(Appsettings_Camera_UseMultiCameraModul));
			OnPropertyChanged(nameof(Appsettings_NewCameraThumbnailSize));

		}

		/// <summary>
		/// Counts only the top level of the cache directory and returns 0 when the directory is
		/// missing.
		/// </summary>
		public int LocalPictureFilesCount
		{
			get
			{
				if (!Directory.Exists(FileSystem.CacheDirectory))
				{
					return 0;
				}
				return Directory.GetFiles(FileSystem.CacheDirectory, "*.jpg").Length;
			}
		}

		/// <summary>
		/// Sums file lengths in bytes, for example 1000 and 2500 give 3500. No matching files give
		/// 0.
		/// </summary>
		public long LocalPictureFilesSize
		{
			get
			{
				if (!Directory.Exists(FileSystem.CacheDirectory))
				{
					return 0;
				}
				var folder = new DirectoryInfo(FileSystem.CacheDirectory);
				return folder.EnumerateFiles("*.jpg").Sum(x => x.Length);
			}
		}

		public int LocalVoiceFilesCount
		{
			get
			{
				if (!Directory.Exists(FileSystem.CacheDirectory))
				{
					return 0;
				}
				return Directory.GetFiles(FileSystem.CacheDirectory, "*.wav").Length;
			}
		}

		public long LocalVoiceFilesSize
		{
			get
			{
				if (!Directory.Exists(FileSystem.CacheDirectory))
				{
					return 0;
				}
				var folder = new DirectoryInfo(FileSystem.CacheDirectory);
				return folder.EnumerateFiles("*.wav").Sum(x => x.Length);
			}
		}
		/// <summary>
		/// Counts every .txt file in the cache directory, not only the one file that the log
		/// commands read, send or delete.
		/// </summary>
		public int LocalLogFilesCount
		{
			get
			{
				if (!Directory.Exists(FileSystem.CacheDirectory))
				{
					return 0;
				}
				return Directory.GetFiles(FileSystem.CacheDirectory, "*.txt").Length;
			}
		}

		public long LocalLogFilesSize
		{
			get
			{
				if (!Directory.Exists(FileSystem.CacheDirectory))
				{
					return 0;
				}
				var folder = new DirectoryInfo(FileSystem.CacheDirectory);
				return folder.EnumerateFiles("*.txt").Sum(x => x.Length);
			}
		}

		public string DeviceIdent => AppSettings.DeviceIdent.ToString();

		/// <summary>
		/// The platform service is resolved through DependencyService on each read.
		/// </summary>
		public string AppVersion => DependencyService.Get<IAppVersionAndBuild>().GetVersionNumber();

		public string DB_ProjektCount => Model.Projekte.Count.ToString();

		public string DB_ProjektItemsCount => Model.ProjectItems.Count.ToString();

		/// <summary>
		/// Also resolved through DependencyService on each read; RefreshView notifies it on entry.
		/// </summary>
		public long DB_Filesize => DependencyService.Get<IDataBaseAccess>().DatabaseSize();

		public long IMAGES_Filesize => 0;

		/// <summary>
		/// Writes straight to AppSettings and raises no change notification.
		/// </summary>
		public bool Appsettings_BoldFont
		{
			get { return AppSettings.BoldFont; }
			set { AppSettings.BoldFont = value; }
		}

		/// <summary>
		/// The setter stores and notifies even when the value is unchanged.
		/// </summary>
		public bool Appsettings_Camera_UseMultiCameraModul
		{
			get => AppSettings.UseMultiCameraModul;
			set
			{
				AppSettings.UseMultiCameraModul = value;
				OnPropertyChanged(nameof(Appsettings_Camera_UseMultiCameraModul));
			}
		}

		public int Appsettings_NewCameraThumbnailSize
		{
			get => AppSettings.NewCameraThumbnailSize;
			set
			{
				AppSettings.NewCameraThumbnailSize = value;
				OnPropertyChanged(nameof(Appsettings_NewCameraThumbnailSize));
			}
		}


		/// <summary>
		/// The changed CameraOption is assigned back through the AppSettings.CamaraSettings setter
		/// instead of only being modified in place.
		/// </summary>
		public bool Appsettings_Camera_SaveToAlbum
		{
			get { return AppSettings.CamaraSettings.SaveToAlbum; }
			set
			{
				CameraOption camaraSettings = AppSettings.CamaraSettings;
				camaraSettings.SaveToAlbum = value;
				AppSettings.CamaraSettings = camaraSettings;
			}
		}

		/// <summary>
		/// Single throws when no entry of PhotoSizes, or more than one, matches the stored value.
		/// </summary>
		public PhotoSize Appsettings_Camera_CustomPhotoSize
		{
			get
			{
				return PhotoSizes.Single(x => x.Value == AppSettings.CamaraSettings.CustomPhotoSize);
			}
			set
			{
				// Null and the already stored value are ignored, so neither causes a write or a
				// notification.
				if (value == null || value.Value == AppSettings.CamaraSettings.CustomPhotoSize)
				{
					return;
				}

				CameraOption camaraSettings = AppSettings.CamaraSettings;
				camaraSettings.CustomPhotoSize = value.Value;
				AppSettings.CamaraSettings = camaraSettings;
				OnPropertyChanged("Appsettings_Camera_CustomPhotoSize");
			}
		}

		/// <summary>
		/// The setter is empty, so a two-way binding cannot change the platform flag.
		/// </summary>
		public bool OnIOS
		{
			get
			{
				if (Device.RuntimePlatform == Device.iOS)
				{
					return true;
				}
				return false;
			}
			set
			{
			}
		}

		public bool Appsettings_Camera_Cropping
		{
			get { return AppSettings.CamaraSettings.Cropping; }
			set
			{
				CameraOption camaraSettings = AppSettings.CamaraSettings;
				camaraSettings.Cropping = value;
				AppSettings.CamaraSettings = camaraSettings;
			}

		}

		/// <summary>
		/// SingleOrDefault returns null when no entry matches, and the setter ignores null, so a
		/// null selection never overwrites the stored value.
		/// </summary>
		public PhotoCompression Appsettings_Camera_Compression
		{
			get
			{
				return PhotoCompressions.SingleOrDefault(x => x.Value == AppSettings.CamaraSettings.Compression);
			}
			set
			{
				if (value == null || value.Value == AppSettings.CamaraSettings.Compression)
				{
					return;
				}

				CameraOption camaraSettings = AppSettings.CamaraSettings;
				camaraSettings.Compression = value.Value;
				AppSettings.CamaraSettings = camaraSettings;
				OnPropertyChanged("Appsettings_Camera_Compression");
			}
		}


		/// <summary>
		/// Exposes quality as 100 minus Compression. For example, 60 stores 40 and reads back 60,
		/// while 90 would store 10, is raised to 20 and reads back 80. No change notification is
		/// raised here.
		/// </summary>
		public int Camera_Compression
		{
			get
			{
				return 100 - AppSettings.CamaraSettings.Compression;
			}
			set
			{
				CameraOption camaraSettings = AppSettings.CamaraSettings;
				camaraSettings.Compression = 100 - value;
				// Compression values below 20 are clamped; this can store values other than
				// 0/25/50/75, for which Appsettings_Camera_Compression is null.
				if (camaraSettings.Compression < 20)
				{
					camaraSettings.Compression = 20;
				}
				AppSettings.CamaraSettings = camaraSettings;
			}

		}

		public bool Appsettings_ImageEditor_SaveToAlbum
		{
			get { return AppSettings.ImageEditorSettings.SaveToAlbum; }
			set
			{
				ImageEditorSettings imageEditorSettings = AppSettings.ImageEditorSettings;
				imageEditorSettings.SaveToAlbum = value;
				AppSettings.ImageEditorSettings = imageEditorSettings;
				OnPropertyChanged("Appsettings_ImageEditor_SaveToAlbum");
			}
		}


		/// <summary>
		/// Exact double comparison. A notification is raised only when the stored factor actually
		/// changes.
		/// </summary>
		public double IconFactorSize
		{
			get { return AppSettings.IconFactorSize; }
			set
			{
				if (AppSettings.IconFactorSize != value)
				{
					AppSettings.IconFactorSize = value;
					OnPropertyChanged("IconFactorSize");
				}
			}
		}


		public double FontFactor
		{
			get { return AppSettings.FontFactor; }
			set
			{
				if (AppSettings.FontFactor != value)
				{
					AppSettings.FontFactor = value;
					OnPropertyChanged("FontFactor");
				}
			}
		}


		/// <summary>
		/// The comparison is by reference, so assigning a new list with the same content still
		/// raises a notification.
		/// </summary>
		public List<PhotoSize> PhotoSizes
		{
			get
			{
				return _PhotoSizes;
			}
			set
			{
				if (_PhotoSizes != value)
				{
					_PhotoSizes = value;
					OnPropertyChanged("PhotoSizes");
				}
			}
		}

		public List<PhotoCompression> PhotoCompressions
		{
			get
			{
				return _PhotoCompressions;
			}
			set
			{
				if (_PhotoCompressions != value)
				{
					_PhotoCompressions = value;
					OnPropertyChanged("PhotoCompressions");
				}
			}
		}


		public List<double> IconSizeSelection
		{
			get
			{
				return _IconSizeSelection;
			}
			set
			{
				if (_IconSizeSelection != value)
				{
					_IconSizeSelection = value;
					OnPropertyChanged("IconSizeSelection");
				}
			}
		}


		public List<double> FontFactorSelection
		{
			get
			{
				return _FontFactorSelection;
			}
			set
			{
				if (_FontFactorSelection != value)
				{
					_FontFactorSelection = value;
					OnPropertyChanged("FontFactorSelection");
				}
			}
		}

		public List<int> NewCameraThumbnailSizes
		{
			get
			{
				return _NewCameraThumbnailSizes;
			}
			set
			{
				if (_NewCameraThumbnailSizes != value)
				{
					_NewCameraThumbnailSizes = value;
					OnPropertyChanged("NewCameraThumbnailSizes");
				}
			}
		}
	}
}

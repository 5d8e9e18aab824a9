/*
 * Hosts the app's screens inside one drawer control. The constructor sets global LiteDB id
 * mappings and the image editor's resource manager, creates the navigation provider and app model,
 * and wires the provider's events so that the provider decides what the page shows. On the first
 * Appearing, the view and view model pairs are built on a worker thread, then handed to the
 * provider on the main thread, which starts at registration info, welcome or the project list
 * depending on license and unlock state. The provider calls back to swap content and to show a
 * loader, alerts, action sheets and pop-ups. A second class offers a process-wide broadcast event
 * whose receivers can be held weakly.
 */
using CalneVel.Control.Navigation;
using CalneVel.Navigation;
using PhotoApp.Models;
using PhotoApp.LocalDatabase.Entry;
using PhotoApp.Navigation;
using PhotoApp.View;
using PhotoApp.ViewModel;
using PhotoApp.Xtra.GalleryImagePicker;
using Syncfusion.Licensing;
using Syncfusion.SfImageEditor.XForms;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Concurrent;
using System.Resources;
using LiteDB;
using PhotoApp.Xtra.Storage;

namespace PhotoApp
{
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Navigation provider keyed by Viewtype, created once in the constructor and passed to the
        /// app model and to every view model built in Handle_Appearing.
        /// </summary>
        private readonly Provider<Viewtype> _nav;
        private readonly AppModel _appmodel;
        /// <summary>
        /// Guards Handle_Appearing so the views are built and navigation is started only on the
        /// first Appearing; later appearances return at once.
        /// </summary>
        private bool _inizialized;

        /// <summary>
        /// Set to true by the first _nav_ShowContent call, which then hides the startup loader and
        /// resets the sync header.
        /// </summary>
        public bool Rendered { get; set; }

        /// <summary>
        /// Set in the constructor to the most recently constructed page, giving static access to
        /// it.
        /// </summary>
        public static MainPage Instanze { get; set; }

        /// <summary>
        /// Serialises content switches in _nav_ShowContent so the drawer's properties are set
        /// together for one view at a time.
        /// </summary>
        private readonly Object _presenterlocker = new object();

        /// <summary>
        /// MainPage für alle Views
        /// </summary>
        /// <param name="multiMediaPickerService">Android-Service</param>
        public MainPage(IMultiMediaPickerService multiMediaPickerService)
        {
            InitializeComponent();

            Instanze = this;

            // -----------------------------------------
            // --  Aktivieren für die Verteilung als App
            // -----------------------------------------
            SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");
                
            // Sprachdateien laden
            ImageEditorResourceManager.Manager = new ResourceManager($"PhotoApp.Assets.Localisazion.Syncfusion.SfImageEditor.XForms", Application.Current.GetType().Assembly);

            // DB-Entry-Zuordnung --
            BsonMapper.Global.Entity<Projekt>().Id(x => x.IDProjekt, false); // IDProjekt ohne AutoId. Oft stimmt die Notation in Entity (IDProjekt) nicht mit den Werten überein (ID). So löst man das Problem.
            BsonMapper.Global.Entity<ProjektItem>().Id(x => x.IDProjektItem, true); // IDProjektItem AUTO.Die BsonMapper.Global definiert den globalen Mapper. Wenn Sie etwas in Global ändern, wird die Konfiguration in allen nachfolgenden Instanzen der Klasse LiteDatabase angewendet, bevor Sie die Datenbank verwenden.

            //Lizenzprüfung bei Bedarf anzeigen
            appDrawer.TextSync = "Lizenzprüfung";

            // Navigation-Manager
            _nav = new Provider<Viewtype>();

            _appmodel = new AppModel(_nav);

            // Android Galerie und Aufnahme
            _appmodel.MultiMediaPickerService = multiMediaPickerService;

            // Beim Anzeigen der Page
            this.Appearing += Handle_Appearing;

            // -------------------
            // Eigene Controls
            // -------------------
            appDrawer.BackStackCall += AppDrawer_BackStackCall;      // Backstack-Call
            appDrawer.RightNavButtonCall += AppDrawer_RightNavButtonCall;   // About
            appDrawer.FunctionNavButtonCall += AppDrawer_FunctionNavButtonCall; // Einstellungen

            // Pages
            // -------
            _nav.ShowHideLoading += _nav_ShowHideLoading;
            // These handlers are attached in the constructor, before Handle_Appearing initialises
            // and starts the provider.
            _nav.ShowContent += _nav_ShowContent;
            _nav.ShowMessage += _nav_ShowMessage;
            _nav.DisplayPopSheet += _nav_DisplayPopSheet;

            // PopUps
            _nav.ShowPopUp += _nav_ShowPopUp;

            // Backstack-Inizialisieren
            BackStackProvider<Viewtype>.Instance.Inizialize(_nav);
        }

        /// <summary>
        /// Forwards to DisplayActionSheet, which takes cancel before destruction, and returns the
        /// chosen button's text. Counts of one to four options are spelled out; any other count
        /// passes the array as is. A null array shows a sheet with no extra buttons. Example:
        /// options {"A","B"} becomes DisplayActionSheet(title, cancel, destruct, "A", "B").
        /// </summary>
        private async Task<string> _nav_DisplayPopSheet(string title, string destruct, string cancel, params string[] options)
        {
            if (options == null)
                return await DisplayActionSheet(title, cancel, destruct);
            if (options.Length == 1)
                return await DisplayActionSheet(title, cancel, destruct, options[0]);
            if (options.Length == 2)
                return await DisplayActionSheet(title, cancel, destruct, options[0], options[1]);
            if (options.Length == 3)
                return await DisplayActionSheet(title, cancel, destruct, options[0], options[1], options[2]);
            if (options.Length == 4)
                return await DisplayActionSheet(title, cancel, destruct, options[0], options[1], options[2], options[3]);
            return await DisplayActionSheet(title, cancel, destruct, options);
        }

        /// <summary>
        /// A null view clears the drawer's pop-up; otherwise its View is shown. While a pop-up is
        /// set, _nav_ShowContent switches content with TransitionDirection.None.
        /// </summary>
        private void _nav_ShowPopUp(XView<Viewtype> content)
        {
            if (content == null)
            {
                appDrawer.PopUp = null;
                return;
            }
            appDrawer.PopUp = content.View;
        }

        /// <summary>
        /// The message text is only updated when showing; hiding leaves the last text in the
        /// loader.
        /// </summary>
        private void _nav_ShowHideLoading(string msg, bool show)
        {
            if (show)
            {
                loader.SetText(msg);
                loader.IsVisible = true;
                return;
            }

            loader.IsVisible = false;
        }

        /// <summary>
        /// With ok null only the cancel button is shown and the result is always true. Otherwise
        /// DisplayAlert returns true for ok and false for cancel; for example, ok "Ja" and cancel
        /// "Nein" give true when Ja is tapped.
        /// </summary>
        private async Task<bool> _nav_ShowMessage(string title, string msg, string cancel, string ok)
        {
            if (ok == null)
            {
                await DisplayAlert(title, msg, cancel);
                return true;
            }

            return await DisplayAlert(title, msg, ok, cancel);
        }

        /// <summary>
        /// Marshals to the main thread so the provider can raise this from background work; each
        /// call replaces the drawer's content and header with those of the given view.
        /// </summary>
        private void _nav_ShowContent(XView<Viewtype> content, TransitionDirection direction)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                lock (_presenterlocker)
                {
                    try
                    {
                        if (content.Type == Viewtype.ProjektItemImage)
                        {
                            // ProjektItemImageView kommt von der CustomCamera und muss erneuert werden
                            (content.View as ProjectItemImageView).Dispose();
                            content.View = new ProjectItemImageView();
                        }
                        // The camera view is kept, so pictures of a visit that was cancelled or
                        // left are discarded before the next one.
                        if (content.Type == Viewtype.PhotoCamera)
                            (content.View as PhotoCameraView).ResetCameraView();
                        // Als letztes die Anzeige des Content umschalten.
                        appDrawer.Brand = false;
                        // While a pop-up is open the switch happens without animation; otherwise
                        // the caller's direction is used.
                        appDrawer.Direction = (appDrawer.PopUp != null) ? TransitionDirection.None : direction;
                        // The back button, title and right button state come from the incoming
                        // view model, so they change with each view.
                        appDrawer.CanBackStackCall = content.ViewModel.CanBackstackCall;
                        appDrawer.HeaderText = content.ViewModel.DisplayTitel;
                        appDrawer.ViewContent = content.View;
                        appDrawer.CanRightNavButtonCall = content.ViewModel.CanRightNavButtonCall;
                    }
                    catch (Exception) { }
                }
                // Runs outside the lock and after the catch, so the startup loader is hidden after
                // the first content request even when the switch above throws.
                if (!Rendered)
                {
                    // Loader-Ausblenden
                    Rendered = true;
                    appDrawer.SyncZustand = SyncHeaderZustand.none;
                    loader.IsVisible = false;
                }
            });
        }

        private void AppDrawer_FunctionNavButtonCall()
        {
        }

        /// <summary>
        /// About-View
        /// </summary>
        private void AppDrawer_RightNavButtonCall()
        {
            // Opens About with the RightOnTop transition.
            _nav.ShowView(Viewtype.About, null, TransitionDirection.RightOnTop);
        }

        /// <summary>
        /// Eine View zurück in der Backstack
        /// </summary>
        private void AppDrawer_BackStackCall()
        {
            // Back navigation goes through the same provider that the backstack provider was
            // initialised with in the constructor.
            _nav.GoToLastView(null);
        }

        /// <summary>
        /// Erstmaliger Aufruf zum Start der App
        /// </summary>
        /// <param name="sender"></param>
        private async void Handle_Appearing(object sender, EventArgs e)
        {
            // The method is async void because it is an event handler; the flag is set before the
            // first await, so an Appearing during construction returns early.
            if (_inizialized)
                return;
            _inizialized = true;

            // Views und ViewModels vorbereiten
            await Task.Run(() =>
            {
                // ProjectViewModel and ExportFotoViewModel are passed to their views' constructors
                // as well as to XView, and ProjectItemsView to its view model, so each pair refers
                // to the same objects.
                ProjectViewModel projectVm = new ProjectViewModel(_appmodel, _nav);
                ExportFotoViewModel exportFotoViewModel = new ExportFotoViewModel(_appmodel, _nav);
                ProjectItemsView projectItemsView = new ProjectItemsView();

                // Bindung View - und die ViewModels hinzufügen.
                var views = new List<XView<Viewtype>>
                            {
                                new XView<Viewtype>(Viewtype.Willkommen,new WelcomeView(),new WelcomeViewModel(_appmodel,_nav)),
                                new XView<Viewtype>(Viewtype.Registrierung,new RegistraView(),new RegistraViewModel(_appmodel, _nav)),
                                new XView<Viewtype>(Viewtype.About,new AboutView(),new AboutViewModel(_appmodel, _nav)),
                                new XView<Viewtype>(Viewtype.Projekte,new ProjectView(projectVm),projectVm),
                                new XView<Viewtype>(Viewtype.ProjektItems,projectItemsView,new ProjectItemsViewModel(projectItemsView, _appmodel,_nav)),
                                new XView<Viewtype>(Viewtype.ProjektItemImage,new ProjectItemImageView(),new ProjectItemImageViewModel(_appmodel,_nav)),
                                new XView<Viewtype>(Viewtype.ProjektItemVoicenote,new ProjectItemVoicenoteView(),new ProjectItemVoicenoteViewModel(_appmodel,_nav)),
                                new XView<Viewtype>(Viewtype.SoundPlayer, new SoundPlayerView(), new SoundPlayerViewModel(_appmodel, _nav)),
                                new XView<Viewtype>(Viewtype.ProjektItemTextNote,new ImageNoteView(),new ImageNoteViewModel(_appmodel,_nav)),
                                new XView<Viewtype>(Viewtype.PhotoCamera,new PhotoCameraView(),new PhotoCameraViewModel(_appmodel,_nav)),
                                new XView<Viewtype>(Viewtype.ExportFoto,new ExportFotos(exportFotoViewModel),exportFotoViewModel),
                                new XView<Viewtype>(Viewtype.RegistrierungInfo, new RegistrierungInfoView(), new RegistrierungInfoViewModel(_appmodel, _nav)),
                            };

                // The list is built on a worker thread, but the provider and drawer are
                // initialised and the start view chosen on the main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Initialize comes before Start, so the start view is chosen after all views
                    // are registered.
                    _nav.Initialize(views);

                    appDrawer.Init();

                    // ------------------------------------------
                    // Start-View-Entscheidung
                    // ------------------------------------------
                    // Wenn kein Lizenzobjekt vorhanden, Registrierung anzeigen
                    if(AppSettings.DeviceLicenseState != null && !AppSettings.DeviceLicenseState.Active)
                    {
                        // Case order matters: an inactive license overrides the unlock check, and
                        // a null license state falls through to it. Example: a null license and an
                        // unset Freischaltezeitpunkt give Willkommen, while an active license with
                        // the time set gives Projekte.
                        _nav.Start(Viewtype.RegistrierungInfo);
                    }
                    // Zum ersten Mal an Bord
                    else if (!AppSettings.Freischaltezeitpunkt.HasValue)
                    {
                        _nav.Start(Viewtype.Willkommen);
                    }
                    // Standart
                    else
                        _nav.Start(Viewtype.Projekte);
                });


            });
        }
    }
}

namespace PhotoApp.Xtra
{
    /// <summary>
    /// Process-wide broadcaster with one static instance reached through Current; Send raises
    /// Broatcast synchronously on the caller's thread to every subscriber.
    /// </summary>
    public class AppBroatcast
    {
        // Statische Instanz vorbereiten.
        private static readonly AppBroatcast _appBroatcast = new AppBroatcast();
        public static AppBroatcast Current
        {
            get
            {
                lock (_instanceLock)
                {
                    return _appBroatcast;
                }
            }
        }

        public delegate void BroatCastEventHandler(object sender, object args);
        public event BroatCastEventHandler Broatcast;
        private static readonly Object _instanceLock = new object();

        public void Send(object sender, object args)
        {
            // With no subscribers, the null-conditional call does nothing.
            Broatcast?.Invoke(sender, args);
        }

        /// <summary>
        /// Subscribes a receiver that the broadcaster holds only weakly, so a view or label that is
        /// no longer used can be collected; its handler then leaves at the next broadcast.
        /// </summary>
        public void AddWeakReceiver<T>(T receiver, Action<T, object, object> handler) where T : class
        {
            // Each call adds a separate wrapper, so registering the same receiver twice delivers
            // each broadcast to it twice.
            WeakReference<T> target = new WeakReference<T>(receiver);
            BroatCastEventHandler weakHandler = null;
            // The wrapper refers to itself so it can unsubscribe; weakHandler is first set to null
            // because a lambda cannot use a local before it is definitely assigned.
            weakHandler = (sender, args) =>
            {
                // Once the receiver has been collected, the next broadcast removes this wrapper
                // instead of calling handler. The removal does not affect subscribers already
                // being called in that broadcast, because Invoke runs on the delegate as it was
                // when the broadcast started.
                if (target.TryGetTarget(out T alive))
                    handler(alive, sender, args);
                else
                    Broatcast -= weakHandler;
            };
            Broatcast += weakHandler;
        }
    }
}

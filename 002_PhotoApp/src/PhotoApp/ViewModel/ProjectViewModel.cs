using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CalneVel.Navigation;
using CodexApiClient.Api.Models;
using PhotoApp.LocalDatabase.Entry;
using PhotoApp.Navigation;
using PhotoApp.ServerInterface;
using PhotoApp.Xtra.Storage;
using Xamarin.Forms;

namespace PhotoApp.ViewModel
{
    /// <summary>
    /// Project list. The projects come from the server and are kept in the local database, so
    /// without a connection the stored list stays in use.
    /// </summary>
    public class ProjectViewModel : ViewModelBase
    {
        private string _SearchText = string.Empty;
        /// <summary>
        /// An unreachable server is reported once on entering, and again only after a success; a
        /// pull to refresh always reports it.
        /// </summary>
        private bool _OfflineGemeldet;

        public override string DisplayTitel => "Projekte";

        public override bool CanBackstackCall => false;

        public ProjectViewModel(AppModel appmodel, Provider<Viewtype> navigationprovider) : base(appmodel, navigationprovider)
        {
            Model.Projekte.ViewChanged += () => OnPropertyChanged(nameof(ViewProjects));
            Model.ProjectItems.ViewChanged += () => OnPropertyChanged(nameof(SyncVisible));
        }

        /// <summary>
        /// The project list is the start screen of an unlocked app, so nothing lies behind it.
        /// The rows are rebuilt to show the current file counts.
        /// </summary>
        public override void OnEnter(Viewtype caller, object param)
        {
            Navigation.ClearBackstack();
            OnPropertyChanged(nameof(ViewProjects));
            OnPropertyChanged(nameof(SyncVisible));
            LoadProjects(false);
            base.OnEnter(caller, param);
        }

        /// <summary>
        /// The stored projects that the search lets through, pinned ones first.
        /// </summary>
        public List<Projekt> ViewProjects => Model.Projekte.ViewCollection?.OrderByDescending(p => p.Pinned).ToList();

        /// <summary>
        /// The "Bilder Export" bar shows while items wait to be sent.
        /// </summary>
        public bool SyncVisible => Model.ProjectItems.Any(x => !x.Uploaded);

        public string SearchText
        {
            get => _SearchText;
            set
            {
                if (_SearchText != value)
                {
                    _SearchText = value;
                    OnPropertyChanged(nameof(SearchText));
                    Model.Projekte.FilterView(value ?? string.Empty);
                }
            }
        }

        /// <summary>
        /// The search field runs this with its text on every keystroke.
        /// </summary>
        public ICommand SearchCommand => new Command(text => SearchText = text as string ?? string.Empty);

        public ICommand RefreshCommand => new Command(() => LoadProjects(true));

        /// <summary>
        /// The changed flag is stored by the collection, whose change notice rebuilds the list.
        /// </summary>
        public ICommand PinProjectCommand => new Command(param =>
        {
            if (param is Projekt projekt)
                projekt.Pinned = !projekt.Pinned;
        });

        public ICommand OpenProjectCommand => new Command(param => Navigation.ShowView(Viewtype.ProjektItems, param, TransitionDirection.RightOnTop));

        private async void LoadProjects(bool refresh)
        {
            try
            {
                List<Projekte> projekte = await Server.GetProjekte();
                _OfflineGemeldet = false;
                Device.BeginInvokeOnMainThread(() => Merge(projekte));
            }
            catch (Exception ex)
            {
                Logger.Error("Projekte laden ", ex);
                if (refresh || !_OfflineGemeldet)
                {
                    _OfflineGemeldet = true;
                    await Navigation.CreateMessage("Die Projekte konnten nicht vom Server geladen werden, die gespeicherte Liste wird angezeigt." + Environment.NewLine + ex.Message, "Hinweis", "OK");
                }
            }
        }

        /// <summary>
        /// New projects are added, known ones updated with their pinned state kept. Projects the
        /// server no longer holds are hidden but kept, because their items may still be sent.
        /// </summary>
        private void Merge(List<Projekte> projekte)
        {
            DateTime now = DateTime.Now;
            foreach (Projekt local in Model.Projekte.FullViewCollection.ToList())
                local.Delete = !projekte.Any(p => p.Id == local.IDProjekt);
            foreach (Projekte p in projekte)
            {
                Projekt local = Model.Projekte.FullViewCollection.FirstOrDefault(x => x.IDProjekt == p.Id);
                if (local == null)
                {
                    Model.Projekte.Add(new Projekt { IDProjekt = p.Id, Id = p.Id, PrjNr = p.PrjNr, Suchbegriff = p.Suchbegriff, Reparatur = p.Reparatur, LastSyncUpdate = now });
                    continue;
                }
                local.PrjNr = p.PrjNr;
                local.Suchbegriff = p.Suchbegriff;
                local.Reparatur = p.Reparatur;
                local.LastSyncUpdate = now;
                Model.Projekte.DoSaveOnly(local);
            }
            AppSettings.SYNCTIME_Projekte = now;
            OnPropertyChanged(nameof(ViewProjects));
        }
    }
}

using PhotoApp.LocalDatabase.Entry;
using System.ComponentModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace PhotoApp.ViewModel
{
    /// <summary>
    /// One row of the export list: an unsent item and its project. A tap selects or deselects it,
    /// and only selected rows are uploaded.
    /// </summary>
    public class UploadContainer : INotifyPropertyChanged
    {
        private bool _Selected;

        public UploadContainer(ProjektItem item, Projekt projekt)
        {
            Item = item;
            BezeichnungProjekt = projekt == null ? null : (projekt.PrjNr + " " + projekt.Suchbegriff).Trim();
            ToggleSelected = new Command(() => Selected = !Selected);
        }

        public ProjektItem Item { get; }

        public bool Selected
        {
            get => _Selected;
            set
            {
                if (_Selected != value)
                {
                    _Selected = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Selected)));
                }
            }
        }

        public ICommand ToggleSelected { get; }

        public ImageSource ImageThumbSource => Item?.ImageThumbSource;

        public string BezeichnungProjekt { get; }

        /// <summary>
        /// The item's note; a voice note without text says what it is.
        /// </summary>
        public string Beschreibung => Item != null && string.IsNullOrEmpty(Item.TextNote) && string.IsNullOrEmpty(Item.PhotoFilename) ? "Sprachnotiz" : Item?.TextNote;

        public event PropertyChangedEventHandler PropertyChanged;
    }
}

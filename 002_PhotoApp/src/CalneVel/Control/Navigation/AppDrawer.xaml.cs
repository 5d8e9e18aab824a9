using CalneVel.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalneVel.Control.Navigation
{
    /// <summary>
    /// Rahmen der App: AppHeader (Titel, Zurück, rechter Button), SyncHeader, der Inhalt der
    /// aktuellen View und darüber ein PopUp. Der Inhalt wird sofort getauscht; die Richtung gibt
    /// nur die Einschub-Animation vor.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppDrawer : ContentView
    {
        public delegate void BackStackCallEventHandler();
        public event BackStackCallEventHandler BackStackCall;

        public delegate void RightNavButtonCallEventHandler();
        public event RightNavButtonCallEventHandler RightNavButtonCall;

        public delegate void FunctionNavButtonCallEventHandler();
        public event FunctionNavButtonCallEventHandler FunctionNavButtonCall;

        private bool _canBackStackCall;
        private bool _canRightNavButtonCall;
        private string _headerText;
        private SyncHeaderZustand _syncZustand;

        public AppDrawer()
        {
            InitializeComponent();

            // The header's tap areas stay active while a button is hidden, so the calls are only
            // passed on while the button is offered. An open popup can always be closed with back.
            header.BackStackCall += () =>
            {
                if (CanBackStackCall || PopUp != null)
                    BackStackCall?.Invoke();
            };
            header.RightButtonCall += () =>
            {
                if (CanRightNavButtonCall)
                    RightNavButtonCall?.Invoke();
            };
            header.FunctionButtonCall += () => FunctionNavButtonCall?.Invoke();
        }

        /// <summary>
        /// Ausgangszustand vor der ersten View: kein Titel, keine Buttons, kein PopUp, der
        /// SyncHeader zeigt TextSync, bis die erste View erscheint.
        /// </summary>
        public void Init()
        {
            HeaderText = null;
            CanBackStackCall = false;
            CanRightNavButtonCall = false;
            header.CanFunctionButtonClick = false;
            PopUp = null;
            SyncZustand = SyncHeaderZustand.syncing;
        }

        public Color HeaderBackground
        {
            get => header.BackgroundColor;
            set => header.BackgroundColor = value;
        }

        /// <summary>
        /// Text des SyncHeaders während der Synchronisation (z.B. "Lizenzprüfung").
        /// </summary>
        public string TextSync
        {
            get => syncHeader.SyncText;
            set => syncHeader.SyncText = value;
        }

        public SyncHeaderZustand SyncZustand
        {
            get => _syncZustand;
            set
            {
                _syncZustand = value;
                switch (value)
                {
                    case SyncHeaderZustand.syncing: syncHeader.SyncStart(); break;
                    case SyncHeaderZustand.done: syncHeader.SyncDone(); break;
                    case SyncHeaderZustand.offline: syncHeader.SyncOffline(); break;
                    default:
                        // SyncDone stops the spinning icon before the header is hidden.
                        syncHeader.SyncDone();
                        syncHeader.IsVisible = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Logo statt Titel im Header.
        /// </summary>
        public bool Brand
        {
            set => header.ShowLogo = value;
        }

        public string HeaderText
        {
            get => _headerText;
            set
            {
                _headerText = value;
                header.SetHeaderText(value);
            }
        }

        public bool CanBackStackCall
        {
            get => _canBackStackCall;
            set
            {
                _canBackStackCall = value;
                header.CanBackStackCall = value;
            }
        }

        public bool CanRightNavButtonCall
        {
            get => _canRightNavButtonCall;
            set
            {
                _canRightNavButtonCall = value;
                header.CanRightButtonClick = value;
            }
        }

        /// <summary>
        /// Richtung, in der die nächste ViewContent eingeschoben wird.
        /// </summary>
        public TransitionDirection Direction { get; set; }

        public View ViewContent
        {
            get => contentHolder.Content;
            set
            {
                if (value != null)
                {
                    ViewExtensions.CancelAnimations(value);
                    value.TranslationX = 0;
                }
                contentHolder.Content = value;

                // Before the first layout Width is -1 and there is nothing to slide over.
                if (value == null || Direction == TransitionDirection.None || Width <= 0)
                    return;
                value.TranslationX = Direction == TransitionDirection.RightOnTop ? Width : -Width;
                value.TranslateTo(0, 0, 250, Easing.CubicOut);
            }
        }

        /// <summary>
        /// View über dem Inhalt; null blendet das PopUp aus.
        /// </summary>
        public View PopUp
        {
            get => popupHolder.Content;
            set
            {
                popupHolder.Content = value;
                popupHolder.IsVisible = value != null;
            }
        }
    }
}

using CalneVel.ViewModel;
using System;
using Xamarin.Forms;

namespace CalneVel.Navigation
{

    /// <summary>
    /// Klasse als eine Seite geht dann zusammen. Zu einem Type wird eine Xamarin View und ein ViewModel als Kind der Provider Base Klasse zusammengefasst.
    /// </summary>
    public class XView<EViewType> where EViewType : Enum
    {
        /// <summary>
        /// Enumartion man der die Seite in allen gängigen funktionen identifiziert wird.
        /// </summary>
        public EViewType Type { get; }

        /// <summary>
        /// Xamarin View die angezeigt wird. Hier wird das ViewModel als BindingContext gesetzt.
        /// </summary>
        private ContentView _view;

        /// <summary>
        /// ViewModel das mit der Seite ZUsammenhängt. Mit Implementierung der Model Base von CalneVel
        /// </summary>
        public ViewModelBase<EViewType> ViewModel { get; }

        /// <summary>
        /// View is set after ViewModel because the View setter binds to it.
        /// </summary>
        public XView(EViewType type, ContentView view, ViewModelBase<EViewType> viewmodel)
        {
            this.Type = type;
            this.ViewModel = viewmodel;
            this.View = view;
        }

        /// <summary>
        /// Setzt als BindingContext das ViewModel. Es wird wärend der Navigation nur die View eingetauscht wenn diese in der Baumstruktur bsp ein Content control ausgetauscht wird
        /// dann wird nicht das ViewModel gesetzt.
        /// </summary>
        public ContentView View
        {
            get { return _view; }
            set
            {
                _view = value;
                // A null view skips binding so Dispose can clear it.
                if (value != null)
                {
                    _view.BindingContext = this.ViewModel;
                }
            }
        }

        /// <summary>
        /// Disposes the view model and view where they support it, then clears the view reference.
        /// </summary>
        public void Dispose()
        {
            if (this.ViewModel != null && this.ViewModel is IDisposable)
            {
                ((IDisposable)this.ViewModel).Dispose();
            }

            if (this.View != null && this.View is IDisposable)
            {
                ((IDisposable)this.View).Dispose();
            }

            View = null;         
        }
    }

}

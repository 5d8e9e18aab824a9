/*
 * Shows one project item in a Xamarin.Forms view. When the bindable Item property is set, by
 * binding or code, the change callback makes the new item the view's BindingContext, so the XAML
 * bindings read their values from it.
 */
using TallaVan.Base;
using PhotoApp.LocalDatabase.Entry;
using Xamarin.Forms;

namespace PhotoApp.Control.ProjectItem
{
    public partial class VoiceItem : ContentView
    {

        public VoiceItem()
        {
            // Builds the XAML-defined children, whose bindings then resolve once Item sets the
            // BindingContext.
            InitializeComponent();
        }

        #region Xam Properties

        //Die bindbare Eigenschaft des Items
        public ProjektItem Item
        {
            get { return (ProjektItem)GetValue(ItemProperty); }
            set { SetValue(ItemProperty, value); }
        }

        //Wird ausgelöst, wenn die bindbare Eigenschaft des Items verändert wurde
        public static void OnItemPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Runs only when the owner is a VoiceItem.
            if (bindable is VoiceItem control)
            {
                ProjektItem item = (ProjektItem)newValue;
                // A null item leaves the previous BindingContext in place, so clearing Item keeps
                // the old data on screen.
                if (item != null)
                {
                    control.BindingContext = item;
                }
            }
        }

        //bindbare Eigenschaft des Items
        public static readonly BindableProperty ItemProperty =
                           BindableProperty.Create(nameof(Item),
                                                   typeof(ProjektItem),
                                                   typeof(VoiceItem),
                                                   null,
                                                   BindingMode.OneWay,
                                                   null,
                                                   OnItemPropertyChanged,
                                                   null,
                                                   null,
                                                   null);

        #endregion
    }
}

/*
 * Shows one project entry by adding a single child view to the owner layout when Item is set: a
 * PictureItem if the entry has a photo filename, otherwise a VoiceItem, with the same item passed
 * on.
 */
using System;
using PhotoApp.LocalDatabase.Entry;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PhotoApp.Control.ProjectItem
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListItem : ContentView
    {

        public ListItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binding or assigning Item routes each change through OnItemPropertyChanged, which builds
        /// the child view.
        /// </summary>
        public static readonly BindableProperty ItemProperty = BindableProperty.Create(
           propertyName: "Item",
           returnType: typeof(ProjektItem),
           declaringType: typeof(ListItem),
           defaultValue: null,
           defaultBindingMode: BindingMode.OneWay,
           propertyChanged: OnItemPropertyChanged
           );

        public ProjektItem Item
        {
            get { return (ProjektItem)GetValue(ItemProperty); }
            set { SetValue(ItemProperty, value); }
        }

        public static void OnItemPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ListItem control = bindable as ListItem;

            if (control == null)
            {
                return;
            }

            // Once a child exists, later Item changes are ignored, so the view stays tied to the
            // first non-null item it received.
            if (control.owner.Children.Count > 0)
            {
                return;
            }

            ProjektItem item = (ProjektItem)newValue;
            // A null item adds nothing and leaves owner empty, so a later non-null assignment
            // still fills it.
            if (item != null)
            {
                // A filename such as "a.jpg" yields a PictureItem, while null or "" yields a
                // VoiceItem.
                if (!String.IsNullOrEmpty(item.PhotoFilename))
                {
                    control.owner.Children.Add(new PictureItem { Item = item });
                }
                else
                {
                    control.owner.Children.Add(new VoiceItem { Item = item });
                }
            }
        }


    }
}

/*
 * Displays one ProjektItem in a Xamarin.Forms view: setting the bindable Item property to a
 * non-null value makes that item the view's BindingContext, so the XAML bindings read from it.
 * Once the view gets a positive width, four icons are sized to 25 by 25.
 */
using PhotoApp.LocalDatabase.Entry;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PhotoApp.Control.ProjectItem
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PictureItem : ContentView
    {
        /// <summary>
        /// Defaults to two-way binding, and every change goes through OnItemPropertyChanged.
        /// </summary>
        public static readonly BindableProperty ItemProperty = BindableProperty.Create(nameof(Item), typeof(ProjektItem), typeof(PictureItem), propertyChanged: OnItemPropertyChanged, propertyChanging: null, defaultValue: null, defaultBindingMode: BindingMode.TwoWay);


        public PictureItem()
        {
            InitializeComponent();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // A call with width 0 leaves the icons as they are.
            if (width > 0)
            {
                icnCloud.WidthRequest = 25;
                icnCloud.HeightRequest = 25;

                icnMap.WidthRequest = 25;
                icnMap.HeightRequest = 25;

                icnMicro.WidthRequest = 25;
                icnMicro.HeightRequest = 25;

                icnNotebook.WidthRequest = 25;
                icnNotebook.HeightRequest = 25;
            }
        }


        public ProjektItem Item
        {
            get => (ProjektItem)GetValue(ItemProperty);
            set => SetValue(ItemProperty, value);
        }

        public static void OnItemPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as PictureItem;
            if (control == null) return;
            // A null item returns early and keeps the previous BindingContext, so clearing Item
            // does not clear what the view shows.
            var item = (ProjektItem)newValue;
            if (item != null)
                control.BindingContext = item;
            else return;
        }
    }
}

/*
 * Code-behind for a Xamarin.Forms content view defined in XAML.
 */
using Xamarin.Forms;

namespace PhotoApp.View
{
    public partial class RegistrierungInfoView : ContentView
    {
        public RegistrierungInfoView()
        {
            // Builds the XAML-declared controls.
            InitializeComponent();
        }
    }
}

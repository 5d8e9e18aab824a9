/*
 * Reusable loading view built from its XAML layout, whose message callers can replace at runtime.
 */
using PhotoApp.Xtra;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PhotoApp.Control
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Loading : ContentView
    {
        public Loading()
        {
            InitializeComponent();
        }

        public void SetText(string text)
        {
            // Replaces the current message outright; the label exists once the constructor has
            // run.
            msg_txt.Text = text;
        }
    }
}

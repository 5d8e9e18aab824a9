/*
 * Code-behind for a content view whose layout is defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PhotoApp.View
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WelcomeView : ContentView
	{
		public WelcomeView()
		{
			// Builds the elements declared in the XAML markup.
			this.InitializeComponent();
		}
	}
}

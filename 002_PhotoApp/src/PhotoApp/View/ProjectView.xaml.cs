/*
 * Code-behind for a project list screen: tapping the sync button opens the photo export view
 * through the view model's navigation, and picking a list row runs the binding context's
 * open-project command, then clears the selection.
 */
using CalneVel.Navigation;
using PhotoApp.Control;
using PhotoApp.Navigation;
using PhotoApp.ViewModel;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PhotoApp.View
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProjectView : ContentView
	{
		ProjectViewModel MyModel { get; set; }

		public ProjectView (ProjectViewModel model)
		{
			InitializeComponent ();
			MyModel = model;


			var TapGestureSyncToServer = new TapGestureRecognizer();
			TapGestureSyncToServer.Tapped += (s, e) => {
				// handle the tap
				SyncToServer();
			};
			this.btnSyncToServer.GestureRecognizers.Add(TapGestureSyncToServer);


		}

		protected async override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);
			await UnHideSyncDocsToServerIcon();
		}

		async Task UnHideSyncDocsToServerIcon() { 
		
		
		}
		void SyncToServer()
		{
			// No parameter is passed to the export view.
			MyModel.Navigation.ShowView(Viewtype.ExportFoto, null, TransitionDirection.LeftFromBack);


		}

		void ListView_Refreshing(object sender, EventArgs e)
		{
			// Ends the pull-to-refresh spinner at once without reloading anything.
			lv_projects.IsRefreshing = false;
		}


		void Handle_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			// Clearing the selection below raises this handler again with a null item, which this
			// check skips; the reset also lets the same row be picked twice in a row.
			if ((sender as ListView).SelectedItem != null)
			{
				(BindingContext as ProjectViewModel).OpenProjectCommand
					.Execute((sender as ListView).SelectedItem);
			}
			(sender as ListView).SelectedItem = null;
		}
    }
}

/*
 * Shows project items and passes user actions to the ProjectItemsViewModel in BindingContext.
 * Selecting a row runs OpenItemCommand, and the Send and Delete menu items run SendItemCommand or
 * DeleteItemCommand with their CommandParameter.
 */
using PhotoApp.ViewModel;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PhotoApp.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProjectItemsView : ContentView
    {
        public ProjectItemsView()
        {
            InitializeComponent();
        }

        public void HideAll()
        {
            // Makes blockAll and blockLabel visible; UnhideAll hides them again.
            blockAll.IsVisible = true;
            blockLabel.IsVisible = true;
        }

        public void UnhideAll()
        {
            blockAll.IsVisible = false;
            blockLabel.IsVisible = false;
        }

        private void Handle_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Selection is cleared afterwards so tapping the same row again fires this handler.
            // Clearing fires it once more with null, which this check skips.
            if ((sender as ListView).SelectedItem != null)
            {
                (this.BindingContext as ProjectItemsViewModel).OpenItemCommand.Execute((sender as ListView).SelectedItem);
            }
            (sender as ListView).SelectedItem = null;
        }

        void Handle_SendElement(object sender, System.EventArgs e)
        {
            (this.BindingContext as ProjectItemsViewModel).SendItemCommand.Execute((sender as MenuItem).CommandParameter);
        }

        void Handle_DeleteElement(object sender, System.EventArgs e)
        {
            (this.BindingContext as ProjectItemsViewModel).DeleteItemCommand.Execute((sender as MenuItem).CommandParameter);
        }
    }
}

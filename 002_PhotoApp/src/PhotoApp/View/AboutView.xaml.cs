/*
 * Keeps a base address setting in sync with the local archive store: the text box is filled from
 * stored configuration on layout, and a tap saves the edited text under the same key.
 */
using PhotoApp.LocalDatabase;
using System;
using Xamarin.Forms;

namespace PhotoApp.View
{
    public partial class AboutView : ContentView
    {
        public AboutView()
        {
            InitializeComponent();
            LayoutChanged += AboutAppView_LayoutChanged;
        }

        private async void AboutAppView_LayoutChanged(object sender, EventArgs e)
        {
            // LayoutChanged can fire repeatedly, so text already in the box is kept rather than
            // reloaded; only an empty box triggers a load.
            if (!string.IsNullOrEmpty(txtBasisadresse.Text))
                return;

            ArchivDataStore store = new ArchivDataStore();
            txtBasisadresse.Text = await store.GetKonfigurationAsync(ArchivDataStore.CODEX_BASE_SERVCIES);
        }

        private async void btnBasisadresseSpeichern_Tapped(object sender, EventArgs e)
        {
            ArchivDataStore store = new ArchivDataStore();
            string address = txtBasisadresse.Text;
            await store.SetKonfigurationAsync(ArchivDataStore.CODEX_BASE_SERVCIES, address);
        }
    }
}

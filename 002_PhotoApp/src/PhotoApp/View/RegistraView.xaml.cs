/*
 * Code-behind that moves focus from Et_Firma to Et_Ort to Et_Mail as each entry completes, and
 * runs RegistraCommand from an entry with a Go return key.
 */
using System;

using Xamarin.Forms;

using PhotoApp.ViewModel;


namespace PhotoApp.View
{

    public partial class RegistraView : ContentView
    {

        public RegistraView()
        {

            InitializeComponent();

        }


        private void Handle_Completed(object sender, System.EventArgs e)
        {
            if (sender == Et_Firma) Et_Ort.Focus();
            if (sender == Et_Ort) Et_Mail.Focus();
            // Checked separately from the focus steps, so any entry set to Go submits.
            if ((sender as Entry).ReturnType == ReturnType.Go) (BindingContext as RegistraViewModel).RegistraCommand.Execute(null);
        }

    }

}

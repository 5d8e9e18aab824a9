/*
 * Switches the record button's icon between a record glyph and a stop-circle glyph to follow the
 * bound view model's Recording property. The constructor shows the record icon. Once a binding
 * context arrives, the view subscribes to its PropertyChanged, and each Recording change then
 * rebuilds the icon.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PhotoApp.View
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProjectItemVoicenoteView : ContentView
	{
        /// <summary>
        /// Set on the first non-null binding context, so the handler is attached once and later
        /// context changes add no further subscription.
        /// </summary>
        bool initialized = false;

		public ProjectItemVoicenoteView ()
		{
			InitializeComponent ();
            // Copies sizes and color from the icon's current settings, so only the glyph changes.
            bt_record_icon.UpdatePropertys(new TallaVan.Icons.record
            {
                HQSize = bt_record_icon.HQSize,
                IconColor = bt_record_icon.IconColor,
                LQSize = bt_record_icon.LQSize
            });
		}

        protected override void OnBindingContextChanged()
        {
            if (this.BindingContext != null && !initialized)
            {
                initialized = true;
                (this.BindingContext as ViewModel.ProjectItemVoicenoteViewModel).PropertyChanged += Handle_PropertyChanged;
            }
            base.OnBindingContextChanged();
        }

        void Handle_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("Recording"))
            {
                // True shows the stop icon and false restores the record icon, each keeping the
                // current sizes and color.
                if ((this.BindingContext as ViewModel.ProjectItemVoicenoteViewModel).Recording)
                    bt_record_icon.UpdatePropertys(new TallaVan.Icons.stop_circle_outline
                    {
                        HQSize = bt_record_icon.HQSize,
                        IconColor = bt_record_icon.IconColor,
                        LQSize = bt_record_icon.LQSize
                    });
                else
                    bt_record_icon.UpdatePropertys(new TallaVan.Icons.record
                    {
                        HQSize = bt_record_icon.HQSize,
                        IconColor = bt_record_icon.IconColor,
                        LQSize = bt_record_icon.LQSize
                    });
            }
        }
	}
}

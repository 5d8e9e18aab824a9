/*
 * Forwards play, stop and delete clicks to the bound SoundPlayerViewModel's commands, and recolors
 * the play and stop icons when the view model reports a PlayerState change. The view subscribes to
 * PropertyChanged once, on the first non-null binding context, and the handler reads PlayerState
 * from whatever context is bound when the event fires.
 */
using TallaVan.Icons;
using CalneVel.Xtra.Converter;
using PhotoApp.Models;
using PhotoApp.ViewModel;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PhotoApp.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoundPlayerView : ContentView
    {
        /// <summary>
        /// Ensures the PropertyChanged handler is attached only once, so a later binding context
        /// does not get a handler of its own.
        /// </summary>
        private bool initialized = false;
        public SoundPlayerView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes null as the command parameter, so the command acts on the view model's own state
        /// alone.
        /// </summary>
        private void Bt_play_Clicked(object sender,object param) 
        {
            (this.BindingContext as SoundPlayerViewModel).PlayCommand.Execute(null);
        }

        private void Bt_stop_Clicked(object sender, object param)
        {
            (this.BindingContext as SoundPlayerViewModel).StopCommand.Execute(null);
        }

        private void Bt_delete_Clicked(object sender, object param) 
        {
            (this.BindingContext as SoundPlayerViewModel).DeleteCommand.Execute(null);
        }

        protected override void OnBindingContextChanged()
        {
            // A null context is skipped without setting the flag, so subscribing waits until a
            // view model is bound.
            if (this.BindingContext != null) 
            {
                if (!initialized) 
                {
                    initialized = true;
                    (this.BindingContext as SoundPlayerViewModel).PropertyChanged += Handle_PropertyChanged;
                }
            }
            base.OnBindingContextChanged();
        }

        private void Handle_PropertyChanged(object sender, PropertyChangedEventArgs e) 
        {
            // Changes to any other property are ignored.
            if (e.PropertyName.Equals("PlayerState")) 
            {
                Soundplayerstate playerState = (this.BindingContext as SoundPlayerViewModel).PlayerState;
                // When playing, the play icon gets "#a6c972" and the stop icon "#757575"; the
                // Stopped branch swaps the two.
                if (playerState == Soundplayerstate.Playing)
                {
                    this.bt_stop_icon.IconColor = "#757575";
                    this.bt_play_icon.IconColor = "#a6c972";
                }
                else if (playerState == Soundplayerstate.Stopped)
                {
                    this.bt_stop_icon.IconColor = "#a6c972";
                    this.bt_play_icon.IconColor = "#757575";
                }
                else if (playerState == Soundplayerstate.Recording)
                {

                }
                else 
                {
                    // Any state not handled above gives both icons "#757575".
                    this.bt_stop_icon.IconColor = "#757575";
                    this.bt_play_icon.IconColor = "#757575";
                }
            }
        }
    }
}

using System;
using System.IO;
using System.Windows.Input;

using CalneVel.Navigation;

using PhotoApp.LocalDatabase.Entry;
using PhotoApp.Models;
using PhotoApp.Navigation;

using Plugin.AudioRecorder;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace PhotoApp.ViewModel
{
    /// <summary>
    /// Popup that plays, stops and deletes the voice note of the ProjektItem it is entered with.
    /// </summary>
    public class SoundPlayerViewModel : ViewModelBase
    {
        private readonly AudioPlayer _player = new AudioPlayer();
        private ProjektItem _CurrentProjectItem;
        private Soundplayerstate _PlayerState;

        public override bool IsPopup => true;

        public SoundPlayerViewModel(AppModel appmodel, Provider<Viewtype> navigationprovider) : base(appmodel, navigationprovider)
        {
            // The player reports the end on its own thread; the state is set on the main thread.
            _player.FinishedPlaying += (sender, e) => Device.BeginInvokeOnMainThread(() => PlayerState = Soundplayerstate.Stopped);
        }

        public override void OnEnter(Viewtype caller, object param)
        {
            CurrentProjectItem = param as ProjektItem;
            PlayerState = Soundplayerstate.None;
            base.OnEnter(caller, param);
        }

        public override void OnLeave(Viewtype destination)
        {
            _player.Stop();
            PlayerState = Soundplayerstate.None;
            // Cleared, so the next entry re-reads the item (a photo sent since then has no delete).
            CurrentProjectItem = null;
            base.OnLeave(destination);
        }

        public ICommand PlayCommand => new Command(PlayCommandFired);
        public async void PlayCommandFired(object param)
        {
            if (string.IsNullOrEmpty(CurrentProjectItem?.VoicenoteFilename))
                return;
            try
            {
                // Read as Upload reads it: relative to the cache directory unless the name is a full path.
                _player.Play(Path.Combine(FileSystem.CacheDirectory, CurrentProjectItem.VoicenoteFilename));
                PlayerState = Soundplayerstate.Playing;
            }
            catch (Exception e)
            {
                Logger.Error("SoundPlayer Play ", e);
                PlayerState = Soundplayerstate.None;
                await Navigation.CreateMessage("Die Sprachnotiz kann nicht abgespielt werden.", "Fehler", "OK");
            }
        }

        public ICommand StopCommand => new Command(() =>
        {
            _player.Stop();
            PlayerState = Soundplayerstate.Stopped;
        });

        public ICommand DeleteCommand => new Command(DeleteCommandFired);
        /// <summary>
        /// A sent item keeps its voice note. After the question is answered "Ja", the file is
        /// deleted, VoicenoteFilename cleared and the popup closed.
        /// </summary>
        public async void DeleteCommandFired(object param)
        {
            if (CurrentProjectItem == null || CurrentProjectItem.IsReadonly)
                return;
            if (await Navigation.CreateMessage("Wollen Sie die Sprachnotiz wirklich löschen?", "Sprachnotiz löschen", "Nein", "Ja"))
            {
                _player.Stop();
                CurrentProjectItem.DeleteVoiceNote();
                Navigation.GoToLastView();
            }
        }

        public ICommand CloseCommand => new Command(() => Navigation.GoToLastView());

        public ProjektItem CurrentProjectItem
        {
            get => _CurrentProjectItem;
            set
            {
                if (_CurrentProjectItem != value)
                {
                    _CurrentProjectItem = value;
                    OnPropertyChanged(nameof(CurrentProjectItem));
                }
            }
        }

        public Soundplayerstate PlayerState
        {
            get => _PlayerState;
            set
            {
                if (_PlayerState != value)
                {
                    _PlayerState = value;
                    OnPropertyChanged(nameof(PlayerState));
                }
            }
        }
    }
}

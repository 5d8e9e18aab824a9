using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;

using CalneVel.Navigation;

using PhotoApp.LocalDatabase.Entry;
using PhotoApp.Navigation;

using Plugin.AudioRecorder;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace PhotoApp.ViewModel
{
    /// <summary>
    /// Popup that records a voice note. Entered with a ProjektItem, the recording is stored on that
    /// photo; entered with a Projekt, it becomes a new voice item of the project.
    /// </summary>
    public class ProjectItemVoicenoteViewModel : ViewModelBase
    {
        private readonly AudioRecorderService _recorder = new AudioRecorderService();
        private ProjektItem _currentItem;
        private Projekt _currentProjekt;
        private DateTime _recordStart;
        private bool _Recording;
        private string _RecoringtimeString;
        private string _RecoringInfoString;

        public override bool IsPopup => true;

        public ProjectItemVoicenoteViewModel(AppModel appmodel, Provider<Viewtype> navigationprovider) : base(appmodel, navigationprovider)
        {
        }

        public override void OnEnter(Viewtype caller, object param)
        {
            _currentItem = param as ProjektItem;
            _currentProjekt = param as Projekt;
            RecoringtimeString = "00:00";
            RecoringInfoString = "Zum Aufnehmen die Aufnahmetaste drücken";
            base.OnEnter(caller, param);
        }

        /// <summary>
        /// Leaving the popup while recording (Schließen or back) stops the recording and keeps it.
        /// </summary>
        public override void OnLeave(Viewtype destination)
        {
            if (Recording)
                RecorderCommandFired(null);
            base.OnLeave(destination);
        }

        public ICommand RecorderCommand => new Command(RecorderCommandFired);
        public async void RecorderCommandFired(object param)
        {
            try
            {
                if (Recording)
                {
                    await StopRecording();
                    return;
                }

                // Each recording gets its own file in the cache, named like the photos by ticks.
                _recorder.FilePath = Path.Combine(FileSystem.CacheDirectory, DateTime.Now.Ticks + ".wav");
                await _recorder.StartRecording();
                DateTime start = _recordStart = DateTime.Now;
                Recording = true;
                RecoringInfoString = "Aufnahme läuft ...";

                // The timer ends with its recording, so a new recording never runs two timers.
                Device.StartTimer(TimeSpan.FromMilliseconds(200), () =>
                {
                    if (!Recording || start != _recordStart)
                        return false;
                    RecoringtimeString = (DateTime.Now - start).ToString(@"mm\:ss");
                    return true;
                });
            }
            catch (Exception e)
            {
                Logger.Error("Voicenote Recorder ", e);
                Recording = false;
                RecoringInfoString = "Aufnahme fehlgeschlagen";
            }
        }

        /// <summary>
        /// Stops the recorder and stores the file: on the photo (replacing an earlier note) or as a
        /// new voice item of the project. VoicenoteFilename holds the full path, as DeleteVoiceNote
        /// deletes it as it is and Upload combines it with the cache directory.
        /// </summary>
        private async Task StopRecording()
        {
            Recording = false;
            await _recorder.StopRecording();
            RecoringtimeString = (DateTime.Now - _recordStart).ToString(@"mm\:ss");
            string file = _recorder.GetAudioFilePath();

            if (_currentItem != null)
            {
                _currentItem.DeleteVoiceNote();
                _currentItem.VoicenoteFilename = file;
            }
            else if (_currentProjekt != null)
            {
                Model.ProjectItems.Add(new ProjektItem { IDProjekt = _currentProjekt.IDProjekt, VoicenoteFilename = file, CreationTime = DateTime.Now });
            }
            RecoringInfoString = "Sprachnotiz gespeichert";
        }

        public ICommand CloseViewCommand => new Command(() => Navigation.GoToLastView());

        public bool Recording
        {
            get => _Recording;
            set
            {
                if (_Recording != value)
                {
                    _Recording = value;
                    OnPropertyChanged(nameof(Recording));
                }
            }
        }

        public string RecoringtimeString
        {
            get => _RecoringtimeString;
            set
            {
                if (_RecoringtimeString != value)
                {
                    _RecoringtimeString = value;
                    OnPropertyChanged(nameof(RecoringtimeString));
                }
            }
        }

        public string RecoringInfoString
        {
            get => _RecoringInfoString;
            set
            {
                if (_RecoringInfoString != value)
                {
                    _RecoringInfoString = value;
                    OnPropertyChanged(nameof(RecoringInfoString));
                }
            }
        }
    }
}

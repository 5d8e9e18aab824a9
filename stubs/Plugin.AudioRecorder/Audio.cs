// Stand-in for Plugin.AudioRecorder (AudioRecorderService, AudioPlayer): the phone's microphone and
// speaker. The recorder hears silence: on stop it writes a WAV file (PCM, 44.1 kHz, mono, 16 bit)
// as long as the time between start and stop. The player reads a WAV file's header, plays for the
// length it gives (a timer, no sound) and then raises FinishedPlaying.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Plugin.AudioRecorder
{
    public class AudioRecorderService
    {
        private const int SampleRate = 44100;
        private readonly Stopwatch _clock = new Stopwatch();
        private TaskCompletionSource<string> _recording;

        /// <summary>Where the recording is written; unset, a file in the temp folder.</summary>
        public string FilePath { get; set; }

        public bool IsRecording => _clock.IsRunning;

        /// <summary>Starts a recording; the task it returns ends with the file's path once the recording is stopped.</summary>
        public Task<Task<string>> StartRecording()
        {
            if (IsRecording)
                throw new InvalidOperationException("Already recording");
            _recording = new TaskCompletionSource<string>();
            _clock.Restart();
            return Task.FromResult(_recording.Task);
        }

        public Task StopRecording()
        {
            if (!IsRecording)
                return Task.CompletedTask;
            _clock.Stop();
            int samples = (int)(_clock.Elapsed.TotalSeconds * SampleRate);
            string path = GetAudioFilePath();
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write(Encoding.ASCII.GetBytes("RIFF"));
                writer.Write(36 + samples * 2);
                writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                writer.Write(16);
                writer.Write((short)1);              // PCM
                writer.Write((short)1);              // mono
                writer.Write(SampleRate);
                writer.Write(SampleRate * 2);        // bytes per second
                writer.Write((short)2);              // bytes per sample frame
                writer.Write((short)16);             // bits per sample
                writer.Write(Encoding.ASCII.GetBytes("data"));
                writer.Write(samples * 2);
                writer.Write(new byte[samples * 2]); // silence
            }
            _recording.TrySetResult(path);
            return Task.CompletedTask;
        }

        public string GetAudioFilePath() => FilePath ?? Path.Combine(Path.GetTempPath(), "ARS_recording.wav");
    }

    public class AudioPlayer
    {
        private readonly object _lock = new object();
        private Timer _timer;

        /// <summary>Raised (on a timer thread) when a file has played to its end.</summary>
        public event EventHandler FinishedPlaying;

        /// <summary>Plays a WAV file for its length; a file playing before is stopped.</summary>
        public void Play(string pathToAudioFile)
        {
            TimeSpan length = Length(pathToAudioFile);
            lock (_lock)
            {
                Stop();
                Timer timer = null;
                timer = new Timer(_ =>
                {
                    lock (_lock)
                    {
                        if (_timer != timer)
                            return;
                        Stop();
                    }
                    FinishedPlaying?.Invoke(this, EventArgs.Empty);
                });
                _timer = timer;
                timer.Change(length, Timeout.InfiniteTimeSpan);
            }
        }

        public void Stop()
        {
            lock (_lock)
            {
                _timer?.Dispose();
                _timer = null;
            }
        }

        /// <summary>The length that a WAV file's header gives: its data size over its bytes per second.</summary>
        private static TimeSpan Length(string path)
        {
            using (var reader = new BinaryReader(File.OpenRead(path)))
            {
                if (Encoding.ASCII.GetString(reader.ReadBytes(4)) != "RIFF")
                    throw new InvalidDataException("Not a WAV file: " + path);
                reader.ReadInt32();
                if (Encoding.ASCII.GetString(reader.ReadBytes(4)) != "WAVE")
                    throw new InvalidDataException("Not a WAV file: " + path);
                int bytesPerSecond = 0;
                while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
                {
                    string chunk = Encoding.ASCII.GetString(reader.ReadBytes(4));
                    int size = reader.ReadInt32();
                    if (chunk == "fmt ")
                    {
                        reader.ReadBytes(8);
                        bytesPerSecond = reader.ReadInt32();
                        reader.ReadBytes(size - 12);
                    }
                    else if (chunk == "data" && bytesPerSecond > 0)
                        return TimeSpan.FromSeconds((double)size / bytesPerSecond);
                    else
                        reader.ReadBytes(size + size % 2);
                }
                throw new InvalidDataException("No audio data in " + path);
            }
        }
    }
}

// Stand-in for the phone host's platform part: the Forms platform services (RuntimePlatform
// Android, a main thread that runs what BeginInvokeOnMainThread queues, timers, a ticker for
// animations, opening a URI), the Application.Properties store kept in a file, and the answers a
// person gives to alerts and action sheets. It renders nothing.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhotoApp.Host
{
    /// <summary>The phone's UI thread: runs queued work one item after another.</summary>
    public class MainThread : SynchronizationContext
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        private readonly Thread _thread;

        public MainThread()
        {
            _thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == _thread;

        public override void Post(SendOrPostCallback d, object state) => _queue.Add(() => d(state));

        public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));

        public void BeginInvoke(Action action) => _queue.Add(action);

        /// <summary>Runs the action on the main thread and waits for it.</summary>
        public void Invoke(Action action) => Invoke(() => { action(); return true; });

        public T Invoke<T>(Func<T> func)
        {
            if (IsCurrent)
                return func();
            var done = new TaskCompletionSource<T>();
            BeginInvoke(() =>
            {
                try { done.SetResult(func()); }
                catch (Exception e) { done.SetException(e); }
            });
            return done.Task.GetAwaiter().GetResult();
        }

        private void Loop()
        {
            SetSynchronizationContext(this);
            foreach (Action action in _queue.GetConsumingEnumerable())
            {
                // An exception from queued work is recorded in Phone.Errors and printed, and the
                // loop goes on with the next item, whereas one left unhandled on the phone's UI
                // thread ends the app.
                try { action(); }
                catch (Exception e) { Phone.Errors.Add(e); Console.Error.WriteLine(e); }
            }
        }
    }

    internal class PhoneTicker : Ticker
    {
        private Timer _timer;

        protected override void EnableTimer()
        {
            _timer = new Timer(_ => Phone.MainThread.BeginInvoke(() => SendSignals()), null, 16, 16);
        }

        protected override void DisableTimer()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }

    internal class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => !Phone.MainThread.IsCurrent;

        /// <summary>
        /// Always Light here; on the phone the theme follows the system setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => Phone.MainThread.BeginInvoke(action);

        public Ticker CreateTicker() => new PhoneTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "").ToLowerInvariant();
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new System.Net.Http.HttpClient())
                return new MemoryStream(await client.GetByteArrayAsync(uri));
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStorage(Path.Combine(Phone.DataFolder, "isolated"));

        /// <summary>
        /// Only records the URI in Phone.OpenedUris and launches nothing, where the phone would
        /// open it with another app.
        /// </summary>
        public void OpenUriAction(Uri uri) => Phone.OpenedUris.Add(uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Phone.MainThread.BeginInvoke(() =>
            {
                if (!callback())
                    timer.Dispose();
            }), null, interval, interval);
        }

        public void QuitApplication() => Phone.Quit = true;

        /// <summary>
        /// Every view measures as 0 by 0 here, whereas on the phone the renderer measures the
        /// native control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));
    }

    internal class FolderStorage : IIsolatedStorageFile
    {
        private readonly string _root;

        public FolderStorage(string root)
        {
            _root = root;
            Directory.CreateDirectory(root);
        }

        private string Full(string path) => Path.Combine(_root, path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(File.Open(Full(path), mode, access));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(File.Open(Full(path), mode, access, share));
    }

    /// <summary>Keeps Application.Properties in a file of the data folder.</summary>
    internal class PropertiesFile : IDeserializer
    {
        private static readonly DataContractSerializer Serializer = new DataContractSerializer(typeof(Dictionary<string, object>));
        private static string FilePath => Path.Combine(Phone.DataFolder, "properties.xml");

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            if (!File.Exists(FilePath))
                return Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>());
            using (var stream = File.OpenRead(FilePath))
                return Task.FromResult<IDictionary<string, object>>((Dictionary<string, object>)Serializer.ReadObject(stream));
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            lock (Serializer)
            {
                using (var stream = File.Create(FilePath))
                    Serializer.WriteObject(stream, new Dictionary<string, object>(properties));
            }
            return Task.CompletedTask;
        }
    }

    internal class SystemResources : ISystemResourcesProvider
    {
        /// <summary>
        /// An empty dictionary, so Device.Styles keys such as TitleStyle resolve to nothing here,
        /// unlike the platform, which fills them with its text styles.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    internal class PhoneDeviceInfo : Xamarin.Forms.Internals.DeviceInfo
    {
        /// <summary>
        /// A fixed 1080 by 1920 pixel screen at 2.625 pixels per unit (411 by 731 units), where the
        /// phone reads its display's metrics.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(411, 731);
        public override double ScalingFactor => 2.625;
    }

    /// <summary>An alert or action sheet that the app showed, and the answer it got.</summary>
    public class Question
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public List<string> Buttons { get; set; }
        public string Answer { get; set; }
    }

    public static class Phone
    {
        private static bool _initialized;

        public static MainThread MainThread { get; private set; }

        /// <summary>App data (cache, database, properties): PHOTOAPP_DATA, else a temp folder.</summary>
        public static string DataFolder => Xamarin.Essentials.AppData.Folder;

        public static List<Uri> OpenedUris { get; } = new List<Uri>();
        public static ConcurrentBag<Exception> Errors { get; } = new ConcurrentBag<Exception>();
        public static List<Question> Questions { get; } = new List<Question>();
        public static bool Quit { get; set; }

        /// <summary>
        /// What a person taps when asked: gets the question and its buttons, returns the button's
        /// text. Unset, the last button (cancel) is taken.
        /// </summary>
        public static Func<Question, string> Answer { get; set; }

        public static void Init()
        {
            if (_initialized)
                return;
            _initialized = true;
            MainThread = new MainThread();
            Device.Info = new PhoneDeviceInfo();
            Device.PlatformServices = new PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<IDeserializer, PropertiesFile>();

            MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Phone), "Xamarin.SendAlert", (page, args) =>
            {
                var buttons = new List<string>();
                if (args.Accept != null) buttons.Add(args.Accept);
                buttons.Add(args.Cancel);
                args.SetResult(Ask(args.Title, args.Message, buttons) == args.Accept && args.Accept != null);
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(typeof(Phone), "Xamarin.ShowActionSheet", (page, args) =>
            {
                var buttons = new List<string>(args.Buttons ?? new string[0]);
                if (args.Destruction != null) buttons.Add(args.Destruction);
                if (args.Cancel != null) buttons.Add(args.Cancel);
                args.SetResult(Ask(args.Title, null, buttons));
            });
        }

        private static string Ask(string title, string message, List<string> buttons)
        {
            var question = new Question { Title = title, Message = message, Buttons = buttons };
            // Answered at once, with nothing shown and no wait for a tap as on the phone; with
            // Answer unset the last button is taken: Cancel for an alert, and for an action sheet
            // Cancel if given, else Destruction, else the last option.
            question.Answer = Answer != null ? Answer(question) : buttons[buttons.Count - 1];
            lock (Questions)
                Questions.Add(question);
            return question.Answer;
        }
    }
}

/*
 * Base for the app tests. The constructor gives each test its own data folder through
 * PHOTOAPP_DATA and clears the phone's answer and questions. The helpers start the app, run code
 * on the phone's main thread, find elements in the logical tree, tap them and wait. Every action
 * that changes the UI is followed by AppHost.Settle so checks see its effects. Tests run one at a
 * time because the environment variable and the phone state are shared by the whole process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using CalneVel.Control.Navigation;
using PhotoApp.Host;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PhotoApp.Tests
{
    /// <summary>
    /// Each test gets a new phone (its own data folder) and starts the app as the host does.
    /// </summary>
    public abstract class AppTest
    {
        /// <summary>
        /// A new GUID folder per test, so one test's database and cache never reach another.
        /// </summary>
        protected readonly string DataFolder;

        protected AppTest()
        {
            DataFolder = Path.Combine(Path.GetTempPath(), "photoapp-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataFolder);
            // Set before anything reads it, since AppData.Folder reads the variable on every
            // access.
            Environment.SetEnvironmentVariable("PHOTOAPP_DATA", DataFolder);
            Phone.Init();
            Phone.Answer = null;
            lock (Phone.Questions)
                Phone.Questions.Clear();
        }

        /// <summary>
        /// UI elements are read and changed only on the main thread; the result is handed back to
        /// the test thread.
        /// </summary>
        protected static T Run<T>(Func<T> func) => Phone.MainThread.Invoke(func);

        protected static void Run(Action action) => Phone.MainThread.Invoke(action);

        protected static App Start() => AppHost.Start();

        protected static AppDrawer Drawer => AppHost.Drawer;

        protected static string Title => Run(() => Drawer.HeaderText);

        protected static Xamarin.Forms.View Content => Run(() => Drawer.ViewContent);

        protected static List<string> Texts => AppHost.VisibleTexts(Content);

        protected static T ViewModel<T>() => Run(() => (T)Drawer.ViewContent.BindingContext);

        protected static void Execute(ICommand command, object parameter = null)
        {
            Run(() => command.Execute(parameter));
            AppHost.Settle();
        }

        /// <summary>Taps what a person taps: a button, or an element with a tap gesture.</summary>
        protected static void Tap(Element element)
        {
            Run(() =>
            {
                // A button gets a click and then, like any view, its tap gestures. An element that
                // is not a View throws at the cast.
                if (element is Button button)
                    ((IButtonController)button).SendClicked();
                foreach (var tap in ((Xamarin.Forms.View)element).GestureRecognizers.OfType<TapGestureRecognizer>())
                    tap.SendTapped((Xamarin.Forms.View)element);
            });
            AppHost.Settle();
        }

        protected static T Find<T>(Element root, Func<T, bool> match = null) where T : Element
        {
            // The walk is depth-first, parent before children, so the first match is the one
            // earliest in tree order; null when nothing matches.
            return Run(() => Descendants(root).OfType<T>().FirstOrDefault(x => match == null || match(x)));
        }

        protected static Button ButtonWithText(string text) => Find<Button>(Content, b => b.Text == text);

        private static IEnumerable<Element> Descendants(Element root)
        {
            yield return root;
            foreach (Element child in ((IElementController)root).LogicalChildren)
                foreach (Element element in Descendants(child))
                    yield return element;
        }

        /// <summary>Whether an element, made on the main thread, is collected once nothing uses it.</summary>
        protected static bool Collected(Func<object> create)
        {
            // The object is made inside the main-thread call, so no local on the test thread holds
            // it. Two rounds of collection and finalizers also free objects released by
            // finalizers.
            WeakReference weak = Run(() => new WeakReference(create()));
            AppHost.Settle();
            for (int i = 0; i < 2; i++)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            return !weak.IsAlive;
        }

        protected static void WaitFor(Func<bool> condition, string what)
        {
            // AppHost.WaitFor gives false on timeout, which fails the test naming what was
            // awaited.
            Assert.True(AppHost.WaitFor(condition), "timed out waiting for " + what);
        }
    }
}

// The phone host stand-in's start: creates App with the gallery picker as the platform does,
// raises the page's appearing, waits for the first screen and prints its title and texts.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using CalneVel.Control.Navigation;
using Xamarin.Forms;

namespace PhotoApp.Host
{
    public static class AppHost
    {
        public static App App { get; private set; }

        public static AppDrawer Drawer => Phone.MainThread.Invoke(() => App.MainPage.FindByName<AppDrawer>("appDrawer"));

        /// <summary>
        /// Starts the app (again, for a restart) on the main thread and waits until it shows its
        /// first screen.
        /// </summary>
        public static App Start()
        {
            Phone.Init();
            Phone.MainThread.Invoke(() =>
            {
                App = new App(new GalleryPicker());
                PhoneCamera.Watch(App.MainPage);
                // A platform enables each element once its renderer exists (alerts wait for the
                // page's) and lays the page out at the screen's size; changes then re-lay it out.
                var isPlatformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                void Enable(Element element)
                {
                    if (element is VisualElement visual)
                        isPlatformEnabled.SetValue(visual, true);
                    foreach (Element child in ((IElementController)element).LogicalChildren)
                        Enable(child);
                }
                Enable(App.MainPage);
                App.MainPage.DescendantAdded += (sender, e) => Enable(e.Element);
                ((IPageController)App.MainPage).SendAppearing();
                App.MainPage.Layout(new Rectangle(Point.Zero, Device.Info.ScaledScreenSize));
            });
            if (!WaitFor(() => ((MainPage)App.MainPage).Rendered))
                throw new TimeoutException("the app showed no screen");
            Settle();
            return App;
        }

        /// <summary>Waits until the condition holds (checked on the main thread).</summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 20000)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                if (Phone.MainThread.Invoke(condition))
                    return true;
                Thread.Sleep(20);
            }
            return false;
        }

        /// <summary>Lets the main thread run what is queued so far.</summary>
        public static void Settle()
        {
            for (int i = 0; i < 3; i++)
            {
                Thread.Sleep(30);
                Phone.MainThread.Invoke(() => { });
            }
        }

        /// <summary>The texts a person sees in an element: labels, buttons, entries.</summary>
        public static List<string> VisibleTexts(Element root)
        {
            return Phone.MainThread.Invoke(() =>
            {
                var texts = new List<string>();
                Collect(root, texts);
                return texts;
            });
        }

        private static void Collect(Element element, List<string> texts)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            string text = element is Label label ? label.Text ?? label.FormattedText?.ToString()
                : element is Button button ? button.Text
                : element is Entry entry ? (string.IsNullOrEmpty(entry.Text) ? entry.Placeholder : entry.Text)
                : null;
            if (!string.IsNullOrWhiteSpace(text))
                texts.Add(text.Trim());
            foreach (Element child in ((IElementController)element).LogicalChildren)
                Collect(child, texts);
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            AppHost.Start();
            AppDrawer drawer = AppHost.Drawer;
            Console.WriteLine(Phone.MainThread.Invoke(() => drawer.HeaderText));
            foreach (string text in AppHost.VisibleTexts(Phone.MainThread.Invoke(() => drawer.ViewContent)))
                Console.WriteLine(text);
        }
    }
}

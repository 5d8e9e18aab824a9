/*
 * Shows one project item's picture in a Syncfusion image editor and sends edits and saves back to
 * a ProjectItemImageViewModel bound as context. The constructor replaces the editor's header
 * toolbar items with Undo and Reset footer buttons and wires the save and toolbar events. The
 * first matching view model to be bound loads the image and subscribes to its PropertyChanged.
 * When the view model raises "SaveImageCommand.Fire", the editor saves, and the ImageSaving
 * handler copies the edited stream back into SaveImageCommand.
 */
using PhotoApp.Control;
using PhotoApp.Xtra.Storage;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CalneVel.Xtra.Logging;
using PhotoApp.ViewModel;
using Syncfusion.SfImageEditor.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CalneVel.Xtra.Imageing;

namespace PhotoApp.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProjectItemImageView : ContentView, IDisposable
    {
        public static ILogger Logger = DependencyService.Get<ILogManager>().GetLog();
        /// <summary>
        /// Makes Handle_BindingContextChanged load the image and subscribe only for the first
        /// matching view model; later contexts are ignored.
        /// </summary>
        private bool _inizialized;

        public ProjectItemImageView()
        {
            InitializeComponent();

            try
            {
                // ToList takes a snapshot, so the removal loop below does not change the
                // collection it is enumerating.
                var headerToolbarItems =
                    sfimage.ToolbarSettings.ToolbarItems.Where(x => x.GetType() == typeof(HeaderToolbarItem))
                        .ToList();

                sfimage.ToolbarSettings.ToolbarItems.Add(new FooterToolbarItem
                {
                    Name = "Undo_",
                    Icon = ImageSource.FromResource(
                        "PhotoApp.Assets.Icons.undo-variant.png"),
                });
                sfimage.ToolbarSettings.ToolbarItems.Add(new FooterToolbarItem
                {
                    Name = "Reset_",
                    Icon = ImageSource.FromResource(
                        "PhotoApp.Assets.Icons.restart.png"),
                });

                foreach (var item in headerToolbarItems)
                {
                    // Single throws if two header items share a name; the catch below logs it, and
                    // any header items not yet removed stay in place.
                    sfimage.ToolbarSettings.ToolbarItems.Remove(
                        sfimage.ToolbarSettings.ToolbarItems.Single(x =>
                            x.GetType() == typeof(HeaderToolbarItem) && x.Name.Equals(item.Name)));
                }

                // A zero height hides the header bar once its items are gone.
                sfimage.ToolbarSettings.HeaderToolbarHeight = 0;
            }
            catch (Exception ex)
            {
                Logger.Error("Init ProjectItemImageView " + ex);
            }


            BindingContextChanged += Handle_BindingContextChanged;

            sfimage.ImageSaving += async (sender, args) =>
            {
                // The editor's own album save is cancelled unless the SaveToAlbum setting is on;
                // the stream is still handed to the view model below.
                args.Cancel = !AppSettings.ImageEditorSettings.SaveToAlbum;

                System.IO.MemoryStream file = null;
                // A read-only item gets no copy, so SaveImageCommand receives null.
                if ((BindingContext as ProjectItemImageViewModel).CurrentItem.IsReadonly == false)
                {
                    (BindingContext as ProjectItemImageViewModel).Navigation.ShowLoading("speichern...");
                    file = await CopyStream(args.Stream, new MemoryStream());
                }

                // The code after the await is not guaranteed to run on the UI thread, so the
                // command is marshalled there.
                Device.BeginInvokeOnMainThread(() =>
                {
                    (BindingContext as ProjectItemImageViewModel).SaveImageCommand.Execute(file);
                });
            };

            sfimage.ToolbarSettings.ToolbarItemSelected += (sender, e) =>
            {
                if (e.ToolbarItem.Name.Equals("Backstack"))
                {
                    // Cancel stops the editor's default handling; "Backstack" asks the view model
                    // to abort instead.
                    e.Cancel = true;
                    (BindingContext as ProjectItemImageViewModel).AbbortCommand.Execute(null);
                }
                else if (e.ToolbarItem.Name.Equals("Undo_"))
                {
                    e.Cancel = true;
                    sfimage.Undo();
                }
                else if (e.ToolbarItem.Name.Equals("Reset_"))
                {
                    e.Cancel = true;
                    sfimage.Reset();
                }
            };
        }

        private void Handle_BindingContextChanged(object sender, EventArgs e)
        {
            // The exact type comparison means a subclass of ProjectItemImageViewModel is not
            // accepted.
            if (BindingContext != null && BindingContext.GetType() == typeof(ProjectItemImageViewModel) &&
                !_inizialized)
            {
                _inizialized = true;

                if ((BindingContext as ProjectItemImageViewModel).CurrentItem != null)
                {
                    // A read-only item loses every toolbar item, including Undo, Reset and save.
                    if ((BindingContext as ProjectItemImageViewModel).CurrentItem.IsReadonly)
                        sfimage.ToolbarSettings.ToolbarItems.Clear();

                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        // On iOS the file at ImagePath is read fully into memory and passed
                        // through ChangeOrientation, and the returned stream feeds the editor
                        // instead of Imagesource.
                        using (var fileStream = new MemoryStream(File.ReadAllBytes((BindingContext as ProjectItemImageViewModel).CurrentItem.ImagePath)))
                        {
                            var corectSteam = DependencyService.Get<IImageEditorDependencyService>().ChangeOrientation(fileStream);
                            sfimage.Source = ImageSource.FromStream(() => corectSteam);
                        }
                    }
                    else
                        sfimage.Source = (BindingContext as ProjectItemImageViewModel).CurrentItem.Imagesource;
                }

                (BindingContext as ProjectItemImageViewModel).PropertyChanged += Handle_PropertyChanged;
            }
        }

        private void Handle_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property names are dotted strings raised by the view model; this branch reloads the
            // image the same way the first binding did.
            if (e.PropertyName.Equals("CurrentItem.Imagesource") && (BindingContext as ProjectItemImageViewModel).CurrentItem != null)
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    using (var fileStream = new MemoryStream(File.ReadAllBytes((BindingContext as ProjectItemImageViewModel).CurrentItem.ImagePath)))
                    {
                        var corectSteam = DependencyService.Get<IImageEditorDependencyService>().ChangeOrientation(fileStream);
                        sfimage.Source = ImageSource.FromStream(() => corectSteam);
                    }
                }
                else
                    sfimage.Source = (BindingContext as ProjectItemImageViewModel).CurrentItem.Imagesource;
            }

            // Saving is driven through a property change: Save raises ImageSaving, which ends in
            // SaveImageCommand.
            if (e.PropertyName.Equals("SaveImageCommand.Fire"))
            {
                sfimage.Save();
            }
        }

        private static async Task<MemoryStream> CopyStream(Stream input, MemoryStream output)
        {
            // Reads up to 16 KB at a time; for example, a 40 KB stream may take reads of 16, 16
            // and 8 KB before Read returns 0 and the loop ends.
            var buffer = new byte[16 * 1024];
            int length;
            while ((length = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                await output.WriteAsync(buffer, 0, length);
            }
            // The stream is rewound so the command's consumer reads from the start.
            output.Position = 0;
            return output;
        }


        public void Dispose()
        {
            // Unsubscribes so the view model no longer calls back into this view.
            if (BindingContext != null)
                (BindingContext as ProjectItemImageViewModel).PropertyChanged -= Handle_PropertyChanged;

            // Drops the view's reference to the editor.
            sfimage = null;
        }
    }
}

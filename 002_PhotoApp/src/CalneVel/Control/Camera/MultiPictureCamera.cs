using CalneVel.Xtra.Imageing;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Input;
using Xamarin.Forms;

namespace CalneVel.Control.Camera
{
    /// <summary>
    /// Kamera für mehrere Bilder: der Auslöser speichert jedes Bild mit Thumbnail in BaseSaveDir,
    /// die Thumbnails stehen im Streifen unter der Vorschau. "fertig" übergibt FinishCommand die
    /// Liste der Bildpfade, "abbrechen" führt CancelCommand aus.
    /// </summary>
    public class MultiPictureCamera : ContentView
    {
        public static readonly BindableProperty FinishCommandProperty =
            BindableProperty.Create(nameof(FinishCommand), typeof(ICommand), typeof(MultiPictureCamera));

        public static readonly BindableProperty CancelCommandProperty =
            BindableProperty.Create(nameof(CancelCommand), typeof(ICommand), typeof(MultiPictureCamera));

        public ICommand FinishCommand
        {
            get => (ICommand)GetValue(FinishCommandProperty);
            set => SetValue(FinishCommandProperty, value);
        }

        public ICommand CancelCommand
        {
            get => (ICommand)GetValue(CancelCommandProperty);
            set => SetValue(CancelCommandProperty, value);
        }

        /// <summary>
        /// Ordner für Bilder und Thumbnails.
        /// </summary>
        public string BaseSaveDir { get; set; }

        /// <summary>
        /// Kantenlänge des Quadrats, in das das Thumbnail passt.
        /// </summary>
        public int ThumbnailSize { get; set; } = 1024;

        /// <summary>
        /// Thumbnail höchstens so groß wie die Kameravorschau statt ThumbnailSize.
        /// </summary>
        public bool ThumbnailDownsampleToViewSize { get; set; }

        private readonly CameraView _camera;
        private readonly StackLayout _strip;
        private readonly List<string> _pictures = new List<string>();

        public MultiPictureCamera()
        {
            // Rear camera, full quality, no flash; the platform renderer attached to the view
            // delivers the pictures.
            _camera = new CameraView("0", 100, false);
            _camera.PictureGrabbed += Camera_PictureGrabbed;

            _strip = new StackLayout { Orientation = StackOrientation.Horizontal, HeightRequest = 80, Padding = 5 };

            Xamarin.Forms.Button cancel = new Xamarin.Forms.Button { Text = "abbrechen", TextColor = Color.White };
            cancel.Clicked += (s, e) => CancelCommand?.Execute(null);
            Xamarin.Forms.Button shutter = new Xamarin.Forms.Button { Text = "Auslösen", TextColor = Color.White };
            shutter.Clicked += (s, e) => _camera.StartGrabPicture(0);
            Xamarin.Forms.Button finish = new Xamarin.Forms.Button { Text = "fertig", TextColor = Color.White };
            finish.Clicked += (s, e) => Finish();

            Grid buttons = new Grid { ColumnDefinitions = { new ColumnDefinition(), new ColumnDefinition(), new ColumnDefinition() } };
            buttons.Children.Add(cancel, 0, 0);
            buttons.Children.Add(shutter, 1, 0);
            buttons.Children.Add(finish, 2, 0);

            Grid grid = new Grid
            {
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            grid.Children.Add(_camera, 0, 0);
            grid.Children.Add(new ScrollView { Orientation = ScrollOrientation.Horizontal, Content = _strip }, 0, 1);
            grid.Children.Add(buttons, 0, 2);
            Content = grid;
        }

        private void Camera_PictureGrabbed(byte[] picture, int orientation)
        {
            int thumbsize = ThumbnailSize;
            if (ThumbnailDownsampleToViewSize && _camera.Height > 0)
                thumbsize = Math.Min(thumbsize, (int)Math.Max(_camera.Width, _camera.Height));

            FileHelper.SaveImageWithThumb(BaseSaveDir, picture, out string imageFilePath, out string thumbFilePath, orientation, thumbsize);
            lock (_pictures)
                _pictures.Add(imageFilePath);

            // The renderer may deliver from its own thread; the strip is changed on the main thread.
            void show() => _strip.Children.Add(new Image { Source = ImageSource.FromFile(thumbFilePath), WidthRequest = 70, Aspect = Aspect.AspectFill });
            if (Device.IsInvokeRequired)
                Device.BeginInvokeOnMainThread(show);
            else
                show();
        }

        /// <summary>
        /// Übergibt die Bilder; danach gehören sie dem Aufrufer und die Kamera ist leer.
        /// </summary>
        private void Finish()
        {
            List<string> result;
            lock (_pictures)
            {
                result = new List<string>(_pictures);
                _pictures.Clear();
            }
            _strip.Children.Clear();
            FinishCommand?.Execute(result);
        }

        /// <summary>
        /// Leert die Kamera für den nächsten Besuch; nicht übergebene Bilder werden verworfen.
        /// </summary>
        public void ResetCameraView()
        {
            lock (_pictures)
            {
                foreach (string picture in _pictures)
                {
                    File.Delete(picture);
                    File.Delete(picture.Replace(".jpg", "_thumbnail.jpg"));
                }
                _pictures.Clear();
            }
            _strip.Children.Clear();
        }

        /// <summary>
        /// Gibt die physische Kamera frei.
        /// </summary>
        public void Dispose()
        {
            _camera.PictureGrabbed -= Camera_PictureGrabbed;
            _camera.DoClearPhysicalCamera();
            Content = null;
        }
    }
}

using System;
using PhotoApp.Xtra.Storage;
using Syncfusion.SfImageEditor.XForms;
using CalneVel.Xtra.Converter;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using PhotoApp.Xtra;
using PhotoApp.Xtra.Rendering;
using static PhotoApp.Xtra.AppBroatcast;

namespace PhotoApp.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageNoteView : ContentView
    {
        double _currentKeyboardHight;
        double _keyboardMaxHight;
        double _maxViewHieght;

        public ImageNoteView()
        {
            InitializeComponent();
            // The shared broadcaster holds this view only weakly, so it does not keep it alive.
            PhotoApp.Xtra.AppBroatcast.Current.AddWeakReceiver(this, (view, sender, args) => view.OnAppBroatcast(sender, args));

            Device.BeginInvokeOnMainThread(() =>
            {
                if (DeviceDisplay.MainDisplayInfo.Height > 2435 && Device.RuntimePlatform == Device.iOS)
                {
                    editor_scoller.Margin = new Thickness(0, 0, 0, 10);
                }
            });
        }

        private void OnAppBroatcast(object sender, object args)
        {
            // Only keyboard height reports are handled; any other sender is ignored, and args must
            // then be a boxed double.
            if (sender.GetType() == typeof(PhotoApp.Xtra.Rendering.Keyboard))
            {
                _currentKeyboardHight = (double)args;
                if (_currentKeyboardHight > _keyboardMaxHight)
                {
                    _keyboardMaxHight = _currentKeyboardHight;
                }
                if (Height > _maxViewHieght)
                {
                    _maxViewHieght = Height;
                }
                // While the keyboard is shown, the largest height ever reported is subtracted, so
                // a smaller later report never enlarges the area; a report of 0 restores full
                // height.
                double elementsShift = _currentKeyboardHight == 0 ? 0 : _keyboardMaxHight;
                // Example: view 800, keyboard max 300 gives 800 - 300 - 20 = 480; clamped at 0 if
                // the keyboard exceeds the view.
                editor_scoller.HeightRequest = Math.Max(_maxViewHieght - elementsShift - 20, 0);
            }
            return;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            // The view height is remembered as a maximum while the keyboard is shown, so that
            // shrinking layouts do not ratchet the editor area down; without a keyboard the
            // current height counts, so a rotation to landscape shrinks it.
            if (height > _maxViewHieght || _currentKeyboardHight == 0)
            {
                _maxViewHieght = height;
            }
            double elementsShift = _currentKeyboardHight == 0 ? 0 : _keyboardMaxHight;
            editor_scoller.HeightRequest = Math.Max(_maxViewHieght - elementsShift - 20, 0);
            base.OnSizeAllocated(width, height);
        }
    }
}

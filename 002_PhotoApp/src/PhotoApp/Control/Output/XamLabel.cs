using CalneVel.Control.Output;
using CalneVel.Xtra.Screen;
using PhotoApp.Xtra;
using PhotoApp.Xtra.Storage;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace PhotoApp.Control.Output
{
    /// <summary>
    /// Label that follows the app-wide bold and font-scale settings, both when it is created and
    /// when AppSettings broadcasts a change.
    /// </summary>
    public class XamLabel : ScalableLabel
    {
        private bool _inizialized;
        private double _unscaledFontSize;

        public XamLabel()
        {
            // The broadcaster holds this label only weakly, so it does not keep the label alive.
            AppBroatcast.Current.AddWeakReceiver(this, (label, sender, args) => label.AppBroatcastReseived(sender, args));

            if (AppSettings.BoldFont)
                FontAttributes = FontAttributes.Bold;
        }

        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // Only the first FontSize change is scaled, and the unscaled size is kept for later
            // factor changes. The flag is set before multiplying, because the multiply raises
            // FontSize again and would otherwise scale repeatedly. For example, a factor of 1.2
            // turns 14 into 16.8. iOS keeps its unscaled size.
            if (!_inizialized && propertyName == "FontSize")
            {
                _inizialized = true;
                _unscaledFontSize = FontSize;

                if (Device.RuntimePlatform != Device.iOS)
                    FontSize *= AppSettings.FontFactor;
            }
            base.OnPropertyChanged(propertyName);


        }

        private void AppBroatcastReseived(object sender, object args)
        {
            // Acts only when the sender is the string "AppSettings" and args names the setting
            // that changed. A new factor applies to the unscaled size.
            if (sender != null && sender is string && (sender as string).Equals("AppSettings") && args != null && args is string && (args as string).Equals("BoldFont") && !DisableBoldable)
                FontAttributes = AppSettings.BoldFont ? FontAttributes.Bold : FontAttributes.None;

            if (sender != null && sender is string && (sender as string).Equals("AppSettings") && args != null && args is string && (args as string).Equals("FontFactor") && Device.RuntimePlatform != Device.iOS)
            {
                if (!_inizialized)
                {
                    _inizialized = true;
                    _unscaledFontSize = FontSize;
                }
                FontSize = _unscaledFontSize * AppSettings.FontFactor;
            }

        }
    }
}

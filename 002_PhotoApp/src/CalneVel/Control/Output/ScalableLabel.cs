/*
 * Extends the Xamarin.Forms label with bindable flags, and Bold is the one whose change handler
 * sets the font weight. That handler reads DisableBoldable only when Bold changes, so
 * DisableBoldable must be set before Bold to take effect. Changing it afterwards leaves
 * FontAttributes as they are.
 */
using Xamarin.Forms;

namespace CalneVel.Control.Output
{
    public class ScalableLabel : Label
    {
        /// <summary>
        /// Defaults to true when not set in XAML or code.
        /// </summary>
        public static readonly BindableProperty IsScallingProperty =
            BindableProperty.Create(nameof(IsScalling), typeof(bool), typeof(ScalableLabel), true, propertyChanged: OnIsScallingPropertyChanged);
        public bool IsScalling
        {
            get => (bool)GetValue(IsScallingProperty);
            set => SetValue(IsScallingProperty, value);
        }
        public static void OnIsScallingPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is ScalableLabel)) return;
        }


        public static readonly BindableProperty BoldProperty =
            BindableProperty.Create(nameof(Bold), typeof(bool), typeof(ScalableLabel), null, propertyChanged: OnBoldPropertyChanged);
        public bool Bold
        {
            get => (bool)GetValue(BoldProperty);
            set => SetValue(BoldProperty, value);
        }
        public static void OnBoldPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var instance = bindable as ScalableLabel;

            if (instance == null) return;
            
            // Assigns FontAttributes outright rather than combining flags, so any Italic set
            // earlier is cleared; for example, Bold=true with DisableBoldable=true gives None.
            if ((bool)newValue && !instance.DisableBoldable)
                instance.FontAttributes = FontAttributes.Bold;
            else
                instance.FontAttributes = FontAttributes.None;
        }
        /// <summary>
        /// Defaults to false, so Bold takes effect unless this is turned on first.
        /// </summary>
        public static readonly BindableProperty DisableBoldableProperty =
            BindableProperty.Create(nameof(DisableBoldable), typeof(bool), typeof(ScalableLabel), false, propertyChanged: OnDisableBoldablePropertyChanged);
        public bool DisableBoldable
        {
            get => (bool)GetValue(DisableBoldableProperty);
            set => SetValue(DisableBoldableProperty, value);
        }
        public static void OnDisableBoldablePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is ScalableLabel)) return;
        }
    }
}

/*
 * Wraps a Frame so that two bindable properties drive its look: a change of FillColor is copied
 * into BackgroundColor, a change of RoundedCornerRadius into CornerRadius, and the constructor
 * removes padding and shadow.
 */
using Xamarin.Forms;

namespace CalneVel.Control.Base
{
    /// <summary>
    /// Container mit abgerundeten Ecken: FillColor füllt die Fläche, RoundedCornerRadius rundet
    /// die Ecken; ohne Schatten und ohne eigenen Innenabstand.
    /// </summary>
    public class RoundedCornerView : Frame
    {
        /// <summary>
        /// The callback runs only when the stored value changes, so assigning Color.Default leaves
        /// BackgroundColor as it was.
        /// </summary>
        public static readonly BindableProperty FillColorProperty =
            BindableProperty.Create(nameof(FillColor), typeof(Color), typeof(RoundedCornerView), Color.Default,
                propertyChanged: (b, o, n) => ((RoundedCornerView)b).BackgroundColor = (Color)n);

        /// <summary>
        /// The boxed double is unboxed before narrowing to Frame's float, e.g. 12.5 becomes 12.5f.
        /// </summary>
        public static readonly BindableProperty RoundedCornerRadiusProperty =
            BindableProperty.Create(nameof(RoundedCornerRadius), typeof(double), typeof(RoundedCornerView), 0d,
                propertyChanged: (b, o, n) => ((RoundedCornerView)b).CornerRadius = (float)(double)n);

        public Color FillColor
        {
            get => (Color)GetValue(FillColorProperty);
            set => SetValue(FillColorProperty, value);
        }

        public double RoundedCornerRadius
        {
            get => (double)GetValue(RoundedCornerRadiusProperty);
            set => SetValue(RoundedCornerRadiusProperty, value);
        }

        public RoundedCornerView()
        {
            Padding = 0;
            HasShadow = false;
        }
    }
}

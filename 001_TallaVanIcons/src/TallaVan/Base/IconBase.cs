/*
 * Shows a tintable, auto-sized icon by extending the FFImageLoading SVG cached image. The
 * constructor sets aspect-fit, downsampling to view size and a solid black tint. Setting IconColor
 * swaps that tint for the new color, or removes it if the value is null, and then reloads the
 * image. Just before each load, HQSize and LQSize are turned into a square WidthRequest and
 * HeightRequest. HQSize is used on displays with density 2 or more, and LQSize otherwise.
 * Subclasses only assign Source. UpdatePropertys copies another icon's source, color and sizes,
 * then reloads.
 */
using Xamarin.Forms;

namespace TallaVan.Base
{
    public class IconBase : FFImageLoading.Svg.Forms.SvgCachedImage
    {
        #region -- private ----

        LayoutOptions _verticalLayout;
        LayoutOptions _horizontalLayout;

        #endregion


        #region -- Public properties ----


        public IconBase()
            : base()
        {
            Aspect = Aspect.AspectFit;
            DownsampleToViewSize = true;
            // This is the default tint, so the icon renders solid black until IconColor is set;
            // the IconColor handler clears this list.
            Transformations.Add(new FFImageLoading.Transformations.TintTransformation
            {
                HexColor = "#000000",
                EnableSolidColor = true
            });
        }

        /// <summary>
        /// The default is null, so the change handler does not run at construction and the
        /// constructor's black tint stays in place.
        /// </summary>
        public static readonly BindableProperty IconColorProperty = BindableProperty.Create(propertyName: "IconColor", returnType: typeof(string), declaringType: typeof(IconBase), defaultValue: null, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnIconColorPropertyChanged);

        /// <summary>
        /// Sizing happens here rather than in the property handlers, so HQSize or LQSize changes
        /// take effect only when an image is next loaded.
        /// </summary>
        protected override void SetupOnBeforeImageLoading(FFImageLoading.Work.TaskParameter imageLoader)
        {
            bool isRetina = false;
            // If the density lookup throws, isRetina stays false and the low-quality size is used.
            try
            {
                isRetina = Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Density >= 2;


            }

            catch
            {
            }

            try
            {
                double hqSize = HQSize;
                double lqSize = LQSize;
                // On Android the sizes are adjusted; for example, HQSize 48 and LQSize 24 become
                // 24 and 48.
                if (Xamarin.Essentials.DeviceInfo.Platform == Xamarin.Essentials.DevicePlatform.Android)
                {
                    hqSize = HQSize / 2;
                    lqSize = LQSize * 2;
                }


                // For example, on iOS with density 3 and HQSize 48, the icon becomes 48x48. A zero
                // HQSize falls through to LQSize, and if both are zero (the default) the existing
                // requests are left alone.
                if (isRetina && hqSize > 0)
                {
                    WidthRequest = hqSize;
                    HeightRequest = hqSize;
                }
                else if (lqSize > 0)
                {
                    WidthRequest = lqSize;
                    HeightRequest = lqSize;
                }
            }
            catch
            {
            }


            // The base setup runs after the size requests are set, so the load sees the chosen
            // size.
            base.SetupOnBeforeImageLoading(imageLoader);
        }

        public string IconColor
        {
            get { return (string)GetValue(IconColorProperty); }
            set { SetValue(IconColorProperty, value); }
        }

        public static void OnIconColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is IconBase control))
                return;

            string hexValue = (string)newValue;
            // Clearing drops every transformation, not only the previous tint; a null color leaves
            // the image untinted.
            control.Transformations.Clear();
            if (hexValue != null)
            {
                control.Transformations.Add(new FFImageLoading.Transformations.TintTransformation
                {
                    HexColor = hexValue,
                    EnableSolidColor = true
                });
            }
            // The new transformation list takes effect only when the image is reloaded.
            control.ReloadImage();
        }

        public static readonly BindableProperty HQSizeProperty = BindableProperty.Create(propertyName: "HQSize", returnType: typeof(double), declaringType: typeof(IconBase), defaultValue: 0d, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnHQSizePropertyChanged);

        public double HQSize
        {
            get { return (double)GetValue(HQSizeProperty); }
            set { SetValue(HQSizeProperty, value); }
        }

        public static void OnHQSizePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Only checks the type; the new size is applied in SetupOnBeforeImageLoading on the
            // next load.
            if (!(bindable is IconBase control))
                return;
        }

        public static readonly BindableProperty LQSizeProperty = BindableProperty.Create(propertyName: "LQSize", returnType: typeof(double), declaringType: typeof(IconBase), defaultValue: 0d, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnLQSizePropertyChanged);

        public double LQSize
        {
            get { return (double)GetValue(LQSizeProperty); }
            set { SetValue(LQSizeProperty, value); }
        }

        public static void OnLQSizePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is IconBase control))
                return;
        }






        /// <summary>
        /// Assigning IconColor may already trigger a reload through its handler; the final
        /// ReloadImage makes sure the copied source and sizes are applied.
        /// </summary>
        public void UpdatePropertys(IconBase icon)
        {
            Source = icon.Source;
            IconColor = icon.IconColor;
            LQSize = icon.LQSize;
            HQSize = icon.HQSize;
            IconColor = icon.IconColor;

            ReloadImage();
        }
        #endregion
    }
}

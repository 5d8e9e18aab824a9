/*
 * Implements a Xamarin.Forms header bar with a back button, a right button, a function button, an
 * optional logo and a title label. The constructor attaches tap recognizers to the GBack, GRight
 * and GFunktion views, and each raises its matching parameterless event only when a handler is
 * subscribed. The bool setters show or hide controls through opacity. The setters, OnSizeAllocated
 * and ChangeVisualState all write the width of column 2 of NavTouchHandler, so whichever of them
 * runs last decides that width.
 */
using TallaVan;
using TallaVan.Base;
using CalneVel.Xtra.UI;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalneVel.Control.Navigation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class AppHeader : ContentView
    {
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Keeps the right tap column as wide as the function button after every size pass while
            // the right button is offered (a hidden one keeps its zero width); the guard skips the
            // -1 or 0 width the button has before it is measured.
            if (functionbutton.Width > 0 && rightbutton.Opacity > 0)
            {
                NavTouchHandler.ColumnDefinitions[2].Width = functionbutton.Width;
            }

            // A system scale above 1 gives the title the Medium named size, and anything else
            // gives Large. This runs on every size pass, so it overrides the size set in the
            // constructor.
            if (FontScale.Current.SystemScale > 1)
            {
                txt.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            }
            else
            {
                txt.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));
            }

            // This fixed 50 by 50 request is reapplied on every size pass, replacing the square
            // width that CanRightButtonClick takes from the button's height.
            rightbutton.HeightRequest = 50;
            rightbutton.WidthRequest = 50;
        }

        /// <summary>
        /// Repeats the column sync from OnSizeAllocated whenever the visual state changes, before
        /// the base handling runs.
        /// </summary>
        protected override void ChangeVisualState()
        {
            if (functionbutton.Width > 0 && rightbutton.Opacity > 0)
            {
                NavTouchHandler.ColumnDefinitions[2].Width = functionbutton.Width;
            }
            base.ChangeVisualState();
        }

        /// <summary>
        /// Each event has no arguments and is raised only from its tap recognizer in the
        /// constructor.
        /// </summary>
        public delegate void BackStackCallEventHandler();
        public event BackStackCallEventHandler BackStackCall;

        public delegate void RightButtonCallEventHandler();
        public event RightButtonCallEventHandler RightButtonCall;

        public delegate void FunctionButtonCallEventHandler();
        public event FunctionButtonCallEventHandler FunctionButtonCall;

        /// <summary>
        /// Write-only: the value is passed to ImageSource.FromResource, and ForceLayout then lays
        /// the view out again with the new image.
        /// </summary>
        public string Logo
        {
            set
            {
                logo.Source = ImageSource.FromResource(value);
                ForceLayout();
            }
        }

        public IconBase IconBack
        {
            set
            {
                backbutton.UpdatePropertys(value);
            }
        }

        public IconBase IconFunction {
            set
            {
                functionbutton.UpdatePropertys(value);
            }
        }

        /// <summary>
        /// Opacity 0 hides the logo but keeps its place in the layout, so the title does not shift.
        /// </summary>
        public bool ShowLogo
        {
            set {
                if (value)
                {
                    logo.Opacity = 1;
                }
                else
                {
                    logo.Opacity = 0;
                }
            }
        }

        public bool CanBackStackCall
        {
            set { 
                if(value)
                {
                    backbutton.Opacity = 1;
                }
                else
                {
                    backbutton.Opacity = 0;
                }

                if(value)
                {
                    // Requests a square button from the current height. Before the first layout,
                    // Height is -1, and a WidthRequest of -1 means no width is requested.
                    backbutton.WidthRequest = backbutton.Height;
                }
            }
        }

        public bool CanRightButtonClick
        {
            set
            {
                if (value)
                {
                    rightbutton.Opacity = 1;
                    // True opens the tap column at 1* and sizes column 4 of gridParent to its
                    // content. False collapses both to zero.
                    NavTouchHandler.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Star);
                    gridParent.ColumnDefinitions[4].Width = GridLength.Auto;
                }
                else
                {
                    rightbutton.Opacity = 0;
                    NavTouchHandler.ColumnDefinitions[2].Width = 0;
                    gridParent.ColumnDefinitions[4].Width = 0;
                }

                if (value)
                {
                    rightbutton.WidthRequest = rightbutton.Height;
                    // Once the function button is measured, the star width is replaced by its
                    // height. For example, a height of 40 gives column 2 a width of 40.
                    if(functionbutton.Height>0)
                    {
                        NavTouchHandler.ColumnDefinitions[2].Width = functionbutton.Height;
                    }
                    
                }
            }
        }

        public bool CanFunctionButtonClick
        {
            set
            {
                if (value)
                {
                    functionbutton.Opacity = 1;
                }
                else
                {
                    functionbutton.Opacity = 0;
                }

                if (value)
                {
                    // Pins the requested height to the current measured height. This is -1 if the
                    // button has not been laid out yet.
                    functionbutton.HeightRequest = functionbutton.Height;
                    if (functionbutton.Height > 0)
                    {
                        NavTouchHandler.ColumnDefinitions[2].Width = functionbutton.Height;
                    }
                }
            }
        }

        public AppHeader()
        {
            InitializeComponent();

            // Default back icon, which can be replaced later through IconBack.
            IconBack = new TallaVan.Icons.arrow_left();

            TapGestureRecognizer gestureRecognizer = new TapGestureRecognizer();
            gestureRecognizer.Tapped += (s, e) =>
            {
                // The null check makes a tap with no subscriber do nothing.
                if (BackStackCall != null)
                {
                    BackStackCall();
                }
            };
            GBack.GestureRecognizers.Add(gestureRecognizer);

            TapGestureRecognizer gestureRecognizerRightButton = new TapGestureRecognizer();
            gestureRecognizerRightButton.Tapped += (s, e) =>
            {
                if (RightButtonCall!=null)
                {
                    RightButtonCall();
                }
            };
            GRight.GestureRecognizers.Add(gestureRecognizerRightButton);

            TapGestureRecognizer gestureRecognizerFunctionButton = new TapGestureRecognizer();
            gestureRecognizerFunctionButton.Tapped += (s, e) =>
            {
                if (FunctionButtonCall != null)
                {
                    FunctionButtonCall();
                }
            };
            GFunktion.GestureRecognizers.Add(gestureRecognizerFunctionButton);

            // Starting size until the first size pass picks it by font scale.
            txt.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));

        }

        public void SetHeaderText(string text)
        {
            // On iOS, a height that truncates to exactly 89 adds a 30-unit top margin to
            // gridParent. Nothing in this class resets that margin.
            if (Device.RuntimePlatform == Device.iOS && (int)this.Height == 89)
            {
                this.gridParent.Margin = new Thickness(0, 30, 0, 0);
            }
            this.txt.Text = text;
        }

        public void SetHeaderTextColor(Color color)
        {
            txt.TextColor = color;
        }
    }
}

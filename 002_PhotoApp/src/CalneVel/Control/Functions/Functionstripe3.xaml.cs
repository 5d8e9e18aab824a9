/*
 * Shows a strip of three buttons, each with an icon and a label, and turns a click into a command
 * call. Assigning a list to Functions fills the three buttons from its entries by position, and
 * the list must hold exactly three entries. Each click handler reads Functions and FunctionCommand
 * at click time. It then executes the command with the Function of the entry at its button's
 * position, so both properties must be set before a click does anything.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace CalneVel.Control.Functions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Functionstripe3 : ContentView
    {
        /// <summary>
        /// The change callback fills the buttons, so the list must be replaced, not edited in
        /// place, for changes to show.
        /// </summary>
        public static readonly BindableProperty FunctionsProperty = BindableProperty.Create("Functions",
             typeof(List<FunctionstripeFunction>), typeof(Functionstripe3), null, BindingMode.OneWay,
            null, OnFunctionsPropertyChanged);

        public static readonly BindableProperty FunctionCommandProperty = BindableProperty.Create("FunctionCommand",
             typeof(ICommand), typeof(Functionstripe3), null, BindingMode.OneWay,
            null, OnFunctionCommandPropertyChanged);


        public Functionstripe3()
        {
            InitializeComponent();


            Device.BeginInvokeOnMainThread(() =>
            {
                // Only on iOS, and only when the main display height is above 2435, the strip gets
                // a 25-unit bottom margin; the check is queued to the main thread rather than run
                // inline.
                if (DeviceDisplay.MainDisplayInfo.Height > 2435 && Device.RuntimePlatform == Device.iOS)
                {
                    this.mainControl.Margin = new Thickness(0, 0, 0, 25);
                }
            });


        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Layout passes with zero width are skipped; otherwise all three icons are pinned to
            // 50 by 50 on each size allocation.
            if (width > 0)
            {
                button1Image.WidthRequest = 50;
                button1Image.HeightRequest = 50;

                button2Image.WidthRequest = 50;
                button2Image.HeightRequest = 50;

                button3Image.WidthRequest = 50;
                button3Image.HeightRequest = 50;
            }

        }

        private void bt_function1_Clicked(object sender, object param)
        {
            // With either property null the click does nothing; otherwise the first entry's
            // Function becomes the command parameter, while the second and third handlers use
            // indices 1 and 2.
            if (this.Functions != null && this.FunctionCommand != null)
            {
                this.FunctionCommand.Execute(Functions[0].Function);
            }
        }

        private void bt_function2_Clicked(object sender, object param)
        {
            if (this.Functions != null && this.FunctionCommand != null)
            {
                this.FunctionCommand.Execute(Functions[1].Function);
            }
        }

        private void bt_function3_Clicked(object sender, object param)
        {
            if (this.Functions != null && this.FunctionCommand != null)
            {
                this.FunctionCommand.Execute(Functions[2].Function);
            }
        }

        


        public List<FunctionstripeFunction> Functions
        {
            get { return (List<FunctionstripeFunction>)GetValue(FunctionsProperty); }
            set { SetValue(FunctionsProperty, value); }
        }

        public static void OnFunctionsPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as Functionstripe3;
            if (control == null)
                return;


            List<FunctionstripeFunction> newFunctions = (List<FunctionstripeFunction>)newValue;
            // A null list skips both the count check and the update, so the buttons keep their
            // previous icons, texts and enabled states.
            if (newFunctions != null)
            {
                // A list of 2 or 4 entries throws here before any button changes.
                if (newFunctions.Count != 3)
                    throw new NotSupportedException("Wrong count of Functions exception. Only a count of 3 is allowed");
            }
          

            if (newFunctions != null)
            {
                control.button1Image.UpdatePropertys(newFunctions[0].FunctionIcon);
                control.button2Image.UpdatePropertys(newFunctions[1].FunctionIcon);
                control.button3Image.UpdatePropertys(newFunctions[2].FunctionIcon);

                control.button1Text.Text = newFunctions[0].FunctionText;
                control.button2Text.Text = newFunctions[1].FunctionText;
                control.button3Text.Text = newFunctions[2].FunctionText;

                // An entry whose isEnabled is null leaves its button enabled.
                control.bt_function1.IsEnabled = newFunctions[0].isEnabled ?? true;
                control.bt_function2.IsEnabled = newFunctions[1].isEnabled ?? true;
                control.bt_function3.IsEnabled = newFunctions[2].isEnabled ?? true;


            }
        }
       

        public ICommand FunctionCommand
        {
            get { return (ICommand)GetValue(FunctionCommandProperty); }
            set { SetValue(FunctionCommandProperty, value); }
        }

        public static void OnFunctionCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as Functionstripe3;
            if (control == null)
                return;

            // The click handlers read FunctionCommand when clicked, so a changed command takes
            // effect without any update.
        }


    }
}

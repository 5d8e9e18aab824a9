/*
 * Runs a bar of five function buttons. A bound list of exactly five FunctionstripeFunction entries
 * sets each button's icon, label and enabled state. Each click sends the matching entry's Function
 * to one shared bound command. Setting Functions runs the change callback, which checks the count
 * and writes the values into the XAML elements. FunctionCommand is only read when a button is
 * clicked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace CalneVel.Control.Functions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Functionstripe5 : ContentView
    {
        /// <summary>
        /// Defaults to null. The change callback runs on each new value.
        /// </summary>
        public static readonly BindableProperty FunctionsProperty = BindableProperty.Create("Functions", typeof(List<FunctionstripeFunction>), typeof(Functionstripe5), null, BindingMode.TwoWay, null, OnFunctionsPropertyChanged);
        public List<FunctionstripeFunction> Functions
        {
            get
            {
                return (List<FunctionstripeFunction>)GetValue(FunctionsProperty);
            }
            set
            {
                SetValue(FunctionsProperty, value);
            }
        }

        public static void OnFunctionsPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is Functionstripe5 functionsControl))
            {
                return;
            }
            List<FunctionstripeFunction> FunctionList = (List<FunctionstripeFunction>)newValue;
            // A list with any count other than five throws before any slot is touched. For
            // example, four entries leaves all buttons as they were. A null list passes both
            // checks and also leaves the previous icons, labels and states in place.
            if (FunctionList != null && FunctionList.Count != 5)
            {
                throw new NotSupportedException("Wrong count of Functions exception. Only a count of 5 is allowed");
            }
            if (FunctionList != null)
            { 
                // Slot n always takes entry n - 1, so the list order is the button order.
                functionsControl.button1Image.UpdatePropertys(FunctionList[0].FunctionIcon);
                functionsControl.button2Image.UpdatePropertys(FunctionList[1].FunctionIcon);
                functionsControl.button3Image.UpdatePropertys(FunctionList[2].FunctionIcon);
                functionsControl.button4Image.UpdatePropertys(FunctionList[3].FunctionIcon);
                functionsControl.button5Image.UpdatePropertys(FunctionList[4].FunctionIcon);
                functionsControl.button1Text.Text = FunctionList[0].FunctionText;
                functionsControl.button2Text.Text = FunctionList[1].FunctionText;
                functionsControl.button3Text.Text = FunctionList[2].FunctionText;
                functionsControl.button4Text.Text = FunctionList[3].FunctionText;
                functionsControl.button5Text.Text = FunctionList[4].FunctionText;
                // A null isEnabled keeps the button enabled; only an explicit false disables it.
                functionsControl.bt_function1.IsEnabled = FunctionList[0].isEnabled ?? true;
                functionsControl.bt_function2.IsEnabled = FunctionList[1].isEnabled ?? true;
                functionsControl.bt_function3.IsEnabled = FunctionList[2].isEnabled ?? true;
                functionsControl.bt_function4.IsEnabled = FunctionList[3].isEnabled ?? true;
                functionsControl.bt_function5.IsEnabled = FunctionList[4].isEnabled ?? true;

            }
        }

        /// <summary>
        /// Defaults to null. Its change callback only checks the control type and updates nothing,
        /// because the command is read fresh on each click.
        /// </summary>
        public static readonly BindableProperty FunctionCommandProperty = BindableProperty.Create("FunctionCommand", typeof(ICommand), typeof(Functionstripe5), null, BindingMode.TwoWay, null, OnFunctionCommandPropertyChanged);
        public ICommand FunctionCommand
        {
            get
            {
                return (ICommand)GetValue(FunctionCommandProperty);
            }
            set
            {
                SetValue(FunctionCommandProperty, value);
            }
        }

        public static void OnFunctionCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is Functionstripe5 functionsControl))
            {
                return;
            }
        }

        public Functionstripe5()
        {
            InitializeComponent();
            // The margin check is queued to the main thread, so it runs after the constructor has
            // returned rather than inline.
            Device.BeginInvokeOnMainThread(() =>
            {
                // Applies only on iOS when the main display height is above 2435. For example,
                // 2436 gets the 25-unit bottom margin and 2435 does not.
                if (DeviceDisplay.MainDisplayInfo.Height > 2435 && Device.RuntimePlatform == Device.iOS)
                {
                    mainControl.Margin = new Thickness(0, 0, 0, 25);
                }
            });
        }

        /// <summary>
        /// Sends Functions[0].Function as the command parameter. Nothing happens while either the
        /// list or the command is null.
        /// </summary>
        private void bt_function1_Clicked(object sender, object param)
        {
            if (Functions != null && FunctionCommand != null)
            {
                FunctionCommand.Execute(Functions[0].Function);
            }
        }

        /// <summary>
        /// Same as slot 1, but sends the second entry's Function.
        /// </summary>
        private void bt_function2_Clicked(object sender, object param)
        {
            if (Functions != null && FunctionCommand != null)
            {
                FunctionCommand.Execute(Functions[1].Function);
            }
        }

        /// <summary>
        /// Same as slot 1, but sends the third entry's Function.
        /// </summary>
        private void bt_function3_Clicked(object sender, object param)
        {
            if (Functions != null && FunctionCommand != null)
            {
                FunctionCommand.Execute(Functions[2].Function);
            }
        }

        /// <summary>
        /// Same as slot 1, but sends the fourth entry's Function.
        /// </summary>
        private void bt_function4_Clicked(object sender, object param)
        {
            if (Functions != null && FunctionCommand != null)
            {
                FunctionCommand.Execute(Functions[3].Function);
            }
        }

        /// <summary>
        /// Sends the last entry's Function. Index 4 is valid because any non-null list has already
        /// been held to five entries.
        /// </summary>
        private void bt_function5_Clicked(object sender, object param)
        {
            if (Functions != null && FunctionCommand != null)
            {
                FunctionCommand.Execute(Functions[4].Function);
            }
        }
    }
}

/*
 * A Switch that adds two bindable properties, Parameter and Command, both defaulting to null and
 * binding two-way. The class only stores these values for bindings and other code to read.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace CalneVel.Control.Input
{
    public class ParameterSwitch : Switch
    {
 
        public object Parameter
        {
            get => GetValue(ParameterProperty);
            set => SetValue(ParameterProperty, value);
        }
        /// <summary>
        /// Parameter accepts any object, so callers can attach whatever value they want carried
        /// alongside the switch.
        /// </summary>
        public static readonly BindableProperty ParameterProperty =
            BindableProperty.Create(nameof(Parameter), typeof(object), typeof(ParameterSwitch), null, BindingMode.TwoWay, propertyChanged: OnParameterPropertyChanged);
        public static void OnParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // A direct cast is used here, so a bindable of another type throws rather than giving
            // null.
            var thiscontrol = (ParameterSwitch)bindable;
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }
        /// <summary>
        /// Command is typed as ICommand, and a bound value must implement that interface.
        /// </summary>
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ParameterSwitch), null, BindingMode.TwoWay, propertyChanged: OnCommandPropertyChanged);
        public static void OnCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var thiscontrol = (ParameterSwitch)bindable;
            if (thiscontrol == null)
                return;
        }
    }

}

/*
 * Turns any content into a tappable control: one tap recognizer raises Clicked with the current
 * CommandParameter, then runs Command if it accepts that parameter.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace CalneVel.Control.Button
{
    /// <summary>
    /// Beliebiger Inhalt als Button: ein Tap löst Clicked mit dem CommandParameter aus und führt
    /// danach das Command aus, wenn es ausführbar ist.
    /// </summary>
    public class ContentButton : ContentView
    {
        /// <summary>
        /// The second argument is the CommandParameter as read at tap time.
        /// </summary>
        public delegate void ClickedEventHandler(object sender, object param);
        public event ClickedEventHandler Clicked;

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ContentButton));

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(ContentButton));

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public ContentButton()
        {
            TapGestureRecognizer tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) =>
            {
                // Clicked fires first and regardless of CanExecute, so handlers still run when
                // Command is null or disabled.
                Clicked?.Invoke(this, CommandParameter);
                // CommandParameter is read again here, so a value changed by a Clicked handler is
                // what CanExecute and Execute receive.
                if (Command != null && Command.CanExecute(CommandParameter))
                    Command.Execute(CommandParameter);
            };
            GestureRecognizers.Add(tap);
        }
    }
}

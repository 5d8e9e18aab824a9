/*
 * Wraps a label and a CleanEntry in one bindable view. Typing copies the text into the Entry
 * property. Setting Entry, Label, ReadOnly or Visibility, from code or a binding, pushes the value
 * onto Entry_text, Label_text or myGrid through that property's change handler. Text therefore
 * moves both ways through Entry.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalneVel.Control.Input
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LabeledEntry : ContentView,ILabeledEntry
    {
        public LabeledEntry()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Feeds typed text into Entry. The change handler then writes the same string back to
        /// Entry_text, so the round trip settles rather than looping.
        /// </summary>
        private void Handle_TextChanged(object sender, TextChangedEventArgs e)
        {
            Entry = (sender as CleanEntry).Text;
        }
        /// <summary>
        /// Reading returns the label's rendered Width, but writing sets WidthRequest, so the two
        /// can differ until layout runs.
        /// </summary>
        public double LabelWidth { get { return Label_text.Width; } set { Label_text.WidthRequest = value; } }
        public static readonly BindableProperty ReadOnlyProperty =
            BindableProperty.Create("ReadOnly", typeof(bool), typeof(LabeledEntry), false, BindingMode.TwoWay, null, OnReadOnlyPropertyChanged);
        public bool ReadOnly
        {
            get => (bool)GetValue(ReadOnlyProperty);
            set => SetValue(ReadOnlyProperty, value);
        }


        public static void OnReadOnlyPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (bindable as LabeledEntry);
            if (control == null)
                return;
            // True disables the entry. Setting it back to false re-enables the entry and sets the
            // text colour to black; the colour is left unchanged when the entry becomes read-only.
            var NewValue = (bool)newValue;
            control.Entry_text.IsEnabled =! NewValue;
            if (!NewValue)
            {
                control.Entry_text.TextColor = Color.Black;
            }

        }


        public static readonly BindableProperty LabelProperty =
            BindableProperty.Create("Label", typeof(string), typeof(LabeledEntry), null, BindingMode.TwoWay, null, OnLabelPropertyChanged);
        public string Label
        {
            get => (string)GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }

        public static void OnLabelPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (LabeledEntry)bindable;
            if (control == null)
                return;
            var NewValue = (string)newValue;
            control.Label_text.Text = NewValue;

        }




        public static readonly BindableProperty EntryProperty =
            BindableProperty.Create("Entry", typeof(string), typeof(LabeledEntry), null, BindingMode.TwoWay, null, OnEntryPropertyChanged);
        public string Entry
        {
            get => (string)GetValue(EntryProperty);
            set => SetValue(EntryProperty, value);
        }

        /// <summary>
        /// Runs for values set in code or by a binding, and also for the values echoed back from
        /// typing.
        /// </summary>
        public static void OnEntryPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (bindable as LabeledEntry);
            if (control == null)
                return;
            var NewValue = (string)newValue;
            control.Entry_text.Text = NewValue;
        }
        public static readonly BindableProperty VisibilityProperty =
            BindableProperty.Create("Visibility", typeof(bool), typeof(LabeledEntry), true, BindingMode.TwoWay, null, OnVisibilityPropertyChanged);
        public bool Visibility
        {
            get => (bool)GetValue(VisibilityProperty);
            set => SetValue(VisibilityProperty, value);
        }


        /// <summary>
        /// Hides or shows myGrid as a whole, label included; the default of true means the control
        /// starts visible.
        /// </summary>
        public static void OnVisibilityPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (bindable as LabeledEntry);
            if (control == null)
                return;
            var NewValue = (bool)newValue;
            control.myGrid.IsVisible = NewValue;

        }


    }
}

/*
 * Wraps an inner Entry as a reusable search box that keeps a bindable Text property and the
 * entry's text in step both ways, and hands each edit to an optional bound command. Text set from
 * outside is copied into the entry. Edits typed into the entry come back through
 * Handle_TextChanged, which updates Text and then runs SCom.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalneVel.Control.Input
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchEntry : ContentView
    {
        public SearchEntry()
        {
            InitializeComponent();
        }

        public void Reset()
        {
            // If the entry's TextChanged event is routed to Handle_TextChanged, clearing it here
            // also sets Text to empty and runs SCom with an empty string.
            SeachrEntry.Text = string.Empty;
        }

        public static readonly BindableProperty SComProperty = BindableProperty.Create(propertyName: "SCom",
            returnType: typeof(ICommand),
            declaringType: typeof(SearchEntry),
            defaultValue: default(ICommand),
            propertyChanged: OnSComPropertyChanged);

        public ICommand SCom
        {
            set { SetValue(SComProperty, value); }
            get { return (ICommand)GetValue(SComProperty); }
        }

        public static void OnSComPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var textfield = bindable as SearchEntry;
            if (textfield == null)
            {
                return;
            }
        }

        public static readonly BindableProperty TextProperty = BindableProperty.Create(propertyName: "Text",
            returnType: typeof(string),
            declaringType: typeof(SearchEntry),
            defaultValue: default(string),
            propertyChanged: OnTextPropertyChanged);

        public string Text
        {
            set { SetValue(TextProperty, value); }
            get { return (string)GetValue(TextProperty); }
        }

        public static void OnTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as SearchEntry;
            if (control == null)
            {
                return;
            }
            var newText = (string)newValue;
            // Stops a loop: Handle_TextChanged sets Text, which calls back here, and equal text
            // skips the assignment that would raise TextChanged again.
            if (newText != control.SeachrEntry.Text)
            {
                control.SeachrEntry.Text = newText;
            }
        }

        void Handle_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Text is updated before the command runs. SCom gets the entry's new text, and
            // CanExecute is not checked first.
            Text = (sender as Entry).Text;
            if(this.SCom != null)
            {
                this.SCom.Execute((sender as Entry).Text);
            }
        }
    }
}

/*
 * A content view that shows a label beside a time entry, bound to a nullable DateTime. When Time
 * gets a value, the blocker element is hidden and a new CleanTimePicker is built in
 * timeintputholder from that value's time of day. When Time is null, blocker is shown instead.
 * Edits made in the picker are written back into Time, keeping its date and replacing hours,
 * minutes and seconds. The timeblocker flag stops that write-back from rebuilding the picker it
 * came from.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalneVel.Control.Input
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LabeledTimePicker : ContentView,ILabeledEntry
    {
        public LabeledTimePicker()
        {

            InitializeComponent ();
      
        }

        /// <summary>
        /// The getter returns the label's laid-out Width, but the setter writes WidthRequest, so a
        /// value set here may not read back until layout has run.
        /// </summary>
        public double LabelWidth { get { return Label_text.Width; }set { Label_text.WidthRequest = value; } }
        /// <summary>
        /// ReadOnly defaults to false and binds two-way by default.
        /// </summary>
        public static readonly BindableProperty ReadOnlyProperty = BindableProperty.Create("ReadOnly", typeof(bool), typeof(LabeledTimePicker), false, BindingMode.TwoWay, propertyChanged: OnReadOnlyPropertyChanged);
        public bool ReadOnly
        {
            get { return (bool)GetValue(ReadOnlyProperty); }
            set { SetValue(ReadOnlyProperty, value); }
        }
        public static void OnReadOnlyPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var thiscontrol = bindable as LabeledTimePicker;
            if (thiscontrol == null)
                return;
        }

        public static readonly BindableProperty LabelProperty = BindableProperty.Create("Label", typeof(string), typeof(LabeledTimePicker), defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnLabelPropertyChanged);

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public static void OnLabelPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var thiscontrol = (LabeledTimePicker)bindable;
            if (thiscontrol == null)
                return;

            string value = (string)newValue;
            // Each new Label value is copied straight into the Label_text element.
            thiscontrol.Label_text.Text = value;
        }


        public static readonly BindableProperty TimeProperty = BindableProperty.Create("Time", typeof(DateTime?), typeof(LabeledTimePicker), defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnTimePropertyChanged);

        public DateTime? Time
        {
            get { return (DateTime?)GetValue(TimeProperty); }
            set { SetValue(TimeProperty, value); }
        }

        /// <summary>
        /// True only while a picker edit is being written into Time, so OnTimePropertyChanged
        /// ignores that change and keeps the current picker.
        /// </summary>
        bool timeblocker = false;
        public static void OnTimePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {

            LabeledTimePicker thiscontrol = bindable as LabeledTimePicker;

            if (thiscontrol == null)
                return;
            if (thiscontrol.timeblocker)
                return;
           
            DateTime? value = (DateTime?)newValue;
            // Every non-null value set from outside replaces the picker in timeintputholder with a
            // fresh one, and only the time of day is passed to it. For example, a value at 14:30
            // starts the picker at 14:30:00.
            if (value.HasValue)
            {
                thiscontrol.blocker.IsVisible = false;
                thiscontrol.timeintputholder.Children.Clear();
                CleanTimePicker newview = new CleanTimePicker() { Time = value.Value.TimeOfDay, HorizontalOptions = LayoutOptions.End, Margin = new Thickness(10, 0, 0, 0),WidthRequest= 120 };
                newview.PropertyChanged += (sender, e) =>
                {
                    if(e.PropertyName== "Time")
                    {
                        // Picker edits are dropped while Time is null, since there is no date to
                        // carry over.
                        if (thiscontrol.Time != null)
                        {
                            {
                                    try
                                    {
                                        // For example, with Time at 09:00 and the picker changed
                                        // to 14:30, Time becomes the same year, month and day at
                                        // 14:30:00, and the flag keeps this set from rebuilding
                                        // the picker.
                                        thiscontrol.timeblocker = true;
                                        var time = ((CleanTimePicker)sender).Time;
                                        thiscontrol.Time = new DateTime(thiscontrol.Time.Value.Year, thiscontrol.Time.Value.Month, thiscontrol.Time.Value.Day, time.Hours, time.Minutes, time.Seconds);
                                        
                                    thiscontrol.timeblocker = false;
                                }
                                    catch (Exception ex)
                                    { }
                                
                            }
                        }
                    }
                };

            
                thiscontrol.timeintputholder.Children.Add(newview);
                return;
            }
          
                // A null Time shows blocker again without clearing timeintputholder.
                thiscontrol.blocker.IsVisible = true;
        }
    }
}

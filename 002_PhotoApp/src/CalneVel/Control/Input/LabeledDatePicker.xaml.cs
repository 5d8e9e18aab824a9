/*
 * Shows a labelled date field whose nullable Date drives what appears on screen. A null Date makes
 * the blocker view visible, while a non-null Date clears dateintputholder and puts a new
 * CleanDatePicker set to that date into it. Dates picked in that picker flow back into Date with
 * its time of day kept. The dateblocker flag stops that write-back from rebuilding the picker that
 * raised it.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalneVel.Control.Input
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LabeledDatePicker : ContentView,ILabeledEntry
    {
        bool _initialized = false;
        public LabeledDatePicker()
        {
            InitializeComponent();

           

        }
        /// <summary>
        /// Reading gives the label's laid-out Width, while writing only sets WidthRequest, so a
        /// value just set is not read back until layout has run.
        /// </summary>
        public double LabelWidth { get { return Label_text.Width; } set { Label_text.WidthRequest = value; } }
        public static readonly BindableProperty ReadOnlyProperty =
            BindableProperty.Create("ReadOnly", typeof(bool), typeof(LabeledDatePicker), false, BindingMode.TwoWay, null, OnReadOnlyPropertyChanged);
        public bool ReadOnly
        {
            get => (bool)GetValue(ReadOnlyProperty);
            set => SetValue(ReadOnlyProperty, value);
        }

        public static void OnReadOnlyPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as LabeledDatePicker;
            if (control == null)
                return;
           
            

        }


        /// <summary>
        /// Text shown in Label_text; the change handler copies each new value straight onto it.
        /// </summary>
        public static readonly BindableProperty LabelProperty =
    BindableProperty.Create("Label", typeof(string), typeof(LabeledDatePicker), null, BindingMode.TwoWay, null, OnLabelPropertyChanged);
        public string Label
        {
            get => (string)GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }

        public static void OnLabelPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (LabeledDatePicker)bindable;
            if (control == null)
                return;
            var NewValue = (string)newValue;
            control.Label_text.Text = NewValue;

        }





        public static readonly BindableProperty DateProperty =
          BindableProperty.Create("Date", typeof(DateTime?), typeof(LabeledDatePicker), null, BindingMode.TwoWay, null, OnDatePropertyChanged);
        public DateTime? Date
        {
            get => (DateTime?)GetValue(DateProperty);
            set => SetValue(DateProperty, value);
        }
        /// <summary>
        /// Set while a picked date is being written back into Date, so OnDatePropertyChanged
        /// returns early instead of replacing the picker that raised the change.
        /// </summary>
        bool dateblocker = false;
        public static void OnDatePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var thiscontrol = bindable as LabeledDatePicker;
            if (thiscontrol == null)
                return;
            if (thiscontrol.dateblocker)
                return;
            var NewValue = (DateTime?)newValue;
            // Each non-null value set while dateblocker is clear empties the holder and adds a new
            // picker, so a set from outside shows a fresh picker holding exactly that date.
            if(NewValue.HasValue)
            {
                thiscontrol.blocker.IsVisible = false;
                thiscontrol.dateintputholder.Children.Clear();
                CleanDatePicker control = new CleanDatePicker()
                {
                    Date =  NewValue.Value,
                    HorizontalOptions =  LayoutOptions.End,
                    Margin = new Thickness(10, 0, 0, 0),
                    WidthRequest = 120
                };
                thiscontrol._initialized = true;
                control.PropertyChanged += (sender, e) =>
                {
                    if(e.PropertyName == "Date")
                    {
                        // Write-back only happens while Date already has a value, because the
                        // hour, minutes and seconds are taken from it. If Date holds 14:30:15 and
                        // another day is picked, Date becomes that day at 14:30:15.
                        if (thiscontrol.Date.HasValue)
                        {


                            try
                            {
                                // Raised before assigning Date and cleared afterwards, so the
                                // assignment below does not re-enter the rebuild path.
                                thiscontrol.dateblocker = true;
                                var newDate = ((sender as CleanDatePicker).Date);
                                thiscontrol.Date = new DateTime(newDate.Year, newDate.Month, newDate.Day, thiscontrol.Date.Value.Hour, thiscontrol.Date.Value.TimeOfDay.Minutes, thiscontrol.Date.Value.TimeOfDay.Seconds);
                                thiscontrol.dateblocker = false;
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                };
                thiscontrol.dateintputholder.Children.Add(control);
            }
            else
            {
                // A null Date only makes the blocker visible; the picker already in the holder is
                // not removed.
                thiscontrol.blocker.IsVisible = true;
            }
                


        }
    }
}

/*
 * Shows one project as a list row with its number, search term, file count and pin state, and
 * passes taps on the pin icon to a bindable command. The labels and icon are filled only in the
 * static callback that runs when Project changes. That callback reads AppModel.ProjectItems to
 * count the project's files, so AppModel must already be set when Project is assigned.
 */
using PhotoApp.LocalDatabase.Entry;
using PhotoApp.Models;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PhotoApp.Control
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProjectListEntry : ContentView
    {
        public ProjectListEntry()
        {
            InitializeComponent();

            // Only the pin icon gets a tap handler, not the whole row; a tap runs PinCommand with
            // the current Project as its parameter, and does nothing while no command is bound.
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (s, e) =>
            {
                if (PinCommand != null)
                    PinCommand.Execute(Project);
            };
            pin_icon.GestureRecognizers.Add(tapGestureRecognizer);

        }

        #region Bindings
        public static readonly BindableProperty ProjectProperty = BindableProperty.Create(
                propertyName: nameof(Project),
                returnType: typeof(Projekt),
                declaringType: typeof(ProjectListEntry),
                defaultValue: default(Projekt), propertyChanged: OnProjectPropertyChanged);

        public Projekt Project
        {
            get { return (Projekt)GetValue(ProjectProperty); }
            set { SetValue(ProjectProperty, value); }
        }

        /// <summary>
        /// Static callback that rebuilds every label and the pin icon from the new Projekt; it is
        /// not rerun when AppModel or the project's items change later.
        /// </summary>
        public static void OnProjectPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as ProjectListEntry;
            if (control == null) return;

            // When Project is cleared to null, the row keeps showing the previous project's
            // values.
            if (newValue == null) return;

            var data = (Projekt)newValue;


            // Reparatur is a nullable bool, and both null and false add no suffix; for example,
            // PrjNr "1234" with Reparatur true shows "1234 (R)".
            string reparatur = string.Empty;
            if (data.Reparatur.HasValue)
            {
                if (data.Reparatur.Value)
                    reparatur = " (R)";
            }
            control.lb_prjnr.Text = data.PrjNr + reparatur;
            control.lb_suchbegriff.Text = data.Suchbegriff;
            // Counts every item in ProjectItems whose IDProjekt matches, so three matching items
            // show "(3 Dateien)"; a null AppModel here throws.
            control.lb_bildzahl.Text = "(" + (control.AppModel.ProjectItems.Count(c => c.IDProjekt == data.IDProjekt)).ToString() + " Dateien)";

            // The pinned and unpinned icons are embedded resources picked by the Pinned flag.
            if (data.Pinned)
            {
                control.pin_icon.Source = ImageSource.FromResource("PhotoApp.Assets.Icons.ic_pin_grey600_24dp.png");
            }
            else
            {
                control.pin_icon.Source = ImageSource.FromResource("PhotoApp.Assets.Icons.ic_pin_off_grey600_24dp.png");
            }

        }
        #endregion  Bindings


        /// <summary>
        /// There is no change callback here, so binding AppModel after Project does not refresh the
        /// file count.
        /// </summary>
        public static readonly BindableProperty AppModelProperty = BindableProperty.Create(
                                            propertyName: nameof(AppModel),
                                            returnType: typeof(AppModel),
                                            declaringType: typeof(ProjectListEntry),
                                            defaultValue: default(AppModel));
        public AppModel AppModel
        {
            get { return (AppModel)GetValue(AppModelProperty); }
            set { SetValue(AppModelProperty, value); }
        }

        public static readonly BindableProperty PinCommandProperty = BindableProperty.Create(
                                                    propertyName: nameof(PinCommand),
                                                    returnType: typeof(System.Windows.Input.ICommand),
                                                    declaringType: typeof(ProjectListEntry),
                                                    defaultValue: default(System.Windows.Input.ICommand));

        public System.Windows.Input.ICommand PinCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(PinCommandProperty); }
            set { SetValue(PinCommandProperty, value); }
        }
    }
}

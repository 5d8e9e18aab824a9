/*
 * Shows one project item's image for viewing or editing, and returns to the item list on save,
 * abort or back. OnEnter takes the item from the list view. The function stripe built in Functions
 * depends on whether that item is read-only, so it is refreshed on every entry. Saving is never
 * called directly here: the stripe and the abort prompt raise a "SaveImageCommand.Fire" change
 * notification, and SaveImageCommandFired runs only when a listener to that name executes
 * SaveImageCommand with a MemoryStream or null. The save and abort paths both leave through the
 * same three navigation steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;

using TallaVan.Base;
using TallaVan.Icons;

using CalneVel.Control.Functions;
using CalneVel.Models;
using CalneVel.Navigation;
using CalneVel.Xtra.Imageing;

using PhotoApp.Control.ProjectItem;
using PhotoApp.LocalDatabase.Entry;
using PhotoApp.Navigation;
using PhotoApp.Xtra.Storage;

using Xamarin.Essentials;
using Xamarin.Forms;
using TextAlignment = Xamarin.Forms.TextAlignment;

namespace PhotoApp.ViewModel
{
    public class ProjectItemImageViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing field for CurrentItem, compared by reference in the setter.
        /// </summary>
        private ProjektItem _CurrentItem;

        public override string DisplayTitel => "Details";

        public override bool CanBackstackCall => true;

        public override bool CanRightNavButtonCall => false;

        public override bool CanFunctionNavButtonCall => false;

        public override bool UseGlobalBackStack => false;

        public ProjectItemImageViewModel(AppModel appmodel, Provider<Viewtype> navigationprovider) : base(appmodel, navigationprovider)
        {
        }

        /// <summary>
        /// The function stripe is refreshed after CurrentItem is set; an entry from any caller
        /// other than ProjektItems keeps the previous item and skips base.OnEnter.
        /// </summary>
        public override void OnEnter(Viewtype caller, object param)
        {
            if (caller == Viewtype.ProjektItems)
            {
                CurrentItem = (ProjektItem)param;

                base.OnEnter(caller, param);
            }
            OnPropertyChanged(nameof(Functions));
        }

        /// <summary>
        /// A back step runs the same save prompt as the abort command before the base class handles
        /// the backstack.
        /// </summary>
        public override void OnBackstackCalled()
        {
            AbbortCommand.Execute(null);
            base.OnBackstackCalled();
        }

        public override void OnLeave(Viewtype destination)
        {
            base.OnLeave(destination);
        }

        /// <summary>
        /// Each read returns a new Command wrapping SaveImageCommandFired, so the command itself
        /// holds no state.
        /// </summary>
        public ICommand SaveImageCommand => new Command(SaveImageCommandFired);

        /// <summary>
        /// param is the edited image as a MemoryStream, or null to leave without saving. The bytes
        /// go to OverrideImage on a worker thread, and navigation starts only after that finishes.
        /// The navigation shows the item list sliding in from the left, pops this view, then pops
        /// one more backstack entry.
        /// </summary>
        public async void SaveImageCommandFired(object param)
        {
            if (param != null)
            {
                // Any non-null param that is not a MemoryStream makes this cast throw
                // InvalidCastException.
                MemoryStream image = (MemoryStream)param;

                await Task.Run(() =>
                {
                    CurrentItem.OverrideImage(image.ToArray());
                });
            }

            Navigation.ShowView(Viewtype.ProjektItems, null, TransitionDirection.LeftFromBack);
            Navigation.PopFromBackstack(Viewtype.ProjektItemImage);
            Navigation.PopFromBackstack();
            // HideLoading is called only when an image was saved; a null param leaves the loading
            // state as it is.
            if (param != null) Navigation.HideLoading();
        }

        public ICommand AbbortCommand => new Command(AbbortCommandFired);

        public async void AbbortCommandFired(object param)
        {
            // Read-only items skip the question because && short-circuits, and go straight back to
            // the list. For an editable item, a true answer requests a save through the
            // "SaveImageCommand.Fire" notification, while false takes the else branch and drops
            // the changes.
            if (!CurrentItem.IsReadonly && await Navigation.CreateMessage("Sollen die Änderungen gespeichert werden?", "Wirklich verlassen?", "Nein", "Ja"))
            {
                OnPropertyChanged($"{nameof(SaveImageCommand)}.Fire");
            }
            else
            {
                // Same three navigation steps as in SaveImageCommandFired, without writing the
                // image.
                Navigation.ShowView(Viewtype.ProjektItems, null, TransitionDirection.LeftFromBack);
                Navigation.PopFromBackstack(Viewtype.ProjektItemImage);
                Navigation.PopFromBackstack();
            }
        }

        /// <summary>
        /// Set by OnEnter. The setter raises a change only when a different instance is assigned,
        /// so entering again with the same item sends no notification.
        /// </summary>
        public ProjektItem CurrentItem
        {
            get => _CurrentItem;
            set
            {
                if (_CurrentItem != value)
                {
                    _CurrentItem = value;
                    OnPropertyChanged(nameof(CurrentItem));
                }
            }
        }

        public ICommand FunctionStripeCommand => new Command(FunctionStripeCommandFired);

        /// <summary>
        /// param must be a Function value; each branch handles one stripe entry, and a value with
        /// no branch does nothing.
        /// </summary>
        public async void FunctionStripeCommandFired(object param)
        {
            // For a read-only item, Functions labels this entry "Schließen", but it still raises
            // the same save request.
            if ((Function)param == Function.Save)
            {
                OnPropertyChanged($"{nameof(SaveImageCommand)}.Fire");
            }
            else if ((Function)param == Function.Sprachrecord)
            {
                // An existing voice note opens the player. Otherwise recording is offered only for
                // an editable item, and a read-only item gets a message that the image was already
                // uploaded; that message is not awaited.
                if (!string.IsNullOrEmpty(CurrentItem.VoicenoteFilename))
                {
                    Navigation.ShowView(Viewtype.SoundPlayer, CurrentItem, TransitionDirection.None);
                }
                else if (!CurrentItem.IsReadonly)
                {
                    Navigation.ShowView(Viewtype.ProjektItemVoicenote, CurrentItem, TransitionDirection.None);
                }
                else
                {
                    Navigation.CreateMessage("Das Bild wurde bereits hochgeladen.", "Nicht möglich", "Ok");
                }
            }
            else if ((Function)param == Function.Textnotiz)
            {
                Navigation.ShowView(Viewtype.ProjektItemTextNote, CurrentItem, TransitionDirection.RightOnTop);
            }
            else if ((Function)param == Function.GeoTag)
            {
                // Both nullable coordinates must be present before they are cast to double and
                // opened in the platform map app.
                if (CurrentItem.ImageLatitude != null && CurrentItem.ImageLonditude != null)
                {
                    await Map.OpenAsync(new Location((double)CurrentItem.ImageLatitude, (double)CurrentItem.ImageLonditude));
                }
                else
                {
                    await Navigation.CreateMessage("Das Photo enthält keine Geoposition", "Nicht möglich", "OK");
                }
            }
            else if ((Function)param == Function.BilderVersenden)
            {
                // Confirming does nothing for an editable item: the upload runs only for a
                // read-only item, the same case in which Functions enables this entry. After the
                // upload the loading indicator is hidden and navigation returns to the last view.
                if (await Navigation.CreateMessage("Soll das Bild noch einmal versendet werden?", "", "Nein", "Ja"))
                {
                    if (CurrentItem.IsReadonly)
                    {
                        Navigation.ShowLoading("Bild wird hochgeladen");
                        await CurrentItem.Upload(Model);

                        Navigation.HideLoading();
                        Navigation.GoToLastView();
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilt on each read, so icons and texts follow CurrentItem's read-only state at the
        /// last Functions notification. A null CurrentItem counts as not read-only: the resend icon
        /// is greyed to #e0e0e0 and disabled, and the last entry shows the save icon with
        /// "Speichern".
        /// </summary>
        public List<FunctionstripeFunction> Functions
        {
            get
            {
                return new List<FunctionstripeFunction>()
                {
                    new FunctionstripeFunction
                    {
                        FunctionIcon= new map_marker(){HQSize= 28*AppSettings.IconFactorSize, LQSize= 28*AppSettings.IconFactorSize,IconColor= "#757575"},
                        Function= Function.GeoTag,
                        FunctionText="Position"
                    },

                    new FunctionstripeFunction
                    {
                        FunctionIcon= new notebook(){HQSize= 28*AppSettings.IconFactorSize, LQSize= 28*AppSettings.IconFactorSize,IconColor= "#757575"},
                        Function= Function.Textnotiz,
                        FunctionText="Notiz"
                    },

                    new FunctionstripeFunction
                    {
                        FunctionIcon= new microphone(){HQSize= 28*AppSettings.IconFactorSize, LQSize= 28*AppSettings.IconFactorSize,IconColor= "#757575"},
                        Function= Function.Sprachrecord,
                        FunctionText="Sprachnotiz"
                    },

                    new FunctionstripeFunction
                    {
                        FunctionIcon= CurrentItem != null && CurrentItem.IsReadonly ? new cloud_sync(){HQSize= 28*AppSettings.IconFactorSize, LQSize= 28*AppSettings.IconFactorSize,IconColor= "#757575"} : new cloud_sync(){HQSize= 28*AppSettings.IconFactorSize, LQSize= 28*AppSettings.IconFactorSize,IconColor= "#e0e0e0"},
                        Function= Function.BilderVersenden,
                        FunctionText="Erneut senden",
                        isEnabled = CurrentItem != null && CurrentItem.IsReadonly,
                    },

                    new FunctionstripeFunction
                    {
                        FunctionIcon= CurrentItem == null || !CurrentItem.IsReadonly ? (IconBase)new content_save(){HQSize= 28*AppSettings.IconFactorSize, LQSize= 28*AppSettings.IconFactorSize,IconColor= "#757575"} : new close_circle(){HQSize= 28*AppSettings.IconFactorSize, LQSize= 28*AppSettings.IconFactorSize,IconColor= "#757575"},
                        Function= Function.Save,
                        FunctionText=CurrentItem != null && CurrentItem.IsReadonly ? "Schließen" : "Speichern"
                    }
                };
            }
        }
    }
}

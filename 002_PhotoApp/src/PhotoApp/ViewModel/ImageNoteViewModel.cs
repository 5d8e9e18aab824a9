/*
 * Holds the ProjektItem whose note is shown. The item is taken from the navigation parameter on
 * entry and cleared on leaving. Moving to or returning from the About view leaves CurrentItem
 * unchanged, so the same item is still shown afterwards.
 */
using CalneVel.Models;
using CalneVel.Navigation;
using PhotoApp.LocalDatabase.Entry;
using PhotoApp.Navigation;
using PhotoApp.Xtra;
using Xamarin.Forms;

namespace PhotoApp.ViewModel
{
	public class ImageNoteViewModel : ViewModelBase
	{
		public override string DisplayTitel => "Notiz";

		public override bool CanRightNavButtonCall => false;

		ProjektItem _CurrentItem;

		public ImageNoteViewModel(AppModel appmodel, Provider<Viewtype> navigationprovider) : base(appmodel, navigationprovider)
		{
		}

		public override void OnEnter(Viewtype caller, object param)
		{
			if (caller != Viewtype.About)
			{
				// The cast throws for a param of another type; a null param gives a null
				// CurrentItem.
				CurrentItem = (ProjektItem)param;
			}
			base.OnEnter(caller, param);
		}

		public override void OnLeave(Viewtype destination)
		{
			if (destination != Viewtype.About)
			{
				CurrentItem = null;
			}
			base.OnLeave(destination);
		}


		public ProjektItem CurrentItem
		{
			get { return _CurrentItem; }
			set
			{
				if (_CurrentItem != value)
				{
					_CurrentItem = value;
					OnPropertyChanged("CurrentItem");
				}
			}
		}
	}
}

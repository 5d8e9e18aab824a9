/*
 * Connects a camera view to a project. OnEnter takes the Projekt from the parameter, and
 * finishing, a confirmed cancel and going back each pop the backstack and show the ProjektItems
 * view for that project. On finish, each received photo filename becomes a new ProjektItem that is
 * added to the model and then geolocated.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using CalneVel.Models;
using CalneVel.Navigation;
using PhotoApp.LocalDatabase.Entry;
using PhotoApp.Navigation;
using Xamarin.Forms;
using Command = Xamarin.Forms.Command;

namespace PhotoApp.ViewModel
{
	public class PhotoCameraViewModel : ViewModelBase
	{
		public override string DisplayTitel => null;

		public override bool UseGlobalBackStack => false;


		public PhotoCameraViewModel(AppModel appmodel, Provider<Viewtype> navigationprovider) : base(appmodel, navigationprovider)
		{
		}

		public override void OnEnter(Viewtype caller, object param)
		{
			// A param that is not a Projekt leaves CurrentProject null. Finishing then throws on
			// IDProjekt inside the try, and the ShowView call receives null.
			CurrentProject = param as Projekt;
			base.OnEnter(caller, param);
		}

		public Projekt CurrentProject { get; set; }

		public ICommand FinishCommand
		{
			get
			{
				return new Command(FinishCommandFired);
			}
		}

		public void FinishCommandFired(object param)
		{
			try
			{
				// A param that is not a List<string> gives null, the foreach throws, and the error
				// is only logged. An exception stops the remaining filenames, but items already
				// added stay. Navigation back happens in every case.
				List<string> result = param as List<string>;

				foreach (string ss in result)
				{
					ProjektItem pi = new ProjektItem()
					{
						IDProjekt = CurrentProject.IDProjekt,
						PhotoFilename = ss,
						CreationTime = DateTime.Now
					};

					Model.ProjectItems.Add(pi);
					pi.Geolocate();
				}
			}
			catch (Exception ex)
			{
				Logger.Error("PhotoCameraViewModel: ", ex);
			}

			Navigation.PopFromBackstack();

			Navigation.ShowView(Viewtype.ProjektItems, CurrentProject, true, TransitionDirection.RightOnTop);
		}


		public ICommand CancelCommand
		{
			get
			{
				return new Command(CancelCommandFired);
			}
		}
		public async void CancelCommandFired(object param)
		{
			// On iOS only the "Alles verwerfen" choice of the action sheet discards. On other
			// platforms the boolean result of the two-button message decides. Without discarding,
			// the camera view stays open.
			bool discard = false;
			if (Device.RuntimePlatform == Device.iOS)
			{
				discard = (await Navigation.CreateActionSheet(null, null, "Abbrechen", new[] { "Alles verwerfen" })) == "Alles verwerfen";
			}
			else
			{
				discard = await Navigation.CreateMessage("Alles verwerfen?", "Frage", "Nein", "Ja");
			}

			if (discard)
			{
				Navigation.PopFromBackstack();
				Navigation.ShowView(Viewtype.ProjektItems, CurrentProject, true, TransitionDirection.RightOnTop);
			}
		}

		public override void OnBackstackCalled()
		{
			Navigation.PopFromBackstack();
			Navigation.ShowView(Viewtype.ProjektItems, CurrentProject, true, TransitionDirection.RightOnTop);
		}
	}
}

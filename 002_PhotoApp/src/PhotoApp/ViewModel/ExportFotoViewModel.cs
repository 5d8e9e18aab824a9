/*
 * Builds a list of photo entries that are not yet uploaded, each paired with its project, and
 * hands it to the ExportFotos view. When OnEnter gets a non-empty List<ProjektItem>, it keeps the
 * items not marked as uploaded and looks each one up again in the model by ID. Any other param
 * falls back to AllItems, which scans every item in Model.ProjectItems. Both paths store the
 * result in Displayed. MyView must be set before OnEnter runs, since both paths call SetList on
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using CalneVel.Models;
using CalneVel.Navigation;
using PhotoApp.LocalDatabase.Entry;
using PhotoApp.Navigation;
using PhotoApp.View;
using Xamarin.Forms;

namespace PhotoApp.ViewModel
{
	public class ExportFotoViewModel : ViewModelBase
	{
		public override string DisplayTitel => "Bilder exportieren";

		public ExportFotoViewModel(AppModel appmodel, Provider<Viewtype> navigationprovider) : base(appmodel, navigationprovider)
		{
		}

		public ExportFotos MyView { get; set; }

        /// <summary>
        /// Until OnEnter has run once, AllItems returns an empty list and does no model lookups.
        /// </summary>
        bool IsEntered = false;

		public override void OnEnter(Viewtype caller, object param)
		{
            IsEntered = true;

            if (param != null)
			{
				if (param is List<ProjektItem> list && list.Count() > 0)
				{
					List<UploadContainer> templist = new List<UploadContainer>();

					foreach (ProjektItem item in list)
					{
						if (!item.Uploaded)
						{
							// FirstOrDefault can give null for either lookup, and the null is
							// passed into UploadContainer unchanged.
							ProjektItem projItem = Model.ProjectItems.Where(c => c.IDProjektItem == item.IDProjektItem).FirstOrDefault();
							Projekt projekt = Model.Projekte.Where(c => c.IDProjekt == item.IDProjekt).FirstOrDefault();
							templist.Add(new UploadContainer(projItem, projekt));
						}
					}
					Displayed = templist;
					MyView.SetList(templist);
					return;
				}
			}

            MyView.SetList(AllItems);
		}


		public List<UploadContainer> Displayed { get; set; }
		public List<UploadContainer> AllItems
		{
			get
			{
                if(!IsEntered)
                {
                    return new List<UploadContainer>();
                }

				List<ProjektItem> notUploaded = Model.ProjectItems.Where(c => !c.Uploaded).ToList();
				List<UploadContainer> templist = new List<UploadContainer>();

				foreach (ProjektItem item in notUploaded)
				{
					Projekt projekt = Model.Projekte.Where(c => c.IDProjekt == item.IDProjekt).FirstOrDefault();
					templist.Add(new UploadContainer(item, projekt));
				}

				Displayed = templist;
				return templist;
			}
			set
			{ }
		}
	}
}

using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CalneVel.Xtra;

namespace CalneVel.Control.Navigation
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SyncHeader : ContentView
	{
		/// <summary>
		/// Guards only the flag itself.
		/// </summary>
		private readonly object locker = new object();

		private bool _syncRunning = false;
		// True while a spin loop runs, so a second start does not begin another loop.
		private bool _spinning = false;
		private bool syncRunning
		{
			get {
				lock (locker)
				{
					return _syncRunning;
				};
			}
			set
			{
				lock (locker)
				{
					_syncRunning = value;
				};
                // Runs on every set, including false; it starts a loop only when none is running,
                // and a loop started by a false write exits at once because its first check fails.
                syncChanged();
			}
		}

        /// <summary>
        /// Each icon is sized to the allocated height minus 5, so the icons follow the bar height
        /// rather than a fixed size.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            icon_sync_done.HeightRequest = Height - 5;
            icon_sync_sync.HeightRequest = Height - 5;
            icon_sync_alert.HeightRequest = Height - 5;

            base.OnSizeAllocated(width, height);
        }


        public SyncHeader()
		{
			InitializeComponent();

			//Standards
			this.SyncBackgroundColor = Color.FromHex("#317df2");
			this.SyncedBackgroundColor = Color.FromHex("#9CCC65");
			this.OfflineBackgroundColor = Color.FromHex("#e2101e");

			this.SyncText = "Syncing...";
			this.SyncedText = "Sync abgeschlossen";
			this.OfflineText = "Offlinemodus";

			this.SyncTextColor = Color.FromHex("#ffffff");
			this.SyncedTextColor = Color.FromHex("#ffffff");
			this.OfflineTextColor = Color.FromHex("#ffffff");

			// These setters load the image into the icon at once; there is no getter, so the
			// chosen path cannot be read back.
			SyncIcon = "CalneVel.Assets.Icon.sync_light.png";
			SyncedIcon = "CalneVel.Assets.Icon.check_light.png";
			OfflineIcon = "CalneVel.Assets.Icon.sync-alert_light.png";

           	this.ForceLayout();
        }

		/// <summary>
		/// The spin loop keeps turning the sync icon one full turn every 1500 ms on the UI thread
		/// until the flag turns false, then stops after the current turn. A loop that is still
		/// turning carries on when the flag turns true again.
		/// </summary>
		private void syncChanged()
		{
			if (_spinning)
				return;
			_spinning = true;
			Device.BeginInvokeOnMainThread(async () =>
			{	
				while (syncRunning)
				{
					await icon_sync_sync.RotateTo(-360, 1500);
					// Resets to 0 so the next RotateTo(-360) makes a full turn again instead of no
					// movement from -360.
					icon_sync_sync.Rotation = 0;
				}
				_spinning = false;
			});
		}

#region SyncHeader
		public Color SyncBackgroundColor { get; set; }
		public string SyncText { get; set; }
		public Color SyncTextColor { get; set; }
		public string SyncIcon { set { icon_sync_sync.Source = ImageSourcing.FromResource(value); } }
		/// <summary>
		/// All three icons share one grid cell, so only the opacity decides which one shows.
		/// </summary>
		public void SyncStart()
		{
			this.BackgroundColor = SyncBackgroundColor;
			txt.Text = SyncText;
			txt.TextColor = SyncTextColor;

			icon_sync_done.Opacity = 0;
			icon_sync_sync.Opacity = 1;
			icon_sync_alert.Opacity = 0;

			syncRunning = true;
			this.IsVisible = true;
		}

#endregion

#region SyncedHeader

		public Color SyncedBackgroundColor { get; set; }
		public string SyncedText { get; set; }
		public Color SyncedTextColor { get; set; }
		public string SyncedIcon { set { icon_sync_done.Source = ImageSourcing.FromResource(value); } }
		public void SyncDone()
		{
			this.BackgroundColor = SyncedBackgroundColor;
			txt.Text = SyncedText;
			txt.TextColor = SyncedTextColor;

			icon_sync_done.Opacity = 1;
			icon_sync_sync.Opacity = 0;
			icon_sync_alert.Opacity = 0;

			syncRunning = false;
			this.IsVisible = true;
		}
#endregion

#region OfflineHeader
		/// <summary>
		/// Same effect as SyncOffline.
		/// </summary>
		public void SyncAboard ()
		{
			SyncOffline();
		}

		public Color OfflineBackgroundColor { get; set; }
		public string OfflineText { get; set; }
		public Color OfflineTextColor { get; set; }
		public string OfflineIcon { set { icon_sync_alert.Source = ImageSourcing.FromResource(value); } }
		public void SyncOffline()
		{
			this.BackgroundColor = OfflineBackgroundColor;
			txt.Text = OfflineText;
			txt.TextColor = OfflineTextColor;

			icon_sync_alert.Opacity = 1;
			icon_sync_done.Opacity = 0;
			icon_sync_sync.Opacity = 0;

			syncRunning = false;
			this.IsVisible = true;
		}
#endregion
	}
}

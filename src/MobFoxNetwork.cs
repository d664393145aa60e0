using System;
using System.Linq;

using MobFox.Ads;

namespace HillClimbRacing {
	internal class MobFoxNetwork : IAdNetwork {
		const string PublisherId = "YOUR_MOBFOX_PUBLISHER_ID";

		public virtual System.Windows.Controls.Control LoadAd() {
			AdControl ad = new AdControl();
			ad.PublisherID = PublisherId;
			ad.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;

			// Rotation is off. The refresh comes from requesting the next ad each time one
			// arrives.
			ad.AutoRotate = false;

			ad.NewAd += adControl_NewAd;
			ad.NoAd += adControl_NoAd;

			ad.Interval = TimeSpan.FromSeconds( Constants.RefreshInterval );
			ad.TestMode = false;

			// The first request must be made here. Later requests come from the NewAd handler.
			ad.RequestNextAd();
			return ad;
		}

		/// <summary>
		/// No ad counts as a failure, so the banner moves to the next provider.
		/// </summary>
		void adControl_NoAd( object sender, NoAdEventArgs args ) {
			if( AdRequestFailed != null ) AdRequestFailed();
		}

		void adControl_NewAd( object sender, NewAdEventArgs args ) {
			var adControl = (AdControl)sender;
			// the ad control doesn't request a new ad when the app returns from the tombstone state so I cheat around this
			// http://developer.mobfox.com/mobfox-windows-phone-sdk/4-passing-ad-parameters#refreshingtheads
			adControl.RequestNextAd();
		}



		public virtual event AdRequestFailedHandler AdRequestFailed;
	}
}

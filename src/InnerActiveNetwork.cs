/*
 * Wraps an Inneractive banner as an IAdNetwork. It creates a bottom-centered 480×80 ad that
 * refreshes every RefreshInterval seconds, and forwards only AdFailed to AdRequestFailed.
 */
using Inneractive.Ad;
using System.Collections.Generic;

namespace HillClimbRacing {
	internal class InnerActiveNetwork : IAdNetwork {
		const string AppId = "YOUR_INNERACTIVE_APP_ID";


		public virtual System.Windows.Controls.Control LoadAd() {

			var optional = new Dictionary<InneractiveAd.IaOptionalParams, string>() {
				{ InneractiveAd.IaOptionalParams.ALIGNMENT_TYPE, "BOTTOM_CENTER" },
				{ InneractiveAd.IaOptionalParams.DEFINED_AD_WIDTH, "480" },
				{ InneractiveAd.IaOptionalParams.DEFINED_AD_HEIGHT, "80" }
			};

			var inner_ad = new InneractiveAd( AppId, InneractiveAd.IaAdType.IaAdType_Banner, Constants.RefreshInterval, optional );

			inner_ad.AdReceived += AdReceived;
			// Default ads are treated like received ads, and AdReceived takes no action, so
			// neither one causes a network switch.
			inner_ad.DefaultAdReceived += AdReceived;
			inner_ad.AdFailed += AdFailed;

			return inner_ad;
		}

		/// <summary>
		/// The event is checked for null because no subscriber may be attached.
		/// </summary>
		void AdFailed( object sender ) {
			if( AdRequestFailed != null ) AdRequestFailed();
		}

		void AdReceived( object sender ) {
		}

		public virtual event AdRequestFailedHandler AdRequestFailed;
	}
}

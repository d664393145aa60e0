/*
 * Wraps a Microsoft Advertising banner as an IAdNetwork. It builds an auto-refreshing 480×80
 * control aligned to the bottom, targeted to the device's region. Any ErrorOccurred is raised as
 * AdRequestFailed.
 */
using Microsoft.Advertising.Mobile.UI;
using System;

namespace HillClimbRacing {
	internal class MicrosoftAdNetwork : IAdNetwork {
		const string ApplicationId = "YOUR_MS_ADS_APPLICATION_ID";
		const string AdUnitId = "YOUR_MS_ADS_AD_UNIT_ID";

		public virtual System.Windows.Controls.Control LoadAd() {
			AdControl ad = new AdControl( ApplicationId, AdUnitId, true );
			ad.Width = 480;
			ad.Height = 80;
			ad.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;

			// This passes the current region's two-letter code, for example "US".
			ad.CountryOrRegion = System.Globalization.RegionInfo.CurrentRegion.TwoLetterISORegionName;
            ad.IsAutoRefreshEnabled = true;

			ad.ErrorOccurred += OnErrorOccurred;
			ad.AdRefreshed += (sender, args) => {
			};

			return ad;
		}

		/// <summary>
		/// The error details in args are discarded, so every kind of error triggers the same
		/// fallback.
		/// </summary>
		void OnErrorOccurred( object sender, Microsoft.Advertising.AdErrorEventArgs args ) {
			if( AdRequestFailed != null )
				AdRequestFailed();
		}

		public virtual event AdRequestFailedHandler AdRequestFailed;
	}
}

// Stand-ins for the three ad networks' SDKs. No ad server is here: AD_FILL lists the networks that
// have an ad to give (Inneractive, Microsoft, MobFox); unset, every request gets none.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Threading;
using Stubs;

namespace Stubs {
	static class AdServer {
		/// <summary>
		/// Answers one request, printed with the phone's clock so that a run shows the rotation.
		/// </summary>
		internal static bool HasAd( string network ) {
			var fill = ( Environment.GetEnvironmentVariable( "AD_FILL" ) ?? "" ).Split( ',' ).Contains( network );
			Console.WriteLine( "{0} {1}: {2}", Dispatcher.Phone.Now, network, fill ? "ad" : "no ad" );
			return fill;
		}
	}
}

namespace Inneractive.Ad {
	public delegate void InneractiveAdEventHandler( object sender );

	public class InneractiveAd : Control {
		public enum IaAdType { IaAdType_Banner }
		public enum IaOptionalParams { ALIGNMENT_TYPE, DEFINED_AD_WIDTH, DEFINED_AD_HEIGHT }

		public InneractiveAd( string appId, IaAdType adType, int reloadTime, Dictionary<IaOptionalParams, string> optionalParams ) {
			Dispatcher.BeginInvoke( () => {
				if( AdServer.HasAd( "Inneractive" ) ) AdReceived?.Invoke( this );
				else AdFailed?.Invoke( this );
			} );
		}

		public event InneractiveAdEventHandler AdReceived;
		public event InneractiveAdEventHandler DefaultAdReceived;
		public event InneractiveAdEventHandler AdFailed;
	}
}

namespace Microsoft.Advertising {
	public class AdErrorEventArgs : EventArgs { }
}

namespace Microsoft.Advertising.Mobile.UI {
	public class AdControl : Control {
		public AdControl( string applicationId, string adUnitId, bool isAutoRefreshEnabled ) {
			IsAutoRefreshEnabled = isAutoRefreshEnabled;
			Dispatcher.BeginInvoke( () => {
				if( AdServer.HasAd( "Microsoft" ) ) AdRefreshed?.Invoke( this, EventArgs.Empty );
				else ErrorOccurred?.Invoke( this, new AdErrorEventArgs() );
			} );
		}

		public string CountryOrRegion { get; set; }
		public bool IsAutoRefreshEnabled { get; set; }
		public event EventHandler<AdErrorEventArgs> ErrorOccurred;
		public event EventHandler AdRefreshed;
	}
}

namespace MobFox.Ads {
	public class NewAdEventArgs : EventArgs { }
	public class NoAdEventArgs : EventArgs { }

	public class AdControl : Control {
		bool m_hadAd;

		public string PublisherID { get; set; }
		public bool AutoRotate { get; set; }
		public TimeSpan Interval { get; set; }
		public bool TestMode { get; set; }
		public event EventHandler<NewAdEventArgs> NewAd;
		public event EventHandler<NoAdEventArgs> NoAd;

		/// <summary>
		/// A request made after an ad arrived is answered only once Interval has passed.
		/// </summary>
		public void RequestNextAd() {
			Dispatcher.Post( m_hadAd ? Interval : TimeSpan.Zero, () => {
				m_hadAd = AdServer.HasAd( "MobFox" );
				if( m_hadAd ) NewAd?.Invoke( this, new NewAdEventArgs() );
				else NoAd?.Invoke( this, new NoAdEventArgs() );
			} );
		}
	}
}

namespace HillClimbRacing {
	internal delegate void AdRequestFailedHandler();

	/// <summary>
	/// One ad provider for AdView: LoadAd makes its banner, AdRequestFailed says it has no ad.
	/// </summary>
	internal interface IAdNetwork {
		System.Windows.Controls.Control LoadAd();
		event AdRequestFailedHandler AdRequestFailed;
	}
}

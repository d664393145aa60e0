/*
 * Seconds for ad refresh and for retrying after every network fails.
 */
namespace HillClimbRacing {
	public class Constants {
		public Constants() { }

		public const int RefreshInterval = 60;
		public const int TimeoutInterval = 30;
	}
}

/*
 * Shows the ad banner each time the frame navigates to this page and hides it when the frame
 * navigates away.
 */
using Microsoft.Phone.Controls;
using System.Windows.Navigation;

namespace HillClimbRacing {

	public partial class MainPage : PhoneApplicationPage {
		public MainPage() {
			InitializeComponent();
		}

		protected override void OnNavigatedTo( NavigationEventArgs e ) {
			Banner.Show( true );
		}

		protected override void OnNavigatedFrom( NavigationEventArgs e ) {
			Banner.Show( false );
		}
	}
}

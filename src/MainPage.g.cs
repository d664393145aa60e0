// The half of MainPage that the XAML build generates from MainPage.xaml.
using System;
using System.Windows;

namespace HillClimbRacing {
	public partial class MainPage {
		internal AdView Banner;

		public void InitializeComponent() {
			Application.LoadComponent( this, new Uri( "/PhoneApp;component/MainPage.xaml", UriKind.Relative ) );
			Banner = (AdView)FindName( "Banner" );
		}
	}
}

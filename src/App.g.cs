// The half of App that the XAML build generates from App.xaml.
using System;
using System.Windows;

namespace HillClimbRacing {
	public partial class App {
		public void InitializeComponent() {
			Application.LoadComponent( this, new Uri( "/PhoneApp;component/App.xaml", UriKind.Relative ) );
		}
	}
}

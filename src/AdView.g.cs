// The half of AdView that the XAML build generates from AdView.xaml.
using System;
using System.Windows;
using System.Windows.Controls;

namespace HillClimbRacing {
	public partial class AdView {
		internal Grid LayoutRoot;

		public void InitializeComponent() {
			Application.LoadComponent( this, new Uri( "/PhoneApp;component/AdView.xaml", UriKind.Relative ) );
			LayoutRoot = (Grid)FindName( "LayoutRoot" );
		}
	}
}

// Does the phone's part: starts the app from its folder, launches it, opens the manifest's first page,
// runs the phone for three minutes and shows what is on the screen.
using System;
using System.IO;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Linq;
using HillClimbRacing;
using Microsoft.Phone.Shell;

Directory.SetCurrentDirectory( AppContext.BaseDirectory );
var app = new App();
PhoneApplicationService.Current.Launch();
var task = XDocument.Load( "WMAppManifest.xml" ).Root.Element( "App" ).Element( "Tasks" ).Element( "DefaultTask" );
App.RootFrame.Navigate( new Uri( "/" + task.Attribute( "NavigationPage" ).Value, UriKind.Relative ) );
Dispatcher.Phone.Run( TimeSpan.FromMinutes( 3 ) );

Console.WriteLine( "Screen:" );
Show( app.RootVisual, "  " );

void Show( object element, string indent ) {
	Console.WriteLine( indent + element.GetType().FullName );
	if( element is ContentControl control && control.Content != null ) Show( control.Content, indent + "  " );
	if( element is Panel panel ) foreach( var child in panel.Children ) Show( child, indent + "  " );
}

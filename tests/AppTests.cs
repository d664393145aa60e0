/*
 * Checks the app on the stubbed phone: start-up logs the manifest version to Flurry, the root
 * frame keeps its back stack across New and Reset navigations, and AdView rotates through the ad
 * networks. Time passes only through Dispatcher.Phone.Run, so waits of minutes cost no real time.
 * Static state such as the Flurry log, AD_FILL and the dispatcher's clock and queue carries over
 * between tests, so each test sets what it depends on first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Navigation;
using System.Windows.Threading;
using FlurryWP8SDK.Api;
using HillClimbRacing;
using Microsoft.Phone.Shell;
using Xunit;

// The tests share the phone's one application and dispatcher.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

public class AppTests {
	static readonly Uri MainPage = new Uri( "/MainPage.xaml", UriKind.Relative );

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test and undoes the
	/// temporary folder that StartUpThrowsWhenTheManifestHasNoVersion leaves as the current
	/// directory.
	/// </summary>
	public AppTests() {
		Directory.SetCurrentDirectory( AppContext.BaseDirectory );
	}

	[Fact]
	public void StartUpAppliesTheResourcesAndLogsTheManifestVersion() {
		// Api.Logged is static and keeps lines from earlier tests, so it is cleared before the
		// launch whose last line is checked.
		Api.Logged.Clear();
		new App();
		PhoneApplicationService.Current.Launch();

		Assert.Equal( "en-US", App.RootFrame.Language.IetfLanguageTag );
		Assert.Equal( FlowDirection.LeftToRight, App.RootFrame.FlowDirection );
		Assert.Equal( "Flurry event app_startup version=1.0.0.0", Api.Logged.Last() );
	}

	[Fact]
	public void StartUpThrowsWhenTheManifestHasNoVersion() {
		var folder = Directory.CreateTempSubdirectory().FullName;
		File.WriteAllText( Path.Combine( folder, "WMAppManifest.xml" ), "<Deployment><App/></Deployment>" );
		Directory.SetCurrentDirectory( folder );

		Assert.Throws<NullReferenceException>( () => new App() );
	}

	[Fact]
	public void NavigationShowsTheFrameAndANewNavigationAfterAResetEmptiesTheBackStack() {
		var app = new App();
		App.RootFrame.Navigate( MainPage );
		Assert.Same( App.RootFrame, app.RootVisual );

		// The first navigation had no page to leave; this New one pushes the first page, and Reset
		// navigations push nothing, so one entry remains.
		App.RootFrame.Navigate( MainPage );
		App.RootFrame.Navigate( MainPage, NavigationMode.Reset );
		App.RootFrame.Navigate( MainPage, NavigationMode.Reset );
		Assert.Single( App.RootFrame.BackStack );

		// The frame alone would push a second entry here; the test expects App to empty the back
		// stack on a New navigation after a Reset.
		App.RootFrame.Navigate( MainPage );
		Assert.Empty( App.RootFrame.BackStack );
	}
}

public class AdViewTests {
	/// <summary>
	/// Each test gets its own AdView, but Dispatcher.Phone, its clock and any work still queued are
	/// shared with earlier tests.
	/// </summary>
	AdView m_view = new AdView();
	List<string> m_added = new List<string>();

	public AdViewTests() {
		// Removals and clears carry no NewItems, so only additions are recorded, one namespace per
		// change.
		m_view.LayoutRoot.Children.CollectionChanged += ( sender, args ) => {
			if( args.NewItems != null ) m_added.Add( args.NewItems[0].GetType().Namespace );
		};
	}

	static void Run( int seconds ) {
		Dispatcher.Phone.Run( TimeSpan.FromSeconds( seconds ) );
	}

	[Fact]
	public void WithoutAdsEachNetworkIsTriedInOrderAndTheFirstAgainAfterThirtySeconds() {
		Environment.SetEnvironmentVariable( "AD_FILL", null );
		m_view.Show( true );
		// Stopping at 29 seconds keeps the next round out of this assertion; one more second
		// brings Inneractive back as the fourth addition.
		Run( 29 );
		Assert.Equal( new[] { "Inneractive.Ad", "Microsoft.Advertising.Mobile.UI", "MobFox.Ads" }, m_added );
		Assert.Empty( m_view.LayoutRoot.Children );

		Run( 1 );
		Assert.Equal( "Inneractive.Ad", m_added[3] );
	}

	[Fact]
	public void ANetworkWithAnAdKeepsItsBannerUntilHiddenAndATickWhileHiddenAddsNothing() {
		Environment.SetEnvironmentVariable( "AD_FILL", "MobFox" );
		m_view.Show( true );
		Run( 180 );
		Assert.Equal( "MobFox.Ads", m_view.LayoutRoot.Children.Single().GetType().Namespace );

		m_view.Show( false );
		Run( 0 );
		Assert.Empty( m_view.LayoutRoot.Children );

		Environment.SetEnvironmentVariable( "AD_FILL", null );
		m_added.Clear();
		m_view.Show( true );
		Run( 1 );
		Assert.Equal( "Inneractive.Ad", m_added[0] );

		m_view.Show( false );
		Run( 60 );
		Assert.Equal( 3, m_added.Count );

		// Hidden before the first network's failure is handled: no other network is shown.
		m_added.Clear();
		m_view.Show( true );
		// Posted with zero delay, this runs after any zero-delay work that Show(true) queued,
		// since work with equal due times keeps its posting order.
		Dispatcher.Phone.BeginInvoke( () => m_view.Show( false ) );
		Run( 60 );
		Assert.Equal( new[] { "Inneractive.Ad" }, m_added );
	}
}

/*
 * Sets up the phone application's root frame, language and debugging aids, and logs an app_startup
 * analytics event with the app's version. The version is read from WMAppManifest.xml in the
 * constructor and sent when the app launches. Navigation handlers make the frame the root visual
 * after the first navigation. After a Reset navigation, they also clear the back stack on the next
 * New or Refresh navigation.
 */
using System;
using System.Diagnostics;
using System.Resources;
using System.Windows;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework.Audio;
using System.Xml.Linq;
using HillClimbRacing.Resources;
using FlurryWP8SDK.Api;
using System.Collections.Generic;
using FlurryWP8SDK.Models;

namespace HillClimbRacing
{
    public partial class App : Application
    {
        private const string FlurryApiKey = "YOUR_FLURRY_API_KEY";

        private string m_version;
		public static PhoneApplicationFrame RootFrame { get; private set; }

        public App()
        {

            // The handler is attached before the rest of construction, so failures during
            // initialization also reach it.
            UnhandledException += Application_UnhandledException;
            InitializeComponent();
            InitializePhoneApplication();
            // This must run after InitializePhoneApplication, because it sets properties on
            // RootFrame.
            InitializeLanguage();

            if( Debugger.IsAttached) {
				Application.Current.Host.Settings.EnableFrameRateCounter = true;
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }

            // This reads the Version attribute of the manifest's App element and throws if the
            // element or attribute is absent.
            m_version = (XDocument.Load( "WMAppManifest.xml" ).Root.Element( "App" ).Attribute( "Version") ).Value;
        }

        private void Application_Launching(object sender, LaunchingEventArgs e)
        {

            // The session is started before LogEvent so the startup event belongs to it.
            Api.StartSession(FlurryApiKey);

            String eventName = "app_startup";
            List<Parameter> eventParams = new List<Parameter>();

            eventParams.Add( new Parameter( "version", m_version ) );

			Api.LogEvent(eventName, eventParams);
        }

		private void Application_Activated(object sender, ActivatedEventArgs e) {
        }

        private void Application_Deactivated(object sender, DeactivatedEventArgs e) { }


        private void Application_Closing(object sender, ClosingEventArgs e) { }

        private void RootFrame_NavigationFailed(object sender, System.Windows.Navigation.NavigationFailedEventArgs e)
        {
			if( System.Diagnostics.Debugger.IsAttached)
				// A navigation has failed; break into the debugger
				Debugger.Break();
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {

			if (System.Diagnostics.Debugger.IsAttached)
				// An unhandled exception has occurred; break into the debugger
				Debugger.Break();
        }

        #region Phone application initialization

        private bool phoneApplicationInitialized = false;

        private void InitializePhoneApplication()
        {
            // This guard keeps a second call from replacing RootFrame and attaching the handlers
            // twice.
            if (phoneApplicationInitialized)
                return;

            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            RootFrame.Navigated += CheckForResetNavigation;

            phoneApplicationInitialized = true;
        }

        private void CompleteInitializePhoneApplication(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            // RootVisual is assigned only once a page has been navigated to, and the handler then
            // unsubscribes itself so this runs once.
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

           RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        private void CheckForResetNavigation(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            // Back-stack clearing is deferred to the navigation that follows the reset, not the
            // reset itself.
            if (e.NavigationMode == System.Windows.Navigation.NavigationMode.Reset)
                RootFrame.Navigated += ClearBackStackAfterReset;
        }

        private void ClearBackStackAfterReset(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            // Unsubscribing first makes this a one-shot handler even when the early return is
            // taken.
            RootFrame.Navigated -= ClearBackStackAfterReset;

            // For Back or Forward navigations the stack is kept; otherwise RemoveBackEntry is
            // called until it returns null, which empties it.
            if (e.NavigationMode != System.Windows.Navigation.NavigationMode.New && e.NavigationMode != System.Windows.Navigation.NavigationMode.Refresh)
                return;

            while (RootFrame.RemoveBackEntry() != null);
        }

        #endregion

        private void InitializeLanguage()
        {
            try {
                RootFrame.Language = System.Windows.Markup.XmlLanguage.GetLanguage( AppResources.ResourceLanguage );
                // This parses the resource string into FlowDirection and throws if it names no
                // enum value.
                FlowDirection flow = (FlowDirection)Enum.Parse(typeof(FlowDirection), AppResources.ResourceFlowDirection );
                RootFrame.FlowDirection = flow;
            } catch {
                if( Debugger.IsAttached) Debugger.Break();
                // Rethrowing means the app does not continue with an unset language or flow
                // direction.
                throw;
            }
        }
    }
}

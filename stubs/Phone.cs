// Stand-in for the phone's own runtime (Microsoft.Phone): the frame, its pages and the app's lifetime.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;

namespace Microsoft.Phone.Controls {
	public class PhoneApplicationPage : UserControl {
		protected internal virtual void OnNavigatedTo( NavigationEventArgs e ) { }
		protected internal virtual void OnNavigatedFrom( NavigationEventArgs e ) { }
	}

	public class PhoneApplicationFrame : ContentControl {
		Stack<JournalEntry> m_backStack = new Stack<JournalEntry>();
		Uri m_source;

		public IEnumerable<JournalEntry> BackStack { get { return m_backStack; } }
		public event EventHandler<NavigationEventArgs> Navigated;
		public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

		/// <summary>
		/// Here navigation finishes before Navigate returns, with OnNavigatedTo and Navigated
		/// already raised; Silverlight's frame navigates asynchronously and raises them later.
		/// </summary>
		public bool Navigate( Uri source ) {
			return Navigate( source, NavigationMode.New );
		}

		/// <summary>
		/// The host's way in: the phone makes a Reset navigation on a fast resume.
		/// </summary>
		public bool Navigate( Uri source, NavigationMode mode ) {
			var assembly = Application.Current.GetType().Assembly;
			var xaml = assembly.GetManifestResourceStream( source.OriginalString.TrimStart( '/' ) );
			if( xaml == null ) {
				NavigationFailed?.Invoke( this, new NavigationFailedEventArgs( source ) );
				return false;
			}
			var page = (PhoneApplicationPage)Activator.CreateInstance( assembly.GetType( XDocument.Load( xaml ).Root.Attribute( Application.X + "Class" ).Value ) );
			var args = new NavigationEventArgs( source, mode );

			var old = Content as PhoneApplicationPage;
			if( old != null ) {
				old.OnNavigatedFrom( args );
				if( mode == NavigationMode.New ) m_backStack.Push( new JournalEntry { Source = m_source } );
			}
			m_source = source;
			Content = page;
			page.OnNavigatedTo( args );
			Navigated?.Invoke( this, args );
			return true;
		}

		public JournalEntry RemoveBackEntry() {
			return m_backStack.Count > 0 ? m_backStack.Pop() : null;
		}
	}
}

namespace Microsoft.Phone.Shell {
	public enum IdleDetectionMode { Enabled, Disabled }

	public class LaunchingEventArgs : EventArgs { }
	public class ActivatedEventArgs : EventArgs { }
	public class DeactivatedEventArgs : EventArgs { }
	public class ClosingEventArgs : EventArgs { }

	public class PhoneApplicationService {
		public PhoneApplicationService() { Current = this; }

		public static PhoneApplicationService Current { get; private set; }
		public IdleDetectionMode UserIdleDetectionMode { get; set; }

		public event EventHandler<LaunchingEventArgs> Launching;
		public event EventHandler<ClosingEventArgs> Closing;
		public event EventHandler<ActivatedEventArgs> Activated;
		public event EventHandler<DeactivatedEventArgs> Deactivated;

		/// <summary>
		/// Raised by the host when the user starts the app from its tile.
		/// </summary>
		public void Launch() {
			Launching?.Invoke( this, new LaunchingEventArgs() );
		}
	}
}

namespace Microsoft.Phone.Info {
	/// <summary>
	/// Empty in this stub; the real DeviceStatus has properties such as the device's memory use and
	/// power source.
	/// </summary>
	public static class DeviceStatus { }
}

// Stand-in for the phone's Silverlight runtime (System.Windows): only what the app calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows {
	public enum FlowDirection { LeftToRight, RightToLeft }
	public enum VerticalAlignment { Top, Center, Bottom, Stretch }

	public class ApplicationUnhandledExceptionEventArgs : EventArgs { }

	public class Settings {
		public bool EnableFrameRateCounter { get; set; }
	}

	public class SilverlightHost {
		public Settings Settings { get; } = new Settings();
	}

	public class Application {
		internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

		public Application() { Current = this; }

		public static Application Current { get; private set; }
		public UIElement RootVisual { get; set; }
		public SilverlightHost Host { get; } = new SilverlightHost();
		public IList ApplicationLifetimeObjects { get; } = new List<object>();
		public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

		/// <summary>
		/// Applies the XAML embedded at "/Assembly;component/Name.xaml" to the component.
		/// </summary>
		public static void LoadComponent( object component, Uri resourceLocator ) {
			var parts = resourceLocator.OriginalString.TrimStart( '/' ).Split( ";component/" );
			Apply( component, XDocument.Load( Assembly.Load( parts[0] ).GetManifestResourceStream( parts[1] ) ).Root, component );
		}

		static void Apply( object target, XElement element, object component ) {
			foreach( var attribute in element.Attributes() ) {
				if( attribute.Name == X + "Name" ) ( (FrameworkElement)component ).m_names[attribute.Value] = target;
				if( attribute.IsNamespaceDeclaration || attribute.Name.Namespace != XNamespace.None ) continue;

				var type = target.GetType();
				var handler = type.GetEvent( attribute.Name.LocalName );
				if( handler != null ) {
					handler.AddEventHandler( target, Delegate.CreateDelegate( handler.EventHandlerType, component, attribute.Value ) );
					continue;
				}
				var property = type.GetProperty( attribute.Name.LocalName );
				// Values are converted only by Enum.Parse or Convert.ChangeType with the invariant
				// culture, so markup extensions such as {StaticResource} and type-converted values
				// such as brushes, which Silverlight's XAML parser accepts, are not handled here.
				property.SetValue( target, property.PropertyType.IsEnum ? Enum.Parse( property.PropertyType, attribute.Value )
					: Convert.ChangeType( attribute.Value, property.PropertyType, CultureInfo.InvariantCulture ) );
			}
			foreach( var child in element.Elements() ) {
				var name = child.Name.LocalName.Split( '.' );
				if( name.Length == 2 ) {
					// A property element such as Application.ApplicationLifetimeObjects fills that collection.
					var list = (IList)target.GetType().GetProperty( name[1] ).GetValue( target );
					foreach( var item in child.Elements() ) list.Add( Create( item, component ) );
				}
				else if( target is Panel ) ( (Panel)target ).Children.Add( (UIElement)Create( child, component ) );
				else ( (ContentControl)target ).Content = Create( child, component );
			}
		}

		static object Create( XElement element, object component ) {
			// A clr-namespace xmlns names the namespace; the default one is the runtime's own controls.
			var xmlns = element.Name.NamespaceName;
			// Silverlight maps its default XAML namespace to several namespaces, shapes and
			// documents among them; this stub looks only in System.Windows.Controls.
			var name = ( xmlns.StartsWith( "clr-namespace:" ) ? xmlns.Substring( 14 ).Split( ';' )[0] : "System.Windows.Controls" )
				+ "." + element.Name.LocalName;
			var target = Activator.CreateInstance( AppDomain.CurrentDomain.GetAssemblies().Select( a => a.GetType( name ) ).First( t => t != null ) );
			Apply( target, element, component );
			return target;
		}
	}

	public class UIElement {
		public Dispatcher Dispatcher { get { return Dispatcher.Phone; } }
	}

	public class FrameworkElement : UIElement {
		internal Dictionary<string, object> m_names = new Dictionary<string, object>();

		/// <summary>
		/// Both default to 0 here; in Silverlight an unset Width or Height is NaN, meaning the size
		/// is automatic.
		/// </summary>
		public double Width { get; set; }
		public double Height { get; set; }
		/// <summary>
		/// Defaults to Top here, the enum's first value; Silverlight's default is Stretch.
		/// </summary>
		public VerticalAlignment VerticalAlignment { get; set; }
		public FlowDirection FlowDirection { get; set; }
		public Markup.XmlLanguage Language { get; set; }

		public object FindName( string name ) {
			return m_names.GetValueOrDefault( name );
		}
	}
}

namespace System.Windows.Controls {
	public class Control : FrameworkElement { }

	public class ContentControl : Control {
		public object Content { get; set; }
	}

	public class UserControl : ContentControl { }

	public class Panel : FrameworkElement {
		public ObservableCollection<UIElement> Children { get; } = new ObservableCollection<UIElement>();
	}

	public class Grid : Panel { }
}

namespace System.Windows.Markup {
	public class XmlLanguage {
		public string IetfLanguageTag { get; private set; }

		public static XmlLanguage GetLanguage( string ietfLanguageTag ) {
			return new XmlLanguage { IetfLanguageTag = CultureInfo.GetCultureInfo( ietfLanguageTag ).Name };
		}
	}
}

namespace System.Windows.Navigation {
	public enum NavigationMode { New, Back, Forward, Refresh, Reset }

	public class NavigationEventArgs : EventArgs {
		public NavigationEventArgs( Uri uri, NavigationMode mode ) { Uri = uri; NavigationMode = mode; }
		public Uri Uri { get; private set; }
		public NavigationMode NavigationMode { get; private set; }
	}

	public class NavigationFailedEventArgs : EventArgs {
		public NavigationFailedEventArgs( Uri uri ) { Uri = uri; }
		public Uri Uri { get; private set; }
	}

	public class JournalEntry {
		public Uri Source { get; internal set; }
	}
}

namespace System.Windows.Threading {
	/// <summary>
	/// The phone's one UI thread. Work runs only while the host runs it, in order of its due time on
	/// the phone's clock, which jumps to the next due work so that waits cost no real time.
	/// </summary>
	public class Dispatcher {
		public static readonly Dispatcher Phone = new Dispatcher();

		List<KeyValuePair<TimeSpan, Action>> m_work = new List<KeyValuePair<TimeSpan, Action>>();

		public TimeSpan Now { get; private set; }

		public void BeginInvoke( Action action ) {
			Post( TimeSpan.Zero, action );
		}

		internal void Post( TimeSpan delay, Action action ) {
			var due = Now + delay;
			m_work.Insert( m_work.FindLastIndex( w => w.Key <= due ) + 1, new KeyValuePair<TimeSpan, Action>( due, action ) );
		}

		public void Run( TimeSpan span ) {
			var end = Now + span;
			while( m_work.Count > 0 && m_work[0].Key <= end ) {
				var work = m_work[0];
				m_work.RemoveAt( 0 );
				Now = work.Key;
				work.Value();
			}
			Now = end;
		}
	}

	public class DispatcherTimer {
		int m_started; // each Start or Stop makes the ticks posted before it stale

		public TimeSpan Interval { get; set; }
		public event EventHandler Tick;

		public void Start() {
			Schedule( ++m_started );
		}

		public void Stop() {
			m_started++;
		}

		void Schedule( int started ) {
			Dispatcher.Phone.Post( Interval, () => {
				if( started != m_started ) return;
				Schedule( started );
				Tick?.Invoke( this, EventArgs.Empty );
			} );
		}
	}
}

// Stand-in for the Flurry analytics service: records and prints what the app logs.
using System;
using System.Collections.Generic;
using System.Linq;
using FlurryWP8SDK.Models;

namespace FlurryWP8SDK.Api {
	public static class Api {
		static string s_apiKey;

		/// <summary>
		/// Real Flurry has no readable log like this; here tests read it to check what the app
		/// logged.
		/// </summary>
		public static List<string> Logged { get; } = new List<string>();

		public static void StartSession( string apiKey ) {
			s_apiKey = apiKey;
			Record( "Flurry session " + apiKey );
		}

		public static void LogEvent( string eventName, List<Parameter> parameters ) {
			if( s_apiKey == null ) throw new InvalidOperationException( "LogEvent before StartSession" );
			Record( "Flurry event " + eventName + string.Concat( parameters.Select( p => " " + p.Name + "=" + p.Value ) ) );
		}

		static void Record( string line ) {
			Logged.Add( line );
			Console.WriteLine( line );
		}
	}
}

namespace FlurryWP8SDK.Models {
	public class Parameter {
		public Parameter( string name, string value ) { Name = name; Value = value; }
		public string Name { get; private set; }
		public string Value { get; private set; }
	}
}

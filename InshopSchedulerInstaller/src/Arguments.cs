using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace Quaretix.InShop.Modules.Scheduler.Installer {
	/// <summary>
	/// Parses -name, --name and /name, with the value after a space, = or :. The first occurrence
	/// of a name wins and later ones are ignored.
	/// </summary>
	public class Arguments {
		// Variables
		StringDictionary Parameters;

		// Constructor
		public Arguments(StringDictionary parameters, bool reinit) {
			if (reinit) {
				// Rebuilds the dictionary through its string form, so the values are parsed again.
				Parameters = new Arguments(ParamsToStrings(parameters)).Params;
			} else Parameters = parameters;
		}

		// Constructor
		public Arguments(string[] Args) {
			Parameters = new StringDictionary();
			// With a split limit of 3, only the prefix and the first separator split.
			// /param3:"Test-:-work" gives "", "param3" and "\"Test-:-work\"". A bare value gives
			// one part, and -param1 gives two.
			Regex Spliter = new Regex(@"^-{1,2}|^/|=|:",
				RegexOptions.IgnoreCase | RegexOptions.Compiled);

			// Strips at most one quote at each end, so '--=nice=--' becomes --=nice=--.
			Regex Remover = new Regex(@"^['""]?(.*?)['""]?$",
				RegexOptions.IgnoreCase | RegexOptions.Compiled);

			string Parameter = null;
			string[] Parts;

			// Valid parameters forms:
			// {-,/,--}param{ ,=,:}((",')value(",'))
			// Examples: 
			// -param1 value1 --param2 /param3:"Test-:-work" 
			//   /param4=happy -param5 '--=nice=--'
			foreach (string Txt in Args) {
				// Look for new parameters (-,/ or --)
				Parts = Spliter.Split(Txt, 3);
				// A waiting parameter takes a token without a leading prefix whole, even if it holds = or :.
				if (Parameter != null && Parts.Length > 1 && Parts[0].Length > 0) Parts = new string[] { Txt };

				switch (Parts.Length) {
				// Found a value (for the last parameter 
				// found (space separator))
				case 1:
					if (Parameter != null) {
						if (!Parameters.ContainsKey(Parameter)) {
							Parts[0] = Remover.Replace(Parts[0], "$1");

							Parameters.Add(Parameter, Parts[0]);
						}
						Parameter = null;
					}
					// else Error: no parameter waiting for a value (skipped)
					break;

				// Found just a parameter
				case 2:
					// The last parameter is still waiting. 
					// With no value, set it to true.
					if (Parameter != null) {
						// A parameter followed directly by another parameter is a flag and gets
						// "true".
						if (!Parameters.ContainsKey(Parameter)) Parameters.Add(Parameter, "true");
					}

					Parameter = Parts[1];
					break;

				// Parameter with value
				case 3:
					// The last parameter is still waiting. 
					// With no value, set it to true.
					if (Parameter != null) {
						if (!Parameters.ContainsKey(Parameter)) Parameters.Add(Parameter, "true");
					}

					Parameter = Parts[1];

					// Remove possible enclosing characters (",')
					if (!Parameters.ContainsKey(Parameter)) {
						Parts[2] = Remover.Replace(Parts[2], "$1");
						Parameters.Add(Parameter, Parts[2]);
					}

					Parameter = null;
					break;
				}
			}
			// In case a parameter is still waiting
			if (Parameter != null) {
				if (!Parameters.ContainsKey(Parameter)) Parameters.Add(Parameter, "true");
			}
		}

		public StringDictionary Params {
			get { return Parameters; }
		}

		// to get parameter by name - if is not in args, return null
		public string this[string Param] {
			get { return (Parameters[Param]); }
		}

		// to get parameter by names - the first existing one is returned
		// if is not in args, return null
		public string this[string[] Params] {
			// Returns the value of the first listed name that is present.
			get {
				for (int i = 0; i < Params.Length; i++) {
					if (Parameters[Params[i]] != null) {
						return (Parameters[Params[i]]);
					}
				}
				return (null);
			}
		}

		public static string[] ParamsToStrings(StringDictionary Params) {
			List<string> list = new List<string>();
			foreach (string key in Params.Keys) {
				if (key.Length > 0) {
					// Keys already starting with - or / are kept, others get a / in front, and
					// empty keys are dropped. For example, key timeout with value 5 gives
					// /timeout=5.
					if ((key[0] == '-') || (key[0] == '/')) list.Add(string.Format("{0}={1}", key, Params[key]));
					else list.Add(string.Format("/{0}={1}", key, Params[key]));
				}
			}
			return list.ToArray();
		}

		// to test exist of parameter by name
		public bool Exist(string Param) {
			if (Parameters[Param] != null) return (true);
			return (false);
		}

		// to test for all by names
		public bool Exist(string[] Params) {
			for (int i = 0; i < Params.Length; i++) {
				if (Parameters[Params[i]] != null) return (true);
			}
			return (false);
		}
	}
}

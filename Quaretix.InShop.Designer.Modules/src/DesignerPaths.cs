/*
 * Holds the directory paths used by the designer as ten plain string properties. Each is backed by
 * its own field, with no validation and no defaults, so every path stays null until the code that
 * builds this object assigns it. Nothing here derives one path from another or checks that a
 * directory exists.
 */
namespace Quaretix.InShop.Designer.Modules {

	#region DesignerPaths

	public class DesignerPaths {

		#region Fields and Properties

		private string applicationRoot;
		public string ApplicationRoot {
			get {
				return applicationRoot;
			}
			set {
				applicationRoot = value;
			}
		}

		private string bin;
		public string Bin {
			get {
				return bin;
			}
			set {
				bin = value;
			}
		}

		private string languages;
		public string Languages {
			get {
				return languages;
			}
			set {
				languages = value;
			}
		}

		private string modules;
		public string Modules {
			get {
				return modules;
			}
			set {
				modules = value;
			}
		}

		private string temp;
		public string Temp {
			get {
				return temp;
			}
			set {
				temp = value;
			}
		}

		private string config;
		public string Config {
			get {
				return config;
			}
			set {
				config = value;
			}
		}

		private string appdata;
		public string Appdata {
			get {
				return appdata;
			}
			set {
				appdata = value;
			}
		}

		private string cache;
		public string Cache {
			get {
				return cache;
			}
			set {
				cache = value;
			}
		}

		private string localUser;
		public string LocalUser {
			get {
				return localUser;
			}
			set {
				localUser = value;
			}
		}

		private string log;
		public string Log {
			get {
				return log;
			}
			set {
				log = value;
			}
		} 
		#endregion
	}

	#endregion

}

namespace PreviewModul.Properties {
	/// <summary>
	/// The module's resources (Properties/Resources.resx).
	/// </summary>
	internal class Resources {

		private static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null))
					resourceMan = new global::System.Resources.ResourceManager("PreviewModul.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static global::System.Globalization.CultureInfo Culture { get; set; }

		/// <summary>
		/// The shop's config file (bin/config/config.xml of the site) that the preview fills in.
		/// </summary>
		internal static string config {
			get { return ResourceManager.GetString("config", Culture); }
		}

		internal static byte[] indexmht {
			get { return (byte[])ResourceManager.GetObject("indexmht", Culture); }
		}

		internal static System.Drawing.Bitmap nahled_obchodu_nadpis {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("nahled_obchodu_nadpis", Culture); }
		}

		internal static byte[] CassiniExplorerSetup {
			get { return (byte[])ResourceManager.GetObject("CassiniExplorerSetup", Culture); }
		}

		internal static byte[] CassiniServer2Setup {
			get { return (byte[])ResourceManager.GetObject("CassiniServer2Setup", Culture); }
		}
	}
}

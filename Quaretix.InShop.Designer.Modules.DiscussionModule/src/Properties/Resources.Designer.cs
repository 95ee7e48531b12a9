namespace DiscussionModule.Properties {
	/// <summary>
	/// The module's images (Properties/Resources.resx; blank placeholders, the originals are not available).
	/// </summary>
	internal class Resources {

		private static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null))
					resourceMan = new global::System.Resources.ResourceManager("DiscussionModule.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static global::System.Globalization.CultureInfo Culture { get; set; }

		internal static System.Drawing.Bitmap diskuze_strom {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("diskuze_strom", Culture); }
		}
	}
}

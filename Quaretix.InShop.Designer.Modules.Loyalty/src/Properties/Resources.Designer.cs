namespace Quaretix.InShop.Designer.Modules.Loyalty.Properties {
	/// <summary>
	/// The module's images (Properties/Resources.resx; blank placeholders, the originals are not available).
	/// </summary>
	internal class Resources {

		private static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null))
					resourceMan = new global::System.Resources.ResourceManager("Quaretix.InShop.Designer.Modules.Loyalty.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static global::System.Globalization.CultureInfo Culture { get; set; }

		private static System.Drawing.Bitmap image(string name) {
			return (System.Drawing.Bitmap)ResourceManager.GetObject(name, Culture);
		}

		internal static System.Drawing.Bitmap Help_16x16 {
			get { return image("Help_16x16"); }
		}

		internal static System.Drawing.Bitmap Help_grey_16x16 {
			get { return image("Help_grey_16x16"); }
		}

		internal static System.Drawing.Bitmap clubcard_gif_32x32 {
			get { return image("clubcard_gif_32x32"); }
		}

		internal static System.Drawing.Bitmap clubcard_gift_24x24 {
			get { return image("clubcard_gift_24x24"); }
		}

		internal static System.Drawing.Bitmap folder {
			get { return image("folder"); }
		}

		internal static System.Drawing.Bitmap refresh_01 {
			get { return image("refresh_01"); }
		}
	}
}

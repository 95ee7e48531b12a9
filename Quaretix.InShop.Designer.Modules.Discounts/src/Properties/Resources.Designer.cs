namespace Quaretix.InShop.Designer.Modules.Discounts.Properties {
	/// <summary>
	/// The module's images (Properties/Resources.resx; blank placeholders, the originals are not available).
	/// </summary>
	internal class Resources {

		private static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null))
					resourceMan = new global::System.Resources.ResourceManager("Quaretix.InShop.Designer.Modules.Discounts.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static global::System.Globalization.CultureInfo Culture { get; set; }

		private static System.Drawing.Bitmap image(string name) {
			return (System.Drawing.Bitmap)ResourceManager.GetObject(name, Culture);
		}

		internal static System.Drawing.Bitmap arrow_down_8x8 {
			get { return image("arrow_down_8x8"); }
		}

		internal static System.Drawing.Bitmap objemove_slevy {
			get { return image("objemove_slevy"); }
		}
	}
}

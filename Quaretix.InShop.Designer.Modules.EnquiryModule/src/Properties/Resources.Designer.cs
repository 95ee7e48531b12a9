namespace Quaretix.InShop.Designer.Modules.EnquiryModule.Properties {
	/// <summary>
	/// The module's images (Properties/Resources.resx; blank placeholders, the originals are not available).
	/// </summary>
	internal class Resources {

		private static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null))
					resourceMan = new global::System.Resources.ResourceManager("Quaretix.InShop.Designer.Modules.EnquiryModule.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static global::System.Globalization.CultureInfo Culture { get; set; }

		private static System.Drawing.Bitmap image(string name) {
			return (System.Drawing.Bitmap)ResourceManager.GetObject(name, Culture);
		}

		internal static System.Drawing.Bitmap anketa_strom {
			get { return image("anketa_strom"); }
		}

		internal static System.Drawing.Bitmap anketa_aktualni {
			get { return image("anketa_aktualni"); }
		}

		internal static System.Drawing.Bitmap anketa_vsechny {
			get { return image("anketa_vsechny"); }
		}

		internal static System.Drawing.Bitmap anketa_obecna_nastaveni {
			get { return image("anketa_obecna_nastaveni"); }
		}

		internal static System.Drawing.Bitmap cube {
			get { return image("cube"); }
		}

		internal static System.Drawing.Bitmap shadow_cube_orange {
			get { return image("shadow_cube_orange"); }
		}

		internal static System.Drawing.Bitmap shadow_cube_red {
			get { return image("shadow_cube_red"); }
		}

		internal static System.Drawing.Bitmap cube_yellow_32 {
			get { return image("cube_yellow_32"); }
		}

		internal static System.Drawing.Bitmap cube_orange_32 {
			get { return image("cube_orange_32"); }
		}

		internal static System.Drawing.Bitmap cube_red_32 {
			get { return image("cube_red_32"); }
		}

		internal static System.Drawing.Icon anketa_obecne_nastaveni {
			get { return (System.Drawing.Icon)ResourceManager.GetObject("anketa_obecne_nastaveni", Culture); }
		}
	}
}

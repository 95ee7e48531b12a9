namespace Quaretix.InShop.Designer.Modules.Properties {
	/// <summary>
	/// The categories module's images (Properties/Resources.resx; blank placeholders, the originals are not available).
	/// </summary>
	internal class Resources {

		private static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null))
					resourceMan = new global::System.Resources.ResourceManager("Quaretix.InShop.Designer.Modules.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static global::System.Globalization.CultureInfo Culture { get; set; }

		private static System.Drawing.Bitmap image(string name) {
			return (System.Drawing.Bitmap)ResourceManager.GetObject(name, Culture);
		}

		internal static System.Drawing.Bitmap category_root {
			get { return image("category_root"); }
		}

		internal static System.Drawing.Bitmap cube {
			get { return image("cube"); }
		}

		internal static System.Drawing.Bitmap cube_bw {
			get { return image("cube_bw"); }
		}

		internal static System.Drawing.Bitmap cube_orange_32 {
			get { return image("cube_orange_32"); }
		}

		internal static System.Drawing.Bitmap cube_red_32 {
			get { return image("cube_red_32"); }
		}

		internal static System.Drawing.Bitmap flag_blue_2 {
			get { return image("flag_blue_2"); }
		}

		internal static System.Drawing.Bitmap flag_gray {
			get { return image("flag_gray"); }
		}

		internal static System.Drawing.Bitmap folder {
			get { return image("folder"); }
		}

		internal static System.Drawing.Bitmap folder_32 {
			get { return image("folder_32"); }
		}

		internal static System.Drawing.Bitmap folder_blue {
			get { return image("folder_blue"); }
		}

		internal static System.Drawing.Bitmap folder_blue_32 {
			get { return image("folder_blue_32"); }
		}

		internal static System.Drawing.Bitmap folder_bw {
			get { return image("folder_bw"); }
		}

		internal static System.Drawing.Bitmap folder_red {
			get { return image("folder_red"); }
		}

		internal static System.Drawing.Bitmap folder_red_32 {
			get { return image("folder_red_32"); }
		}

		internal static System.Drawing.Bitmap shadow_cube_orange {
			get { return image("shadow_cube_orange"); }
		}

		internal static System.Drawing.Bitmap shadow_cube_red {
			get { return image("shadow_cube_red"); }
		}

		internal static System.Drawing.Bitmap smazat_prazdne_kategorie {
			get { return image("smazat_prazdne_kategorie"); }
		}

		internal static System.Drawing.Bitmap zobacek_down {
			get { return image("zobacek_down"); }
		}

		internal static System.Drawing.Bitmap zobacek_right {
			get { return image("zobacek_right"); }
		}

		internal static System.Drawing.Icon edit_sort_az {
			get { return (System.Drawing.Icon)ResourceManager.GetObject("edit_sort_az", Culture); }
		}
	}
}

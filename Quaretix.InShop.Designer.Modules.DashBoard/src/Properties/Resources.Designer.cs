namespace Quaretix.InShop.Designer.Modules.DashBoard.Properties {
	/// <summary>
	/// The module's images (Properties/Resources.resx; blank placeholders, the originals are not available).
	/// </summary>
	internal class Resources {

		private static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null))
					resourceMan = new global::System.Resources.ResourceManager("Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static global::System.Globalization.CultureInfo Culture { get; set; }

		private static System.Drawing.Bitmap image(string name) {
			return (System.Drawing.Bitmap)ResourceManager.GetObject(name, Culture);
		}

		internal static System.Drawing.Bitmap Error {
			get { return image("Error"); }
		}

		internal static System.Drawing.Bitmap Filter2HS {
			get { return image("Filter2HS"); }
		}

		internal static System.Drawing.Bitmap Info {
			get { return image("Info"); }
		}

		internal static System.Drawing.Bitmap List_BulletsHS {
			get { return image("List_BulletsHS"); }
		}

		internal static System.Drawing.Bitmap ManagerIconBackground {
			get { return image("ManagerIconBackground"); }
		}

		internal static System.Drawing.Bitmap Search {
			get { return image("Search"); }
		}

		internal static System.Drawing.Bitmap Warning {
			get { return image("Warning"); }
		}

		internal static System.Drawing.Bitmap Warning_48x48 {
			get { return image("Warning_48x48"); }
		}

		internal static System.Drawing.Bitmap _add {
			get { return image("_add"); }
		}

		internal static System.Drawing.Bitmap accept {
			get { return image("accept"); }
		}

		internal static System.Drawing.Bitmap cart_on_globe_48x48 {
			get { return image("cart_on_globe_48x48"); }
		}

		internal static System.Drawing.Bitmap catalog_on_globe_48x48 {
			get { return image("catalog_on_globe_48x48"); }
		}

		internal static System.Drawing.Bitmap exclamation {
			get { return image("exclamation"); }
		}

		internal static System.Drawing.Bitmap globe_32x32 {
			get { return image("globe_32x32"); }
		}

		internal static System.Drawing.Bitmap globe_gray_36x36 {
			get { return image("globe_gray_36x36"); }
		}

		internal static System.Drawing.Bitmap globe_search_24x24 {
			get { return image("globe_search_24x24"); }
		}

		internal static System.Drawing.Bitmap home_16x16 {
			get { return image("home_16x16"); }
		}

		internal static System.Drawing.Bitmap inprogress_16x16_blue {
			get { return image("inprogress_16x16_blue"); }
		}

		internal static System.Drawing.Bitmap kostka_half_gray {
			get { return image("kostka_half_gray"); }
		}

		internal static System.Drawing.Bitmap lock_insecure {
			get { return image("lock_insecure"); }
		}

		internal static System.Drawing.Bitmap lock_locked_small {
			get { return image("lock_locked_small"); }
		}

		internal static System.Drawing.Bitmap lock_locked_small_green {
			get { return image("lock_locked_small_green"); }
		}

		internal static System.Drawing.Bitmap lock_locked_small_red {
			get { return image("lock_locked_small_red"); }
		}

		internal static System.Drawing.Bitmap lock_locked_small_red_cross {
			get { return image("lock_locked_small_red_cross"); }
		}

		internal static System.Drawing.Bitmap lock_locked_small_yellow_warning {
			get { return image("lock_locked_small_yellow_warning"); }
		}

		internal static System.Drawing.Bitmap lock_unlocked_small {
			get { return image("lock_unlocked_small"); }
		}

		internal static System.Drawing.Bitmap nezarazeny_vyrobek01 {
			get { return image("nezarazeny_vyrobek01"); }
		}

		internal static System.Drawing.Bitmap ok_green_16x16 {
			get { return image("ok_green_16x16"); }
		}

		internal static System.Drawing.Bitmap ok_orange_16x16 {
			get { return image("ok_orange_16x16"); }
		}

		internal static System.Drawing.Bitmap progress_circle_anim {
			get { return image("progress_circle_anim"); }
		}

		internal static System.Drawing.Bitmap pruvodce32 {
			get { return image("pruvodce32"); }
		}

		internal static System.Drawing.Bitmap red_cross {
			get { return image("red_cross"); }
		}

		internal static System.Drawing.Bitmap status_ready {
			get { return image("status_ready"); }
		}

		internal static System.Drawing.Bitmap status_unknown {
			get { return image("status_unknown"); }
		}

		internal static System.Drawing.Bitmap status_yellow {
			get { return image("status_yellow"); }
		}

		internal static System.Drawing.Bitmap time {
			get { return image("time"); }
		}

		internal static System.Drawing.Bitmap time_add {
			get { return image("time_add"); }
		}

		internal static System.Drawing.Bitmap time_clock {
			get { return image("time_clock"); }
		}

		internal static System.Drawing.Bitmap time_clock_gray {
			get { return image("time_clock_gray"); }
		}

		internal static System.Drawing.Bitmap time_warning {
			get { return image("time_warning"); }
		}
	}
}

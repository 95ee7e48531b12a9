/*
 * Holds module-wide settings: the manager name, log file names and size limit, a default logging
 * priority, negative IDs used as markers for unknown or special parent, department and subdivision
 * cases, and level type codes 1 to 4.
 */
namespace Quaretix.InShop.Modules.FriendlyURL {
	public static class Constants {
  	public static string FRIENDLY_URL_MANAGER = "FriendlyURLManager";
		public static string LOG_FILENAME = @"C:\NativeURL.txt";
		public static int LOGGING_PRIORITY = 5;

		public static int UNKNOWN_PARENT_ID = -3;
		public static int DEFAULT_ALLLEVELSPARENT_ID = -4;
		public static int UNKNOWN_DEPARTMENT_ID = -5;
		public static int UNKNOWN_SUBDIVISION_ID = -6;
		public static int ALLLEVELS_PARENT_ID = -7;
		public static int DEPARTMENTS_PARENT_ID = -1000; //Pouzij SectionIDS.DEPARTMENTS

		/// <summary>
		/// Only the level type codes are const; the other members are mutable static fields that
		/// any code can reassign at run time.
		/// </summary>
		public const short LEVEL_TYPE_ALL_STORE = 4;
		public const short LEVEL_TYPE_DEPARTMENT = 3;
		public const short LEVEL_TYPE_SUBDIVISION = 2;
		public const short LEVEL_TYPE_NORMAL = 1;

		public static string DEBUG_LOG_FILE = "FriendlyURL.log";
		public static int MAX_LOG_SIZE = 20000000;
		
		public static string ACTIONS_FILE = "FriendlyURLActions_cfg.xml";
	}		
}

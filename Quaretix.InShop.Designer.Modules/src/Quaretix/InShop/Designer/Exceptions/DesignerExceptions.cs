/*
 * Two exception types for designer problems: one reports a missing configuration file, the other
 * carries a message about a failed rights elevation.
 */
using System;

namespace Quaretix.InShop.Designer.Exceptions {

	#region EConfigFileNoExists

	public class EConfigFileNoExists : Exception {

		#region private fields

		private string configFileName;

		#endregion

		/// <summary>
		/// The text is built on each read from the stored file name instead of being passed to the
		/// base constructor, so it always names the file given here.
		/// </summary>
		public override string Message {
			get {
				return string.Format("Konfigurační soubor '{0}' neexistuje!\r\nAplikace jej ovšem vyžaduje ke svému běhu.", configFileName);
			}
		}

		public EConfigFileNoExists(string configFileName) {
			this.configFileName = configFileName;
		}
	}

	#endregion

	#region ERightsElevationException

	public class ERightsElevationException : Exception {

		public ERightsElevationException(string message)
			: base(message) {
		}

	}

	#endregion
}

using System;
using System.IO;
using System.Text;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks {

	#region ProtocolSender

	/// <summary>
	/// Protokol chyb a udalosti Designeru: vyjimky (i vnorene) a hlaseni se zapisuji do ladiciho logu
	/// infrastruktury (DesignerDebug.log v adresari logu), bez infrastruktury do Protocol.log v docasnem adresari.
	/// Zapis nikdy nevyhodi vyjimku, aby nezastavil obsluhu chyby, ktera jej vola.
	/// </summary>
	public class ProtocolSender : Quaretix.InShop.Misc.Logging.ILogger {

		private static readonly ProtocolSender instance = new ProtocolSender();
		private readonly DebugLogger fallbackLogger = new DebugLogger(Path.Combine(Path.Combine(Path.GetTempPath(), "InShopDesigner"), "Protocol.log"));

		private ProtocolSender() {
		}

		public static ProtocolSender Instance {
			get {
				return instance;
			}
		}

		public void LogException(Exception exception) {
			LogException(exception, null, null);
		}

		public void LogException(Exception exception, DesignerInfrastructure infrastructure) {
			LogException(exception, infrastructure, null);
		}

		/// <param name="message">doplnujici informace volajiciho (stav, parametry)</param>
		public void LogException(Exception exception, DesignerInfrastructure infrastructure, string message) {
			StringBuilder sb = new StringBuilder("EXCEPTION");
			if (!string.IsNullOrEmpty(message)) sb.Append(" (").Append(message).Append(")");
			for (Exception e = exception; e != null; e = e.InnerException)
				sb.AppendLine().Append(e.GetType().FullName).Append(": ").Append(e.Message).AppendLine().Append(e.StackTrace);
			write(sb.ToString(), infrastructure);
		}

		public void LogEvent(string message) {
			LogEvent(message, null);
		}

		#region ILogger (zapis chyb komponent, ktere dostanou protokol jako ILogger, napr. vymena dat)
		public void Write(string text) {
			LogEvent(text, null);
		}

		public void Write(string functionName, Exception ex) {
			LogException(ex, null, functionName);
		}

		public void Write(Exception ex) {
			LogException(ex, null, null);
		}

		public void LogException(Exception ex, string note) {
			LogException(ex, null, note);
		}
		#endregion

		public void LogEvent(string message, DesignerInfrastructure infrastructure) {
			write("EVENT " + message, infrastructure);
		}

		private void write(string text, DesignerInfrastructure infrastructure) {
			try {
				DebugLogger logger = infrastructure != null && infrastructure.DebugLogger != null ? infrastructure.DebugLogger : fallbackLogger;
				logger.Write(text);
			} catch (Exception) {
				// protokol je jen doplnek, jeho chyba se nesmi sirit dal
			}
		}
	}

	#endregion
}

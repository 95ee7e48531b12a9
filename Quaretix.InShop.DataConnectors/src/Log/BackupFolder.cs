using System.Linq;

namespace Quaretix.InShop.DataConnectors.Log
{
	/// <summary>
	/// Subfolder of the backup into which a file is copied; StyleSheet and Miscellaneously hold
	/// stylesheets and other files.
	/// </summary>
	public enum BackupFolder
	{
		StyleSheet,

		/// <summary>
		/// source xml file from inshop
		/// </summary>
		SourceFiles,

		/// <summary>
		/// file send to external program, file transformed form inshop, file request by external program
		/// </summary>
		TargetFiles,

		Miscellaneously,

		/// <summary>
		/// exchange configuration of the shop generated for the run (connector modules' ViewRunning)
		/// </summary>
		Data,

		/// <summary>
		/// exchange configuration of the shop generated for an export run (Money S5 module)
		/// </summary>
		Export,

		/// <summary>
		/// the exchange protocol of the run, packed with the log folder for the support (ActionResult)
		/// </summary>
		Zip,

		/// <summary>
		/// exchange configuration of the shop generated for the run (external shop module's ViewRunning)
		/// </summary>
		System
	}
}

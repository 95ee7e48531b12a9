using System.Windows.Forms;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Designer.Languages;

#pragma warning disable 1591 // disable warnings about lack of XML comments for public members

namespace Quaretix.InShop.Modules.Scheduler.Service
{
	/// <summary>
	/// With debugrun=1 the SchedulerService constructor runs the whole main loop itself, so
	/// ServiceBase.Run is reached only after that loop returns.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main(string[] args)
		{
			// spusti jen zakladni ServiceBase, ta uz si sama poradi
			System.ServiceProcess.ServiceBase.Run(new SchedulerService(args));
		}

	}
}

using System.Diagnostics;
using System.IO;
using Xunit;

namespace Quaretix.InShop.Modules.Scheduler.Installer.Tests
{
	public class InstallerTests
	{
		private static readonly string Bin = Path.GetDirectoryName(typeof(InstallerTests).Assembly.Location);

		private static int Run(string arguments)
		{
			return Run(Path.Combine(Bin, "InshopSchedulerInstaller.exe"), arguments);
		}

		private static int Run(string installer, string arguments)
		{
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + installer + "\" " + arguments) { UseShellExecute = false };
			using (Process process = Process.Start(info))
			{
				Assert.True(process.WaitForExit(60000));
				return process.ExitCode;
			}
		}

		[Fact]
		public void ServiceStateRequiredAnswersZeroWhereNoServiceIsInstalled()
		{
			Assert.Equal((int)ReturnNumber.ServiceNotInstalled, Run("/ServiceStateRequired"));
		}

		[Fact]
		public void ServiceStateRequiredAnswersAUserWithoutAdministratorRightsToo()
		{
			// the service laid out beside the installer, stopped, asked by nobody (not in the group root: no administrator), who
			// keeps the right to read the checkout wherever it lies
			string installer = Path.Combine(Bin, "Scheduler", "bin", "bin", "InshopSchedulerInstaller.exe");
			ProcessStartInfo info = new ProcessStartInfo("setpriv", "--reuid=nobody --regid=nogroup --clear-groups --inh-caps=+dac_override --ambient-caps=+dac_override mono \"" + installer + "\" /ServiceStateRequired") { UseShellExecute = false };
			using (Process process = Process.Start(info))
			{
				Assert.True(process.WaitForExit(60000));
				Assert.Equal((int)ReturnNumber.ServiceInstalledAndStopes, process.ExitCode);
			}
		}

		[Fact]
		public void StartThenStopStartsAndEndsTheServiceLaidOutBesideTheInstaller()
		{
			// the scheduler's bin folder as the build lays it out, in an application root serving no shop yet
			string root = Path.Combine(Bin, "Scheduler", "bin");
			Directory.CreateDirectory(Path.Combine(root, "Config"));
			File.WriteAllText(Path.Combine(root, "Config", "config.xml"), "<Config><Section Name=\"Shop.DatabaseLayer.Config\"><Value Key=\"CSCount\">0</Value></Section></Config>");
			string installer = Path.Combine(root, "bin", "InshopSchedulerInstaller.exe");
			Assert.Equal((int)ReturnNumber.ServiceInstalledAndStopes, Run(installer, "/ServiceStateRequired"));

			try
			{
				Assert.Equal((int)ReturnNumber.Ok, Run(installer, "/Silent /DoAction=Start"));
				Assert.Equal((int)ReturnNumber.ServiceInstalledAndStarted, Run(installer, "/ServiceStateRequired"));
				Assert.Equal((int)ReturnNumber.Ok, Run(installer, "/Silent /DoAction=Stop"));
				Assert.Equal((int)ReturnNumber.ServiceInstalledAndStopes, Run(installer, "/ServiceStateRequired"));
			}
			finally
			{
				// a service left running stops (nothing is done to a stopped one)
				Run(installer, "/Silent /DoAction=Stop");
			}
		}
	}
}

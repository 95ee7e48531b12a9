using System.Diagnostics;
using System.IO;
using Xunit;

namespace Quaretix.InShop.Modules.Scheduler.Installer.Tests
{
	public class InstallerTests
	{
		private static int Run(string arguments)
		{
			string installer = Path.Combine(Path.GetDirectoryName(typeof(InstallerTests).Assembly.Location), "InshopSchedulerInstaller.exe");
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
	}
}

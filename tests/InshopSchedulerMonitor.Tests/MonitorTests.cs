using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Quaretix.InShop.Modules.Scheduler.Service.Tests
{
	public class MonitorTests
	{
		private static readonly string Monitor = Path.Combine(Path.GetDirectoryName(typeof(MonitorTests).Assembly.Location), "InshopSchedulerMonitor.exe");

		[Fact]
		public void WithoutTwoArgumentsItShowsItsWindowTellingTheServiceIsNotRunning()
		{
			Form window = null;
			string status = null;
			Thread ui = new Thread(() => typeof(SchedulerMonitorForm).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
			ui.SetApartmentState(ApartmentState.STA);
			ui.IsBackground = true;
			ui.Start();
			// the status label shows once the window has asked for the service
			for (int i = 0; i < 300 && status == null; i++)
			{
				Thread.Sleep(100);
				window = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form is SchedulerMonitorForm && form.Visible);
				if (window != null)
					window.Invoke(new MethodInvoker(() => status = window.Controls.OfType<Label>().SingleOrDefault(label => label.Visible)?.Text));
			}
			Assert.NotNull(window);
			window.Invoke(new MethodInvoker(Application.ExitThread));
			Assert.True(ui.Join(30000));
			Assert.Equal("InShop plánovač úloh", window.Text);
			// no scheduler service runs here: the window says so instead of showing shops
			Assert.StartsWith("Služba plánovače neběží.", status);
		}

		[Fact]
		public void AnUnknownActionEndsWithMinusThree()
		{
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Monitor + "\" pause InShopScheduler") { UseShellExecute = false };
			using (Process process = Process.Start(info))
			{
				Assert.True(process.WaitForExit(60000));
				// the exit code -3 as the operating system keeps it (one byte)
				Assert.Equal(unchecked((byte)-3), process.ExitCode);
			}
		}
	}
}

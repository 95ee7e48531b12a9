using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Tests;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.Tests;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Scheduler.Tests
{
	/// <summary>
	/// The scheduler module (070) with the Designer's client of the service (016) against the scheduler service
	/// running under mono-service on the Designer's shop.
	/// </summary>
	[Collection("Designer")]
	public class SchedulerServiceClientTests : IClassFixture<SchedulerServiceHost>
	{
		private readonly DesignerFixture designer;
		private readonly SchedulerServiceHost service;

		public SchedulerServiceClientTests(DesignerFixture designer, SchedulerServiceHost service)
		{
			this.designer = designer;
			this.service = service;
		}

		[Fact]
		public void CancelOfTheTaskDetailStopsTheTaskRunningInTheService()
		{
			ScheduledTask task = new ScheduledTask(designer.Infrastructure.BusinessCore);
			task.Name = "wait until cancelled";
			task.TaskIdent = "TestTask";
			task.TaskBase.Str1 = "wait";
			TaskTiming timing = new TaskTiming(designer.Infrastructure.BusinessCore);
			timing.TimingType = TimingTypeEnum.OnceOnly;
			timing.BaseDateTime = DateTime.Now.AddMinutes(-1);
			task.TaskTiming = timing;
			task.Save();
			service.CreateServiceAccount(designer.Infrastructure.BusinessCore);
			service.Start(designer.Infrastructure.DbEngine.ConnectionString);
			service.WaitFor(designer.Infrastructure.BusinessCore, task.IDScheduledTask, TaskStateEnum.EXECUTING);

			// the client's channel, as the Designer has SchedulerClient.config beside itself; the client polls the service
			// manager's answer (stubs/SchedulerServiceManager) until it says the service runs, then connects to it
			RemotingConfiguration.Configure(Path.Combine(Path.GetDirectoryName(typeof(TaskServiceController).Assembly.Location), "SchedulerClient.config"), false);
			TaskServiceController controller = SchedulerModuleTests.Controller(designer);
			DateTime connected = DateTime.Now.AddSeconds(60);
			while (controller.ServiceStatus != ServiceStatusEnum.OK && DateTime.Now < connected)
				Application.DoEvents();
			Assert.True(controller.ServiceStatus == ServiceStatusEnum.OK, controller.ServiceStatus + " " + controller.LastError);

			// the module shown anew subscribes to the task progress, which the connected client relays from the service
			designer.Manager.DisposeModuleInstance(SchedulerModuleTests.SchedulerId);
			ModuleControl control = SchedulerModuleTests.ShownModule(designer);
			Assert.True(control.CodeBook.SelectItem(task.IDScheduledTask));
			Assert.Equal("wait until cancelled", SchedulerModuleTests.Find<TextBox>(control, "tbScheduledTaskName").Text);
			// the detail's progress panel with the cancel button shows up with the task's progress
			Button cancel = SchedulerModuleTests.Find<Button>(control, "btnCancelTask");
			DateTime end = DateTime.Now.AddSeconds(30);
			while (!cancel.Visible && DateTime.Now < end)
				Application.DoEvents();
			Assert.True(cancel.Visible);

			// the detail asks before it cancels: a timer answers Yes
			Timer answer = new Timer { Interval = 50 };
			answer.Tick += (sender, e) =>
			{
				Form question = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
				if (question == null)
					return;
				answer.Dispose();
				question.DialogResult = DialogResult.Yes;
			};
			answer.Start();
			// without the activation of the paid scheduler service (the vendor's restriction server, which refuses here) the
			// module's content stays disabled; the button is clicked as it is once the service is activated
			Assert.False(control.Controls.Find("pModuleContent", false).Single().Enabled);
			typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cancel, new object[] { EventArgs.Empty });

			ScheduledTaskRun run = service.WaitFor(designer.Infrastructure.BusinessCore, task.IDScheduledTask, TaskStateEnum.FINISHED).LastRun;
			Assert.Equal(TaskRunResultEnum.CANCELLED, run.TaskResult);
			Assert.Equal("stopped", run.LastErrorDesc);
		}
	}
}

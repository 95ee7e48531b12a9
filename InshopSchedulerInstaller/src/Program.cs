/*
 * Reads the command-line settings, samples the service state, then takes exactly one path and
 * returns its value as the exit code. The codes are 100 after opening help; 11, 10 or 0 for a
 * state query; the elevated child's code when not an administrator; the action result in silent
 * mode; or the wizard's result, with 101 when the wizard is not confirmed.
 */
using Quaretix.InShop.Modules.Scheduler.Installer.Designer;
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using Quaretix.InShop.Modules.Scheduler.Installer.Properties;

namespace Quaretix.InShop.Modules.Scheduler.Installer {
	static class Program {
		[STAThread]
		static int Main() {
			var settings = new Settings();
			settings.InitFromCommandLine();
			settings.InitActualServiceState();

			if (settings.Help) {
				string helpfile = "HelpSchedulerInstaller.txt";
				if (!File.Exists(helpfile)) {
					File.WriteAllText(helpfile, Resources.help);
				}
				Process.Start("notepad.exe", helpfile);
				return 100;
			} else if (settings.ServiceStateRequired) {
				if (settings.ServiceInstalled) {
					if (settings.ServiceRunning) return 11;
					else return 10;
				} else return 00;
			} else if (!settings.AdministratorPrivilege) {
				return (int)SystemManipulate.RestartWithAdmin(settings.getStringCmdAtributtes());
			} else if (settings.SilentMode) {
				string err;
				return (int)DoAction.Action(settings, out err);
			} else {
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				var wiz = new Wizard(settings, new Designer.WizardPages.PageType[] { Designer.WizardPages.PageType.All });
				Application.Run(wiz);

				if (wiz.DialogResult == DialogResult.OK) {
					return (int)wiz.ReturnNumber;
				} else {
					return 101;
				}
			}
		}
	}
}

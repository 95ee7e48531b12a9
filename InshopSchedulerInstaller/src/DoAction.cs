/*
 * Runs one service action chosen by Settings: install, uninstall, start, stop or restart. It can
 * run inline through the static Action, or on a BackgroundWorker that the constructor starts. The
 * worker stores the outcome in fields that the caller's completion handler reads through
 * ReturnNumber and ReturnErr. Action checks the current service state first and returns a Skipped
 * result instead of calling ServiceManipulate when nothing needs doing.
 */
using Quaretix.InShop.Modules.Scheduler.Installer.Designer;
using Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages;
using System;
using System.Configuration.Install;
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Modules.Scheduler.Installer.Properties;

namespace Quaretix.InShop.Modules.Scheduler.Installer {
	public class DoAction {
		private BackgroundWorker _worker;
		/// <summary>
		/// Stays Canceled until DoWork assigns the result, so reading it before the worker
		/// completes gives Canceled.
		/// </summary>
		private ReturnNumber _return = ReturnNumber.Canceled;                // default return
		private string _returnErr = string.Empty;

		/// <summary>
		/// The work starts inside the constructor, and the caller's handler is attached before
		/// RunWorkerAsync, so the completion cannot be missed.
		/// </summary>
		public DoAction(Settings settings, RunWorkerCompletedEventHandler rwceh) {
			_worker = new BackgroundWorker();
			_worker.DoWork += DoWork;
			_worker.RunWorkerCompleted += rwceh;
			_worker.RunWorkerAsync(settings);
		}

		public ReturnNumber ReturnNumber {
			get { return _return; }
		}

		public string ReturnErr {
			get { return _returnErr; }
		}

		private void DoWork(object sender, DoWorkEventArgs e) {
			// Parallel Run
			_return = Action((Settings)e.Argument, out _returnErr);
		}

		public static ReturnNumber Action(Settings settings, out string err) {
			err = string.Empty;
			if (settings.ActionInstall) {
				if (!settings.ServiceInstalled) {
					if (string.IsNullOrEmpty(settings.AccountName)) {
						// With no account name, the install shows only the account page in its own
						// message loop. Any result other than OK returns Canceled before anything
						// is installed.
						var wiz = new Wizard(settings, new PageType[] { PageType.Account });
						wiz.CloseAtNonexistentPage = true;
						System.Windows.Forms.Application.Run(wiz);
						if (wiz.DialogResult != DialogResult.OK) return ReturnNumber.Canceled;
					}

					if (string.IsNullOrEmpty(settings.ServicePath))
						settings.ServicePath = WizardPageFileName.getServicePath();

					// The settings are turned into /Name="value" arguments for the assembly
					// installer, so the installer run from the service file receives the same
					// values.
					if (ServiceManipulate.Install(settings.ServicePath, settings.getCmdAtributtes(), out err)) return ReturnNumber.Ok; else return ReturnNumber.Exception;
				} else return ReturnNumber.Skipped_AllDone;
			} else if (settings.ActionStart) {
				if (settings.ServiceInstalled) {
					if (settings.ServiceRunning) return ReturnNumber.Skipped_AllDone;
					else {
						if (ServiceManipulate.Start(settings.ServiceName, settings.ServiceTimeout, out err)) return ReturnNumber.Ok; else return ReturnNumber.Exception;
					}
				} else return ReturnNumber.Skipped_ServiceNotInstalled;
			} else if (settings.ActionStop) {
				if (settings.ServiceInstalled) {
					if (!settings.ServiceRunning) return ReturnNumber.Skipped_AllDone;
					else {
						if (ServiceManipulate.Stop(settings.ServiceName, settings.ServiceTimeout, out err)) return ReturnNumber.Ok; else return ReturnNumber.Exception;
					}
				} else return ReturnNumber.Skipped_ServiceNotInstalled;
			} else if (settings.ActionRestart) {
				if (settings.ServiceInstalled) {
					// Stop runs only when the service is running. The Start outcome is assigned
					// after it, and that is the value returned.
					ReturnNumber r = ReturnNumber.Unknown;
					if (settings.ServiceRunning) {
						if (ServiceManipulate.Stop(settings.ServiceName, settings.ServiceTimeout, out err)) r = ReturnNumber.Ok; else r = ReturnNumber.Exception;
					}
					System.Threading.Thread.Sleep(100);
					if (ServiceManipulate.Start(settings.ServiceName, settings.ServiceTimeout, out err)) r = ReturnNumber.Ok; else r = ReturnNumber.Exception;
					return r;
				} else return ReturnNumber.Skipped_ServiceNotInstalled;
			} else if (settings.ActionUnInstall) {
				if (settings.ServiceInstalled) {
					if (string.IsNullOrEmpty(settings.ServicePath))
						settings.ServicePath = WizardPageFileName.getServicePath();

					if (ServiceManipulate.UnInstall(settings.ServicePath, settings.getCmdAtributtes(), out err)) return ReturnNumber.Ok; else return ReturnNumber.Exception;
				} else return ReturnNumber.Skipped_AllDone;
			} else return ReturnNumber.Skipped_AllDone;
		}
	}
}

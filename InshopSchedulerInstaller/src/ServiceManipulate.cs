/*
 * Wraps ServiceController and AssemblyInstaller to query, start, stop, restart, install and
 * uninstall a Windows service by name or by file. Restart lets errors propagate. The other methods
 * catch failures and return false; Start, Stop and the install pair also return error text through
 * an out parameter.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Quaretix.InShop.Modules.Scheduler.Installer {
	public class ServiceManipulate {

		public static bool Exist(string serviceName) {
			ServiceController sc = new ServiceController(serviceName);

			try {
				// Reading DisplayName makes the controller look the service up. A missing service
				// throws, which is reported as not installed.
				string s = sc.DisplayName;
			} catch {
				return false;
			}

			return true;
		}

		public static bool Running(string serviceName) {
			ServiceController sc = new ServiceController(serviceName);

			try {
				// StartPending counts as running, so callers treat a service that is still
				// starting as already running.
				if (sc.Status == ServiceControllerStatus.Running || sc.Status == ServiceControllerStatus.StartPending) return true;
			} catch {
				return false;
			}

			return false;
		}

		public static bool Start(string serviceName, int timeoutMilliseconds, out string err) {
			err = string.Empty;
			ServiceController service = new ServiceController(serviceName);

			try {
				TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);

				service.Start();
				// WaitForStatus throws on timeout, so a service that does not reach Running in
				// time is reported as false, with the full exception text in err.
				service.WaitForStatus(ServiceControllerStatus.Running, timeout);
				return true;
			} catch (Exception e) {
				err = e.ToString();
				return false;
			}
		}

		public static bool Stop(string serviceName, int timeoutMilliseconds, out string err) {
			err = string.Empty;
			ServiceController service = new ServiceController(serviceName);

			try {
				TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);

				service.Stop();
				service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
				return true;
			} catch (Exception e) {
				err = e.ToString();
				return false;
			}
		}

		public static void Restart(string serviceName, int timeoutMilliseconds) {
			ServiceController service = new ServiceController(serviceName);

			try {
				int millisec1 = Environment.TickCount;
				TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);

				if (service.Status != ServiceControllerStatus.Stopped && service.Status != ServiceControllerStatus.StopPending) service.Stop();
				service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);

				// count the rest of the timeout
				int millisec2 = Environment.TickCount;
				// The start gets only what remains of the shared timeout. For example, with 120000
				// ms and a stop that took 30000 ms, the start waits at most 90000 ms.
				timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds - (millisec2 - millisec1));

				service.Start();
				service.WaitForStatus(ServiceControllerStatus.Running, timeout);

			} catch {
				throw;
			}
		}

		public static bool Install(string serviceFileName, string[] arguments, out string err) {
			return Installer(false, serviceFileName, arguments, out err);
		}

		public static bool UnInstall(string serviceFileName, string[] arguments, out string err) {
			return Installer(true, serviceFileName, arguments, out err);
		}

		private static bool Installer(bool undo, string serviceFileName, string[] arguments, out string err) {
			err = string.Empty;
			try {
				using (AssemblyInstaller installer = new AssemblyInstaller(serviceFileName, arguments)) {
					installer.UseNewContext = true;
					// The same dictionary is passed to Install, Commit and Rollback, so each step
					// sees what the earlier ones recorded.
					IDictionary stateSaver = new Hashtable();
					try {
						if (undo) {
							installer.Uninstall(stateSaver);
						} else {
							installer.Install(stateSaver);
							installer.Commit(stateSaver);
						}
					} catch (Exception ex) {
						// Only an install is rolled back. A rollback failure adds its message to
						// err first, and the outer catch then appends the message of the original
						// failure.
						if (!undo) {
							try {
								installer.Rollback(stateSaver);
							} catch (Exception e) {
								err += e.Message;
							}
						}
						throw ex;
					}
					return true;
				}
			} catch (Exception e) {
				err += e.Message;
				return false;
			}
		}
	}
}

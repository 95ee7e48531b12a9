/*
 * Checks whether the process holds administrator rights, relaunches the executable elevated when
 * needed, and verifies domain account credentials through the Win32 LogonUser call. TestAccount
 * splits a domain\login name with GetDomain and GetLogin and rejects local accounts before any
 * logon attempt. It reports a failed logon as the system text for the Win32 error code.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;
using System.ComponentModel;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Modules.Scheduler.Installer {
	public class SystemManipulate {
		// http://msdn.microsoft.com/en-us/library/windows/desktop/aa378184(v=vs.85).aspx
		// Logon types
		const int LOGON32_LOGON_INTERACTIVE = 2;
		const int LOGON32_PROVIDER_DEFAULT = 0;

		[DllImport("advapi32.dll", SetLastError = true)]
		public static extern bool LogonUser(string lpszUsername, string lpszDomain,
			string lpszPassword, int dwLogonType, int dwLogonProvider, out IntPtr phToken);

		public static bool AdministratorPrivilege() {
			try {
				var identity = WindowsIdentity.GetCurrent();
				WindowsPrincipal principal = new WindowsPrincipal(identity);

				// Under UAC, a token that is not elevated reports false here, which sends Program
				// down the RestartWithAdmin path.
				return principal.IsInRole(WindowsBuiltInRole.Administrator);
			} catch {
				return false;
			}
		}

		public static ReturnNumber RestartWithAdmin(string arguments) {
			ProcessStartInfo start = new ProcessStartInfo();
			start.UseShellExecute = true;
			start.WorkingDirectory = Environment.CurrentDirectory;
			start.FileName = Application.ExecutablePath;
			// The runas verb with shell execute asks for elevation. The child's exit code becomes
			// this process's result, and a declined prompt surfaces as Win32Exception.
			start.Verb = "runas";
			start.Arguments = arguments;
			try {
				Process p = Process.Start(start);
				p.WaitForExit();
				return (ReturnNumber)p.ExitCode;
			} catch (Win32Exception) {
				return ReturnNumber.Exception;
			}
		}

		private static string GetDomain(string domainAndName) {
			int i = domainAndName.IndexOf("\\");
			return i > -1 ? domainAndName.Substring(0, i) : string.Empty;
		}

		private static string GetLogin(string domainAndName) {
			int i = domainAndName.IndexOf("\\");
			return i > -1 ? domainAndName.Substring(i+1, domainAndName.Length - i - 1) : string.Empty;
		}

		// Verifies the credentials of a domain account given as domain\login
		public static bool TestAccount(string domainAndName, string password, LanguageManager lm, out string errText) {
			errText = string.Empty;

			// for localhost
			string domain = GetDomain(domainAndName);
			// The domain comparison ignores case, so "LOCALHOST" is rejected too. With a null lm,
			// the early rejections return false with empty text.
			if (string.IsNullOrEmpty(domain) || domain.ToLower() == "local" || domain.ToLower() == "localhost") {
				if (lm != null) errText = lm.GetString(4609);   // local users are not suitable to run the service
				return false;
			}

			string login = GetLogin(domainAndName);
			if (string.IsNullOrEmpty(login)) {
				if (lm != null) errText = lm.GetString(4610);   // Bad user name
				return false;
			}

			IntPtr handle = IntPtr.Zero;
			bool b = LogonUser(login, domain, password, LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, out handle);
			if (!b) {
				int errCode = Marshal.GetLastWin32Error();
				// Turns the Win32 error code into its system message. This text is set even when
				// lm is null.
				errText = new Win32Exception(errCode).Message;
			}
			return b;
		}
	}
}

#define MANIFEST


using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Principal;
using System.Configuration;
using System.ServiceProcess;

namespace Quaretix.InShop.Designer
{
	/// <summary>
	/// Provides some handy methods of checking
	/// and maintaining user's OS security level
	/// </summary>
	public static class OSSecurity
	{
		[DllImport("user32")]
		public static extern UInt32 SendMessage(IntPtr hWnd,	// handle to destination window
		   UInt32 msg,			// message
		   UInt32 wParam,		// first message parameter
		   UInt32 lParam);		// second message parameter

		// button messages
		internal const Int32 BCM_FIRST = 0x1600; //Normal button
		/// <summary>
		/// 0x1600 + 0x000C = 0x160C, the button message that shows the shield icon.
		/// </summary>
		internal const Int32 BCM_SETSHIELD = (BCM_FIRST + 0x000C); //Elevated button

		/// <summary>
		/// Cached after the first read, so changes to the app setting take effect only after
		/// restart.
		/// </summary>
		private static bool? _rightsElevationAllowed;

		public static bool IsAdmin()
		{
			// Získám aktuální identitu systému Windows
			WindowsIdentity identity = WindowsIdentity.GetCurrent();
			// Vytvořím nového zastánce  - objekt WindowsPrincipal pro aktuální identitu
			WindowsPrincipal principal = new WindowsPrincipal(identity);
			
			// Zjistím, zda je identita aktuálního zastánce v roli správců
			return principal.IsInRole(WindowsBuiltInRole.Administrator);
		}

		/// <summary>
		/// Ikona stitu UAC (akce vyzaduje prava administratora) ve velikosti malych ikon.
		/// </summary>
		public static System.Drawing.Image GetUacShieldImage()
		{
			return new System.Drawing.Icon(System.Drawing.SystemIcons.Shield, SystemInformation.SmallIconSize).ToBitmap();
		}

		public static bool RestartElevated()
		{
			// Default restart asks the new instance to show the SQL installer, without allowing
			// upgrade.
			return RestartElevated(true, false);
		}

        public static bool RestartElevated(bool sqlInstaller, bool upgradeAllowed)
		{
			// Throws rather than returning false, so callers must handle both outcomes.
			if (!RightsElevationAllowed)
				throw new Exceptions.ERightsElevationException(
				"Není dovoleno spouštět s právy administrátora");

			ProcessStartInfo info = new ProcessStartInfo();
			info.UseShellExecute = true;
			info.WorkingDirectory = Environment.CurrentDirectory;
			info.FileName = Application.ExecutablePath;
			info.Verb = "runas";
			// Mutex check is disabled so the new instance can start while this one is still
			// running.
			info.Arguments = "/DisableMutex"; // Vývojářský nástroj nemusí kontrolovat běh
			if (sqlInstaller) info.Arguments += " showsqlinstaler";
            if (upgradeAllowed) info.Arguments += " upgradeallowed";

			try
			{
				// Pokusím se spustit nový proces
				Process process = Process.Start(info);
			}
			catch(System.ComponentModel.Win32Exception)
			{
				// Win32Exception covers the user declining the elevation prompt. The caller
				// decides whether to exit.
				return false;
			}

			return true;
		}

		public static bool RestartElevated(bool sqlInstaller)
		{
			return RestartElevated(sqlInstaller, false);
		}

		/// <summary>
		/// Restart with administrator rights, passing the given arguments to the new instance.
		/// </summary>
		public static bool RestartElevated(string arguments)
		{
			if (!RightsElevationAllowed)
				throw new Exceptions.ERightsElevationException(
				"Není dovoleno spouštět s právy administrátora");

			ProcessStartInfo info = new ProcessStartInfo();
			info.UseShellExecute = true;
			info.WorkingDirectory = Environment.CurrentDirectory;
			info.FileName = Application.ExecutablePath;
			info.Verb = "runas";
			info.Arguments = ("/DisableMutex " + arguments).Trim();
			try
			{
				Process.Start(info);
			}
			catch (System.ComponentModel.Win32Exception)
			{
				return false;
			}
			return true;
		}

		public static bool Restart()
		{
			ProcessStartInfo info = new ProcessStartInfo();
			info.UseShellExecute = true;
			info.WorkingDirectory = Environment.CurrentDirectory;
			info.FileName = Application.ExecutablePath;
			info.Arguments = "/DisableMutex"; // Vývojářský nástroj nemusí kontrolovat běh

			try
			{
				// Pokusím se spustit nový proces
				Process process = Process.Start(info);
			}
			catch(System.ComponentModel.Win32Exception)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Adds an elevated (secured) icon to the specified button
		/// Minimal supported OS - Windows XP SP2
		/// </summary>
		/// <param name="b">The button to be elevated</param>
		internal static void AddShieldToButton(Button b)
		{
			b.FlatStyle = FlatStyle.System;
			// FlatStyle.System is required; the shield message has no effect on owner-drawn
			// buttons.
			SendMessage(b.Handle, BCM_SETSHIELD, 0, 0xFFFFFFFF);
		}

		public static bool RightsElevationAllowed
		{
			get
			{
				return getRightsElevationAllowed();
			}
		}

		#region Obsolete static functions

		private static bool getRightsElevationAllowed()
		{
			if (_rightsElevationAllowed.HasValue)
				return _rightsElevationAllowed.Value;

			// Missing or unrecognised values leave elevation allowed.
			bool ret = true;
			object option = ConfigurationManager.AppSettings["RightsElevation"];

			if (option != null)
			{
				// Comparison is case-insensitive through ToLower, but surrounding spaces are not
				// trimmed.
				string opt = option.ToString().ToLower();

				if (opt == "enabled" || opt == "1" | opt == "true" || opt == "allowed" ||
				opt == "allow" || opt == "enable") ret = true;
				else if (opt=="disabled" || opt == "0" || opt == "false" || opt == "disable"
				|| opt == "disallow" || opt == "disallowed") ret = false;
			}

			_rightsElevationAllowed = ret;
			return ret;
		}

		#endregion
	}
}

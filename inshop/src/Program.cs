using System;
using System.Threading;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer
{
	/// <summary>
	/// Spusteni Designeru: uvodni okno, infrastruktura, pruvodce databazi (chybi-li sklad v konfiguraci),
	/// prihlaseni, moduly a hlavni okno.
	/// Parametry: /multiuser (konfigurace a docasne soubory v profilu uzivatele), /warehouse:N (index skladu),
	/// /DisableMutex (dalsi instance, napr. pri restartu z ModuleManager.RestartApplication).
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Rezim behu aplikace: singleuser - konfigurace u programu, multiuser - v profilu uzivatele
		/// </summary>
		public enum AppRunMode
		{
			singleuser,
			multiuser
		}

		private const string MUTEX_NAME = "Quaretix.InShop.Designer";

		[STAThread]
		public static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			Mutex mutex = null;
			if (GetParam(args, "DisableMutex") == null)
			{
				bool createdNew;
				mutex = new Mutex(true, MUTEX_NAME, out createdNew);
				// Designer uz bezi
				if (!createdNew)
					return;
			}
			try
			{
				Run(args);
			}
			finally
			{
				if (mutex != null)
					mutex.ReleaseMutex();
			}
		}

		private static void Run(string[] args)
		{
			AppRunMode runMode = GetParam(args, "multiuser") != null ? AppRunMode.multiuser : AppRunMode.singleuser;
			int warehouseIndex;
			if (!int.TryParse(GetParam(args, "warehouse"), out warehouseIndex))
				warehouseIndex = -1;

			Designer.ShowSplash();
			frmMain mainForm = new frmMain();
			bool started = false;
			try
			{
				mainForm.CreateInfrastructure(runMode);
				mainForm.LoadLanguages();
				mainForm.LoadLanguage();

				// bez databazoveho skladu v konfiguraci se spusti pruvodce instalaci
				if (new SQLInstaller(Designer.Infrastructure).CheckConfig() != SQLInstaller.EnumInstallerResult.OK)
					return;

				if (!mainForm.DoLogin(string.Empty, string.Empty, warehouseIndex))
					return;

				mainForm.LoadConfigFromDatabaseForAccount(Designer.Infrastructure.BusinessCore.UserSession.IDAccount);
				mainForm.SetActiveLanguage();
				mainForm.SetDefaultCurrency();
				mainForm.LoadModules();
				mainForm.CreateUI();
				started = true;
			}
			catch (Exception exc)
			{
				Designer.FadeOutSplash();
				ProtocolSender.Instance.LogException(exc, Designer.Infrastructure);
				MessageBox.Show(exc.Message, "InShop Manager", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				// uvodni okno jinak zavre az zobrazeni hlavniho okna (frmMain_Shown)
				if (!started)
					Designer.FadeOutSplash();
			}
			if (started)
				Application.Run(mainForm);
		}

		/// <summary>
		/// Hodnota parametru "/name:value" nebo "/name=value"; u parametru bez hodnoty jeho jmeno, chybi-li null.
		/// </summary>
		private static string GetParam(string[] args, string name)
		{
			foreach (string arg in args)
			{
				string item = arg.TrimStart('/', '-');
				int separator = item.IndexOfAny(new char[] { ':', '=' });
				string key = separator >= 0 ? item.Substring(0, separator) : item;
				if (string.Compare(key, name, true) == 0)
					return separator >= 0 ? item.Substring(separator + 1) : name;
			}
			return null;
		}
	}
}

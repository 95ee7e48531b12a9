using System;

using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer
{
	/// <summary>
	/// Spolecne objekty bezici aplikace: hlavni okno, infrastruktura Designeru a spravce modulu;
	/// zaroven obsluhuje uvodni okno (splash) se stavem spousteni.
	/// </summary>
	public static class Designer
	{
		/// <summary>
		/// Jmeno jadra, pod kterym moduly volaji metody hlavniho okna (InvokeModuleMethod("core", ...))
		/// </summary>
		public const string ModuleName = "core";

		/// <summary>
		/// Jednoznacny identifikator jadra (vlastnik polozek menu hlavniho okna)
		/// </summary>
		public static readonly Guid ModuleUniqueID = new Guid("6C1D4C57-2F0B-4E0A-9A53-3B7E1E2A4F10");

		public static frmMain frmMain;

		public static DesignerInfrastructure Infrastructure;

		public static ModuleManager ModuleManager;

		private static SplashForm splash;

		/// <summary>
		/// Zobrazi uvodni okno; zpravy SetSplashStatusMessage se pak vypisuji do nej.
		/// </summary>
		public static void ShowSplash()
		{
			if (splash == null)
			{
				splash = new SplashForm();
				splash.Show();
				splash.Refresh();
			}
		}

		/// <summary>
		/// Vypise stav spousteni do uvodniho okna (bez uvodniho okna se nedeje nic).
		/// </summary>
		public static void SetSplashStatusMessage(string message)
		{
			if (splash != null)
				splash.SetStatus(message);
		}

		/// <summary>
		/// Postupne skryje a zavre uvodni okno.
		/// </summary>
		public static void FadeOutSplash()
		{
			if (splash != null)
			{
				SplashForm closing = splash;
				splash = null;
				closing.FadeOut();
			}
		}
	}
}

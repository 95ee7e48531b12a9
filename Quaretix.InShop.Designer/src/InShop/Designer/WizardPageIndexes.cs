namespace Quaretix.InShop.Designer
{
	/// <summary>
	/// Indexy stranek pruvodce (Wizard), na ktere stranky odkazuji jmenem.
	/// </summary>
	public enum WizardPageIndexes
	{
		/// <summary>
		/// Stranka nikam nevede (pokracuje sama pres ShowPage).
		/// </summary>
		NoValue = -1,
		/// <summary>
		/// Volba zpusobu instalace.
		/// </summary>
		WizardPage1 = 1,
		/// <summary>
		/// Volba zpusobu instalace jako navrat zpet.
		/// </summary>
		WizardPage2a = 2,
		/// <summary>
		/// Zustat na strance nove instance SQL serveru (uzivatel byl upozornen).
		/// </summary>
		WizardPageWarning = 4,
		/// <summary>
		/// Instalace SQL Serveru Express.
		/// </summary>
		WizardPageFinish = 9,
	}
}

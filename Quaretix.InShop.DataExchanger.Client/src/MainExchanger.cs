using System;

namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Ridici trida datove vymeny: spousti akce vymeny a ohlasuje jejich dokonceni (OnFinishAction).
	/// </summary>
	public partial class MainExchanger
	{
		/// <summary>
		/// Obsluha dokonceni akce vymeny.
		/// </summary>
		public delegate void FinishAction(FinishActionArgs args);

		/// <summary>
		/// Vysledek dokoncene akce vymeny: akce, stav a popis (duvody, chyby).
		/// </summary>
		public class FinishActionArgs : EventArgs
		{
			public FinishActionArgs(Guid guid, EnumFinishState finishState, string description)
			{
				Guid = guid;
				FinishState = finishState;
				Description = description;
			}

			public Guid Guid { get; private set; }

			public EnumFinishState FinishState { get; private set; }

			public string Description { get; private set; }
		}
	}
}

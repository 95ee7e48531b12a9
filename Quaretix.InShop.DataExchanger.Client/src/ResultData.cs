using System;
using System.Collections.Generic;

namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Vysledek dokoncene vymeny (onExchangeCompleted): stav, prvni chyba, chyby jednotlivych polozek,
	/// UniqueID polozek, ktere se nepodarilo dohledat, a faze (akce), ve ktere vymena skoncila.
	/// </summary>
	public class ResultData
	{
		public EnumFinishState Result = EnumFinishState.Unknown;

		public Exception Error;

		public List<Exception> Errors = new List<Exception>();

		public List<string> MissingUIDs = new List<string>();

		public string Phase = string.Empty;
	}
}

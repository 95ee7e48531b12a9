using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Meny povolene k jazyku (vlastnik jazyk).
	/// </summary>
	public class LanguageCurrencyCollection : BasicCollection
	{
		public LanguageCurrencyCollection(BusinessCore core, string Name) : base(core, Name) { }

		public LanguageCurrencyCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public LanguageCurrencyCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new LanguageCurrency this[int index]
		{
			get { return (LanguageCurrency)base[index]; }
		}

		/// <summary>
		/// Poradi povolene meny v kolekci, jinak -1.
		/// </summary>
		public int FindByCurrency(Currency currency)
		{
			if (currency != null)
				for (int i = 0; i < Count; i++)
					if (this[i].IDCurrency == currency.IDCurrency)
						return i;
			return -1;
		}

		/// <summary>
		/// Povoleni meny s danym klicem, jinak null.
		/// </summary>
		public LanguageCurrency FindByCurrency(int IDCurrency)
		{
			for (int i = 0; i < Count; i++)
				if (this[i].IDCurrency == IDCurrency)
					return this[i];
			return null;
		}
	}
}

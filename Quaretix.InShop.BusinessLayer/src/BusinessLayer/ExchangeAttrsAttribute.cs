using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Oznaci vlastnost business objektu pro vymenu dat: zda se vymenuje a u kolekce jmeno objektu,
	/// ktery jeji polozky vlastni (napr. jazykove udaje ankety pod "Enquiry").
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class ExchangeAttrsAttribute : Attribute
	{
		private readonly bool _Exchanged;
		private readonly string _OwnerName;

		public ExchangeAttrsAttribute(bool Exchanged) : this(Exchanged, string.Empty)
		{
		}

		public ExchangeAttrsAttribute(bool Exchanged, string OwnerName)
		{
			_Exchanged = Exchanged;
			_OwnerName = OwnerName;
		}

		public bool Exchanged
		{
			get { return _Exchanged; }
		}

		public string OwnerName
		{
			get { return _OwnerName; }
		}
	}
}

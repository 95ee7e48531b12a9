/*
 * Adds to Order a link to a PersonalDataHolder, stored as IDPersonalDataHolder, which is declared
 * here in the partial OrderAttributes. The getter and setter follow the same GetPropertyValue and
 * SetProperty pattern as the order's other linked objects, with int.MinValue stored for null.
 */
using System;
using Quaretix.InShop.BusinessLayer.GDPR;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Osobni udaje objednavky: drzitel osobnich udaju (PersonalDataHolder) s duvody zpracovani.
	/// </summary>
	public partial class Order
	{
		private PersonalDataHolder _PersonalDataHolder = null;

		public PersonalDataHolder PersonalDataHolder
		{
			get { CheckAttributes("IDPersonalDataHolder"); return _PersonalDataHolder = (PersonalDataHolder)GetPropertyValue("PersonalDataHolder", _PersonalDataHolder, _Attributes.IDPersonalDataHolder); }
			set { _PersonalDataHolder = (PersonalDataHolder)SetProperty(_PersonalDataHolder, value, ref _Attributes.IDPersonalDataHolder, value != null ? value.IDPersonalDataHolder : int.MinValue); }
		}
	}

	public partial class OrderAttributes
	{
		public int IDPersonalDataHolder = int.MinValue;
	}
}

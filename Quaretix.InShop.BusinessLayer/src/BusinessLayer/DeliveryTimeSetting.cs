using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Nastaveni dodaci doby (BusinessCore.DeliveryTimeSettings, hodnoty v SVR_Garbage): jak se pozna
	/// vyrobek, ktery neni skladem (NotInStoreDetection), a SQL vyraz, ktery nahrazuje pole omezeni
	/// DeliveryTime (DeliveryTime.FieldSQL; prazdny = nenastaveno).
	/// </summary>
	public class DeliveryTimeSetting
	{
		/// <summary>
		/// Podle ceho se vyrobek povazuje za neskladem. Cisla jsou ulozena v nastaveni.
		/// </summary>
		public enum NotInStoreDetectionEnum
		{
			/// <summary>podle priznaku skladem vyrobku</summary>
			ByFlag = 0,
			/// <summary>podle kodu dostupnosti</summary>
			ByCode = 1,
			/// <summary>podle mnozstvi skladem</summary>
			ByAmount = 2
		}

		private readonly BusinessCore _BusinessCore;

		public DeliveryTimeSetting(BusinessCore core)
		{
			_BusinessCore = core;
		}

		public NotInStoreDetectionEnum NotInStoreDetection
		{
			get { return (NotInStoreDetectionEnum)_BusinessCore.readSVRGarbageInt("DeliveryTime.NotInStoreDetection", (int)NotInStoreDetectionEnum.ByFlag); }
		}

		/// <summary>
		/// Dodaci doba je nastavena vlastnim SQL vyrazem.
		/// </summary>
		public bool IsSetting
		{
			get { return !string.IsNullOrEmpty(getFieldSQL()); }
		}

		/// <summary>
		/// SQL vyraz dodaci doby vyrobku (nad tabulkou vyrobku omezeni DeliveryTime).
		/// </summary>
		public string getFieldSQL()
		{
			return _BusinessCore.readSVRGarbage("DeliveryTime.FieldSQL");
		}
	}
}

using System;
using Quaretix.InShop.BusinessLayer.GDPR;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Osobni udaje uctu: drzitel osobnich udaju zakaznika (PersonalDataHolder) s duvody zpracovani a drzitel
	/// udaju dalsi osoby (AuxPersonalDataHolder, napr. prijemce na dodaci adrese); ukladaji se pred uctem.
	/// </summary>
	public partial class Account
	{
		private PersonalDataHolder _PersonalDataHolder = null;
		private PersonalDataHolder _AuxPersonalDataHolder = null;

		/// <summary>
		/// Drzitel osobnich udaju zakaznika; null = ucet jeste nema evidenci duvodu zpracovani.
		/// </summary>
		public PersonalDataHolder PersonalDataHolder
		{
			get { CheckAttributes("IDPersonalDataHolder"); return _PersonalDataHolder = (PersonalDataHolder)GetPropertyValue("PersonalDataHolder", _PersonalDataHolder, _Attributes.IDPersonalDataHolder); }
			set { _PersonalDataHolder = (PersonalDataHolder)SetProperty(_PersonalDataHolder, value, ref _Attributes.IDPersonalDataHolder, value != null ? value.IDPersonalDataHolder : int.MinValue); }
		}

		/// <summary>
		/// Drzitel osobnich udaju jine osoby nez zakaznika; null = zadny.
		/// </summary>
		public PersonalDataHolder AuxPersonalDataHolder
		{
			get { CheckAttributes("IDAuxPersonalDataHolder"); return _AuxPersonalDataHolder = (PersonalDataHolder)GetPropertyValue("AuxPersonalDataHolder", _AuxPersonalDataHolder, _Attributes.IDAuxPersonalDataHolder); }
			set { _AuxPersonalDataHolder = (PersonalDataHolder)SetProperty(_AuxPersonalDataHolder, value, ref _Attributes.IDAuxPersonalDataHolder, value != null ? value.IDPersonalDataHolder : int.MinValue); }
		}

		/// <summary>
		/// Duvody zpracovani udaju zakaznika; null = ucet nema drzitele osobnich udaju.
		/// </summary>
		public AssignedProcessingReasonCollection MainProcessingReasons
		{
			get { return PersonalDataHolder != null ? PersonalDataHolder.ProcessingReasons : null; }
		}

		/// <summary>
		/// Novy drzitel osobnich udaju zakaznika; ulozi se s uctem.
		/// </summary>
		public PersonalDataHolder CreateMainPersonalDataHolder()
		{
			PersonalDataHolder holder = new PersonalDataHolder(_BusinessCore);
			holder.HolderType = PersonalDataHolder.HOLDER_ACCOUNT;
			return PersonalDataHolder = holder;
		}

		/// <summary>
		/// Ucet obsahuje osobni udaje dalsi osoby: dodaci adresu na jine jmeno nez kontaktni.
		/// </summary>
		public bool ContainsAuxPersonalData()
		{
			if (Subject == null || Subject.DeliveryAddress == null)
				return false;
			Address delivery = Subject.DeliveryAddress;
			Address contact = Subject.ContactAddress;
			string name = ((delivery.FirstName ?? string.Empty) + " " + (delivery.Surname ?? string.Empty)).Trim();
			if (name.Length == 0)
				return false;
			return contact == null || !string.Equals(name, ((contact.FirstName ?? string.Empty) + " " + (contact.Surname ?? string.Empty)).Trim(),
				StringComparison.CurrentCultureIgnoreCase);
		}

		private void SavePersonalDataHolders(bool CheckVersion)
		{
			if (_PersonalDataHolder != null)
				_PersonalDataHolder.Save(CheckVersion);
			if (_AuxPersonalDataHolder != null)
				_AuxPersonalDataHolder.Save(CheckVersion);
		}
	}
}

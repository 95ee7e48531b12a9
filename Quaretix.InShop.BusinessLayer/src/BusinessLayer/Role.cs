using System;
using System.Threading.Tasks;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Role uctu (tabulka Role, klic = EnumRole) s drzitelem prav a slev roli.
	/// </summary>
	public class Role : BaseBusinessObject
	{
		private RoleAttributes _Attributes = new RoleAttributes();
		private RightsHolder _RightsHolder = null;
		private FilterForRightsHolderCollection _ProductFilters = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new RoleAttributes(); }

		public int IDRole
		{
			get { CheckAttributes("IDRole"); return _Attributes.IDRole; }
			set { _Attributes.IDRole = SetAttrribute(ref _Attributes.IDRole, value); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		public int IDRightsHolder
		{
			get { CheckAttributes("IDRightsHolder"); return _Attributes.IDRightsHolder; }
			set { _Attributes.IDRightsHolder = SetAttrribute(ref _Attributes.IDRightsHolder, value); }
		}

		/// <summary>
		/// Drzitel slev role (zalozi se s roli).
		/// </summary>
		public RightsHolder RightsHolder
		{
			get { CheckAttributes("IDRightsHolder"); return _RightsHolder = (RightsHolder)GetPropertyValue("RightsHolder", _RightsHolder, _Attributes.IDRightsHolder); }
			set { _RightsHolder = (RightsHolder)SetProperty(_RightsHolder, value, ref _Attributes.IDRightsHolder, value != null ? value.IDRightsHolder : int.MinValue); }
		}

		/// <summary>
		/// Filtry produktu drzitele prav role; null, kdyz role drzitele nema.
		/// </summary>
		public FilterForRightsHolderCollection ProductFilters
		{
			get
			{
				if (_ProductFilters == null && RightsHolder != null)
					_ProductFilters = new FilterForRightsHolderCollection(_BusinessCore, "FiltersForRightsHolder", RightsHolder);
				return _ProductFilters;
			}
		}

		/// <summary>
		/// Drzitel prav role se zalozi s roli a ulozi pred ni; s roli se ulozi i jeho zmeny slev.
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			if (RightsHolder == null)
			{
				RightsHolder holder = new RightsHolder(_BusinessCore);
				holder.RightsHolderType = 3;
				RightsHolder = holder;
			}
			RightsHolder.Save(CheckVersion);
			base.SaveAttrs(CheckVersion);
		}

		public Task SaveAsync()
		{
			return Task.Run(() => Save());
		}

		public Role(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public Role(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public Role(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}

/*
 * Wraps a delivery method record, kept in a DeliveryMethodAttributes instance, and exposes its
 * key, name and Enabled flag. Getters call CheckAttributes with the property name before reading,
 * and setters store the value that SetAttrribute returns.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Zpusob dopravy (tabulka DeliveryMethod); Enabled = nabizi se zakaznikum.
	/// </summary>
	public class DeliveryMethod : ISObjectBase
	{
		private DeliveryMethodAttributes _Attributes = new DeliveryMethodAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new DeliveryMethodAttributes(); }

		public int IDDeliveryMethod
		{
			get { CheckAttributes("IDDeliveryMethod"); return _Attributes.IDDeliveryMethod; }
			set { _Attributes.IDDeliveryMethod = SetAttrribute(ref _Attributes.IDDeliveryMethod, value); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		/// <summary>
		/// Defaults to true in DeliveryMethodAttributes, so a newly created method counts as
		/// enabled until it is switched off.
		/// </summary>
		public bool Enabled
		{
			get { CheckAttributes("Enabled"); return _Attributes.Enabled; }
			set { _Attributes.Enabled = SetAttrribute(ref _Attributes.Enabled, value); }
		}

		/// <summary>
		/// The constructors take a primary key, ObjectData with a property name, or only the core.
		/// </summary>
		public DeliveryMethod(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public DeliveryMethod(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public DeliveryMethod(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}

/*
 * Business object for a storeroom that keeps only its key and name in a StoreroomAttributes
 * instance and builds on ISObjectBase. Each getter calls CheckAttributes with the property name
 * before reading. Each setter stores the value returned by SetAttrribute.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Sklad (tabulka Storeroom).
	/// </summary>
	public class Storeroom : ISObjectBase
	{
		private StoreroomAttributes _Attributes = new StoreroomAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new StoreroomAttributes(); }

		public int IDStoreroom
		{
			get { CheckAttributes("IDStoreroom"); return _Attributes.IDStoreroom; }
			set { _Attributes.IDStoreroom = SetAttrribute(ref _Attributes.IDStoreroom, value); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		/// <summary>
		/// A storeroom can be built by primary key, from ObjectData under a property name, or as a
		/// new one.
		/// </summary>
		public Storeroom(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public Storeroom(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public Storeroom(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}

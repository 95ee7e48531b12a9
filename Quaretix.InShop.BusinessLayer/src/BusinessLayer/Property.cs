/*
 * Business object for a product property that keeps its key, name, type and description in a
 * PropertyAttributes instance and builds on ISObjectBase. Reads call CheckAttributes with the
 * property name first, and writes go through SetAttrribute. PropertyCollection returns these
 * objects, and PropertyTextValue refers to one through its IDProperty.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Parametr zbozi (tabulka Property); v nastavenich se na nej odkazuje jeho UniqueID (BusinessCore.GetProperty).
	/// </summary>
	public class Property : ISObjectBase
	{
		private PropertyAttributes _Attributes = new PropertyAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new PropertyAttributes(); }

		public int IDProperty
		{
			get { CheckAttributes("IDProperty"); return _Attributes.IDProperty; }
			set { _Attributes.IDProperty = SetAttrribute(ref _Attributes.IDProperty, value); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		/// <summary>
		/// Typ vlastnosti (PropertyType, napr. vlastnost s textovymi hodnotami).
		/// </summary>
		public int Type
		{
			get { CheckAttributes("Type"); return _Attributes.Type; }
			set { _Attributes.Type = SetAttrribute(ref _Attributes.Type, value); }
		}

		public string Description
		{
			get { CheckAttributes("Description"); return _Attributes.Description; }
			set { _Attributes.Description = SetAttrribute(ref _Attributes.Description, value); }
		}

		/// <summary>
		/// The three constructors mirror the base class: load by primary key, build from ObjectData
		/// under a property name, or create a new one.
		/// </summary>
		public Property(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public Property(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public Property(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}

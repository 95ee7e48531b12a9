/*
 * Wraps one optional customer field, a name and value pair tied to a Subject, over a
 * SubjectOptionalFieldAttributes instance that holds the raw values. Scalar getters call
 * CheckAttributes with the field name before reading the field, and setters route through
 * SetAttrribute. The Subject object is cached in _Subject, while only its key IDSubject is kept in
 * the attributes.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Volitelne pole subjektu (tabulka SubjectOptionalField): dalsi udaj zakaznika pod jmenem, ktere mu dal
	/// registracni formular obchodu.
	/// </summary>
	public class SubjectOptionalField : BaseBusinessObject
	{
		private SubjectOptionalFieldAttributes _Attributes = new SubjectOptionalFieldAttributes();
		private Subject _Subject = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new SubjectOptionalFieldAttributes(); }

		public int IDSubjectOptionalField
		{
			get { CheckAttributes("IDSubjectOptionalField"); return _Attributes.IDSubjectOptionalField; }
			set { _Attributes.IDSubjectOptionalField = SetAttrribute(ref _Attributes.IDSubjectOptionalField, value); }
		}

		public Subject Subject
		{
			get { CheckAttributes("IDSubject"); return _Subject = (Subject)GetPropertyValue("Subject", _Subject, _Attributes.IDSubject); }
			// The setter stores the new subject's IDSubject as the key, or int.MinValue when the
			// subject is set to null, so a cleared reference and a never-set one hold the same
			// key.
			set { _Subject = (Subject)SetProperty(_Subject, value, ref _Attributes.IDSubject, value != null ? value.IDSubject : int.MinValue); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		public string Value
		{
			get { CheckAttributes("Value"); return _Attributes.Value; }
			set { _Attributes.Value = SetAttrribute(ref _Attributes.Value, value); }
		}

		public SubjectOptionalField(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public SubjectOptionalField(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public SubjectOptionalField(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}

/*
 * Gives Subject a lazily created collection of optional name and value fields, a helper that adds
 * one, and a private step that saves them. Subject.SaveAttrs calls SaveOptionalFields after the
 * subject row has been written.
 */
using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Volitelna pole subjektu; ukladaji se po nem.
	/// </summary>
	public partial class Subject
	{
		private SubjectOptionalFieldCollection _OptionalFields = null;

		public SubjectOptionalFieldCollection OptionalFields
		{
			get
			{
				if (_OptionalFields == null)
				{
					_OptionalFields = new SubjectOptionalFieldCollection(_BusinessCore, "SubjectOptionalFields", this);
					// A new subject has no stored fields, so its collection is marked as manually
					// filled.
					_OptionalFields.ManuallyFilled = IsNew;
				}
				return _OptionalFields;
			}
		}

		/// <summary>
		/// Nove pole s danym jmenem a hodnotou; ulozi se se subjektem.
		/// </summary>
		public SubjectOptionalField AddOptionalField(string name, string value)
		{
			SubjectOptionalField field = new SubjectOptionalField(_BusinessCore);
			field.Name = name;
			field.Value = value;
			field.Subject = this;
			OptionalFields.Add(field);
			return field;
		}

		private void SaveOptionalFields(bool CheckVersion)
		{
			if (_OptionalFields == null)
				return;
			// On delete every field is removed, walking backwards so each removal does not shift
			// the indexes still to visit.
			if (IsSignedAsDeleted)
				for (int i = _OptionalFields.Count - 1; i >= 0; i--)
					_OptionalFields.Remove(i);
			else
				for (int i = 0; i < _OptionalFields.Count; i++)
					if (_OptionalFields[i].IsNew)
						_OptionalFields[i].Subject = this;
			_OptionalFields.SaveCollection(CheckVersion);
		}
	}
}

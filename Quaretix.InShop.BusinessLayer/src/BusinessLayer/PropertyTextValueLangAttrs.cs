/*
 * Business object for the text of one property value in one language, keyed by IDRow.
 * IDPropertyTextValue links it to its parent value and IDLanguage links it to a language.
 * PropertyTextValue creates these through AddNewLangTextValue and fills in IDPropertyTextValue
 * when it saves. The rows are saved through the parent's LangTextValues collection.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Text hodnoty vlastnosti v jednom jazyce (tabulka PropertyTextValueLangAttrs).
	/// </summary>
	public class PropertyTextValueLangAttrs : BaseBusinessObject
	{
		private PropertyTextValueLangAttrsAttributes _Attributes = new PropertyTextValueLangAttrsAttributes();
		private Language _Language = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new PropertyTextValueLangAttrsAttributes(); }

		public int IDRow
		{
			get { CheckAttributes("IDRow"); return _Attributes.IDRow; }
			set { _Attributes.IDRow = SetAttrribute(ref _Attributes.IDRow, value); }
		}

		/// <summary>
		/// Stays int.MinValue until the parent's SaveAttrs copies the parent key in.
		/// </summary>
		public int IDPropertyTextValue
		{
			get { CheckAttributes("IDPropertyTextValue"); return _Attributes.IDPropertyTextValue; }
			set { _Attributes.IDPropertyTextValue = SetAttrribute(ref _Attributes.IDPropertyTextValue, value); }
		}

		public int IDLanguage
		{
			get { CheckAttributes("IDLanguage"); return _Attributes.IDLanguage; }
			set { _Attributes.IDLanguage = SetAttrribute(ref _Attributes.IDLanguage, value); }
		}

		public string Value
		{
			get { CheckAttributes("Value"); return _Attributes.Value; }
			set { _Attributes.Value = SetAttrribute(ref _Attributes.Value, value); }
		}

		public Language Language
		{
			// Resolves the Language from IDLanguage through GetPropertyValue and caches it in
			// _Language. Assigning a language overwrites IDLanguage with its key, and assigning
			// null stores int.MinValue.
			get { return _Language = (Language)GetPropertyValue("Language", _Language, IDLanguage); }
			set { _Language = (Language)SetProperty(_Language, value, ref _Attributes.IDLanguage, value != null ? value.IDLanguage : int.MinValue); }
		}

		public PropertyTextValueLangAttrs(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public PropertyTextValueLangAttrs(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public PropertyTextValueLangAttrs(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}

/*
 * Business object for one text value of a property, holding its key, its owning property, its
 * ordering and a lazily created collection of per-language texts. New language texts join that
 * collection without a parent key. SaveAttrs writes the value row first, then copies its key into
 * every language row and saves them. On delete, the language rows are cleared and saved before the
 * value row.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Textova hodnota vlastnosti (tabulka PropertyTextValue) s texty v jazycich obchodu
	/// (PropertyTextValueLangAttrs); texty pridane AddNewLangTextValue se ulozi s hodnotou.
	/// </summary>
	public class PropertyTextValue : ISObjectBase
	{
		private PropertyTextValueAttributes _Attributes = new PropertyTextValueAttributes();
		private Property _Property = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new PropertyTextValueAttributes(); }

		public int IDPropertyTextValue
		{
			get { CheckAttributes("IDPropertyTextValue"); return _Attributes.IDPropertyTextValue; }
			set { _Attributes.IDPropertyTextValue = SetAttrribute(ref _Attributes.IDPropertyTextValue, value); }
		}

		public int IDProperty
		{
			get { CheckAttributes("IDProperty"); return _Attributes.IDProperty; }
			set { _Attributes.IDProperty = SetAttrribute(ref _Attributes.IDProperty, value); }
		}

		public int Ordering
		{
			get { CheckAttributes("Ordering"); return _Attributes.Ordering; }
			set { _Attributes.Ordering = SetAttrribute(ref _Attributes.Ordering, value); }
		}

		public Property Property
		{
			// Resolves the Property from IDProperty through GetPropertyValue and keeps the result
			// in _Property.
			get { return _Property = (Property)GetPropertyValue("Property", _Property, IDProperty); }
			// Setting null stores int.MinValue in IDProperty.
			set { _Property = (Property)SetProperty(_Property, value, ref _Attributes.IDProperty, value != null ? value.IDProperty : int.MinValue); }
		}

		private PropertyTextValueLangAttrsCollection _LangTextValues = null;

		/// <summary>
		/// Texty hodnoty ve vsech jazycich.
		/// </summary>
		public PropertyTextValueLangAttrsCollection LangTextValues
		{
			get
			{
				// For a new value the collection is marked as manually filled, because no stored
				// rows can exist for it yet.
				if (_LangTextValues == null)
				{
					_LangTextValues = new PropertyTextValueLangAttrsCollection(_BusinessCore, "PropertyTextValueLangAttrs", this);
					_LangTextValues.ManuallyFilled = IsNew;
				}
				return _LangTextValues;
			}
		}

		/// <summary>
		/// Novy text hodnoty v danem jazyce; ulozi se s hodnotou.
		/// </summary>
		public PropertyTextValueLangAttrs AddNewLangTextValue(Language language)
		{
			// IDPropertyTextValue is left unset here, and SaveAttrs fills it in once the value has
			// its key. A null language throws NullReferenceException.
			PropertyTextValueLangAttrs attrs = new PropertyTextValueLangAttrs(_BusinessCore);
			attrs.IDLanguage = language.IDLanguage;
			LangTextValues.Add(attrs);
			return attrs;
		}

		/// <summary>
		/// Texty se ukladaji po hodnote (potrebuji jeji klic).
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			// IsNew is read before base.SaveAttrs, so the later steps still know whether this save
			// inserted the row.
			bool wasNew = IsNew;
			// The language rows are removed and saved first, so no text row is left pointing at a
			// deleted value.
			if (IsSignedAsDeleted && !wasNew)
			{
				LangTextValues.ClearItems();
				LangTextValues.SaveCollection(CheckVersion);
			}
			base.SaveAttrs(CheckVersion);
			// The language rows are skipped on delete, and also when LangTextValues was never
			// read, because then nothing can have been added.
			if (IsSignedAsDeleted || _LangTextValues == null)
				return;
			// Copies the current key into every row whose parent key differs. For example, a row
			// added while the value was new still holds int.MinValue here.
			for (int i = 0; i < _LangTextValues.Count; i++)
				if (_LangTextValues[i].IDPropertyTextValue != IDPropertyTextValue)
					_LangTextValues[i].IDPropertyTextValue = IDPropertyTextValue;
			_LangTextValues.SaveCollection(CheckVersion);
			// After a first insert the collection is dropped, so the next read builds it again and
			// loads the stored rows.
			if (wasNew)
				_LangTextValues = null;
		}

		public PropertyTextValue(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public PropertyTextValue(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public PropertyTextValue(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}

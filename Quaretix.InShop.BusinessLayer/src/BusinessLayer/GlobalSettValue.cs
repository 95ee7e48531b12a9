using System;
using System.Globalization;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Hodnota globalniho nastaveni (tabulka GlobalSettValue): klic KeyName podsekce, text hodnoty Value (null =
	/// plati DefaultValue) a typ hodnoty ValueType (jmeno typu .NET), podle nejz GlobalSettSubSection.GetSettValue
	/// hodnotu vraci.
	/// </summary>
	public class GlobalSettValue : BaseBusinessObject
	{
		private GlobalSettValueAttributes _Attributes = new GlobalSettValueAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new GlobalSettValueAttributes(); }

		public int IDGlobalSettValue
		{
			get { CheckAttributes("IDGlobalSettValue"); return _Attributes.IDGlobalSettValue; }
			set { _Attributes.IDGlobalSettValue = SetAttrribute(ref _Attributes.IDGlobalSettValue, value); }
		}

		public int IDGlobalSettSubSection
		{
			get { CheckAttributes("IDGlobalSettSubSection"); return _Attributes.IDGlobalSettSubSection; }
			set { _Attributes.IDGlobalSettSubSection = SetAttrribute(ref _Attributes.IDGlobalSettSubSection, value); }
		}

		public string KeyName
		{
			get { CheckAttributes("KeyName"); return _Attributes.KeyName; }
			set { _Attributes.KeyName = SetAttrribute(ref _Attributes.KeyName, value); }
		}

		/// <summary>
		/// Text hodnoty (invariantni kultura); null = plati DefaultValue.
		/// </summary>
		public string Value
		{
			get { CheckAttributes("Value"); return _Attributes.Value; }
			set { _Attributes.Value = SetAttrribute(ref _Attributes.Value, value); }
		}

		public string DefaultValue
		{
			get { CheckAttributes("DefaultValue"); return _Attributes.DefaultValue; }
			set { _Attributes.DefaultValue = SetAttrribute(ref _Attributes.DefaultValue, value); }
		}

		/// <summary>
		/// Jmeno typu hodnoty (napr. System.Int32); null = text.
		/// </summary>
		public string ValueType
		{
			get { CheckAttributes("ValueType"); return _Attributes.ValueType; }
			set { _Attributes.ValueType = SetAttrribute(ref _Attributes.ValueType, value); }
		}

		/// <summary>
		/// Text, kterym se v databazi uklada prazdny retezec (ctenari hodnot primo z databaze ho ctou
		/// jako prazdnou hodnotu; prazdny Value znamena "nezadano").
		/// </summary>
		public const string EMPTY_STRING_VALUE = "String.Empty";

		/// <summary>
		/// Hodnota podle ValueType (text Value, neni-li zadan, DefaultValue); hodnota jineho typu nez text
		/// bez zadaneho textu je null.
		/// </summary>
		public object TypedValue
		{
			get
			{
				string text = string.IsNullOrEmpty(Value) ? DefaultValue : Value;
				if (text == EMPTY_STRING_VALUE)
					text = string.Empty;
				Type type = string.IsNullOrEmpty(ValueType) ? null : Type.GetType(ValueType, false);
				if (type == null || type == typeof(string))
					return text;
				if (string.IsNullOrEmpty(text))
					return null;
				if (type == typeof(DateTime))
					return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
				if (type.IsEnum)
					return Enum.Parse(type, text);
				return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
			}
			set
			{
				if (value == null)
				{
					Value = null;
					return;
				}
				ValueType = value.GetType().FullName;
				if (value is DateTime)
					Value = ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
				else if (value is double)
					Value = ((double)value).ToString("R", CultureInfo.InvariantCulture);
				else
					Value = Convert.ToString(value, CultureInfo.InvariantCulture);
				if (Value.Length == 0)
					Value = EMPTY_STRING_VALUE;
			}
		}

		public GlobalSettValue(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public GlobalSettValue(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public GlobalSettValue(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}

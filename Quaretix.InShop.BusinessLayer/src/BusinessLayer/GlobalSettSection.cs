using System;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Sekce globalniho nastaveni (tabulka GlobalSettSection) s kodem SectionCode a podsekcemi
	/// (GlobalSettSubSectionCollection), ktere nesou hodnoty. Podsekce a hodnoty se ulozi se sekci; ulozena sekce
	/// je zmenena a jeste neodeslana na server obchodu (ChangedAndNotSend).
	/// </summary>
	public partial class GlobalSettSection : ISObjectBase
	{
		private GlobalSettSectionAttributes _Attributes = new GlobalSettSectionAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new GlobalSettSectionAttributes(); }

		public int IDGlobalSettSection
		{
			get { CheckAttributes("IDGlobalSettSection"); return _Attributes.IDGlobalSettSection; }
			set { _Attributes.IDGlobalSettSection = SetAttrribute(ref _Attributes.IDGlobalSettSection, value); }
		}

		public string SectionCode
		{
			get { CheckAttributes("SectionCode"); return _Attributes.SectionCode; }
			set { _Attributes.SectionCode = SetAttrribute(ref _Attributes.SectionCode, value); }
		}

		/// <summary>
		/// Cas posledniho ulozeni.
		/// </summary>
		public DateTime ChangedOn
		{
			get { CheckAttributes("ChangedOn"); return _Attributes.ChangedOn; }
			set { _Attributes.ChangedOn = SetAttrribute(ref _Attributes.ChangedOn, value); }
		}

		/// <summary>
		/// Sekce se zmenila a jeste nebyla odeslana na server obchodu.
		/// </summary>
		public bool ChangedAndNotSend
		{
			get { CheckAttributes("ChangedAndNotSend"); return _Attributes.ChangedAndNotSend; }
			set { _Attributes.ChangedAndNotSend = SetAttrribute(ref _Attributes.ChangedAndNotSend, value); }
		}

		private GlobalSettSubSectionCollection _SubSections = null;

		/// <summary>
		/// Nacte sekci podle kodu; neexistujici kod vyvola EdbItmNotExists.
		/// </summary>
		public GlobalSettSection(BusinessCore inBusinessCore, string SectionCode)
			: this(inBusinessCore, FindID(inBusinessCore, SectionCode))
		{
		}

		/// <summary>
		/// Klic sekce s danym kodem (bez ohledu na velikost pismen), jinak int.MinValue.
		/// </summary>
		internal static int FindID(BusinessCore inBusinessCore, string SectionCode)
		{
			object id = inBusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text,
				"SELECT intIDGlobalSettSection FROM GlobalSettSection WHERE UPPER(strSectionCode) = UPPER(@strSectionCode)",
				new SqlParameter("@strSectionCode", SectionCode));
			return id == null || id is DBNull ? int.MinValue : Convert.ToInt32(id);
		}

		/// <summary>
		/// Podsekce sekce; pridane (AddNewSubSection) se ulozi se sekci.
		/// </summary>
		public GlobalSettSubSectionCollection GlobalSettSubSectionCollection
		{
			get
			{
				if (_SubSections == null)
					_SubSections = new GlobalSettSubSectionCollection(_BusinessCore, "GlobalSettSubSections", this);
				return _SubSections;
			}
		}

		/// <summary>
		/// Podsekce s danym kodem (bez ohledu na velikost pismen), jinak null.
		/// </summary>
		public GlobalSettSubSection FindSubSection(string SubSectionCode)
		{
			for (int i = 0; i < GlobalSettSubSectionCollection.Count; i++)
				if (string.Compare(GlobalSettSubSectionCollection[i].SubSectionCode, SubSectionCode, true) == 0)
					return GlobalSettSubSectionCollection[i];
			return null;
		}

		/// <summary>
		/// Nova podsekce sekce (kod nastavi volajici); ulozi se se sekci.
		/// </summary>
		public GlobalSettSubSection AddNewSubSection()
		{
			GlobalSettSubSection subSection = new GlobalSettSubSection(_BusinessCore);
			subSection.GlobalSettSection = this;
			GlobalSettSubSectionCollection.Add(subSection);
			return subSection;
		}

		/// <summary>
		/// Objekt hodnoty klice podsekce, jinak null.
		/// </summary>
		public GlobalSettValue FindSettValueObject(string SubSectionCode, string KeyName)
		{
			GlobalSettSubSection subSection = FindSubSection(SubSectionCode);
			return subSection != null ? subSection.Values.Find(KeyName) : null;
		}

		/// <summary>
		/// Hodnota klice podsekce (podle jejiho typu), jinak null.
		/// </summary>
		public object FindValue(string SubSectionCode, string KeyName)
		{
			GlobalSettValue value = FindSettValueObject(SubSectionCode, KeyName);
			return value != null ? value.TypedValue : null;
		}

		/// <summary>
		/// Hodnota klice podsekce prevedena na typ T (vycet i z cisla), chybi-li, DefaultValue.
		/// </summary>
		public T FindValue<T>(string SubSectionCode, string KeyName, T DefaultValue)
		{
			object value = FindValue(SubSectionCode, KeyName);
			if (value == null || (value is string && ((string)value).Length == 0 && typeof(T) != typeof(string)))
				return DefaultValue;
			if (typeof(T).IsEnum)
				return (T)Enum.ToObject(typeof(T), Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture));
			return (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Nastavi hodnotu klice podsekce; chybejici podsekci a klic zalozi. Ulozi se se sekci.
		/// </summary>
		public GlobalSettValue SetValue(string SubSectionCode, string KeyName, object Value)
		{
			GlobalSettSubSection subSection = FindSubSection(SubSectionCode);
			if (subSection == null)
			{
				subSection = AddNewSubSection();
				subSection.SubSectionCode = SubSectionCode;
			}
			subSection.SettGlobalValue(KeyName, Value, true);
			return subSection.Values.Find(KeyName);
		}

		/// <summary>
		/// Hodnotam bez nastaveni da jejich vychozi hodnotu.
		/// </summary>
		public void PrefillValues()
		{
			for (int i = 0; i < GlobalSettSubSectionCollection.Count; i++)
				GlobalSettSubSectionCollection[i].PrefillValues();
		}

		/// <summary>
		/// Ulozena sekce dostane cas zmeny a priznak neodeslane zmeny; po ni se ulozi podsekce.
		/// Smazana sekce smaze i podsekce s hodnotami.
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			if (IsSignedAsDeleted)
			{
				if (!IsNew)
					for (int i = 0; i < GlobalSettSubSectionCollection.Count; i++)
					{
						GlobalSettSubSectionCollection[i].SignedAsDeleted();
						GlobalSettSubSectionCollection[i].Save(false);
					}
			}
			else
			{
				ChangedOn = DateTime.Now;
				ChangedAndNotSend = true;
			}
			base.SaveAttrs(CheckVersion);
			if (_SubSections != null && !IsSignedAsDeleted)
			{
				for (int i = 0; i < _SubSections.Count; i++)
					_SubSections[i].GlobalSettSection = this;
				_SubSections.SaveCollection(CheckVersion);
			}
		}

		public GlobalSettSection(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public GlobalSettSection(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public GlobalSettSection(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}

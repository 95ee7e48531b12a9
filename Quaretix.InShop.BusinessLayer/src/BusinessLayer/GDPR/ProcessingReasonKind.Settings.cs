/*
 * Settings part of the processing reason kind. Each property reads its stored attribute through
 * CheckAttributes and writes it through SetAttrribute, and enum properties are cast to and from
 * int. The DefaultConfiguration XML is parsed again on every call to IsDefault or ResetToDefault.
 * Both compare against or copy each attribute with ReadBool/ReadInt, which fall back to the
 * current value. So an attribute missing from the XML counts as matching and is left unchanged.
 * SaveAttrs stamps ChangedOn before the base save writes the kind, and then saves the loaded
 * ending rules.
 */
using System;
using System.Globalization;
using System.Xml;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer.GDPR
{
	/// <summary>
	/// Nastaveni druhu duvodu zpracovani, jak ho edituje nastaveni GDPR v Designeru: zapnuti, zpusob
	/// prirazeni, pro jake zakazniky a ucty plati, overeni e-mailu, implicitni souhlas, vychozi doba
	/// platnosti a pravidla ukonceni podle stavu objednavky. Vychozi nastaveni druhu (DefaultConfiguration,
	/// XML s atributy nastaveni a elementy rule) vraci ResetToDefault; IsDefault s nim nastaveni porovna.
	/// Zmena nastaveni nebo pravidel oznaci druh casem zmeny (ChangedOn).
	/// </summary>
	public partial class ProcessingReasonKind
	{
		/// <summary>
		/// Created only when EndingRules is first read. While it is null, SaveAttrs skips both the
		/// rule change check and the rule save.
		/// </summary>
		private ProcessingReasonRuleCollection _EndingRules = null;

		public bool Enabled
		{
			get { CheckAttributes("Enabled"); return _Attributes.Enabled; }
			set { _Attributes.Enabled = SetAttrribute(ref _Attributes.Enabled, value); }
		}

		public EnumAutoAssignment AutoAssignment
		{
			// The stored int is cast without a range check, so an unnamed number comes back as an
			// unnamed enum value. Value 0 compares equal to AUTONONE, GRANTED and
			// ASSIGN_AND_NO_CONFIRMATION alike.
			get { CheckAttributes("AutoAssignment"); return (EnumAutoAssignment)_Attributes.AutoAssignment; }
			set { _Attributes.AutoAssignment = SetAttrribute(ref _Attributes.AutoAssignment, (int)value); }
		}

		/// <summary>
		/// Cas posledni zmeny nastaveni druhu nebo jeho pravidel.
		/// </summary>
		public DateTime ChangedOn
		{
			get { CheckAttributes("ChangedOn"); return _Attributes.ChangedOn; }
			set { _Attributes.ChangedOn = SetAttrribute(ref _Attributes.ChangedOn, value); }
		}

		public bool EmailVerificationRequired
		{
			get { CheckAttributes("EmailVerificationRequired"); return _Attributes.EmailVerificationRequired; }
			set { _Attributes.EmailVerificationRequired = SetAttrribute(ref _Attributes.EmailVerificationRequired, value); }
		}

		public EnumCustomerTypeSelection ForCustomerType
		{
			get { CheckAttributes("ForCustomerType"); return (EnumCustomerTypeSelection)_Attributes.ForCustomerType; }
			set { _Attributes.ForCustomerType = SetAttrribute(ref _Attributes.ForCustomerType, (int)value); }
		}

		public EnumAccountUsageSelection ForAccountUsage
		{
			// Stored value 1 reads as both IN_DORMANT_STATE_ACCOUNTS and ONLY_USED, because the
			// two names share that value.
			get { CheckAttributes("ForAccountUsage"); return (EnumAccountUsageSelection)_Attributes.ForAccountUsage; }
			set { _Attributes.ForAccountUsage = SetAttrribute(ref _Attributes.ForAccountUsage, (int)value); }
		}

		/// <summary>
		/// Prirazeny duvod dostane vychozi dobu platnosti (DefaultExpiration jednotek ExpirationUnit).
		/// </summary>
		public bool SetDefaultExpiration
		{
			get { CheckAttributes("SetDefaultExpiration"); return _Attributes.SetDefaultExpiration; }
			set { _Attributes.SetDefaultExpiration = SetAttrribute(ref _Attributes.SetDefaultExpiration, value); }
		}

		public bool ImplicitConsentOnAutoAssignment
		{
			get { CheckAttributes("ImplicitConsentOnAutoAssignment"); return _Attributes.ImplicitConsentOnAutoAssignment; }
			set { _Attributes.ImplicitConsentOnAutoAssignment = SetAttrribute(ref _Attributes.ImplicitConsentOnAutoAssignment, value); }
		}

		public int DefaultExpiration
		{
			get { CheckAttributes("DefaultExpiration"); return _Attributes.DefaultExpiration; }
			set { _Attributes.DefaultExpiration = SetAttrribute(ref _Attributes.DefaultExpiration, value); }
		}

		public EnumExpirationUnit ExpirationUnit
		{
			get { CheckAttributes("ExpirationUnit"); return (EnumExpirationUnit)_Attributes.ExpirationUnit; }
			set { _Attributes.ExpirationUnit = SetAttrribute(ref _Attributes.ExpirationUnit, (int)value); }
		}

		public bool IsConsentImplicit
		{
			get { CheckAttributes("IsConsentImplicit"); return _Attributes.IsConsentImplicit; }
			set { _Attributes.IsConsentImplicit = SetAttrribute(ref _Attributes.IsConsentImplicit, value); }
		}

		public bool AssignOnEventEnabled
		{
			get { CheckAttributes("AssignOnEventEnabled"); return _Attributes.AssignOnEventEnabled; }
			set { _Attributes.AssignOnEventEnabled = SetAttrribute(ref _Attributes.AssignOnEventEnabled, value); }
		}

		/// <summary>
		/// Vychozi nastaveni druhu (XML); null = druh vychozi nastaveni nema.
		/// </summary>
		public string DefaultConfiguration
		{
			get { CheckAttributes("DefaultConfiguration"); return _Attributes.DefaultConfiguration; }
			set { _Attributes.DefaultConfiguration = SetAttrribute(ref _Attributes.DefaultConfiguration, value); }
		}

		/// <summary>
		/// Pravidla ukonceni druhu; ukladaji se s nim.
		/// </summary>
		public ProcessingReasonRuleCollection EndingRules
		{
			get
			{
				if (_EndingRules == null)
					_EndingRules = new ProcessingReasonRuleCollection(_BusinessCore, "ProcessingReasonRules", this);
				return _EndingRules;
			}
		}

		/// <summary>
		/// Pravidlo ukonceni pro stav objednavky, jinak null.
		/// </summary>
		public ProcessingReasonRule FindEndingRule(EnumOrderState state)
		{
			// Linear search that returns the first rule with the state. If two rules share a
			// state, the later one is never returned here.
			for (int i = 0; i < EndingRules.Count; i++)
				if (EndingRules[i].OrderState == state)
					return EndingRules[i];
			return null;
		}

		/// <summary>
		/// Konec platnosti duvodu prirazeneho v case from podle vychozi doby platnosti; bez nastavene vychozi
		/// doby (SetDefaultExpiration) nebo jednotky plati duvod bez omezeni (DATETIME_NULL_VALUE).
		/// </summary>
		public DateTime GetDefaultValidTo(DateTime from)
		{
			// With SetDefaultExpiration on but ExpirationUnit NULL, AddExpiration still returns
			// DATETIME_NULL_VALUE, so the reason gets no limit.
			if (!SetDefaultExpiration)
				return DBEngine.DATETIME_NULL_VALUE;
			return AddExpiration(from, DefaultExpiration, ExpirationUnit);
		}

		/// <summary>
		/// Cas from posunuty o periods jednotek unit; bez jednotky DATETIME_NULL_VALUE.
		/// </summary>
		public static DateTime AddExpiration(DateTime from, int periods, EnumExpirationUnit unit)
		{
			switch (unit)
			{
				// periods is not checked. Zero returns from unchanged and a negative value moves
				// it back. A result outside the DateTime range makes AddDays/AddMonths/AddYears
				// throw ArgumentOutOfRangeException.
				case EnumExpirationUnit.DAY:
					return from.AddDays(periods);
				case EnumExpirationUnit.MONTH:
					// AddMonths keeps the day where it can and otherwise clamps to the month's
					// last day. Day 31 plus 1 month in a 30-day month gives day 30.
					return from.AddMonths(periods);
				case EnumExpirationUnit.YEAR:
					return from.AddYears(periods);
				default:
					return DBEngine.DATETIME_NULL_VALUE;
			}
		}

		/// <summary>
		/// Nastaveni druhu a jeho pravidel odpovida vychozimu nastaveni; druh bez vychoziho nastaveni je
		/// vychozi vzdy.
		/// </summary>
		public bool IsDefault
		{
			get
			{
				// Only a null or empty DefaultConfiguration gives null here. Malformed XML throws
				// from LoadXml instead.
				XmlElement def = GetDefaultElement(false);
				if (def == null)
					return true;
				// Each attribute is compared against itself when the XML lacks it. A present but
				// unparsable value throws FormatException rather than returning false.
				if (Enabled != ReadBool(def, "enabled", Enabled)
					|| AutoAssignment != (EnumAutoAssignment)ReadInt(def, "autoAssignment", (int)AutoAssignment)
					|| EmailVerificationRequired != ReadBool(def, "emailVerificationRequired", EmailVerificationRequired)
					|| ForCustomerType != (EnumCustomerTypeSelection)ReadInt(def, "forCustomerType", (int)ForCustomerType)
					|| ForAccountUsage != (EnumAccountUsageSelection)ReadInt(def, "forAccountUsage", (int)ForAccountUsage)
					|| SetDefaultExpiration != ReadBool(def, "setDefaultExpiration", SetDefaultExpiration)
					|| ImplicitConsentOnAutoAssignment != ReadBool(def, "implicitConsentOnAutoAssignment", ImplicitConsentOnAutoAssignment)
					|| DefaultExpiration != ReadInt(def, "defaultExpiration", DefaultExpiration)
					|| ExpirationUnit != (EnumExpirationUnit)ReadInt(def, "expirationUnit", (int)ExpirationUnit)
					|| IsConsentImplicit != ReadBool(def, "isConsentImplicit", IsConsentImplicit)
					|| AssignOnEventEnabled != ReadBool(def, "assignOnEventEnabled", AssignOnEventEnabled))
					return false;
				// Only rules named in the XML are checked. Ending rules the kind has beyond those
				// do not make it non-default.
				foreach (XmlElement ruleDef in def.SelectNodes("rule"))
				{
					// A rule element without orderState is looked up as state 0.
					ProcessingReasonRule rule = FindEndingRule((EnumOrderState)ReadInt(ruleDef, "orderState", 0));
					if (rule == null
						|| rule.Expiration != ReadInt(ruleDef, "expiration", rule.Expiration)
						|| rule.ExpirationUnit != (EnumExpirationUnit)ReadInt(ruleDef, "expirationUnit", (int)rule.ExpirationUnit)
						|| rule.ExpirationBorder != (EnumProcessingExpirationBorder)ReadInt(ruleDef, "expirationBorder", (int)rule.ExpirationBorder))
						return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Vrati nastaveni druhu a jeho pravidel na vychozi (ulozi se se druhem); bez vychoziho nastaveni
		/// EDefaultConfigurationMissing.
		/// </summary>
		public void ResetToDefault()
		{
			// Throws before any property is assigned, so a kind without a default configuration is
			// left as it was.
			XmlElement def = GetDefaultElement(true);
			Enabled = ReadBool(def, "enabled", Enabled);
			AutoAssignment = (EnumAutoAssignment)ReadInt(def, "autoAssignment", (int)AutoAssignment);
			EmailVerificationRequired = ReadBool(def, "emailVerificationRequired", EmailVerificationRequired);
			ForCustomerType = (EnumCustomerTypeSelection)ReadInt(def, "forCustomerType", (int)ForCustomerType);
			ForAccountUsage = (EnumAccountUsageSelection)ReadInt(def, "forAccountUsage", (int)ForAccountUsage);
			SetDefaultExpiration = ReadBool(def, "setDefaultExpiration", SetDefaultExpiration);
			ImplicitConsentOnAutoAssignment = ReadBool(def, "implicitConsentOnAutoAssignment", ImplicitConsentOnAutoAssignment);
			DefaultExpiration = ReadInt(def, "defaultExpiration", DefaultExpiration);
			ExpirationUnit = (EnumExpirationUnit)ReadInt(def, "expirationUnit", (int)ExpirationUnit);
			IsConsentImplicit = ReadBool(def, "isConsentImplicit", IsConsentImplicit);
			AssignOnEventEnabled = ReadBool(def, "assignOnEventEnabled", AssignOnEventEnabled);
			// Rules listed in the XML are updated or created. Existing ending rules not listed are
			// kept as they are, not removed.
			foreach (XmlElement ruleDef in def.SelectNodes("rule"))
			{
				EnumOrderState state = (EnumOrderState)ReadInt(ruleDef, "orderState", 0);
				ProcessingReasonRule rule = FindEndingRule(state);
				if (rule == null)
				{
					// The new rule gets its state and owner before it is added. A later rule
					// element with the same orderState therefore finds it and overwrites its
					// values.
					rule = new ProcessingReasonRule(_BusinessCore);
					rule.OrderState = state;
					rule.ProcessingReasonKind = this;
					EndingRules.Add(rule);
				}
				// Each rule value falls back to the rule's current value, so a newly created rule
				// keeps its constructor defaults for attributes the XML leaves out.
				rule.Expiration = ReadInt(ruleDef, "expiration", rule.Expiration);
				rule.ExpirationUnit = (EnumExpirationUnit)ReadInt(ruleDef, "expirationUnit", (int)rule.ExpirationUnit);
				rule.ExpirationBorder = (EnumProcessingExpirationBorder)ReadInt(ruleDef, "expirationBorder", (int)rule.ExpirationBorder);
			}
		}

		/// <summary>
		/// Shared by IsDefault (required false) and ResetToDefault (required true).
		/// </summary>
		private XmlElement GetDefaultElement(bool required)
		{
			string xml = DefaultConfiguration;
			if (string.IsNullOrEmpty(xml))
			{
				if (required)
					throw new EDefaultConfigurationMissing("Default configuration of processing reason kind " + Code + " is missing!");
				return null;
			}
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			return doc.DocumentElement;
		}

		private static bool ReadBool(XmlElement element, string name, bool current)
		{
			// XmlConvert.ToBoolean accepts "true", "false", "1" and "0". Any other text throws
			// FormatException.
			return element.HasAttribute(name) ? XmlConvert.ToBoolean(element.GetAttribute(name)) : current;
		}

		private static int ReadInt(XmlElement element, string name, int current)
		{
			// Invariant culture, so the number is parsed the same whatever the server's locale.
			// Non-numeric text throws FormatException.
			return element.HasAttribute(name) ? int.Parse(element.GetAttribute(name), CultureInfo.InvariantCulture) : current;
		}

		/// <summary>
		/// Zmeneny druh nebo zmenena pravidla dostanou cas zmeny; pravidla se ulozi po druhu.
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			// Only rules already loaded through EndingRules are inspected. A changed rule stamps
			// the kind even when none of the kind's own attributes changed.
			bool rulesChanged = false;
			if (_EndingRules != null)
				for (int i = 0; i < _EndingRules.Count; i++)
					rulesChanged = rulesChanged || _EndingRules[i].Changed;
			// ChangedOn is set before base.SaveAttrs so it is written in the same save. A kind
			// marked as deleted is not stamped.
			if (!IsSignedAsDeleted && (rulesChanged || GetTotalSaveState() == EnumSaveState.Changed))
				ChangedOn = DateTime.Now;
			base.SaveAttrs(CheckVersion);
			// Rules are saved after the kind itself, and not at all here when the kind is marked
			// as deleted.
			if (_EndingRules != null && !IsSignedAsDeleted)
			{
				// Every loaded rule is pointed back at this kind right after it was written,
				// including rules created by ResetToDefault.
				for (int i = 0; i < _EndingRules.Count; i++)
					_EndingRules[i].ProcessingReasonKind = this;
				_EndingRules.SaveCollection(CheckVersion);
			}
		}
	}
}

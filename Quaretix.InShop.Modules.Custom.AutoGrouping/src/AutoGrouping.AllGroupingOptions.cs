/*
 * Holds the grouping configuration: a list of grouping rules plus global options for aggregating
 * store state, amount, availability, chosen signs and numeric properties from grouped items to a
 * main product. It can be read from an XML file, or loaded from and saved to a settings section.
 * In that section an "Options" subsection holds the global values and numbered entries, and
 * "Rule_N" subsections hold the rules. CopyTo and Equals give a deep copy and a positional
 * comparison of rules, aggregation lists and option flags. AggregableNumber also builds the SQL
 * fragments that aggregate a numeric column and compare a stored value with its aggregated one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using BusinessConfig;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.BusinessLayer.Settings;
using System.IO;
using System.Web.Configuration;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
	public class AllGroupingOptions
	{
		#region Public types

		/// <summary>
		/// The value none excludes a sign from aggregation, as IsSignToAggregate and
		/// GetAllAggregableFields test it; the other values are only stored and compared here.
		/// </summary>
		public enum SignAggregationModeEnum
		{
			none,
			atleastone,
			atleastonevisible,
			allvisible,
			all
		} ;
		/// <summary>
		/// For numbers, onlyvisible and all pick the "Visible" or "All" suffix of the aggregated
		/// column in getAggregatedNumFieldCompare; none leaves the name unsuffixed and drops the
		/// value from GetAllAggregableFields.
		/// </summary>
		public enum AggregationModeEnum { none, onlyvisible, all };

		/// <summary>
		/// Decides how NULL column values affect an aggregated SQL value. In
		/// getNullTreatedAggregatedFieldSQL the NULLWHEN variants fall back to IGNORE or ASZERO for
		/// the inner expression and add an outer CASE.
		/// </summary>
		public enum AggregationNullTreatmentEnum
		{
			IGNORE,
			ASZERO,
			NULLWHENONE,
			NULLWHENALL_IGNORE,
			NULLWHENALL_ASZERO
		}

		/// <summary>
		/// The member name is written verbatim into SQL as the aggregate function, for example
		/// SUM(...), so names must stay valid SQL aggregates.
		/// </summary>
		public enum AggregationFunctionEnum { SUM, MIN, MAX, AVG, COUNT };
		#endregion

		#region Public fields
		#region GroupingOptions
		/// <summary>
		/// The constructor and LoadFromXml always leave at least one rule here; LoadRules can leave
		/// it empty when the section has no rule subsections.
		/// </summary>
		private List<GroupingRule> _groupingRules;

		public List<GroupingRule> GroupingRules
		{
			get { return _groupingRules; }
			private set
			{
				_groupingRules = value;
			}
		}

		private bool _enabled = false;
		public bool Enabled
		{
			get { return _enabled; }
			set
			{
				_enabled = value;
			}
		}
		public bool DebugEnabled { get; set; }
		public bool ManualMode { get; set; }

		public bool CreateMainEnabled { get; set; }

		public SignAggregationModeEnum UpdateMainStoreState { get; set; }
		public AggregationModeEnum UpdateMainStoreAmount { get; set; }

		public List<AggregableSign> MainStoreAggregateSigns { get; set; }
		public List<AggregableNumber> MainStoreAggregateNumbers { get; set; }

		public AggregationModeEnum UpdateMainAvailability { get; set; }
		public bool UseMinItemsAvailability { get; set; }

		public bool BindProperties { get; set; }
		/// <summary>
		/// Computed on every read by scanning each rule's property bindings, so it reflects the
		/// current rules without caching.
		/// </summary>
		public bool CreateMissingPropertiesEnabled
		{
			get
			{
				return canCreateMissingProperties();
			}
		}

		/// <summary>
		/// Not loaded, saved, copied or compared by the methods in this class.
		/// </summary>
		internal AutoGrouping.EnumDraftMode DraftMode;

		#endregion

		public bool MarkItemWithFirstPropertyValue { get; set; }
		#endregion

		#region Public methods

		/// <summary>
		/// Starts with one default rule so callers can index the list at once.
		/// MarkItemWithFirstPropertyValue is read from application settings at construction; every
		/// other option starts from a fixed default.
		/// </summary>
		public AllGroupingOptions()
		{
			_groupingRules = new List<GroupingRule>();
			_groupingRules.Add(new GroupingRule());
			UpdateMainStoreState = SignAggregationModeEnum.allvisible;
			UpdateMainStoreAmount = AggregationModeEnum.onlyvisible;
			UpdateMainAvailability = AggregationModeEnum.onlyvisible;
			UseMinItemsAvailability = false;
			CreateMainEnabled = false;
			BindProperties = false;
			MarkItemWithFirstPropertyValue = getDefCfgMarkItemWithFirstPropertyValue();
			ManualMode = false;
			DebugEnabled = false;
		}

		private bool getDefCfgMarkItemWithFirstPropertyValue()
		{
			return getDefCfgBool("MarkItemWithFirstPropertyValue");
		}

		/// <summary>
		/// Reads the appSettings key "AutoGrouping." + name. Only "1" or "true" in any letter case
		/// gives true, so "TRUE" is true while "yes", a missing key or an empty value gives false.
		/// </summary>
		private bool getDefCfgBool(string name)
		{
			if (WebConfigurationManager.AppSettings != null)
			{
				string v = WebConfigurationManager.AppSettings["AutoGrouping." + name];
				if (!String.IsNullOrEmpty(v))
				{
					if (v == "1" || v.ToLower() == "true")
						return true;
				}
			}
			return false;
		}

		#region XML load/save

		/// <summary>
		/// Root attributes and option nodes fall back to the current property values when absent,
		/// and existing rules are cleared before rule nodes are read. Any exception returns false,
		/// and fields assigned before the failure keep their new values.
		/// </summary>
		public bool LoadFromXml(string fileName)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(fileName);
				this.Enabled = doc.asBoolXmlNode("/*/@enabled", Enabled);
				this.ManualMode = doc.asBoolXmlNode("/*/@manualmode", ManualMode); ;
				this.DebugEnabled = doc.asBoolXmlNode("/*/@debug", DebugEnabled);

				XmlNodeList rulesNodeSet = doc.SelectNodes("/*/rules/rule");
				this._groupingRules.Clear();
				for (int i = 0; i < rulesNodeSet.Count; i++)
				{
					XmlNode node = rulesNodeSet[i];
					GroupingRule rule = new GroupingRule();
					if (rule.LoadFromXml(node))
					{
						_groupingRules.Add(rule);
						// The ID is the node index, not the list position, so skipped nodes leave
						// gaps: if node 1 fails to load, the loaded rules get IDs 0 and 2.
						rule.IDGroupingRule = i;
					}
				}

				XmlNode optionsNode = doc.SelectSingleNode("/*/options");
				if (optionsNode != null)
				{
					this.UpdateMainStoreState = optionsNode.getNodeValue("UpdateMainStoreState").asEnum(this.UpdateMainStoreState);
					this.UpdateMainStoreAmount = optionsNode.getNodeValue("UpdateMainStoreAmount").asEnum(this.UpdateMainStoreAmount);
					this.UpdateMainAvailability = optionsNode.getNodeValue("UpdateMainAvailability").asEnum(this.UpdateMainAvailability);
					this.UseMinItemsAvailability = optionsNode.asBoolXmlNode("UseMinItemsAvailability", this.UseMinItemsAvailability);
					this.CreateMainEnabled = optionsNode.asBoolXmlNode("CreateMainEnabled", this.CreateMainEnabled);
					this.BindProperties = optionsNode.asBoolXmlNode("BindProperties", this.BindProperties);
					this.MarkItemWithFirstPropertyValue = optionsNode.asBoolXmlNode("MarkItemWithFirstPropertyValue", MarkItemWithFirstPropertyValue);
				}

				// Restores the invariant of at least one rule when the file has none or none
				// loaded.
				if (_groupingRules.Count == 0)
					_groupingRules.Add(new GroupingRule());
				return true;
			}
			catch (IOException)
			{
				return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// A null list or a list whose modes are all none gives false; the first entry with another
		/// mode returns true.
		/// </summary>
		internal bool IsSignToAggregate()
		{
			if (this.MainStoreAggregateSigns != null)
			{
				foreach (AggregableSign sign in this.MainStoreAggregateSigns)
				{
					if (sign.Mode != SignAggregationModeEnum.none)
						return true;
				}
			}
			return false;
		}

		internal bool IsNumberToAggregate()
		{
			if (this.MainStoreAggregateNumbers != null)
			{
				foreach (AggregableNumber aggr in this.MainStoreAggregateNumbers)
				{
					if (aggr.Mode != AggregationModeEnum.none)
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns true at the first binding whose definition allows creating missing values; rules
		/// with null bindings and bindings with null definitions are skipped.
		/// </summary>
		private bool canCreateMissingProperties()
		{
			bool result = false;
			foreach (GroupingRule rule in this.GroupingRules)
			{
				if (rule.PropertyBindings != null)
				{
					foreach (PropertyValueBinding binding in rule.PropertyBindings)
					{
						if (binding.PropertyDefinition != null && binding.PropertyDefinition.CreateMissingEnabled)
							return true;
					}
				}
			}
			return result;
		}

		public bool Missing { get; set; }

		/// <summary>
		/// One sign name with its aggregation mode, stored in a settings subsection under the keys
		/// ident + ".Name" and ident + ".Mode".
		/// </summary>
		public class AggregableSign
		{
			public string SignName;
			public SignAggregationModeEnum Mode;

			#region sections load/save
			/// <summary>
			/// Returns false when the ".Name" key is absent, which ends the numbered loop in
			/// LoadOptions. It also returns false for an empty name, though the fields are set by
			/// then. The current Mode is passed to asEnum as the fallback value.
			/// </summary>
			internal bool Load(GlobalSettSubSection subSection, string ident)
			{
				if (subSection.GetSettValueObject(ident + ".Name") != null)
				{
					this.SignName = subSection.GetSettValue(ident + ".Name", String.Empty) as string;
					this.Mode = (subSection.GetSettValue(ident + ".Mode", String.Empty) as string).asEnum(this.Mode);
					return !String.IsNullOrEmpty(SignName);
				}
				return false;
			}

			internal void Save(GlobalSettSubSection subSection, string ident)
			{
				subSection.SettGlobalValue(ident + ".Name", this.SignName, true);
				subSection.SettGlobalValue(ident + ".Mode", this.Mode.ToString(), true);
			}
			#endregion

			internal void CopyTo(AggregableSign targetSign)
			{
				targetSign.Mode = this.Mode;
				targetSign.SignName = this.SignName;
			}

			/// <summary>
			/// Needs a non-null target; the static overload below handles nulls on either side.
			/// </summary>
			internal bool Equals(AggregableSign target)
			{
				return (target.Mode == this.Mode && target.SignName == this.SignName);
			}

			public static bool Equals(AggregableSign source, AggregableSign target)
			{
				if (source == null && target == null)
					return true;
				else if (source == null || target == null)
					return false;
				else
					return (source.Mode == target.Mode && source.SignName == target.SignName);
			}

		}

		/// <summary>
		/// A numeric property aggregated from the column "num" + PropertyName, stored under the
		/// ".Name", ".Mode", ".Function" and ".Null" keys. New instances default to mode none, SUM
		/// and IGNORE.
		/// </summary>
		public class AggregableNumber
		{
			public string PropertyName;
			public AggregationModeEnum Mode = AggregationModeEnum.none;
			public AggregationFunctionEnum Function = AggregationFunctionEnum.SUM;
			public AggregationNullTreatmentEnum NullTreatment = AggregationNullTreatmentEnum.IGNORE;


			#region sections load/save
			internal bool Load(GlobalSettSubSection subSection, string ident)
			{
				if (subSection.GetSettValueObject(ident + ".Name") != null)
				{
					this.PropertyName = subSection.GetSettValue(ident + ".Name", String.Empty) as string;
					this.Mode = (subSection.GetSettValue(ident + ".Mode", String.Empty) as string).asEnum(this.Mode);
					this.Function = (subSection.GetSettValue(ident + ".Function", String.Empty) as string).asEnum(this.Function);
					this.NullTreatment = (subSection.GetSettValue(ident + ".Null", String.Empty) as string).asEnum(this.NullTreatment);
					return !String.IsNullOrEmpty(PropertyName);
				}
				return false;
			}

			internal void Save(GlobalSettSubSection subSection, string ident)
			{
				subSection.SettGlobalValue(ident + ".Name", this.PropertyName, true);
				subSection.SettGlobalValue(ident + ".Mode", this.Mode.ToString(), true);
				subSection.SettGlobalValue(ident + ".Function", this.Function.ToString(), true);
				subSection.SettGlobalValue(ident + ".Null", this.NullTreatment.ToString(), true);
			}
			#endregion


			internal void CopyTo(AggregableNumber targetSign)
			{
				targetSign.Mode = this.Mode;
				targetSign.Function = this.Function;
				targetSign.NullTreatment = this.NullTreatment;
				targetSign.PropertyName = this.PropertyName;
			}

			internal bool Equals(AggregableNumber target)
			{
				return (target.Mode == this.Mode && target.PropertyName == this.PropertyName
					&& target.NullTreatment == this.NullTreatment && target.Function == this.Function);
			}

			public static bool Equals(AggregableNumber source, AggregableNumber target)
			{
				if (source == null && target == null)
					return true;
				else if (source == null || target == null)
					return false;
				else
					return (source.Mode == target.Mode && source.PropertyName == target.PropertyName
						&& source.Function == target.Function && source.NullTreatment == target.NullTreatment);
			}

			/// <summary>
			/// Example with alias "p", PropertyName "Weight", SUM, NULLWHENALL_IGNORE and
			/// onlyVisible false: the inner part becomes "SUM(p.numWeight)" and the result "CASE
			/// WHEN Count(p.numWeight) = 0 THEN Null ELSE SUM(p.numWeight) END ". With onlyVisible,
			/// hidden rows become NULL through a test on BandedProduct.bitHidden whatever the
			/// alias, so the query must expose that alias.
			/// </summary>
			public string getNullTreatedAggregatedFieldSQL(string tableAlias, bool onlyVisible)
			{
				string ifVisible_before = String.Empty;
				string ifVisible_after = String.Empty;
				if (onlyVisible)
				{
					ifVisible_before = "case when IsNull(BandedProduct.bitHidden,0) = 0 then ";
					ifVisible_after = " else null end";
				}

				AggregationNullTreatmentEnum nullTreatment = NullTreatment;
				// The NULLWHEN modes only add the outer CASE; the value inside the aggregate uses
				// the plain IGNORE or ASZERO form.
				if (nullTreatment == AggregationNullTreatmentEnum.NULLWHENALL_ASZERO)
					nullTreatment = AggregationNullTreatmentEnum.ASZERO;
				else if (nullTreatment == AggregationNullTreatmentEnum.NULLWHENALL_IGNORE)
					nullTreatment = AggregationNullTreatmentEnum.IGNORE;
				else if (nullTreatment == AggregationNullTreatmentEnum.NULLWHENONE)
					nullTreatment = AggregationNullTreatmentEnum.IGNORE;

				string fieldSQL = getNullTreatedFieldSQL(tableAlias, nullTreatment);

				string functionName = this.Function.ToString();

				string result = functionName + "(" + ifVisible_before + fieldSQL + ifVisible_after + ")";
				string result2 = tableAlias + ".num" + this.PropertyName;
				string result3 = result2;

				if (onlyVisible)
				{
					result3 = ifVisible_before + result2 + ifVisible_after;
				}

				switch (NullTreatment)
				{
					case AggregationNullTreatmentEnum.IGNORE:
						break;
					case AggregationNullTreatmentEnum.ASZERO:
						break;
					case AggregationNullTreatmentEnum.NULLWHENALL_IGNORE:
					case AggregationNullTreatmentEnum.NULLWHENALL_ASZERO:
						// Count skips NULLs, so when every counted value is NULL the count is 0
						// and the whole expression is NULL instead of the aggregate.
						result = "CASE WHEN Count(" + result3 + ") = 0 THEN Null ELSE " + result + " END ";
						break;
					// Count(field) counts non-NULL values while Count(IsNull(field,0)) counts
					// every row (only visible rows when onlyVisible). For values 5, NULL and 3
					// these give 2 and 3, so the result is NULL.
					case AggregationNullTreatmentEnum.NULLWHENONE:
						// if there is at least one Null wins.
						result = "CASE WHEN Count(" + result3 + ") != Count("
							+ ifVisible_before + "IsNull(" + result2 + ",0)" + ifVisible_after + ") THEN Null ELSE " + result + " END ";
						break;
					default:
						break;
				}

				return result;
			}


			/// <summary>
			/// IGNORE returns the bare column, which SQL aggregates skip when NULL. Every other
			/// value, including the NULLWHEN variants, wraps it in IsNull(...,0) so NULL counts as
			/// zero.
			/// </summary>
			public string getNullTreatedFieldSQL(
				string tableAlias,
				AllGroupingOptions.AggregationNullTreatmentEnum nullTreatment)
			{
				string fieldSQL = tableAlias + ".num" + PropertyName;
				string fieldSQLWrapped = "IsNull(" + fieldSQL + ",0)";
				switch (nullTreatment)
				{
					case AllGroupingOptions.AggregationNullTreatmentEnum.IGNORE:
						return fieldSQL;
					case AllGroupingOptions.AggregationNullTreatmentEnum.ASZERO:
						break;
					default:
						break;
				}
				return fieldSQLWrapped;
			}



			/// <summary>
			/// Builds an assignment from the column to the aggregated field. For PropertyName
			/// "Weight" with mode all it gives "numWeight = WeightSumAll".
			/// </summary>
			internal string getAggregatedNumFieldAssign()
			{
				return getAggregatedNumFieldCompare(PropertyName + "Sum", EnumCompareOperator.eq, true);
			}


			/// <summary>
			/// For mode onlyvisible and neq this gives "IsNull(numWeight, -99999999) &lt;&gt;
			/// IsNull(WeightSumVisible, -99999999)". Both sides take the same replacement for NULL,
			/// so two NULLs compare equal instead of yielding unknown.
			/// </summary>
			internal string getAggregatedNumFieldCompare(EnumCompareOperator compareOperator)
			{
				return getAggregatedNumFieldCompare(PropertyName + "Sum", compareOperator, false);
			}

			private string getAggregatedNumFieldCompare(
				string aggregatedFieldName, EnumCompareOperator compareOperator, bool assign)
			{
				string sqlOperator = "=";
				string backendValue = "num" + this.PropertyName;

				// Any operator other than neq produces "=".
				if (compareOperator == EnumCompareOperator.neq)
				{
					sqlOperator = "<>";
				}

				string aggregateValueToStore = aggregatedFieldName;

				switch (this.Mode)
				{
					case AggregationModeEnum.all:
						aggregateValueToStore = aggregatedFieldName + "All";
						break;
					case AggregationModeEnum.onlyvisible:
						aggregateValueToStore = aggregatedFieldName + "Visible";
						break;
					default:
						break;
				}

				string v1 = backendValue;
				string v2 = aggregateValueToStore;
				if (!assign)
				{
					v1 = "IsNull(" + backendValue + ", -99999999)";
					v2 = "IsNull(" + aggregateValueToStore + ", -99999999)";
				}

				string result = v1 + " " + sqlOperator + " " + v2;
				return result;
			}
		}

		#endregion
		#endregion

		#region Helpers
		#region Metody pro načítání a ukládání
		/// <summary>
		/// Options are read before rules; LoadOptions also sets LastChanged.
		/// </summary>
		public void Load(GlobalSettSection section)
		{
			LoadOptions(section);
			LoadRules(section);
		}

		/// <summary>
		/// All subsections are cleared and saved before anything is written, so a Rule_N left over
		/// from a longer earlier list is not read back by LoadRules. PrepareForUpdate is called
		/// again before the second batch of writes.
		/// </summary>
		public void Save(GlobalSettSection section)
		{
			section.PrepareForUpdate();
			section.GlobalSettSubSectionCollection.ClearItems();
			section.Save();
			section.PrepareForUpdate();

			SaveOptions(section);
			SaveRules(section);
			section.Save();
		}

		/// <summary>
		/// Rules are copied through the GroupingRule copy constructor and aggregation entries
		/// through CopyTo, so the target shares no list or entry objects with this instance.
		/// DraftMode, Missing, LastChanged and CreateMissingDraftsEnabled are not copied. Throws
		/// ArgumentNullException for a null target.
		/// </summary>
		public void CopyTo(AllGroupingOptions target)
		{
			if (target == null)
				throw new ArgumentNullException();

			target.BindProperties = this.BindProperties;
			target.CreateMainEnabled = this.CreateMainEnabled;
			target._groupingRules = new List<GroupingRule>();
			foreach (GroupingRule rule in this.GroupingRules)
			{
				GroupingRule newRule = new GroupingRule(rule);
				target.GroupingRules.Add(newRule);
			}
			target.MainStoreAggregateSigns = new List<AggregableSign>();
			foreach (AggregableSign sign in this.MainStoreAggregateSigns)
			{
				AggregableSign targetSign = new AggregableSign();
				sign.CopyTo(targetSign);
				target.MainStoreAggregateSigns.Add(targetSign);
			}
			target.MainStoreAggregateNumbers = new List<AggregableNumber>();
			foreach (AggregableNumber aggr in this.MainStoreAggregateNumbers)
			{
				AggregableNumber targetSign = new AggregableNumber();
				aggr.CopyTo(targetSign);
				target.MainStoreAggregateNumbers.Add(targetSign);
			}
			target.ManualMode = this.ManualMode;
			target.DebugEnabled = this.DebugEnabled;
			target.Enabled = this.Enabled;
			target.UpdateMainAvailability = this.UpdateMainAvailability;
			target.UpdateMainStoreAmount = this.UpdateMainStoreAmount;
			target.UpdateMainStoreState = this.UpdateMainStoreState;
			target.UseMinItemsAvailability = this.UseMinItemsAvailability;
			target.MarkItemWithFirstPropertyValue = this.MarkItemWithFirstPropertyValue;
		}

		/// <summary>
		/// Rules and aggregation entries are compared by position, so the same rules in another
		/// order are not equal. When both rule lists are null the comparison moves on to the
		/// remaining fields. It compares the same set of fields that CopyTo copies.
		/// </summary>
		public bool Equals(AllGroupingOptions target)
		{
			if (target == null)
				throw new ArgumentNullException();

			bool result = target.BindProperties == this.BindProperties;
			result = result && target.CreateMainEnabled == this.CreateMainEnabled;

			if (target.GroupingRules != null && this.GroupingRules != null)
			{
				result = result && target._groupingRules.Count == this.GroupingRules.Count;
				if (result)
				{
					for (int i = 0; i < this.GroupingRules.Count; i++)
					{
						GroupingRule rule = this.GroupingRules[i];
						GroupingRule targetRule = target.GroupingRules[i];
						result = result && rule.Equals(targetRule);
					}
				}
			}
			else
			{
				if (target.GroupingRules == null && this.GroupingRules != null)
					return false;
				else if (target.GroupingRules != null && this.GroupingRules == null)
					return false;
			}

			result = result && EqualsAggregableSigns(this.MainStoreAggregateSigns, target.MainStoreAggregateSigns);
			result = result && EqualsAggregableNumbers(this.MainStoreAggregateNumbers, target.MainStoreAggregateNumbers);
			result = result && target.ManualMode == this.ManualMode;
			result = result && target.DebugEnabled == this.DebugEnabled;
			result = result && target.Enabled == this.Enabled;

			result = result && target.UpdateMainAvailability == this.UpdateMainAvailability;
			result = result && target.UpdateMainStoreAmount == this.UpdateMainStoreAmount;
			result = result && target.UpdateMainStoreState == this.UpdateMainStoreState;
			result = result && target.UseMinItemsAvailability == this.UseMinItemsAvailability;
			result = result && target.MarkItemWithFirstPropertyValue == this.MarkItemWithFirstPropertyValue;

			return result;
		}

		/// <summary>
		/// Equal only when both are null, or both have the same count and match entry by entry at
		/// the same index.
		/// </summary>
		private static bool EqualsAggregableSigns(List<AggregableSign> list1, List<AggregableSign> list2)
		{
			if (list1 == null && list2 == null)
				return true;
			else if (list1 == null || list2 == null)
				return false;
			else if (list1.Count != list2.Count)
				return false;
			else
			{
				bool result = true;
				for (int i = 0; i < list1.Count; i++)
				{
					AggregableSign s1 = list1[i];
					AggregableSign s2 = list2[i];
					result = result && AggregableSign.Equals(s1, s2);
				}
				return result;
			}
		}

		private static bool EqualsAggregableNumbers(List<AggregableNumber> list1, List<AggregableNumber> list2)
		{
			if (list1 == null && list2 == null)
				return true;
			else if (list1 == null || list2 == null)
				return false;
			else if (list1.Count != list2.Count)
				return false;
			else
			{
				bool result = true;
				for (int i = 0; i < list1.Count; i++)
				{
					AggregableNumber s1 = list1[i];
					AggregableNumber s2 = list2[i];
					result = result && AggregableNumber.Equals(s1, s2);
				}
				return result;
			}
		}

		/// <summary>
		/// If the "Options" subsection is missing, one is added so the reads below fall back to
		/// defaults. Unlike the other flags, CreateMainEnabled and BindProperties fall back to
		/// false rather than to their current values. Numbered entries are read from 1 upward until
		/// the first missing or empty name, so with entries 1, 2 and 4 only 1 and 2 are loaded.
		/// </summary>
		private void LoadOptions(GlobalSettSection section)
		{
			string subSectionCode = "Options";
			GlobalSettSubSection subSection = section.FindSubSection(subSectionCode);
			if (subSection == null)
			{
				subSection = section.AddNewSubSection();
				subSection.SubSectionCode = subSectionCode;
			}

			this._enabled = subSection.GetSettValue("Enabled").asBool(this._enabled);

			// LastChanged is the later of the section's change time and its object's creation
			// time.
			LastChanged = section.ChangedOn;
			if (section.ISObject.CreatedOn > LastChanged)
				LastChanged = section.ISObject.CreatedOn;

			this.CreateMainEnabled = subSection.GetSettValue("CreateMainEnabled").asBool(false);
			this.BindProperties = subSection.GetSettValue("BindProperties").asBool(false);
			this.UpdateMainAvailability = (subSection.GetSettValue("UpdateMainAvailability", String.Empty) as string).asEnum(this.UpdateMainAvailability);
			this.UpdateMainStoreAmount = (subSection.GetSettValue("UpdateMainStoreAmount", String.Empty) as string).asEnum(this.UpdateMainStoreAmount);
			this.UpdateMainStoreState = (subSection.GetSettValue("UpdateMainStoreState", String.Empty) as string).asEnum(this.UpdateMainStoreState);
			this.UseMinItemsAvailability = subSection.GetSettValue("UseMinItemsAvailability").asBool(this.UseMinItemsAvailability);

			MainStoreAggregateSigns = new List<AggregableSign>();
			MainStoreAggregateNumbers = new List<AggregableNumber>();
			int i = 0;
			while (true)
			{
				i++;
				string ident = "AggregateSigns." + i.ToString();
				AggregableSign aggr = new AggregableSign();
				if (aggr.Load(subSection, ident))
				{
					MainStoreAggregateSigns.Add(aggr);
				}
				else
				{
					break;
				}
			}

			i = 0;
			while (true)
			{
				i++;
				string ident = "AggregateNumbers." + i.ToString();
				AggregableNumber aggr = new AggregableNumber();
				if (aggr.Load(subSection, ident))
				{
					MainStoreAggregateNumbers.Add(aggr);
				}
				else
				{
					break;
				}
			}
		}

		/// <summary>
		/// Accepts any subsection whose code starts with "rule_" in any letter case, except codes
		/// containing "propertybinding". Rules come in the collection's order, not by their number.
		/// </summary>
		private void LoadRules(GlobalSettSection section)
		{
			_groupingRules.Clear();
			foreach (GlobalSettSubSection subSection in section.GlobalSettSubSectionCollection)
			{
				if (subSection.SubSectionCode.ToLower().StartsWith("rule_")
					&& !subSection.SubSectionCode.ToLower().Contains("propertybinding"))
				{
					GroupingRule rule = new GroupingRule();
					rule.Load(subSection);
					_groupingRules.Add(rule);
				}
			}
		}

		/// <summary>
		/// Numbering from 1 matches the loop in LoadOptions, which stops at the first gap. Both
		/// aggregation lists must be non-null here.
		/// </summary>
		private void SaveOptions(GlobalSettSection section)
		{
			string subSectionCode = "Options";
			GlobalSettSubSection subSection = section.FindSubSection(subSectionCode);
			if (subSection == null)
			{
				subSection = section.AddNewSubSection();
				subSection.SubSectionCode = subSectionCode;
			}

			subSection.SettGlobalValue("Enabled", this._enabled, true);
			subSection.SettGlobalValue("CreateMainEnabled", this.CreateMainEnabled, true);
			subSection.SettGlobalValue("BindProperties", this.BindProperties, true);
			subSection.SettGlobalValue("UpdateMainAvailability", this.UpdateMainAvailability.ToString(), true);
			subSection.SettGlobalValue("UpdateMainStoreAmount", this.UpdateMainStoreAmount.ToString(), true);
			subSection.SettGlobalValue("UpdateMainStoreState", this.UpdateMainStoreState.ToString(), true);
			subSection.SettGlobalValue("UseMinItemsAvailability", this.UseMinItemsAvailability.ToString(), true);

			for (int i = 0; i < MainStoreAggregateSigns.Count; i++)
			{
				string ident = "AggregateSigns." + (i + 1).ToString();
				AggregableSign aggr = MainStoreAggregateSigns[i];
				aggr.Save(subSection, ident);
			}

			for (int i = 0; i < MainStoreAggregateNumbers.Count; i++)
			{
				string ident = "AggregateNumbers." + (i + 1).ToString();
				AggregableNumber aggr = MainStoreAggregateNumbers[i];
				aggr.Save(subSection, ident);
			}

		}

		/// <summary>
		/// The "Rule_" prefix matches the filter in LoadRules; each rule writes its own values
		/// through GroupingRule.Save.
		/// </summary>
		private void SaveRules(GlobalSettSection section)
		{
			for (int i = 0; i < this.GroupingRules.Count; i++)
			{
				string subSectionCode = "Rule_" + (i + 1);
				GlobalSettSubSection subSection = section.FindSubSection(subSectionCode);
				if (subSection == null)
				{
					subSection = section.AddNewSubSection();
					subSection.SubSectionCode = subSectionCode;
				}

				GroupingRule rule = this.GroupingRules[i];
				rule.Save(subSection);
			}
		}
		#endregion

		private bool isRuleWithMainCreation()
		{
			foreach (GroupingRule rule in this.GroupingRules)
			{
				if (rule.Active)
				{
					if (rule.CreateMainProductEnabled)
					{
						return true;
					}
				}
			}
			return false;
		}

		private bool isRuleWithPropertiesBinding()
		{
			foreach (GroupingRule rule in this.GroupingRules)
			{
				if (rule.Active)
				{
					if (rule.PropertyBindings != null && rule.PropertyBindings.Count > 0)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Only ever switches the flags on: each becomes true when some active rule creates main
		/// products or has property bindings, and a flag that is already true stays true.
		/// </summary>
		public void EnsureGlobalOptions()
		{
			if (!this.CreateMainEnabled)
				this.CreateMainEnabled = this.isRuleWithMainCreation();

			if (!this.BindProperties)
			{
				this.BindProperties = this.isRuleWithPropertiesBinding();
			}
		}

		internal int GetActiveRulesCount()
		{
			int result = 0;
			for (int i = 0; i < this._groupingRules.Count; i++)
			{
				if (this._groupingRules[i].Active)
					result += 1;
			}
			return result;
		}

		/// <summary>
		/// The fixed names NotInStore, AmountInStore and DeliveryTime come first, then sign names
		/// and property names whose mode is not none. Both aggregation lists must be non-null.
		/// </summary>
		internal List<string> GetAllAggregableFields()
		{
			List<string> names = new List<string>();
			if (UpdateMainStoreState != SignAggregationModeEnum.none)
			{
				names.Add("NotInStore");
			}
			if (UpdateMainStoreAmount != AggregationModeEnum.none)
				names.Add("AmountInStore");
			if (UpdateMainAvailability != AggregationModeEnum.none)
				names.Add("DeliveryTime");
			foreach (AggregableSign sign in MainStoreAggregateSigns)
			{
				if (sign.Mode != SignAggregationModeEnum.none)
				{
					names.Add(sign.SignName);
				}
			}
			foreach (AggregableNumber number in MainStoreAggregateNumbers)
			{
				if (number.Mode != AggregationModeEnum.none)
				{
					names.Add(number.PropertyName);
				}
			}
			return names;
		}


		/// <summary>
		/// DateTime of the last change of the options (GlobalSettOption).
		/// </summary>
		public DateTime LastChanged { get; set; }
		public bool CreateMissingDraftsEnabled { get; set; }

		#endregion

	}
}

/*
 * Loads filter constraint definitions and saved filters from stored procedures through DbEngine,
 * turns them into localized display text, and writes edited filter trees back. GetConstraints and
 * GetAllConstraints unpack packed text columns into Constraint objects. GetFilter rebuilds a
 * filter's level tree, then matches each stored condition to one of those constraints by ID and
 * types its value with assignConditionValue. SaveFilter writes the tree depth-first through
 * InsertFilterLevels, and EditFilter shows the editor before calling SaveFilter. The static
 * helpers share no state; they read only the LanguageManager and BusinessCore of the
 * infrastructure passed to them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using Quaretix.InShop.UserFilters;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;
using System.Globalization;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.Designer
{
	public class FilterManager
	{
		#region Constructor and variables

		/// <summary>
		/// The only instance state; the database, language and business access of every instance
		/// method goes through it.
		/// </summary>
		private DesignerInfrastructure infrastructure;
		/// <summary>
		/// Separates packed entries in the possible-values and possible-values-description columns,
		/// e.g. "A|B||C" yields three entries because empty ones are removed.
		/// </summary>
		private const char VALUES_SEPARATOR = '|';

		public FilterManager(DesignerInfrastructure infrastructure)
		{
			this.infrastructure = infrastructure;
		}

		#endregion

		#region Filter constraints

		/// <summary>
		/// Reads the constraints of one module; each row carries its name, data type and possible
		/// values packed into single text columns that are unpacked below.
		/// </summary>
		public List<Constraint> GetConstraints(Guid moduleID)
		{
			List<Constraint> result = new List<Constraint>();
			using (SqlDataReader rd = infrastructure.DbEngine.ExecuteReader("DSG_Filters_GetConstraints", moduleID))
			{
				while (rd.Read())
				{
					Constraint c = new Constraint();
					c.ID = Convert.ToInt32(rd["intID"]);
					
					string constraintName = Convert.ToString(rd["strConstraint"]);
					// A name such as "Currency[currencyuid;languid]" becomes ConstraintName
					// "Currency" with additional constraints "currencyuid" and "languid"; pos > 0
					// requires at least one character before the bracket.
					int pos = constraintName.IndexOf('[');
					if (pos > 0 && constraintName.EndsWith("]"))
					{
						string additional = constraintName.Substring(pos + 1);
						// Drops the closing bracket and trims, so "X[ ]" adds no additional
						// constraints.
						additional = additional.Substring(0, additional.Length - 1).Trim();
						if (!string.IsNullOrEmpty(additional))
							c.AdditionalConstraints.AddRange(additional.Split(';'));
						constraintName = constraintName.Substring(0, pos);
					}

					c.ConstraintName = constraintName;
					c.ModuleID = moduleID;
					c.ConstraintDescription = Convert.ToString(rd["strConstraintDescription"]);

					#region Data type zpracuju

					// A type such as "System.Int32/currencyuid" splits into DataType int and
					// TypeSpec "currencyuid"; the part before the slash must be a name
					// Type.GetType can resolve.
					string dtString = Convert.ToString(rd["strDataType"]);
					if (dtString.Contains("/"))
					{	//zpracovani specifikacniho typu
						int spec = dtString.IndexOf('/');
						if (spec < dtString.Length)
							c.TypeSpec = dtString.Substring(spec+1);
						dtString = dtString.Substring(0, spec);
					}
					c.DataType = Type.GetType(dtString);

					#endregion

					#region possible values

					// Convert.ToString turns DBNull into an empty string, so a missing column
					// splits into no entries.
					string pvString = Convert.ToString(rd["strPossibleValues"]);
					if (pvString != null)
					{
						string[] pv = pvString.Split(new char[] { VALUES_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
						// Strings and enums keep the raw text entries; int entries that fail to
						// parse are dropped, and other data types get no possible values.
						if (c.DataType == typeof(string) || c.DataType.IsEnum)
						{
							c.PossibleValues.AddRange(pv);
						}
						else if (c.DataType == typeof(int))
						{
							int tryIntValue;
							for (int i = 0; i < pv.Length; i++)
								if (int.TryParse(pv[i], out tryIntValue))
									c.PossibleValues.Add(tryIntValue);
						}
					}

					#endregion

					#region Possible value description

					string pvdString = Convert.ToString(rd["strPossibleValuesDescription"]);
					if (pvdString != null)
					{
						string[] pvd = pvdString.Split(new char[] { VALUES_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
						c.PossibleValuesDescription.AddRange(pvd);
					}

					#endregion

					result.Add(c);
				}
			}
			return result;
		}

		/// <summary>
		/// Same unpacking as GetConstraints but across all modules, so the module ID is read from
		/// each row instead of being passed in.
		/// </summary>
		public List<Constraint> GetAllConstraints()
		{
			List<Constraint> result = new List<Constraint>();
			using (SqlDataReader rd = infrastructure.DbEngine.ExecuteReader("DSG_Filters_GetAllConstraints"))
			{
				while (rd.Read())
				{
					Constraint c = new Constraint();
					c.ID = Convert.ToInt32(rd["intID"]);

					string constraintName = Convert.ToString(rd["strConstraint"]);
					// Unlike GetConstraints the inner text is not trimmed or checked for empty, so
					// "X[]" adds one empty entry to AdditionalConstraints.
					if (constraintName.Contains("[") && constraintName.EndsWith("]"))
					{	//zpracovani doplnkovych constraintu
						int start = constraintName.IndexOf('[');
						string additional = constraintName.Substring(start + 1);
						additional = additional.Substring(0, additional.Length - 1);
						constraintName = constraintName.Substring(0, start);
						c.AdditionalConstraints.AddRange(additional.Split(';'));
					}

					c.ConstraintName = constraintName;
					c.ModuleID = new Guid(Convert.ToString(rd["guidModuleID"]));
					c.ConstraintDescription = Convert.ToString(rd["strConstraintDescription"]);

					#region Data type zpracuju

					string dtString = Convert.ToString(rd["strDataType"]);
					if (dtString.Contains("/"))
					{	//zpracovani specifikacniho typu
						int spec = dtString.IndexOf('/');
						if (spec < dtString.Length)
							c.TypeSpec = dtString.Substring(spec + 1);
						dtString = dtString.Substring(0, spec);
					}
					c.DataType = Type.GetType(dtString);

					#endregion

					#region possible values

					string pvString = Convert.ToString(rd["strPossibleValues"]);
					if (pvString != null)
					{
						// Trims the whole packed string before splitting, so surrounding
						// whitespace does not end up in the first or last entry.
						string[] pv = pvString.Trim().Split(new char[] { VALUES_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
						if (c.DataType == typeof(string) || c.DataType.IsEnum)
						{
							c.PossibleValues.AddRange(pv);
						}
						else if (c.DataType == typeof(int))
						{
							int tryIntValue;
							for (int i = 0; i < pv.Length; i++)
								if (int.TryParse(pv[i], out tryIntValue))
									c.PossibleValues.Add(tryIntValue);
						}
					}

					#endregion

					#region Possible value description

					string pvdString = Convert.ToString(rd["strPossibleValuesDescription"]);
					if (pvdString != null)
					{
						string[] pvd = pvdString.Trim().Split(new char[] { VALUES_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
						c.PossibleValuesDescription.AddRange(pvd);
					}

					#endregion

					result.Add(c);
				}
			}
			return result;
		}

		#endregion

		#region Search operators

		/// <summary>
		/// Maps the four logical operators to their resource texts; any other value gives an empty
		/// string.
		/// </summary>
		public static string GetLogicalOperatorFriendlyName(EnumLogicalOperator actualOperator, DesignerInfrastructure infrastructure)
		{
			switch (actualOperator)
			{
				case EnumLogicalOperator.AND:
					return infrastructure.LanguageManager.GetString("Normal", "SimpleFilterConstructor.cbRootLevel.Items.AND");
				case EnumLogicalOperator.OR:
					return infrastructure.LanguageManager.GetString("Normal", "SimpleFilterConstructor.cbRootLevel.Items.OR");
				case EnumLogicalOperator.NAND:
					return infrastructure.LanguageManager.GetString("Normal", "SimpleFilterConstructor.cbRootLevel.Items.NAND");
				case EnumLogicalOperator.NOR:
					return infrastructure.LanguageManager.GetString("Normal", "SimpleFilterConstructor.cbRootLevel.Items.NOR");
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Builds the resource key from the enum name, e.g. AND reads
		/// "SimpleFilterConstructor.ShortLogicalOperator.AND".
		/// </summary>
		public static string GetLogicalOperatorShortFriendlyName(EnumLogicalOperator actualOperator, DesignerInfrastructure infrastructure)
		{
			return infrastructure.LanguageManager.GetString("Normal", "SimpleFilterConstructor.ShortLogicalOperator." + actualOperator.ToString());
		}

		/// <summary>
		/// Gives the starting value of a new condition: the first possible value for string and int
		/// when there are any, otherwise an empty string or 0, 0.0 for double, true for bool, the
		/// current time for DateTime, and null for any other type.
		/// </summary>
		public static object GetConditionDefaultValue(Constraint constraint)
		{
			if (constraint.DataType == typeof(string))
			{
				if (constraint.PossibleValues.Count == 0)
				{
					return String.Empty;
				}
				else
					return constraint.PossibleValues[0];
			}
			else if (constraint.DataType == typeof(int))
			{
				if (constraint.PossibleValues.Count == 0)
					return Convert.ToInt32(0);
				else return constraint.PossibleValues[0];
			}
			else if (constraint.DataType == typeof(double))
				return Convert.ToDouble(0);
			else if (constraint.DataType == typeof(bool))
				return true;
			else if (constraint.DataType == typeof(DateTime))
				return DateTime.Now;
			else return null;
		}

		/// <summary>
		/// Same choice as GetConditionDefaultValue, but the branch follows the given type while the
		/// possible values still come from the constraint.
		/// </summary>
		public static object GetDefaultValueForType(Constraint constraint, Type DataType)
		{
			if (DataType == typeof(string))
			{
				if (constraint.PossibleValues.Count == 0)
				{
					return String.Empty;
				}
				else
					return constraint.PossibleValues[0];
			}
			else if (DataType == typeof(int))
			{
				if (constraint.PossibleValues.Count == 0)
					return Convert.ToInt32(0);
				else return constraint.PossibleValues[0];
			}
			else if (DataType == typeof(double))
				return Convert.ToDouble(0);
			else if (DataType == typeof(bool))
				return true;
			else if (DataType == typeof(DateTime))
				return DateTime.Now;
			else return null;
		}

		/// <summary>
		/// Finds the next free number for a default filter name: with prefix P and names "P 2", "p
		/// 7" and "P x", the numbers 2 and 7 parse, "x" is skipped, and the result is 8; with no
		/// match the result is 1.
		/// </summary>
		public static int GetIndexOfNewFilter(List<Filter> filters, DesignerInfrastructure infrastructure)
		{
			int lastIndex = 0;
			string prefix = infrastructure.LanguageManager.GetString("FilterEdit_NewFilter");
			foreach (Filter f in filters)
			{
				// The comparison ignores case, and the rest of the name is trimmed before parsing,
				// so "P7" and "P 7" both count as 7.
				if (f.Name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
				{
					string num = f.Name.Substring(prefix.Length).Trim();
					int tryNumber;
					if (int.TryParse(num, out tryNumber))
						if (tryNumber > lastIndex)
							lastIndex = tryNumber;
				}
			}
			return lastIndex + 1;
		}

		/// <summary>
		/// Some operators use numeric resource IDs and some use named keys; any value without a
		/// case falls back to the same text as Equal.
		/// </summary>
		public static string GetSearchOperatorFriendlyName(EnumSearchOperator actualOperator, DesignerInfrastructure infrastructure)
		{
			switch (actualOperator)
			{
				case EnumSearchOperator.NotEqual:
					return infrastructure.LanguageManager.GetString(1754);
				case EnumSearchOperator.LessThan:
					return infrastructure.LanguageManager.GetString(1755);
				case EnumSearchOperator.GreaterThan:
					return infrastructure.LanguageManager.GetString(1753);
				case EnumSearchOperator.Equal:
					return infrastructure.LanguageManager.GetString(1751);
				case EnumSearchOperator.Contains:
					return infrastructure.LanguageManager.GetString(1756);
				case EnumSearchOperator.Starts:
					return infrastructure.LanguageManager.GetString("Normal", "FilterConstructor.SearchOperator.StartsWith");
				case EnumSearchOperator.Older:
					return infrastructure.LanguageManager.GetString("Normal", "FilterConstructor.SearchOperator.Older");
				case EnumSearchOperator.Younger:
					return infrastructure.LanguageManager.GetString("Normal", "FilterConstructor.SearchOperator.Younger");
				case EnumSearchOperator.LessThanOrEqual:
					return infrastructure.LanguageManager.GetString(1752);
				case EnumSearchOperator.NotEmpty:
					return infrastructure.LanguageManager.GetString(1757);
				default:
					return infrastructure.LanguageManager.GetString(1751);
			}
		}

		/// <summary>
		/// Short form of the operator text, keyed by the enum name, e.g.
		/// "SimpleFilterConstructor.ShortSearchOperator.Contains".
		/// </summary>
		public static string GetSearchOperatorShortFriendlyName(EnumSearchOperator actualOperator, DesignerInfrastructure infrastructure)
		{
			string value = infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortSearchOperator." + actualOperator.ToString());
			return value;
		}

		public static List<EnumSearchOperator> GetSearchOperators(Constraint constraint)
		{
			return GetSearchOperators(constraint, null);
		}

		/// <summary>
		/// Vrátí ID ISObjectu jako že to je iSObjectUID, true pokud se jedná 
		/// </summary>
		private static bool isISObjectUID(string typeSpec)
		{
			// A null spec means the constraint does not point at a business object; "CurrencyUID"
			// and "currencyuniqueid" both match because the check lowercases first.
			if (typeSpec == null) return false;
			if (typeSpec.ToLower().EndsWith("uniqueid") || typeSpec.ToLower().EndsWith("uid")) return true;
			return false;
		}

		/// <summary>
		/// Builds the operators the editor offers for a constraint. A string with possible values
		/// gets only Empty, or nothing when it is ntext. A string without possible values gets
		/// Empty, NotEmpty, Contains, Starts, NotEqual, LessThan, GreaterThan and LessThanOrEqual,
		/// or just Contains and Starts for ntext. Bool and enum get Empty and NotEmpty, and
		/// DateTime adds Older and Younger to the comparison operators.
		/// </summary>
		public static List<EnumSearchOperator> GetSearchOperators(Constraint constraint,ConstraintDef constraintDef)
		{
			List<EnumSearchOperator> result = new List<EnumSearchOperator>();
			bool bIsNTEXT = false;
			if (constraint.DataType == typeof(string))
			{
				//jedna se o NTEXT -> nelze zjistovat empty
				if (constraintDef != null && constraintDef.ConstraintType == "ntext") bIsNTEXT = true;
			}

			if (!bIsNTEXT)
				result.Add(EnumSearchOperator.Empty);

			if (constraint.DataType != typeof(string) || constraint.PossibleValues.Count == 0)
			{
				if (!bIsNTEXT)
					result.Add(EnumSearchOperator.NotEmpty);
				if (constraint.DataType == typeof(string))
				{
					result.Add(EnumSearchOperator.Contains);
					result.Add(EnumSearchOperator.Starts);

					if (!string.IsNullOrEmpty(constraint.TypeSpec))
					{	//ISObjekt nemá smysl podporovat lt,gt,lte,gte
						string ToCompare = constraint.TypeSpec.ToLower();
						// A type spec naming a business object by UID replaces whatever was
						// collected with just Empty and NotEmpty and returns at once, even for
						// ntext.
						if (isISObjectUID(ToCompare))
						{
							result.Clear();
							result.Add(EnumSearchOperator.Empty);
							result.Add(EnumSearchOperator.NotEmpty);
							return result;
						}
					}
				}

				if (constraint.DataType != typeof(bool) && !constraint.DataType.IsEnum)
				{	//bool -> ocividne jen Empty a NotEmpty
					//enum -> hodnota je jen jedna - ne jedna z nekolika, proto tady not Equal
					if (!bIsNTEXT)
					{
						result.Add(EnumSearchOperator.NotEqual);
						result.Add(EnumSearchOperator.LessThan);
						result.Add(EnumSearchOperator.GreaterThan);

						result.Add(EnumSearchOperator.LessThanOrEqual);
					}
				}

				if (constraint.DataType == typeof(DateTime))
				{
					result.Add(EnumSearchOperator.Older);
					result.Add(EnumSearchOperator.Younger);
				}
			}

			return result;
		}

		/// <summary>
		/// Fixed list of eight operators, independent of any constraint; Equal, Older and Younger
		/// are not part of it.
		/// </summary>
		public static List<EnumSearchOperator> GetAllSearchOperators()
		{
			List<EnumSearchOperator> result = new List<EnumSearchOperator>();
			result.Add(EnumSearchOperator.Empty);
			result.Add(EnumSearchOperator.NotEmpty);
			result.Add(EnumSearchOperator.Contains);
			result.Add(EnumSearchOperator.Starts);
			result.Add(EnumSearchOperator.NotEqual);
			result.Add(EnumSearchOperator.LessThan);
			result.Add(EnumSearchOperator.GreaterThan);
			result.Add(EnumSearchOperator.LessThanOrEqual);
			return result;
		}

		#endregion

		#region Filter names and descriptions

		/// <summary>
		/// Joins the condition texts of the root level with the short logical operator, e.g.
		/// conditions A and B under AND read "A &lt;and&gt; B". NAND and NOR get the "Not" text in
		/// front. Only simple filters get a text; for others it is empty.
		/// </summary>
		public static string GetFilterFriendlyName(Filter filter, DesignerInfrastructure infrastructure)
		{
			if (filter.IsSimpleFilter)
			{
				string result = string.Empty;
				FilterLevel root = filter.Levels[0];
				foreach (SelectCondition condition in root.SelectConditions)
				{
					string condName = GetConditionFriendlyName(condition, infrastructure);
					// The separator is only added between two non-empty parts, so a condition
					// whose text is empty leaves no doubled operator.
					if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(condName))
					{
						result = result + " " + GetLogicalOperatorShortFriendlyName(root.LogicalOperator, infrastructure) + " ";
					}
					result += condName;
				}
				if (root.LogicalOperator == EnumLogicalOperator.NAND || root.LogicalOperator == EnumLogicalOperator.NOR)
				{
					result = infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortLogicalOperator.Not") + " " + result;
				}
				return result;
			}
			else return string.Empty;
		}

		/// <summary>
		/// Bool conditions read as the constraint name plus a flag-set or flag-not-set text, and a
		/// null value counts as not set. For other types, Empty and NotEmpty with no value use
		/// dedicated texts, and otherwise the value is shown quoted after the operator text.
		/// </summary>
		public static string GetConditionFriendlyName(SelectCondition condition, DesignerInfrastructure infrastructure)
		{
			string result = string.Empty;
			if (condition.Constraint.DataType == typeof(bool))
			{
				result = getConstraintFriendlyName(infrastructure, condition);
				if (condition.Value != null && (bool)(condition.Value))
				{
					result = result + " " + infrastructure.LanguageManager.GetString("SimpleFilterConstructor.FlagIsSet");
				}
				else
					result = result + " " + infrastructure.LanguageManager.GetString("SimpleFilterConstructor.FlagIsNotSet");
				return result;
			}
			else
			{
				if (condition.SearchOperator == EnumSearchOperator.Empty && string.IsNullOrEmpty(condition.ValueAsString as string))
					result = getConditionIsEmptyFriendlyName(condition, infrastructure);
				else if (condition.SearchOperator == EnumSearchOperator.NotEmpty && string.IsNullOrEmpty(condition.ValueAsString as string))
					result = getConditionIsNotEmptyFriendlyName(condition, infrastructure);
				else
				{
					// With a type spec the stored value is a business object key, so it is
					// replaced by that object's display name, and the operator text is replaced by
					// a space, or by " != " for NotEmpty.
					if (!string.IsNullOrEmpty(condition.Constraint.TypeSpec) && !string.IsNullOrEmpty(condition.ValueAsString as string))
					{
						string value = getValueNameByTypeSpec(infrastructure, condition.Constraint.ConstraintName, condition.ValueAsString as string, condition.Constraint.TypeSpec);
						string ToCompare = " ";
						if (condition.SearchOperator == EnumSearchOperator.NotEmpty) ToCompare = " != ";
						result = getConstraintFriendlyName(infrastructure, condition) + ToCompare + "\"" + value + "\"";

					}
					else
						result = getConstraintFriendlyName(infrastructure, condition) + " " + GetSearchOperatorShortFriendlyName(condition.SearchOperator, infrastructure) + " \"" + condition.ValueAsString + "\"";
				}
				// An optional per-operator suffix resource, appended only when the resource is
				// non-empty.
				string suffix = infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortSearchOperatorSuffix." + condition.SearchOperator.ToString());
				if (!string.IsNullOrEmpty(suffix)) result = result + " " + suffix;
				return result;
			}
		}

		/// <summary>
		/// Resolves a business object key to display text; an unknown type spec returns the value
		/// unchanged, and a key whose item does not exist gives a fixed prefix followed by the
		/// constraint name and the value.
		/// </summary>
		private static string getValueNameByTypeSpec(DesignerInfrastructure infrastructure, string constraintName, string value, string typeSpec)
		{
			try
			{
				ISObjectBase result = getISObjectBase(infrastructure, value, typeSpec);
				if (result != null)
					return getISObjectConstraintValueName(infrastructure, constraintName, result);
				else return value;
			}
			catch (EdbItmNotExists)
			{
				return "Neexistující " + constraintName + ": " + value;
			}
		}

		/// <summary>
		/// Vart ISObjekt podle Type spec a hodnoty 
		/// </summary>
		private static ISObjectBase getISObjectBase(DesignerInfrastructure infrastructure, string value, string typeSpec)
		{
			try
			{
				// Each group of aliases maps to one BusinessCore lookup by the raw value; level
				// has only the "leveluniqueid" alias, and an unrecognized spec returns null so the
				// caller keeps the raw value.
				switch (typeSpec.ToLower())
				{//tuhle funkci asi prijde pouzit casteji.... a proto ni ugly swith
					case "deliveryuniqueid":
					case "deliveryuid":
						DeliveryMethod dm = infrastructure.BusinessCore.GetDeliveryMethod(value);
						return dm;
					case "paymentuniqueid":
					case "paymentuid":
						PaymentMethod pm = infrastructure.BusinessCore.GetPaymentMethod(value);
						return pm;
					case "countryuniqueid":
					case "countryuid":
						Country country = infrastructure.BusinessCore.GetCountry(value);
						return country;
					case "pricelistuniqueid":
					case "pricelistuid":
						PriceList pricelist = infrastructure.BusinessCore.GetPriceListByExternalID(value);
						return pricelist;
					case "currencyuniqueid":
					case "currencyuid":
						Currency currency = infrastructure.BusinessCore.GetCurrency(value);
						return currency;
					case "languageuniqueid":
					case "languageuid":
					case "languid":
						Language language = infrastructure.BusinessCore.GetLanguage(value);
						return language;
					case "vatrateuniqueid":
					case "vatrateuid":
						VATRate vat = infrastructure.BusinessCore.GetVatRate(value);
						return vat;
					case "leveluniqueid":
						Level level = infrastructure.BusinessCore.GetLevelByExternalID(value);
						return level;
					case "manufactureruid":
					case "manufactureruniqueid":
						Manufacturer manufacturer = infrastructure.BusinessCore.GetManufacturer(value);
						return manufacturer;
					default:
						return null;
				}
			}
			catch (EdbItmNotExists)
			{
				throw;
			}
		}

		/// <summary>
		/// Same alias groups as getISObjectBase, but returns a short code or name directly.
		/// Country, currency and language prefer their code, then name, then TextID, and VAT rate
		/// always gives TextID. Level returns its name when it has one; otherwise it falls through
		/// to the raw value, as do specs without a case, such as price list and manufacturer.
		/// </summary>
		private static string getValueCodeOrNameByTypeSpec(DesignerInfrastructure infrastructure, string value, string typeSpec)
		{
			try
			{
				switch (typeSpec.ToLower())
				{//tuhle funkci asi prijde pouzit casteji.... a proto ni ugly swith
					case "deliveryuniqueid":
					case "deliveryuid":
						DeliveryMethod dm = infrastructure.BusinessCore.GetDeliveryMethod(value);
						if (!string.IsNullOrEmpty(dm.Name)) return dm.Name;
						else return dm.TextID;
					case "paymentuniqueid":
					case "paymentuid":
						PaymentMethod pm = infrastructure.BusinessCore.GetPaymentMethod(value);
						if (!string.IsNullOrEmpty(pm.Name)) return pm.Name;
						else return pm.TextID;
					case "countryuniqueid":
					case "countryuid":
						Country country = infrastructure.BusinessCore.GetCountry(value);
						if (!string.IsNullOrEmpty(country.TextCode)) return country.TextCode;
						if (!string.IsNullOrEmpty(country.Name)) return country.Name;
						else return country.TextID;
					case "currencyuniqueid":
					case "currencyuid":
						Currency currency = infrastructure.BusinessCore.GetCurrency(value);
						if (!string.IsNullOrEmpty(currency.Code)) return currency.Code;
						if (!string.IsNullOrEmpty(currency.Name)) return currency.Name;
						else return currency.TextID;
					case "languageuniqueid":
					case "languageuid":
					case "languid":
						Language language = infrastructure.BusinessCore.GetLanguage(value);
						if (!string.IsNullOrEmpty(language.Code)) return language.Code;
						if (!string.IsNullOrEmpty(language.Name)) return language.Name;
						else return language.TextID;
					case "vatrateuniqueid":
					case "vatrateuid":
						VATRate vat = infrastructure.BusinessCore.GetVatRate(value);
						return vat.TextID;
					case "leveluniqueid":
						Level level = infrastructure.BusinessCore.GetLevelByExternalID(value);
						if (!string.IsNullOrEmpty(level.Name)) return level.Name;
						break;
				}
			}
			catch (EdbItmNotExists)
			{
				// A missing item gives a fixed prefix followed by the value, without the
				// constraint name.
				return "Neexistující " + value;
			}
			return value;
		}

		private static string getConditionIsEmptyFriendlyName(SelectCondition condition, DesignerInfrastructure infrastructure)
		{
			// A constraint-specific resource such as "...IsEmpty.<ConstraintName>" wins; only when
			// it is empty does the generic IsEmpty text apply.
			string emptyNameResKey = infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortSearchOperator.IsEmpty." + condition.Constraint.ConstraintName);
			if (string.IsNullOrEmpty(emptyNameResKey))
				emptyNameResKey = infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortSearchOperator.IsEmpty");
			return getConstraintFriendlyName(infrastructure, condition) + " " + emptyNameResKey;
		}

		private static string getConditionIsNotEmptyFriendlyName(SelectCondition condition, DesignerInfrastructure infrastructure)
		{
			// Same lookup order as the IsEmpty text, using the IsNotEmpty keys.
			string emptyNameResKey = infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortSearchOperator.IsNotEmpty." + condition.Constraint.ConstraintName);
			if (string.IsNullOrEmpty(emptyNameResKey))
				emptyNameResKey = infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortSearchOperator.IsNotEmpty");
			return getConstraintFriendlyName(infrastructure, condition) + " " + emptyNameResKey;
		}

		/// <summary>
		/// Parameter searches with a property UID are named after the property, or get a fixed text
		/// when the property is not found. All other constraints use their description. The names
		/// of the additional conditions are then attached in parentheses.
		/// </summary>
		private static string getConstraintFriendlyName(DesignerInfrastructure infrastructure, SelectCondition condition)
		{
			string conName = string.Empty;
			if (condition.Constraint.IsParamSearch() && !string.IsNullOrEmpty(condition.PropertyUID))
			{
				Property prop = infrastructure.BusinessCore.GetProperty(condition.PropertyUID);
				if (prop != null)
					conName = "Parametr \"" + prop.Name + "\"";
				else conName = "Neznámý parametr";
			}
			else
				conName = condition.Constraint.ConstraintDescription;

			if (condition.AdditionalConditions != null && condition.AdditionalConditions.Count > 0)
			{
				string additional = string.Empty;
				foreach (SelectCondition c in condition.AdditionalConditions)
				{
					// The additional constraint's name also serves as the type spec, so an
					// additional constraint named "currencyuid" resolves its value through the
					// currency lookup.
					string adnsName = getValueNameByTypeSpec(infrastructure, c.Constraint.ConstraintName, c.ValueAsString as string, c.Constraint.ConstraintName);

					if (!string.IsNullOrEmpty(additional) && !string.IsNullOrEmpty(adnsName))
					{
						additional += ",";
					}
					additional += adnsName;
				}
				if (!string.IsNullOrEmpty(additional))
				{
					additional = " (" + additional + ")";
					// A "..." placeholder in the description is replaced by the list; e.g. "Price
					// in ..." with EUR becomes "Price in  (EUR)", and without a placeholder the
					// list is appended.
					if (conName.Contains("..."))
						conName = conName.Replace("...", additional);
					else
						conName += additional;
				}
			}
			return conName;
		}

		/// <summary>
		/// Prefers a translation keyed by
		/// "FilterConditionGrid.Additional.&lt;constraint&gt;:&lt;UniqueID&gt;", then the same key
		/// with the item's code, and falls back to the item's code or name.
		/// </summary>
		private static string getISObjectConstraintValueName(DesignerInfrastructure infrastructure, string additionalConstraint, ISObjectBase item)
		{
			string resourcePrefix = "FilterConditionGrid.Additional.";
			string result = getCodeOrName(item);
			string name = getText(infrastructure, resourcePrefix + additionalConstraint + ":" + item.UniqueID);
			if (string.IsNullOrEmpty(name))
			{
				string code = getCode(item);
				if (!string.IsNullOrEmpty(code))
					name = getText(infrastructure, resourcePrefix + additionalConstraint + ":" + code);
			}
			if (!string.IsNullOrEmpty(name))
				result = name;
			return result;
		}

		private static string getText(DesignerInfrastructure infrastructure, string key)
		{
			return infrastructure.LanguageManager.GetString(key);
		}

		/// <summary>
		/// Fallback order is Code, then TextCode unless it merely repeats UniqueID, then Name, then
		/// TextID; it returns null or empty only if all four are empty.
		/// </summary>
		private static string getCodeOrName(ISObjectBase obj)
		{
			string result = obj.GetValue("Code") as string;
			if (string.IsNullOrEmpty(result))
			{
				result = obj.GetValue("TextCode") as string;
				if (result == obj.UniqueID)
					result = null;
			}
			if (string.IsNullOrEmpty(result)) result = obj.GetValue("Name") as string;
			if (string.IsNullOrEmpty(result)) result = obj.GetValue("TextID") as string;
			return result;
		}

		/// <summary>
		/// Same as getCodeOrName without the Name and TextID fallbacks, so it can return null for
		/// items that have no real code.
		/// </summary>
		private static string getCode(ISObjectBase obj)
		{
			string result = obj.GetValue("Code") as string;
			if (string.IsNullOrEmpty(result))
			{
				result = obj.GetValue("TextCode") as string;
				if (result == obj.UniqueID)
					result = null;
			}
			return result;
		}

		#endregion

		#region Managing filters

		public List<Filter> GetFilters(Guid moduleID)
		{
			return GetFilters(moduleID, false, true);
		}

		public List<Filter> GetFastFilters(Guid moduleID)
		{
			return GetFilters(moduleID, true, false);
		}

		public List<Filter> GetAllFilters(Guid moduleID)
		{
			return GetFilters(moduleID, true, true);
		}

		/// <summary>
		/// Reads every filter of the module visible to the session account, then keeps fast
		/// filters, other filters, or both according to the two flags.
		/// </summary>
		private List<Filter> GetFilters(Guid moduleID, bool FastFilters, bool OtherFilters)
		{
			List<Filter> result = new List<Filter>();

			using (SqlDataReader rd = infrastructure.DbEngine.ExecuteReader("DSG_Filters_SelectModuleFilters", moduleID, infrastructure.BusinessCore.UserSession.IDAccount))
			{
				while (rd.Read())
				{
					Filter f = new Filter();
					f.ID = Convert.ToInt32(rd["intID"]);
					f.Name = Convert.ToString(rd["strName"]);
					f.AccountID = infrastructure.BusinessCore.UserSession.IDAccount;
					f.IsFast = Convert.ToBoolean(rd["bitIsFastFilter"]);

					bool bWillAdd = false;
					if (FastFilters && f.IsFast)
					{
						bWillAdd = true;
						// A "$$" prefix marks a built-in filter; the prefix is cut off before the
						// name is used as the translation key "FastFilter.<name>", and the name is
						// replaced only when a translation exists.
						if (f.Name.StartsWith("$$"))
						{
							f.Name = f.Name.Substring(2);
							f.BuiltIn = true;
						}
						string translated = infrastructure.LanguageManager.GetString("FastFilter." + f.Name);
						f.ToolTip = infrastructure.LanguageManager.GetString("FastFilter." + f.Name + ".ToolTip");
						if (!string.IsNullOrEmpty(translated))
							f.Name = translated;
					}
					if (OtherFilters && !f.IsFast) bWillAdd = true;
					if (bWillAdd) result.Add(f);
				}
			}

			return result;
		}

		public Filter GetFilter(int filterID)
		{
			return GetFilter(filterID, null);
		}

		/// <summary>
		/// Loads a filter in three passes: its header row, its levels rebuilt into a tree, and the
		/// conditions of each level. allConstraints can be passed in to avoid rereading every
		/// constraint when several filters are loaded.
		/// </summary>
		public Filter GetFilter(int filterID, List<Constraint> allConstraints)
		{
			List<FilterLevel> levelList = new List<FilterLevel>();
			Filter result = new Filter();

			using (SqlDataReader rd = infrastructure.DbEngine.ExecuteReader("DSG_Filters_SelectFilter", filterID))
			{
				if (rd.Read())
				{
					result.ID = filterID;
					// A null account is stored as int.MinValue, which callers can test instead of
					// DBNull.
					if (rd["intAccountID"] == DBNull.Value)
						result.AccountID = int.MinValue;
					else
						result.AccountID = Convert.ToInt32(rd["intAccountID"]);
					result.Name = Convert.ToString(rd["strName"]);
					result.ModuleID = new Guid(Convert.ToString(rd["guidModuleID"]));
					result.IsFast = Convert.ToBoolean(rd["bitIsFastFilter"]);
					// Unlike GetFilters, built-in names lose "$$" for any filter, but only fast
					// filters are translated.
					if (result.Name.StartsWith("$$"))
					{
						result.BuiltIn = true;
						result.Name = result.Name.Substring(2);
						if (result.IsFast)
						{
							string translated = infrastructure.LanguageManager.GetString("FastFilter." + result.Name);
							result.ToolTip = infrastructure.LanguageManager.GetString("FastFilter." + result.Name + ".ToolTip");
							if (!string.IsNullOrEmpty(translated))
								result.Name = translated;
						}
					}
				}
			}
			using (SqlDataReader rd = infrastructure.DbEngine.ExecuteReader("DSG_Filters_SelectLevelsByFilterID", filterID))
			{
				while (rd.Read())
				{	//Nacteni levelu - bez orderu - nerekuzivne.... to se pak udela jednoduchym algoritmem
					FilterLevel lev = new FilterLevel();
					lev.ID = Convert.ToInt32(rd["intID"]);
					lev.LogicalOperator = (EnumLogicalOperator)rd["intOperator"];
					// A parent must be read before its children: a level whose parent is not yet
					// in levelList still stays in levelList, so its conditions load, but it is
					// attached to no tree.
					int parentID = rd["intParentID"] != DBNull.Value ? Convert.ToInt32(rd["intParentID"]) : int.MinValue;
					if (parentID > int.MinValue)
					{
						foreach (FilterLevel checkLev in levelList)
							if (checkLev.ID == parentID)
							{
								checkLev.ChildLevels.Add(lev);
								break;
							}
						levelList.Add(lev);
					}
					else
					{
						levelList.Add(lev);
						result.Levels.Add(lev);
					}
				}
			}
			// Conditions are matched to constraints by ID; an ID without a match leaves Constraint
			// null, and assignConditionValue then reads through that null.
			List<Constraint> constraints = allConstraints;
			if (constraints == null)
				constraints = GetAllConstraints();
			//pak nacteni podminek pro jednotlive levely
			foreach (FilterLevel lev in levelList)
			{
				// The database connection is shared and carries one open reader at a time, so the level's
				// conditions are read whole before the reader of their additional conditions opens.
				System.Data.DataTable levelConditions = new System.Data.DataTable();
				// Load reads the reader to its end, and the using block then closes it before any
				// other reader is opened.
				using (SqlDataReader conditionsReader = infrastructure.DbEngine.ExecuteReader("DSG_Filters_SelectConditionsInLevel", lev.ID))
					levelConditions.Load(conditionsReader);
				using (System.Data.DataTableReader rd = levelConditions.CreateDataReader())
				{
					while (rd.Read())
					{
						SelectCondition sc = new SelectCondition();
						sc.ID = Convert.ToInt32(rd["intID"]);
						sc.SearchOperator = (EnumSearchOperator)rd["intOperator"];
						if (rd["strPropertyUID"] != DBNull.Value)
							sc.PropertyUID = Convert.ToString(rd["strPropertyUID"]);
						else
							sc.PropertyUID = null;
						int constraintID = Convert.ToInt32(rd["intConstraintID"]);
						foreach (Constraint c in constraints)
							if (c.ID == constraintID)
							{
								sc.Constraint = c;
								break;
							}
						object val = rd["strValue"];
						assignConditionValue(sc, val);
						lev.SelectConditions.Add(sc);

						// Additional constraint names seen on this condition are merged into the
						// shared Constraint below, without duplicates, so every condition using
						// that constraint sees them.
						List<string> additionalUsed = new List<string>();
						using (SqlDataReader rd2 = infrastructure.DbEngine.ExecuteReader("DSG_Filters_SelectAdditionalConditions", sc.ID))
						{
							while (rd2.Read())
							{
								SelectCondition asc = new SelectCondition();
								asc.ID = Convert.ToInt32(rd2["intID"]);
								asc.SearchOperator = (EnumSearchOperator)rd2["intOperator"];
								string conName = Convert.ToString(rd2["strConstraintName"]);
								// Additional conditions get a fresh Constraint whose data type
								// comes from the business config definition of that name, not from
								// the constraint list.
								ConstraintDef cd = infrastructure.BusinessCore.Config.GetConstraint(conName);
								asc.Constraint = new Constraint();
								asc.Constraint.ConstraintName = conName;
								additionalUsed.Add(conName);
								asc.Constraint.DataType = Constraint.GetConstraintType(cd.ConstraintType);
								object val2 = rd2["strValue"];
								assignConditionValue(asc, val2);
								if (sc.AdditionalConditions == null)
									sc.AdditionalConditions = new List<SelectCondition>();
								sc.AdditionalConditions.Add(asc);
							}
							if (sc.AdditionalConditions == null)
								sc.AdditionalConditions = new List<SelectCondition>();
							foreach (string strAdd in additionalUsed)
							{
								if (!sc.Constraint.AdditionalConstraints.Contains(strAdd))
									sc.Constraint.AdditionalConstraints.Add(strAdd);
							}
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Converts the stored text into the type the constraint uses for this operator. Enums
		/// parse by name and other types go through ChangeType with en-US culture, matching how
		/// InsertFilterLevels writes values. Empty text gives false, 0, an empty string or null by
		/// data type, and any other type leaves Value as it was.
		/// </summary>
		private static void assignConditionValue(SelectCondition condition, Object value)
		{
			string strValue = null;
			if (value != null)
				strValue = value.ToString();
			if (!string.IsNullOrEmpty(strValue))
			{
				Type tDataType = condition.Constraint.getTypeForOperator(condition.SearchOperator);
				if (tDataType.IsEnum)
				{
					try
					{
						condition.Value = Enum.Parse(tDataType, strValue);
					}
					catch (Exception)
					{
						throw;
					}
				}
				else
					condition.Value = Convert.ChangeType(strValue, tDataType, CultureInfo.GetCultureInfo("en-US"));
			}
			else
			{	//nastavim nejake defaulty asi
				if (condition.Constraint.DataType == typeof(bool))
					condition.Value = (object)false;
				else if (condition.Constraint.DataType == typeof(int) || condition.Constraint.DataType == typeof(double))
					condition.Value = (object)0;
				else if (condition.Constraint.DataType == typeof(string))
					condition.Value = (object)string.Empty;
				else if (condition.Constraint.DataType.IsEnum)
				{
					condition.Value = null;
				}
			}
		}

		/// <summary>
		/// A negative ID means a new filter: its levels are inserted first so that Levels[0].ID
		/// exists for the filter row. A filter without levels gets no row, and its ID stays
		/// negative.
		/// </summary>
		public void SaveFilter(Filter filter)
		{

			if (filter.ID < 0)
			{	//ulozit novy filtr
				//Pokud jsou nekde nezadane hodnoty constraintu - je treba to resit pred volanim metody
				InsertFilterLevels(filter.Levels, null);
				if (filter.Levels.Count > 0)
				{
					int levelID = Convert.ToInt32(infrastructure.DbEngine.ExecuteScalar("DSG_Filters_InsertFilter",
						filter.Name,
						filter.Levels[0].ID,
						filter.AccountID,
						filter.ModuleID,
						filter.IsFast
					));
					filter.ID = levelID;
				}
			}
			else
			{	//upravit filtr
				//Odstraneni celeho stromu .. a pak nasledny insert..
				infrastructure.DbEngine.ExecuteSP("DSG_Filters_DeleteLevelsTree", filter.ID);
				InsertFilterLevels(filter.Levels, null);
				infrastructure.DbEngine.ExecuteSP("DSG_Filters_UpdateFilter",
					filter.ID,
					filter.Name,
					filter.Levels[0].ID,
					filter.IsFast
				);
			}
		}

		/// <summary>
		/// Inserts levels depth-first, writing each new database ID back into the object before its
		/// children and conditions use it as their parent key.
		/// </summary>
		private void InsertFilterLevels(System.ComponentModel.BindingList<FilterLevel> levels, FilterLevel parent)
		{
			int id;
			foreach (FilterLevel child in levels)
			{
				if (parent != null)
					id = Convert.ToInt32(infrastructure.DbEngine.ExecuteScalar("DSG_Filters_InsertLevel", (int)child.LogicalOperator, parent.ID));
				else
					id = Convert.ToInt32(infrastructure.DbEngine.ExecuteScalar("DSG_Filters_InsertLevel", (int)child.LogicalOperator, DBNull.Value));
				child.ID = id;
				if (child.ChildLevels.Count > 0)
					InsertFilterLevels(child.ChildLevels, child);
				// Conditions get sort order (i + 1) * 10, so three conditions store 10, 20 and 30;
				// values are written with en-US culture so assignConditionValue can read them
				// back.
				for (int i = 0; i <= child.SelectConditions.Count - 1; i++)
				{
					SelectCondition condition = child.SelectConditions[i];
					id = Convert.ToInt32(infrastructure.DbEngine.ExecuteScalar("DSG_Filters_InsertCondition",
						child.ID,
						condition.Constraint.ID,
						(int)condition.SearchOperator,
						Convert.ToInt32((i + 1) * 10),
						Convert.ToString(condition.Value, CultureInfo.GetCultureInfo("en-US")),
						condition.PropertyUID
					));
					condition.ID = id;
					if (condition.AdditionalConditions != null)
					{
						foreach (SelectCondition acond in condition.AdditionalConditions)
						{
							id = Convert.ToInt32(infrastructure.DbEngine.ExecuteScalar("DSG_Filters_InsertAdditionalCondition",
								condition.ID,
								acond.Constraint.ConstraintName,
								(int)acond.SearchOperator,
								Convert.ToString(acond.Value, CultureInfo.GetCultureInfo("en-US"))
							));
							acond.ID = id;
						}
					}
				}
			}
		}

		/// <summary>
		/// Only the filter ID is sent; the stored procedure decides what else is removed with it.
		/// </summary>
		public void DeleteFilter(Filter filter)
		{
			infrastructure.DbEngine.ExecuteSP("DSG_Filters_DeleteFilter", filter.ID);
		}

		#endregion

		#region Filter editor

		/// <summary>
		/// Opens the filter in the simple editor (SimpleFilterConstructor) in a window of its own, as a codebook's
		/// "New filter" asks; OK saves it. Returns true when it was saved.
		/// </summary>
		public bool EditFilter(Filter filter, IWin32Window owner)
		{
			// The dialog is disposed when the using block ends, together with the editor and
			// buttons it holds.
			using (Form dialog = new Form())
			{
				SimpleFilterConstructor editor = new SimpleFilterConstructor(infrastructure, filter.ModuleID, filter);
				editor.Dock = DockStyle.Fill;
				Button ok = new Button { Name = "btnOK", Text = infrastructure.LanguageManager.GetString(10), DialogResult = DialogResult.OK };
				Button cancel = new Button { Name = "btnCancel", Text = infrastructure.LanguageManager.GetString(13), DialogResult = DialogResult.Cancel };
				// Right-to-left flow places the first added control, Cancel, at the far right with
				// OK to its left.
				FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
				buttons.Controls.AddRange(new Control[] { cancel, ok });
				dialog.Text = infrastructure.LanguageManager.GetString(176);
				dialog.StartPosition = FormStartPosition.CenterParent;
				// Fits the editor exactly and adds one button height plus 12 pixels for the button
				// strip.
				dialog.ClientSize = new System.Drawing.Size(editor.Width, editor.Height + ok.Height + 12);
				dialog.Controls.Add(editor);
				dialog.Controls.Add(buttons);
				// Enter and Escape are bound to OK and Cancel, which close the dialog with the
				// matching DialogResult.
				dialog.AcceptButton = ok;
				dialog.CancelButton = cancel;
				if (dialog.ShowDialog(owner) != DialogResult.OK)
					return false;
				SaveFilter(filter);
				// A new filter without levels is not stored by SaveFilter and keeps its negative
				// ID, so this returns false for it.
				return filter.ID >= 0;
			}
		}

		#endregion
	}
}

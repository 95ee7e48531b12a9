/*
 * Applies a product save rule either to one Product in memory through reflection or to every row
 * of the product table with a single UPDATE statement. Both paths read the condition and the
 * target from the wrapped ProductSaveRule. ApplyOn and Matches resolve names to public instance
 * properties of Product, matched without regard to case. ApplyOnAllAsync and ConditionSql map the
 * same names to columns through the "Product" business object config. A rule marked Removing
 * changes nothing, and after a run over all products MarkAsUsed either stamps UsedOn or deletes
 * the rule.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Reflection;
using System.Threading.Tasks;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Pravidlo ukladani vyrobku (ProductSaveRule) nad vlastnostmi vyrobku, ktere konfigurace mapuje na
	/// sloupce tabulky vyrobku: na jeden vyrobek v pameti (ApplyOn) nebo na vsechny vyrobky jednim
	/// prikazem SQL (ApplyOnAllAsync).
	/// </summary>
	public class SaveRule
	{
		/// <summary>
		/// Zapisovat do logu prikazy SQL pravidel.
		/// </summary>
		public static bool DebugEnabled { get; set; }

		protected readonly BusinessCore _BusinessCore;

		public SaveRule(BusinessCore core, ProductSaveRule rule)
		{
			_BusinessCore = core;
			ProductSaveRule = rule;
		}

		public ProductSaveRule ProductSaveRule { get; private set; }

		/// <summary>
		/// Pravidlo je ke zruseni: nepouziva se, po behu se smaze.
		/// </summary>
		public bool Removing
		{
			get { return ProductSaveRule.Removing; }
		}

		/// <summary>
		/// The config is looked up again on every call; an entry of another type throws
		/// InvalidCastException.
		/// </summary>
		protected BusinessObjectConfig ProductConfig
		{
			get { return (BusinessObjectConfig)_BusinessCore.Config.BusinessObjects["Product"]; }
		}

		protected string ColumnOf(string property)
		{
			// Throws ArgumentException for a property with no mapped column, so a rule on an
			// unmapped property fails before any SQL is built.
			MappedColumn col = ProductConfig.FindColumn(property);
			if (col == null)
				throw new ArgumentException("Vlastnost vyrobku " + property + " neni mapovana na sloupec", property);
			return col.Name;
		}

		/// <summary>
		/// Vyrobek splnuje podminku pravidla (bez podminkove vlastnosti vzdy).
		/// </summary>
		protected bool Matches(Product product)
		{
			// A rule with no condition property matches every product.
			if (string.IsNullOrEmpty(ProductSaveRule.ConditionProperty))
				return true;
			object value = GetProperty(product, ProductSaveRule.ConditionProperty);
			// The product value is compared as invariant-culture text, and null counts as empty.
			string text = value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
			string expected = ProductSaveRule.ConditionValue ?? string.Empty;
			double a, b;
			// When both sides parse as numbers they are compared numerically; otherwise they are
			// compared as case-insensitive ordinal text. For example, a product value of 10
			// against a ConditionValue of "9" gives cmp = 1, so Greater matches, while as text
			// "10" would sort before "9".
			bool numbers = double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out a)
				&& double.TryParse(expected, NumberStyles.Any, CultureInfo.InvariantCulture, out b);
			int cmp = numbers ? a.CompareTo(double.Parse(expected, CultureInfo.InvariantCulture)) : string.Compare(text, expected, StringComparison.OrdinalIgnoreCase);
			switch ((EnumSearchOperator)ProductSaveRule.ConditionOperator)
			{
				case EnumSearchOperator.Equal: return cmp == 0;
				case EnumSearchOperator.NotEqual: return cmp != 0;
				case EnumSearchOperator.Lesser: return cmp < 0;
				case EnumSearchOperator.LesserEqual: return cmp <= 0;
				case EnumSearchOperator.Greater: return cmp > 0;
				case EnumSearchOperator.GreaterEqual: return cmp >= 0;
				// Like and Contains both test for a substring after every % is dropped from the
				// expected value, so "%abc%" and "abc" behave the same. An empty expected value
				// matches every product.
				case EnumSearchOperator.Like:
				case EnumSearchOperator.Contains: return text.IndexOf(expected.Replace("%", string.Empty), StringComparison.OrdinalIgnoreCase) >= 0;
				// With an empty expected value, NotLike never matches.
				case EnumSearchOperator.NotLike: return text.IndexOf(expected.Replace("%", string.Empty), StringComparison.OrdinalIgnoreCase) < 0;
				case EnumSearchOperator.Empty: return text.Length == 0;
				case EnumSearchOperator.NotEmpty: return text.Length > 0;
				// An operator value that is not handled matches nothing.
				default: return false;
			}
		}

		/// <summary>
		/// Cilova hodnota pro vyrobek, null = pravidlo vyrobek nemeni.
		/// </summary>
		protected virtual string TargetValueFor(Product product)
		{
			// Derived classes can override this to choose a value per product; returning null
			// leaves the product unchanged.
			return Matches(product) ? ProductSaveRule.TargetValue : null;
		}

		/// <summary>
		/// Pouzije pravidlo na vyrobek v pameti (zmenu ulozi az ulozeni vyrobku).
		/// </summary>
		public void ApplyOn(Product product)
		{
			// A rule that is being removed is never applied.
			if (Removing)
				return;
			string target = TargetValueFor(product);
			if (target == null)
				return;
			// The target property is looked up only after the condition has matched. A missing or
			// read-only target property then throws ArgumentException.
			PropertyInfo pi = product.GetType().GetProperty(ProductSaveRule.TargetProperty, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
			if (pi == null || !pi.CanWrite)
				throw new ArgumentException("Vlastnost vyrobku " + ProductSaveRule.TargetProperty + " nelze nastavit");
			// A nullable target is converted to its underlying type. Enums are parsed from a name
			// or numeric text, and other types go through Convert.ChangeType with invariant
			// culture, so "12.5" becomes 12.5 for a decimal property. Text that cannot be
			// converted throws.
			Type type = Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType;
			object value = type.IsEnum ? Enum.Parse(type, target) : Convert.ChangeType(target, type, CultureInfo.InvariantCulture);
			// The setter is called only when the value differs, compared with object.Equals on the
			// boxed values.
			if (!Equals(pi.GetValue(product, null), value))
				pi.SetValue(product, value, null);
		}

		private static object GetProperty(Product product, string property)
		{
			// Uses the same case-insensitive lookup as ApplyOn and throws ArgumentException for an
			// unknown property.
			PropertyInfo pi = product.GetType().GetProperty(property, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
			if (pi == null)
				throw new ArgumentException("Vyrobek nema vlastnost " + property);
			return pi.GetValue(product, null);
		}

		/// <summary>
		/// Podminka pravidla jako SQL nad tabulkou vyrobku (parametr @condition).
		/// </summary>
		protected string ConditionSql()
		{
			// With no condition property the clause is true for every row.
			if (string.IsNullOrEmpty(ProductSaveRule.ConditionProperty))
				return "1 = 1";
			// The column name comes from the config and is wrapped in brackets. The compared value
			// is always passed as the @condition parameter.
			string col = "[" + ColumnOf(ProductSaveRule.ConditionProperty) + "]";
			switch ((EnumSearchOperator)ProductSaveRule.ConditionOperator)
			{
				case EnumSearchOperator.Equal: return col + " = @condition";
				case EnumSearchOperator.NotEqual: return col + " <> @condition";
				case EnumSearchOperator.Lesser: return col + " < @condition";
				case EnumSearchOperator.LesserEqual: return col + " <= @condition";
				case EnumSearchOperator.Greater: return col + " > @condition";
				case EnumSearchOperator.GreaterEqual: return col + " >= @condition";
				// Wraps the parameter in % wildcards, matching the substring test in Matches, so
				// Like and Contains both search for a substring.
				case EnumSearchOperator.Like:
				case EnumSearchOperator.Contains: return col + " LIKE '%' + @condition + '%'";
				case EnumSearchOperator.NotLike: return col + " NOT LIKE '%' + @condition + '%'";
				// Empty treats both NULL and an empty string as empty.
				case EnumSearchOperator.Empty: return "(" + col + " IS NULL OR " + col + " = '')";
				case EnumSearchOperator.NotEmpty: return "(" + col + " IS NOT NULL AND " + col + " <> '')";
				// An operator value that is not handled gives a clause that is false for every
				// row, so nothing is updated.
				default: return "1 = 0";
			}
		}

		/// <summary>
		/// Pouzije pravidlo na vsechny vyrobky jednim prikazem SQL; TotalCount je pocet vyrobku, UpdatedCount
		/// pocet zmenenych.
		/// </summary>
		public virtual async Task<ApplySaveRulesResult> ApplyOnAllAsync(BusinessCore core, ILogger logger, IAbortableAction abortable)
		{
			ApplySaveRulesResult result = new ApplySaveRulesResult();
			BusinessObjectConfig cfg = ProductConfig;
			// The total row count is read even for a rule being removed, so the result always
			// reports it.
			result.TotalCount = Convert.ToInt32(await core.DBEngineMod.ExecuteScalarAsync(CommandType.Text, "SELECT COUNT(*) FROM [" + cfg.SqlTable + "]"));
			// A removing rule returns success and leaves UpdatedCount at its default.
			if (Removing)
			{
				result.Result = true;
				return result;
			}
			string target = "[" + ColumnOf(ProductSaveRule.TargetProperty) + "]";
			// The extra WHERE test skips rows that already hold the target, so UpdatedCount counts
			// only rows that actually change. For example, with 100 products, 30 matching and 10
			// of those already at the target, UpdatedCount is 20 and TotalCount is 100.
			string sql = string.Format("UPDATE [{0}] SET {1} = @target WHERE {2} AND ({1} IS NULL OR {1} <> @target)", cfg.SqlTable, target, ConditionSql());
			if (DebugEnabled && logger != null)
				logger.Write(sql);
			// Null rule texts are sent as DBNull.
			result.UpdatedCount = await core.DBEngineMod.ExecuteNonQueryAsync(CommandType.Text, sql,
				new SqlParameter("@target", (object)ProductSaveRule.TargetValue ?? DBNull.Value),
				new SqlParameter("@condition", (object)ProductSaveRule.ConditionValue ?? DBNull.Value));
			result.Result = true;
			return result;
		}

		/// <summary>
		/// Oznaci pravidlo jako pouzite na vsechny vyrobky; pravidlo ke zruseni smaze.
		/// </summary>
		public void MarkAsUsed()
		{
			// Meant to be called after ApplyOnAllAsync. A removing rule is marked as deleted
			// before Save. Any other rule gets UsedOn set to the local time, which makes IsUsed
			// true.
			if (Removing)
				ProductSaveRule.SignedAsDeleted(true);
			else
				ProductSaveRule.UsedOn = DateTime.Now;
			ProductSaveRule.Save();
		}

		public override string ToString()
		{
			// The operator is shown by its EnumSearchOperator name, or as a number when it lies
			// outside the enum.
			return string.Format("{0} ({1} {2} {3} -> {4} = {5})", ProductSaveRule.Name, ProductSaveRule.ConditionProperty,
				(EnumSearchOperator)ProductSaveRule.ConditionOperator, ProductSaveRule.ConditionValue, ProductSaveRule.TargetProperty, ProductSaveRule.TargetValue);
		}
	}
}

/*
 * Sets a product's target property from the value of its condition property, using branches parsed
 * from ProductSaveRule.Cases. TargetValueFor answers for one product in memory, while
 * ApplyOnAllAsync runs one SQL UPDATE per branch over the whole product table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Pravidlo ukladani typu switch-case: cilova vlastnost dostane hodnotu podle hodnoty podminkove
	/// vlastnosti (Cases: "hodnota=&gt;cil" oddelene strednikem; hodnota bez vetve vyrobek nemeni).
	/// </summary>
	public class SwitchCaseSaveRule : SaveRule
	{
		public SwitchCaseSaveRule(BusinessCore core, ProductSaveRule rule)
			: base(core, rule)
		{
		}

		public Dictionary<string, string> Cases
		{
			get
			{
				// Keys ignore case, and a repeated key keeps its first spelling but takes the last
				// target, so "A=>X;a=>Z" yields A mapped to Z; "B=>" maps B to an empty target.
				Dictionary<string, string> result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				string cases = ProductSaveRule.Cases;
				if (!string.IsNullOrEmpty(cases))
					foreach (string item in cases.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
					{
						int pos = item.IndexOf("=>");
						if (pos < 0)
							throw new FormatException("Vetev pravidla '" + ProductSaveRule.Name + "' bez '=>': " + item);
						result[item.Substring(0, pos).Trim()] = item.Substring(pos + 2).Trim();
					}
				return result;
			}
		}

		protected override string TargetValueFor(Product product)
		{
			System.Reflection.PropertyInfo pi = product.GetType().GetProperty(ProductSaveRule.ConditionProperty,
				System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase);
			if (pi == null)
				throw new ArgumentException("Vyrobek nema vlastnost " + ProductSaveRule.ConditionProperty);
			object value = pi.GetValue(product, null);
			string target;
			// Invariant-culture text lets a decimal 1.5 match the branch "1.5" under any culture;
			// a null value reads as empty.
			return Cases.TryGetValue(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty, out target) ? target : null;
		}

		public override async Task<ApplySaveRulesResult> ApplyOnAllAsync(BusinessCore core, ILogger logger, IAbortableAction abortable)
		{
			ApplySaveRulesResult result = new ApplySaveRulesResult();
			BusinessObjectConfig cfg = ProductConfig;
			result.TotalCount = Convert.ToInt32(await core.DBEngineMod.ExecuteScalarAsync(CommandType.Text, "SELECT COUNT(*) FROM [" + cfg.SqlTable + "]"));
			// A removing rule returns with the full row count and UpdatedCount still zero, and it
			// changes no rows.
			if (Removing)
			{
				result.Result = true;
				return result;
			}
			string target = "[" + ColumnOf(ProductSaveRule.TargetProperty) + "]";
			string condition = "[" + ColumnOf(ProductSaveRule.ConditionProperty) + "]";
			foreach (KeyValuePair<string, string> item in Cases)
			{
				// The check runs before each branch, so earlier branches stay applied and Result
				// is still set to true below, with IsAbort marking the partial run.
				if (abortable != null && abortable.IsAbortRequested())
				{
					result.IsAbort = true;
					break;
				}
				// Without the IS NULL test, rows whose target is NULL would never match, because
				// NULL <> @target is not true in SQL. Excluding rows already at the target makes
				// UpdatedCount count only real changes.
				string sql = string.Format("UPDATE [{0}] SET {1} = @target WHERE {2} = @case AND ({1} IS NULL OR {1} <> @target)", cfg.SqlTable, target, condition);
				if (DebugEnabled && logger != null)
					logger.Write(sql);
				result.UpdatedCount += await core.DBEngineMod.ExecuteNonQueryAsync(CommandType.Text, sql,
					new SqlParameter("@target", item.Value), new SqlParameter("@case", item.Key));
			}
			result.Result = true;
			return result;
		}
	}
}

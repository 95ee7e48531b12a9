/*
 * Turns a restriction string such as "Price>10&Name LIKE abc" into filter conditions and attaches
 * them to a collection's query filter. ParseSimple splits the string into Condition objects. Each
 * ApplyRestrictions overload resolves every condition's constraint name through the core
 * configuration. It then adds the resolved conditions under a single bind operator to either a
 * BasicCollection view filter or a SubQueryPageCollection dynamic SQL filter. The parsing regex is
 * built once and cached in a static field shared by all calls.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc.Logging;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer.DynSql;
using BusinessConfig = Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.Modules
{
  public class ConditionParser
  {
    /// <summary>
    /// Built lazily on the first ParseSimple call and reused afterwards.
    /// </summary>
    private static Regex _regex;

    /// <summary>
    /// Conditions whose constraint cannot be resolved are skipped without error, so an unknown name
    /// in the string has no effect on the filter.
    /// </summary>
    public static void ApplyRestrictions(BusinessCore core, BasicCollection dummy, string restrictions, string RestrictionType)
    {
      EnumBindOperator BindOperator = EnumBindOperator.AND;
      if (!String.IsNullOrEmpty(RestrictionType))
      {
        RestrictionType = RestrictionType.ToUpper();
        // The match is case-insensitive, so "or" selects the matching enum member. An empty or
        // unrecognised type leaves the default AND.
        if (Array.Exists(Enum.GetNames(typeof(EnumBindOperator)), name => name.ToUpper() == RestrictionType))
        {
          BindOperator = (EnumBindOperator)Enum.Parse(typeof(EnumBindOperator), RestrictionType, true);
        }
      }

      BusinessConfig.ConstraintDef constraint = null;
      Condition[] ConditionList = ParseSimple(restrictions);
      FilterBindOperator operation = null;

      foreach (var item in ConditionList)
      {
        // Reset each pass so a failed lookup cannot reuse the previous item's constraint.
        constraint = null;
        try
        {
          constraint = core.Config.GetConstraint(item.Constraint);
          if (constraint == null)
          {
            // "instore" is only a fallback when the configuration has no constraint of that name;
            // it maps to the setting-dependent name from getOnStoreConstraintName.
            if (item.Constraint.ToLower() == "instore")
            {
              constraint = core.Config.GetConstraint(getOnStoreConstraintName(core));
            }
          }
        }
        catch (BusinessConfig.EConstraintMissing)
        {
        }
        
        if (constraint != null)
        {
          // The operator node is created only when the first constraint resolves, so a string with
          // no usable conditions adds no empty group to the filter root.
          if (operation == null)
            operation = dummy.ViewFilter.FilterRoot.AddFilterOperator(BindOperator);

          WhereFilterValue value = operation.AddFilterValue(constraint);
          value.Value = item.Value;
          value.CompareOperator = item.Operator;
        }
      }
    }

    /// <summary>
    /// Picks the stock constraint name from the core's settings. For example, ByAmount detection
    /// with reserved amounts subtracted gives "OnStoreAmountSubtract". Any other detection mode
    /// returns "OnStoreFlag", with no suffix appended.
    /// </summary>
    public static string getOnStoreConstraintName(BusinessCore core)
    {
      string constraintName = "OnStoreFlag";
      string subtract = string.Empty;
      if (core.SubtractReservedFromAmountInStore)
        subtract = "Subtract";
      switch (core.DeliveryTimeSettings.NotInStoreDetection)
      {
        case DeliveryTimeSetting.NotInStoreDetectionEnum.ByCode:
          constraintName = "OnStoreCombine" + subtract;
          break;
        case DeliveryTimeSetting.NotInStoreDetectionEnum.ByAmount:
          constraintName = "OnStoreAmount" + subtract;
          break;
      }
      return constraintName;
    }

    /// <summary>
    /// Same flow as the BasicCollection overload, but it targets the DynamicSql filter root and has
    /// no "instore" fallback.
    /// </summary>
    public static void ApplyRestrictions(BusinessCore core, SubQueryPageCollection dummy, string restrictions, string RestrictionType)
    {
      EnumBindOperator BindOperator = EnumBindOperator.AND;
      if (!String.IsNullOrEmpty(RestrictionType))
      {
        RestrictionType = RestrictionType.ToUpper();
        if (Array.Exists(Enum.GetNames(typeof(EnumBindOperator)), name => name.ToUpper() == RestrictionType))
        {
          BindOperator = (EnumBindOperator)Enum.Parse(typeof(EnumBindOperator), RestrictionType, true);
        }
      }

      BusinessConfig.ConstraintDef constraint = null;
      Condition[] ConditionList = ParseSimple(restrictions);
      FilterBindOperator operation = null;

      foreach (var item in ConditionList)
      {
        constraint = null;
        try
        {
          constraint = core.Config.GetConstraint(item.Constraint);
        }
        catch (BusinessConfig.EConstraintMissing)
        {
        }

        if (constraint != null)
        {
          if (operation == null)
            operation = dummy.DynamicSql.FilterRoot.AddFilterOperator(BindOperator);

          WhereFilterValue value = operation.AddFilterValue(constraint);
          value.Value = item.Value;
          value.CompareOperator = item.Operator;
        }
      }
    }

    /// <summary>
    /// One parsed clause. Operator feeds the filter. SearchOperator is filled in parallel but is
    /// not read by the ApplyRestrictions overloads.
    /// </summary>
    public class Condition
    {
      public string Constraint;
      public EnumCompareOperator Operator;
      public EnumSearchOperator SearchOperator;
      public string Value;
    }

    public static Condition[] ParseSimple(string equation)
    {
      List<Condition> con = new List<Condition>();

      string[] split = { "&" };
      // Clauses are joined by "&"; empty pieces such as those from "a=1&&b=2" are dropped.
      string[] lines = equation.Split(split, StringSplitOptions.RemoveEmptyEntries);

      Regex r;
      if (_regex != null)
        r = _regex;
      else
      {
        // The lookbehind and lookahead limit a match to an operator placed between a left side (a
        // word, a quoted string or a "/>" tag end) and a right side (a word, a quoted word or a
        // "<shop" tag).
        string pattern = @"(?<=.*/>\s*|[^=]""\s*|^\w+\s*)(<>|=|<|<=|>|>=|LIKE|!LIKE|EMPTY|!EMPTY)(?=\s*<shop|\s*""\w+""|\s*\w+)";
        r = new Regex(pattern, RegexOptions.Compiled);
        _regex = r;
      }
      foreach (var line in lines)
      {
        // Because the operator is a captured group, Regex.Split returns it between the pieces. For
        // example, "Price>10" gives ["Price", ">", "10"].
        string[] parts = r.Split(line.Trim());
        // Clauses with no operator, or with more than one match, do not produce three parts and
        // are silently left out.
        if (parts.Length == 3)
        {
          Condition c = new Condition();
          c.Constraint = parts[0].Trim();
          c.Value = parts[2].Trim();

          switch (parts[1].Trim())
          {
            case "=":
              c.Operator = EnumCompareOperator.EqualOperator;
              c.SearchOperator = EnumSearchOperator.Equal;
              break;
            case ">":
              c.Operator = EnumCompareOperator.GreaterOperator;
              c.SearchOperator = EnumSearchOperator.Greater;
              break;
            case ">=":
              c.Operator = EnumCompareOperator.GreaterEqualOperator;
              c.SearchOperator = EnumSearchOperator.GreaterEqual;
              break;
            case "<":
              c.Operator = EnumCompareOperator.LesserOperator;
              c.SearchOperator = EnumSearchOperator.Lesser;
              break;
            case "<=":
              c.Operator = EnumCompareOperator.LesserEqualOperator;
              c.SearchOperator = EnumSearchOperator.LesserEqual;
              break;
            case "<>":
            case "!=":
              c.Operator = EnumCompareOperator.NotEqualOperator;
              c.SearchOperator = EnumSearchOperator.NotEqual;
              break;
            case "LIKE":
              // LIKE and !LIKE wrap the value in % signs, so "abc" becomes "%abc%" and matches
              // anywhere in the field.
              c.Value = "%" + c.Value + "%";
              c.Operator = EnumCompareOperator.LikeOperator;
              c.SearchOperator = EnumSearchOperator.Like;
              break;
            case "!LIKE":
              c.Value = "%" + c.Value + "%";
              c.Operator = EnumCompareOperator.NotLikeOperator;
              c.SearchOperator = EnumSearchOperator.NotLike;
              break;
            // !EMPTY discards the right-hand value and compares with GreaterOperator against the
            // empty string.
            case "!EMPTY":
              c.Value = "";
              c.Operator = EnumCompareOperator.GreaterOperator;
              c.SearchOperator = EnumSearchOperator.NotEmpty;
              break;
            case "EMPTY":
              c.Operator = EnumCompareOperator.EmptyOperator;
              c.SearchOperator = EnumSearchOperator.Empty;
              break;
          }
          con.Add(c);
        }
      }
      return con.ToArray();
    }
  }
}

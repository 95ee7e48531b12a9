/*
 * Represents the top node of a where-condition tree and adds deep copying of that tree. Copy
 * builds a new root and walks ChildItems recursively through the private Copy overloads,
 * rebuilding each operator node and filter value with the new node as its parent. CopyTo instead
 * grafts this tree as one operator child under another root. The ToDynSql overrides clear the
 * Parametres and WhereJoins state before handing off to the base rendering.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer.DynSql
{
  /// <summary>
  /// Typ root se využívá pro 1. Strom Where podmínek ->Where         
  /// </summary>
  public class FilterRoot : FilterBindOperator
  {
    public FilterRoot()
      : base()
    {
      // The protected base constructor only reassigns _Parent to itself, so the root sets it to
      // null explicitly; FindRoot stops here because Parent is null.
      this._Parent = null;
      // Setting EnumOperator raises OnChangedAttrs when something is subscribed, but nothing can
      // be subscribed inside the constructor yet.
      this.EnumOperator = EnumBindOperator.AND;
    }

    public string SearchPhrase { get; set; }

    /// <summary>
    /// Copy root node. Can be used like Clone()
    /// </summary>
    /// <returns></returns>
    public FilterRoot Copy()
    {
        // Only the fields set below are carried over; Parametres, WhereJoins, DefaultParameter and
        // change subscriptions keep their defaults on the copy, and Bindoperator refers to the
        // same object as the source.
        FilterRoot targetWHERE = new FilterRoot();
        targetWHERE.EnumOperator = EnumOperator;
        targetWHERE.Bindoperator = this.Bindoperator;
        targetWHERE.Operator = this.Operator;
        targetWHERE.FullTextSearchInGroup = this.FullTextSearchInGroup;
        targetWHERE.SearchPhrase = SearchPhrase;

        for (int i = 0; i < this.ChildItems.Count; i++)
        {
            // FilterContainsBindOperator is tested before FilterBindOperator because it is a
            // FilterBindOperator too and would otherwise fall into the general branch and lose its
            // type. Children go straight into ChildItems, so unlike AddFilterValue and
            // AddFilterOperator no change event is raised and the copies are not wired to
            // ServeChildChanges.
            if (ChildItems[i] is FilterContainsBindOperator)
                targetWHERE.ChildItems.Add(Copy((FilterContainsBindOperator)ChildItems[i], targetWHERE));
            else if (ChildItems[i] is FilterBindOperator)
                targetWHERE.ChildItems.Add(Copy((FilterBindOperator)ChildItems[i], targetWHERE));
            else
                targetWHERE.ChildItems.Add(Copy((WhereFilterValue)ChildItems[i], targetWHERE));
        }
        return targetWHERE;
    }

    /// <summary>
    /// Copy node in to target
    /// </summary>
    /// <param name="target">Target where</param>
    public void CopyTo(FilterRoot target)
    {
        // AddFilterOperator subscribes the new node to target's change handling and raises
        // target's OnChangedAttrs once; a CONTAINSOPERATOR value yields a
        // FilterContainsBindOperator. SearchPhrase on target is left unchanged.
        FilterBindOperator where = target.AddFilterOperator(EnumOperator);
        where.EnumOperator = EnumOperator;
        where.Bindoperator = this.Bindoperator;
        where.Operator = this.Operator;
        where.FullTextSearchInGroup = this.FullTextSearchInGroup;
        for (int i = 0; i < this.ChildItems.Count; i++)
        {
            if (ChildItems[i] is FilterContainsBindOperator)
                where.ChildItems.Add(Copy((FilterContainsBindOperator)ChildItems[i], where));
            else if (ChildItems[i] is FilterBindOperator)
                where.ChildItems.Add(Copy((FilterBindOperator)ChildItems[i], where));
            else
                where.ChildItems.Add(Copy((WhereFilterValue)ChildItems[i], where));
        }
    }

    public override string ToDynSql(List<AvailableWhereConstraint> availConstrs, bool useEncryption)
    {
        return ToDynSql(availConstrs, useEncryption, true);
    }

      /// <summary>
      /// SQL Builder transform FilterBindOperator into string.
      /// </summary>
      /// <param name="availConstrs">Available constraint for node</param>
      /// <param name="useEncryption">Obsolete non used</param>
      /// <returns>Return condition string.</returns>
      public override string ToDynSql(List<AvailableWhereConstraint> availConstrs, bool useEncryption, bool withFullText)
      {
          // Parametres and WhereJoins are cleared first, so each rendering starts without values
          // kept on the root from an earlier run.
          this.Parametres = null;
          this.WhereJoins = null;
          return base.ToDynSql(availConstrs, useEncryption, withFullText);
      }

      /// <summary>
      /// SQL Builder transform FilterBindOperator into string.
      /// </summary>
      /// <param name="availConstrs">Available constraint for node</param>
      /// <param name="useEncryption">Obsolete non used</param>
      /// <param name="indexFrom">Transform only this node</param>
      /// <param name="indexTo">Transform until that node</param>
      /// <returns>Return condition string.</returns>
      public override string ToDynSql(List<AvailableWhereConstraint> availConstrs, bool useEncryption, int indexFrom, int indexTo)
      {
          // Same reset as the three-argument overload; the base then renders only ChildItems
          // indexFrom through indexTo and returns an empty string for an invalid range, for
          // example indexTo equal to ChildItems.Count.
          this.Parametres = null;
          this.WhereJoins = null;
          return base.ToDynSql(availConstrs, useEncryption, indexFrom, indexTo);
      }

    #region Copy WhereFilters
    private WhereFilterValue Copy(WhereFilterValue Original, FilterBindOperator Parent)
    {                        
        // Carries over ConstraintConfig, CompareOperator, Value, ValueAsParameter and ParamUID;
        // WhereConstraint, which CreateParams reads, is not set here.
        WhereFilterValue wfv = new WhereFilterValue(Original.ConstraintConfig,Parent);
        wfv.CompareOperator = Original.CompareOperator;
        wfv.Value = Original.Value;
        wfv.ValueAsParameter = Original.ValueAsParameter;
        wfv.ParamUID = Original.ParamUID;
        return wfv;
    }

    private FilterBindOperator Copy(FilterBindOperator Original, FilterBindOperator Parent)
    {
      FilterBindOperator fbo = new FilterBindOperator(Parent);
      fbo.EnumOperator = Original.EnumOperator;
      fbo.Bindoperator = Original.Bindoperator;
      fbo.Operator = Original.Operator;
      fbo.FullTextSearchInGroup = Original.FullTextSearchInGroup;
      for (int i = 0; i < Original.ChildItems.Count; i++)
      {
        if (Original.ChildItems[i] is FilterContainsBindOperator)
          fbo.ChildItems.Add(Copy((FilterContainsBindOperator)Original.ChildItems[i], fbo));
        else if (Original.ChildItems[i] is FilterBindOperator)
          fbo.ChildItems.Add(Copy((FilterBindOperator)Original.ChildItems[i], fbo));
        else
          fbo.ChildItems.Add(Copy((WhereFilterValue)Original.ChildItems[i], fbo));
      }
      return fbo;
    }

    /// <summary>
    /// Mirrors the FilterBindOperator overload but constructs a FilterContainsBindOperator, so the
    /// node's runtime type survives the copy; FullTextSearchInGroup is not assigned in this
    /// overload.
    /// </summary>
    private FilterContainsBindOperator Copy(FilterContainsBindOperator Original, FilterBindOperator Parent)
    {
        FilterContainsBindOperator fbo = new FilterContainsBindOperator(Parent);
        fbo.EnumOperator = Original.EnumOperator;
        fbo.Bindoperator = Original.Bindoperator;
        fbo.Operator = Original.Operator;
        for (int i = 0; i < Original.ChildItems.Count; i++)
        {
            if (Original.ChildItems[i] is FilterContainsBindOperator)
                fbo.ChildItems.Add(Copy((FilterContainsBindOperator)Original.ChildItems[i], fbo));
            else if (Original.ChildItems[i] is FilterBindOperator)
                fbo.ChildItems.Add(Copy((FilterBindOperator)Original.ChildItems[i], fbo));
            else
                fbo.ChildItems.Add(Copy((WhereFilterValue)Original.ChildItems[i], fbo));
        }
        return fbo;
    }
    #endregion
  }
}

/*
 * Builds search-constraint trees from search-table items, and merges ordering conditions into
 * layout filters and the applied filters. It turns those trees and orderings into a collection's
 * view filter and its ordering list. SetAdHocConstraintsToNode parses each item's phrase list into
 * operator nodes and leaf conditions, and SetAdHocLeaves makes the leaves. The SetViewFilter
 * overloads walk a tree depth-first and hand each node to a SetViewFilterValue overload. That
 * overload returns the filter operator under which the node's children are attached. The
 * SetOrdering* methods split semicolon-separated text into position-indexed OrderCondition lists
 * and pass them to SetAppliedFilters.
 */
namespace Quaretix.InShop.ShopManager
{
  using System;
  using System.Collections;

  using Quaretix.InShop.BusinessLayer;
  using Quaretix.InShop.BusinessLayer.BusinessConfig;
  using Quaretix.InShop.BusinessLayer.DynSql;
  using Quaretix.InShop.Modules;
  using Quaretix.InShop.LayoutModule;

  /// <summary>
  /// Zajistuje kooperaci se zakaznikem, ktera se tyka bussines operaci
  /// </summary>
  public partial class ShopManager : IDisposable, Quaretix.InShop.Modules.IBaseShopManager
  {
    #region <<< Templates >>>
    /// <summary>
    /// Rebuilds the filter's constraints from the search table, then sets its ordering. The
    /// previous Ordering reference is read before Clear so that, when orderingList is null, that
    /// same list is put back afterwards. Each search-table item is added beneath the root node
    /// fetched before clearing.
    /// </summary>
    private void SetAdHocFilters(Quaretix.InShop.Modules.LayoutFilters layoutFilter, InshopSearchTable searchTable, ArrayList orderingList)
    {
      InshopTreeNode rootNode = layoutFilter.Constraints.Root;

      ArrayList oldOrderings = layoutFilter.Ordering;

      layoutFilter.SearchTable = searchTable;
      layoutFilter.Clear();
      foreach (Quaretix.InShop.Modules.InshopSearchTableItem item in searchTable)
        SetAdHocConstraints(item, rootNode);

      if (orderingList != null)
        layoutFilter.Ordering = orderingList;
      else
        layoutFilter.Ordering = oldOrderings;
    }

    /// <summary>
    /// Replaces only the constraint tree and leaves Ordering untouched. A null searchTable is still
    /// stored on the filter and leaves the constraint tree empty.
    /// </summary>
    public void SetAdHocFilters(Quaretix.InShop.Modules.LayoutFilters layoutFilter, InshopSearchTable searchTable)
    {
      InshopTreeNode rootNode = layoutFilter.Constraints.Root;

      layoutFilter.SearchTable = searchTable;
      layoutFilter.Constraints.Nodes.Clear();
      if (searchTable != null)
      {
        foreach (Quaretix.InShop.Modules.InshopSearchTableItem item in searchTable)
           SetAdHocConstraints(item, rootNode);
      }
    }

    /// <summary>
    /// Merges orderingList into layoutFilter.Ordering slot by slot. Positions past the current
    /// count are appended. Existing slots change only where the incoming value is given: an empty
    /// Constraint or a null OrderType keeps the stored one. Example: stored [Price/false] and
    /// incoming [(""/true), ("Name"/null)] give [Price/true, Name/null]. A null or empty list
    /// changes nothing.
    /// </summary>
    private void SetAdHocFilters(Quaretix.InShop.Modules.LayoutFilters layoutFilter, ArrayList orderingList)
    {
      if (orderingList == null || orderingList.Count == 0)
        return;

      for (int i = 0; i < orderingList.Count; i++)
      {
        if (layoutFilter.Ordering.Count - 1 < i)
        {
          layoutFilter.Ordering.Add((OrderCondition)orderingList[i]);
        }
        else
        {
          // Only a non-empty constraint that differs from the stored one replaces it.
          if (((OrderCondition)orderingList[i]).Constraint != string.Empty &&
            ((OrderCondition)layoutFilter.Ordering[i]).Constraint != ((OrderCondition)orderingList[i]).Constraint)
          {
            ((OrderCondition)layoutFilter.Ordering[i]).Constraint = ((OrderCondition)orderingList[i]).Constraint;
          }

          // OrderType is a nullable flag. It is copied when the incoming value is set and the
          // stored one is null or differs.
          if (((OrderCondition)orderingList[i]).OrderType != null &&
            (((OrderCondition)layoutFilter.Ordering[i]).OrderType == null ||
            ((bool)((OrderCondition)layoutFilter.Ordering[i]).OrderType != (bool)((OrderCondition)orderingList[i]).OrderType)))
          {
            ((OrderCondition)layoutFilter.Ordering[i]).OrderType = ((OrderCondition)orderingList[i]).OrderType;
          }
        }
      }
    }

    /// <summary>
    /// Nastavuje hodnotu pro řazení v profilu
    /// </summary>
    /// <param name="constraint">constraint, které se má v paramteru vyhodnotit</param>
    public void SetOrderingConstraint(string constraint)
    {
      OrderCondition order;
      ArrayList arrOrderingList = new ArrayList();

      //pro každou pozici v pledu oddělit proměnné
      string[] arConstraints = constraint.Split(new char[] { ';' });

      for (int i = 0; i < arConstraints.Length; i++)
      {
        order = new OrderCondition(arConstraints[i], i);
        arrOrderingList.Add(order);
      }

      SetAppliedFilters(arrOrderingList);
    }

    public void SetOrderingConstraint(string constraint, bool notoverride)
    {
      OrderCondition order;
      ArrayList arrOrderingList = new ArrayList();

      //pro každou pozici v pledu oddělit proměnné
      string[] arConstraints = constraint.Split(new char[] { ';' });

      // The built list has one entry per input piece, whatever the length of the current ordering.
      // Example with stored [Price] and notoverride set: "ProductName" keeps Price, while "price"
      // is taken because it matches ignoring case.
      for (int i = 0; i < arConstraints.Length; i++)
      {
        // With notoverride, a new constraint wins only when the slot was empty or already held the
        // same name, ignoring case. Otherwise the stored constraint is kept. Without notoverride,
        // the new constraint always wins.
        string oldConstraint = AppliedFilters.Ordering.Count > i ? (AppliedFilters.Ordering[i] as OrderCondition).Constraint : String.Empty;
        if ((!notoverride) || oldConstraint == String.Empty || oldConstraint.Equals(arConstraints[i], StringComparison.OrdinalIgnoreCase))
          order = new OrderCondition(arConstraints[i], i);
        else
          order = new OrderCondition(oldConstraint, i);

        arrOrderingList.Add(order);
      }

      SetAppliedFilters(arrOrderingList);
    }

    /// <summary>
    /// Nastavuje typ tizení v profilu
    /// </summary>
    /// <param name="orderingType">ASC / DESC</param>
    public void SetOrderingType(string orderingType)
    {

      OrderCondition order;
      ArrayList arrOrderingList = new ArrayList();

      // Each piece goes through Convert.ToBoolean, so it must read "True" or "False" in any letter
      // case; any other text throws FormatException. The constraints are left empty.
      string[] arConstraints = orderingType.Split(new char[] { ';' });

      for (int i = 0; i < arConstraints.Length; i++)
      {
        order = new OrderCondition(string.Empty, i);
        order.OrderType = Convert.ToBoolean(arConstraints[i]);
        arrOrderingList.Add(order);
      }

      SetAppliedFilters(arrOrderingList);
    }

    public void SetOrderingType(string orderingType, bool notoverride)
    {

      OrderCondition order;
      ArrayList arrOrderingList = new ArrayList();

      string[] arConstraints = orderingType.Split(new char[] { ';' });

      for (int i = 0; i < arConstraints.Length; i++)
      {
        order = new OrderCondition(string.Empty, i);
        // With notoverride, the type is set only when the slot does not exist yet or its stored
        // OrderType is null. Otherwise the new condition's OrderType is left unset.
        if ((!notoverride) || (AppliedFilters.Ordering.Count <= i) || ((AppliedFilters.Ordering[i] as OrderCondition).OrderType == null))
          order.OrderType = (bool)ConvertToSystemType(arConstraints[i], typeof(bool));

        arrOrderingList.Add(order);
      }

      SetAppliedFilters(arrOrderingList);
    }

    /// <summary>
    /// Nastavuje Proměnnou a typ řazení v profilu
    /// </summary>
    /// <param name="constraint">Proměnná, podle které se filtr ma řadit</param>
    /// <param name="orderingType">ASC/DESC</param>
    public void SetOrderingConstraintAndType(string constraint, string orderingType, bool notoverride)
    {
      OrderCondition order = null;
      ArrayList arrOrderingList = new ArrayList();

      // Constraints and types are paired by position. orderingType must split into at least as
      // many pieces as constraint, or arOrderTypes[i] throws; extra types are ignored.
      string[] arConstraints = constraint.Split(new char[] { ';' });
      string[] arOrderTypes = orderingType.Split(new char[] { ';' });

      for (int i = 0; i < arConstraints.Length; i++)
      {
        // Same keep-or-replace rule for the constraint as in SetOrderingConstraint with
        // notoverride.
        string oldConstraint = AppliedFilters.Ordering.Count > i ? (AppliedFilters.Ordering[i] as OrderCondition).Constraint : String.Empty;
        if ((!notoverride) || oldConstraint == String.Empty || oldConstraint.Equals(arConstraints[i], StringComparison.OrdinalIgnoreCase))
          order = new OrderCondition(arConstraints[i], i);
        else
          order = new OrderCondition(oldConstraint, i);

        // Same rule for the type as in SetOrderingType with notoverride, applied independently of
        // the constraint decision.
        if ((!notoverride) || (AppliedFilters.Ordering.Count <= i) || ((AppliedFilters.Ordering[i] as OrderCondition).OrderType == null))
          order.OrderType = Convert.ToBoolean(arOrderTypes[i]);

        arrOrderingList.Add(order);
      }

      SetAppliedFilters(arrOrderingList);
    }

    /// <summary>
    /// Nastavi filtrování záznamů dle array podmínek v arrSearchConstraints a jejich nabývanych hodnot v arrSearchPhrase
    /// </summary>
    /// <param name="arrSearchConstraints">Názvy sloupců (proměnných) tabulky, které se mají využít k filtrování </param>
    /// <param name="arrSearchPhrase">Uvedené položky, které budou sloupce nabývat</param>
    /// <param name="intSearchOperator">Operátor, pomocí kterého se filtrování množství záznamů provede</param>
    private void SetAdHocConstraintsOld(ArrayList arrSearchConstraints, ArrayList arrSearchPhrase, int intSearchOperator, InshopTreeNode rootNode)
    {
      // Builds leaves from a phrase list under rootNode. Each bind-operator phrase opens a new
      // node that becomes the parent of everything after it, so operators nest downward instead of
      // becoming siblings.
      InshopTreeNode currentParent = null;

      //SOUHLASNY NOD { SearchOperator,0 }
      if (!Enum.IsDefined(typeof(EnumBindOperator), arrSearchPhrase[0]))
      {
        // A list that does not begin with an operator is wrapped in a new AND node. Otherwise its
        // phrases attach directly to rootNode.
        currentParent = new InshopTreeNode(new SelectConditionNode(EnumBindOperator.AND));
        rootNode.Nodes.Add(currentParent);
      }
      else
      {
        currentParent = rootNode;
      }

      //NASTAVENI DEFINOVANYCH FRAZI A OPERATORU V NODECH
      for (int i = 0; i < arrSearchPhrase.Count; i++)
      {
        if (Enum.IsDefined(typeof(EnumBindOperator), arrSearchPhrase[i]))
        {
          InshopTreeNode operatorNode = new InshopTreeNode(new SelectConditionNode((EnumBindOperator)Enum.Parse(typeof(EnumBindOperator), arrSearchPhrase[i].ToString().ToUpper())));
          currentParent.Nodes.Add(operatorNode);
          currentParent = operatorNode;
        }
        else
        {
          currentParent.Nodes.Add(SetAdHocLeaves(arrSearchConstraints, arrSearchPhrase[i].ToString(), intSearchOperator));
        }
      }
    }

    /// <summary>
    /// Public entry that adds one search-table item, with any nested items, beneath rootNode.
    /// </summary>
    public static void SetAdHocConstraints(InshopSearchTableItem item, InshopTreeNode rootNode)
    {
      SetAdHocConstraintsToNode(item, rootNode);
    }

    /// <summary>
    /// Recurses through operator items. An operator item adds a node with its BindOperator, parsed
    /// ignoring case, under rootNode, and each child item is processed into that node. A plain item
    /// turns its Phrases into operator nodes and leaves over item.Constraints.
    /// </summary>
    private static void SetAdHocConstraintsToNode(InshopSearchTableItem item, InshopTreeNode rootNode)
    {
      InshopTreeNode currentParentNode = rootNode;
      int searchOperator = item.Operator;
      ArrayList arrSearchPhrase = item.Phrases;

      if (item is InshopSearchTableOperator)
      {
        InshopSearchTableOperator op = item as InshopSearchTableOperator;
        EnumBindOperator bindOp = (EnumBindOperator)Enum.Parse(typeof(EnumBindOperator), op.BindOperator, true);

        SelectConditionNode operatorNode = new SelectConditionNode(bindOp);
        InshopTreeNode RootOperatorNode = new InshopTreeNode(operatorNode);
        rootNode.Nodes.Add(RootOperatorNode);

        foreach (InshopSearchTableItem step in op.Items)
        {
          SetAdHocConstraintsToNode(step, RootOperatorNode);
        }
      }
      else
      {
        //SOUHLASNY NOD { SearchOperator,0 }
        if (arrSearchPhrase.Count > 0)
        {
          // Inserts into item.Phrases itself, so the item's list is changed. A second pass over
          // the same item finds "AND" already first and inserts nothing more.
          if (!Enum.IsDefined(typeof(EnumBindOperator), arrSearchPhrase[0]))
            arrSearchPhrase.Insert(0, "AND");
        }

        //NASTAVENI DEFINOVANYCH FRAZI A OPERATORU V NODECH
        for (int i = 0; i < arrSearchPhrase.Count; i++)
        {
          // An EnumSearchOperator entry switches the comparison for the leaves after it. With
          // ["AND","shoe",op,"boot"], "shoe" uses item.Operator and "boot" uses op.
          if (arrSearchPhrase[i] is EnumSearchOperator)
          {
            searchOperator = (int)arrSearchPhrase[i];
          }
          else
          {
            object searchItem = arrSearchPhrase[i];

            string searchStrItem = null;
            // An int array becomes one comma-joined value, e.g. {3,5,8} gives "3,5,8", and yields
            // a single leaf.
            if (searchItem is int[])
              searchStrItem = string.Join(",", (int[])searchItem);
            else
              searchStrItem = searchItem.ToString();

            // An operator name opens a node under the current parent and becomes the new parent.
            // For constraints [Name] and phrases ["a","OR","b"], the tree is root→AND→("a",
            // OR→"b").
            if (Enum.IsDefined(typeof(EnumBindOperator), searchStrItem))
            {
              EnumBindOperator bindOperator = (EnumBindOperator)Enum.Parse(typeof(EnumBindOperator), searchStrItem, true);
              SelectConditionNode newOperatorNode = new SelectConditionNode(bindOperator);
              InshopTreeNode operatorNode = new InshopTreeNode(newOperatorNode);
              currentParentNode.Nodes.Add(operatorNode);
              currentParentNode = operatorNode;
            }
            else
            {

              InshopTreeNode leavesNode = SetAdHocLeaves(item.Constraints, searchStrItem, searchOperator);
              if (currentParentNode != null)
                currentParentNode.Nodes.Add(leavesNode);
              else
                rootNode.Nodes.Add(leavesNode);
            }
          }
        }
      }
    }

    /// <summary>
    /// One constraint with any operator but 8 gives a single condition leaf. Several constraints
    /// give an OR node with one child condition per constraint, all against the same value.
    /// Operator 8 always gives a NotOR node, even with one constraint. An empty constraint list
    /// with any other operator throws at index 0.
    /// </summary>
    private static InshopTreeNode SetAdHocLeaves(ArrayList arrSearchConstraints, string strSearchItem, int intSearchOperator)
    {
      InshopTreeNode leavesNode = null;

      if (arrSearchConstraints.Count > 1 || intSearchOperator == 8)
      {
        if (intSearchOperator == 8)
        {
          leavesNode = new InshopTreeNode(new SelectConditionNode(EnumBindOperator.NotOR));
          for (int i = 0; i < arrSearchConstraints.Count; i++)
          {
            SelectCondition sc = new SelectCondition(arrSearchConstraints[i].ToString(), strSearchItem, intSearchOperator, false);
            InshopTreeNode childNode = new InshopTreeNode(sc);
            leavesNode.Nodes.Add(childNode);
          }
        }
        else
        {
          leavesNode = new InshopTreeNode(new SelectConditionNode(EnumBindOperator.OR));
          for (int i = 0; i < arrSearchConstraints.Count; i++)
          {
            SelectCondition sc = new SelectCondition(arrSearchConstraints[i].ToString(), strSearchItem, intSearchOperator, false);
            InshopTreeNode childNode = new InshopTreeNode(sc);
            leavesNode.Nodes.Add(childNode);
          }
        }
      }
      else
      {
        leavesNode = new InshopTreeNode(new SelectCondition(arrSearchConstraints[0].ToString(), strSearchItem, intSearchOperator));
      }

      return leavesNode;
    }

    #region <<< View Templates >>>
    /// <summary>
    /// Convenience overload with no only-list and no omit-list.
    /// </summary>
    private void SetViewFilter(Quaretix.InShop.BusinessLayer.BasicCollection coll, FilterRoot filterRoot, FilterBindOperator parentBind, InshopTreeNode parentNode)
    {
      SetViewFilter(coll, filterRoot, parentBind, parentNode, null, null);
    }

    private void SetViewFilter(Quaretix.InShop.BusinessLayer.SubQueryCollection coll, FilterRoot filterRoot, FilterBindOperator parentBind, InshopTreeNode parentNode)
    {
      SetViewFilter(coll, filterRoot, parentBind, parentNode, null, null);
    }

    /// <summary>
    /// Set viewFilter, omit records by omitConstraints
    /// </summary>
    /// <param name="coll">Collection</param>
    /// <param name="filterRoot">filterRoot</param>
    /// <param name="parentBind">parentBind root filter node</param>
    /// <param name="parentNode">parentNode root node from constraints</param>
    /// <param name="onlyConstraints">onlyConstraints - constraints Only</param>
    /// <param name="omitConstraints">omitConstraints - constraints to omit</param>
    private void SetViewFilter(Quaretix.InShop.BusinessLayer.BasicCollection coll, FilterRoot filterRoot, FilterBindOperator parentBind, InshopTreeNode parentNode, string[] onlyConstraints, string[] omitConstraints)
    {
      // Converts parentNode, then recurses into its children with the bind the conversion
      // returned. An operator node's children therefore land inside its new filter operator. The
      // reassignment is local, so siblings at the caller's level all share the caller's bind.
      if (parentNode != null)
      {
        parentBind = SetViewFilterValue(coll, filterRoot, parentBind, parentNode, null, onlyConstraints, omitConstraints);
        if (parentNode.Nodes.Count > 0)
        {
          for (int i = 0; i < parentNode.Nodes.Count; i++)
          {
            SetViewFilter(coll, filterRoot, parentBind, parentNode.Nodes[i], onlyConstraints, omitConstraints);
          }
        }
      }
    }

    /// <summary>
    /// Set viewFilter, omit records by omitConstraints
    /// </summary>
    /// <param name="coll">Collection</param>
    /// <param name="filterRoot">filterRoot</param>
    /// <param name="parentBind">parentBind root filter node</param>
    /// <param name="parentNode">parentNode root node from constraints</param>
    /// <param name="onlyConstraints">onlyConstraints - constraints Only</param>
    /// <param name="omitConstraints">omitConstraints - constraints to omit</param>
    private void SetViewFilter(Quaretix.InShop.BusinessLayer.SubQueryCollection coll, FilterRoot filterRoot, FilterBindOperator parentBind, InshopTreeNode parentNode, string[] onlyConstraints, string[] omitConstraints)
    {
      // Same depth-first walk as the BasicCollection overload, using the SubQueryCollection
      // conversion.
      if (parentNode != null)
      {
        parentBind = SetViewFilterValue(coll, filterRoot, parentBind, parentNode, null, onlyConstraints, omitConstraints);
        if (parentNode.Nodes.Count > 0)
        {
          for (int i = 0; i < parentNode.Nodes.Count; i++)
          {
            SetViewFilter(coll, filterRoot, parentBind, parentNode.Nodes[i], onlyConstraints, omitConstraints);
          }
        }
      }
    }

    /// <summary>
    /// Same walk, skipping any PropertyID leaf whose value equals exceptProperty's ID.
    /// </summary>
    private void SetViewFilter(Quaretix.InShop.BusinessLayer.BasicCollection coll, FilterRoot filterRoot, FilterBindOperator parentBind, InshopTreeNode parentNode, Property exceptProperty)
    {
      if (parentNode != null)
      {
        parentBind = SetViewFilterValue(coll, filterRoot, parentBind, parentNode, exceptProperty, null, null);
        if (parentNode.Nodes.Count > 0)
        {
          for (int i = 0; i < parentNode.Nodes.Count; i++)
            SetViewFilter(coll, filterRoot, parentBind, parentNode.Nodes[i], exceptProperty);
        }
      }
    }

    /// <summary>
    /// Walk without a FilterRoot argument: operators and lone leaves attach to the collection's own
    /// ViewFilter.FilterRoot.
    /// </summary>
    private void SetViewFilter(Quaretix.InShop.BusinessLayer.BasicCollection coll, FilterBindOperator parentBind, InshopTreeNode parentNode)
    {
      if (parentNode != null)
      {
        parentBind = SetViewFilterValue(coll, parentBind, parentNode);
        if (parentNode.Nodes.Count > 0)
        {
          for (int i = 0; i < parentNode.Nodes.Count; i++)
            SetViewFilter(coll, parentBind, parentNode.Nodes[i]);
        }
      }
    }

    /// <summary>
    /// Converts one node with no exclusions.
    /// </summary>
    private FilterBindOperator SetViewFilterValue(Quaretix.InShop.BusinessLayer.BasicCollection collection, FilterRoot filterRoot, FilterBindOperator parentBind, InshopTreeNode parentNode)
    {
      return SetViewFilterValue(collection, filterRoot, parentBind, parentNode, null, null, null);
    }

    /// <summary>
    /// Converts one tree node. A leaf becomes a WhereFilterValue under parentBind, and parentBind
    /// is returned unchanged. An operator node becomes a new filter operator, which is returned so
    /// that children nest in it. A node with null Data returns parentBind as is.
    /// </summary>
    private FilterBindOperator SetViewFilterValue(Quaretix.InShop.BusinessLayer.BasicCollection collection, FilterRoot filterRoot, FilterBindOperator parentBind, InshopTreeNode parentNode, Property exceptProperty, string[] onlyConstraints, string[] omitConstraints)
    {
      WhereFilterValue value;

      if (parentNode.Data != null)
      {
        if (parentNode.Data is SelectCondition)
        {
          SelectCondition nodeData = (SelectCondition)parentNode.Data;
          bool isOkContinue = true;

          if (exceptProperty != null)
          {
            if ((nodeData.Constraint == "PropertyID") && (nodeData.PossibleValues == exceptProperty.IDProperty.ToString()))
              isOkContinue = false;
          }

          if (isOkContinue && onlyConstraints != null)
          {
            // Constraint names are lower-cased before lookup, so onlyConstraints and
            // omitConstraints must hold lowercase names. {"price"} matches "Price", but {"Price"}
            // matches nothing.
            isOkContinue = (Array.IndexOf(onlyConstraints, nodeData.Constraint.ToLower()) != -1);
          }

          if (isOkContinue && omitConstraints != null)
          {
            isOkContinue = Array.IndexOf(omitConstraints, nodeData.Constraint.ToLower()) == -1;
          }
          // A skipped leaf adds nothing and still returns parentBind.
          if (isOkContinue)
          {
            ConstraintDef cdef = businessCore.Config.GetConstraint(nodeData.Constraint);
            // When delivery-time settings are set, the definition is wrapped so that its field SQL
            // comes from those settings.
            if (nodeData.Constraint == "DeliveryTime")
            {
              if (businessCore.DeliveryTimeSettings.IsSetting)
              {
                cdef = new ConstraintDefEx(cdef, businessCore.Config);
                ((ConstraintDefEx)cdef).FieldSQL = businessCore.DeliveryTimeSettings.getFieldSQL();
              }
            }

            //special product param handle
            if (cdef == null && nodeData.Constraint.ToUpper().StartsWith("PRODUCTPARAM-"))
            {
              string productParam = "ProductParam";
              string uid = nodeData.Constraint.Substring(13); // "ProductParam-" is 13 chars

              cdef = businessCore.Config.GetConstraint(productParam);
              // parentBind must be set when a leaf is reached; a null bind throws
              // NullReferenceException on this call.
              value = parentBind.AddFilterValue(cdef);
              value.ParamUID = uid;
            }
            else if (cdef == null && nodeData.Constraint.ToUpper().StartsWith("PRODUCTPARAMASCODE-"))
            {
              string productParamAsCode = "ProductParamAsCode";
              string uid = nodeData.Constraint.Substring(19); // "ProductParamAsCode-" is 19 chars

              cdef = businessCore.Config.GetConstraint(productParamAsCode);
              value = parentBind.AddFilterValue(cdef);
              value.ParamUID = uid;
            }
            else if (cdef == null)
            {
              throw new EConstraintMissing( string.Format("Constraint {0} not found", nodeData.Constraint));
            }
            else
            {
              value = parentBind.AddFilterValue(cdef);              
            }
            // SearchOperator is converted numerically with Enum.ToObject, so the stored number
            // passes through without a range check.
            value.CompareOperator = (EnumCompareOperator)(Enum.ToObject(typeof(EnumCompareOperator), nodeData.SearchOperator));

            if (nodeData.PossibleValues != null)
            {
              value.Value = nodeData.PossibleValues;
              // The parameter flag is copied only for text constraints, and only when the
              // condition asks for it.
              if (cdef.IsTextConstraint() && nodeData.ValueAsParameter)
                value.ValueAsParameter = nodeData.ValueAsParameter;
            }

            value.CurrentLanguageTerm = GetLanguageTerm();
          }
        }
        else
        {
          // Any non-null Data that is not a SelectCondition must be a SelectConditionNode, or the
          // cast throws. With no parent bind, the new operator goes on filterRoot; otherwise it
          // nests under the parent.
          SelectConditionNode nodeData = (SelectConditionNode)parentNode.Data;
          EnumBindOperator bindOperator = (EnumBindOperator)(Enum.ToObject(typeof(EnumBindOperator), nodeData.Operator));

          FilterBindOperator newParentBind;
          if (parentBind == null)
            newParentBind = filterRoot.AddFilterOperator(bindOperator);
          else
            newParentBind = parentBind.AddFilterOperator(bindOperator);

          parentBind = newParentBind;
        }
      }

      return parentBind;

    }

    /// <summary>
    /// Sub-query counterpart. It looks names up directly, with no ProductParam prefix handling and
    /// no EConstraintMissing check. It does not copy ValueAsParameter.
    /// </summary>
    private FilterBindOperator SetViewFilterValue(Quaretix.InShop.BusinessLayer.SubQueryCollection collection, FilterRoot filterRoot, FilterBindOperator parentBind, InshopTreeNode parentNode, Property exceptProperty, string[] onlyConstraints, string[] omitConstraints)
    {
      WhereFilterValue value;

      if (parentNode.Data != null)
      {
        if (parentNode.Data is SelectCondition)
        {
          SelectCondition nodeData = (SelectCondition)parentNode.Data;
          bool isOkContinue = true;

          if (exceptProperty != null)
          {
            if ((nodeData.Constraint == "PropertyID") && (nodeData.PossibleValues == exceptProperty.IDProperty.ToString()))
              isOkContinue = false;
          }

          if (isOkContinue && onlyConstraints != null)
          {
            isOkContinue = (Array.IndexOf(onlyConstraints, nodeData.Constraint.ToLower()) != -1);
          }

          if (isOkContinue && omitConstraints != null)
          {
            isOkContinue = Array.IndexOf(omitConstraints, nodeData.Constraint.ToLower()) == -1;
          }
          if (isOkContinue == true)
          {
            ConstraintDef cdef = businessCore.Config.GetConstraint(nodeData.Constraint);
            if (nodeData.Constraint == "DeliveryTime")
            {
              if (businessCore.DeliveryTimeSettings.IsSetting)
              {
                cdef = new ConstraintDefEx(cdef, businessCore.Config);
                ((ConstraintDefEx)cdef).FieldSQL = businessCore.DeliveryTimeSettings.getFieldSQL();
              }
            }

            value = parentBind.AddFilterValue(cdef);
            value.CompareOperator = (EnumCompareOperator)(Enum.ToObject(typeof(EnumCompareOperator), nodeData.SearchOperator));
            if (nodeData.PossibleValues != null)
              value.Value = nodeData.PossibleValues;
            value.CurrentLanguageTerm = GetLanguageTerm();
          }
        }
        else
        {
          SelectConditionNode nodeData = (SelectConditionNode)parentNode.Data;
          EnumBindOperator bindOperator = (EnumBindOperator)(Enum.ToObject(typeof(EnumBindOperator), nodeData.Operator));

          FilterBindOperator newParentBind;
          if (parentBind == null)
            newParentBind = filterRoot.AddFilterOperator(bindOperator);
          else
            newParentBind = parentBind.AddFilterOperator(bindOperator);

          parentBind = newParentBind;
        }
      }

      return parentBind;
    }

    /// <summary>
    /// Reads the active language from the infrastructure's business core when infrastructure is
    /// set, otherwise from this object's BusinessCore. The UniqueID is matched case-sensitively
    /// against "CS", "SK" and "DE". Every other code, including "cs", yields English.
    /// </summary>
    public EnumLanguageTerm GetLanguageTerm()
    {
      string currentLanguage = string.Empty;

      if (this.infrastructure != null) {
        currentLanguage = this.infrastructure.BusinessCore.ActiveLanguage.UniqueID;
      } else {
        currentLanguage = this.BusinessCore.ActiveLanguage.UniqueID;
      }


      switch (currentLanguage)
      {
        case "CS":
          return EnumLanguageTerm.Czech;
        case "SK":
          return EnumLanguageTerm.Slovak;
        case "DE":
          return EnumLanguageTerm.German;
        case "EN":
        default:
          return EnumLanguageTerm.English;
      }
    }

    /// <summary>
    /// Conversion used by the walk without a FilterRoot argument. No exclusion lists are applied
    /// and no language term is set.
    /// </summary>
    private FilterBindOperator SetViewFilterValue(Quaretix.InShop.BusinessLayer.BasicCollection collection, FilterBindOperator parentBind, InshopTreeNode parentNode)
    {
      WhereFilterValue value;

      if (parentNode.Data != null)
      {
        if (parentNode.Data is SelectCondition)
        {
          SelectCondition nodeData = (SelectCondition)parentNode.Data;
          ConstraintDef cdef = businessCore.Config.GetConstraint(nodeData.Constraint);

          if (nodeData.Constraint == "DeliveryTime")
          {
            if (businessCore.DeliveryTimeSettings.IsSetting)
            {
              cdef = new ConstraintDefEx(cdef, businessCore.Config);
              ((ConstraintDefEx)cdef).FieldSQL = businessCore.DeliveryTimeSettings.getFieldSQL();
            }
          }

          // A leaf with no parent bind gets its own AND operator on the collection's filter root.
          // Because binds flow only to children, two such leaves under a data-less root each
          // create a separate AND.
          if (parentBind == null)
            parentBind = collection.ViewFilter.FilterRoot.AddFilterOperator(EnumBindOperator.AND);

          value = parentBind.AddFilterValue(cdef);
          value.CompareOperator = (EnumCompareOperator)(Enum.ToObject(typeof(EnumCompareOperator), nodeData.SearchOperator));
          if (nodeData.PossibleValues != null)
            value.Value = nodeData.PossibleValues;
        }
        else
        {
          SelectConditionNode nodeData = (SelectConditionNode)parentNode.Data;
          EnumBindOperator bindOperator = (EnumBindOperator)(Enum.ToObject(typeof(EnumBindOperator), nodeData.Operator));

          FilterBindOperator newParentBind;
          if (parentBind == null)
            newParentBind = collection.ViewFilter.FilterRoot.AddFilterOperator(bindOperator);
          else
            newParentBind = parentBind.AddFilterOperator(bindOperator);

          parentBind = newParentBind;
        }
      }

      return parentBind;
    }

    /// <summary>
    /// Zajišťuje vyplňování entity o filtry
    /// </summary>
    /// <param name="collection">Razená kolekce</param>
    private void SetViewFilterOrdering(BasicCollection collection, ArrayList orderingList)
    {
      // A null or empty list returns before Clear, so the collection keeps its current ordering.
      if (orderingList == null || orderingList.Count == 0)
        return;

      collection.ViewFilter.Ordering.Clear();

      // Defaults come from the Basic1 configuration. ImplicitOrdering falls back to ProductName
      // when empty, and IsDescOrdering supplies the default direction.
      string oldConstraint = (string)GetConfigValue("Basic1", "ImplicitOrdering");
      if (String.IsNullOrEmpty(oldConstraint)) oldConstraint = "ProductName";
      bool oldOrderingType = (bool)GetConfigValue("Basic1", "IsDescOrdering");

      OrderCondition nodeData = null;
      foreach (object node in orderingList)
      {
        nodeData = (OrderCondition)node;

        string selectedConstraint = nodeData.Constraint != string.Empty ? nodeData.Constraint : oldConstraint;
        bool selectedOrderType;

        // Direction rule: a named constraint without a type gets the per-constraint default.
        // Otherwise an explicit type wins, and the configured direction is used last. ("DateAdd",
        // null) gives descending; ("", null) gives the implicit constraint with IsDescOrdering;
        // ("Price", false) gives ascending.
        if (nodeData.OrderType == null && nodeData.Constraint != string.Empty)
        {
          selectedOrderType = getDefaultOrderingType(selectedConstraint);
        }
        else
          selectedOrderType = nodeData.OrderType != null ? (bool)nodeData.OrderType : oldOrderingType;

        ConstraintDef cdef = businessCore.Config.GetConstraint(selectedConstraint);
        // An unknown constraint name falls back to the implicit constraint but keeps the direction
        // already chosen.
        if (cdef == null)
        {
          cdef = businessCore.Config.GetConstraint(oldConstraint);
        }

        Ordering value = new Ordering(cdef);
        value.IsDesc = selectedOrderType;
        collection.ViewFilter.Ordering.Add(value);
      }
    }

    /// <summary>
    /// Returns true, meaning descending through IsDesc, for the listed constraint names, compared
    /// ignoring case. All other names give false.
    /// </summary>
    private bool getDefaultOrderingType(string constraint)
    {
      switch (constraint.ToLower())
      {
        case "isnew":
        case "dateadd":
        case "tip":
        case "productaction":
          return true;
        default:
          return false;
      }
    }

    #endregion
    #endregion

    /// <summary>
    /// Vraci id uzlu podle ID strány
    /// </summary>
    /// <returns>id uzlu</returns>
    public int GetLevelID()
    {
      // Only the two product-list pages use the actual level. Every other page identifier gives
      // the root level.
      if (this.LastPageIdentifier.CompareTo("productlist_catalogue") == 0 ||
          this.LastPageIdentifier.CompareTo("productlist_pricelist") == 0)
        return ActualLevelID;
      else
        return RootLevelID;
    }

    private bool ProfileChanged ( Profile profile )
    {
      // A null profile counts as unchanged. Otherwise the profile has changed when its ID differs
      // from ActualProfileID.
      return ( profile != null && !( ActualProfileID == profile.IDProfile ) );
    }

    private bool SkinChanged ()
    {
      // Compares the skin ID stored in session under "Skin.IDSkin", read with 0 as the default
      // argument, against the active skin's IDSkin.
      return !( ( int ) LoadDataFromSession ( "Skin.IDSkin" , 0 ) == ( ( Skin ) businessCore.ActiveSkin ).IDSkin );
    }

    public void UpdateSessionParams(Session session)
    {
      // Forwards to the two-argument overload with true.
      this.UpdateSessionParams(session, true);
    }
  }
}

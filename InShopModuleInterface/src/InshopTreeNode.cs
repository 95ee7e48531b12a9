using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules
{
  /// <summary>
  /// Uzel stromu podminek filtru (LayoutFilters): Data je podminka (SelectCondition) nebo operator
  /// (SelectConditionNode), Key volitelny klic uzlu (napr. ID uzlu z databaze), Nodes podrizene uzly.
  /// </summary>
  public class InshopTreeNode
  {
    private readonly InshopTreeNodeCollection _Nodes;

    public InshopTreeNode(object data)
      : this(data, null)
    {
    }

    public InshopTreeNode(object data, string key)
    {
      Data = data;
      Key = key;
      _Nodes = new InshopTreeNodeCollection(this);
    }

    public object Data { get; set; }

    public string Key { get; set; }

    public InshopTreeNode Parent { get; internal set; }

    public InshopTreeNodeCollection Nodes
    {
      get { return _Nodes; }
    }

    /// <summary>
    /// Strom, do ktereho uzel patri (pres koren), jinak null.
    /// </summary>
    public InshopTreeContainer TreeContainer
    {
      get
      {
        InshopTreeNode node = this;
        while (node.Parent != null)
          node = node.Parent;
        return node.Container;
      }
    }

    internal InshopTreeContainer Container { get; set; }

    /// <summary>
    /// Uzel s danym klicem v tomto podstromu (vcetne tohoto uzlu), jinak null.
    /// </summary>
    public InshopTreeNode FindNode(string key)
    {
      if (Key != null && Key == key)
        return this;
      foreach (InshopTreeNode node in _Nodes)
      {
        InshopTreeNode found = node.FindNode(key);
        if (found != null)
          return found;
      }
      return null;
    }
  }

  /// <summary>
  /// Podrizene uzly uzlu stromu; pridany uzel dostane sveho rodice.
  /// </summary>
  public class InshopTreeNodeCollection : List<InshopTreeNode>
  {
    private readonly InshopTreeNode _Owner;

    public InshopTreeNodeCollection(InshopTreeNode owner)
    {
      _Owner = owner;
    }

    public new void Add(InshopTreeNode node)
    {
      node.Parent = _Owner;
      base.Add(node);
    }
  }
}

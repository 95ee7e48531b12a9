using System;

namespace Quaretix.InShop.Modules
{
  /// <summary>
  /// Strom podminek filtru: koren bez dat, pod nim uzly podminek a operatoru.
  /// </summary>
  public class InshopTreeContainer
  {
    private readonly InshopTreeNode _Root;

    public InshopTreeContainer()
    {
      _Root = new InshopTreeNode(null);
      _Root.Container = this;
    }

    public InshopTreeNode Root
    {
      get { return _Root; }
    }

    /// <summary>
    /// Uzly pod korenem.
    /// </summary>
    public InshopTreeNodeCollection Nodes
    {
      get { return _Root.Nodes; }
    }

    public InshopTreeNode FindNode(string key)
    {
      return _Root.FindNode(key);
    }
  }
}

using System.Collections;

namespace Quaretix.InShop.Modules
{
  /// <summary>
  /// Filtry vzhledu obchodu (stale, aplikovane, vyhledavaci): podminky vyhledavani nad objekty
  /// (SearchTable), nad parametry (ParamSearchTable) a razeni.
  /// </summary>
  public class LayoutFilters
  {
    private ArrayList _Ordering = new ArrayList();
    private InshopTreeContainer _Constraints = new InshopTreeContainer();
    private InshopTreeContainer _ParamsConstraints = new InshopTreeContainer();

    /// <summary>
    /// Strom podminek nad objekty.
    /// </summary>
    public InshopTreeContainer Constraints
    {
      get { return _Constraints; }
    }

    /// <summary>
    /// Podminky nad parametry produktu: dvojice uzlu (vlastnost, hodnota) za sebou.
    /// </summary>
    public InshopTreeContainer ParamsConstraints
    {
      get { return _ParamsConstraints; }
    }

    public bool HasConstraints
    {
      get { return _Constraints.Nodes.Count > 0; }
    }

    public bool HasParamsConstraints
    {
      get { return _ParamsConstraints.Nodes.Count > 0; }
    }

    public InshopSearchTable SearchTable { get; set; }

    public InshopSearchTable ParamSearchTable { get; set; }

    /// <summary>
    /// Podminky razeni v poradi priority; null se bere jako prazdny seznam.
    /// </summary>
    public ArrayList Ordering
    {
      get { return _Ordering; }
      set { _Ordering = value ?? new ArrayList(); }
    }

    public bool HasOrdering
    {
      get { return _Ordering.Count > 0; }
    }

    /// <summary>
    /// Zrusi vsechny podminky (i stromy podminek) i razeni.
    /// </summary>
    public void Clear()
    {
      SearchTable = null;
      ParamSearchTable = null;
      _Ordering = new ArrayList();
      _Constraints.Nodes.Clear();
      _ParamsConstraints.Nodes.Clear();
    }
  }
}

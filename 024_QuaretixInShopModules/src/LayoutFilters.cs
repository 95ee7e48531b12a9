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
    /// Zrusi vsechny podminky i razeni.
    /// </summary>
    public void Clear()
    {
      SearchTable = null;
      ParamSearchTable = null;
      _Ordering = new ArrayList();
    }
  }
}

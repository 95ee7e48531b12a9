namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// Okruhy agend
  /// </summary>
  public enum ManagerAgendEnum
  {
    /// <summary>
    /// Areas of agendas (settings, catalogue, orders, customers, web configuration, layout) that
    /// group the tool's modules.
    /// </summary>
    SETTINGS,
    CATALOGUE,
    ORDERS,
    CUSTOMERS,
    WEBCONFIG,
    LAYOUT
  }
}

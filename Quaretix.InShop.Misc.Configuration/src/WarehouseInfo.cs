using System;

namespace Quaretix.InShop.Misc.Configuration
{
  /// <summary>
  /// Identita skladu (obchodu) z konfigurace: index sekce "Shop.DatabaseLayer.ConnectionString.&lt;index&gt;",
  /// SQL server, databaze a jmeno obchodu. Predava se i mezi Designerem a sluzbou planovace (remoting),
  /// proto je serializovatelna; dva objekty jsou tentyz sklad, kdyz se shoduje index, server i databaze.
  /// </summary>
  [Serializable]
  public class WarehouseInfo
  {
    private readonly int _warehouseIndex;
    private readonly string _dbServerName;
    private readonly string _dbName;
    private readonly string _shopName;

    public WarehouseInfo(int warehouseIndex, string dbServerName, string dbName, string shopName)
    {
      _warehouseIndex = warehouseIndex;
      _dbServerName = dbServerName ?? string.Empty;
      _dbName = dbName ?? string.Empty;
      _shopName = shopName ?? string.Empty;
    }

    public int WarehouseIndex
    {
      get { return _warehouseIndex; }
    }

    public string DBServerName
    {
      get { return _dbServerName; }
    }

    public string DBName
    {
      get { return _dbName; }
    }

    public string ShopName
    {
      get { return _shopName; }
    }

    public override bool Equals(object obj)
    {
      WarehouseInfo other = obj as WarehouseInfo;
      if (other == null) return false;
      return _warehouseIndex == other._warehouseIndex
        && string.Equals(_dbServerName, other._dbServerName, StringComparison.OrdinalIgnoreCase)
        && string.Equals(_dbName, other._dbName, StringComparison.OrdinalIgnoreCase);
    }

    public override int GetHashCode()
    {
      return _warehouseIndex ^ StringComparer.OrdinalIgnoreCase.GetHashCode(_dbName);
    }

    public override string ToString()
    {
      return _shopName;
    }
  }
}

/*
 * Attribute that holds one alternative property name, set only through its constructor.
 */
namespace Quaretix.InShop.BusinessLayer.DataExchangeConfig
{
  using System;

  public class AlternativePropertyAttribute : Attribute
  {
    public string AlternativePropertyName { get; private set; }

    public AlternativePropertyAttribute(string altProperty)
    {
      this.AlternativePropertyName = altProperty;
    }
  }
}

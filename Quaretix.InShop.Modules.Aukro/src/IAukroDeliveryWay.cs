namespace Quaretix.InShop.Modules.Aukro
{
  //****i* Aukro/IAukroDeliveryWay
  // DESCRIPTION
  //   A delivery way of an auction or of the provider's predefined settings: price of the first
  //   and of each next item and the count of items in one package; a free way (personal
  //   collection, payment in advance) is one bit of the free payments mask. A price of
  //   int.MinValue means the way is not offered.
  public interface IAukroDeliveryWay
  {
    bool IsFree { get; }
    bool Enabled { get; }
    double FirstPrice { get; set; }
    double NextPrice { get; set; }
    int PackingCount { get; set; }
  }
  //*******
}

using System;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Xml;

namespace Quaretix.InShop.Modules.Aukro
{
  //****c* Aukro/AukroDeliveryWay
  // DESCRIPTION
  //   Delivery way of one auction kept in its parameters: the first-item price under the way's
  //   first id, the next-item price under first + 100 and the package count under first + 200
  //   (see Auction.AUCTIONPARAM_*_FIRST). A free way is one bit of the free payments parameter
  //   (AUCTIONPARAM_FREEPAYMENTS). A way not offered has no value (reads as int.MinValue).
  public class AukroDeliveryWay : IAukroDeliveryWay
  {
    private const int NEXT_OFFSET = 100;
    private const int COUNT_OFFSET = 200;

    private Auction _Auction;
    private int _FirstID;
    private int Value;

    /// <summary>
    /// Priced delivery over the parameter ids FirstID, FirstID + 100 and FirstID + 200.
    /// </summary>
    public AukroDeliveryWay(int FirstID, Auction auction)
    {
      _Auction = auction;
      _FirstID = FirstID;
      IsFree = false;
    }

    /// <summary>
    /// Free delivery: Value is its bit in the free payments mask.
    /// </summary>
    public AukroDeliveryWay(Auction auction, int Value)
    {
      _Auction = auction;
      this.Value = Value;
      IsFree = true;
    }

    public bool IsFree { get; private set; }

    public bool Enabled
    {
      get { return FirstPrice >= 0; }
    }

    private int FreeMask
    {
      get
      {
        int mask = (int)StaticFunctions.ConvertValueFromString(_Auction.GetPropertyValue(Auction.AUCTIONPARAM_FREEPAYMENTS), typeof(int));
        return mask < 0 ? 0 : mask;
      }
      set { _Auction.SetPropertyValue(Auction.AUCTIONPARAM_FREEPAYMENTS, XmlFormatter.Format(value)); }
    }

    /// <summary>
    /// A free way reads 0 when its bit is set; setting int.MinValue clears the bit, any other value
    /// sets it.
    /// </summary>
    private double GetFree()
    {
      return (FreeMask & Value) == Value ? 0 : int.MinValue;
    }

    private void SetFree(double price)
    {
      if (price == int.MinValue)
        FreeMask = FreeMask & ~Value;
      else
        FreeMask = FreeMask | Value;
    }

    private double GetPrice(int id)
    {
      string text = _Auction.GetPropertyValue(id);
      return string.IsNullOrEmpty(text) ? int.MinValue : (double)StaticFunctions.ConvertValueFromString(text, typeof(double));
    }

    private void SetValue(int id, object value)
    {
      _Auction.SetPropertyValue(id, Convert.ToDouble(value) == int.MinValue ? null : XmlFormatter.Format(value));
    }

    public double FirstPrice
    {
      get { return IsFree ? GetFree() : GetPrice(_FirstID); }
      set { if (IsFree) SetFree(value); else SetValue(_FirstID, value); }
    }

    public double NextPrice
    {
      get { return IsFree ? GetFree() : GetPrice(_FirstID + NEXT_OFFSET); }
      set { if (IsFree) SetFree(value); else SetValue(_FirstID + NEXT_OFFSET, value); }
    }

    public int PackingCount
    {
      get { return IsFree ? (int)GetFree() : (int)StaticFunctions.ConvertValueFromString(_Auction.GetPropertyValue(_FirstID + COUNT_OFFSET), typeof(int)); }
      set { if (IsFree) SetFree(value); else SetValue(_FirstID + COUNT_OFFSET, value); }
    }

    /// <summary>
    /// Takes the way's values from the provider's predefined way; a way the provider does not
    /// offer is not offered by the auction either.
    /// </summary>
    public void CopyFromPreddefined(AukroPrefferedDeliveryWay predefined)
    {
      if (predefined.Enabled)
      {
        FirstPrice = predefined.FirstPrice;
        if (!IsFree)
        {
          NextPrice = predefined.NextPrice;
          PackingCount = predefined.PackingCount;
        }
      }
      else
      {
        FirstPrice = int.MinValue;
        if (!IsFree)
        {
          NextPrice = int.MinValue;
          PackingCount = int.MinValue;
        }
      }
    }
  }
  //*******
}

/*
 * Reads and writes one delivery way's default auction settings in a global settings subsection, in
 * one of two modes chosen by the constructor. In priced mode, the prices and packing count live
 * under keys built from a prefix, such as "{Prefix}_FIRST". In free mode, all three properties
 * share one FREEPAYMENTS integer used as a bit mask. Each instance tests or toggles its own Value
 * bits in that mask. In either mode, a value of int.MinValue means "not set", and Enabled relies
 * on that.
 */
using System;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Aukro
{
  //****c* Aukro/AukroPrefferedDeliveryWay
  // DESCRIPTION
  //   Object driving Default Auction configuration of delivering method
  //   performing also gloal settings using Business Layer
  public class AukroPrefferedDeliveryWay : IAukroDeliveryWay
  {
    public EventHandler OnChanged;

    private const String PREFIX_FIRST = "FIRST";
    private const String PREFIX_NEXT = "NEXT";
    private const String PREFIX_PACK = "PACK";

    private const String FREEPAYMENTS = "FREEPAYMENTS";

    private String _Prefix;
    /// <summary>
    /// Free mode only: the bit or bits this way owns in the shared FREEPAYMENTS mask.
    /// </summary>
    private int Value;

    private GlobalSettSubSection _SubSection = null;

    /// <summary>
    /// Priced mode: settings are stored under the given prefix, and IsFree stays false.
    /// </summary>
    public AukroPrefferedDeliveryWay(String Prefix, GlobalSettSubSection subSection)
    {
      _SubSection = subSection;
      _Prefix = Prefix;
      IsFree = false;

    }
    public bool IsFree { get; set; }

    /// <summary>
    /// Free mode: the way is switched on or off by its Value bits in FREEPAYMENTS, not by stored
    /// prices.
    /// </summary>
    public AukroPrefferedDeliveryWay(GlobalSettSubSection subSection, int Value)
    {
      _SubSection = subSection;
      IsFree = true;
      FirstPrice = 0;
      NextPrice = 0;
      PackingCount = 1;
      IsFree = true;
      this.Value = Value;
    }

    // to determine that setting exists
    public bool Enabled
    {
      get
      {
        // An unset price reads back as int.MinValue, so a missing setting, or a free way whose
        // bits are absent, counts as disabled.
        return FirstPrice >= 0;
      }
    }

    public double FirstPrice
    {
      get
      {
        if (IsFree)
        {
          // A missing mask comes back as int.MinValue; any negative mask is treated as 0, meaning
          // no free ways.
          int value = (int)_SubSection.GetSettValue(FREEPAYMENTS, int.MinValue);
          if (value < 0) value = 0;

          // The way is free when all of Value's bits are already in the mask. For example, with
          // mask 5 and Value 4, 4|5 is 5, so the getter returns 0. With Value 2, 2|5 is 7, so it
          // returns int.MinValue, meaning not free.
          if ((Value | value) == value) return 0; else return int.MinValue;
        }
        else
          return (double)_SubSection.GetSettValue(String.Format("{0}_{1}", _Prefix, PREFIX_FIRST), (double)int.MinValue);
      }
      set
      {
        if (!IsFree)
          _SubSection.SettGlobalValue(String.Format("{0}_{1}", _Prefix, PREFIX_FIRST), value, "System.Double");
        else
        {
          int _value = (int)_SubSection.GetSettValue(FREEPAYMENTS, int.MinValue);
          if (_value < 0) _value = 0;

          // In free mode, writing int.MinValue turns the way off, and any other value turns it on;
          // the number written is otherwise ignored.
          if (value == int.MinValue)
          {
            // The bits are removed by subtracting them, but only when all of them are present. For
            // example, mask 5 with Value 4 is stored as 1.
            if ((Value | _value) == _value) _SubSection.SettGlobalValue(FREEPAYMENTS, _value - Value);
          }
          else
          {
            // The bits are added only when they are not all present. For example, mask 5 with
            // Value 2 is stored as 7. An already set way leaves the mask unchanged.
            if (!((Value | _value) == _value)) _SubSection.SettGlobalValue(FREEPAYMENTS, _value + Value);
          }
        }
      }
    }

    public double NextPrice
    {
      get
      {
        if (IsFree)
        {
          int value = (int)_SubSection.GetSettValue(FREEPAYMENTS, int.MinValue);
          if (value < 0) value = 0;

          if ((Value | value) == value) return 0; else return int.MinValue;
        }
        else
          return (double)_SubSection.GetSettValue(String.Format("{0}_{1}", _Prefix, PREFIX_NEXT), (double)int.MinValue);
      }
      set
      {
        if (!IsFree)
          _SubSection.SettGlobalValue(String.Format("{0}_{1}", _Prefix, PREFIX_NEXT), value, "System.Double");
        else
        {
          int _value = (int)_SubSection.GetSettValue(FREEPAYMENTS, int.MinValue);
          if (_value < 0) _value = 0;

          if (value == int.MinValue)
          {
            if ((Value | _value) == _value) _SubSection.SettGlobalValue(FREEPAYMENTS, _value - Value);
          }
          else
          {
            if (!((Value | _value) == _value)) _SubSection.SettGlobalValue(FREEPAYMENTS, _value + Value);
          }
        }
      }
    }

    /// <summary>
    /// Same scheme as the prices, stored as an Int32 under the "{Prefix}_PACK" key. In free mode it
    /// reads 0 or int.MinValue.
    /// </summary>
    public int PackingCount
    {
      get
      {
        if (IsFree)
        {
          int value = (int)_SubSection.GetSettValue(FREEPAYMENTS, int.MinValue);
          if (value < 0) value = 0;

          if ((Value | value) == value) return 0; else return int.MinValue;
        }
        else
          return (int)_SubSection.GetSettValue(String.Format("{0}_{1}", _Prefix, PREFIX_PACK), int.MinValue);
      }
      set
      {
        if (!IsFree)
          _SubSection.SettGlobalValue(String.Format("{0}_{1}", _Prefix, PREFIX_PACK), value, "System.Int32");
        else
        {
          int _value = (int)_SubSection.GetSettValue(FREEPAYMENTS, int.MinValue);
          if (_value < 0) _value = 0;

          if (value == int.MinValue)
          {
            if ((Value | _value) == _value) _SubSection.SettGlobalValue(FREEPAYMENTS, _value - Value);
          }
          else
          {
            if (!((Value | _value) == _value)) _SubSection.SettGlobalValue(FREEPAYMENTS, _value + Value);
          }
        }
      }
    }
  }
  //*******
}

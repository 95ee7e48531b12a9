/*
 * Binds one date-and-time attribute of an edited auction item to two pickers, one for the date and
 * one for the time of day. UpdateGui must run before UpdateGuiData, because loading reads the
 * AuctionFID of the stored column. Both pickers share one change handler. It merges them into a
 * single value, writes it back and raises Changed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Xml;
using accurateELib;
using Quaretix.InShop.Interfaces.Auction;
using Quaretix.InShop.Modules.Aukro;

namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
  public partial class pAttributeDateTime : UserControl, IpAttribute
  {
    private AttributeColumn column = null;
    private IAuctionEditedItem auction = null;
    /// <summary>
    /// Guards the shared handler during loading, since setting each picker's Value raises its own
    /// change event.
    /// </summary>
    private bool disableEvents = false;

    public pAttributeDateTime()
    {
      InitializeComponent();
    }
    void IpAttribute.UpdateGui(AttributeColumn column)
    {
      disableEvents = true;
      try
      {
        this.column = column;

        label.Text = column.Title;
        toolTip.SetToolTip(label, column.Description);
        toolTip.SetToolTip(txValue, column.Description);
        toolTip.SetToolTip(txTime, column.Description);
        lUnit.Text = column.Unit;
      }
      finally
      {
        disableEvents = false;
      }
    }

    void IpAttribute.UpdateGuiData(IAuctionEditedItem auction)
    {
      disableEvents = true;
      try
      {
        this.auction = auction;
        DateTime value = (DateTime) StaticFunctions.ConvertValueFromString(auction.GetPropertyValue(column.AuctionFID), typeof(DateTime));
        // A stored value earlier than the picker's minimum date is replaced by today at midnight.
        if (value < txValue.MinDate) value = DateTime.Now.Date;

        txValue.Value = value;
        // Both pickers receive the full value, and txTime displays only its time part.
        txTime.Value = value;
      }
      finally
      {
        disableEvents = false;
      }
    }
    public event EventHandler Changed;
    private void txValue_ValueChanged(object sender, EventArgs e)
    {
      if (!disableEvents && auction != null)
      {
        // The date comes from txValue and the hours and minutes from txTime, while seconds are
        // dropped. For example, 14:37:52 on the time picker stores 14:37 on the chosen day.
        DateTime time = txValue.Value.Date;
        time = time.AddHours(txTime.Value.Hour);
        time = time.AddMinutes(txTime.Value.Minute);
        auction.SetPropertyValue(column.AuctionFID, XmlFormatter.Format(time));
        if (Changed != null) Changed(this, EventArgs.Empty);
      }
    }
  }
}

/*
 * Binds one date attribute of an edited auction item to a date picker. UpdateGui must run first:
 * it stores the column whose AuctionFID the other members read, and it fills in the caption,
 * tooltips and unit. UpdateGuiData then loads the stored string into the picker. From then on,
 * each user change is written back and announced through Changed.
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
  public partial class pAttributeDate : UserControl, IpAttribute
  {
    private AttributeColumn column = null;
    private IAuctionEditedItem auction = null;
    /// <summary>
    /// Set while either update method pushes values into the controls, so the picker's ValueChanged
    /// is not taken as a user edit.
    /// </summary>
    private bool disableEvents = false;

    public pAttributeDate()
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
        DateTime value = (DateTime)StaticFunctions.ConvertValueFromString(auction.GetPropertyValue(column.AuctionFID), typeof(DateTime));
        // A stored date below the picker's minimum is replaced by the current date and time, with
        // the time of day kept.
        if (value < txValue.MinDate) value = DateTime.Now;

        txValue.Value = value;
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
        auction.SetPropertyValue(column.AuctionFID, XmlFormatter.Format(txValue.Value));
        if (Changed != null) Changed(this, EventArgs.Empty);
      }
    }
  }
}

/*
 * Binds one decimal attribute of an edited auction item to a labeled number box. UpdateGui must
 * come first, storing the column that UpdateGuiData uses to load the stored string as the box's
 * text. Two handlers react to edits: text changes only raise Changed, while value changes also
 * write the number back to the auction item.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Quaretix.InShop.Modules;
using Quaretix.InShop.Designer.Modules.Products.PropertiesEditor;
using accurateELib;
using Quaretix.InShop.Misc.Xml;
using Quaretix.InShop.Modules.Aukro;
using Quaretix.InShop.Interfaces.Auction;

namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
  public partial class pAttributeFloat : UserControl, IpAttribute
  {
    private AttributeColumn column = null;
    private IAuctionEditedItem auction = null;
    /// <summary>
    /// Keeps the load in UpdateGuiData from writing back or raising Changed.
    /// </summary>
    private bool disableEvents = false;

    public pAttributeFloat()
    {
      InitializeComponent();
    }
    void IpAttribute.UpdateGui(AttributeColumn column)
    {
      disableEvents = true;
      try
      {
        this.column = column;

        txValue.LabelText = column.Title;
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
        txValue.Text = auction.GetPropertyValue(column.AuctionFID);
      }
      finally
      {
        disableEvents = false;
      }
    }

    public event EventHandler Changed;
    /// <summary>
    /// Stores nothing; only txValue_OnValueChanged writes the property. A Changed raised here can
    /// therefore arrive while the stored value still holds the previous number.
    /// </summary>
    private void txValue_TextChanged_1(object sender, EventArgs e)
    {
      if (!disableEvents && auction != null)
      {
        if (Changed != null) Changed(this, EventArgs.Empty);
      }
    }
    private void txValue_OnValueChanged(object sender, EventArgs e)
    {
      if (!disableEvents && auction != null)
      {
        auction.SetPropertyValue(column.AuctionFID, XmlFormatter.Format(txValue.Value));
        if (Changed != null) Changed(this, EventArgs.Empty);
      }
    }
  }
}

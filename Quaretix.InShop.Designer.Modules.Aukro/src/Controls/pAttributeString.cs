/*
 * Binds one text attribute of an edited auction item to a labeled edit box. UpdateGui stores the
 * column and fills in the label, tooltip and unit. UpdateGuiData, which needs that column, loads
 * the stored text. After that, every text change is written back unchanged and announced through
 * Changed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Quaretix.InShop.Modules;
using Quaretix.InShop.Designer.Modules.Products.PropertiesEditor;
using accurateELib;
using Quaretix.InShop.Modules.Aukro;
using Quaretix.InShop.Interfaces.Auction;

namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
  public partial class pAttributeString : UserControl, IpAttribute
  {
    private AttributeColumn column = null;
    private IAuctionEditedItem auction = null;
    private bool disableEvents = false;

    public pAttributeString()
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
      // Assigned before the try, so the item stays bound even if reading its value throws.
      this.auction = auction;
      try
      {
        txValue.Text = auction.GetPropertyValue(column.AuctionFID);
      }
      finally
      {
        disableEvents = false;
      }
    }

    public event EventHandler Changed;
    private void txValue_TextChanged(object sender, EventArgs e)
    {
      if (!disableEvents && auction != null)
      {
        // Written on each keystroke without conversion, unlike the numeric and date editors.
        auction.SetPropertyValue(column.AuctionFID, txValue.Text);
        if (Changed != null) Changed(this, EventArgs.Empty);
      }
    }
  }
}

using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.Modules.Aukro;

namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
  /// <summary>
  /// Attribute with a longer text of several lines (form type 8), written to the listing as it is typed.
  /// </summary>
  public class pAttributeTextarea : UserControl, IpAttribute
  {
    private AttributeColumn column = null;
    private IAuctionEditedItem auction = null;
    private bool disableEvents = false;

    private Label lTitle;
    private TextBox txValue;
    private ToolTip toolTip;

    public pAttributeTextarea()
    {
      lTitle = new Label();
      txValue = new TextBox();
      toolTip = new ToolTip();
      SuspendLayout();
      lTitle.Location = new Point(16, 8);
      lTitle.Size = new Size(120, 13);
      lTitle.Name = "lTitle";
      txValue.Multiline = true;
      txValue.AcceptsReturn = true;
      txValue.ScrollBars = ScrollBars.Vertical;
      txValue.Location = new Point(139, 5);
      txValue.Size = new Size(200, 80);
      txValue.Name = "txValue";
      txValue.TextChanged += new EventHandler(txValue_TextChanged);
      Controls.Add(lTitle);
      Controls.Add(txValue);
      Name = "pAttributeTextarea";
      Size = new Size(357, 91);
      ResumeLayout(false);
    }

    void IpAttribute.UpdateGui(AttributeColumn column)
    {
      disableEvents = true;
      try
      {
        this.column = column;
        lTitle.Text = column.Title;
        toolTip.SetToolTip(txValue, column.Description);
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

    private void txValue_TextChanged(object sender, EventArgs e)
    {
      if (!disableEvents && auction != null)
      {
        auction.SetPropertyValue(column.AuctionFID, txValue.Text);
        if (Changed != null) Changed(this, EventArgs.Empty);
      }
    }
  }
}

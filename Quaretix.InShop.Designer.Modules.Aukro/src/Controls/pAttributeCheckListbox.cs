/*
 * Edits a multi-choice attribute as a list of check boxes whose order follows the column's
 * options. UpdateGui fills the items and must run before UpdateGuiData, which checks items by
 * index from the stored mask. After that, each user check rebuilds the mask, writes it straight
 * into the auction and raises Changed. disableEvents keeps the loading code from writing back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.Modules.Aukro;

namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
  /// <summary>
  /// Attribute with several options at once (form type 6): each option's Value is a bit, the listing keeps the sum
  /// (bitwise or) of the checked options' values; nothing checked stores no value.
  /// </summary>
  public class pAttributeCheckListbox : UserControl, IpAttribute
  {
    private AttributeColumn column = null;
    private IAuctionEditedItem auction = null;
    private bool disableEvents = false;

    private Label lTitle;
    private CheckedListBox lbValues;
    private ToolTip toolTip;

    public pAttributeCheckListbox()
    {
      lTitle = new Label();
      lbValues = new CheckedListBox();
      toolTip = new ToolTip();
      SuspendLayout();
      lTitle.Location = new Point(16, 8);
      lTitle.Size = new Size(120, 13);
      lTitle.Name = "lTitle";
      lbValues.CheckOnClick = true;
      lbValues.Location = new Point(139, 5);
      lbValues.Size = new Size(200, 94);
      lbValues.Name = "lbValues";
      lbValues.ItemCheck += new ItemCheckEventHandler(lbValues_ItemCheck);
      Controls.Add(lTitle);
      Controls.Add(lbValues);
      Name = "pAttributeCheckListbox";
      Size = new Size(357, 105);
      ResumeLayout(false);
    }

    void IpAttribute.UpdateGui(AttributeColumn column)
    {
      disableEvents = true;
      try
      {
        this.column = column;

        lTitle.Text = column.Title;
        toolTip.SetToolTip(lbValues, column.Description);
        lbValues.Items.Clear();
        for (int i = 0; i < column.Options.Count; i++)
          lbValues.Items.Add(column.Options[i].Description);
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
        int mask;
        // A missing or non-numeric value counts as 0, so nothing is checked.
        if (!int.TryParse(auction.GetPropertyValue(column.AuctionFID), out mask))
          mask = 0;
        for (int i = 0; i < column.Options.Count; i++)
        {
          int bit;
          // An option is checked only when all of its bits are set. For example, a stored 5 with
          // option values 1, 2 and 4 checks the first and third options. An option of 3 stays
          // unchecked, and a value of 0 or a non-number is never checked.
          lbValues.SetItemChecked(i, int.TryParse(column.Options[i].Value, out bit) && bit != 0 && (mask & bit) == bit);
        }
      }
      finally
      {
        disableEvents = false;
      }
    }

    public event EventHandler Changed;

    /// <summary>
    /// ItemCheck comes before the item's state changes: the new state is taken from the event.
    /// </summary>
    private void lbValues_ItemCheck(object sender, ItemCheckEventArgs e)
    {
      // Nothing is written until UpdateGuiData has given the panel an auction.
      if (disableEvents || auction == null)
        return;
      int mask = 0;
      for (int i = 0; i < column.Options.Count; i++)
      {
        // Example: items 1 and 4 are checked and the user checks 2. The event supplies the new
        // state for 2, so the mask becomes 7.
        bool isChecked = i == e.Index ? e.NewValue == CheckState.Checked : lbValues.GetItemChecked(i);
        int bit;
        if (isChecked && int.TryParse(column.Options[i].Value, out bit))
          mask |= bit;
      }
      auction.SetPropertyValue(column.AuctionFID, mask == 0 ? null : mask.ToString());
      if (Changed != null) Changed(this, EventArgs.Empty);
    }
  }
}

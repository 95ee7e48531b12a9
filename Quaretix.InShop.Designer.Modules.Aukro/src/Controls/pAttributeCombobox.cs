/*
 * Edits a single-choice attribute as a drop-down list whose item indexes match the column's option
 * indexes. UpdateGui fills the list and must run before UpdateGuiData, which selects the option
 * whose Value equals the stored text. From then on, each user selection writes that option's Value
 * into the auction and raises Changed. disableEvents keeps the code's own selection from writing
 * back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.Modules.Aukro;

namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
  /// <summary>
  /// Attribute with one value chosen from the column's options (form types 4 and 5): the list shows the options'
  /// descriptions, the listing keeps the chosen option's Value.
  /// </summary>
  public class pAttributeCombobox : UserControl, IpAttribute
  {
    private AttributeColumn column = null;
    private IAuctionEditedItem auction = null;
    /// <summary>
    /// True while UpdateGui or UpdateGuiData runs. Setting SelectedIndex there fires
    /// SelectedIndexChanged, which must not write to the auction.
    /// </summary>
    private bool disableEvents = false;

    private Label lTitle;
    private ComboBox cbValue;
    private Label lUnit;
    private ToolTip toolTip;

    public pAttributeCombobox()
    {
      lTitle = new Label();
      cbValue = new ComboBox();
      lUnit = new Label();
      toolTip = new ToolTip();
      SuspendLayout();
      lTitle.Location = new Point(16, 22);
      lTitle.Size = new Size(120, 13);
      lTitle.Name = "lTitle";
      cbValue.DropDownStyle = ComboBoxStyle.DropDownList;
      cbValue.Location = new Point(139, 19);
      cbValue.Size = new Size(180, 21);
      cbValue.Name = "cbValue";
      cbValue.SelectedIndexChanged += new EventHandler(cbValue_SelectedIndexChanged);
      lUnit.AutoSize = true;
      lUnit.Location = new Point(325, 22);
      lUnit.Name = "lUnit";
      Controls.Add(lTitle);
      Controls.Add(cbValue);
      Controls.Add(lUnit);
      Name = "pAttributeCombobox";
      Size = new Size(357, 51);
      ResumeLayout(false);
    }

    void IpAttribute.UpdateGui(AttributeColumn column)
    {
      disableEvents = true;
      try
      {
        this.column = column;

        lTitle.Text = column.Title;
        toolTip.SetToolTip(cbValue, column.Description);
        lUnit.Text = column.Unit;
        cbValue.Items.Clear();
        for (int i = 0; i < column.Options.Count; i++)
          cbValue.Items.Add(column.Options[i].Description);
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
        string value = auction.GetPropertyValue(column.AuctionFID);
        // Reset first, so a value that matches no option shows an empty box. The match is exact
        // and case-sensitive, and if values repeat, the last matching option wins.
        cbValue.SelectedIndex = -1;
        for (int i = 0; i < column.Options.Count; i++)
          if (column.Options[i].Value == value)
            cbValue.SelectedIndex = i;
      }
      finally
      {
        disableEvents = false;
      }
    }

    public event EventHandler Changed;

    private void cbValue_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Index -1 is never written, so clearing the selection leaves the stored value as it was;
      // DropDownList lets the user pick only listed options.
      if (!disableEvents && auction != null && cbValue.SelectedIndex >= 0)
      {
        auction.SetPropertyValue(column.AuctionFID, column.Options[cbValue.SelectedIndex].Value);
        if (Changed != null) Changed(this, EventArgs.Empty);
      }
    }
  }
}

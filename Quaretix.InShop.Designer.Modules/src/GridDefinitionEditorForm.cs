/*
 * A dialog that lets the user reorder grid columns, choose which are visible, and bind parameter
 * or named-value columns. LoadDefinition builds a private AVDataGrid from the caller's grid ID and
 * variation, reloads its columns, and fills lvColumns with one item per GridColumn. Each item's
 * Tag holds its GridColumn, and its Checked state mirrors the column's Visible flag. Drag-and-drop
 * and the up/down buttons only reorder list items; SaveDefinition later turns each item's position
 * into DisplayIndex and its check state into Visible, then saves. Columns whose TypeSpec is
 * "paramvalue" cannot be checked until a property is picked; "namedvalue" columns take their value
 * from the typed field name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules
{
  public partial class GridDefinitionEditorForm : System.Windows.Forms.Form
  {
    /// <summary>
    /// Working copy created by LoadDefinition; edits and saves go to this copy, not to the grid the
    /// caller passed in.
    /// </summary>
    AVDataGrid grid;
    /// <summary>
    /// Set when a drag starts and compared in DragOver and DragDrop, so dropping an item on itself
    /// does nothing.
    /// </summary>
    ListViewItem draggedItem = null;
    /// <summary>
    /// Prefix for localization keys of the form codebook + ".Grid.col" + column name, used when a
    /// column has no NameTextID.
    /// </summary>
    string _codebookName;

    /// <summary>
    /// Resetuje konfiguraci sloupců gridu do defaultní podoby
    /// </summary>
    private void ResetView()
    {
      // Anything other than a Yes answer leaves the stored configuration untouched.
      if (Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(86),
        InstanceInfo.Infrastructure.LanguageManager.GetString(87),
        MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
        return;
      Cursor.Current = Cursors.WaitCursor;
      try
      {
        // Calls the delete procedure with the definition ID, the current account and the grid
        // variation. This takes effect in the database immediately, before OK is pressed.
        InstanceInfo.Infrastructure.DbEngine.ExecuteSP("DSG_GridColumnsToAccount_Delete", grid.GridDefinition.ID, InstanceInfo.Infrastructure.BusinessCore.UserSession.IDAccount, grid.GridDefinition.GridVariation);
        // Reloads from the database, so the list shows whatever column setup remains after the
        // delete.
        LoadDefinition(grid, _codebookName);
        // Passing null args is fine because the handler reads only lvColumns.FocusedItem. It
        // refreshes the up/down buttons and the parameter editors for the rebuilt list.
        lvColumns_ItemSelectionChanged(this, null);
        // The deletion cannot be undone from this dialog, so Cancel is disabled rather than
        // suggesting otherwise.
        btnCancel.Enabled = false;
      }
      finally
      {
        Cursor.Current = Cursors.Default;
      }
    }

    public GridDefinitionEditorForm()
    {
      InitializeComponent();

      // Captions come from the language manager by numeric text ID and replace the designer
      // defaults.
      this.Text = tpHeader.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(80);
      btnOK.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(10);
      btnCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(13);
      lblGroup.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(82);
      lblHelp.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(81);
      tsUp.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(84);
      tsDown.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(85);
      tsReset.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(86);

      // Theming runs after InitializeComponent, so every control it styles already exists.
      ThemeColorManager.ThemeForm(this);
    }

    public void LoadDefinition(AVDataGrid grid, string codebookName)
    {
      this._codebookName = codebookName;
      // Only Name, ID and GridVariation are read from the passed grid. Columns are then reloaded
      // for the current account, so the caller's own column state is not used.
      this.grid = new AVDataGrid();
      this.grid.Name = grid.Name;
      this.grid.GridDefinition.ID = grid.GridDefinition.ID;
      this.grid.GridDefinition.GridVariation = grid.GridDefinition.GridVariation;
      this.grid.GridDefinition.DBEngine = InstanceInfo.Infrastructure.DbEngine;
      this.grid.GridDefinition.AccountID = InstanceInfo.Infrastructure.BusinessCore.UserSession.IDAccount;
      Cursor.Current = Cursors.WaitCursor;
      // BeginUpdate stops a redraw for each added item; the finally block restores drawing and the
      // cursor even if loading throws.
      lvColumns.BeginUpdate();
      try
      {
        lvColumns.Items.Clear();
        this.grid.GridDefinition.RefreshColumns();
        this.grid.LoadStructureFromGridDefinition();
        InstanceInfo.Infrastructure.GlobalUtils.SetGridColumnHeaders(InstanceInfo.Infrastructure.LanguageManager, InstanceInfo.Infrastructure.BusinessCore, grid, _codebookName);
        // The group caption is replaced only when the definition has a description text ID above
        // zero; otherwise the text set in the constructor stays.
        if (this.grid.GridDefinition.DescriptionTextID > 0)
          lblGroup.Text = string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(83), InstanceInfo.Infrastructure.LanguageManager.GetString(this.grid.GridDefinition.DescriptionTextID));
        foreach (GridColumn c in this.grid.GridDefinition.Columns)
        {
          ListViewItem item = new ListViewItem();
          item.ImageIndex = 0;
          // Column captions are chosen in order: a NameTextID above zero, then the codebook key
          // (only when a codebook name is set); otherwise the item text stays empty.
          if (c.NameTextID > 0)
          {
            item.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(c.NameTextID);
          }
          else if (!string.IsNullOrEmpty(_codebookName)) // Zkus zase popsané seznamy (enumy), pokud je nastaven CBName
          {
            // For example, codebook "Orders" and column "Price" give the key
            // "Orders.Grid.colPrice".
            string t = InstanceInfo.Infrastructure.LanguageManager.GetString(_codebookName + ".Grid.col" + c.Name);
            if (!string.IsNullOrEmpty(t))
              item.Text = t;
            if (c.TypeSpec != null)
            {
              // For a parameter column, the "..." in the caption becomes the quoted property name.
              // A lookup that throws substitutes a fixed placeholder instead of aborting the load.
              if (c.TypeSpec.ToLower() == "paramvalue")
              {
                if (!string.IsNullOrEmpty(c.PropertyUID))
                {
                  string s = string.Empty;
                  try
                  {
                    Property property = InstanceInfo.Infrastructure.BusinessCore.GetProperty(c.PropertyUID);
                    s = property.Name;
                  }
                  catch (Exception)
                  {
                    s = "Neexistující parametr";
                  }
                  item.Text = item.Text.Replace("...", " \"" + s + "\"");
                }
              }
              else if (c.TypeSpec.ToLower() == "namedvalue")
              {
                // A named-value column stores its name in PropertyUID, and that name goes into the
                // caption in the same way.
                string s = c.PropertyUID;
                item.Text = item.Text.Replace("...", " \"" + s + "\"");
              }
            }
          }
          // Tag links the item to its GridColumn, so SaveDefinition can write results back
          // whatever order the items end up in.
          item.Checked = c.Visible;
          item.Tag = c;
          lvColumns.Items.Add(item);
        }
        lvColumns.Sort();
      }
      finally
      {
        lvColumns.EndUpdate();
        Cursor.Current = Cursors.Default;
      }
    }

    public void SaveDefinition()
    {
      // The list order is the new display order. For example, the third item from the top gets
      // DisplayIndex 2.
      for (int i = 0; i < lvColumns.Items.Count; i++)
      {
        ListViewItem item = lvColumns.Items[i];
        GridColumn col = (GridColumn)item.Tag;
        col.DisplayIndex = i;
        col.Visible = lvColumns.Items[i].Checked;
      }
      grid.GridDefinition.SaveDefinition();
    }

    private void lvColumns_Resize(object sender, EventArgs e)
    {
      try
      {
        // The second list column is collapsed to width 0 and the first is sized to its content, so
        // only the caption column shows.
        lvColumns.Columns[1].Width = 0;
        lvColumns.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    private void GridDefinitionEditorForm_Load(object sender, EventArgs e)
    {
      try
      {
        InstanceInfo.Infrastructure.FormPlacementManager.LoadFormPlacement(this, InstanceInfo.Infrastructure.BusinessCore.UserSession.IDAccount);
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    private void GridDefinitionEditorForm_FormClosed(object sender, FormClosedEventArgs e)
    {
      try
      {
        InstanceInfo.Infrastructure.FormPlacementManager.SaveFormPlacement(this, InstanceInfo.Infrastructure.BusinessCore.UserSession.IDAccount);
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    private void lvColumns_DragOver(object sender, DragEventArgs e)
    {
      try
      {
        // Drag coordinates are in screen space and must be converted before hit-testing the list.
        Point cp = lvColumns.PointToClient(new Point(e.X, e.Y));
        ListViewItem targetItem = lvColumns.GetItemAt(cp.X, cp.Y);
        // A move is allowed only over a different item, not over empty space or the dragged item
        // itself.
        if (targetItem == null || targetItem == draggedItem)
          e.Effect = DragDropEffects.None;
        else
          e.Effect = DragDropEffects.Move;
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    private void lvColumns_ItemDrag(object sender, ItemDragEventArgs e)
    {
      try
        {
        if (e.Button == MouseButtons.Left)
        {
          // DoDragDrop blocks until the drop finishes, so draggedItem stays valid for DragOver and
          // DragDrop.
          draggedItem = (ListViewItem)e.Item;
          lvColumns.DoDragDrop(draggedItem, DragDropEffects.Move);
        }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    private void lvColumns_DragDrop(object sender, DragEventArgs e)
    {
      try
      {
        Point cp = lvColumns.PointToClient(new Point(e.X, e.Y));
        ListViewItem targetItem = lvColumns.GetItemAt(cp.X, cp.Y);
        if (targetItem != null && targetItem != draggedItem)
        {
          lvColumns.BeginUpdate();
          try
          {
            // The target index is taken before removal. Dragging from 1 onto 4: index 4, the
            // target shifts to 3, and the item lands after it. Dragging from 4 onto 1 lands it
            // before the target.
            int index = lvColumns.Items.IndexOf(targetItem);
            lvColumns.Items.Remove(draggedItem);
            lvColumns.Items.Insert(index, draggedItem);
          }
          finally
          {
            lvColumns.EndUpdate();
          }
        }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    private void panel1_Paint(object sender, PaintEventArgs e)
    {
      try
      {
        // The gradient runs from x = 5 to two thirds of the panel width minus 5, using integer
        // division. For width 533: 533 / 3 = 177, 2 * 177 = 354, so it ends at 349.
        LinearGradientBrush brush = new LinearGradientBrush(
          new Point(5, 0),
          new Point((2 * (panel1.Width / 3)) - 5, 0),
          SystemColors.Highlight,
          SystemColors.Window);

        // Draws a 2-pixel underline at y = 22 beneath the group caption. Its width (344 for width
        // 533) matches the gradient span.
        e.Graphics.FillRectangle(brush, new Rectangle(5, 22, (2 * (panel1.Width / 3)) - 10, 2));
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    private void panel1_Resize(object sender, EventArgs e)
    {
      try
      {
        // The underline's length depends on the panel width, so a resize must repaint the panel.
        panel1.Invalidate();
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    private void lvColumns_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
    {
      try
      {
        // Uses FocusedItem rather than the event args, which lets other methods call this handler
        // with null args.
        if (lvColumns.FocusedItem != null)
        {
          // Up is enabled unless the item is first, and Down unless it is last. A single-item list
          // disables both.
          tsUp.Enabled = lvColumns.FocusedItem.Index > 0;
          tsDown.Enabled = lvColumns.FocusedItem.Index < lvColumns.Items.Count - 1;
          GridColumn gc = (lvColumns.FocusedItem.Tag as GridColumn);

          // TypeSpec is compared after ToLower, so "ParamValue" and "paramvalue" are treated the
          // same.
          bool isVisibleParameter = gc.TypeSpec != null && gc.TypeSpec.ToLower() == "paramvalue";
          bool isVisibleValueName = gc.TypeSpec != null && gc.TypeSpec.ToLower() == "namedvalue";

          this.tbParameterName.Visible = isVisibleParameter;
          this.btnSelectParameter.Visible = isVisibleParameter;

          if (isVisibleParameter)
          {
            Property prop = null;
            if (!string.IsNullOrEmpty(gc.PropertyUID))
            {
              try
              {
                // A failed lookup is ignored and prop stays null; showParameter then treats the
                // column as unbound and unchecks it.
                prop = InstanceInfo.Infrastructure.BusinessCore.GetProperty(gc.PropertyUID);
              }
              catch (Exception)
              {
              }
            }

            showParameter(gc, prop);
          }

          this.leValueName.Visible = isVisibleValueName;
        }
        else
        {
          tsDown.Enabled = false;
          tsUp.Enabled = false;

          this.tbParameterName.Visible = false;
          this.btnSelectParameter.Visible = false;
          this.leValueName.Visible = false;
        }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    private void showParameter(GridColumn gc, Property property)
    {
      // snazsi se najit text sloupce v ciselnikovem .properties
      string s = InstanceInfo.Infrastructure.LanguageManager.GetString(_codebookName + ".Grid.col" + gc.Name);
      // With a property, "..." in the localized caption becomes the quoted name: a caption
      // "Parameter..." with property "Color" gives Parameter "Color". Without one, the bare
      // caption is shown and the item is unchecked.
      if (property != null)
      {
        this.tbParameterName.Text = property.Name;
        string oldText = property.Name;
        string txt = s.Replace("...", " \"" + oldText + "\"");
        lvColumns.FocusedItem.Text = txt;
      }
      else
      {
        this.tbParameterName.Text = null;
        lvColumns.FocusedItem.Text = s;
        lvColumns.FocusedItem.Checked = false;
      }
    }

    private void tsUp_Click(object sender, EventArgs e)
    {
      try
      {
        if (lvColumns.FocusedItem != null)
          if (lvColumns.FocusedItem.Index > 0)
          {
            ListViewItem item = lvColumns.FocusedItem;
            int index = item.Index;
            lvColumns.BeginUpdate();
            try
            {
              // The item is removed and reinserted one slot higher, then refocused so FocusedItem
              // still points to it when the buttons are refreshed.
              lvColumns.Items.Remove(item);
              lvColumns.Items.Insert(index - 1, item);
              item.Focused = true;
              lvColumns_ItemSelectionChanged(sender, null);
            }
            finally
            {
              lvColumns.EndUpdate();
            }
          }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    private void tsDown_Click(object sender, EventArgs e)
    {
      try
      {
        if (lvColumns.FocusedItem != null)
          if (lvColumns.FocusedItem.Index < lvColumns.Items.Count - 1)
          {
            ListViewItem item = lvColumns.FocusedItem;
            int index = item.Index;
            lvColumns.BeginUpdate();
            try
            {
              // Same as moving up, but reinserted one slot lower.
              lvColumns.Items.Remove(item);
              lvColumns.Items.Insert(index + 1, item);
              item.Focused = true;
              lvColumns_ItemSelectionChanged(sender, null);
            }
            finally
            {
              lvColumns.EndUpdate();
            }
          }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    private void tsReset_Click(object sender, EventArgs e)
    {
      try
      {
        ResetView();
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    private void GridDefinitionEditorForm_Shown(object sender, EventArgs e)
    {
      try
      {
        // Resizing the columns once the form is shown fits the caption column to the items loaded
        // before showing.
        lvColumns_Resize(sender, e);
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    /// <summary>
    /// The parameter box and button are shown only for a focused paramvalue column; this type check
    /// repeats that rule.
    /// </summary>
    private void btnSelectParameter_Click(object sender, EventArgs e)
    {
      ListViewItem item = lvColumns.FocusedItem;
      GridColumn gc = (item.Tag as GridColumn);
      if (gc.TypeSpec != null &&
        gc.TypeSpec.ToLower() == "paramvalue")
      {
        selectParameter(gc);
      }
    }

    private InShop.BusinessLayer.EnumPropertyType[] getPropertyTypes(Type valueType)
    {
      // Maps the column's CLR type to the property types the selector may offer. Any type not
      // listed here throws NotImplementedException.
      if (valueType == typeof(Boolean))
        return new InShop.BusinessLayer.EnumPropertyType[] { EnumPropertyType.TypeBoolean };
      if (valueType == typeof(Double))
        return new InShop.BusinessLayer.EnumPropertyType[] { EnumPropertyType.TypeDouble, EnumPropertyType.TypeImage };
      if (valueType == typeof(String))
        return new InShop.BusinessLayer.EnumPropertyType[] { EnumPropertyType.TypeString, EnumPropertyType.TypeText };
      if (valueType == typeof(DateTime))
        return new InShop.BusinessLayer.EnumPropertyType[] { EnumPropertyType.TypeDateTime, EnumPropertyType.TypeDateOnly };

      throw new NotImplementedException();
    }

    private void selectParameter(GridColumn col)
    {
      // The property selector is obtained from the "CodebookContainer" module and cast to
      // IPropertySelector.
      IPropertySelector propSel = (IPropertySelector)InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("CodebookContainer", "GetPropertySelect");
      Property prop = null;

      // The current property, if any, is passed in as the initial choice.
      if (!string.IsNullOrEmpty(col.PropertyUID))
        prop = InstanceInfo.Infrastructure.BusinessCore.GetProperty(col.PropertyUID);

      var allowedTypes = getPropertyTypes(col.PropertyType);
      Property newProp = propSel.ShowDialog(InstanceInfo.Infrastructure, null, prop, allowedTypes);

      // A null result leaves the column unchanged.
      if (newProp != null)
      {
        // PropertyUID is set before the item is checked, so the ItemCheck guard lets the check
        // through.
        col.PropertyUID = newProp.UniqueID;
        showParameter(col, newProp);
        lvColumns.FocusedItem.Checked = true;
      }
    }
    private void lvColumns_ItemCheck(object sender, ItemCheckEventArgs e)
    {
      ListViewItem item = lvColumns.Items[e.Index];
      GridColumn gc = (item.Tag as GridColumn);
      // Checking a paramvalue column that has no PropertyUID is refused: a message is shown,
      // NewValue is reset to CurrentValue, and the item is selected so the user can pick a
      // parameter.
      if (e.NewValue == CheckState.Checked && gc.TypeSpec != null && gc.TypeSpec.ToLower() == "paramvalue" && string.IsNullOrEmpty(gc.PropertyUID))
      {
        // sloupec s parametrem a ješ nemá parametr

        string cap = InstanceInfo.Infrastructure.LanguageManager.GetString("GridDefinitionEditorForm.CaptionSelectParameter");
        string txt = InstanceInfo.Infrastructure.LanguageManager.GetString("GridDefinitionEditorForm.msgSelectParameterAtFirst");
        StandardHTMLDialog.Show(cap, txt, MessageBoxButtons.OK, MessageBoxIcon.Hand);

        e.NewValue = e.CurrentValue;
        lvColumns.SelectedItems.Clear();
        item.Selected = true;
      }
    }

    private void btnOK_Click(object sender, EventArgs e)
    {

    }

    private void tbParameterName_Cleared(object sender, EventArgs e)
    {
      // Clicking the clear button unbinds the parameter: PropertyUID is nulled, the caption
      // reverts, and the column is hidden and unchecked.
      ListViewItem item = lvColumns.FocusedItem;
      GridColumn gc = (item.Tag as GridColumn);
      gc.PropertyUID = null;
      showParameter(gc, null);
      gc.Visible = false;
      item.Checked = false;
    }

    private void tbParameterName_TextChanged(object sender, EventArgs e)
    {

    }

    private void tbParameterName_Click(object sender, EventArgs e)
    {
      // The parameter box is read-only, so clicking it opens the selector instead.
      btnSelectParameter_Click(sender, e);
    }

    private void leValueName_TextChanged(object sender, EventArgs e)
    {
      // Runs only while the field is visible, which happens only for a focused namedvalue column.
      if (leValueName.Visible)
      {
        GridColumn gc = (lvColumns.FocusedItem.Tag as GridColumn);
        if (gc != null && gc.TypeSpec != null && gc.TypeSpec.ToLower() == "namedvalue")
        {
          // The trimmed text becomes PropertyUID, and the column is checked only when that is
          // non-empty. Whitespace-only input therefore unchecks it.
          gc.PropertyUID = leValueName.Text.Trim();
          if (!string.IsNullOrEmpty(gc.PropertyUID))
            lvColumns.FocusedItem.Checked = true;
          else
            lvColumns.FocusedItem.Checked = false;
        }
      }
    }
  }
}

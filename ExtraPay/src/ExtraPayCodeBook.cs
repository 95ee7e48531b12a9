/*
 * A codebook grid that lists the discounts of one group picked from a toolbar combo box, with an
 * editor form per row and a settings dialog per group. The constructor fills the combo with the
 * discount types whose ID is above 100 and stores them in ldtc in the same order, so a combo index
 * maps straight to a type. Changing the selection calls PrepareData, which rebuilds
 * DataCollection, and SetCollectionParameters applies the selected type to a collection it is
 * given. CellValueNeeded formats each row from the stored discount, and GetMasterEditFormForEdit
 * opens an editor hosting ExtraPayCodeBookEdit or brings an open one forward.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;

using System.Windows.Forms;
using System.Runtime.CompilerServices;

using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.GUI.Components;

using BusLay = Quaretix.InShop.BusinessLayer;


namespace Quaretix.InShop.Designer.Modules.ExtraPay
{
  public class ExtraPayCodeBook : BaseCodebook
  {

    ToolStripLabel lbExtraPaysGroups;
    ToolStripComboBox cbExtraPaysGroups;
    ToolStripButton cbExtraPaysSetting;

    /// <summary>
    /// Runs parallel to the combo items: combo entry i is ldtc[i], because both are filled in the
    /// same loop, so the two lists must only ever change together.
    /// </summary>
    List<BusLay.DiscountType> ldtc = new List<BusLay.DiscountType>();
    /// <summary>
    /// Created once per editor form through Activator.CreateInstance, so the type needs a public
    /// parameterless constructor.
    /// </summary>
    Type CLIENT_USER_CONTROL_TYPE = typeof(ExtraPayCodeBookEdit);

    private IContainer components = null;


    public ExtraPayCodeBook() : base()
    {
      InitializeComponent();

      // The columns CellValueNeeded fills, named as it compares them.
      DataGrid.VisibleColumns = new string[] { "textid", "isabsolute", "value", "valuewithvat" };

      lbExtraPaysGroups = new ToolStripLabel();

      cbExtraPaysGroups = new ToolStripComboBox();
      cbExtraPaysGroups.DropDownStyle = ComboBoxStyle.DropDownList;
      cbExtraPaysGroups.SelectedIndexChanged += new System.EventHandler(cbExtraPayGroups_SelectedIndexChanged);
      cbExtraPaysGroups.Click += new System.EventHandler(cbExtraPayGroups_Click);

      // This caption is replaced by a different string in PrepareGUI.
      cbExtraPaysSetting = new ToolStripButton(InstanceInfo.Infrastructure.LanguageManager.GetString(2513));
      cbExtraPaysSetting.Click += new EventHandler(cbExtraPaysSetting_Click);
      
      UserToolStrip.Items.Add(lbExtraPaysGroups);
      UserToolStrip.Items.Add(cbExtraPaysGroups);
      UserToolStrip.Items.Add(cbExtraPaysSetting);

      cbExtraPaysGroups.AutoSize = false;
      cbExtraPaysGroups.Width = 250;

      UserToolStrip.Visible = true;
      
      BusLay.DiscountTypeCollection col = InstanceInfo.Infrastructure.BusinessCore.PriceModule.DiscountTypes;
      cbExtraPaysGroups.BeginUpdate();

      // Only types with an ID above 100 are offered; for IDs 1, 101 and 102 the combo gets two
      // entries, and ldtc holds 101 at index 0 and 102 at index 1.
      for (int i = 0; i < col.Count; i++)
        if (col[i].IDDiscountType > 100)
        {
          ldtc.Add(col[i]);
          cbExtraPaysGroups.Items.Add(col[i].Description);
        }

      cbExtraPaysGroups.EndUpdate();
      cbExtraPaysGroups.Invalidate();

      InfoPanelPosition = BaseCodebook.InfoPanelPositionEnum.Bottom;

      HelpTopic = "nastaveni\\priplatky.html";
    }

    private void cbExtraPaysSetting_Click(object sender, EventArgs e)
    {
      ExtraPaySetting f = new ExtraPaySetting();
      f.ReadOnly = this.ReadOnly;
      // Needs a selected group, since SelectedIndex is used directly as the index into ldtc.
      f.DiscountType = ldtc[cbExtraPaysGroups.SelectedIndex];
      f.ShowDialog();
    }

    
    /// <summary>
    /// The combo stays disabled while data reloads and is enabled again in the finally block. With
    /// no selection, the index is set to 0; that raises this handler again, and the nested call
    /// does the reload and re-enables the combo.
    /// </summary>
    private void cbExtraPayGroups_SelectedIndexChanged(object sender, EventArgs e)
    {
      cbExtraPaysGroups.Enabled = false;

      if (cbExtraPaysGroups.SelectedIndex < 0) 
        cbExtraPaysGroups.SelectedIndex = 0;
      else
      {
        try
        {
          PrepareData();
        }
        finally
        {
          cbExtraPaysGroups.Enabled = true;
        }
      }
    }

    private void cbExtraPayGroups_Click(object Sender, EventArgs Args)
    {
    }

    #region Properties

    /// <summary>
    /// Used by ExtraPayCodeBookEdit.CreateNewItem to give new discounts the selected group; it
    /// needs a selected group.
    /// </summary>
    public Int32 DiscountType
    {
      get { return ldtc[cbExtraPaysGroups.SelectedIndex].IDDiscountType; }
    }

    #endregion

    #region GetMasterEditFormForEdit

    /// <summary>
    /// In Edit mode, if an editor for the same primary key is already open, it is restored from
    /// minimized and activated, and null is returned instead of a second form.
    /// </summary>
    public override MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, Int32 index)
    {   
      if (editorMode == EditorModes.Edit)
      {
        MasterEditForm ef = base.GetOpenedMasterForm(DataCollection[index].PrimaryKey);

        if (ef != null)
        {
          if (ef.WindowState == FormWindowState.Minimized) ef.WindowState = FormWindowState.Normal;
          ef.Activate();
          return null;
        }
      }

      MasterEditForm form = new MasterEditForm(this.GetType().Name, Infrastructure, Infrastructure.InterModuleMethodInvoker, editorMode);
      form.Codebook = this;
      form.DataCollection = this.DataCollection;
      // AddNew leaves Index unset because there is no existing row to point at.
      if (editorMode != EditorModes.AddNew) form.Index = index;            
      form.ClientUserControl = (UserControl)Activator.CreateInstance(CLIENT_USER_CONTROL_TYPE);
      return form;
    }
    #endregion

    #region DeleteItem

    public override void DeleteItem() 
    {
      DeleteItem(Infrastructure.LanguageManager.GetString(2463));  
    }
          
    #endregion

    #region PrepareGUI

    public override void PrepareGUI()
    {
      // Without the access right the codebook becomes read-only; the settings dialog receives the
      // same flag in cbExtraPaysSetting_Click.
      this.ReadOnly = !Infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE");

      base.PrepareGUI();
      base.HeaderText = Infrastructure.LanguageManager.GetString(2464);
      // Headers follow the order of VisibleColumns: text, absolute flag, value, value with VAT.
      DataGrid.ColumnHeaders = new string[] { Infrastructure.LanguageManager.GetString(2467), Infrastructure.LanguageManager.GetString(2469),
        Infrastructure.LanguageManager.GetString(2476), Infrastructure.LanguageManager.GetString(2477) };

      cbExtraPaysSetting.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2501);
    }

    #endregion

    /// <summary>
    /// Restricts the discount collection to the selected group, whose ID is cast to
    /// EnumDiscountType. With no group there is nothing to restrict.
    /// </summary>
    public override void SetCollectionParameters(SortedCollection collection)
    {
      if (cbExtraPaysGroups.SelectedIndex > -1)
        (collection.BasicCollection as BusLay.DiscountCollection).DiscountType = (BusLay.EnumDiscountType) ldtc[cbExtraPaysGroups.SelectedIndex].IDDiscountType;
    }

    #region PrepareData

    public override void PrepareData()
    {
      BusLay.BasicCollection col = null;
      DataGrid.Rows.Clear();

      // Picks the first group when none is chosen and at least one exists. Setting the index can
      // raise SelectedIndexChanged, whose handler also calls PrepareData.
      if (cbExtraPaysGroups.SelectedIndex < 0 && cbExtraPaysGroups.Items.Count > 0) 
        cbExtraPaysGroups.SelectedIndex = 0;

      if (cbExtraPaysGroups.SelectedIndex > -1)  
      {
        // With a group, every discount is loaded and a view taken; with no groups at all, an empty
        // DiscountCollection leaves the grid empty.
        col = InstanceInfo.Infrastructure.BusinessCore.GetDiscounts();
        col = col.GetView();              
      }
      else 
      {
        col = InstanceInfo.Infrastructure.BusinessCore.GetEmptyCollection(typeof(BusLay.DiscountCollection));   
      }

      DataCollection = new SortedCollection(col);
    }
    #endregion
		
    #region Property ModalWindowCaption

    public override string ModalWindowCaption
    {
      get { if (Infrastructure != null) return Infrastructure.LanguageManager.GetString(2465); else return string.Empty; }
    }
    #endregion
		
    
    #region PaintCellBitmap

    protected override void PaintCellBitmap(object sender, PaintCellBitmapEventArgs e)
    {
      base.PaintCellBitmap(sender, e);
    }
    #endregion

 
    #region DstCellValueNeeded

    /// <summary>
    /// Values are stored negated and shown with the sign flipped. A percentage discount with Value
    /// -10 shows "10 %" in both value columns. An absolute one shows the formatted price, or string
    /// 2514 when the stored amount is Int32.MinValue or Int32.MaxValue.
    /// </summary>
    protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
    {      
      string columnNameLower = DataGrid.GridDefinition.Columns[e.ColumnIndex].Name;
      BusLay.Discount item = GetItemFromCollection(e.RowIndex) as BusLay.Discount;

      if (columnNameLower == "value")
      {
        if (!item.IsAbsolute)
          e.Value = string.Format("{0} %", -item.Value);
        else
          e.Value = (item.Value == Int32.MinValue || item.Value == Int32.MaxValue) ? InstanceInfo.Infrastructure.LanguageManager.GetString(2514) : InstanceInfo.Infrastructure.BusinessCore.PriceModule.DefaultCurrency.FormatPrice(-item.Value);

      }
      else
        if (columnNameLower == "valuewithvat")
        {
          if (!item.IsAbsolute)
            e.Value = string.Format("{0} %", -item.Value);
          else
            e.Value = (item.ValueWithVat == Int32.MinValue || item.ValueWithVat == Int32.MaxValue) ? InstanceInfo.Infrastructure.LanguageManager.GetString(2514) : InstanceInfo.Infrastructure.BusinessCore.PriceModule.DefaultCurrency.FormatPrice(-item.ValueWithVat);
        }
        else
          if (columnNameLower == "textid")
            e.Value = "   " + item.TextID;
          else
            if (columnNameLower == "isabsolute")
              e.Value = item.IsAbsolute ? InstanceInfo.Infrastructure.LanguageManager.GetString(2470) : InstanceInfo.Infrastructure.LanguageManager.GetString(2471);              
            else
              base.CellValueNeeded(sender, e);    
    }

    #endregion

    #region Removing

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only the designer container is disposed here; the base class handles the rest.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // ExtraPayCodeBook
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "ExtraPayCodeBook";
      this.ResumeLayout(false);

    }

    #endregion

    #endregion

  }
}

/*
 * An editor panel, hosted by MasterEditForm, for one extra-pay discount that is set either as a
 * percentage or as absolute amounts without and with VAT. IndexChanged and UpdateGUIData copy the
 * actual item into the controls with disableEvents set, so loading is not reported as an edit,
 * while user changes flow through DataChanged to the master form. UpdateObject validates the
 * input, writes the values back negated, marks the item as a customer discount and saves it.
 * Int32.MinValue means "not entered" in both the item and the currency edits, and it is carried
 * through without negation.
 */
using System;
using System.Text;
using System.Drawing;
using System.ComponentModel;

using System.Windows.Forms;

using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;

using BusLay = Quaretix.InShop.BusinessLayer;


namespace Quaretix.InShop.Designer.Modules.ExtraPay
{
  public class ExtraPayCodeBookEdit : UserControl, IMasterEditControl
  {
    #region Definition

    private DesignerInfrastructure infrastructure;
    private InterModuleMethodInvoker invoker;
    private EditorModes editorMode;
    private IMasterEditForm masterEditForm;
    /// <summary>
    /// Shared by ActualItem and ActualDiscountItem; the latter uses an as-cast, so any item that is
    /// not a Discount reads as null.
    /// </summary>
    private BusLay.BaseBusinessObject actualItem;

    private AVLabeledEdit leDescription;
    private GroupBox groupBox1;
    private LabeledCurrencyEdit ceProcentValue;
    private LabeledCurrencyEdit ceWithVat;
    private LabeledCurrencyEdit ceWithoutVat;
    private RadioButton rbAbsolute;
    private RadioButton rbProcent;

    /// <summary>
    /// Set only by DataChanged while a master form is attached, cleared after loading and after
    /// saving, and exposed through IsDataChanged.
    /// </summary>
    private bool dataChanged = false;
    /// <summary>
    /// True while code fills the controls, so their change events do not count as user edits.
    /// </summary>
    private bool disableEvents = false;

    private IContainer components = null;

    #endregion

    public ExtraPayCodeBookEdit() : base()
    {
      InitializeComponent();
    }

    public BusLay.Discount ActualDiscountItem
    {
      get { return actualItem as BusLay.Discount; }
      set { actualItem = value; }
    }

    #region UpdateGUI

    public void UpdateGUI()
    {
      leDescription.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2467);

      rbAbsolute.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2475);
      rbProcent.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2473);
      ceProcentValue.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2474);
      ceWithoutVat.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2476);
      ceWithVat.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2477);
      groupBox1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2478);
    }

    #endregion

    #region DataChanged

    /// <summary>
    /// Does nothing while loading or before MasterEditForm has been assigned.
    /// </summary>
    public void DataChanged()
    {
      if (!disableEvents)
      {
        if (masterEditForm != null)
        {
          dataChanged = true;
          masterEditForm.DataChanged();
        }
      }
    }

    #endregion

    #region CurrentWindowText

    public string CurrentWindowText
    {
      get
      {
        string text = (editorMode == EditorModes.AddNew) ? Infrastructure.LanguageManager.GetString(2461) : Infrastructure.LanguageManager.GetString(2462);
        return text;
      }
    }

    #endregion

    #region CheckData 

    /// <summary>
    /// Percentage mode needs a percentage that is neither 0 nor unset. Absolute mode needs at least
    /// one of the two amounts to be set and non-zero, so 50 without VAT with the VAT amount unset
    /// passes.
    /// </summary>
    private bool CheckData()
    {
      return ((rbProcent.Checked && ceProcentValue.Value != 0 && ceProcentValue.Value != Int32.MinValue) || (rbAbsolute.Checked && ceWithoutVat.Value != 0 && ceWithoutVat.Value != Int32.MinValue) || (rbAbsolute.Checked && ceWithVat.Value != 0 && ceWithVat.Value != Int32.MinValue));
    }

    #endregion

    #region MasterFormClosing

    public void MasterFormClosing()
    {
    }

    #endregion

    #region BeforeMasterFormClosing
    void IMasterEditControl.BeforeMasterFormClosing()
    {
    }

    #endregion

    #region Property Infrastructure

    public DesignerInfrastructure Infrastructure
    {
      get { return infrastructure; }
      set { infrastructure = value; }
    }
    #endregion

    #region Property Invoker
    public InterModuleMethodInvoker Invoker
    {
      get { return invoker; }
      set { invoker = value; }
    }
    #region IndexChanged

    public void IndexChanged()
    {
      if (actualItem == null) return;

      // UpdateGUIData sets and clears the same flag itself; afterwards dataChanged is reset
      // because a freshly loaded item is unchanged.
      disableEvents = true;
      UpdateGUIData();
      disableEvents = false;

      dataChanged = false;
    }
    #endregion

    #endregion

    #region ActiveLanguageChanged

    public void ActiveLanguageChanged()
    {      
    }

    #endregion

    #region DefaultCurrencyChanged

    public void DefaultCurrencyChanged()
    {
    }

    #endregion

    #region UpdateGUIData

    /// <summary>
    /// Stored -150 shows as 150. Assigning Checked raises rbProcent_CheckedChanged, which still
    /// switches which edits are enabled while its DataChanged call is ignored. In percentage mode
    /// the amount edits are not reset and keep their earlier values.
    /// </summary>
    private void UpdateGUIData()
    {
      if (actualItem == null) return;

      disableEvents = true;

      try
      {
        leDescription.Text = ActualDiscountItem.ISObject.TextID;
        rbAbsolute.Checked = ActualDiscountItem.IsAbsolute;
        rbProcent.Checked = !ActualDiscountItem.IsAbsolute;

        if (rbProcent.Checked)
        {
          ceProcentValue.Value = (ActualDiscountItem.Value == Int32.MinValue) ?  Int32.MinValue : - ActualDiscountItem.Value;
        }
        else
        {
          ceWithoutVat.Value = (ActualDiscountItem.Value == Int32.MinValue) ? Int32.MinValue : -ActualDiscountItem.Value;
          ceWithVat.Value = (ActualDiscountItem.ValueWithVat == Int32.MinValue) ? Int32.MinValue : -ActualDiscountItem.ValueWithVat;
        }
      }
      finally
      {
        disableEvents = false;
      }
    }
    #endregion

    #region CurrentDiscount
    public BusLay.BaseBusinessObject ActualItem
    {
      get { return actualItem; }
      set { actualItem = value; }
    }
    #endregion

    #region UpdateObject

    /// <summary>
    /// Amounts are validated before the description; on failure an error dialog is shown, the
    /// offending edit is focused and the item is left untouched.
    /// </summary>
    public bool UpdateObject(bool showMessage, bool checkVersion)
    {
      if (!CheckData())
      {
        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2481), InstanceInfo.Infrastructure.LanguageManager.GetString(2482), MessageBoxButtons.OK, MessageBoxIcon.Error);

        if (rbProcent.Checked)
          ceProcentValue.Focus();
        else
          ceWithoutVat.Focus();
        return false;
      }

      if (leDescription.Text.Trim().Length == 0)
      {
        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2481), InstanceInfo.Infrastructure.LanguageManager.GetString(2483), MessageBoxButtons.OK, MessageBoxIcon.Error);
        leDescription.Focus();
        return false;
      }

      //Ulozeni
      ActualDiscountItem.TextID = leDescription.Text;
      ActualDiscountItem.IsAbsolute = rbAbsolute.Checked;

      if (rbAbsolute.Checked)
      {
        // Entered amounts are negated for storage: 20 becomes -20, while unset stays
        // Int32.MinValue.
        ActualDiscountItem.Value = ceWithoutVat.Value == Int32.MinValue ? Int32.MinValue : -ceWithoutVat.Value;
        ActualDiscountItem.ValueWithVat = ceWithVat.Value == Int32.MinValue ? Int32.MinValue : -ceWithVat.Value;
      }
      else
      {
        // CheckData has ruled out Int32.MinValue here, so the negation cannot overflow;
        // ValueWithVat is marked as unset because percentages use Value alone.
        ActualDiscountItem.Value = - ceProcentValue.Value;
        ActualDiscountItem.ValueWithVat = Int32.MinValue;
      }

      // Every saved discount is flagged as a customer discount before Save runs.
      ActualDiscountItem.CustomerDiscount = true;

      ActualDiscountItem.Save(true);                        
      dataChanged = false;
      return true;
    }

    #endregion

    #region Property IsDataChanged

    public bool IsDataChanged
    {
      get { return dataChanged; }
    }
    #endregion
    
    #region ClientUserControl

    public UserControl ClientUserControl
    {
      get { return this; }
    }

    #endregion

    #region EditorMode
    public EditorModes EditorMode
    {
      get { return editorMode; }
      set { editorMode = value; }
    }

    #endregion

    #region MasterEditForm
    public IMasterEditForm MasterEditForm
    {
      set { masterEditForm = value; }
    }

    #endregion

    #region CreateNewItem

    /// <summary>
    /// The control must sit in a MasterEditForm whose Codebook is an ExtraPayCodeBook; the group ID
    /// comes from that codebook's selection and is cast to Int16.
    /// </summary>
    public BusLay.BaseBusinessObject CreateNewItem()
    {
      BusLay.Discount newDiscount = infrastructure.BusinessCore.CreateDiscount();
      newDiscount.DiscountType = (Int16) ((this.ParentForm as Quaretix.InShop.Designer.Codebooks.MasterEditForm).Codebook as ExtraPayCodeBook).DiscountType;
      return newDiscount;
    }

    #endregion

    #region FocusDefaultControl 
    public void FocusDefaultControl()
    {
    }

    #endregion

    #region OnActualItemChanging
    /// <summary>
    /// The item passes through unchanged.
    /// </summary>
    public BusLay.BaseBusinessObject OnActualItemChanging(BusLay.BaseBusinessObject item)
    {
      return item;
    }
    #endregion

    #region RefreshItemInCollection
    /// <summary>
    /// Always returns false.
    /// </summary>
    public bool RefreshItemInCollection(int index, SortedCollection dataCollection)
    {
      return false;
    }
    #endregion

    
    private void leDescription_TextChanged(object sender, EventArgs e)
    {
      DataChanged();
    }

    /// <summary>
    /// Handles both radio buttons: percentage mode enables only the percentage edit, and absolute
    /// mode enables both amount edits.
    /// </summary>
    private void rbProcent_CheckedChanged(object sender, EventArgs e)
    {
      DataChanged();

      ceProcentValue.Enabled = !rbAbsolute.Checked;
      ceWithoutVat.Enabled = rbAbsolute.Checked;
      ceWithVat.Enabled = rbAbsolute.Checked;
    }


    #region Components

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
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
      this.leDescription = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.ceProcentValue = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
      this.ceWithVat = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
      this.ceWithoutVat = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
      this.rbAbsolute = new System.Windows.Forms.RadioButton();
      this.rbProcent = new System.Windows.Forms.RadioButton();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // leDescription
      // 
      this.leDescription.AcceptsReturn = true;
      this.leDescription.AcceptsTab = true;
      this.leDescription.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.leDescription.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.leDescription.LabelSpacing = 8;
      this.leDescription.LabelText = "Označení příplatku";
      this.leDescription.Location = new System.Drawing.Point(18, 34);
      this.leDescription.Name = "leDescription";
      this.leDescription.Size = new System.Drawing.Size(253, 20);
      this.leDescription.TabIndex = 0;
      this.leDescription.TextChanged += new System.EventHandler(this.leDescription_TextChanged);
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.ceProcentValue);
      this.groupBox1.Controls.Add(this.ceWithVat);
      this.groupBox1.Controls.Add(this.ceWithoutVat);
      this.groupBox1.Controls.Add(this.rbAbsolute);
      this.groupBox1.Controls.Add(this.rbProcent);
      this.groupBox1.Location = new System.Drawing.Point(18, 71);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(253, 156);
      this.groupBox1.TabIndex = 2;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Hodnoty příplatků";
      // 
      // ceProcentValue
      // 
      this.ceProcentValue.CurrencyFormat = "{0} %";
      this.ceProcentValue.ForeColor = System.Drawing.SystemColors.GrayText;
      this.ceProcentValue.IgnoreDecimalSeparator = false;
      this.ceProcentValue.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.ceProcentValue.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
      this.ceProcentValue.LabelSpacing = 8;
      this.ceProcentValue.LabelText = "Velikost příplatku (%)";
      this.ceProcentValue.Location = new System.Drawing.Point(154, 129);
      this.ceProcentValue.MaxLength = 20;
      this.ceProcentValue.MinusValueEnabled = false;
      this.ceProcentValue.Name = "ceProcentValue";
      this.ceProcentValue.NullString = "(nezadáno)";
      this.ceProcentValue.NumberFormat = "#,##0.00";
      this.ceProcentValue.Size = new System.Drawing.Size(77, 20);
      this.ceProcentValue.TabIndex = 18;
      this.ceProcentValue.Text = "(nezadáno)   ";
      this.ceProcentValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.ceProcentValue.TruncateNumberFormat = "#,##0.";
      this.ceProcentValue.Value = Int32.MinValue;
      this.ceProcentValue.TextChanged += new System.EventHandler(this.ceProcentValue_TextChanged);
      // 
      // ceWithVat
      // 
      this.ceWithVat.CurrencyFormat = "{0} Kč";
      this.ceWithVat.ForeColor = System.Drawing.SystemColors.GrayText;
      this.ceWithVat.IgnoreDecimalSeparator = false;
      this.ceWithVat.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.ceWithVat.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
      this.ceWithVat.LabelSpacing = 8;
      this.ceWithVat.LabelText = "s DPH";
      this.ceWithVat.Location = new System.Drawing.Point(154, 77);
      this.ceWithVat.MaxLength = 20;
      this.ceWithVat.MinusValueEnabled = false;
      this.ceWithVat.Name = "ceWithVat";
      this.ceWithVat.NullString = "(nezadáno)";
      this.ceWithVat.NumberFormat = "#,##0.00";
      this.ceWithVat.Size = new System.Drawing.Size(77, 20);
      this.ceWithVat.TabIndex = 17;
      this.ceWithVat.Text = "(nezadáno)   ";
      this.ceWithVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.ceWithVat.TruncateNumberFormat = "#,##0.";
      this.ceWithVat.Value = Int32.MinValue;
      this.ceWithVat.TextChanged += new System.EventHandler(this.ceProcentValue_TextChanged);
      // 
      // ceWithoutVat
      // 
      this.ceWithoutVat.CurrencyFormat = "{0} Kč";
      this.ceWithoutVat.ForeColor = System.Drawing.SystemColors.GrayText;
      this.ceWithoutVat.IgnoreDecimalSeparator = false;
      this.ceWithoutVat.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.ceWithoutVat.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
      this.ceWithoutVat.LabelSpacing = 8;
      this.ceWithoutVat.LabelText = "bez DPH";
      this.ceWithoutVat.Location = new System.Drawing.Point(154, 51);
      this.ceWithoutVat.MaxLength = 20;
      this.ceWithoutVat.MinusValueEnabled = false;
      this.ceWithoutVat.Name = "ceWithoutVat";
      this.ceWithoutVat.NullString = "(nezadáno)";
      this.ceWithoutVat.NumberFormat = "#,##0.00";
      this.ceWithoutVat.Size = new System.Drawing.Size(77, 20);
      this.ceWithoutVat.TabIndex = 16;
      this.ceWithoutVat.Text = "(nezadáno)   ";
      this.ceWithoutVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.ceWithoutVat.TruncateNumberFormat = "#,##0.";
      this.ceWithoutVat.Value = Int32.MinValue;
      this.ceWithoutVat.TextChanged += new System.EventHandler(this.ceProcentValue_TextChanged);
      // 
      // rbAbsolute
      // 
      this.rbAbsolute.AutoSize = true;
      this.rbAbsolute.Location = new System.Drawing.Point(6, 28);
      this.rbAbsolute.Name = "rbAbsolute";
      this.rbAbsolute.Size = new System.Drawing.Size(168, 17);
      this.rbAbsolute.TabIndex = 15;
      this.rbAbsolute.TabStop = true;
      this.rbAbsolute.Text = "Příplatek definován absolutně";
      this.rbAbsolute.UseVisualStyleBackColor = true;
      this.rbAbsolute.CheckedChanged += new System.EventHandler(this.rbProcent_CheckedChanged);
      // 
      // rbProcent
      // 
      this.rbProcent.AutoSize = true;
      this.rbProcent.Location = new System.Drawing.Point(6, 106);
      this.rbProcent.Name = "rbProcent";
      this.rbProcent.Size = new System.Drawing.Size(184, 17);
      this.rbProcent.TabIndex = 14;
      this.rbProcent.TabStop = true;
      this.rbProcent.Text = "Příplatek definován procentuálně";
      this.rbProcent.UseVisualStyleBackColor = true;
      this.rbProcent.CheckedChanged += new System.EventHandler(this.rbProcent_CheckedChanged);
      // 
      // ExtraPayCodeBookEdit
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.leDescription);
      this.Name = "ExtraPayCodeBookEdit";
      this.Size = new System.Drawing.Size(286, 243);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }


    /// <summary>
    /// Shared by all three currency edits, so any change in a value is reported.
    /// </summary>
    private void ceProcentValue_TextChanged(object sender, EventArgs e)
    {
      DataChanged();
    }

    #endregion

    #endregion
  }
}

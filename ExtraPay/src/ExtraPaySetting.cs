/*
 * Edits the surcharge settings of one discount type. They are stored in the global settings
 * section "EXTRAPAY", under a subsection named after the type's enum value, together with a label
 * text and a tag group. Setting DiscountType calls UpdateGuiData. On first use it builds the child
 * controls and translated captions through UpdateGui, then reads each stored value into a checkbox
 * or radio button and points the text editor at a label picked by type. While loading,
 * EventDisabled mutes the change handlers so OK stays disabled; after that, any edit enables OK
 * unless ReadOnly is set. OK, or Yes on the closing prompt, calls UpdateObject, which needs the
 * Section, subSection and tagText set by an earlier UpdateGuiData.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.ExtraPay
{
    public partial class ExtraPaySetting : Form
    {
        #region Constants

        /// <summary>
        /// Code of the settings section that UpdateGuiData fetches; the per-type subsection inside
        /// it holds the keys below.
        /// </summary>
        private const string GLOBALSECTION_CODE = "EXTRAPAY";
        /// <summary>
        /// Keys inside the per-type subsection; this one and the next four hold booleans taken
        /// straight from checkboxes.
        /// </summary>
        private const string GLOBALSECTION_EXTRAPAYINPRICE = "EXTRAPAYINPRICE";
        private const string GLOBALSECTION_INCLUDECOMPONENT = "INCLUDECOMPONENT";
        private const string GLOBALSECTION_PERCENTFROMPACKING = "PERCENTFROMPACKING";
        private const string GLOBALSECTION_ONEPERITEM = "ONEPERITEM";
        private const string GLOBALSECTION_NOFORALLPACKING = "NOFORALLPACKING";
        /// <summary>
        /// ORDEREXTRAPAYINCLUDE holds an integer code from the include radio group (-1 to 3),
        /// DISCOUNTONEXTRAPAY one from the discount group (0 to 3); UpdateObject and UpdateGuiData
        /// map codes to buttons in both directions.
        /// </summary>
        private const string GLOBALSECTION_ORDEREXTRAPAYINCLUDE = "ORDEREXTRAPAYINCLUDE";
        private const string GLOBALSECTION_DISCOUNTONEXTRAPAY = "DISCOUNTONEXTRAPAY";
        
        /// <summary>
        /// Boolean keys for the delivery and payment checkboxes.
        /// </summary>
        private const string GLOBALSECTION_EXTRAPAYONDELIVERY = "EXTRAPAYONDELIVERY";
        private const string GLOBALSECTION_EXTRAPAYONPAYMENT = "EXTRAPAYONPAYMENT";
        #endregion
        /// <summary>
        /// Backing field; its setter reloads the form whenever a non-null type is assigned.
        /// </summary>
        private Quaretix.InShop.BusinessLayer.DiscountType _DiscountType;

        /// <summary>
        /// Label text editor, created once in UpdateGui and docked into pTexts; UpdateGuiData
        /// replaces its UserText on each load.
        /// </summary>
        TagText tagText = null;
        /// <summary>
        /// Tag list for the "ExtraPay" group, created once in UpdateGui and filled into pTags;
        /// UpdateGuiData selects the tag named after the discount type.
        /// </summary>
        Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagGroupControl groupControl;
      
        private bool _readOnly = false;
        /// <summary>
        /// Set by UpdateGui, so UpdateGuiData builds controls only when the Load event has not yet
        /// done it.
        /// </summary>
        bool GuiUpdated = false;

        /// <summary>
        /// Both are set by UpdateGuiData. subSection stays null when the section has no entry for
        /// the current type; the controls then keep their values and UpdateObject writes no values.
        /// </summary>
        Quaretix.InShop.BusinessLayer.GlobalSettSubSection subSection = null;
        Quaretix.InShop.BusinessLayer.GlobalSettSection Section = null;

        /// <summary>
        /// True while UpdateGuiData fills controls, so handlers don't treat programmatic changes as
        /// user edits and enable OK.
        /// </summary>
        bool EventDisabled = false;

        public ExtraPaySetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Assigning a non-null type reloads every control from storage; assigning null only clears
        /// the field.
        /// </summary>
        public Quaretix.InShop.BusinessLayer.DiscountType DiscountType
        {
            get { return _DiscountType; }
            set 
            { 
                _DiscountType = value;
                if (_DiscountType != null)
                    UpdateGuiData();
            }
        }

        /// <summary>
        /// Setting true disables OK, both tab pages and, if already created, the tag group. Setting
        /// false only clears the flag; UpdateGui copies the flag into controls it creates later.
        /// </summary>
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                if (_readOnly)
                {
                    button2.Enabled = false;
                    tpSetting.Enabled = false;
                    tabShowExtraPay.Enabled = false;

                    if (groupControl != null)
                        groupControl.ReadOnly = true;
                }
            }
        }
        /// <summary>
        /// A text edit enables OK unless a load is in progress or the form is read-only.
        /// </summary>
        private void tagText_DataChanged(object Sender, EventArgs e)
        {
            if (!EventDisabled)
                button2.Enabled = !this.ReadOnly;
        }
        /// <summary>
        /// The null checks mean the tag group and text editor are built only once; later calls just
        /// re-theme the form and reset captions to language-manager strings looked up by numeric
        /// id.
        /// </summary>
        public void UpdateGui()
        {
            ThemeColorManager.ThemeForm(this);

            if (groupControl == null)
            {
                groupControl = new Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagGroupControl();
                groupControl.ReadOnly = this.ReadOnly;
                groupControl.Infrastructure = InstanceInfo.Infrastructure;
                groupControl.TagGroupID = "ExtraPay";
                groupControl.Dock = DockStyle.Fill;

                pTags.Controls.Add(groupControl);
                groupControl.HideTags();
                groupControl.LoadTags();
            }
            if (tagText == null)
            {
                tagText = new TagText();
                tagText.ReadOnly = this.ReadOnly;
                tagText.Infrastructure = InstanceInfo.Infrastructure;
                tagText.DataChanged += new EventHandler(tagText_DataChanged);
                tagText.UpdateGui();
                pTexts.Controls.Add(tagText);

            }

            tabShowExtraPay.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2485);
            tpSetting.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2484);
       
            pGeneral.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2486);
            pInclude.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2487);
            pDiscount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2488);
            pDelivery.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2489);

            chbExtrapayInPrice.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2490);
            chbIncludeComponents.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2491);

            chbIncludeDelivery.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2499);
            chbIncludePayment.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2500);
        

            rbAllDiscounts.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2498);
            rbIncludeCataloguePrice.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2516);
            rbincludeAllproduct.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2493);
            rbIncludeEndProductPrice.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2492);
            rbincludeOrderPrice.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2494);
            rbOnlyProductDiscount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2496);
            rbOnlyVolumeDiscount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2497);
            rbWithoutDiscount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2495);
            button1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(164); 
            button2.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(10);
            avThinPanel2.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2505);
            avThinPanel1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2506);
            // Lets UpdateGuiData skip a second build.
            GuiUpdated = true;
        }

        /// <summary>
        /// Writes the controls back into the subsection named after the type. For example, if
        /// IDDiscountType equals (int)EnumDiscountType.Paid, the subsection name is "Paid". It then
        /// calls Section.Save(true) and saves the label text.
        /// </summary>
        public void UpdateObject()
        {
            Section.PrepareForUpdate();

            if (subSection != null)
            {
                string section = ((Quaretix.InShop.BusinessLayer.EnumDiscountType)DiscountType.IDDiscountType).ToString();

                Section.SetValue(section, GLOBALSECTION_EXTRAPAYINPRICE, chbExtrapayInPrice.Checked);
                Section.SetValue(section, GLOBALSECTION_INCLUDECOMPONENT, chbIncludeComponents.Checked);
                Section.SetValue(section, GLOBALSECTION_PERCENTFROMPACKING, chbPercentFromPacking.Checked);
                Section.SetValue(section, GLOBALSECTION_ONEPERITEM, chbOnePerItem.Checked);
                Section.SetValue(section, GLOBALSECTION_NOFORALLPACKING, chbNoForAllPacking.Checked);
                Section.SetValue(section, GLOBALSECTION_EXTRAPAYONDELIVERY, chbIncludeDelivery.Checked);
                Section.SetValue(section, GLOBALSECTION_EXTRAPAYONPAYMENT, chbIncludePayment.Checked);

                // Only the checked button of each panel writes a code, since buttons sharing a
                // panel are mutually exclusive. Include codes: product in cart 0, all ordered
                // products 1, order total 2, catalogue price 3, none -1. If no button is checked,
                // the stored code is not touched.
                if (rbIncludeEndProductPrice.Checked)
                    Section.SetValue(section, GLOBALSECTION_ORDEREXTRAPAYINCLUDE, 0);

                if (rbincludeAllproduct.Checked)
                    Section.SetValue(section, GLOBALSECTION_ORDEREXTRAPAYINCLUDE, 1);

                if (rbincludeOrderPrice.Checked)
                    Section.SetValue(section, GLOBALSECTION_ORDEREXTRAPAYINCLUDE, 2);

                if (rbIncludeCataloguePrice.Checked)
                    Section.SetValue(section, GLOBALSECTION_ORDEREXTRAPAYINCLUDE, 3);
                
                if (rbIncludeNone.Checked)
                    Section.SetValue(section, GLOBALSECTION_ORDEREXTRAPAYINCLUDE, -1);

                // Discount codes: none 0, product discounts only 1, volume discounts only 2, all
                // discounts 3.
                if (rbWithoutDiscount.Checked)
                    Section.SetValue(section, GLOBALSECTION_DISCOUNTONEXTRAPAY, 0);

                if (rbOnlyProductDiscount.Checked)
                    Section.SetValue(section, GLOBALSECTION_DISCOUNTONEXTRAPAY, 1);

                if (rbOnlyVolumeDiscount.Checked)
                    Section.SetValue(section, GLOBALSECTION_DISCOUNTONEXTRAPAY, 2);

                if (rbAllDiscounts.Checked)
                    Section.SetValue(section, GLOBALSECTION_DISCOUNTONEXTRAPAY, 3);

                Section.Save(true);

                // The label text is saved after the section.
                tagText.UpdateObjectData();
            }       
        }

        /// <summary>
        /// Loads the controls for the current DiscountType, which must be non-null because its
        /// Description and IDDiscountType are read.
        /// </summary>
        public void UpdateGuiData()
        {

            // OK starts disabled so that loaded values don't look like unsaved edits.
            EventDisabled = true;
            button2.Enabled = false;

            if(!GuiUpdated)
                UpdateGui();
            
            // The language string is a format pattern, and the type's description fills its first
            // placeholder.
            this.Text = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2502), 
                _DiscountType.Description);

            Section = InstanceInfo.Infrastructure.BusinessCore.GetGlobalSettSection(GLOBALSECTION_CODE);
            subSection = Section.FindSubSection(((Quaretix.InShop.BusinessLayer.EnumDiscountType)DiscountType.IDDiscountType).ToString());
           
            object val;
            if (subSection != null)
            {

                val = subSection.GetSettValue(GLOBALSECTION_EXTRAPAYINPRICE);
                // A missing value reads as unchecked; a stored one is unboxed as bool. The same
                // pattern applies to each checkbox below.
                chbExtrapayInPrice.Checked = val != null && (bool)val;

                val = subSection.GetSettValue(GLOBALSECTION_INCLUDECOMPONENT);
                chbIncludeComponents.Checked = val != null && (bool)val;
                
                val = subSection.GetSettValue(GLOBALSECTION_PERCENTFROMPACKING);
                chbPercentFromPacking.Checked = val != null && (bool)val;
                
                val = subSection.GetSettValue(GLOBALSECTION_ONEPERITEM);
                chbOnePerItem.Checked = val != null && (bool)val;

                val = subSection.GetSettValue(GLOBALSECTION_NOFORALLPACKING);
                chbNoForAllPacking.Checked = val != null && (bool)val;

                val = subSection.GetSettValue(GLOBALSECTION_EXTRAPAYONDELIVERY);
                chbIncludeDelivery.Checked = val != null && (bool)val;

                val = subSection.GetSettValue(GLOBALSECTION_EXTRAPAYONPAYMENT);
                chbIncludePayment.Checked = val != null && (bool)val;


                val = subSection.GetSettValue(GLOBALSECTION_ORDEREXTRAPAYINCLUDE);

                // A missing include code defaults to 1 and checks the all-products button. A code
                // outside -1 to 3 checks nothing and leaves the previous selection in place.
                switch ((val == null) ? 1 : (int)val)
                {
                    case 0:
                        rbIncludeEndProductPrice.Checked = true;
                        break;
                    case 1:
                        rbincludeAllproduct.Checked = true;
                        break;
                    case 2:
                        rbincludeOrderPrice.Checked = true;
                        break;
                    case 3:
                        rbIncludeCataloguePrice.Checked = true;
                        break;
                    case -1:
                        rbIncludeNone.Checked = true;
                        break;
                }

                val = subSection.GetSettValue(GLOBALSECTION_DISCOUNTONEXTRAPAY);

                // A missing discount code defaults to 0, meaning no discounts apply.
                switch ((val == null) ? 0 : (int)val)
                {
                    case 0:
                        rbWithoutDiscount.Checked = true;
                        break;
                    case 1:
                        rbOnlyProductDiscount.Checked = true;
                        break;
                    case 2:
                        rbOnlyVolumeDiscount.Checked = true;
                        break;
                    case 3:
                        rbAllDiscounts.Checked = true;
                        break;
                }

                // The tag name is the same enum name used for the subsection.
                groupControl.SelectTag(((Quaretix.InShop.BusinessLayer.EnumDiscountType)DiscountType.IDDiscountType).ToString());
                try
                {

                    // The label key is prefix plus "_Label"; for example, the Kid type gives
                    // "authorextrapay_Label". A type outside these five cases leaves the prefix
                    // empty, giving "_Label".
                    string prefix = string.Empty;
                    switch (DiscountType.IDDiscountType)
                    {
                        case (int)Quaretix.InShop.BusinessLayer.EnumDiscountType.Paid:
                            prefix = "settlingextrapay";
                            break;
                        case (int)Quaretix.InShop.BusinessLayer.EnumDiscountType.Kid:
                            prefix = "authorextrapay";
                            break;
                        case (int)Quaretix.InShop.BusinessLayer.EnumDiscountType.User:
                            prefix = "userextrapay1";
                            break;
                        case (int)Quaretix.InShop.BusinessLayer.EnumDiscountType.User2:
                            prefix = "userextrapay2";
                            break;
                        case (int)Quaretix.InShop.BusinessLayer.EnumDiscountType.User3:
                            prefix = "userextrapay3";
                            break;
                    }

                    tagText.UserText = new Quaretix.InShop.LayoutModule.UserText(InstanceInfo.Infrastructure.BusinessCore, prefix + "_Label");
                }
                catch (Quaretix.InShop.Misc.Exceptions.EdbItmNotExists)
                {
                    // The UserText constructor throws EdbItmNotExists when no item exists for the
                    // key; the editor is then cleared and disabled below.
                    tagText.UserText = null;
                }

                tagText.UpdateGuiData();
                if (tagText.UserText == null)
                    tagText.Enabled = false;

            }

            // OK stays disabled until the user changes something.
            EventDisabled = false;

        }
        /// <summary>
        /// If DiscountType was set before the form was shown, UpdateGui has already run, so this
        /// call only re-themes and resets the captions.
        /// </summary>
        private void ExtraPaySetting_Load(object sender, EventArgs e)
        {
            this.UpdateGui();
        }

        /// <summary>
        /// button2 carries DialogResult.OK, so the form closes after this handler runs; nothing is
        /// saved when the form is read-only.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (!ReadOnly)
                UpdateObject();
        }

        /// <summary>
        /// Shared CheckedChanged handler for the checkboxes and radio buttons wired to it in the
        /// designer file.
        /// </summary>
        private void chbExtrapayInPrice_CheckedChanged(object sender, EventArgs e)
        {
            if (!EventDisabled)
                button2.Enabled = !ReadOnly;
        }

        /// <summary>
        /// Only closes started by the user are examined.
        /// </summary>
        private void ExtraPaySetting_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // The prompt appears only when closing with a Cancel result. Yes saves unless the
                // form is read-only, No discards the changes, Cancel keeps the form open.
                if (this.DialogResult == DialogResult.Cancel)
                {
                    switch (StandardHTMLDialog.Show(
                        InstanceInfo.Infrastructure.LanguageManager.GetString(2503),
                      InstanceInfo.Infrastructure.LanguageManager.GetString(2504),
                      MessageBoxButtons.YesNoCancel,
                      MessageBoxIcon.Question))
                    {
                        case DialogResult.Yes:
                            if (!ReadOnly)
                                this.UpdateObject();
                            break;
                        case DialogResult.Cancel:
                            e.Cancel = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Cancel behaviour comes from the button's DialogResult together with the FormClosing
        /// prompt; this handler adds nothing.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {

        }

        private void avThinPanel1_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}

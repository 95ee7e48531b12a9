/*
 * Edits the attribute values of one auction category in a dialog. UpdateGuiData builds one panel
 * per attribute column, chosen by IDType, inside a scrolling panel; only attributes whose
 * IDCategory matches this category are enabled, and the rest are shown read-only. A change in any
 * panel enables the save buttons, and SaveData saves every attribute column and disables them
 * again. FormClosing asks for confirmation when a cancel would drop unsaved changes.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.Aukro;
using Quaretix.InShop.Designer.Modules.Aukro.Controls;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.Aukro;
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Quaretix.InShop.Designer.Modules.Aukro
{
    public class DefaultLevelAttrsForm : Form
    {
        private Button btnCancel;
        private Button btnSave;
        private Panel pContent;
        private Button btnSaveAndClose;

        /// <summary>
        /// Holds the category passed to UpdateGuiData; SaveData reads its attributes, so
        /// UpdateGuiData must run first.
        /// </summary>
        private AuctionCategory actualItem = null;
        /// <summary>
        /// Set by any panel change and cleared by SaveData; FormClosing uses it to decide whether
        /// to ask.
        /// </summary>
        private bool DataChanged = false;
        private IContainer components = null;

        public DefaultLevelAttrsForm()
        {
            InitializeComponent();
            Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4214);

            btnSave.Enabled = false;
            btnSaveAndClose.Enabled = false;
        }

        void attPanel_Changed(object sender, EventArgs e)
        {
            DataChanged = true;
            btnSave.Enabled = true;
            btnSaveAndClose.Enabled = true;
        }

        /// <summary>
        /// Saves every attribute column of the category, including the ones shown disabled, then
        /// resets the changed state.
        /// </summary>
        public void SaveData()
        {
            for (int i = 0; i < ((InShopCollection)actualItem.AllAttributes).Count; i++)
            {
                ((BaseBusinessObject)((AttributeColumnCollection)actualItem.AllAttributes)[i]).Save();
            }

            DataChanged = false;
            btnSave.Enabled = false;
            btnSaveAndClose.Enabled = false;
        }

        /// <summary>
        /// Clears the panel list and rebuilds it from a refreshed attribute collection. The title
        /// uses resource 4214 as a format string that receives the category name.
        /// </summary>
        public void UpdateGuiData(AuctionCategory category)
        {
            actualItem = category as AuctionCategory;

            AttributeColumn ac;
            Controls.IpAttribute attPanel=null;

            pContent.Controls.Clear();

            category.AllAttributes.Refresh();

            int count = category.AllAttributes.Count;

            Text = string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4214), category.Name);

            // Walking backwards while docking each panel to the top places the first attribute at
            // the top, because a Top control added later docks above the earlier ones. Example:
            // attributes A, B, C are added as C, B, A, so A shows first.
            for (int i = category.AllAttributes.Count - 1; i >= 0; i--)
            {
                ac = (AttributeColumn)(actualItem.AllAttributes as AttributeColumnCollection)[i];

                if (actualItem != null)
                {
                    switch (ac.IDType)
                    {
                        case 1: //string
                            attPanel = new Controls.pAttributeString();
                            break;

                        case 2: //vtInt
                            attPanel = new Controls.pAttributeInt();
                            break;

                        case 4:
                        case 5: //combobox
                            attPanel = new Controls.pAttributeCombobox();
                            break; 

                        case 9: //datetime
                            attPanel = new Controls.pAttributeDateTime();
                            break;

                        case 13: //date
                            attPanel = new Controls.pAttributeDate();
                            break;

                        case 3: //float
                            attPanel = new Controls.pAttributeFloat();
                            break;

                        case 8: //textarea
                            attPanel = new Controls.pAttributeTextarea();
                            break;

                        case 6: //checkbox listbox
                            attPanel = new Controls.pAttributeCheckListbox();
                            break;

                        // An attribute with an unknown type gets no panel and is skipped.
                        default:
                            continue;
                    }

                    (attPanel as Control).Dock = DockStyle.Top;
                    (attPanel as Control).TabIndex = i;
                    pContent.Controls.Add((attPanel as Control));

                    (attPanel as Control).Enabled = ac.IDCategory == category.IDAuctionCategory;
                    attPanel.Changed += this.attPanel_Changed;
                    attPanel.UpdateGui((actualItem.AllAttributes as AttributeColumnCollection)[i]);
                    attPanel.UpdateGuiData(actualItem);
                }
            }

            // The buttons come after all panels in tab order.
            btnSaveAndClose.TabIndex = count + 1;
            btnSave.TabIndex = count + 2;
            btnCancel.TabIndex = count + 3;

            // Focuses the last control added, which is the top panel.
            if (pContent.Controls.Count > 0)
            {
                pContent.Controls[pContent.Controls.Count - 1].Select();
                pContent.Controls[pContent.Controls.Count - 1].Focus();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            SaveData();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
        }

        private void DataUnChanged()
        {
            btnSave.Enabled = false;
            btnSaveAndClose.Enabled = false;
        }

        private void btnSaveAndClose_Click(object sender, EventArgs e)
        {
            SaveData();
            Close();
        }

        /// <summary>
        /// Asks only when the form closes with a Cancel result while changes are unsaved; answering
        /// No keeps the form open. Save and close sets OK, so it never asks, and Save does not
        /// close the form at all.
        /// </summary>
        private void DefaultLevelAttrsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.Cancel && DataChanged)
            {
                DialogResult messageResult = StandardHTMLDialog.Show(Text, InstanceInfo.Infrastructure.LanguageManager.GetString(3183), MessageBoxButtons.YesNo);
                if (messageResult == DialogResult.No)
                    e.Cancel = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Save is the accept button, so Enter saves without closing. The bottom padding of 35
        /// leaves room for the buttons below the filled content panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.pContent = new System.Windows.Forms.Panel();
            this.btnSaveAndClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(362, 231);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 21);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Zavřít";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(268, 231);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(88, 21);
            this.btnSave.TabIndex = 7;
            this.btnSave.Text = "Uložit";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // pContent
            // 
            this.pContent.AutoScroll = true;
            this.pContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pContent.Location = new System.Drawing.Point(5, 5);
            this.pContent.Name = "pContent";
            this.pContent.Size = new System.Drawing.Size(432, 217);
            this.pContent.TabIndex = 9;
            // 
            // btnSaveAndClose
            // 
            this.btnSaveAndClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveAndClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSaveAndClose.Location = new System.Drawing.Point(161, 231);
            this.btnSaveAndClose.Name = "btnSaveAndClose";
            this.btnSaveAndClose.Size = new System.Drawing.Size(101, 21);
            this.btnSaveAndClose.TabIndex = 10;
            this.btnSaveAndClose.Text = "Uložit a zavřít";
            this.btnSaveAndClose.UseVisualStyleBackColor = true;
            this.btnSaveAndClose.Click += new System.EventHandler(this.btnSaveAndClose_Click);
            // 
            // DefaultLevelAttrsForm
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(442, 257);
            this.Controls.Add(this.btnSaveAndClose);
            this.Controls.Add(this.pContent);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.MinimumSize = new System.Drawing.Size(386, 246);
            this.Name = "DefaultLevelAttrsForm";
            this.Padding = new System.Windows.Forms.Padding(5, 5, 5, 35);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DefaultLevelAttrsForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DefaultLevelAttrsForm_FormClosing);
            this.ResumeLayout(false);

        }
    }
}

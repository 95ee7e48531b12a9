/*
 * Shows a modal dialog that switches price adjustment on or off and edits its single band through
 * SinglePriceAdjustSettingControl. The caller sets ForCurrency and Setting, shows the dialog and,
 * on OK, reads Setting back. The setter loads the checkbox and band control from the held object,
 * and the getter writes their state back into it. The checkbox only enables or disables the band
 * control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    /// <summary>
    /// Dialog editing the adjustment of prices converted into one currency (ForCurrency): whether it is on and its
    /// band (SinglePriceAdjustSettingControl). It works on a copy of the setting; Setting gives the edited copy.
    /// </summary>
    public class PriceAdjustForm : Form
    {
        private CheckBox chkAdjustEnabled;
        private SinglePriceAdjustSettingControl bandControl;
        private Button btnOK;
        private Button btnCancel;
        /// <summary>
        /// The working object: replaced by the Setting setter and filled from the controls by the
        /// getter.
        /// </summary>
        private PriceAdjustSetting _setting = new PriceAdjustSetting();
        private Currency _currency;

        public PriceAdjustForm()
        {
            InitializeComponent();
            // The band control is prepared before localization, which then runs over the whole
            // form.
            bandControl.UpdateGui();
            // Without Infrastructure the designer's Czech texts stay in place.
            if (InstanceInfo.Infrastructure != null)
            {
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
                btnOK.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1887);
                btnCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2832);
            }
            ThemeColorManager.ThemeForm(this);
        }

        private void InitializeComponent()
        {
            this.chkAdjustEnabled = new CheckBox();
            this.bandControl = new SinglePriceAdjustSettingControl();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // chkAdjustEnabled
            // 
            this.chkAdjustEnabled.AutoSize = true;
            this.chkAdjustEnabled.Location = new Point(12, 12);
            this.chkAdjustEnabled.Name = "chkAdjustEnabled";
            this.chkAdjustEnabled.Size = new Size(200, 17);
            this.chkAdjustEnabled.TabIndex = 0;
            this.chkAdjustEnabled.Text = "Upravovat ceny v této měně";
            this.chkAdjustEnabled.UseVisualStyleBackColor = true;
            this.chkAdjustEnabled.CheckedChanged += new EventHandler(this.chkAdjustEnabled_CheckedChanged);
            // 
            // bandControl
            // 
            this.bandControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.bandControl.Location = new Point(12, 35);
            this.bandControl.Name = "bandControl";
            this.bandControl.Size = new Size(452, 244);
            this.bandControl.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(298, 287);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(80, 25);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(384, 287);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Storno";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // PriceAdjustForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(476, 322);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.bandControl);
            this.Controls.Add(this.chkAdjustEnabled);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PriceAdjustForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Úprava cen";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Currency whose converted prices the setting adjusts (shown in the caption).
        /// </summary>
        public Currency ForCurrency
        {
            get { return _currency; }
            set
            {
                _currency = value;
                // The code is appended to the caption that is current at that moment, giving for
                // example "Úprava cen – EUR".
                if (_currency != null)
                    Text = Text + " – " + _currency.Code;
            }
        }

        /// <summary>
        /// The edited setting: set copies the given one (with at least one band), get returns the copy with the
        /// band and the switch as edited.
        /// </summary>
        public PriceAdjustSetting Setting
        {
            get
            {
                _setting.AdjustEnabled = chkAdjustEnabled.Checked;
                // The band is written back even when the checkbox is off, so edits made before
                // unticking it are kept.
                _setting.Bands[0] = bandControl.Setting;
                return _setting;
            }
            set
            {
                // Null starts from a new PriceAdjustSetting, so the rest of the setter always has
                // an object.
                _setting = value != null ? value.Clone() : new PriceAdjustSetting();
                // Bands[0] is read right after this call, so the band must exist by then.
                _setting.EnsureBand();
                chkAdjustEnabled.Checked = _setting.AdjustEnabled;
                bandControl.Setting = _setting.Bands[0].Clone();
                // Mirrors the handler below, because setting Checked to its current value raises
                // no CheckedChanged.
                bandControl.Enabled = chkAdjustEnabled.Checked;
            }
        }

        private void chkAdjustEnabled_CheckedChanged(object sender, EventArgs e)
        {
            bandControl.Enabled = chkAdjustEnabled.Checked;
        }
    }
}

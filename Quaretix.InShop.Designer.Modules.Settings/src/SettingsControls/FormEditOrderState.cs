/*
 * Edits one order state on a private copy. The StateInfo setter copies the given state and fills
 * the controls through showState. The getter and the OK button both read the controls back through
 * acceptState, so the caller's object stays unchanged until it reads StateInfo. Mode and the
 * setter each set whether the built-in state combo is enabled, so they can be assigned in either
 * order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    /// <summary>
    /// Dialog editing one order state of the order settings: its own name, whether the customer gets a mail when
    /// the order enters it, the built-in state a new own state stands for (Mode Add) and its texts shown in the
    /// shop and sent in the mail (UserTextControl). It works on a copy of the state; StateInfo gives the edited
    /// copy, whose texts the page saves with its settings.
    /// </summary>
    public class FormEditOrderState : Form
    {
        private Label lblDefaultName;
        private Label lblName;
        private TextBox tbName;
        private Label lblBuiltInState;
        private ComboBox cbBuiltInState;
        private CheckBox chkSendMailInfo;
        private TabControl tcTexts;
        private TabPage tpTextInShop;
        private TabPage tpTextInMail;
        private UserTextControl textInShop;
        private UserTextControl textInMail;
        private Button btnOK;
        private Button btnCancel;
        private OrderStateInfo _info = new OrderStateInfo();
        private EditorModes _mode = EditorModes.Edit;

        public FormEditOrderState()
        {
            InitializeComponent();
            // Items are boxed EnumOrderState values in declaration order, so SelectedItem can be
            // compared with and cast straight back to the enum.
            foreach (EnumOrderState state in Enum.GetValues(typeof(EnumOrderState)))
                cbBuiltInState.Items.Add(state);
            // Without infrastructure, localization and the text controls' Infrastructure are
            // skipped and the built-in Czech captions stay; theming still runs either way.
            if (InstanceInfo.Infrastructure != null)
            {
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
                btnOK.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1887);
                btnCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2832);
                textInShop.Infrastructure = InstanceInfo.Infrastructure;
                textInMail.Infrastructure = InstanceInfo.Infrastructure;
            }
            ThemeColorManager.ThemeForm(this);
        }

        private void InitializeComponent()
        {
            this.lblDefaultName = new Label();
            this.lblName = new Label();
            this.tbName = new TextBox();
            this.lblBuiltInState = new Label();
            this.cbBuiltInState = new ComboBox();
            this.chkSendMailInfo = new CheckBox();
            this.tcTexts = new TabControl();
            this.tpTextInShop = new TabPage();
            this.tpTextInMail = new TabPage();
            this.textInShop = new UserTextControl();
            this.textInMail = new UserTextControl();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.tcTexts.SuspendLayout();
            this.tpTextInShop.SuspendLayout();
            this.tpTextInMail.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDefaultName
            // 
            this.lblDefaultName.Font = new Font(this.Font, FontStyle.Bold);
            this.lblDefaultName.Location = new Point(12, 9);
            this.lblDefaultName.Name = "lblDefaultName";
            this.lblDefaultName.Size = new Size(560, 18);
            this.lblDefaultName.TabIndex = 0;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(12, 36);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(90, 13);
            this.lblName.TabIndex = 1;
            this.lblName.Text = "Vlastní název";
            // 
            // tbName
            // 
            this.tbName.Location = new Point(160, 33);
            this.tbName.Name = "tbName";
            this.tbName.Size = new Size(250, 20);
            this.tbName.TabIndex = 2;
            // 
            // lblBuiltInState
            // 
            this.lblBuiltInState.AutoSize = true;
            this.lblBuiltInState.Location = new Point(12, 63);
            this.lblBuiltInState.Name = "lblBuiltInState";
            this.lblBuiltInState.Size = new Size(90, 13);
            this.lblBuiltInState.TabIndex = 3;
            this.lblBuiltInState.Text = "Odpovídá stavu";
            // 
            // cbBuiltInState
            // 
            this.cbBuiltInState.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbBuiltInState.Location = new Point(160, 60);
            this.cbBuiltInState.Name = "cbBuiltInState";
            this.cbBuiltInState.Size = new Size(250, 21);
            this.cbBuiltInState.TabIndex = 4;
            // 
            // chkSendMailInfo
            // 
            this.chkSendMailInfo.AutoSize = true;
            this.chkSendMailInfo.Location = new Point(160, 88);
            this.chkSendMailInfo.Name = "chkSendMailInfo";
            this.chkSendMailInfo.Size = new Size(200, 17);
            this.chkSendMailInfo.TabIndex = 5;
            this.chkSendMailInfo.Text = "Informovat zákazníka e-mailem";
            this.chkSendMailInfo.UseVisualStyleBackColor = true;
            // 
            // tcTexts
            // 
            this.tcTexts.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tcTexts.Controls.Add(this.tpTextInShop);
            this.tcTexts.Controls.Add(this.tpTextInMail);
            this.tcTexts.Location = new Point(12, 115);
            this.tcTexts.Name = "tcTexts";
            this.tcTexts.SelectedIndex = 0;
            this.tcTexts.Size = new Size(560, 280);
            this.tcTexts.TabIndex = 6;
            // 
            // tpTextInShop
            // 
            this.tpTextInShop.Controls.Add(this.textInShop);
            this.tpTextInShop.Name = "tpTextInShop";
            this.tpTextInShop.Text = "Text v obchodě";
            // 
            // tpTextInMail
            // 
            this.tpTextInMail.Controls.Add(this.textInMail);
            this.tpTextInMail.Name = "tpTextInMail";
            this.tpTextInMail.Text = "Text v e-mailu";
            // 
            // textInShop
            // 
            this.textInShop.Dock = DockStyle.Fill;
            this.textInShop.Name = "textInShop";
            // 
            // textInMail
            // 
            this.textInMail.Dock = DockStyle.Fill;
            this.textInMail.Name = "textInMail";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(406, 405);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(80, 25);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(492, 405);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 25);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Storno";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormEditOrderState
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(584, 440);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tcTexts);
            this.Controls.Add(this.chkSendMailInfo);
            this.Controls.Add(this.cbBuiltInState);
            this.Controls.Add(this.lblBuiltInState);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblDefaultName);
            this.MinimizeBox = false;
            this.Name = "FormEditOrderState";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Stav objednávky";
            this.tcTexts.ResumeLayout(false);
            this.tpTextInShop.ResumeLayout(false);
            this.tpTextInMail.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Layout module of the shop texts (kept for the texts' editing).
        /// </summary>
        public Quaretix.InShop.LayoutModule.LayoutModule LayoutModule { get; set; }

        /// <summary>
        /// Add: a new own state, whose built-in state can be chosen; Edit: an existing state.
        /// </summary>
        public EditorModes Mode
        {
            get { return _mode; }
            set
            {
                _mode = value;
                cbBuiltInState.Enabled = _mode == EditorModes.Add;
            }
        }

        /// <summary>
        /// The edited state: set copies the given one (texts included), get returns the copy as edited.
        /// </summary>
        public OrderStateInfo StateInfo
        {
            get
            {
                // Reads the controls into _info again on every get, so a value read after OK
                // matches what the screen showed.
                acceptState();
                return _info;
            }
            set
            {
                _info = new OrderStateInfo();
                // value must not be null, because CopyTo is called on it; ColorName and Color are
                // assigned separately after the copy.
                value.CopyTo(_info);
                _info.ColorName = value.ColorName;
                _info.Color = value.Color;
                showState();
            }
        }

        private void showState()
        {
            // Falls back to the enum name of state when DefaultName is null or empty.
            lblDefaultName.Text = string.IsNullOrEmpty(_info.DefaultName) ? _info.state.ToString() : _info.DefaultName;
            tbName.Text = _info.CustomName;
            cbBuiltInState.SelectedItem = _info.builtInState;
            chkSendMailInfo.Checked = _info.SendMailInfo;
            // A null text leaves the control showing whatever it held before.
            if (_info.TextInShop != null)
                textInShop.Text = _info.TextInShop;
            if (_info.TextInMail != null)
                textInMail.Text = _info.TextInMail;
            cbBuiltInState.Enabled = _mode == EditorModes.Add;
        }

        private void acceptState()
        {
            // Trimmed, so "  Ready  " is stored as "Ready" and an all-blank name as an empty
            // string.
            _info.CustomName = tbName.Text.Trim();
            // The built-in state changes only in Add mode and only when an item is selected; a
            // null SelectedItem fails the is test and keeps the old value.
            if (_mode == EditorModes.Add && cbBuiltInState.SelectedItem is EnumOrderState)
                _info.builtInState = (EnumOrderState)cbBuiltInState.SelectedItem;
            _info.SendMailInfo = chkSendMailInfo.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Runs before the dialog closes with OK; the button's DialogResult closes it, so no
            // close call is needed here.
            acceptState();
        }
    }
}

/*
 * Provides Windows Forms panels that edit format strings: one picks a zero-padding width and
 * yields a numeric format, the other picks a preset or types a date/time format and yields a .NET
 * date format. Both derive from a base that holds the designer infrastructure and a DataChanged
 * event. Setting Infrastructure runs UpdateGUI, which loads language strings and fills the lists,
 * so it must come before the Format or DateFormat setters. Every user edit goes through
 * DoDataChanged, which stays silent while DisabledEvents is true, so a host loading saved values
 * can set that flag around the setters. In the date panel a check box switches between owner-drawn
 * presets with live previews and a text box whose letters are translated to and from .NET letters.
 */
namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Base for the order-number part panels. Assigning Infrastructure calls UpdateGUI, so it must
    /// be set before a subclass fills its lists or reads language strings.
    /// </summary>
    public class OrderNumberBaseSettings : UserControl
    {
        private IContainer components = null;
        private DesignerInfrastructure infrastructure;

        public OrderNumberBaseSettings()
            : base()
        {
            // Runs the base's own private InitializeComponent; a subclass's private method of the
            // same name is separate and runs afterwards from the subclass constructor.
            InitializeComponent();
        }

        public bool DisabledEvents { get; set; }

        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            set { infrastructure = value; UpdateGUI(); }
        }

        /// <summary>
        /// Raised with this panel as sender, and only through DoDataChanged.
        /// </summary>
        public event DataChangedEventHandler DataChanged;
        public void DoDataChanged()
        {
            // Nothing is raised while DisabledEvents is true, so callers can set values without
            // reporting a change.
            if (DataChanged != null && !DisabledEvents) DataChanged(this);
        }

        /// <summary>
        /// Empty in the base; overrides set texts and fill lists from
        /// Infrastructure.LanguageManager, so they need Infrastructure to be non-null.
        /// </summary>
        public virtual void UpdateGUI()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // OrderNumberBaseSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "OrderNumberBaseSettings";
            this.Size = new System.Drawing.Size(235, 123);
            this.ResumeLayout(false);
        }
    }

    internal class OrderNumberCustomerNumberSettings : OrderNumberBaseSettings
    {
        private ComboBox cbFormat;
        private Label lblFormat;

        public OrderNumberCustomerNumberSettings()
            : base()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblFormat = new System.Windows.Forms.Label();
            this.cbFormat = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // lblFormat
            // 
            this.lblFormat.AutoSize = true;
            this.lblFormat.Location = new System.Drawing.Point(3, 0);
            this.lblFormat.Name = "lblFormat";
            this.lblFormat.Size = new System.Drawing.Size(179, 13);
            this.lblFormat.TabIndex = 0;
            this.lblFormat.Text = "Počet míst na které formátovat číslo";
            // 
            // cbFormat
            // 
            this.cbFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFormat.FormattingEnabled = true;
            this.cbFormat.Location = new System.Drawing.Point(6, 16);
            this.cbFormat.Name = "cbFormat";
            this.cbFormat.Size = new System.Drawing.Size(65, 21);
            this.cbFormat.TabIndex = 1;
            this.cbFormat.SelectedIndexChanged += new System.EventHandler(this.cbFormat_SelectedIndexChanged);
            // 
            // OrderNumberCustomerNumberSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.cbFormat);
            this.Controls.Add(this.lblFormat);
            this.Name = "OrderNumberCustomerNumberSettings";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public override void UpdateGUI()
        {
            lblFormat.Text = Infrastructure.LanguageManager.GetString(1942);
            // BeginUpdate stops the list repainting while the items are added, and the finally
            // makes sure EndUpdate runs even if adding throws.
            cbFormat.BeginUpdate();
            try
            {
                // Offers padding widths from 1 to 10 digits.
                for (int i = 1; i <= 10; i++)
                    cbFormat.Items.Add(i);
            }
            finally
            {
                cbFormat.EndUpdate();
            }
        }

        /// <summary>
        /// Yields a standard numeric format, e.g. selected 5 gives "d5", which formats 42 as
        /// "00042". Needs an item to be selected.
        /// </summary>
        public string Format
        {
            get
            {
                // SelectedItem is one of the ints added by UpdateGUI, so ToString gives its
                // digits, e.g. 5 gives "5".
                return "d" + cbFormat.SelectedItem.ToString();
            }
            set
            {
                // Drops the leading format letter, so "d5" gives 5; text that is not a number
                // selects 1.
                string num = value.Substring(1);
                int val;
                // Items are boxed ints, so the parsed int matches an item by value; assigning the
                // string itself would match no item.
                if (int.TryParse(num, out val))
                    cbFormat.SelectedItem = val;
                else cbFormat.SelectedItem = 1;
            }
        }

        private void cbFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Also fires when the Format setter changes the selection, which is why a loader sets
            // DisabledEvents first.
            DoDataChanged();
        }
    }

    /// <summary>
    /// Users type D, Y and h for day, year and 24-hour hour; these map to the .NET d, y and H, and
    /// all other characters pass through unchanged.
    /// </summary>
    internal class OrderNumberDateTimeSettings : OrderNumberBaseSettings
    {
        private Label lblDateFormat;
        private TextBox tbValue;
        private ComboBox cbFormat;
        private CheckBox cbOwn;
        private Label lblInfo;

        public OrderNumberDateTimeSettings()
            : base()
        {
            InitializeComponent();
        }

        public override void UpdateGUI()
        {
            lblDateFormat.Text = Infrastructure.LanguageManager.GetString(1939);
            cbOwn.Text = Infrastructure.LanguageManager.GetString(1940);
            lblInfo.Text = Infrastructure.LanguageManager.GetString(1948);
            cbFormat.BeginUpdate();
            try
            {
                // The preset formats are one ';'-separated language string; empty entries are
                // dropped and the first entry is selected by default.
                string[] items = Infrastructure.LanguageManager.GetString(1941).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                cbFormat.Items.AddRange(items);
                // The language string must yield at least one entry, since selecting index 0 of an
                // empty list throws; this selection also raises SelectedIndexChanged and so
                // DataChanged unless events are disabled.
                cbFormat.SelectedIndex = 0;
            }
            finally
            {
                cbFormat.EndUpdate();
            }
        }

        private void InitializeComponent()
        {
            this.tbValue = new System.Windows.Forms.TextBox();
            this.lblDateFormat = new System.Windows.Forms.Label();
            this.cbFormat = new System.Windows.Forms.ComboBox();
            this.cbOwn = new System.Windows.Forms.CheckBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tbValue
            // 
            this.tbValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbValue.Location = new System.Drawing.Point(3, 63);
            this.tbValue.Name = "tbValue";
            this.tbValue.Size = new System.Drawing.Size(229, 21);
            this.tbValue.TabIndex = 3;
            this.tbValue.Leave += new System.EventHandler(this.tbValue_Leave);
            this.tbValue.TextChanged += new System.EventHandler(this.tbValue_TextChanged);
            // 
            // lblDateFormat
            // 
            this.lblDateFormat.AutoSize = true;
            this.lblDateFormat.Location = new System.Drawing.Point(3, -1);
            this.lblDateFormat.Name = "lblDateFormat";
            this.lblDateFormat.Size = new System.Drawing.Size(80, 13);
            this.lblDateFormat.TabIndex = 2;
            this.lblDateFormat.Text = "Format datumu";
            // 
            // cbFormat
            // 
            this.cbFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbFormat.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFormat.FormattingEnabled = true;
            this.cbFormat.Location = new System.Drawing.Point(3, 15);
            this.cbFormat.Name = "cbFormat";
            this.cbFormat.Size = new System.Drawing.Size(229, 22);
            this.cbFormat.TabIndex = 4;
            this.cbFormat.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbFormat_DrawItem);
            this.cbFormat.SelectedIndexChanged += new System.EventHandler(this.cbFormat_SelectedIndexChanged);
            // 
            // cbOwn
            // 
            this.cbOwn.AutoSize = true;
            this.cbOwn.Location = new System.Drawing.Point(3, 43);
            this.cbOwn.Name = "cbOwn";
            this.cbOwn.Size = new System.Drawing.Size(92, 17);
            this.cbOwn.TabIndex = 5;
            this.cbOwn.Text = "Vlastni format";
            this.cbOwn.UseVisualStyleBackColor = true;
            this.cbOwn.CheckedChanged += new System.EventHandler(this.cbOwn_CheckedChanged);
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblInfo.Location = new System.Drawing.Point(3, 87);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(189, 26);
            this.lblInfo.TabIndex = 6;
            this.lblInfo.Text = "D/M/Y - den, mesic, rok\r\nh/m/s - hodiny,minuty, sekundy";
            // 
            // OrderNumberDateTimeSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.cbOwn);
            this.Controls.Add(this.cbFormat);
            this.Controls.Add(this.tbValue);
            this.Controls.Add(this.lblDateFormat);
            this.Name = "OrderNumberDateTimeSettings";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void tbValue_Leave(object sender, EventArgs e)
        {
            // Writing back the trimmed text raises TextChanged again when spaces were removed,
            // which revalidates it and may report a change.
            tbValue.Text = tbValue.Text.Trim();
        }

        private void tbValue_TextChanged(object sender, EventArgs e)
        {
            // Only a format that passes validate raises DataChanged; an invalid one is only shown
            // with a salmon background.
            if (validate(tbValue.Text.Trim()))
            {
                // Restores the normal background after an earlier invalid entry.
                tbValue.BackColor = SystemColors.Window;
                DoDataChanged();
            }
            else
                tbValue.BackColor = Color.LightSalmon;
        }

        private bool validate(string mask)
        {
            // For example a mask with an unclosed quote such as DD.'MM throws and gives false,
            // while most letter mixes pass, because custom formats copy characters they do not
            // know as literal text.
            try
            {
                // A mask counts as valid if formatting the current time with it does not throw
                // FormatException.
                DateTime.Now.ToString(mask);
                return true;
            }
            catch (System.FormatException)
            {
                // Only FormatException is caught; any other exception propagates to the caller.
                return false;
            }
        }

        /// <summary>
        /// Example: "DD.MM.YYYY hh:mm" becomes "dd.MM.yyyy HH:mm".
        /// </summary>
        private string ConvertToNetFormat(string format)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            foreach (char ch in format)
            {
                switch (ch)
                {
                    // Only these three letters are swapped; M, m and s already mean month, minute
                    // and second in both notations.
                    case 'D':
                        result.Append('d'); break;
                    case 'Y':
                        result.Append('y'); break;
                    case 'h':
                        result.Append('H'); break;
                    default:
                        result.Append(ch); break;
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Inverse of ConvertToNetFormat, e.g. "dd.MM.yyyy HH:mm" becomes "DD.MM.YYYY hh:mm".
        /// </summary>
        private string ConvertFromNetFormat(string format)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            foreach (char ch in format)
            {
                switch (ch)
                {
                    case 'd':
                        result.Append('D'); break;
                    case 'y':
                        result.Append('Y'); break;
                    case 'H':
                        result.Append('h'); break;
                    default:
                        result.Append(ch); break;
                }
            }
            return result.ToString();
        }

        public string DateFormat
        {
            get
            {
                // The typed format is used only when checked and valid. Empty text falls back to
                // the first preset, and invalid text falls back to the selected preset.
                if (cbOwn.Checked && validate(tbValue.Text.Trim()))
                {
                    if (tbValue.Text.Trim() == string.Empty)
                        return ConvertToNetFormat((string)cbFormat.Items[0]);
                    else
                        return ConvertToNetFormat(tbValue.Text.Trim());
                }
                else
                    return ConvertToNetFormat((string)cbFormat.SelectedItem);
            }
            set
            {
                // A value equal to a converted preset selects that preset; anything else switches
                // to the typed format. Changing cbOwn here raises DataChanged unless
                // DisabledEvents is set.
                for (int i = 0; i <= cbFormat.Items.Count - 1; i++)
                {
                    // Compares in .NET letters, so a stored "dd.MM.yyyy" matches the preset shown
                    // as "DD.MM.YYYY". The list must already be filled by UpdateGUI; with no items
                    // every value goes to the text box.
                    if (ConvertToNetFormat(cbFormat.Items[i].ToString()) == value)
                    {
                        cbOwn.Checked = false;
                        cbFormat.SelectedIndex = i;
                        // Called directly because CheckedChanged, which also calls UpdateState,
                        // does not fire when cbOwn already had this value.
                        UpdateState();
                        return;
                    }
                }
                cbOwn.Checked = true;
                // Assigning the text raises TextChanged, which validates it and may raise
                // DataChanged a second time.
                tbValue.Text = ConvertFromNetFormat(value);
                UpdateState();
            }
        }

        private void cbFormat_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            // Left half shows the preset in user letters, right half a live preview of the current
            // time in that format.
            Rectangle first = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width / 2, e.Bounds.Height);
            Rectangle second = new Rectangle(e.Bounds.Width / 2, e.Bounds.Y, e.Bounds.Width / 2, e.Bounds.Height);
            using (Font boldItemFont = new Font(this.Font, FontStyle.Bold))
            {

                // Selected rows keep the highlight painted by DrawBackground; other rows in an
                // enabled list get a gradient behind the preset text only.
                if (!selected && cbFormat.Enabled)
                {
                    using (System.Drawing.Drawing2D.LinearGradientBrush brush =
                        new System.Drawing.Drawing2D.LinearGradientBrush(first,
                        ControlPaint.LightLight(SystemColors.ControlLight), SystemColors.Window, 0.0f))
                    {
                        e.Graphics.FillRectangle(brush, first);
                    }
                }
                // Index is -1 when there is no item to draw, and then only the background and
                // focus rectangle are painted.
                if (e.Index >= 0)
                using (StringFormat formatting = new StringFormat())
                {
                    formatting.FormatFlags = StringFormatFlags.NoWrap;
                    formatting.Trimming = StringTrimming.EllipsisCharacter;
                    e.Graphics.DrawString(cbFormat.Items[e.Index].ToString(), boldItemFont,
                                          selected ? SystemBrushes.HighlightText : cbFormat.Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText,
                                          first, formatting);
                    // The preview formats DateTime.Now at paint time, so it shows the moment the
                    // row was last drawn.
                    e.Graphics.DrawString(DateTime.Now.ToString(ConvertToNetFormat(cbFormat.Items[e.Index].ToString())), this.Font,
                                          selected ? SystemBrushes.HighlightText : cbFormat.Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText,
                                          second, formatting);
                }
            }
            // Draw the focus rect
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Exactly one of the preset list and the text box is enabled at a time.
        /// </summary>
        private void UpdateState()
        {
            if (cbOwn.Checked)
            {
                lblDateFormat.Enabled = cbFormat.Enabled = false;
                tbValue.Enabled = true;
            }
            else
            {
                lblDateFormat.Enabled = cbFormat.Enabled = true;
                tbValue.Enabled = false;
            }
        }

        private void cbOwn_CheckedChanged(object sender, EventArgs e)
        {
            // Switching mode changes which value DateFormat returns, so it counts as a data
            // change.
            UpdateState();
            DoDataChanged();
        }

        private void cbFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Also fires when UpdateGUI selects index 0 and when the DateFormat setter selects a
            // preset.
            DoDataChanged();
        }
    }
}

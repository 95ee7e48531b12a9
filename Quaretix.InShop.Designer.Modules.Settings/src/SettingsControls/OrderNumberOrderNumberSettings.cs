/*
 * Edits the order-number element of the mask through three drop-down lists and two day/month
 * spinners, exposing each choice as a typed property. The setters need the lists filled by
 * UpdateGUI first, since selecting index 0 of an empty list is out of range. The getters map each
 * list's selected index through _types or _arrayTypes. Every control's change goes to
 * control_ValueChanged, which reports it with DoDataChanged. Changes of the restart list also
 * rerun updateOwnDate, which enables the day and month fields only when an own restart date is
 * chosen on an enabled list.
 */
namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    using System;
    using System.Windows.Forms;
    using Quaretix.InShop.Modules;

    /// <summary>
    /// Settings of the order-number element of the mask: the number of digits, the numbering type (unique in the
    /// system, for a period, for a customer) and when the numeric series of a period starts again (never, daily,
    /// weekly, monthly, yearly or on an own day and month).
    /// </summary>
    internal class OrderNumberOrderNumberSettings : OrderNumberBaseSettings
    {
        private Label lblFormat;
        private ComboBox cbFormat;
        private Label lblType;
        private ComboBox cbType;
        private Label lblNumericArrayType;
        private ComboBox cbNumericArrayType;
        private Label lblOwnDay;
        /// <summary>
        /// Accepts 1 to 31 and starts at 31; with numOwnMonth accepting 1 to 12 and starting at 12,
        /// the default own date is 31 December.
        /// </summary>
        private NumericUpDown numOwnDay;
        private Label lblOwnMonth;
        private NumericUpDown numOwnMonth;

        /// <summary>
        /// Numbering types in the order of the combo items.
        /// </summary>
        private static readonly OrderNumberType[] _types = new OrderNumberType[] { OrderNumberType.GlobalOrderNumber, OrderNumberType.OrderNumber, OrderNumberType.CustomerOrderNumber };

        /// <summary>
        /// Restarts of the numeric series in the order of the combo items.
        /// </summary>
        private static readonly OrderNumberNumericArrayType[] _arrayTypes = new OrderNumberNumericArrayType[] {
            OrderNumberNumericArrayType.None, OrderNumberNumericArrayType.Daily, OrderNumberNumericArrayType.Weekly,
            OrderNumberNumericArrayType.Monthly, OrderNumberNumericArrayType.Yearly, OrderNumberNumericArrayType.OwnDate };

        public OrderNumberOrderNumberSettings()
            : base()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblFormat = new System.Windows.Forms.Label();
            this.cbFormat = new System.Windows.Forms.ComboBox();
            this.lblType = new System.Windows.Forms.Label();
            this.cbType = new System.Windows.Forms.ComboBox();
            this.lblNumericArrayType = new System.Windows.Forms.Label();
            this.cbNumericArrayType = new System.Windows.Forms.ComboBox();
            this.lblOwnDay = new System.Windows.Forms.Label();
            this.numOwnDay = new System.Windows.Forms.NumericUpDown();
            this.lblOwnMonth = new System.Windows.Forms.Label();
            this.numOwnMonth = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.numOwnDay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOwnMonth)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFormat
            // 
            this.lblFormat.AutoSize = true;
            this.lblFormat.Location = new System.Drawing.Point(3, 0);
            this.lblFormat.Name = "lblFormat";
            this.lblFormat.Size = new System.Drawing.Size(130, 13);
            this.lblFormat.TabIndex = 0;
            this.lblFormat.Text = "Počet míst čísla";
            // 
            // cbFormat
            // 
            this.cbFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFormat.FormattingEnabled = true;
            this.cbFormat.Location = new System.Drawing.Point(6, 16);
            this.cbFormat.Name = "cbFormat";
            this.cbFormat.Size = new System.Drawing.Size(65, 21);
            this.cbFormat.TabIndex = 1;
            this.cbFormat.SelectedIndexChanged += new System.EventHandler(this.control_ValueChanged);
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(3, 43);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(80, 13);
            this.lblType.TabIndex = 2;
            this.lblType.Text = "Typ číslování";
            // 
            // cbType
            // 
            this.cbType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbType.FormattingEnabled = true;
            this.cbType.Location = new System.Drawing.Point(6, 59);
            this.cbType.Name = "cbType";
            this.cbType.Size = new System.Drawing.Size(226, 21);
            this.cbType.TabIndex = 3;
            this.cbType.SelectedIndexChanged += new System.EventHandler(this.control_ValueChanged);
            // 
            // lblNumericArrayType
            // 
            this.lblNumericArrayType.AutoSize = true;
            this.lblNumericArrayType.Location = new System.Drawing.Point(3, 86);
            this.lblNumericArrayType.Name = "lblNumericArrayType";
            this.lblNumericArrayType.Size = new System.Drawing.Size(120, 13);
            this.lblNumericArrayType.TabIndex = 4;
            this.lblNumericArrayType.Text = "Nulovat číselnou řadu";
            // 
            // cbNumericArrayType
            // 
            this.cbNumericArrayType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbNumericArrayType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNumericArrayType.FormattingEnabled = true;
            this.cbNumericArrayType.Location = new System.Drawing.Point(6, 102);
            this.cbNumericArrayType.Name = "cbNumericArrayType";
            this.cbNumericArrayType.Size = new System.Drawing.Size(226, 21);
            this.cbNumericArrayType.TabIndex = 5;
            this.cbNumericArrayType.SelectedIndexChanged += new System.EventHandler(this.control_ValueChanged);
            // 
            // lblOwnDay
            // 
            this.lblOwnDay.AutoSize = true;
            this.lblOwnDay.Location = new System.Drawing.Point(3, 131);
            this.lblOwnDay.Name = "lblOwnDay";
            this.lblOwnDay.Size = new System.Drawing.Size(24, 13);
            this.lblOwnDay.TabIndex = 6;
            this.lblOwnDay.Text = "Den";
            // 
            // numOwnDay
            // 
            this.numOwnDay.Location = new System.Drawing.Point(45, 129);
            this.numOwnDay.Maximum = new decimal(new int[] { 31, 0, 0, 0 });
            this.numOwnDay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOwnDay.Name = "numOwnDay";
            this.numOwnDay.Size = new System.Drawing.Size(45, 21);
            this.numOwnDay.TabIndex = 7;
            this.numOwnDay.Value = new decimal(new int[] { 31, 0, 0, 0 });
            this.numOwnDay.ValueChanged += new System.EventHandler(this.control_ValueChanged);
            // 
            // lblOwnMonth
            // 
            this.lblOwnMonth.AutoSize = true;
            this.lblOwnMonth.Location = new System.Drawing.Point(100, 131);
            this.lblOwnMonth.Name = "lblOwnMonth";
            this.lblOwnMonth.Size = new System.Drawing.Size(38, 13);
            this.lblOwnMonth.TabIndex = 8;
            this.lblOwnMonth.Text = "Měsíc";
            // 
            // numOwnMonth
            // 
            this.numOwnMonth.Location = new System.Drawing.Point(145, 129);
            this.numOwnMonth.Maximum = new decimal(new int[] { 12, 0, 0, 0 });
            this.numOwnMonth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOwnMonth.Name = "numOwnMonth";
            this.numOwnMonth.Size = new System.Drawing.Size(45, 21);
            this.numOwnMonth.TabIndex = 9;
            this.numOwnMonth.Value = new decimal(new int[] { 12, 0, 0, 0 });
            this.numOwnMonth.ValueChanged += new System.EventHandler(this.control_ValueChanged);
            // 
            // OrderNumberOrderNumberSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.numOwnMonth);
            this.Controls.Add(this.lblOwnMonth);
            this.Controls.Add(this.numOwnDay);
            this.Controls.Add(this.lblOwnDay);
            this.Controls.Add(this.cbNumericArrayType);
            this.Controls.Add(this.lblNumericArrayType);
            this.Controls.Add(this.cbType);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.cbFormat);
            this.Controls.Add(this.lblFormat);
            this.Name = "OrderNumberOrderNumberSettings";
            this.Size = new System.Drawing.Size(235, 160);
            ((System.ComponentModel.ISupportInitialize)(this.numOwnDay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOwnMonth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public override void UpdateGUI()
        {
            lblFormat.Text = Infrastructure.LanguageManager.GetString(1957);
            lblType.Text = Infrastructure.LanguageManager.GetString(1943);
            lblNumericArrayType.Text = Infrastructure.LanguageManager.GetString(1947);
            lblOwnDay.Text = Infrastructure.LanguageManager.GetString(1949);
            lblOwnMonth.Text = Infrastructure.LanguageManager.GetString(1950);
            // Keeps the caller's DisabledEvents value and raises the flag while the lists are
            // rebuilt; finally restores that value even if filling throws, so nested calls keep
            // their own setting.
            bool disabled = DisabledEvents;
            DisabledEvents = true;
            try
            {
                cbFormat.Items.Clear();
                // Offers padding widths from 1 to 10 digits.
                for (int i = 1; i <= 10; i++)
                    cbFormat.Items.Add(i);
                cbType.Items.Clear();
                // The three strings must stay in the order of _types, because OrderNumberType
                // indexes _types by SelectedIndex; a fourth item would run past the array.
                for (int i = 1944; i <= 1946; i++)
                    cbType.Items.Add(Infrastructure.LanguageManager.GetString(i));
                cbNumericArrayType.Items.Clear();
                // Six strings, one per entry of _arrayTypes and in the same order, so
                // SelectedIndex 5 maps to OwnDate.
                for (int i = 1951; i <= 1956; i++)
                    cbNumericArrayType.Items.Add(Infrastructure.LanguageManager.GetString(i));
                // Resets every list on each call: 5 digits, so Format gives "d5"; the first
                // numbering type; and the first restart entry, None.
                cbFormat.SelectedItem = 5;
                cbType.SelectedIndex = 0;
                cbNumericArrayType.SelectedIndex = 0;
            }
            finally
            {
                DisabledEvents = disabled;
            }
            // Runs after the flag is restored; with None selected it disables the day and month
            // fields.
            updateOwnDate();
        }

        /// <summary>
        /// Standard numeric format, e.g. selected 5 gives "d5".
        /// </summary>
        public string Format
        {
            // With no selection the fallback is 5; a selected 8 gives "d8".
            get { return "d" + (cbFormat.SelectedItem ?? 5).ToString(); }
            set
            {
                // Drops the leading format letter, so "d5" gives 5; text that is not a number selects 1.
                int val;
                // Needs at least one character after the letter: "d10" selects 10, while "d" alone
                // or null selects 1.
                if (value != null && value.Length > 1 && int.TryParse(value.Substring(1), out val))
                    cbFormat.SelectedItem = val;
                else
                    cbFormat.SelectedItem = 1;
            }
        }

        public OrderNumberType OrderNumberType
        {
            // Index -1 (no selection) maps to GlobalOrderNumber, the first entry.
            get { return cbType.SelectedIndex >= 0 ? _types[cbType.SelectedIndex] : OrderNumberType.GlobalOrderNumber; }
            // A value missing from _types gives IndexOf -1, which Math.Max lifts to 0, so the
            // first type is shown.
            set { cbType.SelectedIndex = Math.Max(0, Array.IndexOf(_types, value)); }
        }

        public OrderNumberNumericArrayType NumericArrayType
        {
            get { return cbNumericArrayType.SelectedIndex >= 0 ? _arrayTypes[cbNumericArrayType.SelectedIndex] : OrderNumberNumericArrayType.None; }
            set
            {
                // An unknown value likewise falls back to index 0, None.
                cbNumericArrayType.SelectedIndex = Math.Max(0, Array.IndexOf(_arrayTypes, value));
                // Brings the day and month fields in line with the new choice.
                updateOwnDate();
            }
        }

        /// <summary>
        /// The restart of the numeric series can be chosen (only numbering for a period restarts).
        /// </summary>
        public bool NumericArrayTypeEnabled
        {
            get { return cbNumericArrayType.Enabled; }
            set
            {
                // Label and list switch together; updateOwnDate then disables the day and month
                // fields whenever the list is off, even with OwnDate selected.
                lblNumericArrayType.Enabled = cbNumericArrayType.Enabled = value;
                updateOwnDate();
            }
        }

        public int OwnDateDay
        {
            get { return (int)numOwnDay.Value; }
            // Clamps into the spinner's 1–31 range instead of letting NumericUpDown reject the
            // value: 0 becomes 1, 40 becomes 31.
            set { numOwnDay.Value = Math.Min(numOwnDay.Maximum, Math.Max(numOwnDay.Minimum, value)); }
        }

        public int OwnDateMonth
        {
            get { return (int)numOwnMonth.Value; }
            // Same clamping for 1–12: 13 becomes 12, -2 becomes 1.
            set { numOwnMonth.Value = Math.Min(numOwnMonth.Maximum, Math.Max(numOwnMonth.Minimum, value)); }
        }

        /// <summary>
        /// Day and month of the restart can be entered only for an own restart date.
        /// </summary>
        private void updateOwnDate()
        {
            // Both conditions are needed: OwnDate selected on a disabled list still leaves the
            // fields off.
            bool own = cbNumericArrayType.Enabled && NumericArrayType == OrderNumberNumericArrayType.OwnDate;
            lblOwnDay.Enabled = numOwnDay.Enabled = lblOwnMonth.Enabled = numOwnMonth.Enabled = own;
        }

        private void control_ValueChanged(object sender, EventArgs e)
        {
            // Only the restart list affects the own-date fields; every control still reports the
            // change below.
            if (sender == cbNumericArrayType)
                updateOwnDate();
            DoDataChanged();
        }
    }
}

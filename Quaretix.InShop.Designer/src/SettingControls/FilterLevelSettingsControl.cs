/*
 * Builds the settings panel for one filter node: a label, a drop-down with the four logical
 * operators and a delete button, with captions from the language manager by numeric text id. User
 * actions surface only as OnOperatorChanged and OnDeleteOperator. The owner shows the node's
 * current operator through SelectedOperator, and the settingOperator guard keeps that assignment
 * from being reported back as a user change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.UserFilters;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.SettingControls
{
    /// <summary>
    /// Nastaveni uzlu filtru v konstruktoru filtru: logicky operator uzlu a odstraneni uzlu.
    /// </summary>
    public class FilterLevelSettingsControl : UserControl
    {
        private readonly DesignerInfrastructure infrastructure;
        private readonly Label lblOperator;
        private readonly ComboBox cbOperator;
        private readonly Button btnDeleteOperator;
        /// <summary>
        /// True only while the SelectedOperator setter runs. The SelectedIndexChanged handler
        /// checks it to tell a selection made by code from one made by the user.
        /// </summary>
        private bool settingOperator;

        /// <summary>
        /// Uzivatel vybral jiny operator
        /// </summary>
        public event EventHandler OnOperatorChanged;
        /// <summary>
        /// Uzivatel chce uzel odstranit
        /// </summary>
        public event EventHandler OnDeleteOperator;

        public FilterLevelSettingsControl(DesignerInfrastructure infrastructure)
        {
            this.infrastructure = infrastructure;
            lblOperator = new Label { Text = infrastructure.LanguageManager.GetString(1759), AutoSize = true, Location = new Point(8, 11) };
            cbOperator = new ComboBox { Location = new Point(8, 28), Width = 250, DropDownStyle = ComboBoxStyle.DropDownList, FormattingEnabled = true };
            // The items are the enum values themselves, so SelectedItem yields the operator
            // directly and the setter can match it by value.
            cbOperator.Items.AddRange(new object[] { EnumLogicalOperator.And, EnumLogicalOperator.Nand, EnumLogicalOperator.Or, EnumLogicalOperator.Nor });
            // Formatting changes only the displayed text to the friendly name. The stored item
            // stays the enum value.
            cbOperator.Format += delegate(object sender, ListControlConvertEventArgs e)
            {
                if (e.ListItem is EnumLogicalOperator)
                    e.Value = FilterManager.GetLogicalOperatorFriendlyName((EnumLogicalOperator)e.ListItem, this.infrastructure);
            };
            cbOperator.SelectedIndexChanged += delegate(object sender, EventArgs e)
            {
                if (!settingOperator && OnOperatorChanged != null)
                    OnOperatorChanged(this, e);
            };
            btnDeleteOperator = new Button { Text = infrastructure.LanguageManager.GetString(1760), Location = new Point(266, 26), AutoSize = true };
            btnDeleteOperator.Click += delegate(object sender, EventArgs e)
            {
                if (OnDeleteOperator != null)
                    OnDeleteOperator(this, e);
            };
            BackColor = Color.Transparent;
            Controls.AddRange(new Control[] { lblOperator, cbOperator, btnDeleteOperator });
            ThemeColorManager.ThemeForm(this);
        }

        /// <summary>
        /// Operator uzlu; nastaveni z kodu nevyvola OnOperatorChanged
        /// </summary>
        public EnumLogicalOperator SelectedOperator
        {
            // The cast unboxes the selected item, so an operator must have been set through the
            // setter before this is read.
            get { return (EnumLogicalOperator)cbOperator.SelectedItem; }
            set
            {
                // The flag is raised before the assignment and cleared in finally. Even if the
                // assignment throws, later user changes still raise OnOperatorChanged.
                settingOperator = true;
                try
                {
                    cbOperator.SelectedItem = value;
                }
                finally
                {
                    settingOperator = false;
                }
            }
        }
    }
}

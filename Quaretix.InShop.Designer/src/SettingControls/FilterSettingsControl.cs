/*
 * Builds the filter-level settings panel: a name text box that accepts up to 100 typed characters
 * and a button that asks to clear all conditions, with captions from the language manager. Typing
 * raises OnFilterNameChanged and the button raises OnClearFilter. The owner writes the stored name
 * through FilterName, whose settingName guard keeps that assignment from being reported as a user
 * edit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.SettingControls
{
    /// <summary>
    /// Nastaveni filtru v konstruktoru filtru: nazev filtru a tlacitko pro smazani vsech podminek.
    /// </summary>
    public class FilterSettingsControl : UserControl
    {
        private readonly Label lblFilterName;
        private readonly TextBox txFilterName;
        private readonly Button btnClearFilter;
        /// <summary>
        /// True only inside the FilterName setter. While it is set, the TextChanged handler raises
        /// nothing.
        /// </summary>
        private bool settingName;

        /// <summary>
        /// Uzivatel zmenil nazev filtru
        /// </summary>
        public event EventHandler OnFilterNameChanged;
        /// <summary>
        /// Uzivatel chce smazat vsechny podminky filtru
        /// </summary>
        public event EventHandler OnClearFilter;

        public FilterSettingsControl(DesignerInfrastructure infrastructure)
        {
            lblFilterName = new Label { Text = infrastructure.LanguageManager.GetString(1758), AutoSize = true, Location = new Point(8, 11) };
            txFilterName = new TextBox { Location = new Point(8, 28), Width = 250, MaxLength = 100 };
            btnClearFilter = new Button { Text = infrastructure.LanguageManager.GetString(1761), Location = new Point(266, 26), AutoSize = true };
            // TextChanged fires on every edit, so a listener receives one event per character
            // typed or deleted.
            txFilterName.TextChanged += delegate(object sender, EventArgs e)
            {
                if (!settingName && OnFilterNameChanged != null)
                    OnFilterNameChanged(this, e);
            };
            btnClearFilter.Click += delegate(object sender, EventArgs e)
            {
                if (OnClearFilter != null)
                    OnClearFilter(this, e);
            };
            BackColor = Color.Transparent;
            Controls.AddRange(new Control[] { lblFilterName, txFilterName, btnClearFilter });
            ThemeColorManager.ThemeForm(this);
        }

        /// <summary>
        /// Nazev filtru; nastaveni z kodu nevyvola OnFilterNameChanged
        /// </summary>
        public string FilterName
        {
            get { return txFilterName.Text; }
            set
            {
                // The flag is set before the assignment and cleared in finally, so a throwing
                // assignment cannot leave the event muted for later typing.
                settingName = true;
                try
                {
                    txFilterName.Text = value;
                }
                finally
                {
                    settingName = false;
                }
            }
        }
    }
}

/*
 * Edits a category condition value with a read-only text box and a button that opens the
 * categories module's selector. The control keeps two pieces of state, the chosen Level and its
 * unique ID, and GetValue returns only the ID. SetValue keeps the shown name while the ID still
 * matches the remembered Level and otherwise shows the bare ID.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.SettingControls.ValuesControls
{
    /// <summary>
    /// Vyber kategorie (Level) dialogem modulu kategorii ("Categories", "GetCategorySelect");
    /// hodnotou podminky je jednoznacny identifikator kategorie. Bez modulu kategorii tlacitko
    /// vyberu nic nenabidne.
    /// </summary>
    public class CategoryControl : ValueControlBase
    {
        private readonly TextBox txCategory = new TextBox();
        private readonly Button btnSelect = new Button();
        private Level level;
        private string value;

        public CategoryControl()
        {
            txCategory.ReadOnly = true;
            SetEditor(txCategory);
            btnSelect.Text = "...";
            btnSelect.Width = 28;
            btnSelect.Dock = DockStyle.Right;
            btnSelect.Click += btnSelect_Click;
            Controls.Add(btnSelect);
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            ICategorySelector selector = (ICategorySelector)Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Categories", "GetCategorySelect");
            if (selector == null)
                return;
            // The remembered level is passed as the preselection. A null result, as from a
            // cancelled dialog, changes nothing.
            Level selected = selector.ShowDialog(FindForm(), level, null);
            if (selected != null)
            {
                level = selected;
                // Level, ID and text are all updated before RaiseDataChanged, so a listener that
                // reads the value sees the new ID.
                value = selected.UniqueID;
                txCategory.Text = selected.Name;
                RaiseDataChanged(this, EventArgs.Empty);
            }
        }

        protected override object GetValue()
        {
            return value;
        }

        protected override void SetValue(object value)
        {
            this.value = value as string;
            // For example, after a level is picked in the dialog, setting its same ID keeps the
            // level name on screen. Setting a different ID, or any ID while no level is known,
            // drops the level and shows the raw ID. A value that is not a string becomes null
            // through the as cast.
            if (level == null || level.UniqueID != this.value)
            {
                level = null;
                txCategory.Text = this.value;
            }
        }
    }
}

/*
 * Edits a list of code-value pairs in a two-column grid. Assigning CodesTable fills the grid and
 * clears Cancelled, and reading it builds a new list from the grid rows. Pressing Escape outside
 * cell editing sets Cancelled and closes the PKPopup that hosts the control.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard
{
    public partial class CodeTableControl : UserControl
    {
        public CodeTableControl()
        {
            InitializeComponent();
        }

        public List<KeyValuePair<string, string>> CodesTable
        {
            get
            {
                return acceptTable();
            }
            set
            {
                showTable(value);
            }
        }

        private void showTable(List<KeyValuePair<string, string>> table)
        {
            Cancelled = false;
            dgView.Rows.Clear();

            // A null or empty list leaves an empty grid, which reads back as an empty list, not
            // null.
            if (table == null || table.Count == 0) return;

            // All rows are created in one call and then filled by index, so row i holds table[i].
            dgView.Rows.Add(table.Count);

            for (int i = 0; i < table.Count; i++)
            {
                KeyValuePair<string, string> pair = table[i];
                dgView.Rows[i].Cells[0].Value = pair.Key;
                dgView.Rows[i].Cells[1].Value = pair.Value;
            }
        }

        private List<KeyValuePair<string, string>> acceptTable()
        {
            List<KeyValuePair<string, string>> table = new List<KeyValuePair<string, string>>();

            for (int i = 0; i < dgView.Rows.Count; i++)
            {
                // Rows with either cell null are skipped, such as an untouched new row. A code
                // that is an empty string is skipped too, while an empty value is kept. For
                // example, rows (A,1), ("",2) and (B,null) give only (A,1).
                if (dgView.Rows[i].Cells[0].Value != null && dgView.Rows[i].Cells[1].Value != null)
                {
                    string code = dgView.Rows[i].Cells[0].Value.ToString();
                    string val = dgView.Rows[i].Cells[1].Value.ToString();
                    if (!String.IsNullOrEmpty(code))
                    {
                        KeyValuePair<string, string> pair = new KeyValuePair<string, string>(code, val);
                        table.Add(pair);
                    }
                }
            }

            return table;
        }

        private void dgView_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void dgView_KeyUp(object sender, KeyEventArgs e)
        {
            // While a cell is in edit mode, Escape only ends the edit; the table is cancelled only
            // when no edit is active.
            if (e.KeyCode == Keys.Escape && (dgView.CurrentCell == null || !dgView.CurrentCell.IsInEditMode))
            {
                Cancelled = true;
                if (this.Parent is PKPopup)
                {
                    (this.Parent as PKPopup).Close();
                }
            }
        }

        public bool Cancelled { get; set; }
    }
}

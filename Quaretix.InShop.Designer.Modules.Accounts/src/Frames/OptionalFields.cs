/*
 * Edits the optional fields of an account's subject in a grid whose rows carry the matching
 * SubjectOptionalField in Tag. Setting Account refills the grid under the _filling flag. Cell
 * edits then create or update fields, and deleting a row removes its field, each raising
 * OnChanged. A row whose Tag is still null is a new row that is not yet stored, and it stays so
 * until its name is filled in.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules.Frames
{
    /// <summary>
    /// Editor of the optional fields of an account's subject (the extra data the shop's registration form
    /// asks for): one row per field, name and value. Edits go straight to the subject's fields, which are
    /// saved with the account; OnChanged tells the editor.
    /// </summary>
    public class OptionalFields : UserControl
    {
        private readonly DesignerInfrastructure _infrastructure;
        private readonly DataGridView _grid = new DataGridView();
        private Account _account;
        /// <summary>
        /// True while Account fills the grid, so the cell changes the fill causes are not taken as
        /// user edits.
        /// </summary>
        private bool _filling;

        public event EventHandler OnChanged;

        public OptionalFields(DesignerInfrastructure infrastructure)
        {
            _infrastructure = infrastructure;
            _grid.Dock = DockStyle.Fill;
            _grid.AllowUserToAddRows = true;
            _grid.AllowUserToDeleteRows = true;
            _grid.RowHeadersVisible = false;
            _grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _grid.Columns.Add("colName", text("Name", "Název"));
            _grid.Columns.Add("colValue", text("Value", "Hodnota"));
            _grid.CellValueChanged += grid_CellValueChanged;
            _grid.UserDeletingRow += grid_UserDeletingRow;
            Controls.Add(_grid);
        }

        /// <summary>
        /// The account whose fields are shown; setting it fills the grid.
        /// </summary>
        public Account Account
        {
            get { return _account; }
            set
            {
                _account = value;
                _filling = true;
                try
                {
                    _grid.Rows.Clear();
                    if (_account != null && _account.Subject != null)
                        for (int i = 0; i < _account.Subject.OptionalFields.Count; i++)
                        {
                            SubjectOptionalField optionalField = _account.Subject.OptionalFields[i];
                            int row = _grid.Rows.Add(optionalField.Name, optionalField.Value);
                            // The Tag links the row to its field; edits and deletion find the
                            // field through it, never through the row index.
                            _grid.Rows[row].Tag = optionalField;
                        }
                }
                finally
                {
                    _filling = false;
                }
            }
        }

        private void grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (_filling || _account == null || e.RowIndex < 0)
                return;
            DataGridViewRow row = _grid.Rows[e.RowIndex];
            // Convert.ToString turns a null cell into an empty string, so an untouched name cell
            // gives a length of 0 after Trim.
            string name = Convert.ToString(row.Cells[0].Value).Trim();
            string value = Convert.ToString(row.Cells[1].Value);
            SubjectOptionalField field = row.Tag as SubjectOptionalField;
            if (field == null)
            {
                // a new field needs its name first
                if (name.Length == 0)
                    return;
                // A value typed before the name is not lost: once the name is entered, this branch
                // reads both cells and adds the field with both. A missing subject is created
                // first.
                if (_account.Subject == null)
                    _account.CreateNewSubject();
                // Storing the returned field in Tag makes later edits of this row update that
                // field instead of adding another one.
                row.Tag = _account.Subject.AddOptionalField(name, value);
            }
            else
            {
                // PrepareForUpdate is called before any property changes, on every edit of an
                // existing field.
                field.PrepareForUpdate();
                // Clearing the name keeps the previous name, while clearing the value stores an
                // empty value.
                if (name.Length > 0)
                    field.Name = name;
                field.Value = value;
            }
            changed();
        }

        private void grid_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // A row without a field in Tag, such as a new row that never got a name, is deleted
            // from the grid without touching the subject or raising OnChanged.
            SubjectOptionalField field = e.Row.Tag as SubjectOptionalField;
            if (field == null || _account == null || _account.Subject == null)
                return;
            SubjectOptionalFieldCollection fields = _account.Subject.OptionalFields;
            // Fields are matched by reference, and only the first match is removed.
            for (int i = 0; i < fields.Count; i++)
                if (fields[i] == field)
                {
                    fields.Remove(i);
                    break;
                }
            changed();
        }

        private void changed()
        {
            if (OnChanged != null)
                OnChanged(this, EventArgs.Empty);
        }

        private string text(string key, string defaultText)
        {
            string value = _infrastructure != null && _infrastructure.LanguageManager != null ? _infrastructure.LanguageManager.GetString(this, key) : null;
            return string.IsNullOrEmpty(value) ? defaultText : value;
        }
    }
}

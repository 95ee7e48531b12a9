/*
 * Shows the optional fields of an account's subject as a read-only name/value list. The list is
 * rebuilt from scratch on every ShowOptionalFields call, and a null account or subject leaves it
 * empty.
 */
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules.Frames
{
    /// <summary>
    /// The optional fields of an account's subject in the account list's detail, read only: name and value.
    /// </summary>
    public class OptionalFieldsView : UserControl
    {
        private readonly ListView _list = new ListView();

        public OptionalFieldsView(DesignerInfrastructure infrastructure)
        {
            // The column headers fall back to Czech texts when no infrastructure or language
            // manager is given, or when the text is empty.
            string name = infrastructure != null && infrastructure.LanguageManager != null ? infrastructure.LanguageManager.GetString(this, "Name") : null;
            string value = infrastructure != null && infrastructure.LanguageManager != null ? infrastructure.LanguageManager.GetString(this, "Value") : null;
            _list.Dock = DockStyle.Fill;
            _list.View = View.Details;
            _list.FullRowSelect = true;
            _list.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            _list.Columns.Add(string.IsNullOrEmpty(name) ? "Název" : name, 150);
            _list.Columns.Add(string.IsNullOrEmpty(value) ? "Hodnota" : value, 250);
            Controls.Add(_list);
        }

        public void ShowOptionalFields(Account account)
        {
            // BeginUpdate suspends redrawing while the items are rebuilt; the finally block always
            // resumes it, even if reading a field throws.
            _list.BeginUpdate();
            try
            {
                _list.Items.Clear();
                if (account != null && account.Subject != null)
                    for (int i = 0; i < account.Subject.OptionalFields.Count; i++)
                        _list.Items.Add(new ListViewItem(new string[] { account.Subject.OptionalFields[i].Name, account.Subject.OptionalFields[i].Value }));
            }
            finally
            {
                _list.EndUpdate();
            }
        }
    }
}

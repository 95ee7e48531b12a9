/*
 * Read-only grid form listing transfer records, one row per record across six columns. After
 * filling the grid, the form is localised through the infrastructure's language manager, keyed by
 * the Localisation attribute.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary
{
    /// <summary>
    /// Zaznamy prenosu z protokolu konektoru (napr. ty, ktere skoncily chybou): tabulka, nazev, ID obchodu a ucetniho
    /// programu, stav a zprava.
    /// </summary>
    [Localisation(ControlName = "DCMLTransferRecordsViewForm", TableName = "ESTextTable")]
    public class TransferRecordsViewForm : Form
    {
        public TransferRecordsViewForm(List<TransferRecord> records, DesignerInfrastructure infrastructure)
        {
            Width = 700;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;
            // Read-only with no new-row line, so the grid only displays the given records. Fill
            // mode spreads the six columns across the form's width.
            DataGridView grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            grid.Columns.Add("Table", "Table");
            grid.Columns.Add("Name", "Name");
            grid.Columns.Add("InShopID", "InShop ID");
            grid.Columns.Add("ExternalID", "ES ID");
            grid.Columns.Add("State", "State");
            grid.Columns.Add("Message", "Message");
            // Cell values follow the column order above, and TransferState is shown as its string
            // form. An empty list gives an empty grid; a null list throws at the foreach.
            foreach (TransferRecord record in records)
                grid.Rows.Add(record.Table, record.Name, record.InShopID, record.ExternalID, record.TransferState.ToString(), record.Message);
            Controls.Add(grid);
            // Runs after the grid is added, so the whole control tree exists when it is localised.
            infrastructure.LanguageManager.LocalizeControl(this);
        }
    }
}

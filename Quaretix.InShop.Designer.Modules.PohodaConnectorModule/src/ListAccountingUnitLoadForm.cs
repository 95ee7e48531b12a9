/*
 * When the dialog first appears, it finds the accounting units under the program path from the
 * connector settings and writes them to the given list file. It then shows either the number
 * loaded or the error message. The caller gets no result: the outcome shows only in the label and
 * in the file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.DataExchange.DataConnectors.Pohoda;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
    /// <summary>
    /// Nacteni seznamu ucetnich jednotek z Pohody (programu v nastaveni konektoru) do souboru seznamu.
    /// </summary>
    public class ListAccountingUnitLoadForm : Form
    {
        private readonly PohodaConnectorManager connectorManager;
        private readonly string listFile;
        /// <summary>
        /// Fills the space above the bottom-docked OK button and is the only place the outcome of
        /// the load appears.
        /// </summary>
        private readonly Label lblResult = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        public ListAccountingUnitLoadForm(PohodaConnectorManager connectorManager, string listFile)
        {
            this.connectorManager = connectorManager;
            this.listFile = listFile;
            Text = "Načtení účetních jednotek";
            ClientSize = new Size(380, 120);
            StartPosition = FormStartPosition.CenterParent;
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(lblResult);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        /// <summary>
        /// Runs after the form is first shown, so the window is already visible while the search
        /// and the write block the UI thread.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // No failure escapes this method; a search or write error becomes the label text. If
            // the search succeeds but the write fails, the count is never shown.
            try
            {
                List<PohodaAccountingUnit> units = PohodaAccountingUnitHelper.Find(connectorManager.Settings.AppPath);
                PohodaAccountingUnitHelper.Serialize(units, listFile);
                lblResult.Text = string.Format("Načteno účetních jednotek: {0}", units.Count);
            }
            catch (Exception ex)
            {
                lblResult.Text = ex.Message;
            }
        }
    }
}

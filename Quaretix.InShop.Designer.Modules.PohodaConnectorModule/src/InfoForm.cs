/*
 * Shows a fixed notice of what the connection needs before import, with an OK button and an
 * opt-out box. The opt-out is acted on only when the form closes. If the box is checked, the
 * connector settings turn off ShowInfoForm and are saved, and then the SQL configuration is told
 * to apply the changes, in that order.
 */
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.DataExchange.DataConnectors.Pohoda;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
    /// <summary>
    /// Upozorneni pri otevreni modulu: co propojeni s Pohodou potrebuje; zaskrtnutim se uz nezobrazi
    /// (Settings.ShowInfoForm).
    /// </summary>
    public class InfoForm : Form
    {
        public InfoForm(PohodaConnectorManager connectorManager)
        {
            Text = "Propojení s Pohodou";
            ClientSize = new Size(420, 170);
            StartPosition = FormStartPosition.CenterParent;
            Label info = new Label
            {
                Text = "Propojení potřebuje Pohodu s povolenou XML komunikací, vybranou účetní jednotku s uživatelem a heslem a domácí měnu. Před importem nastavte mapování DPH, měn a ceníků.",
                Location = new Point(10, 10),
                Size = new Size(400, 90)
            };
            CheckBox dontShow = new CheckBox { Text = "Příště nezobrazovat", Location = new Point(10, 105), AutoSize = true };
            Button ok = new Button { Text = "OK", Location = new Point(335, 135), DialogResult = DialogResult.OK };
            Controls.Add(info);
            Controls.Add(dontShow);
            Controls.Add(ok);
            // Enter acts as OK, and OK's DialogResult closes the form when it is shown modally.
            AcceptButton = ok;
            FormClosed += (s, e) =>
            {
                // Runs however the form was closed, so closing by the title bar also stores the
                // choice.
                if (dontShow.Checked)
                {
                    connectorManager.Settings.ShowInfoForm = false;
                    connectorManager.Settings.Save();
                    connectorManager.Infrastructure.SQLConfig.ApplyChanges();
                }
            };
        }
    }
}

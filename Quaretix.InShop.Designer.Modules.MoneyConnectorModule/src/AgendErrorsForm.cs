/*
 * Shows a list of error texts in a modal dialog with a single OK button. A caller fills it through
 * SetErrors and then shows it. The list scrolls sideways, so long messages can still be read in
 * full.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
    /// <summary>
    /// Chyby, ktere ctecka Money hlasila pri nacitani agend.
    /// </summary>
    public class AgendErrorsForm : Form
    {
        private readonly ListBox lbErrors = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };

        public AgendErrorsForm()
        {
            Text = "Chyby agend Money S3";
            ClientSize = new Size(520, 260);
            StartPosition = FormStartPosition.CenterParent;
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            // The list is added before the button. Docked controls are laid out starting from the
            // last one added, so the OK button takes the bottom edge first and the list fills what
            // remains.
            Controls.Add(lbErrors);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public void SetErrors(List<string> errors)
        {
            // The list is cleared first, so calling this again replaces the shown errors instead
            // of appending to them. A null list throws in the foreach.
            lbErrors.Items.Clear();
            foreach (string error in errors)
                lbErrors.Items.Add(error);
        }
    }
}

using System.Collections.Generic;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Dialog editing the colour variables of a colour schema (ColorVariablesEdit) on a copy of them: OK hands the
    /// edited variables back in Variables, Cancel leaves the given ones as they were.
    /// </summary>
    public class ColorVariablesForm : Form
    {
        private readonly ColorVariablesEdit colorVariablesEdit;
        private readonly Button btnOK;
        private readonly Button btnCancel;
        private List<DerivedNamedColor> variables;

        public ColorVariablesForm()
        {
            Text = "Barevné proměnné";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(620, 420);

            colorVariablesEdit = new ColorVariablesEdit();
            colorVariablesEdit.Dock = DockStyle.Fill;

            Panel buttons = new Panel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 40;
            btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnOK.SetBounds(ClientSize.Width - 170, 8, 75, 24);
            btnCancel = new Button();
            btnCancel.Text = "Storno";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCancel.SetBounds(ClientSize.Width - 88, 8, 75, 24);
            buttons.Controls.Add(btnOK);
            buttons.Controls.Add(btnCancel);

            Controls.Add(colorVariablesEdit);
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// The variables: set before ShowDialog (they are edited as copies), read after OK.
        /// </summary>
        public List<DerivedNamedColor> Variables
        {
            get { return DialogResult == DialogResult.OK ? colorVariablesEdit.Colors : variables; }
            set
            {
                variables = value;
                List<DerivedNamedColor> copies = new List<DerivedNamedColor>();
                if (value != null)
                    foreach (DerivedNamedColor color in value)
                        copies.Add(new DerivedNamedColor(color.UID, color.CustomName, color.getDerivedCssSource(), copies));
                colorVariablesEdit.Colors = copies;
            }
        }
    }
}

/*
 * Abstract base for dialogs that apply one points change to several accounts. A subclass supplies
 * Change for a single account, usually through Connector. The base builds a fixed layout, and on
 * OK it calls Change for each ID with the same points and remark, collecting the refusals. Enter
 * triggers OK and Esc cancels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LoyaltyConnector.LoyaltyService;

namespace Quaretix.InShop.Designer.Modules.Loyalty
{
    /// <summary>
    /// Dialog of a points change for several customers' accounts: points and a remark; OK makes the change on each
    /// account and lists the accounts the service refused (the dialog then stays open).
    /// </summary>
    public abstract class PointsDialog : Form
    {
        /// <summary>
        /// The accounts to change, in call order; an empty array makes OK close the dialog at once
        /// without any call.
        /// </summary>
        private readonly string[] _uniqueIDs;
        /// <summary>
        /// Exposed so that subclasses can reach the service inside Change.
        /// </summary>
        protected readonly LoyaltyConnector Connector;
        private readonly NumericUpDown numPoints = new NumericUpDown();
        private readonly TextBox tbRemark = new TextBox();
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();

        protected PointsDialog(string[] uniqueIDs, LoyaltyConnector connector, string caption)
        {
            _uniqueIDs = uniqueIDs;
            Connector = connector;
            Text = caption;
            Font = new Font("Tahoma", 8.25f);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(340, 150);

            Label lblPoints = new Label { Text = "Body", Location = new Point(12, 15), AutoSize = true };
            numPoints.Name = "numPoints";
            numPoints.Location = new Point(110, 12);
            numPoints.Width = 120;
            // Two decimals within plus or minus 1,000,000; negative values reach Change unchanged.
            numPoints.DecimalPlaces = 2;
            numPoints.Minimum = -1000000;
            numPoints.Maximum = 1000000;
            Label lblRemark = new Label { Text = "Poznámka", Location = new Point(12, 45), AutoSize = true };
            tbRemark.Name = "tbRemark";
            tbRemark.Location = new Point(110, 42);
            tbRemark.Width = 218;
            btnOK.Name = "btnOK";
            btnOK.Text = "OK";
            btnOK.Location = new Point(172, 112);
            btnOK.Click += btnOK_Click;
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Storno";
            // Cancel closes the dialog through DialogResult alone, with no handler.
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(253, 112);
            Controls.AddRange(new Control[] { lblPoints, numPoints, lblRemark, tbRemark, btnOK, btnCancel });
            // Enter clicks OK, but OK has no DialogResult of its own, so the dialog closes only
            // when btnOK_Click sets one.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// The change on one account.
        /// </summary>
        protected abstract LoyaltyAccountRequestResult Change(string uniqueID, double points, string remark);

        private void btnOK_Click(object sender, EventArgs e)
        {
            List<string> refused = new List<string>();
            foreach (string uniqueID in _uniqueIDs)
            {
                // Every account is tried even after a refusal; an exception thrown by Change ends
                // the loop and the handler.
                LoyaltyAccountRequestResult result = Change(uniqueID, (double)numPoints.Value, tbRemark.Text);
                if (!result.Result)
                    refused.Add(uniqueID + ": " + result.Error);
            }
            // The dialog closes with OK only when no account was refused.
            if (refused.Count == 0)
            {
                DialogResult = DialogResult.OK;
                return;
            }
            // One line for each refused account, in the form "ID: error"; DialogResult stays
            // unset, so the dialog remains open.
            MessageBox.Show(string.Join(Environment.NewLine, refused.ToArray()), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}

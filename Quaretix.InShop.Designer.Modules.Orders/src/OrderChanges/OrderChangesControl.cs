/*
 * A bar with a message and two buttons that only raises events. Commit raises OnCommitted and
 * Discard raises OnStateChanged, each with this control as sender. The bar changes no state and
 * does not hide itself; the subscriber decides what follows.
 */
using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Orders.OrderChanges
{
    /// <summary>
    /// Bar above the order editor's tabs while the order's content is being changed: Commit (OnCommitted) takes
    /// the changes, Discard ends the change (OnStateChanged).
    /// </summary>
    public class OrderChangesControl : UserControl
    {
        private readonly Label lblMessage = new Label();
        private readonly Button btnCommit = new Button();
        private readonly Button btnDiscard = new Button();

        public event EventHandler OnCommitted;
        public event EventHandler OnStateChanged;

        public OrderChangesControl()
        {
            lblMessage.Dock = DockStyle.Fill;
            lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblMessage.Text = "Objednávka se mění.";
            btnCommit.Name = "btnCommit";
            btnCommit.Text = "Potvrdit změny";
            btnCommit.Dock = DockStyle.Right;
            btnCommit.Width = 120;
            // Nothing is raised when no handler is attached.
            btnCommit.Click += (sender, e) => { if (OnCommitted != null) OnCommitted(this, EventArgs.Empty); };
            btnDiscard.Name = "btnDiscard";
            btnDiscard.Text = "Zrušit změny";
            btnDiscard.Dock = DockStyle.Right;
            btnDiscard.Width = 120;
            btnDiscard.Click += (sender, e) => { if (OnStateChanged != null) OnStateChanged(this, EventArgs.Empty); };
            // Docked controls are laid out starting from the last one added. Commit therefore
            // takes the right edge, Discard sits to its left, and the label, added first, fills
            // the rest.
            Controls.Add(lblMessage);
            Controls.Add(btnDiscard);
            Controls.Add(btnCommit);
        }
    }
}

/*
 * Bordered light-yellow notice with a bold caption line above a message text. Both texts are set
 * from outside through Caption and Message.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary
{
    /// <summary>
    /// Upozorneni v panelu nastaveni konektoru: tucny nadpis a text (co v nastaveni chybi nebo je treba udelat).
    /// </summary>
    public class SetupWarning : UserControl
    {
        private readonly Label lblCaption = new Label();
        private readonly Label lblMessage = new Label();

        public SetupWarning()
        {
            BackColor = Color.LightYellow;
            BorderStyle = BorderStyle.FixedSingle;
            lblCaption.Dock = DockStyle.Top;
            lblCaption.Height = 18;
            // The bold font is derived from the control's own font at construction time.
            lblCaption.Font = new Font(Font, FontStyle.Bold);
            lblMessage.Dock = DockStyle.Fill;
            Controls.Add(lblMessage);
            // WinForms docks in reverse z-order, so the last added control is laid out first. The
            // caption is added last so it takes the top 18 px before the message fills the rest.
            Controls.Add(lblCaption);
            // 53 px leaves 35 px for the message under the 18 px caption.
            Size = new Size(500, 53);
        }

        public string Caption
        {
            get { return lblCaption.Text; }
            set { lblCaption.Text = value; }
        }

        public string Message
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value; }
        }
    }
}

/*
 * Builds the main window's status row as one StatusStrip filling a UserControl: a stretching info
 * label followed by five fixed sections. Each section is exposed as a string property that reads
 * and writes the label's Text directly. Only Info forces an immediate repaint; the other setters
 * repaint when the message loop next runs.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.StatusBar
{
    /// <summary>
    /// Stavovy radek hlavniho okna: vlevo informacni text (roztazeny), za nim prihlaseny uzivatel, obchod, datovy sklad,
    /// verze a licence, kazdy ve vlastnim oddilu.
    /// </summary>
    public class StatusBarControl : UserControl
    {
        private readonly StatusStrip statusStrip;
        private readonly ToolStripStatusLabel lblInfo;
        private readonly ToolStripStatusLabel lblUserName;
        private readonly ToolStripStatusLabel lblShopName;
        private readonly ToolStripStatusLabel lblWarehouse;
        private readonly ToolStripStatusLabel lblVersion;
        private readonly ToolStripStatusLabel lblLicence;

        /// <summary>
        /// The labels are added in one AddRange, so their left-to-right order on screen is the
        /// array order, with info first and licence last.
        /// </summary>
        public StatusBarControl()
        {
            statusStrip = new StatusStrip();
            statusStrip.Name = "statusStrip";
            statusStrip.Dock = DockStyle.Fill;
            // No resize corner is drawn at the right end of the strip.
            statusStrip.SizingGrip = false;

            lblInfo = new ToolStripStatusLabel();
            lblInfo.Name = "lblInfo";
            // Spring makes the info label take all the width the other sections leave free, so the
            // fixed sections sit to its right at their own widths.
            lblInfo.Spring = true;
            lblInfo.TextAlign = ContentAlignment.MiddleLeft;
            lblUserName = createPanel("lblUserName");
            lblShopName = createPanel("lblShopName");
            lblWarehouse = createPanel("lblWarehouse");
            lblVersion = createPanel("lblVersion");
            lblLicence = createPanel("lblLicence");
            statusStrip.Items.AddRange(new ToolStripItem[] { lblInfo, lblUserName, lblShopName, lblWarehouse, lblVersion, lblLicence });

            // the strip's own height, taken before it fills the control
            Height = statusStrip.Height;
            Controls.Add(statusStrip);
        }

        /// <summary>
        /// Each fixed section gets only a left border, which draws the divider between it and the
        /// item before it.
        /// </summary>
        private static ToolStripStatusLabel createPanel(string name)
        {
            ToolStripStatusLabel label = new ToolStripStatusLabel();
            label.Name = name;
            label.BorderSides = ToolStripStatusLabelBorderSides.Left;
            return label;
        }

        public string UserName
        {
            get { return lblUserName.Text; }
            set { lblUserName.Text = value; }
        }

        public string ShopName
        {
            get { return lblShopName.Text; }
            set { lblShopName.Text = value; }
        }

        public string Warehouse
        {
            get { return lblWarehouse.Text; }
            set { lblWarehouse.Text = value; }
        }

        public string Version
        {
            get { return lblVersion.Text; }
            set { lblVersion.Text = value; }
        }

        public string Licence
        {
            get { return lblLicence.Text; }
            set { lblLicence.Text = value; }
        }

        /// <summary>
        /// Informacni text; vykresli se hned, protoze jej hlavni okno nastavuje pred delsi praci (ukladani nastaveni).
        /// </summary>
        public string Info
        {
            get { return lblInfo.Text; }
            set
            {
                lblInfo.Text = value;
                // Refresh invalidates and repaints the strip synchronously, so the new text shows
                // even if the caller then keeps the UI thread busy before the message loop runs
                // again.
                statusStrip.Refresh();
            }
        }
    }
}

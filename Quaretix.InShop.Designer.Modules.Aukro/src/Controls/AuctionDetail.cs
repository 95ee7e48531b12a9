/*
 * Read-only summary of one auction, with four edit icons that only report clicks to the owner. The
 * constructor lays out four columns about 300 pixels apart. Each column has a 16-pixel icon at its
 * top left and its content 22 pixels to the right; NewEditIcon builds the icons and wires them all
 * to one handler. ShowAuctionInfo fills the texts on each call and uses the small formatters to
 * turn unset markers into empty text. StateText looks up state names through Infrastructure when
 * it is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.Misc.Xml;
using Quaretix.InShop.Modules.Aukro;

namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
    /// <summary>
    /// Detail of the auction selected in the auctions grid (below the grid, ModuleControl.ShowAuctionDetail): the general
    /// values, the state, the description and the product's picture, each part with its edit icon. A click on an icon
    /// raises EditProductProperty with the icon as sender; ModuleControl opens the matching edit tab by the icon's name.
    /// </summary>
    public class AuctionDetail : UserControl
    {
        private PictureBox picEditCommonProperties;
        private PictureBox picEditAuctionState;
        private PictureBox picEditDescription;
        private PictureBox picEditPicture;
        private Label lCommon;
        private Label lState;
        private TextBox txDescription;
        private PictureBox picProduct;

        /// <summary>
        /// The sender is the clicked icon, and handlers tell the parts apart by its Name, so the
        /// names passed to NewEditIcon must not change.
        /// </summary>
        public event EventHandler EditProductProperty;

        /// <summary>
        /// Optional; while it is null, StateText shows the raw text key instead of a translated
        /// name.
        /// </summary>
        public DesignerInfrastructure Infrastructure { get; set; }

        public AuctionDetail()
        {
            picEditCommonProperties = NewEditIcon("picEditCommonProperties", new Point(3, 3));
            picEditAuctionState = NewEditIcon("picEditAuctionState", new Point(3, 93));
            picEditDescription = NewEditIcon("picEditDescription", new Point(303, 3));
            picEditPicture = NewEditIcon("picEditPicture", new Point(603, 3));

            lCommon = new Label();
            lCommon.Location = new Point(25, 3);
            lCommon.Size = new Size(270, 85);
            lCommon.Name = "lCommon";
            lState = new Label();
            lState.Location = new Point(25, 93);
            lState.Size = new Size(270, 40);
            lState.Name = "lState";
            txDescription = new TextBox();
            txDescription.Multiline = true;
            txDescription.ReadOnly = true;
            txDescription.ScrollBars = ScrollBars.Vertical;
            txDescription.Location = new Point(325, 3);
            txDescription.Size = new Size(270, 130);
            txDescription.Name = "txDescription";
            picProduct = new PictureBox();
            picProduct.Location = new Point(625, 3);
            picProduct.Size = new Size(130, 130);
            picProduct.SizeMode = PictureBoxSizeMode.Zoom;
            picProduct.Name = "picProduct";

            Controls.AddRange(new Control[] { picEditCommonProperties, picEditAuctionState, picEditDescription,
                picEditPicture, lCommon, lState, txDescription, picProduct });
            Name = "AuctionDetail";
            Size = new Size(760, 140);
        }

        private PictureBox NewEditIcon(string name, Point location)
        {
            PictureBox icon = new PictureBox();
            icon.Name = name;
            icon.Location = location;
            icon.Size = new Size(16, 16);
            icon.Image = Properties.Resources.editovat_detail;
            icon.Cursor = Cursors.Hand;
            icon.Click += new EventHandler(EditIcon_Click);
            return icon;
        }

        private void EditIcon_Click(object sender, EventArgs e)
        {
            if (EditProductProperty != null)
                EditProductProperty(sender, e);
        }

        /// <summary>
        /// Shows the values of the auction; prices and dates not set stay empty.
        /// </summary>
        public void ShowAuctionInfo(Auction auction)
        {
            // Five lines: the title, the category path, the start and buy-now prices separated by
            // a slash, and the start amount. int.MinValue marks an amount that is not set and
            // gives an empty line.
            lCommon.Text = string.Format("{0}\r\n{1}\r\n{2} / {3}\r\n{4}", auction.Title, auction.CategoryPath,
                FormatPrice(auction.StartPrice), FormatPrice(auction.BuyNowPrice),
                auction.StartAmmount == int.MinValue ? string.Empty : XmlFormatter.Format(auction.StartAmmount));
            lState.Text = string.Format("{0}\r\n{1} - {2}", StateText(auction.Status), FormatDate(auction.Begin), FormatDate(auction.End));
            txDescription.Text = auction.Description;
            // The picture is only cleared here, so an image from the previous auction never stays
            // shown.
            picProduct.Image = null;
        }

        private static string FormatPrice(double price)
        {
            // int.MinValue or any negative price counts as not set. For example, 1234.5 gives
            // 1,234.50 with the current culture's separators, and -1 gives an empty string.
            return price == int.MinValue || price < 0 ? string.Empty : price.ToString("#,##0.00");
        }

        private static string FormatDate(DateTime date)
        {
            // The g format is the current culture's short date plus short time; DateTime.MinValue
            // marks a date that is not set.
            return date == DateTime.MinValue ? string.Empty : date.ToString("g");
        }

        /// <summary>
        /// Name of the auction's state from the texts of the auctions grid (AuctionsCodebook's filter buttons).
        /// </summary>
        private string StateText(int status)
        {
            string id;
            // Only three states have their own text; any other value, unknown ones included, is
            // shown as prepared.
            switch (status)
            {
                case (int)AuctionProvider.AUCTIONSTATEENUM.PUBLISHED: id = WordID.StatusPublishedTitle; break;
                case (int)AuctionProvider.AUCTIONSTATEENUM.WAITING: id = WordID.StatusWatingTitle; break;
                case (int)AuctionProvider.AUCTIONSTATEENUM.DONE: id = WordID.StatusDoneTitle; break;
                default: id = WordID.StatusPreparedTitle; break;
            }
            return Infrastructure != null ? Infrastructure.LanguageManager.GetString(id) : id;
        }
    }
}

/*
 * Shows a modal result dialog with a message, a system icon painted beside it, and buttons that
 * open a protocol viewer or list auctions. ShowForm creates the form, copies its arguments into
 * properties and then blocks in ShowDialog. The button handlers read those properties later, so
 * they must be set before the dialog opens. Paint draws a gradient background and maps
 * MessageBoxIcon to a system icon.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Quaretix.InShop;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Exchange;
using Quaretix.InShop.Modules.Aukro;

namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
    public partial class ResultForm : Form
    {
        /// <summary>
        /// Top-left corner, in client pixels, where Paint draws the icon; the designer places the
        /// label at x 72, leaving room for the icon to its left.
        /// </summary>
        private Point messageBoxIconPosition = new Point(10, 15);

        /// <summary>
        /// Create new form
        /// </summary>
        public ResultForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the buttons; it overwrites the
            // designer captions with localized ones.
            this.UpdateGui();
        }

        /// <summary>
        /// Application icon, which will be displayed
        /// </summary>
        public MessageBoxIcon MessageBoxIcon { get; set; }

        /// <summary>
        /// Shows form
        /// </summary>
        /// <param name="Caption">Title</param>
        /// <param name="Text">Message</param>
        /// <param name="ShowProtocol">Show protocol file</param>
        /// <param name="ShowAuctionsButton">Show button for not sent auctions</param>
        /// <param name="data">List of not sent auctions</param>
        /// <param name="Protocol">Protocol file</param>
        /// <param name="messageBoxIcon">Application icon, which will be displayed</param>
        /// <returns>Dialog result</returns>
        public static DialogResult ShowForm(string Caption, string Text, bool ShowProtocol, bool ShowAuctionsButton, Dictionary<string, string> data, string Protocol, MessageBoxIcon messageBoxIcon)
        {
            ResultForm f = new ResultForm();
            f.MessageBoxIcon = messageBoxIcon;
            f.Title = Caption;
            f.Message = Text;
            f.Protocol = Protocol;
            // The Auctions dictionary set below maps auction keys to messages that
            // btnSendAuctions_Click later attaches to each auction.
            f.btnSendAuctions.Visible = ShowAuctionsButton;
            f.Auctions = data;
            // Blocks until the form closes; btnClose carries DialogResult Cancel and is also the
            // AcceptButton, so both a click and Enter return Cancel.
            return f.ShowDialog();
        }

        #region Public properties

        public Dictionary<string, string> Auctions { get; set; }

        /// <summary>
        /// Protocol filename
        /// </summary>
        public string Protocol { get; set; }

        /// <summary>
        /// Form title
        /// </summary>
        public string Title
        {
            // Wraps Form.Text, the window caption.
            get { return this.Text; }
            set { this.Text = value; }
        }
        
        /// <summary>
        /// Message text
        /// </summary>
        public string Message
        {
            // The label is AutoSize, so it grows to fit the message.
            get { return this.label.Text; }
            set { this.label.Text = value; }
        }
        #endregion

        private void UpdateGui()
        {
            // Captions are looked up through the shared language manager by resource id.
            this.btnShowProtocol.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4195);
            this.btnSendAuctions.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4194);
            this.btnClose.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(74);
        }

        /// <summary>
        /// Shows protocol
        /// </summary>
        private void btnShowProtocol_Click(object sender, EventArgs e)
        {
            // The viewer is modal to this form and receives the file name stored by ShowForm,
            // passed through unchanged.
            ProtocolForm form = new ProtocolForm(InstanceInfo.Infrastructure.LanguageManager);
            form.ProtocolFile = this.Protocol;
            form.ShowDialog(this);
        }

        /// <summary>
        /// Shows auctions, which were not sent
        /// </summary>
        private void btnSendAuctions_Click(object sender, EventArgs e)
        {
            // Without a dictionary the button does nothing.
            if (Auctions != null)
            {
                Auction a;
                // A fresh collection gathers the auctions looked up below; its ManuallyFilled flag
                // is set before any item is added.
                AuctionCollection col = new AuctionCollection(InstanceInfo.Infrastructure.BusinessCore, "aukce");
                col.ManuallyFilled = true;

                foreach (string auction in this.Auctions.Keys)
                {
                    // Keys that resolve to null are skipped, so the codebook may list fewer
                    // auctions than the dictionary holds, or none.
                    a = InstanceInfo.Instance.AukroModule.GetAuction(auction);
                    if (a != null)
                    {
                        a.IsVerified = true;
                        // For example, key "A1" with value "error" yields auction A1 marked
                        // verified with VerifyMessage "error".
                        a.VerifyMessage = this.Auctions[auction];
                        col.Add(a);
                    }
                }

                AuctionsResultCodebook codebook = new AuctionsResultCodebook();
                codebook.Auctions = col;
                codebook.ShowAsModal = true;
                // Shows the filled collection modally through the shared infrastructure and
                // invoker.
                CodebookHelper.ShowCodebook(codebook, InstanceInfo.Infrastructure, InstanceInfo.Invoker);

            }
        }

        /// <summary>
        /// Draws background and icons
        /// </summary>
        private void ResultForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // An angle of 90 degrees runs the gradient top to bottom, from ControlLightLight to
            // ControlLight, across the whole client area.
            g.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(((Form)sender).ClientRectangle, System.Drawing.SystemColors.ControlLightLight, System.Drawing.SystemColors.ControlLight, 90F), ((Form)sender).ClientRectangle);

            Icon icon = null;
            if (MessageBoxIcon != System.Windows.Forms.MessageBoxIcon.None)
            {
                // Hand shares its value with Stop and Error, Asterisk with Information, and
                // Exclamation with Warning, so these four cases cover every non-None value.
                switch (this.MessageBoxIcon)
                {
                    case System.Windows.Forms.MessageBoxIcon.Hand:
                        icon = Icon.FromHandle(System.Drawing.SystemIcons.Error.Handle); //Stop
                        break;
                    case System.Windows.Forms.MessageBoxIcon.Asterisk:
                        icon = Icon.FromHandle(System.Drawing.SystemIcons.Information.Handle); //Information
                        break;
                    case System.Windows.Forms.MessageBoxIcon.Question:
                        icon = Icon.FromHandle(System.Drawing.SystemIcons.Question.Handle); //Question
                        break;
                    case System.Windows.Forms.MessageBoxIcon.Exclamation:
                        icon = Icon.FromHandle(System.Drawing.SystemIcons.Warning.Handle); //Exclamation
                        break;
                    default:
                        break;
                }
            }

            // With None, icon stays null and only the background is painted; the icon is drawn
            // after the background so it stays on top.
            if (icon != null)
                g.DrawIcon(icon, messageBoxIconPosition.X, messageBoxIconPosition.Y);
        }
    }
}

/*
 * Nine field names drive the whole control. The constructor builds one caption and one text box
 * per name in a two-column table. The Address setter reads each field by name into its box, and
 * typing writes the box back under the same name. The filling flag keeps the setter's own writes
 * from coming back as edits. ReadOnly and Compact only switch the boxes' state and visibility;
 * they change no data.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules.Orders
{
    /// <summary>
    /// An address of an order (contact, delivery, invoice) in the order editor: names, firm, street, city, post code,
    /// e-mail and phone, one box each. Typing writes the value to Address and raises DataChanged; with ReadOnly the
    /// boxes only show it. Compact leaves out the firm, e-mail and phone.
    /// </summary>
    public class OrderAddressEditControl : UserControl
    {
        /// <summary>
        /// Fields, Captions and InCompact are parallel by index and must keep the same length and
        /// order. For example, index 2 is FirmName with caption "Firma" and InCompact false.
        /// </summary>
        private static readonly string[] Fields = { "FirstName", "Surname", "FirmName", "Street", "StreetNo", "City", "ZipCode", "Email", "Phone" };
        private static readonly string[] Captions = { "Jméno", "Příjmení", "Firma", "Ulice", "Číslo", "Město", "PSČ", "E-mail", "Telefon" };
        private static readonly bool[] InCompact = { true, true, false, true, true, true, true, false, false };

        private readonly TableLayoutPanel layout = new TableLayoutPanel();
        /// <summary>
        /// Box i and label i belong to Fields[i]. box_TextChanged finds the field from the box's
        /// position in this array.
        /// </summary>
        private readonly TextBox[] boxes = new TextBox[Fields.Length];
        private readonly Label[] labels = new Label[Fields.Length];
        private Address address;
        /// <summary>
        /// True only while the Address setter writes the boxes, so box_TextChanged skips those
        /// changes.
        /// </summary>
        private bool filling;
        private bool readOnly;
        private bool compact;

        public event EventHandler<EventArgs> DataChanged;

        public OrderAddressEditControl()
        {
            layout.Dock = DockStyle.Fill;
            layout.ColumnCount = 2;
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layout.RowCount = Fields.Length;
            for (int i = 0; i < Fields.Length; i++)
            {
                labels[i] = new Label { Text = Captions[i], AutoSize = true, Anchor = AnchorStyles.Left };
                // The box name is "tb" plus the field name, for example tbCity.
                boxes[i] = new TextBox { Name = "tb" + Fields[i], Dock = DockStyle.Fill };
                boxes[i].TextChanged += box_TextChanged;
                layout.Controls.Add(labels[i], 0, i);
                layout.Controls.Add(boxes[i], 1, i);
            }
            Controls.Add(layout);
            // This sets MinimumSize to 0 by 0, so there is no minimum height until the editor sets
            // one.
            MinHeight = 0;
        }

        /// <summary>
        /// The address shown; null empties the boxes.
        /// </summary>
        public Address Address
        {
            get { return address; }
            set
            {
                address = value;
                // The flag is set before the first box changes and reset in finally. An exception
                // from GetValue therefore can't leave later typing ignored.
                filling = true;
                try
                {
                    for (int i = 0; i < Fields.Length; i++)
                        boxes[i].Text = address != null ? Convert.ToString(address.GetValue(Fields[i])) : string.Empty;
                }
                finally
                {
                    filling = false;
                }
            }
        }

        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                readOnly = value;
                foreach (TextBox box in boxes)
                    box.ReadOnly = value;
            }
        }

        public bool Compact
        {
            get { return compact; }
            set
            {
                compact = value;
                for (int i = 0; i < Fields.Length; i++)
                    labels[i].Visible = boxes[i].Visible = !value || InCompact[i];
            }
        }

        /// <summary>
        /// The least height the editor's layout gives the control.
        /// </summary>
        public int MinHeight
        {
            get { return MinimumSize.Height; }
            set { MinimumSize = new Size(0, value); }
        }

        private void box_TextChanged(object sender, EventArgs e)
        {
            // Changes made while filling, while read-only or with no address are not written and
            // raise no DataChanged.
            if (filling || readOnly || address == null)
                return;
            // The handler is attached only to the boxes, so the sender is always found and i is a
            // valid index into Fields.
            int i = Array.IndexOf(boxes, sender);
            // The address is prepared for update before the value is set, in the same order
            // UpdateObject uses for the order.
            address.PrepareForUpdate();
            address.SetValue(Fields[i], ((TextBox)sender).Text);
            if (DataChanged != null)
                DataChanged(this, EventArgs.Empty);
        }
    }
}

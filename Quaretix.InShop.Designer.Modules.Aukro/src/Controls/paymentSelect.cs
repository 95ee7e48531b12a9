using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Modules.Aukro;

namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
    /// <summary>
    /// One delivery way of the seller's account (ProviderSettings) or of an auction (AuctionCodebookEdit): the check box
    /// with the way's name says whether it is offered, the fields hold the first price, the price of each next piece and
    /// the count of pieces in one parcel. A free way (IsFree) has the check box only. Every change is written into the
    /// way at once and reported by OnChange.
    /// </summary>
    public class paymentSelect : UserControl
    {
        private CheckBox cbEnabled;
        private CurrencyEdit eFirstPrice;
        private CurrencyEdit eNextPrice;
        private CurrencyEdit ePackingCount;

        private IAukroDeliveryWay way = null;
        private bool disableEvents = false;

        public event EventHandler OnChange;

        public paymentSelect()
        {
            cbEnabled = new CheckBox();
            eFirstPrice = new CurrencyEdit();
            eNextPrice = new CurrencyEdit();
            ePackingCount = new CurrencyEdit();
            SuspendLayout();

            cbEnabled.Location = new Point(3, 3);
            cbEnabled.Size = new Size(165, 21);
            cbEnabled.Name = "cbEnabled";
            cbEnabled.CheckedChanged += new EventHandler(cbEnabled_CheckedChanged);

            eFirstPrice.Location = new Point(171, 3);
            eFirstPrice.Size = new Size(70, 20);
            eFirstPrice.Name = "eFirstPrice";
            eNextPrice.Location = new Point(244, 3);
            eNextPrice.Size = new Size(70, 20);
            eNextPrice.Name = "eNextPrice";
            ePackingCount.Location = new Point(317, 3);
            ePackingCount.Size = new Size(50, 20);
            ePackingCount.Name = "ePackingCount";
            ePackingCount.IgnoreDecimalSeparator = true;
            ePackingCount.NumberFormat = "0";
            ePackingCount.TruncateNumberFormat = "0";
            foreach (CurrencyEdit edit in new CurrencyEdit[] { eFirstPrice, eNextPrice, ePackingCount })
                edit.OnValueChanged += new EventHandler(Value_OnValueChanged);

            Controls.Add(cbEnabled);
            Controls.Add(eFirstPrice);
            Controls.Add(eNextPrice);
            Controls.Add(ePackingCount);
            Name = "paymentSelect";
            Size = new Size(375, 27);
            ResumeLayout(false);
        }

        /// <summary>
        /// Name of the delivery way beside the check box.
        /// </summary>
        public string LabelText
        {
            get { return cbEnabled.Text; }
            set { cbEnabled.Text = value; }
        }

        /// <summary>
        /// Shows the way's values; the changes made in the row are written into this way.
        /// </summary>
        public void UpdateGuiData(IAukroDeliveryWay way)
        {
            disableEvents = true;
            try
            {
                this.way = way;
                cbEnabled.Checked = way.Enabled;
                eFirstPrice.Visible = eNextPrice.Visible = ePackingCount.Visible = !way.IsFree;
                if (!way.IsFree)
                {
                    eFirstPrice.Value = way.FirstPrice;
                    eNextPrice.Value = way.NextPrice;
                    ePackingCount.Value = way.PackingCount;
                }
                UpdateEnabled();
            }
            finally
            {
                disableEvents = false;
            }
        }

        private void UpdateEnabled()
        {
            eFirstPrice.Enabled = eNextPrice.Enabled = ePackingCount.Enabled = cbEnabled.Checked;
        }

        /// <summary>
        /// A way not offered has no prices (int.MinValue); one newly offered starts at the price in the field, or at 0.
        /// </summary>
        private void cbEnabled_CheckedChanged(object sender, EventArgs e)
        {
            UpdateEnabled();
            if (disableEvents || way == null)
                return;
            if (cbEnabled.Checked)
            {
                way.FirstPrice = way.IsFree || eFirstPrice.IsNull ? 0 : eFirstPrice.Value;
                if (!way.IsFree)
                {
                    way.NextPrice = eNextPrice.IsNull ? 0 : eNextPrice.Value;
                    way.PackingCount = ePackingCount.IsNull ? 1 : (int)ePackingCount.Value;
                }
            }
            else
            {
                way.FirstPrice = int.MinValue;
                if (!way.IsFree)
                {
                    way.NextPrice = int.MinValue;
                    way.PackingCount = int.MinValue;
                }
            }
            if (OnChange != null) OnChange(this, EventArgs.Empty);
        }

        private void Value_OnValueChanged(object sender, EventArgs e)
        {
            if (disableEvents || way == null || way.IsFree || !cbEnabled.Checked)
                return;
            way.FirstPrice = eFirstPrice.IsNull ? 0 : eFirstPrice.Value;
            way.NextPrice = eNextPrice.IsNull ? 0 : eNextPrice.Value;
            way.PackingCount = ePackingCount.IsNull ? 1 : (int)ePackingCount.Value;
            if (OnChange != null) OnChange(this, EventArgs.Empty);
        }
    }
}

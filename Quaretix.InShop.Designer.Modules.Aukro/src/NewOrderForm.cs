/*
 * Builds a manual order from a list of auction deals and sends it through AukroConnector.
 * UpdateGuiData stores the deals in _AuctionDeals, which the virtual-mode grid reads through
 * dgView_CellValueNeeded and writes through dgView_CellValuePushed. It also fills both address
 * groups from the contact of the first deal and fills the delivery list. Item, delivery and order
 * totals live in the CurrencyEdit fields, where a Value of int.MinValue is treated as no delivery
 * price. btnOK_Click checks that a delivery is selected, then Sendorder turns the deals, the
 * totals and both address groups into one CreateOrder request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Modules.Aukro;
using Quaretix.InShop.Designer.GUI.Dialogs;
using AukroService3 = Quaretix.InShop.Modules.Aukro.AukroService3;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules.Aukro
{
    public partial class NewOrderForm : Form
    {
        /// <summary>
        /// Deals shown in the grid. Row indexes are indexes into this list, and grid edits change
        /// these objects directly.
        /// </summary>
        private List<AuctionDeal> _AuctionDeals = null;
        /// <summary>
        /// Stays false until UpdateGuiData has finished loading, so CellValuePushed ignores values
        /// while the grid is being filled.
        /// </summary>
        private bool eventsEnabled = false;
        public NewOrderForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Expects a list with at least one deal, because LoadContact reads index 0; an empty list
        /// makes that access throw. Call UpdateGui before this method, because UpdateGui clears the
        /// delivery list that this method fills.
        /// </summary>
        public void UpdateGuiData(List<AuctionDeal> auctionDeals)
        {
            _AuctionDeals = auctionDeals;

            dgView.Rows.Clear();
            // In virtual mode, setting RowCount creates the rows and each cell then asks
            // dgView_CellValueNeeded for its value, so _AuctionDeals must already be assigned.
            dgView.RowCount = auctionDeals.Count;
            LoadContact();
            LoadDeliveries();
            dgView.Refresh();
            // Runs after LoadDeliveries so the order total includes the delivery price of the way
            // selected by default.
            RecalculateSums();

            eventsEnabled = true;

        }

        /// <summary>
        /// Sums the Price of every deal into eItemsPrice, then adds the delivery price unless it
        /// holds the int.MinValue marker. Example: deals priced 100 and 250 with delivery 80 give
        /// items 350 and order 430; with no delivery price the order is 350.
        /// </summary>
        private void RecalculateSums()
        {
            eItemsPrice.Value = 0.0d;
            for (int i = 0; i < _AuctionDeals.Count; i++)
            {
                eItemsPrice.Value += _AuctionDeals[i].Price;
            }
            if (eDeliveryPrice.Value == int.MinValue)
                eOrderPrice.Value = eItemsPrice.Value;
            else
                eOrderPrice.Value = eItemsPrice.Value + eDeliveryPrice.Value;
        }

        /// <summary>
        /// Fills the delivery combo with the provider's delivery ways, each paired with a number
        /// that later serves as the language string ID of its name and picks its payment group.
        /// Some entries share a number (4125 three times, 4135 twice), so they display the same
        /// name and send the same DeliveryName and PaymentName.
        /// </summary>
        private void LoadDeliveries()
        {
            cbDeliveries.Items.Clear();

            AuctionProvider provider = InstanceInfo.Instance.AuctionProvider;

            cbDeliveries.Items.Add(new AukroDeliveryInfo(provider.GeneralParcel, 4124));
            cbDeliveries.Items.Add(new AukroDeliveryInfo(provider.CommercialParcel, 4125));
            cbDeliveries.Items.Add(new AukroDeliveryInfo(provider.ValuableParcel, 4126));
            cbDeliveries.Items.Add(new AukroDeliveryInfo(provider.EMS, 4127));
            cbDeliveries.Items.Add(new AukroDeliveryInfo(provider.GeneralLetter, 4128));
            cbDeliveries.Items.Add(new AukroDeliveryInfo(provider.ValuableLetter, 4129));
            cbDeliveries.Items.Add(new AukroDeliveryInfo(provider.RecommendedParcel, 4130));
            cbDeliveries.Items.Add(new AukroDeliveryInfo(provider.EmailPayment, 4131));
            cbDeliveries.Items.Add(new AukroDeliveryInfo(provider.CourierService, 4135));
            cbDeliveries.Items.Add(new AukroDeliveryInfo(provider.ShipmentAbroad, 4133));
            cbDeliveries.Items.Add(new AukroDeliveryInfo(provider.AukroPoint, 4125));
            cbDeliveries.Items.Add(new AukroDeliveryInfo(provider.CashOnDelivery, 4134));
            cbDeliveries.Items.Add(new AukroDeliveryInfo(provider.PersonCollect, 4137));
            cbDeliveries.Items.Add(new AukroDeliveryInfo(provider.CourierCashService, 4135));
            cbDeliveries.Items.Add(new AukroDeliveryInfo(provider.AukroPointCash, 4125));

            // Selects the first way whose Enabled flag is set. If none is enabled, nothing is
            // selected and CheckOrder later refuses the order. A selection raises
            // SelectedIndexChanged, which copies that way's first price into eDeliveryPrice.
            if (cbDeliveries.SelectedItem == null)
            {
                for (int i = 0; i < cbDeliveries.Items.Count; i++)
                {
                    AukroDeliveryInfo info = cbDeliveries.Items[i] as AukroDeliveryInfo;
                    if (info.Way.Enabled)
                    {
                        cbDeliveries.SelectedItem = cbDeliveries.Items[i];
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the buyer contact of the first deal through a logged-in connector and copies it
        /// into both the delivery and the invoice groups.
        /// </summary>
        private void LoadContact()
        {
            AukroConnector connector = new AukroConnector(InstanceInfo.Infrastructure.BusinessCore, InstanceInfo.Instance.AuctionProvider);
            connector.url = AuctionsCodebook.GetShopDomain();
            connector.getLogin();
            AukroService3.MyContactList contact = connector.getContact(_AuctionDeals[0]);

            eCity.Text = contact.contactCity;
            eEmail.Text = contact.contactEmail;
            eFirstName.Text = contact.contactFirstName;
            eLastName.Text = contact.contactLastName;
            ePhone.Text = contact.contactPhone;
            ePostCode.Text = contact.contactPostcode;
            // The house number is the trimmed text after the last comma. For example, "Nová 5, 12"
            // gives index 6, number "12" and street "Nová 5". With no comma, or a comma only at
            // position 0, the whole text goes into the street field.
            int index = contact.contactStreet.LastIndexOf(",");
            if (index > 0)
            {
                eNum1.Text = contact.contactStreet.Substring(index + 1, contact.contactStreet.Length - index - 1).Trim();
                eStreet.Text = contact.contactStreet.Remove(index);
            }
            else
                eStreet.Text = contact.contactStreet;

            // The invoice address starts as a copy of the delivery address and reuses the comma
            // index found above. Sendorder joins street and number back together with ", ".
            eInvoiceCity.Text = contact.contactCity;
            eInvoiceEmail.Text = contact.contactEmail;
            eInvoiceFirstName.Text = contact.contactFirstName;
            eInvoiceLastName.Text = contact.contactLastName;
            eInvoicePhone.Text = contact.contactPhone;
            eInvoicePostCode.Text = contact.contactPostcode;
            if (index > 0)
            {
                eInvoiceNum.Text = contact.contactStreet.Substring(index + 1, contact.contactStreet.Length - index - 1).Trim();
                eInvoiceStreet.Text = contact.contactStreet.Remove(index);
            }
            else
                eInvoiceStreet.Text = contact.contactStreet;
        }

        /// <summary>
        /// Replaces the designer texts with strings from the language manager, using the same
        /// string IDs for both address groups. It ends by clearing the delivery list, so calling it
        /// after UpdateGuiData would leave no delivery to select.
        /// </summary>
        public void UpdateGui()
        {
            this.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4290_AukroCreateOrder);

            gbDealAuctions.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4291_DealAuctions);

            gbDeliveryAddress.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4302_DeliveryAddress);

            gbPrices.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4298_DeliveriesPrices);

            gbInvoiceAddress.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4303_InvoiceAddress);

            // gbPrices
            lDeliveries.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4298_DeliveriesPrices);

            lItemsPrice.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4300_ItemPrice);

            lDeliveryPrice.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4299_DeliveryPrice);

            lOrderPrice.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4301_OrderPrice);

            eFirstName.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4304_FirstName);

            eLastName.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4305_LastName);

            eNum1.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4307_StreetNumber);

            ePhone.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4309_Phone);

            eStreet.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4306_Street);

            eEmail.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4308_Email);

            eCity.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4311_City);

            ePostCode.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4310_PostCode);

            //gbInvoiceAddress
            eInvoiceFirstName.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4304_FirstName);

            eInvoiceLastName.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4305_LastName);

            eInvoiceNum.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4307_StreetNumber);

            eInvoicePhone.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4309_Phone);

            eInvoiceStreet.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4306_Street);

            eInvoiceEmail.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4308_Email);

            eInvoiceCity.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4311_City);

            eInvoicePostCode.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4310_PostCode);

            //tlačítka
            btnOK.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C163_OK);

            btnCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C164_Cancel);

            cbDeliveries.Items.Clear();
        }

        /// <summary>
        /// Supplies cell values for virtual mode: column 0 holds the provider auction ID, 1 the
        /// title, 2 the count, 3 the unit price and 4 the deal price. Rows outside the list get no
        /// value.
        /// </summary>
        private void dgView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.ColumnIndex >= 0 && e.RowIndex > -1 && e.RowIndex < _AuctionDeals.Count)
            {
                AuctionDeal auctionDeal = _AuctionDeals[e.RowIndex];

                switch (e.ColumnIndex)
                {
                    case 0:
                        e.Value = auctionDeal.Auction.IDProviderAuction;
                        break;
                    case 1:
                        e.Value = auctionDeal.Auction.Title;
                        break;
                    case 2:
                        e.Value = auctionDeal.Count;
                        break;
                    case 3:
                        e.Value = auctionDeal.UnitPrice;
                        break;
                    case 4:
                        e.Value = auctionDeal.Price;
                        break;
                }

            }
        }

        /// <summary>
        /// Builds the combo text as a prefix string plus the way's own name, both looked up by
        /// number. Numbers 4134, 4135 and 4137 get one prefix and all others another, the same
        /// split GetPaymentName uses.
        /// </summary>
        private void cbDeliveries_Format(object sender, ListControlConvertEventArgs e)
        {
            AukroDeliveryInfo info = e.ListItem as AukroDeliveryInfo;
            if (info != null)
            {
                if (info.ID == 4134 || info.ID == 4137)
                    e.Value = string.Format("{0} - {1}", InstanceInfo.Infrastructure.LanguageManager.GetString(4312), InstanceInfo.Infrastructure.LanguageManager.GetString(info.ID));
                else if (info.ID == 4135)
                    e.Value = string.Format("{0} - {1}", InstanceInfo.Infrastructure.LanguageManager.GetString(4312), InstanceInfo.Infrastructure.LanguageManager.GetString(info.ID));
                else
                    e.Value = string.Format("{0} - {1}", InstanceInfo.Infrastructure.LanguageManager.GetString(4313), InstanceInfo.Infrastructure.LanguageManager.GetString(info.ID));
            }
        }

        /// <summary>
        /// Copies the selected way's first price into eDeliveryPrice, whose value change
        /// recalculates the order total in eDeliveryPrice_OnValueChanged.
        /// </summary>
        private void cbDeliveries_SelectedIndexChanged(object sender, EventArgs e)
        {
            AukroDeliveryInfo info = cbDeliveries.SelectedItem as AukroDeliveryInfo;
            if (info != null)
            {
                eDeliveryPrice.Value = info.Way.FirstPrice;
            }
        }

        /// <summary>
        /// Pairs a delivery way with the number used as its language string ID and payment group.
        /// </summary>
        class AukroDeliveryInfo
        {
            public AukroPrefferedDeliveryWay Way { get; set; }
            public int ID { get; set; }

            public AukroDeliveryInfo(AukroPrefferedDeliveryWay Way, int ID)
            {
                this.ID = ID;
                this.Way = Way;
            }
        }

        private void eDeliveryPrice_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Applies the same order-total rule as the end of RecalculateSums, without summing the
        /// deals again.
        /// </summary>
        private void eDeliveryPrice_OnValueChanged(object sender, EventArgs e)
        {
            if (eDeliveryPrice.Value == int.MinValue)
                eOrderPrice.Value = eItemsPrice.Value;
            else
                eOrderPrice.Value = eItemsPrice.Value + eDeliveryPrice.Value;
        }

        /// <summary>
        /// The only check before sending is that some delivery is selected; the address fields may
        /// be empty.
        /// </summary>
        private bool CheckOrder()
        {
            bool result = cbDeliveries.SelectedIndex >= 0;

            return result;
        }

        /// <summary>
        /// Fills CreateOrder from the deals, the selected delivery and both address groups, then
        /// reports the service result in a dialog.
        /// </summary>
        private void Sendorder()
        {
            AukroConnector connector = new AukroConnector(InstanceInfo.Infrastructure.BusinessCore, InstanceInfo.Instance.AuctionProvider);
            connector.url = AuctionsCodebook.GetShopDomain();

            AukroService3.CreateOrder create = new AukroService3.CreateOrder();
            List<AukroService3.InputDeal> deals = new List<AukroService3.InputDeal>();
            AukroService3.InputDeal deal = null;
            // Each deal is sent with its UniqueID, count and unit price. Its Price is not sent;
            // only the totals below carry prices.
            for (int i = 0; i < _AuctionDeals.Count; i++)
            {
                deal = new AukroService3.InputDeal();
                deal.extIDDeals = _AuctionDeals[i].UniqueID;
                deal.countCommodity = _AuctionDeals[i].Count;
                deal.unitPrice = _AuctionDeals[i].UnitPrice;
                deals.Add(deal);
            }
            create.deals = deals.ToArray();
            // SelectedItem is not null here, because btnOK_Click calls this method only after
            // CheckOrder passes. The item's number is the language key for the delivery name.
            create.DeliveryName = InstanceInfo.Infrastructure.LanguageManager.GetString((cbDeliveries.SelectedItem as AukroDeliveryInfo).ID);
            // The int.MinValue marker becomes 0. For example, items of 300 with no delivery price
            // send delivery 0, items 300 and total 300.
            create.SumPriceDeliveryWithVAT = eDeliveryPrice.Value == int.MinValue ? 0 : eDeliveryPrice.Value;
            create.SumPriceItemsWithVAT = eItemsPrice.Value;
            create.SumPriceAndDeliverAndPaymentyWithVAT = eOrderPrice.Value;
            create.PaymentName = GetPaymentName((cbDeliveries.SelectedItem as AukroDeliveryInfo).ID);

            AukroService3.Adr adress = new AukroService3.Adr();
            adress.FirstName = eFirstName.Text.Trim();
            adress.Surname = eLastName.Text.Trim();
            // Street and number are joined as "street, number", the form that LoadContact splits
            // on the last comma. An empty number sends only the street.
            adress.Street = eNum1.Text.Trim().Length > 0 ? eStreet.Text.Trim() + ", " + eNum1.Text.Trim() : eStreet.Text.Trim();
            adress.City = eCity.Text.Trim();
            adress.Email = eEmail.Text.Trim();
            adress.Phone = ePhone.Text.Trim();
            adress.ZipCode = ePostCode.Text.Trim();
            create.AdrDelivery = adress;

            adress = new AukroService3.Adr();
            adress.FirstName = eInvoiceFirstName.Text.Trim();
            adress.Surname = eInvoiceLastName.Text.Trim();
            adress.Street = eInvoiceNum.Text.Trim().Length > 0 ? eInvoiceStreet.Text.Trim() + ", " + eInvoiceNum.Text.Trim() : eInvoiceStreet.Text.Trim();
            adress.City = eInvoiceCity.Text.Trim();
            adress.Email = eInvoiceEmail.Text.Trim();
            adress.Phone = eInvoicePhone.Text.Trim();
            adress.ZipCode = eInvoicePostCode.Text.Trim();
            create.AdrInvoice = adress;

            create.providerInExternalID = InstanceInfo.Instance.AuctionProvider.UniqueID;

            // A false Result puts the service's Error text into the failure message; any other
            // result shows the success message.
            AukroService3.RequestResult result = connector.createOrderManual(create);
            if (!result.Result)
            {
                StandardHTMLDialog.Show(Application.ProductName, string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4323_OrderFailed), result.Error), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
                StandardHTMLDialog.Show(Application.ProductName, InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4324_OrderSendedSuccessfully), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Numbers 4134, 4135 and 4137 map to the cash-on-delivery payment name, and every other
        /// number maps to the cash one.
        /// </summary>
        private string GetPaymentName(int ID)
        {
            string result = string.Empty;
            switch (ID)
            {
                case 4134:
                case 4135:
                case 4137:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4322_CashOnDelivery);
                    break;
                default:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4321_Cash);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Shows a warning instead of sending when no delivery is selected.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!CheckOrder())
                StandardHTMLDialog.Show(Application.ProductName, InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4316_CantSendOrder), MessageBoxButtons.OK);
            else
                Sendorder();
        }

        private void dgView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
           
        }

        private void dgView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
           
        }

        private void dgView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
        }

        /// <summary>
        /// Stores edits of the count (column 2) and the unit price (column 3) into the deal. Edits
        /// to other columns are not stored, and text that fails to parse leaves the deal unchanged.
        /// Totals are recalculated after every accepted push, including ones that stored nothing.
        /// </summary>
        private void dgView_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (eventsEnabled && _AuctionDeals != null)
            {
                if (e.RowIndex > -1 && e.RowIndex < _AuctionDeals.Count)
                {
                    switch (e.ColumnIndex)
                    {
                        case 2://Počet kusů
                        int count;
                        if (int.TryParse(e.Value.ToString(), out count)) _AuctionDeals[e.RowIndex].Count = count;
                        break;
                    case 3://Cena
                        double price;
                        // double.TryParse uses the current culture, so the comma allowed by
                        // DoubleCell_KeyPress is read as a decimal separator only where that
                        // culture uses one.
                        if (double.TryParse(e.Value.ToString(), out price)) _AuctionDeals[e.RowIndex].UnitPrice = price;
                        break;
                    }
                }
                RecalculateSums();
            }
        }

        /// <summary>
        /// The grid can reuse one editing TextBox for all text cells, so both filters are removed
        /// first. Without that, handlers would pile up and a count filter could stay on a price
        /// cell.
        /// </summary>
        private void dgView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is TextBox)
            {
                e.Control.KeyPress -= new KeyPressEventHandler(IntCell_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(DoubleCell_KeyPress);
                if (dgView.CurrentCell != null)
                    switch (dgView.CurrentCell.ColumnIndex)
                    {
                        case 2:
                            e.Control.KeyPress += new KeyPressEventHandler(IntCell_KeyPress);
                            break;
                        case 3:
                            e.Control.KeyPress += new KeyPressEventHandler(DoubleCell_KeyPress);
                            break;
                    }
            }
        }
        /// <summary>
        /// Lets only digits and backspace through, so a typed count can't be negative or
        /// fractional. Pasted text does not pass through this filter and is checked only by
        /// int.TryParse.
        /// </summary>
        private void IntCell_KeyPress(object sender, KeyPressEventArgs e)
        {
            //Allow digits and backspace
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != (char)Keys.Back)
                e.Handled = true;
        }

        /// <summary>
        /// Works like IntCell_KeyPress but also lets a comma through; a period is blocked.
        /// </summary>
        private void DoubleCell_KeyPress(object sender, KeyPressEventArgs e)
        {
            //Allow digits, backspace and comma
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != (char)Keys.Back && e.KeyChar != ',')
                e.Handled = true;
        }

    }
}

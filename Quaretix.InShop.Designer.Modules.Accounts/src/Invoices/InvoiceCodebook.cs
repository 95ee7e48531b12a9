/*
 * Shows invoices in a read-only grid, either all of them or those belonging to one account or
 * order, and offers a single invoice print template. The constructor and PrepareGUI set the grid's
 * columns and localized headers. PrepareData picks the invoice collection that matches
 * ParentObject, wraps it in a SortedCollection and loads the grid structure on the first call.
 * CellValueNeeded then fills each cell on demand: first by value type, then with overrides for
 * particular column names. Adding, editing and deleting are all refused, so the grid is for
 * viewing only.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.Invoices;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Designer.Modules.Invoices
{
	/// <summary>
	/// Codebook for invoices
	/// </summary>
	public class InvoiceCodebook
        : BaseCodebook, IPrint
    {
        #region Properties

        /// <summary>
        /// Decides which invoices PrepareData loads: an Account or an Order limits the list to that
        /// parent, and null loads every invoice. It must be set before PrepareData is called.
        /// </summary>
        public ISObjectBase ParentObject { get; set; }

        #endregion

        private System.ComponentModel.IContainer components = null;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the InvoiceCodebook class.
        /// </summary>
        public InvoiceCodebook()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            this.GridID = 3115001;

            // hard coded names of the columns to appear in the grid
            DataGrid.VisibleColumns = ("InvoiceNumber;FulfillmentDate;IssuedOn;Due;CurrencyCode;AmountWithoutVat;AmountWithVat").Split(';');
            // hard coded names of the grid column headers
            string[] texts = ("Číslo;Datum splnění;Datum vydání;Datum splatnosti;Měna;Částka bez DPH;Částka s DPH").Split(';');

            for (int i = 0; i < DataGrid.VisibleColumns.Length; i++)
            {
                // Looks up a localized header under a key built from the column name, for example
                // "Grid.ColInvoiceNumber", and falls back to the hard-coded text when no
                // translation exists.
                string text = getText("Grid.Col" + DataGrid.VisibleColumns[i], texts[i]);
                texts[i] = text;
            }

            DataGrid.ColumnHeaders = texts;
            // Set here as a literal; PrepareGUI later replaces it with the localized value of the
            // "HeaderText" key.
            this.HeaderText = "Faktury";
        }

        /// <summary>
        /// Prepares all GUI elements components.
        /// This method should not load any business data from a database.
        /// </summary>
        /// <remarks>
        /// For a good performance it is suggested to load data on-demand.
        /// E.g. load them when a tab is selected, not needed otherwise.
        /// </remarks>
        public override void PrepareGUI()
        {
            // The base preparation runs first, and then the column headers are localized again the
            // same way as in the constructor.
            base.PrepareGUI();

            // hard coded names of the grid column headers
            string[] texts = ("Číslo;Datum splnění;Datum vydání;Datum splatnosti;Měna;Částka bez DPH;Částka s DPH").Split(';');

            for (int i = 0; i < DataGrid.VisibleColumns.Length; i++)
            {
                string text = getText("Grid.Col" + DataGrid.VisibleColumns[i], texts[i]);
                texts[i] = text;
            }

            DataGrid.ColumnHeaders = texts;
            this.HeaderText = getText("HeaderText", "Faktury");
        }

        #endregion

        /// <summary>
        /// Determines whether an item can be deleted.
        /// </summary>
        /// <param name="obj">The object to be deleted.</param>
        /// <returns>true if the object can be deleted</returns>
        public override bool CanDeleteItem(BaseBusinessObject obj)
        {
            // Always refused, so no invoice can be removed through this codebook.
            return false;
        }

        /// <summary>
        /// These overrides, together with CanDeleteItem, turn off every editing action, which
        /// leaves the grid read-only.
        /// </summary>
        public override bool SupportAdd()
        {
            return false;
        }

        public override bool SupportEdit()
        {
            return false;
        }

        public override bool SupportDelete()
        {
            return false;
        }

        public override void PrepareData()
        {
            InvoiceCollection objCollection = null;

            if (ParentObject != null)
            {
                if (ParentObject is Account)
                {
                    // For an Account or an Order the collection is limited to that parent's
                    // invoices, and each case uses its own collection name.
                    objCollection = new InvoiceCollectionForAccount(InstanceInfo.Infrastructure.BusinessCore, "InvoicesForAccount", (Account)ParentObject);
                }
                else if (ParentObject is Order)
                {
                    objCollection = new InvoiceCollectionForOrder(InstanceInfo.Infrastructure.BusinessCore, "InvoicesForOrder", (Order)ParentObject);
                }
            }
            else
            {
                // With no parent, the codebook lists every invoice.
                objCollection = new InvoiceCollection(InstanceInfo.Infrastructure.BusinessCore, "AllInvoices");
            }


            SortedCollection col = new SortedCollection(objCollection);
            // When paging is active, sorting is switched off on the wrapper.
            if (IsPagingActive)
                col.SortingEnabled = false;

            DataCollection = col;

            // A grid with at most one column has no structure loaded yet, so the structure and
            // headers are built only on the first load; later calls keep the existing columns and
            // replace only the data.
            if (DataGrid.Columns.Count <= 1)
            {
                DataGrid.LoadStructureFromGridDefinition(objCollection);
                InstanceInfo.Infrastructure.GlobalUtils.SetGridColumnHeaders(InstanceInfo.Infrastructure.LanguageManager, InstanceInfo.Infrastructure.BusinessCore, DataGrid, this.GetType().Name);
            }
            FilterToolbarControl.ViewSortedButtonVisible = false;
        }

        protected override void GridCellFormatting(System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            if (e.Value is DateTime)
            {
                DateTime value = (DateTime)(e.Value);
                // Only dates later than DateTime.MinValue that have no time part are shortened.
                // For example, 5 March at 00:00 becomes a short date string, while a value with a
                // time of 14:30 keeps the default formatting.
                if (value > DateTime.MinValue && value.Date == value)
                {
                    e.Value = value.ToShortDateString();
                    e.FormattingApplied = true;
                }
            }
        }

        protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            base.CellValueNeeded(sender, e);
            // The value is read through the column's PropertyFullName from the grid definition, so
            // the row index must point into the current DataCollection.
            IInShopItem obj = GetItemFromCollection(e.RowIndex);
            object value = obj.GetValue(DataGrid.GridDefinition.Columns[e.ColumnIndex].PropertyFullName);

            // The value type is handled first: null and DateTime.MinValue show as a dash,
            // int.MinValue (also as a double) shows as empty, and bools become localized "Yes" or
            // "No" texts.
            if (value == null)
                e.Value = "—";
            else if (value is DateTime)
            {
                DateTime d = (DateTime)value;
                if (d == DateTime.MinValue)
                    e.Value = "—";
                else
                    e.Value = d;
            }
            else if (value is bool)
            {
                bool b = (bool)value;
                if (b)
                    e.Value = Infrastructure.LanguageManager.GetString("Yes");
                else
                    e.Value = Infrastructure.LanguageManager.GetString("No");
            }
            else if (value is double)
            {
                double d = (double)value;
                if (d == int.MinValue)
                    e.Value = "";
                else
                    e.Value = value;
            }
            else if (value is int)
            {
                int i = (int)value;
                if (i == int.MinValue)
                    e.Value = "";
                else
                    e.Value = value;
            }
            else
                e.Value = value;

            // Specific columns then override the type-based value, matched by lower-cased column
            // name.
            switch (DataGrid.GridDefinition.Columns[e.ColumnIndex].Name.ToLower())
            {
                case "receiver":
                    {                        
                        string FirmName = (obj.GetValue("ReceiverAddress.FirmName") as string);
                        string firstNameReceiver = (obj.GetValue("ReceiverAddress.FirstName") as string);
                        string lastNameReceiver = (obj.GetValue("ReceiverAddress.Surname") as string);

                        // A firm name wins when it is present; otherwise the surname and first
                        // name are joined with a space, for example "Novak Jan".
                        if (!String.IsNullOrEmpty(FirmName))
                        {
                            e.Value = FirmName;
                        }
                        else
                        {
                            e.Value = lastNameReceiver + " " + firstNameReceiver;
                        }
                        break;
                    }
                case "statedesc":
                    {
                        // The state's text form is used both as the suffix of the localization key
                        // and as the fallback text.
                        string transferStateDesc = obj.GetValue("State").ToString();
                        string state = this.getText("TransferStateDesc." + transferStateDesc, transferStateDesc);
                        e.Value = state;                        
                        break;
                    }
                case "transfertype":
                    {
                        if (e.Value != null)
                        {
                            string key = e.Value.ToString();
                            string textItem;
                            textItem = this.getText("TransferType." + key, key);
                            e.Value = textItem;
                        }
                        break;
                    }
                case "reason":
                    {
                        if (e.Value != null)
                        {
                            string keyEnum = e.Value.ToString();
                            // A short value that matches a defined EnumEetTransferReason member is
                            // replaced by the member's name before the lookup; any other value is
                            // looked up by its plain text.
                            if (e.Value is short)
                            {
                                short sh = (short)e.Value;
                                if (Enum.IsDefined(typeof(EnumEetTransferReason), Convert.ToInt32(sh)))
                                {
                                    keyEnum = ((EnumEetTransferReason)Convert.ToInt32(sh)).ToString();
                                }                                
                            }

                            string text = this.getText("TransferReason." + keyEnum, keyEnum);
                            e.Value = text;
                        }

                        break;
                    }
                case "remark":
                    {
                        if (e.Value != null)
                        {
                            string remark = e.Value.ToString();                           
                            // Only one leading comma is removed before trimming, so ", paid"
                            // becomes "paid".
                            if (remark.StartsWith(",")) remark = remark.Substring(1);
                            remark = remark.Trim();
                            e.Value = remark;
                        }
                        break;
                    }
            }

            // Whichever column is shown first gets its value padded with seven leading spaces.
            if (DataGrid.GridDefinition.Columns[e.ColumnIndex].DisplayIndex == 0)
                e.Value = "       " + e.Value;
        }


        #region IPrint implementation 

        public bool SupportPrinting
        {
            get { return true; }
        }

        public List<PrinterTemplate> GetPrintTemplates()
        {
            List<PrinterTemplate> templates = new List<PrinterTemplate>();

            // This is the only template offered, named "invoice" in lower case.
            PrinterTemplate invoice = new PrinterTemplate("invoice", "Faktura", null, string.Empty, string.Empty);            

            templates.Add(invoice);

            return templates;
        }

        public Type PrintCollectionType
        {
            get { return typeof(InvoiceCollection); }
        }

        public UserControl GetPrintSettingsControl(PrinterTemplate selectedTemplate)
        {
             // The name comparison ignores case, so the "invoice" template from GetPrintTemplates
             // matches "Invoice" here and gets the accounts print settings control; any other
             // template gets none.
             if (String.Compare(selectedTemplate.Name, "Invoice", true) == 0)
                return new AccountsPrintSettingsControl(Infrastructure);
            else
                return null;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released when disposing is true; the base class still
            // runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion
    }
}

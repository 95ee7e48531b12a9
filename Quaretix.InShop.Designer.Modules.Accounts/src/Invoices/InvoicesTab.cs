/*
 * Hosts an InvoiceCodebook as a tab inside a master edit form, showing the invoices of the object
 * being edited. Setting ParentObject (directly or through ActualItem) passes the object to the
 * codebook and reloads its data, and IndexChanged reloads it again when the master form moves to
 * another record. The tab saves nothing itself: UpdateObject only reports whether it is read-only,
 * and the dirty flag exists just to raise OnDataChanged. IsTabVisible shows the tab only for
 * accounts that have invoices.
 */
using System;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.Invoices;
using Quaretix.InShop.Modules;

using EntityModel = Quaretix.InShop.BusinessLayer.Entity;
using Transfer = Quaretix.InShop.BusinessLayer.Invoices.Transfer;
using Quaretix.InShop.Helpers;
using Quaretix.InShop.BusinessLayer.Invoices.Parameters;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.ProductsCategories;

namespace Quaretix.InShop.Designer.Modules.Invoices
{
    public partial class InvoicesTab : UserControl, IIntegrableEditControl, IMasterEditControl
    {
        /// <summary>
        /// Identifier passed to the codebook as its ModuleID when the codebook is created.
        /// </summary>
        private static Guid InvoicesForAccountModuleID = new Guid("4E8EF93D-132B-4956-8A61-EB255C9919D7");

        private IMasterEditControl _Owner;
        private DesignerInfrastructure _Infrastructure;
        private ISObjectBase _ParentObject;
        private IMasterEditForm _MasterEditForm;        
        private EditorModes _EditorMode;

        bool _isDataChanged = false;
        private InvoiceCodebook _codebook;

        public InvoicesTab()
        {
            InitializeComponent();

            // The codebook is created with its detail area hidden and with this tab's module
            // identifier.
            CodebookHelper.InstantiateCodebook(this, true, _codebook, false, InstanceInfo.Infrastructure, InstanceInfo.Infrastructure.InterModuleMethodInvoker,
                                               new CodebookParameter("ShowDetailClientArea", false),new CodebookParameter("ModuleID", InvoicesForAccountModuleID));
          
            _codebook.Infrastructure = Infrastructure;
            _codebook.ToolStrip.Visible = false;
            _codebook.FilterToolbarControl.Visible = true;
            _codebook.Visible = true;
        }

        public ISObjectBase ParentObject
        {
            get { return _ParentObject; }
            // Each assignment reloads the codebook at once, so setting the same parent twice
            // queries the data twice.
            set
            {
                _ParentObject = value;
                _codebook.ParentObject = value;
                _codebook.PrepareData();
            }
        }


        public event EventHandler OnDataChanged;
        public bool ReadOnly { get; set; }
        public IMasterEditControl Owner { get { return _Owner; } set { _Owner = value; } }

        public bool IsTabVisible
        {
            get
            {
                // True only for an Account with at least one invoice; an Order parent or a null
                // parent hides the tab.
                if (ParentObject != null)
                {
                    if (ParentObject is Account)
                    {
                        Account z = (Account)ParentObject;
                        return z.Invoices.Count > 0;
                    }
                }
                return false;
            }
        }
        public TabControl ParentTabControl { get; set; }

        /// <summary>
        /// Also passes the infrastructure on to the codebook, which keeps the two in sync.
        /// </summary>
        public DesignerInfrastructure Infrastructure { get { return _Infrastructure; } set { _Infrastructure = value;
                _codebook.Infrastructure = value;
            } }
        public void IndexChanged()
        {
            // Moving to another record clears the dirty flag before the data is reloaded for the
            // current parent.
            _isDataChanged = false;
            _codebook.PrepareData();
        }

        public void ActiveLanguageChanged()
        {
        }

        public void DefaultCurrencyChanged()
        {
        }

        public BaseBusinessObject ActualItem
        {
            get { return _ParentObject; }
            set { ParentObject = value as ISObjectBase; }
        }

        public bool UpdateObject(bool showMessage, bool checkVersion)
        {
            // Nothing is written back, since invoices cannot be edited here; the result only shows
            // whether the tab is read-only.
            if (ReadOnly) return false;
            return true;
        }

        public void DataChanged()
        {
            // Marking the tab dirty and raising OnDataChanged both happen only when the tab is not
            // read-only.
            if (ReadOnly) return;
            _isDataChanged = true;
            if (OnDataChanged != null)
                OnDataChanged(this, EventArgs.Empty);
        }

        public bool IsDataChanged
        {
            get { return _isDataChanged; }
        }
        public UserControl ClientUserControl { get { return this; } }
        public EditorModes EditorMode { set { _EditorMode = value; } }
        public IMasterEditForm MasterEditForm { set { _MasterEditForm = value; } }
        public void UpdateGUI()
        {
            _Infrastructure.LanguageManager.LocalizeControl(this);

            // The read-only state is passed to the codebook in one direction only: it is switched
            // on but never switched back off.
            if (ReadOnly)
                _codebook.ReadOnly = true;
        }

        public BaseBusinessObject CreateNewItem()
        {
            return null;
        }

        public void FocusDefaultControl()
        {
        }

        public string CurrentWindowText { get { return _codebook.WindowCaption; } }

        public BaseBusinessObject OnActualItemChanging(BaseBusinessObject item)
        {
            return item;
        }

        public bool RefreshItemInCollection(int index, SortedCollection dataCollection)
        {
            // Handled entirely by the owner, so Owner must be set before this method is called.
            return _Owner.RefreshItemInCollection(index, dataCollection);
        }


        public void MasterFormClosing()
        {

        }

        public void BeforeMasterFormClosing()
        {
        }    
    }
}

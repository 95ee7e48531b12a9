/*
 * A drop-down multi-select filter control over business records of type T. A label shows the
 * chosen names, and the button or label opens a popup with a checked list of every record; the
 * chosen records become a Filter of OR-ed conditions. The selection lives in _selectedItems.
 * SelectedIDs and StrSelectedIDs restore it by looking each ID up in a freshly loaded collection,
 * so Infrastructure must be set first. A check change is posted through BeginInvoke and handled
 * after the list applies it. While the list is being rebuilt, the event lock suppresses both that
 * posting and FilterChanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.GUI.Components.FilteringControls
{
    public partial class ISObjectSelect<T> : UserControl, IAddFilterControl where T : ISObjectBase
    {
        /// <summary>
        /// Supplies BusinessCore and LanguageManager. While it is null, findInList finds nothing
        /// and getText returns the bare key.
        /// </summary>
        protected DesignerInfrastructure _Infrastructure = null;

        private ContextMenuStrip _ContextMenu;

        /// <summary>
        /// Splitting the single name yields a one-element array.
        /// </summary>
        private string[] _permanentProperties = "StrSelectedIDs".Split(';');

        /// <summary>
        /// Whether the filter is applied; it drives the red label text and the blue panel border.
        /// </summary>
        private bool _active = false;

        /// <summary>
        /// Holds record objects taken from loaded collections; every lookup compares them by
        /// PrimaryKey.
        /// </summary>
        private List<T> _selectedItems = new List<T>();

        /// <summary>
        /// A counter, so locks can nest. While it is above zero, ItemCheck is not posted and
        /// FilterChanged is not raised.
        /// </summary>
        private int _eventsLock = 0;

        /// <summary>
        /// When false, clicking the label always opens the popup, and closing the popup never
        /// activates the filter.
        /// </summary>
        public bool IsFilter { get; set; } = true;


        /// <summary>
        /// Raised by the base GetCollection(bool), and so twice for each GetCollection() call.
        /// GenericGroupSelect's override does not raise it.
        /// </summary>
        public event EventHandler<GetCollectionEventArgs> OnGetCollection;

        #region Public properties

        public ContextMenuStrip ContextMenu
        {
            get { return _ContextMenu; }
            // The label fills the panel and the panel fills the control, so both need the menu for
            // a right-click anywhere to show it.
            set
            {
                _ContextMenu = value;
                lblSelectedObjects.ContextMenuStrip = value;
                pnlMainContainer.ContextMenuStrip = value;
            }
        }

        public event EventHandler FilterChanged;
        public event EventHandler MenuCaptionChanged;
        public event EventHandler SettingChanged;
        public event EventHandler<OrderChangeRequestEventArgs> OrderChangeRequested;

        public string UniqueKey { get; set; }
        public string ConstraintName { get; set; }
        public bool UseUniqueIDInFilter { get; set; }

        public DesignerInfrastructure Infrastructure
        {
            get { return _Infrastructure; }
            set
            {
                _Infrastructure = value;

                // Refreshes the label, because getText can now resolve through LanguageManager.
                if (value != null)
                    showSelectedNames();
            }
        }

        public ToolStripItem ToolStripItem
        {
            get
            {
                return null;
            }
        }

        public bool Active
        {
            get { return _active; }
            // Repaints but does not raise FilterChanged; lblSelectedObjects_Click raises it after
            // toggling.
            set
            {
                _active = value;
                showActive(_active);
            }
        }

        public string[] PermanentProperties
        {
            get
            {
                return _permanentProperties;
            }
        }

        public string AddRemoveMenuCaption
        {
            get
            {
                return getText("AddRemoveMenuCaption");
            }
        }

        public string DuplicateMenuCaption
        {
            get
            {
                return getText("DuplicateMenuCaption");
            }
        }

        public string StrSelectedIDs
        {
            get
            {
                // Keys 3 and 17 give "3;17".
                return String.Join(";", this.SelectedIDs);
            }

            set
            {
                if (value == null)
                    this.SelectedIDs = null;
                else
                {
                    // "3;;17;" splits into parts whose empty entries are skipped, giving {3, 17}.
                    // A non-numeric part makes Convert.ToInt32 throw FormatException.
                    var ids = value.Split(';');
                    var l = new List<int>();
                    foreach (var i in ids)
                    {
                        if (!String.IsNullOrEmpty(i))
                        {
                            int id = Convert.ToInt32(i);
                            l.Add(id);
                        }
                    }
                    SelectedIDs = l.ToArray();
                }
            }
        }

        public int[] SelectedIDs
        {
            get
            {
                var list = _selectedItems.ConvertAll(item => item.PrimaryKey);
                return list.ToArray();
            }
            set
            {
                // Each ID is resolved through findInList, which reloads both collections. IDs not
                // found are dropped. The list and the label are rebuilt, but neither FilterChanged
                // nor Active changes.
                _selectedItems.Clear();
                if (value != null)
                {
                    foreach(var id in value)
                    {
                        var found = findInList(id);
                        if (found != null)
                            _selectedItems.Add(found);
                    }
                }
                    
                showSelected();
                showSelectedNames();
            }
        }

        public UserFilters.Filter Filter
        {
            get
            {
                // One OR level gets one condition per selected record. For keys 5 and 9, the
                // conditions are ConstraintName = 5 OR ConstraintName = 9 as int; with
                // UseUniqueIDInFilter they use the string UniqueID values instead. An empty
                // selection gives a level with no conditions.
                var filter = new UserFilters.Filter();
                var level = new UserFilters.FilterLevel();
                level.LogicalOperator = UserFilters.EnumLogicalOperator.opOR;
                filter.Levels.Add(level);

                foreach (var item in _selectedItems)
                {
                    var cond = new UserFilters.SelectCondition();
                    cond.Constraint = new UserFilters.Constraint();
                    cond.Constraint.ConstraintName = ConstraintName;
                    if (!UseUniqueIDInFilter)
                    {
                        cond.Constraint.DataType = typeof(int);
                        cond.Value = item.PrimaryKey;
                    }
                    else
                    {
                        cond.Constraint.DataType = typeof(string);
                        cond.Value = item.UniqueID;
                    }

                    level.SelectConditions.Add(cond);
                }

                return filter;
            }
        }

        #endregion Public properties

        ToolTip _toolTipControl = null;
        public ToolTip ToolTipControl
        {
            get
            {
                return _toolTipControl;
            }
            set
            {
                _toolTipControl = value;
                // Applied at once; showSelectedNames keeps the text current afterwards.
                if (_toolTipControl != null)
                    _toolTipControl.SetToolTip(this.lblSelectedObjects, getToolTip());
            }
        }

        private void lockEvents()
        {
            _eventsLock++;
        }
        private void unlockEvents()
        {
            // Keeps the counter from going below zero if unlock is called without a matching lock.
            if (_eventsLock > 0)
                _eventsLock--;
        }

        private bool isEventsLocked()
        {
            return (_eventsLock > 0);
        }

        public ISObjectSelect()
        {
            InitializeComponent();

            // Takes the list out of the 20-pixel-high control; button1_Click hands it to a PKPopup
            // instead.
            this.chklObjects.Parent = null;
        }

        /// <summary>
        /// Loads all records and the active-only records, then merges them with
        /// BasicCollection.GetSortedCollection. showSelected expects the result to be a
        /// BasicSortedCollection.
        /// </summary>
        private BasicCollection GetCollection()
        {
            var collection = GetCollection( false);
            var collectionActive = GetCollection(true);
            var collectionSorted = BusinessLayer.BasicCollection.GetSortedCollection(collectionActive, collection);
            return collectionSorted;
        }

        /// <summary>
        /// Only delivery and payment methods pass onlyActive on; the other types load the same
        /// collection either way. Any other T throws NotImplementedException unless a subclass
        /// overrides this method.
        /// </summary>
        protected virtual BasicCollection GetCollection(bool onlyActive)
        {
            Type type = typeof(T);
            BasicCollection collection;
            if (type == typeof(DeliveryMethod))
                collection = _Infrastructure.BusinessCore.GetDeliveryMethods(onlyActive);
            else if (type == typeof(PaymentMethod))
                collection = _Infrastructure.BusinessCore.GetPayments(onlyActive);
            else if (type == typeof(Country))
                collection = _Infrastructure.BusinessCore.GetCountries();
            else if (type == typeof(Currency))
                collection = _Infrastructure.BusinessCore.GetCurrencies();
            else if (type == typeof(Language))
                collection = _Infrastructure.BusinessCore.GetLanguages();
            else if (type == typeof(VATRate))
                collection = _Infrastructure.BusinessCore.GetVatRates();
            else if (type == typeof(Storeroom))
                                collection = _Infrastructure.BusinessCore.GetStorerooms();
            else if (type == typeof(PriceList))
                                collection = _Infrastructure.BusinessCore.GetPriceLists();
            else if (type == typeof(AccountGroup))
                                collection = _Infrastructure.BusinessCore.GetAccountGroups();
            else if (type == typeof(Manufacturer))
                                collection = _Infrastructure.BusinessCore.GetManufacturers();
            else
                throw new NotImplementedException();

            // Handlers can work on the collection, but the local reference is returned, so
            // assigning another collection to ev.Collection does not change the result.
            if (OnGetCollection != null)
            {
                var ev = new GetCollectionEventArgs();
                ev.Collection = collection;
                OnGetCollection(this, ev);
            }
            return collection;
        }

        /// <summary>
        /// Colours come from the _active field, which every caller sets before the call.
        /// </summary>
        private void showActive(bool value)
        {
            // Triggers pnlMainContainer_Paint, which draws or removes the border.
            this.pnlMainContainer.Invalidate();
            if (_active)
                this.lblSelectedObjects.ForeColor = Color.Red;
            else
                this.lblSelectedObjects.ForeColor = SystemColors.ControlText;
        }

        private void selectionUpdated()
        {
            // Unchecking the last record switches the filter off before listeners are told.
            if ((_selectedItems.Count == 0) && _active)
            {
                _active = false;
                showActive(false);
            }
            
            showSelectedNames();
            RaiseFilterChangedEvent();
        }

        private void showSelectedNames()
        {
            string toolTip = String.Empty;
            var itemNames = _selectedItems.ConvertAll(item => getObjectName(item));
            if (itemNames.Count > 0)
            {
                lblSelectedObjects.Text = String.Join(", ", itemNames);
                lblSelectedObjects.TextAlign = ContentAlignment.MiddleLeft;              
            }
            else
            {
                // Shows the localized placeholder, or "—" when the translation is missing. Without
                // a LanguageManager, getText returns the key itself.
                lblSelectedObjects.Text = getText("lblSelectedObjects", "—");
                lblSelectedObjects.TextAlign = ContentAlignment.MiddleCenter;
            }

            if (_toolTipControl != null)
            {
                toolTip = getToolTip();
                _toolTipControl.SetToolTip(this.lblSelectedObjects, toolTip);
            }
        }

        /// <summary>
        /// Returns Name, or TextID when Name is empty or not a string.
        /// </summary>
        private string getObjectName(T item)
        {
            string result = item.GetValue("Name") as string;
            if (String.IsNullOrEmpty(result))
                result = item.GetValue("TextID") as string;
            return result;
        }

        private string getToolTip()
        {
            string toolTip = String.Empty;
            var itemNames = _selectedItems.ConvertAll(item => getObjectName(item));
            if (itemNames.Count > 0)
            {
                for (int i = 0; i < itemNames.Count; i++)
                {
                    if (!String.IsNullOrEmpty(toolTip))
                        toolTip += ", ";
                    // A line break goes before every fourth name: A–E give "A, B, C, \nD, E",
                    // followed by a newline and the add hint.
                    if ((i + 1) % 4 == 0)
                        toolTip += "\n";
                    toolTip += itemNames[i];
                }           
                toolTip += "\n" + getText("lblSelectedObjects.AddTooltip");
            }
            else
            {
                toolTip = getText("lblSelectedObjects.Tooltip");
            }
            return toolTip;
        }

        #region Events

        private void RaiseFilterChangedEvent()
        {
            // Suppressed while showSelected holds the lock.
            if (!isEventsLocked())
            {
                if (FilterChanged != null)
                {
                    FilterChanged(this, EventArgs.Empty);
                }
            }
        }

        #endregion Events

        private bool isSelected(T aItem)
        {
            // Matching by key lets a record from a freshly loaded collection match the stored
            // object.
            var item = _selectedItems.Find(item1 => item1.PrimaryKey == aItem.PrimaryKey);
            return (item != null);
        }

        /// <summary>
        /// Record of the offered collection with the given primary key; null when it is not there.
        /// </summary>
        private T findInList(int id)
        {
            if (_Infrastructure == null)
                return null;
            foreach (object item in GetCollection())
            {
                // Entries that are not T are skipped.
                T found = item as T;
                if (found != null && found.PrimaryKey == id)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Runs after the list has applied the check (posted from ItemCheck): the checked record
        /// joins the selection, the unchecked one leaves it.
        /// </summary>
        private void chklObjects_ItemChecked(object sender, ItemCheckEventArgs e)
        {
            T item = chklObjects.Items[e.Index] as T;
            if (item == null)
                return;

            T selected = _selectedItems.Find(item1 => item1.PrimaryKey == item.PrimaryKey);
            // Reads the already applied state. If it matches the selection, the method returns
            // without raising anything.
            bool isChecked = chklObjects.GetItemChecked(e.Index);
            if (isChecked && selected == null)
                _selectedItems.Add(item);
            else if (!isChecked && selected != null)
                _selectedItems.Remove(selected);
            else
                return;

            // Tells Popup_Closed that the user changed the selection.
            _isUserChange = true;
            selectionUpdated();
        }

        private void chklObjects_Format(object sender, ListControlConvertEventArgs e)
        {
            // Shows the same names in the list as on the label.
            T item = e.ListItem as T;
            if (item != null)
                e.Value = getObjectName(item);
        }

        /// <summary>
        /// Builds the plural used in text keys: PaymentMethod gives Payments, Country gives
        /// Countries, Manufacturer gives Manufacturers.
        /// </summary>
        private string getTextKeyPrefix()
        {
            Type type = typeof(T);
            var typeName = type.Name;
            // odriznout nmespace
            int i = typeName.LastIndexOf('.');
            if (i > 0)
                typeName = typeName.Substring(i + 1);
            switch(typeName.ToLower())
            {
                case "paymentmethod":
                    return "Payments";
                case "deliverymethod":
                    return "Deliveries";
                default:
                    // The check is case-sensitive on the original name, so "Country" becomes
                    // "Countrie" and then "Countries".
                    if (typeName.EndsWith("y"))
                    {
                        typeName = typeName.Substring(0, typeName.Length - 1) + "ie";
                    }
                    return typeName + "s";
            }
        }

        private string getText(string key)
        {
            return getText(key, String.Empty);
        }

        /// <summary>
        /// For T = Currency and key DuplicateMenuCaption, the lookup is
        /// "FilterToolbarControl.Currenciesselect.DuplicateMenuCaption". A missing translation
        /// gives defValue, which is empty for the one-argument overload.
        /// </summary>
        private string getText(string key, string defValue)
        {
            if ((_Infrastructure!= null) && (_Infrastructure.LanguageManager != null))
            {
                var prefix = "FilterToolbarControl.";
                var suffix = getTextKeyPrefix() + "select";
                var s = _Infrastructure.LanguageManager.GetString(prefix + suffix + "." + key);
                if (String.IsNullOrEmpty(s))
                    s = defValue;
                return s;
            }
            else
                return key;
        }

        /// <summary>
        /// Cleared when the popup opens, set by a user check, and read in Popup_Closed.
        /// </summary>
        private bool _isUserChange = false;
        private void showSelected()
        {
            // Locked so that the ItemCheck events from SetItemChecked are not posted as user
            // changes.
            lockEvents();
            chklObjects.BeginUpdate();

            chklObjects.Items.Clear();
            // Reloaded on every call, so the list reflects current data.
            var sorted = GetCollection() as BasicSortedCollection;
            for (int i = 0; i < sorted.Count; i++)
            {
                var item = sorted[i] as T;
                var index = chklObjects.Items.Add(item);
                chklObjects.SetItemChecked(index, isSelected(item));
            }

            chklObjects.EndUpdate();
            unlockEvents();
        }

        private bool _filled = false;
        private void fillList()
        {
            if (!_filled)
            {
                _filled = true;
            }
        }

        private PKPopup _popup;
        /// <summary>
        /// True from the popup closing until the timer fires 500 ms later, so a button click that
        /// itself closes the popup does not reopen it at once.
        /// </summary>
        private bool _popupDisabled = false;

        private void button1_Click(object sender, EventArgs e)
        {
            _isUserChange = false;
            fillList();
            showSelected();
            // A new popup wraps the list on every click; the list is refreshed even when the popup
            // stays hidden.
            _popup = new PKPopup(this.chklObjects);
            _popup.Closed += new ToolStripDropDownClosedEventHandler(Popup_Closed);
            if (!_popupDisabled)
            {
                // Drops the popup down from the label's bottom-left corner, in screen coordinates.
                Point p = new Point(lblSelectedObjects.Left, lblSelectedObjects.Bottom);
                Point point = PointToScreen(p);
                _popup.Show(point);
            }
        }

        private void Popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            _popupDisabled = true;
            // Deferred, so the timer starts only after the closing message has been handled.
            this.BeginInvoke((Action)EnablePopup);
            // Activates only after a user check while the filter is off, at least one record is
            // selected and IsFilter is set.
            if (_isUserChange && !_active && (_selectedItems.Count > 0) && IsFilter)
            {
                _active = true;
                showActive(true);
                RaiseFilterChangedEvent();
            }
        }

        private void chklObjects_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the state changes. Posting the handler lets
            // chklObjects_ItemChecked read the new state.
            if (!isEventsLocked())
                this.BeginInvoke(new ItemCheckEventHandler(chklObjects_ItemChecked), new object[] { sender, e });
        }

        private void pnlMainContainer_Paint(object sender, PaintEventArgs e)
        {
            // The border is drawn only while the filter is active.
            if (_active)
            {
                Color c = Color.CornflowerBlue;
                Rectangle r = pnlMainContainer.ClientRectangle;
                ControlPaint.DrawBorder(e.Graphics, r, c, ButtonBorderStyle.Solid);
            }
        }

        private void lblSelectedObjects_Click(object sender, EventArgs e)
        {
            // Ctrl+click always opens the popup. A plain click toggles Active when something is
            // selected and IsFilter is set; otherwise it opens the popup.
            var ctrl = ((ModifierKeys & Keys.Control) == Keys.Control);
            if ((_selectedItems.Count > 0) && !ctrl && (IsFilter))
            {
                this.Active = !this.Active;
                 RaiseFilterChangedEvent();
        	}
            else
                button1_Click(sender, e);
        }

        private void button1_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void EnablePopup()
        {
            // A new timer is created for each close.
            var t = new Timer();
            t.Interval = 500;
            t.Tick += new EventHandler(Timer_Tick);
            t.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            var t = sender as Timer;
            // Stopped on its first tick, so it fires once.
            t.Stop();
            _popupDisabled = false;
        }
    }
}

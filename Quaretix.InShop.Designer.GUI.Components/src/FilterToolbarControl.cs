/*
 * Builds a grid toolbar from three stacked strips: a main strip with grid buttons, search box,
 * fast-filter split button, saved-filter combo, view toggles and additional filter controls; a
 * first-character strip; and a date toolbar. Most user actions are not applied here but are
 * forwarded to the host through the OnXxx events, while the host feeds data back through
 * properties such as Filters, FastFilters and AvailableCharFilters. Additional filter controls
 * registered through AddFilterControl are wrapped in holders whose order, visibility and
 * duplicates are stored through Infrastructure.FormPlacementManager under a context named after
 * the parent form type. Per-list search histories are kept in memory and saved and loaded through
 * the same manager. Infrastructure should be assigned before filters are registered, because many
 * paths use it without a null check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.UserFilters;
using Quaretix.InShop.Utils;
using Quaretix.InShop.Utils.JSON;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Represents control that contains filter and control buttons for grid view.
    /// </summary>
    public class FilterToolbarControl : UserControl
    {
        #region Fields
        
        /// <summary>
        /// Supplies LanguageManager, FormPlacementManager and DbEngine; it is assigned through the
        /// Infrastructure property, whose setter also localizes all texts.
        /// </summary>
        private DesignerInfrastructure infrastructure = null;
        /// <summary>
        /// Only stored and returned by the Invoker property; the format-error message in
        /// getFastFilter goes through infrastructure.InterModuleMethodInvoker instead.
        /// </summary>
        private InterModuleMethodInvoker invoker;

        /// <summary>
        /// Represents the collection that contains characters acording which grid data should be filtered.
        /// This collection is filled from database, or set from editor.
        /// </summary>
        private string availableCharFilters = string.Empty;

        /// <summary>
        /// Represents the collection of control buttons corresponding to availableCharFilters.
        /// </summary>
        private List<ToolStripButton> availableCharButtons = new List<ToolStripButton>();

        /// <summary>
        /// Represents the collection of menu items corresponding to fast filters.
        /// </summary>
        private List<ToolStripMenuItem> fastFilterButtons = new List<ToolStripMenuItem>();

        /// <summary>
        /// Represents the selected character from availableCharFilters list.
        /// </summary>
        private string selectedCharFilter = string.Empty;

        /// <summary>
        /// Represents the collection of fast filters.
        /// </summary>
        private List<FastFilter> _fastFilters;

        /// <summary>
        /// Indicates whether constraint exists and all other filters need be visible or not.
        /// </summary>
        private bool constraintExists = true;

        /// <summary>
        /// Debounce timer for fast-filter typing: each key press or text change restarts it, so
        /// OnFastFilterChanged fires once, 1500 ms after the last edit, and the tick handler
        /// disables it again.
        /// </summary>
        private Timer fastFilterTimer = null;

        /// <summary>
        /// Holders of all registered additional filters, duplicates included; after SortAddFilters
        /// or MoveAddFilter the list order equals their order on tsToolbar, and each holder's
        /// OrderIndex is what gets persisted.
        /// </summary>
        private AddFilterHolders _addFilterControls = new AddFilterHolders();

        /// <summary>
        /// History lists for the search box, keyed by lowercase name: "search" for plain search and
        /// "fastfilter-&lt;name&gt;" for each fast filter; getHistoryList creates missing entries
        /// on demand.
        /// </summary>
        private Dictionary<string, StringHistoryList> historyLists = new Dictionary<string, StringHistoryList>();
        /// <summary>
        /// Nesting counter rather than a flag, so lockEvents/unlockEvents pairs may nest; while
        /// above zero, filter-change, activate-button and two view-button handlers do not raise
        /// their outgoing events.
        /// </summary>
        private int _eventsLock = 0;
        /// <summary>
        /// Cached storage context (parent type name); cached only once non-empty, so an empty
        /// result is recomputed on the next call.
        /// </summary>
        private string _parentContext;
        /// <summary>
        /// True while a FinalizeAddFilters call is queued, so a burst of public AddFilterControl
        /// calls schedules only one finalization; FinalizeAddFilters clears it first thing.
        /// </summary>
        private bool _addFiltersFinalizationInvoked = false;
        /// <summary>
        /// Toolbar index of the first additional-filter item appended by
        /// showAddFilterToolstripItem, or -1 before any; EnsureAddFiltersOrdering places holders
        /// from here on and UpdateGUI treats it as the end of the constraint-dependent range.
        /// </summary>
        private int _minAddFilterButtonIndex = -1;

        /// <summary>
        /// Set when filters were registered before the window handle existed, because BeginInvoke
        /// needs a handle; OnHandleCreated then queues the pending finalization.
        /// </summary>
        private bool _addFiltersFinalizationRequired = false;
        /// <summary>
        /// Persisted duplicates keyed by their unique key (for example "Price-2"); written as JSON
        /// under "DuplicatedFilters" after every register or unregister.
        /// </summary>
        private DuplicatedFilters _duplicatedFilters = new DuplicatedFilters();
        private bool _duplicatedFiltersLoaded = false;
        private bool _dateToolbarVisible = false;

        private bool _searchResizing = false;
        /// <summary>
        /// Mouse X and search-box width captured on MouseDown over tsSeparatorSearch; MouseMove
        /// measures the drag against this baseline.
        /// </summary>
        private int _originalX = 0;
        private int _originalWidth = 0;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterToolbarControl"/> class.
        /// </summary>
        public FilterToolbarControl()
        {
            // The first-char strip stays hidden until CreateCharButtons finds buttons, so the
            // control starts one row tall, as high as tsToolbar alone.
            InitializeComponent();
            tsFirstChars.Visible = false;
             this.Height = tsToolbar.Height;

            // 1500 ms interval, disabled until the user types into the search box while a fast
            // filter is active.
            fastFilterTimer = new Timer();
            fastFilterTimer.Interval = 1500;
            fastFilterTimer.Enabled = false;
            fastFilterTimer.Tick += new EventHandler(fastFilterTimer_Tick);
            // Search box gets the context menu whose single item clears the history of the current
            // list.
            edtSearch.ContextMenuStrip = ctxMenuSearch;
            ctxMenuSearchItem1.Click += new EventHandler(ctxMenuSearchItem1_Click);
            // Edit and delete of a fast filter are only forwarded to the host; the Opening handler
            // disables both for built-in or missing filters.
            ctxMenuFastFilterEdit.Click += new EventHandler(ctxMenuFastFilterEdit_Click);
            ctxMenuFastFilterDelete.Click += new EventHandler(ctxMenuFastFilterDelete_Click);
            ctxMenuFastFilter.Opening += new System.ComponentModel.CancelEventHandler(ctxMenuFastFilter_Opening);

            // All six items act on the filter control under the mouse, found from
            // ctxMenuAddFilter.SourceControl when clicked.
            tsCtxMenuMoveToFirst.Click += new EventHandler(TsCtxMenuMoveToFirst_Click);
            tsCtxMenuMoveToLeft.Click += new EventHandler(TsCtxMenuMoveToLeft_Click);
            tsCtxMenuMoveToRight.Click += new EventHandler(TsCtxMenuMoveToRight_Click);
            tsCtxMenuMoveToEnd.Click += new EventHandler(TsCtxMenuMoveToEnd_Click);
            tsCtxMenuHideFilter.Click += new EventHandler(TsCtxMenuHideFilter_Click);
            tsCtxMenuRemoveFilter.Click += new EventHandler(TsCtxMenuRemoveFilter_Click);

            // Date changes are forwarded only while the date toolbar is shown, see
            // tsDateToolbar_DateChanged.
            tsDateToolbar.DateChanged += new EventHandler(tsDateToolbar_DateChanged);

            // nezobrazujeme by default
            DateToolbarVisible = false;
        }

        #endregion
        /// <summary>
        /// Walks from the given control up through its Parent chain and returns the first one
        /// implementing IAddFilterControl, so a right click on a child inside a filter control
        /// still resolves to that filter; returns null when none is found or control is null.
        /// </summary>
        private IAddFilterControl getParentAddFilterControl(Control control)
        {
            for (Control act = control; act != null; act = act.Parent)
            {
                if (act is IAddFilterControl)
                    return act as IAddFilterControl;
            }
            return null;
        }
        private void TsCtxMenuMoveToFirst_Click(object sender, EventArgs e)
        {
            // SourceControl is the control the context menu was opened on; the move handlers below
            // follow the same lookup and do nothing when no filter is found.
            Control ctrl = ctxMenuAddFilter.SourceControl;
            IAddFilterControl afcCtrl = getParentAddFilterControl(ctrl);
            if (afcCtrl != null)
                MoveAddFilter(afcCtrl, OrderChangeRequest.FIRST);
        }

        private void TsCtxMenuMoveToLeft_Click(object sender, EventArgs e)
        {
            Control ctrl = ctxMenuAddFilter.SourceControl;
            IAddFilterControl afcCtrl = getParentAddFilterControl(ctrl);
            if (afcCtrl != null)
                MoveAddFilter(afcCtrl, OrderChangeRequest.LEFT);
        }

        private void TsCtxMenuMoveToRight_Click(object sender, EventArgs e)
        {
            Control ctrl = ctxMenuAddFilter.SourceControl;
            IAddFilterControl afcCtrl = getParentAddFilterControl(ctrl);
            if (afcCtrl != null)
                MoveAddFilter(afcCtrl, OrderChangeRequest.RIGHT);
        }

        private void TsCtxMenuMoveToEnd_Click(object sender, EventArgs e)
        {
            Control ctrl = ctxMenuAddFilter.SourceControl;
            IAddFilterControl afcCtrl = getParentAddFilterControl(ctrl);
            if (afcCtrl != null)
                MoveAddFilter(afcCtrl, OrderChangeRequest.LAST);
        }

        private void TsCtxMenuHideFilter_Click(object sender, EventArgs e)
        {
            // Hiding keeps the holder and its duplicate registration; only visibility, activity
            // and stored properties change, see hideAddFilterToolstripItem.
            Control ctrl = ctxMenuAddFilter.SourceControl;
            IAddFilterControl afc = getParentAddFilterControl(ctrl);
            if (afc != null)
                HideAddFilter(afc);
        }

        private void TsCtxMenuRemoveFilter_Click(object sender, EventArgs e)
        {
            // RemoveAddFilter only acts on duplicates; an original filter has no MainHolder and
            // can only be hidden.
            Control ctrl = ctxMenuAddFilter.SourceControl;
            IAddFilterControl afc = getParentAddFilterControl(ctrl);
            if (afc != null)
                RemoveAddFilter(afc);
        }

        private void lockEvents()
        {
            // Every lockEvents call must be matched by one unlockEvents, as tslFilters_Click does
            // in its finally block.
            _eventsLock++;
        }

        private void unlockEvents()
        {
            // Never goes below zero, so an extra unlock is ignored instead of making a later lock
            // ineffective.
            if (_eventsLock > 0)
                _eventsLock--;
        }

        private bool isEventsLocked()
        {
            return _eventsLock > 0;
        }

        #region Event handlers

        private void ctxMenuFastFilterDelete_Click(object sender, EventArgs e)
        {
            if (OnFastFilterDeleteClicked != null)
                OnFastFilterDeleteClicked(this, e);
        }

        void ctxMenuFastFilter_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Uses the selected fast filter, not the active one, so the menu works even while the
            // split button is unchecked; built-in filters cannot be edited or deleted.
            ctxMenuFastFilterEdit.Enabled = SelectedFastFilter != null && !SelectedFastFilter.BuiltIn;
            ctxMenuFastFilterDelete.Enabled = SelectedFastFilter != null && !SelectedFastFilter.BuiltIn;
        }

        private void ctxMenuFastFilterEdit_Click(object sender, EventArgs e)
        {
            if (OnFastFilterEditClicked != null)
                OnFastFilterEditClicked(this, e);
        }

        private void tsDateToolbar_DateChanged(object sender, EventArgs e)
        {
            // While the date toolbar is hidden its changes stay silent, matching
            // IsDateFilterActive, which also reports false when hidden.
            if (DateToolbarVisible)
            {
                if (OnDateFilterChanged != null)
                    OnDateFilterChanged(this, e);
            }
        }

        void ctxMenuSearchItem1_Click(object sender, EventArgs e)
        {
            // Picks the list that belongs to the current selection, "search" or
            // "FastFilter-<name>", clears it, then reloads the now-empty list into the combo;
            // getHistoryList lowercases the name, so the casing of the key does not matter.
            string listName = "search";
            FastFilter ff = getSelectedFastFilter();
            if (ff != null)
                listName = "FastFilter-" + ff.Name;

            StringHistoryList hlist = getHistoryList(listName);
            hlist.Clear();
            assignHistoryList(listName);
        }

        protected override void Dispose(bool disposing)
        {
            // Histories are written before the base dispose tears the control down; this runs on
            // both the disposing and the finalizer path, and saveHistoryLists returns early when
            // no placement manager is available.
            saveHistoryLists();
            historyLists.Clear();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void fastFilterTimer_Tick(object sender, EventArgs e)
        {
            // One-shot: disabled first so the tick fires once per burst of typing until the next
            // key press restarts it.
            fastFilterTimer.Enabled = false;
            if (isFastFilterActive() && OnFastFilterChanged != null)
            {
                // Non-empty text is stored in the active filter's history before the host is told
                // to re-filter.
                FastFilter ff = getActiveFastFilter();
                if (ff != null && !String.IsNullOrEmpty(edtSearch.Text))
                    AddToHistory("FastFilter-" + ff.Name, edtSearch.Text);

                OnFastFilterChanged(this, new EventArgs());
            }

            // FastFilter parses the text; on a FormatException it reports the error and tints the
            // box, so an invalid value leaves the button in the normal color.
            if (FastFilter != null)
                tsFastFilter.ForeColor = _activeFilterColor;
            else
                tsFastFilter.ForeColor = System.Drawing.SystemColors.ControlText;

        }
        #endregion

        #region "Properties"

        public bool RefreshEnabled
        {
            get
            {
                // Read-only; no code in this class changes tsbRefresh.Enabled.
                return tsbRefresh.Enabled;
            }
        }

        /// <summary>
        /// Gets the collection of additional filters.
        /// </summary>
        /// <value>The collection of additional filters.</value>
        public List<Filter> AdditionalFilters
        {
          get
          {
            // Builds a new list on each call with the Filter of every active holder, in the
            // current holder order; hidden filters are inactive after hideAddFilterToolstripItem
            // and so are left out.
            List<Filter> retVal = new List<Filter>();
            foreach (AddFilterHolder holder in _addFilterControls)
            {
               IAddFilterControl act = holder.AddFilterControl;
               if (act.Active)
                  retVal.Add(act.Filter);
            }
            return retVal;
          }
        }

        private AddFilterSetting LoadAddFilterSetting(string key, IAddFilterControl addFilterControl, bool defVisible)
        {
            // Stored values live under "<context>.<key>", where context is the parent form type
            // name and key is the holder key such as "Price" or "Price-1".
            string parentContext = getParentContext();
            AddFilterSetting retVal = new AddFilterSetting();
            // Without a FormPlacementManager the result keeps defVisible and OrderIndex 0, so
            // every holder sorts equally.
            retVal.Visible = defVisible;

            if (Infrastructure != null && Infrastructure.FormPlacementManager != null)
            {
                // Restores the control's own permanent properties before it is shown.
                Infrastructure.FormPlacementManager.LoadProperties(addFilterControl as Control, parentContext + "." + key, addFilterControl.PermanentProperties);

                Object value = Infrastructure.FormPlacementManager.loadPropertyEx(key, parentContext, "IsFilterVisible");
                // A stored visibility overrides the default from AddFilterOptions; Loaded records
                // that the value came from storage.
                if (value != null)
                {
                    retVal.Visible = Convert.ToBoolean(value);
                    retVal.Loaded = true;
                }
                
                value = Infrastructure.FormPlacementManager.loadPropertyEx(key, parentContext, "OrderIndex");
                // Called with -1 as fallback; SupplyMissingOrderIndices treats -1 as no stored
                // position and places such holders after the stored ones.
                retVal.OrderIndex = StaticFunctions.ConvertToInt(value, -1);
            }

            return retVal;
        }

        private void saveOrderIndex(AddFilterHolder holder)
        {
            // Saved under the holder key, the same key LoadAddFilterSetting reads back on the next
            // start.
            string parentContext = getParentContext();
            if (Infrastructure != null && Infrastructure.FormPlacementManager != null)
                Infrastructure.FormPlacementManager.savePropertyEx(holder.Key, parentContext, "OrderIndex", holder.OrderIndex);

        }

        /// <summary>
        /// Adds the filter control.
        /// </summary>
        /// <param name="addFilterControl">The add filter control.</param>
        public void AddFilterControl(string key, IAddFilterControl addFilterControl, AddFilterOptions options)
        {
            // Public registrations are always originals: the key doubles as the filter type,
            // counter 0 and no main holder.
            AddFilterControl(key, key, addFilterControl, options, 0, null);

            // The first call of a batch queues FinalizeAddFilters via BeginInvoke, so it runs once
            // after the caller has registered all filters synchronously; without a handle
            // BeginInvoke cannot post, so the request waits for OnHandleCreated.
            if (!_addFiltersFinalizationInvoked)
            {
                _addFiltersFinalizationInvoked = true;
                if (IsHandleCreated)
                    BeginInvoke(new Action(FinalizeAddFilters));
                else
                {
                    _addFiltersFinalizationRequired = true;
                }

            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Only the flag set by AddFilterControl triggers this; the handle now exists, so the
            // deferred finalization can be posted.
            if (_addFiltersFinalizationRequired)
            {
                BeginInvoke(new Action(FinalizeAddFilters));
                _addFiltersFinalizationRequired = false;
            }
        }

        private void HideAddFilter(IAddFilterControl addFilterControl)
        {
            // Unknown controls are ignored because findHolderByControl returns null for them.
            AddFilterHolder afh = findHolderByControl(addFilterControl);
            if (afh != null)
                hideAddFilterToolstripItem(afh);
        }

        private void RemoveAddFilter(IAddFilterControl addFilterControl)
        {
            AddFilterHolder afh = findHolderByControl(addFilterControl);
            // A holder without MainHolder is an original and is left in place.
            if (afh != null && afh.MainHolder != null)
                removeAddFilter(afh);
        }

        private void AddFilterControl(string key, string filterType, IAddFilterControl addFilterControl, AddFilterOptions options, int counter, AddFilterHolder mainHolder)
        {
            // The control must either provide its own ToolStripItem or be a Control that can be
            // wrapped in a ToolStripControlHost; otherwise tsNewControlHost stays null and setting
            // Name throws.
            ToolStripItem tsNewControlHost = null;
            if (addFilterControl.ToolStripItem != null)
                tsNewControlHost = addFilterControl.ToolStripItem;
            else if (addFilterControl is Control)
            {
                ToolStripControlHost tsctlhost = new ToolStripControlHost(addFilterControl as Control);
                tsNewControlHost = tsctlhost;
            }
            // The item name is the unique key, so duplicates get names like "Price-1".
            tsNewControlHost.Name = key;

            // The stored setting is loaded before anything is shown, so a saved visibility wins
            // over options.DefaultVisible.
            AddFilterSetting setting = LoadAddFilterSetting(key, addFilterControl, options.DefaultVisible);

            // The holder reacts to filter changes (recolor, save, forward), setting changes (save)
            // and order requests; ctxMenuAddFilter becomes the right-click menu of the filter.
            addFilterControl.FilterChanged += new EventHandler(AddFilterControl_FilterChanged);
            addFilterControl.SettingChanged += new EventHandler(AddFilterControl_SettingChanged);
            addFilterControl.OrderChangeRequested += new EventHandler<OrderChangeRequestEventArgs>(AddFilterControl_OrderChangeRequested);
            addFilterControl.UniqueKey = key;
            addFilterControl.ContextMenu = ctxMenuAddFilter;
            

            // Index is 0 for an original and the duplicate number for a copy; OrderIndex is the
            // stored position or the fallback from LoadAddFilterSetting.
            AddFilterHolder holder = new AddFilterHolder()
               {
                   Key = key,
                   FilterType = filterType,
                   AddFilterControl = addFilterControl,
                   ToolStripItem = tsNewControlHost,
                   Visible = setting.Visible,
                   Options = options,
                   Index = counter,
                   OrderIndex = setting.OrderIndex
               };
            holder.MainHolder = mainHolder;

            // A visible filter is appended to the toolbar end and gets a checked menu entry; a
            // hidden one only gets an unchecked entry unless AlwaysVisible, in which case it gets
            // neither until EnsureAddFiltersOrdering inserts it invisible.
            if (setting.Visible)
                showAddFilterToolstripItem(holder, false);
            else
            {
                if (!holder.Options.AlwaysVisible)
                {
                    addShowHideFilterMenuItem(holder, false);
                }
            }
            {
                // Duplicable filters get an entry in the "add new filter" submenu whether they are
                // visible or not.
                if (options.Duplicable)
                {
                    addDuplicateFilterMenuItem(holder);
                }
            }

            // The holder is appended at the end; FinalizeAddFilters later sorts the list by
            // OrderIndex.
            _addFilterControls.Add(holder);
            addFilterControl.MenuCaptionChanged += new EventHandler(AddFilterControl_MenuCaptionChanged);
        }

        private void AddFilterControl_OrderChangeRequested(object sender, OrderChangeRequestEventArgs e)
        {
        }

        private void FinalizeAddFilters()
        {
            // Cleared first so a later public AddFilterControl call can schedule a new pass.
            _addFiltersFinalizationInvoked = false;
            // Duplicates are restored first because they add holders; the order indices and the
            // sort then cover them too.
            LoadDuplicatedFilters();
            SupplyMissingOrderIndices();
            SortAddFilters();

        }
        /// <summary>
        /// Gives every holder with OrderIndex -1 a position after the highest stored one, in list
        /// order. Example: indices [3, -1, 1, -1] give maxIndex 3 and become [3, 4, 1, 5].
        /// </summary>
        private void SupplyMissingOrderIndices()
        {
            int maxIndex = 0;
            foreach (AddFilterHolder holder in _addFilterControls)
            {
                if (holder.OrderIndex == -1)
                    continue;

                if (holder.OrderIndex > maxIndex)
                    maxIndex = holder.OrderIndex;
            }

            foreach (AddFilterHolder holder in _addFilterControls)
            {
                if (holder.OrderIndex == -1)
                {
                    maxIndex++;
                    holder.OrderIndex = maxIndex;
                }
            }
        }

        private void SortAddFilters()
        {
            // List.Sort is not stable, so holders with equal OrderIndex (for example all 0 without
            // a placement manager) may not keep their registration order.
            _addFilterControls.Sort((item1, item2) => item1.OrderIndex.CompareTo(item2.OrderIndex));
            EnsureAddFiltersOrdering();
        }

        private void EnsureAddFiltersOrdering()
        {
            // Places the i-th holder at toolbar position _minAddFilterButtonIndex + i. Example:
            // with the first filter item at index 25 and three holders, they go to 25, 26 and 27;
            // with no filter item shown yet (-1) the position is clamped to 0 or above.
            for (int i = 0; i < _addFilterControls.Count; i++)
            {
                AddFilterHolder holder = _addFilterControls[i];
                int desiredPosition = i + _minAddFilterButtonIndex;
                if (desiredPosition < 0)
                    desiredPosition = 0;

                // A hidden holder whose item was never added gets IndexOf -1, so it is inserted
                // here too, with Visible set from the holder so it stays hidden.
                int currTSIndex = tsToolbar.Items.IndexOf(holder.ToolStripItem);
                if (desiredPosition != currTSIndex)
                {
                    tsToolbar.Items.Remove(holder.ToolStripItem);
                    // After removal the position is clamped to Count - 1, so an item that would
                    // land past the end is inserted before the current last item.
                    if (desiredPosition >= tsToolbar.Items.Count)
                    {
                        desiredPosition = tsToolbar.Items.Count - 1;
                    }
                    tsToolbar.Items.Insert(desiredPosition, holder.ToolStripItem);
                    // Visibility is reapplied only to items that were moved, because Insert
                    // re-parents the item.
                    holder.ToolStripItem.Visible = holder.Visible;
                }
            }
        }

        private void MoveAddFilter(IAddFilterControl addFilterControl, OrderChangeRequest move)
        {
            // Reorders the holder list, renumbers OrderIndex 0..n-1 over all holders (hidden ones
            // included), rebuilds the toolbar order and persists every index, so the stored order
            // always matches the shown one.
            AddFilterHolder currHolder = findHolderByControl(addFilterControl);
            int i = 0;
            switch (move)
            {
                case OrderChangeRequest.FIRST:
                    {
                        _addFilterControls.Remove(currHolder);
                        _addFilterControls.Insert(0, currHolder);
                        break;
                    }
                case OrderChangeRequest.LAST:
                    {
                        _addFilterControls.Remove(currHolder);
                        _addFilterControls.Add(currHolder);
                        break;
                    }
                // Moving left skips hidden holders. Example: [A, B hidden, C], move C: the
                // previous visible index is 0, C is removed and inserted at 0, giving [C, A, B].
                case OrderChangeRequest.LEFT:
                    {
                        // Uses the holder's current position in the list.
                        int newIndex = findFirstPrevVisibleIndex(_addFilterControls.IndexOf(currHolder));
                        _addFilterControls.Remove(currHolder);
                        _addFilterControls.Insert(newIndex, currHolder);
                        break;
                    }
                case OrderChangeRequest.RIGHT:
                    {
                        // The target index is taken before removal; as the removal shifts later
                        // items left, inserting there puts the holder just after its next visible
                        // neighbour. Example: [A, B hidden, C], move A: index 2, then [B, C],
                        // insert at 2 gives [B, C, A].
                        int newIndex = findFirstNextVisibleIndex(_addFilterControls.IndexOf(currHolder));
                        _addFilterControls.Remove(currHolder);
                        _addFilterControls.Insert(newIndex, currHolder);
                        break;
                    }
            }
            // Renumbering after every move keeps OrderIndex unique and gap-free.
            foreach (AddFilterHolder holder in _addFilterControls)
            {
                holder.OrderIndex = i;
                i++;
            }
            EnsureAddFiltersOrdering();
            foreach (AddFilterHolder holder in _addFilterControls)
            {
                saveOrderIndex(holder);
            }
        }


        /// <summary>
        /// Returns the index of the nearest visible holder before currentIndex, or 0 when there is
        /// none, the index is out of range or currentIndex is -1.
        /// </summary>
        private int findFirstPrevVisibleIndex(int currentIndex)
        {
            if (currentIndex >= _addFilterControls.Count)
                return 0;

            for (int i = currentIndex - 1; i >= 0; i--)
            {
                AddFilterHolder item = _addFilterControls[i];
                if (item.Visible)
                    return i;
            }
            return 0;
        }

        /// <summary>
        /// Returns the index of the nearest visible holder after currentIndex, or currentIndex
        /// itself when there is none, so MoveAddFilter reinserts the holder where it was.
        /// </summary>
        private int findFirstNextVisibleIndex(int currentIndex)
        {
            if (currentIndex >= _addFilterControls.Count)
                return currentIndex;

            for (int i = currentIndex + 1; i < _addFilterControls.Count; i++)
            {
                AddFilterHolder item = _addFilterControls[i];
                if (item.Visible)
                    return i;
            }
            return currentIndex;
        }

        private void AddFilterControl_SettingChanged(object sender, EventArgs e)
        {
            // Requires Infrastructure and its FormPlacementManager; the control's properties are
            // stored under "<context>.<UniqueKey>".
            IAddFilterControl addFilterControl = sender as IAddFilterControl;
            string parentContext = getParentContext();
            Infrastructure.FormPlacementManager.SaveProperties(addFilterControl as Control, parentContext + "." + addFilterControl.UniqueKey);
        }

        private void AddFilterControl_FilterChanged(object sender, EventArgs e)
        {
            IAddFilterControl addFilterControl = sender as IAddFilterControl;
            // Recolors the "Filters" label from the activate button, the view buttons and the
            // additional filters; fast and date filters are not counted here.
            bool anyActive = IsAnyFilterActive(false, true, true, false);
            showSomeFiltersActive(anyActive);
            string parentContext = getParentContext();
            Infrastructure.FormPlacementManager.SaveProperties(addFilterControl as Control, parentContext + "." + addFilterControl.UniqueKey);
            // Saving happens even while events are locked, but forwarding does not, so
            // tslFilters_Click can deactivate many filters and report one change.
            if (!isEventsLocked() && OnAddFilterChanged != null)
                OnAddFilterChanged(this, e);
        }

        private void AddFilterControl_MenuCaptionChanged(object sender, EventArgs e)
        {
           // Keeps the show/hide menu entry in step with the control's caption; filters without an
           // entry (AlwaysVisible) are skipped.
           AddFilterHolder holder = findHolderByControl(sender as IAddFilterControl);
           
           if (holder != null && holder.showHideMenuItem != null)
              holder.showHideMenuItem.Text = holder.AddFilterControl.AddRemoveMenuCaption;
        }

        private AddFilterHolder findHolderByControl(IAddFilterControl control)
        {
           // Linear search by reference; returns null for controls that were never registered or
           // have been removed.
           foreach(AddFilterHolder holder in _addFilterControls)
           {
              if(holder.AddFilterControl == control)
                 return holder;
           }
           return null;   
        }

        private void TsShowHideFilter_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            // Each show/hide entry carries its holder in Tag, set in addShowHideFilterMenuItem.
            if (menuItem != null && menuItem.Tag is AddFilterHolder)
            {
                AddFilterHolder holder = menuItem.Tag as AddFilterHolder;
                holder.Visible = !holder.Visible;

                // Showing stores IsFilterVisible true; hiding also deactivates the filter and
                // erases its stored properties.
                if (holder.Visible)
                {
                    showAddFilterToolstripItem(holder, true);
                }
                else
                    hideAddFilterToolstripItem(holder);
            }
        }

        private void showAddFilterToolstripItem(AddFilterHolder holder, bool saveState)
        {
            ToolStripItem tikno = holder.ToolStripItem;
            // The item is appended only the first time; later shows just toggle Visible, and
            // SortAddFilters or MoveAddFilter put it in place.
            if (tsToolbar.Items.IndexOf(tikno) == -1)
            {
                int index = tsToolbar.Items.Add(tikno);
                // Keeps the lowest index at which any filter item was appended, the base for
                // EnsureAddFiltersOrdering and the end marker for UpdateGUI.
                if (index < _minAddFilterButtonIndex || _minAddFilterButtonIndex == -1)
                    _minAddFilterButtonIndex = index;
            }
            tikno.Visible = true;
            // The "+" drop-down becomes visible once any filter is shown and stays visible
            // afterwards.
            tsShowAdditionalFilters.Visible = true;
            // AlwaysVisible filters get no menu entry and no stored visibility, so they are always
            // shown on load.
            if (!holder.Options.AlwaysVisible)
            {
                if (holder.showHideMenuItem == null)
                    addShowHideFilterMenuItem(holder, true);
                else
                {
                    holder.showHideMenuItem.Checked = true;
                }

                if (saveState)
                {
                    string parentContext = getParentContext();
                    // Requires infrastructure; called with saveState false during registration so
                    // the default visibility is not written back.
                    infrastructure.FormPlacementManager.savePropertyEx(holder.AddFilterControl.UniqueKey, parentContext, "IsFilterVisible", true);
                }
            }
        }

        private void hideAddFilterToolstripItem(AddFilterHolder holder)
        {
            // Deactivating an active control may raise its FilterChanged, which reaches
            // AddFilterControl_FilterChanged and is forwarded to the host.
            holder.ToolStripItem.Visible = false;
            if (holder.showHideMenuItem != null)
                holder.showHideMenuItem.Checked = false;
            holder.Visible = false;
            if (holder.AddFilterControl.Active)
            {
                holder.AddFilterControl.Active = false;
            }

            string parentContext = getParentContext();
            // Erasing the stored properties makes the filter start from defaults when shown again;
            // IsFilterVisible false keeps it hidden on the next load.
            infrastructure.FormPlacementManager.EraseProperties(holder.AddFilterControl as Control, parentContext + "." + holder.AddFilterControl.UniqueKey, holder.AddFilterControl.PermanentProperties);
            infrastructure.FormPlacementManager.savePropertyEx(holder.AddFilterControl.UniqueKey, parentContext, "IsFilterVisible", false);
        }

        private void addShowHideFilterMenuItem(AddFilterHolder holder, bool asChecked)
        {
            ToolStripMenuItem tsMenuItem = new ToolStripMenuItem();
            // Duplicates are numbered from their Index: Index 1 shows as "2. caption", since the
            // original is renamed "1. caption" once duplicated.
            string menuCaption = holder.AddFilterControl.AddRemoveMenuCaption;
            if (holder.MainHolder != null)
                menuCaption = (holder.Index + 1).ToString() + ". " + menuCaption;
            tsMenuItem.Text = menuCaption;
            tsMenuItem.Checked = asChecked;
            tsMenuItem.Click += new EventHandler(TsShowHideFilter_Click);
            // Entries are inserted just before tsDuplicateSeparator, so show/hide entries stay
            // above the duplicate section in the drop-down.
            int index = tsShowAdditionalFilters.DropDownItems.IndexOf(tsDuplicateSeparator);
            tsShowAdditionalFilters.DropDownItems.Insert(index, tsMenuItem);
            tsMenuItem.Tag = holder;
            holder.showHideMenuItem = tsMenuItem;

            // Only duplicates get a submenu item that removes them permanently.
            if (holder.MainHolder != null)
            {
                ToolStripMenuItem tsMenuItemRemoveMenuItem = new ToolStripMenuItem();
                menuCaption = infrastructure.LanguageManager.GetString(this, "tsMenuRemoveDuplicatedFilter");
                tsMenuItemRemoveMenuItem.Text = menuCaption;
                tsMenuItemRemoveMenuItem.Tag = holder;
                tsMenuItemRemoveMenuItem.Click += new EventHandler(TsRemoveDuplicatedFilter_Click);
                tsMenuItem.DropDownItems.Add(tsMenuItemRemoveMenuItem);
            }
        }

        private void TsRemoveDuplicatedFilter_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tsMenuItem = sender as ToolStripMenuItem;
            // The Tag holds the duplicate holder set in addShowHideFilterMenuItem.
            AddFilterHolder holder = tsMenuItem.Tag as AddFilterHolder;
            if (holder != null)
            {
                removeAddFilter(holder);
            }
        }

        private void removeAddFilter(AddFilterHolder holder)
        {
            // Removes the holder from the list, the toolbar and the "+" menu, then deletes its
            // duplicate record and stored properties; saving IsFilterVisible as null clears the
            // stored visibility.
            _addFilterControls.Remove(holder);
            tsToolbar.Items.Remove(holder.ToolStripItem);
            tsShowAdditionalFilters.DropDownItems.Remove(holder.showHideMenuItem);

            UnregisterDuplicatedFilter(holder.Key);
            string parentContext = getParentContext();
            infrastructure.FormPlacementManager.EraseProperties(holder.AddFilterControl as Control, parentContext + "." + holder.AddFilterControl.UniqueKey, holder.AddFilterControl.PermanentProperties);
            infrastructure.FormPlacementManager.savePropertyEx(holder.AddFilterControl.UniqueKey, parentContext, "IsFilterVisible", null);
        }

        private void addDuplicateFilterMenuItem(AddFilterHolder holder)
        {
            // The duplicate section appears as soon as one duplicable filter is registered.
            tsDuplicateSeparator.Visible = true;
            tsDuplicateFiltersMain.Visible = true;

            ToolStripMenuItem tsMenuItem = new ToolStripMenuItem();
            tsMenuItem.Text = holder.AddFilterControl.DuplicateMenuCaption;
            tsMenuItem.Tag = holder;
            tsMenuItem.Click += new EventHandler(tsMenuItemDuplicateFilter_Click);
            // One entry per duplicable original; its Tag holds the original holder.
            tsDuplicateFiltersMain.DropDownItems.Add(tsMenuItem);
        }

        void tsMenuItemDuplicateFilter_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tsMenuItem = sender as ToolStripMenuItem;
            AddFilterHolder holder = tsMenuItem.Tag as AddFilterHolder;
            if (holder != null)
            {
                // The host builds the new control in OnDuplicateFilterClicked; FilterType carries
                // the original key. If no handler sets AddFilterControl, nothing is added.
                DuplicateFilterEventArgs args = new DuplicateFilterEventArgs();
                args.FilterType = holder.Key;
                args.Options = new AddFilterOptions();

                if (OnDuplicateFilterClicked != null)
                    OnDuplicateFilterClicked(this, args);
                if (args.AddFilterControl != null)
                {
                    // The original's Index counts issued duplicates: key "Price" with Index 0
                    // yields "Price-1", the next click "Price-2".
                    holder.Index++;
                    AddFilterOptions newOptions = new AddFilterOptions();
                    newOptions.DefaultVisible = true;
                    string newKey = holder.Key + "-" + holder.Index.ToString();
                    // The duplicate is visible by default, so it is appended to the toolbar end at
                    // once.
                    AddFilterControl(newKey, holder.Key, args.AddFilterControl, newOptions, holder.Index, holder);
                    // Assigns Count - 1 to the original holder and stores it, not to the new
                    // duplicate.
                    holder.OrderIndex = _addFilterControls.Count - 1;
                    saveOrderIndex(holder);

                    // Once duplicated, the original's entry is numbered "1." so the copies,
                    // numbered from 2, read as a sequence.
                    if (holder.showHideMenuItem != null) holder.showHideMenuItem.Text = "1. " + holder.AddFilterControl.AddRemoveMenuCaption;

                    // Registering saves the whole duplicate set so LoadDuplicatedFilters can
                    // recreate the copy on the next start.
                    RegisterDuplicatedFilter(newKey, holder.Key, holder.Index);
                }
            }
        }

        /// <summary>
        /// Filled by the host inside OnDuplicateFilterClicked; AddFilterControl left null means no
        /// duplicate is created.
        /// </summary>
        public class DuplicateFilterEventArgs : EventArgs
        {
            public string FilterType { get; set; }
            public IAddFilterControl AddFilterControl { get; set; }

            public AddFilterOptions Options { get; set; }
        }

        /// <summary>
        /// Holder list with helpers that count and rank only visible holders, used to enable the
        /// move items of the context menu.
        /// </summary>
        private class AddFilterHolders : List<AddFilterHolder>
        {
            public int VisibleCount
            {
                get
                {
                    return getVisibleCount();
                }
            }

            /// <summary>
            /// Position among visible holders sorted by OrderIndex; -1 when aItem is hidden or not
            /// in the list.
            /// </summary>
            public int getVisibleIndex(AddFilterHolder aItem)
            {
                List<AddFilterHolder> alist = getVisibleList();
                alist.Sort((item1, item2) => item1.OrderIndex.CompareTo(item2.OrderIndex));
                return alist.IndexOf(aItem);
            }

            private int getVisibleCount()
            {
                List<AddFilterHolder> alist = getVisibleList();
                return alist.Count;
            }

            private List<AddFilterHolder> getVisibleList()
            {
                List<AddFilterHolder> retVal = new List<AddFilterHolder>();
                for (int i = 0; i < Count; i++)
                {
                    if (this[i].Visible)
                        retVal.Add(this[i]);
                }
                return retVal;
            }
        }

        /// <summary>
        /// Per-filter state: Key is the unique key, FilterType the original's key, Index is 0 or
        /// the last issued duplicate number for an original and its own number for a duplicate,
        /// MainHolder is the original for duplicates and null otherwise.
        /// </summary>
        private class AddFilterHolder
        {
            public string Key;
            public string FilterType;
            public IAddFilterControl AddFilterControl;
            public AddFilterOptions Options;
            public ToolStripItem ToolStripItem;
            public bool Visible;
            public int Index = 0;
            public int OrderIndex = 0;
            public ToolStripMenuItem showHideMenuItem;
            public AddFilterHolder MainHolder;
        }

        #endregion

        #region UI zobrazeni Texts

        /// <summary>
        /// Updates the texts.
        /// </summary>
        private void UpdateTexts()
        {
            // Does nothing until infrastructure is set; it also reloads the history lists and
            // resets the saved-filter combo to one placeholder entry with its buttons disabled
            // until Filters is assigned.
            if (infrastructure != null)
            {
                tsDateToolbar.LanguageManager = infrastructure.LanguageManager;
                loadHistoryLists();
                tsbRefresh.ToolTipText = infrastructure.LanguageManager.GetString(170);
                tsbEditGrid.ToolTipText = infrastructure.LanguageManager.GetString(171);
                tsbActivateFilter.ToolTipText = infrastructure.LanguageManager.GetString(172);
                btnDeleteFilter.ToolTipText = infrastructure.LanguageManager.GetString(189);

                tscFilters.Items.Clear();
                tscFilters.Items.Add(infrastructure.LanguageManager.GetString(174));
                tscFilters.SelectedIndex = 0;
                tscFilters.Enabled = false;

                tsbEditFilter.Enabled = false;
                tsbActivateFilter.Enabled = false;
                btnDeleteFilter.Enabled = false;

                ctxMenuSearchItem1.Text = infrastructure.LanguageManager.GetString(this, "ctxMenuSearchItemClearHistory");
                ctxMenuFastFilterEdit.Text = infrastructure.LanguageManager.GetString(this, "ctxMenuFastFilterEdit");
                ctxMenuFastFilterDelete.Text = infrastructure.LanguageManager.GetString(this, "ctxMenuFastFilterDelete");

                // Set again from a different string further below; the later assignment is the one
                // shown.
                btnMassReplace.Text = infrastructure.LanguageManager.GetString(2588);

                #region Text tlacitek v dolni toolbare a v ostatnich mistech

                tsbEditFilter.ToolTipText = infrastructure.LanguageManager.GetString(175);
                tsbAddFilter.ToolTipText = infrastructure.LanguageManager.GetString(176);

                tslFilters.Text = infrastructure.LanguageManager.GetString(178);

                tslFirstCharLabel.Text = infrastructure.LanguageManager.GetString(177);

                btnMassReplace.Text = infrastructure.LanguageManager.GetString(2587);
                btnMassReplace.ToolTipText = infrastructure.LanguageManager.GetString(2587);

                tsRate.Text = tsRate.ToolTipText = infrastructure.LanguageManager.GetString(2948);
                tsChangeCurrency.Text = infrastructure.LanguageManager.GetString(2150);
                tsChangeCurrency.ToolTipText = infrastructure.LanguageManager.GetString(2150);

                tsbViewUnSorted.Text = infrastructure.LanguageManager.GetString(2740);
                tsbViewUnSorted.ToolTipText = infrastructure.LanguageManager.GetString(2740);
                tsbViewChanged.Text = infrastructure.LanguageManager.GetString(this, "tsbViewChanged");
                tsbViewChanged.ToolTipText = infrastructure.LanguageManager.GetString(this, "tsbViewChanged.ToolTipText");
                #endregion

                // Localizes the remaining designer texts after the explicit assignments above.
                infrastructure.LanguageManager.LocalizeControl(this);

                Refresh();
            }
        }

        #endregion

        #region Zbytek kodu

        /// <summary>
        /// Gets or sets the infrastructure.
        /// </summary>
        /// <value>The infrastructure.</value>
        public DesignerInfrastructure Infrastructure
        {
            get
            {
                return infrastructure;
            }
            set
            {
                // Only a non-null value triggers localization; assigning null leaves the current
                // texts.
                infrastructure = value;
                if (value != null)
                    UpdateTexts();
            }
        }

        public InterModuleMethodInvoker Invoker
        {
            get
            {
                return invoker;
            }
            set
            {
                invoker = value;
            }
        }

        public bool DateToolbarVisible
        {
            get
            {
                return _dateToolbarVisible;
            }
            set
            {
                // Height is recomputed only when the date toolbar is shown; on hiding, Height
                // stays until CreateCharButtons recalculates it.
                _dateToolbarVisible = value;
                tsDateToolbar.Visible = value;
                if (value)
                {
                    Height = getHeight();
                }
            }
        }

        public DateToolbar DateToolbar
        {
            get
            {
                // Exposes the date toolbar so the host can read or set its period directly.
                return tsDateToolbar;
            }
        }

        #region Toolbar events

        #region Grid methods

        /// <summary>
        /// Handles the OnRefreshClick event of the tsbRefresh control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void tsbRefresh_Click(object sender, System.EventArgs e)
        {
            // The original sender (the button) is forwarded, not this control, unlike most events
            // raised here.
            if (OnGridRefreshClicked != null)
                OnGridRefreshClicked(sender, e);
        }

        /// <summary>
        /// Handles the OnEditClick event of the tsbEditGrid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void tsbEditGrid_Click(object sender, System.EventArgs e)
        {
            if (OnGridEditClicked != null)
                OnGridEditClicked(sender, e);
        }

        private void tsbAddFilter_Click(object sender, EventArgs e)
        {
            if (OnNewFilterClicked != null)
                OnNewFilterClicked(sender, e);
        }

        #endregion

        #endregion

        #region Filter toolbar

        /// <summary>
        /// Gets or sets the character filters collection.
        /// </summary>
        /// <value>The character filters collection.</value>
        public string AvailableCharFilters
        {
            get
            {
                return availableCharFilters;
            }
            set
            {
                // Parses a semicolon list. Example: "b;a;1;c" becomes ["B","A","1","C"]; entries
                // whose first char code is below 65 ('A') move to the end, giving "B;A;C;1;", and
                // a missing "*" is prepended: "*;B;A;C;1;".
                if (value == null)
                    value = string.Empty;

                // RemoveEmptyEntries guarantees every entry has at least one character, so s[0]
                // below is always valid.
                string[] tmp = value.ToUpper().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                StringBuilder sb = new StringBuilder();
                StringBuilder sbEnding = new StringBuilder();

                foreach (string s in tmp)
                {
                    if (s[0] < 65)
                        sbEnding.Append(s + ";");
                    else
                        sb.Append(s + ";");
                }

                availableCharFilters = sb.ToString() + sbEnding.ToString();
                // "*" is added whenever the list is not empty, which SelectedCharFilter relies on
                // for its fallback.
                if (availableCharFilters.IndexOf("*") == -1 && availableCharFilters.Length > 0)
                    availableCharFilters = "*;" + availableCharFilters;

                CreateCharButtons();
                // With nothing selected yet, the host may choose a letter in OnLoadFirstChar;
                // otherwise the first character of the list is taken, which is "*" when it was
                // prepended.
                if (selectedCharFilter == string.Empty && availableCharFilters.Length > 1)
                {
                    if (OnLoadFirstChar != null)
                        OnLoadFirstChar(null, EventArgs.Empty);
                    if (selectedCharFilter == string.Empty && availableCharFilters.Length > 1)
                        selectedCharFilter = availableCharFilters[0].ToString();
                }
                // Reassigning refreshes the checked state and colors of the new buttons and raises
                // OnFirstCharChanged if the value changed.
                SelectedCharFilter = selectedCharFilter;
            }
        }

        /// <summary>
        /// Creates control buttons for each item in availableCharFilters.
        /// </summary>
        private void CreateCharButtons()
        {
            //Remove previous buttons;
            for (int i = availableCharButtons.Count - 1; i >= 0; i--)
                availableCharButtons[i].Dispose();

            availableCharButtons.Clear();
            // Builds the buttons from the normalized list kept by the AvailableCharFilters setter;
            // tooltips need infrastructure.LanguageManager.
            string[] tmp = availableCharFilters.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            //Create new buttons
            foreach (string s in tmp)
            {
                ToolStripButton btn = new ToolStripButton();
                btn.Text = s.ToString();
                if (s != "*")
                    btn.ToolTipText = string.Format(infrastructure.LanguageManager.GetString(181), btn.Text);
                else
                    btn.ToolTipText = infrastructure.LanguageManager.GetString(180);

                btn.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.kostka_small_orange;
                btn.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                btn.ImageScaling = ToolStripItemImageScaling.None;

                btn.Checked = false;

                btn.Click += new EventHandler(CharButtonClick);
                // "*" goes to index 2, right after tslFirstCharLabel and tslSpacer from the
                // designer, so it appears first wherever it sits in the list.
                if (s == "*" && tsFirstChars.Items.Count > 1)
                    tsFirstChars.Items.Insert(2, btn);
                else
                    tsFirstChars.Items.Add(btn);

                availableCharButtons.Add(btn);
            }

            // Control height is the sum of the shown strips: main toolbar, the char strip when it
            // has buttons, and the date toolbar when visible.
            int h = Height;
            if (availableCharButtons.Count > 0)
            {
                tsFirstChars.Visible = true;
                h = tsToolbar.Height + tsFirstChars.Height;
            }
            else
            {
                tsFirstChars.Visible = false;
                h = tsToolbar.Height;
            }
            if (DateToolbarVisible)
            {
                h += tsDateToolbar.Height;
            }
            Height = h;
        }

        private int getHeight()
        {
            // Same sum as at the end of CreateCharButtons, without changing strip visibility.
            int h = Height;
            if (availableCharButtons.Count > 0)
            {
                h = tsToolbar.Height + tsFirstChars.Height;
            }
            else
            {
                h = tsToolbar.Height;
            }
            if (DateToolbarVisible)
            {
                h += tsDateToolbar.Height;
            }
            return h;
        }

        /// <summary>
        /// Updates controls representing string filters from editor.
        /// </summary>
        public void UpdateFastFilters()
        {
            // The selected fast filter is remembered so it can be reselected by Filter.ID after
            // the menu is rebuilt.
            FastFilter oldFilter = getSelectedFastFilter();
            //Save History
            if (fastFilterButtons.Count > 0 && historyLists != null && historyLists.Count > 0)
            {
                // Histories are saved before the rebuild, because loadHistoryLists at the end
                // replaces every list from storage.
                saveHistoryLists();
            }

            // Stops at index 1, so item 0, the plain search entry from the designer, is never
            // removed.
            for (int i = tsFastFilter.DropDownItems.Count - 1; i > 0; i--)
            {
                ToolStripItem ctrl = tsFastFilter.DropDownItems[i];
                if (ctrl.Tag is FastFilter)
                    tsFastFilter.DropDownItems.RemoveAt(i);
            }

            for (int i = fastFilterButtons.Count - 1; i >= 0; i--)
                fastFilterButtons[i].Dispose();
            fastFilterButtons.Clear();


            bool oldFilterFound = false;
            if (FastFilters != null)
            {
                foreach (FastFilter s in FastFilters)
                {
                    ToolStripMenuItem btn = new ToolStripMenuItem(s.caption);
                    btn.Tag = s;
                    btn.Click += new EventHandler(tsFastFilterMenuItem_Click);
                    btn.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.Filter2HS;
                    btn.ImageScaling = ToolStripItemImageScaling.None;

                    fastFilterButtons.Add(btn);
                    tsFastFilter.DropDownItems.Add(btn);

                    // The old selection is matched by Filter.ID because the list may hold new
                    // FastFilter instances; only text, tooltip and Tag are restored, the checked
                    // state is kept.
                    if (oldFilter != null && oldFilter.Filter.ID == s.Filter.ID)
                    {
                        tsFastFilter.Text = s.Name;
                        edtSearch.ToolTipText = s.ToolTip;
                        tsFastFilter.Tag = btn;
                        oldFilterFound = true;
                    }
                }
            }

            // If the old filter is gone, the control reverts to plain search, which raises
            // OnFastFilterChanged.
            if (!oldFilterFound)
            {
                setSearchMode();
            }

            // More than one item means at least one fast filter besides the search entry; then the
            // split button replaces the plain search button.
            bool visible = tsFastFilter.DropDownItems.Count > 1;
            tsFastFilter.Visible = visible;
            btnSearch.Visible = !visible;

            loadHistoryLists();
        }

        private void tscFilters_DropDown(object sender, EventArgs e)
        {
            // While the list is open the combo uses the normal text color; the active color
            // returns on close if the activate button is checked.
            tscFilters.ForeColor = System.Drawing.SystemColors.WindowText;
        }

        private void tscFilters_DropDownClosed(object sender, EventArgs e)
        {
            if (tsbActivateFilter.Checked)
                tscFilters.ForeColor = _activeFilterColor;
            else
                tscFilters.ForeColor = System.Drawing.SystemColors.WindowText;
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // The storage context comes from the parent form, so histories are reloaded once the
            // control is attached.
            if (Parent != null)
                loadHistoryLists();
        }


        #region Letter filter buttons

        void CharButtonClick(object sender, System.EventArgs e)
        {
            // The button text is the entry itself, for example "A" or "*".
            this.SelectedCharFilter = ((ToolStripButton)sender).Text;
        }

        public bool MassReplaceEnabled
        {
            get
            {
                // The setter only toggles Enabled; btnMassReplace is hidden in the designer.
                return btnMassReplace.Enabled;
            }
            set
            {
                btnMassReplace.Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets the selected character filter.
        /// </summary>
        /// <value>The selected char filter.</value>
        public string SelectedCharFilter
        {
            set
            {
                // Case-insensitive match; the matching button is checked and painted red, all
                // others reset.
                bool selectedCharExists = false;
                foreach (ToolStripButton btn in availableCharButtons)
                {
                    if (string.Compare(btn.Text, value, true) == 0)
                    {
                        selectedCharExists = true;
                        btn.Checked = true;
                        btn.ForeColor = Color.Red;
                        btn.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.kostka_red;
                    }
                    else
                    {
                        btn.Checked = false;
                        btn.ForeColor = this.ForeColor;
                        btn.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.kostka;
                    }
                }

                string oldValue = selectedCharFilter;

                // An unknown value falls back to "*" through a recursive call; "*" exists whenever
                // there are buttons, because the AvailableCharFilters setter adds it to any
                // non-empty list.
                if (selectedCharExists)
                    selectedCharFilter = value;
                else if (availableCharButtons.Count > 0)
                    SelectedCharFilter = "*";
                else
                    selectedCharFilter = string.Empty;

                // Raised only when the stored value actually changed.
                if (selectedCharFilter != oldValue && OnFirstCharChanged != null)
                    OnFirstCharChanged(this, EventArgs.Empty);
            }
            get
            {
                return selectedCharFilter;
            }
        }

        public void LoadCharsFromDB(string spName, int param1, int param2, int param3, int param4)
        {
            StringBuilder keys = new StringBuilder();
            try
            {
                // Appends the first column of every row as "value;"; the reader is disposed by the
                // using block even on error.
                using (System.Data.SqlClient.SqlDataReader reader = infrastructure.DbEngine.ExecuteReader(spName, param1, param2, param3, param4))
                {
                    while (reader.Read())
                        keys.Append(reader[0].ToString() + ";");
                }
                AvailableCharFilters = keys.ToString();
            }
            catch (Exception)
            {
                // Any failure, including a missing DbEngine, yields an empty list, which hides the
                // char strip.
                AvailableCharFilters = string.Empty;
            }

        }

        #endregion

        #endregion

        #region Filtry

        private void tsbEditFilter_Click(object sender, EventArgs e)
        {
            if (OnEditFilterClicked != null)
                OnEditFilterClicked(this, e);
        }


        public ToolStrip ToolBar
        {
            // Exposes the main strip; items added from outside shift the indices that UpdateGUI
            // and EnsureAddFiltersOrdering compute with.
            get { return tsToolbar; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the filters.
        /// </summary>
        /// <value>The filters.</value>
        public List<string> Filters
        {
            get
            {
                // Returns the display strings of all combo items, including the placeholder entry
                // when no filters were set.
                List<string> retVal = new List<string>();
                for (int i = 0; i <= tscFilters.Items.Count - 1; i++)
                    retVal.Add(tscFilters.Items[i].ToString());

                return retVal;
            }
            set
            {
                if (value == null)
                {
                    // null restores the placeholder state that UpdateTexts sets up, with all
                    // saved-filter buttons disabled; needs infrastructure.
                    tscFilters.Items.Clear();
                    tscFilters.Items.Add(infrastructure.LanguageManager.GetString(174));
                    tscFilters.SelectedIndex = 0;
                    tscFilters.Enabled = false;

                    tsbEditFilter.Enabled = false;
                    tsbActivateFilter.Enabled = false;
                    btnDeleteFilter.Enabled = false;
                }
                else
                {
                    tscFilters.BeginUpdate();
                    try
                    {
                        tscFilters.Items.Clear();
                        // Selecting index 0 raises SelectedIndexChanged and so OnFilterChanged; an
                        // empty list leaves the combo empty and the buttons as they were.
                        tscFilters.Items.AddRange(value.ToArray<Object>());
                        if (tscFilters.Items.Count > 0)
                        {
                            tscFilters.SelectedIndex = 0;
                            tscFilters.Enabled = true;
                            tsbEditFilter.Enabled = true;
                            tsbActivateFilter.Enabled = true;
                            btnDeleteFilter.Enabled = true;
                        }
                    }
                    finally
                    {
                        tscFilters.EndUpdate();
                    }
                }
            }
        }


        #endregion

        #region Gui initialization

        /// <summary>
        /// Prepares the GUI.
        /// </summary>
        public void PrepareGUI()
        {
            // Call after subscribing OnOverValuationClick and OnCurrencyRateClick: buttons without
            // subscribers are removed from the toolbar, and later subscriptions do not bring them
            // back.
            if (OnOverValuationClick != null)
                tsChangeCurrency.Visible = true;
            else
            {
                tsChangeCurrency.Visible = false;
                tsToolbar.Items.Remove(tsChangeCurrency);
            }

            if (OnCurrencyRateClick != null)
                tsRate.Visible = true;
            else
            {
                tsRate.Visible = false;
                tsToolbar.Items.Remove(tsRate);
            }
            Refresh();
        }

        public bool ViewSortedButtonVisible
        {
            get { return tsbViewUnSorted.Visible; }
            set
            {
                tsbViewUnSorted.Visible = value;
                // The button is removed from the toolbar rather than only hidden, and added back
                // at the end when shown; ContainsKey looks it up by Name.
                if (value && !tsToolbar.Items.ContainsKey("tsbViewUnSorted"))
                    tsToolbar.Items.Add(tsbViewUnSorted);
                else if (!value && tsToolbar.Items.ContainsKey("tsbViewUnSorted"))
                {
                    tsToolbar.Items.Remove(tsbViewUnSorted);
                }
            }
        }

        public bool ViewChangedButtonVisible
        {
            get { return tsbViewChanged.Visible; }
            set
            {
                tsbViewChanged.Visible = value;
                if (value && !tsToolbar.Items.ContainsKey("tsbViewChanged"))
                    tsToolbar.Items.Add(tsbViewChanged);
                else if (!value && tsToolbar.Items.ContainsKey("tsbViewChanged"))
                {
                    tsToolbar.Items.Remove(tsbViewChanged);
                }
                tsbViewChanged.Visible = value;

            }
        }

        public bool ViewUnpreparedButtonVisible
        {
            get { return tsbViewUnprepared.Visible; }
            set
            {
                tsbViewUnprepared.Visible = value;
                if (value && !tsToolbar.Items.ContainsKey("tsbViewUnprepared"))
                    tsToolbar.Items.Add(tsbViewUnprepared);
                else if (!value && tsToolbar.Items.ContainsKey("tsbViewUnprepared"))
                {
                    tsToolbar.Items.Remove(tsbViewUnprepared);
                }
            }
        }

        public bool ViewSortedButtonChecked
        {
            get { return tsbViewUnSorted.Checked; }
            set
            {
                tsbViewUnSorted.Checked = value;
            }
        }

        public bool ViewChangedButtonChecked
        {
            get { return tsbViewChanged.Checked; }
            set
            {
                tsbViewChanged.Checked = value;
            }
        }

        public bool ViewUnpreparedButtonChecked
        {
            get { return tsbViewUnprepared.Checked; }
            set
            {
                tsbViewUnprepared.Checked = value;
            }
        }

        public bool IsDateFilterActive
        {
            get
            {
                // A hidden date toolbar never counts as active, whatever its own state.
                return DateToolbarVisible && tsDateToolbar.IsFilterActive;
            }
        }

        public Period SelectedPeriod
        {
            get
            {
                // null whenever the date filter is inactive, so callers need not check
                // IsDateFilterActive first.
                if (IsDateFilterActive)
                    return tsDateToolbar.Period;
                return null;
            }
        }

        #endregion

        #region Filters

        public List<FastFilter> FastFilters
        {
            get
            {
                return _fastFilters;
            }
            set
            {
                // Assigning rebuilds the fast-filter menu and reloads the histories at once.
                _fastFilters = value;
                UpdateFastFilters();
            }
        }

        public int SelectedFilter
        {
            get
            {
                return tscFilters.SelectedIndex;
            }
            set
            {
                // The index must exist in tscFilters; ComboBox rejects out-of-range values other
                // than -1.
                tscFilters.SelectedIndex = value;
            }
        }

        public Filter FastFilter
        {
            get
            {
                // Builds the filter from the current text, null when no fast filter is active or
                // the text is empty; passing true makes format errors show a message instead of
                // throwing.
                return getFastFilter(true);
            }
        }

        public Image ActiveFilterIcon
        {
            get
            {
                // Returns the same resource the split button shows while a fast filter is active.
                return global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.FilterOn;
            }
        }

        public FastFilter SelectedFastFilter
        {
            get
            {
                return getSelectedFastFilter();
            }
            set
            {
                // null only unchecks the split button; the selected entry and its Tag stay.
                if (value == null)
                {
                    tsFastFilter.Checked = false;
                    tsFastFilter.ForeColor = System.Drawing.SystemColors.ControlText;
                }
                else
                {
                    foreach (ToolStripItem item in tsFastFilter.DropDownItems)
                    {
                        if (item is ToolStripMenuItem)
                        {
                            ToolStripMenuItem ftsSplitButtonItem = (item as ToolStripMenuItem);
                            // Matches by reference or by Filter.ID; the search entry has a null
                            // Tag and is skipped. The click handler both selects and activates the
                            // filter.
                            if (ftsSplitButtonItem.Tag != null && (ftsSplitButtonItem.Tag == value || (ftsSplitButtonItem.Tag as FastFilter).Filter.ID == value.Filter.ID))
                            {
                                tsFastFilterMenuItem_Click(ftsSplitButtonItem, null);
                                break;
                            }
                        }
                    }
                }
            }
        }

        private FastFilter getActiveFastFilter()
        {
            // Tag holds the chosen drop-down item; the plain search item has no FastFilter tag, so
            // this returns null in search mode.
            ToolStripMenuItem menuItem = tsFastFilter.Tag as ToolStripMenuItem;
            if (menuItem == null)
                return null;
            // Active means selected and checked, unlike getSelectedFastFilter, which ignores
            // Checked.
            if (!tsFastFilter.Checked)
                return null;

            FastFilter retVal = menuItem.Tag as FastFilter;
            return retVal;
        }

        private FastFilter getSelectedFastFilter()
        {
            ToolStripMenuItem menuItem = tsFastFilter.Tag as ToolStripMenuItem;
            if (menuItem == null)
                return null;

            FastFilter retVal = menuItem.Tag as FastFilter;
            return retVal;
        }


        private Filter getFastFilter(bool showFormatException)
        {
            try
            {
                FastFilter ff = getActiveFastFilter();
                if (ff == null)
                    return null;
                if (String.IsNullOrEmpty(edtSearch.Text))
                    return null;
                // Trailing spaces are removed before parsing; leading spaces are kept.
                return ff.getFilterForValue(edtSearch.Text.TrimEnd());
            }
            catch (FormatException)
            {
                // With the flag, a FormatException is reported through a module method identified
                // by a fixed Guid, the box is tinted and null is returned; without it the
                // exception propagates to getIsFastFilterCorrect.
                if (showFormatException)
                {
                    infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{C24814E8-9D31-457d-9C64-5C9665ADB07E}"), "UpdateStatusLabelInfo", new object[] { infrastructure.LanguageManager.GetString("Normal", "FilterToolbarControl.FastFilter.InvalidValueFormat") });
                    edtSearch.BackColor = Color.FromName("NavajoWhite");
                    return null;
                }
                else
                    throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region Events
        #region UI events

        /// <summary>
        /// Handles the OnRemoveClick event of the btnDeleteFilter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnDeleteFilter_Click(object sender, System.EventArgs e)
        {
            if (OnFilterDelete != null)
                OnFilterDelete(this, e);
        }

        private void tsbActivateFilter_Click(object sender, EventArgs e)
        {
            try
            {
                // The designer does not set CheckOnClick here, so the click toggles the state by
                // hand; CheckedChanged then recolors the combo and label.
                tsbActivateFilter.Checked = !tsbActivateFilter.Checked;
                if (!isEventsLocked())
                {
                    if (OnActivateFilterClicked != null)
                        OnActivateFilterClicked(this, tsbActivateFilter.Checked);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets the state of the activate filter button.
        /// </summary>
        /// <value>The state of the activate filter button.</value>
        public bool ActivateFilterButtonState
        {
            set
            {
                // Sets the state without raising OnActivateFilterClicked, so the host can sync the
                // button without getting its own change back.
                tsbActivateFilter.Checked = value;
                bool anyActive = IsAnyFilterActive(false, true, true, false);
                showSomeFiltersActive(anyActive);
            }
            get
            {
                return tsbActivateFilter.Checked;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether constraint exists.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if constraint exists; otherwise, <c>false</c>.
        /// </value>
        public bool ConstraintExists
        {
            set
            {
                // Each assignment re-runs UpdateGUI, which shows or hides the constraint-dependent
                // items and raises OnUpdateToolbar.
                this.constraintExists = value;
                UpdateGUI();
            }
            get
            {
                return constraintExists;
            }
        }

        public event EventHandler OnUpdateToolbar;

        /// <summary>
        /// Updates the GUI.
        /// </summary>
        private void UpdateGUI()
        {
            // The range runs from tsSeparatorSearch to the item before the first additional filter
            // or, with no filter shown, to tsbViewChanged. Items removed by PrepareGUI or the
            // view-button setters shift these indices.
            int filterStart = tsToolbar.Items.IndexOfKey("tsSeparatorSearch"); //first ToolBar alement
            int filterEnd = _minAddFilterButtonIndex - 1;                     //last ToolBar element
            if (filterEnd < 0)
                filterEnd = tsToolbar.Items.IndexOf(tsbViewChanged);

            // Without tsSeparatorSearch on the toolbar nothing is toggled, but OnUpdateToolbar is
            // still raised.
            if (filterStart > -1) // Constraint Exists
            {
                for (int i = filterStart; i <= filterEnd; i++)
                {
                    if (_minAddFilterButtonIndex != -1 && i >= _minAddFilterButtonIndex)
                        break;

                    tsToolbar.Items[i].Visible = constraintExists;

                }
            }

            // The toolbar strip, not this control, is passed as sender.
            if (OnUpdateToolbar != null)
                OnUpdateToolbar(tsToolbar, EventArgs.Empty);
        }

        private void tscFilters_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Also fires when the Filters setter selects index 0.
            if (OnFilterChanged != null)
                OnFilterChanged(this, e);
        }

        /// <summary>
        /// Handles the Click event of the btnMassReplace control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnMassReplace_Click(object sender, EventArgs e)
        {
            if (OnGridMassReplaceClicked != null)
                OnGridMassReplaceClicked(this, e);
        }

        /// <summary>
        /// Handles the OnSearchClick event of the btnSearch control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Searches only with a subscriber and non-empty trimmed text; the value enters the
            // history after the host has handled it.
            if (OnSearchClick != null)
            {
                SearchEventArgs args = new SearchEventArgs();
                args.SearchText = edtSearch.Text.TrimEnd();
                if (args.SearchText != string.Empty)
                {
                    OnSearchClick(this, args);
                    AddToHistory("search", args.SearchText);
                }
            }
        }

        /// <summary>
        /// Passed through a plain EventHandler, so OnSearchClick subscribers must cast the
        /// EventArgs to read SearchText.
        /// </summary>
        public class SearchEventArgs : System.EventArgs
        {
            public string SearchText;
        }

        private void AddToHistory(string listName, string value)
        {
            // Clearing Items resets the caret, so selection start and length are saved and
            // restored around the refill; only the first 50 history entries are offered.
            StringHistoryList shl = getHistoryList(listName.ToLower());
            shl.Add(value);
            int selStart = edtSearch.SelectionStart;
            int selLength = edtSearch.SelectionLength;
            edtSearch.Items.Clear();
            edtSearch.Items.AddRange(shl.First(50).ToArray<object>());
            edtSearch.SelectionStart = selStart;
            edtSearch.SelectionLength = selLength;
        }

        private StringHistoryList getHistoryList(string listName)
        {
            StringHistoryList retVal = null;
            // Keys are always lowercased, so "FastFilter-Price" and "fastfilter-price" share one
            // list.
            if (historyLists.ContainsKey(listName.ToLower()))
                retVal = historyLists[listName.ToLower()];
            else
            {
                retVal = new StringHistoryList();
                historyLists.Add(listName.ToLower(), retVal);
            }
            return retVal;
        }

        private void assignHistoryList(string listName)
        {
            StringHistoryList shl = getHistoryList(listName.ToLower());
            edtSearch.Items.Clear();
            // Autocomplete draws from the list items, so the dropdown and the suggestions show the
            // same history.
            edtSearch.Items.AddRange(shl.ToArray<object>());
            edtSearch.AutoCompleteSource = AutoCompleteSource.ListItems;
        }

        private string getParentContext()
        {
            // The context is the parent type name, so all toolbars under forms of the same type
            // share stored settings.
            if (!string.IsNullOrEmpty(_parentContext))
                return _parentContext;

            string retVal = string.Empty;
            // null without infrastructure; when the placement manager finds no parent, an empty
            // string is returned and not cached, so a later call tries again.
            if (infrastructure == null)
                return null;

            Control parent = infrastructure.FormPlacementManager.getParent(this);
            if (parent != null)
                retVal = parent.GetType().Name;
            _parentContext = retVal;
            return retVal;
        }

        private void loadHistoryLists()
        {
            if (infrastructure == null)
                return;
            string parentContext = getParentContext();
            // Each list is replaced from storage; the search list is also loaded into the combo,
            // fast-filter lists only when their filter is chosen.
            StringHistoryList shl = new StringHistoryList(infrastructure.FormPlacementManager.loadProperty(this, parentContext, "SearchHistory"));
            historyLists["search"] = shl;
            assignHistoryList("search");

            if (FastFilters != null)
            {
                foreach (FastFilter ff in FastFilters)
                {
                    // Stored under "FastFilter-<name>" but kept in memory under the lowercased
                    // key, matching getHistoryList.
                    shl = new StringHistoryList(infrastructure.FormPlacementManager.loadProperty(this, parentContext, "FastFilter-" + ff.Name));
                    historyLists["fastfilter-" + ff.Name.ToLower()] = shl;
                }
            }
        }

        private void saveHistoryLists()
        {
            if (infrastructure == null || infrastructure.FormPlacementManager == null)
                return;

            // getHistoryList creates missing lists, so every fast filter gets a stored entry,
            // possibly empty.
            StringHistoryList shl = getHistoryList("search");
            string s = shl.serialize();
            string parentContext = getParentContext();
            infrastructure.FormPlacementManager.saveProperty(this, parentContext, "SearchHistory", s);

            if (FastFilters != null)
            {
                foreach (FastFilter ff in FastFilters)
                {
                    shl = getHistoryList("FastFilter-" + ff.Name);
                    s = shl.serialize();
                    infrastructure.FormPlacementManager.saveProperty(this, parentContext, "FastFilter-" + ff.Name, s);
                }
            }
        }

        private void edtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // In fast-filter mode Enter does nothing here; the timer applies the text instead.
            if ((e.KeyCode == Keys.Return) && !isFastFilterActive())
                btnSearch_Click(sender, EventArgs.Empty);

        }

        public void FocusSearch()
        {
            edtSearch.Focus();
            // Focusing the search always leaves fast-filter mode: a selected fast filter is
            // replaced by plain search, which raises OnFastFilterChanged.
            if (tsFastFilter.Visible && tsFastFilter.Tag != null && tsFastFilter.Tag is ToolStripMenuItem)
            {
                ToolStripMenuItem menuItem = tsFastFilter.Tag as ToolStripMenuItem;
                if (menuItem.Tag is FastFilter)
                {
                    tsSearchMenuItem_Click(tsSearchMenuItem, new EventArgs());
                }
            }
        }

        public void DoSearch()
        {
            btnSearch_Click(this, EventArgs.Empty);
        }


        private void tsChangeCurrency_Click(object sender, EventArgs e)
        {
            if (OnOverValuationClick != null)
                OnOverValuationClick(sender, e);
        }

        private void tsbViewUnSorted_Click(object sender, EventArgs e)
        {
            // CheckOnClick toggles the button before Click, so the recolor below sees the new
            // state.
            if (OnViewSortedClick != null)
                OnViewSortedClick(sender, e);
            bool anyActive = IsAnyFilterActive(false, true, true, false);
            showSomeFiltersActive(anyActive);
        }

        private void tsToolbar_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        void tsRate_Click(object sender, EventArgs e)
        {
            if (OnCurrencyRateClick != null)
                OnCurrencyRateClick(sender, e);
        }

        void tsSearchMenuItem_Click(object sender, EventArgs e)
        {
            setSearchMode();
        }

        private void setSearchMode()
        {
            // Tag now points to tsSearchMenuItem, whose Tag is null, so getSelectedFastFilter and
            // getActiveFastFilter return null afterwards.
            edtSearch.BackColor = System.Drawing.SystemColors.Window;
            if (infrastructure != null && infrastructure.LanguageManager != null)
                edtSearch.ToolTipText = infrastructure.LanguageManager.GetString(this, "edtSearch.ToolTipText");

            tsFastFilter.Text = tsSearchMenuItem.Text;
            tsFastFilter.Tag = tsSearchMenuItem;
            tsFastFilter.Checked = false;
            tsFastFilter.Image = tsSearchMenuItem.Image;
            assignHistoryList("search");

            tsFastFilter.ForeColor = System.Drawing.SystemColors.ControlText;

            // Raised on every switch to search mode, even when search mode was already on.
            if (OnFastFilterChanged != null)
                OnFastFilterChanged(this, EventArgs.Empty);
        }

        private void tsFastFilterMenuItem_Click(object sender, EventArgs e)
        {
            edtSearch.BackColor = System.Drawing.SystemColors.Window;
            // Called from the menu and from the SelectedFastFilter setter (with e null); it
            // selects and checks the filter, and the FilterOn image replaces the item image set
            // just before.
            tsFastFilter.Text = (sender as ToolStripMenuItem).Text;
            tsFastFilter.Tag = sender;
            tsFastFilter.Image = (sender as ToolStripMenuItem).Image;
            tsFastFilter.Checked = true;
            tsFastFilter.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.FilterOn;
            tsFastFilter.ContextMenuStrip = ctxMenuFastFilter;
            FastFilter ff = getSelectedFastFilter();
            if (ff != null)
            {
                assignHistoryList("FastFilter-" + ff.Name);
                edtSearch.ToolTipText = ff.ToolTip;
            }

            // zkontrolujeme filtr
            if (!String.IsNullOrEmpty(edtSearch.Text))
            {
                bool isCorrect = getIsFastFilterCorrect();
                if (!isCorrect)
                    edtSearch.Text = string.Empty;
                else if (ff != null)
                    AddToHistory("FastFilter-" + ff.Name, edtSearch.Text);

                if (OnFastFilterChanged != null)
                    OnFastFilterChanged(this, e);
            }

            if (FastFilter != null)
                tsFastFilter.ForeColor = _activeFilterColor;
            else
                tsFastFilter.ForeColor = System.Drawing.SystemColors.ControlText;

            // Focus returns to the box so the user can type the value straight away.
            edtSearch.Focus();
        }

        private bool getIsFastFilterCorrect()
        {
            try
            {
                // Parses without the message path; also true when there is no active filter or no
                // text, since getFastFilter then returns null.
                Filter f = getFastFilter(false);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }


        private bool isFastFilterActive()
        {
            // True only when a FastFilter entry is selected and the split button is checked.
            if (tsFastFilter.Tag != null && tsFastFilter.Tag is ToolStripMenuItem)
            {
                ToolStripMenuItem menuItem = tsFastFilter.Tag as ToolStripMenuItem;
                if (menuItem.Tag is FastFilter)
                {
                    return tsFastFilter.Checked;
                }
            }
            return false;
        }



        private void tsFastFilter_ButtonClick(object sender, EventArgs e)
        {
            edtSearch.BackColor = System.Drawing.SystemColors.Window;
            if (tsFastFilter.Tag != null && tsFastFilter.Tag is ToolStripMenuItem)
            {
                ToolStripMenuItem menuItem = tsFastFilter.Tag as ToolStripMenuItem;
                if (menuItem.Tag is FastFilter)
                {
                    // In fast-filter mode the button toggles the filter on and off and tells the
                    // host; in search mode it acts as the search button.
                    tsFastFilter.Checked = !tsFastFilter.Checked;
                    if (tsFastFilter.Checked)
                    {
                        tsFastFilter.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.FilterOn;
                    }
                    else
                        tsFastFilter.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.Filter2HS;

                    if (OnFastFilterChanged != null)
                        OnFastFilterChanged(this, e);
                }
                else if (menuItem == tsSearchMenuItem)
                {
                    btnSearch_Click(sender, e);
                }
            }

            // Same color rule as the tick handler and the menu click.
            if (FastFilter != null)
                tsFastFilter.ForeColor = _activeFilterColor;
            else
                tsFastFilter.ForeColor = System.Drawing.SystemColors.ControlText;
        }

        private void edtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Restarting means disable then enable, so typing keeps pushing the tick 1500 ms
            // ahead; outside fast-filter mode the timer stays off.
            fastFilterTimer.Enabled = false;
            if (isFastFilterActive())
            {
                edtSearch.BackColor = System.Drawing.SystemColors.Window;
                fastFilterTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Color.Empty until ActiveFilterColor is set; it is also passed on to the date toolbar.
        /// </summary>
        private Color _activeFilterColor;

        public Color ActiveFilterColor
        {
            get
            {
                return _activeFilterColor;
            }
            set
            {
                _activeFilterColor = value;
                tsDateToolbar.ActiveFilterColor = _activeFilterColor;
            }
        }

        private void edtSearch_Enter(object sender, EventArgs e)
        {
            edtSearch.SelectAll();
        }

        private void tsbActivateFilter_CheckedChanged(object sender, EventArgs e)
        {
            // The combo and the "Filters" label follow the activate button; when unchecked, the
            // label stays colored if another filter is still active.
            if (tsbActivateFilter.Checked)
                tscFilters.ForeColor = _activeFilterColor;
            else
                tscFilters.ForeColor = System.Drawing.SystemColors.WindowText;
            if (tsbActivateFilter.Checked)
            {
                this.tsbActivateFilter.ToolTipText = this.infrastructure.LanguageManager.GetString(173);
                tsbActivateFilter.Image = Quaretix.InShop.Designer.GUI.Components.Properties.Resources.FilterOn;
                showSomeFiltersActive(true);
            }
            else
            {
                this.tsbActivateFilter.ToolTipText = this.infrastructure.LanguageManager.GetString(172);
                tsbActivateFilter.Image = Quaretix.InShop.Designer.GUI.Components.Properties.Resources.FilterOff;
                bool anyActive = IsAnyFilterActive(false, true, true, false);
                showSomeFiltersActive(anyActive);
            }

        }

        private void edtSearch_TextChanged(object sender, EventArgs e)
        {
            if (isFastFilterActive())
            {
                edtSearch.BackColor = System.Drawing.SystemColors.Window;
                // Disable then enable restarts the interval, so the tick fires 1500 ms after the
                // last change, including changes made by code such as the FastFilterValue setter.
                fastFilterTimer.Enabled = false;
                fastFilterTimer.Enabled = true;
            }
        }

        public void SetFilterName(int index, string name)
        {
            // Out-of-range indices are ignored silently.
            if (index >= 0 && tscFilters.Items.Count > 0 && index < tscFilters.Items.Count)
                tscFilters.Items[index] = name;
        }

        private void edtSearch_Leave(object sender, EventArgs e)
        {

        }

        private void edtSearch_TextUpdate(object sender, EventArgs e)
        {
        }

        private void tsbViewChanged_Click(object sender, EventArgs e)
        {
            // Suppressed while events are locked, but the label is recolored in any case.
            if (!isEventsLocked())
            {
                if (OnViewChangedClick != null)
                    OnViewChangedClick(sender, e);
            }
            bool anyActive = IsAnyFilterActive(false, true, true, false);
            showSomeFiltersActive(anyActive);
        }

        private void tsSeparatorSearch_MouseDown(object sender, MouseEventArgs e)
        {
            _originalX = e.X;
            _originalWidth = edtSearch.Width;
        }

        private void tsSeparatorSearch_MouseUp(object sender, MouseEventArgs e)
        {
            _searchResizing = false;
        }

        private void tsSeparatorSearch_MouseLeave(object sender, EventArgs e)
        {
        }

        private void tsSeparatorSearch_MouseMove(object sender, MouseEventArgs e)
        {
            // Both search boxes follow the horizontal drag offset from MouseDown; moves of one
            // pixel or less are ignored.
            if (_searchResizing)
            {
                int newX = e.X - _originalX;
                if (Math.Abs(newX) > 1)
                {
                    edtSearch.Width = _originalWidth + newX;
                    edtSearch1.Width = _originalWidth + newX;
                }
            }
        }

        public FastFilter ActiveFastFilter
        {
            get
            {
                return getActiveFastFilter();
            }
            set
            {
                // Goes through SelectedFastFilter, so assigning a filter both selects and
                // activates it.
                SelectedFastFilter = value;
            }
        }

        private void tsbViewUnprepared_Click(object sender, EventArgs e)
        {
            if (!isEventsLocked())
            {
                if (OnViewUnpreparedClick != null)
                    OnViewUnpreparedClick(sender, e);
            }
            bool anyActive = IsAnyFilterActive(false, true, true, false);
            showSomeFiltersActive(anyActive);
        }

        public string FastFilterValue
        {
            get
            {
                // Trailing spaces are trimmed as in getFastFilter; the setter trims both ends, and
                // null clears the box.
                return edtSearch.Text.TrimEnd();
            }
            set
            {
                if (value != null)
                    edtSearch.Text = value.Trim();
                else
                    edtSearch.Text = "";
            }
        }

        private bool _UserFiltersDisabled = false;

        public bool UserFiltersDisabled
        {
            get
            {
                return _UserFiltersDisabled;
            }
            set
            {
                // Disabling hides the saved-filter controls and the new-filter button, then tidies
                // separators.
                _UserFiltersDisabled = value;
                setUserFiltersEnabled(!_UserFiltersDisabled);
            }
        }

        private void setUserFiltersEnabled(bool value)
        {
            tsbAddFilter.Visible = value;
            // The "Filters" label is hidden in both cases.
            tslFilters.Visible = false;
            tscFilters.Visible = value;
            tsbActivateFilter.Visible = value;
            tsbEditFilter.Visible = value;
            btnDeleteFilter.Visible = value;
            mainToolbarUpdated();
        }

        private void mainToolbarUpdated()
        {
            // Only visible items are examined: a separator directly after another visible
            // separator is hidden, and so is a trailing one. Example: [btn, sep, sep, btn, sep]
            // hides the second and the last separator.
            List<ToolStripItem> visibles = new List<ToolStripItem>();
            foreach (ToolStripItem act in tsToolbar.Items)
            {
                if (act.Visible)
                    visibles.Add(act);
            }
            bool anyHidden = false;

            {

                ToolStripItem prev = null;

                foreach (ToolStripItem act in visibles)
                {
                    if (prev is ToolStripSeparator && act is ToolStripSeparator && act.Visible)
                    {
                        act.Visible = false;
                        anyHidden = true;
                    }
                    prev = act;
                }
                if (prev != null && prev.Visible && prev is ToolStripSeparator)
                {
                    prev.Visible = false;
                    anyHidden = true;
                }
            }
            if (anyHidden)
            {
                if (_addFilterControls != null && _addFilterControls.Count > 0)
                    { }
            }
        }


        /// <summary>
        /// zjisti, zda je aspon jeden filtr aktivni
        /// </summary>
        private bool IsAnyFilterActive(bool includingFastFilter, bool includingButtons, bool includingAddFilters, bool includingDateFilter)
        {
            // tsbActivateFilter counts whatever the flags say; the flags add the fast filter, the
            // view buttons, the additional filters and the date filter. Every caller here passes
            // (false, true, true, false).
            bool retVal = false;
            if (includingFastFilter)
            {
                if (FastFilter != null)
                    retVal = true;
            }
            if (tsbActivateFilter.Checked)
            {
                retVal = true;
            }
            if (includingButtons)
            {
                if (ViewUnpreparedButtonChecked)
                {
                    retVal = true;
                }
                if (ViewSortedButtonChecked)
                {
                    retVal = true;
                }
                if (ViewChangedButtonChecked)
                {
                    retVal = true;
                }
            }
            if (includingAddFilters)
            {
                foreach (AddFilterHolder holder in _addFilterControls)
                {
                    if (holder.AddFilterControl.Active)
                    {
                        retVal = true;
                    }
                }
            }
            if (includingDateFilter)
            {
                if (IsDateFilterActive)
                    retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// zobrazi pruhledny nadpis, je-li nektery filtr aktivni
        /// </summary>
        private void showSomeFiltersActive(bool value)
        {
            // The label is colored when any filter is active and uses the default color otherwise.
            if (value)
                tslFilters.ForeColor = _activeFilterColor;
            else
                tslFilters.ForeColor = System.Drawing.SystemColors.ControlText;
        }

        /// <summary>
        /// pri kliku na nadpis filtru se zrusi vsechny nastavene filtry
        /// </summary>
        private void tslFilters_Click(object sender, EventArgs e)
        {
            bool changed = false;
            // Events are locked so each cleared filter stays silent and the host gets one
            // OnActivateFilterClicked(false) afterwards; fast and date filters are not touched.
            lockEvents();
            try
            {
                if (tsbActivateFilter.Checked)
                {
                    // Setting Checked still raises CheckedChanged, which recolors the combo and
                    // label; only the outgoing events are locked.
                    tsbActivateFilter.Checked = false;
                    changed = true;
                }
                if (ViewUnpreparedButtonChecked)
                {
                    tsbViewUnprepared.Checked = false;
                    changed = true;
                }
                if (ViewSortedButtonChecked)
                {
                    tsbViewUnSorted.Checked = false;
                    changed = true;
                }
                if (ViewChangedButtonChecked)
                {
                    ViewChangedButtonChecked = false;
                    changed = true;
                }
                foreach (AddFilterHolder holder in _addFilterControls)
                {
                    if (holder.AddFilterControl.Active)
                    {
                        changed = true;
                        holder.AddFilterControl.Active = false;
                    }
                }
            }
            finally
            {
                unlockEvents();
            }
            if (changed)
            {
                // Nothing is raised when no filter was active.
                showSomeFiltersActive(false);

                if (OnActivateFilterClicked != null)
                    OnActivateFilterClicked(this, false);
            }
        }

        public event EventHandler OnGridRefreshClicked;
        public event EventHandler OnGridEditClicked;
        public event EventHandler OnGridMassReplaceClicked;
        public event EventHandler OnNewFilterClicked;
        public event EventHandler OnEditFilterClicked;
        public event EventHandler OnFastFilterEditClicked;
        public event EventHandler OnFastFilterDeleteClicked;
        public event EventHandler OnFirstCharChanged;
        public event EventHandler OnFilterDelete;
        public event EventHandler OnFilterChanged;
        public event EventHandler OnFastFilterChanged;
        public event EventHandler OnDateFilterChanged;
        /// <summary>
        /// Raised with SearchEventArgs carrying the trimmed search text.
        /// </summary>
        public event EventHandler OnSearchClick;
        public event EventHandler OnOverValuationClick;
        public event EventHandler OnCurrencyRateClick;
        public event EventHandler OnViewSortedClick;
        public event EventHandler OnViewUnpreparedClick;
        public event EventHandler OnViewChangedClick;
        public event EventHandler OnAddFilterChanged;
        public event EventHandler OnLoadFirstChar;
        public event EventHandler<DuplicateFilterEventArgs> OnDuplicateFilterClicked;

        /// <summary>
        /// buttonState is the new checked state of the activate button, or false after
        /// tslFilters_Click cleared the filters.
        /// </summary>
        public delegate void DlgOnActivateFilterClicked(object sender, bool buttonState);
        public event DlgOnActivateFilterClicked OnActivateFilterClicked;

        #endregion

        private void ctxMenuAddFilter_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The remove item is shown only for duplicates; the move items are enabled by the
            // filter's rank among visible holders, so the first cannot move left and the last
            // cannot move right.
            bool canRemoveFilter = false;
            IAddFilterControl afcCtrl = getParentAddFilterControl(ctxMenuAddFilter.SourceControl);
            if (afcCtrl != null)
            {
                AddFilterHolder holder = findHolderByControl(afcCtrl);
                if (holder.MainHolder != null)
                    canRemoveFilter = true;
                int visibleIndex = _addFilterControls.getVisibleIndex(holder);
                bool atBegin = visibleIndex == 0;
                bool atEnd = visibleIndex == _addFilterControls.VisibleCount - 1;
                tsCtxMenuMoveToFirst.Enabled = !atBegin;
                tsCtxMenuMoveToLeft.Enabled = !atBegin;
                tsCtxMenuMoveToEnd.Enabled = !atEnd;
                tsCtxMenuMoveToRight.Enabled = !atEnd;
            }
            else
            {
                // Neměl by tu nastat!!!
                e.Cancel = true;
            }
            tsCtxMenuRemoveFilter.Visible = canRemoveFilter;
        }

        #region Duplikovane filtry

        private void RegisterDuplicatedFilter(string uniqKey, string filterType, int index)
        {
            // Dictionary.Add throws if the key is already registered; the whole set is saved
            // immediately.
            DuplicatedFilter df = new DuplicatedFilter(uniqKey, filterType, index);
            _duplicatedFilters.Add(uniqKey, df);
            SaveDuplicatedFilters();

        }

        private void UnregisterDuplicatedFilter(string uniqKey)
        {
            // Unknown keys are ignored, so removing a filter never saves needlessly.
            if (_duplicatedFilters.ContainsKey(uniqKey))
            {
                _duplicatedFilters.Remove(uniqKey);
                SaveDuplicatedFilters();
            }
        }

        private void SaveDuplicatedFilters()
        {
            // The whole set is rewritten on each change; needs infrastructure.
            string data = _duplicatedFilters.ToString();
            string parentContext = getParentContext();
            infrastructure.FormPlacementManager.saveProperty(this, parentContext, "DuplicatedFilters", data);

        }

        public void LoadDuplicatedFilters()
        {
            string parentContext = getParentContext();
            // A stored set replaces the in-memory one; with nothing stored the current set is
            // kept.
            string data = infrastructure.FormPlacementManager.loadProperty(this, parentContext, "DuplicatedFilters") as string;
            if (data != null)
            {
                _duplicatedFilters.LoadFromJSON(data);
            }
            // FindAll takes a snapshot before duplicates are added, so the loop never enumerates
            // the collection it is growing.
            List<AddFilterHolder> anyDuplicable = _addFilterControls.FindAll(holder => holder.Options != null && holder.Options.Duplicable);

            foreach (AddFilterHolder holder in anyDuplicable)
            {
                if (holder.Options.Duplicable)
                {
                    // Only originals (Index 0) restore copies; each stored duplicate of the same
                    // type asks the host for a new control, as a menu click does.
                    if (holder.Index == 0)
                    {
                        List<DuplicatedFilter> dupFilters = _duplicatedFilters.findAllByFilterType(holder.FilterType);
                        foreach (DuplicatedFilter df in dupFilters)
                        {
                            DuplicateFilterEventArgs args = new DuplicateFilterEventArgs();
                            args.FilterType = holder.FilterType;

                            if (OnDuplicateFilterClicked != null)
                                OnDuplicateFilterClicked(this, args);
                            if (args.AddFilterControl != null)
                            {
                                // Index is raised to the highest restored number so new copies
                                // continue from there. Example: stored "Price-1" and "Price-3"
                                // leave Index 3, and the next duplicate becomes "Price-4".
                                holder.Index = Math.Max(holder.Index, df.Index);
                                // Restored copies inherit the original's options but are visible
                                // by default and not duplicable themselves.
                                AddFilterOptions newOptions = new AddFilterOptions(holder.Options);
                                newOptions.DefaultVisible = true;
                                newOptions.Duplicable = false;
                                AddFilterControl(df.UniqKey, df.FilterType, args.AddFilterControl, newOptions, df.Index, holder);

                                if (holder.showHideMenuItem != null)
                                    holder.showHideMenuItem.Text = "1. " + holder.AddFilterControl.AddRemoveMenuCaption;
                            }
                        }
                    }
                }
            }
            _duplicatedFiltersLoaded = true;
        }

        private class DuplicatedFilters : Dictionary<string, DuplicatedFilter>
        {
            /// <summary>
            /// Serializes as an object whose "filters" member holds one object per entry with
            /// UniqKey, FilterType and Index; LoadFromJSON reads the same shape.
            /// </summary>
            public override string ToString()
            {
                string retVal = string.Empty;
                JSONItemsList list = new JSONItemsList();
                List<JSONObject> jsonList = new List<JSONObject>();
                foreach (string key in Keys)
                {
                    JSONObject jsonObj = this[key].ToJSON();
                    jsonList.Add(jsonObj);
                }
                list.Add("filters", jsonList.ToArray());
                JSONObject joVisibleFilters = new JSONObject(list);
                retVal = joVisibleFilters.ToString();
                return retVal;
            }

            public void LoadFromJSON(string jsonText)
            {
                // Clears first, so the stored set fully replaces the current one; unreadable
                // entries are skipped.
                Clear();
                JSONObject jsonObject = JSONParser.Parse(jsonText);
                JSONObject[] jsonList = jsonObject.GetJSONObjectsArray("filters");
                foreach (JSONObject jo in jsonList)
                {
                    DuplicatedFilter newDuplFilter = DuplicatedFilter.CreateFromJSON(jo);
                    if(newDuplFilter != null)
                        Add(newDuplFilter.UniqKey, newDuplFilter);
                }
            }

            public List<DuplicatedFilter> findAllByFilterType(string filterType)
            {
                List<DuplicatedFilter> retVal = new List<DuplicatedFilter>();
                foreach (string key in Keys)
                {
                    // Case-insensitive type match, so "price" finds duplicates of "Price".
                    if (string.Compare(this[key].FilterType, filterType, true) == 0)
                        retVal.Add(this[key]);
                }
                return retVal;
            }
        }

        /// <summary>
        /// One persisted duplicate: its unique key, the original's key and its number.
        /// </summary>
        private class DuplicatedFilter
        {
            public DuplicatedFilter(string key, string aType, int index)
            {
                UniqKey = key;
                FilterType = aType;
                Index = index;
            }

            public override string ToString()
            {
                JSONObject jo = ToJSON();
                return jo.ToString();
            }

            internal JSONObject ToJSON()
            {
                // Keys are compared case-insensitively within the dictionary built here.
                Dictionary<string, object> dictionary = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
                dictionary.Add("UniqKey", UniqKey);
                dictionary.Add("FilterType", FilterType);
                dictionary.Add("Index", this.Index);

                JSONObject jo = new JSONObject(dictionary);
                return jo;
            }

            public static DuplicatedFilter CreateFromJSON(JSONObject jsonObject)
            {
                // Any read or conversion failure returns null so LoadFromJSON skips the entry; if
                // the Index lookup yields null, Convert.ToInt32 gives 0.
                try
                {
                    string key = jsonObject["UniqKey"] as string;
                    string fType = jsonObject["FilterType"] as string;
                    int index = Convert.ToInt32(jsonObject["Index"]);
                    DuplicatedFilter retVal = new DuplicatedFilter(key, fType,index);
                    return retVal;
                }
                catch (Exception)
                {
                    return null;
                }
            }

            public string UniqKey;
            public string FilterType;
            public int Index;
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        private ToolStrip tsToolbar;
        private ToolStripButton tsbRefresh;
        private ToolStripButton tsbEditGrid;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsbActivateFilter;
        private ToolStripLabel tslFilters;
        private ToolStripComboBox tscFilters;
        private ToolStripButton tsbEditFilter;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton tsbAddFilter;
        private ToolStripLabel tslFirstCharFilter;
        private ToolStrip tsFirstChars;
        private ToolStripLabel tslFirstCharLabel;
        private ToolStripLabel tslSpacer;
        private ToolStripButton btnDeleteFilter;
        private ToolStripButton btnMassReplace;
        private ToolStripSeparator toolStripSeparator4;
        /// <summary>
        /// Hidden text box; the search resize keeps its width equal to edtSearch's.
        /// </summary>
        private ToolStripTextBox edtSearch1;
        private ToolStripSeparator tsSeparatorSearch;
        private ToolStripButton btnSearch;
        private ToolStripButton tsChangeCurrency;
        private ToolStripButton tsbViewUnSorted;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton tsRate;
        /// <summary>
        /// The split button's Tag holds the chosen drop-down item and Checked marks whether a fast
        /// filter is active.
        /// </summary>
        private PKToolStripSplitButton tsFastFilter;
        private ToolStripMenuItem tsSearchMenuItem;
        /// <summary>
        /// Search input whose items are the current history list.
        /// </summary>
        private PKToolStripComboBox edtSearch;
        private ContextMenuStrip ctxMenuSearch;
        private ToolStripMenuItem ctxMenuSearchItem1;
        private ContextMenuStrip ctxMenuFastFilter;
        private ToolStripMenuItem ctxMenuFastFilterEdit;
        private DateToolbar tsDateToolbar;
        private ToolStripMenuItem ctxMenuFastFilterDelete;
        private ToolStripButton tsbViewChanged;
        private ToolStripButton tsbViewUnprepared;
        private ToolStripDropDownButton tsShowAdditionalFilters;
        private ToolStripSeparator tsDuplicateSeparator;
        private ToolStripMenuItem tsDuplicateFiltersMain;
        private ContextMenuStrip ctxMenuAddFilter;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem tsCtxMenuHideFilter;
        private ToolStripMenuItem tsCtxMenuRemoveFilter;
        private ToolStripMenuItem tsCtxMenuMoveFilter;
        private ToolStripMenuItem tsCtxMenuMoveToFirst;
        private ToolStripMenuItem tsCtxMenuMoveToLeft;
        private ToolStripMenuItem tsCtxMenuMoveToRight;
        private ToolStripMenuItem tsCtxMenuMoveToEnd;

        /// <summary>
        /// The order of items added to tsToolbar here sets the indices that UpdateGUI reads; filter
        /// items are appended after tsShowAdditionalFilters at run time.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterToolbarControl));
            this.tsToolbar = new ToolStrip();
            this.tsbRefresh = new ToolStripButton();
            this.tsbEditGrid = new ToolStripButton();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.edtSearch1 = new ToolStripTextBox();
            this.tsFastFilter = new PKToolStripSplitButton();
            this.ctxMenuFastFilter = new ContextMenuStrip(this.components);
            this.ctxMenuFastFilterEdit = new ToolStripMenuItem();
            this.ctxMenuFastFilterDelete = new ToolStripMenuItem();
            this.tsSearchMenuItem = new ToolStripMenuItem();
            this.edtSearch = new PKToolStripComboBox();
            this.btnSearch = new ToolStripButton();
            this.tsSeparatorSearch = new ToolStripSeparator();
            this.tsChangeCurrency = new ToolStripButton();
            this.tsRate = new ToolStripButton();
            this.btnMassReplace = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.tslFilters = new ToolStripLabel();
            this.tscFilters = new ToolStripComboBox();
            this.tsbActivateFilter = new ToolStripButton();
            this.tsbEditFilter = new ToolStripButton();
            this.btnDeleteFilter = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.tsbAddFilter = new ToolStripButton();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.tsbViewUnprepared = new ToolStripButton();
            this.tsbViewUnSorted = new ToolStripButton();
            this.tslFirstCharFilter = new ToolStripLabel();
            this.tsbViewChanged = new ToolStripButton();
            this.tsShowAdditionalFilters = new ToolStripDropDownButton();
            this.tsDuplicateSeparator = new ToolStripSeparator();
            this.tsDuplicateFiltersMain = new ToolStripMenuItem();
            this.tsFirstChars = new ToolStrip();
            this.tslFirstCharLabel = new ToolStripLabel();
            this.tslSpacer = new ToolStripLabel();
            this.ctxMenuSearch = new ContextMenuStrip(this.components);
            this.ctxMenuSearchItem1 = new ToolStripMenuItem();
            this.tsDateToolbar = new DateToolbar();
            this.ctxMenuAddFilter = new ContextMenuStrip(this.components);
            this.tsCtxMenuMoveFilter = new ToolStripMenuItem();
            this.tsCtxMenuMoveToFirst = new ToolStripMenuItem();
            this.tsCtxMenuMoveToLeft = new ToolStripMenuItem();
            this.tsCtxMenuMoveToRight = new ToolStripMenuItem();
            this.tsCtxMenuMoveToEnd = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.tsCtxMenuHideFilter = new ToolStripMenuItem();
            this.tsCtxMenuRemoveFilter = new ToolStripMenuItem();
            this.tsToolbar.SuspendLayout();
            this.ctxMenuFastFilter.SuspendLayout();
            this.tsFirstChars.SuspendLayout();
            this.ctxMenuSearch.SuspendLayout();
            this.ctxMenuAddFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsToolbar
            // 
            this.tsToolbar.GripStyle = ToolStripGripStyle.Hidden;
            this.tsToolbar.ImageScalingSize = new Size(24, 24);
            this.tsToolbar.Items.AddRange(new ToolStripItem[] {
                this.tsbRefresh,
                this.tsbEditGrid,
                this.toolStripSeparator4,
                this.edtSearch1,
                this.tsFastFilter,
                this.edtSearch,
                this.btnSearch,
                this.tsSeparatorSearch,
                this.tsChangeCurrency,
                this.tsRate,
                this.btnMassReplace,
                this.toolStripSeparator1,
                this.tslFilters,
                this.tscFilters,
                this.tsbActivateFilter,
                this.tsbEditFilter,
                this.btnDeleteFilter,
                this.toolStripSeparator2,
                this.tsbAddFilter,
                this.toolStripSeparator5,
                this.tsbViewUnprepared,
                this.tsbViewUnSorted,
                this.tslFirstCharFilter,
                this.tsbViewChanged,
                this.tsShowAdditionalFilters});
            this.tsToolbar.Location = new Point(0, 0);
            this.tsToolbar.Name = "tsToolbar";
            this.tsToolbar.Padding = new Padding(0, 0, 2, 0);
            this.tsToolbar.Size = new Size(1578, 33);
            this.tsToolbar.TabIndex = 3;
            this.tsToolbar.Text = "toolStrip1";
            this.tsToolbar.ItemClicked += new ToolStripItemClickedEventHandler(this.tsToolbar_ItemClicked);
            // 
            // tsbRefresh
            // 
            this.tsbRefresh.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbRefresh.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.tsbRefresh;
            this.tsbRefresh.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbRefresh.ImageTransparentColor = Color.Magenta;
            this.tsbRefresh.Name = "tsbRefresh";
            this.tsbRefresh.Overflow = ToolStripItemOverflow.Never;
            this.tsbRefresh.Size = new Size(23, 30);
            this.tsbRefresh.Text = "toolStripButton11";
            this.tsbRefresh.Click += new EventHandler(this.tsbRefresh_Click);
            // 
            // tsbEditGrid
            // 
            this.tsbEditGrid.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbEditGrid.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.tsbEditGrid;
            this.tsbEditGrid.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbEditGrid.ImageTransparentColor = Color.Magenta;
            this.tsbEditGrid.Name = "tsbEditGrid";
            this.tsbEditGrid.Overflow = ToolStripItemOverflow.Never;
            this.tsbEditGrid.Size = new Size(23, 30);
            this.tsbEditGrid.Text = "toolStripButton11";
            this.tsbEditGrid.Click += new EventHandler(this.tsbEditGrid_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(6, 33);
            // 
            // edtSearch1
            // 
            this.edtSearch1.AutoSize = false;
            this.edtSearch1.BackColor = SystemColors.Window;
            this.edtSearch1.Name = "edtSearch1";
            this.edtSearch1.Size = new Size(118, 31);
            this.edtSearch1.Visible = false;
            this.edtSearch1.KeyDown += new KeyEventHandler(this.edtSearch_KeyDown);
            this.edtSearch1.KeyPress += new KeyPressEventHandler(this.edtSearch_KeyPress);
            // 
            // tsFastFilter
            // 
            this.tsFastFilter.Checked = false;
            this.tsFastFilter.ContextMenuStrip = this.ctxMenuFastFilter;
            this.tsFastFilter.DropDownItems.AddRange(new ToolStripItem[] {
                this.tsSearchMenuItem});
            this.tsFastFilter.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.search_glyph;
            this.tsFastFilter.ImageScaling = ToolStripItemImageScaling.None;
            this.tsFastFilter.ImageTransparentColor = Color.Magenta;
            this.tsFastFilter.Name = "tsFastFilter";
            this.tsFastFilter.Size = new Size(101, 30);
            this.tsFastFilter.Text = "Hledat";
            this.tsFastFilter.ButtonClick += new EventHandler(this.tsFastFilter_ButtonClick);
            // 
            // ctxMenuFastFilter
            // 
            this.ctxMenuFastFilter.ImageScalingSize = new Size(24, 24);
            this.ctxMenuFastFilter.Items.AddRange(new ToolStripItem[] {
                this.ctxMenuFastFilterEdit,
                this.ctxMenuFastFilterDelete});
            this.ctxMenuFastFilter.Name = "ctxMenuFastFilter";
            this.ctxMenuFastFilter.Size = new Size(185, 64);
            // 
            // ctxMenuFastFilterEdit
            // 
            this.ctxMenuFastFilterEdit.Name = "ctxMenuFastFilterEdit";
            this.ctxMenuFastFilterEdit.Size = new Size(184, 30);
            this.ctxMenuFastFilterEdit.Text = "Upravit filtr...";
            // 
            // ctxMenuFastFilterDelete
            // 
            this.ctxMenuFastFilterDelete.Name = "ctxMenuFastFilterDelete";
            this.ctxMenuFastFilterDelete.Size = new Size(184, 30);
            this.ctxMenuFastFilterDelete.Text = "Odstranit";
            // 
            // tsSearchMenuItem
            // 
            this.tsSearchMenuItem.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.search_glyph;
            this.tsSearchMenuItem.Name = "tsSearchMenuItem";
            this.tsSearchMenuItem.Size = new Size(148, 30);
            this.tsSearchMenuItem.Text = "Hledat";
            this.tsSearchMenuItem.Click += new EventHandler(this.tsSearchMenuItem_Click);
            // 
            // edtSearch
            // 
            this.edtSearch.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.edtSearch.AutoSize = false;
            this.edtSearch.ContextMenuStrip = null;
            this.edtSearch.Name = "edtSearch";
            this.edtSearch.Size = new Size(208, 33);
            this.edtSearch.TextUpdate += new EventHandler(this.edtSearch_TextUpdate);
            this.edtSearch.Enter += new EventHandler(this.edtSearch_Enter);
            this.edtSearch.Leave += new EventHandler(this.edtSearch_Leave);
            this.edtSearch.KeyDown += new KeyEventHandler(this.edtSearch_KeyDown);
            this.edtSearch.KeyPress += new KeyPressEventHandler(this.edtSearch_KeyPress);
            this.edtSearch.TextChanged += new EventHandler(this.edtSearch_TextChanged);
            // 
            // btnSearch
            // 
            this.btnSearch.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.btnSearch.ImageTransparentColor = Color.Magenta;
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new Size(68, 30);
            this.btnSearch.Text = "Hledat";
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            // 
            // tsSeparatorSearch
            // 
            this.tsSeparatorSearch.Name = "tsSeparatorSearch";
            this.tsSeparatorSearch.Size = new Size(6, 33);
            this.tsSeparatorSearch.MouseDown += new MouseEventHandler(this.tsSeparatorSearch_MouseDown);
            this.tsSeparatorSearch.MouseLeave += new EventHandler(this.tsSeparatorSearch_MouseLeave);
            this.tsSeparatorSearch.MouseMove += new MouseEventHandler(this.tsSeparatorSearch_MouseMove);
            this.tsSeparatorSearch.MouseUp += new MouseEventHandler(this.tsSeparatorSearch_MouseUp);
            // 
            // tsChangeCurrency
            // 
            this.tsChangeCurrency.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsChangeCurrency.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.tsChangeCurrency;
            this.tsChangeCurrency.ImageScaling = ToolStripItemImageScaling.None;
            this.tsChangeCurrency.ImageTransparentColor = Color.Magenta;
            this.tsChangeCurrency.Name = "tsChangeCurrency";
            this.tsChangeCurrency.Size = new Size(23, 30);
            this.tsChangeCurrency.Text = "toolStripButton1";
            this.tsChangeCurrency.Visible = false;
            this.tsChangeCurrency.Click += new EventHandler(this.tsChangeCurrency_Click);
            // 
            // tsRate
            // 
            this.tsRate.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsRate.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.tsRate;
            this.tsRate.ImageScaling = ToolStripItemImageScaling.None;
            this.tsRate.ImageTransparentColor = Color.Magenta;
            this.tsRate.Name = "tsRate";
            this.tsRate.Size = new Size(23, 30);
            this.tsRate.Text = "toolStripButton1";
            this.tsRate.Visible = false;
            this.tsRate.Click += new EventHandler(this.tsRate_Click);
            // 
            // btnMassReplace
            // 
            this.btnMassReplace.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnMassReplace.Enabled = false;
            this.btnMassReplace.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.btnMassReplace;
            this.btnMassReplace.ImageScaling = ToolStripItemImageScaling.None;
            this.btnMassReplace.ImageTransparentColor = Color.Magenta;
            this.btnMassReplace.Name = "btnMassReplace";
            this.btnMassReplace.Size = new Size(23, 30);
            this.btnMassReplace.ToolTipText = "V této verzi není tato funkce dostupná";
            this.btnMassReplace.Visible = false;
            this.btnMassReplace.Click += new EventHandler(this.btnMassReplace_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Overflow = ToolStripItemOverflow.Never;
            this.toolStripSeparator1.Size = new Size(6, 33);
            // 
            // tslFilters
            // 
            this.tslFilters.Name = "tslFilters";
            this.tslFilters.Overflow = ToolStripItemOverflow.Never;
            this.tslFilters.Padding = new Padding(10, 0, 5, 0);
            this.tslFilters.Size = new Size(65, 30);
            this.tslFilters.Text = "Filtry";
            this.tslFilters.Click += new EventHandler(this.tslFilters_Click);
            // 
            // tscFilters
            // 
            this.tscFilters.DropDownStyle = ComboBoxStyle.DropDownList;
            this.tscFilters.Name = "tscFilters";
            this.tscFilters.Overflow = ToolStripItemOverflow.Never;
            this.tscFilters.Size = new Size(298, 33);
            this.tscFilters.DropDown += new EventHandler(this.tscFilters_DropDown);
            this.tscFilters.DropDownClosed += new EventHandler(this.tscFilters_DropDownClosed);
            this.tscFilters.SelectedIndexChanged += new EventHandler(this.tscFilters_SelectedIndexChanged);
            // 
            // tsbActivateFilter
            // 
            this.tsbActivateFilter.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbActivateFilter.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.FilterOff;
            this.tsbActivateFilter.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbActivateFilter.ImageTransparentColor = Color.Magenta;
            this.tsbActivateFilter.Name = "tsbActivateFilter";
            this.tsbActivateFilter.Overflow = ToolStripItemOverflow.Never;
            this.tsbActivateFilter.Size = new Size(23, 30);
            this.tsbActivateFilter.Text = "toolStripButton1";
            this.tsbActivateFilter.CheckedChanged += new EventHandler(this.tsbActivateFilter_CheckedChanged);
            this.tsbActivateFilter.Click += new EventHandler(this.tsbActivateFilter_Click);
            // 
            // tsbEditFilter
            // 
            this.tsbEditFilter.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbEditFilter.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.tsbEditFilter;
            this.tsbEditFilter.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbEditFilter.ImageTransparentColor = Color.Magenta;
            this.tsbEditFilter.Name = "tsbEditFilter";
            this.tsbEditFilter.Overflow = ToolStripItemOverflow.Never;
            this.tsbEditFilter.Size = new Size(23, 30);
            this.tsbEditFilter.Text = "toolStripButton1";
            this.tsbEditFilter.Click += new EventHandler(this.tsbEditFilter_Click);
            // 
            // btnDeleteFilter
            // 
            this.btnDeleteFilter.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnDeleteFilter.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.btnDeleteFilter;
            this.btnDeleteFilter.ImageScaling = ToolStripItemImageScaling.None;
            this.btnDeleteFilter.ImageTransparentColor = Color.Magenta;
            this.btnDeleteFilter.Name = "btnDeleteFilter";
            this.btnDeleteFilter.Overflow = ToolStripItemOverflow.Never;
            this.btnDeleteFilter.Size = new Size(23, 30);
            this.btnDeleteFilter.Text = "toolStripButton2";
            this.btnDeleteFilter.Click += new EventHandler(this.btnDeleteFilter_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Overflow = ToolStripItemOverflow.Never;
            this.toolStripSeparator2.Size = new Size(6, 33);
            // 
            // tsbAddFilter
            // 
            this.tsbAddFilter.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbAddFilter.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.tsbAddFilter;
            this.tsbAddFilter.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbAddFilter.ImageTransparentColor = Color.Magenta;
            this.tsbAddFilter.Name = "tsbAddFilter";
            this.tsbAddFilter.Overflow = ToolStripItemOverflow.Never;
            this.tsbAddFilter.Size = new Size(23, 30);
            this.tsbAddFilter.Text = "toolStripButton2";
            this.tsbAddFilter.Click += new EventHandler(this.tsbAddFilter_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Overflow = ToolStripItemOverflow.Never;
            this.toolStripSeparator5.Size = new Size(6, 33);
            // 
            // tsbViewUnprepared
            // 
            this.tsbViewUnprepared.AutoSize = false;
            this.tsbViewUnprepared.CheckOnClick = true;
            this.tsbViewUnprepared.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbViewUnprepared.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.kostka_half_gray;
            this.tsbViewUnprepared.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbViewUnprepared.ImageTransparentColor = Color.Magenta;
            this.tsbViewUnprepared.Name = "tsbViewUnprepared";
            this.tsbViewUnprepared.Size = new Size(23, 23);
            this.tsbViewUnprepared.ToolTipText = "Nepřipravené";
            this.tsbViewUnprepared.Visible = false;
            this.tsbViewUnprepared.Click += new EventHandler(this.tsbViewUnprepared_Click);
            // 
            // tsbViewUnSorted
            // 
            this.tsbViewUnSorted.CheckOnClick = true;
            this.tsbViewUnSorted.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbViewUnSorted.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.nezarazeny_vyrobek011;
            this.tsbViewUnSorted.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbViewUnSorted.ImageTransparentColor = Color.Magenta;
            this.tsbViewUnSorted.Name = "tsbViewUnSorted";
            this.tsbViewUnSorted.Size = new Size(23, 30);
            this.tsbViewUnSorted.Text = "toolStripButton1";
            this.tsbViewUnSorted.Visible = false;
            this.tsbViewUnSorted.Click += new EventHandler(this.tsbViewUnSorted_Click);
            // 
            // tslFirstCharFilter
            // 
            this.tslFirstCharFilter.ImageScaling = ToolStripItemImageScaling.None;
            this.tslFirstCharFilter.Name = "tslFirstCharFilter";
            this.tslFirstCharFilter.Padding = new Padding(30, 0, 0, 0);
            this.tslFirstCharFilter.Size = new Size(30, 30);
            // 
            // tsbViewChanged
            // 
            this.tsbViewChanged.CheckOnClick = true;
            this.tsbViewChanged.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbViewChanged.Image = ((Image)(resources.GetObject("tsbViewChanged.Image")));
            this.tsbViewChanged.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbViewChanged.ImageTransparentColor = Color.Magenta;
            this.tsbViewChanged.Name = "tsbViewChanged";
            this.tsbViewChanged.Size = new Size(23, 30);
            this.tsbViewChanged.Text = "Jen změněné";
            this.tsbViewChanged.Click += new EventHandler(this.tsbViewChanged_Click);
            // 
            // tsShowAdditionalFilters
            // 
            this.tsShowAdditionalFilters.Alignment = ToolStripItemAlignment.Right;
            this.tsShowAdditionalFilters.BackColor = SystemColors.ControlDarkDark;
            this.tsShowAdditionalFilters.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsShowAdditionalFilters.DropDownItems.AddRange(new ToolStripItem[] {
                this.tsDuplicateSeparator,
                this.tsDuplicateFiltersMain});
            this.tsShowAdditionalFilters.Image = ((Image)(resources.GetObject("tsShowAdditionalFilters.Image")));
            this.tsShowAdditionalFilters.ImageTransparentColor = Color.Magenta;
            this.tsShowAdditionalFilters.Name = "tsShowAdditionalFilters";
            this.tsShowAdditionalFilters.Size = new Size(42, 30);
            this.tsShowAdditionalFilters.Text = "+";
            this.tsShowAdditionalFilters.ToolTipText = "Další filtry";
            this.tsShowAdditionalFilters.Visible = false;
            // 
            // tsDuplicateSeparator
            // 
            this.tsDuplicateSeparator.Name = "tsDuplicateSeparator";
            this.tsDuplicateSeparator.Size = new Size(214, 6);
            this.tsDuplicateSeparator.Visible = false;
            // 
            // tsDuplicateFiltersMain
            // 
            this.tsDuplicateFiltersMain.Name = "tsDuplicateFiltersMain";
            this.tsDuplicateFiltersMain.Size = new Size(217, 30);
            this.tsDuplicateFiltersMain.Text = "Přidat nový filtr";
            this.tsDuplicateFiltersMain.Visible = false;
            // 
            // tsFirstChars
            // 
            this.tsFirstChars.GripStyle = ToolStripGripStyle.Hidden;
            this.tsFirstChars.ImageScalingSize = new Size(24, 24);
            this.tsFirstChars.Items.AddRange(new ToolStripItem[] {
                this.tslFirstCharLabel,
                this.tslSpacer});
            this.tsFirstChars.Location = new Point(0, 33);
            this.tsFirstChars.Name = "tsFirstChars";
            this.tsFirstChars.Padding = new Padding(0, 0, 2, 0);
            this.tsFirstChars.Size = new Size(1578, 25);
            this.tsFirstChars.TabIndex = 4;
            this.tsFirstChars.Text = "toolStrip1";
            // 
            // tslFirstCharLabel
            // 
            this.tslFirstCharLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.tslFirstCharLabel.Name = "tslFirstCharLabel";
            this.tslFirstCharLabel.Overflow = ToolStripItemOverflow.Never;
            this.tslFirstCharLabel.Size = new Size(113, 22);
            this.tslFirstCharLabel.Text = "Jmenny filtr";
            // 
            // tslSpacer
            // 
            this.tslSpacer.Name = "tslSpacer";
            this.tslSpacer.Overflow = ToolStripItemOverflow.Never;
            this.tslSpacer.Padding = new Padding(20, 0, 0, 0);
            this.tslSpacer.Size = new Size(20, 22);
            // 
            // ctxMenuSearch
            // 
            this.ctxMenuSearch.ImageScalingSize = new Size(24, 24);
            this.ctxMenuSearch.Items.AddRange(new ToolStripItem[] {
                this.ctxMenuSearchItem1});
            this.ctxMenuSearch.Name = "ctxMenuSearch";
            this.ctxMenuSearch.Size = new Size(201, 34);
            // 
            // ctxMenuSearchItem1
            // 
            this.ctxMenuSearchItem1.Name = "ctxMenuSearchItem1";
            this.ctxMenuSearchItem1.Size = new Size(200, 30);
            this.ctxMenuSearchItem1.Text = "Smazat historii";
            // 
            // tsDateToolbar
            // 
            this.tsDateToolbar.ActiveFilterColor = Color.Red;
            this.tsDateToolbar.AutoActivateOnChange = true;
            this.tsDateToolbar.Dock = DockStyle.Top;
            this.tsDateToolbar.IsFilterActive = false;
            this.tsDateToolbar.LanguageManager = null;
            this.tsDateToolbar.Location = new Point(0, 58);
            this.tsDateToolbar.Margin = new Padding(6, 8, 6, 8);
            this.tsDateToolbar.Name = "tsDateToolbar";
            this.tsDateToolbar.PeriodSelectionType = PeriodSelectionTypeEnum.Week;
            this.tsDateToolbar.ShorthandPeriod = ShorthandPeriodEnum.ThisWeek;
            this.tsDateToolbar.Size = new Size(1578, 38);
            this.tsDateToolbar.TabIndex = 5;
            this.tsDateToolbar.WasUserChange = false;
            // 
            // ctxMenuAddFilter
            // 
            this.ctxMenuAddFilter.ImageScalingSize = new Size(24, 24);
            this.ctxMenuAddFilter.Items.AddRange(new ToolStripItem[] {
                this.tsCtxMenuMoveFilter,
                this.toolStripSeparator3,
                this.tsCtxMenuHideFilter,
                this.tsCtxMenuRemoveFilter});
            this.ctxMenuAddFilter.Name = "ctxMenuAddFilter";
            this.ctxMenuAddFilter.Size = new Size(205, 100);
            this.ctxMenuAddFilter.Opening += new System.ComponentModel.CancelEventHandler(this.ctxMenuAddFilter_Opening);
            // 
            // tsCtxMenuMoveFilter
            // 
            this.tsCtxMenuMoveFilter.DropDownItems.AddRange(new ToolStripItem[] {
                this.tsCtxMenuMoveToFirst,
                this.tsCtxMenuMoveToLeft,
                this.tsCtxMenuMoveToRight,
                this.tsCtxMenuMoveToEnd});
            this.tsCtxMenuMoveFilter.Name = "tsCtxMenuMoveFilter";
            this.tsCtxMenuMoveFilter.Size = new Size(204, 30);
            this.tsCtxMenuMoveFilter.Text = "Přesunout";
            // 
            // tsCtxMenuMoveToFirst
            // 
            this.tsCtxMenuMoveToFirst.Name = "tsCtxMenuMoveToFirst";
            this.tsCtxMenuMoveToFirst.Size = new Size(178, 30);
            this.tsCtxMenuMoveToFirst.Text = "na začátek";
            // 
            // tsCtxMenuMoveToLeft
            // 
            this.tsCtxMenuMoveToLeft.Name = "tsCtxMenuMoveToLeft";
            this.tsCtxMenuMoveToLeft.Size = new Size(178, 30);
            this.tsCtxMenuMoveToLeft.Text = "vlevo";
            // 
            // tsCtxMenuMoveToRight
            // 
            this.tsCtxMenuMoveToRight.Name = "tsCtxMenuMoveToRight";
            this.tsCtxMenuMoveToRight.Size = new Size(178, 30);
            this.tsCtxMenuMoveToRight.Text = "doprava";
            // 
            // tsCtxMenuMoveToEnd
            // 
            this.tsCtxMenuMoveToEnd.Name = "tsCtxMenuMoveToEnd";
            this.tsCtxMenuMoveToEnd.Size = new Size(178, 30);
            this.tsCtxMenuMoveToEnd.Text = "na konec";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(201, 6);
            // 
            // tsCtxMenuHideFilter
            // 
            this.tsCtxMenuHideFilter.Name = "tsCtxMenuHideFilter";
            this.tsCtxMenuHideFilter.Size = new Size(204, 30);
            this.tsCtxMenuHideFilter.Text = "Skrýt";
            // 
            // tsCtxMenuRemoveFilter
            // 
            this.tsCtxMenuRemoveFilter.Name = "tsCtxMenuRemoveFilter";
            this.tsCtxMenuRemoveFilter.Size = new Size(204, 30);
            this.tsCtxMenuRemoveFilter.Text = "Trvale odstranit";
            this.tsCtxMenuRemoveFilter.Visible = false;
            // 
            // FilterToolbarControl
            // 
            this.AutoScaleDimensions = new SizeF(9F, 20F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tsDateToolbar);
            this.Controls.Add(this.tsFirstChars);
            this.Controls.Add(this.tsToolbar);
            this.Margin = new Padding(4, 5, 4, 5);
            this.Name = "FilterToolbarControl";
            this.Size = new Size(1578, 115);
            this.tsToolbar.ResumeLayout(false);
            this.tsToolbar.PerformLayout();
            this.ctxMenuFastFilter.ResumeLayout(false);
            this.tsFirstChars.ResumeLayout(false);
            this.tsFirstChars.PerformLayout();
            this.ctxMenuSearch.ResumeLayout(false);
            this.ctxMenuAddFilter.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Result of LoadAddFilterSetting: visibility (stored or default), whether it came from
        /// storage, and the stored order or its fallback.
        /// </summary>
        private class AddFilterSetting
        {
            public bool Visible { get; set; }
            public bool Loaded { get; set; }
            public int OrderIndex { get; set; }
        }
    }
}
#endregion

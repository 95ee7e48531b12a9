/*
 * Renders a composite div with two multi-select list boxes, one of available items and one of
 * chosen items, with add and remove buttons between them. Optional parts are labels, add-all and
 * remove-all buttons, and a hidden operator field. CreateChildControls runs three steps in order:
 * merging tag parameters and creating the child controls, nesting them into three wrapper divs,
 * then filling both lists. The available list binds to DataSource if one was set, otherwise to the
 * result of the shop manager's ProcessTag for DataSourceAction. The chosen list binds to an
 * ArrayList the shop manager loads from session under this control's ID, and any chosen item whose
 * value and text both match is removed from the available list.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.Collections;


namespace Quaretix.InShop.Modules {
    /// <summary>
    /// Composite control with an available list, a chosen list and move buttons between them. All
    /// child controls are built in CreateChildControls. DataSource, DataTextField and
    /// DataValueField are kept by this control and passed to the available list when it is built.
    /// </summary>
    [ToolboxData("<{0}:DualListBox runat=server />")]
	public class DualListBox : CompositeControl 
	{
        #region private members
        
        #region GUI members
        /// <summary>
        /// Merged parameter table passed to the data-source action; stays null until
        /// CheckParameters loads it and is not reloaded afterwards.
        /// </summary>
        InShopModuleParametersTable _parameters;

        /// <summary>
        /// Wrapper divs for the available list, the buttons and the chosen list; they get inline
        /// float or text-align styles unless a CSS class is supplied.
        /// </summary>
        HtmlControl _fromListHtmlBox;
        HtmlControl _buttonsHtmlBox;
        HtmlControl _toListHtmlBox;
        ListBox _fromList;
        ListBox _toList;
        /// <summary>
        /// Add and remove are always created; the add-all and remove-all buttons exist only when
        /// ShowAddRemoveAllButtons was true while the children were built.
        /// </summary>
        IncludeButton _add;
        IncludeButton _remove;
        IncludeButton _addAll;
        IncludeButton _removeAll;
        /// <summary>
        /// Label controls stay null unless the matching label text is non-empty at build time.
        /// </summary>
        DivLabel _dlFromListText;
        DivLabel _dlToListText;
        /// <summary>
        /// Created only when Operator is non-empty; it carries the operator value in a hidden
        /// field.
        /// </summary>
        Hidden _hfOperator;
        #endregion

        /// <summary>
        /// Shop manager used for tag parameters, the data-source action, session data and error
        /// reporting.
        /// </summary>
        Quaretix.InShop.ShopManager.ShopManager _SM;

        /// <summary>
        /// Default button captions are HTML entity strings for arrow characters, for example
        /// "&amp;gt;&amp;gt;" for the add-all button.
        /// </summary>
        string _addButtonText = "&gt;";
        string _removeButtonText = "&lt;";
        string _addAllButtonText = "&gt;&gt;";
        string _removeAllButtonText = "&lt;&lt;";
        string _fromListLabelText;
        string _toListLabelText;
        string _fromListCssClass;
        string _buttonsCssClass;
        string _toListCssClass;

        string _action;
        InShopModuleParametersTable _actionParams;
        string _operator;
        
        bool _showAddRemoveAllButtons = false;

        /// <summary>
        /// Action name and raw "name=value;name=value" string that feed DoProcessTag; the string is
        /// parsed in CheckParameters.
        /// </summary>
        string _dataSourceAction;
        string _dataSourceActionParams;

        /// <summary>
        /// Kept here so it can be applied to the available list when that list is created later.
        /// </summary>
        object _dataSource;
        string _dataTextField = string.Empty;
        string _dataValueField = string.Empty;

        /// <summary>
        /// Horizontal floats the three wrapper divs to the left; any other value centres their text
        /// instead.
        /// </summary>
        RepeatDirection _direction = RepeatDirection.Horizontal;

        /// <summary>
        /// Visible row counts copied to the ListBox Rows properties at build time; both default to
        /// 5.
        /// </summary>
        int _fromListRowsCount = 5;
        int _toListRowsCount = 5;
        #endregion

        #region constructors
        /// <summary>
        /// creates instance and loads the ShopManager instance for this control
        /// </summary>
        public DualListBox() 
        {
            // Resolves the shop manager through GetShopManagerForControl, passing this control.
            _SM = LoadShopManager();
        }
        /// <summary>
        /// creates instance and passes ShopManager instance - this has to be done when outside Load or DataBind method
        /// </summary>
        /// <param name="shopManager">ShopManager instance</param>
        public DualListBox(Quaretix.InShop.ShopManager.ShopManager shopManager)
        {
            // Uses the given manager as is, with no lookup.
            _SM = shopManager;
        }
        #endregion

        #region public properties
        /// <summary>
        /// Read only while the child controls are built; a non-empty value creates the label, and a
        /// later change does not update it.
        /// </summary>
        [Bindable(true)]
        [ParsingTypeAttribute(ParseType.STRING)]
        public string FromListLabelText 
        {
            get 
            {
                return _fromListLabelText;
            }
            set
            {
                _fromListLabelText = value;
            }
        }
        [Bindable(true)]
        [ParsingTypeAttribute(ParseType.STRING)]
        public string ToListLabelText 
        {
            get 
            {
                return _toListLabelText;
            }
            set
            {
                _toListLabelText = value;
            }
        }

        /// <summary>
        /// Copied to the button's Text in CreateLayout, so it must be set before the child controls
        /// are created.
        /// </summary>
        [Bindable(true)]
        [ParsingTypeAttribute(ParseType.STRING)]
        public string AddButtonText 
        {
            get 
            {
                return _addButtonText;
            }
            set
            {
                _addButtonText = value;
            }
        }

        [Bindable(true)]
        [ParsingTypeAttribute(ParseType.STRING)]
        public string RemoveButtonText 
        {
            get 
            {
                return _removeButtonText;
            }
            set
            {
                _removeButtonText = value;
            }
        }

        [Bindable(true)]
        [ParsingTypeAttribute(ParseType.STRING)]
        public string AddAllButtonText 
        {
            get 
            {
                return _addAllButtonText;
            }
            set
            {
                _addAllButtonText = value;
            }
        }
        [Bindable(true)]
        [ParsingTypeAttribute(ParseType.STRING)]
        public string RemoveAllButtonText 
        {
            get 
            {
                return _removeAllButtonText;
            }
            set
            {
                _removeAllButtonText = value;
            }
        }

        /// <summary>
        /// Makes the outer element of the control a div.
        /// </summary>
        protected override HtmlTextWriterTag TagKey {
            get { return HtmlTextWriterTag.Div; }
        }

        /// <summary>
        /// Read in both InitializeComponents and CreateLayout to create and place the two extra
        /// buttons.
        /// </summary>
        public bool ShowAddRemoveAllButtons
        {
            get 
            {
                return _showAddRemoveAllButtons;
            }
            set
            {
                _showAddRemoveAllButtons = value;
            }
        }
        public RepeatDirection Direction 
        {
            get 
            {
                return _direction;
            }
            set
            {
                _direction = value;
            }
        }

        /// <summary>
        /// Applied to the available list's Rows when it is created.
        /// </summary>
        public int FromListRowsCount
        {
            get 
            {
                return _fromListRowsCount;
            }
            set
            {
                _fromListRowsCount = value;
            }
        }
        public int ToListRowsCount
        {
            get 
            {
                return _toListRowsCount;
            }
            set
            {
                _toListRowsCount = value;
            }
        }

        /// <summary>
        /// When empty the wrapper div gets inline layout styles; when set, only the class attribute
        /// is written and no inline style is added.
        /// </summary>
        public string FromListCssClass
        {
            get 
            {
                return _fromListCssClass;
            }
            set
            {
                _fromListCssClass = value;
            }
        }
        public string ButtonsCssClass
        {
            get 
            {
                return _buttonsCssClass;
            }
            set
            {
                _buttonsCssClass = value;
            }
        }
        public string ToListCssClass
        {
            get 
            {
                return _toListCssClass;
            }
            set
            {
                _toListCssClass = value;
            }
        }

        #region for button action
        /// <summary>
        /// Accessor for Action property.
        /// Gets or sets the Action property that indicates an action to perform by the buttons.
        /// </summary>
        [ParsingTypeAttribute(ParseType.STRING)]
        public string Action
        {
            // Passed to every IncludeButton created, so all move buttons share one action.
            get
            {
                return _action;
            }

            set
            {
                _action = value;
            }
        }
        /// <summary>
        /// Accessor for Action properties.
        /// Gets or sets the Action Parameters property that sets a parameter for an action to process.
        /// ex. for xml mapping
        /// </summary>
        public InShopModuleParametersTable ActionParams
        {
            get
            {
                return _actionParams;
            }
            set
            {
                _actionParams = value;
            }
        }
        #endregion
        /// <summary>
        /// Accessor for Operator property.
        /// Gets or sets the Operator property that sets a logical operator that will be used for creating IN clause.
        /// ex. for xml mapping
        /// </summary>
        [Bindable(true)]
        [ParsingTypeAttribute(ParseType.STRING)]
        public string Operator
        {
            // A non-empty value causes a hidden field to be created whose name is derived from
            // this control's ID.
            get
            {
                return _operator;
            }
            set
            {
                _operator = value;
            }
        }


        /// <summary>
        /// The user can set DataSource so he can set list of avaliable items in code behind.
        /// </summary>
        [Browsable(false)]
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object DataSource 
        {
            get
            {
                return _dataSource;
            }
            set 
            {
                // Forwards to the available list once it exists, so a later DataBind uses the new
                // source; before that, InitializeComponents copies the stored value.
                if (_fromList != null) _fromList.DataSource = value;
                _dataSource = value;
            }
        }
        /// <summary>
        /// Gets or sets the object field that provides the text content of the list items.
        /// </summary>
        [Bindable(true)]
        [ParsingTypeAttribute(ParseType.STRING)]
        public string DataTextField 
        {
            get
            {
                return _dataTextField;
            }
            set 
            {
                // Same forwarding as DataSource; DoProcessTag relies on this to switch the list to
                // "name".
                if (_fromList != null) _fromList.DataTextField = value;
                _dataTextField = value;
            }

        }
        /// <summary>
        /// Gets or sets the object field that provides the value content of the list items.
        /// </summary>
        [Bindable(true)]
        [ParsingTypeAttribute(ParseType.STRING)]
        public string DataValueField 
        {
            get
            {
                return _dataValueField;
            }
            set 
            {
                // Same forwarding; DoProcessTag sets this to "value".
                if (_fromList != null) _fromList.DataValueField = value;
                _dataValueField = value;
            }

        }

        /// <summary>
        /// Gets or sets the Data source action. (like StdAction.GetActualForumList)
        /// </summary>
        [Bindable(true)]
        [ParsingTypeAttribute(ParseType.STRING)]
        public string DataSourceAction
        {
            // Used only when the available list has no DataSource at fill time.
            get
            {
                return _dataSourceAction;
            }
            set
            {
                _dataSourceAction = value;
            }
        }

        /// <summary>
        /// Gets or sets the parameters of data source action.
        /// The string is parsed like this:
        /// <DESTINATION PARAM NAME>=<VALUE>;<DESTINATION PARAM NAME>=<VALUE>
        /// e.g.:
        ///     ForumID=1
        /// </summary>
        [Bindable(true)]
        [ParsingTypeAttribute(ParseType.STRING)]
        public string DataSourceActionParams
        {
            get
            {
                return _dataSourceActionParams;
            }
            set
            {
                _dataSourceActionParams = value;
            }
        }
        #endregion

        #region event handlers
        /// <summary>
        /// Creates the child controls, builds the layout and fills both lists.
        /// </summary>
        protected override void CreateChildControls() 
        {
            InitializeComponents();
            CreateLayout();
            AddItemsToListBoxes();
            
            base.CreateChildControls();
        }
        #endregion

        #region private methods
        private ShopManager.ShopManager LoadShopManager() {
            return ShopManager.ShopManager.GetShopManagerForControl(this);
        }
        /// <summary>
        /// Starts from the tag parameters loaded once by the shop manager, then passes each pair
        /// from DataSourceActionParams, then each ActionParams entry, to AddDistinct in that order.
        /// </summary>
        public void CheckParameters() {
            //when parameters are not supplied => load tag parameters
            if (_parameters == null) _parameters = _SM.GetTagParams(this);
            //pokud je zadana hodnota v DataSourceActionParams -> nakopirovat ji do _parameters
            if (!string.IsNullOrEmpty(_dataSourceActionParams)) {
                //probehne kopirovani polozek se spravnym parsovanim a overenim 
                int indexOfEqual = -1;
                string name;
                object value;
                // Segments without '=' are skipped, so a trailing ';' or an empty string adds
                // nothing, and names are not trimmed: " A=1" gives name " A".
                string[] nvPairs = _dataSourceActionParams.Split(';');
                foreach (string nvPair in nvPairs) {
                    indexOfEqual = nvPair.IndexOf('=');
                    if (indexOfEqual > -1) {
                        name = nvPair.Substring(0, indexOfEqual);
                        // Takes everything after the first '=', so "ForumID=1" gives name
                        // "ForumID" and value "1", and "Sort=a=b" gives value "a=b"; the value is
                        // always a string.
                        value = nvPair.Substring(indexOfEqual + 1, nvPair.Length - indexOfEqual - 1);
                        _parameters.AddDistinct(name, value);
                    }
                }
            }
            if (_actionParams != null) {
                foreach (DictionaryEntry item in _actionParams) {
                    // Keys are converted with ToString while values keep their original type.
                    _parameters.AddDistinct(item.Key.ToString(), item.Value);
                }
            }

        }
        /// <summary>
        /// Initializes all components: creates instances of controls. 
        /// </summary>
        private void InitializeComponents() {
            // Must run before anything else because DoProcessTag later reads _parameters.
            CheckParameters();
            bool isHorizontal = _direction == RepeatDirection.Horizontal;
            // Each wrapper div's styling is decided by its own CSS class field, so the three can
            // differ.
            _fromListHtmlBox = new HtmlGenericControl("div");
            if (string.IsNullOrEmpty(_fromListCssClass)) {
                if (isHorizontal)
                    _fromListHtmlBox.Style.Add("float", "left");
                else
                    _fromListHtmlBox.Style.Add(HtmlTextWriterStyle.TextAlign, "center");                
            }
            else _fromListHtmlBox.Attributes["class"] = _fromListCssClass;
            
            _buttonsHtmlBox = new HtmlGenericControl("div");
            if (string.IsNullOrEmpty(_buttonsCssClass)) {
                // Only the buttons div also gets centred text in the horizontal layout, which
                // keeps the buttons centred between the floated lists.
                if (isHorizontal) {
                    _buttonsHtmlBox.Style.Add("float", "left");
                    _buttonsHtmlBox.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
                }
                else _buttonsHtmlBox.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            }            
            else _buttonsHtmlBox.Attributes["class"] = _buttonsCssClass;

            _toListHtmlBox = new HtmlGenericControl("div");
            if (string.IsNullOrEmpty(_toListCssClass)) {
                if (isHorizontal)
                    _toListHtmlBox.Style.Add("float", "left");
                else
                    _toListHtmlBox.Style.Add(HtmlTextWriterStyle.TextAlign, "center");                
            }
            else _toListHtmlBox.Attributes["class"] = _toListCssClass;

            // Multi-select allows several items to be moved in one click.
            _fromList = new ListBox();
            //this cannot be in design time because there are two controls with ID set to the same value
            _fromList.ID = string.Format("{0}_from", this.ID);
            _fromList.Rows = _fromListRowsCount;
            _fromList.SelectionMode = ListSelectionMode.Multiple;
            // Copies the stored binding settings so values set before the list existed still
            // apply.
            _fromList.DataSource = _dataSource;
            _fromList.DataTextField = _dataTextField;
            _fromList.DataValueField = _dataValueField;
            
            _toList = new ListBox();
            //this cannot be in design time because there are two controls with ID set to the same value
            _toList.ID = string.Format("{0}_to", this.ID);
            _toList.Rows = _toListRowsCount;
            _toList.SelectionMode = ListSelectionMode.Multiple;

            if (!string.IsNullOrEmpty(_fromListLabelText))
                _dlFromListText = new DivLabel();
            if (!string.IsNullOrEmpty(_toListLabelText))
                _dlToListText = new DivLabel();

            _add = new IncludeButton();
            _add.ID = string.Format("{0}_add", this.ID);
            // Reads the Action property at build time; changing Action later does not reach
            // existing buttons.
            _add.Action = Action;

            _remove = new IncludeButton();
            _remove.ID = string.Format("{0}_remove", this.ID);
            _remove.Action = Action;

            if (_showAddRemoveAllButtons) {
                _addAll = new IncludeButton();
                _addAll.ID = string.Format("{0}_addAll", this.ID);
                _addAll.Action = Action;

                _removeAll = new IncludeButton();
                _removeAll.ID = string.Format("{0}_removeAll", this.ID);
                _removeAll.Action = Action;
            }

            if (!string.IsNullOrEmpty(_operator))
                _hfOperator = new Hidden();
        }

        /// <summary>
        /// Adds children in render order: available-list div, buttons div, chosen-list div, then
        /// the hidden field; each label sits above its list inside the same div.
        /// </summary>
        private void CreateLayout() {
            if (_dlFromListText != null) {
                _dlFromListText.Text = _fromListLabelText;
                _fromListHtmlBox.Controls.Add(_dlFromListText);
            }
            _fromListHtmlBox.Controls.Add(_fromList);
            Controls.Add(_fromListHtmlBox);

            // Texts are assigned here rather than at creation, so property values present when the
            // layout is built are used.
            _add.Text = _addButtonText;
            _buttonsHtmlBox.Controls.Add(_add);
            _remove.Text = _removeButtonText;
            _buttonsHtmlBox.Controls.Add(_remove);
            if (_showAddRemoveAllButtons) {
                _addAll.Text = _addAllButtonText;
                _buttonsHtmlBox.Controls.Add(_addAll);
                _removeAll.Text = _removeAllButtonText;
                _buttonsHtmlBox.Controls.Add(_removeAll);
            }
            Controls.Add(_buttonsHtmlBox);

            if (_dlToListText != null) {
                _dlToListText.Text = _toListLabelText;
                _toListHtmlBox.Controls.Add(_dlToListText);
            }
            _toListHtmlBox.Controls.Add(_toList);
            Controls.Add(_toListHtmlBox);

            if (_hfOperator != null) {
                // Requires this.ID to be set. The ID is lowercased and "paramid" is replaced, so
                // "ParamID5" yields the field name "ParamOP5", while an ID without "paramid" just
                // becomes its lowercase form.
                string tmp = this.ID.ToLower();
                _hfOperator.Name = tmp.Replace("paramid", "ParamOP");
                _hfOperator.Value = _operator;

                Controls.Add(_hfOperator);
            }
        }

        /// <summary>
        /// Needs the lists created by InitializeComponents, so it must run after them.
        /// </summary>
        public virtual void AddItemsToListBoxes()
        {
            //DataBind can read data from session (when the item was sent previously to another page) 
            //so it is not nesesary to read data from source action
            if (_fromList.DataSource == null)
                DoProcessTag();

            // Expects the stored session value for this control's ID to be an ArrayList; when
            // nothing is stored, the chosen list keeps its current source.
            ArrayList toItems = (ArrayList)_SM.LoadDataFromSession(this.ID);
            if (toItems != null)
                _toList.DataSource = toItems;

            // Binds this control and its child lists, and must come before FixAvailableItems so
            // that the bound items exist when duplicates are removed.
            DataBind();
            FixAvailableItems();
        }

        /// <summary>
        /// Fills the available list from the data-source action.
        /// </summary>
        protected void DoProcessTag() {
            try {
                // Result is cast to InshopSelectTable and assigned through the DataSource
                // property, which also reaches the already-created available list.
                InshopSelectTable dsParams = (InshopSelectTable)_SM.ProcessTag(_dataSourceAction, _parameters);
                DataSource = dsParams;

                // Fixed field names mean the action's table must expose "name" and "value" columns
                // for text and value.
                DataTextField = "name";
                DataValueField = "value";
            }
            catch (Exception ex) {
                // Any failure, including a failed cast, is recorded with the shop manager instead
                // of thrown, leaving the previous DataSource in place.
                _SM.SetLastError(ex);
            }
        }

        /// <summary>
        /// Does nothing at design time; at run time it removes from the available list the items
        /// already chosen.
        /// </summary>
        protected virtual void FixAvailableItems() {
            if (this.DesignMode) {
            }
            else {
                //Statement removes elements from _fromList that already exist in _toList
                foreach (ListItem to in _toList.Items) {
                    // FindByValue returns only the first item with that value, so at most one
                    // available item is removed per chosen item.
                    ListItem from = _fromList.Items.FindByValue(to.Value);
                    // Both text and value must match: chosen ("Red","1") removes available
                    // ("Red","1") but keeps ("Rot","1").
                    if (from != null && from.Text == to.Text) {
                        _fromList.Items.Remove(from);
                    }
                }
            }
        }
        /// <summary>
        /// Overload with no inline style.
        /// </summary>
        private void AddToBoxTag(Control addedControl) {
            AddToBoxTag(addedControl, null);
        }
        private void AddToBoxTag(Control addedControl, string style) {
            // Wraps the control in a span for horizontal layout or a div otherwise, adds the style
            // attribute only when it is non-empty, and appends the wrapper to this control's
            // children.
            string tag = _direction == RepeatDirection.Horizontal ? "span" : "div";
            HtmlControl boxTag = new HtmlGenericControl(tag);
            boxTag.Controls.Add(addedControl);
            if (!string.IsNullOrEmpty(style)) boxTag.Attributes.Add("style", style);
            Controls.Add(boxTag);
        }
        /// <summary>
        /// Copies the six caption and label texts for each key that IsDefined reports, casting the
        /// values to string; it must run before the child controls are built to take effect.
        /// </summary>
        public void AssignPropertiesFromParameters(InShopModuleParametersTable parameters) {
            if (parameters.IsDefined("FromListLabelText", string.Empty)) FromListLabelText = (string)parameters["FromListLabelText"];
            if (parameters.IsDefined("ToListLabelText", string.Empty)) ToListLabelText = (string)parameters["ToListLabelText"];
            if (parameters.IsDefined("AddButtonText", string.Empty)) AddButtonText = (string)parameters["AddButtonText"];
            if (parameters.IsDefined("AddAllButtonText", string.Empty)) AddAllButtonText = (string)parameters["AddAllButtonText"];
            if (parameters.IsDefined("RemoveButtonText", string.Empty)) RemoveButtonText = (string)parameters["RemoveButtonText"];
            if (parameters.IsDefined("RemoveAllButtonText", string.Empty)) RemoveAllButtonText = (string)parameters["RemoveAllButtonText"];
        }
        #endregion
    }
}

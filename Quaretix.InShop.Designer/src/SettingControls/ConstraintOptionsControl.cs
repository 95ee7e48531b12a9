/*
 * Builds a drop-down editor for the additional sub-conditions of a filter condition. Setting
 * AdditionalConstraints rebuilds a popup table with one label and one editor per constraint name:
 * a text box for optionalfieldname and a combo of business objects for every other name. Condition
 * supplies the initial values and the button text, and Infrastructure supplies the item lists and
 * translated texts, so both must be set before AdditionalConstraints. User edits raise
 * OnDataChanged and then rebuild the button text and ButtonTooltip. A lock counter silences edit
 * events while rows are built, and the popup closes whenever this control or any of its ancestors
 * moves or is re-parented.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.UserFilters;
using bl = Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.SettingControls {
    public partial class ConstraintOptionsControl : UserControl {
        #region atributes

        /// <summary>
        /// Supplies BusinessCore for the combo item lists and LanguageManager for texts; getText
        /// copes with null here, but filling a combo dereferences it.
        /// </summary>
        DesignerInfrastructure infrastructure;
        /// <summary>
        /// Each name becomes one popup row, in list order; a null or empty list hides the button.
        /// </summary>
        private List<String> _additionalConstraints = new List<string>();
        /// <summary>
        /// Labels and editors created by updateGUI; editors carry their constraint name in Tag so
        /// the lookup methods can find them, and all of them are disposed on the next rebuild.
        /// </summary>
        private List<Control> _myControls = new List<Control>();
        /// <summary>
        /// Counter rather than flag, so nested lockEvents/unlockEvents pairs work; any value above
        /// zero makes the edit handlers return without raising OnDataChanged.
        /// </summary>
        int _eventsLock = 0;
        /// <summary>
        /// Most recently shown popup; combo drop-downs toggle its closing, and moves of the control
        /// or its ancestors close it.
        /// </summary>
        PKPopup _popup;
        /// <summary>
        /// Set for 500 ms after the popup closes; while set, button clicks open nothing, so a click
        /// that dismissed the popup does not open a new one.
        /// </summary>
        private bool _popupDisabled = false;
        Point _startupPosition;
        /// <summary>
        /// Always set to this control by BuildParentsChain; its Parent decides whether a move
        /// closes the popup.
        /// </summary>
        Control _anchorControl;
        /// <summary>
        /// This control and every ancestor up to the top, each subscribed to LocationChanged and
        /// ParentChanged.
        /// </summary>
        List<Control> _parentChain = new List<Control>();
        #endregion

        #region constructors
        public ConstraintOptionsControl() {
            InitializeComponent();
        }
        #endregion
        #region properties
        public DesignerInfrastructure Infrastructure {
            get { return infrastructure; }
            set { infrastructure = value; }
        }        
        /// <summary>
        /// Its AdditionalConditions are searched by constraint name, ignoring case, to preset the
        /// editors and to build the button text; this control only reads it.
        /// </summary>
        public SelectCondition Condition {get;set;}
        /// <summary>
        /// List of additional constraint names to be used in this control
        /// </summary>
        public List<String> AdditionalConstraints {
            get { return _additionalConstraints; }
            // Assigning rebuilds every row at once, so Condition and Infrastructure must already
            // be set.
            set {
                _additionalConstraints = value;
                updateGUI();
            }
        }
        /// <summary>
        /// Button displaying the selected options (for temporary access because ConstraintOptionsGrid does not support multiple edit controls
        /// </summary>
        public Button Button {
            get { return btnSelectOptions; }
        }
        /// <summary>
        /// Tooltip for quick access to see the options text when the ConstraintOptionsGrid column is too narrow
        /// </summary>
        String _buttonTooltip;
        public String ButtonTooltip {
            get { return _buttonTooltip; }
            private set { 
                // TooltipChanged fires only when the text really differs, so repeated rebuilds
                // with the same text raise nothing.
                if (value != _buttonTooltip) {
                    _buttonTooltip = value;
                    if (TooltipChanged != null) {
                        TooltipChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
        /// <summary>
        /// event (for the same reason there is a Button, there is no way to successfully display a tooltip on multieditor control).
        /// </summary>
        public event EventHandler TooltipChanged;
        /// <summary>
        /// Raised when user selects a different option in the control
        /// </summary>
        public event EventHandler<SelectConditionChangedEventArgs> OnDataChanged;
        #endregion
        #region methods - controls
        /// <summary>
        /// Used to access a control managed by this class. Add an item to the _myControls list so that it is removed with disposeMyControls call via updateGUI
        /// </summary>
        /// <param name="constraintName"></param>
        /// <returns></returns>
        private Control getOptionEditControl(String constraintName) {
            // Linear scan with case-sensitive string equality on Tag; labels have no Tag, so only
            // editors can match, and the first match wins.
            foreach (var item in _myControls) {
                if (item != null && item.Tag as string == constraintName) {
                    return item;
                }
            }
            return null;
        }
        private ComboBox getComboBox(string constraintName) {
            // Same scan as getOptionEditControl, limited to combo boxes.
            foreach (Control item in _myControls) {
                if (item is ComboBox) {
                    ComboBox cb = (ComboBox)(item as ComboBox);
                    if (cb != null && cb.Tag as String == constraintName) {
                        return cb;
                    }
                }
            }
            return null;
        }

        private void disposeMyControls() {
            foreach (var item in _myControls) {
                // Disposing a WinForms control also removes it from its parent, so this also
                // empties the rows of popupPanel.
                if (!item.IsDisposed) item.Dispose();
            }
            _myControls.Clear();
        }
        /// <summary>
        /// Rebuilds the GUI componets according to supported constraints.
        /// </summary>
        private void updateGUI() {
            // Presetting combo selections and text box values would otherwise fire the change
            // handlers and raise OnDataChanged during a rebuild.
            lockEvents();
            try {
                disposeMyControls();
                // The early return still passes through finally, so the lock is released.
                if (_additionalConstraints == null || _additionalConstraints.Count == 0) {
                    btnSelectOptions.Visible = false;                    
                    return;
                }
                
                btnSelectOptions.Visible = true;

                String txtOptions = String.Empty;
                String descr = String.Empty; //constraints description, not in label format
                // Row height is measured from the current layout before RowCount changes; for
                // example, the designer's 22 px with 1 row gives 22, and three constraints then
                // make the panel 66 px high, which later rebuilds divide back to 22.
                int rowHeight = popupPanel.Height / popupPanel.RowCount;
                int row = 0;
                popupPanel.RowCount = _additionalConstraints.Count;
                popupPanel.Height = rowHeight * popupPanel.RowCount;
                foreach (String item in _additionalConstraints) {
                    String additionalConstraint = item;
                    Label label = new Label();

                    String labelTxt = getLabelText(additionalConstraint);
                    // Labels are joined with ", ", and only a trailing colon is cut each time;
                    // labels "Currency:" then "Language:" give "Currency", then "Currency,
                    // Language:", then "Currency, Language".
                    if (!String.IsNullOrEmpty(descr) && !String.IsNullOrEmpty(labelTxt)) descr += ", ";
                    descr += labelTxt;
                    //descr must have removed the trailing colon when we drop this constraint
                    if (descr.EndsWith(":")) descr = descr.Substring(0, descr.Length - 1);
                    label.Text = labelTxt;
                    label.Location = new Point(3, 3);
                    label.TextAlign = ContentAlignment.MiddleLeft;
                    _myControls.Add(label);
                    popupPanel.Controls.Add(label, 0, row);
                    label.Dock = DockStyle.Fill;

                    // txtOptions is overwritten on each pass, so the button text and tooltip left
                    // after the loop come from the last row's editor; UpdateDescription later
                    // joins all rows.
                    Control comboBox = CreateOptionEditControl(additionalConstraint, out txtOptions);
                    if (String.IsNullOrEmpty(txtOptions)) {
                        txtOptions = getText("SelectOptions");
                        if (!String.IsNullOrEmpty(descr)) {
                            // With an empty description the tooltip is the prompt without its dots
                            // plus the labels, for example "Select..." and "Currency, Language"
                            // give "Select: Currency, Language".
                            ButtonTooltip = txtOptions.Replace("...","") + ": " + descr;
                        } else {
                            ButtonTooltip = txtOptions;                            
                        }

                    } else {
                        ButtonTooltip = txtOptions;
                    }
                    btnSelectOptions.Text = txtOptions;
                    btnSelectOptions.BackColor = SystemColors.Control;
                    _myControls.Add(comboBox);
                    popupPanel.Controls.Add(comboBox, 1, row);
                    comboBox.Dock = DockStyle.Fill;
                    row++;
                }
            } finally {
                unlockEvents();
            }
        }
        
        /// <summary>
        /// Matching ignores case; only optionalfieldname gets a text box, and every other name
        /// becomes a combo, which getISObjectType must know or the rebuild throws.
        /// </summary>
        private EditControlType GetEditControlType(String constraintName) {
            switch (constraintName.ToLower()) {
                case "optionalfieldname":
                    return EditControlType.TEXTBOX;
                default:
                    return EditControlType.ISOBJECTCOMBO;
            }
        }
        /// <summary>
        /// Supported controls to be generated.
        /// </summary>
        enum EditControlType { ISOBJECTCOMBO, TEXTBOX};
        /// <summary>
        /// Creates and fills GUI component accordingly to the constraintName
        /// </summary>
        /// <param name="constraintName">constraintName in lowercase</param>
        /// <param name="description">filled with the text dipslayed as the result of the controls in the component</param>
        /// <returns></returns>
        private Control CreateOptionEditControl(String constraintName, out String description) {
            // The out parameter must be assigned on every path, including the throwing default,
            // which cannot be reached with the two enum values.
            description = String.Empty;
            
            switch (GetEditControlType(constraintName)) {
                case EditControlType.ISOBJECTCOMBO:
                    return CreateISObjectCombo(constraintName, out description);
                case EditControlType.TEXTBOX:
                    return CreateTextBox(constraintName, out description);
                default:
                    throw new NotImplementedException();
            }            
        }

        private Control CreateISObjectCombo(String constraintName, out String description) {
            description = String.Empty;
            ComboBox comboBox = new ComboBox();
            // DropDownList allows only listed objects to be chosen, never typed text.
            comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBox.Tag = constraintName;
            fillCombo(comboBox, constraintName);
            //select the existing conditions
            if (Condition != null && Condition.AdditionalConditions != null) {
                // Find returns the first sub-condition whose constraint name matches ignoring
                // case; each item must have a non-null Constraint.
                SelectCondition condition = Condition.AdditionalConditions.Find(new Predicate<SelectCondition>(item => string.Compare(item.Constraint.ConstraintName, constraintName, true) == 0));
                if (condition != null) {
                    // Matches by UniqueID; when nothing matches, null leaves the combo unselected
                    // and the description empty. Setting SelectedItem fires SelectedIndexChanged,
                    // which the updateGUI lock silences.
                    bl.ISObjectBase obj = findItemInCombo(comboBox, condition, constraintName);
                    comboBox.SelectedItem = obj;
                    if (obj != null) {
                        String name = getISObjectConstraintValueName(constraintName, obj);
                        if (!String.IsNullOrEmpty(description)) {
                            description += ", ";
                        }
                        description += name;
                    }
                }
            }
            return comboBox;
        }
        private Control CreateTextBox(String constraintName, out String description) {
            description = String.Empty;
            TextBox tb = new TextBox();
            tb.Tag = constraintName;
            if (Condition != null && Condition.AdditionalConditions != null) {
                SelectCondition condition = Condition.AdditionalConditions.Find(new Predicate<SelectCondition>(item => string.Compare(item.Constraint.ConstraintName, constraintName, true) == 0));
                if (condition != null) {
                    // Text is set before TextChanged is subscribed, so presetting the value raises
                    // no event even without the lock.
                    description = condition.ValueAsString as String;
                    tb.Text = description;
                }                
            }
            tb.TextChanged += TextBox_TextChanged;
            return tb;
        }

        /// <summary>
        /// Joins the current values of all rows with ", ". A row counts only if Condition already
        /// holds a sub-condition for it, and combo names come from Condition's value rather than
        /// the combo selection. It therefore shows a new choice only if an OnDataChanged handler
        /// has updated Condition, which the edit handlers raise before calling this.
        /// </summary>
        private void UpdateDescription() {
            string txtOptions = String.Empty;
            String descr = String.Empty;
            foreach (String additionalConstraint in _additionalConstraints) {
                if (Condition != null && Condition.AdditionalConditions != null) {
                    SelectCondition condition = Condition.AdditionalConditions.Find(new Predicate<SelectCondition>(item => string.Compare(item.Constraint.ConstraintName, additionalConstraint, true) == 0));
                    if (condition != null) {
                        TextBox tb = getOptionEditControl(additionalConstraint) as TextBox;                        
                        if (tb != null) {
                            // The separator is added only when both the text so far and the new
                            // trimmed text are non-empty, so blank text boxes leave no stray
                            // commas.
                            if (!String.IsNullOrEmpty(txtOptions) && !String.IsNullOrEmpty(tb.Text.Trim())) txtOptions += ", ";
                            txtOptions += tb.Text.Trim();
                        } else {
                            ComboBox comboBox = getComboBox(additionalConstraint);
                            if (comboBox != null) {
                                bl.ISObjectBase obj = findItemInCombo(comboBox, condition, additionalConstraint);
                                if (obj != null) {
                                    String name = getISObjectConstraintValueName(additionalConstraint, obj);
                                    if (!String.IsNullOrEmpty(txtOptions)) {
                                        txtOptions += ", ";
                                    }
                                    txtOptions += name;
                                }
                            }
                        }
                    }
                }
            }
            // Unlike updateGUI, the fallback prompt here is not followed by the labels.
            if (String.IsNullOrEmpty(txtOptions)) txtOptions = getText("SelectOptions");
            ButtonTooltip = txtOptions;
            btnSelectOptions.Text = txtOptions;
        }
        /// <summary>
        /// Tries the translation key "&lt;constraint&gt;:&lt;UniqueID&gt;", then
        /// "&lt;constraint&gt;:&lt;code&gt;", and otherwise uses getCodeOrName; for example, with
        /// constraint currencyuid and code EUR, the second key tried is currencyuid:EUR.
        /// </summary>
        private String getISObjectConstraintValueName(String additionalConstraint, bl.ISObjectBase obj) {
            String name = getCodeOrName(obj); //fallback            
            String nameFromTranslations = getText(additionalConstraint + ":" + obj.UniqueID); //try in uid
            if (String.IsNullOrEmpty(nameFromTranslations)) { //try in code                
                String code = getCode(obj);
                if (!String.IsNullOrEmpty(code)) {
                    nameFromTranslations = getText(additionalConstraint + ":" + code);
                }
            }
            if (!String.IsNullOrEmpty(nameFromTranslations)) name = nameFromTranslations; //is there text for a value?
            return name;
        }
        /// <summary>
        /// Chooses the best data for value name: Code, Name, TextCode, TextID...
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private string getCodeOrName(bl.ISObjectBase obj) {
            // Order is Code, then TextCode, then Name, then TextID. A TextCode equal to the
            // UniqueID is dropped, so it never shows as a name, and the result can still be null.
            string result = ((bl.BaseBusinessObject)obj).GetValue("Code") as string;
            if (String.IsNullOrEmpty(result)) {
                result = ((bl.BaseBusinessObject)obj).GetValue("TextCode") as string;
                if (result == obj.UniqueID) result = null;
            }
            if (String.IsNullOrEmpty(result)) {
                result = ((bl.BaseBusinessObject)obj).GetValue("Name") as string;
            }
            if (String.IsNullOrEmpty(result)) {
                result = ((bl.BaseBusinessObject)obj).GetValue("TextID") as string;
            }
            return result;
        }
        private string getCode(bl.ISObjectBase obj) {
            // Same first two steps as getCodeOrName, without falling back to Name or TextID.
            string result = ((bl.BaseBusinessObject)obj).GetValue("Code") as string;
            if (String.IsNullOrEmpty(result)) {
                result = ((bl.BaseBusinessObject)obj).GetValue("TextCode") as string;
                if (result == obj.UniqueID) result = null;
            }            
            return result;
        }

        private bl.ISObjectBase findItemInCombo(ComboBox combo, SelectCondition condition, string constraintName) {
            // Case-sensitive comparison of each item's UniqueID with the condition value; the
            // first match wins and items that are not ISObjectBase are skipped.
            foreach (var item in combo.Items) {
                if (item is bl.ISObjectBase) {
                    bl.ISObjectBase ISobj = item as bl.ISObjectBase;
                    if (ISobj.UniqueID == (string)condition.ValueAsString) {
                        return ISobj;
                    }
                }
            }
            return null;
        }

        private void lockEvents() {
            _eventsLock++;
        }
        private void unlockEvents() {
            // Never drops below zero, so an extra unlock cannot leave the counter negative.
            if (_eventsLock > 0) _eventsLock--;
        }
        private bool isEventsLocked() {
            return _eventsLock > 0;
        }

        #region methods - events
        /// <summary>
        /// The operator is always Equal. The value is the selected UniqueID, null for an empty
        /// combo selection, or trimmed text box text; the null-conditional call makes having no
        /// subscriber harmless.
        /// </summary>
        private void RaiseDataChanged(string constraintName, String value) {
            SelectConditionChangedEventArgs args = new SelectConditionChangedEventArgs();
            args.ConstraintName = constraintName;
            args.Operator = EnumSearchOperator.Equal;
            args.Value = value;
            this.OnDataChanged?.Invoke(this, args);
        }
        private void fillCombo(ComboBox combo, String constraintName) {
            var ds = GetCollection(constraintName);
            int i;
            // Items keep the order of the merged collection; handlers are attached only after the
            // items are added.
            for (i = 0; i < ds.Count; i++) {
                var data = ds[i] as bl.BaseBusinessObject;
                combo.Items.Add(data);
            }
            combo.Format += new ListControlConvertEventHandler(Combo_Format);
            combo.FormattingEnabled = true;
            combo.SelectedIndexChanged += new EventHandler(Combo_SelectedIndexChanged);
            combo.DropDown += new EventHandler(Combo_DropDown);
            combo.DropDownClosed += new EventHandler(Combo_DropDownClosed);
        }
        /// <summary>
        /// for now just mimic a comboBox behavior
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Combo_DropDownClosed(object sender, EventArgs e) {
            // Pairs with Combo_DropDown, undoing its DisableClose once the combo list closes.
            if (_popup != null) _popup.EnableClose();
        }

        /// <summary>
        /// for now just mimic a comboBox behavior
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Combo_DropDown(object sender, EventArgs e) {
            // DisableClose stays in effect from the moment a combo list opens until
            // Combo_DropDownClosed.
            if (_popup != null) _popup.DisableClose();
        }
        private void Combo_SelectedIndexChanged(object sender, EventArgs e) {
            if (!this.isEventsLocked()) {
                ComboBox box = sender as ComboBox;
                // A cleared selection sends null as the value; the combo's Tag supplies the
                // constraint name.
                bl.ISObjectBase obj = box.SelectedItem as bl.ISObjectBase;
                String val = null;
                if (obj != null) val = obj.UniqueID;
                RaiseDataChanged(box.Tag as String, val);
                UpdateDescription();                
            }
        }
        private void TextBox_TextChanged(object sender, EventArgs e) {
            if (!this.isEventsLocked()) {
                TextBox box = sender as TextBox;
                // Fires on every keystroke, each time raising OnDataChanged with the trimmed text.
                String val = box.Text.Trim();
                RaiseDataChanged(box.Tag as String, val);
                UpdateDescription();
            }
        }
        private void Combo_Format(object sender, ListControlConvertEventArgs e) {
            if (e.Value is bl.BaseBusinessObject) {
                bl.BaseBusinessObject obj = e.Value as bl.BaseBusinessObject;
                // The list shows Name, falling back to TextID, whereas the button text prefers
                // translations and Code, so the two can differ for the same object.
                String name = obj.GetValue("Name") as String;
                if (String.IsNullOrEmpty(name)) name = obj.GetValue("TextID") as String;
                e.Value = name;
            }
        }
        #endregion
        Type getISObjectType(String constraintName) {
            // Matching ignores case; any name not listed throws NotImplementedException, which
            // aborts the rebuild for a combo constraint.
            switch (constraintName.ToLower()) {
                case "currencyuid":
                case "currency":
                    return typeof(bl.Currency);
                case "languageuid":
                    return typeof(bl.Language);
                case "paymentuid":
                    return typeof(bl.PaymentMethod);
                case "deliveryuid":
                    return typeof(bl.DeliveryMethod);
                case "countryuid":
                    return typeof(bl.Country);
                case "pricelistuid":
                    return typeof(bl.PriceList);
                case "vatrateuid":
                    return typeof(bl.VATRate);
                case "storeroomuid":
                    return typeof(bl.Storeroom);
                case "accountgroupuid":
                    return typeof(bl.AccountGroup);
                case "manufactureruid":
                    return typeof(bl.Manufacturer);
                case "supplieruid":
                    return typeof(bl.Supplier);
                default:
                    throw new NotImplementedException();
            }
        }
        private bl.BasicCollection GetCollection(String constraintName) {
            //probably we want to show table of all values
            bl.BasicCollection passive = GetCollection(constraintName, false);
            bl.BasicCollection active = GetCollection(constraintName, true);            
            bl.BasicCollection ds = bl.BasicCollection.GetSortedCollection(active, passive);            
            return ds;
        }
        /// <summary>
        /// Only delivery and payment methods pass onlyEnabled on; every other type ignores it and
        /// returns the same list for both calls.
        /// </summary>
        private bl.BasicCollection GetCollection(string constraintName, bool onlyEnabled) {
            Type type = getISObjectType(constraintName);                        
            if (type == typeof(bl.DeliveryMethod)) {
                return this.infrastructure.BusinessCore.GetDeliveryMethods(onlyEnabled);                
            }
            else if (type == typeof(bl.PaymentMethod)) {
                return this.infrastructure.BusinessCore.GetPayments(onlyEnabled);
            }
            else if (type == typeof(bl.PriceList)) {
                return this.infrastructure.BusinessCore.GetPriceLists();
            }
            else if (type == typeof(bl.Country)) {
                return this.infrastructure.BusinessCore.GetCountries();
            }
            else if (type == typeof(bl.Currency)) {
                return this.infrastructure.BusinessCore.GetCurrencies();
            }
            else if (type == typeof(bl.Language)) {
                return this.infrastructure.BusinessCore.GetLanguages();
            }
            else if (type == typeof(bl.VATRate)) {
                return this.infrastructure.BusinessCore.GetVatRates();
            }
            else if (type == typeof(bl.Storeroom)) {
                return this.infrastructure.BusinessCore.GetStorerooms();
            }
            else if (type == typeof(bl.AccountGroup)) {
                return this.infrastructure.BusinessCore.GetAccountGroups();
            }
            else if (type == typeof(bl.Manufacturer)) {
                return this.infrastructure.BusinessCore.GetManufacturers();
            }
            else if (type == typeof(bl.Supplier)) {
                return this.infrastructure.BusinessCore.GetSuppliers();
            }
            else {
                throw new NotImplementedException();
            }
        }
        String getLabelText(String constraint) {
            // Known uid names map to shorter translation keys; matching ignores case, but other
            // names are passed on with their original casing.
            switch (constraint.ToLower()) {
                case "currencyuid": return getText("currency");
                case "languageuid": return getText("language");
                case "pricelistuid": return getText("PriceList");
                case "deliverymethoduid":
                case "deliveryuid": return getText("DeliveryMethod");
                case "paymentmethoduid":
                case "paymentuid": return getText("PaymentMethod");
                case "storeroomuid": return getText("Storeroom");
                case "manufactureruid": return getText("Manufacturer");
                case "supplieruid": return getText("Supplier");
                case "optionalfieldname": return getText("OptionalFieldName");
            }            
            return getText(constraint);
        }
        
        private string getText(string key) {
            // Keys are prefixed with "FilterConditionGrid.Additional."; without a language manager
            // the bare key is returned, otherwise whatever GetString gives, which callers check
            // for emptiness.
            if (this.infrastructure != null && this.infrastructure.LanguageManager != null) {
                string text = this.infrastructure.LanguageManager.GetString("FilterConditionGrid.Additional." + key);
                return text;
            }
            return key;
        }

        private void btnSelectOptions_Click(object sender, EventArgs e) {            
            if (!_popupDisabled) {
                // Each click creates a new popup around the same popupPanel and shows it anchored
                // on the button.
                _popup = new PKPopup(popupPanel);
                _startupPosition = this.PointToScreen(this.btnSelectOptions.Location);
                _popup.Closed += Popup_Closed;
                                
                _popup.Show(btnSelectOptions);
            }
        }

        private void Popup_Closed(object sender, ToolStripDropDownClosedEventArgs e) {
            _popupDisabled = true;
            // A new one-shot timer for each close; after 500 ms Timer_Tick clears _popupDisabled.
            Timer timer = new Timer();
            timer.Interval = 500;
            timer.Tick += Timer_Tick;
            timer.Start();            
        }

        private void Timer_Tick(object sender, EventArgs e) {
            Timer timer = sender as Timer;
            timer.Stop();
            this._popupDisabled = false;
        }

        private void btnSelectOptions_BackColorChanged(object sender, EventArgs e) {            
        }

        private void btnSelectOptions_LocationChanged(object sender, EventArgs e) {            
        }
        /// <summary>
        /// when inside autosize columns grid, parent gets changed (the popup goes away)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConstraintOptionsControl_ParentChanged(object sender, EventArgs e) {
            // The chain is rebuilt only when a parent is attached; on detach the old subscriptions
            // stay in place.
            if (this.Parent != null) {
                BuildParentsChain();
            }
        }

        private void BuildParentsChain() {
            // Old handlers are removed before the new chain is subscribed, so no control holds a
            // handler twice.
            _anchorControl = this;
            foreach (Control item in _parentChain) {
                item.LocationChanged -= ControlLocationChanged;
                item.ParentChanged -= ControlParentChanged;
            }
            _parentChain.Clear();
            Control container = _anchorControl;
            while (container != null) {
                _parentChain.Add(container);
                container = container.Parent;
            }
            foreach (Control item in _parentChain) {
                item.LocationChanged += ControlLocationChanged;
                item.ParentChanged += ControlParentChanged;
            }
        }

        /// <summary>
        /// A parent change anywhere in the chain can change the ancestors, so the chain is rebuilt
        /// and then handled like a move.
        /// </summary>
        private void ControlParentChanged(object sender, EventArgs e) {
            BuildParentsChain();
            ControlLocationChanged(sender, e);
        }

        private void ControlLocationChanged(object sender, EventArgs e) {
            // A move of this control or any ancestor closes the popup, but only while this control
            // still has a parent.
            if (_anchorControl.Parent != null) {
                if (_popup != null) _popup.Close();
            }
        }
        #endregion
    }
}

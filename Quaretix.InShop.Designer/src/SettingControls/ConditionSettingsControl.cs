/*
 * Edits one SelectCondition as a single row in the filter designer. The row shows a label or a
 * parameter picker for the constraint, an operator combo, a value editor picked from the data type
 * the operator needs, and an extra-options control. Setting SelectCondition first fills the
 * operator list, then UpdateValues sets every child control from the condition and ends in
 * ActivateValueControl. Each child edit is written straight back into the condition, and then
 * OnDataChanged is raised. The delete button only raises OnConditionDelete, so the owner has to
 * remove the row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.UserFilters;
using Quaretix.InShop.Designer.SettingControls.ValuesControls;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.Designer.SettingControls
{
    public partial class ConditionSettingsControl : UserControl
    {
        /// <summary>
        /// The condition being edited, set only through SelectCondition. Every handler below
        /// dereferences it, so it must be set before the user can interact with the row.
        /// </summary>
        SelectCondition condition = null;
        /// <summary>
        /// Looked up by Type in ActivateValueControl before a new value editor is built.
        /// </summary>
        Hashtable valueControls = new Hashtable();
        /// <summary>
        /// The value editor that is shown now, or null when no editor fits the operator's type.
        /// ValueControl_OnDataChanged reads its value back from here.
        /// </summary>
        UserControl actualControl = null;
        /// <summary>
        /// The type that actualControl was activated for. cbOperator_SelectedIndexChanged compares
        /// against it so the editor is swapped only when the type changes.
        /// </summary>
        Type actualDataType = null;

        /// <summary>
        /// Passed to the child controls and used for localized texts and constraint configuration
        /// lookups.
        /// </summary>
        DesignerInfrastructure infrastructure = null;

        /// <summary>
        /// Raised after an edit has already been written into the condition, so handlers read the
        /// updated state.
        /// </summary>
        public event EventHandler OnDataChanged;
        /// <summary>
        /// Raised by the delete button only. The row does not remove itself or its condition.
        /// </summary>
        public event EventHandler OnConditionDelete;

        /// <summary>
        /// The infrastructure must not be null, because its LanguageManager is used right away. The
        /// child controls receive it before any condition is assigned.
        /// </summary>
        public ConditionSettingsControl(DesignerInfrastructure infrastructure)
        {
            InitializeComponent();
            this.infrastructure = infrastructure;
            parameterControl1.Infrastructure = infrastructure;
            constraintOptionsControl1.Infrastructure = infrastructure;
            btnDelete.Text = infrastructure.LanguageManager.GetString(1764);
            ThemeColorManager.ThemeForm(this);
        }

        #region CBOperator
        /// <summary>
        /// The combo items are EnumSearchOperator values. This replaces their enum names with
        /// localized friendly names for display.
        /// </summary>
        void cbOperator_Format(object sender, ListControlConvertEventArgs e)
        {
            e.Value = FilterManager.GetSearchOperatorFriendlyName((EnumSearchOperator)e.ListItem, this.infrastructure);
        }

        /// <summary>
        /// Maps each operator to its icon. likeor shares the like icon, the relative variants share
        /// the plain less/higher-or-equal icons, and any other value falls through default to the
        /// equal icon.
        /// </summary>
        void cbOperator_NeedBitmap(object sender, int index, object listItem, ref Image image)
        {
            switch ((EnumSearchOperator)listItem)
            {
                case EnumSearchOperator.equal:
                default:
                    image = global::Quaretix.InShop.Designer.Properties.Resources.btn_equal; break;
                case EnumSearchOperator.higherequal:
                    image = global::Quaretix.InShop.Designer.Properties.Resources.btn_higher_equal; break;
                case EnumSearchOperator.higher:
                    image = global::Quaretix.InShop.Designer.Properties.Resources.btn_higher; break;
                case EnumSearchOperator.less:
                    image = global::Quaretix.InShop.Designer.Properties.Resources.btn_lessthan; break;
                case EnumSearchOperator.lessequal:
                    image = global::Quaretix.InShop.Designer.Properties.Resources.btn_less_equal; break;
                case EnumSearchOperator.like:
                    image = global::Quaretix.InShop.Designer.Properties.Resources.btn_like; break;
                case EnumSearchOperator.likeor:
                    image = global::Quaretix.InShop.Designer.Properties.Resources.btn_like; break;
                case EnumSearchOperator.nonequal:
                    image = global::Quaretix.InShop.Designer.Properties.Resources.btn_nonequal; break;
                case EnumSearchOperator.lessequalrelative:
                    image = global::Quaretix.InShop.Designer.Properties.Resources.btn_less_equal; break;
                case EnumSearchOperator.higherequalrelative:
                    image = global::Quaretix.InShop.Designer.Properties.Resources.btn_higher_equal; break;
            }
        }
        #endregion

        /// <summary>
        /// The setter runs ShowOperators before UpdateValues so the condition's operator is already
        /// in Items when UpdateValues selects it. Assigning null throws, because both steps read
        /// condition.Constraint.
        /// </summary>
        public SelectCondition SelectCondition
        {
            get { return condition; }
            set
            {
                condition = value;
                ShowOperators();
                UpdateValues();
            }
        }


        /// <summary>
        /// Nacist hodnoty a vsechny elementy nastavit podle hodnot v kondici
        /// </summary>
        void UpdateValues()
        {
            
            lblConditionName.Text = condition.Constraint.ConstraintDescription;
            // A parameter search shows the parameter picker in place of the name label and passes
            // it the constraint's data type and the condition's PropertyUID.
            bool isParamSearch = condition.Constraint.IsParamSearch();
            // Hidden first and shown again below only when there are extra constraints to offer.
            constraintOptionsControl1.Visible = false;

            if (isParamSearch)
            {
                lblConditionName.Visible = false;
                parameterControl1.Type = condition.Constraint.DataType;
                parameterControl1.PropertyUID = condition.PropertyUID;
                parameterControl1.Visible = true;
            }
            else
            {
                parameterControl1.Visible = false;
                lblConditionName.Visible = true;
            }

            // Condition is assigned before AdditionalConstraints, so the options control already
            // knows the condition when it receives its list.
            constraintOptionsControl1.Condition = condition;

            
            constraintOptionsControl1.AdditionalConstraints = condition.Constraint.AdditionalConstraints;
            // For example, an empty AdditionalConstraints list keeps the options control hidden.
            constraintOptionsControl1.Visible = constraintOptionsControl1.AdditionalConstraints.Count > 0;
            

            // Changing the selection can raise SelectedIndexChanged, which writes the same
            // operator back. The explicit ActivateValueControl call then makes sure the editor
            // matches even if the index did not change.
            cbOperator.SelectedItem = condition.SearchOperator;
            ActivateValueControl();
        }

        
        /// <summary>
        /// Zobrazit v ComboBoxu operatory pro aktualni podminku
        /// </summary>
        private void ShowOperators()
        {
            // EndUpdate sits in finally so the combo redraws again even when the configuration
            // lookup throws.
            cbOperator.BeginUpdate();
            try
            {
                cbOperator.Items.Clear();
                // The configuration definition is dereferenced below, so a definition must exist
                // for the constraint name.
                ConstraintDef def = infrastructure.BusinessCore.Config.GetConstraint(condition.Constraint.ConstraintName);
                List<EnumSearchOperator> ops = FilterManager.GetSearchOperators(condition.Constraint, def);
                foreach (var op in ops)
                    cbOperator.Items.Add(op);
                // For operatorless constraints the combo is still filled but hidden, so the stored
                // operator still selects the value editor.
                cbOperator.Visible = !def.Operatorless;
            }
            finally
            {
                cbOperator.EndUpdate();
            }
        }


        /// <summary>
        /// Prepne se jak se meni operator. 
        /// </summary>
        public  void ActivateValueControl()
        {
            // The value type depends on the operator, not only on the constraint. For a string
            // type with TypeSpec "PaymentUID", the editor is ISObjectControl<PaymentMethod>. For a
            // string type with no TypeSpec and three possible values, it is StringValues. An int
            // type with possible values also uses StringValues.
            Type actualOPType = condition.Constraint.getTypeForOperator(condition.SearchOperator);

            UserControl uc = (UserControl)valueControls[actualOPType];
            if (uc == null)
            {
                UserControl suc = null;
                if (actualOPType == typeof(string))
                {
                    if (!String.IsNullOrEmpty(condition.Constraint.TypeSpec))
                    {
                        suc = CreateISObjectControlByTypeSpec(condition.Constraint.TypeSpec);
                    }
                    else
                    {
                        //Pokud ma podm. moznost vyberu zobrazit vyber moznosti
                        var pv = condition.Constraint.PossibleValues;
                        if (pv.Count == 0)
                            suc = new StringValue();
                        else
                            suc = new StringValues();
                    }
                }
                else if (actualOPType == typeof(int))
                {
                    var pv = condition.Constraint.PossibleValues;
                    if (pv.Count == 0)
                        suc = new IntegerValue();
                    else
                        suc = new StringValues();
                }
                else if (actualOPType == typeof(double))
                    suc = new DoubleValue();
                else if (actualOPType == typeof(bool))
                    suc = new BooleanValue();
                else if (actualOPType == typeof(DateTime))
                    suc = new DateTimeValue();

                // suc stays null for unmatched types and for unknown TypeSpecs. That case falls
                // through to hiding every editor in the panel.
                if (suc != null)
                {
                    // Each created editor is used through IConditionSettingControlInterface. Its
                    // OnDataChanged is wired to ValueControl_OnDataChanged so edits reach the
                    // condition.
                    suc.Dock = DockStyle.Fill;
                    (suc as IConditionSettingControlInterface).Infrastructure = infrastructure;
                    (suc as IConditionSettingControlInterface).OnDataChanged += ValueControl_OnDataChanged;
                    ThemeColorManager.ThemeForm(suc);
                    pnlValueContainer.Controls.Add(suc);
                    uc = suc;
                }
            }
            actualControl = uc;
            actualDataType = actualOPType;
            if (uc == null)
            {
                foreach (Control c in pnlValueContainer.Controls)
                    c.Visible = false;
                return;
            }
            (actualControl as IConditionSettingControlInterface).Suffix = infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortSearchOperatorSuffix."+condition.SearchOperator.ToString());
            // StringValues needs the constraint to list its possible values.
            if (condition.Constraint.PossibleValues.Count > 0 && uc is StringValues)
               ((StringValues)uc).Constraint = condition.Constraint;

            // A value that already has the needed type is passed as is. Otherwise
            // Convert.ChangeType is tried: "5" becomes 5 for int. "abc", or null for a value type,
            // throws instead, and the editor gets the FilterManager default for the type.
            if (condition.Value != null && condition.Value.GetType() == actualOPType)
                (uc as IConditionSettingControlInterface).Value = condition.Value;
            else
            {
                try
                {
                    (uc as IConditionSettingControlInterface).Value = Convert.ChangeType(condition.Value, actualOPType);
                }
                catch
                {
                    (uc as IConditionSettingControlInterface).Value = FilterManager.GetDefaultValueForType(condition.Constraint, actualOPType);
                }
            }
            // Only the active editor stays visible. Any other editors in the panel are hidden, not
            // removed.
            foreach (Control c in pnlValueContainer.Controls)
                c.Visible = c == uc;
        }

        /// <summary>
        /// Matching ignores case and accepts several aliases per object kind, e.g. "DeliveryUID"
        /// and "deliveryuniqueid". An unknown spec returns null.
        /// </summary>
        private UserControl CreateISObjectControlByTypeSpec(String typeSpec)
        {
            UserControl c = null;
            switch (typeSpec.ToLower())
            {
                case "leveluniqueid":
                    c = createCategoryControl(); break;
                case "deliveryuniqueid":
                case "deliveryuid":
                    c = createDeliveryControl(); break;
                case "paymentuniqueid":
                case "paymentuid":
                    c = createPaymentControl(); break;
                case "languageuniqueid":
                case "languageuid":
                case "languid":
                    c = createLanguageControl(); break;
                case "storeroomuniqueid":
                case "storeroomuid":
                    c = createStoreroomControl(); break;
                case "currencyuniqueid":
                case "currencyuid":
                    c = createCurrencyControl(); break;
                case "countryuniqueid":
                case "countryuid":
                    c = createCountryControl(); break;
                case "vatrateuniqueid":
                case "vatrateuid":
                    c = createVATRateControl(); break;
                case "manufactureruid":
                    c = createManufacturerControl(); break;
            }
            return c;
        }
        
        /// <summary>
        /// Each create* helper builds a picker for one business object type and hands it the
        /// infrastructure before it is themed and added.
        /// </summary>
        private UserControl createCategoryControl()
        {
            var c= new CategoryControl();
            c.Infrastructure = infrastructure;
            return c;
        }

        private UserControl createDeliveryControl()
        {
            var c = new ISObjectControl<DeliveryMethod>();
            c.Infrastructure = infrastructure;
            return c;
        }

        private UserControl createPaymentControl()
        {
            var c = new ISObjectControl<PaymentMethod>();
            c.Infrastructure = infrastructure;
            return c;
        }

        private UserControl createLanguageControl()
        {
            var c = new ISObjectControl<Language>();
            c.Infrastructure = infrastructure;
            return c;
        }

        private UserControl createStoreroomControl()
        {
            var c = new ISObjectControl<Storeroom>();
            c.Infrastructure = infrastructure;
            return c;
        }

        private UserControl createCurrencyControl()
        {
            var c = new ISObjectControl<Currency>();
            c.Infrastructure = infrastructure;
            return c;
        }

        private UserControl createCountryControl()
        {
            var c = new ISObjectControl<Country>();
            c.Infrastructure = infrastructure;
            return c;
        }

        private UserControl createVATRateControl()
        {
            var c = new ISObjectControl<VATRate>();
            c.Infrastructure = infrastructure;
            return c;
        }

        private UserControl createManufacturerControl()
        {
            var c = new ISObjectControl<Manufacturer>();
            c.Infrastructure = infrastructure;
            return c;
        }
        
        /// <summary>
        /// Reads the referenced object from actualControl, which must implement
        /// IRefObjectConditionSettingControl. The label is rewritten only when that object is a
        /// Property with a non-empty name; otherwise the label keeps its text.
        /// </summary>
        private void refControl_OnRefObjectChanged(object sender, EventArgs e)
        {
            string lbl = String.Empty;
            if (((IRefObjectConditionSettingControl)actualControl).RefObject != null)
            {
                Property r = ((IRefObjectConditionSettingControl)actualControl).RefObject as Property;
                if (r != null)
                    lbl = r.Name;
            }
            else
                lbl = String.Empty;

            if (!String.IsNullOrEmpty(lbl))
                lblConditionName.Text = String.Format("Parametr \"{0}\"", lbl);

            if (OnDataChanged != null)
                OnDataChanged(this, e);
        }

        /// <summary>
        /// Copies the active editor's value into the condition before notifying, so listeners see
        /// the new value.
        /// </summary>
        private void ValueControl_OnDataChanged(object sender, EventArgs e)
        {
            condition.Value = (actualControl as IConditionSettingControlInterface).Value;
            if (OnDataChanged != null)
                OnDataChanged(this, e);
        }

        /// <summary>
        /// Stores the new operator at once, but rebuilds the editor only when the needed type
        /// changes. For example, higher to higherequal on the same type keeps the editor and its
        /// value.
        /// </summary>
        private void cbOperator_SelectedIndexChanged(object sender, EventArgs e)
        {
            condition.SearchOperator = (EnumSearchOperator)cbOperator.SelectedItem;
            Type actualOPType = condition.Constraint.getTypeForOperator(condition.SearchOperator);

            if (actualDataType != actualOPType)
            {
                ActivateValueControl();
            }
            
            if (OnDataChanged != null)
                OnDataChanged(this, e);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (OnConditionDelete != null)
                OnConditionDelete(this, e);
        }

        /// <summary>
        /// With no property selected, PropertyUID is reset to null rather than keeping the picker's
        /// last UID.
        /// </summary>
        private void parameterControl1_OnPropertyChanged(object sender, EventArgs e)
        {
            if (parameterControl1.SelectedProperty != null)
            {
                condition.PropertyUID = parameterControl1.PropertyUID;
            }
            else
                condition.PropertyUID = null;
            if (OnDataChanged != null)
                OnDataChanged(this, e);
        }

        private void cbOperator_LocationChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Merges one extra constraint into condition.AdditionalConditions. The entry is found by
        /// constraint name, ignoring case, or it is created with its DataType taken from the
        /// configuration, where a missing definition passes null to GetConstraintType. Its operator
        /// and value are then overwritten. An empty name skips the merge but still raises
        /// OnDataChanged.
        /// </summary>
        private void constraintOptionsControl1_OnDataChanged(object sender, SelectConditionChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.ConstraintName))
            {
                if (condition.AdditionalConditions == null)
                    condition.AdditionalConditions = new List<SelectCondition>();

                var c = condition.AdditionalConditions.Find(item => string.Compare(item.Constraint.ConstraintName, e.ConstraintName, true) == 0);
                if (c == null)
                {
                    c = new SelectCondition();
                    c.Constraint = new Constraint();
                    c.Constraint.ConstraintName = e.ConstraintName;
                    ConstraintDef cDef = infrastructure.BusinessCore.Config.GetConstraint(e.ConstraintName);
                    c.Constraint.DataType = Constraint.GetConstraintType(cDef?.ConstraintType);
                    condition.AdditionalConditions.Add(c);
                }
                c.SearchOperator = e.Operator;
                c.Value = e.Value; 
            }
            OnDataChanged?.Invoke(this, e);
        }
    }
}

/*
 * Chooses and prepares the value editor for one condition row. The constructor first tries
 * createISObjectControl, which maps a string TypeSpec, ignoring case, to a category picker or to a
 * list of shop objects of one type. Only if that yields nothing does it choose by data type, and
 * it prefers a list of possible values when the constraint has any. The chosen editor then
 * receives the infrastructure, and a StringValues editor also receives the constraint. After that
 * the editor is published through Control, and Suffix simply forwards to it.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.UserFilters;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.SettingControls.ValuesControls;

namespace Quaretix.InShop.Designer.SettingControls
{
    /// <summary>
    /// Obal editoru hodnoty v radku mrizky podminek: podle pole, datoveho typu hodnoty a TypeSpec
    /// vytvori editor (vyber objektu obchodu, vyber z moznych hodnot, text, cislo, logicka hodnota,
    /// datum). Radek bez pole dostane skryty textovy editor.
    /// </summary>
    public class ConditionSettingEnvelope
    {
        public ConditionSettingEnvelope(Constraint constraint, Type dataType, string typeSpec, DesignerInfrastructure infrastructure)
        {
            Constraint = constraint;
            DataType = dataType;
            ValueControlBase control = null;
            // TypeSpec only counts for string values. An int or other type that carries a spec
            // goes straight to the type-based choice below.
            if (dataType == typeof(string) && !string.IsNullOrEmpty(typeSpec))
                control = createISObjectControl(typeSpec);
            if (control == null)
            {
                // A null constraint counts as having no possible values, so a string row without
                // one falls through to StringValue.
                bool possibleValues = constraint != null && constraint.PossibleValues.Count > 0;
                // An int with possible values also gets the StringValues list, so this test must
                // stay ahead of the plain int branch. For example, an int row whose constraint
                // lists three values gets StringValues, not IntegerValue.
                if ((dataType == typeof(string) || dataType == typeof(int)) && possibleValues)
                    control = new StringValues();
                else if (dataType == typeof(int))
                    control = new IntegerValue();
                else if (dataType == typeof(double))
                    control = new DoubleValue();
                else if (dataType == typeof(bool))
                    control = new BooleanValue();
                else if (dataType == typeof(DateTime))
                    control = new DateTimeValue();
                else
                    control = new StringValue();
            }
            // Infrastructure is assigned only after the editor is built. ISObjectControl loads its
            // items and BooleanValue sets its caption in this setter, so skipping this step leaves
            // those editors empty.
            control.Infrastructure = infrastructure;
            if (control is StringValues)
                ((StringValues)control).Constraint = constraint;
            Control = control;
        }

        private static ValueControlBase createISObjectControl(string typeSpec)
        {
            // Lower-casing makes the spec case-insensitive: "VATRateUID" becomes "vatrateuid" and
            // yields ISObjectControl<VATRate>. An unmatched spec returns null, and the constructor
            // then chooses by data type.
            switch (typeSpec.ToLower())
            {
                case "leveluniqueid": return new CategoryControl();
                case "deliveryuniqueid":
                case "deliveryuid": return new ISObjectControl<DeliveryMethod>();
                case "paymentuniqueid":
                case "paymentuid": return new ISObjectControl<PaymentMethod>();
                case "languageuniqueid":
                case "languageuid":
                case "languid": return new ISObjectControl<Language>();
                case "storeroomuniqueid":
                case "storeroomuid": return new ISObjectControl<Storeroom>();
                case "currencyuniqueid":
                case "currencyuid": return new ISObjectControl<Currency>();
                case "countryuniqueid":
                case "countryuid": return new ISObjectControl<Country>();
                case "vatrateuniqueid":
                case "vatrateuid": return new ISObjectControl<VATRate>();
                case "manufactureruid": return new ISObjectControl<Manufacturer>();
                default: return null;
            }
        }

        /// <summary>
        /// Editor hodnoty (zaroven ovladaci prvek)
        /// </summary>
        public IConditionSettingControlInterface Control { get; private set; }

        public Constraint Constraint { get; private set; }

        /// <summary>
        /// Datovy typ hodnoty, pro ktery byl editor vytvoren
        /// </summary>
        public Type DataType { get; private set; }

        public string Suffix
        {
            // Every constructor path assigns Control, so Suffix can be read or written at any time
            // after construction.
            get { return Control.Suffix; }
            set { Control.Suffix = value; }
        }
    }
}

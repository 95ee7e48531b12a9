/*
 * Edits a condition value that refers to a shop object of type T, listing those objects in a
 * drop-down. The list is refilled from the business core each time Infrastructure is assigned,
 * through getCollection. The remembered identifier is then applied again, so a value set before
 * the list existed still selects its item. Items are shown by name, code or text ID. The value
 * exchanged with the condition is always an identifier, and one not found in the list is kept and
 * returned unchanged.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.SettingControls.ValuesControls
{
    /// <summary>
    /// Vyber objektu obchodu typu T (zpusob dodani, platba, jazyk, sklad, mena, zeme, sazba DPH,
    /// vyrobce) ze seznamu; hodnotou podminky je jednoznacny identifikator (UniqueID) objektu.
    /// Seznam se nacte z BusinessCore, jakmile je nastavena Infrastructure.
    /// </summary>
    public class ISObjectControl<T> : ValueControlBase where T : ISObjectBase
    {
        private readonly ComboBox comboBox = new ComboBox();
        /// <summary>
        /// The last identifier passed to SetValue. GetValue falls back to it while nothing is
        /// selected, for example before the list has been loaded.
        /// </summary>
        private string value;

        public ISObjectControl()
        {
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.FormattingEnabled = true;
            comboBox.Format += comboBox_Format;
            comboBox.SelectedIndexChanged += RaiseDataChanged;
            SetEditor(comboBox);
        }

        public override DesignerInfrastructure Infrastructure
        {
            get { return base.Infrastructure; }
            set
            {
                base.Infrastructure = value;
                // Clearing first makes a reassignment replace the list rather than append to it. A
                // null infrastructure leaves the list empty.
                comboBox.Items.Clear();
                if (value != null)
                {
                    BasicCollection items = getCollection(value.BusinessCore);
                    for (int i = 0; i < items.Count; i++)
                        comboBox.Items.Add(items[i]);
                }
                // Reapplies the remembered identifier, so it is matched against the freshly loaded
                // items.
                Value = this.value;
            }
        }

        private static BasicCollection getCollection(BusinessCore core)
        {
            // Only the eight object types created by ConditionSettingEnvelope are mapped. Any
            // other T throws NotSupportedException as soon as an infrastructure is assigned.
            // Delivery and payment methods are requested with a false argument.
            if (typeof(T) == typeof(DeliveryMethod)) return core.GetDeliveryMethods(false);
            if (typeof(T) == typeof(PaymentMethod)) return core.GetPayments(false);
            if (typeof(T) == typeof(Language)) return core.GetLanguages();
            if (typeof(T) == typeof(Storeroom)) return core.GetStorerooms();
            if (typeof(T) == typeof(Currency)) return core.GetCurrencies();
            if (typeof(T) == typeof(Country)) return core.GetCountries();
            if (typeof(T) == typeof(VATRate)) return core.GetVatRates();
            if (typeof(T) == typeof(Manufacturer)) return core.GetManufacturers();
            throw new NotSupportedException(typeof(T).Name);
        }

        private void comboBox_Format(object sender, ListControlConvertEventArgs e)
        {
            BaseBusinessObject item = e.ListItem as BaseBusinessObject;
            if (item != null)
            {
                // The first non-empty of Name, Code and TextID is displayed. An item with none of
                // them gets a null display value.
                string name = item.GetValue("Name") as string;
                if (string.IsNullOrEmpty(name))
                    name = item.GetValue("Code") as string;
                if (string.IsNullOrEmpty(name))
                    name = item.GetValue("TextID") as string;
                e.Value = name;
            }
        }

        protected override object GetValue()
        {
            ISObjectBase item = comboBox.SelectedItem as ISObjectBase;
            return item == null ? value : item.UniqueID;
        }

        protected override void SetValue(object value)
        {
            this.value = value as string;
            // The index is reset first, so an identifier with no match leaves nothing selected.
            // The loop does not stop at a match, so with duplicate IDs the last one wins. Each
            // index change also reaches RaiseDataChanged through the SelectedIndexChanged handler.
            comboBox.SelectedIndex = -1;
            for (int i = 0; i < comboBox.Items.Count; i++)
                if (((ISObjectBase)comboBox.Items[i]).UniqueID == this.value)
                    comboBox.SelectedIndex = i;
        }
    }
}

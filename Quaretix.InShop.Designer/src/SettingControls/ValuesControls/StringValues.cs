using System.Windows.Forms;
using Quaretix.InShop.UserFilters;

namespace Quaretix.InShop.Designer.SettingControls.ValuesControls
{
    /// <summary>
    /// Hodnota podminky vybrana z moznych hodnot pole (Constraint.PossibleValues); v seznamu se
    /// ukazuje popis hodnoty se stejnym indexem (PossibleValuesDescription), chybi-li, hodnota sama.
    /// </summary>
    public class StringValues : ValueControlBase
    {
        private readonly ComboBox comboBox = new ComboBox();
        private Constraint constraint;

        public StringValues()
        {
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.FormattingEnabled = true;
            comboBox.Format += comboBox_Format;
            comboBox.SelectedIndexChanged += RaiseDataChanged;
            SetEditor(comboBox);
        }

        /// <summary>
        /// Pole, jehoz moznosti se nabizeji; nastaveni seznam znovu naplni (hodnota zustane, je-li mezi nimi)
        /// </summary>
        public Constraint Constraint
        {
            get { return constraint; }
            set
            {
                object current = Value;
                constraint = value;
                Value = null;
                comboBox.Items.Clear();
                if (constraint != null)
                    comboBox.Items.AddRange(constraint.PossibleValues.ToArray());
                Value = current;
            }
        }

        private void comboBox_Format(object sender, ListControlConvertEventArgs e)
        {
            int index = comboBox.Items.IndexOf(e.ListItem);
            if (constraint != null && index >= 0 && index < constraint.PossibleValuesDescription.Count)
                e.Value = constraint.PossibleValuesDescription[index];
        }

        protected override object GetValue()
        {
            return comboBox.SelectedItem;
        }

        protected override void SetValue(object value)
        {
            comboBox.SelectedIndex = value == null ? -1 : comboBox.Items.IndexOf(value);
        }
    }
}

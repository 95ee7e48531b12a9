/*
 * Lets the user pick one product parameter for a parameter condition. The picker dialog is fetched
 * at click time from the codebook module through the inter-module invoker of Infrastructure. It is
 * offered only the parameter types that match Type. A confirmed choice is stored through
 * SelectedProperty and announced by OnPropertyChanged. Delete or Backspace in the read-only text
 * box clears the choice and also raises the event. Code can set the choice as a Property or by
 * unique ID, and neither setter raises OnPropertyChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.SettingControls
{
    /// <summary>
    /// Vyber parametru zbozi (Property) pro podminku hledani v parametrech: nazev vybraneho parametru
    /// a tlacitko, ktere otevre vyber parametru modulu ciselniku ("CodebookContainer",
    /// "GetPropertySelect") s typy parametru odpovidajicimi typu hodnoty (Type). Klavesa Delete nebo
    /// Backspace vyber zrusi.
    /// </summary>
    public class ParameterControl : UserControl
    {
        private readonly TextBox txProperty;
        private readonly Button btnSelect;
        private readonly Label lblSuffix;
        private Property selectedProperty;

        /// <summary>
        /// Uzivatel vybral jiny parametr nebo vyber zrusil
        /// </summary>
        public event EventHandler OnPropertyChanged;

        public ParameterControl()
        {
            txProperty = new TextBox { ReadOnly = true, Dock = DockStyle.Fill };
            btnSelect = new Button { Text = "...", Width = 28, Dock = DockStyle.Right };
            lblSuffix = new Label { AutoSize = true, Dock = DockStyle.Right, TextAlign = ContentAlignment.MiddleLeft, Visible = false };
            btnSelect.Click += btnSelect_Click;
            txProperty.KeyDown += txProperty_KeyDown;
            // Docking lays out controls from the last added to the first. The button and the
            // suffix label therefore take the right edge first, and the text box fills what is
            // left.
            Controls.Add(txProperty);
            Controls.Add(btnSelect);
            Controls.Add(lblSuffix);
        }

        public DesignerInfrastructure Infrastructure { get; set; }

        /// <summary>
        /// Typ hodnoty podminky; urcuje, ktere typy parametru se nabidnou
        /// </summary>
        public Type Type { get; set; }

        public bool ButtonVisible
        {
            get { return btnSelect.Visible; }
            set { btnSelect.Visible = value; }
        }

        public string Suffix
        {
            get { return lblSuffix.Text; }
            set
            {
                lblSuffix.Text = value;
                // The label is hidden for a null or empty suffix, so it takes no width beside the
                // button.
                lblSuffix.Visible = !string.IsNullOrEmpty(value);
            }
        }

        /// <summary>
        /// Vybrany parametr, null = zadny
        /// </summary>
        public Property SelectedProperty
        {
            get { return selectedProperty; }
            set
            {
                selectedProperty = value;
                // The text box shows only the name; the object itself is kept in selectedProperty,
                // which the getters and the dialog preset read.
                txProperty.Text = value == null ? string.Empty : value.Name;
            }
        }

        /// <summary>
        /// Jednoznacny identifikator vybraneho parametru; prazdny zrusi vyber
        /// </summary>
        public string PropertyUID
        {
            get { return selectedProperty == null ? null : selectedProperty.UniqueID; }
            set
            {
                // Without Infrastructure there is no business core to look the ID up in, so the
                // selection is cleared instead.
                if (string.IsNullOrEmpty(value) || Infrastructure == null)
                    SelectedProperty = null;
                else
                    SelectedProperty = Infrastructure.BusinessCore.GetProperty(value);
            }
        }

        /// <summary>
        /// Maps the condition value type to the parameter types the selector may offer. Bool gives
        /// boolean; int and double both give the double type; DateTime gives date-time and
        /// date-only. Anything else, including a null Type, gives string and text. For example, an
        /// int condition can only be paired with a double parameter.
        /// </summary>
        private EnumPropertyType[] getPropertyTypes()
        {
            if (Type == typeof(bool))
                return new EnumPropertyType[] { EnumPropertyType.TypeBoolean };
            if (Type == typeof(double) || Type == typeof(int))
                return new EnumPropertyType[] { EnumPropertyType.TypeDouble };
            if (Type == typeof(DateTime))
                return new EnumPropertyType[] { EnumPropertyType.TypeDateTime, EnumPropertyType.TypeDateOnly };
            return new EnumPropertyType[] { EnumPropertyType.TypeString, EnumPropertyType.TypeText };
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // The selector is requested again on every click rather than kept. The cast expects
            // the codebook module to hand back an IPropertySelector.
            IPropertySelector selector = (IPropertySelector)Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("CodebookContainer", "GetPropertySelect");
            // bez modulu s vyberem parametru nelze parametr vybrat
            if (selector == null)
                return;
            // The current selection is passed in as the preset. A null result leaves the selection
            // unchanged and raises no event.
            Property property = selector.ShowDialog(Infrastructure, FindForm(), selectedProperty, getPropertyTypes());
            if (property != null)
            {
                SelectedProperty = property;
                if (OnPropertyChanged != null)
                    OnPropertyChanged(this, EventArgs.Empty);
            }
        }

        private void txProperty_KeyDown(object sender, KeyEventArgs e)
        {
            // Clearing an already empty selection is skipped, so the event is raised only when the
            // choice actually changes.
            if ((e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back) && selectedProperty != null)
            {
                SelectedProperty = null;
                if (OnPropertyChanged != null)
                    OnPropertyChanged(this, EventArgs.Empty);
            }
        }
    }
}

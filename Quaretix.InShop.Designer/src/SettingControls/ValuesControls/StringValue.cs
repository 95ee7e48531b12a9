/*
 * Free-text condition value held in a plain text box. Every text change is reported through
 * RaiseDataChanged.
 */
using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.SettingControls.ValuesControls
{
    /// <summary>
    /// Textova hodnota podminky.
    /// </summary>
    public class StringValue : ValueControlBase
    {
        private readonly TextBox textBox = new TextBox();

        public StringValue()
        {
            textBox.TextChanged += RaiseDataChanged;
            SetEditor(textBox);
        }

        protected override object GetValue()
        {
            return textBox.Text;
        }

        protected override void SetValue(object value)
        {
            // Convert.ToString turns a null object into an empty string and any other value into
            // its string form, so the box never receives null.
            textBox.Text = Convert.ToString(value);
        }
    }
}

/*
 * Edits a yes/no condition value with one check box. Every change of the check state is reported
 * through RaiseDataChanged, and the caption is localized when an infrastructure is assigned.
 */
using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.SettingControls.ValuesControls
{
    /// <summary>
    /// Logicka hodnota podminky (zaskrtnuto = ano).
    /// </summary>
    public class BooleanValue : ValueControlBase
    {
        private readonly CheckBox checkBox = new CheckBox();

        public BooleanValue()
        {
            checkBox.CheckedChanged += RaiseDataChanged;
            SetEditor(checkBox);
        }

        public override Modules.DesignerInfrastructure Infrastructure
        {
            get { return base.Infrastructure; }
            set
            {
                // The base value is set first. A null infrastructure leaves the previous caption
                // in place.
                base.Infrastructure = value;
                if (value != null)
                    checkBox.Text = value.LanguageManager.GetString(1762);
            }
        }

        protected override object GetValue()
        {
            return checkBox.Checked;
        }

        protected override void SetValue(object value)
        {
            // Null reads as unchecked. Otherwise Convert.ToBoolean decides, so the string "True"
            // or any non-zero number checks the box.
            checkBox.Checked = value != null && Convert.ToBoolean(value);
        }
    }
}

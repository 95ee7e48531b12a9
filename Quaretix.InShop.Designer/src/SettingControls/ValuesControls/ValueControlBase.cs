using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.SettingControls.ValuesControls
{
    /// <summary>
    /// Zaklad editoru hodnoty podminky: editacni prvek pres celou sirku a vpravo text Suffix.
    /// Zmeny hodnoty z kodu (Value) udalost OnDataChanged nevyvolaji, zmeny uzivatelem ano.
    /// </summary>
    public abstract class ValueControlBase : UserControl, IConditionSettingControlInterface
    {
        private readonly Label lblSuffix;
        private Control editor;
        private int settingValue;

        public event EventHandler OnDataChanged;

        protected ValueControlBase()
        {
            lblSuffix = new Label { AutoSize = true, Dock = DockStyle.Right, TextAlign = ContentAlignment.MiddleLeft, Visible = false };
            Controls.Add(lblSuffix);
            Height = 22;
        }

        /// <summary>
        /// Vlozi editacni prvek; potomek ho vola v konstruktoru
        /// </summary>
        protected void SetEditor(Control control)
        {
            editor = control;
            editor.Dock = DockStyle.Fill;
            Controls.Add(editor);
            editor.BringToFront();
        }

        public virtual DesignerInfrastructure Infrastructure { get; set; }

        public string Suffix
        {
            get { return lblSuffix.Text; }
            set
            {
                lblSuffix.Text = value;
                lblSuffix.Visible = !string.IsNullOrEmpty(value);
            }
        }

        public Control Control
        {
            get { return editor; }
        }

        public object Value
        {
            get { return GetValue(); }
            set
            {
                settingValue++;
                try
                {
                    SetValue(value);
                }
                finally
                {
                    settingValue--;
                }
            }
        }

        protected abstract object GetValue();

        protected abstract void SetValue(object value);

        /// <summary>
        /// Potomek vola pri zmene hodnoty v editacnim prvku
        /// </summary>
        protected void RaiseDataChanged(object sender, EventArgs e)
        {
            if (settingValue == 0 && OnDataChanged != null)
                OnDataChanged(this, e);
        }
    }
}

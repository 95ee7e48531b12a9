using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.LayoutModule;
using TagProperty = Quaretix.InShop.LayoutModule.TagProperties;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagValueEditControls
{
    /// <summary>
    /// Allows to choose string value from defined list of possible values.
    /// </summary>
    public class TagValueEditControlStringValues : UserControl, ITagValueEditControlEx
    {
        private new IContainer components = null;
        private TagProperty tagProperty = null;
        private TemplateSet _templateSet = null;
        private ComboBox cbValues;
        private bool _isDefaultItem = false;
        private string _defItemCaption = "default by templates";
        private string _defValue = string.Empty;
        /// <summary>
        /// This is replaced by localized text in the constructor. It becomes the default caption
        /// when the tag has no default value.
        /// </summary>
        private string _emptyValue = "empty";
        private bool _IsDefault = false;
        private bool eventDisabled = false;

        public TagValueEditControlStringValues()
        {
            InitializeComponent();
            _defItemCaption = InstanceInfo.Infrastructure.LanguageManager.GetString("TagValueEditControl.DefaultByTemplates");
            _emptyValue = InstanceInfo.Infrastructure.LanguageManager.GetString("TagValueEditControl.EmptyValue");
        }

        #region implementation of interface ITagValueEditControl
        /// <summary>
        /// Gets or sets the value of tag property.
        /// </summary>
        public object TagValue
        {
            get
            {
                // When the default item occupies index 0, that index maps to null. Any other
                // selected item is returned as is, and no selection gives null.
                if (_isDefaultItem)
                    return cbValues.SelectedIndex > 0? cbValues.SelectedItem:null;
                else
                    return cbValues.SelectedItem;
            }
            set
            {
                // výchozí hodnota může být s tag properties i prázdna, proto se nejdříve testuje, 
                // jestli není nastavený defaultní text/item a tag has current value isn't set
                if (tagProperty.TagValue != null || (tagProperty.TagValue == null && !_isDefaultItem))
                    cbValues.SelectedItem = value;
                else
                    cbValues.SelectedIndex = 0; // nastavení výchozího textu/itemu combobox
            }
        }


        /// <summary>
        /// Gets the list of possible values.
        /// </summary>
        internal List<object> PossibleValues
        {
            get
            {
                // pokud je nastavena sada sablon
                if (_templateSet != null)
                {
                    // získá se default hodnota tagu podle sady šablon
                    TagPropertiesDefValueForTemplate tpdvft = tagProperty.GetDefaultForTemplate(_templateSet);
                    if (tpdvft != null)
                    {
                        // pokud je možné seznamy hodnot
                        if (tpdvft.PossibleValues != null && tpdvft.PossibleValues.Count > 0)
                            return tpdvft.PossibleValues;
                    }
                }

                // vrací se seznam aktuálních hodnot
                return TagProperty.PossibleValues;
            }
        }

        /// <summary>
        /// Gets or sets the tag property.
        /// </summary>
        public TagProperty TagProperty
        {
            get
            {
                return tagProperty;
            }
            set
            {
                tagProperty = value;

                // The default is resolved against CurrentTemplateSet at the time of assignment, so
                // set the template set first for the caption to reflect it.
                if (tagProperty != null)
                {
                    // získá se aktuální nastavení šablon
                    TemplateSet ts = this.CurrentTemplateSet;

                    // získání aktuální hodnoty tagu
                    object tv = tagProperty.GetDefaultValue(ts);

                    // nahrání výchozího textu hodnoty
                    if (tv != null)
                        _defValue = tv.ToString();
                    else
                        _defValue = _emptyValue;
                }

                UpdateGUIData();
            }
        }

        private void UpdateGUIData()
        {
            cbValues.BeginUpdate();
            try
            {
                cbValues.Items.Clear();

                if (this.tagProperty == null)
                {
                    _isDefaultItem = false;
                    return;
                }

                // jsou-li dostupne default values, zaradi se do seznamu i default item
                if (this.tagProperty.DefaultValuesForTemplates.Count > 0)
                {
                    _isDefaultItem = true;
                    cbValues.Items.Add(string.Empty); // empty string is default item
                }
                else
                    _isDefaultItem = false;

                for (int i = 0; i <= this.PossibleValues.Count - 1; i++)
                {
                    // IsAllowedValue receives the index in PossibleValues, not the combo box
                    // position.
                    if (tagProperty.IsAllowedValue(i))
                        cbValues.Items.Add(PossibleValues[i]);
                }
            }
            finally
            {
                cbValues.EndUpdate();
            }
        }

        /// <summary>
        /// Gets if edit control contains the default value of the tag.
        /// </summary>
        public bool IsDefault
        {
            get
            {
                return _IsDefault;
            }
        }

        /// <summary>
        /// Sets the edit control in the state of using the default value of the tag.
        /// </summary>
        public void SetDefault()
        {
            _IsDefault = true;
            eventDisabled = true;
            // The value is assigned first, and index 0 is then forced so that the default item
            // shows even when the value matched a real entry.
            TagValue = tagProperty.GetDefaultValue(_templateSet); ;
            if (_isDefaultItem)
                cbValues.SelectedIndex = 0;
            eventDisabled = false;
        }

        /// <summary>
        /// Gets or sets the current <see cref="TemplateSet"/> to evaluate possible values and texts.
        /// </summary>
        public TemplateSet CurrentTemplateSet
        {
            get
            {
                return _templateSet;
            }
            set
            {
                _templateSet = value;
            }
        }

        #endregion

        #region designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cbValues = new ComboBox();
            this.SuspendLayout();
            // 
            // cbValues
            // 
            this.cbValues.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbValues.FormattingEnabled = true;
            this.cbValues.Location = new Point(0, 0);
            this.cbValues.Name = "cbValues";
            this.cbValues.Size = new Size(260, 21);
            this.cbValues.TabIndex = 0;
            this.cbValues.SelectedIndexChanged += new EventHandler(this.cbValues_SelectedIndexChanged);
            this.cbValues.Format += new ListControlConvertEventHandler(this.cbValues_Format);
            // 
            // TagValueEditControlStringValues
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.cbValues);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.Name = "TagValueEditControlStringValues";
            this.Size = new Size(268, 49);
            this.ResumeLayout(false);
        }
       
        #endregion

        private void cbValues_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!eventDisabled)
            {
                // Choosing the empty default item marks the control as default, and any other
                // choice clears that. Both are skipped while SetDefault runs.
                if (_isDefaultItem && (cbValues.SelectedItem==null || (cbValues.SelectedItem is string && (string) cbValues.SelectedItem == string.Empty)))
                    _IsDefault = true;
                else
                    _IsDefault = false;
            }
        }

        #region implementation of interface ITagValueEditControlEx
        /// <summary>
        /// Gets the list of texts to displaying values.
        /// </summary>
        internal List<string> PossibleTexts
        {
            get
            {
                // pokud je nastavena sada sablon
                if (_templateSet != null)
                {
                    // získá se default hodnota tagu pro danou sadu sablon
                    TagPropertiesDefValueForTemplate tpdvft = tagProperty.GetDefaultForTemplate(_templateSet);
                    if (tpdvft != null)
                    {
                        // pokud je možné seznamy hodnot
                        if (tpdvft.PossibleTexts != null && tpdvft.PossibleTexts.Count > 0)
                            return tpdvft.PossibleTexts;
                    }
                }

                // vrací se seznam textu hodnot
                return TagProperty.PossibleTexts;
            }
        }
        #endregion

        /// <summary>
        /// Display text is found by the value's position in PossibleValues, so texts must be
        /// parallel to values. The empty default item shows the caption with {0} set to the
        /// default's text.
        /// </summary>
        private void cbValues_Format(object sender, ListControlConvertEventArgs e)
        {
            if (PossibleTexts != null)
            {
                if (e.Value!=null && !e.Value.Equals(string.Empty))
                {
                    int index = PossibleValues.IndexOf(e.Value);
                    if (index != -1 && PossibleTexts.Count>index)
                        e.Value = PossibleTexts[index];
                }
                else if (_isDefaultItem)
                {
                    e.Value = string.Format(_defItemCaption, GetValueText(_defValue));
                }
            }
        }

        /// <summary>
        /// Vrací textovou reprezentaci hodnoty tagu.
        /// </summary>
        /// <param name="value">Hodnota tagu, pro kterou se má vrátit textová reprezentace.</param>
        /// <returns>Vrací textovou reprezentaci hodnoty tagu.</returns>
        private string GetValueText(object value)
        {
            // A value is translated only when both lists have equal length, and only string
            // entries can match. Otherwise the raw ToString is returned, and null gives an empty
            // string.
            if (value != null)
            {
                if (PossibleValues != null &&
                    PossibleTexts != null && PossibleTexts.Count > 0 &&
                    PossibleValues.Count == PossibleTexts.Count)
                {
                    int index = PossibleValues.IndexOf(value.ToString());
                    if (index != -1)
                        return PossibleTexts[index];
                }

                return value.ToString();
            }
            else
                return string.Empty;
        }
    }
}

/*
 * Lets the user tick several string values of a tag in a checked list. Setting TagProperty stores
 * the default value's text for the current template set and refills the list from PossibleValues.
 * PossibleValues and PossibleTexts use the template set's own lists when these are non-empty, and
 * the property's lists otherwise. A bracketed entry is not listed; it turns on an empty value that
 * is reported when nothing is ticked. TagValue reads the ticked items as a string array and
 * accepts either an array or one string. CurrentTemplateSet should be assigned before TagProperty,
 * because the setter and both lists read it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.LayoutModule;
using TagProperty = Quaretix.InShop.LayoutModule.TagProperties;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagValueEditControls
{
    /// <summary>
    /// Allows to check multiple string values from defined list of string values.
    /// </summary>
    public class TagValueEditControlCheckStringValues : UserControl, ITagValueEditControlEx
    {
        private new IContainer components = null;
        private TagProperty tagProperty = null;
        private TemplateSet _templateSet = null;
        private AVCheckedListBox cbValues;
        /// <summary>
        /// When true, SetDefault selects row 0 and the Format handler shows a blank item as the
        /// default caption.
        /// </summary>
        private bool _isDefaultItem = false;
        /// <summary>
        /// Used as a composite format string whose argument 0 is the text of the default value; the
        /// constructor replaces this literal with a localized string.
        /// </summary>
        private string _defItemCaption = "default by templates";
        /// <summary>
        /// The text of the tag's default value for the template set that was current when
        /// TagProperty was assigned.
        /// </summary>
        private string _defValue = string.Empty;
        /// <summary>
        /// The constructor fills this from the language manager, and UpdateGUIData overwrites it
        /// with the inner text of a bracketed possible value.
        /// </summary>
        private string _emptyValue = "";
        /// <summary>
        /// Set by UpdateGUIData when a bracketed possible value is found; getCheckedValues then
        /// reports _emptyValue when nothing is ticked.
        /// </summary>
        private bool _isEmptyValue = false;
        /// <summary>
        /// Stored as _defValue when the tag has no default value for the current template set.
        /// </summary>
        private string _emptyValueCaption = "empty";
        private bool _IsDefault = false;
        private bool eventDisabled = false;

        public TagValueEditControlCheckStringValues()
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
                return getCheckedValues();
            }
            set
            {
                // A value that is neither a string array nor a string becomes null through the as
                // cast, so it matches no item and the list ends fully unticked.
                if (value is string[])
                    setCheckedValues(value as string[]);
                else
                    setCheckedValue(value as string);
            }
        }

        private string[] getCheckedValues()
        {
            List<string> values = new List<string>();

            // Items are read in list order, and each ticked item is turned into a string with
            // ToString.
            for (int i = 0; i < cbValues.Items.Count; i++)
            {
                if (cbValues.GetItemChecked(i))
                    values.Add(cbValues.Items[i].ToString());
            }

            // Example: items A, B, C with only B ticked give ["B"]. With nothing ticked and a
            // possible value "[x]", the result is ["x"]; without such a value the result is an
            // empty array.
            if (values.Count == 0 && _isEmptyValue)
                values.Add(_emptyValue);

            return values.ToArray();
        }

        private void setCheckedValues(string[] values)
        {
            // Everything is unticked first, so any item not named in the array ends unticked.
            uncheckAll();

            for (int i = 0; i < values.Length; i++)
            {
                string value = values[i];
                // The lookup uses equality against the stored item objects. Names with no matching
                // item are skipped, and a repeated name just ticks the same item again.
                int index = cbValues.Items.IndexOf(value);
                if (index != -1)
                {                   
                    cbValues.SetItemChecked(index, true);
                }
            }
        }

        private void uncheckAll()
        {
            for (int i = 0; i < cbValues.Items.Count; i++)
            {
                cbValues.SetItemChecked(i, false);
            }
        }

        private void setCheckedValue(string value)
        {
            uncheckAll();
            int index = cbValues.Items.IndexOf(value);
            if (index != -1)            
            {
                cbValues.SetItemChecked(index, true);
            }
        }

        /// <summary>
        /// Gets the list of possible values.
        /// </summary>
        internal List<object> PossibleValues
        {
            // The template set's list wins only when it exists and is non-empty; otherwise the
            // property's own list is used, which requires tagProperty to be non-null.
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

                // The default is taken with the template set current at this moment. Changing
                // CurrentTemplateSet later does not update _defValue until TagProperty is set
                // again.
                if (tagProperty != null)
                {
                    // získá se aktuální nastavení šablon
                    TemplateSet ts = CurrentTemplateSet;

                    // získání aktuální hodnoty tagu
                    object tv = tagProperty.GetDefaultValue(ts);

                    // nahrání výchozího textu hodnoty
                    if (tv != null)
                        _defValue = tv.ToString();
                    else
                        _defValue = _emptyValueCaption;
                }

                // This runs even when the property is null, and then it only clears the list.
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
                    return;

                for (int i = 0; i <= PossibleValues.Count - 1; i++)
                {
                    string item = PossibleValues[i].ToString();


                    // Example: "[x]" sets _isEmptyValue and loses one character from each end,
                    // giving "x". An item can only match both tests if it is at least two
                    // characters long, so both Substring calls stay in range.
                    if (item.StartsWith("[") && item.EndsWith("]"))
                    {
                        _isEmptyValue = true;

                        _emptyValue = item.Substring(1);
                        _emptyValue = _emptyValue.Substring(0, _emptyValue.Length - 1);
                    }
                    else
                    {
                        // IsAllowedValue receives the index into PossibleValues, not the row
                        // index, because skipped entries leave fewer rows than possible values.
                        if (tagProperty.IsAllowedValue(i))
                        {
                            cbValues.Items.Add(PossibleValues[i]);
                        }
                    }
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
            // The default is read for the current template set and goes through the TagValue
            // setter, which unticks all items and ticks the ones that match.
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

        private void cbValues_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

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
            this.cbValues = new AVCheckedListBox();
            this.SuspendLayout();
            // 
            // cbValues
            // 
            this.cbValues.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.cbValues.FormattingEnabled = true;
            this.cbValues.HighlightedItem = -1;
            this.cbValues.HightlightEndColor = Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.cbValues.HightlightFontStyle = FontStyle.Bold;
            this.cbValues.HightlightStartColor = Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.cbValues.Location = new Point(16, 15);
            this.cbValues.Name = "cbValues";
            this.cbValues.Size = new Size(245, 100);
            this.cbValues.TabIndex = 0;
            this.cbValues.ItemCheck += new ItemCheckEventHandler(this.cbValues_ItemCheck);
            this.cbValues.Format += new ListControlConvertEventHandler(this.cbValues_Format);
            // 
            // TagValueEditControlCheckStringValues
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.cbValues);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.Name = "TagValueEditControlCheckStringValues";
            this.Size = new Size(278, 130);
            this.ResumeLayout(false);
        }
        
        #endregion

        #region implementation of interface ITagValueEditControlEx
        /// <summary>
        /// Gets the list of texts to displaying values.
        /// </summary>
        internal List<string> PossibleTexts
        {
            // Follows the same rule as PossibleValues: the template set's texts are used only when
            // non-empty.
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

  
        private void cbValues_Format(object sender, ListControlConvertEventArgs e)
        {
            // Texts are matched to values by position, so text i describes possible value i.
            if (PossibleTexts != null)
            {
                if (e.Value != null && !e.Value.Equals(string.Empty))
                {
                    // Example: values ["a","b"] with texts ["Alpha"] show "a" as "Alpha"; "b" has
                    // no text at its index and keeps its raw value.
                    int index = PossibleValues.IndexOf(e.Value);
                    if (index != -1 && PossibleTexts.Count > index)
                        e.Value = PossibleTexts[index];
                }
                else if (_isDefaultItem)
                {
                    // A null or empty item shows the caption, with the default value's text put in
                    // place of {0}.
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
            if (value != null)
            {
                // Texts are used only when both lists have the same length. The lookup compares
                // value.ToString(), so only string entries in PossibleValues can match.
                if (PossibleValues != null &&
                    PossibleTexts != null && PossibleTexts.Count > 0 &&
                    PossibleValues.Count == PossibleTexts.Count)
                {
                    int index = PossibleValues.IndexOf(value.ToString());
                    if (index != -1)
                        return PossibleTexts[index];
                }

                // When no text is found, the value's own string form is returned.
                return value.ToString();
            }
            else
                return string.Empty;
        }

        private void cbValues_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!eventDisabled)
            {
            }
        }
    }
}

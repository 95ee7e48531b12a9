/*
 * Edits one tag property value in a modal dialog whose editor control is chosen by
 * CreateEditControl, docked into pnlEditor and given the template set, the property and a starting
 * value. That single editor then serves every later read of TagValue and IsDefault and every
 * button. Optional interfaces widen what the editor does: ITagValueEditControlEx receives the
 * template set, ITagValueEditAccept loads and commits its own data, ITagValueEditClose hears about
 * closing, and ITagValueEditControlLangs reports language switches. The text box shows one
 * language of the UserText at a time. Edits of other languages stay in that object until
 * UpdateTextData saves it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagValueEditControls;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties
{
    using TagProperties = Quaretix.InShop.LayoutModule.TagProperties;

    /// <summary>
    /// Dialog hodnoty jedne vlastnosti tagu v aktivnim profilu: editor podle typu vlastnosti
    /// (ITagValueEditControl), tlacitko vychozi hodnoty a, ma-li vlastnost text (TextID), jeji text v
    /// jazyce. Po OK cte volajici TagValue a IsDefault a ulozi je; text zapise UpdateTextData.
    /// </summary>
    public class TagValueEdit : Form
    {
        private readonly TagProperties _tagProperty;
        private readonly TemplateSet _templateSet;
        private readonly ITagValueEditControl _editControl;
        /// <summary>
        /// This is null when the property has no TextID or no stored text; the text controls are
        /// then hidden and UpdateTextData does nothing.
        /// </summary>
        private readonly UserText _userText;
        /// <summary>
        /// Language whose text tbUserText currently shows; it starts as the active language and
        /// follows the editor's language switches.
        /// </summary>
        private int _textLanguageID;

        private Label lblDescription;
        private Panel pnlEditor;
        private Button btnDefault;
        private CheckBox chkUserText;
        private TextBox tbUserText;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Editor se vybira podle vlastnosti a vyplni se hodnotou v profilu, bez ni vychozi hodnotou
        /// (pro sadu sablon templateSet).
        /// </summary>
        public TagValueEdit(TagProperties tagProperty, TemplateSet templateSet)
        {
            _tagProperty = tagProperty;
            _templateSet = templateSet;
            InitializeComponent();

            Text = string.IsNullOrEmpty(tagProperty.Description) ? tagProperty.Name : tagProperty.Description;
            lblDescription.Text = Text;
            // Captions come from the language manager under the key TagValueEdit plus the given
            // name, with the given text as the fallback.
            btnDefault.Text = getText("btnDefault", "Výchozí hodnota");
            chkUserText.Text = getText("chkUserText", "Vlastní text");
            btnCancel.Text = getText("btnCancel", "Storno");

            _editControl = CreateEditControl(tagProperty);
            // Every editor must be a Control as well as an ITagValueEditControl, otherwise this
            // cast throws.
            Control editor = (Control)_editControl;
            editor.Dock = DockStyle.Fill;
            pnlEditor.Controls.Add(editor);
            // The order is template set, then property, then value, so an editor has the first two
            // when its value arrives.
            if (_editControl is ITagValueEditControlEx)
                ((ITagValueEditControlEx)_editControl).CurrentTemplateSet = templateSet;
            _editControl.TagProperty = tagProperty;
            // Editory s vlastnim ukladanim (soubory, stranky) si hodnotu nactou samy z vlastnosti.
            if (!(_editControl is ITagValueEditAccept))
            {
                // A null TagValue means the profile stores nothing for this property, so the
                // editor shows its default.
                if (tagProperty.TagValue != null)
                    _editControl.TagValue = tagProperty.TagValue.Value;
                else
                    _editControl.SetDefault();
            }

            _userText = FindUserText(tagProperty);
            if (_userText != null)
            {
                _textLanguageID = InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage.IDLanguage;
                ShowUserText();
                // Only editors with a language choice move the text language; with any other
                // editor it stays fixed for the whole dialog.
                if (_editControl is ITagValueEditControlLangs)
                    ((ITagValueEditControlLangs)_editControl).OnLanguageChanged += editControl_OnLanguageChanged;
            }
            else
            {
                chkUserText.Visible = false;
                tbUserText.Visible = false;
            }
        }

        /// <summary>
        /// Hodnota z editoru (v typu vlastnosti).
        /// </summary>
        public object TagValue
        {
            get { return _editControl.TagValue; }
        }

        /// <summary>
        /// Plati vychozi hodnota vlastnosti (hodnota v profilu se ma zrusit).
        /// </summary>
        public bool IsDefault
        {
            get { return _editControl.IsDefault; }
        }

        /// <summary>
        /// Text vlastnosti (UserText podle jejiho TextID), nema-li zadny, null.
        /// </summary>
        public UserText UserText
        {
            get { return _userText; }
        }

        /// <summary>
        /// Zapise upraveny text vlastnosti pro jazyk dialogu (v aktivnim profilu) a ulozi ho.
        /// </summary>
        public void UpdateTextData()
        {
            if (_userText == null)
                return;
            // Takes the box contents for the current language; languages edited earlier are
            // already in _userText through editControl_OnLanguageChanged.
            _userText.SetTextValue(tbUserText.Text, _textLanguageID, chkUserText.Checked);
            _userText.Save();
        }

        /// <summary>
        /// Editor podle vlastnosti: stranka WWW (typ WWWFile), soubor (typ File), odesilatel e-mailu
        /// (vlastnost SenderAddress), jinak podle typu hodnoty a povolenych hodnot.
        /// </summary>
        private static ITagValueEditControl CreateEditControl(TagProperties tagProperty)
        {
            // A null strType becomes empty so the case-insensitive compares below do not fail.
            string typeName = tagProperty.strType ?? string.Empty;
            Type type = tagProperty.Type;
            // Checks run in a fixed order and the first match wins: type name, then property name,
            // then value type. A File type name wins over a name ending in SenderAddress, and such
            // a name wins over a bool or string value type.
            if (string.Compare(typeName, "WWWFile", true) == 0)
                return new TagValueEditControlWWWFile();
            if (string.Compare(typeName, "File", true) == 0)
                return new TagValueEditControlFile();
            if (tagProperty.Name != null && tagProperty.Name.EndsWith("SenderAddress", StringComparison.OrdinalIgnoreCase))
                return new TagValueEditControlSenderEmail();
            if (type == typeof(bool))
                return new TagValueEditControlBooleanValues();
            if (type.IsEnum)
                return new TagValueEditControlEnumValues();
            if (type == typeof(string[]))
                return new TagValueEditControlCheckStringValues();
            // Numbers and text get a pick-list editor when there are possible values or
            // per-template defaults. An int with two possible values uses
            // TagValueEditControlDoubleValues; an int with neither uses TagValueEditControlDouble.
            bool hasValues = tagProperty.PossibleValues.Count > 0 || tagProperty.DefaultValuesForTemplates.Count > 0;
            if (type == typeof(double) || type == typeof(float) || type == typeof(decimal) || type == typeof(int) || type == typeof(long))
                return hasValues ? (ITagValueEditControl)new TagValueEditControlDoubleValues() : new TagValueEditControlDouble();
            if (hasValues)
                return new TagValueEditControlStringValues();
            return new TagValueEditControlString();
        }

        private static UserText FindUserText(TagProperties tagProperty)
        {
            if (string.IsNullOrEmpty(tagProperty.TextID))
                return null;
            try
            {
                return new UserText(InstanceInfo.Infrastructure.BusinessCore, tagProperty.TextID);
            }
            catch (Quaretix.InShop.Misc.Exceptions.EdbItmNotExists)
            {
                // A TextID without a stored text is treated like having no TextID.
                return null;
            }
        }

        private void ShowUserText()
        {
            UserLanguageText text = _userText.GetUserLanguageText(_textLanguageID);
            chkUserText.Checked = text != null && text.UseUserText;
            // With the own text switched off, the box shows the default text and is disabled.
            tbUserText.Text = text == null ? string.Empty : (text.UseUserText ? text.Text : text.DefaultText);
            tbUserText.Enabled = chkUserText.Checked;
        }

        private void editControl_OnLanguageChanged(object sender, EventArgs e)
        {
            // Text predchoziho jazyka zustava v UserText, ulozi se spolecne s UpdateTextData.
            _userText.SetTextValue(tbUserText.Text, _textLanguageID, chkUserText.Checked);
            // The old language's text is stored first; only then is the new language taken from
            // the editor and its text loaded.
            _textLanguageID = ((ITagValueEditControlLangs)_editControl).IDLanguage;
            ShowUserText();
        }

        private void chkUserText_CheckedChanged(object sender, EventArgs e)
        {
            tbUserText.Enabled = chkUserText.Checked;
        }

        private void btnDefault_Click(object sender, EventArgs e)
        {
            // Resets only the editor; the stored value changes when the caller reads IsDefault and
            // TagValue after OK.
            _editControl.SetDefault();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Editors with their own storage commit only on OK; Cancel skips this step.
            if (_editControl is ITagValueEditAccept)
                ((ITagValueEditAccept)_editControl).Accept();
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Runs after both OK and Cancel, once the form has closed.
            if (_editControl is ITagValueEditClose)
                ((ITagValueEditClose)_editControl).Closed();
            base.OnFormClosed(e);
        }

        private string getText(string key, string defaultText)
        {
            // When Infrastructure is null or the key has no text, defaultText is used.
            string text = InstanceInfo.Infrastructure != null ? InstanceInfo.Infrastructure.LanguageManager.GetString("TagValueEdit." + key) : null;
            return string.IsNullOrEmpty(text) ? defaultText : text;
        }

        /// <summary>
        /// The captions of the default, text and Cancel controls are left empty here and set in the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDescription = new Label();
            this.pnlEditor = new Panel();
            this.btnDefault = new Button();
            this.chkUserText = new CheckBox();
            this.tbUserText = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.AutoEllipsis = true;
            this.lblDescription.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            this.lblDescription.Location = new Point(12, 9);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(400, 18);
            // 
            // pnlEditor
            // 
            this.pnlEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlEditor.Location = new Point(12, 30);
            this.pnlEditor.Name = "pnlEditor";
            this.pnlEditor.Size = new Size(400, 150);
            this.pnlEditor.TabIndex = 0;
            // 
            // chkUserText
            // 
            this.chkUserText.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.chkUserText.AutoSize = true;
            this.chkUserText.Location = new Point(12, 188);
            this.chkUserText.Name = "chkUserText";
            this.chkUserText.TabIndex = 1;
            this.chkUserText.CheckedChanged += new EventHandler(this.chkUserText_CheckedChanged);
            // 
            // tbUserText
            // 
            this.tbUserText.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbUserText.Location = new Point(12, 210);
            this.tbUserText.Name = "tbUserText";
            this.tbUserText.Size = new Size(400, 21);
            this.tbUserText.TabIndex = 2;
            // 
            // btnDefault
            // 
            this.btnDefault.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnDefault.AutoSize = true;
            this.btnDefault.Location = new Point(12, 242);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.TabIndex = 3;
            this.btnDefault.Click += new EventHandler(this.btnDefault_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Location = new Point(256, 242);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(337, 242);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 5;
            // 
            // TagValueEdit
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(424, 277);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.pnlEditor);
            this.Controls.Add(this.chkUserText);
            this.Controls.Add(this.tbUserText);
            this.Controls.Add(this.btnDefault);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new Font("Tahoma", 8.25F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TagValueEdit";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

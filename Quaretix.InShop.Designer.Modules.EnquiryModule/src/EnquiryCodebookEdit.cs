/*
 * Lets a user edit one enquiry object (Enquiry): its visibility window, vote period and captcha
 * flag, plus per-language title, question and ten answer texts. UpdateGuiData copies the object
 * into the controls while disableEvents is set. Each control handler writes the change back to
 * ActualItem and calls DataChanged, which sets dataChanged and notifies the hosting
 * IMasterEditForm. The language toolbar decides which EnquiryLangAttrs entry the text controls
 * show and edit. UpdateGUI must run before UpdateGuiData, because it creates the ten grid rows
 * that the answer code indexes, and UpdateObject validates and saves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.EnquiryModule;
using Quaretix.InShop.Modules.Enquiry;

namespace Quaretix.InShop.Designer.Modules.EnquiryModule {
    public partial class EnquiryCodebookEdit : UserControl, IMasterEditControl
    {
        /// <summary>
        /// Created in the constructor; its selected language ID picks the EnquiryLangAttrs entry
        /// that the title, question and answer handlers read and write.
        /// </summary>
        LangAttributesToolbar tbLangAttrs = null;

        /// <summary>
        /// Set through IMasterEditControl.Infrastructure; the toolbar handlers and UpdateGuiData
        /// use it without a null check, so it has to be assigned before they run.
        /// </summary>
        DesignerInfrastructure _Infrastructure = null;

        // pokud je (true) nesmi se provadet zadne udalosti
        bool disableEvents = false;

        /// <summary>
        /// Kept as the base type for the interface; the public ActualItem property casts it to
        /// Enquiry with as, so any other type reads back as null there.
        /// </summary>
        BaseBusinessObject _ActualItem = null;

        // flag - zda doslo ke zmene dat 
        bool dataChanged = false;

        EditorModes _EditorMode = EditorModes.None;

        /// <summary>
        /// Assigned through MasterEditForm; receives the DataChanged notification each time the
        /// user edits a value.
        /// </summary>
        IMasterEditForm _Form = null;

        /// <summary>
        /// The toolbar is added after panel1, and WinForms docks from the end of the Controls
        /// collection, so the toolbar takes the top strip and the Fill-docked panel1 gets the rest.
        /// </summary>
        public EnquiryCodebookEdit()
        {
            InitializeComponent();

            tbLangAttrs = new LangAttributesToolbar();
            tbLangAttrs.OnAddLanguageClicked += this.tbLangAttrs_OnAddLanguageClicked;
            tbLangAttrs.OnDeleteLanguageClicked += this.tbLangAttrs_OnDeleteLanguageClicked;
            tbLangAttrs.OnLanguageChanged += this.tbLangAttrs_OnLanguageChanged;
            tbLangAttrs.OnCopyDefaultLangAttrs += this.tbLangAttrs_OnCopyDefaultLangAttrs;

            this.Controls.Add(tbLangAttrs);
            tbLangAttrs.Dock = DockStyle.Top;
        }

        /// <summary>
        /// Drops every language entry of the enquiry whose IDLanguage is no longer returned by
        /// BusinessCore.GetLanguages(), using a linear search of that list for each entry.
        /// </summary>
        void DeleteDeletedLanguages()
        {
            LanguageCollection languages = _Infrastructure.BusinessCore.GetLanguages();

            // Walks backwards so that Remove(i) only shifts entries already checked; with three
            // entries, removing index 2 leaves 0 and 1 where the loop still expects them.
            for (int i = ActualItem.EnquiryLangAttrs.Count - 1; i >= 0; i--)
            {
                bool found = false;
                for (int j = 0; j <= languages.Count - 1; j++)
                {
                    if (languages[j].IDLanguage == ActualItem.EnquiryLangAttrs[i].Language.IDLanguage)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    ActualItem.EnquiryLangAttrs.Remove(i);
                }
            }
        }


        // ********************************************************************
        // ****************** implementace eventu toolbaru ********************
        // ********************************************************************
        void tbLangAttrs_OnAddLanguageClicked(object sender, EventArgs e)
        {

            // Only the first selected record is used below, and it is cast to Language.
            List<BaseBusinessObject> langSel = Codebooks.CodebookHelper.ShowCodebookForSelection(false, new Codebooks.LanguagesCodebook(), _Infrastructure, InstanceInfo.Invoker);
            // Runs before the empty check, so stale languages are pruned even when nothing was
            // picked.
            DeleteDeletedLanguages();

            if (langSel.Count == 0)
                return;

            // An existing language is only selected and shown, which keeps at most one attribute
            // entry per language.
            if (tbLangAttrs.LanguageExists(((Language)langSel[0]).IDLanguage))
            {
                tbLangAttrs.SelectLanguage(((Language)langSel[0]).IDLanguage);
                UpdateGuiData();
                leTitle.Focus();
            }
            else
            {
                // The toolbar is refreshed before SelectLanguage so that the new language is among
                // its entries when it is picked; UpdateGuiData then shows the new entry's texts.
                ActualItem.AddNewEnquiryAttrs((Language)langSel[0]);
                tbLangAttrs.RefreshLanguages(ActualItem.EnquiryLangAttrs);
                tbLangAttrs.SelectLanguage(((Language)langSel[0]).IDLanguage);
                UpdateGuiData();
                leTitle.Focus();
            }
        }

        /// <summary>
        /// A selected ID of -1 means no language is chosen, so there is nothing to delete;
        /// otherwise the user confirms with a dialog that names the selected language.
        /// </summary>
        void tbLangAttrs_OnDeleteLanguageClicked(object sender, EventArgs e)
        {
            if (tbLangAttrs.GetSelectedLanguageID() == -1)
                return;
            if (StandardHTMLDialog.Show(_Infrastructure.LanguageManager.GetString(186),
                    string.Format(_Infrastructure.LanguageManager.GetString(188), ((EnquiryLangAttrs)tbLangAttrs.GetLanguageAttribute(ActualItem.EnquiryLangAttrs, tbLangAttrs.GetSelectedLanguageID())).Language.Name),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, _Infrastructure.LanguageManager) != DialogResult.Yes)
                return;

            // Removes by the toolbar's combo index, so this relies on the combo listing languages
            // in the same order as EnquiryLangAttrs. If the last entry was removed, UpdateGuiData
            // may find ID -1 and add the active language again.
            int index = tbLangAttrs.ComboBoxSelectedIndex;
            ActualItem.EnquiryLangAttrs.Remove(index);
            tbLangAttrs.RefreshLanguages(ActualItem.EnquiryLangAttrs);
            if (ActualItem.EnquiryLangAttrs.Count > 0)
                tbLangAttrs.SelectLanguage(ActualItem.EnquiryLangAttrs[0].IDLanguage);
            UpdateGuiData();
        }

        /// <summary>
        /// UpdateGuiData only reloads controls, so the change flag is restored afterwards;
        /// switching language neither sets nor clears it.
        /// </summary>
        void tbLangAttrs_OnLanguageChanged(object sender, EventArgs e)
        {
            bool wasDataChanged = dataChanged;
            UpdateGuiData();
            dataChanged = wasDataChanged;
        }

        /// <summary>
        /// Only an explicit No in the overwrite warning stops the copy; the warning appears only
        /// when the selected language already has texts.
        /// </summary>
        void tbLangAttrs_OnCopyDefaultLangAttrs(object sender, EventArgs e)
        {
            if (tbLangAttrs.GetSelectedLanguage() != null)
            {
                if (ActualItem.ExistLangTexts(tbLangAttrs.GetSelectedLanguage()))
                {
                    if (StandardHTMLDialog.Show(_Infrastructure.LanguageManager.GetString(0), _Infrastructure.LanguageManager.GetString(2610), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) ==
                        DialogResult.No)
                        return;
                }
                // UpdateGuiData runs with events disabled and never marks a change, so DataChanged
                // is called explicitly to flag the copied texts.
                ActualItem.CopyLangTexts(tbLangAttrs.GetSelectedLanguage());
                UpdateGuiData();
                DataChanged();
            }
        }



        #region IMasterEditControl Members

        DesignerInfrastructure IMasterEditControl.Infrastructure
        {
            get
            {
                return _Infrastructure;
            }
            set
            {
                _Infrastructure = value;
            }
        }

        /// <summary>
        /// Reloads the controls for the current item and then clears dataChanged, so a freshly
        /// loaded item counts as unchanged. A null item leaves the controls as they were.
        /// </summary>
        void IMasterEditControl.IndexChanged()
        {
            if (_ActualItem == null)
                return;

            disableEvents = true;
            UpdateGuiData();
            disableEvents = false;
            dataChanged = false;
        }

        /// <summary>
        /// Adds an empty attribute entry for the language, selects it and reloads. When
        /// UpdateGuiData calls this because no language is selected, the nested reload finds the
        /// new language selected and takes its display branch.
        /// </summary>
        void AddLangAttrs(Language lang)
        {
            ActualItem.AddNewEnquiryAttrs(lang);
            tbLangAttrs.RefreshLanguages(ActualItem.EnquiryLangAttrs);
            tbLangAttrs.SelectLanguage(lang.IDLanguage);
            UpdateGuiData();
            leTitle.Focus();
        }


        /// <summary>
        /// aktualizuje data v GUI z objektu ActualItem
        /// </summary>
        void UpdateGuiData()
        {
            if (_ActualItem != null)
            {
                // nutno zakazat volani zmen
                disableEvents = true;
                // The finally block resets disableEvents to false, not to its earlier value, so a
                // caller that had set it sees it cleared afterwards.
                try
                {
                    leCaptcha.Checked = ActualItem.Captcha;

                    // The object itself is changed: int.MinValue becomes 5 just by being
                    // displayed, and this is not flagged as a data change.
                    if (ActualItem.Period == int.MinValue)
                        ActualItem.Period = 5;


                    cePeriod.Value = ActualItem.Period;

                    // Visibility true selects rbShow; false with either date equal to
                    // DBEngine.DATETIME_NULL_VALUE selects rbShowDisabled; otherwise the
                    // date-range option is selected. The pickers are loaded only in that last case
                    // and otherwise keep their previous values.
                    if (ActualItem.Visibility)
                    {
                        rbShow.Checked = true;
                    }
                    else
                    {
                        if (ActualItem.VisibilityFrom == DBEngine.DATETIME_NULL_VALUE || ActualItem.VisibilityTo == DBEngine.DATETIME_NULL_VALUE)
                        {
                            rbShowDisabled.Checked = true;
                        }
                        else
                        {
                            rbShowDisabledDates.Checked = true;
                            dtpFrom.Value = ActualItem.VisibilityFrom;
                            dtpTo.Value = ActualItem.VisibilityTo;
                        }
                    }

                    if (ActualItem.EnquiryLangAttrs != null)
                        tbLangAttrs.RefreshLanguages(ActualItem.EnquiryLangAttrs);

                    // With no language selected, AddLangAttrs creates attributes for the
                    // infrastructure's active language and reloads through a nested call, so
                    // nothing more is shown here.
                    if (tbLangAttrs.GetSelectedLanguageID() == -1)
                    {
                        AddLangAttrs(_Infrastructure.ActiveLanguage);
                    }
                    else
                    {
                        gbAnswers.Enabled = true;

                        EnquiryLangAttrs langAttributes = (EnquiryLangAttrs)tbLangAttrs.GetLanguageAttribute(ActualItem.EnquiryLangAttrs, tbLangAttrs.GetSelectedLanguageID());
                        if (langAttributes != null)
                        {
                            leTitle.Text = langAttributes.Title;
                            leQuestion.Text = langAttributes.Question;

                            // The grid must already hold the ten rows made by UpdateGUI; the fixed
                            // indices 0 to 9 below would throw with fewer rows. The first column
                            // is numbered "1." to "10.".
                            for (int i = 0; i < dgwAnswers.Rows.Count; i++)
                                dgwAnswers[0, i].Value = string.Format("{0}.", i + 1);

                            // Row i maps to Answer(i+1); dgwAnswers_CellValueChanged uses the same
                            // mapping when writing back.
                            dgwAnswers[1, 0].Value = langAttributes.Answer1;
                            dgwAnswers[1, 1].Value = langAttributes.Answer2;
                            dgwAnswers[1, 2].Value = langAttributes.Answer3;
                            dgwAnswers[1, 3].Value = langAttributes.Answer4;
                            dgwAnswers[1, 4].Value = langAttributes.Answer5;
                            dgwAnswers[1, 5].Value = langAttributes.Answer6;
                            dgwAnswers[1, 6].Value = langAttributes.Answer7;
                            dgwAnswers[1, 7].Value = langAttributes.Answer8;
                            dgwAnswers[1, 8].Value = langAttributes.Answer9;
                            dgwAnswers[1, 9].Value = langAttributes.Answer10;
                        }
                    }
                }
                finally
                {
                    disableEvents = false;
                }
            }
        }

        void IMasterEditControl.ActiveLanguageChanged()
        {

        }

        public void DefaultCurrencyChanged()
        {

        }

        /// <summary>
        /// The as cast yields null for a non-Enquiry item; most handlers below dereference it
        /// directly.
        /// </summary>
        public Enquiry ActualItem => _ActualItem as Enquiry;

        /// <summary>
        /// Setting the item does not touch the controls; IndexChanged loads it into them.
        /// </summary>
        BaseBusinessObject IMasterEditControl.ActualItem
        {
            get
            {
                return _ActualItem;
            }
            set
            {
                _ActualItem = value;
            }
        }

        /// <summary>
        /// CheckEnquiry reports the first missing attribute and, through out, the language it is
        /// missing in. Each of the three handled cases shows a warning with that language's name,
        /// focuses the matching control and returns false without saving. A null item returns true.
        /// </summary>
        bool IMasterEditControl.UpdateObject(bool showMessage, bool checkVersion)
        {
            if (_ActualItem != null )
            {
                Language lang = null;
                // Any enum value other than the three cases falls through the switch to the save.
                switch (ActualItem.CheckEnquiry(out lang))
                {
                    case (Quaretix.InShop.Modules.Enquiry.Enquiry.EnumMissingAttribute.AnyAnswer):
                        StandardHTMLDialog.Show(_Infrastructure.LanguageManager.GetString(0), string.Format(_Infrastructure.LanguageManager.GetString(3119), lang.Name),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        gbAnswers.Focus();
                        return false;

                    case (Quaretix.InShop.Modules.Enquiry.Enquiry.EnumMissingAttribute.Title):
                        StandardHTMLDialog.Show(_Infrastructure.LanguageManager.GetString(0), string.Format(_Infrastructure.LanguageManager.GetString(3117), lang.Name),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        leTitle.Focus();
                        return false;

                    case (Quaretix.InShop.Modules.Enquiry.Enquiry.EnumMissingAttribute.Question):
                        StandardHTMLDialog.Show(_Infrastructure.LanguageManager.GetString(0), string.Format(_Infrastructure.LanguageManager.GetString(3118), lang.Name),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        leQuestion.Focus();
                        return false;
                }
                // After a successful save the change flag is cleared, so IsDataChanged reports
                // false until the next edit.
                ActualItem.Save(true);
                dataChanged = false;

            }
            return true;
        }

        /// <summary>
        /// Unlike the public DataChanged, this sets the flag only when events are enabled and a
        /// form is attached.
        /// </summary>
        void IMasterEditControl.DataChanged()
        {
            if (!disableEvents)
            {
                if (_Form != null)
                {
                    dataChanged = true;
                    _Form.DataChanged();
                }
            }
        }

        public bool IsDataChanged
        {
            get { return dataChanged; }
        }

        UserControl IMasterEditControl.ClientUserControl
        {
            get { return this; }
        }

        EditorModes IMasterEditControl.EditorMode
        {
            set {
                _EditorMode = value;
            }
        }

        IMasterEditForm IMasterEditControl.MasterEditForm
        {
            set {
                _Form = value;
            }
        }

        /// <summary>
        /// Applies the localized captions by numeric string ID and hands the infrastructure to the
        /// toolbar. ParentForm.Text is set at the end, so the control must already sit on a form.
        /// </summary>
        void IMasterEditControl.UpdateGUI()
        {
            leTitle.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(3100);
            leQuestion.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(3102);
            leAnswers.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3103);
            gbAnswers.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3101);
            gbEnable.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3104);
            gbSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3110);
            rbShow.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3105);
            rbShowDisabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3106);
            rbShowDisabledDates.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3107);
            leCaptcha.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3112);
            leFrom.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3108);
            leTo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3109);
            lePeriod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3111);

            tbLangAttrs.Infrastructure = this._Infrastructure;

            // Clearing first keeps the grid at exactly ten rows, one per answer slot, however
            // often this runs.
            dgwAnswers.Rows.Clear();
            dgwAnswers.Rows.Add(10);

            ParentForm.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3220);
        }

        /// <summary>
        /// Only builds the object; it does not become _ActualItem here.
        /// </summary>
        BaseBusinessObject IMasterEditControl.CreateNewItem()
        {
            BaseBusinessObject item = new Enquiry(InstanceInfo.Infrastructure.BusinessCore);
            return item;
        }

        void IMasterEditControl.FocusDefaultControl()
        {

        }

        string IMasterEditControl.CurrentWindowText
        {
            get
            {
                return string.Empty;
            }
        }

        BaseBusinessObject IMasterEditControl.OnActualItemChanging(BaseBusinessObject item)
        {
            return item;
        }

        bool IMasterEditControl.RefreshItemInCollection(int index, SortedCollection dataCollection)
        {
            return false;
        }


        void IMasterEditControl.MasterFormClosing()
        {
            
        }

        void IMasterEditControl.BeforeMasterFormClosing()
        {
            
        }

        #endregion

        private void button3_Click(object sender, EventArgs e)
        {
        }

        private void button2_Click(object sender, EventArgs e)
        {
        }

        private void label3_Click(object sender, EventArgs e)
        {

        }

        private void label4_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sets the flag even when events are disabled, but notifies the form only when they are
        /// enabled. The control handlers call it only after passing their own disableEvents check.
        /// </summary>
        public void DataChanged()
        {
            dataChanged = true;
            if (!disableEvents)
                _Form.DataChanged();
        }

        /// <summary>
        /// All three radio buttons share this handler, so it fires for the button losing the check
        /// and for the one gaining it. Each run reads the current states, so both runs leave the
        /// same result. The date controls are enabled only for the date-range option.
        /// </summary>
        private void rbShowDisabledDates_CheckedChanged(object sender, EventArgs e)
        {
            leFrom.Enabled = rbShowDisabledDates.Checked;
            leTo.Enabled = rbShowDisabledDates.Checked;
            dtpFrom.Enabled = rbShowDisabledDates.Checked;
            dtpTo.Enabled = rbShowDisabledDates.Checked;

            if (!disableEvents)
            {
                // Show and disabled clear both dates to DBEngine.DATETIME_NULL_VALUE; the
                // date-range option copies the current picker values into the object.
                if (rbShow.Checked)
                {
                    ActualItem.Visibility = true;
                    ActualItem.VisibilityFrom = DBEngine.DATETIME_NULL_VALUE;
                    ActualItem.VisibilityTo = DBEngine.DATETIME_NULL_VALUE;
                }
                else if (rbShowDisabled.Checked)
                {
                    ActualItem.Visibility = false;
                    ActualItem.VisibilityFrom = DBEngine.DATETIME_NULL_VALUE;
                    ActualItem.VisibilityTo = DBEngine.DATETIME_NULL_VALUE;
                }
                else
                {
                    ActualItem.Visibility = false;
                    ActualItem.VisibilityFrom = dtpFrom.Value;
                    ActualItem.VisibilityTo = dtpTo.Value;
                }
                DataChanged();
            }
        }

        /// <summary>
        /// Text that Int32.TryParse cannot read as a plain integer leaves period at 0, and that 0
        /// is stored. Any exception from the object is swallowed.
        /// </summary>
        private void cePeriod_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!disableEvents)
                {
                    int period = 0;
                    Int32.TryParse(cePeriod.Text, out period);
                    ActualItem.Period = period;
                    DataChanged();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies the checkbox state to the object; skipped while UpdateGuiData fills the controls.
        /// </summary>
        private void leCaptcha_CheckedChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                ActualItem.Captcha = leCaptcha.Checked;
                DataChanged();
            }
        }

        /// <summary>
        /// The trimmed text is stored while the box keeps what was typed. If the selected language
        /// has no attributes, only the change flag is set.
        /// </summary>
        private void leQuestion_TextChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                EnquiryLangAttrs langAttributes = (EnquiryLangAttrs)tbLangAttrs.GetLanguageAttribute(ActualItem.EnquiryLangAttrs, tbLangAttrs.GetSelectedLanguageID());
                if (langAttributes != null)
                    langAttributes.Question = leQuestion.Text.Trim();

                DataChanged();
            }
        }

        /// <summary>
        /// Same pattern as the question: trimmed title goes to the selected language's attributes,
        /// and the change is flagged either way.
        /// </summary>
        private void leTitle_TextChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                EnquiryLangAttrs langAttributes = (EnquiryLangAttrs)tbLangAttrs.GetLanguageAttribute(ActualItem.EnquiryLangAttrs, tbLangAttrs.GetSelectedLanguageID());
                if (langAttributes != null)
                    langAttributes.Title = leTitle.Text.Trim();

                DataChanged();
            }
        }

        /// <summary>
        /// Only column 1 rows 0 to 9 are copied, to Answer1 to Answer10; a null cell value is
        /// stored as an empty string. DataChanged is still called for edits in any other column.
        /// </summary>
        private void dgwAnswers_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!disableEvents && _ActualItem != null)
            {
                if (e.ColumnIndex == 1 && e.RowIndex > -1)
                {
                    EnquiryLangAttrs langAttributes = (EnquiryLangAttrs)tbLangAttrs.GetLanguageAttribute(ActualItem.EnquiryLangAttrs, tbLangAttrs.GetSelectedLanguageID());
                    if (langAttributes != null)
                    {
                        switch (e.RowIndex)
                        {
                            case 0:
                                if (dgwAnswers[e.ColumnIndex, e.RowIndex].Value == null)
                                    langAttributes.Answer1 = string.Empty;
                                else
                                    langAttributes.Answer1 = dgwAnswers[e.ColumnIndex, e.RowIndex].Value.ToString();
                                break;
                            case 1:
                                if (dgwAnswers[e.ColumnIndex, e.RowIndex].Value == null)
                                    langAttributes.Answer2 = string.Empty;
                                else
                                    langAttributes.Answer2 = dgwAnswers[e.ColumnIndex, e.RowIndex].Value.ToString();
                                break;
                            case 2:
                                if (dgwAnswers[e.ColumnIndex, e.RowIndex].Value == null)
                                    langAttributes.Answer3 = string.Empty;
                                else
                                    langAttributes.Answer3 = dgwAnswers[e.ColumnIndex, e.RowIndex].Value.ToString();
                                break;
                            case 3:
                                if (dgwAnswers[e.ColumnIndex, e.RowIndex].Value == null)
                                    langAttributes.Answer4 = string.Empty;
                                else
                                    langAttributes.Answer4 = dgwAnswers[e.ColumnIndex, e.RowIndex].Value.ToString();
                                break;
                            case 4:
                                if (dgwAnswers[e.ColumnIndex, e.RowIndex].Value == null)
                                    langAttributes.Answer5 = string.Empty;
                                else
                                    langAttributes.Answer5 = dgwAnswers[e.ColumnIndex, e.RowIndex].Value.ToString();
                                break;
                            case 5:
                                if (dgwAnswers[e.ColumnIndex, e.RowIndex].Value == null)
                                    langAttributes.Answer6 = string.Empty;
                                else
                                    langAttributes.Answer6 = dgwAnswers[e.ColumnIndex, e.RowIndex].Value.ToString();
                                break;
                            case 6:
                                if (dgwAnswers[e.ColumnIndex, e.RowIndex].Value == null)
                                    langAttributes.Answer7 = string.Empty;
                                else
                                    langAttributes.Answer7 = dgwAnswers[e.ColumnIndex, e.RowIndex].Value.ToString();
                                break;
                            case 7:
                                if (dgwAnswers[e.ColumnIndex, e.RowIndex].Value == null)
                                    langAttributes.Answer8 = string.Empty;
                                else
                                    langAttributes.Answer8 = dgwAnswers[e.ColumnIndex, e.RowIndex].Value.ToString();
                                break;
                            case 8:
                                if (dgwAnswers[e.ColumnIndex, e.RowIndex].Value == null)
                                    langAttributes.Answer9 = string.Empty;
                                else
                                    langAttributes.Answer9 = dgwAnswers[e.ColumnIndex, e.RowIndex].Value.ToString();
                                break;
                            case 9:
                                if (dgwAnswers[e.ColumnIndex, e.RowIndex].Value == null)
                                    langAttributes.Answer10 = string.Empty;
                                else
                                    langAttributes.Answer10 = dgwAnswers[e.ColumnIndex, e.RowIndex].Value.ToString();
                                break;
                        }
                    }
                }
                
                DataChanged();
            }
        }

        /// <summary>
        /// Ctrl+V, Ctrl+C and Delete act on the answer cell of the selected row; setting Value
        /// raises CellValueChanged, which updates the object. Failures are swallowed: with no
        /// selected row, SelectedRows[0] throws, and copying an empty or null answer throws in
        /// Clipboard.SetText or ToString, so nothing is copied.
        /// </summary>
        private void dgwAnswers_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Control && e.KeyCode == Keys.V)
                {
                    dgwAnswers.SelectedRows[0].Cells[1].Value = Clipboard.GetText();
                }
                if (e.Control && e.KeyCode == Keys.C)
                {
                    Clipboard.SetText(dgwAnswers.SelectedRows[0].Cells[1].Value.ToString());

                }
                // Delete is matched with any modifier keys held, and it blanks the answer rather
                // than removing the row.
                if (e.KeyCode == Keys.Delete)
                {
                    dgwAnswers.SelectedRows[0].Cells[1].Value = string.Empty;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The pickers are enabled only for the date-range option, so only then can a user change
        /// the stored start date this way.
        /// </summary>
        private void dtpFrom_ValueChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                ActualItem.VisibilityFrom = dtpFrom.Value;
                DataChanged();
            }
        }

        /// <summary>
        /// Mirrors dtpFrom_ValueChanged for the end date; UpdateGuiData sets both pickers with
        /// events disabled, so loading does not trigger this.
        /// </summary>
        private void dtpTo_ValueChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                ActualItem.VisibilityTo = dtpTo.Value;
                DataChanged();
            }
        }

        /// <summary>
        /// Backspace passes; every other character that Char.IsNumber rejects is swallowed,
        /// including separators and the minus sign. Char.IsNumber also accepts non-ASCII numeric
        /// characters, which TryParse later turns into 0.
        /// </summary>
        private void cePeriod_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == (char)Keys.Back)
                {
                    return;
                }

                if (!Char.IsNumber(e.KeyChar))
                {
                    e.Handled = true;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}

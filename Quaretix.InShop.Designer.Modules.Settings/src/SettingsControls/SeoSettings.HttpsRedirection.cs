/*
 * Turns shop item names into URL text using the chosen SEO options, and keeps the settings form's
 * controls enabled or disabled as their options require. Every change handler ends in
 * GenericValueChanged, which refreshes the example URL and marks the form as changed. The
 * untouched-characters box is edited key by key: keystrokes are mapped to characters through the
 * active keyboard layout, and the caret is kept on fixed-width slots of 3 and 5 characters. The
 * HTTPS status check runs in a set order. First a DNS lookup of the shop host, with its result
 * kept in _domainChecked and _domainExists. Then an asynchronous download of the start page over
 * the secure protocol, falling back to the plain one when the connection fails, and a colored lock
 * with a message shows the outcome.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Settings.Properties;
using Quaretix.InShop.Misc;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    public partial class SeoSettings : UserControl, ISettingsInterface, IReportsChanges
    {
        #region SEO normalization
        /// <summary>
        /// Applies the options in a fixed order: strip diacritics, filter special characters,
        /// replace spaces with the word separator, then lowercase. For example, "Čaj &amp; Káva"
        /// with diacritic removal, special-character mode 1 with replacement "-", separator "-" and
        /// lowercase becomes "Caj &amp; Kava", then "Caj - Kava", then "Caj---Kava", then
        /// "caj---kava".
        /// </summary>
        protected string Normalize(string S)
        {
            if (cbRemoveDiacritics.Checked)
            {
                // Decomposition FormD splits an accented letter into its base letter plus
                // combining marks, so dropping NonSpacingMark characters below leaves "e" from
                // "é".
                S = S.Normalize(NormalizationForm.FormD);

                StringBuilder storage = new StringBuilder();
                for (int i = 0; i < S.Length; ++i)
                {
                    if (CharUnicodeInfo.GetUnicodeCategory(S[i]) !=
                        UnicodeCategory.NonSpacingMark)
                    {
                        storage.Append(S[i]);
                    }
                }

                S = storage.ToString();
            }

            // Mode 1 replaces each rejected character with the replacement text, mode 2 drops it,
            // and any other mode leaves the string as it is.
            if (rbSpecialCharacters1.Checked || rbSpecialCharacters2.Checked)
            {
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < S.Length; ++i)
                {
                    bool keepCharacter;
                    switch (CharUnicodeInfo.GetUnicodeCategory(S[i]))
                    {
                        // Only upper- and lowercase letters and decimal digits pass by category,
                        // so titlecase, modifier and other letters (such as CJK ideographs) are
                        // treated as special characters.
                        case UnicodeCategory.LowercaseLetter:
                        case UnicodeCategory.UppercaseLetter:
                        case UnicodeCategory.DecimalDigitNumber:
                            keepCharacter = true;
                            break;
                        default:
                            // Besides letters and digits, only hyphen, underscore, dot, tilde and
                            // space survive; the space is kept so the word-separator step below
                            // can still find word boundaries.
                            keepCharacter = (
                                S[i] == '-' ||
                                S[i] == '_' ||
                                S[i] == '.' ||
                                S[i] == '~' ||
                                S[i] == ' '
                                );
                            break;
                    }

                    if (keepCharacter)
                    {
                        builder.Append(S[i]);
                    }
                    else
                    {
                        if (rbSpecialCharacters1.Checked)
                        {
                            // The replacement text is inserted as typed and may be empty or longer
                            // than one character; if it holds spaces, the separator step below
                            // converts them too.
                            builder.Append(cmbSpecialCharactersReplacement.Text);
                        }
                    }
                }
                S = builder.ToString();
            }

            // With an empty separator, spaces stay in the result unchanged.
            if (!string.IsNullOrEmpty(cmbWordSeparator.Text))
            {
                S = S.Replace(" ", cmbWordSeparator.Text);
            }

            if (cbLowercaseAll.Checked)
                S = S.ToLower();

            return S;
        }
        #endregion

        #region change events

        /// <summary>
        /// Central handler that almost every option change ends in; the example URL is refreshed
        /// even when events are locked, but the dirty flag and DataChangedEvent are only raised
        /// when isEventsLocked returns false.
        /// </summary>
        private void GenericValueChanged(object sender, EventArgs e)
        {
            UpdateExampleURL();

            if (!isEventsLocked())
            {
                _DataChanged = true;
                if (DataChangedEvent != null)
                {
                    // Listeners get the original sender here, which the callers in this file
                    // usually pass as null.
                    DataChangedEvent(sender);
                }
            }
        }

        /// <summary>
        /// Enables only the inputs that belong to the selected product URL format: brackets and
        /// text identifier for formats 1 and 3, the query-string parameter name for format 2.
        /// </summary>
        private void rbProductFormat_CheckedChanged(object sender, EventArgs e)
        {
            cmbProductIDBrackets1.Enabled = rbProductFormat1.Checked;
            cmbProductIDTextIdentifier1.Enabled = rbProductFormat1.Checked;
            cmbProductIDBrackets3.Enabled = rbProductFormat3.Checked;
            cmbProductIDTextIdentifier3.Enabled = rbProductFormat3.Checked;
            cmbProductIDInQueryStringParamName.Enabled = rbProductFormat2.Checked;

            // Appending the catalogue number only applies to the formats that carry a custom
            // friendly name, formats 1 and 3.
            cbAppendCatalogueNumberToCustomFriendlyName.Enabled = rbProductFormat1.Checked || rbProductFormat3.Checked;

            GenericValueChanged(null, null);
        }

        private void rbLanguageFormat_CheckedChanged(object sender, EventArgs e)
        {
            // Index 0 of cmbLanguageInFriendlyURL means no language part, so every language-format
            // input stays disabled until a later entry is picked.
            cmbLanguageBrackets.Enabled = ((cmbLanguageInFriendlyURL.SelectedIndex > 0) && rbLanguageFormat1.Checked);
            cmbLanguageTextIdentifier.Enabled = ((cmbLanguageInFriendlyURL.SelectedIndex > 0) && rbLanguageFormat1.Checked);
            cmbLanguageInQueryStringParamName.Enabled = ((cmbLanguageInFriendlyURL.SelectedIndex > 0) && rbLanguageFormat5.Checked);
            
            GenericValueChanged(null, null);
        }

        private void cmbLanguageInFriendlyURL_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Disables the whole language-format group while the first entry is selected, on top
            // of the per-control rules in rbLanguageFormat_CheckedChanged.
            gbLanguageFormat.Enabled = (cmbLanguageInFriendlyURL.SelectedIndex > 0);
            GenericValueChanged(null, null);
        }

        private void cbFriendlyURLEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // Turning off friendly URLs disables the entire SEO tab.
            tabSEO.Enabled = cbFriendlyURLEnabled.Checked;
            GenericValueChanged(null, null);
        }

        private void tbExtension_TextChanged(object sender, EventArgs e)
        {
            // The extension can only be applied to products or levels when one is actually
            // entered.
            if (string.IsNullOrEmpty(tbExtension.Text))
            {
                cbExtensionForProducts.Enabled = false;
                cbExtensionForLevels.Enabled = false;
            }
            else
            {
                cbExtensionForProducts.Enabled = true;
                cbExtensionForLevels.Enabled = true;
            }
            GenericValueChanged(null, null);
        }

        private void cbDepartmentInURL_CheckedChanged(object sender, EventArgs e)
        {
            // Runs first so the dependent redirect options reflect the new department setting
            // before the change is reported.
            LevelsInFriendlyUrlChanged(sender, e);
            cbExcludeDefaultDepartment.Enabled = cbDepartmentInURL.Checked;
            GenericValueChanged(null, null);
        }

        private void cbSubdivisionInURL_CheckedChanged(object sender, EventArgs e)
        {
            LevelsInFriendlyUrlChanged(sender, e);
            cbExcludeDefaultSubdivision.Enabled = cbSubdivisionInURL.Checked;
            GenericValueChanged(null, null);
        }

        private void rbSpecialCharacters0_CheckedChanged(object sender, EventArgs e)
        {
            cmbSpecialCharactersReplacement.Enabled = rbSpecialCharacters1.Checked;
            GenericValueChanged(null, null);
        }

        private void cbActualInLevelsInURL_CheckedChanged(object sender, EventArgs e)
        {
            GenericValueChanged(null, null);
        }

        /// <summary>
        /// Reads the WWWAddress value from the connection section for the current warehouse index
        /// and keeps only the part before the first slash, e.g. "host/shop" gives "host"; a missing
        /// section or value gives an empty string.
        /// </summary>
        private string AutogenerateTargetDomain()
        {
            string csName = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex;
            if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(csName))
            {
                Hashtable dData = InstanceInfo.Infrastructure.ConfigManager.ReadValues(csName);
                string sDomain = dData["WWWAddress"] as string ?? string.Empty;
                if (sDomain.IndexOf("/") >= 0)
                    sDomain = sDomain.Substring(0, sDomain.IndexOf("/"));
                return sDomain;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Only redirection mode 3 uses a target domain; the box is then prefilled from the shop
        /// connection settings when it is empty and has not been prefilled already.
        /// </summary>
        private void rbDomainRedirection_CheckedChanged(object sender, EventArgs e)
        {
            tbTargetDomain.Enabled = rbDomainRedirection3.Checked;
            if (tbTargetDomain.Enabled)
            {
                if (string.IsNullOrEmpty((tbTargetDomain.Text ?? string.Empty).Trim()) && !AutogeneratedTargetDomain)
                {
                    tbTargetDomain.Text = AutogenerateTargetDomain();
                    AutogeneratedTargetDomain = true;
                }
            }
            else
            {
                // Only a prefilled value is cleared when the mode is left; text the user typed is
                // kept.
                if (AutogeneratedTargetDomain)
                    tbTargetDomain.Text = string.Empty;
            }
            tbTargetDomain.Focus();
            tbTargetDomain.SelectAll();

            GenericValueChanged(null, null);
        }

        private void tbTargetDomain_TextChanged(object sender, EventArgs e)
        {
            AutogeneratedTargetDomain = false;
            GenericValueChanged(null, null);
        }

        private void SeoSettings_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Ctrl+S saves through the ISettingsInterface implementation and then notifies
                // SaveTextEvent listeners.
                if (e.Control && (e.KeyCode == Keys.S))
                {
                    (this as ISettingsInterface).SaveSettings();
                    if (SaveTextEvent != null)
                        SaveTextEvent(sender);
                }

                // Ctrl+E or Alt+E toggles the visibility of the protocol redirection group and
                // marks the key as handled.
                if ((e.Control || e.Alt) && (e.KeyCode == Keys.E))
                {
                    gbProtocolRedirection.Visible = !gbProtocolRedirection.Visible;
                    e.Handled = true;
                }
            }
            catch (Exception exceptionVariable)
            {
                ProtocolSender.Instance.LogException(exceptionVariable, InstanceInfo.Infrastructure);
            }

        }

        private void cbRedirectToFriendlyUrl_CheckedChanged(object sender, EventArgs e)
        {
            // The HTTP status used for redirects matters only while at least one of the six
            // redirect options is checked.
            cmbRedirectionToFriendlyUrlHttpStatus.Enabled = cbRedirectToFriendlyUrl.Checked
                                                            || cbRedirectMalformedFriendlyURL.Checked
                                                            || cbRedirectToPreferredName.Checked
                                                            || cbRedirectInvalidLetterCase.Checked
                                                            || cbRedirectToLastFoundCategory.Checked
                                                            || cbRedirectToPreferredInLevel.Checked;
            GenericValueChanged(null, null);
        }

        /// <summary>
        /// Keeps the format 1 and format 3 bracket selections identical; the assignment raises the
        /// twin handler, which finds the values equal and stops, so the two handlers do not loop.
        /// </summary>
        private void cmbProductIDBrackets3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbProductIDBrackets1.SelectedIndex != cmbProductIDBrackets3.SelectedIndex)
                cmbProductIDBrackets1.SelectedIndex = cmbProductIDBrackets3.SelectedIndex;
            GenericValueChanged(sender, e);
        }

        private void cmbProductIDBrackets1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbProductIDBrackets3.SelectedIndex != cmbProductIDBrackets1.SelectedIndex)
                cmbProductIDBrackets3.SelectedIndex = cmbProductIDBrackets1.SelectedIndex;
            GenericValueChanged(sender, e);
        }

        /// <summary>
        /// Mirrors the text identifier between formats 1 and 3 by Text rather than by index; the
        /// equality check ends the round trip between the two handlers.
        /// </summary>
        private void cmbProductIDTextIdentifier3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbProductIDTextIdentifier1.Text != cmbProductIDTextIdentifier3.Text)
                cmbProductIDTextIdentifier1.Text = cmbProductIDTextIdentifier3.Text;
            GenericValueChanged(sender, e);
        }

        private void cmbProductIDTextIdentifier1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbProductIDTextIdentifier3.Text != cmbProductIDTextIdentifier1.Text)
                cmbProductIDTextIdentifier3.Text = cmbProductIDTextIdentifier1.Text;
            GenericValueChanged(sender, e);
        }

        /// <summary>
        /// Redirecting to the last found category needs some level in the URL: structure 1 or 2, or
        /// the department or subdivision; the preferred-in-level redirect is unavailable only with
        /// structure 0.
        /// </summary>
        private void LevelsInFriendlyUrlChanged(object sender, EventArgs e)
        {
            cbRedirectToLastFoundCategory.Enabled = (rbLevelsStructure1.Checked || rbLevelsStructure2.Checked || cbDepartmentInURL.Checked) || cbSubdivisionInURL.Checked;
            cbRedirectToPreferredInLevel.Enabled = !rbLevelsStructure0.Checked;
        }

        private void rbLevelsStructure_CheckedChanged(object sender, EventArgs e)
        {
            LevelsInFriendlyUrlChanged(sender, e);
            GenericValueChanged(sender, e);
        }

        /// <summary>
        /// Help icons switch between a colored and a grey image while the pointer is over them.
        /// </summary>
        private void hlp_MouseHover(object sender, EventArgs e)
        {
            if (sender is PictureBox)
                (sender as PictureBox).Image = Resources.Help_16x16;
        }

        private void hlp_MouseLeave(object sender, EventArgs e)
        {
            if (sender is PictureBox)
                (sender as PictureBox).Image = Resources.Help_grey_16x16;
        }

        private void rbForbiddenCharacters1_CheckedChanged(object sender, EventArgs e)
        {
            cmbForbiddenCharactersReplacement.Enabled = rbForbiddenCharacters1.Checked;
            GenericValueChanged(null, null);
        }

        #endregion

        #region UntouchedNormalChars

        /// <summary>
        /// VkKeyScan gives the virtual-key code in its low byte and the shift state in its high
        /// byte (bit 1 Shift, bit 2 Ctrl, bit 4 Alt), which are combined here into a Keys value
        /// that can be compared with KeyEventArgs.KeyData; on a US layout '!' becomes Keys.D1 |
        /// Keys.Shift.
        /// </summary>
        private static Keys CharToKeys(char ch)
        {
            Helper vkKey = new Helper();

            vkKey.Value = VkKeyScan(ch);
            byte kcode = vkKey.Low;
            byte shiftStatus = vkKey.High;

            Keys key = (Keys)kcode;
            if ((shiftStatus & 1) != 0)
                key |= Keys.Shift;

            if ((shiftStatus & 2) != 0)
                key |= Keys.Control;

            if ((shiftStatus & 4) != 0)
                key |= Keys.Alt;

            return key;
        }

        /// <summary>
        /// Builds a key for each character position, so an index found in the result also indexes
        /// the source string.
        /// </summary>
        Keys[] GenereteKeys(string s)
        {
            Keys[] arr = new Keys[s.Length];
            for (int i = 0; i < s.Length; i++)
            {
                arr[i] = CharToKeys(s[i]);
            }

            return arr;
        }

        /// <summary>
        /// Linear search that returns the first matching position, or -1 when the key is absent.
        /// </summary>
        int FindKeyInArray(Keys[] arr, Keys k)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                if (k == arr[i])
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// The box shows one slot per character: the first slot is 3 characters wide and each
        /// following slot is 5. Editing keys move or delete whole slots, and UntouchedNormalChars
        /// is updated at the matching character index.
        /// </summary>
        private void richtxtbtxtbUntouchedNormalChars_KeyDown(object sender, KeyEventArgs e)
        {
            if (!(sender is RichTextBox))
                return;

            RichTextBox txtb = sender as RichTextBox;

            int seperator = 5;
            int separatorFirstLen = 3;

            try
            {
                // After this the selection length is zero, so the Delete and Backspace branches
                // below always start from a bare caret.
                richtxtbtxtbUntouchedNormalChars.DeselectAll();
                // Runs for keys without Ctrl, or with Ctrl and Alt together (how Windows reports
                // AltGr), so layout characters typed with AltGr still get through while Ctrl-only
                // shortcuts are suppressed.
                if (!e.Control || e.Alt)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Delete:
                            if (txtb.SelectionLength == 0)
                            {

                                // Selects the next 5-character slot so that the unsuppressed
                                // Delete removes it from the box; a single remaining 3-character
                                // slot at position 0 is selected whole, and anything else is
                                // blocked.
                                if (txtb.SelectionStart + seperator <= txtb.Text.Length)
                                    txtb.SelectionLength = seperator;
                                else if (txtb.SelectionStart == 0 && txtb.Text.Length == separatorFirstLen)
                                    txtb.SelectionLength = separatorFirstLen;
                                else
                                    e.SuppressKeyPress = true;

                                if (!e.SuppressKeyPress)
                                {
                                    // The caret is still at the start of the selected slot, so it
                                    // maps to the index of the character being removed.
                                    int index = GetCharIndexFromRichTextBox(txtb);
                                    UntouchedNormalChars = UntouchedNormalChars.Remove(index, 1);

                                    GenericValueChanged(null, null);
                                }
                            }
                            break;

                        case Keys.Back:
                            if (txtb.SelectionLength == 0)
                            {

                                // Moves back one slot and selects it so that the unsuppressed
                                // Backspace deletes it. At position 3 the first slot is selected,
                                // with length 5 when more text follows and 3 when it stands alone.
                                // E.g. caret 8 selects 3..8, which is character index 1.
                                if (txtb.SelectionStart - seperator >= 0)
                                {
                                    txtb.SelectionStart -= seperator;
                                    txtb.SelectionLength = seperator;
                                }
                                else if (txtb.SelectionStart == separatorFirstLen)
                                {
                                    txtb.SelectionStart = 0;
                                    if (txtb.Text.Length > separatorFirstLen)
                                        txtb.SelectionLength = seperator;
                                    else
                                        txtb.SelectionLength = separatorFirstLen;
                                }
                                else
                                    e.SuppressKeyPress = true;

                                if (!e.SuppressKeyPress)
                                {
                                    int index = GetCharIndexFromRichTextBox(txtb);
                                    UntouchedNormalChars = UntouchedNormalChars.Remove(index, 1);

                                    GenericValueChanged(null, null);
                                }
                            }
                            break;
                        case Keys.Left:
                            // Caret moves jump a whole slot; the key press itself is suppressed so
                            // the box does not move the caret a second time.
                            if (txtb.SelectionStart - seperator < 0)
                                txtb.SelectionStart = 0;
                            else
                                txtb.SelectionStart -= seperator;

                            e.SuppressKeyPress = true;
                            break;

                        case Keys.Right:
                            // From position 0 the next boundary is 3, the end of the narrower
                            // first slot; near the end the caret is clamped to the text length.
                            if (txtb.SelectionStart + seperator >= txtb.Text.Length)
                                txtb.SelectionStart = txtb.Text.Length;
                            else if (txtb.SelectionStart == 0)
                                txtb.SelectionStart = separatorFirstLen;
                            else
                                txtb.SelectionStart += seperator;
                            e.SuppressKeyPress = true;
                            break;

                        // Modifier, Home and End keys pass through untouched.
                        case Keys.ShiftKey:
                        case Keys.ControlKey:
                        case Keys.Menu:
                        case Keys.End:
                        case Keys.Home:
                        case Keys.Shift:
                        case Keys.Control:
                        case Keys.Alt:
                            break;

                        default:
                            {
                                // GetKeyboardLayout(0) returns the layout of the current thread;
                                // the key table is rebuilt only when the layout changes, since the
                                // same character may need different keys on another layout.
                                IntPtr layout = GetKeyboardLayout(0);
                                if (KeyboardLayoutUntouchedNormalChars != layout)
                                {
                                    KeyboardLayoutUntouchedNormalChars = layout;
                                    UntouchedNormalCharsOptionKeys = GenereteKeys(UntouchedNormalCharsOption);
                                }

                                // KeyData includes the modifier flags, so it matches the Shift,
                                // Ctrl and Alt bits set by CharToKeys.
                                int index = FindKeyInArray(UntouchedNormalCharsOptionKeys, e.KeyData);
                                if (index != -1)
                                {
                                    // Each allowed character may appear once; a repeat or a key
                                    // that maps to no allowed character shows a warning instead.
                                    if (UntouchedNormalChars.IndexOf(UntouchedNormalCharsOption[index]) == -1)
                                    {
                                        int i = GetCharIndexFromRichTextBox(txtb);
                                        UntouchedNormalChars = UntouchedNormalChars.Insert(i, UntouchedNormalCharsOption[index].ToString());
                                        UntouchedNormalCharsToBox(txtb, UntouchedNormalCharsOption[index].ToString());
                                        GenericValueChanged(null, null);
                                    }
                                    else
                                    {
                                        warningPanel.ClearAll();
                                        warningPanel.AddWarning(InstanceInfo.Infrastructure.LanguageManager.GetString(TextId.CanNotWriteTwice));
                                    }
                                }
                                else
                                {
                                    warningPanel.ClearAll();
                                    warningPanel.AddWarning(InstanceInfo.Infrastructure.LanguageManager.GetString(TextId.CanNotSetThisKey));
                                }

                                // Every other key is suppressed, so the box text only changes
                                // through UntouchedNormalCharsToBox and never by direct typing.
                                e.SuppressKeyPress = true;
                                break;
                            }
                    }
                }
                else
                    e.SuppressKeyPress = true;
            }
            catch (Exception exceptionVariable)
            {
                ProtocolSender.Instance.LogException(exceptionVariable, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Snaps the caret forward to the next slot boundary: positions up to 3 go to 3, otherwise
        /// position minus 3 is rounded up to a multiple of 5. E.g. 10 gives 7, 7 % 5 = 2, so the
        /// caret moves to 13.
        /// </summary>
        void SetIdealSelectionStartRichTextBox(RichTextBox txtb)
        {
            int seperator = 5;
            int separatorFirstLen = 3;

            int actual = txtb.SelectionStart;
            if (actual > separatorFirstLen)
                actual -= separatorFirstLen;
            else
            {
                txtb.SelectionStart = separatorFirstLen;
                return;
            }

            if (actual % seperator != 0)
            {
                txtb.SelectionStart = txtb.SelectionStart + seperator - (actual % seperator);
            }
        }

        /// <summary>
        /// Maps a caret position to a character index: below 3 gives 0, otherwise 1 + (position -
        /// 3) / 5. E.g. 3 gives 1, 8 gives 2, 12 gives 2.
        /// </summary>
        int GetCharIndexFromRichTextBox(RichTextBox txtb)
        {
            int seperator = 5;
            int separatorFirstLen = 3;

            int actual = txtb.SelectionStart;
            int count = 0;

            if (actual < separatorFirstLen)
                return count;

            actual -= separatorFirstLen;
            count = 1;

            count += actual / seperator;

            return count;
        }

        /// <summary>
        /// Snaps the caret to a slot boundary on click and records it so that dragging cannot start
        /// a selection.
        /// </summary>
        private void richtxtbtxtbUntouchedNormalChars_MouseDown(object sender, MouseEventArgs e)
        {
            UntouchedNormalCharsMouseDown = true;
            SetIdealSelectionStartRichTextBox(richtxtbtxtbUntouchedNormalChars);
            UntouchedNormalCharsPosition = richtxtbtxtbUntouchedNormalChars.SelectionStart;
        }

        private void richtxtbtxtbUntouchedNormalChars_MouseUp(object sender, MouseEventArgs e)
        {
            UntouchedNormalCharsMouseDown = false;
        }

        private void richtxtbtxtbUntouchedNormalChars_MouseMove(object sender, MouseEventArgs e)
        {
            // While the button is held, any drag selection is undone and the caret is pinned back
            // to the recorded boundary.
            if (UntouchedNormalCharsMouseDown)
            {
                richtxtbtxtbUntouchedNormalChars.SelectionLength = 0;
                richtxtbtxtbUntouchedNormalChars.SelectionStart = UntouchedNormalCharsPosition;
            }
        }



        private void hlpSelectToPresnt_Click(object sender, EventArgs e)
        {
            updateInfoText(sender as Control);
        }

        private void updateInfoText()
        {
            updateInfoText(null);
        }
        /// <summary>
        /// Always clears the warning panel first; only the four known help controls add an info
        /// line, and any other or null control leaves the panel empty.
        /// </summary>
        private void updateInfoText(Control ctrl)
        {
            warningPanel.ClearAll();
            if (ctrl != null)
            {
                string name = string.Empty;
                string txt = string.Empty;
                switch (ctrl.Name)
                {
                    case "hlpSpecChars":
                        name = InstanceInfo.Infrastructure.LanguageManager.GetString(TextId.SpecialCharacters);
                        txt = InstanceInfo.Infrastructure.LanguageManager.GetString(TextId.SpecialCharactersInfo);
                        break;
                    case "hlpForbiddenChars":
                        name = InstanceInfo.Infrastructure.LanguageManager.GetString(TextId.SpecialCharacters)
                                    + " - "
                                    + InstanceInfo.Infrastructure.LanguageManager.GetString(TextId.TextSpecCharNotAllowed);
                        txt = InstanceInfo.Infrastructure.LanguageManager.GetString(TextId.ForbiddenSpecialCharactersInfo);
                        break;
                    case "hlpOtherChars":
                        name = InstanceInfo.Infrastructure.LanguageManager.GetString(TextId.SpecialCharacters)
                                    + " - "
                                    + InstanceInfo.Infrastructure.LanguageManager.GetString(TextId.OtherSpecChars);
                        txt = InstanceInfo.Infrastructure.LanguageManager.GetString(TextId.OtherSpecialCharactersInfo);
                        break;
                    case "hplUntouchedNormalChars":
                        name = InstanceInfo.Infrastructure.LanguageManager.GetString(TextId.SpecialCharacters);
                        txt = InstanceInfo.Infrastructure.LanguageManager.GetString(TextId.UntouchedNormalCharsInfo);
                        break;
                }

                // The info line is added only when both the title and the text resolved to
                // non-empty strings.
                if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(txt))
                    warningPanel.AddInfo("<b>" + name + "</b>" + " – " + txt);
            }
        }

        /// <summary>
        /// Switching tabs clears any help or warning text left from the previous tab.
        /// </summary>
        private void FriendlyURLSettings_SelectedIndexChanged(object sender, EventArgs e)
        {
            updateInfoText();
        }

        #endregion

        #region HTTPS Redirection

        /// <summary>
        /// Both protocol options report the change, set whether HTTPS is to be checked, and refresh
        /// the status display.
        /// </summary>
        private void rbProtocolRedirection0_CheckedChanged(object sender, EventArgs e)
        {
            GenericValueChanged(null, null);

            _bHttpsCheck = false;

            ReloadHttpsState();
        }

        private void rbProtocolRedirection1_CheckedChanged(object sender, EventArgs e)
        {
            GenericValueChanged(null, null);

            _bHttpsCheck = true;

            ReloadHttpsState();
        }

        /// <summary>
        /// With checking on, the status reuses a successful DNS result for the current host, starts
        /// a DNS lookup if none has run for that host yet, and otherwise leaves the status shown by
        /// the earlier lookup.
        /// </summary>
        void ReloadHttpsState()
        {
            if (_bHttpsCheck)
            {
                pbHTTPS.Visible = true;
                lblConnectionStatus.Visible = true;
                try
                {
                    if (domainExists())
                        updateHttpsStatus();
                    else if (!domainChecked())
                        invokeDomainCheck();
                }
                catch (Exception exceptionVariable)
                {
                    ProtocolSender.Instance.LogException(exceptionVariable, InstanceInfo.Infrastructure);
                }
            }
            else
            {
                pbHTTPS.Visible = false;
                lblConnectionStatus.Visible = false;
            }
        }

        /// <summary>
        /// Loading indicators and the status label are shown in turn: start hides the status and
        /// shows the loading text; end reverses it.
        /// </summary>
        public void GuiHttpsCheckStart()
        {
            lblConnectionStatus.Visible = false;
            lblLoading.Visible = true;
            pbLoading.Visible = true;
        }
        public void GuiHttpsCheckEnd()
        {
            pbLoading.Visible = false;
            lblLoading.Visible = false;
            lblConnectionStatus.Visible = true;
        }

        /// <summary>
        /// Starts a download when no certificate result is known or it is older than five minutes;
        /// otherwise it shows the stored validity.
        /// </summary>
        void updateHttpsStatus()
        {
            if (!httpsChecked())
                invokeHttpsCheck();
            else
            {
                CertificateValidityEnum validity = Quaretix.InShop.Misc.SecureCommunicationManager.IsValidCertificate(InstanceInfo.Infrastructure.ShopInfo.Domain);
                if ((validity == CertificateValidityEnum.Missing) || (validity == CertificateValidityEnum.Invalid))
                    showHttpsWarning(validity);
                else if ((validity == CertificateValidityEnum.OK) ||
                         (validity == CertificateValidityEnum.OKCachedValidation))
                    showHttpsOK();
                else
                    showHttpsUnknown();
            }
        }

        /// <summary>
        /// A result counts as fresh only if the certificate state is not NotChecked and the last
        /// check began under five minutes ago, e.g. 4 minutes ago gives true and 6 minutes gives
        /// false.
        /// </summary>
        bool httpsChecked()
        {
            CertificateValidityEnum validity = Quaretix.InShop.Misc.SecureCommunicationManager.IsValidCertificate(InstanceInfo.Infrastructure.ShopInfo.Domain);
            if (validity == CertificateValidityEnum.NotChecked)
                return false;
            else
            {
                if (_dateHTTPSChecked.AddMinutes(5) < DateTime.Now)
                    return false;
                else
                    return true;
            }
        }

        void invokeHttpsCheck()
        {
            // The timestamp is taken before the request starts, so the five-minute window in
            // httpsChecked counts from when the check began.
            _dateHTTPSChecked = DateTime.Now;

            string csDisplayName = getServerComunicationSettingsText("pbHttpsWarning.ToolTip.CheckInProgress");

            GuiHttpsCheckStart();
            lblLoading.Text = csDisplayName;

            string domain = InstanceInfo.Infrastructure.ShopInfo.Domain.Trim();
            if (string.IsNullOrEmpty(domain)) return;
            // Reduces the configured domain to a host name with ShopInfo.getDomain before building
            // the URL.
            string _domain = Quaretix.InShop.Misc.Configuration.ShopInfo.getDomain(domain);

            if (string.IsNullOrEmpty(_domain)) return;

            MyHttpsInvokeClient myHttpsInvokeClient = new MyHttpsInvokeClient();
            myHttpsInvokeClient.DownloadStringCompleted += myHttpsInvokeClient_DownloadCompleted;
            try
            {
                domain = strSProtocol + _domain + "/";
                Uri uri = new Uri(domain);
                // The full URL travels as UserState so the completion handler can tell which
                // protocol was tried.
                myHttpsInvokeClient.DownloadStringAsync(uri, domain);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Same request as invokeHttpsCheck but with strProtocol;
        /// myHttpsInvokeClient_DownloadCompleted calls it as the fallback when the secure
        /// connection fails.
        /// </summary>
        void invokeHttpCheck()
        {
            _dateHTTPSChecked = DateTime.Now;

            string csDisplayName = getServerComunicationSettingsText("pbHttpsWarning.ToolTip.CheckInProgress");

            GuiHttpsCheckStart();
            lblLoading.Text = csDisplayName;

            string domain = InstanceInfo.Infrastructure.ShopInfo.Domain.Trim();
            if (string.IsNullOrEmpty(domain)) return;
            string _domain = Quaretix.InShop.Misc.Configuration.ShopInfo.getDomain(domain);

            if (string.IsNullOrEmpty(_domain)) return;

            MyHttpsInvokeClient myHttpsInvokeClient = new MyHttpsInvokeClient();
            myHttpsInvokeClient.DownloadStringCompleted += myHttpsInvokeClient_DownloadCompleted;
            try
            {
                domain = strProtocol + _domain + "/";
                Uri uri = new Uri(domain);
                myHttpsInvokeClient.DownloadStringAsync(uri, domain);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Decides the status from the protocol that was tried. Reaching the plain URL without
        /// error gives the InvalidUsingHttp warning, and a plain failure gives NotChecked. For the
        /// secure URL, the certificate state from SecureCommunicationManager decides, with
        /// connection-level errors leading to a retry over strProtocol.
        /// </summary>
        private void myHttpsInvokeClient_DownloadCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            try
            {
                string domain = e.UserState as string;
                if (string.IsNullOrEmpty(domain))
                    domain = InstanceInfo.Infrastructure.ShopInfo.Domain.Trim();

                bool usesHttps = false;
                // Only a URL that begins with "https:" is treated as the secure attempt; the shop
                // domain fallback above usually lacks a scheme and so counts as plain.
                if (domain?.StartsWith("https:") == true)
                    usesHttps = true;

                if (!usesHttps)
                {
                    if (e.Error != null)
                    {
                        showHttpsWarning(CertificateValidityEnum.NotChecked);
                    }
                    else
                    {
                        showHttpsWarning(CertificateValidityEnum.InvalidUsingHttp);
                    }
                    return;
                }

                if (!string.IsNullOrEmpty(domain))
                {
                    CertificateValidityEnum validity = Quaretix.InShop.Misc.SecureCommunicationManager.IsValidCertificate(domain);

                    if ((validity == CertificateValidityEnum.Missing) || (validity == CertificateValidityEnum.Invalid))
                    {
                        showHttpsWarning(validity);
                    }
                    else
                    {
                        // The status of an inner WebException takes precedence over that of the
                        // outer error; any status other than a closed connection, a send failure
                        // or a connect failure leaves the lock gray.
                        if (validity == CertificateValidityEnum.NotChecked && e.Error != null)
                        {
                            WebExceptionStatus webExceptionStatus = WebExceptionStatus.UnknownError;
                            if (e.Error is WebException)
                                webExceptionStatus = (e.Error as WebException).Status;
                            if(e.Error.InnerException != null && e.Error.InnerException is WebException)
                                webExceptionStatus = (e.Error.InnerException as WebException).Status;
                            switch (webExceptionStatus)
                            {
                                case WebExceptionStatus.ConnectionClosed:
                                case WebExceptionStatus.SendFailure:
                                case WebExceptionStatus.ConnectFailure:
                                    //Server fail
                                    if (usesHttps)
                                        invokeHttpCheck();
                                    else
                                    {
                                        showHttpsWarning(CertificateValidityEnum.NotChecked);
                                    }
                                    return;
                                default:
                                    break;
                            }
                            showHttpsUnknown();
                        }
                        else
                            showHttpsOK();
                    }
                }
                else
                    showHttpsUnknown();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Chooses the message text by validity, with every state not listed getting the Unknown
        /// text. The host name is inserted at the {0} placeholder, the lock turns red and the
        /// loading display ends.
        /// </summary>
        void showHttpsWarning(CertificateValidityEnum validity)
        {
            string csDisplayName;
            string domain = InstanceInfo.Infrastructure.ShopInfo.Domain.Trim();
            string name = Quaretix.InShop.Misc.Configuration.ShopInfo.getDomain(domain);

            if (validity == CertificateValidityEnum.Missing)
            {
                csDisplayName = getServerComunicationSettingsText("pbHttpsWarning.ToolTip.Missing");
            }
            else if (validity == CertificateValidityEnum.Invalid)
            {
                csDisplayName = getServerComunicationSettingsText("pbHttpsWarning.ToolTip.Invalid");
            }
            else if (validity == CertificateValidityEnum.InvalidUsingHttp)
            {
                csDisplayName = getServerComunicationSettingsText("pbHttpsWarning.ToolTip.Error");
            }
            else
            {
                csDisplayName = getServerComunicationSettingsText("pbHttpsWarning.ToolTip.Unknown");
            }
            csDisplayName = string.Format(csDisplayName, name);

            pbHTTPS.BackgroundImage = Resources.lock_locked_small_red;
            lblConnectionStatus.Text = csDisplayName;

            GuiHttpsCheckEnd();
        }

        void showHttpsOK()
        {
            string domain = InstanceInfo.Infrastructure.ShopInfo.Domain.Trim();
            string name = Quaretix.InShop.Misc.Configuration.ShopInfo.getDomain(domain);

            string csDisplayName = string.Format(getServerComunicationSettingsText("pbHttpsWarning.ToolTip.OK"), name);
            pbHTTPS.BackgroundImage = Resources.lock_locked_small_green;
            lblConnectionStatus.Text = csDisplayName;

            GuiHttpsCheckEnd();
        }

        /// <summary>
        /// The gray lock with an empty label marks a result that could not be classified.
        /// </summary>
        void showHttpsUnknown()
        {
            pbHTTPS.BackgroundImage = Resources.lock_locked_small_gray;
            lblConnectionStatus.Text = string.Empty;

            GuiHttpsCheckEnd();
        }

        /// <summary>
        /// Looks up the text under the "ServerComunicationSettings." prefix; without a language
        /// manager the bare key is returned as the text.
        /// </summary>
        private string getServerComunicationSettingsText(string key)
        {
            if (InstanceInfo.Infrastructure.LanguageManager != null)
                return InstanceInfo.Infrastructure.LanguageManager.GetString("ServerComunicationSettings." + key);
            return key;
        }

        /// <summary>
        /// True only when the last DNS lookup was for the current host and it resolved.
        /// </summary>
        private bool domainExists()
        {
            string domain = InstanceInfo.Infrastructure.ShopInfo.Domain;
            if (string.IsNullOrEmpty(domain)) return false;
            string _domain = Quaretix.InShop.Misc.Configuration.ShopInfo.getDomain(domain);
            if (_domainChecked == _domain && _domainExists)
                return true;

            return false;
        }
        /// <summary>
        /// An empty domain counts as checked so that no lookup is started for it.
        /// </summary>
        private bool domainChecked()
        {
            string domain = InstanceInfo.Infrastructure.ShopInfo.Domain;
            if (string.IsNullOrEmpty(domain)) return true;
            string _domain = Quaretix.InShop.Misc.Configuration.ShopInfo.getDomain(domain);
            if (_domainChecked == _domain)
                return true;

            return false;
        }
        /// <summary>
        /// Starts an asynchronous DNS lookup, passing the host as state so DnsCheckFinished can
        /// record which host was resolved. A failure while starting marks that host as checked and
        /// not existing and shows the error text.
        /// </summary>
        private void invokeDomainCheck()
        {
            if (this.Disposing || this.IsDisposed)
                return;

            string domain = InstanceInfo.Infrastructure.ShopInfo.Domain;
            if (string.IsNullOrEmpty(domain)) return;
            string _domain = Quaretix.InShop.Misc.Configuration.ShopInfo.getDomain(domain);

            try
            {
                GuiHttpsCheckStart();
                lblLoading.Text = getServerComunicationSettingsText("pbDomain.ToolTip.CheckRunning");

                Dns.BeginGetHostEntry(_domain, DnsCheckFinished, _domain);
            }
            catch (Exception)
            {
                if (this.Disposing || this.IsDisposed)
                    return;
                _domainChecked = _domain;
                _domainExists = false;
                string csDisplayName = getServerComunicationSettingsText("pbDomain.ToolTip.Error");
                pbHTTPS.BackgroundImage = Resources.lock_locked_small_red;
                lblConnectionStatus.Text = csDisplayName;

                GuiHttpsCheckEnd();
            }
        }

        /// <summary>
        /// The DNS callback arrives off the UI thread and re-invokes itself through Invoke; the
        /// dispose checks run before and after that marshalling so controls are not touched after
        /// the form is gone.
        /// </summary>
        private void DnsCheckFinished(IAsyncResult asyncResult)
        {
            if (this.Disposing || this.IsDisposed)
                return;

            if (this.InvokeRequired)
                this.Invoke(new AsyncCallback(DnsCheckFinished), new object[] { asyncResult });
            else
            {
                if (asyncResult.IsCompleted)
                {
                    string csDisplayName = string.Empty;
                    try
                    {
                        // The host is recorded before EndGetHostEntry, so it counts as checked
                        // even when resolution throws.
                        _domainChecked = asyncResult.AsyncState as string;
                        IPHostEntry hostEntry = Dns.EndGetHostEntry(asyncResult);
                        _domainExists = true;
                        csDisplayName = getServerComunicationSettingsText("pbDomain.ToolTip.OK");
                        pbHTTPS.BackgroundImage = Resources.lock_locked_small_green;
                        lblConnectionStatus.Text = csDisplayName;
                        GuiHttpsCheckEnd();
                        // A resolved host leads straight into the certificate check.
                        updateHttpsStatus();
                    }
                    catch (SocketException)
                    {
                        csDisplayName = getServerComunicationSettingsText("pbDomain.ToolTip.Failed");
                        pbHTTPS.BackgroundImage = Resources.lock_locked_small_red;
                        lblConnectionStatus.Text = csDisplayName;
                        GuiHttpsCheckEnd();
                    }
                }
            }
        }

        /// <summary>
        /// A Ctrl double-click on the redirections tab enables the last-found-category option
        /// whatever the level settings are; ModifierKeys must equal Control alone, so Ctrl+Shift
        /// does not count.
        /// </summary>
        private void tabRedirections_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (ModifierKeys == Keys.Control)
            {
                cbRedirectToLastFoundCategory.Enabled = true;
            }
        }
        #endregion
    }
}

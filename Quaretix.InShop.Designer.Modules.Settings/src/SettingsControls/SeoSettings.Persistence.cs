/*
 * Moves the friendly-URL (SEO) settings between this control and its stored section, and builds a
 * live sample URL from the control state. LoadSettings creates a GlobalSettSection, loads the
 * friendly actions, and finds the friendly-URL tag group with its domain and protocol tags,
 * creating the protocol tag if it is absent. It then fills every control from stored values or
 * defaults, with events locked. SaveSettings validates, writes each control back to the section
 * and tags, saves filters and actions, and commits the section and then the tag group.
 * AssembleExampleURL turns the current choices into a level URL and a product URL, and
 * UpdateExampleURL shows both.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

using Quaretix.InShop.CodeBooks;
using Quaretix.InShop.DataAccessLayer;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ConfigManager;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.FilterToolbar;
using Quaretix.InShop.Interfaces;
using Quaretix.InShop.LanguageManager;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Dialogs;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    public partial class SeoSettings : UserControl, ISettingsInterface, IReportsChanges
    {
        /// <summary>
        /// Returns false and writes nothing when CheckValues fails. Otherwise every value is first
        /// set on the in-memory section and tags, and nothing is persisted until PrepareForUpdate
        /// and Save run at the end.
        /// </summary>
        bool ISettingsInterface.SaveSettings()
        {
            // kontrola hodnot
            if( !CheckValues() )
                return false;

            // hlavicka
            SeoSettingsSection.SetValue( strSUBSECTION, "FRIENDLYURLENABLED", cbFriendlyURLEnabled.Checked );
            SeoSettingsSection.SetValue( strSUBSECTION, "FRIENDLYAPPLICATIONDIR", cmbFriendlyApplicationDir.Text );
            SeoSettingsSection.SetValue( strSUBSECTION, "DEPARTMENTINURL", cbDepartmentInURL.Checked );
            SeoSettingsSection.SetValue( strSUBSECTION, "EXCLUDEDEFAULTDEPARTMENT", cbExcludeDefaultDepartment.Checked );
            SeoSettingsSection.SetValue( strSUBSECTION, "SUBDIVISIONINURL", cbSubdivisionInURL.Checked );
            SeoSettingsSection.SetValue( strSUBSECTION, "EXCLUDEDEFAULTSUBDIVISION", cbExcludeDefaultSubdivision.Checked );
            // Each levels-structure radio button writes its own index 0 to 3. Only a checked
            // button writes, so the value comes from whichever one is checked. LoadSettings maps
            // the same numbers back to the buttons.
            if( rbLevelsStructure0.Checked )
                SeoSettingsSection.SetValue( strSUBSECTION, "LEVELSSTRUCTURE", 0 );
            if( rbLevelsStructure1.Checked )
                SeoSettingsSection.SetValue( strSUBSECTION, "LEVELSSTRUCTURE", 1 );
            if( rbLevelsStructure2.Checked )
                SeoSettingsSection.SetValue( strSUBSECTION, "LEVELSSTRUCTURE", 2 );
            if( rbLevelsStructure3.Checked )
                SeoSettingsSection.SetValue( strSUBSECTION, "LEVELSSTRUCTURE", 3 );
            SeoSettingsSection.SetValue( strSUBSECTION, "ACTUALINLEVELSINURL", cbActualInLevelsInURL.Checked );
            SeoSettingsSection.SetValue( strSUBSECTION, "PREFERCUSTOMNAMES", cbPreferCustomNames.Checked );
            SeoSettingsSection.SetValue( strSUBSECTION, "LEVELSASDIRECTORIES", cbLevelsAsDirectories.Checked );
            SeoSettingsSection.SetValue( strSUBSECTION, "LOWERCASEALL", cbLowercaseAll.Checked );
            SeoSettingsSection.SetValue( strSUBSECTION, "REMOVEDIACRITICS", cbRemoveDiacritics.Checked );
            // Only 1 or 2 is ever written for forbidden characters. On load, any value other than
            // 1 selects option 2.
            if( rbForbiddenCharacters1.Checked )
                SeoSettingsSection.SetValue( strSUBSECTION, "SPECIALFORBIDDENCHARACTERS", 1 );
            else
                if( rbForbiddenCharacters2.Checked )
                    SeoSettingsSection.SetValue( strSUBSECTION, "SPECIALFORBIDDENCHARACTERS", 2 );
            SeoSettingsSection.SetValue( strSUBSECTION, "SPECIALFORBIDDENCHARACTERSREPLACEMENT", cmbForbiddenCharactersReplacement.Text );
            // The else-if chain writes 0, 1 or 2 for the first checked special-characters button.
            if( rbSpecialCharacters0.Checked )
                SeoSettingsSection.SetValue( strSUBSECTION, "SPECIALCHARACTERS", 0 );
            else
                if( rbSpecialCharacters1.Checked )
                    SeoSettingsSection.SetValue( strSUBSECTION, "SPECIALCHARACTERS", 1 );
                else
                    if( rbSpecialCharacters2.Checked )
                        SeoSettingsSection.SetValue( strSUBSECTION, "SPECIALCHARACTERS", 2 );
            SeoSettingsSection.SetValue( strSUBSECTION, "SPECIALCHARACTERSREPLACEMENT", cmbSpecialCharactersReplacement.Text );
            // The plain UntouchedNormalChars field is stored, not the rich text box. The box only
            // holds the quoted, spaced display built by UntouchedNormalCharsToBox.
            SeoSettingsSection.SetValue( strSUBSECTION, "SPECIALUNTOUCHEDNORMALCHARS", UntouchedNormalChars );
            SeoSettingsSection.SetValue( strSUBSECTION, "WORDSEPARATOR", cmbWordSeparator.Text );
            SeoSettingsSection.SetValue( strSUBSECTION, "EXTENSION", tbExtension.Text );
            SeoSettingsSection.SetValue( strSUBSECTION, "EXTENSIONFORPRODUCTS", cbExtensionForProducts.Checked );
            SeoSettingsSection.SetValue( strSUBSECTION, "EXTENSIONFORLEVELS", cbExtensionForLevels.Checked );
            // The brackets combo index is stored one-based, so index 1 is saved as 2. LoadSettings
            // subtracts 1 again, and its default of 2 restores index 1.
            SeoSettingsSection.SetValue( strSUBSECTION, "PRODUCTIDBRACKETS", cmbProductIDBrackets1.SelectedIndex + 1 );
            SeoSettingsSection.SetValue( strSUBSECTION, "PRODUCTIDTEXTIDENTIFIER", cmbProductIDTextIdentifier1.Text );
            SeoSettingsSection.SetValue( strSUBSECTION, "PRODUCTIDINQUERYSTRINGPARAMNAME", cmbProductIDInQueryStringParamName.Text );
            if( rbProductFormat0.Checked )
                SeoSettingsSection.SetValue( strSUBSECTION, "PRODUCTIDFORMAT", 0 );
            if( rbProductFormat1.Checked )
                SeoSettingsSection.SetValue( strSUBSECTION, "PRODUCTIDFORMAT", 1 );
            if( rbProductFormat2.Checked )
                SeoSettingsSection.SetValue( strSUBSECTION, "PRODUCTIDFORMAT", 2 );
            if( rbProductFormat3.Checked )
                SeoSettingsSection.SetValue( strSUBSECTION, "PRODUCTIDFORMAT", 3 );
            SeoSettingsSection.SetValue( strSUBSECTION, "APPENDCATALOGUENUMBERTOCUSTOMFRIENDLYNAME", cbAppendCatalogueNumberToCustomFriendlyName.Checked );
            // The language-in-URL index is stored raw, with no offset. AssembleExampleURL adds a
            // language part only when this index is not 0.
            SeoSettingsSection.SetValue( strSUBSECTION, "LANGUAGEINFRIENDLYURL", cmbLanguageInFriendlyURL.SelectedIndex );
            SeoSettingsSection.SetValue( strSUBSECTION, "LANGUAGEBRACKETS", cmbLanguageBrackets.SelectedIndex + 1 );
            SeoSettingsSection.SetValue( strSUBSECTION, "LANGUAGETEXTIDENTIFIER", cmbLanguageTextIdentifier.Text );
            // Language formats 1 to 5 set where AssembleExampleURL places the language: 1 is a
            // bracketed suffix after the product name, 2 a directory before the department, 3 a
            // directory after the levels, 4 a segment after the extension, and 5 a query
            // parameter.
            if( rbLanguageFormat1.Checked )
                SeoSettingsSection.SetValue( strSUBSECTION, "LANGUAGEFORMAT", 1 );
            if( rbLanguageFormat2.Checked )
                SeoSettingsSection.SetValue( strSUBSECTION, "LANGUAGEFORMAT", 2 );
            if( rbLanguageFormat3.Checked )
                SeoSettingsSection.SetValue( strSUBSECTION, "LANGUAGEFORMAT", 3 );
            if( rbLanguageFormat4.Checked )
                SeoSettingsSection.SetValue( strSUBSECTION, "LANGUAGEFORMAT", 4 );
            if( rbLanguageFormat5.Checked )
                SeoSettingsSection.SetValue( strSUBSECTION, "LANGUAGEFORMAT", 5 );
            SeoSettingsSection.SetValue( strSUBSECTION, "LANGUAGENQUERYSTRINGPARAMNAME", cmbLanguageInQueryStringParamName.Text );
            SeoSettingsSection.SetValue( strSUBSECTION, "LANGUAGETEXTIDENTIFIER", cmbLanguageTextIdentifier.Text );
            // Domain redirection and target domain are stored on the domains tag, not in the
            // section. They are set only when LoadSettings found that tag.
            if( FriendlyURLDomainsTag != null && rbDomainRedirection0.Checked )
                FriendlyURLDomainsTag.SetTagValue( "DomainRedirection", 0 );
            if( FriendlyURLDomainsTag != null && rbDomainRedirection1.Checked )
                FriendlyURLDomainsTag.SetTagValue( "DomainRedirection", 1 );
            if( FriendlyURLDomainsTag != null && rbDomainRedirection2.Checked )
                FriendlyURLDomainsTag.SetTagValue( "DomainRedirection", 2 );
            if( FriendlyURLDomainsTag != null && rbDomainRedirection3.Checked )
                FriendlyURLDomainsTag.SetTagValue( "DomainRedirection", 3 );
            // Protocol redirection goes on the protocol tag. LoadSettings creates that tag when
            // the tag group exists but lacks it. Value 1 makes the sample URL use strSProtocol.
            if( rbProtocolRedirection0.Checked )
                FriendlyURLProtocolTag.SetTagValue( "ProtocolRedirection", 0 );
            if( rbProtocolRedirection1.Checked )
                FriendlyURLProtocolTag.SetTagValue( "ProtocolRedirection", 1 );
            if( FriendlyURLDomainsTag != null )
                FriendlyURLDomainsTag.SetTagValue( "TargetDomain", tbTargetDomain.Text );
            // The HTTP status is stored as the combo's text, not its index.
            SeoSettingsSection.SetValue( strSUBSECTION, "REDIRECTIONTOFRIENDLYURLHTTPSTATUS", cmbRedirectionToFriendlyUrlHttpStatus.Text );
            SeoSettingsSection.SetValue( strSUBSECTION, "REDIRECTTOFRIENDLYURL", cbRedirectToFriendlyUrl.Checked );
            SeoSettingsSection.SetValue( strSUBSECTION, "REDIRECTMALFORMEDFRIENDLYURL", cbRedirectMalformedFriendlyURL.Checked );
            SeoSettingsSection.SetValue( strSUBSECTION, "REDIRECTTOPREFERREDNAME", cbRedirectToPreferredName.Checked );
            SeoSettingsSection.SetValue( strSUBSECTION, "REDIRECTINVALIDLETTERCASE", cbRedirectInvalidLetterCase.Checked );
            SeoSettingsSection.SetValue( strSUBSECTION, "REDIRECTTOLASTFOUNDCATEGORY", cbRedirectToLastFoundCategory.Checked );
            SeoSettingsSection.SetValue( strSUBSECTION, "REDIRECTTOPREFERREDINLEVEL", cbRedirectToPreferredInLevel.Checked );
            // ulozit zalozku filtry
            saveFriendlyFilters();
            // zalozka akce
            _DataChanged = false;
            // _DataChanged is cleared before saveFriendlyActions rather than after it. If that
            // method sets the flag, the flag is still set when SaveSettings returns.
            saveFriendlyActions();
            // ulozit sekci
            SeoSettingsSection.PrepareForUpdate();
            // The section is committed before the tag group. PrepareForUpdate must precede each
            // Save.
            SeoSettingsSection.Save();
            // ulozit nastaveni protokolu a domen
            FriendlyURLTagGroups.PrepareForUpdate();
            // Tag values set above are persisted only through this Save of the whole tag group.
            FriendlyURLTagGroups.Save();
            return true;
        }

        /// <summary>
        /// Returns Default when the key is missing. A present value is unboxed with a direct cast,
        /// so it must be a boxed bool, or an InvalidCastException is thrown.
        /// </summary>
        private bool LoadBooleanSetting( string SubSection, string Key, bool Default )
        {
            object setting = SeoSettingsSection.FindValue( SubSection, Key );
            return ( setting == null ) ? Default : (bool) setting;
        }

        /// <summary>
        /// Returns Default when the key is missing. A present value must be a string, or the cast
        /// throws.
        /// </summary>
        private string LoadStringSetting( string SubSection, string Key, string Default )
        {
            object setting = SeoSettingsSection.FindValue( SubSection, Key );
            return ( setting == null ) ? Default : (string) setting;
        }

        /// <summary>
        /// Returns Default when the key is missing. The unboxing cast needs a boxed int exactly; a
        /// boxed long or a string would throw.
        /// </summary>
        private int LoadInt32Setting( string SubSection, string Key, int Default )
        {
            object setting = SeoSettingsSection.FindValue( SubSection, Key );
            return ( setting == null ) ? Default : (int) setting;
        }

        /// <summary>
        /// Returns DefaultValue when the tag is null or the property has no value. Otherwise it
        /// returns the value's ToString(). Numbers stored by SetTagValue therefore come back as
        /// text such as "1", which is why LoadSettings switches on strings for the tag values.
        /// </summary>
        private string LoadStringTagValue( Tag Tag, string Name, string DefaultValue )
        {
            if( Tag == null )
                return DefaultValue;

            object value = Tag.GetTagValue( Name );
            return ( value == null ) ? DefaultValue : value.ToString();
        }

        /// <summary>
        /// Builds a LayoutModule from the instance infrastructure. LoadSettings caches the result
        /// in layoutModule, so it is created only on the first load.
        /// </summary>
        private Quaretix.InShop.LayoutModule.LayoutModule GetLayoutModule()
        {
            return new Quaretix.InShop.LayoutModule.LayoutModule( InstanceInfo.Infrastructure.DbEngine, InstanceInfo.Infrastructure.LogObject, InstanceInfo.Infrastructure.CacheManager, InstanceInfo.Infrastructure.BusinessCore );
        }

        /// <summary>
        /// Writes each character of str into the box at the caret as 'c'. The quotes use the
        /// regular font and the character itself is bold. Items are separated by two spaces in the
        /// box's original selection font. For example, "-_." appears as '-'  '_'  '.' with only the
        /// three characters bold.
        /// </summary>
        private void UntouchedNormalCharsToBox( RichTextBox txtb, string str )
        {
            Font FontDefault = txtb.SelectionFont;
            Font FontNormalChars = new Font( txtb.SelectionFont, FontStyle.Regular );
            Font FontAllowedNormalChars = new Font( txtb.SelectionFont, FontStyle.Bold );
            // Clears the selection so that each SelectedText assignment inserts text at the caret
            // instead of replacing selected text. The caret then moves past the inserted text.
            txtb.DeselectAll();
            for( int i = 0; i < str.Length; i++ )
            {
                // There is no separator before the first item, because the caret is still at 0.
                // Every later item is preceded by two spaces.
                if( txtb.SelectionStart != 0 )
                {
                    txtb.SelectionFont = FontDefault;
                    txtb.SelectedText += "  ";
                }
                txtb.SelectionFont = FontNormalChars;
                txtb.SelectedText += "'";
                txtb.SelectionFont = FontAllowedNormalChars;
                txtb.SelectedText += str[i];
                txtb.SelectionFont = FontNormalChars;
                txtb.SelectedText += "'";
                // After the first item the caret sits at 3. This branch runs only when text
                // already followed that point. LoadSettings empties the box first, so during
                // loading the text is exactly 3 long and the branch does not run.
                if( txtb.SelectionStart == 3 && txtb.Text.Length > 3 )
                {
                    txtb.SelectionFont = FontDefault;
                    txtb.SelectedText += "  ";
                    txtb.SelectionStart = 3;
                }
            }
            txtb.SelectionFont = FontDefault;
        }

        /// <summary>
        /// All control assignments happen between lockEvents and unlockEvents. The finally block
        /// unlocks events even if loading throws.
        /// </summary>
        bool ISettingsInterface.LoadSettings()
        {
            lockEvents();

            try
            {
                // A fresh section object is created on every load, so values set but not saved
                // earlier are dropped.
                SeoSettingsSection = new GlobalSettSection( InstanceInfo.Infrastructure.BusinessCore, strSECTION );

                bool bAppliedAutoFix = false;

                // loadFriendlyActions reports through bAppliedAutoFix whether it changed the
                // loaded data. That decides whether _DataChanged is cleared at the end.
                loadFriendlyActions( out bAppliedAutoFix );
                showFriendlyActions( -1 );

                if( layoutModule == null )
                    layoutModule = GetLayoutModule();
                // FindTagGroup can return null. In that case the domain and protocol tag fields
                // are not reassigned here, and LoadStringTagValue falls back to defaults whenever
                // a tag is null.
                FriendlyURLTagGroups = layoutModule.GetTagGroups().FindTagGroup( strTagGroups );
                if( FriendlyURLTagGroups != null )
                {
                    FriendlyURLDomainsTag = FriendlyURLTagGroups.Tags.FindTag( strDomainsTagName );
                    FriendlyURLProtocolTag = FriendlyURLTagGroups.Tags.FindTag( strProtocolTagName );
                    // A missing protocol tag is created with one string property,
                    // ProtocolRedirection, and the group is saved at once. Later loads and saves
                    // then find the tag.
                    if( FriendlyURLProtocolTag == null )
                    {
                        FriendlyURLProtocolTag = new Tag( InstanceInfo.Infrastructure.BusinessCore );
                        FriendlyURLProtocolTag.TagGroups = FriendlyURLTagGroups;
                        FriendlyURLProtocolTag.Name = strProtocolTagName;
                        FriendlyURLProtocolTag.Description = "Nastavení protokolu";
                        FriendlyURLTagGroups.Tags.Add( FriendlyURLProtocolTag );

                        Quaretix.InShop.LayoutModule.TagProperties tp = new Quaretix.InShop.LayoutModule.TagProperties( InstanceInfo.Infrastructure.BusinessCore );
                        tp.TagItem = FriendlyURLProtocolTag;
                        tp.Name = "ProtocolRedirection";
                        tp.strType = "System.String";
                        tp.TextID = "ProtocolRedirection";
                        tp.Description = "http ? https";
                        FriendlyURLProtocolTag.TagProperties.Add( tp );

                        FriendlyURLTagGroups.Save();
                    }
                }

                // applicationdir
                strApplicationDir = LoadStringSetting( strSUBSECTION, "APPLICATIONDIR", "inshop" );

                cbFriendlyURLEnabled.Checked = LoadBooleanSetting( strSUBSECTION, "FRIENDLYURLENABLED", false );
                // Change handlers are called directly with null sender and args so that dependent
                // controls match the loaded value. Handlers called this way must not use their
                // arguments.
                cbFriendlyURLEnabled_CheckedChanged( null, null );
                cmbFriendlyApplicationDir.Text = LoadStringSetting( strSUBSECTION, "FRIENDLYAPPLICATIONDIR", "" );
                cbDepartmentInURL.Checked = LoadBooleanSetting( strSUBSECTION, "DEPARTMENTINURL", false );
                cbDepartmentInURL_CheckedChanged( sender: null, e: null );
                cbExcludeDefaultDepartment.Checked = LoadBooleanSetting( strSUBSECTION, "EXCLUDEDEFAULTDEPARTMENT", false );
                cbSubdivisionInURL.Checked = LoadBooleanSetting( strSUBSECTION, "SUBDIVISIONINURL", false );
                cbSubdivisionInURL_CheckedChanged( sender: null, e: null );
                cbExcludeDefaultSubdivision.Checked = LoadBooleanSetting( strSUBSECTION, "EXCLUDEDEFAULTSUBDIVISION", false );
                // A missing LEVELSSTRUCTURE defaults to 2. Any value outside 0 to 3 also ends at
                // option 2, because the default label shares case 2.
                switch( LoadInt32Setting( strSUBSECTION, "LEVELSSTRUCTURE", 2 ) )
                {
                    case 0:
                        rbLevelsStructure0.Checked = true;
                        break;
                    case 1:
                        rbLevelsStructure1.Checked = true;
                        break;
                    default:
                    case 2:
                        rbLevelsStructure2.Checked = true;
                        break;
                    case 3:
                        rbLevelsStructure3.Checked = true;
                        break;
                }

                cbActualInLevelsInURL.Checked = LoadBooleanSetting( strSUBSECTION, "ACTUALINLEVELSINURL", false );
                cbPreferCustomNames.Checked = LoadBooleanSetting( strSUBSECTION, "PREFERCUSTOMNAMES", true );
                cbLevelsAsDirectories.Checked = LoadBooleanSetting( strSUBSECTION, "LEVELSASDIRECTORIES", true );
                cbLowercaseAll.Checked = LoadBooleanSetting( strSUBSECTION, "LOWERCASEALL", true );
                cbRemoveDiacritics.Checked = LoadBooleanSetting( strSUBSECTION, "REMOVEDIACRITICS", true );
                // The special-characters value is kept in defaultForbiddenChars. It then serves as
                // the default for SPECIALFORBIDDENCHARACTERS. If that key is missing, a stored
                // special value of 1 selects forbidden option 1, while 0 or 2 selects option 2.
                int defaultForbiddenChars = LoadInt32Setting( strSUBSECTION, "SPECIALCHARACTERS", 2 );
                switch( defaultForbiddenChars )
                {
                    case 0:
                        rbSpecialCharacters0.Checked = true;
                        break;
                    case 1:
                        rbSpecialCharacters1.Checked = true;
                        break;
                    default:
                    case 2:
                        rbSpecialCharacters2.Checked = true;
                        break;
                }
                rbSpecialCharacters0_CheckedChanged( null, null );
                cmbSpecialCharactersReplacement.Text = LoadStringSetting( strSUBSECTION, "SPECIALCHARACTERSREPLACEMENT", "-" );

                // Only 1 maps to option 1. Every other value, including 0, selects option 2.
                switch( LoadInt32Setting( strSUBSECTION, "SPECIALFORBIDDENCHARACTERS", defaultForbiddenChars ) )
                {
                    case 1:
                        rbForbiddenCharacters1.Checked = true;
                        break;
                    default:
                    case 2:
                        rbForbiddenCharacters2.Checked = true;
                        break;
                }
                rbForbiddenCharacters1_CheckedChanged( null, null );
                // The forbidden-characters replacement defaults to the special-characters
                // replacement. For that reason, cmbSpecialCharactersReplacement must be loaded
                // first.
                cmbForbiddenCharactersReplacement.Text = LoadStringSetting( strSUBSECTION, "SPECIALFORBIDDENCHARACTERSREPLACEMENT", cmbSpecialCharactersReplacement.Text );

                // The untouched characters default to "-_.". The field is kept separately because
                // SaveSettings stores it and not the box text.
                UntouchedNormalChars = LoadStringSetting( strSUBSECTION, "SPECIALUNTOUCHEDNORMALCHARS", "-_." );
                // The box is emptied before rendering because UntouchedNormalCharsToBox inserts at
                // the caret.
                richtxtbtxtbUntouchedNormalChars.Text = String.Empty;
                UntouchedNormalCharsToBox( richtxtbtxtbUntouchedNormalChars, UntouchedNormalChars );

                cmbWordSeparator.Text = LoadStringSetting( strSUBSECTION, "WORDSEPARATOR", "-" );
                tbExtension.Text = LoadStringSetting( strSUBSECTION, "EXTENSION", "html" );
                tbExtension_TextChanged( null, null );
                cbExtensionForProducts.Checked = LoadBooleanSetting( strSUBSECTION, "EXTENSIONFORPRODUCTS", true );
                cbExtensionForLevels.Checked = LoadBooleanSetting( strSUBSECTION, "EXTENSIONFORLEVELS", true );

                // Both bracket combos load from the one PRODUCTIDBRACKETS key, but SaveSettings
                // writes only combo 1. A stored 0 gives index -1, which clears the selection. An
                // index at or beyond the item count throws ArgumentOutOfRangeException.
                cmbProductIDBrackets1.SelectedIndex = LoadInt32Setting( strSUBSECTION, "PRODUCTIDBRACKETS", 2 ) - 1;
                cmbProductIDBrackets3.SelectedIndex = LoadInt32Setting( strSUBSECTION, "PRODUCTIDBRACKETS", 2 ) - 1;
                // Both text-identifier combos load from one key. SaveSettings writes only
                // cmbProductIDTextIdentifier1.
                cmbProductIDTextIdentifier1.Text = LoadStringSetting( strSUBSECTION, "PRODUCTIDTEXTIDENTIFIER", "id=" );
                cmbProductIDTextIdentifier3.Text = LoadStringSetting( strSUBSECTION, "PRODUCTIDTEXTIDENTIFIER", "id=" );
                // A missing PRODUCTIDFORMAT defaults to 1. A present but unknown value selects
                // option 0.
                switch( LoadInt32Setting( strSUBSECTION, "PRODUCTIDFORMAT", 1 ) )
                {
                    case 0:
                        rbProductFormat0.Checked = true;
                        break;
                    case 1:
                        rbProductFormat1.Checked = true;
                        break;
                    case 2:
                        rbProductFormat2.Checked = true;
                        break;
                    case 3:
                        rbProductFormat3.Checked = true;
                        break;
                    default:
                        rbProductFormat0.Checked = true;
                        break;
                }
                rbProductFormat_CheckedChanged( null, null );
                cmbProductIDInQueryStringParamName.Text = LoadStringSetting( strSUBSECTION, "PRODUCTIDINQUERYSTRINGPARAMNAME", "id" );
                cbAppendCatalogueNumberToCustomFriendlyName.Checked = LoadBooleanSetting( strSUBSECTION, "APPENDCATALOGUENUMBERTOCUSTOMFRIENDLYNAME", true );

                // The raw stored index is applied, and the handler then updates the controls that
                // depend on the language setting.
                cmbLanguageInFriendlyURL.SelectedIndex = LoadInt32Setting( strSUBSECTION, "LANGUAGEINFRIENDLYURL", 0 );
                cmbLanguageInFriendlyURL_SelectedIndexChanged( null, null );
                // A missing or unknown LANGUAGEFORMAT selects option 2, the language directory
                // before the department.
                switch( LoadInt32Setting( strSUBSECTION, "LANGUAGEFORMAT", 2 ) )
                {
                    case 1:
                        rbLanguageFormat1.Checked = true;
                        break;
                    default:
                    case 2:
                        rbLanguageFormat2.Checked = true;
                        break;
                    case 3:
                        rbLanguageFormat3.Checked = true;
                        break;
                    case 4:
                        rbLanguageFormat4.Checked = true;
                        break;
                    case 5:
                        rbLanguageFormat5.Checked = true;
                        break;
                }
                rbLanguageFormat_CheckedChanged( null, null );
                // The stored one-based value has 1 subtracted. The default 2 gives index 1, shown
                // as square brackets in the sample URL.
                cmbLanguageBrackets.SelectedIndex = LoadInt32Setting( strSUBSECTION, "LANGUAGEBRACKETS", 2 ) - 1;
                cmbLanguageTextIdentifier.Text = LoadStringSetting( strSUBSECTION, "LANGUAGETEXTIDENTIFIER", "lang=" );
                cmbLanguageInQueryStringParamName.Text = LoadStringSetting( strSUBSECTION, "LANGUAGENQUERYSTRINGPARAMNAME", "lang" );
                // A missing tag or missing value yields "0". There is no default branch, so any
                // other string leaves the domain buttons as they were.
                switch( LoadStringTagValue( FriendlyURLDomainsTag, "DomainRedirection", "0" ) )
                {
                    case "0":
                        rbDomainRedirection0.Checked = true;
                        break;
                    case "1":
                        rbDomainRedirection1.Checked = true;
                        break;
                    case "2":
                        rbDomainRedirection2.Checked = true;
                        break;
                    case "3":
                        rbDomainRedirection3.Checked = true;
                        break;
                }
                // _bHttpsCheck follows the loaded protocol choice. Any value other than "1" is
                // treated as "0".
                switch( LoadStringTagValue( FriendlyURLProtocolTag, "ProtocolRedirection", "0" ) )
                {
                    default:
                    case "0":
                        rbProtocolRedirection0.Checked = true;
                        _bHttpsCheck = false;
                        break;
                    case "1":
                        rbProtocolRedirection1.Checked = true;
                        _bHttpsCheck = true;
                        break;
                }
                cbRedirectToFriendlyUrl.Checked = LoadBooleanSetting( strSUBSECTION, "REDIRECTTOFRIENDLYURL", true );
                cbRedirectMalformedFriendlyURL.Checked = LoadBooleanSetting( strSUBSECTION, "REDIRECTMALFORMEDFRIENDLYURL", false );
                cbRedirectToPreferredName.Checked = LoadBooleanSetting( strSUBSECTION, "REDIRECTTOPREFERREDNAME", false );
                cbRedirectInvalidLetterCase.Checked = LoadBooleanSetting( strSUBSECTION, "REDIRECTINVALIDLETTERCASE", false );
                cbRedirectToLastFoundCategory.Checked = LoadBooleanSetting( strSUBSECTION, "REDIRECTTOLASTFOUNDCATEGORY", false );
                cbRedirectToPreferredInLevel.Checked = LoadBooleanSetting( strSUBSECTION, "REDIRECTTOPREFERREDINLEVEL", false );
                // The default HTTP status is the combo's first item. That item must be a string
                // for the cast.
                cmbRedirectionToFriendlyUrlHttpStatus.Text = LoadStringSetting( strSUBSECTION, "REDIRECTIONTOFRIENDLYURLHTTPSTATUS", (string) cmbRedirectionToFriendlyUrlHttpStatus.Items[0] );
                // The target domain is empty when the domains tag or its value is missing.
                tbTargetDomain.Text = LoadStringTagValue( FriendlyURLDomainsTag, "TargetDomain", string.Empty );

                // filtry
                loadFriendlyFilters();

                // The sample URL is rebuilt only after every control holds its loaded value, so it
                // matches the loaded state.
                UpdateExampleURL();

                // Without an auto-fix the freshly loaded state is not treated as a change. When
                // loadFriendlyActions applied a fix, the flag is left as it is, so the fix can
                // still be saved.
                if( !bAppliedAutoFix )
                    _DataChanged = false;
            }
            finally
            {
                unlockEvents();
            }
            return true;
        }

        /// <summary>
        /// The label shows the level URL on the first line and the product URL on the second,
        /// separated by CRLF.
        /// </summary>
        protected void UpdateExampleURL()
        {
            lblExampleURL.Text = AssembleExampleURL( SeoSettings.ExampleUrlType.Level ) + "\r\n" + AssembleExampleURL( SeoSettings.ExampleUrlType.Product );
        }

        /// <summary>
        /// Builds the URL in this order: protocol, host, "/", then the optional application
        /// directory. With friendly URLs on, it adds the language, department, subdivision and
        /// level segments, the product or level name with its id and language parts, the extension,
        /// the trailing parts and the query string. With friendly URLs off it adds a fixed
        /// shop.aspx query instead. Example: domain option 1, structure 2, product format 1,
        /// bracket index 1, separator "-" and extension "html" give protocol + strDomain + "/" +
        /// category/ + subcategory/ + name + "-[" + identifier + strCatalogueNumber + "].html".
        /// </summary>
        protected string AssembleExampleURL( ExampleUrlType UrlType )
        {
            // bURL records whether a query string has begun. A later language parameter then
            // starts with "&" instead of "?".
            bool bURL = false;
            StringBuilder Result = new StringBuilder();
            if( rbProtocolRedirection1.Checked )
            {
                Result.Append( strSProtocol );
            }
            else
            {
                Result.Append( strProtocol );
            }
            // The www form is used for domain option 0, or whenever friendly URLs are off.
            if( rbDomainRedirection0.Checked || !cbFriendlyURLEnabled.Checked )
            {
                Result.Append( strWWW );
                Result.Append( strDomain );
            }
            if( rbDomainRedirection1.Checked )
            {
                Result.Append( strDomain );
            }
            if( rbDomainRedirection2.Checked )
            {
                Result.Append( strWWW );
                Result.Append( strDomain );
            }
            if( rbDomainRedirection3.Checked )
            {
                // Option 3 uses the target domain text as typed. When it is empty, the www form is
                // used instead.
                if( !string.IsNullOrEmpty( tbTargetDomain.Text ) )
                    Result.Append( tbTargetDomain.Text );
                else
                {
                    Result.Append( strWWW );
                    Result.Append( strDomain );
                }
            }
            Result.Append( "/" );

            // An empty application directory adds no segment, leaving a single "/" after the host.
            if( !String.IsNullOrEmpty( cmbFriendlyApplicationDir.Text ) )
            {
                Result.Append( cmbFriendlyApplicationDir.Text );
                Result.Append( "/" );
            }

            if( cbFriendlyURLEnabled.Checked )
            {
                // Language format 2 puts the language first among the friendly segments, before
                // the department.
                if( cmbLanguageInFriendlyURL.SelectedIndex != 0 && rbLanguageFormat2.Checked )
                {
                    Result.Append( Normalize( strLanguage ) );
                    Result.Append( "/" );
                }
                // Department and subdivision appear in level URLs always. In product URLs they
                // appear only when levels structure 3 is not selected.
                if( cbDepartmentInURL.Checked && ( UrlType == SeoSettings.ExampleUrlType.Level || !rbLevelsStructure3.Checked ) )
                {
                    Result.Append( Normalize( strDepartment ) );
                    Result.Append( "/" );
                }
                if( cbSubdivisionInURL.Checked && ( UrlType == SeoSettings.ExampleUrlType.Level || !rbLevelsStructure3.Checked ) )
                {
                    Result.Append( Normalize( strSubdivision ) );
                    Result.Append( "/" );
                }
                // Level segments per structure: 0 gives none; 1 gives subcategory only; 2 gives
                // category and subcategory; 3 gives both in level URLs but none in product URLs.
                if( rbLevelsStructure2.Checked || ( UrlType == SeoSettings.ExampleUrlType.Level && rbLevelsStructure3.Checked ) )
                {
                    Result.Append( Normalize( strCategory ) );
                    Result.Append( "/" );
                }
                if( rbLevelsStructure1.Checked || rbLevelsStructure2.Checked || ( UrlType == SeoSettings.ExampleUrlType.Level && rbLevelsStructure3.Checked ) )
                {
                    Result.Append( Normalize( strSubcategory ) );
                    Result.Append( "/" );
                }
                // Language format 3 puts the language directory after the level segments.
                if( cmbLanguageInFriendlyURL.SelectedIndex != 0 && rbLanguageFormat3.Checked )
                {
                    Result.Append( Normalize( strLanguage ) );
                    Result.Append( "/" );
                }
                switch( UrlType )
                {
                    case SeoSettings.ExampleUrlType.Product:
                        // Product format 3 prefixes the name with the bracketed id from the "3"
                        // combos, followed by the word separator. A bracket index outside 0 to 3
                        // adds no bracket or id, but the separator is still appended.
                        if( rbProductFormat3.Checked )
                        {
                            switch( cmbProductIDBrackets3.SelectedIndex )
                            {
                                case 0:
                                    Result.Append( "(" );
                                    Result.Append( cmbProductIDTextIdentifier3.Text );
                                    Result.Append( strCatalogueNumber );
                                    Result.Append( ")" );
                                    break;
                                case 1:
                                    Result.Append( "[" );
                                    Result.Append( cmbProductIDTextIdentifier3.Text );
                                    Result.Append( strCatalogueNumber );
                                    Result.Append( "]" );
                                    break;
                                case 2:
                                    Result.Append( "{" );
                                    Result.Append( cmbProductIDTextIdentifier3.Text );
                                    Result.Append( strCatalogueNumber );
                                    Result.Append( "}" );
                                    break;
                                case 3:
                                    Result.Append( "<" );
                                    Result.Append( cmbProductIDTextIdentifier3.Text );
                                    Result.Append( strCatalogueNumber );
                                    Result.Append( ">" );
                                    break;
                            }
                            Result.Append( cmbWordSeparator.Text );
                        }
                        // With custom names preferred, the sample uses the custom product name;
                        // otherwise it uses the plain product name.
                        if( cbPreferCustomNames.Checked )
                            Result.Append( Normalize( strCustomProduct ) );
                        else
                            Result.Append( Normalize( strProduct ) );

                        // Product format 1 appends the separator and then the bracketed id from
                        // the "1" combos after the name. The product identifier is appended
                        // without Normalize.
                        if( rbProductFormat1.Checked )
                        {
                            Result.Append( cmbWordSeparator.Text );
                            switch( cmbProductIDBrackets1.SelectedIndex )
                            {
                                case 0:
                                    Result.Append( "(" );
                                    Result.Append( cmbProductIDTextIdentifier1.Text );
                                    Result.Append( strCatalogueNumber );
                                    Result.Append( ")" );
                                    break;
                                case 1:
                                    Result.Append( "[" );
                                    Result.Append( cmbProductIDTextIdentifier1.Text );
                                    Result.Append( strCatalogueNumber );
                                    Result.Append( "]" );
                                    break;
                                case 2:
                                    Result.Append( "{" );
                                    Result.Append( cmbProductIDTextIdentifier1.Text );
                                    Result.Append( strCatalogueNumber );
                                    Result.Append( "}" );
                                    break;
                                case 3:
                                    Result.Append( "<" );
                                    Result.Append( cmbProductIDTextIdentifier1.Text );
                                    Result.Append( strCatalogueNumber );
                                    Result.Append( ">" );
                                    break;
                            }
                        }
                        // Language format 1 appends a bracketed language suffix after the product
                        // name. Unlike the product identifier, the language identifier is passed
                        // through Normalize.
                        if( cmbLanguageInFriendlyURL.SelectedIndex != 0 && rbLanguageFormat1.Checked )
                        {
                            Result.Append( cmbWordSeparator.Text );
                            switch( cmbLanguageBrackets.SelectedIndex )
                            {
                                case 0:
                                    Result.Append( "(" );
                                    Result.Append( Normalize( cmbLanguageTextIdentifier.Text ) );
                                    Result.Append( Normalize( strLanguage ) );
                                    Result.Append( ")" );
                                    break;
                                case 1:
                                    Result.Append( "[" );
                                    Result.Append( Normalize( cmbLanguageTextIdentifier.Text ) );
                                    Result.Append( Normalize( strLanguage ) );
                                    Result.Append( "]" );
                                    break;
                                case 2:
                                    Result.Append( "{" );
                                    Result.Append( Normalize( cmbLanguageTextIdentifier.Text ) );
                                    Result.Append( Normalize( strLanguage ) );
                                    Result.Append( "}" );
                                    break;
                                case 3:
                                    Result.Append( "<" );
                                    Result.Append( Normalize( cmbLanguageTextIdentifier.Text ) );
                                    Result.Append( Normalize( strLanguage ) );
                                    Result.Append( ">" );
                                    break;
                            }
                        }
                        break;
                    // A level URL ends in the custom or plain level name. It never carries a
                    // bracketed id or a language suffix.
                    case SeoSettings.ExampleUrlType.Level:
                        if( cbPreferCustomNames.Checked )
                            Result.Append( Normalize( strCustomLevel ) );
                        else
                            Result.Append( Normalize( strLevel ) );
                        break;
                }
                // The extension is added only when the text is not empty and enabled for this URL
                // type. Because && binds tighter than ||, the test reads as (product and products
                // enabled) or (level and levels enabled).
                if( !String.IsNullOrEmpty( tbExtension.Text ) )
                {
                    if( UrlType == SeoSettings.ExampleUrlType.Product && cbExtensionForProducts.Checked || UrlType == SeoSettings.ExampleUrlType.Level && cbExtensionForLevels.Checked )
                    {
                        Result.Append( "." );
                        Result.Append( Normalize( tbExtension.Text ) );
                    }
                }
                // Language format 4 adds the language as a segment after the extension.
                if( cmbLanguageInFriendlyURL.SelectedIndex != 0 && rbLanguageFormat4.Checked )
                {
                    Result.Append( "/" );
                    Result.Append( Normalize( strLanguage ) );
                }
                // With levels as directories, the level URL gets a trailing "/". This comes after
                // any extension, so the result can end in ".html/".
                if( UrlType == SeoSettings.ExampleUrlType.Level && cbLevelsAsDirectories.Checked )
                    Result.Append( "/" );

                // Product format 2 puts the catalogue number into a query parameter instead of the
                // path, and marks the query string as started.
                if( UrlType == SeoSettings.ExampleUrlType.Product && rbProductFormat2.Checked )
                {
                    Result.Append( "?" );
                    Result.Append( Normalize( cmbProductIDInQueryStringParamName.Text ) );
                    Result.Append( "=" );
                    Result.Append( strCatalogueNumber );
                    bURL = true;
                }
                // Language format 5 adds a language query parameter, joined with "&" when the
                // product parameter already opened the query.
                if( cmbLanguageInFriendlyURL.SelectedIndex != 0 && rbLanguageFormat5.Checked )
                {
                    if( bURL )
                        Result.Append( "&" );
                    else
                        Result.Append( "?" );
                    Result.Append( Normalize( cmbLanguageInQueryStringParamName.Text ) );
                    Result.Append( "=" );
                    Result.Append( Normalize( strLanguage ) );
                    bURL = true;
                }
            }
            else
            {
                // With friendly URLs off, the sample falls back to the fixed shop.aspx action
                // URLs, with normalized sample ids.
                switch( UrlType )
                {
                    case SeoSettings.ExampleUrlType.Level:
                        Result.Append( "scripts/shop.aspx?action=DoChangeLevel&Level=" + Normalize( strLevelID ) );
                        break;
                    case SeoSettings.ExampleUrlType.Product:
                        Result.Append( "scripts/shop.aspx?action=DoViewProductDetail&ProductID=" + Normalize( strProductID ) );
                        break;
                }
            }
            return Result.ToString();
        }
    }
}

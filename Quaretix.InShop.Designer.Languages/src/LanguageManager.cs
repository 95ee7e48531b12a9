using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Languages
{
    /// <summary>
    /// Spravce jazykovych mutaci: nacte jazykove balicky (DLL s tridou implementujici IInShopLanguage)
    /// z adresare jazyku, vybere jeden z nich a poskytuje jeho texty aplikaci a modulum.
    /// Chybejici text (nebo chybejici tabulka) vraci prazdny retezec, aby volajici mohl pouzit
    /// svuj vlastni vychozi (cesky) text.
    /// </summary>
    public class LanguageManager
    {
        private const string DefaultTable = "Normal";

        private string _languageDirectory;
        private readonly List<IInShopLanguage> _languages = new List<IInShopLanguage>();
        private IInShopLanguage _selectedLanguage;

        #region Properties

        /// <summary>
        /// Adresar, ve kterem LoadLanguages hleda jazykove balicky (*.dll).
        /// </summary>
        public string LanguageDirectory
        {
            get
            {
                return _languageDirectory;
            }
            set
            {
                _languageDirectory = value;
            }
        }

        /// <summary>
        /// Aktualne vybrany jazyk; null, dokud SelectLanguage neuspeje.
        /// </summary>
        public IInShopLanguage SelectedLanguage
        {
            get
            {
                return _selectedLanguage;
            }
        }

        #endregion

        #region Loading and selecting

        /// <summary>
        /// Nacte vsechny jazykove balicky z LanguageDirectory. Z kazde knihovny se vezmou vsechny verejne
        /// neabstraktni tridy implementujici IInShopLanguage.
        /// </summary>
        public void LoadLanguages()
        {
            _languages.Clear();
            if (string.IsNullOrEmpty(_languageDirectory) || !Directory.Exists(_languageDirectory))
                return;

            string[] files = Directory.GetFiles(_languageDirectory, "*.dll");
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);
            foreach (string file in files)
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(file).GetTypes();
                }
                catch (BadImageFormatException)
                {
                    // neni .NET knihovna
                    continue;
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }

                foreach (Type t in types)
                {
                    if (t == null || !t.IsClass || t.IsAbstract || !t.IsPublic) continue;
                    if (!typeof(IInShopLanguage).IsAssignableFrom(t)) continue;

                    IInShopLanguage language = (IInShopLanguage)Activator.CreateInstance(t);
                    language.Assembly = t.Assembly;
                    _languages.Add(language);
                }
            }
        }

        /// <summary>
        /// Vybere nacteny jazyk podle kodu (napr. <c>en-US</c>) a nacte jeho textove tabulky.
        /// </summary>
        /// <returns>false, pokud jazyk s timto kodem neni nacten; vybrany jazyk se pak nemeni.</returns>
        public bool SelectLanguage(string languageCode)
        {
            if (string.IsNullOrEmpty(languageCode)) return false;

            foreach (IInShopLanguage language in _languages)
            {
                if (string.Equals(language.LanguageCode, languageCode, StringComparison.OrdinalIgnoreCase))
                {
                    language.LoadAllTables(language.Assembly);
                    _selectedLanguage = language;
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Strings

        /// <summary>
        /// Text vybraneho jazyka podle cisla.
        /// </summary>
        public string GetString(int stringID)
        {
            if (_selectedLanguage == null) return string.Empty;
            return _selectedLanguage.GetString(stringID);
        }

        /// <summary>
        /// Text podle klice z tabulky "Normal".
        /// </summary>
        public string GetString(string key)
        {
            return GetString(DefaultTable, key);
        }

        /// <summary>
        /// Text podle tabulky a klice; neexistujici tabulka nebo klic da prazdny retezec.
        /// </summary>
        public string GetString(string table, string key)
        {
            if (_selectedLanguage == null) return string.Empty;
            try
            {
                return _selectedLanguage.GetString(table, key);
            }
            catch (EUnknownTextTableException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Text pro prvek (control, formular): tabulka a predpona klice se berou z jeho atributu
        /// Localisation (jinak tabulka "Normal" a jmeno tridy), klic je "predpona.key".
        /// </summary>
        public string GetString(object owner, string key)
        {
            LocalisationAttribute attribute = getAttribute(owner.GetType());
            return GetString(getTable(attribute), getPrefix(attribute, owner.GetType()) + "." + key);
        }

        /// <summary>
        /// Popisek vlastnosti (napr. udaje v okne O aplikaci): klic je TextID jejiho atributu Localisation, jinak
        /// "Trida.Vlastnost", tabulka z atributu (jinak "Normal"); bez textu vraci jmeno vlastnosti.
        /// </summary>
        public string GetString(PropertyInfo property)
        {
            LocalisationAttribute attribute = (LocalisationAttribute)Attribute.GetCustomAttribute(property, typeof(LocalisationAttribute));
            string key = attribute != null && !string.IsNullOrEmpty(attribute.TextID) ? attribute.TextID : property.DeclaringType.Name + "." + property.Name;
            string text = GetString(getTable(attribute), key);
            return string.IsNullOrEmpty(text) ? property.Name : text;
        }

        /// <summary>
        /// Formatovani textu s variantami podle poctu, viz BaseLanguage.FormatCountString.
        /// </summary>
        public string FormatCountString(string format, params object[] parameters)
        {
            if (_selectedLanguage == null) return format;
            return _selectedLanguage.FormatCountString(format, parameters);
        }

        #endregion

        #region Localisation of controls

        /// <summary>
        /// Prelozi prvek a jeho podprvky; tabulka a predpona klicu podle atributu Localisation prvku.
        /// </summary>
        public void LocalizeControl(Control control)
        {
            LocalisationAttribute attribute = getAttribute(control.GetType());
            localize(getTable(attribute), control, getPrefix(attribute, control.GetType()));
        }

        /// <summary>
        /// Prelozi prvek a jeho podprvky z dane tabulky.
        /// </summary>
        public void LocalizeControl(string table, Control control)
        {
            localize(table, control, getPrefix(getAttribute(control.GetType()), control.GetType()));
        }

        /// <summary>
        /// Prelozi prvek a jeho podprvky z dane tabulky s danou predponou klicu.
        /// Klice jsou "predpona.Jmeno" nebo "predpona.Jmeno.Text" (popisky), "predpona.Jmeno.ToolTip"
        /// (tooltipy polozek toolbaru), "predpona.Text" (titulek prvku samotneho).
        /// </summary>
        public void LocalizeControl(string table, Control control, string prefix)
        {
            localize(table, control, prefix);
        }

        private void localize(string table, Control control, string prefix)
        {
            string text = GetString(table, prefix + ".Text");
            if (!string.IsNullOrEmpty(text)) control.Text = text;

            localizeProperties(table, control, prefix);
            localizeChildren(table, control, prefix);
        }

        private void localizeChildren(string table, Control parent, string prefix)
        {
            foreach (Control child in parent.Controls)
            {
                // prvek s vlastnim atributem Localisation se preklada sam
                if (getAttribute(child.GetType()) != null) continue;

                if (!string.IsNullOrEmpty(child.Name))
                {
                    string text = getText(table, prefix + "." + child.Name);
                    if (!string.IsNullOrEmpty(text)) child.Text = text;
                }

                ToolStrip toolStrip = child as ToolStrip;
                if (toolStrip != null)
                    localizeItems(table, toolStrip.Items, prefix);

                localizeChildren(table, child, prefix);
            }
        }

        private void localizeItems(string table, ToolStripItemCollection items, string prefix)
        {
            foreach (ToolStripItem item in items)
            {
                if (!string.IsNullOrEmpty(item.Name))
                {
                    string key = prefix + "." + item.Name;
                    string text = getText(table, key);
                    if (!string.IsNullOrEmpty(text)) item.Text = text;
                    string toolTip = GetString(table, key + ".ToolTip");
                    if (!string.IsNullOrEmpty(toolTip)) item.ToolTipText = toolTip;
                }

                ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
                if (dropDown != null && dropDown.HasDropDownItems)
                    localizeItems(table, dropDown.DropDownItems, prefix);
            }
        }

        /// <summary>
        /// Textove vlastnosti oznacene atributem Localisation: klic je TextID (jinak "predpona.JmenoVlastnosti"),
        /// tabulka je TableName atributu (jinak tabulka prvku).
        /// </summary>
        private void localizeProperties(string table, Control control, string prefix)
        {
            foreach (PropertyInfo property in control.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.PropertyType != typeof(string) || !property.CanWrite) continue;
                LocalisationAttribute attribute = (LocalisationAttribute)Attribute.GetCustomAttribute(property, typeof(LocalisationAttribute));
                if (attribute == null) continue;

                string key = string.IsNullOrEmpty(attribute.TextID) ? prefix + "." + property.Name : attribute.TextID;
                string text = GetString(string.IsNullOrEmpty(attribute.TableName) ? table : attribute.TableName, key);
                if (!string.IsNullOrEmpty(text)) property.SetValue(control, text, null);
            }
        }

        /// <summary>
        /// Text pro klic, zkousi se nejdrive klic sam, potom s koncovkou ".Text".
        /// </summary>
        private string getText(string table, string key)
        {
            string text = GetString(table, key);
            if (string.IsNullOrEmpty(text)) text = GetString(table, key + ".Text");
            return text;
        }

        private static LocalisationAttribute getAttribute(Type type)
        {
            return (LocalisationAttribute)Attribute.GetCustomAttribute(type, typeof(LocalisationAttribute), true);
        }

        private static string getTable(LocalisationAttribute attribute)
        {
            if (attribute == null || string.IsNullOrEmpty(attribute.TableName)) return DefaultTable;
            return attribute.TableName;
        }

        private static string getPrefix(LocalisationAttribute attribute, Type type)
        {
            if (attribute == null || string.IsNullOrEmpty(attribute.ControlName)) return type.Name;
            return attribute.ControlName;
        }

        #endregion
    }
}

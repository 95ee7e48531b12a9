/*
 * Reads an INI file into a case-insensitive map of sections, lets callers look up, add and change
 * sections and key values, and writes the map back to disk. Load fills the map line by line, the
 * indexer and TryGetSection read it, AddSection and TrySetValue grow it, and Save or SaveAs write
 * it out through the class's own enumerator. Path and Encoding are set only by Load, and Save
 * depends on them, so Save fails unless Load has run first. Comment lines, blank lines and the
 * original line order are not kept on save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors;

namespace Quaretix.InShop.DataConnectors
{
    /// <summary>
    /// Enumerates its sections, so a foreach over an instance yields Section objects in the
    /// dictionary's enumeration order, which is also the order SaveAs writes them in.
    /// </summary>
    public class IniFileHelper : IEnumerable<Section>
    {
        /// <summary>
        /// Every writer here stores keys lower-cased and the comparer also ignores case, so
        /// "[Main]" and "[MAIN]" land on the same entry.
        /// </summary>
        protected Dictionary<string, Section> sections = new Dictionary<string, Section>(StringComparer.CurrentCultureIgnoreCase);

        protected string _path = null;
        public string Path
        {
            get { return _path; }
            private set { _path = value; }
        }

        private Encoding _encoding = Encoding.UTF8;
        public Encoding Encoding
        {
            get { return _encoding; }
            private set { _encoding = value; }
        }

        public void Load(string path)
        {
            // Reads with Encoding.Default, while a fresh instance reports UTF8 until a Load sets
            // the property.
            Load(path, Encoding.Default);
        }

        public void Load(string path, Encoding encoding)
        {
            // Thrown before the try block, so this exception carries no IniFilePath or
            // IniFileEncoding data.
            if (!File.Exists(path)) throw new FileNotFoundException(string.Format("Soubor {0} nebyl nalezen.", path));

            try
            {
                Path = path;
                Encoding = encoding;
                // Replaces the map instead of clearing it, so a second Load drops everything read
                // or set before.
                sections = new Dictionary<string, Section>(StringComparer.CurrentCultureIgnoreCase);

                // Holds key lines seen before the first header; this section is never added to the
                // map, so those keys are not kept.
                var currentSection = new Section(string.Empty);

                foreach (string raw_line in File.ReadAllLines(path, encoding))
                {
                    string line = raw_line.Trim();

                    if (string.IsNullOrEmpty(line) || line.StartsWith(";"))
                    {
                        continue;
                    }

                    // The section is named by the whole trimmed line, brackets included, so
                    // lookups and TrySetValue must pass "[name]" to reach it.
                    if (line.StartsWith("[") && line.EndsWith("]"))
                    {
                        currentSection = new Section(line);
                        // AddSection throws on a repeated header, which ends the whole Load.
                        this.AddSection(currentSection);
                    }
                    else
                    {
                        // Splits at the first '=' only, and neither side is trimmed: "a = b=c"
                        // gives key "a " and value " b=c"; a line with no '=' gets an empty value.
                        string[] parts = line.Split(new char[] { '=' }, 2);

                        string key = parts[0];
                        string value = parts.Length == 2 ? parts[1] : string.Empty;

                        if (currentSection.ExistKey(key))
                            currentSection[key] = value;
                        else
                            currentSection.Add(key, value);
                    }
                }
            }
            catch (Exception ex)
            {
                // Adds the path and encoding to the exception's Data and rethrows it unchanged,
                // keeping its type and stack trace.
                ex.Data["IniFilePath"] = path;
                ex.Data["IniFileEncoding"] = encoding.ToString();
                throw;
            }
        }

        public Section this[string sectionName]
        {
            get
            {
                Section reqSection = null;
                try
                {
                    // A missing name raises KeyNotFoundException; the catch turns it into a plain
                    // Exception whose message names the file path and every stored key, with the
                    // original as inner exception.
                    reqSection = sections[sectionName.ToLower()];
                }
                catch (Exception ex)
                {
                    string ExcText = "SectionName: \"" + sectionName + "\" not exist in file: \"";
                    if ((this != null) && (!string.IsNullOrEmpty(this.Path)))
                    {
                        ExcText = ExcText + this.Path + "\"";
                    }
                    else
                    {
                        ExcText += "Object not exist or FileName is Empty\"";
                    }

                    ExcText += String.Format(" Sections({0}):", sections.Count);

                    if (sections.Count == 0)
                        ExcText += " Empty";
                    else {
                        foreach (var item in sections)
                        {
                            ExcText = ExcText + "\"" + item.Key.ToString() + "\"";
                        }
                    }                     
                    throw new System.Exception(ExcText, ex);
                }

                return reqSection;
            }
            // Unlike AddSection, this overwrites an existing entry without complaint, and the
            // stored key need not match the section's Name.
            set { sections[sectionName.ToLower()] = value; }
        }

        /// <summary>
        /// Returns null instead of throwing when the section is missing.
        /// </summary>
        public Section TryGetSection(string sectionName)
        {
            if (ExistSection(sectionName))
                return this[sectionName];

            return null;
        }

        public void AddSection(Section section)
        {
            // The message embeds the Section object itself, formatted through its ToString.
            if (ExistSection(section.Name))
                throw new DataConnectorException(string.Format("INI soubor {0} již obsahuje definici sekce {1}.", this.Path, section));

            sections.Add(section.Name.ToLower(), section);
        }

        public bool ExistSection(string sectionName)
        {
            return sections.ContainsKey(sectionName.ToLower());
        }

        /// <summary>
        /// Substring match against the stored lower-case keys that returns the keys, not Section
        /// objects: keys "[eet]" and "[main]" with name "EE" return only "[eet]".
        /// </summary>
        public List<string> TryFindSectionsByName(string name)
        {
            List<string> retur = new List<string>();

            foreach (var item in this.sections.Keys)
            {
                if (item.Contains(name.ToLower()))
                {
                    retur.Add(item);
                }
            }
            return retur;
        }
        // tato metoda naleze ini sekci dane hodnoty a pokud parametr existuje v ramci sekce an, tak jej zmeni
        // pokud nenajde definici sekce v dolce vytvori ji
        public void TrySetValue(string sectionName, string key, string value)
        {
            // A created section takes sectionName exactly as given, so pass the bracketed form to
            // match sections read by Load and to get brackets in the saved file.
            Section reqSection = TryGetSection(sectionName);

            if (reqSection == null)
            {
                reqSection = new Section(sectionName);
                AddSection(reqSection);
            }

            if (reqSection.ExistKey(key))
                reqSection[key] = value;
            else
                reqSection.Add(key, value);
        }

        public void Save()
        {
            // Reuses the encoding the file was loaded with.
            this.Save(this.Encoding);
        }

        public void Save(Encoding encoding)
        {
            // Path is set only by Load, so an instance that was never loaded cannot use Save.
            if (string.IsNullOrEmpty(this.Path))
                throw new Exception(ExceptionsMessages.IniFileHelperSaveExecption);

            this.SaveAs(this.Path, encoding);
        }

        public void SaveAs(string path)
        {
            // Always writes UTF8, whatever encoding Load used, and leaves Path unchanged, so a
            // later Save still targets the loaded file.
            this.SaveAs(path, Encoding.UTF8);
        }

        public void SaveAs(string path, Encoding encoding)
        {
            StringBuilder sbFileContent = new StringBuilder();
            foreach (Section section in this)
            {
                // The Name is written verbatim; sections read by Load already carry their
                // brackets.
                sbFileContent.AppendLine(section.Name);

                foreach (KeyValuePair<string, string> data in section)
                {
                    sbFileContent.AppendLine(string.Format("{0}={1}", data.Key, data.Value));
                }
            }

            // Replaces any existing file at path in a single write.
            File.WriteAllText(path, sbFileContent.ToString(), encoding);
        }

        #region IEnumerable implementation

        /// <summary>
        /// Returns an enumerator that iterates through the sections.
        /// </summary>
        /// <returns>
        /// Returns a System.IEnumerator object that can be used to iterate through the sections.
        /// </returns>
        public IEnumerator<Section> GetEnumerator()
        {
            foreach (Section section in sections.Values)
            {
                yield return section;
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the sections.
        /// </summary>
        /// <returns>
        ///  Returns a System.IEnumerator object that can be used to iterate through the
        /// sections.
        /// </returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion
    }
}

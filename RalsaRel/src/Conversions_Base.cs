/*
 * Provides the shared base for CSV import conversions. It holds the current CSV row, the import
 * context, a picture-path lookup and maps from store-card IDs to IDES. Its converter methods share
 * one signature (sourceField, targetField, value, targetType, out ignored): each returns the
 * converted value and sets ignored when the target should be skipped. SetupActualRow must run
 * before any converter that reads ActualRow. LoadStoreIDToIDES reads store.txt only while
 * StoreIDToIDES is null; it fills both ID maps and, outside Inshop3 imports, writes fileinfos.xml
 * with picture entries. IS3SelectablePropertyRef turns selectable-property rows into values
 * through the same shared row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using LumenWorks.Framework.IO.Csv;
using System.Xml.XPath;
using System.Globalization;
using System.Text.RegularExpressions;

namespace RalsaRel
{
    public abstract class Conversions_Base
    {
        /// <summary>
        /// A [ThreadStatic] field's initializer runs only on the thread that initializes the class,
        /// so on other threads the field starts as null; RandomGenerator covers that case.
        /// </summary>
        [ThreadStatic]
        protected static Random _random = new Random();

        private ZI3Context _context;
        public ZI3Context Context
        {
            get { return _context; }
            protected set { _context = value; }
        }
        private CsvReader _actualRow;
        public CsvReader ActualRow
        {
            get { return _actualRow; }
            protected set { _actualRow = value; }
        }

        private PicturesLocation _picturesLocation;
        public PicturesLocation PicturesLocation
        {
            get { return _picturesLocation; }
            protected set { _picturesLocation = value; }
        }

        /// <summary>
        /// Creates the per-thread Random the first time a thread asks for it, so no Random instance
        /// is shared between threads.
        /// </summary>
        protected static Random RandomGenerator
        {
            get
            {
                if (_random == null)
                    _random = new Random();
                return _random;
            }
        }

        /// <summary>
        /// Maps store ItemID to IDES, filled by LoadStoreIDToIDES. It stays null until loading, and
        /// CsvTransformObject.GetStoreIDES uses that null as the not-yet-loaded signal.
        /// </summary>
        private Dictionary<string, string> _storeIDToIDES;
        public Dictionary<string, string> StoreIDToIDES
        {
            get { return _storeIDToIDES; }
            protected set { _storeIDToIDES = value; }
        }
        /// <summary>
        /// Maps CatalogueNumber to IDES. When catalogue numbers repeat, the first row read keeps
        /// its IDES.
        /// </summary>
        private Dictionary<string, string> _storeCatalogueNumberToIDES;
        public Dictionary<string, string> StoreCatalogueNumberToIDES
        {
            get { return _storeCatalogueNumberToIDES; }
            protected set { _storeCatalogueNumberToIDES = value; }
        }

        protected string ActualTable;

        /// <summary>
        /// The first culture keeps the user's customized regional settings. The second has the same
        /// name but uses the default settings, because useUserOverride is false. The fixed Czech,
        /// Slovak and US cultures also ignore user overrides.
        /// </summary>
        protected CultureInfo Culture_WindowsLocaleUserOverrides = CultureInfo.CurrentCulture;
        protected CultureInfo Culture_WindowsLocale = new CultureInfo(CultureInfo.CurrentCulture.Name, false);
        protected CultureInfo Culture_Invariant = CultureInfo.InvariantCulture;
        protected CultureInfo Culture_CZ = new CultureInfo("cs-CZ", false);
        protected CultureInfo Culture_SK = new CultureInfo("sk-SK", false);
        protected CultureInfo Culture_EN = new CultureInfo("en-US", false);

        /// <summary>
        /// Splits characters into base letters and combining marks (FormD) and drops the marks.
        /// Example: "č" becomes "c" plus a combining caron, and only "c" is kept. The result is not
        /// recomposed.
        /// </summary>
        protected string RemoveDiacritics(string S)
        {
            S = S.Normalize(NormalizationForm.FormD);
            var sb = new StringBuilder();

            for (int i = 0; i < S.Length; i++)
            {
                if (CharUnicodeInfo.GetUnicodeCategory(S[i]) != UnicodeCategory.NonSpacingMark)
                    sb.Append(S[i]);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Looked up by IDESOrCustomerNumber outside Inshop3 imports when the row has a numeric
        /// CustomerNumber, so it must be filled before that path runs.
        /// </summary>
        protected Dictionary<int, string> _CustomerNumberToIDES;

        /// <summary>
        /// Column names in store.txt that LoadStoreIDToIDES checks for picture file names. A null
        /// or empty name turns that picture kind off.
        /// </summary>
        public string _PictureColumnName = "Picture";
        public string _BigPictureColumnName = "BigPicture";

        /// <summary>
        /// Building PicturesLocation here loads the picture path list once per conversion, before
        /// any row is read.
        /// </summary>
        public Conversions_Base(ZI3Context context)
        {
            Context = context;
            this.PicturesLocation = new PicturesLocation(context.ImportFromInshop3, context.SourceDataDir, context.CSVImportPictureFile);
        }

        /// <summary>
        /// Matches header names without regard to case by lowering both sides. It scans the whole
        /// header list on each call.
        /// </summary>
        protected virtual bool HeaderExists(string HeaderName, CsvReader Reader)
        {
            HeaderName = HeaderName.ToLower();
            foreach (string s in Reader.GetFieldHeaders())
                if (s.ToLower() == HeaderName) return true;
            return false;
        }

        /// <summary>
        /// Reads the value of the column from the current row, if the column exists. Returns empty string otherwise.
        /// </summary>
        /// <param name="ColumnName">The column name.</param>
        /// <returns></returns>
        protected string SafeReadStringValue(string ColumnName)
        {
            // Needs ActualRow to be set first, because both the header check and the read use the
            // current row.
            if (HeaderExists(ColumnName, this.ActualRow)) return this.ActualRow[ColumnName].ToString();
            else return "";
        }

        /// <summary>
        /// Reports whether the first non-empty line's first ';'-separated field is wrapped in
        /// double quotes. Example: "Name";"Price" gives true, Name;Price gives false. An empty
        /// file, or any error while reading (such as a missing file), leaves the default of true.
        /// </summary>
        protected bool IsQuoteEnclosedCSV(string FileName)
        {
            bool Result = true;
            try
            {
                string FirstLine;
                using (StreamReader sr = new StreamReader(FileName))
                {
                    FirstLine = sr.ReadLine();
                    // Skips blank lines. The loop ends at the first non-empty line or at end of
                    // file, where ReadLine returns null.
                    while (FirstLine == string.Empty && FirstLine != null)
                        FirstLine = sr.ReadLine();
                }
                if (FirstLine != null)
                {
                    string[] Columns = FirstLine.Split(new char[] { ';' });
                    if (Columns.Length != 0)
                        Result = Columns[0].StartsWith("\"") && Columns[0].EndsWith("\"");
                }
            }
            catch { }
            return Result;
        }

        /// <summary>
        /// Sets the row that getField, SafeReadStringValue, GetCustomerNumberValue and
        /// IS3SelectablePropertyRef read from.
        /// </summary>
        public void SetupActualRow(CsvReader row)
        {
            this.ActualRow = row;
        }

        /// <summary>
        /// The base accepts every row; overrides can filter rows out.
        /// </summary>
        public virtual bool CanReadRow(CsvReader row)
        {
            return true;
        }

        /// <summary>
        /// Hook that does nothing in the base; an override can change the quote character and quote
        /// handling through the ref parameters.
        /// </summary>
        public virtual void initImportTable(string table, ref String CSVQuote, ref QuoteHandlingMethod CSVQuoteHandling)
        {
        }

        public virtual void initImportTable2(string PictureColumnName, string BigPictureColumnName)
        {
        }

        /// <summary>
        /// Used only by getDescriptionField to trim HTML values. It includes backspace along with
        /// space, CR and LF.
        /// </summary>
        static char[] DescriptionTrimChars = new char[] { ' ', '\b', '\n', '\r' };

        /// <summary>
        /// Runs the cleaning pipeline: expand a "##*" file reference, then apply ReturnSeparators,
        /// then RemoveInvalidXmlChars, then optionally replace line breaks. A null NewLine means
        /// the break style is chosen from the text: "&lt;br/&gt;\r\n" if it contains a tag,
        /// otherwise "\r\n". It never marks the value as ignored.
        /// </summary>
        internal object getDescriptionFieldInternal(string sourceField, string targetField, object value, Type targetType, bool ReplaceNewLine, string NewLine, out bool ignored)
        {
            string s = (value == null) ? null : value.ToString();
            ignored = false;

            s = ProcessMemxxxxDescription(s, NewLine);
            s = Functions.ReturnSeparators(s);
            s = Functions.RemoveInvalidXmlChars(s);

            if (ReplaceNewLine)
                s = ReplaceNewLineCharacters(s, NewLine ?? (Conversions_Base.IsHtml(s) ? "<br/>\r\n" : "\r\n"));

            return s;
        }

        /// <summary>
        /// Treats null as empty and returns text with no CR or LF unchanged. Otherwise
        /// StringReader.ReadLine splits on \r, \n or \r\n, and the lines are rejoined with NewLine.
        /// Example: "a\r\nb\nc" with "&lt;br/&gt;" gives "a&lt;br/&gt;b&lt;br/&gt;c". A trailing
        /// break is dropped, so "a\n" becomes "a".
        /// </summary>
        internal string ReplaceNewLineCharacters(string Value, string NewLine)
        {
            Value = Value ?? string.Empty;
            if (Value.IndexOfAny(new char[] { '\n', '\r' }) >= 0)
            {
                NewLine = NewLine ?? string.Empty;
                StringBuilder sb = new StringBuilder(Value.Length + 200);
                StringReader sr = new StringReader(Value);
                string s;
                bool first = true;
                do
                {
                    s = (sr.ReadLine());
                    if (s == null) break;
                    if (first) first = false;
                    else sb.Append(NewLine);
                    sb.Append(s);
                } while (true);
                return sb.ToString();
            }
            else return Value;
        }

        /// <summary>
        /// Matches any '&lt;' followed later by a '&gt;', so plain text such as "a &lt; b &gt; c"
        /// also counts as HTML.
        /// </summary>
        private static Regex _IsHtmlRegex = new Regex("<[^>]*>");

        public static bool IsHtml(string text)
        {
            return _IsHtmlRegex.IsMatch(text);
        }



        /// <summary>
        /// The base passes the value through unchanged and never ignores it.
        /// </summary>
        public virtual object getIDES(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;
            return value;
        }

        /// <summary>
        /// Reads store.txt from the source data directory in code page 1250, with a header row, ';'
        /// as delimiter and quotes ignored. Each record maps ItemID and CatalogueNumber to IDES and
        /// passes InputFields to the selectable-property generator. Picture entries go to
        /// fileinfos.xml when a writer exists. After reading, it calls GenerateCsv with two file
        /// paths in the source data directory.
        /// </summary>
        internal virtual void LoadStoreIDToIDES()
        {
            // Loading happens once. A non-null map means the work is already done.
            if (this.StoreIDToIDES != null) return;

            string ItemID;
            string IDES;
            string CatalogueNumber;

            XmlWriter FILEInfotXmlWriter = null;

            StoreIDToIDES = new Dictionary<string, string>();
            StoreCatalogueNumberToIDES = new Dictionary<string, string>();
            SelectablePropsFromStoreGenerator SelectablePropsGenerator = new SelectablePropsFromStoreGenerator();

            string StorePath = Path.Combine(Context.SourceDataDir, "store.txt");
            string PictureInfosPath = Functions.AddBackSlash(Context.SourceDataDir) + "fileinfos.xml";
            // fileinfos.xml is written only for non-Inshop3 imports. Otherwise the writer stays
            // null and all picture output below is skipped.
            if (!Context.ImportFromInshop3)
            {
                FILEInfotXmlWriter = XmlWriter.Create(PictureInfosPath);
                FILEInfotXmlWriter.WriteStartElement("FILES");
                FILEInfotXmlWriter.WriteString("\n");
            }

            var SR = new StreamReader(StorePath, Encoding.GetEncoding(1250));
            using (var reader = new CsvReader(SR, true, ';', '"', QuoteHandlingMethod.IgnoreQuotes, '\\', '#', true))
            {

                // A picture kind is exported only if its column name is set and present in the
                // header. When neither is, ArePictures is switched off, even if a picture list
                // file exists.
                bool NeedsPicture = !string.IsNullOrEmpty(_PictureColumnName) && this.HeaderExists(_PictureColumnName, reader);
                bool NeedsBigPicture = !string.IsNullOrEmpty(_BigPictureColumnName) && this.HeaderExists(_BigPictureColumnName, reader);
                if (NeedsPicture == false && NeedsBigPicture == false)
                    this.PicturesLocation.ArePictures = false;

                try
                {
                    // Each record must fit on one physical line; quoted fields cannot span lines.
                    reader.SupportsMultiline = false;

                    while (reader.ReadNextRecord())
                    {
                        ItemID = reader["ItemID"].ToString();
                        IDES = reader["IDES"].ToString();
                        CatalogueNumber = reader["CatalogueNumber"].ToString();

                        // Example: ItemID "123" with an empty IDES maps "123" to "123".
                        if (string.IsNullOrEmpty(IDES)) IDES = ItemID;

                        // Dictionary.Add throws on a repeated ItemID, which stops the load. The
                        // finally block still closes the XML writer.
                        StoreIDToIDES.Add(ItemID, IDES);

                        if (StoreCatalogueNumberToIDES.ContainsKey(CatalogueNumber) == false)
                            StoreCatalogueNumberToIDES.Add(CatalogueNumber, IDES);

                        try
                        {
                            // Any exception from a row's InputFields is swallowed so that loading
                            // goes on.
                            SelectablePropsGenerator.AddRelation(ItemID, reader["InputFields"]);
                        }
                        catch { }

                        //check if FILEInfot nodes are to export
                        if (this.PicturesLocation.ArePictures && FILEInfotXmlWriter != null)
                        {
                            string Picture = NeedsPicture ? Functions.ReturnSeparators(reader[_PictureColumnName].ToString()) : string.Empty;
                            string BigPicture = NeedsBigPicture ? Functions.ReturnSeparators(reader[_BigPictureColumnName].ToString()) : string.Empty;

                            // export fileinfots for those store cards that really have pictures
                            if (IDES != "")
                            {
                                //export big picture
                                if (BigPicture != string.Empty)
                                {
                                    // PicturesLocation is keyed by bare file name, so a name is
                                    // resolved to its full listed path. Example: store value
                                    // "a.jpg" with list entry "C:\img\a.jpg" writes that full
                                    // path. Unlisted or empty results fall back to the store
                                    // value.
                                    string PicturePathValue = (PicturesLocation != null && PicturesLocation[BigPicture] != null) ? PicturesLocation[BigPicture].ToString() : BigPicture;
                                    if (PicturePathValue == "" || PicturePathValue == null) PicturePathValue = BigPicture;
                                    FILEInfotXmlWriter.WriteStartElement("FILE");
                                    FILEInfotXmlWriter.WriteString("\n");
                                    FILEInfotXmlWriter.WriteElementString("Path", PicturePathValue);
                                    FILEInfotXmlWriter.WriteString("\n");
                                    FILEInfotXmlWriter.WriteElementString("ExternalID", IDES);
                                    FILEInfotXmlWriter.WriteString("\n");
                                    FILEInfotXmlWriter.WriteElementString("ISObjectType", "4");
                                    FILEInfotXmlWriter.WriteString("\n");
                                    FILEInfotXmlWriter.WriteElementString("Property", "Pictures");
                                    FILEInfotXmlWriter.WriteString("\n");
                                    FILEInfotXmlWriter.WriteEndElement();
                                    FILEInfotXmlWriter.WriteString("\n");
                                    FILEInfotXmlWriter.Flush();
                                }

                                //export thumbnail picture
                                if (Picture != "")
                                {
                                    // Built the same way as the big-picture entry, but with
                                    // Property "Thumbs" instead of "Pictures".
                                    FILEInfotXmlWriter.WriteStartElement("FILE");
                                    FILEInfotXmlWriter.WriteString("\n");
                                    string PicturePathValue = (PicturesLocation != null && PicturesLocation[Picture] != null) ? PicturesLocation[Picture].ToString() : "";
                                    if (PicturePathValue == "") PicturePathValue = Picture;
                                    FILEInfotXmlWriter.WriteElementString("Path", PicturePathValue);
                                    FILEInfotXmlWriter.WriteString("\n");
                                    FILEInfotXmlWriter.WriteElementString("ExternalID", IDES);
                                    FILEInfotXmlWriter.WriteString("\n");
                                    FILEInfotXmlWriter.WriteElementString("ISObjectType", "4");
                                    FILEInfotXmlWriter.WriteString("\n");
                                    FILEInfotXmlWriter.WriteElementString("Property", "Thumbs");
                                    FILEInfotXmlWriter.WriteString("\n");
                                    FILEInfotXmlWriter.WriteEndElement();
                                    FILEInfotXmlWriter.WriteString("\n");
                                    FILEInfotXmlWriter.Flush();
                                }
                                // Adds a blank line after the entries of each card that had a
                                // picture.
                                if (BigPicture != "" || Picture != "")
                                {
                                    FILEInfotXmlWriter.WriteString("\n");
                                    FILEInfotXmlWriter.Flush();
                                }
                            }
                        }
                    }
                    SR.Close();

                    // Closes the FILES root that was opened when the writer was created.
                    if (FILEInfotXmlWriter != null)
                    {
                        FILEInfotXmlWriter.WriteEndElement();
                        FILEInfotXmlWriter.Flush();
                    }
                }
                finally
                {
                    if (FILEInfotXmlWriter != null) FILEInfotXmlWriter.Close();
                }
            }

            // Runs after every store row has passed its InputFields to the generator.
            SelectablePropsGenerator.GenerateCsv(Path.Combine(Context.SourceDataDir, "SelectablePropsFromStore.generate.csv"), Path.Combine(Context.SourceDataDir, "InputFields.txt"));
        }

        /// <summary>
        /// Ignores value and reads the sourceField column from the current row again.
        /// </summary>
        public virtual object getField(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;
            return ActualRow[sourceField];
        }

        /// <summary>
        /// Passing null as NewLine lets the pipeline pick HTML or text breaks from the content.
        /// </summary>
        public object getStringField(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            return getDescriptionFieldInternal(sourceField, targetField, value, targetType, true, null, out ignored);
        }

        public object getDescriptionFieldAsText(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            return getDescriptionFieldInternal(sourceField, targetField, value, targetType, true, "\r\n", out ignored);
        }

        /// <summary>
        /// Inshop3 imports get a bare "&lt;br/&gt;"; other imports also keep CRLF after each
        /// "&lt;br/&gt;".
        /// </summary>
        public object getDescriptionFieldAsHtml(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            if (Context.ImportFromInshop3) return getDescriptionFieldInternal(sourceField, targetField, value, targetType, true, "<br/>", out ignored);
            else return getDescriptionFieldInternal(sourceField, targetField, value, targetType, true, "<br/>\r\n", out ignored);
        }

        /// <summary>
        /// Outside Inshop3 imports, the value is handled by kind. Empty or non-string values (the
        /// as-cast gives null) are returned as they are. HTML that already has &lt;br, &lt;/p&gt;
        /// or &lt;/div&gt; has raw CR and LF removed and is not given new breaks. Other HTML gets
        /// "&lt;br/&gt;\r\n". Plain text gets "\r\n". Example: "&lt;b&gt;A&lt;/b&gt;\nB" has none
        /// of those tags, so it becomes "&lt;b&gt;A&lt;/b&gt;&lt;br/&gt;\r\nB".
        /// </summary>
        public object getDescriptionField(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            if (Context.ImportFromInshop3) return getDescriptionFieldInternal(sourceField, targetField, value, targetType, true, "<br/>", out ignored);
            else
            {
                string sValue = value as string;
                if (string.IsNullOrEmpty(sValue))
                {
                    ignored = false;
                    return sValue;
                }
                else if (Conversions_Base.IsHtml(sValue))
                {
                    sValue = sValue.Trim(DescriptionTrimChars);
                    if (sValue.ToLower().Contains("<br") || sValue.ToLower().Contains("</p>") || sValue.ToLower().Contains("</div>"))
                        return getDescriptionFieldInternal(sourceField, targetField, sValue.Replace("\n", string.Empty).Replace("\r", string.Empty), targetType, false, null, out ignored);
                    else
                        return getDescriptionFieldInternal(sourceField, targetField, sValue, targetType, true, "<br/>\r\n", out ignored);
                }
                else return getDescriptionFieldInternal(sourceField, targetField, value, targetType, true, "\r\n", out ignored);
            }
        }

        /// <summary>
        /// A value starting with "##*" names a file relative to the source data directory. Example:
        /// "##* desc1.txt" loads SourceDataDir\desc1.txt. If the name is empty or the file is
        /// missing, the original value, prefix included, is returned. Loaded text goes through
        /// ReturnSeparatorsMem with NewLine, or with a break style chosen from the text.
        /// </summary>
        internal string ProcessMemxxxxDescription(string Value, string NewLine)
        {
            if (!string.IsNullOrEmpty(Value))
            {
                if (Value.StartsWith("##*"))
                {
                    string filename = Value.Substring(3).Trim();
                    if (!string.IsNullOrEmpty(filename))
                    {
                        string fullpath = Functions.AddBackSlash(Context.SourceDataDir) + filename;
                        if (File.Exists(fullpath))
                        {
                            string text = Functions.LoadTextFile(fullpath);
                            text = Functions.ReturnSeparatorsMem(text, NewLine ?? (Conversions_Base.IsHtml(text) ? "<br/>\r\n" : "\r\n"));
                            text = Functions.ReturnSeparators(text);
                            return Functions.RemoveInvalidXmlChars(text);
                        }
                    }
                }
            }
            return Value;
        }

        /// <summary>
        /// Null or empty values return int.MinValue with ignored set to true. Otherwise the result
        /// comes from getField, which reads the row column rather than value.
        /// </summary>
        public object getIgnoredIfEmpty(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            if (value == null || string.IsNullOrEmpty(value.ToString()))
            {
                ignored = true;
                return int.MinValue;
            }
            else
            {
                return getField(sourceField, targetField, value, targetType, out ignored);
            }
        }

        /// <summary>
        /// In Inshop3 imports, the CustomerNumber column wins, then the IDES value, then a new
        /// GUID. In other imports, a numeric CustomerNumber is looked up in _CustomerNumberToIDES.
        /// An empty, non-numeric or unmapped number falls back to the IDES value, which can be
        /// null. Example: " 42 " trims to 42, and its mapped IDES is returned.
        /// </summary>
        protected string IDESOrCustomerNumber(object IDESValue, bool ImportFromInshop3)
        {
            string IDESString = null;
            if (IDESValue != null) IDESString = IDESValue.ToString();
            if (ImportFromInshop3)
            {
                string CustomerNumberString = GetCustomerNumberValue();
                if (!string.IsNullOrEmpty(CustomerNumberString))
                    return CustomerNumberString;
                else
                {
                    string _IDES = IDESString;
                    // Each call makes a new GUID, so repeated calls for the same row give
                    // different values.
                    if (string.IsNullOrEmpty(_IDES)) _IDES = Guid.NewGuid().ToString();
                    return _IDES;
                }
            }
            else
            {
                string CustomerNumberString = GetCustomerNumberValue();
                String _IDES;
                if (string.IsNullOrEmpty(CustomerNumberString))
                {
                    _IDES = IDESString;
                }
                else
                {
                    int CustomerNumber;
                    if (int.TryParse(CustomerNumberString.Trim(), out CustomerNumber))
                    {
                        if (this._CustomerNumberToIDES.TryGetValue(CustomerNumber, out _IDES))
                        {
                        }
                        else
                        {
                            _IDES = IDESString;
                        }
                    }
                    else
                    {
                        _IDES = IDESString;
                    }
                }

                return _IDES;
            }
        }

        /// <summary>
        /// Reads the CustomerNumber column of the current row through Functions.GetColumnValue.
        /// </summary>
        protected string GetCustomerNumberValue()
        {
            return Functions.GetColumnValue(ActualRow, "CustomerNumber");
        }
    }

    /// <summary>
    /// Converters for selectable-property rows. They read columns from the shared conversion's
    /// current row, not from value.
    /// </summary>
    public class IS3SelectablePropertyRef : CsvTransformObject
    {
        public IS3SelectablePropertyRef(Conversions_Base conversion) : base(conversion) { }

        public string GetPossibleValues(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;
            // Turns a pipe-separated list into a semicolon-separated one. Example: "S|M|L" becomes
            // "S;M;L".
            return Conversion.ActualRow["ComboValues"].Replace("|", ";");
        }
        public string GetParamValue(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;
            string ViewType = Conversion.ActualRow["ViewType"];
            // A "check" property maps DefaultOn "1" to "True" and anything else to "False"; a
            // "textbox" property returns SelectedValue.
            if (ViewType == "check") return Conversion.ActualRow["DefaultOn"] == "1" ? bool.TrueString : bool.FalseString;
            else if (ViewType == "textbox") return Conversion.ActualRow["SelectedValue"];
            {
                // Reached for every other ViewType, because both branches above return.
                ignored = true;
                return string.Empty;
            }
        }
        /// <summary>
        /// Check and textbox properties, and rows with no SelectedValue, are ignored. Others get
        /// "DefName_SelectedValue" in lower case. Example: "Color" and "Red" give "color_red".
        /// </summary>
        public string GetDefaultPropertyTextValue(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;
            string ViewType = Conversion.ActualRow["ViewType"];
            if (ViewType == "check" || ViewType == "textbox")
            {
                ignored = true;
                return string.Empty;
            }
            else
            {
                string selectedValue = Conversion.ActualRow["SelectedValue"];
                if (string.IsNullOrEmpty(selectedValue))
                {
                    ignored = true;
                    return string.Empty;
                }
                else return string.Format("{0}_{1}", Conversion.ActualRow["DefName"], selectedValue).ToLower();
            }
        }

    }
}

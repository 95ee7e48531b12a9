/*
 * Holds watermark settings for four picture sizes (full, middle, thumbnail and small) plus a few
 * flags from the BASIC sub-section, all stored under the WATERMARKING global settings section.
 * They can be loaded in two ways: from the business layer's section objects, or straight from the
 * database through SQL. Both load paths build the same inheritance chain. Full values seed middle
 * and thumbnail, thumbnail values seed small, and each sub-section then overrides only the keys it
 * holds. Stored strings become typed values through as* helpers, which fall back to the current
 * value when a value is missing or fails to parse. Save writes every sub-section back through the
 * business layer, turning colours and enums into strings that the same helpers read back.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using System.Data.SqlClient;
using System.Data;
using System.Drawing;
using System.Globalization;

namespace Quaretix.InShop.Modules.Watermarking
{    
    /// <summary>
    /// Keeps one mutable WatermarkSetting per picture size. The Load overloads fill these objects
    /// in place, so any object handed in through a setter beforehand is the one that gets filled.
    /// </summary>
    public class AllWatermarkingSettings
    {
        /// <summary>
        /// Each of these four objects is created in the constructor, so none of them is null unless
        /// a setter replaces it with null.
        /// </summary>
        WatermarkSetting _thumbSetting;  
        WatermarkSetting _middlePictureSetting;             
        WatermarkSetting _fullSetting;
        WatermarkSetting _smallSetting;         
        /// <summary>
        /// Master switch; it has no public setter and changes only in the Load paths or in Save
        /// when autoSetEnabled is true.
        /// </summary>
        bool _Enabled = false;        
        /// <summary>
        /// Used when the BASIC sub-section has no SmallPictureWidth value or that value fails to
        /// parse.
        /// </summary>
        int _smallPictureWidth = 150;
        bool _useSmallSetting = true;
        /// <summary>
        /// Reports whether stored settings were found. The business-layer Load sets it true when
        /// the WATERMARKING section exists. The database Load sets it true when BASIC holds at
        /// least one value. Load(GlobalSettSection) on its own leaves it untouched.
        /// </summary>
        bool _isLoaded = false;
        /// <summary>
        /// Stays DateTime.MinValue until the database Load path reads the section's change time,
        /// and also when that read finds nothing or fails.
        /// </summary>
        DateTime _dateChangedOn = DateTime.MinValue;

        public AllWatermarkingSettings()
        {
            // Full and middle keep whatever WatermarkSetting's constructor sets. Only thumb and
            // small get the size-specific defaults below.
            _thumbSetting = new WatermarkSetting();            
            _middlePictureSetting = new WatermarkSetting();
            _fullSetting = new WatermarkSetting();                                             
            _smallSetting = new WatermarkSetting();            
            _thumbSetting.setDefaultsThumb();
            _smallSetting.setDefaultsSmall();
            _isLoaded = false;
        }

        /// <summary>
        /// Read-only from outside; see _Enabled for the only places it changes.
        /// </summary>
        public bool Enabled
        {
            get { return _Enabled; }            
        }

        public bool IsLoaded
        {
            get { return _isLoaded; }
        }

        
        public WatermarkSetting ThumbSetting
        {
            get { return _thumbSetting; }
            set { _thumbSetting = value; }
        }

        
        public WatermarkSetting MiddlePictureSetting
        {
            get { return _middlePictureSetting; }
            set { _middlePictureSetting = value; }
        }

        /// <summary>
        /// Backed by _fullSetting, which is stored under the FULL sub-section code.
        /// </summary>
        public WatermarkSetting PictureSetting
        {
            get { return _fullSetting; }
            set { _fullSetting = value; }
        }

        /// <summary>
        /// Holds the SMALL sub-section values. Save counts it toward the auto-enabled flag only
        /// while UseSmallSetting is true.
        /// </summary>
        public WatermarkSetting SmallSetting
        {
            get { return _smallSetting; }
            set { _smallSetting = value; }
        }

        public bool UseSmallSetting
        {
            get { return _useSmallSetting; }
            set { _useSmallSetting = value; }
        }

        /// <summary>
        /// No range check is made here; any int is stored and later saved as-is.
        /// </summary>
        public int SmallPictureWidth
        {
            get { return _smallPictureWidth; }
            set { _smallPictureWidth = value; }
        }

        /// <summary>
        /// Only loadBasicSetting assigns the backing field, so after loading through BusinessCore
        /// this stays DateTime.MinValue.
        /// </summary>
        public DateTime ChangedOn
        {
            get { return _dateChangedOn; }
        }
                
        /// <summary>
        /// Load all watermarking settings
        /// </summary>
        /// <param name="core">Business layer</param>
        public void Load(BusinessCore core)
        {
            // A null section means watermarking was never saved. In that case the picture settings
            // keep their defaults and IsLoaded becomes false.
            var section = core.GetGlobalSettSection("WATERMARKING");
            // With no stored section, full and thumb Enabled take the master flag's current value.
            // That value is false on a fresh instance. Middle and small are left as they are.
            if (section == null)
            {
                //Set default
                PictureSetting.Enabled = Enabled;
                ThumbSetting.Enabled = Enabled;
                _isLoaded = false;
            }
            else
            {
                // IsLoaded is set only after the section has been read, so it stays false if
                // reading throws.
                Load(section);
                _isLoaded = true;
            }
        }

        /// <summary>
        /// Load all watermarking settings
        /// </summary>
        /// <param name="section">GlobalSettSection watermarking section</param>
        public void Load(GlobalSettSection section)
        {
            // A missing BASIC sub-section keeps the current Enabled, SmallPictureWidth and
            // UseSmallSetting values.
            var basic = section.FindSubSection("BASIC");
            if (basic != null)
            {
                // GetSettValue receives the current value as its default, and asBool falls back to
                // it again when the returned object is null or unparsable.
                _Enabled = asBool(basic.GetSettValue("Enabled", _Enabled), _Enabled);
                _smallPictureWidth = asInteger(basic.GetSettValue("SmallPictureWidth", _smallPictureWidth), _smallPictureWidth);
                _useSmallSetting = asBool(basic.GetSettValue("UseSmallSetting"), _useSmallSetting);
            }
            var sub = section.FindSubSection("FULL");
            if (sub != null)
                LoadSetting(sub, _fullSetting);

            // The copy runs even when FULL is missing. Thumb therefore always starts from what
            // _fullSetting holds at this point, and THUMB keys are then applied on top.
            _fullSetting.CopyTo(_thumbSetting);

            sub = section.FindSubSection("THUMB");
            if (sub != null)
                LoadSetting(sub, _thumbSetting);

            // Small is seeded from thumb only after thumb has its own overrides, giving the chain
            // full → thumb → small.
            _thumbSetting.CopyTo(_smallSetting);

            // Middle branches off full, not thumb, so THUMB overrides never reach it.
            _fullSetting.CopyTo(_middlePictureSetting);
            sub = section.FindSubSection("MIDDLEPICTURE");
            if (sub != null)
                LoadSetting(sub, _middlePictureSetting);

            //zde jsou odlisnosti potřeba
            sub = section.FindSubSection("SMALL");
            // SMALL keys are applied last, so they win over anything inherited from thumb and
            // full.
            if (sub != null)
            {
                LoadSetting(sub, _smallSetting);
            }
        }

        /// <summary>
        /// Save all watermarking settings
        /// </summary>
        /// <param name="core">Business layer</param>
        /// <param name="autoSetEnabled">Automatically set enabled to true if any of settings is enabled</param>
        public void Save(BusinessCore core, bool autoSetEnabled)
        {
            // When the section is missing, a new one is created and given the WATERMARKING code so
            // that later loads can find it.
            var section = core.GetGlobalSettSection("WATERMARKING");
            if (section == null)
            {
                section = core.CreateGlobalSettSection();
                section.SectionCode = "WATERMARKING";
            }
            // Called before any sub-section is found, added or changed; Save at the end persists
            // what was staged after this point.
            section.PrepareForUpdate();

            var basic = section.FindSubSection("BASIC");
            if (basic == null)
            {
                basic = section.AddNewSubSection();
                basic.SubSectionCode = "BASIC";
            }
            if (basic != null)
            {
                // Example: full off, thumb off, small on. With UseSmallSetting true the result is
                // true; with it false the result is false. The middle setting is not part of this
                // test.
                if (autoSetEnabled)
                    _Enabled = _fullSetting.Enabled || _thumbSetting.Enabled || (_useSmallSetting && _smallSetting.Enabled);
                // Values are passed as typed objects (bool, int). The load side accepts them
                // either as the same type or as their string form.
                basic.SettGlobalValue("Enabled", _Enabled, true);
                basic.SettGlobalValue("SmallPictureWidth", _smallPictureWidth, true);
                basic.SettGlobalValue("UseSmallSetting", _useSmallSetting, true);
            }


            // Every sub-section follows the same find-or-add step, so a first save creates FULL,
            // THUMB, MIDDLEPICTURE and SMALL under the section.
            var sub = section.FindSubSection("FULL");
            if (sub == null)
            {
                sub = section.AddNewSubSection();
                sub.SubSectionCode = "FULL";
            }
            SaveSetting(sub, _fullSetting);

            sub = section.FindSubSection("THUMB");
            if (sub == null)
            {
                sub = section.AddNewSubSection();
                sub.SubSectionCode = "THUMB";
            }
            SaveSetting(sub, _thumbSetting);

            sub = section.FindSubSection("MIDDLEPICTURE");
            if (sub == null)
            {
                sub = section.AddNewSubSection();
                sub.SubSectionCode = "MIDDLEPICTURE";
            }
            SaveSetting(sub, _thumbSetting);

            sub = section.FindSubSection("SMALL");
            if (sub == null)
            {
                sub = section.AddNewSubSection();
                sub.SubSectionCode = "SMALL";
            }
            SaveSetting(sub, _smallSetting);

            // Persists the staged section in one call; none of the changes above are stored until
            // it runs.
            section.Save();
        }        

        /// <summary>
        /// Load watermarking settings for all image sizes from database
        /// </summary>
        /// <param name="dbEngine">Database connection</param>
        public void Load(DBEngine dbEngine)
        {

            // IsLoaded depends only on BASIC having rows. The picture sub-sections below are read
            // whether or not that is so.
            _isLoaded = loadBasicSetting(dbEngine);

            //take full watermarking settings and than override by specified values
            loadSetting(dbEngine, "FULL", _fullSetting);

            //Set defaults is inherited from the _fullSetting            
            _fullSetting.CopyTo(_middlePictureSetting);
            // Each loadSetting call with zero matching rows leaves its setting unchanged, so a
            // missing sub-section simply keeps the inherited values.
            loadSetting(dbEngine, "MIDDLEPICTURE", _middlePictureSetting);

            //Set defaults is inherited from the _fullSetting
            _fullSetting.CopyTo(_thumbSetting);
            loadSetting(dbEngine, "THUMB", _thumbSetting);

            // Small is seeded from thumb after THUMB overrides, matching the chain in
            // Load(GlobalSettSection).
            _thumbSetting.CopyTo(_smallSetting);
            loadSetting(dbEngine, "SMALL", _smallSetting);
        }

        private bool loadBasicSetting(DBEngine dbEngine)
        {
            Dictionary<string, object> parameters;
            // The reader is fully drained into a dictionary and disposed before loadChangedOn runs
            // its own query.
            using (SqlDataReader reader = readSubsection(dbEngine, "BASIC"))
                parameters = loadSettingParams(reader);
            foreach (string name in parameters.Keys)
            {
                object value = parameters[name];
                // Keys are matched case-insensitively here, while the dictionary itself uses
                // case-sensitive keys. Names differing only by case are stored separately but land
                // in the same case. Unknown keys are ignored.
                switch (name.ToUpper())
                {
                    case "USESMALLSETTING":
                        _useSmallSetting = asBool(value, _useSmallSetting);
                        break;
                    case "SMALLPICTUREWIDTH":
                        _smallPictureWidth = asInteger(value, _smallPictureWidth);
                        break;
                    case "ENABLED":
                        _Enabled = asBool(value, _Enabled);
                        break;
                }


            }
            // The change time is read even when BASIC is empty, so a section with no basic values
            // can still report a date.
            _dateChangedOn = loadChangedOn(dbEngine);
            // Example: a BASIC sub-section with no value rows returns false even if FULL or THUMB
            // hold values.
            return (parameters.Count > 0);
        }

        private DateTime loadChangedOn(DBEngine dbEngine)
        {
            try
            {
                // Reads the change time of the WATERMARKING section's owning object, skipping rows
                // flagged as deleted.
                string query = "Select " +
                            "ISObject.datChangedOn " +
                            "from GlobalSettSection INNER JOIN ISObject ON " +
                            "ISObject.intIDISObject = GlobalSettSection.intIDISObject where " +
                            "ISObject.bitIsDeleted=0 and " +
                            "GlobalSettSection.strSectionCode= 'WATERMARKING'";
                using (SqlDataReader reader = dbEngine.ExecuteReader(CommandType.Text, query))
                {
                    // Only the first row is used; no row falls through to DateTime.MinValue.
                    if (reader.Read())
                    {
                        return reader.GetDateTime(0);
                    }
                }
            }
            catch
            {
                //No Record of Watermarking Setting has been created before.
            }
            // Reached when there is no row and also after any exception, including a DBNull change
            // time that makes GetDateTime throw.
            return DateTime.MinValue;
        }


        private void loadSetting(DBEngine dbEngine, string subsection, WatermarkSetting setting)
        {
            // The reader is disposed after its rows are applied, whether or not SetAttribute
            // throws.
            using (SqlDataReader reader = readSubsection(dbEngine, subsection))
            {
                Dictionary<string, object> parameters = loadSettingParams(reader);
                loadSetting(parameters, setting);
            }
        }

        private SqlDataReader readSubsection(DBEngine dbEngine, string subsectionCode)
        {

            // Column order (key, value, default value) is what loadSettingParams reads by index 0,
            // 1 and 2. Changing the SELECT order breaks that mapping.
            string query =
            @"
                /*Hodnoty z GlobalSettings*/
                    SELECT
    	                GlobalSettValue.strKeyName COLLATE Czech_CI_AS,
	                    GlobalSettValue.strValue COLLATE Czech_CI_AS,
	                    GlobalSettValue.strDefaultValue COLLATE Czech_CI_AS
                    FROM
    	                GlobalSettSection
                    INNER JOIN
    	                GlobalSettSubSection
                    ON
    	                GlobalSettSection.strSectionCode = 'WATERMARKING'
	                    AND 
	                    GlobalSettSubSection.strSubSectionCode = @subsectionCode
	                    AND
	                    GlobalSettSection.intIDGlobalSettSection = GlobalSettSubSection.intIDGlobalSettSection
                    INNER JOIN
    	                GlobalSettValue
                    ON
    	                GlobalSettSubSection.intIDGlobalSettSubSection = GlobalSettValue.intIDGlobalSettSubSection";

            // The sub-section code goes in as a parameter, while the section code is fixed in the
            // query text.
            SqlParameter parameter = new SqlParameter("subsectionCode", subsectionCode);
            // Returns an open reader. The caller owns it and must dispose it, as both callers do
            // with using.
            var reader = dbEngine.ExecuteReader(CommandType.Text, query, new SqlParameter[] { parameter });
            return reader;
        }

        private Dictionary<string, object> loadSettingParams(SqlDataReader reader)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            //Datareader a property WatermarkSettingu jsou ve stejnych poradich atributu a pod stejnymi nazvy
            while (reader.Read())
            {
                // Rows without a key name are skipped entirely.
                if (!reader.IsDBNull(0))
                {
                    string name = reader.GetString(0);
                    string value;
                    // The stored value wins. When it is NULL, the default-value column is used,
                    // and when both are NULL the key is still added with a null value.
                    if (!reader.IsDBNull(1))
                    {
                        value = reader.GetString(1);
                    }
                    else
                        if (!reader.IsDBNull(2))
                        {
                            value = reader.GetString(2);
                        }
                        else
                            value = null;
                    // The literal text "String.Empty" stands for an empty string. Example: a
                    // stored "String.Empty" comes out as "".
                    if (value != null)
                    {
                        //Magical defaut value replacement
                        if (value == "String.Empty")
                        {
                            value = "";
                        }
                    }

                    // Dictionary.Add throws ArgumentException if a sub-section returns the same
                    // key name twice with identical case.
                    result.Add(name, value);
                }
            }
            return result;
        }

        private void loadSetting(Dictionary<string, object> parameters, WatermarkSetting setting)
        {
            // Each key is passed to SetAttribute exactly as stored, with a string or null value.
            // No as* conversion happens on this path.
            foreach (string name in parameters.Keys)
            {
                setting.SetAttribute(name, parameters[name]);
            }
        }

        /// <summary>
        /// Returns defValue for null and for any text that is neither "1", "0" nor a bool.TryParse
        /// form. Example: "yes" yields defValue, while "TRUE" yields true.
        /// </summary>
        private bool asBool(object value, bool defValue)
        {
            if (value == null) return defValue;
            if (value is bool) return (bool)value;
            // "1" and "0" are checked first because bool.TryParse accepts only words such as
            // "true" and "false".
            string s = value.ToString();
            if (s == "1")
                return true;
            if (s == "0")
                return false;
            bool res;
            if (bool.TryParse(s, out res))
                return res;
            return defValue;
        }

        private int asInteger(object value, int defValue)
        {
            if (value == null) return defValue;
            // A boxed int is returned directly. Any other type goes through its string form, so
            // "12.5" or an empty string yield defValue.
            if (value is int) return (int)value;
            int res;
            if (int.TryParse(value.ToString(), out res))
                return res;
            return defValue;
        }

        private Color asColor(object value, Color defValue)
        {
            // Null, empty text and unparsable text all return defValue. Example: a colour saved as
            // "" for Color.Empty loads back as the current colour.
            if (value == null) return defValue;
            if (value is Color) return (Color)value;
            string s = value.ToString();
            if (s == string.Empty) return defValue;
            return parseColor(s, defValue);
        }

        /// <summary>
        /// A value ending in "%" must be a whole number from 0 to 100 and is scaled to 0..255; a
        /// plain value must be 0..255.
        /// </summary>
        private static int parseInt(string value)
        {
            // Used for the r, g and b parts of rgb()/rgba(). int.TryParse here allows surrounding
            // spaces and a sign, so " 10" parses.
            if (value.EndsWith("%"))
            {
                string intS = value.Substring(0, value.Length - 1);
                int intI;
                if (int.TryParse(intS, out intI))
                {
                    if (intI < 0 || intI > 100)
                        throw new FormatException("Hodnoty RGB zadávané v procentech musí být celá čísla od 0 do 100");
                    // Example: "50%" gives 50 × 255 / 100 = 127.5, which Math.Round turns into 128
                    // because midpoints round to the even neighbour.
                    return (int)Math.Round(intI * 255d / 100d);
                }
                else
                    throw new FormatException("Hodnota " + value + " není platné celé číslo");
            }
            else
            {
                int res;
                if (int.TryParse(value, out res))
                {
                    if (res < 0 || res > 255)
                        throw new FormatException("Hodnoty RGB zadávané decimálně musí být v rozsahu 0 až 255");
                    return res;
                }
                else
                    throw new FormatException("Hodnota " + value + " není platné celé číslo");

            }
        }
        /// <summary>
        /// Returns a fraction from 0 to 1. Example: "50%" gives 0.5 and "0.25" gives 0.25. A comma
        /// decimal such as "0,5" fails because the invariant culture uses a point.
        /// </summary>
        private static double parseOpacity(string value)
        {
            if (value.EndsWith("%"))
            {
                string intS = value.Substring(0, value.Length - 1);
                int intI;
                if (int.TryParse(intS, out intI))
                {
                    if (intI < 0 || intI > 100)
                        throw new FormatException("Hodnoty opacity zadávané v procentech musí být celá čísla od 0 do 100");
                    // Only whole percentages are accepted; "12.5%" fails int.TryParse and throws.
                    return intI / 100.0;
                }
                else
                    throw new FormatException("Hodnota " + value + " není platné celé číslo");
            }
            else
            {
                double res;
                // No sign is allowed, so "-0.5" fails here instead of reaching the range check;
                // spaces around the value are ignored.
                if (double.TryParse(value, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture , out res))
                {
                    // Example: "1.5" parses but is rejected here with a FormatException.
                    if (res < 0 || res > 1)
                        throw new FormatException("Hodnoty opacity zadávané číselně musí být v rozsahu 0 až 1");
                    return res;
                }
                else
                    throw new FormatException("Hodnota " + value + " není platné číslo v rozsahu 0 až 1");

            }
        }

        /// <summary>
        /// Accepts #AARRGGBB, #RRGGBB, #RGB, rgb(r,g,b), rgba(r,g,b,a) and known colour names. On
        /// any bad input it returns defValue instead of throwing, because exceptions from parseInt
        /// and parseOpacity are caught.
        /// </summary>
        private static Color parseColor(string rawValue, Color defValue)
        {
            string message = string.Empty;
            Color color = defValue;
            if (string.IsNullOrEmpty(rawValue))
            {
                return defValue;
            }
            //RGBA hexa
            string valueA = string.Empty;
            string valueR = string.Empty;
            string valueG = string.Empty;
            string valueB = string.Empty;
            bool rgbMode = false;
            // Hex forms without an alpha part keep intA at 255, which makes them fully opaque.
            if (rawValue.StartsWith("#"))
            {
                valueA = "1";
                int intA = 255;
                string hexs = rawValue.Substring(1);
                // The eight-digit form puts alpha first. Example: "#80ff0000" gives A=128, R=255,
                // G=0, B=0, matching what getHexaARgb writes.
                if (hexs.Length == 8)
                {
                    valueA = hexs.Substring(0, 2);
                    valueR = hexs.Substring(2, 2);
                    valueG = hexs.Substring(4, 2);
                    valueB = hexs.Substring(6, 2);
                    // HexToInt returns -1 for bad digits. A two-digit hex value is never negative,
                    // so -1 cannot clash with a real value.
                    intA = HexToInt(valueA);
                }
                else if (hexs.Length == 6)
                {
                    //RGB hexa
                    valueR = hexs.Substring(0, 2);
                    valueG = hexs.Substring(2, 2);
                    valueB = hexs.Substring(4, 2);
                }
                else if (hexs.Length == 3)
                {
                    // RGB short hex, each digit doubled
                    valueR = new string(hexs[0], 2);
                    valueG = new string(hexs[1], 2);
                    valueB = new string(hexs[2], 2);
                }
                else
                {
                    message = "invalid rgb format";
                    return defValue;
                }
                // Example for the three-digit form: "#f80" expands to "ff", "88" and "00", giving
                // (255, 255, 136, 0).
                int intR = HexToInt(valueR);
                int intG = HexToInt(valueG);
                int intB = HexToInt(valueB);
                // Any single bad pair, such as "zz", rejects the whole colour.
                if (intA == -1 || intR == -1 || intG == -1 || intB == -1)
                {
                    message = "invalid rgb hexadecimal numbers";
                    return defValue;
                }
                // Color.FromArgb gets values of 0..255 here, because two hex digits cannot exceed
                // 255.
                color = Color.FromArgb(intA, intR, intG, intB);
                return color;
            }
            else
            {
                //RGB decimal
                if (rawValue.StartsWith("rgb(") && rawValue.EndsWith(")"))
                {
                    // With the rgb() form the alpha string is "1", which parseOpacity reads as
                    // 1.0, so the colour is opaque.
                    valueA = "1";
                    // Strips "rgb(" and ")". Example: "rgb(10,20,30)" has length 13, so
                    // Substring(4, 8) gives "10,20,30".
                    string join = rawValue.Substring(4, rawValue.Length - 5);
                    // Spaces after commas remain in each part; parseInt tolerates them, and
                    // parseOpacity does too because of its whitespace flags.
                    string[] rgb = join.Split(new char[] { ',' });
                    if (rgb.Length == 3)
                    {
                        valueR = rgb[0];
                        valueG = rgb[1];
                        valueB = rgb[2];
                        rgbMode = true;
                    }
                    else
                    {
                        message = "invalid rgb() format";
                        return defValue;
                    }
                }
                else if (rawValue.StartsWith("rgba(") && rawValue.EndsWith(")"))
                {
                    // "rgba(" cannot match the "rgb(" test above, because its fourth character is
                    // 'a', not '('. The order of the two tests therefore does not matter.
                    string join = rawValue.Substring(5, rawValue.Length - 6);
                    string[] rgba = join.Split(new char[] { ',' });
                    if (rgba.Length == 4)
                    {
                        valueR = rgba[0];
                        valueG = rgba[1];
                        valueB = rgba[2];
                        valueA = rgba[3];
                        rgbMode = true;
                    }
                    else
                    {
                        message = "invalid rgba() format";
                        return defValue;
                    }
                }
                // rgbMode is false both for text that matches neither prefix and for text that
                // failed neither length check. Only the first case reaches the named-colour
                // branch.
                if (rgbMode)
                {
                    // DEC
                    try
                    {

                        // parseInt and parseOpacity throw FormatException on bad or out-of-range
                        // parts, which the catch below turns into defValue.
                        int intR = parseInt(valueR);
                        int intG = parseInt(valueG);
                        int intB = parseInt(valueB);
                        int intA = 0;
                        // Example: an alpha of "0.5" gives 0.5 × 255 = 127.5, which rounds to 128.
                        double val = parseOpacity(valueA);
                        intA = (int)Math.Round(val * 255);

                        color = Color.FromArgb(intA, intR, intG, intB);
                    }
                    catch (Exception)
                    {
                        message = "invalid rgb values";
                        return defValue;
                    }
                }
                else
                {
                    // Prefixes are matched case-sensitively, so text such as "RGB(1,2,3)" ends up
                    // here and is treated as a colour name.
                    color = Color.FromName(rawValue);
                    if (!color.IsKnownColor)
                    {
                        message = "unknown color name or color format";
                        return defValue;
                    }
                    else
                        return color;
                }
                return color;
            }
        }
        /// <summary>
        /// Lower-case digit table, so written colours are lower-case hex; HexToInt reads either
        /// case back.
        /// </summary>
        static char[] hexNumbers = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f' };
        /// <summary>
        /// Splits a byte into its high and low nibble. Example: 200 gives 12 and 8, which is "c8".
        /// </summary>
        private static string IntToHex(byte value)
        {
            string res = string.Empty;
            byte n1 = (byte)(value / 16);
            byte n2 = (byte)(value % 16);
            res += hexNumbers[n1];
            res += hexNumbers[n2];
            return res;
        }

        /// <summary>
        /// Drops alpha; colorToString uses it only for fully opaque colours.
        /// </summary>
        private static string getHexaRgb(Color color)
        {
            string colStr = "#";
            colStr += IntToHex(color.R);
            colStr += IntToHex(color.G);
            colStr += IntToHex(color.B);
            return colStr;
        }

        /// <summary>
        /// Alpha comes first, in the same order parseColor reads eight-digit hex. Example: A=128
        /// and red gives "#80ff0000".
        /// </summary>
        public static string getHexaARgb(Color color)
        {
            string colStr = "#";
            colStr += IntToHex(color.A);
            colStr += IntToHex(color.R);
            colStr += IntToHex(color.G);
            colStr += IntToHex(color.B);
            return colStr;
        }

        /// <summary>
        /// Produces the strings parseColor accepts, so a saved colour loads back as the same ARGB
        /// value.
        /// </summary>
        private static string colorToString(Color value)
        {
            // Color.Empty becomes "", which asColor treats as absent, so the current default is
            // kept on load.
            if (value.Equals(Color.Empty))
                return string.Empty;
            // Color equality also compares names. A colour built with FromArgb(0, 255, 255, 255)
            // therefore does not match here and is written as "#00ffffff" instead.
            if (value.Equals(Color.Transparent))
                return "transparent";
            // Only colours that are not fully opaque need the eight-digit form. Named opaque
            // colours such as red are written as "#ff0000".
            if (value.A != 255)
            {
                return getHexaARgb(value);
            }
            return getHexaRgb(value);
        }

        private static int HexToInt(string value)
        {
            int res;
            // AllowHexSpecifier alone rejects "0x" prefixes, signs and spaces, so any of these
            // yields -1.
            if (int.TryParse(value, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out res))
                return res;
            return -1;
        }

        /// <summary>
        /// Boxed float and double values are used directly. Other values are parsed from their
        /// string form with the current culture's number format.
        /// </summary>
        private float asFloat(object value, float defValue)
        {
            if (value == null) return defValue;
            if (value is float)
            {
                return (float)value;
            }
            if (value is double)
                return (float)((double)value);
            string str = value.ToString();
            float result = defValue;
            // A failed TryParse sets result to 0, so it is reset to defValue here.
            if (!float.TryParse(str, out result))
                result = defValue;
            return result;
        }
        private string asString(object value)
        {
            return asString(value, null);
        }
        /// <summary>
        /// Unlike the enum helpers, an empty string is returned as-is rather than replaced by
        /// defValue.
        /// </summary>
        private string asString(object value, string defValue)
        {
            if (value == null)
                return defValue;
            return value.ToString();
        }
        /// <summary>
        /// Enum.TryParse here is case-sensitive and also accepts numeric text, including numbers
        /// that match no named member. The helpers below follow the same rules for their types.
        /// </summary>
        private Effect asEffect(object value, Effect defValue)
        {
            string strValue = asString(value);
            if (string.IsNullOrEmpty(strValue)) return defValue;
            Effect effect = defValue;
            if (Enum.TryParse<Effect>(strValue, out effect))
                return effect;
            return defValue;
        }
        private PositionEnum asPosition(object value, PositionEnum defValue)
        {
            string strValue = asString(value);
            if (string.IsNullOrEmpty(strValue)) return defValue;
            PositionEnum pos = defValue;
            if (Enum.TryParse<PositionEnum>(strValue, out pos))
                return pos;
            return defValue;
        }
        private OutlineTransparency asOutlineTransparency(object value, OutlineTransparency defValue)
        {
            string strValue = asString(value);
            if (string.IsNullOrEmpty(strValue)) return defValue;
            OutlineTransparency outline = defValue;
            if (Enum.TryParse<OutlineTransparency>(strValue, out outline))
                return outline;
            return defValue;
        }

        private OutlineStrength asOutlineStrength(object value, OutlineStrength defValue)
        {
            string strValue = asString(value);
            if (string.IsNullOrEmpty(strValue)) return defValue;
            OutlineStrength outline = defValue;
            if (Enum.TryParse<OutlineStrength>(strValue, out outline))
                return outline;
            return defValue;
        }

        private ShadowStrength asShadowStrength(object value, ShadowStrength defValue)
        {
            string strValue = asString(value);
            if (string.IsNullOrEmpty(strValue)) return defValue;
            ShadowStrength shadow = defValue;
            if (Enum.TryParse<ShadowStrength>(strValue, out shadow))
                return shadow;
            return defValue;
        }

        /// <summary>
        /// Each property keeps its current value when its key is missing or fails to parse. This is
        /// what lets a sub-section override only some of the values inherited through CopyTo. The
        /// key names match those written by SaveSetting, so a key added here also has to be written
        /// there.
        /// </summary>
        private void LoadSetting(GlobalSettSubSection subsection, WatermarkSetting setting)
        {
            // Some reads pass the current value to GetSettValue as a default and some do not. In
            // both cases the as* helper falls back to the same current value.
            setting.Enabled = asBool(subsection.GetSettValue("Enabled", setting.Enabled), setting.Enabled);
            setting.AdjustColorToBackground = asBool(subsection.GetSettValue("AdjustColorToBackground", setting.AdjustColorToBackground), setting.AdjustColorToBackground);
            setting.Bold = asBool(subsection.GetSettValue("Bold", setting.Bold), setting.Bold);
            setting.DropShadow = asBool(subsection.GetSettValue("DropShadow", setting.DropShadow), setting.DropShadow);
            setting.DropShadowStrength = asShadowStrength(subsection.GetSettValue("DropShadowStrength"), setting.DropShadowStrength);
            setting.TextEmbossStrength = asShadowStrength(subsection.GetSettValue("TextEmbossStrength"), setting.TextEmbossStrength);
            setting.LogoEmbossStrength = asShadowStrength(subsection.GetSettValue("LogoEmbossStrength"), setting.LogoEmbossStrength);
            setting.DropShadowWidth = asFloat(subsection.GetSettValue("DropShadowWidth", setting.DropShadowWidth), setting.DropShadowWidth);
            setting.EmbossWidth = asFloat(subsection.GetSettValue("EmbossWidth"), setting.EmbossWidth);
            setting.FontFamily = asString(subsection.GetSettValue("FontFamily"), setting.FontFamily);
            setting.LogoFileName = asString(subsection.GetSettValue("LogoFileName"), setting.LogoFileName);
            setting.LogoID = asString(subsection.GetSettValue("LogoID"), setting.LogoID);
            setting.LogoAutoSize = asBool(subsection.GetSettValue("LogoAutoSize"), setting.LogoAutoSize);
            setting.LogoEffect = asEffect(subsection.GetSettValue("LogoEffect"), setting.LogoEffect);
            setting.LogoPosition = asPosition(subsection.GetSettValue("LogoPosition"), setting.LogoPosition);
            setting.LogoRotation = asInteger(subsection.GetSettValue("LogoRotation"), setting.LogoRotation);
            setting.LogoWidth = asInteger(subsection.GetSettValue("LogoWidth"), setting.LogoWidth);
            setting.LogoWidthRel = asInteger(subsection.GetSettValue("LogoWidthRel"), setting.LogoWidthRel);
            setting.Italic = asBool(subsection.GetSettValue("Italic", setting.Italic), setting.Italic);
            setting.Margin = asInteger(subsection.GetSettValue("Margin", setting.Margin), setting.Margin);
            setting.ShadowColor = asColor(subsection.GetSettValue("ShadowColor", setting.ShadowColor), setting.ShadowColor);
            setting.ShadowTransparency = asInteger(subsection.GetSettValue("ShadowTransparency", setting.ShadowTransparency), setting.ShadowTransparency);
            setting.Text = asString(subsection.GetSettValue("Text"), setting.Text);
            setting.TextAutoSize = asBool(subsection.GetSettValue("TextAutoSize"), setting.TextAutoSize);
            setting.TextColor = asColor(subsection.GetSettValue("TextColor"), setting.TextColor);
            setting.TextEffect = asEffect(subsection.GetSettValue("TextEffect"), setting.TextEffect);


            setting.TextOutlineEnabled = asBool(subsection.GetSettValue("TextOutlineEnabled"), setting.TextOutlineEnabled);
            setting.TextOutlineStrength = asOutlineStrength(subsection.GetSettValue("TextOutlineStrength"), setting.TextOutlineStrength);
            setting.TextOutlineTransparency = asOutlineTransparency(subsection.GetSettValue("TextOutlineTransparency"), setting.TextOutlineTransparency);
            setting.TextOutlineColor = asColor(subsection.GetSettValue("TextOutlineColor"), setting.TextOutlineColor);
            setting.TextOutlineWidth = asFloat(subsection.GetSettValue("TextOutlineWidth"), setting.TextOutlineWidth);

            setting.TextPosition = asPosition(subsection.GetSettValue("TextPosition"), setting.TextPosition);
            setting.TextRotation = asInteger(subsection.GetSettValue("TextRotation"), setting.TextRotation);
            setting.TextSize = asFloat(subsection.GetSettValue("TextSize"), setting.TextSize);
            setting.TextWidthRel = asInteger(subsection.GetSettValue("TextWidthRel"), setting.TextWidthRel);
            setting.TextTransparency = asInteger(subsection.GetSettValue("TextTransparency"), setting.TextTransparency);
            setting.LogoTransparency = asInteger(subsection.GetSettValue("LogoTransparency"), setting.LogoTransparency);
            setting.UseDomainNameAsText = asBool(subsection.GetSettValue("UseDomainNameAsText"), setting.UseDomainNameAsText);
            setting.UseLogo = asBool(subsection.GetSettValue("UseLogo"), setting.UseLogo);
            setting.UseText = asBool(subsection.GetSettValue("UseText"), setting.UseText);
        }

        /// <summary>
        /// Enums are stored as their member names and colours as colorToString text, the forms that
        /// asEffect, asPosition and asColor parse back.
        /// </summary>
        private void SaveSetting(GlobalSettSubSection subsection, WatermarkSetting setting)
        {
            subsection.SettGlobalValue("Enabled", setting.Enabled, true);
            subsection.SettGlobalValue("AdjustColorToBackground", setting.AdjustColorToBackground, true);
            subsection.SettGlobalValue("Bold", setting.Bold, true);
            subsection.SettGlobalValue("DropShadow", setting.DropShadow, true);
            // ToString gives the member name for defined values, which asShadowStrength reads back
            // in LoadSetting.
            subsection.SettGlobalValue("DropShadowStrength", setting.DropShadowStrength.ToString(), true);
            subsection.SettGlobalValue("TextEmbossStrength", setting.TextEmbossStrength.ToString(), true);
            subsection.SettGlobalValue("LogoEmbossStrength", setting.LogoEmbossStrength.ToString(), true);
            subsection.SettGlobalValue("DropShadowWidth", setting.DropShadowWidth, true);
            subsection.SettGlobalValue("EmbossWidth", setting.EmbossWidth , true);
            subsection.SettGlobalValue("FontFamily", setting.FontFamily, true);
            subsection.SettGlobalValue("LogoFileName", setting.LogoFileName, true);
            subsection.SettGlobalValue("LogoID", setting.LogoID, true);
            subsection.SettGlobalValue("LogoAutoSize", setting.LogoAutoSize, true);
            subsection.SettGlobalValue("LogoEffect", setting.LogoEffect.ToString(), true);
            subsection.SettGlobalValue("LogoPosition", setting.LogoPosition.ToString(), true);
            subsection.SettGlobalValue("LogoRotation", setting.LogoRotation, true);
            subsection.SettGlobalValue("LogoWidth", setting.LogoWidth, true);
            subsection.SettGlobalValue("LogoWidthRel", setting.LogoWidthRel, true);
            subsection.SettGlobalValue("Italic", setting.Italic, true);
            subsection.SettGlobalValue("Margin", setting.Margin, true);
            // ShadowColor, TextColor and TextOutlineColor all go through colorToString;
            // Color.Empty is stored as "" and reloads as the current default.
            subsection.SettGlobalValue("ShadowColor", colorToString(setting.ShadowColor), true);
            subsection.SettGlobalValue("ShadowTransparency", setting.ShadowTransparency, true);
            subsection.SettGlobalValue("Text", setting.Text, true);
            subsection.SettGlobalValue("TextAutoSize", setting.TextAutoSize, true);
            subsection.SettGlobalValue("TextColor", colorToString(setting.TextColor), true);
            subsection.SettGlobalValue("TextEffect", setting.TextEffect.ToString(), true);
            subsection.SettGlobalValue("TextOutlineEnabled", setting.TextOutlineEnabled, true);
            subsection.SettGlobalValue("TextOutlineStrength", setting.TextOutlineStrength.ToString(), true);
            subsection.SettGlobalValue("TextOutlineColor", colorToString(setting.TextOutlineColor), true);
            subsection.SettGlobalValue("TextOutlineTransparency", setting.TextOutlineTransparency.ToString(), true);
            subsection.SettGlobalValue("TextOutlineWidth", setting.TextOutlineWidth, true);

            subsection.SettGlobalValue("TextPosition", setting.TextPosition.ToString(), true);
            subsection.SettGlobalValue("TextRotation", setting.TextRotation, true);
            subsection.SettGlobalValue("TextSize", setting.TextSize, true);
            subsection.SettGlobalValue("TextWidthRel", setting.TextWidthRel, true);
            subsection.SettGlobalValue("TextTransparency", setting.TextTransparency, true);
            subsection.SettGlobalValue("LogoTransparency", setting.LogoTransparency, true);
            subsection.SettGlobalValue("UseDomainNameAsText", setting.UseDomainNameAsText, true);
            subsection.SettGlobalValue("UseLogo", setting.UseLogo, true);
            subsection.SettGlobalValue("UseText", setting.UseText, true);
        }

    }
}

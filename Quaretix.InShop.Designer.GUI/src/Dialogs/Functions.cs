/*
 * Static helpers used across the designer, with no instances and one piece of shared state: the
 * data-folder name, which can be changed at run time. The conversion helpers turn loose values
 * into bool, int, float, decimal and date results, falling back to defaults. The integer and
 * decimal parsers route their text through AsFloatDef. The file helpers build paths under the
 * roaming application-data folder, rotate backups and copy folder trees recursively. The XML
 * helpers read, create and copy nodes by path, and setNodeValue and copyFullNode build missing
 * paths through createChildNode. byteToString detects a text encoding through getEncoding and the
 * HTML head, tag and attribute scanners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Reflection;

using System.Xml;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.GUI.Dialogs
{
  #region Functions
  
  /// <summary>
  /// Procedurální funkce
  /// </summary>
  internal static class Functions
  {
    /// <summary>
    /// Folder name relative to the roaming application-data root, read only by oldDataDir and
    /// oldDataDirName.
    /// </summary>
    private static string _oldAppDirName = "Quaretix Software s.r.o\\Quaretix inShop Multiimport";
    /// <summary>
    /// Current folder name, changeable through dataDirName; dataDir and FullDataPath read it on
    /// every call, so a change redirects both.
    /// </summary>
    private static string _appDirName = @"Quaretix Software\Quaretix inShop Multiimport";
    /// <summary>
    /// Roaming application-data root, resolved once when the class is first used and kept for the
    /// process lifetime.
    /// </summary>
    private static string _rootDataDir = Environment.GetFolderPath (Environment.SpecialFolder.ApplicationData);

    /// <summary>
    ///  Funkce třídí pole stringů podle jejich délky, kdy na počátku je pole větších délek.
    /// </summary>
    /// <param name="s1"></param>
    /// <param name="s2"></param>
    /// <returns></returns>
    private static int shorterLastComparision(string s1, string s2)
    {
      // Comparison for List.Sort that puts longer strings first: lengths 5 and 3 give -1, so the
      // 5-character string comes first. Equal lengths give 0, and since List.Sort is not stable,
      // strings of equal length may end up in any order.
      if (s1.Length == s2.Length) return 0;
      else if (s1.Length > s2.Length) return -1;
      else return 1;
    }
    
    /// <summary> AddBack<c>Slash</c> - Metoda zkotroluje zda je předaný řetězec ve tvaru
    /// cesty k adresáři, pokud ne připoji k němu '\'</summary>
    /// <param name="Path">Cesta k adresáři nebo adresář</param>
    /// <returns>výstupní hodnota řetězec</returns>
    /// <example>AddBackSlash("c:\\windows") nebo AddBackSlash("c:\\windows\\")</example>
    /// níže vrací "c:\windows\"
    public static string AddBackSlash(string Path)
    {
      // An empty string is returned unchanged rather than becoming a lone backslash. A null path
      // passes the first test and then throws on EndsWith.
      if (Path != "" && !Path.EndsWith("\\")) { return Path + "\\"; }
      else { return Path; }
    }
    
    /// <summary> Načte text z libovolného souboru</summary>
    public static string LoadTextFile(string filename)
    {
      // Starts empty so that any read failure can fall back to an empty result.
      string source = "";
      try
      {
        // Decodes as windows-1250 unless the file starts with a byte order mark, which this
        // StreamReader constructor detects and honours.
        using (StreamReader sr = new StreamReader(filename, Encoding.GetEncoding("windows-1250")))
        {
          source = sr.ReadToEnd();
          sr.Close();
        }
        return source;
      }
      catch (Exception)
      {
        // Any failure, such as a missing file, a locked file or an unsupported encoding, is
        // swallowed and returns an empty string, so callers cannot tell an error from an empty
        // file.
        return "";
      }
    }

    /// <summary>
    /// Only the four codes listed are restored; "&amp;#0013" becomes a single "\n", not "\r\n".
    /// </summary>
    public static string ReturnSeparators(string value)
    {
      // Turns the numeric codes back into tab, newline, comma and semicolon. Text without "&#00"
      // is returned unchanged.
      if (value.Contains("&#00"))
        return value.Replace("&#0009", "\t").Replace("&#0013", "\n")
          .Replace("&#0044", ",").Replace("&#0059", ";");
      else
        return value;
    }
    
    /// <summary> AsBool - Funkce navrací boolean z jakékoliv obdoby TRUE </summary>
    /// <param name="value">Vstupní parametr object</param>
    /// <returns>Vrací boolean</returns>
    public static bool AsBool(object value)
    {
      // Null is false; after lower-casing, the recognised Czech and English words and digits are
      // matched before the framework parser is tried.
      if (value == null) return false;

      string s = value.ToString().ToLower();
      if (s == "1" || s == "yes" || s == "ano" || s == "true") return true;

      if (s == "0" || s == "no" || s == "ne" || s == "false" || s == "") return false;
      try
      {
        // Convert.ToBoolean still accepts padded forms such as " true "; anything else, for
        // example "on", throws and ends up as false.
        return System.Convert.ToBoolean(s);
      }
      catch (Exception)
      {
        return false;
      }
    }
    
    /// <summary> AsBoolDef - Funkce navrací boolean z jakékoliv
    /// obdoby TRUE pokud není možná konverze bude používat defaultní hodnotu</summary>
    /// <param name="value">Vstupní parametr object</param>
    /// <param name="defValue">Defaultní hodnota</param>
    /// <returns>Vrací boolean</returns>
    internal static bool AsBoolDef(object value, bool defValue)
    {
      // Unlike AsBool, null and empty input give the caller's default, but text that cannot be
      // recognised still gives false, not the default.
      if (value == null) return defValue;

      string s = value.ToString().ToLower();
      if (s == "") return defValue;
      if (s == "1" || s == "yes" || s == "ano" || s == "true") return true;

      if (s == "0" || s == "no" || s == "ne" || s == "false" || s == "") return false;
      try
      {
        return System.Convert.ToBoolean(s);
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// Boxed ints are returned directly; every other value is first read as a float so that "2,6"
    /// or "2.6" round to 3.
    /// </summary>
    public static int AsIntegerDef(object value, int defValue)
    {
      if (value == null) return defValue;
      if (value.GetType() == typeof(int)) return System.Convert.ToInt32(value);

      string s = value.ToString().ToLower();
      if (s == "") return defValue;
      try
      {
        // float.MinValue serves as the failure marker from AsFloatDef; only when parsing fails (or
        // the input really is that value) does Convert.ToInt32 get a try.
        float f = AsFloatDef(value, float.MinValue);
        // Math.Round uses round-half-to-even here, so 2.5 becomes 2 and 3.5 becomes 4. A float
        // outside the int range does not throw in the cast.
        if (f != float.MinValue)
          return (int)(Math.Round(f));

        return System.Convert.ToInt32(value);
      }
      catch (Exception)
      {
        // Any conversion exception, including overflow from Convert.ToInt32, yields the default.
        return defValue;
      }
    }

    public static float AsFloat(object value)
    {
      return AsFloatDef(value, 0);    
    }

    /// <summary>
    /// Double and float inputs are converted directly; any other value is parsed from its text.
    /// </summary>
    public static float AsFloatDef(object value, float defValue)
    {
      if (value == null) return defValue;
      if (value.GetType() == typeof(double)
        || value.GetType() == typeof(float)) return (float)System.Convert.ToDouble(value);

      string s = value.ToString().ToLower();
      if (s == "") return defValue;
      try
      {
        // A comma is treated as the decimal separator only when no dot is present, so "1,5"
        // becomes "1.5" while "1,000.5" is left alone.
        if (s.Contains(",") && !s.Contains("."))
          s = s.Replace(',', '.');
        double d;
        // Parsing uses the current culture. If it rejects the dotted form, the dots are turned
        // into commas for a second try, which covers cultures that use a comma as the decimal
        // separator.
        if (!Double.TryParse(s, out d))
        {
          s = s.Replace('.', ',');
        }
        // Throws and falls to the default when neither form parses; the double result is narrowed
        // to float precision.
        return (float)Double.Parse(s);
      }
      catch (Exception)
      {
        return defValue;
      }
    }

    public static decimal AsDecimal(object value)
    {
      return AsDecimalDef(value, decimal.Zero);    
    }

    /// <summary>
    /// Decimal, float and double are converted numerically; other values go through AsFloatDef, so
    /// text input keeps only float precision (about seven significant digits).
    /// </summary>
    public static decimal AsDecimalDef(object value, decimal defValue)
    {
      if (value == null) return defValue;
      if (value.GetType() == typeof(decimal)
        || value.GetType() == typeof(float)
        || value.GetType() == typeof(double)) return System.Convert.ToDecimal(value);

      string s = value.ToString().ToLower();
      if (s == "") return defValue;
      try
      {
        // The default is passed down as a float, so an unparsable string returns the default after
        // a round trip through float.
        return Convert.ToDecimal(AsFloatDef(s, (float)defValue));
      }
      catch (Exception)
      {
        return defValue;
      }
    }

    /// <summary> StrToSql -  Funkce zdvojí apostrofy </summary>
    /// <param name="value">Vstupní parametr string</param>
    /// <returns>Vrací řetězec row string s horními apostrofy</returns>
    public static string StrToSql(string value)
    {
      // Doubles every apostrophe, so "O'Neil" becomes "O''Neil"; null becomes an empty string.
      if (value == null) return "";
      return value.Replace("'", "''");
    }
    
    public static string AsString(object value, string defValue)
    {
      // Only null falls back to the default; an empty string is returned as it is.
      if (value == null) return defValue;
      return value.ToString();
    }
    
    public static string AsString(object value)
    {
      return AsString(value, "");
    }

    public static string oldDataDir
    {
      get { return Path.Combine(_rootDataDir, _oldAppDirName); }
    }

    public static string oldDataDirName
    {
      get { return _oldAppDirName; }
    }

    public static string dataDir
    {
      get { return Path.Combine(_rootDataDir, _appDirName); }
    }

    public static string dataDirName
    {
      get { return _appDirName; }
      set { _appDirName = value; }
    }

    /// <summary>
    /// Combines the root, the current data-folder name and the relative path; a rooted path
    /// argument makes Path.Combine return that path alone.
    /// </summary>
    public static string FullDataPath(string path)
    {
      string fullPath = _rootDataDir;
      fullPath = Path.Combine(fullPath, _appDirName);
      return Path.Combine(fullPath, path);
    }

    public static string FullAppPath(string path)
    {
      // Location of the assembly running this code, so the result is relative to the folder
      // holding the program binaries.
      string fullPath = Assembly.GetExecutingAssembly().Location;
      fullPath = Path.GetDirectoryName(fullPath);
      return Path.Combine(fullPath, path);
    }

    internal static void RenameFilesToBackup(string mask, string dir)
    {
      DateTime t1 = DateTime.Now;
      
      // Only the top level of dir is searched; each match is rotated through the two-generation
      // backup scheme below.
      string[] files = Directory.GetFiles(dir, mask);
      TimeSpan delta = DateTime.Now - t1;
      foreach (string file in files)
      {
        RenameFileToBackup (file);
      }
    }
    
    internal static void RenameFileToBackup(string target)
    {
      // smaze se soubor typu cil.bak~ (pokud existuje)
      // prejmenuje se soubor typu cil.bak na cil.bak~ (pokud existuje)
      // prejmenuje se soubor typu cil na cil.bak
      RenameFileToBackup(target, "bak");
    }
    
    /// <summary>
    /// Keeps two generations: target.suffix and target.suffix~. Nothing happens when the target is
    /// missing.
    /// </summary>
    internal static void RenameFileToBackup(string target, string suffix)
    {
      if (File.Exists(target))
      {
        string targetBak = target + "." + suffix;
        string targetBakBak = target + "." + suffix + "~";
        // File.Move fails when the destination exists, so the old second generation must be
        // deleted and the first one moved aside before the target can take its name.
        if (File.Exists(targetBak))
        {
          if (File.Exists(targetBakBak)) 
            File.Delete(targetBakBak);
          File.Move(targetBak, targetBakBak);
        }
        File.Move(target, targetBak);
      }    
    }
    
    /// <summary>
    /// Joins with ";" but adds a separator only once the result is non-empty, so leading empty
    /// items vanish: ["", "a"] gives "a", while ["a", "", "b"] gives "a;;b". Null gives an empty
    /// string.
    /// </summary>
    internal static string MergeArray(string[] list)
    {
      string s = "";
      if (list != null)
      {
        foreach (string item in list)
        {
          if (!string.IsNullOrEmpty(s))
          {
            s += ";";
          }
          s += item;
        }
      }
      return s;
    }

    /// <summary>
    /// Ordinal, case-sensitive equality; returns the first matching index, or -1 for a null array
    /// or no match.
    /// </summary>
    internal static int IndexInArray(string[] arr, string value)
    {
      if (arr == null) return -1;
      for (int i = 0; i < arr.Length; i++)
      {
        string val = arr[i];
        if (val == value)
        {
          return i;
        }
      }
      return -1;
    }

    internal static int IndexInArray(char[] arr, char value)
    {
      if (arr == null) return -1;
      for (int i = 0; i < arr.Length; i++)
      {
        char val = arr[i];
        if (val == value) return i;
      }
      return -1;
    }

    /// <summary>
    /// In case-insensitive mode null elements count as empty strings, while a null search value
    /// throws on ToLower.
    /// </summary>
    internal static int IndexInArray(string[] arr, string value, bool caseInsensitive)
    {
      if (arr == null) return -1;
      string s = value;
      if (caseInsensitive) s = s.ToLower();
      for (int i = 0; i < arr.Length; i++)
      {
        string val = arr[i];
        if (caseInsensitive)
        {
          if (val == null) val = string.Empty;
          val = val.ToLower();
        }
        if (val == s)
        {
          return i;
        }
      }
      return -1;
    }

    /// <summary>
    /// Same joining rule as MergeArray, applied to a list.
    /// </summary>
    internal static string MergeList(List<string> items)
    {
      string s = "";
      if (items == null) return s;
      foreach (string item in items)
      {
        if (s != "") s += ";";
        s += item;
      }
      return s;
    }

    internal static void EnsureDir(string fileName)
    {
      // Takes the parent folder of a file path; CreateDirectory also creates any missing
      // intermediate folders.
      string dir = Path.GetDirectoryName(fileName);
      if (!Directory.Exists(dir))
      {
        Directory.CreateDirectory(dir);
      }
    }

    /// <summary>
    /// Non-recursive copy that skips files whose extension ends in "bak" or "~"; File.Copy without
    /// overwrite throws if the target file exists.
    /// </summary>
    internal static void CopyFilesWithoutBak(string sourceDir, string targetDir, BatchProgressHandler progressChanged)
    {
      string[] files = Directory.GetFiles(sourceDir);
      for (int i = 0; i < files.Length; i++)
      {
        string file = files[i];
        string ext = Path.GetExtension(file).ToLower();
        bool isBak = ext.EndsWith("bak") || ext.EndsWith("~");
        if (!isBak)
        {
          File.Copy(file, Path.Combine(targetDir, Path.GetFileName(file)));
          // Progress counts every listed file, including skipped ones, so the reported position
          // can jump. The final call after the loop always reports completion.
          if (progressChanged != null) progressChanged(i + 1, files.Length);
        }
      }
      if (progressChanged != null) progressChanged(files.Length, files.Length);
    }

    internal static void CopyFiles(string sourceDir, string targetDir)
    {
      string[] files = Directory.GetFiles(sourceDir);
      foreach (string file in files)
      {
        File.Copy(file, Path.Combine(targetDir, Path.GetFileName(file)));
      }
    }

    internal static void CopyFiles(string sourceDir, string targetDir, bool overwrite)
    {
      CopyFiles(sourceDir, targetDir, overwrite, false);
    }

    /// <summary>
    /// Creates the target folder if needed and returns how many files were copied. With
    /// onlyUpdated, an existing target is replaced only when the source's last write time is
    /// strictly later.
    /// </summary>
    internal static int CopyFiles(string sourceDir, string targetDir, bool overwrite, bool onlyUpdated)
    {
      int count = 0;
      string[] files = Directory.GetFiles(sourceDir);
      if (!Directory.Exists(targetDir)) Directory.CreateDirectory(targetDir);
      foreach (string file in files)
      {
        bool copy = true;
        string target = Path.Combine(targetDir, Path.GetFileName(file));        
        if (onlyUpdated && File.Exists(target))
        {
          DateTime t = File.GetLastWriteTime(target);
          DateTime s = File.GetLastWriteTime(file);
          copy = DateTime.Compare(s, t) > 0;
        }
        if (copy)
        {
          File.Copy(file, target, overwrite);
          count++;
        }
      }
      return count;
    }

    /// <summary>
    /// Copies with overwrite when the target is missing or older than the source, and returns
    /// whether a copy happened; equal timestamps count as up to date.
    /// </summary>
    internal static bool UpdateFile(string source, string target)
    {
      bool copy = true;
      if (File.Exists(target))
      {
        DateTime s = File.GetLastWriteTime(source);
        DateTime t = File.GetLastWriteTime(target);
        copy = DateTime.Compare(s, t) > 0;
      }
      if (copy)
      {
        File.Copy(source, target, true);
        return true;
      }
      return false;
    }

    internal static void CopyDir(string sourceDir, string targetDir, bool overwrite)
    {
      CopyDir(sourceDir, targetDir, overwrite, false);
    }

    /// <summary>
    /// Depth first: every subfolder is created and copied recursively before the files at this
    /// level. The returned count sums the files copied at all depths, and a missing source gives 0.
    /// </summary>
    internal static int CopyDir(string sourceDir, string targetDir, bool overwrite, bool onlyUpdated)
    {
      int count = 0;
      if (Directory.Exists(sourceDir))
      {
        string[] dirs = Directory.GetDirectories(sourceDir);
        foreach (string dir in dirs)
        {
          string basedir = Path.GetFileName(dir);
          string newTarget = AddBackSlash(targetDir) + basedir;
          if (!Directory.Exists(newTarget)) Directory.CreateDirectory(newTarget);
          count += CopyDir(AddBackSlash(sourceDir) + basedir, newTarget, overwrite, onlyUpdated);
        }        
        count += CopyFiles(sourceDir, targetDir, overwrite, onlyUpdated);
      }
      return count;
    }

    /// <summary>
    /// Text ending in AM or PM, or containing a slash, is read with the US patterns; other text
    /// uses the current culture. Null, empty or unparsable input returns DateTime.MinValue.
    /// </summary>
    internal static DateTime AsDate(string value)
    {
      try
      {
        if (string.IsNullOrEmpty(value)) return DateTime.MinValue;
        if (value.EndsWith("AM") || value.EndsWith("PM") || value.Contains("/"))
        {
          return asUsDate(value);
        }
        else
        {
          return Convert.ToDateTime(value);
        }
      }
      catch
      {
        return DateTime.MinValue;
      }
    }
    
    internal static DateTime asUsDate(string value)
    {
      // Month/day/year patterns with 12-hour (tt) or 24-hour clocks, with or without seconds;
      // ParseExact throws if none matches, and AsDate catches that.
      string[] formats = new string[] { "M/d/yyyy h:mm:ss tt", "M/d/yyyy h:mm tt", "MM/dd/yyyy hh:mm:ss", "M/d/yyyy h:mm:ss",
  "M/d/yyyy hh:mm tt", "M/d/yyyy hh tt", "M/d/yyyy h:mm", "M/d/yyyy h:mm", "MM/dd/yyyy hh:mm", "M/dd/yyyy hh:mm"};
      return DateTime.ParseExact(value, formats, new System.Globalization.CultureInfo("en-US"), System.Globalization.DateTimeStyles.AssumeLocal);
    }
    
    internal static DateTime AsTime(string value)
    {
      try
      {
        // Only FormatException is caught, so other exceptions reach the caller; the fallback
        // equals DateTime.MinValue.
        return Convert.ToDateTime(value);
      }
      catch (FormatException)
      {
        return new DateTime(1, 1, 1);
      }
    }

    /// <summary>
    /// Returns the InnerText of the first node matching the XPath; an empty path or no match gives
    /// the default.
    /// </summary>
    internal static string getNodeValue(XmlNode rootNode, string nodePath, string defValue)
    {
      if (!string.IsNullOrEmpty(nodePath))
      {
        XmlNode node = rootNode.SelectSingleNode(nodePath);
        if (node != null)
        {
          return node.InnerText;
        }
      }
      return defValue;
    }

    internal static string getNodeValue(XmlNode rootNode, string nodePath)
    {
      return getNodeValue(rootNode, nodePath, string.Empty);
    }

    /// <summary>
    /// One InnerText per match, in the order SelectNodes returns them; no match gives an empty
    /// array.
    /// </summary>
    internal static string[] getNodesValues(XmlNode rootNode, string nodesPath)
    {
      XmlNodeList list = rootNode.SelectNodes(nodesPath);
      string[] values = new string[list.Count];
      for (int i = 0; i < list.Count; i++)
      {
        XmlNode value = list[i];
        values[i] = value.InnerText;
      }
      return values;
    }

    /// <summary>
    /// Each child of source is recreated under target with the same name and inner XML; the
    /// children's own attributes are not carried over.
    /// </summary>
    internal static void copyNode(XmlNode source, XmlNode target)
    {
      foreach (XmlNode sourceChild in source.ChildNodes)
      {
        XmlNode targetChild = target.OwnerDocument.CreateElement(sourceChild.Name);
        target.AppendChild(targetChild);
        targetChild.InnerXml = sourceChild.InnerXml;
      }
    }

    /// <summary>
    /// Each name is an XPath relative to both nodes. A node present in source is copied onto
    /// target, and the missing path in target is created first, so target ends up with all listed
    /// parts that source has.
    /// </summary>
    internal static void copyNodeChildren(XmlNode source, XmlNode target, string[] children)
    {
      foreach (string name in children)
      {
        XmlNode sourceChild = source.SelectSingleNode(name);
        XmlNode targetChild = target.SelectSingleNode(name);
        if (sourceChild != null)
        {
          if (targetChild == null) targetChild = createChildNode(target, name);          
          copyFullNode(sourceChild, targetChild);
        }
      }
    }

    internal static XmlNode createChildNode(XmlNode targetNode, string xpath)
    {
      string[] parts = xpath.Split(new Char[]{'/'});
      XmlNode actualNode = targetNode;
      for (int i = 0; i < parts.Length; i++)
      {
        string name = parts[i];
        XmlNode node = actualNode.SelectSingleNode(name);
        if (node != null)
        {
          actualNode = node;
        }
        else
        {          
          if (!name.StartsWith("@"))
          {
            node = actualNode.OwnerDocument.CreateElement(name);
            actualNode.AppendChild(node);
          }
          else
          {
            node = actualNode.OwnerDocument.CreateAttribute(name.Substring(1));
            actualNode.Attributes.SetNamedItem(node);
          }          
          actualNode = node;
        }
      }
      return actualNode;
    }

    /// <summary>
    /// Replaces the target's content with the source's. Each source attribute is then written
    /// through setNodeValue, so target attributes absent from source remain, and an empty-valued
    /// attribute missing from target is not created, because "" matches setNodeValue's default.
    /// </summary>
    internal static void copyFullNode(XmlNode source, XmlNode target)
    {      
      target.InnerXml = source.InnerXml;
      for (int i = 0; i < source.Attributes.Count; i++)
      {
        string value = source.Attributes[i].Value;
        string xpath = "@" + source.Attributes[i].Name;
        setNodeValue(target, xpath, value);        
      }     
    }

    internal static string getHashStr(string value)
    {
      // Hashes the UTF-8 bytes of the string and returns 32 upper-case hexadecimal characters,
      // with the dashes from BitConverter removed.
      using (System.Security.Cryptography.MD5 mDS = System.Security.Cryptography.MD5.Create())
      {        
        byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(value);
        byte[] dsHash = mDS.ComputeHash(inputBytes);
        string hash = BitConverter.ToString(dsHash).Replace("-", "");
        return hash;
      }
    }

    /// <summary>
    /// Maps the text of each match's key child to that node; the first node with a given key wins
    /// and nodes without the key child are skipped.
    /// </summary>
    internal static Hashtable createNodesTable(XmlNode rootNode, string XPath, string keyNodeName)
    {
      Hashtable hash = new Hashtable();
      XmlNodeList list = rootNode.SelectNodes(XPath);
      foreach (XmlNode item in list)
      {
        XmlNode key = item.SelectSingleNode(keyNodeName);
        if (key != null)
        {
          if (!hash.ContainsKey(key.InnerText)) hash.Add(key.InnerText, item);
        }
      }
      return hash;
    }

    /// <summary>
    /// Uses the matched nodes themselves as keys with the value true, giving a set for fast
    /// membership tests.
    /// </summary>
    internal static Hashtable createNodesTable(XmlNode rootNode, string XPath)
    {
      Hashtable hash = new Hashtable();
      XmlNodeList list = rootNode.SelectNodes(XPath);
      foreach (XmlNode item in list)
      {
        if (!hash.ContainsKey(item)) hash.Add(item, true);
      }
      return hash;
    }

    public static void setNodeValue(XmlNode rootNode, string nodeName, string value)
    {
      setNodeValue(rootNode, nodeName, value, "");
    }

    /// <summary>
    /// An existing node only gets its text replaced. A missing node is created only when the value
    /// differs from defvalue, so default values never add new nodes.
    /// </summary>
    public static void setNodeValue(XmlNode rootNode, string nodeName, string value, string defvalue)
    {
      if (rootNode.SelectSingleNode(nodeName) != null)
      {
        rootNode.SelectSingleNode(nodeName).InnerText = value;
      }
      else
      {
        if (value != defvalue)
        {
          // Multi-step paths go through createChildNode; a single step is either an element
          // appended at the end or, with a leading "@", an attribute on rootNode.
          if (nodeName.Contains("/"))
          {
            XmlNode node = createChildNode(rootNode, nodeName);
            node.InnerText = value;
          }
          else
          {
            if (!nodeName.StartsWith("@"))
            {
              XmlNode newnode = rootNode.OwnerDocument.CreateNode("element", nodeName, "");
              newnode.InnerText = value;
              rootNode.AppendChild(newnode);
            }
            else
            {
              XmlAttribute attr = (rootNode.OwnerDocument.CreateAttribute(nodeName.Substring(1)));
              attr.InnerText = value;
              rootNode.Attributes.SetNamedItem(attr);
            }
          }
        }
      }
    }

    public static string toAscii1(string value)
    {
      // Characters outside ASCII are replaced during conversion (by "?" with the standard ASCII
      // encoder), so accented letters are not transliterated here.
      Encoding enc = System.Text.Encoding.ASCII;
      Encoding utf16 = Encoding.Unicode;
      byte[] utfBytes = utf16.GetBytes(value);
      byte[] isoBytes = Encoding.Convert(Encoding.Unicode, Encoding.ASCII, utfBytes);      

      char[] asciiChars = enc.GetChars(isoBytes);
      string tmpStr = new string(asciiChars);
    
      return tmpStr; 
    }

    public static string toAscii(string value)
    {
      // The two strings line up by position (20 upper-case and 20 lower-case letters each), so
      // "Žluť" becomes "Zlut"; characters not listed pass through unchanged.
      string src = "ÁÄÉĚËÍÏÓÖÚŮÜÝČĎŤŇŘŠŽáäéěëíïóöúůüýčďťňřšž";
      string trg = "AAEEEIIOOUUUYCDTNRSZaaeeeiioouuuycdtnrsz";
      string outStr = string.Empty;
      for (int i = 0; i < value.Length; i++)
      {
        char ch = value[i];
        int pos = src.IndexOf(ch);
        if (pos != -1)        
          outStr += trg[pos].ToString();
        else
          outStr += ch.ToString();
      }
      return outStr; 
    }

    internal static XmlNode SelectSingleNode(XmlNode rootNode, string xpath)
    {
      // Splits the path at the first "/" or "[" that lies outside a bracketed predicate, so
      // "a[1]/b" first selects "a[1]" and then "b" inside the result.
      char[] delimiters = new char[] { '/', '[' };

      int pos = xpath.IndexOfAny(delimiters);

      if (pos != -1)
      {
        if (xpath[pos] == '[')
        {
          int pos2 = xpath.IndexOf(']', pos + 1);
          pos = xpath.IndexOfAny(delimiters, pos2 + 1);
        }
      }

      if (pos == -1)
      {
        int pos2 = xpath.IndexOf('[');
        // Fallback form of a single step: the name part is upper-cased and any predicate is kept
        // as written, so "item[@id='x']" is also tried as "ITEM[@id='x']".
        string xpath2 = xpath.ToUpper();
        if (pos2 != -1)
        {
          string rest = xpath.Substring(pos2, xpath.Length - pos2);
          xpath2 = xpath.Substring(0, pos2).ToUpper() + rest;
        }
        XmlNode result = rootNode.SelectSingleNode(xpath);
        if (result == null) result = rootNode.SelectSingleNode(xpath2);
        if (result == null && rootNode.HasChildNodes)
        {
          foreach (XmlNode item in rootNode.ChildNodes)
          {
            if (item.Name.ToUpper() == xpath)
            {
              result = item;
              break;
            }
          }
        }
        return result;
      }
      else
      {
        string select = xpath.Substring(0, pos);
        XmlNode node = SelectSingleNode(rootNode, select);
        // Resolves the leading step recursively, and the remaining path is then resolved against
        // that node; a missing step ends the walk with null.
        if (node == null) return null;

        string newxpath2 = xpath.Substring(pos + 1);

        return SelectSingleNode(node, newxpath2);
      }
    }

    internal static string AddSlash(string url)
    {
      // Null and empty URLs are returned unchanged; otherwise a single trailing "/" is ensured.
      if (!string.IsNullOrEmpty(url) && url[url.Length-1] != '/') return url + "/";
      else return url;
    }

    internal static string RemoveFirstSlash(string url)
    {
      // Only one leading slash is removed; a null URL throws.
      if (url.StartsWith("/")) return url.Substring(1);
      else return url;
    }

    internal static string RemoveFirstBackSlash(string url)
    {
      if (url.StartsWith(@"\")) return url.Substring(1);
      else return url;
    }

    internal static void DeleteFiles(string mask, string dir)
    {
      // Deletes matching files in the top level of dir only.
      string[] files = Directory.GetFiles(dir, mask);

      foreach (string file in files)
      {
        File.Delete(file);
      }
    }

    internal static void BackupFilesSimple(string mask, string dir)
    {
      // The file list is taken before the old backups are deleted; deleting existing name.bak
      // files first keeps File.Move from failing on an existing destination.
      string[] files = Directory.GetFiles(dir, mask);
      DeleteFiles(mask + ".bak", dir);

      foreach (string file in files)
      {
        string target = file + ".bak";
        File.Move(file, target);
      }
    }

    internal static string BoolToStr(bool value)
    {
      // Produces "1" or "0", both of which AsBool and AsBoolDef read back to the same value.
      if (value) return "1";
      else return "0";
    }

    /// <summary>
    /// Vrací pole všech stringů (v pořadí od nejdelšího), které
    /// se v daném stringu vyskytují. Pro hledání se oddělí 
    /// příslušným znakem (mezera, čárka, tečka).
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    internal static string[] SplitWords(string value, int maxWordsLen)
    {
      // Returns the whole value as the only item when it has no delimiter, or when its first
      // character is a delimiter.
      char[] delimiters = new char[] { '\n', ',', '.', ' ', '/', '"', '?', ';', '!' };
      int spacePos = value.IndexOfAny(delimiters);
      int start = -1;
      if (spacePos > 0)
      {
        List<string> result = new List<string>();
        List<PosLen> pos = new List<PosLen>(); // pomocná informace (využití viz dole)
        while (spacePos >= 0)
        {
          // Length of the text between the previous delimiter and this one; a length of 0 (two
          // delimiters in a row) records nothing, and the start just moves on.
          int len = spacePos - start - 1;
          if (len > 0)
          {
            pos.Add(new PosLen(start + 1, len));
            string val = value.Substring(start + 1, len);
            result.Add(val);
            start = spacePos;
          }
          else
          {
            start = spacePos; // přesouvá začátek výseku
          }
          spacePos = value.IndexOfAny(delimiters, spacePos + 1);
        }
        // přidá zbytek (ten vlastně i delimiter na konci).
        int restLen = value.Length - start;
        if (restLen > 0)
        {
          pos.Add(new PosLen(start, restLen));
        }
        // kombinace dalších slov a jejich výseků (s délkou delší 1, než je řetězec)
        for (int wl = 1; wl < maxWordsLen; wl++)
        {
          for (int i = 0; i < pos.Count - 1 - wl; i++)
          {
            // A run of wl+1 consecutive words spans from the first word's start to the end of the
            // last: with spans (0,3) for "red" and (4,3) for "big", wl=1 gives length 4-0+3=7,
            // that is "red big".
            int newLen = pos[i + wl].pos - pos[i].pos + pos[i+wl].len;
            string newValue = value.Substring(pos[i].pos, newLen);
            result.Add(newValue);
          }
        }

        // Longest strings first, so callers trying the entries in order meet multi-word phrases
        // before single words.
        result.Sort(shorterLastComparision);
        return result.ToArray();
      }
      else
      {
        return new string[] { value };
      }
    }

    /// <summary>
    /// Opraví (odstraní) dvojité / v URL. V HTML kódu je jich často hodně (např. při spojení z anchor a odkazu).
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    internal static string RepairDoubleSlashesInUrl(string url)
    {
      // 1. odstraň HTTP část
      int pos = url.IndexOf("://");
      if (pos > 0) pos += 3; else pos = 0;
      string http = string.Empty;
      string rest;
      if (pos > 0)
      {
        http = url.Substring(0, pos);
        rest = url.Substring(pos, url.Length - pos);
      }
      else
      {
        rest = url;
      }
      // Replace works on non-overlapping pairs, so "///" becomes "//", not "/".
      return http + rest.Replace("//", "/");
    }
    
    internal static long AsLong(string sid)
    {
      try
      {
        // Parses with the current culture; null, empty, non-numeric or out-of-range text gives 0.
        return long.Parse(sid);
      }
      catch
      {
        return 0;
      }
    }

    internal static bool isUrl(string sValue)
    {
      string url = sValue.ToLower();
      if (url.StartsWith("http:") || url.StartsWith("www.") || url.StartsWith("https:"))
        return true;
      return false;
    }

    internal static Encoding getXmlFileEncoding(string fileName)
    {
      Encoding result = Encoding.UTF8;
      // Lines are collected until one contains "encoding="; only that accumulated prefix is passed
      // on. A file without that text is read to the end and reported as UTF-8.
      using (StreamReader sr = new StreamReader(fileName, true))
      {
        string xml = string.Empty;
        while (!sr.EndOfStream)
        {
          string line = sr.ReadLine();
          bool eoln = line.IndexOf("encoding=") >= 0;
          xml += line;
          if (eoln)
          {
            return getEncoding(xml);
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Zjištění encodingu z XML nebo HTML stránky.
    /// </summary>
    /// <param name="source"></param>
    /// <returns></returns>
    internal static Encoding getEncoding(string source)
    {
      // 1. XML
      int pos = source.IndexOf("<?xml");
      // The XML declaration is searched first. The value starts 10 characters after the match,
      // which is the length of encoding=", so encoding="utf-8" yields "utf-8".
      if (pos >= 0)
      {
        int end = source.IndexOf("?>", pos + 4);
        string xmlHdr = source.Substring(pos, end - pos + 2);
        int encpos = xmlHdr.IndexOf("encoding=\"", 0, StringComparison.InvariantCultureIgnoreCase);
        if (encpos > 0)
        {
          int end2 = xmlHdr.IndexOf("\"", encpos + 11);
          string encStr = xmlHdr.Substring(encpos + 10, end2 - encpos - 10);
          return Encoding.GetEncoding(encStr);
        }
      }      
      
      // 2. HTML meta tag
      string encodingStr = getEncodingByMeta(source);
      // With no usable XML declaration, an encoding name from the HTML head is tried before
      // falling back to UTF-8.
      if (!string.IsNullOrEmpty(encodingStr))
        return Encoding.GetEncoding(encodingStr);
      
      return Encoding.UTF8;
    }

    internal static string getHtmlHead(string source)
    {
      // Matches only a bare "<head>" tag, case-insensitively, and returns the text between it and
      // the next "</head>"; anything else gives an empty string.
      int pos = source.IndexOf("<head>", 0, StringComparison.InvariantCultureIgnoreCase);
      if (pos >= 0)
      {
        int end = source.IndexOf("</head>", pos + 6, StringComparison.InvariantCultureIgnoreCase);
        if (end > 0)
        {
          return source.Substring(pos + 6, end - pos - 6);
        }        
      }
      return string.Empty;
    }

    internal static string getEncodingByMeta(string source)
    {
      string head = getHtmlHead(source);
      if (!string.IsNullOrEmpty(head))
      {
        List<string> meta = getHtmlTags(head, "meta");
        foreach (string tag in meta)
        {
          string http_equiv = getHtmlTagAttribute(tag, "http-equiv");
          if (http_equiv.ToLower() == "content-type")
          {
            string content = getHtmlTagAttribute(tag, "content");
          }
        }

      }
      return string.Empty;
    }

    internal static string getHtmlTagAttribute(string tagSource, string attribName)
    {
      // Searching from index 1 skips the tag's "<"; only double-quoted values are found. For
      // name="x" the value starts at the match plus the name length plus 2, the two characters
      // being = and the quote.
      int pos = tagSource.IndexOf(attribName + "=\"", 1, StringComparison.InvariantCultureIgnoreCase);
      if (pos > 0)
      {
        pos = pos + attribName.Length + 2; // - attrname - ="
        int end = tagSource.IndexOf('"', pos);
        if (end > 0)
        {
          string value = tagSource.Substring(pos, end - pos);
          return value;
        }
      }
      return string.Empty;
    }

    internal static List<string> getHtmlTags(string source, string tagName)
    {
      List<string> result = new List<string>();
      int posAll = -1;
      // Each result runs from "<tag" up to, but not including, the closing ">", so "<meta
      // a=\"b\">" yields "<meta a=\"b\"".
      int pos = source.IndexOf("<" + tagName, posAll + 1, StringComparison.InvariantCultureIgnoreCase);
      while (pos >= 0)
      {
        int end = source.IndexOf('>', pos + 1 + tagName.Length);
        if (end > 0)
        {
          string tag = source.Substring(pos, end - pos);
          result.Add(tag);
          posAll = end;
        }
        else
        {
          // When no ">" follows, the search still moves past this match, which keeps the loop from
          // finding the same position forever.
          posAll = pos;
        }
        pos = source.IndexOf("<" + tagName, posAll + 1, StringComparison.InvariantCultureIgnoreCase);
      }
      return result;
    }

    internal static string byteToString (byte[] source)
    {
      // The first pass decodes as ASCII only to read the declared encoding; the original bytes are
      // then decoded again with that encoding.
      byte[] bytes = Encoding.Convert(System.Text.Encoding.ASCII, System.Text.Encoding.Unicode, source);
      string tmp = System.Text.Encoding.Unicode.GetString(bytes);
      Encoding encoding = getEncoding(tmp);
      bytes = Encoding.Convert(encoding, System.Text.Encoding.Unicode, source);
      return Encoding.Unicode.GetString(bytes);
    }

	  /// <summary>
    /// Pokud cesta nezačíná zpětným lomítkem, přidá ho na začátek.
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    internal static string AddFirstBackSlash(string path)
    {
      // Null and empty paths are returned unchanged rather than becoming a lone backslash.
      if (string.IsNullOrEmpty(path)) return path;
      if (path.StartsWith(@"\")) return path;
      else return (@"\" + path);
    }

    /// <summary>
    /// Nahradí nepovolené znaky ve jménech souborů.
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    internal static string ReplaceNonFileChars(string value, bool withSlash, bool withBackSlash)
    {
      char[] nofnameChars = new char[] { '\'', '"', '\n', '\r', '\t', '*', '?', '#', '@', '+' };
      string result = value;
      int pos = result.IndexOfAny(nofnameChars);
      while (pos >= 0)
      {
        // Replace changes every occurrence of the character found, not only this position, so
        // later matches of it are already gone: "a*b?c" becomes "a_b_c".
        result = result.Replace(result[pos], '_');
        pos = result.IndexOfAny(nofnameChars, pos + 1);
      }
      if (withSlash)
      {
        result = result.Replace('/', '_');
      }
      if (withBackSlash)
      {
        result = result.Replace('\\', '_');
      }
      return result;
    }

    
    internal static XmlNode getXmlNodeFromStr(XmlDocument doc, string nodeStr)
    {
      // The string is parsed as the content of a temporary NODE element, and the first parsed
      // child is returned. It still belongs to that temporary parent, so appending it elsewhere
      // moves it.
      XmlNode node = doc.CreateElement("NODE");
      node.InnerXml = nodeStr;
      XmlNode result = node.ChildNodes[0];
      return result;
    }

    internal static void CopyXmlReader(XmlReader reader, XmlWriter writer)
    {
      // Writes only the reader's current node and never advances it, so the caller loops over Read
      // and calls this once per node. Node types not listed, such as comments, are dropped.
      if (!reader.EOF)
      {
        switch (reader.NodeType)
        {
          case XmlNodeType.Element:
            // An empty element is written and closed at once. A non-empty element stays open until
            // its EndElement node arrives in a later call.
            if (reader.IsEmptyElement)
            {
              writer.WriteStartElement(reader.Name);
              if (reader.HasAttributes)
              {
                writer.WriteAttributes(reader, false);
              }              
              writer.WriteEndElement();
            }
            else
            {
              writer.WriteStartElement(reader.Name);
              if (reader.HasAttributes)
              {
                writer.WriteAttributes(reader, false);
              }
            }
            break;
          case XmlNodeType.Document:
            writer.WriteStartDocument();
            break;
          case XmlNodeType.CDATA:
            writer.WriteCData(reader.Value);
            break;
          case XmlNodeType.Text:
            writer.WriteString(reader.Value);
            break;
          case XmlNodeType.Whitespace:
          case XmlNodeType.SignificantWhitespace:
            writer.WriteWhitespace(reader.Value);
            break;
          case XmlNodeType.EndElement:
            writer.WriteEndElement();
            break;
          case XmlNodeType.EntityReference:
            writer.WriteEntityRef(reader.Name);
            break;
        }
      }
    }

    

    internal static bool compareXmlNodes(XmlNode oldNode, XmlNode newNode)
    {
      // Compares name, node value and attributes, matching attributes by name so their order does
      // not matter; element children are then compared in order.
      if (oldNode.Name != newNode.Name) return false;
      if (oldNode.Attributes == null && newNode.Attributes != null) return false;
      if (oldNode.Attributes != null && newNode.Attributes == null) return false;
      if (oldNode.Value != newNode.Value) return false;
      if (oldNode.Attributes != null && newNode.Attributes != null)
      {
        if (oldNode.Attributes.Count != newNode.Attributes.Count) return false;
        foreach (XmlAttribute oldAttr in oldNode.Attributes)
        {
          XmlAttribute newAttr = newNode.Attributes[oldAttr.Name];
          if (newAttr == null) return false;
          if (oldAttr.Value != newAttr.Value) return false;
        }
      }
      // porovnání podřízených uzlů
      if (oldNode.HasChildNodes || newNode.HasChildNodes)
      {
        // Only element children are compared. An element's own Value is null, so text inside
        // elements does not affect the result.
        XmlNodeList oldChildrens = oldNode.SelectNodes("*");
        XmlNodeList newChildrens = newNode.SelectNodes("*");
        if (oldChildrens.Count != newChildrens.Count) return false;
        if (oldChildrens.Count > 0)
        {
          for (int i = 0; i < oldChildrens.Count; i++)
          {
            XmlNode oldChild = oldChildrens[i];
            XmlNode newChild = newChildrens[i];
            bool result = compareXmlNodes(oldChild, newChild);
            if (!result) return false;
          }
        }
      }
      return true;
    }

    internal static bool StringEndsWithNewLine(string p)
    {
      return p.EndsWith("\n") || p.EndsWith("\r");
    }

    /// <summary>
    /// Week starting on Monday: Monday is 0 and Sunday is 6.
    /// </summary>
    internal static int DayOfWeekToInt(DayOfWeek dayOfWeek)
    {
      switch (dayOfWeek)
      {
        case DayOfWeek.Monday: return 0;
        case DayOfWeek.Tuesday: return 1;
        case DayOfWeek.Wednesday: return 2;
        case DayOfWeek.Thursday: return 3;
        case DayOfWeek.Friday: return 4;
        case DayOfWeek.Saturday: return 5;
        case DayOfWeek.Sunday: return 6;
        default: return 0;
      }
    }

    internal static void DeleteOldFiles(string dir, string mask, DateTime before)
    {
      string[] files = Directory.GetFiles(dir, mask);
      
      foreach (string file in files)
      {
        FileInfo info = new FileInfo(file);
        // Deletes top-level matches whose last write time is strictly earlier than the cutoff.
        if (info.LastWriteTime.CompareTo(before) < 0)
          File.Delete(file);
      }
    }
    
    internal static List<string[]> permutateArray(string[] arr)
    {
      List<string[]> result = permutateArray(arr, 0);
      return result;
    }

    /// <summary>
    /// Fixes each element in turn at startIndex by swapping and recurses on the rest. For [a,b,c]
    /// the output is abc, acb, bac, bca, cba, cab, that is 3! = 6 arrays. The first entry is the
    /// input array itself, not a copy; equal values give repeated permutations, and an empty array
    /// gives one entry.
    /// </summary>
    private static List<string[]> permutateArray(string[] arr, int startIndex)
    {
      List<string[]> result = new List<string[]>();
      if (startIndex + 1 >= arr.Length) result.Add(arr);
      else result.AddRange(permutateArray(arr, startIndex + 1));
      for (int i = startIndex+1; i < arr.Length; i++)
      {
        // Each swap works on a fresh copy so that sibling branches all start from the same order.
        string[] changedArr = new string[arr.Length];
        arr.CopyTo(changedArr, 0);
        string s = changedArr[startIndex];
        changedArr[startIndex] = changedArr[i];
        changedArr[i] = s;
        List<string[]> z = permutateArray(changedArr, startIndex + 1);
        result.AddRange(z);
      }
      return result;
    }
    
  }
  #endregion Functions
}

/*
 * Static helpers for the HTML parser module, in five groups. They convert loosely typed values to
 * bool, int, float, decimal and string. They copy, back up and download files. They read and write
 * XML nodes by XPath. They clean and split strings around whitespace, brackets, separators and
 * diacritics. They cut text into sentences and words with StringTokenizer. AsIntegerDef and
 * AsDecimalDef parse through AsFloatDef, CopyDir recurses into CopyFiles, and the sentence and
 * word splitters share the private predicates and the two static word lists further down, which
 * are only read.
 */
using System;
using System.IO;
using System.Text;
using Quaretix.InShop.Utils;
using System.Xml;

namespace Quaretix.InShop.Modules.HtmlParser
{
public static class Functions
{
 /// <summary>
 /// Appends a backslash unless the path is empty or already ends in one, so "C:\data" becomes
 /// "C:\data\" and "" stays "". A null path passes the empty check and then throws on EndsWith.
 /// </summary>
 public static string AddBackSlash(string Path)
  {
   if (Path != "" && !Path.EndsWith(@"\"))
    return Path + @"\";
   else return Path;
  }

 /// <summary>
 /// Returns null rather than throwing when the file does not exist. The reader detects the encoding
 /// from a byte order mark, if there is one.
 /// </summary>
 public static string loadTextFile(string fileName)
 {
  if (File.Exists(fileName))
  {
   StreamReader fs = new StreamReader(fileName, true);
   string result = fs.ReadToEnd();
   fs.Close();
   return result;
  }
  else return null;
 }

 /// <summary>
 /// Returns true on success. Any exception from the download is written to the console with the URL
 /// and turned into false. EnsureDir runs before the try, so a failure while creating the folder
 /// propagates to the caller.
 /// </summary>
 public static bool downloadHtmlFile(string url, string target)
 {
  EnsureDir(target);

  System.Net.WebClient client = new System.Net.WebClient();
  try
  {
   client.UseDefaultCredentials = true; // #91 nastavení přihlášení proxy
   var dirName = Path.GetDirectoryName(target);
   if (!Directory.Exists(dirName))
    Directory.CreateDirectory(dirName);
   client.DownloadFile(url, target);
   return true;
  }
  catch (System.Net.WebException ex)
  {
   string message = ex.Message + ", url=" + url;
   Console.WriteLine("error downloading: " + message);
   return false;
  }
  catch (Exception ex)
  {
   string message = ex.Message + ", url=" + url;
   Console.WriteLine("error downloading: " + message);
   return false;
  }
 }

 /// <summary>
 /// Returns the raw response bytes, or null after logging any exception, so callers must check for
 /// null and decode the bytes themselves.
 /// </summary>
 public static byte[] downloadHtmlPage(string url)
 {
  System.Net.WebClient client = new System.Net.WebClient();
  try
  {
   client.UseDefaultCredentials = true; // #91 nastavení přihlášení proxy
   return client.DownloadData(url);
  }
  catch (System.Net.WebException ex)
  {
   string message = ex.Message + ", url=" + url;
   Console.WriteLine("error downloading: " + message);
   return null;
  }
  catch (Exception ex)
  {
   string message = ex.Message + ", url=" + url;
   Console.WriteLine("error downloading: " + message);
   return null;
  }
 }

 /// <summary>
 /// Creates the parent folder of a file path when it is missing, so the path is expected to include
 /// a directory part.
 /// </summary>
 internal static void EnsureDir(string fileName)
 {
  string dir = Path.GetDirectoryName(fileName);
  if (!Directory.Exists(dir))
  {
   Directory.CreateDirectory(dir);
  }
 }

 /// <summary>
 /// Resolves a path relative to the folder of the executing assembly; Path.Combine returns an
 /// already rooted path unchanged.
 /// </summary>
 public static string FullAppPath(string path)
 {
  string assemblyPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
  assemblyPath = Path.GetDirectoryName(assemblyPath);
  return Path.Combine(assemblyPath, path);
 }

 /// <summary>
 /// Lowercases the value's text and matches it against fixed true and false words. For example
 /// "Yes" gives true and "0" gives false, while "" or null give false.
 /// </summary>
 public static bool AsBool(Object value)
 {
  if (value == null) return false;
  string valStr = value.ToString().ToLower();
  if (
   valStr == "1"
   || valStr == "yes"
   || valStr == "ano"
   || valStr == "true"
  )
   return true;
  else if (
   valStr == "0"
   || valStr == "no"
   || valStr == "ne"
   || valStr == "false"
   || valStr == ""
  )
   return false;
  else
  {
   // Only text outside both word lists gets here. Convert.ToBoolean accepts "true" or "false" with
   // surrounding whitespace, so " true " gives true and anything else, such as "2", falls to
   // false.
   try
   {
    return Convert.ToBoolean(valStr);
   }
   catch (Exception)
   {
    return false;
   }
  }
 }

 /// <summary>
 /// Differs from AsBool only for null and empty input, which return defValue. Unrecognised text
 /// still returns false, so AsBoolDef("maybe", true) gives false.
 /// </summary>
 internal static bool AsBoolDef(Object value, bool defValue)
 {
  if (value == null) return defValue;
  string valStr = value.ToString().ToLower();
  if (valStr== "") return defValue;

  if (
   valStr == "1"
   || valStr == "yes"
   || valStr == "ano"
   || valStr == "true"
  )
   return true;
  else if (
   valStr == "0"
   || valStr == "no"
   || valStr == "ne"
   || valStr == "false"
   || valStr == ""
  )
   return false;
  else
  {
   try
   {
    return Convert.ToBoolean(valStr);
   }
   catch (Exception)
   {
    return false;
   }
  }
 }

 /// <summary>
 /// An int is returned as it is. Any other value is parsed through AsFloatDef and rounded with
 /// Math.Round, which rounds halves to even: "3,7" gives 4 and "2.5" gives 2. Because the value
 /// passes through float, "16777217" comes back as 16777216.
 /// </summary>
 public static int AsIntegerDef(Object value, int defValue)
 {
  if (value == null) return defValue;
  else if (value.GetType() == typeof(int)) return Convert.ToInt32(value);
  string valStr = value.ToString().ToLower();
  if (valStr == "") return defValue;
  try
  {
   // float.MinValue works as a marker for "not parsed", so Convert.ToInt32 is tried only when
   // AsFloatDef failed; if that also throws, defValue is returned.
   float floatVal = AsFloatDef(value, float.MinValue);
   if (floatVal != float.MinValue)
    return (int)Math.Round(floatVal);
   return Convert.ToInt32(value);
   }
  catch (Exception)
  {
   return defValue;
  }
 }

 public static float AsFloat(Object value)
 {
  return AsFloatDef(value, 0);
 }

 /// <summary>
 /// Values typed double or float are cast directly; everything else, ints included, goes through
 /// the text path below with the current culture.
 /// </summary>
 public static float AsFloatDef(Object value, float defValue)
 {
  if (value == null) return defValue;
  else if (value.GetType() == typeof(double) || value.GetType() == typeof(float)) return (float)Convert.ToDouble(value);
  string valStr = value.ToString().ToLower();
  if (valStr == "") return defValue;
  try
  {
   // Two attempts cover both decimal marks. A lone comma is first turned into a dot; if the
   // current culture cannot parse that, every dot is turned into a comma and the text is parsed
   // again. So "1,5" yields 1.5 whether the culture's decimal mark is a dot or a comma, and text
   // that fails both attempts returns defValue.
   if (valStr.Contains(",") && !valStr.Contains("."))
    valStr = valStr.Replace(',', '.');
   double result;
   if (!double.TryParse(valStr, out result))
    valStr = valStr.Replace('.', ',');

   return (float)double.Parse(valStr);
  }
  catch (Exception)
  {
   return defValue;
  }
 }

 public static decimal AsDecimal(Object value)
 {
  return AsDecimalDef(value, 0m);
 }

 /// <summary>
 /// Decimal, float and double values are converted directly. Other values are parsed as float, so
 /// their precision is that of a float turned into decimal, which keeps about seven significant
 /// digits: "123456.789" gives 123456.8. defValue is cast to float to serve as AsFloatDef's
 /// fallback.
 /// </summary>
 public static decimal AsDecimalDef(Object value, decimal defValue)
 {
  if (value == null) return defValue;
  else if (value.GetType() == typeof(decimal) || value.GetType() == typeof(float) || value.GetType() == typeof(Double)) return Convert.ToDecimal(value);
  string valStr = value.ToString().ToLower();
  if (valStr == "") return defValue;
  try
  {
   return Convert.ToDecimal((float)AsFloatDef(valStr, (float)defValue));
  }
  catch (Exception)
  {
   return defValue;
  }
 }

 /// <summary>
 /// Doubles every single quote so the text can sit inside a quoted SQL literal, e.g. O'Neil becomes
 /// O''Neil; null gives an empty string.
 /// </summary>
 public static string StrToSql(string value)
 {

  if (value == null) return "";

  string result = value.Replace("'", "''");
  return result;
 }

 /// <summary>
 /// Null gives defValue; any other value gives its ToString().
 /// </summary>
 public static string AsString(Object value, string defValue)
 {
  if (value == null) return defValue;
  return value.ToString();
 }

 public static string AsString(Object value)
 {
  return AsString(value, "");
 }

 /// <summary>
 /// Uses the suffix "bak".
 /// </summary>
 internal static void RenameFileToBackup(string target)
 {
  RenameFileToBackup(target, "bak");
 }

 /// <summary>
 /// Keeps two generations: target.suffix~ is deleted, target.suffix is moved to target.suffix~, and
 /// then target becomes target.suffix. File.Move fails when the destination exists, so the order
 /// matters. Nothing happens when the target is missing.
 /// </summary>
 internal static void RenameFileToBackup(string target, string suffix)
 {
  if (File.Exists(target))
  {
   string backupFileName = target + "." + suffix;
   string backupOldestFileName = target + "." + suffix + "~";

   if (File.Exists(backupFileName))
   {
    if (File.Exists(backupOldestFileName))
     File.Delete(backupOldestFileName);
    File.Move(backupFileName, backupOldestFileName);
   }
   File.Move(target, backupFileName);

  }
 }

 /// <summary>
 /// Joins the items with ";". A separator is added only once the result is non-empty, so leading
 /// empty items vanish: {"", "a", "b"} gives "a;b", but {"a", "", "b"} gives "a;;b". A null array
 /// gives "".
 /// </summary>
 internal static string MergeArray(string[] list)
 {
  string result = "";
  if (list != null)
  {
   foreach (string item in list)
   {
    if (!string.IsNullOrEmpty(result))
    {
     result += ";";
    }
    result += item;
   }
  }
  return result;
 }

 /// <summary>
 /// Returns the index of the first item equal to value by ordinal comparison, or -1 when there is
 /// none.
 /// </summary>
 internal static int IndexInArray(string[] arr, string value)
 {
  for (int i = 0; i < arr.Length; i++)
  {
   string item = arr[i];
   if (item == value)
   {
    return i;
   }
  }
  return -1;
 }

 /// <summary>
 /// Compares both sides after ToLower, so with caseInsensitive set a null item or a null value
 /// throws.
 /// </summary>
 internal static int IndexInArray(string[] arr, string value, bool caseInsensitive)
 {
  string search = value;
  if (caseInsensitive) search = search.ToLower();
  for (int i = 0; i < arr.Length; i++)
  {
   string item = arr[i];
   if (caseInsensitive) item = item.ToLower();
   if (item == search)
   {
    return i;
   }
  }
  return -1;
 }

 /// <summary>
 /// Uses ";" as the separator.
 /// </summary>
 internal static string MergeList(System.Collections.Generic.List<string> items)
 {
  return MergeList(items, ";");
 }

 /// <summary>
 /// Follows the same rule as MergeArray: empty items before the first non-empty one add no
 /// separator. A null list gives "".
 /// </summary>
 internal static string MergeList(System.Collections.Generic.List<string> items, string separator)
 {
  string result = "";
  if (items == null) return result;
  foreach (string item in items)
  {
   if (result != "") result += separator;
   result += item;
  }
  return result;
 }

 /// <summary>
 /// Copies only the top-level files, without overwriting, so File.Copy throws if a file already
 /// exists in the target folder; the target folder must already exist.
 /// </summary>
 internal static void CopyFiles(string sourceDir, string targetDir)
 {
  string[] files = Directory.GetFiles(sourceDir);
  foreach (string path in files)
  {
   File.Copy(path, Path.Combine(targetDir, Path.GetFileName(path)));
  }
 }

 /// <summary>
 /// Copies every file, whatever its age, and discards the count.
 /// </summary>
 internal static void CopyFiles(string sourceDir, string targetDir, bool overwrite)
 {
  CopyFiles(sourceDir, targetDir, overwrite, false);
 }

 /// <summary>
 /// Creates the target folder if needed and returns how many files were copied. With onlyUpdated
 /// set, an existing target is replaced only when the source's last write time is strictly later.
 /// An older target still needs overwrite true, otherwise File.Copy throws.
 /// </summary>
 internal static int CopyFiles(string sourceDir, string targetDir, bool overwrite, bool onlyUpdated)
 {
  int copied = 0;
  string[] files = Directory.GetFiles(sourceDir);
  if (!Directory.Exists(targetDir)) Directory.CreateDirectory(targetDir);
  foreach (string file in files)
  {
   bool copyFile = true;
   string target = Path.Combine(targetDir, Path.GetFileName(file));
   if (onlyUpdated && File.Exists(target))
   {
    DateTime targetDate = File.GetLastWriteTime(target);
    DateTime sourceDate = File.GetLastWriteTime(file);
    copyFile = (DateTime.Compare(sourceDate, targetDate) > 0);
   }
   if (copyFile)
   {
    File.Copy(file, target, overwrite);
    copied++;
   }
  }
  return copied;
 }


 /// <summary>
 /// Copies with overwrite when the target is missing or strictly older than the source. Equal
 /// timestamps mean no copy, and the return value tells whether a copy was made.
 /// </summary>
 internal static bool UpdateFile(string source, string target)
 {
  bool update = true;
  if (File.Exists(target))
  {
   DateTime sourceDate = File.GetLastWriteTime(source);
   DateTime targetDate = File.GetLastWriteTime(target);
   update = (DateTime.Compare(sourceDate, targetDate) > 0);
  }
  if (update)
  {
   File.Copy(source, target, true);
   return true;
  }
  else
  {
   return false;
  }
 }

 internal static void CopyDir(string sourceDir, string targetDir, bool overwrite)
 {
  CopyDir(sourceDir, targetDir, overwrite, false);
 }

 /// <summary>
 /// Works depth first. Each subfolder is created and copied before the files of the current folder,
 /// so empty subfolders are reproduced too. The count is the total number of files copied at every
 /// level. Paths are built with AddBackSlash and so use backslash separators.
 /// </summary>
 internal static int CopyDir(string sourceDir, string targetDir, bool overwrite, bool onlyUpdated)
 {
  int result = 0;
  string[] dirs = Directory.GetDirectories(sourceDir);
  foreach (string dir in dirs)
  {
   string subDir = Path.GetFileName(dir);
   string subTargetDir = AddBackSlash(targetDir) + subDir;
   if (!Directory.Exists(subTargetDir)) Directory.CreateDirectory(subTargetDir);
   result += CopyDir(AddBackSlash(sourceDir) + subDir, subTargetDir, overwrite, onlyUpdated);
  }
  result += CopyFiles(sourceDir, targetDir, overwrite, onlyUpdated);
  return result;
 }

 /// <summary>
 /// Parses with the current culture and throws on text it cannot read; a null string gives
 /// DateTime.MinValue.
 /// </summary>
 internal static DateTime AsDate(string value)
 {
  return Convert.ToDateTime(value);
 }

 /// <summary>
 /// Same conversion as AsDate; the full DateTime is returned, date part included.
 /// </summary>
 internal static DateTime AsTime(string value)
 {
  return Convert.ToDateTime(value);
 }

 /// <summary>
 /// The XPath is evaluated relative to rootNode, and the text of the first match is returned, or
 /// defValue when nothing matches.
 /// </summary>
 internal static string getNodeValue(XmlNode rootNode, string nodePath, string defValue)
 {
  XmlNode node = rootNode.SelectSingleNode(nodePath);
  if (node != null)
  {
   return node.InnerText;
  }
  else
  {
   return defValue;
  }
 }

 internal static string getNodeValue(XmlNode rootNode, string nodePath)
 {
  return getNodeValue(rootNode, nodePath, string.Empty);
 }


 /// <summary>
 /// Returns the inner text of every match in document order, or an empty array when nothing
 /// matches.
 /// </summary>
 internal static string[] getNodesValues(XmlNode rootNode, string nodesPath)
 {
  XmlNodeList nodes = rootNode.SelectNodes(nodesPath);
  string[] result = new string[nodes.Count];
  for (int i = 0; i < nodes.Count; i++)
  {
   XmlNode node = nodes[i];
   result[i] = node.InnerText;
  }
  return result;
 }


 /// <summary>
 /// Each child of source is recreated as an element with the same name in target's document, and
 /// its inner XML is copied across. Source's children are therefore expected to be elements, and
 /// their own attributes are not carried over.
 /// </summary>
 internal static void copyNode(XmlNode source, XmlNode target)
 {
  foreach (XmlNode item in source.ChildNodes)
  {
   XmlNode newNode = target.OwnerDocument.CreateElement(item.Name);
   target.AppendChild(newNode);
   newNode.InnerXml = item.InnerXml;
  }
 }

 /// <summary>
 /// Hashes the UTF-8 bytes with MD5. BitConverter writes uppercase hex pairs joined by dashes, and
 /// removing the dashes leaves a 32-character hex string.
 /// </summary>
 internal static string getHashStr(string value)
 {
  using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
  {
   byte[] sourceBytes = System.Text.Encoding.UTF8.GetBytes(value);
   byte[] hash = md5.ComputeHash(sourceBytes);
   string base64String = BitConverter.ToString(hash).Replace("-", "");
   return base64String;
  }
 }

 /// <summary>
 /// Maps the text of each node's key child to the node itself. Nodes without that child are
 /// skipped, and when keys repeat the first node in document order is kept.
 /// </summary>
 internal static System.Collections.Hashtable createNodesTable(XmlNode rootNode, string XPath, string keyNodeName)
 {
  System.Collections.Hashtable result = new System.Collections.Hashtable();
  XmlNodeList nodeList = rootNode.SelectNodes(XPath);
  foreach (XmlNode node in nodeList)
  {
   XmlNode keyNode = node.SelectSingleNode(keyNodeName);
   if (keyNode != null)
   {
    if (!result.ContainsKey(keyNode.InnerText))
     result.Add(keyNode.InnerText, node);
   }
  }
  return result;
 }

 /// <summary>
 /// Uses "" as the default, so an empty value never creates a new node.
 /// </summary>
 internal static void setNodeValue(XmlNode rootNode, string nodeName, string value)
 {
  setNodeValue(rootNode, nodeName, value, "");
 }


 /// <summary>
 /// An existing node is always updated. A missing one is created only when value differs from
 /// defvalue, so defaults are not written out. A name starting with "@" creates an attribute on
 /// rootNode instead. Otherwise nodeName is used directly as the new element's name, so creation
 /// needs a plain name rather than a multi-step path.
 /// </summary>
 internal static void setNodeValue(XmlNode rootNode, string nodeName, string value, string defvalue)
 {
  if (rootNode.SelectSingleNode(nodeName) != null)
  {
   rootNode.SelectSingleNode(nodeName).InnerText = value;
  }
  else
  {
   if (value != defvalue)
   {
    if (!nodeName.StartsWith("@"))
    {
     XmlNode newNode = rootNode.OwnerDocument.CreateNode(XmlNodeType.Element, nodeName, "");
     newNode.InnerText = value;
     rootNode.AppendChild(newNode);
    }
    else
    {
     XmlAttribute attrib = rootNode.OwnerDocument.CreateAttribute(nodeName.Substring(1));
     attrib.InnerText = value;
     rootNode.Attributes.SetNamedItem(attrib);
    }
   }
  }
 }

 /// <summary>
 /// Converts from UTF-16 to ASCII with the standard encoders, so each character outside ASCII is
 /// replaced by "?" ("č" becomes "?"). toAscii maps letters instead.
 /// </summary>
 public static string toAscii1(string value)
 {
  System.Text.Encoding Ascii = System.Text.Encoding.ASCII;
  System.Text.Encoding utf = System.Text.Encoding.Unicode;

  byte[] utfBytes = utf.GetBytes(value);
  byte[] asciiBytes = System.Text.Encoding.Convert(System.Text.Encoding.Unicode, System.Text.Encoding.ASCII, utfBytes);
  char[] asciiChars = Ascii.GetChars(asciiBytes);
  string asciiString = new string(asciiChars);
  return asciiString;
 }

 /// <summary>
 /// The two strings line up by position and have equal length, so the index found in the first
 /// picks the plain letter in the second: "Říčany" becomes "Ricany". Characters not listed are kept
 /// as they are.
 /// </summary>
 public static string toAscii(string value)
 {
  string diacritics = "ÁÄÉĚËÍÏÓÖÚŮÜÝČĎŤŇŘŠŽáäéěëíïóöúůüýčďťňřšž";
  string normalChars = "AAEEEIIOOUUUYCDTNRSZaaeeeiioouuuycdtnrsz";

  string result = string.Empty;
  for (int i = 0; i < value.Length; i++)
  {
   char c = value[i];
   int pos = diacritics.IndexOf(c);
   if (pos != -1)
    result += normalChars[pos].ToString();
   else
    result += c.ToString();
  }

  return result;
 }

 /// <summary>
 /// Only space, tab, LF and CR count; other Unicode spaces such as no-break space do not.
 /// </summary>
 public static bool isWhiteSpace(char c)
 {
  string whitespace = " \t\n\r";
  return (whitespace.IndexOf(c) != -1);
 }

 /// <summary>
 /// Without tag context only collapsing and trimming apply.
 /// </summary>
 public static string clearWhiteSpace(string textValue)
 {
  return clearWhiteSpace(textValue, null, null, null);

 } 

    /// <summary>
    /// Collapses each whitespace run to one space and drops leading whitespace, because a space is
    /// written only after the first other character. A single trailing whitespace at the last index
    /// is dropped, but a longer trailing run keeps one space: "a " gives "a" while "a  " gives "a
    /// ". Afterwards the tag types can add spaces back at the edges.
    /// </summary>
    public static string clearWhiteSpace(string textValue, HtmlDoc.HtmlTagTypeEnum? inTag, HtmlDoc.HtmlTagTypeEnum? prevTag, HtmlDoc.HtmlTagTypeEnum? nextTag)
 {

  bool charFound = false;
  System.Text.StringBuilder newValue = new StringBuilder(textValue.Length);
  char prev = '\0';
  bool first = false;
  for (int i = 0; i < textValue.Length; i++)
  {
   char c = textValue[i];
   if (isWhiteSpace(c))
   {
    if (i == 0) first = true;
    if (i < textValue.Length-1)
     if (charFound)
      if (prev != ' ') newValue.Append(' ');
    prev = ' ';
   }
   else
   {
    charFound = true;
    newValue.Append(c);
    prev = c;
   }
   
  }

  // Tag rules apply inside INLINE or PARAGRAPH, or inside BOX when the next tag is INLINE. For
  // example " bold " between inline tags collapses to "bold", then gets a trailing and a leading
  // space back, giving " bold ".
  if (inTag != null && (inTag== HtmlDoc.HtmlTagTypeEnum.INLINE || inTag== HtmlDoc.HtmlTagTypeEnum.PARAGRAPH || (inTag== HtmlDoc.HtmlTagTypeEnum.BOX && nextTag!=null && nextTag== HtmlDoc.HtmlTagTypeEnum.INLINE)))
  {
   // Text made only of whitespace becomes a single space outside BOX; empty text stays empty
   // because prev is still '\0'.
   if (!charFound && prev == ' ' && inTag!= HtmlDoc.HtmlTagTypeEnum.BOX)
   {
    newValue = new StringBuilder(" ", textValue.Length);
   }
   else if (charFound && prev == ' ')
   {
    if (nextTag != null && nextTag== HtmlDoc.HtmlTagTypeEnum.INLINE)
    {
     newValue.Append(' ');
    }
   }
   // first records that the original text started with whitespace, which was dropped during
   // collapsing.
   if (charFound && first)
   {
    if (prevTag!=null && prevTag==HtmlDoc.HtmlTagTypeEnum.INLINE)
    {
     newValue.Insert(0, " ");
    }
   }
  }
  
  return newValue.ToString();

 }

 /// <summary>
 /// Returns true for the listed punctuation and digits; letters, underscore and whitespace return
 /// false.
 /// </summary>
 internal static bool isInvalidFirstCharInTagName(char c)
 {
  string whitespace = ".\\\"'+-0123456789*'%^@$&()[]{}<>:;,";
  if (whitespace.IndexOf(c) >= 0) return true;
  return false;
 }

 /// <summary>
 /// Strips parentheses first and then square brackets, so "([x])" becomes "[x]" and then "x", while
 /// "[(x)]" keeps its parentheses as "(x)".
 /// </summary>
 internal static string RemoveBrackets(string value)
 {
  return RemoveBrackets(RemoveBrackets(value, '(', ')'), '[', ']');
 }

 /// <summary>
 /// Strips the closing character only when the opening one was stripped. So "(abc" becomes "abc",
 /// "abc)" is unchanged, and "" gives "".
 /// </summary>
 internal static string RemoveBrackets(string value, char bracketOpening, char bracketClosing)
 {
  string result = value;
  if (value.StartsWith(string.Empty + bracketOpening))
  {
   result = value.Substring(1);
   if (result.EndsWith(string.Empty + bracketClosing))
   {
    result = result.Substring(0, result.Length - 1);
   }
  }

  return result;
 }

 /// <summary>
 /// Splits the text into top-level bracket groups and the plain runs between them: "a[b]c(d)" gives
 /// "a", "[b]", "c", "(d)". Two counters track nesting, and a group closes only when both return to
 /// zero. A closing character with no open group is kept as plain text. With withQuotes, everything
 /// up to the matching quote is copied without being checked. removeBrackets strips one outer pair
 /// from each piece.
 /// </summary>
 internal static string[] SplitByBrackets(string value, bool withQuotes, bool removeBrackets)
 {
  System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
  int opennedBracket = 0;
  int opennedParentheses = 0;
  bool inQuote = false;
  char quoteType = '\0';
  string item = string.Empty;

  for (int i = 0; i < value.Length; i++)
  {
   char c = value[i];
   if (!inQuote)
   {
    if (c == '[')
    {
     if (opennedBracket == 0 && opennedParentheses == 0)
     {
      if (!string.IsNullOrEmpty(item)) result.Add(item);
      item = string.Empty;
     }
     item += c.ToString();
     opennedBracket++;
    }
    else if (c == '(')
    {
     if (opennedParentheses == 0 && opennedBracket == 0)
     {
      if (!string.IsNullOrEmpty(item)) result.Add(item);
      item = string.Empty;
     }
     item += c.ToString();
     opennedParentheses++;
    }
    else if (c == ']' && opennedBracket > 0)
    {
     item += c.ToString();
     opennedBracket--;
     if (opennedBracket == 0 && opennedParentheses == 0)
     {
      if (!string.IsNullOrEmpty(item)) result.Add(item);
      item = string.Empty;
     }
    }
    else if (c == ')' && opennedParentheses > 0)
    {
     item += c.ToString();
     opennedParentheses--;
     if (opennedParentheses == 0 && opennedBracket == 0)
     {
      if (!string.IsNullOrEmpty(item)) result.Add(item);
      item = string.Empty;
     }
    }
    else if (withQuotes && (c == '\"' || c == '\''))
    {
     item += c.ToString();
     inQuote = true;
     quoteType = c;
    }
    else
    {
     item += c.ToString();
    }
   }
   else
   {
    item += c.ToString();
    if (c == quoteType)
    {
     inQuote = false;
    }
   }

  }

  if (!string.IsNullOrEmpty(item)) result.Add(item);

  if (removeBrackets)
  {
   for (int i = 0; i < result.Count; i++)
   {
    string val = result[i];
    val = RemoveBrackets(val, '[', ']');
    val = RemoveBrackets(val, '(', ')');
    result[i] = val;
   }
  }
  return result.ToArray();
 }

 /// <summary>
 /// Splits on the separator only at depth zero and outside quotes: "a,(b,c),d" on "," gives "a",
 /// "(b,c)", "d". The separator is found by checking whether the current piece ends with it, so
 /// multi-character separators work. A leading separator yields an empty first piece, but a
 /// trailing one adds no empty last piece.
 /// </summary>
 internal static string[] SplitBySeparatorUseBracketing(string value, string separator, bool withQuotes)
 {
  System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
  int opennedBracket = 0;
  int opennedParentheses = 0;
  bool inQuote = false;
  char quoteType = '\0';
  string item = string.Empty;

  for (int i = 0; i < value.Length; i++)
  {
   char c = value[i];
   if (!inQuote)
   {
    if (c == '[')
    {
     item += c.ToString();
     opennedBracket++;
    }
    else if (c == '(')
    {
     item += c.ToString();
     opennedParentheses++;
    }
    else if (c == ']' && opennedBracket > 0)
    {
     item += c.ToString();
     opennedBracket--;
    }
    else if (c == ')' && opennedParentheses > 0)
    {
     item += c.ToString();
     opennedParentheses--;
    }
    else if (withQuotes && (c == '\"' || c == '\''))
    {
     item += c.ToString();
     inQuote = true;
     quoteType = c;
    }
    else
    {
     item += c.ToString();
     if (opennedBracket == 0 && opennedParentheses == 0)
     {

      string end = Right(item, separator.Length);

      if (end == separator)
      {
       item = item.Substring(0, item.Length - separator.Length);
       result.Add(item);
       item = string.Empty;
      }
     }
    }
   }
   else
   {
    item += c.ToString();
    if (c == quoteType)
    {
     inQuote = false;
    }
   }

  }

  if (!string.IsNullOrEmpty(item))
  {
   result.Add(item);
  }
  return result.ToArray();
 }

 /// <summary>
 /// Returns the last count characters: the whole string when count reaches its length, and "" when
 /// count is zero or negative.
 /// </summary>
 private static string Right(string value, int count)
 {
  if (count >= value.Length)
  {
   return value;
  }
  else if (count > 0)
  {
   int start = value.Length - count;
   return value.Substring(start, count);
  }
  else
   return string.Empty;
 }

 /// <summary>
 /// Matches only the ASCII digits 0 to 9, unlike char.IsDigit.
 /// </summary>
 internal static bool CharIsNumber(char c)
 {
  return c == '0' || c == '1' || c == '2' || c == '3' || c == '4' || c == '5' || c == '6' || c == '7' || c == '8' || c =='9';
 }

 /// <summary>
 /// isAcademicTitlePart matches these lowercase entries against a token, or against the token
 /// joined with one or two tokens before it.
 /// </summary>
 private static string[] titleParts = new string[]
 {"ph","ph.d","ph.d.","rndr","judr","pharmdr","rsdr","ing", "arch", "mudr", "mddr", "msdr", "mvdr", "mga", "mgr", "thdr", "paeddr", "rcdr", "dr", "ak", "arch", "soch", "akad", "mal", "msc", "bc", "doc", "prof", "csc", "brig", "gen"};

 /// <summary>
 /// isShorthand matches these lowercase entries against a single token only.
 /// </summary>
 private static string[] shortHands = new string[] {  "svob", "des", "mjr", "gen", "pplk", "rtn", "por", "ppor", "plk", "tit", "zkr", "str", "atd", "apod", "etc", "aj", "stř", "chem", "mn" ,"ž" ,"m" ,"bud" ,"násl" ,"jm" ,"mj" ,"os" ,"odb" ,"podst" ,"příd" ,"příjm" ,"příč" ,"srov" ,"viz" ,"s" ,"st" ,"tj" ,"tzv" ,"vl" ,"zn" ,"spis" ,"zvl" };

 /// <summary>
 /// Gathers tokens into buff and cuts a sentence where a separator is followed by whitespace, or
 /// right at the separator when SpaceBetweenSentencesRequired is off. maxCount bounds the count
 /// only when the text left is long enough: for a 100-character line with MinRemainingLen 10, the
 /// loop stops when sentence lengths plus one each are under 90. shortened is then set and the rest
 /// is dropped. Otherwise the whole line is split.
 /// </summary>
 public static string[] SplitSentences(string line, int maxCount, SentenceSplitOptions options, int firstSentenceLen, out bool shortened)
 {
  shortened = false;
  System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
  Quaretix.InShop.Utils.StringTokenizer tokenizer = new Quaretix.InShop.Utils.StringTokenizer(line);
  tokenizer.QuoteString = false;
  string buff = string.Empty;
  Quaretix.InShop.Utils.Token last = null;
  Quaretix.InShop.Utils.Token prevLast = null;
  Quaretix.InShop.Utils.Token prevPrevLast = null;
  int strLen = 0;
  bool isTitlePart = false;
  bool previousIsNumber = false;
  bool previousIsShorthand = false;
  bool previousWhitespace = false;
  Quaretix.InShop.Utils.Token token;

  int MinSentenceLen = options.MinSentenceLen;

  // The first sentence's threshold is lowered by firstSentenceLen; after the first cut maxLen
  // drops to 0. With MinSentenceLen 6, "Hello." is not a cut on its own because 5 + 0 is not above
  // 6.
  int maxLen = firstSentenceLen;

  while ((token = tokenizer.Next()) != null)
  {
   if (token.Kind == TokenKind.EOF)
   {
    break;
   }
   if (string.IsNullOrEmpty(token.Value)) continue;

   string last2 = token.Value;
   // last2, last3 and last4 join the current token with up to three earlier ones. This lets
   // separators such as "&#8230;" and titles such as "ph.d." be recognised even when the tokenizer
   // splits them into pieces.
   if (last != null) last2 = last.Value + last2;

   string last3 = last2;
   if (prevLast != null) last3 = prevLast.Value + last3;

   string last4 = last3;
   if (prevPrevLast != null) last4 = prevPrevLast.Value + last4;

   string tokenValue = token.Value;
   bool maybeSentenceEnd = false;
   if (token.Kind == TokenKind.SPECIAL)
   {
    // Only SPECIAL tokens can end a sentence, and buff does not yet hold the current token when
    // its length is compared.
    maybeSentenceEnd = isSentenceSeparator(tokenValue) || isSentenceSeparator(last2) || isSentenceSeparator(last3);
    if (maybeSentenceEnd)
    {
     maybeSentenceEnd = (buff.Length + maxLen) > MinSentenceLen;
    }
   }

   bool isSentenceEnd = false;
   bool nextSentenceBegin = false;
   if (maybeSentenceEnd && !(options.SpaceBetweenSentencesRequired))
   {
    nextSentenceBegin = true;
   }
   else if (previousWhitespace)
   {
    nextSentenceBegin = startsWithWhiteSpace(tokenValue);
   }
   if (nextSentenceBegin)
   {
    buff = buff + token.Value;

    // A title or a shorthand just before the separator cancels the cut. In "the prof. said",
    // "prof" sets isTitlePart, so the following space does not split.
    if (!isTitlePart && !previousIsShorthand)
    {
     if (!options.SplitNumbers)
      isSentenceEnd = !previousIsNumber && !isNumber(tokenValue);
     else
      isSentenceEnd = true;

     if (isSentenceEnd)
     {
      maxLen = 0;
      if (!options.IgnoreWhitespace || (buff.Trim() != string.Empty))
      {
       result.Add(buff);
       strLen = strLen + buff.Length;
       strLen++;
      }
      buff = string.Empty;

      if (result.Count == maxCount)
      {
       // The check runs only when the count equals maxCount exactly; if the text left is too
       // short, splitting continues and the limit is not checked again.
       if (strLen < (line.Length - options.MinRemainingLen))
       {
        shortened = true;
        break;
       }
      }
     }
    }
    isTitlePart = false;
   }
   else
   {
    buff = buff + token.Value;
    if (token.Kind != TokenKind.WHITESPACE && token.Kind != TokenKind.EOL)
    {
     if (!isTitlePart && (isAcademicTitlePart(token.Value) || isAcademicTitlePart(last2) || isAcademicTitlePart(last3)))
     {
      isTitlePart = true;
     }
     previousIsNumber = isNumber(token.Value);
     previousIsShorthand = isShorthand(token.Value);
     // The flag is left unchanged by whitespace tokens and by cut points, and is updated only by
     // the next other token.
     previousWhitespace = maybeSentenceEnd;
    }
   }

   prevPrevLast = prevLast;
   prevLast = last;
   last = token;
  }

  // The remaining text becomes the last sentence unless IgnoreWhitespace is on and it is all
  // whitespace; after a shortened stop buff is empty.
  if (!string.IsNullOrEmpty(buff))
  {
   if (!options.IgnoreWhitespace || !string.IsNullOrEmpty(buff.Trim())) result.Add(buff);
  }

  return result.ToArray();

 }

 /// <summary>
 /// If the tokenizer gives "one", " ", "two", the result is "one " and "two": any WHITESPACE token
 /// is appended and ends the word. A SPECIAL separator ends a word right away only when
 /// SpaceBetweenWordsRequired is off; otherwise it waits for whitespace or EOL. Separators end
 /// words only once buff is longer than MinWordLen. EOL and EOF text is never added. maxCount works
 /// as in SplitSentences.
 /// </summary>
 public static string[] SplitWords(string line, int maxCount, WordsSplitOptions options, out bool shortened)
 {
  shortened = false;
  System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
  Quaretix.InShop.Utils.StringTokenizer tokenizer = new Quaretix.InShop.Utils.StringTokenizer(line);
  tokenizer.QuoteString = false;
  string buff = string.Empty;
  Quaretix.InShop.Utils.Token last = null;
  Quaretix.InShop.Utils.Token prevLast = null;
  Quaretix.InShop.Utils.Token prevPrevLast = null;
  int strLen = 0;
  bool prevWordEnd = false;
  bool previousIsNumber = false;
  Quaretix.InShop.Utils.Token token;

  int MinWordLen = options.MinWordLen;

  while ((token = tokenizer.Next()) != null)
  {
   if (token.Kind == TokenKind.EOF)
   {
    break;
   }
   if (string.IsNullOrEmpty(token.Value)) continue;

   string tokenValue = token.Value;
   bool maybeWordEnd = false;
   if (token.Kind == TokenKind.SPECIAL || token.Kind == TokenKind.WHITESPACE)
   {
    maybeWordEnd = token.Kind == TokenKind.WHITESPACE || isWordSeparator(tokenValue);
    maybeWordEnd = maybeWordEnd && (buff.Length > MinWordLen);
   }

   bool isWordEnd = false;
   bool nextWordBegin = false;
   if ((maybeWordEnd && !(options.SpaceBetweenWordsRequired)) || token.Kind == TokenKind.WHITESPACE)
   {
    nextWordBegin = true;
   }
   else if (prevWordEnd)
   {
    nextWordBegin = token.Kind == TokenKind.WHITESPACE || token.Kind == TokenKind.EOL || token.Kind == TokenKind.EOF;
   }
   if (nextWordBegin)
   {
    if (token.Kind != TokenKind.EOL && token.Kind != TokenKind.EOF)
     buff = buff + token.Value;
    // Here SplitNumbers set turns on the number check, so a number next to the cut keeps the word
    // going; in SplitSentences the check runs when SplitNumbers is off.
    if (options.SplitNumbers)
    {
     isWordEnd = !previousIsNumber && !isNumber(tokenValue);
    }
    else
     isWordEnd = true;

    if (isWordEnd)
    {
     buff.Trim();
     result.Add(buff);
     strLen = strLen + buff.Length;
     strLen++;
     buff = string.Empty;

     if (result.Count == maxCount)
     {
      if (strLen < (line.Length - options.MinRemainingLen))
      {
       shortened = true;
       break;
      }
     }
    }
   }
   else
   {
    buff = buff + token.Value;
    if (token.Kind != TokenKind.WHITESPACE && token.Kind != TokenKind.EOL)
    {
     previousIsNumber = isNumber(token.Value);
    }
    prevWordEnd = maybeWordEnd;
   }

   prevPrevLast = prevLast;
   prevLast = last;
   last = token;
  }

  if (!string.IsNullOrEmpty(buff)) result.Add(buff);

  return result.ToArray();
 }

 /// <summary>
 /// Settings read by SplitSentences; a new instance gives the defaults.
 /// </summary>
 public class SentenceSplitOptions
 {
  /// <summary>
  /// Compared with the buffered length, plus the first-sentence allowance, before a separator; the
  /// buffer must be strictly longer.
  /// </summary>
  public int MinSentenceLen = 6;

  /// <summary>
  /// Mezera za koncem věty nemusí následovat
  /// </summary>
  public bool SpaceBetweenSentencesRequired = true;

  /// <summary>
  /// Má se čísla za koncem věty považovat jako oddělovač, nebo začátek nové?
  /// </summary>
  public bool SplitNumbers = false;

  /// <summary>
  /// Minimální velikost zbývajících znaků (jinak platnost ignornuje)
  /// </summary>
  public int MinRemainingLen = 10;

  /// <summary>
  /// Ignorovat WhiteSpace úseky
  /// </summary>
  public bool IgnoreWhitespace = true;
 }

 /// <summary>
 /// Settings read by SplitWords; a new instance gives the defaults.
 /// </summary>
 public class WordsSplitOptions
 {

  /// <summary>
  /// Minimální délka slova
  /// </summary>
  public int MinWordLen = 1;

  /// <summary>
  /// Mezera za koncem slova nemusí následovat
  /// </summary>
  public bool SpaceBetweenWordsRequired = true;

  /// <summary>
  /// Má se čísla za koncem slova považovat jako oddělovač, nebo začátek nového slova?
  /// </summary>
  public bool SplitNumbers = false;

  /// <summary>
  /// Minimální velikost zbývajících znaků (jinak platnost ignornuje)
  /// </summary>
  public int MinRemainingLen = 5;
 }

 /// <summary>
 /// Looks only at the first character; null or empty gives false.
 /// </summary>
 private static bool startsWithWhiteSpace(string p)
 {
  if (!string.IsNullOrEmpty(p))
  {
   bool result = isWhiteSpace(p[0]);
   return result;
  }
  else
   return false;
 }

 /// <summary>
 /// An empty string counts as whitespace because the loop never runs; a null string throws.
 /// </summary>
 internal static bool isWhiteSpace(string text)
 {
  for (int i = 0; i < text.Length; i++)
  {
   char c = text[i];
   if (c == ' ' || c == '\r' || c == '\n' || c == '\t') continue;
   else
    return false;
  }
  return true;
 }

 /// <summary>
 /// Exact matches only, so three separate dots are not a separator, while the single ellipsis
 /// character and the listed entity text are, each also with a "]" after it.
 /// </summary>
 internal static bool isSentenceSeparator(string word)
 {
  return (word == "." || word == "?" || word == "!"
  || word == "…]" || word == "…" || word == "&#8230;" || word == "&#8230;]");
 }

 /// <summary>
 /// Unlike the sentence separators, this list also has comma, semicolon, colon, slash and both
 /// parentheses.
 /// </summary>
 private static bool isWordSeparator(string word)
 {
  return (word == "." || word == "?" || word == "!"
  || word == "," || word == "…" || word == ";" || word == ":" || word == "/" || word == "(" || word == ")");
 }

 /// <summary>
 /// The word is lowercased before lookup, so "Ph.D." matches "ph.d.".
 /// </summary>
 private static bool isAcademicTitlePart(string word) // ph.d., ph.d, dr, etc
 {
  int idx = Array.IndexOf(titleParts, word.ToLower());
  return idx != -1;
 }

 /// <summary>
 /// Case-insensitive lookup in shortHands.
 /// </summary>
 private static bool isShorthand(string word) // apod.
 {
  int idx = Array.IndexOf(shortHands, word.ToLower());
  return idx != -1;
 }

 /// <summary>
 /// Uses Int32.TryParse with the current culture, so a sign and surrounding whitespace are
 /// accepted, but "1.5" or values outside the int range are not.
 /// </summary>
 private static bool isNumber(string word) // 125, 500, ect.
 {
  int number;
  if (Int32.TryParse(word, out number)) return true;

  return false;
 }

 /// <summary>
 /// Walks back from the end past ')', whitespace, '"' and the characters with codes 8222 and 8220,
 /// and cuts just after the first other character. "Done.) " gives "Done.". Index 0 is never
 /// checked, so when every later character is skippable, as in "a  ", the text comes back
 /// unchanged.
 /// </summary>
 internal static string trimSentenceEnd(string sentence)
 {
  string result = sentence;
  for (int i = sentence.Length - 1; i > 0; i--)
  {
   char c = sentence[i];
   if (isSentenceSeparator(c.ToString()))
   {
    result = sentence.Substring(0, i+1);
    return result;
   }
   else if (c == ')' || isWhiteSpace(c) || c == '\"' || c== 8222 || c== 8220)
   { }
   else
   {
    result = sentence.Substring(0, i + 1);
    return result;
   }
  }
  return result;
 }

}
}

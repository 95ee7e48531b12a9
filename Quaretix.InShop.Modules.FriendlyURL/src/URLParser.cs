using System;
using System.Text;
using System.Collections.Generic;
using System.Web;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.Modules.FriendlyURL
{  
  /// <summary>
  /// Parsing of URL.
  /// </summary>
  public class URLParser : ILazyMaster<string>
  {
    #region Constructors

    /// <summary>
    /// Creates new instance of URL Parser.
    /// </summary>
    public URLParser()
    {
      // The empty URL and the two lazy parsers are created up front, and the parsed state counts
      // as valid, so an empty parser can be edited at once without a Parse call.
      _URL = "";
      //
      _Path = new PathParser_Lazy(this);
      _QueryString = new QueryStringParser_Lazy(this);
      _Port = null;
      IsValidWholeURL = true;
      IsValidParsedURL = true;
    }


    /// <summary>
    /// Creates new instance of URL Parser from given URL string.
    /// </summary>
    /// <param name="Url">Original URL string.</param>
    public URLParser(string Url) : this(Url, (string)null)
    {
    }


    /// <summary>
    /// Creates new instance of URL Parser from given URL and PathInfo string.
    /// </summary>
    /// <param name="Url">Original URL string. Can contains PathInfo and QueryString.</param>
    /// <param name="PathInfo">Original PathInfo string. Can be null.</param>
    public URLParser(string Url, string PathInfo)
    {
      _URL = Url;
      // Counts the non-empty segments of PathInfo, so "/a//b/" gives 2. The count is passed to the
      // path parser when Parse creates it.
      _PathInfoSegmentsCount = string.IsNullOrEmpty(PathInfo) ? 0 : PathInfo.Split(PathInfoSplitChars, StringSplitOptions.RemoveEmptyEntries).Length; // Zjisteni poctu mist, kolik se nachazi v HttpContext.Current.Request.Url.LocalPath
      _Port = null;
      IsValidWholeURL = true;
      // Only the raw string is stored here; parts are split out on first access through Parse.
      IsValidParsedURL = false;
    }


    /// <summary>
    /// Creates new instance of URL Parser from given URL string.
    /// </summary>
    /// <param name="Url">Original URL string. Can contains PathInfo and QueryString.</param>
    /// <param name="Relative">Such a URL is relative.</param>
    /// <remarks>If Url string does not contains protocol element (in the form of "XXX://", where XXX is "http" probably) and "Relative" parameter is true,
    /// also not specified host and port number parameters are suppossed, that the URL is relative in content of local host.</remarks>
    public URLParser(string Url, bool Relative)
    {
      _URL = Url;
      _Port = null;
      _IsRelative = Relative;
      IsValidWholeURL = true;
      IsValidParsedURL = false;
    }

    /// <summary>
    /// Creates new instance of URL Parser from given URI.
    /// </summary>
    /// <param name="URI">Original URI.</param>
    public URLParser(Uri URI) : this(StringUtils.SafeToString(URI))
    {
    }

    #endregion


    #region Getter / Setter

    /// <summary>
    /// Apply for this URL relative form.
    /// </summary>
    public bool IsRelative
    {
      get { return _IsRelative; }
      set
      {
        if (_IsRelative != value)
        {
          // Parse has to run before the flag changes, because Parse overwrites _IsRelative with
          // the value read from the URL.
          if (!IsValidParsedURL) Parse();
          IsValidWholeURL = false;
          _IsRelative = value;
        }
      }
    }


    /// <summary>
    /// Gets or Sets Protocol part of URL. [Protocol]://[Host]/[Path].
    /// </summary>
    public string Protocol
    {
      get
      {
        if (!IsValidParsedURL) Parse();
        return _Protocol;
      }
      set
      {
        if (!IsValidParsedURL) Parse();
        _Protocol = value;
        IsValidWholeURL = false;
      }
    }


    /// <summary>
    /// Gets or Sets Server Host part of URL. [Protocol]://[Host]/[Path].
    /// </summary>
    public string Host
    {
      get
      {
        if (!IsValidParsedURL) Parse();
        return _Host;
      }
      set 
      {
        if (!IsValidParsedURL) Parse();
        _Host = value;
        IsValidWholeURL = false;
      }
    }


    /// <summary>
    /// Gets or Sets Server Port part of URL. [Protocol]://[Host][:Port]/[Path].
    /// </summary>
    public int? Port
    {
      get
      {
        if (!IsValidParsedURL) Parse();
        return _Port;
      }
      set
      {
        if (!IsValidParsedURL) Parse();
        // A null, zero or negative port is stored as 80 whatever the protocol is.
        _Port = value > 0 ? value : 80;
        IsValidWholeURL = false;
      }
    }


    /// <summary>
    /// Gets or Sets path (URL path but unescaped).
    /// </summary>
    public string Path
    {
      get 
      {
        if (!IsValidParsedURL) Parse();
        return _Path.Path;
      }
      set
      {
        // A value starting with "/" marks the URL as relative; any other value gets a leading "/"
        // and marks it as absolute. A null value throws here.
        if (!IsValidParsedURL) Parse();
        //
        if (value.StartsWith("/"))
        {
          _IsRelative = true;
          _Path.Path = value;
        }
        else
        {
          _IsRelative = false;
          _Path.Path = "/" + value;
        }
      }
    }


    /// <summary>
    /// Read access to items of URL path.
    /// </summary>
    public PathParser PathItems
    {
      get
      {
        if (!IsValidParsedURL) Parse();
        return _Path;
      }
    }


    /// <summary>
    /// Gets or Sets the document name (URL path including this name).
    /// </summary>
    public string Document
    {
      get
      {
        if (!IsValidParsedURL) Parse();
        return _Path.Document.WholeFileName;
      }
      set
      {
        if (!IsValidParsedURL) Parse();
        _Path.Document.WholeFileName = value;
      }
    }


    /// <summary>
    /// Gets or Sets URL query string.
    /// </summary>
    public string QueryString
    {
      get
      {
        if (!IsValidParsedURL) Parse();
        return _QueryString.QueryString;
      }
      set
      {
        if (!IsValidParsedURL) Parse();
        _QueryString.QueryString = value;
      }
    }


    /// <summary>
    /// Read access to items of QueryString parts (unescaped values).
    /// </summary>
    public QueryStringParser_Lazy QueryStringItems
    {
      get
      {
        if (!IsValidParsedURL) Parse();
        return _QueryString;
      }
    }

    
    /// <summary>
    /// Gets or sets the complete URL string.
    /// </summary>
    /// <remarks>Special chars are not escaped in the URL!</remarks>
    public string Url
    {
      get
      {
        if (!IsValidWholeURL)
        {
          // The string is rebuilt from the parsed parts only after a setter or a slave parser has
          // marked it stale.
          _URL = AssembleURL(_Protocol, _Host, _Port, _Path.Path, _QueryString.QueryString, _IsRelative);
          IsValidWholeURL = true;
        }
        return _URL;
      }
      set 
      {
        _URL = StringUtils.IsNull(value, "");
        //
        IsValidWholeURL = true;
        // The parts are re-parsed lazily, and both slave parsers are invalidated so they ask this
        // master again for their values.
        IsValidParsedURL = false;
        //
        if (_QueryString != null) ((ILazySlave)_QueryString).Invalidate();
        if (_Path != null) ((ILazySlave)_Path).Invalidate();
      }
    }

    public bool ForcedDebugLog
    {
      get
      {
        // Computed once from the query string and cached; a later change to the URL does not
        // refresh it.
        if(!_ForcedDebugLog.HasValue)
        {
          _ForcedDebugLog = false;
          if(this.QueryStringItems["ForcedDebugLog"]!=null)
          {
            _ForcedDebugLog = (QueryStringItems["ForcedDebugLog"]=="1");
          }
        }

        return _ForcedDebugLog.Value;
      }
      set
      {
        _ForcedDebugLog=value;
      }
    }
    #endregion


    #region "Methods ..."


    /// <summary>
    /// ParseURL also resets _IsRelative from the URL text. Existing slave parsers get new values
    /// instead of being replaced, so references handed out through PathItems and QueryStringItems
    /// stay current.
    /// </summary>
    private void Parse()
    {
      string path, qstring;
      //
      ParseURL(_URL, out _Protocol, out _Host, out _Port, out path, out qstring, out _IsRelative);
      //
      if (_Path == null)
        _Path = new PathParser_Lazy(path, _PathInfoSegmentsCount, this);
      else
        _Path.Path = path;
      //
      if (_QueryString == null)
        _QueryString = new QueryStringParser_Lazy(qstring, this);
      else
        _QueryString.QueryString = qstring;
      //
      IsValidParsedURL = true;
    }


    /// <summary>
    /// Create one URL string from protocol, server name, port number, separated path items and separated querystring items.
    /// </summary>
    /// <param name="Protocol">Protocol part of URL (for example "http", "https", "ftp", etc.)</param>
    /// <param name="Host">Host part of URL (for example "www.website.cz")</param>
    /// <param name="Port">Port number part of URL (for example 80, default value depends on used protocol)</param>
    /// <param name="Path">URL path part (for example "/folder/subfolder/file.aspx")</param>
    /// <param name="QueryString">QueryString part of URL (for example "param1=value1&amp;param2=value2")</param>
    /// <returns>Formatted URL string.</returns>
    public static string AssembleURL(string Protocol, string Host, int? Port, string Path, string QueryString, bool IsRelative)
    {
      // Test na prazdne retezce ...
      StringBuilder sb = new StringBuilder();
      //
      // Sestaveni casti URL nese zneni protokolu, domeny a cisla portu ...
      if (!IsRelative)
      {
        // Chybejici parametry doplnime ziskanim z kontextu protokolu a serveru HTTP ...
        if (string.IsNullOrEmpty(Host)) Host = HttpContext.Current.Request.Url.Host;
        // Missing host or protocol is taken from the current request, so this branch needs a live
        // HttpContext.
        if (string.IsNullOrEmpty(Protocol)) Protocol = HttpContext.Current.Request.Url.Scheme;
        //
        sb.Append(Protocol);
        sb.Append("://");
        sb.Append(Host);
        if (Port != null &&
            !(
              (Protocol.ToLower() == "http" && Port == 80) ||
              (Protocol.ToLower() == "https" && Port == 443) ||
              (Protocol.ToLower() == "ftp" && Port == 21)
            )
           )
        {
          sb.Append(":");
          sb.Append(Port.ToString());
        }
      }
      // Dopisujeme casti s poctetymi fiskami (/), alespon jedno lomitko ma byt urcene ...
      if (!string.IsNullOrEmpty(Path))
        if (!Path.StartsWith("/")) sb.Append("/"); // Zaciname pokud mozno lomitkem ...
      // The `Path == "/"` test adds nothing, because a non-empty path already passes the first
      // test; an empty or null path adds nothing to the URL.
      if (!string.IsNullOrEmpty(Path) || Path == "/") sb.Append(Path);
      //
      // QueryString ...
      if (!string.IsNullOrEmpty(QueryString))
      {
        sb.Append("?");
        sb.Append(QueryString);
      }
      //
      return sb.ToString();
      //
    }


    /// <summary>
    /// Create one URI object from protocol, server name, port number, separated path items and separated querystring items.
    /// </summary>
    /// <param name="Protocol">Protocol part of URI (for example "http", "https", "ftp", etc.)</param>
    /// <param name="Host">Host part of URI (for example "www.website.cz")</param>
    /// <param name="Port">Port number part of URI (for example 80, default value depends on used protocol)</param>
    /// <param name="Path">URI path part (for example "/folder/subfolder/file.aspx")</param>
    /// <param name="QueryString">QueryString part of URI (for example "param1=value1&amp;param2=value2")</param>
    /// <returns>Formatted URI object.</returns>
    public static Uri AssembleURI(string Protocol, string Host, int? Port, string Path, string QueryString, bool IsRelative)
    {
      UriBuilder UriBldr = new UriBuilder();
      // Sestaveni casti URL nese zneni protokolu, domeny a cisla portu ...
      if (!IsRelative)
      {
        // Chybejici parametry doplnime ziskanim z kontextu protokolu a serveru HTTP ...
        if (string.IsNullOrEmpty(Host)) Host = HttpContext.Current.Request.Url.Host;
        // This needs a live HttpContext for the same reason as AssembleURL. For a relative URL the
        // builder keeps its default scheme and host.
        if (string.IsNullOrEmpty(Protocol)) Protocol = HttpContext.Current.Request.Url.Scheme;
        //
          UriBldr.Scheme = Protocol;

        UriBldr.Host = Host;
        //
        if (Port != null)
          UriBldr.Port = (int)Port;
      }
      //
      UriBldr.Path = Path;
      //
      // QueryString ...
      if (!string.IsNullOrEmpty(QueryString))
        UriBldr.Query = QueryString;
      //
      return UriBldr.Uri;
      //
    }


    /// <summary>
    /// Parse URL string to protocol, server name, port number, separated path items and separated querystring items.
    /// </summary>
    /// <param name="Url">String containing URL.</param>
    /// <param name="Path">URL path part (for example "/folder/subfolder/file.aspx")</param>
    /// <param name="QueryString">QueryString part of URL (for example "param1=value1&amp;param2=value2")</param>
    public static void ParseURL(string Url, out string Protocol, out string Host, out int? Port, out string Path, out string QueryString, out bool IsRelative)
    {
      if (string.IsNullOrEmpty(Url))
      {
        Protocol = "";
        Host = "";
        // For an empty input the port is 80 and the URL is marked absolute with empty protocol and
        // host.
        Port = 80;
        Path = "/";
        QueryString = "";
        IsRelative = false;
      }
      else
      {
        IsRelative = (!Url.ToLower().StartsWith("http"));
        //
        if (IsRelative)
        {
          // Zajistime, ze Url je v poradku, tedy zacina '/'
          if (!Url.StartsWith("/")) Url = "/" + Url;
          //
          // Nepouzivam vlastnost Uri.IsWellFormedUriString(Url, UriKind.Relative) protoze
          //  Url = "http://null/page1.aspx?param1=" by nesplnila tuto podminku.
          Url = "http://null" + Url;
        }

        // A literal "+" in the path is escaped first so that UrlDecode below keeps it as "+" rather
        // than turning it into a space. In the query string "+" stands for a space and is kept.
        int QueryStart = Url.IndexOf('?');
        if (QueryStart < 0) QueryStart = Url.Length;
        Url = Url.Substring(0, QueryStart).Replace("+", "%2B") + Url.Substring(QueryStart);

        // A malformed URL throws UriFormatException here.
        UriBuilder ub = new UriBuilder(Url);

        if (!IsRelative)
        {
          Protocol = ub.Scheme;
          Host = ub.Host;
          Port = ub.Port;
        }
        else
        {
          Protocol = null;
          Host = null;
          Port = null;
        }

        // The path is stored unescaped, so "%20" becomes a space. The query string keeps its
        // escaping.
        string Path1 = HttpUtility.UrlDecode(ub.Path);
        Path = Path1;

        // Querystring ...
        QueryString = ub.Query;

        if (ub.Query.StartsWith("?"))
          QueryString = ub.Query.Remove(0, 1);
        else
          QueryString = ub.Query;
      }
    }


    /// <summary>
    /// Get formated URL string.
    /// </summary>
    /// <returns>Formated URL string.</returns>
    public override string ToString()
    {
      return Url;
    }


    /// <summary>
    /// Get formated URI object.
    /// </summary>
    /// <returns>Formated URI object.</returns>
    public Uri ToUri()
    {
      if (IsValidParsedURL)
        return AssembleURI(_Protocol, _Host, _Port, _Path.Path, _QueryString.QueryString, _IsRelative);

      else
      {
        // This path is reached only when the string is valid and has not been parsed, so
        // _IsRelative is whatever the constructor set.
        if (IsValidWholeURL)
          return new Uri(_URL, (_IsRelative ? UriKind.Relative : UriKind.Absolute));
        //
        else
          throw new Exception("URLParser is in invalid state");
      }
    }


    /// <summary>
    /// Decode URL (unescape path, querystring...).
    /// </summary>
    public void UrlDecode()
    {
      Url = Uri.UnescapeDataString(Url);
    }


    /// <summary>
    /// Encode URL (escape path, querystring...).
    /// </summary>
    public void UrlEncode()
    {
      Url = Uri.EscapeUriString(Url);
    }

    #endregion


    #region ILazyMaster implementation

    // ILazyMaster<string>.GetActualValue()
    string ILazyMaster<string>.GetActualValue(object Sender)
    {
      // The slave that asked gets its value returned, and the other slave is set directly. Once
      // the parts are already valid, the method returns "" and does not parse.
      if (!IsValidParsedURL)
      {
        string SubPath, SubQueryString;
        //
        ParseURL(_URL, out _Protocol, out _Host, out _Port, out SubPath, out SubQueryString, out _IsRelative);
        //
        if (Sender == _Path)
        {
          if (_QueryString == null)
            _QueryString = new QueryStringParser_Lazy(SubQueryString, this);
          else
            _QueryString.QueryString = SubQueryString;
          return SubPath;
        }
        else if (Sender == _QueryString)
        {
          if (_Path == null)
            _Path = new PathParser_Lazy(SubPath, _PathInfoSegmentsCount, this);
          else
            _Path.Path = SubPath;
          //
          return SubQueryString;
        }
      }
      //
      return "";
    }

    // ILazyMaster<string>.SlaveChangedNotification()
    void ILazyMaster<string>.SlaveChangedNotification(object Sender)
    {
      if (!IsValidParsedURL)
        Parse();
      // A slave parser changed, so the whole URL string must be rebuilt on the next read.
      IsValidWholeURL = false;
    }

    #endregion

    #region BC

    /// <summary>
    /// Uri always starts with '\'. Is escaped now.
    /// </summary>
    public bool UsePreencodedItems = false;

    #endregion

    #region Private members

    private string _Protocol, _Host;
    private int? _Port;
    private PathParser_Lazy _Path;
    private QueryStringParser_Lazy _QueryString;
    private string _URL;
    private int _PathInfoSegmentsCount;
    //
    private bool _IsRelative;
    //
    private bool IsValidWholeURL, IsValidParsedURL;
    //
    private bool? _ForcedDebugLog = null;

    #endregion
    private static char[] PathInfoSplitChars = new char[] { '/' };
  }


  /// <summary>
  /// Holds the path split into its segments, one item per segment, with no slashes.
  /// </summary>
  internal class VirtualPathBuilder : List<string>
  {
    public VirtualPathBuilder(string Path)
      : base(StringUtils.SeparatePathParts(Path))
    {
    }


    /// <summary>
    /// Find the index of requested Content using the case insensitive comparison.
    /// </summary>
    /// <param name="Content">Requested Content.</param>
    /// <param name="IgnoreCase">Case Insensitive if true.</param>
    /// <returns>Index if match is found, -1 otherwise.</returns>
    public int FindPathPart(string Content, bool IgnoreCase)
    {
      for (int i = 0; i < Count; i++)
      {
        if (string.Compare(Content, this[i], IgnoreCase) == 0) return i;
      }
      return -1;
    }

    /// <summary>
    /// Remove all parts of virtual path from defined index.
    /// </summary>
    /// <param name="StartIndex">First part to be deleted.</param>
    public void RemoveRange(int StartIndex)
    {
      // Removes everything from StartIndex to the end. StartIndex equal to Count removes nothing;
      // an index above Count throws.
      RemoveRange(StartIndex, Count - StartIndex);
    }


    /// <summary>
    /// Cast virtual hierarchy to path string.
    /// </summary>
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      for (int i = 0; i < Count; i++)
      {
        // Every segment is prefixed with "/", so an empty list gives "" and never "/".
        sb.Append('/');
        sb.Append(this[i]);
      }
      return sb.ToString();
    }
    

    /// <summary>
    /// Combine two virtuals path.
    /// </summary>
    /// <remarks>Result is always absolute.</remarks>
    /// <example>CombineVirtualPaths("scripts/shop.aspx", "") == "/scripts/shop.aspx"
    /// CombineVirtualPaths("/SCRipTs/shop.aspx", "") == "/SCRipTs/shop.aspx"
    /// CombineVirtualPaths("/scripts", "/shop.aspx") == "/scripts/shop.aspx"
    /// </example>
    public static string CombineVirtualPaths(string Path1, string Path2)
    {
      if (string.IsNullOrEmpty(Path1)) return EnsureVirtualPathBeginsSlash(Path2);
      else
      {
        if (string.IsNullOrEmpty(Path2)) return EnsureVirtualPathBeginsSlash(Path1);
        else
        {
          Path1 = EnsureVirtualPathBeginsSlash(Path1);
          //
          if (Path1.EndsWith("/"))
          {
            // Avoids a double slash when Path1 ends and Path2 starts with "/": "/a/" + "/b" gives
            // "/a/b".
            if (Path2.StartsWith("/")) return Path1 + Path2.Substring(1);
            else return Path1 + Path2;
          }
          return Path1 + EnsureVirtualPathBeginsSlash(Path2);
        }
      }
    }


    /// <summary>
    /// Zajisteni uvodniho lomitka.
    /// </summary>
    /// <example>EnsureVirtualPathBeginsSlash("sometext") will return "/sometext".</example>
    public static string EnsureVirtualPathBeginsSlash(string Path)
    {
      // A null or empty path becomes the root "/".
      if (string.IsNullOrEmpty(Path)) return "/";
      else return Path.StartsWith("/") ? Path : "/" + Path;
    }
  }
}

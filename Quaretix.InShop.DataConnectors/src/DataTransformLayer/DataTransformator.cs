/*
 * Runs configured data conversions, both on files and on in-memory XML. Transform walks the
 * enabled routes of a Transform. It resolves the source, stylesheet and target paths against the
 * location properties. Each route then copies the file, applies an XSLT stylesheet, converts JSON
 * to XML or creates an empty file, with BeforeTransform and AfterTransform raised around it.
 * Afterwards the source file may be backed up and deleted. For repeated in-memory work,
 * PrecompiledDataTransformElement compiles each enabled RouteElement once, and TransformElement
 * runs all of them over one XmlElement. The registered extension objects are shared, so the
 * current transform and route are written into them just before each run.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.DataAccessLayer;
using Quaretix.InShop.Utils.JSON;


namespace Quaretix.InShop.DataConnectors.DataTransformLayer
{
	#region XslExtensionItem

	/// <summary>
	/// Pairs an XSLT extension object with the namespace URI it is registered under. A null or
	/// empty URI is replaced by DefaultXslExtensionNamespaceUri when the argument list is built.
	/// </summary>
	public class XslExtensionItem
	{
		#region Constructors

		public XslExtensionItem()
		{
		}

		/// <summary>
		/// Passes an empty namespace, so the extension ends up under the default namespace URI.
		/// </summary>
		public XslExtensionItem(object xslExtensionObject) : this(string.Empty, xslExtensionObject)
		{
		}

		public XslExtensionItem(string namespaceUri, object xslExtensionObject)
		{
			NamespaceUri = namespaceUri;
			XslExtensionObject = xslExtensionObject;
		}

		#endregion

		#region Properties

		private string _namespaceUri;
		public string NamespaceUri
		{
			get{ return _namespaceUri; }
			set{ _namespaceUri = value; }
		}

		private object _xslExtensionObject;
		public object XslExtensionObject
		{
			get{ return _xslExtensionObject; }
			set{ _xslExtensionObject = value; }
		}

		#endregion
	}

	#endregion

	#region Route

	/// <summary>
	/// One output step of a Transform, read from XML attributes and elements. It chooses the target
	/// file, and whether the step copies, transforms or throws away its result.
	/// </summary>
	public class Route
	{
		#region Constructors

		public Route()
		{
		}

		public Route(string targetDataFile)
		{
			TargetDataFile = targetDataFile;
		}

		public Route(string stylesheetFile, string targetDataFile)
			: this(targetDataFile)
		{
			StylesheetFile = stylesheetFile;
		}
    #endregion

    #region Properties

    private string _id;
    [XmlAttribute]
    public string ID
    {
      get { return _id; }
      set { _id = value; }
    }

    private bool _isEnable;
    [XmlAttribute]
    public bool IsEnable
    {
      get { return _isEnable; }
      set { _isEnable = value; }
    }

		private bool _justCopy;
		[XmlAttribute]
		public bool JustCopy
		{
			get{ return _justCopy; }
			set{ _justCopy = value; }
		}

    /// <summary>
    /// Ukazuje že na výstup nemá dojít k uložení mezivýsledku konverze.
    /// </summary>
    private bool _DiscardTargetDataFile;
    [XmlAttribute]
    public bool DiscardTargetDataFile
    {
      get { return _DiscardTargetDataFile; }
      set { _DiscardTargetDataFile= value; }
    }


    private bool _autoCreateTransferTable;
    [XmlAttribute]
    public bool AutoCreateTransferTable
    {
      get { return _autoCreateTransferTable; }
      set { _autoCreateTransferTable = value; }
    }

		private string _stylesheetFile;
		[XmlAttribute]
		public string StylesheetFile
		{
			get{ return _stylesheetFile; }
			set{ _stylesheetFile = value; }
		}

    /// <summary>
    /// Inline stylesheet XML, used only when StylesheetFile is null or empty.
    /// </summary>
    private string _stylesheet;
    [XmlElement]
    public string Stylesheet 
    {
      get{ return _stylesheet; }
      set { _stylesheet = value; }
    }
    
    private string _targetDataFile;
		[XmlAttribute]
		public string TargetDataFile
		{
			get{ return _targetDataFile; }
			set{ _targetDataFile = value; }
		}

        private string _targetEncoding;
        [XmlAttribute]
        public string TargetEncoding
        {
            get { return _targetEncoding; }
            set { _targetEncoding = value; }
        }

		/// <summary>
		/// When true, a relative TargetDataFile is resolved against SourceDataLocation instead of
		/// TargetDataLocation.
		/// </summary>
		private bool _outputToSourceData;
		[XmlAttribute]
		public bool OutputToSourceData
		{
			get{ return _outputToSourceData; }
			set{ _outputToSourceData = value; }
		}

    /// <summary>
    /// Required whenever AutoCreateTransferTable is set, otherwise a DataTransformException is
    /// thrown. TransformStream also uses it as the label in its log entries.
    /// </summary>
    private string _defaultRelationTable;
    [XmlAttribute]
    public string DefaultRelationTable
    {
      get { return _defaultRelationTable; }
      set { _defaultRelationTable = value; }
    }
    
    private string _sTransformType;
    [XmlAttribute]
    public string TransformType 
    {
      get { return _sTransformType; }
      set { _sTransformType = value; }
    }

    /// <summary>
    /// Parses TransformType without regard to case, so "jsontoxml" gives JsonToXml. Null, empty or
    /// unknown text falls back to xslt, so a route with no TransformType attribute is an XSLT
    /// route.
    /// </summary>
    [XmlIgnore]
    public eTransformType enumTransformType
    {
      get
      {
        eTransformType result;
        if (Enum.TryParse<eTransformType>(_sTransformType, true, out result))
          return result;
        else
          return eTransformType.xslt;
      }
      // Stores the enum name, so the serialized attribute holds text such as "XmlToJson".
      set { _sTransformType = value.ToString(); }
    }

    public enum eTransformType { xslt, JsonToXml, XmlToJson, GenerateEmptyFile }
    #endregion
  }
	#endregion

  #region DataTransformator

  public class DataTransformator
	{
		#region Constructors

		public DataTransformator()
		{
			XslExtensions = new List<XslExtensionItem>();
		}

		#endregion

		#region Events

		public event EventHandler<TransformEventArgs> BeforeTransform;
		public event EventHandler<TransformEventArgs> AfterTransform;
		public event EventHandler<XsltMessageEncounteredEventArgs> XsltMessageEncountered;

		#endregion

		#region Constants

		/// <summary>
		/// Namespace URI for extensions registered without one. A stylesheet must declare this URI
		/// to call such an extension.
		/// </summary>
		public const string DefaultXslExtensionNamespaceUri = "xslExtension";

		#endregion

		#region Fields

		private List<XslExtensionItem> _xslExtensions;
		private string _connectorTypeName;
		private string _stylesheetLocation;
		private string _sourceDataLocation;
		/// <summary>
		/// Folder that receives the timestamped .bak copies of the source file when
		/// CopySourceDataFile is set.
		/// </summary>
		private string _sourceDataLocationCopy;
		private string _targetDataLocation;

		#endregion

		#region Progress

		public event ProgressEventHandler TransformProgress;
		/// <summary>
		/// Raises TransformProgress only when a handler is attached. Count and UserState default to
		/// 0 and null.
		/// </summary>
		public void ReportTransformProgress(object sender, int position, int count = 0, object UserState = null)
		{
			if(TransformProgress!=null)
			{
				ProgressEventArgs e= new ProgressEventArgs(position,count,UserState);
				TransformProgress(sender, e);
			}
		}
		#endregion

		#region Properties

		public string ConnectorTypeName
		{
			get{ return _connectorTypeName; }
			set{ _connectorTypeName = value; }
		}

		public List<XslExtensionItem> XslExtensions
		{
			get{ return _xslExtensions; }
			private set{ _xslExtensions = value; }
		}

		public string StylesheetLocation
		{
			get{ return _stylesheetLocation; }
			set{ _stylesheetLocation = value; }
		}

		public string SourceDataLocation
		{
			get{ return _sourceDataLocation; }
			set{ _sourceDataLocation = value; }
		}

		public string SourceDataLocationCopy
		{
			get{ return _sourceDataLocationCopy; }
			set{ _sourceDataLocationCopy = value; }
		}

		public string TargetDataLocation
		{
			get{ return _targetDataLocation; }
			set{ _targetDataLocation = value; }
		}

		#endregion

		#region Methods

		public void Transform(Transform transform)
		{
			// A null or disabled Transform is silently ignored.
			if(transform==null || !transform.IsEnable) return;
			// One compiled transform is reused for all routes. Each xslt or XmlToJson route loads
			// its own stylesheet into it before running.
			XslCompiledTransform xslt= new XslCompiledTransform(true); // 'true' for debug
			// The source path is resolved once and shared by every route of this transform.
			string sourceDataFile= GetSourceDataFile(SourceDataLocation, transform.SourceDataFile);
			string stylesheetFile= null;
			string targetDataFile= null;
			TransformEventArgs e = null;
			foreach(Route route in transform.Routes)
			{
				if(!route.IsEnable) continue;
				// The transfer table is created before anything is written. A missing
				// DefaultRelationTable throws and stops the remaining routes.
				if(route.AutoCreateTransferTable)
				{
				  if (string.IsNullOrEmpty(route.DefaultRelationTable))
				    throw new DataTransformException("DefaultRelationTable on route not defined.");
				  transform.CreateTransferTable(route.DefaultRelationTable);
				}

				// For example, TargetDataLocation "C:\out" with file "a.xml" and
				// OutputToSourceData false gives "C:\out\a.xml". A name containing ':' such as
				// "D:\x.xml" is used unchanged.
				targetDataFile= GetTargetDataFile(TargetDataLocation, SourceDataLocation, route.TargetDataFile, route.OutputToSourceData);
				// Copy routes overwrite the target. They skip the placeholder creation, the
				// transform and the discard step, but AfterTransform is still raised below.
				if(route.JustCopy)
				{
					e= new TransformEventArgs(sourceDataFile,targetDataFile,true);
					OnBeforeTransform(e);
					File.Copy(sourceDataFile, targetDataFile, true);
				}
				else
				{
					switch(route.enumTransformType)
					{
						case Route.eTransformType.xslt:
						case Route.eTransformType.XmlToJson:
							// Inline-stylesheet branch. Its event arguments carry the unresolved
							// transform.SourceDataFile and route.TargetDataFile, plus the
							// stylesheet text.
							if(string.IsNullOrEmpty(route.StylesheetFile))
							{
								XmlDocument xsdDoc = new XmlDocument();
								xsdDoc.LoadXml(route.Stylesheet);
								// XsltSettings(true, true) enables the document() function and
								// embedded script. XmlUrlResolver resolves any imported or
								// included resources.
								xslt.Load(xsdDoc.CreateNavigator(), new XsltSettings(true, true), new XmlUrlResolver());
								e= new TransformEventArgs(transform.SourceDataFile,route.TargetDataFile);
								e.StyleSheet = route.Stylesheet;
							}
							else
							{
								stylesheetFile= GetStylesheetFile(StylesheetLocation, route.StylesheetFile);
								xslt.Load(stylesheetFile, new XsltSettings(true, true), new XmlUrlResolver()); 
								e= new TransformEventArgs(sourceDataFile, stylesheetFile, targetDataFile); 
							}
							break;
						case Route.eTransformType.JsonToXml:
							e= new TransformEventArgs(sourceDataFile, targetDataFile); 
							break;
						case Route.eTransformType.GenerateEmptyFile:
							e= new TransformEventArgs(sourceDataFile, targetDataFile); 
							break;
						default:
							e= new TransformEventArgs("Not defined transform type", string.Empty); 
							break;
					}
					// Copied onto the event arguments so that BeforeTransform handlers can see
					// whether a missing source is allowed.
					e.CheckExistSourceDataFile = transform.CheckExistSourceDataFile;
					OnBeforeTransform(e);

					// When the existence check is off, a missing source is replaced by an empty
					// DATA document. The flags are then switched so this placeholder is deleted,
					// not backed up, at the end. The flag changes stay on the Transform object.
					if(!transform.CheckExistSourceDataFile)
					{
						if(!File.Exists(sourceDataFile))
						{
							XmlDocument xmlDoc = new XmlDocument();
							xmlDoc.LoadXml("<DATA></DATA>");
							using( XmlTextWriter xtw= new XmlTextWriter(sourceDataFile, null))
							{
								xtw.Formatting = Formatting.Indented;
								xmlDoc.Save(xtw);
							}
							transform.CopySourceDataFile = false;
							transform.DeleteSourceDataFile = true;
						}
					}
					switch(route.enumTransformType)
					{
						case Route.eTransformType.xslt:
							// Writer settings give tab indentation and, when TargetEncoding is
							// set, that encoding.
							using( XmlWriter xw= XmlWriter.Create(targetDataFile, GetXmlWriterSettings(route.TargetEncoding)))
							{
								// A fresh argument list is built for each route, which binds this
								// transform and route into the shared extension objects.
								if (XslExtensions != null)
									xslt.Transform(sourceDataFile, GetXsltArgumentList(transform, route), xw);
								else
									xslt.Transform(sourceDataFile, xw);
							}
							break;
						case Route.eTransformType.JsonToXml:
							// Parses the JSON source and saves it as an XML document.
							// FileMode.Create truncates any existing target.
							JSONObject jsonData = JSONParser.ParseFromFile(sourceDataFile);

							using (System.IO.FileStream fs = new System.IO.FileStream(targetDataFile, System.IO.FileMode.Create, System.IO.FileAccess.Write))
							{
								System.Xml.XmlDocument xmlDoc = jsonData.ToXmlDocument();
								xmlDoc.Save(fs);
							}
							break;
						case Route.eTransformType.XmlToJson:
							// XmlToJson writes the stylesheet output through a plain StreamWriter,
							// so the result can be non-XML text such as JSON.
							using( System.IO.StreamWriter sw= new System.IO.StreamWriter(targetDataFile))
							{
								if (XslExtensions != null)
									xslt.Transform(sourceDataFile, GetXsltArgumentList(transform, route), sw);
								else
									xslt.Transform(sourceDataFile, null, sw);
							}
							break;
						case Route.eTransformType.GenerateEmptyFile:
							// Creates the target, or truncates it to zero bytes, and writes
							// nothing.
							using (System.IO.FileStream fs = new System.IO.FileStream(targetDataFile, System.IO.FileMode.Create, System.IO.FileAccess.Write)) { }
							break;
					}

					// A discarded target is written first and deleted afterwards. AfterTransform
					// receives the flag through the event arguments.
					e.DiscardTargetDataFile = route.DiscardTargetDataFile;
					if(route.DiscardTargetDataFile)
						File.Delete(targetDataFile);
				}
				OnAfterTransform(e);
			}
			// Keeps the part after the last separator, so "C:\in\orders.xml" gives "orders.xml".
			string targetFileName= sourceDataFile.Substring(sourceDataFile.LastIndexOf(Path.DirectorySeparatorChar)+1);
			if(transform.CopySourceDataFile)
				File.Copy(sourceDataFile, Path.Combine(SourceDataLocationCopy, string.Format("{0}.{1}.bak", targetFileName, DateTime.Now.Ticks)));
			// Deletion runs after the backup, so the backup copy is made first when both flags are
			// set.
			if(transform.DeleteSourceDataFile)
				File.Delete(sourceDataFile);
		}

    /// <summary>
    /// Returns null for a null or disabled element. Construction compiles every enabled route and
    /// may create transfer tables.
    /// </summary>
    public PrecompiledDataTransformElement GeneratePreCompiledTranform(TransformElement tranformElement)
    {
      PrecompiledDataTransformElement precomElement= null;
      if ((tranformElement != null) && (tranformElement.IsEnable))
      {
         precomElement = new PrecompiledDataTransformElement(tranformElement, this);
      }
      return precomElement;
    }

    /// <summary>
    /// transformuje XmlNode XML transfomačními šablonami definovamými v prekompilovaném objektu precomTranformElement
    /// </summary>
    public List<MemoryStream> TransformElement(bool import, PrecompiledDataTransformElement precomTranformElement, XmlElement xmlNode)
    {
      List<MemoryStream> streamOutList = new List<MemoryStream>();
      if ((precomTranformElement == null) || (xmlNode == null)) return streamOutList;

      foreach (PrecompiledDataRouteElement precomRoute in precomTranformElement.XslCompiledRouteList)
      {
        MemoryStream streamOut = new MemoryStream();

        XmlWriterSettings xws = new XmlWriterSettings();
        // ConformanceLevel.Auto allows the stylesheet to emit fragments as well as whole
        // documents.
        xws.ConformanceLevel = ConformanceLevel.Auto;
        using (XmlWriter xwOut = XmlWriter.Create(streamOut, xws))
        {
            string SourceDataFile= precomRoute.TransformElement.SourceDataFile;
            // Import logs source file → stylesheet → "ZIM"; export logs the same chain reversed.
            if (import)
                Log.LogManager.Transform(SourceDataFile, precomRoute.Stylesheet, "ZIM");
            else
                Log.LogManager.Transform("ZIM", precomRoute.Stylesheet, SourceDataFile);

            if (precomRoute.XsltArgList != null)
          {   
            // The extension objects are shared by all routes, so they are rebound to this route
            // just before its transform runs.
            SetElementsToExtension(precomRoute.TransformElement, precomRoute.RouteElement);
            precomRoute.XslCompiledTransformElement.Transform(xmlNode, precomRoute.XsltArgList, xwOut);
          }
          else
          {
            precomRoute.XslCompiledTransformElement.Transform(xmlNode, xwOut);
          }
          if (streamOut.Length > 3)
          {
            streamOut.Seek(0, SeekOrigin.Begin);
            streamOutList.Add(streamOut);
          }
        }
      }
      return streamOutList;
    }

    /// <summary>
    /// Převede položku ze streamu na XmlNode
    /// </summary>
    public static XmlNode StreamToXmlNode(Stream stream)
    {
        try
        {
            XmlDocument xmlDoc = new XmlDocument();
            stream.Seek(0, SeekOrigin.Begin);
            xmlDoc.Load(stream);
            return xmlDoc.DocumentElement;
        }
        catch(Exception ex) 
        {
            Console.WriteLine(ex.Message);
            stream.Seek(0, SeekOrigin.Begin);
            StreamReader sr = new StreamReader(stream);
            string empty = sr.ReadToEnd();

            XmlDocument xmlDoc = new XmlDocument();
            XmlNode node= xmlDoc.CreateElement("empty");
            node.InnerXml = empty;
            return node;
        }
    }

    /// <summary>
    /// Převede položku ze streamu na XmlNode. Stream is released also
    /// </summary>
    public static XmlNode StreamToXmlNodeAndDispose(Stream stream)
    {
        // Disposal happens only after a successful conversion; if StreamToXmlNode throws, the
        // stream is left open.
        XmlNode node= StreamToXmlNode(stream);
        stream.Dispose();
        return node;
    }

    /// <summary>
    /// Compiles the route's stylesheet on every call, then transforms the parsed input stream. It
    /// returns null for empty output. Otherwise the stream is returned positioned at its end, so
    /// the caller must seek before reading.
    /// </summary>
    public MemoryStream TransformStream(bool import, MemoryStream streamIn, Transform transform, Route route, bool BackupStylesheet)
    {
      MemoryStream streamOut = new MemoryStream();

      XslCompiledTransform xslt = new XslCompiledTransform(true); // 'true' for debug
      if (route.AutoCreateTransferTable)
      {
        if (string.IsNullOrEmpty(route.DefaultRelationTable))
          throw new DataTransformException("DefaultRelationTable on route not defined.");
        transform.CreateTransferTable(route.DefaultRelationTable);
      }
      string stylesheet = null;
      // Sets stylesheet to the file name, or to "FromConfigFile" for an inline stylesheet, for use
      // in the log entry below.
      DataTransformator.LoadStylesheet(xslt, route, ref stylesheet, this, BackupStylesheet);

      XsltArgumentList xal = null;
      if (XslExtensions != null)
      {
        xal = GetXsltArgumentList(transform, route);
      }

      XmlWriterSettings xws = new XmlWriterSettings();
      xws.ConformanceLevel = ConformanceLevel.Auto;
      // The input is parsed before the writer opens. A parse failure is turned into an "empty"
      // wrapper element by StreamToXmlNode.
      XmlNode xmlNode= StreamToXmlNode(streamIn);
      using (XmlWriter xwOut = XmlWriter.Create(streamOut, xws))
      {
          if (import) 
              Log.LogManager.Transform(route.DefaultRelationTable, stylesheet, "ZIM");
          else
              Log.LogManager.Transform("ZIM", stylesheet, route.DefaultRelationTable);

          if (xal != null)
        {
          xslt.Transform(xmlNode, xal, xwOut);
        }
        else
        {
          xslt.Transform(xmlNode, xwOut);
        }

        if (streamOut.Length <= 3)
        { // streamOut.Length= 0 or 3 ... \xEF\xBB\xBF
          return null;
        }
      }
      return streamOut;
    }

    /// <summary>
    /// Messages from xsl:message are forwarded to the XsltMessageEncountered event.
    /// BaseXslExtension objects receive this Transform and Route, and their element properties are
    /// cleared so no element from an earlier run remains.
    /// </summary>
    public XsltArgumentList GetXsltArgumentList(Transform transform, Route route)
    {
      XsltArgumentList xal = new XsltArgumentList();
      xal.XsltMessageEncountered += ((object sender, XsltMessageEncounteredEventArgs e) =>
      {
        OnXsltMessageEncountered(e);
      });

      BaseXslExtension be= null;
      foreach(XslExtensionItem item in XslExtensions)
      {
        be= item.XslExtensionObject as BaseXslExtension;
        if(be!=null)
        {
          be.Transform= transform;
          be.Route= route;
          be.TransformElement = null;
          be.RouteElement = null;
        }
        xal.AddExtensionObject(string.IsNullOrEmpty(item.NamespaceUri) ? DefaultXslExtensionNamespaceUri : item.NamespaceUri, item.XslExtensionObject);
      }
      return xal;
    }

    /// <summary>
    /// Does not touch the extension properties. Precompiled routes share the same objects, so
    /// SetElementsToExtension binds them at run time instead.
    /// </summary>
    public XsltArgumentList GetXsltArgumentList(TransformElement transform, RouteElement route)
    {
      XsltArgumentList xal = new XsltArgumentList();
      xal.XsltMessageEncountered += ((object sender, XsltMessageEncounteredEventArgs e) =>
      {
        OnXsltMessageEncountered(e);
      });

      foreach (XslExtensionItem item in XslExtensions)
      {
        xal.AddExtensionObject(string.IsNullOrEmpty(item.NamespaceUri) ? DefaultXslExtensionNamespaceUri : item.NamespaceUri, item.XslExtensionObject);
      }
      return xal;
    }

    /// <summary>
    /// Sets both the general and the element-specific properties of every BaseXslExtension, because
    /// one TransformElement/RouteElement pair fills both.
    /// </summary>
    public void SetElementsToExtension(TransformElement transform, RouteElement route)
    {
        BaseXslExtension be = null;
        foreach (XslExtensionItem item in XslExtensions)
        {
            be = item.XslExtensionObject as BaseXslExtension;
            if (be != null)
            {
                be.Transform = transform;
                be.Route = route;
                be.TransformElement= transform;
                be.RouteElement = route;
            }
        }
    }

    /// <summary>
    /// A name containing ':' is taken as a full path; otherwise it is combined with the path
    /// argument. If the file is missing and ConnectorTypeName is set, a default stylesheet is
    /// copied into place. The resolved path is returned even if the file still does not exist.
    /// </summary>
    public virtual string GetStylesheetFile(string path, string stylesheet)
		{
			string result= null;
			if(stylesheet.Contains(":")) 
				result= stylesheet;
			else
				result= Path.Combine(path, stylesheet);

			if(!File.Exists(result) && !string.IsNullOrEmpty(_connectorTypeName))
			{
                string commonDocuments = null;
                try
                {
                    //Softwarová definícia miesta "Dokumenty"
                    string sRegistryEntry = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders";
                    Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(sRegistryEntry);
                    // A missing registry key or value makes commonDocuments null, either through
                    // the caught exception or the as cast, and triggers the fallback below.
                    commonDocuments = key.GetValue("Common Documents") as string;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                if (string.IsNullOrEmpty(commonDocuments))
                {
                    commonDocuments = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                }


                // For connector type "X" the default copy comes from
                // <commonDocuments>\InShop4\Datové konektory\X\Šablony\Výchozí
                // šablony\<stylesheet>.
                string folderInShop = System.IO.Path.Combine(commonDocuments,string.Format(@"InShop4\Datové konektory\{0}\",_connectorTypeName));
				string folderConnectors= Path.Combine(folderInShop, @"Šablony\Výchozí šablony\");
				string stylesheetConnectorsFile= Path.Combine(folderConnectors, stylesheet);
				if(File.Exists(stylesheetConnectorsFile))
				{
					try
					{
						// Never overwrites an existing file, and any copy error is swallowed.
						File.Copy(stylesheetConnectorsFile, result, false);
					}
					catch{}
				}
			}
			return result;
		}

		/// <summary>
		/// Same ':' rule as for stylesheets. OutputToSourceData only picks the base folder for
		/// relative names.
		/// </summary>
		protected virtual string GetTargetDataFile(string TargetPath, string SourcePath, string file, bool outputToSourceData)
		{
			if(file.Contains(":")) 
				return file;
			if(outputToSourceData)
				return Path.Combine(SourcePath, file);
			else
				return Path.Combine(TargetPath, file);
		}

		protected virtual string GetSourceDataFile(string path, string file)
		{
			if(file.Contains(":")) return file;
			return Path.Combine(path, file);
		}

		/// <summary>
		/// Encoding.GetEncoding throws for an unknown encoding name. Null or empty keeps the
		/// default writer encoding.
		/// </summary>
		protected virtual XmlWriterSettings GetXmlWriterSettings(string encoding)
		{
			XmlWriterSettings settings= new XmlWriterSettings();
			settings.Indent= true;
			settings.IndentChars= "\t";
			if(!string.IsNullOrEmpty(encoding))
				settings.Encoding = Encoding.GetEncoding(encoding);
			return settings;
		}

		protected virtual void OnBeforeTransform(TransformEventArgs args)
		{
			if(BeforeTransform!=null)
				BeforeTransform(this, args);
		}

		protected virtual void OnAfterTransform(TransformEventArgs args)
		{
			if(AfterTransform!=null)
				AfterTransform(this, args);
		}

		protected virtual void OnXsltMessageEncountered(XsltMessageEncounteredEventArgs args)
		{
			if(XsltMessageEncountered!=null)
				XsltMessageEncountered(this, args);
		}

        /// <summary>
        /// Shared by TransformStream and PrecompiledDataRouteElement. It reports which stylesheet
        /// was used through the ref argument, and it backs up only stylesheets loaded from a file.
        /// </summary>
        public static void LoadStylesheet(XslCompiledTransform xsl, Route route, ref string stylesheet, DataTransformator dataTranformator, bool BackupStylesheet)
        {
            if (string.IsNullOrEmpty(route.StylesheetFile))
            {
                stylesheet = "FromConfigFile";
                XmlDocument xsdDoc = new XmlDocument();
                xsdDoc.LoadXml(route.Stylesheet);
                xsl.Load(xsdDoc.CreateNavigator(), new XsltSettings(true, true), new XmlUrlResolver());
            }
            else
            {
                stylesheet = route.StylesheetFile;
                string stylesheetFile = dataTranformator.GetStylesheetFile(dataTranformator.StylesheetLocation, route.StylesheetFile);
                xsl.Load(stylesheetFile, new XsltSettings(true, true), new XmlUrlResolver());
                if (BackupStylesheet)
                    Log.LogManager.BackupFile(Log.BackupFolder.StyleSheet, stylesheetFile);
            }
        }

		#endregion
	}

  /// <summary>
  /// Compiles one route in its constructor, always with stylesheet backup on, so a bad stylesheet
  /// fails at precompile time. The argument list is built once and reused for every run.
  /// </summary>
  public class PrecompiledDataRouteElement
  {
    public PrecompiledDataRouteElement(TransformElement transform, RouteElement route, DataTransformator dataTranformator)
    {
      _transform = transform;
      _route = route;
      _xsl = new XslCompiledTransform(true);
      _xsltArgList= null;

      DataTransformator.LoadStylesheet(_xsl, route, ref _stylesheet, dataTranformator, true);

      if (dataTranformator.XslExtensions != null)
      {
        _xsltArgList = dataTranformator.GetXsltArgumentList(transform, route);
      }
    }

    private XslCompiledTransform _xsl = null;
    public System.Xml.Xsl.XslCompiledTransform XslCompiledTransformElement
    {
      get { return _xsl; }
    }

    private XsltArgumentList _xsltArgList = null;
    public System.Xml.Xsl.XsltArgumentList XsltArgList
    {
      get { return _xsltArgList; }
    }

    private TransformElement _transform = null;
    public TransformElement TransformElement
    {
      get { return _transform; }
    }

    private RouteElement _route = null;
    public RouteElement RouteElement
    {
      get { return _route; }
    }

    private string _stylesheet= null;
    public string Stylesheet
    {
       get { return _stylesheet; }
    }
    
  }

  /// <summary>
  /// Only enabled routes are compiled, in configuration order. Transfer tables are created here,
  /// and a missing DefaultRelationTable throws during construction.
  /// </summary>
  public class PrecompiledDataTransformElement
  {
    private TransformElement _transformConfig;
    public PrecompiledDataTransformElement(TransformElement transform, DataTransformator dataTranformator)
    {
      _transformConfig = transform;
      _RouteList = new List<PrecompiledDataRouteElement>();

      PrecompiledDataRouteElement precomRoute;
      foreach (RouteElement route in transform.RouteElements)
      {
        if (!route.IsEnable) continue;
        if (route.AutoCreateTransferTable)
        {
          if (string.IsNullOrEmpty(route.DefaultRelationTable))
            throw new DataTransformException("DefaultRelationTable on route not defined.");
          transform.CreateTransferTable(route.DefaultRelationTable);
        }
        
        precomRoute= new PrecompiledDataRouteElement(transform, route, dataTranformator);
        _RouteList.Add(precomRoute);
      }
    }

    public TransformElement TransformElement
    {
      get { return _transformConfig; }
    }

    List<PrecompiledDataRouteElement> _RouteList = null;
    public System.Collections.Generic.List<PrecompiledDataRouteElement> XslCompiledRouteList
    {
      get { return _RouteList; }
    }
  }
	#endregion
}

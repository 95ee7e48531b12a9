/*
 * Exposes Route settings to XmlSerializer: each hiding property forwards to the Route member of
 * the same name. Values read from configuration XML therefore land in the base object, and code
 * holding it as a Route sees them.
 */
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.ComponentModel.Design;
using Quaretix.InShop.DataConnectors.Common;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Attributes;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataConnectors.DataTransformLayer
{
	public class RouteElement : Route
	{
		public RouteElement()
		{
		}

    public RouteElement(string stylesheetFile)
    {
      StylesheetFile = stylesheetFile;
    }

    /// <summary>
    /// The new modifier only attaches the serialization attribute; ID, IsEnable,
    /// AutoCreateTransferTable, StylesheetFile and DefaultRelationTable become XML attributes.
    /// </summary>
    [XmlAttribute]
    public new string ID
    {
      get { return base.ID; }
      set { base.ID = value; }
    }

    [XmlAttribute]
    public new bool IsEnable
    {
      get { return base.IsEnable; }
      set { base.IsEnable = value; }
    }

    [XmlAttribute]
    public new bool AutoCreateTransferTable
    {
      get { return base.AutoCreateTransferTable; }
      set { base.AutoCreateTransferTable = value; }
    }

    [XmlAttribute]
    public new string StylesheetFile
    {
      get { return base.StylesheetFile; }
      set { base.StylesheetFile = value; }
    }

    /// <summary>
    /// Stylesheet maps to a child element instead of an attribute.
    /// </summary>
    [XmlElement]
    public new string Stylesheet
    {
      get { return base.Stylesheet; }
      set { base.Stylesheet = value; }
    }

    [XmlAttribute]
    public new string DefaultRelationTable
    {
      get { return base.DefaultRelationTable; }
      set { base.DefaultRelationTable = value; }
    }
	}
}

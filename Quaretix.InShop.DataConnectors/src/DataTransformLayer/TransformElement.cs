/*
 * Holds one transformation's configuration for XmlSerializer: an enable flag, an input description
 * and a list of route elements that can be looked up by ID. It also carries a runtime Finished
 * flag that is not serialized.
 */
using System;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel.Design;
using Quaretix.InShop.DataConnectors.Common;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Attributes;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataConnectors.DataTransformLayer
{
  public class TransformElement : Transform
  {
    private List<RouteElement> _routeElements;
    private TransformElementInput _input;

    public TransformElement()
    {
      // Starts with an empty list, so a lookup on an element without routes returns null instead
      // of failing.
      RouteElements = new List<RouteElement>();
      Finished = false;
    }

    [XmlAttribute]
    public new bool IsEnable
    {
      get { return base.IsEnable; }
      set { base.IsEnable = value; }
    }

    [XmlElement]
    public TransformElementInput InputQuery
    {
      get { return _input; }
      set { _input = value; }
    }

    [XmlArray]
    public List<RouteElement> RouteElements
    {
      get { return _routeElements; }
      set { _routeElements = value; }
    }

    /// <summary>
    /// Scans the whole list instead of stopping at the first hit, so a duplicated ID throws
    /// DataConnectorConfigurationException. No match returns null, and a null or empty id throws
    /// ArgumentNullException.
    /// </summary>
    public RouteElement GetRouteElementByID(string id)
    {
      if (string.IsNullOrEmpty(id))
        throw new ArgumentNullException("id");

      RouteElement result = null;
      foreach (RouteElement routeElement in RouteElements)
      {
        if (routeElement.ID == id)
        {
          if (result != null)
            throw new DataConnectorConfigurationException(string.Format("Too many routeelement objects with ID {0}.", id));
          result = routeElement;
        }
      }
      return result;
    }

    [XmlIgnore]
    public bool Finished { get; set; }
  }
}

/*
 * Holds the serializable configuration of one data transform: the source file, its list of routes
 * and what happens to the source afterwards. It also exposes routes through IConfigurationItemType
 * lookups by item type. DataTransformator reads these settings and may switch the source-file
 * flags at run time.
 */
using System;
using System.Collections.Generic;

using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;

using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.DataTransformLayer
{
	public class Transform : Transfer, IConfigurationItemType
	{
		#region Constructors

		public Transform()
		{
			// The existence check is on by default. Switching it off lets a missing source be
			// replaced by an empty document.
			_bCheckExistSourceDataFile= true;
			Routes= new List<Route>();
		}

		public Transform(string sourceDataFile) : this()
		{
			SourceDataFile= sourceDataFile;
		}

		#endregion

		#region Properties

		private bool _isEnable;
		[XmlAttribute]
		public bool IsEnable
		{
			get{ return _isEnable; }
			set{ _isEnable= value; }
		}

		private bool _bCheckExistSourceDataFile;
    [XmlAttribute]
    public bool CheckExistSourceDataFile
    {
      get { return _bCheckExistSourceDataFile; }
      set { _bCheckExistSourceDataFile = value; }
    }

    private string _sourceDataFile;
		[XmlAttribute]
		public string SourceDataFile
		{
			get{ return _sourceDataFile; }
			set{ _sourceDataFile= value; }
		}


		private List<Route> _routes;
		[XmlArray]
		public List<Route> Routes
		{
			get{ return _routes; }
			set{ _routes= value; }
		}

		private bool _deleteSourceDataFile;
		[XmlAttribute]
		public bool DeleteSourceDataFile
		{ 
			get{ return _deleteSourceDataFile; }
			set{ _deleteSourceDataFile = value; }
		}

		private bool _copySourceDataFile;
		[XmlAttribute]
		public bool CopySourceDataFile
		{
			get{ return _copySourceDataFile; }
			set{ _copySourceDataFile = value; }
		}
    
		#endregion

    #region Methods

    /// <summary>
    /// Null or empty id throws ArgumentNullException. No match returns null, and two or more routes
    /// with the same ID throw a configuration exception.
    /// </summary>
    public Route GetRouteByID(string id)
    {
      if (string.IsNullOrEmpty(id))
        throw new ArgumentNullException("id");

      Route result = null;
      foreach (Route i in Routes)
      {
        if (i.ID == id)
        {
          if (result != null)
            throw new Exceptions.DataConnectorConfigurationException(string.Format("Too many route objects with ID {0}.", id));
          result = i;
        }
      }
      return result;
    }

    #endregion

    #region IConfigurationItemType Members

    public object getItemByType(IConfigurationItemTypeParam param)
    {
      // Only a TransformItemType parameter is handled; anything else returns null. RouteByID uses
      // param.Name as the route ID.
      if ((param.EnumItemType != null) && (param.EnumItemType is TransformItemType))
      {
        switch ((TransformItemType)Enum.Parse(typeof(TransformItemType), param.EnumItemType.ToString()))
        {
          case TransformItemType.Routes:
            return Routes;

          case TransformItemType.RouteByID:
            return GetRouteByID(param.Name);

          default:
            break;
        }
      }
      return null;
    }

    #endregion
  }
}

/*
 * Describes where a transformation reads its input, as mapped by XmlSerializer: a main query,
 * optional mode-specific query variants, optional typed subqueries and a nested route element. A
 * query variant carries a semicolon-separated Modes attribute, with the query text as element
 * content. getQuery, on TransformElementInput or on a subquery, returns the first variant whose
 * mode list contains the requested Mode. Subqueries are filtered on their Type attribute, ignoring
 * case, to find the item subqueries.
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
  public class TransformElementInput
  {
    private string _columnHashTable;
    private string _column;
    private string _query;
		private List<TransformElementQueryWithMode> _queryWithMode;
    private RouteElement _route;
    private List<TransformElementInputSubquery> _subqueries;

    public TransformElementInput()
    {
      // Both lists start empty, so getQuery and the subquery filter can iterate a freshly built
      // object without null checks.
      Subqueries = new List<TransformElementInputSubquery>();
			QueryModes = new List<TransformElementQueryWithMode>();
    }

    [XmlElement]
    public string ColumnHashTable
    {
      get { return _columnHashTable; }
      set { _columnHashTable = value; }
    }

    [XmlElement]
    public string Column
    {
      get { return _column; }
      set { _column = value; }
    }

    [XmlElement]
    public string Query
    {
      get { return _query; }
      set { _query = value; }
    }

		[XmlArray]
		[XmlArrayItem(ElementName = "Query")]
		public List<TransformElementQueryWithMode> QueryModes
		{
			get { return _queryWithMode; }
			set { _queryWithMode = value; }
		}

    [XmlElement]
    public RouteElement Route
    {
      get { return _route; }
      set { _route = value; }
    }

    [XmlArray]
    [XmlArrayItem(ElementName = "Subquery")]
    public List<TransformElementInputSubquery> Subqueries
    {
      get { return _subqueries; }
      set { _subqueries = value; }
    }

    [XmlIgnore]
    public List<TransformElementInputSubquery> ItemSubqueries
    {
      get { return getSubqueries("item"); }
    }

    [XmlIgnore]
    public bool HasItemSubqueries
    {
      // The null check short-circuits before ItemSubqueries runs. The result is true only when at
      // least one subquery has Type "item", in any letter case.
      get { return Subqueries != null && ItemSubqueries.Count > 0; }
    }

    /// <summary>
    /// Builds a new list on every call, so changes to the result do not touch Subqueries. Both
    /// sides are lowercased, so "Item" matches "item".
    /// </summary>
    private List<TransformElementInputSubquery> getSubqueries(string type)
    {
      List<TransformElementInputSubquery> result = new List<TransformElementInputSubquery>();
      if (Subqueries == null)
        return result;

      foreach (TransformElementInputSubquery subquery in Subqueries)
      {
        if (subquery.Type.ToLower() == type.ToLower())
          result.Add(subquery);
      }
      return result;
    }

		/// <summary>
		/// Returns the text of the first variant that lists the mode and has non-empty text; a
		/// matching variant with empty text is passed over. No match gives an empty string, never
		/// null.
		/// </summary>
		public string getQuery(Mode mode)
		{
			foreach (TransformElementQueryWithMode qwm in QueryModes)
			{
				string q = qwm.getQuery(mode);
				if (!string.IsNullOrEmpty(q))
					return q;
			}
			return string.Empty;
		}
	}

  public class TransformElementInputSubquery
  {
    private string _type;
    private string _name;
    private string _query;
    private List<TransformElementQueryWithMode> _queryWithMode;

    public TransformElementInputSubquery()
    {
      QueryModes = new List<TransformElementQueryWithMode>();
    }

    [XmlAttribute]
    public string Type
    {
      get { return _type; }
      set { _type = value; }
    }

    [XmlAttribute]
    public string Name
    {
      get { return _name; }
      set { _name = value; }
    }

    [XmlElement]
    public string Query
    {
      get { return _query; }
      set { _query = value; }
    }

    [XmlArray]
    [XmlArrayItem(ElementName = "Query")]
    public List<TransformElementQueryWithMode> QueryModes
    {
      get { return _queryWithMode; }
      set { _queryWithMode = value; }
    }

    /// <summary>
    /// Same lookup as TransformElementInput.getQuery, over this subquery's own variants.
    /// </summary>
    public string getQuery(Mode mode)
    {
      foreach (TransformElementQueryWithMode qwm in QueryModes)
      {
        string q = qwm.getQuery(mode);
        if (!string.IsNullOrEmpty(q))
          return q;
      }
      return string.Empty;
    }

  }

  public class TransformElementQueryWithMode
  {
    private List<Mode> _modes;
    private string _query;

    public TransformElementQueryWithMode()
    {
      _modes = new List<Mode>();
    }

    /// <summary>
    /// The getter joins the stored modes with ';', e.g. "All;OnlyChange". The setter parses each
    /// piece by enum name, ignoring case, and appends to the existing list instead of replacing it,
    /// so two assignments keep both sets. An empty string or an unknown name makes Enum.Parse throw
    /// ArgumentException.
    /// </summary>
    [XmlAttribute]
    public string Modes
    {
      get
      {
        string result = string.Empty;
        foreach (Mode m in _modes)
        {
          if (!string.IsNullOrEmpty(result))
            result += ";";
          result += m.ToString();
        }
        return result;
      }
      set
      {
        string[] modeStrings = value.Split(new Char[] { ';' });
        foreach (string modeString in modeStrings)
        {
          Mode m = (Mode)Enum.Parse(typeof(Mode), modeString, true);
          _modes.Add(m);
        }
      }
    }

    [XmlText]
    public string Query {
      get { return _query; }
      set { _query = value; }
    }

    /// <summary>
    /// Returns the query text when mode appears in the parsed list, otherwise an empty string.
    /// </summary>
    public string getQuery(Mode mode)
    {
      foreach (Mode m in _modes)
      {
        if (m == mode)
          return _query;
      }
      return string.Empty;
    }
  }
}

/*
 * Maps a table of SQL values to and from XML and writes it to a database. SQLObjectTable holds a
 * command text, one table-level set of Columns and a list of Rows, each row an SQLObjectColumns
 * list of Column items. Save and Load go through a shared XmlSerializer, and Load can rebuild
 * typed values from the stored Type and Value strings. GetSqlParameters turns a column set into
 * "@Name" parameters, and SaveToDB runs CommandText once for Columns and once per row.
 */
namespace Quaretix.InShop.DataConnectors.DataExchangeLayer.SQLObjects
{
    using System.Xml;
    using System.Xml.Serialization;
    using System.Data.SqlClient;
    using System;
    using System.Collections.Generic;
    using Quaretix;
    using System.IO;
    using Quaretix.InShop.DatabaseLayer;
    /// <summary>
    /// The root element is named Table; serializeObject decides whether Load rebuilds typed Type
    /// and Value from the stored strings.
    /// </summary>
    [XmlRoot(ElementName = ("Table"))]
    public class SQLObjectTable
    {
        string _table;
        [XmlAttribute(AttributeName = ("Name"))]
        public string TableName
        {
            get { return _table; }
            set { _table = value; }
        }
        bool _serializeObject = false;
        [XmlAttribute(AttributeName = ("SerializeObject"))]
        public bool serializeObject
        {
            set { _serializeObject = value; }
            get { return _serializeObject; }
        }
        List<SQLObjectInterface> _input;
        [XmlArray(ElementName = ("Input"))]
        public List<SQLObjectInterface> InputObj
        {
            get { return _input; }
            set { _input = value; }
        }
        List<SQLObjectInterface> _output;
        [XmlArray(ElementName = ("Output"))]
        public List<SQLObjectInterface> OutputObj
        {
            get { return _output; }
            set { _output = value; }
        }
        string _commandText;
        [XmlElement(ElementName = ("Command"))]
        public string CommandText
        {
            get { return _commandText; }
            set { _commandText = value; }
        }
        List<Column> _columns;
        [XmlArray()]
        [XmlArrayItem (ElementName = ("Column"))]
        public List<Column> Columns
        {
            get { return _columns; }
            set { _columns = value; }
        }
        /// <summary>
        /// Shared by all instances and built lazily in GetSerializer, with SQLObjectColumns,
        /// SQLObjectColumn and Column registered as extra types.
        /// </summary>
        static XmlSerializer _serializer;
        List<SQLObjectColumns> _rows;
        [XmlArray(ElementName = ("Rows"))]
        [XmlArrayItem(typeof(SQLObjectColumns), ElementName = ("Columns"))]
        public List<SQLObjectColumns> Rows
        {
            get { return _rows; }
            set { _rows = value; }
        }
        /// <summary>
        /// Initialises every list and clears the parameter cache, so a new table serializes with
        /// empty Input, Output, Columns and Rows.
        /// </summary>
        public SQLObjectTable()
        {
            _serializeObject = false;
            this.InputObj = new List<SQLObjectInterface>();
            this.OutputObj = new List<SQLObjectInterface>();
            this.Columns = new List<Column>();
            this.Rows = new List<SQLObjectColumns>();
            _sqlParams = null;
        }
        /// <summary>
        /// Unlike the parameterless constructor, this leaves Rows null; SaveToDB and IsEmpty both
        /// accept a null Rows.
        /// </summary>
        public SQLObjectTable(bool serializeObject)
        {
            _serializeObject = serializeObject;
            this.InputObj = new List<SQLObjectInterface>();
            this.OutputObj = new List<SQLObjectInterface>();
            this.Columns = new List<Column>();
            _sqlParams = null;

        }
        /// <summary>
        /// Expects the stream to be positioned at the start of the XML; after deserializing, it
        /// rewinds the stream so the caller can read it again.
        /// </summary>
        public static SQLObjectTable Load(MemoryStream stream)
        {
            SQLObjectTable obj = (SQLObjectTable)GetSerializer().Deserialize(stream);
            stream.Seek(0, SeekOrigin.Begin);
            // Each column in Columns and in every row gets its Type resolved from TypeXML with
            // Type.GetType. When ValueXML is present, its Value is converted with
            // Convert.ChangeType. setType and setValue leave the strings untouched. For example,
            // TypeXML "System.Int32" with ValueXML "42" yields the int 42.
            if (obj.serializeObject)
            {
                foreach (SQLObjectColumn attr in obj.Columns)
                {
                    if (!string.IsNullOrEmpty(attr.TypeXML))
                    {
                        Type type = Type.GetType(attr.TypeXML);
                        attr.setType(type);
                        if (!string.IsNullOrEmpty(attr.ValueXML)) attr.setValue(Convert.ChangeType(attr.ValueXML, type));
                    }
                }
                foreach (List<Column> row in obj.Rows)
                {
                    foreach (Column column in row)
                    {
                        if (!string.IsNullOrEmpty(column.TypeXML))
                        {
                            Type type = Type.GetType(column.TypeXML);
                            column.setType(type);
                            if (!string.IsNullOrEmpty(column.ValueXML)) column.setValue(Convert.ChangeType(column.ValueXML, type));
                        }
                    }
                }
            }
            return obj;
        }
        /// <summary>
        /// Created on first use and then reused, so repeated Load and Save calls skip building a
        /// new XmlSerializer.
        /// </summary>
        static XmlSerializer GetSerializer()
        {
            if (_serializer == null) _serializer = new XmlSerializer(typeof(SQLObjectTable), new Type[] { typeof(SQLObjectColumns), typeof(SQLObjectColumn), typeof(Column) });
            return _serializer;
        }
        /// <summary>
        /// Returns a new stream rewound to its start, ready to pass to Load or to read as XML.
        /// </summary>
        public MemoryStream Save()
        {
            MemoryStream stream = new MemoryStream();
            GetSerializer().Serialize(stream, this);
            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }
        /// <summary>
        /// Loads the serialized XML into an XmlDocument, which writes it to FilePath.
        /// </summary>
        public void SaveToFile(string FilePath)
        {
            MemoryStream stream = this.Save();
            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            doc.Save(FilePath);
            stream.Seek(0, SeekOrigin.Begin);

        }
        List<SqlParameter> _sqlParams;
        public SqlParameter[] GetSqlParameters(List<SqlParameter> sqlOptionParams)
        {
            if (_sqlParams == null)
            {
                _sqlParams = new List<SqlParameter>();
                if (sqlOptionParams != null)
                {
                    foreach (SqlParameter param in sqlOptionParams)
                    {
                        _sqlParams.Add(new SqlParameter(param.ParameterName, param.Value));
                    }
                }
                foreach (SQLObjectColumn column in Columns)
                {
                    _sqlParams.Add(new SqlParameter("@" + column.Name, (object)column.ValueXML ?? DBNull.Value));
                }
                
            }
            return _sqlParams.ToArray();
        }

        public SqlParameter[] GetSqlParameters(List<SqlParameter> sqlOptionParams, List<Column> row)
        {
            List<SqlParameter> output;
            if(sqlOptionParams!=null)
            {
                output = new List<SqlParameter>();
                foreach (SqlParameter param in sqlOptionParams)
                    output.Add((SqlParameter)((ICloneable)param).Clone());
            }
            else output = new List<SqlParameter>();
            foreach (SQLObjectColumn column in row)
            {
                output.Add(new SqlParameter("@" + column.Name, (object)column.ValueXML ?? DBNull.Value));
            }
            return output.ToArray();
        }
        
        /// <summary>
        /// Runs the same CommandText once with the table-level Columns when there are any, then
        /// once per row with that row's values; the option parameters are included in every call.
        /// </summary>
        internal void SaveToDB(DBEngine dbEngine, List<SqlParameter> sqlOptionParams)
        {
            if(Columns!=null && Columns.Count>0)
                dbEngine.ExecuteScalar("DataConnectors.SaveToDB", System.Data.CommandType.Text, this.CommandText, this.GetSqlParameters(sqlOptionParams));
            if (Rows != null)
            {
                foreach(var row in Rows)
                {
                    SqlParameter[] para = this.GetSqlParameters(sqlOptionParams, row);
                    dbEngine.ExecuteScalar("DataConnectors.SaveToDB", System.Data.CommandType.Text, this.CommandText, para);
                }
            }
        }
        /// <summary>
        /// True only when both Columns and Rows are null or empty.
        /// </summary>
        public bool IsEmpty()
        {
            return (this.Columns == null || this.Columns.Count == 0) && (this.Rows == null || this.Rows.Count == 0);
        }
    }
    /// <summary>
    /// One row: a list of Column items carrying its own Name and Type attributes, read and written
    /// by hand through IXmlSerializable.
    /// </summary>
    public class SQLObjectColumns : List<Column>, IXmlSerializable
    {
        string _name;
        [XmlAttribute(AttributeName=("Name"))]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        string _type;
        [XmlAttribute(AttributeName=("Type"))]
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// Static serializer for single Column elements that also knows SQLObjectColumn, created on
        /// first use.
        /// </summary>
        static XmlSerializer _serializer;
        private XmlSerializer GetSerializer()
        {
            if (_serializer == null) _serializer = new XmlSerializer(typeof(Column), new Type[] { typeof(SQLObjectColumn) });
            return _serializer;
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Takes the first two attributes by position as Name and Type, matching the order WriteXml
        /// writes them; with fewer than two attributes both become empty strings.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            if (reader.AttributeCount >= 2)
            {
                this.Name = reader[0];
                this.Type = reader[1];
            }
            else
            {
                this.Name = string.Empty;
                this.Type = string.Empty;
            }
            // An empty Columns element is consumed and the method returns. Otherwise the reader
            // steps into the children and deserializes each consecutive Column element, advancing
            // past each one. It then consumes the closing tag, so the reader ends after this
            // element.
            if (reader.Name == "Columns")
            {
                if (reader.IsEmptyElement) { reader.Read(); return; }
                if (reader.Read())
                {
                    while (reader.Name == "Column")
                    {
                        Column column = (Column)GetSerializer().Deserialize(reader);
                        this.Add(column);
                    }
                }
                if (reader.NodeType == XmlNodeType.EndElement) reader.Read();
            }
        }

        /// <summary>
        /// Writes Name and Type first, so ReadXml finds them at positions 0 and 1, then serializes
        /// each column as its own Column element.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("Name", this.Name);
            writer.WriteAttributeString("Type", this.Type);
            foreach (Column column in this)
            {
                GetSerializer().Serialize(writer, column);
            }
        }
    }
    
    /// <summary>
    /// Empty subclass used as the item type of column lists; its type name gives each serialized
    /// column the element name Column.
    /// </summary>
    public class Column:SQLObjectColumn
    { }
    /// <summary>
    /// A named value held twice: as runtime Type and Value, which are not serialized, and as
    /// TypeXML and ValueXML strings, which are the XML attributes.
    /// </summary>
    public class SQLObjectColumn
    {
        string _name;
        [System.Xml.Serialization.XmlAttribute]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        Type _type;
        string _typeXML;
        [XmlIgnore]
        public Type Type
        {
            get { return _type; }
            // Setting Type also rewrites TypeXML from Type.ToString().
            set { _type = value; _typeXML = _type.ToString(); }
        }
        [XmlAttribute (AttributeName=("Type"))]
        public string TypeXML
        {
            get { return _typeXML; }
            set { _typeXML = value; }
        }
        object _value;
        string _valueXML;
        [XmlIgnore]
        public object Value
        {
            get { return _value; }
            // Setting Value also rewrites ValueXML from its ToString() and sets Type from its
            // runtime type, which in turn updates TypeXML.
            set { _value = value; _valueXML = _value.ToString(); Type = _value.GetType(); }
        }
        [XmlAttribute (AttributeName = ("Value"))]
        public string ValueXML
        {
            get { return _valueXML; }
            set { _valueXML = value; }
        }
        string _attribute;
        [System.Xml.Serialization.XmlAttribute]
        public string Attribute
        {
            get { return _attribute; }
            set { _attribute = value; }
        }
        /// <summary>
        /// setType and setValue change only the runtime fields and leave TypeXML and ValueXML as
        /// they are, which Load relies on.
        /// </summary>
        public void setType(Type Type)
        {
            _type = Type;
        }
        public void setValue(object Value)
        {
            _value = Value;
        }
    }
    /// <summary>
    /// Pairs an ExternName with an InternName, both XML attributes; SQLObjectTable keeps these
    /// pairs in its Input and Output lists.
    /// </summary>
    public class SQLObjectInterface
    {
        string _externName;
        [XmlAttribute]
        public string ExternName
        {
            get { return _externName; }
            set { _externName = value; }
        }
        string _internName;
        [XmlAttribute]
        public string InternName
        {
            get { return _internName; }
            set { _internName = value; }
        }


    }
}

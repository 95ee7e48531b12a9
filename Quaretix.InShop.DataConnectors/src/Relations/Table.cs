/*
 * A named, XML-serializable list of relation records. A new Table has null Records until a list is
 * assigned or deserialized.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataConnectors.Relations
{
    /// <summary>
    /// Table
    /// </summary>
    public class Table
    {
        private string _name;
        private List<Record> _records;

        /// <summary>
        /// Table's name
        /// </summary>
        [XmlAttribute]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Records
        /// </summary>
        [XmlArray]
        public List<Record> Records
        {
            get
            {
                return _records;
            }
            set
            {
                _records = value;
            }
        }

    }
}

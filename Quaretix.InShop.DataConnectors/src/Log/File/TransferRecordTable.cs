/*
 * Serializable summary of the transfer records for one table: the records, the table name, and
 * Count and Unsuccess. Count and Unsuccess are stored values, not computed from the record list.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;

namespace Quaretix.InShop.DataConnectors.Log.File
{
	public class TransferRecordTable
	{
		private List<TransferRecord> _transferRecords;
		private string _tableName;
		private int _count;
		private int _unsuccess;

		public TransferRecordTable()
		{
			TransferRecords = new List<TransferRecord>();
		}

    /// <summary>
    /// Runs the parameterless constructor first, then replaces its empty list with the passed list
    /// reference, so later changes to that list show up here.
    /// </summary>
    public TransferRecordTable(string tableName, List<TransferRecord> transferRecords)
      : this()
    {
      TableName = tableName;
      TransferRecords = transferRecords;
    }

    public List<TransferRecord> TransferRecords
    {
      get { return _transferRecords; }
      set { _transferRecords = value; }
    }

    [XmlAttribute]
    public string TableName
    {
      get { return _tableName; }
      set { _tableName = value; }
    }

    [XmlAttribute]
    public int Count
    {
      get { return _count; }
      set { _count = value; }
    }

    [XmlAttribute]
    public int Unsuccess
    {
      get { return _unsuccess; }
      set { _unsuccess = value; }
    }
  }
}

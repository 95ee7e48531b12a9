/*
 * Pairs an exchange entity name with its Mode, both written as XML attributes; Header turns a list
 * of these into readable text.
 */
using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.Log.File
{
	public class ExchangeEntityInfo
	{
		private string _name;
		private Mode _mode;

		public ExchangeEntityInfo()
		{
		}

		public ExchangeEntityInfo(string name, Mode mode)
		{
			Name = name;
			Mode = mode;
		}

		[XmlAttribute]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		[XmlAttribute]
		public Mode Mode
		{
			get { return _mode; }
			set { _mode = value; }
		}
	}
}

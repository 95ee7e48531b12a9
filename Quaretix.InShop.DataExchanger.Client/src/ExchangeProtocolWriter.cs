using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Protokol jedne vymeny v souboru UserData.ProtocolPath (jak jej cte prohlizec protokolu):
	/// PROTOCOL s prvky ExchangeType, Mode, Method, ManagerVersion, WWWAddress, FTPAddress, StartTime,
	/// Cancelled a akcemi ACTION (name, result, time) s podakcemi SUBACTION (pocty zaznamu), chybnymi
	/// polozkami ERRORITEM a vyjimkou EXCEPTION (strError, strErrorDescription, ...). Soubor se zapisuje
	/// po kazde akci, takze i prerusena vymena protokol zanecha.
	/// </summary>
	public class ExchangeProtocolWriter
	{
		private readonly XmlDocument _Document = new XmlDocument();
		private readonly string _FileName;
		private XmlElement _Action;

		public ExchangeProtocolWriter(string FileName, string Method, string ExchangeType, string Mode, string WWWAddress, string FTPAddress)
		{
			_FileName = FileName;
			_Document.AppendChild(_Document.CreateXmlDeclaration("1.0", "utf-8", null));
			XmlElement root = _Document.CreateElement("PROTOCOL");
			_Document.AppendChild(root);
			AddValue(root, "ExchangeType", ExchangeType);
			AddValue(root, "Mode", Mode);
			AddValue(root, "Method", Method);
			AddValue(root, "ManagerVersion", typeof(ExchangeProtocolWriter).Assembly.GetName().Version.ToString());
			AddValue(root, "WWWAddress", WWWAddress);
			AddValue(root, "FTPAddress", FTPAddress);
			AddValue(root, "StartTime", Time());
		}

		public string FileName
		{
			get { return _FileName; }
		}

		private static string Time()
		{
			return DateTime.Now.ToString("s", CultureInfo.InvariantCulture);
		}

		private void AddValue(XmlElement parent, string name, string value)
		{
			XmlElement element = _Document.CreateElement(name);
			element.InnerText = value ?? string.Empty;
			parent.AppendChild(element);
		}

		/// <summary>
		/// Zacne akci (uzel ACTION); nasledujici podakce, chyby a vyjimka patri do ni.
		/// </summary>
		public void BeginAction(string name)
		{
			_Action = _Document.CreateElement("ACTION");
			_Action.SetAttribute("name", name);
			_Action.SetAttribute("time", Time());
			_Document.DocumentElement.AppendChild(_Action);
		}

		public void EndAction(string result)
		{
			if (_Action != null)
				_Action.SetAttribute("result", result);
			_Action = null;
			Save();
		}

		public void SubAction(string name, string result, int count, int countForInsert, int countForUpdate, int successInserted, int successUpdated)
		{
			XmlElement sub = _Document.CreateElement("SUBACTION");
			sub.SetAttribute("name", name);
			sub.SetAttribute("result", result);
			sub.SetAttribute("time", Time());
			if (count >= 0) sub.SetAttribute("count", count.ToString());
			if (countForInsert >= 0) sub.SetAttribute("countForInsert", countForInsert.ToString());
			if (countForUpdate >= 0) sub.SetAttribute("countForUpdate", countForUpdate.ToString());
			if (successInserted >= 0) sub.SetAttribute("successInserted", successInserted.ToString());
			if (successUpdated >= 0) sub.SetAttribute("successUpdated", successUpdated.ToString());
			Parent().AppendChild(sub);
		}

		/// <summary>
		/// Chybna polozka (zaznam, ktery se nepodarilo zpracovat); vymena pokracuje.
		/// </summary>
		public void ErrorItem(string action, string externalID, Exception error)
		{
			Parent().AppendChild(ErrorNode("ERRORITEM", action, externalID, error));
		}

		/// <summary>
		/// Vyjimka, ktera akci ukoncila.
		/// </summary>
		public void Exception(string action, Exception error)
		{
			Parent().AppendChild(ErrorNode("EXCEPTION", action, null, error));
		}

		public void Cancelled()
		{
			AddValue(_Document.DocumentElement, "Cancelled", "1");
		}

		private XmlElement Parent()
		{
			return _Action ?? _Document.DocumentElement;
		}

		private XmlElement ErrorNode(string name, string action, string externalID, Exception error)
		{
			XmlElement node = _Document.CreateElement(name);
			node.SetAttribute("time", Time());
			AddValue(node, "strError", error.GetType().Name);
			AddValue(node, "strErrorDescription", error.Message);
			AddValue(node, "strAction", action);
			if (!string.IsNullOrEmpty(externalID))
				AddValue(node, "strExternalID", externalID);
			return node;
		}

		public void Save()
		{
			if (string.IsNullOrEmpty(_FileName))
				return;
			string dir = Path.GetDirectoryName(Path.GetFullPath(_FileName));
			if (!Directory.Exists(dir))
				Directory.CreateDirectory(dir);
			_Document.Save(_FileName);
		}
	}
}

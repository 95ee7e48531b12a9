// Stand-in for GotDotNet.XPath.XPathReader: reads an XML file forward only and stops on the nodes a simple
// location path selects, so large files are never loaded whole. Supported paths: absolute steps of element
// names or "*" ("/a/b/c"), a leading "//" for a match at any depth, and a last step "@name" for an attribute.
// Only the members the suite calls are present.
using System;
using System.Collections.Generic;
using System.Xml;

namespace GotDotNet.XPath
{
	public class XPathReader : IDisposable
	{
		private readonly XmlReader _reader;
		private readonly string[] _steps;
		private readonly string _attribute;
		private readonly bool _anyDepth;
		private readonly List<string> _path = new List<string>();
		// true when the inner reader already stands on a node that has not been tested yet
		// (after ReadOuterXml or MoveToContent moved it)
		private bool _onUntested;

		public XPathReader(string url, string xpath)
		{
			string path = xpath.Trim();
			_anyDepth = path.StartsWith("//");
			List<string> steps = new List<string>(path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
			if (steps.Count > 0 && steps[steps.Count - 1].StartsWith("@"))
			{
				_attribute = steps[steps.Count - 1].Substring(1);
				steps.RemoveAt(steps.Count - 1);
			}
			_steps = steps.ToArray();
			_reader = XmlReader.Create(url, new XmlReaderSettings { IgnoreWhitespace = true, DtdProcessing = DtdProcessing.Ignore });
		}

		public XmlNodeType MoveToContent()
		{
			XmlNodeType type = _reader.MoveToContent();
			_onUntested = true;
			return type;
		}

		/// <summary>
		/// Reads on to the next node the path selects; false at the end of the file. The flag is
		/// kept for the callers' signature (they pass false).
		/// </summary>
		public bool ReadUntilMatch(bool reserved)
		{
			if (_reader.NodeType == XmlNodeType.Attribute)
				_reader.MoveToElement();
			while (true)
			{
				if (_onUntested)
					_onUntested = false;
				else if (!_reader.Read())
					return false;

				if (_reader.NodeType != XmlNodeType.Element)
					continue;
				if (_path.Count > _reader.Depth)
					_path.RemoveRange(_reader.Depth, _path.Count - _reader.Depth);
				_path.Add(_reader.LocalName);
				if (!PathMatches())
					continue;
				if (_attribute == null)
					return true;
				if (_reader.MoveToAttribute(_attribute))
					return true;
			}
		}

		private bool PathMatches()
		{
			if (_anyDepth ? _path.Count < _steps.Length : _path.Count != _steps.Length)
				return false;
			int offset = _path.Count - _steps.Length;
			for (int i = 0; i < _steps.Length; i++)
				if (_steps[i] != "*" && _steps[i] != _path[offset + i])
					return false;
			return true;
		}

		public string ReadOuterXml()
		{
			string xml = _reader.ReadOuterXml();
			_onUntested = true;
			return xml;
		}

		public string ReadContentAsString()
		{
			return _reader.ReadContentAsString();
		}

		public void Close()
		{
			_reader.Close();
		}

		public void Dispose()
		{
			_reader.Close();
		}
	}
}

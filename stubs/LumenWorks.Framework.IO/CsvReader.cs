// Stand-in for the LumenWorks CSV reader build used by the suite (064, 059, 045), which no
// registry serves: a small, real CSV reader with only the members the suite calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LumenWorks.Framework.IO.Csv
{
	/// <summary>
	/// Thrown when a record breaks the quoting rules.
	/// </summary>
	public class MalformedCsvException : Exception
	{
		public MalformedCsvException(string message) : base(message) { }
	}

	/// <summary>
	/// Reads CSV records one by one from a text reader. Empty lines and lines starting with the
	/// comment character are skipped. With headers, the first record names the fields, and names
	/// are compared case-insensitively.
	/// </summary>
	public class CsvReader : IDisposable
	{
		private TextReader _reader;
		private readonly bool _hasHeaders;
		private readonly char _delimiter;
		private readonly char _quote;
		private readonly QuoteHandlingMethod _quoteHandling;
		private readonly char _escape;
		private readonly char _comment;
		private readonly bool _trimSpaces;

		private bool _initialized;
		private bool _eof;
		private string[] _headers = new string[0];
		private Dictionary<string, int> _headerIndexes;
		private int _fieldCount;
		private string[] _record;
		private string[] _cachedFirstRecord;
		private long _recordIndex = -1;

		public CsvReader(TextReader reader, bool hasHeaders)
			: this(reader, hasHeaders, ',')
		{
		}

		public CsvReader(TextReader reader, bool hasHeaders, char delimiter)
			: this(reader, hasHeaders, delimiter, '"', QuoteHandlingMethod.Standard, '"', '#', true)
		{
		}

		public CsvReader(TextReader reader, bool hasHeaders, char delimiter, char quote, QuoteHandlingMethod quoteHandling, char escape, char comment, bool trimSpaces)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");
			_reader = reader;
			_hasHeaders = hasHeaders;
			_delimiter = delimiter;
			_quote = quote;
			_quoteHandling = quoteHandling;
			_escape = escape;
			_comment = comment;
			_trimSpaces = trimSpaces;
			SupportsMultiline = true;
		}

		/// <summary>
		/// When true, a quoted field may go on over line ends; when false, it ends with its line.
		/// </summary>
		public bool SupportsMultiline { get; set; }

		/// <summary>
		/// True once the underlying reader has nothing more to give.
		/// </summary>
		public bool EndOfStream
		{
			get { return _eof; }
		}

		public int FieldCount
		{
			get
			{
				EnsureInitialized();
				return _fieldCount;
			}
		}

		public string[] GetFieldHeaders()
		{
			EnsureInitialized();
			return (string[])_headers.Clone();
		}

		/// <summary>
		/// Index of the named field, or -1 when there is no such header.
		/// </summary>
		public int GetFieldIndex(string header)
		{
			EnsureInitialized();
			int index;
			if (_headerIndexes != null && header != null && _headerIndexes.TryGetValue(header, out index))
				return index;
			return -1;
		}

		public bool ReadNextRecord()
		{
			EnsureInitialized();
			if (_cachedFirstRecord != null)
			{
				_record = _cachedFirstRecord;
				_cachedFirstRecord = null;
			}
			else
			{
				_record = ReadRecord();
				if (_record == null)
					return false;
			}
			_recordIndex++;
			return true;
		}

		/// <summary>
		/// Reads forward to the record with the given zero-based index.
		/// </summary>
		public bool MoveTo(long record)
		{
			if (record < _recordIndex)
				throw new InvalidOperationException("Cannot move backwards in a CSV stream.");
			while (_recordIndex < record)
			{
				if (!ReadNextRecord())
					return false;
			}
			return true;
		}

		/// <summary>
		/// Value of the field in the current record; null when the record is shorter.
		/// </summary>
		public string this[int field]
		{
			get
			{
				EnsureInitialized();
				if (field < 0 || field >= Math.Max(_fieldCount, _record == null ? 0 : _record.Length))
					throw new ArgumentOutOfRangeException("field", field, "No such field.");
				if (_record == null)
					throw new InvalidOperationException("No current record.");
				return field < _record.Length ? _record[field] : null;
			}
		}

		public string this[string field]
		{
			get
			{
				if (!_hasHeaders)
					throw new InvalidOperationException("The CSV has no headers.");
				int index = GetFieldIndex(field);
				if (index < 0)
					throw new ArgumentException(string.Format("'{0}' field header not found.", field), "field");
				return this[index];
			}
		}

		public void Dispose()
		{
			if (_reader != null)
			{
				_reader.Dispose();
				_reader = null;
			}
		}

		private void EnsureInitialized()
		{
			if (_initialized)
				return;
			_initialized = true;
			string[] first = ReadRecord();
			if (first == null)
				return;
			_fieldCount = first.Length;
			if (_hasHeaders)
			{
				_headers = first;
				_headerIndexes = new Dictionary<string, int>(StringComparer.CurrentCultureIgnoreCase);
				for (int i = 0; i < first.Length; i++)
				{
					if (!_headerIndexes.ContainsKey(first[i]))
						_headerIndexes.Add(first[i], i);
				}
			}
			else
				_cachedFirstRecord = first;
		}

		private bool IsBlank(char c)
		{
			return c != _delimiter && (c == ' ' || c == '\t');
		}

		private string[] ReadRecord()
		{
			if (_reader == null || _eof)
				return null;
			string line;
			do
			{
				line = _reader.ReadLine();
				if (line == null)
				{
					_eof = true;
					return null;
				}
			}
			while (line.Length == 0 || line[0] == _comment);

			List<string> fields = new List<string>();
			StringBuilder sb = new StringBuilder();
			bool quotesActive = _quoteHandling != QuoteHandlingMethod.IgnoreQuotes;
			int i = 0;
			while (true)
			{
				sb.Length = 0;
				if (_trimSpaces)
					while (i < line.Length && IsBlank(line[i])) i++;
				bool quoted = quotesActive && i < line.Length && line[i] == _quote;
				if (quoted)
				{
					i++;
					while (true)
					{
						if (i >= line.Length)
						{
							// The quoted field goes on over the line end, or ends with the line.
							string next = SupportsMultiline ? _reader.ReadLine() : null;
							if (next == null)
								break;
							sb.Append('\n');
							line = next;
							i = 0;
							continue;
						}
						char c = line[i];
						bool nextIsQuote = i + 1 < line.Length && line[i + 1] == _quote;
						if (c == _escape && _escape != _quote && nextIsQuote)
						{
							sb.Append(_quote);
							i += 2;
							continue;
						}
						if (c != _quote)
						{
							sb.Append(c);
							i++;
							continue;
						}
						int j = i + 1;
						while (j < line.Length && IsBlank(line[j])) j++;
						if (j >= line.Length || line[j] == _delimiter)
						{
							i = j;
							break;
						}
						if (nextIsQuote)
						{
							sb.Append(_quote);
							i += 2;
							continue;
						}
						if (_quoteHandling == QuoteHandlingMethod.Standard || _quoteHandling == QuoteHandlingMethod.ValueTrimmingActive)
							throw new MalformedCsvException(string.Format("Unexpected character after a closing quote in record {0}, field {1}.", _recordIndex + 1, fields.Count));
						sb.Append(c);
						i++;
					}
				}
				else
				{
					while (i < line.Length && line[i] != _delimiter)
						sb.Append(line[i++]);
				}
				string value = sb.ToString();
				if ((!quoted && _trimSpaces) || _quoteHandling == QuoteHandlingMethod.ValueTrimmingActive)
					value = value.Trim(' ', '\t');
				fields.Add(value);
				if (i < line.Length && line[i] == _delimiter)
				{
					i++;
					continue;
				}
				break;
			}
			if (_reader.Peek() == -1)
				_eof = true;
			return fields.ToArray();
		}
	}
}

using System;

namespace Quaretix.InShop.Utils {
	/// <summary>
	/// Splits a text into tokens one at a time: words, numbers, quoted strings, runs of whitespace,
	/// line ends, single symbol characters and, when enabled, remarks. After the end of the text
	/// Next keeps returning an EOF token. Line and column of a token are 1-based and point at its
	/// first character.
	/// </summary>
	public class StringTokenizer {
		/// <summary>
		/// Remark (comment) recognition; off by default, delimiters default to the C style ones.
		/// </summary>
		public class TokenizerOptions {
			public bool RemarksEnabled { get; set; }
			public string RemarkStart { get; set; }
			public string RemarkEnd { get; set; }

			public TokenizerOptions() {
				RemarkStart = "/*";
				RemarkEnd = "*/";
			}
		}

		private readonly string data;
		private int pos;
		private int line;
		private int column;
		private int startPos;
		private int startLine;
		private int startColumn;
		private TokenizerOptions options = new TokenizerOptions();

		public StringTokenizer(string data) {
			this.data = data ?? string.Empty;
			line = 1;
			column = 1;
			QuoteString = true;
			SymbolChars = new char[] { '=', '+', '-', '/', ',', '.', '*', '~', '!', '@', '#', '$', '%', '^', '&', '(', ')', '{',
				'}', '[', ']', ':', ';', '<', '>', '?', '|', '\\' };
		}

		/// <summary>
		/// Characters returned as one-character Symbol tokens. Quotes that do not start a quoted
		/// string and other non-ASCII characters that are neither letters nor digits (…, „, €) are
		/// symbols too; any other character not listed here belongs to a word, so leaving '-' out
		/// keeps "main-color" one word.
		/// </summary>
		public char[] SymbolChars { get; set; }

		/// <summary>
		/// Whitespace runs are skipped instead of returned; line ends are still returned.
		/// </summary>
		public bool IgnoreWhiteSpace { get; set; }

		/// <summary>
		/// A double-quoted string is returned as one QuotedString token, quotes included; on by
		/// default. When off, the quote is an ordinary Symbol.
		/// </summary>
		public bool QuoteString { get; set; }

		/// <summary>
		/// Inside a quoted string a backslash escapes the next character, so \" does not end the
		/// string; the escape is kept in the token value as written.
		/// </summary>
		public bool IgnoreEscapeQuotationInQuoteString { get; set; }

		public TokenizerOptions Options {
			get {
				return options;
			}
		}

		public Token Next() {
			while (true) {
				startPos = pos;
				startLine = line;
				startColumn = column;
				if (pos >= data.Length)
					return new Token(TokenKind.EOF, string.Empty, line, column);

				char ch = data[pos];
				if (options.RemarksEnabled && !string.IsNullOrEmpty(options.RemarkStart) && string.CompareOrdinal(data, pos, options.RemarkStart, 0, options.RemarkStart.Length) == 0)
					return readRemark();
				if (ch == '\r' || ch == '\n') {
					consume();
					if (ch == '\r' && pos < data.Length && data[pos] == '\n')
						consume();
					return createToken(TokenKind.EOL);
				}
				if (isWhiteSpace(ch)) {
					while (pos < data.Length && isWhiteSpace(data[pos]))
						consume();
					if (IgnoreWhiteSpace)
						continue;
					return createToken(TokenKind.WhiteSpace);
				}
				if (ch == '"' && QuoteString)
					return readString();
				if (isSymbol(ch)) {
					consume();
					return createToken(TokenKind.Symbol);
				}
				if (char.IsDigit(ch))
					return readNumber();
				return readWord();
			}
		}

		private Token readRemark() {
			for (int i = 0; i < options.RemarkStart.Length; i++)
				consume();
			int contentStart = pos;
			int end = string.IsNullOrEmpty(options.RemarkEnd) ? -1 : data.IndexOf(options.RemarkEnd, pos, StringComparison.Ordinal);
			int contentEnd = end == -1 ? data.Length : end;
			while (pos < contentEnd)
				consume();
			string value = data.Substring(contentStart, contentEnd - contentStart);
			if (end != -1) {
				for (int i = 0; i < options.RemarkEnd.Length; i++)
					consume();
			}
			return new Token(TokenKind.Remark, value, startLine, startColumn);
		}

		private Token readString() {
			consume();
			while (pos < data.Length) {
				char ch = data[pos];
				if (ch == '\\' && IgnoreEscapeQuotationInQuoteString && pos + 1 < data.Length) {
					consume();
					consume();
				} else {
					consume();
					if (ch == '"')
						break;
				}
			}
			return createToken(TokenKind.QuotedString);
		}

		/// <summary>
		/// Digits with at most one decimal point, which is taken even at the end: "12.5" and "5."
		/// are numbers, so an ordinal such as "5. 3." holds no "." symbol.
		/// </summary>
		private Token readNumber() {
			bool hadDot = false;
			while (pos < data.Length) {
				char ch = data[pos];
				if (char.IsDigit(ch))
					consume();
				else if (ch == '.' && !hadDot) {
					hadDot = true;
					consume();
				} else
					break;
			}
			return createToken(TokenKind.Number);
		}

		private Token readWord() {
			consume();
			while (pos < data.Length) {
				char ch = data[pos];
				if (ch == '\r' || ch == '\n' || isWhiteSpace(ch) || isSymbol(ch) || (ch == '"' && QuoteString))
					break;
				if (options.RemarksEnabled && !string.IsNullOrEmpty(options.RemarkStart) && string.CompareOrdinal(data, pos, options.RemarkStart, 0, options.RemarkStart.Length) == 0)
					break;
				consume();
			}
			return createToken(TokenKind.Word);
		}

		private Token createToken(TokenKind kind) {
			return new Token(kind, data.Substring(startPos, pos - startPos), startLine, startColumn);
		}

		private void consume() {
			char ch = data[pos++];
			if (ch == '\n' || (ch == '\r' && (pos >= data.Length || data[pos] != '\n'))) {
				line++;
				column = 1;
			} else
				column++;
		}

		private static bool isWhiteSpace(char ch) {
			return ch != '\r' && ch != '\n' && (ch < ' ' || char.IsWhiteSpace(ch));
		}

		private bool isSymbol(char ch) {
			if (SymbolChars != null && Array.IndexOf(SymbolChars, ch) >= 0)
				return true;
			if (ch == '"' || ch == '\'')
				return true;
			return ch > 127 && !char.IsLetterOrDigit(ch);
		}
	}
}

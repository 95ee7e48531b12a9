/*
 * Immutable token: its kind, text, line and column are set once in the constructor and exposed
 * through read-only properties.
 */
namespace Quaretix.InShop.Utils {
	public class Token {
		private int line;
		private int column;
		private string value;
		private TokenKind kind;
		public Token(TokenKind kind, string value, int line, int column) {
			this.kind = kind;
			this.value = value;
			this.line = line;
			this.column = column;
		}
		public int Column {
			get {
				return column;
			}
		}
		public TokenKind Kind {
			get {
				return kind;
			}
		}
		public int Line {
			get {
				return line;
			}
		}
		public string Value {
			get {
				return value;
			}
		}
	}
}

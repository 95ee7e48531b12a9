/*
 * Pairs a string with the BracketsType recorded for it.
 */
namespace Quaretix.InShop.Utils {
	public struct StringInBrackets {
		public string Str;
		public BracketsType Brackets;

		public StringInBrackets(string Str, BracketsType Brackets) {
			this.Str = Str;
			this.Brackets = Brackets;
		}
	}
}

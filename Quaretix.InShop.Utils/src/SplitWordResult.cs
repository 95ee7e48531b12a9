namespace Quaretix.InShop.Utils {
	/// <summary>
	/// Outcome of WordBreaker.SplitWordAt: the part before the break (with a hyphen where one is
	/// added) and the part that goes to the next line.
	/// </summary>
	public class SplitWordResult {
		/// <summary>
		/// True when the word was split.
		/// </summary>
		public bool Result;
		/// <summary>
		/// Part kept on the current line.
		/// </summary>
		public string LeftPart;
		/// <summary>
		/// Part moved to the next line.
		/// </summary>
		public string RightPart;
	}
}

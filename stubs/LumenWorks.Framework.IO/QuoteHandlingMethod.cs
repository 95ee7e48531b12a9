// Stand-in for the LumenWorks CSV reader build used by the suite (064, 059, 045): how quotes are read.
namespace LumenWorks.Framework.IO.Csv
{
	/// <summary>
	/// How the reader treats the quote character.
	/// </summary>
	public enum QuoteHandlingMethod
	{
		/// <summary>A field that starts with a quote runs to the closing quote; a doubled or escaped quote stands for one quote; anything but a delimiter or a line end after the closing quote is an error.</summary>
		Standard,
		/// <summary>As Standard, but a quote inside a quoted field that is not followed by a delimiter or a line end is kept as text.</summary>
		Relaxed,
		/// <summary>Every field is expected in quotes; a quote closes the field only before a delimiter or a line end, so bare quotes inside values are kept.</summary>
		RequireQuotes,
		/// <summary>The quote character is ordinary text.</summary>
		IgnoreQuotes,
		/// <summary>As Standard, and quoted values are trimmed as well as unquoted ones.</summary>
		ValueTrimmingActive
	}
}

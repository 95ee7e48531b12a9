namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// EXPRESSION comes first, so it is 0 and the default value of an uninitialised field.
	/// </summary>
	public enum ParseType
	{
		EXPRESSION, TEXT, SHOPTAG, HTML, REGTEXT, HTMLHEAD,
		// kinds of the later parser (render to output, parse as a control, directly or as an expression) and of the
		// tag parameters it reads (ParsingTypeAttribute); the mixed-case names of the kinds above are the same kinds
		Render, Ctrl, ParseDirect, ParseExpression,
		String, Macro, Phrase, Int, Integer, CommandTag, CsvList, Date, Numeric, Number, NChar, CodedText,
		PropertyPathAndString, NullToZeroString, pureValue, Full, All, Preformatted, StringCallTemplate, UrlPath,
		Expression = EXPRESSION, Text = TEXT, Html = HTML, RegText = REGTEXT, HtmlHead = HTMLHEAD, STRING = String
	}
}

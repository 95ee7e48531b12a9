namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// EXPRESSION comes first, so it is 0 and the default value of an uninitialised field.
	/// </summary>
	public enum ParseType
	{
		EXPRESSION, TEXT, SHOPTAG, HTML, REGTEXT, HTMLHEAD,
		// kinds of the later parser: render to output, parse as a control, directly, or as an expression
		Render, Ctrl, ParseDirect, ParseExpression
	}
}

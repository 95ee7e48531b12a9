namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// EXPRESSION comes first, so it is 0 and the default value of an uninitialised field.
	/// </summary>
	public enum ParseType
	{
		EXPRESSION, TEXT, SHOPTAG, HTML, REGTEXT, HTMLHEAD
	}
}

/*
 * A message section that adds nothing to the members it inherits from MessageSection.
 */
namespace Quaretix.InShop.DataConnectors.Log.File
{
	public class DataProviderSection : Quaretix.InShop.DataConnectors.Log.File.MessageSection
	{
		public DataProviderSection()
		{
		} // constructor
	} // class
} // namespace

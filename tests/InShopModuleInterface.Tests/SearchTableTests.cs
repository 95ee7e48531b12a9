/*
 * Checks that CloneExcept returns a table without one value of a named item, while the source
 * table keeps all of its phrases.
 */
using System.Collections;
using Quaretix.InShop.Modules;
using Xunit;

namespace Quaretix.InShop.Modules.Tests
{
	public class SearchTableTests
	{
		[Fact]
		public void CloneWithoutOneValueLeavesTheSourceTableWhole()
		{
			InshopSearchTable table = new InshopSearchTable();
			table.Add(new InshopSearchTableItem(new ArrayList { "Color" }, new ArrayList { "OR", "red", "blue" }, 0));

			InshopSearchTable clone = table.CloneExcept("Color", "red");

			Assert.Equal(new object[] { "OR", "blue" }, clone[0].Phrases.ToArray());
			// If both tables shared one phrase list, "red" would be missing here too.
			Assert.Equal(new object[] { "OR", "red", "blue" }, table[0].Phrases.ToArray());
		}
	}
}

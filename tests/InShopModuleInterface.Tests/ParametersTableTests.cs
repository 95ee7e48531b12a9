using System;
using Quaretix.InShop.Modules;
using Xunit;

namespace Quaretix.InShop.Modules.Tests
{
	public class ParametersTableTests
	{
		private enum Align { Left, Right }

		[Fact]
		public void LineGivesTypedValuesDefaultsAndCaseInsensitiveKeys()
		{
			InShopModuleParametersTable table = new InShopModuleParametersTable("&Count=12&Enabled=on&Price=1.5&Align=right&Name=Box&count=99&Empty=");

			// keys ignore case; of two spellings of one key the later value is kept
			Assert.Equal(99, table.GetValue("COUNT", typeof(int), 0));
			Assert.True(table.GetBool("enabled", false));
			Assert.Equal(1.5, (double)table.GetValue("price", typeof(double), 0.0), 6);
			Assert.Equal(Align.Right, table.GetValue("ALIGN", typeof(Align), Align.Left));
			Assert.Equal("Box", table.GetValue("name", "x"));
			// an absent key, an empty value and a value that is no number give the default; a second key tried when the first is absent
			Assert.Equal(7, table.GetValue("Missing", typeof(int), 7));
			Assert.Equal(3, table.GetValue("Empty", typeof(int), 3));
			Assert.Equal(4, table.GetValue("Name", typeof(int), 4));
			Assert.Equal("Box", table.GetValue("Missing", "Name", typeof(string), "fallback"));
		}

		[Fact]
		public void MissingRequiredValueIsReported()
		{
			InShopModuleParametersTable table = new InShopModuleParametersTable("&textid=&Text=Default");
			InShopModuleTagInfoParam required = new InShopModuleTagInfoParam("TextID", "Text identifier", string.Empty, true);

			Assert.True(required.Required);
			Assert.False(table.IsDefined(required.ParamName, required.DefaultValue));
			Assert.True(table.IsDefined("TEXT", required.DefaultValue));
			EInShopModuleTagMissingRequiredParameter error = new EInShopModuleTagMissingRequiredParameter("GetText;" + required.ParamName);
			Assert.StartsWith("Missing required parameter 'GetText;TextID'!", error.ToString());
		}
	}
}

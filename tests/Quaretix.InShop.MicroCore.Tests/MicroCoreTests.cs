/*
 * Checks that language attributes report int.MinValue until a key is set, that base attributes
 * throw for a long key, and that base data starts empty.
 */
using System;
using Xunit;

namespace Quaretix.InShop.MicroCore.Tests
{
	public class MicroCoreTests
	{
		[Fact]
		public void LanguageAttributesKeyIsTheLanguageId()
		{
			LanguageAttributes attrs = new LanguageAttributes();
			Assert.Equal(int.MinValue, attrs.GetPrimaryKey());
			attrs.SetPrimaryKey(3);
			Assert.Equal(3L, attrs.GetLongPrimaryKey());
			Assert.Throws<Exception>(() => new BaseAttributes().GetLongPrimaryKey());
			Assert.Empty(new BaseData().Data);
		}
	}
}

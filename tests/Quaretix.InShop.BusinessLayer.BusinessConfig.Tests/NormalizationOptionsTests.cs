/*
 * Checks that NormalizationOptions.Clone gives a copy whose ForbiddenOtherPunctuation collection
 * can grow without changing the original's.
 */
using Quaretix.InShop.Misc.General;
using Xunit;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig.Tests
{
	public class NormalizationOptionsTests
	{
		[Fact]
		public void ForbiddenCharactersAddedToACloneStayOutOfTheOriginal()
		{
			NormalizationOptions options = new NormalizationOptions();
			options.ForbiddenOtherPunctuation.Add('/');

			NormalizationOptions clone = options.Clone();
			clone.ForbiddenOtherPunctuation.Add('?');

			// Only '/' stays here; a shared collection would also hold '?'.
			Assert.Equal(new[] { '/' }, options.ForbiddenOtherPunctuation.ToArray());
			Assert.Equal(new[] { '/', '?' }, clone.ForbiddenOtherPunctuation.ToArray());
		}
	}
}

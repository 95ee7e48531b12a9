using Quaretix.InShop.Misc.Monitoring;
using Xunit;

namespace Quaretix.InShop.Misc.Monitoring.Tests
{
	/// <summary>Mono keeps custom counter categories in its shared memory area, so the counters are real here.</summary>
	public class PerformanceCounterProviderTests
	{
		private const string PerPage = PerformanceCounterProvider.PC_DBENGINE_QUERIES_PER_PAGE_NAME;

		[Fact]
		public void PublishesCounterValuesUnderNormalisedShopName()
		{
			using (PerformanceCounterProvider provider = new PerformanceCounterProvider(" Můj obchod, s.r.o. ", true))
			{
				Assert.True(provider.Enabled);
				Assert.Equal("Muj_obchod__s_r_o_", provider.ShopName);

				Assert.True(provider.SetCounterValue(PerPage, 10));
				Assert.True(provider.IncrementCounter(PerPage, 5));
				Assert.True(provider.IncrementCounter(PerPage));
				Assert.Equal(16L, provider.GetCounterValue(PerPage));
				Assert.True(provider.ResetCounter(PerPage));
				Assert.Equal(0L, provider.GetCounterValue(PerPage));
			}
		}

		[Fact]
		public void UnopenedOrDisabledCountersAnswerFalse()
		{
			using (PerformanceCounterProvider provider = new PerformanceCounterProvider("Druhý obchod", true))
			{
				// The base counter of the average max duration is opened together with its average.
				Assert.True(provider.IncrementCounter(PerformanceCounterProvider.PC_DBENGINE_AVG_MAX_QUERY_DURATION_ON_PAGE_NAME_BASE));
				Assert.False(provider.SetCounterValue("NoSuchCounter", 1));

				provider.Enabled = false;
				Assert.False(provider.IncrementCounter(PerPage));
				Assert.Equal(0L, provider.GetCounterValue(PerPage));

				// Switching back on opens the counters again.
				provider.Enabled = true;
				Assert.True(provider.SetCounterValue(PerPage, 7));
				Assert.Equal(7L, provider.GetCounterValue(PerPage));
			}
		}
	}
}

/*
 * Tests the profiling helpers: the Profiler facade, a histogram of durations and a collection of
 * method call timings. The first fact calls Start, Profile and Stop in order, and afterwards no
 * profiler is active and there are no results.
 */
using System;
using Quaretix.ValleTra.Misc.Profiling;
using Xunit;

namespace Quaretix.ValleTra.Misc.Profiling.Tests
{
	public class ProfilerTests
	{
		[Fact]
		public void ProfilingIsCompiledOutForCallers()
		{
			// As 051 uses it: the using block runs with no profiler behind it.
			int runs = 0;
			Profiler.Start();
			// The body of the using block still runs exactly once.
			using (Profiler.Profile(this, "Activator.CreateInstance", "ctx"))
				runs++;
			Profiler.Stop();
			Assert.Equal(1, runs);
			Assert.False(Profiler.IsActive);
			Assert.Null(Profiler.Results);
			Assert.Equal(string.Empty, Profiler.ResultString);
		}

		[Fact]
		public void HistogramSortsDurationsIntoBands()
		{
			// The expected text shows 25 ms bands from zero, 100 ms counted with 250 ms in the
			// last band labelled >100ms, empty bands left out, and the -5 ms entry in no printed
			// band.
			TimeHistogram histogram = new TimeHistogram(4, TimeSpan.FromMilliseconds(100));
			histogram.AddDuration(TimeSpan.FromMilliseconds(10));
			histogram.AddDuration(TimeSpan.FromMilliseconds(25));
			histogram.AddDuration(TimeSpan.FromMilliseconds(100));
			histogram.AddDuration(TimeSpan.FromMilliseconds(250));
			histogram.AddDuration(TimeSpan.FromMilliseconds(-5));

			Assert.Equal("[0-25ms:    1]\t[25-50ms:    1]\t[>100ms:    2]\t", histogram.ToString());
			// The last band's Duration sums its entries: 100 + 250 = 350 ms.
			Assert.Equal(TimeSpan.FromMilliseconds(350), histogram.LastBand.Duration);
		}

		[Fact]
		public void CallDurationsAreFoundByClassAndMethod()
		{
			MethodCallDurations durations = new MethodCallDurations();
			durations.Add(new MethodCallDuration("Designer", "Load"));
			durations.Add(new MethodCallDuration("Load", "Designer"));
			durations.Add(new MethodCallDuration("Designer", "Save"));

			// Class and method are matched separately, so the swapped pair is its own entry, an
			// unknown pair gives null, and GetTop(2) returns two of the three entries.
			Assert.Equal("Save", durations.getItem("Designer", "Save").MethodName);
			Assert.Equal("Load", durations.getItem("Load", "Designer").ClassName);
			Assert.Null(durations.getItem("Designer", "Close"));
			Assert.Equal(2, durations.GetTop(2).Count);
		}
	}
}

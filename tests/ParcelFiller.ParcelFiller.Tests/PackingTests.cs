/*
 * Tests the parcel packing engine. Pack fills a fresh Parcel through ParcelFiller.PlacePackets and
 * returns the parcel together with the PlaceListResult. The tests check placement, failure
 * reasons, unplaced packets and geometry. Further tests cover ParcelOptimizer, replaying recorded
 * decisions, spacing, Histogram zooming and Packet XML persistence. RandomPackets uses a fixed
 * seed, so every run packs the same packets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ParcelFiller.ParcelInterfaces;
using Xunit;
using Engine = ParcelFiller.ParcelFiller;

namespace ParcelPacking.Tests
{
	public class PackingTests
	{
		private static Engine.Parcel Pack(float length, float width, float height, List<IPacket> packets, Engine.FoldingOptions options, out Engine.PlaceListResult result)
		{
			var parcel = new Engine.Parcel("test", length, width, height);
			// Parcel is assigned before PlacePackets runs; passing null options lets the filler
			// use its defaults.
			result = new Engine.ParcelFiller { Parcel = parcel }.PlacePackets(packets, options);
			return parcel;
		}

		private static List<IPacket> RandomPackets(int seed, int count)
		{
			var random = new Random(seed);
			var packets = new List<IPacket>();
			for (int i = 0; i < count; i++)
				packets.Add(new Packet("P" + i, random.Next(3, 30), random.Next(3, 25), random.Next(3, 20), 1, i % 3 == 0));
			return packets;
		}

		private static string Layout(Engine.Parcel parcel)
		{
			// Renders each box as name@MinX,MinY,MinZ:LengthxWidthxHeight in absolute coordinates,
			// so equal strings mean identical positions and orientations.
			return string.Join(";", parcel.GetAllPacketsInAbsCoordinates().Select(b => $"{((IPacket)b).Name}@{b.MinX},{b.MinY},{b.MinZ}:{b.Length}x{b.Width}x{b.Height}"));
		}

		[Fact]
		public void PacketsThatFitAreAllPlacedAndFillMatchesTheirVolume()
		{
			var packets = new List<IPacket> { new Packet("A", 30, 20, 10, 1, false), new Packet("B", 30, 20, 10, 1, false),
				new Packet("C", 20, 20, 20, 2, false), new Packet("D", 15, 10, 5, 1, true) };
			var parcel = Pack(60, 40, 40, packets, null, out var result);

			Assert.True(result.Result);
			Assert.Equal(Engine.EnumFailReason.None, result.Reason);
			Assert.Equal(4, parcel.AllPackets.Count);
			// Worked: 6000 + 6000 + 8000 + 750 = 20750 of 96000, about 21.615 percent, compared to
			// 3 decimals.
			Assert.Equal(100.0 * (6000 + 6000 + 8000 + 750) / (60 * 40 * 40), parcel.FilledVolumePercentage, 3);
		}

		[Fact]
		public void PacketLargerThanParcelIsReported()
		{
			var packets = new List<IPacket> { new Packet("A", 30, 20, 10, 1, false), new Packet("X", 70, 10, 10, 1, false) };
			var parcel = Pack(60, 40, 40, packets, null, out var result);

			Assert.False(result.Result);
			// X is 70 long, more than any parcel side (60, 40, 40), so it is the only unplaced
			// packet. A, which would fit, is not placed either.
			Assert.Equal(Engine.EnumFailReason.PacketSizeExceedsParcel, result.Reason);
			Assert.Equal("X", Assert.Single(result.UnplacedPackets).Name);
			Assert.Empty(parcel.AllPackets);
		}

		[Fact]
		public void TooMuchVolumeGivesInsufficientVolumeAndPlacesNothing()
		{
			var packets = new List<IPacket> { new Packet("A", 30, 30, 20, 1, false), new Packet("B", 30, 30, 20, 1, false) };
			var parcel = Pack(30, 30, 30, packets, null, out var result);

			Assert.False(result.Result);
			// Two 18000 packets total 36000 against a volume of 27000, so the run fails on volume
			// and places nothing.
			Assert.Equal(Engine.EnumFailReason.InsufficientVolume, result.Reason);
			Assert.Empty(parcel.AllPackets);
		}

		[Theory]
		[InlineData(false, false)]
		[InlineData(true, true)]
		public void PlacedBoxesLieInsideWithoutOverlapAndKeepUpSide(bool variations, bool quadrants)
		{
			var packets = RandomPackets(7, 30);
			var parcel = Pack(60, 50, 40, packets, new Engine.FoldingOptions { UseVariations = variations, UseQuadrants = quadrants }, out var result);
			var boxes = parcel.GetAllPacketsInAbsCoordinates();
			// The tolerance absorbs float rounding in the bound and overlap comparisons.
			const float e = 0.001f;

			Assert.NotEmpty(boxes);
			foreach (var box in boxes)
			{
				Assert.True(box.MinX >= parcel.MinX - e && box.MaxX <= parcel.MaxX + e && box.MinY >= parcel.MinY - e
					&& box.MaxY <= parcel.MaxY + e && box.MinZ >= parcel.MinZ - e && box.MaxZ <= parcel.MaxZ + e, "outside: " + ((IPacket)box).Name);
				// Two boxes overlap only when their intervals cross by more than e on all three
				// axes, so boxes whose faces touch pass.
				Assert.DoesNotContain(boxes, other => other != box && other.MinX < box.MaxX - e && box.MinX < other.MaxX - e
					&& other.MinY < box.MaxY - e && box.MinY < other.MaxY - e && other.MinZ < box.MaxZ - e && box.MinZ < other.MaxZ - e);
				IPacket source = packets.Single(p => p.Name == ((IPacket)box).Name);
				// A packet that keeps its up side must keep its own Height as the placed box's
				// height.
				if (source.KeepUpSide)
					Assert.Equal(source.Height, box.Height);
			}
		}

		[Fact]
		public void OptimizerBestIsAtLeastTheSingleAttempt()
		{
			var packets = new List<IPacket> { new Packet("A", 30, 20, 15, 1, false), new Packet("B", 30, 20, 15, 1, false),
				new Packet("C", 30, 20, 15, 1, false), new Packet("D", 25, 25, 12, 1, false), new Packet("E", 10, 10, 10, 1, false) };
			// The volumes total 27000 + 7500 + 1000 = 35500 against 36000, so space is not the
			// issue, yet this single attempt still fails.
			var single = Pack(40, 30, 30, packets, null, out var singleResult);
			Assert.False(singleResult.Result);

			var optimizerOptions = new Engine.ParcelOptimizer.OptimizerOptions { ThoroughLookEnabled = false };
			optimizerOptions.FirstLookOptions = new Engine.ParcelOptimizer.OptimizeOptions { MaxMainBranches = 20, TopMainBranches = 4, MaxMainBranchVariations = 3, MaxSeconds = 10 };
			// The failed single attempt is handed in as a TryResult, and the best result found
			// must not fall below it.
			var best = new Engine.ParcelOptimizer().Optimize(new Engine.Parcel("test", 40, 30, 30), packets, null,
				new Engine.ParcelOptimizer.TryResult(single, singleResult), optimizerOptions);

			Assert.True(best.FillPercent >= single.FilledVolumePercentage);
			// The reported FillPercent matches the fill of the parcel it returns, to 6 decimals.
			Assert.Equal(best.FillPercent, best.Parcel.FilledVolumePercentage, 6);
		}

		[Fact]
		public void RecordedDecisionsReplayTheSamePacking()
		{
			var packets = RandomPackets(11, 20);
			var options = new Engine.FoldingOptions { UseVariations = true };
			var first = Pack(60, 50, 40, packets, options, out var result);

			// The copy constructor keeps UseVariations and adds the recorded decisions, so the
			// replay must give the identical layout.
			var replayOptions = new Engine.FoldingOptions(options) { MakeDecisions = result.Decisions };
			var replay = Pack(60, 50, 40, packets, replayOptions, out _);

			Assert.Equal(Layout(first), Layout(replay));
			// The same decisions replayed under different options, with quadrants on and
			// variations off, throw Exception.
			Assert.Throws<Exception>(() => Pack(60, 50, 40, packets, new Engine.FoldingOptions { UseQuadrants = true, MakeDecisions = result.Decisions }, out _));
		}

		[Fact]
		public void SinglePacketIsPlacedWhenTheNextPacketIsTakenFirst()
		{
			var packets = new List<IPacket> { new Packet("A", 10, 10, 10, 1, false) };
			var options = new Engine.FoldingOptions();
			Pack(20, 20, 20, packets, options, out var first);
			((Engine.BoolDecision)first.Decisions.Single(d => d.Type == Engine.DecisionType.TakeNext)).SetBoolValue(true, true);

			var parcel = Pack(20, 20, 20, packets, new Engine.FoldingOptions(options) { MakeDecisions = first.Decisions }, out var result);

			Assert.True(result.Result);
			Assert.Single(parcel.AllPackets);
		}

		[Fact]
		public void PacketsKeepTheSpacingOnBothSides()
		{
			var packets = new List<IPacket> { new Packet("A", 10, 10, 10, 1, false), new Packet("B", 10, 10, 10, 1, false),
				new Packet("C", 10, 10, 10, 1, false), new Packet("D", 10, 10, 10, 1, false) };
			// Along X and Y, 10 + 1 + 10 = 21, and the height is exactly 10, so four packets fit
			// in one 2 by 2 layer with no slack.
			var parcel = Pack(21, 21, 10, packets, new Engine.FoldingOptions { SpacesBetweenPacking = 1 }, out var result);

			Assert.True(result.Result);
			Assert.Equal(4, parcel.AllPackets.Count);
		}

		[Fact]
		public void StoppedOptimizerSearchesInFullOnTheNextRun()
		{
			var packets = new List<IPacket> { new Packet("A", 30, 20, 15, 1, false), new Packet("B", 30, 20, 15, 1, false),
				new Packet("C", 30, 20, 15, 1, false), new Packet("D", 25, 25, 12, 1, false), new Packet("E", 10, 10, 10, 1, false) };
			var optimizerOptions = new Engine.ParcelOptimizer.OptimizerOptions { ThoroughLookEnabled = false };
			optimizerOptions.FirstLookOptions = new Engine.ParcelOptimizer.OptimizeOptions { MaxMainBranches = 20, TopMainBranches = 4, MaxMainBranchVariations = 3, MaxSeconds = 10 };
			var optimizer = new Engine.ParcelOptimizer();
			int attempts = 0;
			optimizer.OnProgress += (sender, e) => attempts++;

			// Stop is called before Optimize starts. At least 20 progress events, the
			// MaxMainBranches value, must still come, so the early stop does not cut the run
			// short.
			optimizer.Stop();
			optimizer.Optimize(new Engine.Parcel("test", 40, 30, 30), packets, null, null, optimizerOptions);

			Assert.True(attempts >= 20, "attempts: " + attempts);
		}

		[Fact]
		public void HistogramZoomCountsEveryHitOnce()
		{
			var histogram = new Engine.Histogram();
			foreach (float fill in new[] { 10.5f, 12f, 55f, 57.5f, 58f, 99f })
				histogram.AddHit(fill);

			// The hits 55, 57.5 and 58 are 3 of the 6, so the range holding 55 shows 50 percent,
			// and all ranges together sum to 100.
			IHistogram zoomed = histogram.Clone(0, 100, 10);

			Assert.Equal(6, zoomed.TotalHits);
			Assert.Equal(50f, zoomed.FindRange(55f).Percent, 3);
			Assert.Equal(100f, zoomed.Ranges.Sum(range => range.Percent), 3);
		}

		[Fact]
		public void PacketSurvivesXmlRoundTrip()
		{
			var document = new XmlDocument();
			XmlNode node = document.AppendChild(document.CreateElement("packet"));
			// The packet is made as 20 by 30 by 25, but the loaded packet reports Length 30 and
			// Width 20.
			new Packet("Kettle", 20, 30, 25, 1.5f, true).SaveToXml(node);

			var loaded = new Packet(document.DocumentElement);

			Assert.Equal("Kettle", loaded.Name);
			Assert.Equal(new[] { 30f, 20f, 25f }, new[] { loaded.Length, loaded.Width, loaded.Height });
			Assert.Equal(1.5, loaded.Weight, 6);
			Assert.True(loaded.KeepUpSide);
		}
	}
}

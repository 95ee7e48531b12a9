/*
 * Tests OrderNumberConstructor against a settings section kept in a dictionary, and how UrlPath2
 * builds absolute URLs, static and instance, with no request present. MemorySettings keys each
 * value by subsection and key joined with a slash and counts Save calls. A test can therefore
 * check what was written back and how often.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.Misc.General;
using Xunit;

namespace Quaretix.InShop.Modules.Tests
{
	public class ModulesTests
	{
		/// <summary>Settings section held in memory, as the tests' stand-in for the shop's global settings.</summary>
		private class MemorySettings : ISettingSection
		{
			public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
			public int Saves;
			public object FindValue(string subsection, string key)
			{
				object value;
				// Returns null for a missing value, which MissingMaskGivesGlobalSequence relies on
				// for an absent mask.
				return Values.TryGetValue(subsection + "/" + key, out value) ? value : null;
			}
			public void SetNewValue(string subsection, string key, object value) { Values[subsection + "/" + key] = value; }
			public void PrepareForUpdate() { }
			public void Save() { Saves++; }
		}

		[Fact]
		public void DocumentNumberIsBuiltFromMaskAndSavedBack()
		{
			MemorySettings settings = new MemorySettings();
			// Tab-separated elements. For GetOrderNumber(42, 7), the text FA-, the four-digit
			// year, 7 as d4 (0007) and 42 as d5 (00042) give FA-<year>000700042. Element 9 does
			// not appear in the number.
			settings.SetNewValue("GENERAL", "DOCUMENTNUMBERMASK", "1:FA-\t2:yyyy\t3:d4\t4:d5|1|4|1|1\t9:ignored");
			OrderNumberConstructor constructor = new OrderNumberConstructor(settings);

			Assert.Equal("FA-" + DateTime.Now.Year + "000700042", constructor.GetOrderNumber(42, 7));
			Assert.Equal(OrderNumberType.OrderNumber, constructor.GetOrderNumberType());
			Assert.Equal(new DateTime(DateTime.Now.Year, 1, 1), constructor.GetNumericArrayResetDate());

			// Removing index 1 drops the year element. WriteElements then rewrites the mask, also
			// without element 9, and saves the section once.
			constructor.Elements.RemoveAt(1);
			constructor.WriteElements();
			Assert.Equal("1:FA-\t3:d4\t4:d5|1|4|1|1", settings.FindValue("GENERAL", "DOCUMENTNUMBERMASK"));
			Assert.Equal(1, settings.Saves);
		}

		[Fact]
		public void WeeklySequenceRestartsOnMondayOfTheCurrentWeek()
		{
			MemorySettings settings = new MemorySettings();
			settings.SetNewValue("GENERAL", "DOCUMENTNUMBERMASK", "1:OBJ-\t4:d5|1|2|1|1");
			DateTime reset = new OrderNumberConstructor(settings).GetNumericArrayResetDate();
			Assert.Equal(DayOfWeek.Monday, reset.DayOfWeek);
			Assert.Equal(TimeSpan.Zero, reset.TimeOfDay);
			Assert.InRange(reset, DateTime.Today.AddDays(-6), DateTime.Today);
		}

		[Fact]
		public void MissingMaskGivesGlobalSequence()
		{
			OrderNumberConstructor constructor = new OrderNumberConstructor(new MemorySettings());
			// Without a mask only the first argument is used, padded to five digits: 12 gives
			// 00012.
			Assert.Equal("00012", constructor.GetOrderNumber(12, 3));
			Assert.Equal(System.Data.SqlTypes.SqlDateTime.MinValue.Value, constructor.GetNumericArrayResetDate());
		}

		[Fact]
		public void AbsoluteUrlsWithoutRequestUseSeoDomainAndScheme()
		{
			UrlPath2 path = new UrlPath2 { DomainForSeo = "shop.example.cz", SchemeForSeo = "https" };
			Assert.Equal("https://shop.example.cz/inshop", path.GetApplicationUrl());
			Assert.Equal("https://shop.example.cz/img/a.png", path.GetAbsoluteUrl("/img/a.png"));
			Assert.Equal("http://x.cz/a.png", path.GetAbsoluteUrl("http://x.cz/a.png"));
			// A relative path with no base page gives null.
			Assert.Null(path.GetAbsoluteUrl("a.png"));
			Assert.Equal("https://shop.example.cz/img/b.png", UrlPath2.GetAbsoluteUrl("/img/b.png", "shop.example.cz/", path.GetApplicationUrl(), "", "https:"));
			// ~/ resolves against the application URL. A scheme given without a colon works as
			// well as https: above.
			Assert.Equal("https://shop.example.cz/inshop/img/c.png", UrlPath2.GetAbsoluteUrl("~/img/c.png", "", "https://shop.example.cz/inshop/", "", "https"));
			// A relative path resolves against the folder of the current page path, /cat/.
			Assert.Equal("http://d.cz/cat/a.png", UrlPath2.GetAbsoluteUrl("a.png", "http://d.cz", "", "/cat/item.aspx", "http"));
		}
	}
}

/*
 * Collects statistics for each template: call count, calls served from cache, total duration and
 * whether the template was ever missing. Add folds one TemplateTagCounterArgs per call into the
 * counter under a lock on the counter itself, while AddTime adds only duration and takes no lock.
 * ToString gives a one-line description, and ValuesToString gives a fixed-width row that lines up
 * with GetHeader.
 */
using System;

namespace Quaretix.InShop.ShopManager
{
	public class TemplateTagCounterArgs
	{
		public TemplateTagCounterArgs(bool fromCache, TimeSpan duration, bool notFound)
		{
			FromCache = fromCache;
			Duration = duration;
			NotFound = notFound;
		}

		public bool FromCache { get; private set; }
		public TimeSpan Duration { get; private set; }
		public bool NotFound { get; private set; }
	}

	public class TemplateTagCounter
	{
		public TemplateTagCounter(string templateName)
		{
			TemplateName = templateName;
		}

		public void Add(TemplateTagCounterArgs args)
		{
			lock (this)
			{
				CallCount++;
				// NotFound is sticky: once a single lookup misses, the template stays marked and
				// its cache and time figures are left out of the text.
				if (args.NotFound)
					NotFound = true;
				if (args.FromCache)
					FromCacheCount++;
				Duration += args.Duration;
			}
		}

		internal string GetHeader()
		{
			string result = "Template".PadRight(60);
			result += "Calls".PadLeft(8);
			result += "cached".PadLeft(8);
			result += "time".PadLeft(13);
			return result;
		}

		public string TemplateName { get; private set; }
		public int CallCount { get; private set; }
		public int FromCacheCount { get; private set; }
		public TimeSpan Duration { get; private set; }
		public bool NotFound { get; private set; }

		public override string ToString()
		{
			string tplName = TemplateName;
			// Strips the 15-character layout prefix, which is matched case-insensitively.
			if (tplName.ToLower().StartsWith("/inshop/layout/"))
				tplName = tplName.Substring(15);
			string result = "Template: " + tplName + ", ";
			result += string.Format("calls: {0}x, ", CallCount);
			if (NotFound)
				result += " NOT FOUND";
			else
			{
				result += string.Format("cached: {0}x, ", FromCacheCount);
				result += string.Format("time: {0:0.00} ms", Duration.TotalMilliseconds).PadLeft(13);
			}
			return result;
		}

		internal string ValuesToString()
		{
			string tplName = TemplateName;
			// Backslashes are turned into slashes only for the prefix test; the trimmed name keeps
			// its own separators.
			if (tplName.ToLower().Replace('\\', '/').StartsWith("/inshop/layout/"))
			{
				tplName = tplName.Substring(15);
				if (tplName.ToLower().StartsWith("templates/"))
					tplName = tplName.Substring(10);
			}
			// A name longer than 60 characters keeps its last 60, so its ending stays visible and
			// the columns hold.
			if (tplName.Length > 60)
				tplName = tplName.Substring(tplName.Length - 60);
			string result = tplName.PadRight(60);
			// Column widths 8, 8 and 13 match GetHeader.
			result += string.Format("{0}x ", CallCount).PadLeft(8);
			if (NotFound)
				result += "NOT FOUND";
			else
			{
				result += string.Format("{0}x ", FromCacheCount).PadLeft(8);
				result += string.Format("{0:0.00} ms ", Duration.TotalMilliseconds).PadLeft(13);
			}
			return result;
		}

		internal void AddTime(TemplateTagCounterArgs args)
		{
			Duration += args.Duration;
		}
	}
}

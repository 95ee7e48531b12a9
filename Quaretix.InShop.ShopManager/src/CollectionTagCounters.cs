/*
 * Collects timing statistics for collection tags. Each measured call is described by a
 * CollectionTagCounterArgs, and CollectionTagCounters groups these by Type into one
 * CollectionTagCounter per type, which accumulates counts, summed durations and maxima. Each call
 * is classed as served from a cached result, built from cached items, or loaded from the database;
 * only the last adds DB time and DB count. Recursive calls count toward the call total but not
 * toward full or rendering time.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.ShopManager
{
	/// <summary>
	/// Values are fixed at construction except NoCacheReason; protected setters let subclasses fill
	/// fields in steps.
	/// </summary>
	public class CollectionTagCounterArgs
	{
		#region Properties

		/// <summary>
		/// Nazev 'podshopu', v nemz je nacitana kolekce z DB
		/// </summary>
		public string Name { get; protected set; }
		/// <summary>
		/// Rekurzivni volani druheho dotazu do db (pro zjisteni jestli existuje next prvek)
		/// </summary>
		public bool IsRecursiveCall { get; protected set; }
		/// <summary>
		/// Zda je nactena z cache kolekce ihned nebo sestavena
		/// </summary>
		public bool ResultCached { get; protected set; }
		/// <summary>
		/// Zda je pouzita pri sestaveni kolekce cache jednotlivych polozek kolekce
		/// </summary>
		public bool CollCached { get; protected set; }
		/// <summary>
		/// Zda vraci nahodny prvek
		/// </summary>
		public bool IsRandom { get; protected set; }
		/// <summary>
		/// Cely cas zpracovani meresneho useku
		/// </summary>
		public TimeSpan FullDuration { get; protected set; }
		/// <summary>
		/// Cas zpracovani stranky bez doby nacitani DB
		/// </summary>
		public TimeSpan RenderingDuration { get; protected set; }
		/// <summary>
		/// Doba nacitani z DB
		/// </summary>
		public TimeSpan DBOpeningDuration { get; protected set; }
		/// <summary>
		/// Doba zpracovani kolekce pomoci cache (bez nacitani dat z DB)
		/// </summary>
		public TimeSpan CacheLoadingDuration { get; protected set; }
		/// <summary>
		/// SQL vyraz pri naplneni kolekce
		/// </summary>
		public string SQL { get; protected set; }
		public string NoCacheReason { get; set; }

		#endregion

		/// <summary>
		/// Used by CollectionTagCounterExArgs, which sets its values later instead of through the
		/// full constructor.
		/// </summary>
		protected CollectionTagCounterArgs()
		{
		}
		
		public CollectionTagCounterArgs(string name, bool isRecursiveCall, bool resultCached, bool collCached, bool isRandom, TimeSpan fullDuration, 
			TimeSpan renderingDuration, TimeSpan dbOpeningDuration, TimeSpan cacheLoadingDuration, string sql)
		{
			Name					= name;
			IsRecursiveCall			= isRecursiveCall;
			ResultCached			= resultCached;
			CollCached				= collCached;
			IsRandom				= isRandom;
			FullDuration			= fullDuration;
			RenderingDuration		= renderingDuration;
			DBOpeningDuration		= dbOpeningDuration;
			CacheLoadingDuration	= cacheLoadingDuration;
			SQL						= sql;
		}
	}

	/// <summary>
	/// Filled in steps: the name at construction, DB count and time via SetValues, then
	/// SetFullTime.
	/// </summary>
	public class CollectionTagCounterExArgs : CollectionTagCounterArgs
	{
		/// <summary>
		/// Number of DB openings covered by this one measurement; CollectionTagCounter.Add adds it
		/// instead of 1.
		/// </summary>
		public int DBOpeningCount { get; set; }

		public CollectionTagCounterExArgs(string name)
		{
			Name = name;
		}
		public void SetValues(int dbOpeningCount, TimeSpan dbOpeningTime)
		{
			DBOpeningCount = dbOpeningCount;
			DBOpeningDuration = dbOpeningTime;
		}
		/// <summary>
		/// Must be called after SetValues, since rendering time is derived from the stored DB time.
		/// Example: full 120 ms with DB 80 ms gives rendering 40 ms.
		/// </summary>
		public void SetFullTime(TimeSpan fullTime)
		{
			FullDuration = fullTime;
			RenderingDuration = FullDuration - DBOpeningDuration;
		}
	}

	internal class CollectionTagCounters : Dictionary<Type, CollectionTagCounter>
	{
		/// <summary>
		/// The first args for a type create its counter, named after type.Name; later args for the
		/// same type accumulate in that counter.
		/// </summary>
		public void Add(Type type, CollectionTagCounterArgs args)
		{
			CollectionTagCounter scc = null;
			if (ContainsKey(type))
				scc = this[type];
			else
			{
				scc = new CollectionTagCounter();
				// base.Add is called explicitly so the dictionary's own Add runs rather than this
				// overload.
				base.Add(type, scc);
				scc.TagName = type.Name;
			}
			scc.Add(args);
		}

		public override string ToString()
		{
			string data = string.Empty;
			// Produces one line per tag type, each prefixed with "Tag shop:".
			foreach (Type type in Keys)
			{
				string header = "Tag shop:" + type.Name + " - ";
				header += this[type].ToString();
				data += header + "\r\n";
			}
			return data;
		}
	}

	/// <summary>
	/// Running totals for one tag type; Add is the only way counts and durations change.
	/// </summary>
	public class CollectionTagCounter
	{
		public string TagName { get; set; }

		public int Count { get; private set; }
		public int ResultCachedCount { get; private set; }
		public int CollCachedCount { get; private set; }
		public int RandomCount { get; private set; }
		public int DBOpeningCount { get; private set; }

		public TimeSpan FullDuration { get; private set; }
		public TimeSpan RenderingDuration { get; private set; }
		public TimeSpan DBOpeningDuration { get; private set; }
		public TimeSpan CacheLoadingDuration { get; private set; }

		public TimeSpan MaxDBOpening { get; private set; }
		public TimeSpan MaxRendering { get; private set; }
		public TimeSpan MaxDuration { get; private set; }
		public string LongestSQL { get; private set; }
		public string LongestName { get; private set; }
		public string NoCacheReason { get; set; }

		/// <summary>
		/// Every call not served from a cached result counts as rendered. Example: 10 calls with 4
		/// cached results gives 6.
		/// </summary>
		public int RenderingCount
		{
			get { return Count - ResultCachedCount; }
		}

		public CollectionTagCounter()
		{
			Count = 0;
			ResultCachedCount = 0;
			CollCachedCount = 0;
			DBOpeningCount = 0;
			FullDuration = new TimeSpan(0);
			RenderingDuration = new TimeSpan(0);
			DBOpeningDuration = new TimeSpan(0);
			CacheLoadingDuration = new TimeSpan(0);
		}

		public void Add(CollectionTagCounterArgs args)
		{
			// Locks the counter itself so concurrent Add calls on one counter do not lose
			// increments.
			lock (this)
			{
				Count++;
				if (args.IsRandom)
					RandomCount++;
				// Recursive calls are excluded from full time and from the slowest-call tracking
				// so their time is not counted twice.
				if (!args.IsRecursiveCall)
				{
					FullDuration += args.FullDuration;

					if (args.FullDuration > MaxDuration)
					{
						LongestName = args.Name;
						MaxDuration = args.FullDuration;
					}
				}
				// The reason is kept only when this call's name matches LongestName, which is the
				// slowest call by full time or DB time so far.
				if (!string.IsNullOrEmpty(args.NoCacheReason))
				{
					if (LongestName == args.Name)
					{
						NoCacheReason = args.NoCacheReason;
					}
				}
				CacheLoadingDuration += args.CacheLoadingDuration;
				// A cached result takes precedence: such a call adds nothing to DB or rendering
				// totals.
				if (args.ResultCached)
					ResultCachedCount++;
				else
				{
					if (args.CollCached)
						CollCachedCount++;
					else
					{
						DBOpeningDuration += args.DBOpeningDuration;
						// Zero DB time is not counted as an opening. Ex args add their own count,
						// so an args with DBOpeningCount 3 adds 3.
						if (args.DBOpeningDuration.Ticks > 0)
						{
							if (args is CollectionTagCounterExArgs)
								DBOpeningCount += (args as CollectionTagCounterExArgs).DBOpeningCount;
							else
								DBOpeningCount++;
						}
						// This also overwrites LongestName, so after this point it may name the
						// slowest DB call rather than the slowest full call.
						if (args.DBOpeningDuration > MaxDBOpening)
						{
							MaxDBOpening = args.DBOpeningDuration;
							LongestSQL = args.SQL;
							LongestName = args.Name;
						}
					}
					// Rendering is tracked for both the item-cache and DB cases, but never for
					// recursive calls.
					if (!args.IsRecursiveCall)
					{
						if (args.RenderingDuration > MaxRendering)
						{
							MaxRendering = args.RenderingDuration;
						}
						RenderingDuration += args.RenderingDuration;
					}
				}
			}
		}

		public override string ToString()
		{
			string str_value = TagName + ":  " + string.Format("Call count: {0}, ", Count) + ", ";
			str_value += string.Format("random: {0}, ", RandomCount);
			str_value += string.Format("full duration: {0}, ", FullDuration);
			str_value += string.Format("db opening: {0} ms {1}x, ", DBOpeningDuration, DBOpeningCount);
			str_value += string.Format("cache loading: {0} ms {1}x, ", CacheLoadingDuration, ResultCachedCount);
			str_value += string.Format("rendering: {0} ms {1}x, ", RenderingDuration, RenderingCount);
			str_value += string.Format("longest name: {0}, ", LongestName);
			str_value += string.Format("no cache reason: {0}", NoCacheReason);
			return str_value;
		}

		/// <summary>
		/// Each 20-wide column here lines up with an 8-wide count followed by a 12-wide time in
		/// ValuesToString.
		/// </summary>
		public string GetHeader()
		{
			string str_value = "Tag name".PadRight(30);
			str_value += "Calls".PadLeft(8);
			str_value += "Random".PadLeft(8);
			str_value += "full time".PadLeft(12);
			str_value += "db opening".PadLeft(20);
			str_value += "cache load".PadLeft(20);
			str_value += "rendering".PadLeft(20);
			str_value += "longest name".PadLeft(20);
			str_value += "no cache reason".PadLeft(20);
			str_value += "\r\n";
			str_value += new string('_', 8).PadRight(30);
			str_value += new string('_', 4).PadLeft(8);
			str_value += new string('_', 6).PadLeft(8);
			str_value += new string('_', 9).PadLeft(12);
			str_value += new string('_', 15).PadLeft(20);
			str_value += new string('_', 15).PadLeft(20);
			str_value += new string('_', 15).PadLeft(20);
			str_value += new string(' ', 8);
			str_value += new string('_', 15);
			str_value += new string('_', 15);
			return str_value;
		}

		/// <summary>
		/// Durations are printed in milliseconds with two decimals, padded to the widths used by
		/// GetHeader.
		/// </summary>
		public string ValuesToString()
		{
			string str_value = ("shop:" + TagName).PadRight(30);
			str_value += string.Format("{0}x", Count).PadLeft(8);
			str_value += string.Format("{0}x", RandomCount).PadLeft(8);
			str_value += string.Format("{0:0.00} ms", FullDuration.TotalMilliseconds).PadLeft(12);
			str_value += string.Format("{0}x ", DBOpeningCount).PadLeft(8);
			str_value += string.Format("{0:0.00} ms", DBOpeningDuration.TotalMilliseconds).PadLeft(12);
			str_value += string.Format("{0}x ", ResultCachedCount).PadLeft(8);
			str_value += string.Format("{0:0.00} ms", CacheLoadingDuration.TotalMilliseconds).PadLeft(12);
			str_value += string.Format("{0}x ", RenderingCount).PadLeft(8);
			str_value += string.Format("{0:0.00} ms", RenderingDuration.TotalMilliseconds).PadLeft(12);
			str_value += string.Format("        {0}", LongestName);
			str_value += string.Format("        {0}", NoCacheReason);
			return str_value;
		}
	}
}

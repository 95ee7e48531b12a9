/*
 * Counts events over a sliding time window that is split into equal bands held in a ring of
 * integers. Each public call first maps the current time to a band index measured from _firstTime
 * and zeroes the bands passed over since the last call; if the last activity is a full window old,
 * it resets everything. Only then does the call increment, decrement or sum. Tokens record the
 * band, time and window start of a call, so a later IncCounter or DecCounter can target the same
 * band; a token is refused once the window has restarted or a full span has passed. The state can
 * be saved to and restored from XML.
 */
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Web;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Cache;
using System.Xml;
using System;

namespace Quaretix.InShop.ShopManager
{
	/// <summary>
	/// Slouzi k zjistovani rychlosti provadeni jiste operace.
	/// Pocitadlo operaci se valcuje, jedno pocitadlo je dlouhe 
	/// fullTimeSpan / columnsCount, kdyz aktualni cas je v druhem
	/// pocitadle, pak se pouzije a druhe, treci, ... se resetuji.
	/// 
	/// Kdyz je volano pocitadlo poprve, pak beha + jednu delku pocitadla.
	/// 
	/// Pokud se pocitadlo puzije na pruchod pres vice lidsky vyznamych operaci,
	/// pak je treba pouzit token. Pokud se pocitadlo dari z fronty lidsky vyznamych operaci,
	/// pak token neni nutne pouzit.
	/// </summary>
	public class TimeSpanCounterToken
	{
		public int CounterIndex { get; internal set; }
		public DateTime Time { get; internal set; }
		/// <summary>
		/// FirstTime ties the token to one window start; any full reset changes it and invalidates
		/// the token.
		/// </summary>
		public DateTime FirstTime { get; internal set; }
	}

	public class TimeSpanCounter
	{
		public TimeSpanCounter(TimeSpan timeSpan, int bandsCount)
			: this(timeSpan, bandsCount, 0)
		{}

		public TimeSpanCounter(TimeSpan timeSpan, int bandsCount, int omitLastBands)
		{
			_FullTimeSpan = timeSpan;
			_bandsCount = bandsCount;
			// Band width is the span divided evenly in ticks; e.g. 60 minutes with 12 bands gives
			// 5-minute bands. A bandsCount of zero throws DivideByZeroException here.
			_bandTimeSpan = new TimeSpan(timeSpan.Ticks / bandsCount);
			_counters = new int[bandsCount];
			_firstTime = new LockDateTime(DateTime.Now);
			_omitLastBands = omitLastBands;
		}

		int _omitLastBands = 0;
		object _locker = new object();
		private int _lastIndex = 0;
		LockDateTime _lastTime = new LockDateTime(DateTime.Now);

		private bool IsValidToken(TimeSpanCounterToken token)
		{
			if (token.CounterIndex < 0 || !(token.CounterIndex < _bandsCount))
				return false;
			if (_firstTime.DateTime != token.FirstTime)
				return false;
			var delay = DateTime.Now - token.Time;
			if (delay > _FullTimeSpan)
				return false;

			return true;
		}

		public TimeSpanCounterToken IncCounter()
		{
			var now = DateTime.Now;
			int index = ResetSkippedBands(now);
			// The band is incremented with Interlocked outside the lock; _locker guards only the
			// last index and time.
			System.Threading.Interlocked.Increment(ref _counters[index]);
			lock (_locker)
			{
				_lastTime.DateTime = now;
				_lastIndex = index;
			}
			return new TimeSpanCounterToken() { CounterIndex = index, Time = now, FirstTime = _firstTime.DateTime };
		}

		/// <summary>
		/// Moves the bands forward like IncCounter but counts nothing, giving a token for a later
		/// IncCounter(token).
		/// </summary>
		public TimeSpanCounterToken GetToken()
		{
			var now = DateTime.Now;
			int index = ResetSkippedBands(now);
			lock (_locker)
			{
				_lastTime.DateTime = now;
				_lastIndex = index;
			}
			return new TimeSpanCounterToken() { CounterIndex = index, Time = now, FirstTime = _firstTime.DateTime };
		}

		public void IncCounter(TimeSpanCounterToken token)
		{
			if (!IsValidToken(token))
				return;
			System.Threading.Interlocked.Increment(ref _counters[token.CounterIndex]);
		}

		private int ResetSkippedBands()
		{
			var now = DateTime.Now;
			int index = ResetSkippedBands(now);
			lock (_locker)
			{
				_lastIndex = index;
				_lastTime.DateTime = now;
			}
			return index;
		}

		/// <summary>
		/// Returns the current band and zeroes every band the clock has entered since _lastIndex,
		/// wrapping past the end of the ring; e.g. with 12 bands, _lastIndex 10 and current index
		/// 1, bands 11, 0 and 1 are cleared and band 10 keeps its count.
		/// </summary>
		private int ResetSkippedBands(DateTime now)
		{
			int index = 0;
			var delay = now - _lastTime.DateTime;
			// A gap of the whole span or more means no band holds current data, so all bands are
			// cleared and index 0 is returned, which matches the new _firstTime.
			if (delay >= _FullTimeSpan)
			{
				ResetAllCounters();
			}
			else
			{
				index = calcCurrentIndex();

				if (index == _lastIndex)
				{
					// The same index after a gap longer than one band means the ring has come
					// round again, so the stored counts are stale.
					if (delay > _bandTimeSpan)
					{
						ResetAllCounters();
					}
				}
				else if (index > _lastIndex)
				{
					for (int i = _lastIndex + 1; !(i > Math.Min(index, _bandsCount - 1)); i++)
					{
						_counters[i] = 0;
					}
				}
				else if (index < _lastIndex)
				{
					for (int i = _lastIndex + 1; i < _bandsCount; i++)
						_counters[i] = 0;
					for (int i = 0; !(i > Math.Min(index, _bandsCount - 1)); i++)
						_counters[i] = 0;
				}
			}
			return index;
		}

		public void DecCounter(TimeSpanCounterToken token)
		{
			if (token == null)
				throw new ArgumentNullException();
			// A band already at zero is not decremented.
			if (token.CounterIndex >= 0 && token.CounterIndex < _bandsCount && _counters[token.CounterIndex] == 0)
				return;
			if (IsValidToken(token))
				System.Threading.Interlocked.Decrement(ref _counters[token.CounterIndex]);
		}

		public int GetCount()
		{
			ResetSkippedBands();
			int result = 0;
			if (_omitLastBands == 0)
			{
				for (int i = 0; i < _bandsCount; i++)
					result += _counters[i];
			}
			else
			{
				// Skips the _omitLastBands newest bands and sums the rest backwards with
				// wraparound; e.g. 12 bands, omit 2, _lastIndex 1: the walk starts at 11 and sums
				// bands 11 down to 2, ten bands in all.
				int index = _lastIndex - _omitLastBands;
				if (index < 0) index += _bandsCount;
				for (int i = 0; i < _bandsCount - _omitLastBands; i++)
				{
					result += _counters[index];
					index--;
					if (index < 0) index = _bandsCount - 1;
				}
			}
			return result;
		}

		/// <summary>
		/// Sums the bandsCount newest bands, the current one included, going back from _lastIndex
		/// and then from the end of the ring; e.g. with 12 bands, _lastIndex 1 and bandsCount 3 it
		/// sums bands 1, 0 and 11.
		/// </summary>
		public int GetLastCount(int bandsCount)
		{
			ResetSkippedBands();
			int result = 0;
			int bandsCounted = 0;
			for (int i = _lastIndex; i >= 0; i--)
			{
				result += _counters[i];
				bandsCounted++;
				if (bandsCounted >= bandsCount)
					break;
			}
			if (bandsCounted < bandsCount)
			{
				for (int i = _bandsCount - 1; i > _lastIndex; i--)
				{
					result += _counters[i];
					bandsCounted++;
					if (bandsCounted >= bandsCount)
						break;
				}
			}
			return result;
		}

		private void ResetAllCounters()
		{
			for (int i = 0; i < _counters.Length; i++)
				_counters[i] = 0;
			lock (_locker)
			{
				_lastIndex = 0;
				// Moving _firstTime to now realigns band 0 with the present and invalidates
				// outstanding tokens.
				_firstTime.DateTime = DateTime.Now;
				_lastTime.DateTime = DateTime.Now;
			}
		}

		private int calcCurrentIndex()
		{
			var delay = DateTime.Now - _firstTime.DateTime;
			// The index is the number of whole bands since _firstTime, wrapped into the ring; e.g.
			// 65 minutes with 5-minute bands and 12 bands gives 13, which wraps to 1.
			int index = (int)Math.Floor((double) delay.Ticks / (double) _bandTimeSpan.Ticks);
			if (!(index < _bandsCount))
				return index % _bandsCount;
			return index;
		}

		TimeSpan _bandTimeSpan;
		TimeSpan _FullTimeSpan;
		int _bandsCount;
		int[] _counters;
		LockDateTime _firstTime;

		internal void SaveToXml(XmlNode rootNode, string elementName)
		{
			ResetSkippedBands();
			XmlNode node = rootNode.OwnerDocument.CreateElement(elementName);
			rootNode.AppendChild(node);
			node.SetAttributeValue("firstTime", _firstTime.DateTime.ToString("o"));
			node.SetAttributeValue("lastTime", _lastTime.DateTime.ToString("o"));
			node.SetAttributeValue("lastIndex", _lastIndex);
			XmlNode sub = rootNode.OwnerDocument.CreateElement("Counters");
			// Counters are stored in band order as one pipe-separated list.
			sub.InnerText = string.Join("|", _counters);
			node.AppendChild(sub);
		}

		internal void LoadFromXml(XmlNode rootNode, string elementName)
		{
			try
			{
				XmlNode node = rootNode.SelectSingleNode(elementName);
				if (node == null)
					return;
				DateTime firstTime = node.GetAttributeValue("firstTime").ConvertToDateTime(DateTime.MinValue);
				DateTime lastTime = node.GetAttributeValue("lastTime").ConvertToDateTime(DateTime.MinValue);
				int lastIndex = node.GetAttributeValue("lastIndex").ConvertToInt(0);
				lock (_locker)
				{
					_firstTime.DateTime = firstTime;
					_lastTime.DateTime = lastTime;
					_lastIndex = lastIndex;
					XmlNode counters = node.SelectSingleNode("Counters");
					// Bands beyond the saved list are set to zero, and saved entries beyond the
					// array are ignored, so a different band count still loads.
					string[] arCounters = counters.InnerText.Split('|');
					for (int i = 0; i < _counters.Length; i++)
					{
						if (i < arCounters.Length)
							_counters[i] = ((string)arCounters[i]).ConvertToInt(0);
						else
							_counters[i] = 0;
					}
				}
				// The restored times are then aged against the current clock, which clears bands
				// that elapsed while the state was saved, or all bands if the saved last time is a
				// full span old.
				ResetSkippedBands();
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}

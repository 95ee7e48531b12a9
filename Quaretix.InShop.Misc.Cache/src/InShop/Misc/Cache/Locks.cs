/*
 * Provides thread-safe primitives. LockLong, LockBool and LockDateTime wrap a long updated through
 * Interlocked. RunLock is a polling try-lock built on LockLong. LockStack and LockHashTable guard
 * an array and a Hashtable with a ReaderWriterLockSlim, and LockHashTables spreads keys over
 * several LockHashTable by hash. The Try methods share a ref timeout budget in milliseconds: each
 * call subtracts its elapsed time, clamps at 0, and sets 0 when a lock wait fails, so chained
 * calls share one deadline.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Threading;

namespace Quaretix.InShop.Misc.Cache
{
	/// <summary>
	/// A value of 0 means free and any other value means held.
	/// </summary>
	public class RunLock : LockLong
	{
		public bool TryLock()
		{
			// Stores 1 only if the value is 0 and returns the prior value, so exactly one of
			// several racing callers gets true.
			var origValue = Interlocked.CompareExchange(ref _value, 1, 0);
			return (origValue == 0);
		}
		/// <summary>
		/// Retries about every millisecond and returns false once wall-clock time exceeds the
		/// limit. With 0, it makes one failed attempt, sleeps, and returns false.
		/// </summary>
		public bool TryLock(int milliseconds)
		{
			var timeStart = DateTime.Now;
			while (!TryLock())
			{
				Thread.Sleep(1);
				if ((DateTime.Now - timeStart).TotalMilliseconds > milliseconds) return false;
			}
			return true;
		}
		/// <summary>
		/// Same polling as TryLock(int), but it awaits Task.Delay instead of blocking the thread
		/// between attempts.
		/// </summary>
		public async Task<bool> TryLockAsync(int milliseconds)
		{
			var start = DateTime.Now;
			while (!TryLock())
			{
				await Task.Delay(1);
				var elapsed = DateTime.Now - start;
				if (elapsed.TotalMilliseconds > milliseconds)
					return false;
			}
			return true;
		}
		public bool IsLocked()
		{
			return (!IsZero());
		}
		/// <summary>
		/// Increments unconditionally, so it succeeds even when the lock is held and can push the
		/// value above 1. TryLock then fails until Unlock has been called just as many times.
		/// </summary>
		public void Lock()
		{
			Inc();
		}
		/// <summary>
		/// Decrements only when the value is nonzero, so an extra Unlock on a free lock leaves it
		/// at 0.
		/// </summary>
		public void Unlock()
		{
			if (IsLocked()) Dec();
		}
	}
	
	/// <summary>
	/// The flag is kept as a long of 0 or 1 because Interlocked has no bool overloads.
	/// </summary>
	public class LockBool
	{
		private long _value = 0;
		public LockBool() {}
		public LockBool(bool initValue)
		{
			if (initValue)
			{
				_value = 1;
			}
		}
		public bool Bool
		{
			get { return Interlocked.Read(ref _value) == 1; }
			set { if (value) Interlocked.Exchange(ref _value, 1); else Interlocked.Exchange(ref _value, 0); }
		}
		/// <summary>
		/// Stores the new value and returns whether the old one was true. Change(true) returns
		/// false only for the caller that actually flipped the flag, which makes it usable as a
		/// test-and-set.
		/// </summary>
		public bool Change(bool value)
		{
			if (value) return (Interlocked.Exchange(ref _value, 1) == 1); else return (Interlocked.Exchange(ref _value, 0) == 1);
		}
	}
	public class LockLong
	{
		protected long _value = 0;
		public LockLong() {}
		public LockLong(long initValue) { _value = initValue; }
		public long Long
		{
			get { return Interlocked.Read(ref _value); }
			set { Interlocked.Exchange(ref _value, value); }
		}
		/// <summary>
		/// The getter truncates the 64-bit value to int, and the setter widens back to long.
		/// </summary>
		public int Int
		{
			get { return (int)Interlocked.Read(ref _value); }
			set { Interlocked.Exchange(ref _value, value); }
		}

		public long Inc()
		{
			return Interlocked.Increment(ref _value);
		}
		public long Dec()
		{
			return Interlocked.Decrement(ref _value);
		}

		public void Add(long value)
		{
			Interlocked.Add(ref _value, value);
		}
		public void Add(int value)
		{
			Interlocked.Add(ref _value, value);
		}

		public void Sub(long value)
		{
			Interlocked.Add(ref _value, value * (-1));
		}
		public void Sub(int value)
		{
			Interlocked.Add(ref _value, value * (-1));
		}

		/// <summary>
		/// A compare-exchange of 0 with 0 reads atomically and never changes the value.
		/// </summary>
		public bool IsZero()
		{
			return (Interlocked.CompareExchange(ref _value, 0, 0) == 0);
		}
	}
	/// <summary>
	/// Holds a DateTime as raw ticks. Add and Sub treat dt.Ticks as a duration. If the ticks go
	/// outside the DateTime range, the getter throws ArgumentOutOfRangeException from the DateTime
	/// constructor.
	/// </summary>
	public class LockDateTime
	{
		private long _value;
		private readonly long C_ms1 = 0;
		public LockDateTime()
		{
			_value = DateTime.MinValue.Ticks;
			C_ms1 = TimeSpan.TicksPerMillisecond; // 1 мс
		}
		public LockDateTime(long ticks)
		{
			_value = DateTime.MinValue.Ticks;
			C_ms1 = TimeSpan.TicksPerMillisecond; // 1 мс
			_value = ticks;
		}
		public LockDateTime(DateTime dt)
		{
			_value = DateTime.MinValue.Ticks;
			C_ms1 = TimeSpan.TicksPerMillisecond; // 1 мс
			_value = dt.Ticks;
		}
		public DateTime DateTime
		{
			get { return new DateTime(Interlocked.Read(ref _value)); }
			set { Interlocked.Exchange(ref _value, value.Ticks); }
		}
		public void Add(DateTime dt)
		{
			Interlocked.Add(ref _value, dt.Ticks);
		}
		public void Sub(DateTime dt)
		{
			Interlocked.Add(ref _value, dt.Ticks * (-1));
		}
		public void AddHours(int hours)
		{
			// The (long) cast comes before the multiplications, so the product cannot overflow
			// int. Example: 2 hours = 2 * 3600 * 1000 * 10000 = 72,000,000,000 ticks.
			Interlocked.Add(ref _value, (long)hours * 60 * 60 * 1000 * C_ms1);
		}
		public void SubHours(int hours)
		{
			Interlocked.Add(ref _value, (long)hours * 60 * 60 * 1000 * C_ms1 * (-1));
		}
		public void AddMilliseconds(int milliseconds)
		{
			Interlocked.Add(ref _value, milliseconds * C_ms1);
		}
		public void SubMilliseconds(int milliseconds)
		{
			Interlocked.Add(ref _value, milliseconds * C_ms1 * (-1));
		}
		public void AddTicks(long ticks)
		{
			Interlocked.Add(ref _value, ticks);
		}
		public void SubTicks(long ticks)
		{
			Interlocked.Add(ref _value, ticks * (-1));
		}
	}
	/// <summary>
	/// Array-backed stack. Push and Pop both take the write lock; no read lock is ever taken. Pop
	/// on an empty stack returns default(T), which looks the same as a stored default.
	/// </summary>
	public class LockStack<T>
	{
		#region Private attributes
		private T[] s;
		private int currentStackIndex;
		private ReaderWriterLockSlim _lock = null;
		#endregion
		#region Public interface
		public LockStack(int N)
		{
			if (N < 0) throw new ArgumentOutOfRangeException("N");
			_lock = new ReaderWriterLockSlim();
			s = new T[N];
			currentStackIndex = 0;
		}
		public void Push(T x)
		{
			_lock.EnterWriteLock();
			try
			{
				// Grows while one slot is still free. Example: capacity 4 at index 3 becomes (4 +
				// 1) * 2 = 10. With N = 0, the first push grows the array to 2.
				if (currentStackIndex + 1 >= s.Length) // +1 it's correct!
				{
					Array.Resize(ref s, (s.Length + 1) * 2);
				}
				s[currentStackIndex++] = x;
			}
			finally
			{
				if (_lock.IsWriteLockHeld) _lock.ExitWriteLock();
			}
		}
		/// <summary>
		/// There is no return value. If the lock wait fails, the item is not stored and timeout
		/// becomes 0. An infinite timeout of -1 becomes 0 after one successful call, because -1 is
		/// never greater than the elapsed time.
		/// </summary>
		public void TryPush(T x, ref int timeout)
		{
			var betweenTime = new Stopwatch();
			betweenTime.Restart();
			if (_lock.TryEnterWriteLock(timeout))
			{
				try
				{
					if (currentStackIndex + 1 >= s.Length) // +1 it's correct!
					{
						Array.Resize(ref s, (s.Length + 1) * 2);
					}
					s[currentStackIndex++] = x;
				}
				finally
				{
					if (_lock.IsWriteLockHeld) _lock.ExitWriteLock();
					betweenTime.Stop();
					// Convert.ToInt32 rounds the elapsed milliseconds. Example: a budget of 100
					// after 30.4 ms becomes 70. The result is clamped so it never goes below 0.
					var bt = Convert.ToInt32(betweenTime.Elapsed.TotalMilliseconds);
					timeout = timeout > bt ? timeout - bt : 0;
				}
			}
			else
			{
				timeout = 0;
			}
		}
		public T Pop()
		{
			_lock.EnterWriteLock();
			try
			{
				if (currentStackIndex == 0) return default(T);
				var item = s[--currentStackIndex];
				// Clears the freed slot so the array does not keep the popped object referenced.
				s[currentStackIndex] = default(T);

				return item;
			}
			finally
			{
				if (_lock.IsWriteLockHeld) _lock.ExitWriteLock();
			}
		}
		public T TryPop(ref int timeout)
		{
			var betweenTime = new Stopwatch();
			betweenTime.Restart();
			if (_lock.TryEnterWriteLock(timeout))
			{
				try
				{
					if (currentStackIndex == 0) return default(T);
					var item = s[--currentStackIndex];
					s[currentStackIndex] = default(T);

					return item;
				}
				finally
				{
					if (_lock.IsWriteLockHeld) _lock.ExitWriteLock();
					betweenTime.Stop();
					var bt = Convert.ToInt32(betweenTime.Elapsed.TotalMilliseconds);
					timeout = timeout > bt ? timeout - bt : 0;
				}
			}
			else
			{
				timeout = 0;
				return default(T);
			}
		}
		#endregion
	}
	/// <summary>
	/// Hashtable's indexer returns null for a missing key, so a null from Read or TryRead can mean
	/// missing, stored null or, for TryRead, a timeout. Hashtable throws on a null key.
	/// </summary>
	public class LockHashTable
	{
		#region Private attributes
		private ReaderWriterLockSlim _rwLock = null;
		private System.Collections.Hashtable _table = null;
		#endregion
		public LockHashTable()
		{
			_rwLock = new ReaderWriterLockSlim();
			_table = new System.Collections.Hashtable();
		}
		/// <summary>
		/// Returns a shallow copy: the keys and values are the same objects as in the table.
		/// </summary>
		public System.Collections.Hashtable Clone()
		{
			_rwLock.EnterReadLock();
			try
			{
				return (System.Collections.Hashtable)_table.Clone();
			}
			finally
			{
				_rwLock.ExitReadLock();
			}
		}
		public System.Collections.ArrayList CloneKeys()
		{
			_rwLock.EnterReadLock();
			try
			{
				return new System.Collections.ArrayList(_table.Keys);
			}
			finally
			{
				_rwLock.ExitReadLock();
			}
		}
		public void Clear()
		{
			_rwLock.EnterWriteLock();
			try
			{
				_table.Clear();
			}
			finally
			{
				_rwLock.ExitWriteLock();
			}
		}
		public object Read(object key)
		{
			_rwLock.EnterReadLock();
			try
			{
				return _table[key];
			}
			finally
			{
				_rwLock.ExitReadLock();
			}
		}
		public object TryRead(object key, ref int timeout)
		{
			var betweenTime = new Stopwatch();
			betweenTime.Restart();
			if (_rwLock.TryEnterReadLock(timeout))
			{
				try
				{
					return _table[key];
				}
				finally
				{
					_rwLock.ExitReadLock();
					betweenTime.Stop();
					var bt = Convert.ToInt32(betweenTime.Elapsed.TotalMilliseconds);
					timeout = timeout > bt ? timeout - bt : 0;
				}
			}
			else
			{
				timeout = 0;
				return null;
			}
		}
		/// <summary>
		/// Get-or-add in one step. Only one thread at a time can hold the upgradeable lock, so
		/// check-then-add cannot race, while plain readers still proceed. It returns the existing
		/// value if present, otherwise stores and returns the given one.
		/// </summary>
		public object Upgrade(object key, object value)
		{
			_rwLock.EnterUpgradeableReadLock();
			try
			{
				if (_table.Contains(key))
				{
					return _table[key];
				}
				else
				{
					_rwLock.EnterWriteLock();
					try
					{
						_table.Add(key, value);
						return value;
					}
					finally
					{
						_rwLock.ExitWriteLock();
					}
				}
			}
			finally
			{
				_rwLock.ExitUpgradeableReadLock();
			}
		}
		public object TryUpgrade(object key, object value, ref int timeout)
		{
			var betweenTime = new Stopwatch();
			betweenTime.Restart();
			// сначала один поток зайдёт только
			if (_rwLock.TryEnterUpgradeableReadLock(timeout))
			{
				try
				{
					if (_table.Contains(key))
					{
						return _table[key];
					}
					// The stopwatch pauses to read the time spent so far, so the write wait gets
					// only the remaining budget. It then resumes, so the final deduction still
					// covers the whole call.
					betweenTime.Stop();
					var bt1 = Convert.ToInt32(betweenTime.Elapsed.TotalMilliseconds);
					betweenTime.Start();
					if (_rwLock.TryEnterWriteLock(timeout > bt1 ? timeout - bt1 : 0))
					{
						try
						{
							_table.Add(key, value);
							return value;
						}
						finally
						{
							_rwLock.ExitWriteLock();
						}
					}
                }
				finally
				{
					_rwLock.ExitUpgradeableReadLock();
					betweenTime.Stop();
					var bt = Convert.ToInt32(betweenTime.Elapsed.TotalMilliseconds);
					timeout = timeout > bt ? timeout - bt : 0;
				}
			}
			// Reached when either lock wait times out; the method returns null and the budget is
			// spent.
			timeout = 0;
			return null;
		}
		public object Remove(object key)
		{
			_rwLock.EnterWriteLock();
			try
			{
				var ret = _table[key];
				// A key whose stored value is null is left in the table, and null is returned just
				// as for a missing key.
				if (ret != null)
				{
					_table.Remove(key);
					return ret;
				}
				return null;
			}
			finally
			{
				_rwLock.ExitWriteLock();
			}
		}
		public object TryRemove(object key, ref int timeout)
		{
			var betweenTime = new Stopwatch();
			betweenTime.Restart();
			if (_rwLock.TryEnterWriteLock(timeout))
			{
				try
				{
					var ret = _table[key];
					if (ret != null)
					{
						_table.Remove(key);
						return ret;
					}
					return null;
				}
				finally
				{
					_rwLock.ExitWriteLock();
					betweenTime.Stop();
					var bt = Convert.ToInt32(betweenTime.Elapsed.TotalMilliseconds);
					timeout = timeout > bt ? timeout - bt : 0;
				}
			}
			else
			{
				timeout = 0;
				return null;
			}
		}
	}
	/// <summary>
	/// A _tablesCount of -1 selects single-table mode. Otherwise each key always maps to one stripe
	/// through HashIndex, so different keys can be locked independently.
	/// </summary>
	public class LockHashTables
	{
		#region Private attributes
		private int _tablesCount = -1;
		private LockHashTable[] _tables = null;
		#endregion
		public LockHashTables(int CountItems, int CountItemsInPart)
		{
			var count = -1;
			// Example: 10000 items with 1000 per part give 10 tables. A -1 in either argument, a
			// quotient of 0 or less (e.g. 500 / 1000), or a DivideByZeroException that is caught
			// all lead to one table.
			if ((CountItems != -1) && (CountItemsInPart != -1))
			{
				try { count = CountItems / CountItemsInPart; }
				catch { }
			}
			if (count <= 0)
			{
				_tablesCount = -1;
				_tables = new LockHashTable[1];
				_tables[0] = new LockHashTable();
			}
			else
			{
				_tablesCount = count;
				_tables = new LockHashTable[_tablesCount];
				for (int i = 0; i < _tablesCount; i++)
				{
					_tables[i] = new LockHashTable();
				}
			}
		}
		#region Public interface
		/// <summary>
		/// Each stripe is cloned under its own lock, one after another, so the merged copy is not
		/// taken at a single moment. A key lives in only one stripe, so result.Add does not meet
		/// duplicates.
		/// </summary>
		public System.Collections.Hashtable Clone()
		{
			if (_tablesCount == -1)
			{
				return _tables[0].Clone();
			}
			else
			{
				System.Collections.Hashtable result = _tables[0].Clone();
				for (int i = 1; i < _tablesCount; i++)
				{
					System.Collections.Hashtable t = _tables[i].Clone();
					foreach (System.Collections.DictionaryEntry s1 in t)
					{
						result.Add(s1.Key, s1.Value);
					}
				}
				return result;
			}
		}
		public System.Collections.ArrayList CloneKeys()
		{
			if (_tablesCount == -1)
			{
				return _tables[0].CloneKeys();
			}
			else
			{
				System.Collections.ArrayList result = _tables[0].CloneKeys();
				for (int i = 1; i < _tablesCount; i++)
				{
					result.AddRange(_tables[i].CloneKeys());
				}
				return result;
			}
		}
		public void Clear()
		{
			if (_tablesCount == -1)
			{
				_tables[0].Clear();
			}
			else
			{
				for (int i = 0; i < _tablesCount; i++)
				{
					_tables[i].Clear();
				}
			}
		}
		public object Read(object key)
		{
			if (_tablesCount == -1)
			{
				return _tables[0].Read(key);
			}
			else
			{
				return _tables[HashIndex(key)].Read(key);
			}
		}
		public object TryRead(object key, ref int timeout)
		{
			if (_tablesCount == -1)
			{
				return _tables[0].TryRead(key, ref timeout);
			}
			else
			{
				return _tables[HashIndex(key)].TryRead(key, ref timeout);
			}
		}
		public object Upgrade(object key, object value)
		{
			if (_tablesCount == -1)
			{
				return _tables[0].Upgrade(key, value);
			}
			else
			{
				return _tables[HashIndex(key)].Upgrade(key, value);
			}
		}
		public object TryUpgrade(object key, object value, ref int timeout)
		{
			if (_tablesCount == -1)
			{
				return _tables[0].TryUpgrade(key, value, ref timeout);
			}
			else
			{
				return _tables[HashIndex(key)].TryUpgrade(key, value, ref timeout);
			}
		}
		public object Remove(object key)
		{
			if (_tablesCount == -1)
			{
				return _tables[0].Remove(key);
			}
			else
			{
				return _tables[HashIndex(key)].Remove(key);
			}
		}
		public object TryRemove(object key, ref int timeout)
		{
			if (_tablesCount == -1)
			{
				return _tables[0].TryRemove(key, ref timeout);
			}
			else
			{
				return _tables[HashIndex(key)].TryRemove(key, ref timeout);
			}
		}
		#endregion
		#region Not public
		/// <summary>
		/// Masking clears the sign bit so the modulo is never negative. Example: a hash of -5
		/// becomes 2147483643, and with 10 tables that gives index 3. key must not be null.
		/// </summary>
		private int HashIndex(object key)
		{
			return (key.GetHashCode() & 0x7fffffff) % _tablesCount;
		}
		#endregion
	}
}

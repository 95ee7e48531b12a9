using System;
using System.Threading;

namespace Quaretix.InShop.Misc.Cache
{
	/// <summary>
	/// A double that threads add to and read without a lock: Add retries a CompareExchange on the
	/// value's bits until no other thread changed it in between.
	/// </summary>
	public class LockDouble
	{
		private long _bits;
		public LockDouble() : this(0d) {}
		public LockDouble(double initValue)
		{
			_bits = BitConverter.DoubleToInt64Bits(initValue);
		}
		public double Value
		{
			get { return BitConverter.Int64BitsToDouble(Interlocked.Read(ref _bits)); }
			set { Interlocked.Exchange(ref _bits, BitConverter.DoubleToInt64Bits(value)); }
		}
		public double Add(double value)
		{
			long current, next;
			do
			{
				current = Interlocked.Read(ref _bits);
				next = BitConverter.DoubleToInt64Bits(BitConverter.Int64BitsToDouble(current) + value);
			}
			while (Interlocked.CompareExchange(ref _bits, next, current) != current);
			return BitConverter.Int64BitsToDouble(next);
		}
	}
}

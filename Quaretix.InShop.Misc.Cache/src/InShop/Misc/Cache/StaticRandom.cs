using System;
using System.Threading;

namespace Quaretix.InShop.Misc.Cache
{

	/*
	Помогает избежать таких конструкций:
		int result = random.Next();
		int result = random.Next(_min, _max);
	*/
	public static class StaticRandom
	{
		/// <summary>
		/// Each thread's Random gets a distinct seed by atomically incrementing this shared start
		/// value. This keeps threads started in the same tick from producing identical sequences.
		/// </summary>
		static int seed = Environment.TickCount;
		/*
		La raison - https://msdn.microsoft.com/en-US/library/system.random_methods(v=vs.110).aspx
		+
		https://stackoverflow.com/questions/1785744/how-do-i-seed-a-random-class-to-avoid-getting-duplicate-random-values
		*/
		static readonly ThreadLocal<Random> random = new ThreadLocal<Random>( () => new Random( Interlocked.Increment( ref seed ) ) );

		public static int Rand()
		{
			return random.Value.Next();
		}
		/// <summary>
		/// As with Random.Next, min is inclusive and max is exclusive.
		/// </summary>
		public static int Rand(int min, int max)
		{
			return random.Value.Next(min, max);
		}
	}
}

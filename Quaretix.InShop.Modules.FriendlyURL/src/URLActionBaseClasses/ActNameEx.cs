/*
 * Marks a segment written in braces as a placeholder name; GetUniversalKey returns the fixed text
 * "{*}".
 */
namespace Quaretix.InShop.Modules.FriendlyURL.URLActionBaseClasses
{
	public class ActNameEx : ActName
	{
		public ActNameEx(string name) : base(name)
		{
		}

        public ActNameEx(ActNameEx source) : this(source.Name)
        {
        }

		public static string GetUniversalKey()
		{
			return "{*}";
		}

	}
}

/*
 * Immutable holder for one name, used as a single segment of a friendly path.
 */
namespace Quaretix.InShop.Modules.FriendlyURL.URLActionBaseClasses
{
	public class ActName
	{
		public ActName (string name)
		{
            _name = name;
		}

        public ActName(ActName source)
        {
            _name = source._name;
        }

        string _name;

        public string Name { get { return _name; } }
    }
}

/*
 * Supplies a set of reflected properties as a PropertyInfo array.
 */
using System.Reflection;

namespace Quaretix.InShop.Modules
{
	public interface IPropertyListProvider
	{
		PropertyInfo[] getProperties();
	}
}

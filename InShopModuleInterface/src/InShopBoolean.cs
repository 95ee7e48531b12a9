/*
 * Three-state boolean. Note that default(InShopBoolean) is False (0), not Default (-1).
 */
namespace Quaretix.InShop.Modules
{
	public enum InShopBoolean
	{
		Default = -1, False = 0, True = 1
	}
}

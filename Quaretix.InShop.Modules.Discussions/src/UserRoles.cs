namespace Quaretix.InShop.Modules.Discussions
{
	/// <summary>
	/// Role uctu (Account.IDRole), ktere spravuji diskuse: administrator obchodu a spravce (jako
	/// EnumRole.Administrator a EnumRole.Reseller; obe role maji v diskusich prava administratora).
	/// </summary>
	public enum UserRoles
	{
		inshurSuperAdmin = 2,
		inshurAdmin = 3
	}
}

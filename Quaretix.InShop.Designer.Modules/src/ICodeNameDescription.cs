using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Metody a vlastnosti, ktere poskytuje objekt spolecene s interface ICodeName
	/// </summary>
	public interface ICodeNameDescription
	{
		/// <summary>
		/// Read-only triple used to present coded records uniformly.
		/// </summary>
		string Code { get; }
		string Name { get; }
		string Description { get; }
	}
}

using System;

namespace Quaretix.InShop.BusinessLayer.FileRemoving
{
	/// <summary>
	/// Vraci mazac souboru pro dany typ business objektu (Designer: ManagerFileRemover,
	/// obchod: ServerFileRemover); null znamena, ze typ zadne soubory nema.
	/// </summary>
	public interface IGetFileRemover
	{
		IFileRemover GetFileRemover(Type type);
	}
}

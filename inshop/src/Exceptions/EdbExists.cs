using System;

namespace Quaretix.InShop.Designer.Exceptions
{
	/// <summary>
	/// K databazovemu serveru skladu se nelze pripojit (server neexistuje, nebezi nebo odmita pripojeni).
	/// </summary>
	public class EdbExists : Exception
	{
	}
}

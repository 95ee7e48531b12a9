using System;

namespace Quaretix.InShop.Modules.UrlRewriteMicropipeline
{
	/// <summary>
	/// Jeden krok prepisu URL: Init dostane virtualni cestu aplikace (false = modul se nepouzije),
	/// ProcessRequest upravi kontext pozadavku (URL, presmerovani, konec retezce).
	/// </summary>
	public interface IMicromodule
	{
		bool IsThreadSafe { get; }

		bool Init(string AppVirtualPath);

		void ProcessRequest(MicroContext Context);
	}
}

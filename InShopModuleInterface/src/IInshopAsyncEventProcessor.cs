using System;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Znacka rozhrani udalosti, ktera se volaji asynchronne (ProcessEventAsync): jejich metody berou
	/// odesilatele jako object, argumenty udalosti, logger a prerusitelnou akci a vraceji
	/// Task&lt;InShopModuleEventProcessorResult&gt;.
	/// </summary>
	public interface IInshopAsyncEventProcessor
	{
	}
}

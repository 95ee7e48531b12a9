using System;
using System.Text;
using System.Web.UI;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.Events;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules.Events.Tests
{
	/// <summary>
	/// The test site's page event.aspx: raises the orders event named by the request (event=) for the order (order=)
	/// through the shop manager and writes what each processor answered (module=event:order; ...).
	/// </summary>
	public class EventTestPage : Page, IInShopBasePage
	{
		public Quaretix.InShop.ShopManager.ShopManager ShopManager { get; set; }

		protected override void Render(HtmlTextWriter writer)
		{
			ShopManager = new Quaretix.InShop.ShopManager.ShopManager("EventTestPage");
			ShopManager.Page = this;
			Context.Items["ShopManager"] = ShopManager;
			OrdersEventArgs args = new OrdersEventArgs();
			args.Order = ShopManager.BusinessCore.GetOrder(int.Parse(Request.QueryString["order"]));
			InShopModuleTotalEventProcessorResult total = (InShopModuleTotalEventProcessorResult)ShopManager.ProcessEvent(typeof(IOrdersEventProcessor), this, Request.QueryString["event"], args);
			StringBuilder answer = new StringBuilder(total.Result.ToString());
			foreach (InShopModuleEventProcessorResult result in total.EventsResults)
				answer.Append("|" + result.ModuleFullName + "=" + result.ResultData["event"] + ":" + result.ResultData["order"]);
			writer.Write(answer.ToString());
		}
	}
}

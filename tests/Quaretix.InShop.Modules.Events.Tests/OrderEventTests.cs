/*
 * Checks that an order event raised by the shop manager's test site reaches the processor of a
 * registered module. The fixture copies the event contracts' module and the test listener into the
 * site's modules folder and saves a guest order. The test registers the contracts first, which
 * must record IOrdersEventProcessor as an event interface, then registers the listener. It then
 * fires AfterSubmitOrder for the saved order through event.aspx.
 */
using System;
using System.Data;
using System.IO;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager.Tests;
using Xunit;

namespace Quaretix.InShop.Modules.Events.Tests
{
	/// <summary>
	/// The shop manager's test site with the event contracts' module (Quaretix.InShop.Modules.Events.dll) and the test
	/// listener module (TestOrderListener.dll) in its modules folder, and an order.
	/// </summary>
	public class EventsSiteFixture : ShopSiteFixture
	{
		public const string EventsModule = "Quaretix.InShop.Modules.Events.dll";
		public const string ListenerModule = "TestOrderListener.dll";
		public readonly int IDOrder;

		public EventsSiteFixture()
		{
			string output = Path.GetDirectoryName(typeof(EventsSiteFixture).Assembly.Location);
			File.Copy(Path.Combine(output, EventsModule), Path.Combine(SiteFolder, "bin", "Modules", EventsModule));
			// The listener assembly is taken from the Modules subfolder of the test output, not
			// from the output folder itself.
			File.Copy(Path.Combine(output, "Modules", ListenerModule), Path.Combine(SiteFolder, "bin", "Modules", ListenerModule));
			BusinessCore core = CreateCore();
			Order order = new Order(core);
			order.Account = core.GetAccount("Guest");
			order.Save();
			IDOrder = order.IDOrder;
		}
	}

	public class OrderEventTests : IClassFixture<EventsSiteFixture>
	{
		private readonly EventsSiteFixture _Site;

		public OrderEventTests(EventsSiteFixture site)
		{
			_Site = site;
		}

		[Fact]
		public void ProcessorOfARegisteredModuleReceivesTheOrderEvent()
		{
			Assert.Equal("True|", _Site.Request("op=register&module=" + EventsSiteFixture.EventsModule));
			// Exactly one row for the interface must exist before the listener is registered.
			Assert.Equal(1, Convert.ToInt32(_Site.CreateCore().DBEngineMod.ExecuteScalar(CommandType.Text,
				"SELECT COUNT(*) FROM SMA_InShopModuleEventInterface WHERE strClassName = 'Quaretix.InShop.Modules.Events.IOrdersEventProcessor'")));
			Assert.Equal("True|", _Site.Request("op=register&module=" + EventsSiteFixture.ListenerModule));
			// The answer names the listener's full type name, followed by the event name and the
			// order key it reported.
			Assert.Equal("True|TestOrderListener.OrderListenerModule=AfterSubmitOrder:" + _Site.IDOrder,
				_Site.Site.Get("event.aspx", "event=AfterSubmitOrder&order=" + _Site.IDOrder));
		}
	}
}

using System;
using System.Web.UI;
using Quaretix.InShop.Modules;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules.Discussions.Tests
{
	/// <summary>
	/// The test site's page discussion.aspx: as a shop page, runs the request's action (action=, the request's other
	/// values its parameters) through the shop manager and then includes the template (template=); writes the action's
	/// answer (result|page identifier|exception of the last error|system message|error) before the template.
	/// </summary>
	public class DiscussionTestPage : Page, IInShopBasePage
	{
		private string _Result = string.Empty;

		public Quaretix.InShop.ShopManager.ShopManager ShopManager { get; set; }

		protected override void OnInit(EventArgs e)
		{
			ShopManager = new Quaretix.InShop.ShopManager.ShopManager("DiscussionTestPage");
			ShopManager.Page = this;
			Context.Items["ShopManager"] = ShopManager;
			string action = Request.QueryString["action"];
			if (!string.IsNullOrEmpty(action))
			{
				InShopModuleParametersTable parameters = new InShopModuleParametersTable();
				foreach (string key in Request.QueryString.AllKeys)
					if (key != "action" && key != "template")
						parameters.Add(key, Request.QueryString[key]);
				try
				{
					InShopModuleActionProcessorResult result = ShopManager.ProcessAction(action, parameters);
					Error error = ShopManager.GetLastError();
					_Result = result.Result + "|" + result.PageIdentifier + "|"
						+ (error != null && error.LastException != null ? error.LastException.GetType().Name : string.Empty) + "|" + result.SystemMessage + "|" + result.Error;
				}
				catch (Exception ex)
				{
					_Result = "ERROR " + ex;
				}
			}
			if (!string.IsNullOrEmpty(Request.QueryString["template"]))
			{
				ITemplate template = LoadTemplate(Request.QueryString["template"]);
				Container container = new Container(this);
				template.InstantiateIn(container);
				Controls.Add(container);
			}
			base.OnInit(e);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write(_Result);
			base.Render(writer);
			Error error = ShopManager.GetLastError();
			if (error != null && error.LastException != null)
				writer.Write("ERROR " + error.LastException);
		}
	}
}

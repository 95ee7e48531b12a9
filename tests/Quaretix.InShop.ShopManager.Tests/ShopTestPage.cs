using System;
using System.Web.UI;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.ShopManager.Tests
{
	/// <summary>
	/// The test site's page (test.aspx): a request drives the shop manager as the shop's pages do and the page
	/// writes what it gave: op=eval (a template expression), op=register (a module of the modules folder), op=action (an
	/// action with the request's other values as its parameters), op=render (a template, after DoChangeLevel to level).
	/// </summary>
	public class ShopTestPage : Page
	{
		private string _Result = string.Empty;

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			try
			{
				ShopManager sm = new ShopManager("ShopTestPage");
				Context.Items["ShopManager"] = sm;
				switch (Request.QueryString["op"])
				{
					case "eval":
						_Result = Convert.ToString(new Parser(sm).Evaluate(Request.QueryString["expr"]));
						break;
					case "register":
						bool registered = sm.RegisterModule(Request.QueryString["module"]);
						_Result = registered + "|" + lastError(sm);
						break;
					case "action":
						InShopModuleParametersTable parameters = new InShopModuleParametersTable();
						foreach (string key in Request.QueryString.AllKeys)
							if (key != "op" && key != "name")
								parameters.Add(key, Request.QueryString[key]);
						InShopModuleActionProcessorResult result = sm.ProcessAction(Request.QueryString["name"], parameters);
						_Result = result.Result + "|" + result.PageIdentifier + "|"
							+ (result.ActionError != null && result.ActionError.LastException != null ? result.ActionError.LastException.GetType().Name : string.Empty)
							+ "|" + sm.ActualLevelID;
						if (result.ActionError != null && result.ActionError.LastException != null)
							System.IO.File.AppendAllText("/tmp/shopsite-dbg.txt", result.ActionError.LastException + "\n");
						break;
					case "render":
						if (!string.IsNullOrEmpty(Request.QueryString["level"]))
						{
							InShopModuleParametersTable level = new InShopModuleParametersTable();
							level.Add("level", Request.QueryString["level"]);
							sm.ProcessAction("DoChangeLevel", level);
						}
						_Result = sm.RenderFromTemplate(Request.QueryString["template"]) + lastError(sm);
						System.IO.File.AppendAllText("/tmp/shopsite-dbg.txt", "rendered [" + _Result + "]\n");
						break;
				}
			}
			catch (Exception ex)
			{
				_Result = "ERROR " + ex;
			}
		}

		private static string lastError(ShopManager sm)
		{
			Error error = sm.GetLastError();
			return error != null && error.LastException != null ? "ERROR " + error.LastException : string.Empty;
		}

		protected override void Render(HtmlTextWriter writer)
		{
			System.IO.File.AppendAllText("/tmp/shopsite-dbg.txt", "render page [" + _Result + "]\n");
			writer.Write(_Result);
		}
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Web.UI;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.ShopManager.Tests
{
	/// <summary>
	/// The test site's page (test.aspx): a request drives the shop manager as the shop's pages do and the page
	/// writes what it gave: op=eval (a template expression), op=register (a module of the modules folder), op=action (an
	/// action with the request's other values as its parameters), op=render (a template rendered by the shop manager,
	/// as for mails), op=page (a template as the page's content, as the shop's pages include their templates); both
	/// after DoChangeLevel to level when given. Besides: op=adminlogin (the statistics' sign-in of the posted form),
	/// op=debug (the develop mode, time debug and price log switches), op=tagdefaults (the parameters a tag gets
	/// filled with its defaults), op=address (the check of no address with the config tag config), op=product (the
	/// actual product set, then the actual product's id), op=handler (a template or a text rendered by the shop manager,
	/// then whether the page is still the request's handler), op=registration (the fields the signed-in account's
	/// registration misses).
	/// </summary>
	public class ShopTestPage : Page, IInShopBasePage
	{
		private string _Result = string.Empty;
		private bool _Page;

		public ShopManager ShopManager { get; set; }

		protected override void OnInit(EventArgs e)
		{
			ShopManager = new ShopManager("ShopTestPage");
			ShopManager.Page = this;
			Context.Items["ShopManager"] = ShopManager;
			changeLevel(ShopManager);
			if (Request.QueryString["op"] == "page")
			{
				_Page = true;
				ITemplate template = LoadTemplate(Request.QueryString["template"]);
				Container container = new Container(this);
				template.InstantiateIn(container);
				Controls.Add(container);
			}
			base.OnInit(e);
		}

		private void changeLevel(ShopManager sm)
		{
			if (!string.IsNullOrEmpty(Request.QueryString["level"]))
			{
				InShopModuleParametersTable level = new InShopModuleParametersTable();
				level.Add("level", Request.QueryString["level"]);
				sm.ProcessAction("DoChangeLevel", level);
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			try
			{
				ShopManager sm = ShopManager;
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
						break;
					case "render":
						_Result = sm.RenderFromTemplate(Request.QueryString["template"]) + lastError(sm);
						break;
					case "adminlogin":
						_Result = sm.DoAdminLogin() + "|" + sm.IsStatsAdmin();
						break;
					case "debug":
						_Result = sm.IsDevelopMode + "|" + sm.IsTimeDebug + "|" + sm.ShowPriceLog;
						break;
					case "tagdefaults":
						InShopModuleParametersTable tagParameters = new InShopModuleParametersTable();
						sm.ProcessTag(Request.QueryString["name"], tagParameters);
						List<string> defaults = new List<string>();
						foreach (DictionaryEntry entry in tagParameters)
							defaults.Add(entry.Key + "=" + entry.Value.GetType().Name + ":" + string.Format(CultureInfo.InvariantCulture, "{0}", entry.Value));
						defaults.Sort(StringComparer.Ordinal);
						_Result = string.Join("|", defaults);
						break;
					case "address":
						Error addressError = sm.CheckAddressValidity(Request.QueryString["config"], "person", "DeliveryAddress", null);
						_Result = addressError == null ? "valid" : "invalid";
						break;
					case "product":
						sm.ActualSelectedProduct = sm.BusinessCore.GetSelectedProduct(Convert.ToInt32(Request.QueryString["product"]));
						sm.ActualProductID = Convert.ToInt32(Request.QueryString["id"]);
						_Result = sm.ActualSelectedProduct.IDProduct.ToString();
						break;
					case "handler":
						string rendered = Request.QueryString["template"] != null ? sm.RenderFromTemplate(Request.QueryString["template"]) : sm.RenderFromString(Request.QueryString["text"]);
						_Result = rendered + "|" + (Context.Handler == this);
						break;
					case "registration":
						_Result = string.Join(",", sm.GetMissingRegistrationFields());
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
			if (_Page)
			{
				base.Render(writer);
				writer.Write(lastError(ShopManager));
				return;
			}
			writer.Write(_Result);
		}
	}
}

using System;
using System.Data;
using System.Text;
using System.Web.UI;
using Quaretix.InShop.Modules;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules.Statistics.Tests
{
	/// <summary>
	/// The test site's page statistics.aspx: runs the action StatisticsReport with the request's values through the
	/// shop manager and writes its answer (result|exception of the last error) and the report's tables, a row a line
	/// (its values joined by ';'), the tables divided by a line "--".
	/// </summary>
	public class StatisticsTestPage : Page, IInShopBasePage
	{
		public Quaretix.InShop.ShopManager.ShopManager ShopManager { get; set; }

		protected override void Render(HtmlTextWriter writer)
		{
			ShopManager = new Quaretix.InShop.ShopManager.ShopManager("StatisticsTestPage");
			ShopManager.Page = this;
			Context.Items["ShopManager"] = ShopManager;
			InShopModuleParametersTable parameters = new InShopModuleParametersTable();
			foreach (string key in Request.QueryString.AllKeys)
				parameters.Add(key, Request.QueryString[key]);
			InShopModuleActionProcessorResult result = ShopManager.ProcessAction("StatisticsReport", parameters);
			Error error = ShopManager.GetLastError();
			StringBuilder answer = new StringBuilder(result.Result + "|" + (error != null && error.LastException != null ? error.LastException.GetType().Name : string.Empty));
			DataSet report = result.ResultData["report"] as DataSet;
			if (report != null)
				foreach (DataTable table in report.Tables)
				{
					answer.Append("\n--");
					foreach (DataRow row in table.Rows)
						answer.Append("\n" + string.Join(";", row.ItemArray));
				}
			writer.Write(answer.ToString());
		}
	}
}

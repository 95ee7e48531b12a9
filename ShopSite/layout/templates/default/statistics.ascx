<%@ Control Language="C#" %>
<%@ Import Namespace="System.Data" %>
<%-- The statistics report (the action StatisticsReport of 077): its rows, then its totals, as the module gives them (ResultData["report"]). --%>
<% DataSet report = (DataSet)Quaretix.InShop.ShopManager.ShopManager.GetShopManagerForControl(this).ActionResult.ResultData["report"]; %>
<h1>Statistika <%= Server.HtmlEncode(Request.QueryString["report"]) %></h1>
<% foreach (DataTable table in report.Tables) { %>
<table class="report">
<tr><% foreach (DataColumn column in table.Columns) { %><th><%= Server.HtmlEncode(column.ColumnName) %></th><% } %></tr>
<% foreach (DataRow row in table.Rows) { %><tr><% foreach (object value in row.ItemArray) { %><td><%= Server.HtmlEncode(Convert.ToString(value)) %></td><% } %></tr>
<% } %></table>
<% } %>

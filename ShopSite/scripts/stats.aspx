<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<%-- The shop's statistics page: the products of each category as a bar chart (ValletraChart of NorteMex.dll, saved
     as scripts/charts/0-products.png with its image map beside it), each bar linking to its category's page. --%>
<script runat="server">
	protected void Page_Load(object sender, EventArgs e)
	{
		Quaretix.InShop.ShopManager.ShopManager shopManager = new Quaretix.InShop.ShopManager.ShopManager("stats.aspx");
		shopManager.Page = this;
		DataSet products = shopManager.BusinessCore.DBEngineMod.ExecuteDataset(CommandType.Text,
			"SELECT I.intIDLevel AS IDLevel, A.strName AS Category, COUNT(I.intIDProduct) AS Products FROM Inlevels I"
			+ " INNER JOIN LevelLangAttrs A ON A.intIDLevel = I.intIDLevel WHERE I.bitInherited = 0"
			+ " GROUP BY I.intIDLevel, A.strName ORDER BY A.strName");
		ProductsChart.DataSource = products;
		ProductsChart.detailLinkMasks = new string[] { "shop.aspx?action=DoChangeLevel&level={x}" };
	}
</script>
<!DOCTYPE html>
<html>
<head><title>Statistika</title></head>
<body>
<h1>Výrobky v kategoriích</h1>
<chart:ValletraChart runat="server" ID="ProductsChart" Url="charts/0-products.png" Name="Výrobky" MainStyle="Bars" MapEnabled="true"
	XColField="Category" XIDField="IDLevel" YColFields="Products" detailLinksEnabled="true" Width="400" Height="300" />
</body>
</html>

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using Xunit;

namespace NorteMex.Tests
{
	/// <summary>Renders ValletraChart as a page does, on an HttpContext whose request maps the chart's Url into a site folder.</summary>
	public class ValletraChartTests : IDisposable
	{
		private static readonly string AppPath = Path.Combine(Path.GetTempPath(), "valletrachart-" + Guid.NewGuid().ToString("N"));

		static ValletraChartTests()
		{
			AppDomain.CurrentDomain.SetData(".appVPath", "/");
			AppDomain.CurrentDomain.SetData(".appPath", AppPath + Path.DirectorySeparatorChar);
		}

		/// <summary>A chart whose image exists is not drawn again, so every test starts without the folder.</summary>
		public void Dispose()
		{
			if (Directory.Exists(AppPath)) Directory.Delete(AppPath, true);
		}

		/// <summary>The request of the page the chart sits on.</summary>
		private class PageRequest : SimpleWorkerRequest
		{
			public PageRequest() : base("/", AppPath, "stats.aspx", "", new StringWriter()) { }
			public override string MapPath(string virtualPath) { return Path.Combine(AppPath, virtualPath.TrimStart('/')); }
		}

		private static string Render(ValletraChart chart)
		{
			HttpContext.Current = new HttpContext(new PageRequest());
			try
			{
				StringWriter html = new StringWriter();
				chart.RenderControl(new HtmlTextWriter(html));
				return html.ToString();
			}
			finally
			{
				HttpContext.Current = null;
			}
		}

		private static ValletraChart Chart(string id, object data)
		{
			ValletraChart chart = new ValletraChart();
			chart.ID = id;
			chart.Url = "charts/0-" + id + ".png";
			chart.MapEnabled = true;
			chart.MainStyle = ChartStyle.Bars;
			chart.DataSource = data;
			return chart;
		}

		/// <summary>Pixel height of each bar's map area, by the value in its title.</summary>
		private static Dictionary<string, int> BarHeights(string html)
		{
			Dictionary<string, int> heights = new Dictionary<string, int>();
			foreach (Match m in Regex.Matches(html, "coords=\"\\d+,(\\d+), \\d+,(\\d+), [^\"]*\" title=\"(\\d+)\""))
				heights[m.Groups[3].Value] = int.Parse(m.Groups[1].Value) - int.Parse(m.Groups[2].Value);
			return heights;
		}

		[Fact]
		public void Render_WritesPngOfRequestedSizeAndMapAreaPerValue()
		{
			DataTable visits = new DataTable();
			visits.Columns.Add("IDDen", typeof(int));
			visits.Columns.Add("Den", typeof(string));
			visits.Columns.Add("Navstevy", typeof(int));
			visits.Columns.Add("Objednavky", typeof(int));
			int[] values = { 3, 13, 0, 33, 43 };
			for (int i = 0; i < values.Length; i++) visits.Rows.Add(i + 1, "Den " + i, values[i], i);
			ValletraChart chart = Chart("visits", visits.DefaultView);
			chart.XColField = "Den";
			chart.XIDField = "IDDen";
			chart.YColFields = "Navstevy;Objednavky";
			chart.Width = 400;
			chart.Height = 300;
			chart.detailLinksEnabled = true;
			chart.detailLinkMasks = new string[] { "stats.aspx?den={x}" };

			string html = Render(chart);

			string png = Path.Combine(AppPath, "charts", "0-visits.png");
			using (Image image = Image.FromFile(png))
				Assert.Equal(new Size(400, 300), image.Size);
			Assert.StartsWith("<map name=\"visits$map\">", html);
			Assert.EndsWith("</map><img src=\"charts/0-visits.png\" alt=\"\" usemap=\"#visits$map\"/>", html);
			Assert.Equal(10, Regex.Matches(html, "<area ").Count);
			// Links go to the first series' non-zero values, by the row's ID.
			Assert.Equal(new[] { "1", "2", "4", "5" }, Regex.Matches(html, "href=\"stats.aspx\\?den=(\\d)\"").Cast<Match>().Select(m => m.Groups[1].Value));
			Assert.Equal(html.Substring(0, html.IndexOf("<img")), File.ReadAllText(png + ".map"));
		}

		[Fact]
		public void Render_ScalesBarsToMaximumRoundedUpForTheAxis()
		{
			// Plain numbers, no X field. 30 stays the axis maximum and fills the plot; 23 also gives 30, 31 gives 40.
			int full = BarHeights(Render(Chart("max30", new[] { 30, 10 })))["30"];
			Dictionary<string, int> max23 = BarHeights(Render(Chart("max23", new[] { 23, 10 })));
			Dictionary<string, int> max31 = BarHeights(Render(Chart("max31", new[] { 31, 10 })));

			Assert.Equal((int)Math.Round(full * 23 / 30.0), max23["23"]);
			Assert.Equal((int)Math.Round(full * 10 / 30.0), max23["10"]);
			Assert.Equal((int)Math.Round(full * 10 / 40.0), max31["10"]);
		}

		[Fact]
		public void Render_DrawsPieOfPlainNumbersWithSlicesNumberedInTheirMapAreas()
		{
			// Plain numbers, no X field: slices are named by their order.
			ValletraChart chart = Chart("pie", new[] { 30, 10 });
			chart.MainStyle = ChartStyle.Pie;

			string html = Render(chart);

			Assert.True(File.Exists(Path.Combine(AppPath, "charts", "0-pie.png")));
			Assert.Equal(new[] { "1\n30", "2\n10" }, Regex.Matches(html, "title=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value));
		}

		[Fact]
		public void Render_DrawsALabelledViewThatStartsBeyondTheFirstRows()
		{
			// 60 labelled rows on a narrow chart, the view on rows 50 to 54: its values and the neighbours on each side.
			DataTable visits = new DataTable();
			visits.Columns.Add("Den", typeof(string));
			visits.Columns.Add("Navstevy", typeof(int));
			for (int i = 0; i < 60; i++) visits.Rows.Add("Den " + i, i + 1);
			ValletraChart chart = Chart("late", visits.DefaultView);
			chart.XColField = "Den";
			chart.YColFields = "Navstevy";
			chart.Width = 120;
			chart.ViewIndex = 50;
			chart.ViewLength = 5;

			string html = Render(chart);

			Assert.True(File.Exists(Path.Combine(AppPath, "charts", "0-late.png")));
			Assert.Equal(new[] { "50", "51", "52", "53", "54", "55", "56" }, Regex.Matches(html, "title=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value));
		}

		[Fact]
		public void Render_DrawsAViewThatStartsBeyondTheFirstRowsInCompressedAndPieModes()
		{
			// 400 rows on a chart narrower than its view of 300, so values share pixel columns: 100 large rows, then small ones.
			int[] values = new int[400];
			for (int i = 0; i < values.Length; i++) values[i] = i < 100 ? 1000 : i % 50 + 1;
			ValletraChart alone = Chart("alone", values);
			alone.Width = 200;
			alone.AutoScale = true;
			alone.ViewIndex = 100;
			alone.ViewLength = 300;
			ValletraChart moved = Chart("moved", values);
			moved.Width = 200;
			moved.AutoScale = true;
			// Bound over all rows, then moved onto the small ones within the page's request: it scales as the chart that starts there does.
			HttpContext.Current = new HttpContext(new PageRequest());
			moved.DataBind();
			moved.Display(100, 300);
			DataTable visits = new DataTable();
			visits.Columns.Add("Den", typeof(string));
			visits.Columns.Add("Navstevy", typeof(int));
			for (int i = 0; i < values.Length; i++) visits.Rows.Add("Den " + i, values[i]);
			ValletraChart labelled = Chart("labelled", visits.DefaultView);
			labelled.XColField = "Den";
			labelled.YColFields = "Navstevy";
			labelled.Width = 200;
			labelled.ViewIndex = 100;
			labelled.ViewLength = 300;
			ValletraChart pie = Chart("pie", new[] { 30, 10, 20, 40 });
			pie.MainStyle = ChartStyle.Pie;
			pie.ViewIndex = 1;
			pie.ViewLength = 2;

			Render(alone);
			Render(moved);
			Render(labelled);
			string pieHtml = Render(pie);

			Assert.Equal(File.ReadAllBytes(Path.Combine(AppPath, "charts", "0-alone.png")), File.ReadAllBytes(Path.Combine(AppPath, "charts", "0-moved.png")));
			Assert.True(File.Exists(Path.Combine(AppPath, "charts", "0-labelled.png")));
			// Slices are drawn from the data arrays' first slot, where their captions and numbers start.
			Assert.Equal(new[] { "1\n30", "2\n10", "3\n20" }, Regex.Matches(pieHtml, "title=\"(\\d+\n[^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value));
		}

		[Fact]
		public void Render_TakesTheFirstNumberColumnOfABoundDataSet()
		{
			DataSet stats = new DataSet();
			DataTable visits = stats.Tables.Add();
			visits.Columns.Add("IDDen", typeof(int));
			visits.Columns.Add("Den", typeof(string));
			visits.Columns.Add("Navstevy", typeof(int));
			for (int i = 0; i < 3; i++) visits.Rows.Add(i + 1, "Den " + i, 10 * i + 5);
			ValletraChart chart = Chart("stats", stats);
			chart.XColField = "Den";

			string html = Render(chart);

			Assert.Equal(new[] { "5", "15", "25" }, Regex.Matches(html, "title=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value));
		}
	}
}

/*
 * Renders HTML through PrintingCore and checks the output piece by piece. The first test builds a
 * business core over a fresh test database and adds three delivery methods. It writes two template
 * files to a temporary folder and renders the methods through them. The second test needs no
 * database: it renders one template for each item of an eight-item collection. Both tests set the
 * template folder, the user template folder and the file name extension before calling Parse,
 * because the templates are named only by their base names.
 */
using System;
using System.Collections;
using System.IO;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Printing;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Tests;
using Xunit;

namespace Quaretix.InShop.Designer.Printing.Tests
{
	/// <summary>
	/// The template engine (012) as PrintingHelper drives it: the business collection under the tag "@base", the
	/// print settings as setvalue tags, then the template included from the language's templates folder.
	/// </summary>
	public class PrintingCoreTests
	{
		[Fact]
		public void RendersTemplateOverBusinessCollectionWithSettings()
		{
			string bin = Path.GetDirectoryName(typeof(PrintingCoreTests).Assembly.Location);
			Hashtable config = new Hashtable();
			config.Add("ConfigPath", Path.Combine(bin, "BusinessConfig"));
			BusinessCore core = new BusinessCore(new DBEngine(ShopTestDatabase.Create("DesignerPrintingTest_")), new LogObject(),
				new CacheManager("CacheEmpty", "CacheEmpty"), config);
			// Post is the only disabled method, which the last expected row shows through the
			// "ano;ne" format and the empty equal tag.
			foreach (string name in new[] { "Courier", "Post", "Pickup" })
			{
				DeliveryMethod method = new DeliveryMethod(core);
				method.Name = name;
				method.Enabled = name != "Post";
				method.Save();
			}

			// A new folder for each run, so template files written by another run can never be
			// picked up.
			string templates = Path.Combine(Path.GetTempPath(), "DesignerPrintingTest_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(templates);
			// rowscount counts the three methods. With _value 3, decline gives the second of its
			// three semicolon-separated forms, which the assert expects as "zpusoby".
			File.WriteAllText(Path.Combine(templates, "DeliveryList.dat"),
				"<h1><getvalue _name=\"Title\" /></h1><p>Celkem <rowscount />: <decline _value=\"3\" _texts=\"zpusob;zpusoby;zpusobu\" /></p>" +
				"<table><listcollection _template=\"DeliveryRow\" /></table>");
			// Rendered once per item. With _offset 1, @@row numbers the rows from 1. The format
			// "ano;ne" prints its first text for true and its second for false. equal prints its
			// content only when the nested getobject yields True.
			File.WriteAllText(Path.Combine(templates, "DeliveryRow.dat"),
				"<tr><td><getobject _name=\"@@row\" _offset=\"1\" />.</td><td><getobject _name=\"Name\" /></td>" +
				"<td><getobject _name=\"Enabled\" _format=\"ano;ne\" /></td>" +
				"<td><equal x=\"(getobject _name='Enabled' /)\" _y=\"True\">offered</equal></td></tr>");

			// With the argument false the disabled Post is also returned. The expected rows show
			// the collection ordered by name: Courier, Pickup, Post.
			BasicCollection methods = core.GetDeliveryMethods(false);
			methods.Tag = "@base";
			PrintingCore printing = new PrintingCore();
			printing.TemplatesDir = templates;
			printing.UserTemplatesDir = PrintingHelper.USER_TEMPLATES_DIR;
			printing.TemplateFileNameExtension = PrintingHelper.TEMPLATE_FILENAME_EXTENSION;
			printing.Collections.Add(methods);
			// setvalue comes before include, so Title is already set when DeliveryList reads it.
			string html = printing.Parse("<setvalue _name=\"Title\" _value=\"Doprava\" /><include _template=\"DeliveryList\" />");

			Assert.Contains("<h1>Doprava</h1><p>Celkem 3: zpusoby</p>", html);
			Assert.Contains("<td>1.</td><td>Courier</td><td>ano</td><td>offered</td>", html);
			Assert.Contains("<td>2.</td><td>Pickup</td><td>ano</td><td>offered</td>", html);
			Assert.Contains("<td>3.</td><td>Post</td><td>ne</td><td></td>", html);
		}

		[Fact]
		public void CollectionItemInfoMarksTheFirstItemOfEveryRow()
		{
			string templates = Path.Combine(Path.GetTempPath(), "DesignerPrintingTest_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(templates);
			File.WriteAllText(Path.Combine(templates, "Cell.dat"), "<collectioniteminfo _colcountname=\"Columns\" />");

			PrintingCore printing = new PrintingCore();
			printing.TemplatesDir = templates;
			printing.UserTemplatesDir = PrintingHelper.USER_TEMPLATES_DIR;
			printing.TemplateFileNameExtension = PrintingHelper.TEMPLATE_FILENAME_EXTENSION;
			// Eight null items: collectioniteminfo depends here only on each item's position, not
			// on its content.
			printing.Collections.Add(new InShopCollection(new object[8]));
			// Columns is set to 3 before the list runs, because _colcountname reads it. The output
			// is split on either line ending and compared line by line.
			string html = printing.Parse("<setvalue _name=\"Columns\" _value=\"3\" /><listcollection _template=\"Cell\" />");

			// three items a row: rows start at items 0, 3 and 6
			Assert.Equal(new[] { "F", "I", "LIIR", "FIIR", "I", "LIIR", "FIIR", "L" },
				html.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries));
		}
	}
}

/*
 * Tests reading the business layer configuration from a folder of XML files, the Version attribute
 * each file must carry and its check against a program version, parsing of an exchange
 * configuration into an item tree with import modes, and a settings schema that takes its values
 * from an external XML document and writes them back. WriteConfig creates a new temporary folder
 * on every call, so tests never read each other's files. The caller supplies the raw text of the
 * constraints root's version attribute, which lets one test leave it out.
 */
using System;
using System.IO;
using System.Xml;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.BusinessConfig.Schemes;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;
using Xunit;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig.Tests
{
	public class ConfigTests
	{
		/// <summary>
		/// Namespace prefix put in front of the class names in the SubType attributes of the XML
		/// below.
		/// </summary>
		private const string NS = "Quaretix.InShop.BusinessLayer.BusinessConfig.";

		private static string WriteConfig(string constraintsVersion)
		{
			string dir = Path.Combine(Path.GetTempPath(), "blcfg-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// constraintsVersion is pasted straight into the root tag, so it must start with a
			// space, e.g. " Version=\"4.2.1\"", or be empty to leave the attribute out.
			File.WriteAllText(Path.Combine(dir, "constraint_cfg.xml"), "<CONSTRAINTS" + constraintsVersion + ">"
				+ "<CONSTRAINT name=\"Price\" constrainttype=\"float\" description=\"Cena\" />"
				+ "<CONSTRAINT name=\"ProductName\" constrainttype=\"nvarchar(200)\" /></CONSTRAINTS>");
			// The Product object maps intIDProduct as its primary key, and that first mapped
			// column is the one the load test checks.
			File.WriteAllText(Path.Combine(dir, "businessobject_cfg.xml"), "<BUSINESSOBJECTS Version=\"4.2.1\">"
				+ "<BUSINESSOBJECT name=\"Product\" sqltable=\"Product\"><MAPPEDCOLUMNS SubType=\"" + NS + "MappedColumn\">"
				+ "<mappedcolumn name=\"intIDProduct\" property=\"ID\" isprimarykey=\"true\" /><mappedcolumn name=\"strName\" property=\"Name\" />"
				+ "</MAPPEDCOLUMNS></BUSINESSOBJECT></BUSINESSOBJECTS>");
			// The subitem path ends in Product, which the test expects to resolve to the Product
			// business object; the two identities refer to queries in sqlquery_cfg.xml by name.
			File.WriteAllText(Path.Combine(dir, "businesscollections_cfg.xml"), "<COLLECTIONS Version=\"4.2.1\">"
				+ "<COLLECTION name=\"Products\" subitem=\"Quaretix.InShop.Product\"><SQLQUERIES SubType=\"" + NS + "CollectionSqlQuery\">"
				+ "<collectionsqlquery identity=\"ProductsByPrice\" /><collectionsqlquery identity=\"ProductsAll\" /></SQLQUERIES></COLLECTION></COLLECTIONS>");
			// ProductsByPrice has {WHERE} and {ORDERBY} placeholders and one where and one
			// ordering constraint on Price; ProductsAll has only {WHERE} and no constraints.
			File.WriteAllText(Path.Combine(dir, "sqlquery_cfg.xml"), "<SQLQUERIES Version=\"4.2.1\">"
				+ "<SQLQUERY name=\"ProductsByPrice\" querybody=\"SELECT p.* FROM Product p{WHERE}{ORDERBY}\" countquerybody=\"SELECT COUNT(*) FROM Product p{WHERE}\">"
				+ "<AVALAIBLEWHERECONSTRAINTS SubType=\"" + NS + "AvailableWhereConstraint\"><availablewhereconstraint constraint=\"Price\" sqlexpression=\"p.decPrice\" /></AVALAIBLEWHERECONSTRAINTS>"
				+ "<AVALAIBLEORDERBYCONSTRAINTS SubType=\"" + NS + "AvalaibleOrderByConstraint\"><avalaibleorderbyconstraint constraint=\"Price\" sqlexpression=\"p.decPrice\" /></AVALAIBLEORDERBYCONSTRAINTS>"
				+ "</SQLQUERY><SQLQUERY name=\"ProductsAll\" querybody=\"SELECT p.* FROM Product p{WHERE}\" /></SQLQUERIES>");
			return dir;
		}

		[Fact]
		public void LoadsConfigurationFilesAndChecksVersion()
		{
			BusinessLayerConfig config = new BusinessLayerConfig(WriteConfig(" Version=\"4.2.1\""));

			// The lookup with " price " still finds Price, so constraint names are expected to
			// match ignoring case and surrounding spaces; a float constraint counts as numeric.
			Assert.True(config.GetConstraint(" price ").IsNumeric);
			Assert.Equal(2, config.Constraints.Count);
			// Objects and collections are looked up here with lower-case and upper-case keys, so
			// these lookups are expected to ignore case.
			BusinessObjectConfig product = (BusinessObjectConfig)config.BusinessObjects["product"];
			Assert.Equal("Product", product.SqlTable);
			Assert.True(product.MappedColumns[0].IsPrimaryKey);
			BusinessCollectionConfig products = (BusinessCollectionConfig)config.Collections["PRODUCTS"];
			Assert.Equal("PRODUCT", products.SubItemConfig.Name.ToUpper());
			// GetQuery resolves the collection's query reference to the DynSqlConfig read from
			// sqlquery_cfg.xml.
			DynSqlConfig query = (DynSqlConfig)products.GetQuery(products.SqlQueries[0]);
			Assert.Equal("p.decPrice", query.AvalaibleWhereConstraints[0].SqlExpression);
			Assert.Equal("ProductsByPrice", products.SqlQueries[0].MappedTables.QueryName);

			// A version that differs from the files' 4.2.1 only in its fourth part is accepted,
			// while a different minor part throws.
			config.CheckVersion(new Version(4, 2, 1, 77));
			Assert.Throws<EConfigVersionMismatch>(() => config.CheckVersion(new Version(4, 3, 0)));
		}

		[Fact]
		public void ConfigFileWithoutVersionIsRejected()
		{
			// The constructor itself throws as soon as a file lacks the Version attribute, before
			// any lookup is made.
			Assert.Throws<EVersionAttributeMissing>(() => new BusinessLayerConfig(WriteConfig("")));
		}

		[Fact]
		public void ExchangeConfigReadsItemTreeAndImportMode()
		{
			XmlDocument doc = new XmlDocument();
			// ImportType OnlyInsert maps to INSERTONLY, and mode values are matched whatever their
			// case ("onlyadd", "notempty").
			doc.LoadXml("<EXPORT><PRODUCT ImportType=\"OnlyInsert\" Keys=\"Code\"><PRICES CollectionImportMode=\"onlyadd\"><PRICE ItemImportMode=\"notempty\" /></PRICES></PRODUCT></EXPORT>");
			// The second argument names the element under the document root to read; an absent
			// element such as ORDER throws EXmlReadExchangeConfig.
			ExchConfig exch = new ExchConfig(doc, "PRODUCT");
			Assert.Equal(ExchConfigItem.EnumItemImportMode.INSERTONLY, exch.ImportModeEnum);
			Assert.Equal("PRODUCT", exch.XmlFile);
			ExchConfigItem prices = exch.RootItem.ChildItems[0];
			Assert.Equal(ExchConfigItem.EnumCollImportMode.ONLYADD, prices.CollectionImportMode);
			Assert.Equal(ExchConfigItem.EnumItemImportMode.NOTEMPTY, prices.ChildItems[0].ImportMode);
			Assert.Throws<EXmlReadExchangeConfig>(() => new ExchConfig(doc, "ORDER"));
		}

		[Fact]
		public void SettingsSchemaTakesValuesFromExternalSettings()
		{
			string path = Path.Combine(Path.GetTempPath(), "schema-" + Guid.NewGuid().ToString("N") + ".xml");
			// Attributes in the SchemaSetuper namespace describe how an item is edited (display
			// text, allowed values split on "|", visibility) and are not values themselves.
			File.WriteAllText(path, "<EXPORT xmlns:s=\"" + SchemaSetuper.Namespace + "\"><PRODUCT s:DisplayText=\"Zboží\" s:AvailableValues=\"Always|OnlyNew\"><PRICE s:Visible=\"false\" /></PRODUCT></EXPORT>");
			XmlDocument external = new XmlDocument();
			external.LoadXml("<EXPORT><PRODUCT ItemImportMode=\"OnlyNew\"><PRICE ItemImportMode=\"NotEmpty\" /></PRODUCT></EXPORT>");

			// Items are matched to the external document by element path, so PRODUCT takes OnlyNew
			// from its ItemImportMode; the path is lower case and joined with dots from the root.
			SchemaSetuperItem root = SchemaSetuper.GeSchemaWithExternalValues(path, external);
			SchemaSetuperItem product = root.Items[0];
			Assert.Equal("export.product", product.Path);
			Assert.Equal(new[] { "Always", "OnlyNew" }, product.AvailableValues);
			Assert.Equal("OnlyNew", product.DisplayValue);
			// The exported XML holds only PRODUCT with its value and no s: attributes; PRICE,
			// which is marked s:Visible false, does not appear.
			Assert.Equal("<EXPORT><PRODUCT ItemImportMode=\"OnlyNew\" /></EXPORT>", SchemaSetuper.GetExternalSchema(root).OuterXml);
		}
	}
}

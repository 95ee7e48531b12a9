using System;
using System.IO;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Tests
{
	/// <summary>
	/// What the shop-site tests build their sites with: catalogue levels and products through the business layer, a copy
	/// of a site's folder and the shop database in the site's config (bin/config/config.xml). Linked into each test
	/// project that runs a shop site.
	/// </summary>
	public static class ShopTestSite
	{
		public static Level NewLevel(Level parent, string name)
		{
			Level level = parent.CreateSubLevel();
			level.Name = name;
			level.Save();
			return level;
		}

		/// <summary>A product placed in the level; returns its ID.</summary>
		public static int NewProduct(BusinessCore core, Level level, string code, string name)
		{
			Product product = new Product(core);
			product.CatalogueNumber = code;
			product.Name = name;
			product.AddNewLevel(level);
			product.Save();
			return product.IDProduct;
		}

		/// <summary>Copies a folder with its subfolders, except those named in skipped.</summary>
		public static void CopyFolder(string from, string to, params string[] skipped)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from))
				File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
			foreach (string dir in Directory.GetDirectories(from))
				if (Array.IndexOf(skipped, Path.GetFileName(dir)) < 0)
					CopyFolder(dir, Path.Combine(to, Path.GetFileName(dir)), skipped);
		}

		/// <summary>Writes the shop's config (config.xml) with the connection string of the shop database.</summary>
		public static void WriteConfig(string template, string config, string connection)
		{
			string xml = File.ReadAllText(template);
			int from = xml.IndexOf("<Value Key=\"SqlConnectionString\">") + "<Value Key=\"SqlConnectionString\">".Length;
			xml = xml.Substring(0, from) + System.Security.SecurityElement.Escape(connection) + xml.Substring(xml.IndexOf("</Value>", from));
			File.WriteAllText(config, xml);
		}
	}
}

/*
 * Tests the config manager's write, save, load, read and delete cycle on XML files in a Config
 * folder beside the test assembly. It also tests URL building in the shop info type and equality
 * in the warehouse info type. Each write is checked only after SaveConfig and a fresh LoadConfig
 * by another manager, so the asserts see what reached the file.
 */
using System.Collections;
using System.IO;
using Quaretix.InShop.Misc.Configuration;
using Xunit;

namespace Quaretix.InShop.Misc.Configuration.Tests
{
    public class ConfigurationTests
    {
        /// <summary>
        /// Returns a path in the assembly's Config folder after deleting any file left there, so
        /// each test starts without that file.
        /// </summary>
        private static string configFile(string name)
        {
            string dir = Path.Combine(Path.GetDirectoryName(typeof(ConfigurationTests).Assembly.Location), "Config");
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, name);
            File.Delete(file);
            return file;
        }

        [Fact]
        public void WritesReadsListsAndDeletesValuesAndSections()
        {
            string file = configFile("config.xml");
            // Built with true, the manager accepts a file that does not exist yet, as the
            // missing-file test shows.
            ConfigManager config = new ConfigManager(true);
            config.LoadConfig(file);
            config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "DATABASENAME", "Shop");
            // With the extra true, the password is not written as plain text in the file, yet it
            // reads back as written after a load.
            config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "PWD", "tajne-heslo", true);
            config.WriteValue("Shop.DatabaseLayer.ConnectionString.1", "DATABASENAME", "Shop2");
            config.WriteValue("Shop.Directories", "Modules", "Modules");
            // Section and key names ignore case, so this overwrites Modules and reads back as
            // Moduly.
            config.WriteValue("Shop.Directories", "modules", "Moduly");
            config.SaveConfig(file);
            Assert.DoesNotContain("tajne-heslo", File.ReadAllText(file));

            ConfigManager loaded = new ConfigManager();
            loaded.LoadConfig(file);
            Assert.Equal("tajne-heslo", loaded.ReadValue("Shop.DatabaseLayer.ConnectionString.0", "PWD"));
            Assert.Equal("Moduly", loaded.ReadValue("shop.directories", "MODULES"));
            Assert.True(loaded.ValueExists("Shop.DatabaseLayer.ConnectionString.0", "DATABASENAME"));
            Assert.False(loaded.ValueExists("Shop.DatabaseLayer.ConnectionString.0", "UID"));
            // Missing keys and missing sections both read as an empty string.
            Assert.Equal(string.Empty, loaded.ReadValue("Shop.DatabaseLayer.ConnectionString.0", "UID"));
            Assert.Equal(string.Empty, loaded.ReadValue("Shop.Cache", "DiskImplementationName"));

            Hashtable values = loaded.ReadValues("Shop.DatabaseLayer.ConnectionString.0");
            // Only the two keys written to ConnectionString.0 are listed, under the names they
            // were written with.
            Assert.Equal(2, values.Count);
            Assert.Equal("Shop", values["DATABASENAME"]);
            Assert.Equal("tajne-heslo", values["PWD"]);

            // Deleting one section and saving leaves the other section in the file.
            loaded.DeleteSection("Shop.DatabaseLayer.ConnectionString.1");
            loaded.SaveConfig(file);
            ConfigManager reloaded = new ConfigManager();
            reloaded.LoadConfig(file);
            Assert.False(reloaded.SectionExists("Shop.DatabaseLayer.ConnectionString.1"));
            Assert.True(reloaded.SectionExists("Shop.DatabaseLayer.ConnectionString.0"));
        }

        [Fact]
        public void MissingFileIsAnErrorUnlessOptional()
        {
            string file = configFile("missing.xml");
            // Without the flag, a missing file throws FileNotFoundException. With the flag, the
            // manager loads nothing and reads empty values.
            Assert.Throws<FileNotFoundException>(() => new ConfigManager().LoadConfig(file));
            ConfigManager optional = new ConfigManager(true);
            optional.LoadConfig(file);
            Assert.Equal(string.Empty, optional.ReadValue("Shop.Application", "DefaultCurrency"));
        }

        /// <summary>
        /// The shop's domain (the home page looks it up in the DNS) is the host of an address with a port; the shop's
        /// web services stay on that port.
        /// </summary>
        [Fact]
        public void DomainOfAnAddressWithAPortIsItsHostAndTheServicesKeepThePort()
        {
            ShopInfo shop = new ShopInfo(0, "http://127.0.0.1:8110", string.Empty, string.Empty, string.Empty, "user", "pwd");
            // The port is dropped from the domain. With Domain never set, the service URL still
            // keeps both host and port.
            Assert.Equal("127.0.0.1", ShopInfo.getDomain(shop.WWWServer));
            Assert.Equal("http://127.0.0.1:8110/inshop/webservices/DashBoardServices.asmx", shop.getWebServiceUrl("DashBoardServices.asmx"));
        }

        [Fact]
        public void ShopInfoBuildsServiceUrlsFromDomainAndWarehousesCompareByDatabase()
        {
            ShopInfo shop = new ShopInfo(0, "http://www.Obchod.cz/cz/", "ftp://ftp.obchod.cz/www", "ftpuser", "ftppwd", "user", "pwd");
            shop.Domain = ShopInfo.getDomain(shop.WWWServer);
            Assert.Equal("http://www.obchod.cz/inshop/webservices/exchange.asmx", shop.getWebServiceUrl("exchange.asmx"));
            // Turning on HTTPS switches getUrl to the https scheme.
            shop.HTTPSIsEnabled = true;
            Assert.Equal("https://www.obchod.cz/webmanager", shop.getUrl("/webmanager"));
            Assert.Equal("ftp://ftp.obchod.cz/www", shop.FullFtpPath);

            // Warehouses compare equal when the first argument matches and the third matches in
            // any case, whatever the last argument. A different first argument makes them unequal.
            Assert.True(new WarehouseInfo(1, "127.0.0.1", "Shop", "Obchod").Equals(new WarehouseInfo(1, "127.0.0.1", "SHOP", "Jiny nazev")));
            Assert.False(new WarehouseInfo(1, "127.0.0.1", "Shop", "Obchod").Equals(new WarehouseInfo(2, "127.0.0.1", "Shop", "Obchod")));
        }
    }
}

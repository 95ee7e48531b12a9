/*
 * Maps warehouse entries to and from the config manager. Reading walks sections
 * "Shop.DatabaseLayer.ConnectionString.i" for i from 0 to CSCount-1 and fills ConnectionInfo from
 * the matching "Shop.Connection.i" section when present. Saving a whole list renumbers entries by
 * list position, removes surplus connection string sections, rewrites CSCount and saves
 * config.xml. Saving one entry writes it back at its SectionID, so that value must match the
 * section it was read from.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.Designer.Modules;
using System.IO;

namespace Quaretix.InShop.Designer
{
    /// <summary>
    /// Holds the values of one "Shop.Connection.i" section; each defaults to an empty string, which
    /// stays when that section does not exist.
    /// </summary>
    public class ConnectionInfo
    {
        string _FtpUser = String.Empty;
        string _FtpAddress = String.Empty;
        string _FtpPassword = String.Empty;
        string _WWWAddress = String.Empty;
        /// <summary>
        /// Kept as the raw configured string; nothing here parses it to a bool.
        /// </summary>
        string _FtpIsEnabled = String.Empty;
        string _ServerUser = String.Empty;
        string _ServerPassword = String.Empty;

        public string FtpUser
        {
            get { return _FtpUser; }
            set { _FtpUser = value; }
        }

        public string FtpAddress
        {
            get { return _FtpAddress; }
            set { _FtpAddress = value; }
        }

        public string FtpPassword
        {
            get { return _FtpPassword; }
            set { _FtpPassword = value; }
        }

        public string WWWAddress
        {
            get { return _WWWAddress; }
            set { _WWWAddress = value; }
        }

        public string FtpIsEnabled
        {
            get { return _FtpIsEnabled; }
            set { _FtpIsEnabled = value; }
        }

        public string ServerUser
        {
            get { return _ServerUser; }
            set { _ServerUser = value; }
        }

        public string ServerPassword
        {
            get { return _ServerPassword; }
            set { _ServerPassword = value; }
        }
    }
    /// <summary>
    /// One warehouse entry as stored in the two config sections sharing index SectionID.
    /// </summary>
    public class FullWarehouseInfo
    {
        private string warehouseName = string.Empty;
        private string warehouseDescription = string.Empty;
        private string databaseName = string.Empty;
        private string dbServerName = string.Empty;
        private string serverLogin = string.Empty;
        private string serverPassword = string.Empty;
        private string userLogin = string.Empty;
        private string userPassword = string.Empty;
        private string personalDataKeyPassword = string.Empty;
        private string connectionString = string.Empty;
        private bool isNew = false;
        /// <summary>
        /// -1 marks an entry not read from configuration; ReadWareHouses sets it to the section
        /// index.
        /// </summary>
        private int sectionID = -1;
        private ConnectionInfo _ConnectionInfo = new ConnectionInfo();
        private object tag;

        public ConnectionInfo ConnectionInfo
        {
            get { return _ConnectionInfo; }
            set { _ConnectionInfo = value; }
        }

        public int SectionID
        {
            get { return sectionID; }
            set { sectionID = value; }
        }


        public string WarehouseName
        {
            get { return warehouseName; }
            set { warehouseName = value; }
        }

        public string WarehouseDescription
        {
            get { return warehouseDescription; }
            set { warehouseDescription = value; }
        }

        public string DatabaseName
        {
            get { return databaseName; }
            set { databaseName = value; }
        }

        public string DBServerName
        {
            get { return dbServerName; }
            set { dbServerName = value; }
        }

        public string ServerLogin
        {
            get { return serverLogin; }
            set { serverLogin = value; }
        }

        public string ServerPassword
        {
            get { return serverPassword; }
            set { serverPassword = value; }
        }

        public string UserLogin
        {
            get { return userLogin; }
            set { userLogin = value; }
        }

        public string UserPassword
        {
            get { return userPassword; }
            set { userPassword = value; }
        }

        public string PersonalDataKeyPassword
        {
            get { return personalDataKeyPassword; }
            set { personalDataKeyPassword = value; }
        }

        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        public string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        public bool IsNew
        {
            get { return isNew; }
            set { isNew = value; }
        }

        /// <summary>
        /// Compares the connection string, server name, database name, both login/password pairs
        /// and the personal data key password; name, description, SectionID, IsNew, Tag and
        /// ConnectionInfo are ignored, and the exact runtime types must match.
        /// </summary>
        public override bool Equals(object obj)
        {

            if (obj == null || obj.GetType() != this.GetType()) return false;

            return this.ConnectionString == ((FullWarehouseInfo)obj).ConnectionString &&
            this.UserPassword == ((FullWarehouseInfo)obj).UserPassword &&
            this.UserLogin == ((FullWarehouseInfo)obj).UserLogin &&
            this.ServerPassword == ((FullWarehouseInfo)obj).ServerPassword &&
            this.ServerLogin == ((FullWarehouseInfo)obj).ServerLogin &&
            this.DBServerName == ((FullWarehouseInfo)obj).DBServerName &&
            this.DatabaseName == ((FullWarehouseInfo)obj).DatabaseName &&
            this.PersonalDataKeyPassword == ((FullWarehouseInfo)obj).PersonalDataKeyPassword;



        }

        /// <summary>
        /// Rereads every section on each call, then returns the entry whose SectionID equals index,
        /// or null when index is outside 0 to CSCount-1.
        /// </summary>
        public static FullWarehouseInfo ReadWareHouse(int index, DesignerInfrastructure infrastructure)
        {
            List<FullWarehouseInfo> warehouses = new List<FullWarehouseInfo>();
            ReadWareHouses(warehouses, infrastructure);
            FullWarehouseInfo wi = warehouses.Find(item => item.SectionID == index);
            return wi;
        }

        public static void ReadWareHouses(List<FullWarehouseInfo> warehouses, DesignerInfrastructure infrastructure)
        {
            // The localized string returned for entry 29 replaces "%DEFAULT%" descriptions.
            ReadWareHouses(warehouses, infrastructure.ConfigManager, infrastructure.LanguageManager.GetString(29));
        }

        public static void ReadWareHouses(List<FullWarehouseInfo> warehouses, Quaretix.InShop.Misc.Configuration.ConfigManager ConfigManager, string defName)
        {
            // The caller's list is emptied first, so its previous contents are replaced, not
            // merged.
            warehouses.Clear();
            List<String> sections = new List<string>();
            int csCount = -1;
            // If CSCount is missing or not a number, TryParse leaves csCount at 0 and no entries
            // are read; CSCount "3" reads sections 0, 1 and 2.
            int.TryParse(ConfigManager.ReadValue("Shop.DatabaseLayer.Config", "CSCount"), out csCount);
            for (int i = 0; i <= csCount - 1; i++)
            {
                string section = string.Format("Shop.DatabaseLayer.ConnectionString.{0}", i);
                FullWarehouseInfo fi = new FullWarehouseInfo();
                fi.SectionID = i;
                fi.DatabaseName = ConfigManager.ReadValue(section, "DATABASENAME");
                fi.ServerLogin = ConfigManager.ReadValue(section, "UID");
                fi.ServerPassword = ConfigManager.ReadValue(section, "PWD");
                fi.DBServerName = ConfigManager.ReadValue(section, "SQLSERVER");
                fi.UserLogin = ConfigManager.ReadValue(section, "BusinessLayerUID");
                fi.UserPassword = ConfigManager.ReadValue(section, "BusinessLayerPWD");
                fi.WarehouseName = ConfigManager.ReadValue(section, "ShopName");
                fi.WarehouseDescription = ConfigManager.ReadValue(section, "Description");
                fi.ConnectionString = ConfigManager.ReadValue(section, "CS");
                fi.personalDataKeyPassword = ConfigManager.ReadValue(section, "PersonalDataKeyPassword");
                fi.IsNew = false;

                // Only an exact "%DEFAULT%" description is substituted.
                if (fi.WarehouseDescription == "%DEFAULT%")
                    fi.WarehouseDescription = defName;

                section = String.Format("Shop.Connection.{0}", i);
                // The connection section is optional; without it ConnectionInfo keeps its empty
                // defaults.
                if (ConfigManager.SectionExists(section))
                {
                    fi.ConnectionInfo.FtpAddress = ConfigManager.ReadValue(section, "FtpAddress");
                    fi.ConnectionInfo.FtpIsEnabled = ConfigManager.ReadValue(section, "FtpIsEnabled");
                    fi.ConnectionInfo.FtpPassword = ConfigManager.ReadValue(section, "FtpPassword");
                    fi.ConnectionInfo.FtpUser = ConfigManager.ReadValue(section, "FtpUser");
                    fi.ConnectionInfo.ServerPassword = ConfigManager.ReadValue(section, "ServerPassword");
                    fi.ConnectionInfo.ServerUser = ConfigManager.ReadValue(section, "ServerUser");
                    fi.ConnectionInfo.WWWAddress = ConfigManager.ReadValue(section, "WWWAddress");
                }

                warehouses.Add(fi);
            }
        }

        /// <summary>
        /// List positions become section numbers; the entries' SectionID values are neither used
        /// nor updated here.
        /// </summary>
        public static void SaveWarehouses(List<FullWarehouseInfo> warehouses, DesignerInfrastructure infrastructure)
        {
            int csCount = -1;
            int.TryParse(infrastructure.ConfigManager.ReadValue("Shop.DatabaseLayer.Config", "CSCount"), out csCount);
            // Counts down from the old last index to the new count; CSCount 5 with 3 entries
            // deletes sections 4 and 3, and a list at least as long deletes nothing. Only
            // ConnectionString sections are removed in this loop.
            for (int i = csCount - 1; i > warehouses.Count - 1; i--)
                infrastructure.ConfigManager.DeleteSection(string.Format("Shop.DatabaseLayer.ConnectionString.{0}", i));

            // CSCount must equal the number of written sections, since reading stops at CSCount-1.
            infrastructure.ConfigManager.WriteValue("Shop.DatabaseLayer.Config", "CSCount", warehouses.Count.ToString());
            for (int x = 0; x <= warehouses.Count - 1; x++)
            {
                FullWarehouseInfo wi = warehouses[x];
                WriteWarehouseToConfig(infrastructure, x, wi);
            }
            // The target is config.xml in the Config subfolder of DesignerPaths.Config.
            infrastructure.ConfigManager.SaveConfig(
                    Path.Combine(infrastructure.DesignerPaths.Config, "Config\\config.xml"));
        }

        /// <summary>
        /// Writes both sections for index x; the fourth WriteValue argument is true for the server,
        /// login, password, personal data key and most connection values, false for FtpIsEnabled
        /// and omitted for CS, DATABASENAME, Description and ShopName. UserLogin, UserPassword and
        /// PersonalDataKeyPassword are trimmed, so a null in any of them throws.
        /// </summary>
        private static void WriteWarehouseToConfig(DesignerInfrastructure infrastructure, int x, FullWarehouseInfo wi)
        {
            string warehouseSec = string.Format("Shop.DatabaseLayer.ConnectionString.{0}", x);
            infrastructure.ConfigManager.WriteValue(warehouseSec, "CS", wi.ConnectionString);
            infrastructure.ConfigManager.WriteValue(warehouseSec, "SQLSERVER", wi.DBServerName, true);
            infrastructure.ConfigManager.WriteValue(warehouseSec, "DATABASENAME", wi.DatabaseName);
            infrastructure.ConfigManager.WriteValue(warehouseSec, "UID", wi.ServerLogin, true);
            infrastructure.ConfigManager.WriteValue(warehouseSec, "PWD", wi.ServerPassword, true);
            infrastructure.ConfigManager.WriteValue(warehouseSec, "Description", wi.WarehouseDescription);
            infrastructure.ConfigManager.WriteValue(warehouseSec, "ShopName", wi.WarehouseName);
            infrastructure.ConfigManager.WriteValue(warehouseSec, "BusinessLayerUID", wi.UserLogin.Trim(), true);
            infrastructure.ConfigManager.WriteValue(warehouseSec, "BusinessLayerPWD", wi.UserPassword.Trim(), true);
            infrastructure.ConfigManager.WriteValue(warehouseSec, "PersonalDataKeyPassword", wi.PersonalDataKeyPassword.Trim(), true);

            string connSec = String.Format("Shop.Connection.{0}", x);
            infrastructure.ConfigManager.WriteValue(connSec, "FtpAddress", wi.ConnectionInfo.FtpAddress, true);
            infrastructure.ConfigManager.WriteValue(connSec, "FtpIsEnabled", wi.ConnectionInfo.FtpIsEnabled, false);
            infrastructure.ConfigManager.WriteValue(connSec, "FtpPassword", wi.ConnectionInfo.FtpPassword, true);
            infrastructure.ConfigManager.WriteValue(connSec, "FtpUser", wi.ConnectionInfo.FtpUser, true);
            infrastructure.ConfigManager.WriteValue(connSec, "ServerPassword", wi.ConnectionInfo.ServerPassword, true);
            infrastructure.ConfigManager.WriteValue(connSec, "ServerUser", wi.ConnectionInfo.ServerUser, true);
            infrastructure.ConfigManager.WriteValue(connSec, "WWWAddress", wi.ConnectionInfo.WWWAddress, true);
        }

        /// <summary>
        /// Rewrites one entry in place without touching CSCount or other sections; an entry left at
        /// SectionID -1 is written under section index -1.
        /// </summary>
        public static void SaveExistingWarehouse(DesignerInfrastructure infrastructure, FullWarehouseInfo wi)
        {
            WriteWarehouseToConfig(infrastructure, wi.SectionID, wi);

            infrastructure.ConfigManager.SaveConfig(
                Path.Combine(infrastructure.DesignerPaths.Config, "Config\\config.xml"));
        }
    }
}

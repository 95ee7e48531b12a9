/*
 * Holds one system check's settings as public fields and derives values from them. It reads the
 * type and assembly names from ClassName, builds a parameter table from Params merged with caller
 * parameters, and reads the start date of the check's last logged run from the database.
 */
using System;
using Quaretix.InShop.DatabaseLayer;
using System.Data.SqlClient;
using System.Data;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.ShopManager
{

    class SystemCheck
    {
        public int IDSystemCheck;
        public string CheckIdent;
        public string Action;
        public string ClassName;
        public bool Enabled;
        public DateTime Inserted;
        public DateTime ChangedOn;
        public string Description;
        public EnumSystemCheckFrequencyType FrequencyType;
        public int MinHours;
        public string Params;

        /// <summary>
        /// ClassName is split on commas and spaces, e.g. "My.Check, My.Lib" gives "My.Lib" here and
        /// "My.Check" from GetTypeName; with fewer than two parts both return an empty string.
        /// </summary>
        internal string GetAssembly()
        {
            string[] items = ClassName.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (items.Length > 1)
                return items[1];
            return string.Empty;
        }
        internal string GetTypeName()
        {
            string[] items = ClassName.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (items.Length > 1)
                return items[0];
            return string.Empty;
        }

        /// <summary>
        /// Params is read as '&amp;'-separated name/value pairs; pairs with an empty name or value
        /// are skipped and a later duplicate wins. Caller parameters then override, e.g. Params
        /// "a=1&amp;b=2" with {b:3} gives {a:1, b:3}.
        /// </summary>
        internal InShopModuleParametersTable GetParametersTable(InShopModuleParametersTable parameters)
        {
            InShopModuleParametersTable t = new InShopModuleParametersTable();
            if (!string.IsNullOrEmpty(Params))
            {
                string[] itmPars = Params.Split('&');
                foreach (string itmPar in itmPars)
                {
                    string[] nameValuePair = StaticFunctions.SplitNameValue(itmPar);
                    if (nameValuePair.Length == 2 && !string.IsNullOrEmpty(nameValuePair[0]) && !string.IsNullOrEmpty(nameValuePair[1]))
                    {
                        if (!t.ContainsKey(nameValuePair[0]))
                            t.Add(nameValuePair[0], nameValuePair[1]);
                        else
                            t[nameValuePair[0]] = nameValuePair[1];
                    }
                }
            }

            if (parameters != null && parameters.Count > 0)
            {
                foreach (string key in parameters.Keys)
                {
                    if (key == null) continue;
                    if (!t.ContainsKey(key))
                        t.Add(key, parameters[key]);
                    else
                        t[key] = parameters[key];
                }
            }
            return t;
        }

        internal DateTime GetLastRun(DBEngine dbEngine)
        {
            // The row with the highest intIDRow is taken as the latest run.
            string sql = "Select top 1 datStartDate from dbo.SystemCheckLog where intIDSystemCheck=@intIDSystemCheck order by intIDRow desc";
            using (SqlDataReader dr = dbEngine.ExecuteReader(CommandType.Text,sql,
                new SqlParameter("@intIDSystemCheck",IDSystemCheck)
                ))
            {
                if (dr.Read())
                {
                    if (!dr.IsDBNull(0)) return dr.GetDateTime(0);
                }
            }
            // Returned when the check has no log row or its start date is null.
            return DateTime.MinValue;
        }
    }
}

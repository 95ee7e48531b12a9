/*
 * Points an INIFile at data\out\report_customers.txt beneath a given directory, switching the
 * backslashes to the platform separator. It can save that file, and a static method deletes the
 * file under a given path.
 */
using System.IO;
using Quaretix.InShop.DataExchange;

namespace Quaretix.InShop.DataExchange
    {
    public class Report_Customers_Txt
        {
        INIFile ReportCustomersTxt;
        const string FileName = @"data\out\report_customers.txt";
        const string ZAZNAMY = "ZAZNAMY";
        public Report_Customers_Txt(string DesignerPath)
            {
            ReportCustomersTxt = new INIFile(Path.Combine(DesignerPath, FileName.Replace('\\', Path.DirectorySeparatorChar)));
            }
        public bool Save()
            {
            return ReportCustomersTxt.Save();
            }
        /// <summary>
        /// Static, so it needs no loaded instance. It does nothing when the file does not exist.
        /// </summary>
        public static void Delete(string ApplicationPath)
            {
            string Path1 = Path.Combine(ApplicationPath, FileName.Replace('\\', Path.DirectorySeparatorChar));
                if (File.Exists(Path1))
                    {
                    File.Delete(Path1);
                    }
            }
        
        }
    }

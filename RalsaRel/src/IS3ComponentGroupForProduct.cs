/*
 * Converts component-group rows using the semicolon-separated GPropValues.txt from the source data
 * directory. The constructor loads that file once into a list of header-to-value records and a
 * catalogue-number lookup. The converters then remap selection codes and flags, and resolve
 * component lists and default components against those caches. If the file is absent, both caches
 * stay empty, so component lists come back empty and every default component is ignored.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LumenWorks.Framework.IO.Csv;
using Quaretix.InShop.DatabaseLayer;
using System.IO;

namespace RalsaRel
{
    public class IS3ComponentGroupForProduct : CsvTransformObject
    {
        public IS3ComponentGroupForProduct(Conversions_Base conversion) : base(conversion)
        {
            buffer = new List<Dictionary<string, string>>();
            catalogueNumberMapper = new Dictionary<string, string>();
            string fileName = Path.Combine(Conversion.Context.SourceDataDir, "GPropValues.txt");
            if (File.Exists(fileName))
            {
                // The file has a header row, uses ';' as the delimiter and is decoded as
                // Windows-1250.
                using (CsvReader reader = new CsvReader(new StreamReader(fileName, Encoding.GetEncoding("windows-1250")), true, ';'))
                {
                    while (reader.ReadNextRecord())
                    {
                        Dictionary<string, string> item = new Dictionary<string, string>();
                        foreach (string field in reader.GetFieldHeaders())
                        {
                            item.Add(field, reader[field]);

                            // This check runs once per header field, but the ContainsKey guard
                            // keeps only the first record's ItemID-based identifier for each
                            // CatalogueNumber.
                            if (!catalogueNumberMapper.ContainsKey(reader["CatalogueNumber"]))
                                        catalogueNumberMapper.Add(reader["CatalogueNumber"], GetStoreIDES(reader["ItemID"]));
                        }
                        buffer.Add(item);
                    }
                }
            }
        }

        private List<Dictionary<string, string>> buffer;
        private Dictionary<string, string> catalogueNumberMapper;

        public string GetSelectionType(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;

            // Source codes 1 and 2 are swapped; null, blank or any other code becomes "0". For
            // example, " 1 " trims to "1" and returns "2".
            switch ((value as string ?? string.Empty).Trim())
            {
                case "1":
                    return "2";
                case "2":
                    return "1";
                default:
                    return "0";
            }
        }

        public string GetCountInputEnabled(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;
            bool b;
            // Null or unparsable text defaults to "True" rather than false.
            if (bool.TryParse(value as string, out b)) return b.ToString();
            else return bool.TrueString;
        }

        public string GetUIDComponentList(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;

            StringBuilder sb = new StringBuilder();
            foreach (Dictionary<string, string> dict in buffer)
            {
                // Every cached record whose Property_ID equals value contributes, in file order.
                // Rows with ItemID 5 and 7 give GetStoreIDES("5") + ";" + GetStoreIDES("7"), and
                // no match gives "".
                if (dict["Property_ID"] == value as string)
                {
                    if (sb.Length > 0) sb.Append(";");
                    sb.Append(GetStoreIDES(dict["ItemID"]));
                }
            }
            return sb.ToString();
        }

        public string GetUIDDefaultComponent(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;

            // An unknown catalogue number sets ignored and returns an empty string.
            if (!catalogueNumberMapper.ContainsKey((string)value))
            {
                ignored = true;
                return string.Empty;
            }
            else return catalogueNumberMapper[(string)value];
        }
    }
}

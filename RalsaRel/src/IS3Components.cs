/*
 * Writes a semicolon-separated component price file in Windows-1250 by joining two source files.
 * Groups.txt first builds a map from property ID to its group IDs, plus a discount code for each
 * property/group pair. Each GPropValues.txt row then emits one line per group of its property, and
 * repeated article/group pairs are written only once. If Groups.txt is missing, the method returns
 * before creating the target file.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using LumenWorks.Framework.IO.Csv;

namespace RalsaRel
{
    public class IS3Components : CsvTransformObject
    {
        public IS3Components(Conversions_Base conversion) : base(conversion)
        {
        }

        public void GenerateFile(string targetFile)
        {
            Dictionary<string, List<string>> groups = new Dictionary<string, List<string>>();
            Dictionary<string, string> discounts = new Dictionary<string, string>();

            Encoding encoding = Encoding.GetEncoding("windows-1250");
            string groupFileName = Path.Combine(Conversion.Context.SourceDataDir, "Groups.txt");
            if (!File.Exists(groupFileName)) return;

            using (CsvReader grpReader = new CsvReader(new System.IO.StreamReader(groupFileName, encoding), true, ';'))
            {
                while (grpReader.ReadNextRecord())
                {
                    string itemID = grpReader["Property_ID"];
                    string groupId = grpReader["Group_ID"];
                    // A property can belong to several groups. Repeated group rows are appended
                    // again, but the duplicate check on output keeps the lines unique.
                    if (!groups.ContainsKey(itemID)) groups.Add(itemID, new List<string>());
                    groups[itemID].Add(groupId);

                    // Discount codes 1 and 2 are swapped, 3 is kept, and anything else becomes
                    // "0".
                    string discountProps = "0";
                    switch (grpReader["DiscountProps"])
                    {
                        case "1":
                            discountProps = "2";
                            break;
                        case "2":
                            discountProps = "1";
                            break;
                        case "3":
                            discountProps = "3";
                            break;
                    }
                    string key = string.Format("{0}-{1}", itemID, groupId);
                    // The first row for each property/group pair sets its discount code.
                    if (!discounts.ContainsKey(key)) discounts.Add(key, discountProps);
                }
            }

            // File.Create overwrites an existing target, and WriteThrough asks the system to write
            // through its cache.
            using (FileStream targetFileStream = File.Create(targetFile, 512, FileOptions.WriteThrough))
            using (StreamWriter targetStream = new StreamWriter(targetFileStream, encoding))
            {
                targetStream.WriteLine("ItemID;GroupID;Price;PriceWithVat;PriceByPriceList;DiscountProps");

                using (CsvReader propReader = new CsvReader(new System.IO.StreamReader(Path.Combine(Conversion.Context.SourceDataDir, "GPropValues.txt"), encoding), true, ';'))
                {
                    Dictionary<string, string> duplicities = new Dictionary<string, string>();
                    while (propReader.ReadNextRecord())
                    {
                        string itemId = propReader["Property_ID"];
                        // A PriceByPriceList of "1" becomes "0"; every other value becomes "1".
                        string zi3Discount = propReader["PriceByPriceList"] == "1" ? "0" : "1";
                        string articleIDES = GetStoreIDES(propReader["ItemID"]);
                        // Price rows whose property has no group in Groups.txt produce no output.
                        if (groups.ContainsKey(itemId))
                        {
                            // Each group listed here came from the same Groups.txt rows that
                            // filled discounts, so the discount lookup by property and group
                            // always finds a key. Example: group row P1/G1 with DiscountProps 1,
                            // plus price row P1 with ItemID 10, Price 5, PriceWithVat 6 and
                            // PriceByPriceList 1, gives
                            // GetStoreIDES("10");GetStoreIDES("G1");5;6;0;2.
                            foreach (string group in groups[itemId])
                            {
                                // The key uses the converted article ID, so several price rows for
                                // the same article and group write only the first one.
                                string key = string.Format("{0}-{1}", articleIDES, group);

                                if (duplicities.ContainsKey(key))
                                {
                                    continue;
                                }
                                else duplicities.Add(key, null);
                                // ItemID;GroupID;Price;PriceWithVat;PriceByPriceList;DiscountProps
                                // 1;GRP_0_1;-3254;-3254;0;0
                                targetStream.WriteLine(string.Format("{0};{1};{2};{3};{4};{5}", articleIDES, GetStoreIDES(group), propReader["Price"], propReader["PriceWithVat"], zi3Discount, discounts[string.Format("{0}-{1}", itemId, group)]));
                            }
                        }
                    }
                }
            }
        }
    }
}

/*
 * Collects each item's relation names, then reads a semicolon-separated CSV of definitions in code
 * page 1250 and writes one row per item and relation to a new CSV. A definition row with a
 * matching ItemID is written at once. A row with ItemID "0" is a default that fills every buffered
 * item still waiting for that DefName. Relations still left after the read are written from those
 * defaults. AddRelation must run before GenerateCsv, which nulls the buffer, so each instance
 * serves one generation.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Text;
using LumenWorks.Framework.IO.Csv;

namespace RalsaRel
{
    public class SelectablePropsFromStoreGenerator
    {
        /// <summary>
        /// Maps ItemID to its DefNames, each holding a default definition or null until an ItemID
        /// "0" row supplies one.
        /// </summary>
        private Dictionary<string, Dictionary<string,string>> buffer = new Dictionary<string, Dictionary<string,string>>();

        public void AddRelation(string itemId, string relationString)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            // Dictionary.Add throws on a repeated DefName here or a repeated itemId below.
            foreach (string relation in relationString.Split(new string[] { "&#0059" }, StringSplitOptions.RemoveEmptyEntries))
            {
                string defName = relation.Replace("{modified}", "");
                dict.Add(defName, null);
            }
            buffer.Add(itemId, dict);
        }

        public void GenerateCsv(string targetFile, string fileWithDefinations)
        {
            // A missing definitions file leaves the target file uncreated and the buffer intact.
            if (!File.Exists(fileWithDefinations))
                return;
            Encoding cp1250 = Encoding.GetEncoding(1250);
            using (FileStream fs = File.Create(targetFile, 512, FileOptions.WriteThrough))
            using (StreamWriter writer = new StreamWriter(fs, cp1250))
            {
                writer.WriteLine("ItemID;DefName;Identifier;ViewType;Required;DefaultOn;ComboValues;SelectedValue");
                using (StreamReader textReader = new StreamReader(fileWithDefinations, cp1250))
                using (CsvReader csv = new CsvReader(textReader, true, ';', '"', QuoteHandlingMethod.Relaxed, '\\', '#', true))
                {
                    csv.SupportsMultiline = false;
                    while (csv.ReadNextRecord())
                    {
                        string defName = csv["DefName"].ToString().Trim();
                        string itemID = csv["ItemID"].ToString().Trim();
                        string definition = csv["Definition"].ToString().Trim();
                        // A default only fills relations still buffered, so it is ignored for
                        // items already completed by their own rows.
                        if (itemID == "0")
                        {
                            foreach (KeyValuePair<string, Dictionary<string, string>> mPair in buffer)
                            {
                                if (mPair.Value.ContainsKey(defName))
                                    mPair.Value[defName] = definition;
                            }
                        }
                        else
                        {
                            if (buffer.ContainsKey(itemID))
                            {
                                WriteData(writer, itemID, defName, definition);
                                // Removing the served DefName keeps it out of the final pass, and
                                // an emptied item is dropped entirely.
                                buffer[itemID].Remove(defName);
                                if (buffer[itemID].Count == 0)
                                    buffer.Remove(itemID);
                            }
                        }
                    }
                }
                // Leftover relations take their stored default, which may still be null.
                foreach (KeyValuePair<string, Dictionary<string, string>> mPair in buffer)
                {
                    foreach (KeyValuePair<string, string> pair in mPair.Value)
                    {
                        WriteData(writer, mPair.Key, pair.Key, pair.Value);
                    }
                }
            }
            buffer = null;
        }

        private void WriteData(StreamWriter writer, string itemID, string defName, string definition)
        {
            //write new line
            if (String.IsNullOrEmpty(definition)) return; //vynecháme prázdný řádek
            IS3PropertyDefinition def = new IS3PropertyDefinition(definition);
            writer.WriteLine(String.Format("{0};{1};{2};{3};{4};{5};{6};{7}", itemID, defName, def.Identifier, def.ViewType, def.Required, def.DefaultOn, def.ComboValues, def.SelectedValue));
        }
    }
}

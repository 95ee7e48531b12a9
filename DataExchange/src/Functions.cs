/*
 * Inspects the header row of a semicolon-separated text table: one method reports whether a
 * DeleteRecord column exists, the other whether a named column exists.
 */
namespace Quaretix.InShop.DataExchange
{
    using System;
    using System.IO;

    using LumenWorks.Framework.IO.Csv;

    internal static class Functions
    {
        /// <summary>
        /// Returns three states: true when a header matches DeleteRecord ignoring case, false when
        /// none does, and null when the file cannot be opened or read, so callers can tell a
        /// missing column from an unreadable file.
        /// </summary>
        public static bool? getIsDeleteRecord(string textTable)
        {
            try
            {
                using (StreamReader sr = new StreamReader(textTable))
                {
                    using (CsvReader rdr = new CsvReader(sr, true, ';', '\"', QuoteHandlingMethod.ValueTrimmingActive, '\\', '#', true))
                    {
                        string[] clsCSV = rdr.GetFieldHeaders();
                        foreach (string item in clsCSV)
                        {
                            if (string.Compare(item, "DeleteRecord", true) == 0)
                                return true;
                        }
                        return false;
                    }
                }
            }
            catch
            {
                return null;
            }
        }

        public static bool getIsField(string textTable, string Field)
        {
            StreamReader sr;
            CsvReader rdr;
            object val;
            // Unlike getIsDeleteRecord, a failure opening the file or building the reader happens
            // outside the try and reaches the caller.
            sr = new StreamReader(textTable);
            // hasHeaders is true here, so named lookup through rdr[Field] throws only when the column
            // is missing. The method then returns false.
            rdr = new CsvReader(sr, true, ';');
            try
            {
                rdr.MoveTo(0);
                try
                {
                    val = rdr[Field];
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            finally
            {
                sr.Close();
            }
        }
    }
}

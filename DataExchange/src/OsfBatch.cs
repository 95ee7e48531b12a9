/*
 * Loads a batch script of OsfCommand lines into the list and, while loading, works out what the
 * batch does. Flags for catalogue, order and customer upload or download are set from the URL of
 * Http commands and from the file lists of FTP commands. Order date limits and the all-customers
 * choice are read from the query strings of the matching URLs. The first parameter of each
 * FtpBatchUpload command is kept as a picture list candidate, so GetPictureFile returns null until
 * loadFromFile has read a file.
 */
namespace Quaretix.InShop.DataExchange
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// Items are OsfCommand objects; the list is never cleared, so a second loadFromFile call
    /// appends to the commands from the first.
    /// </summary>
    public class OsfBatch : ArrayList
    {
        public bool IsCatalogUpload = false;
        public bool IsCatalogDownload = false;
        public bool IsOrdersDownload = false;
        public bool IsOrdersUpload = false;

        public bool IsCustomersDownload = false;
        public bool IsCustomersUpload = false;

        /// <summary>
        /// Set only in the exportstore.osf case; a normal load leaves it as it was.
        /// </summary>
        public bool ServerToLocal_Disabled = false;

        private bool fLoaded = false;
        private string _PictureFile;
        /// <summary>
        /// Replaced by a new list on each load that reads a file; null until then.
        /// </summary>
        private List<string> PictureFileCandidates;

        /// <summary>
        /// Stay null when the URL has no such parameter or its value does not parse as a date.
        /// </summary>
        public DateTime? OrderDownloadFromDate;
        public DateTime? OrderDownloadToDate;
        public bool DownloadAllCustomers;

        public bool loadFromFile(String fileName)
        {
            // A file named exportstore.osf is not read at all: it only sets the catalogue download
            // flags and returns true, while the list stays empty and Loaded stays false.
            switch (Path.GetFileName(fileName).ToLower())
            {
                case "exportstore.osf":
                    IsCatalogDownload = true;
                    ServerToLocal_Disabled = true;
                    return true;
                default:
                    try
                    {
                        StreamReader sr = new StreamReader(fileName);
                        PictureFileCandidates = new List<string>();
                        while (!sr.EndOfStream)
                        {
                            string line = sr.ReadLine();
                            // Blank lines are skipped, and a line that fromString rejects is
                            // dropped without error.
                            if (!string.IsNullOrEmpty(line))
                            {
                                OsfCommand cmd = new OsfCommand();
                                if (cmd.fromString(line))
                                {
                                    this.Add(cmd);
                                    if (cmd.cmdType == EnumOsfCommand.Http)
                                    {
                                        // The URL tests are independent, so a URL containing more
                                        // than one of these paths sets more than one flag.
                                        if (cmd.StrParams[0].ToLower().Contains("update_store.asp"))
                                        {
                                            IsCatalogUpload = true;
                                        }
                                        if (cmd.StrParams[0].ToLower().Contains("export_store.asp"))
                                        {
                                            IsCatalogDownload = true;
                                        }
                                        if (cmd.StrParams[0].ToLower().Contains("orders/select.asp"))
                                        {
                                            IsOrdersDownload = true;
                                            // The whole URL is lowercased, so only lowercase
                                            // parameter names match, and ipos + 5 skips the five
                                            // characters of ".asp?". Example:
                                            // ".../orders/select.asp?datumod=X&datumdo=Y" splits
                                            // into "datumod=X" and "datumdo=Y".
                                            string url = cmd.StrParams[0].ToLower();
                                            int ipos = url.IndexOf(".asp?");
                                            if (ipos >= 0)
                                            {
                                                // With user overrides off, dates parse in the fixed
                                                // day-first cs-CZ format whatever the machine's
                                                // regional settings are, and AssumeLocal treats them
                                                // as local time.
                                                CultureInfo ci = new CultureInfo("cs-CZ", useUserOverride: false);
                                                string orderByUrl = url.Substring(ipos + 5);
                                                string[] paramsPairs = orderByUrl.Split(new Char[] { '&' });
                                                foreach (string param in paramsPairs)
                                                {
                                                    string name, value;
                                                    if (ParseQueryParam(param, out name, out value))
                                                    {
                                                        switch (name)
                                                        {
                                                            case "datumod":
                                                                DateTime dto;
                                                                if (DateTime.TryParse(value, ci, DateTimeStyles.AssumeLocal, out dto))
                                                                {
                                                                    OrderDownloadFromDate = dto;
                                                                }
                                                                break;
                                                            case "datumdo":
                                                                DateTime dfrom;
                                                                if (DateTime.TryParse(value, ci, DateTimeStyles.AssumeLocal, out dfrom))
                                                                {
                                                                    OrderDownloadToDate = dfrom;
                                                                }
                                                                break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        if (cmd.StrParams[0].ToLower().Contains("customers/select.asp"))
                                        {
                                            IsCustomersDownload = true;
                                            string url = cmd.StrParams[0].ToLower();
                                            int ipos = url.IndexOf(".asp?");
                                            if (ipos >= 0)
                                            {
                                                string orderByUrl = url.Substring(ipos + 5);
                                                string[] paramsPairs = orderByUrl.Split(new Char[] { '&' });
                                                foreach (string param in paramsPairs)
                                                {
                                                    string name, value;
                                                    if (ParseQueryParam(param, out name, out value))
                                                    {
                                                        switch (name)
                                                        {
                                                            case "all":
                                                                // Only the listed tokens change
                                                                // DownloadAllCustomers; any other value leaves the
                                                                // previous setting, and a later "all" pair overrides
                                                                // an earlier one.
                                                                if (value == "1" || value == "true" || value == "ano") DownloadAllCustomers = true;
                                                                if (value == "0" || value == "false" || value == "ne") DownloadAllCustomers = false;
                                                                break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        if (cmd.StrParams[0].ToLower().Contains("orders/update.asp"))
                                        {
                                            IsOrdersUpload = true;
                                        }
                                    }
                                    if (cmd.cmdType == EnumOsfCommand.FtpUpload)
                                    {
                                        // "report_customers.txt" contains "customers.txt", so it
                                        // is tested separately; a list naming both files does not
                                        // set the flag.
                                        string FileList = cmd.StrParams[0].ToLower();
                                        if (FileList.Contains("customers.txt") && !FileList.Contains("report_customers.txt")) IsCustomersUpload = true;
                                    }
                                    if (cmd.cmdType == EnumOsfCommand.FtpDownload)
                                    {
                                        // For downloads the file list is the second string
                                        // parameter, not the first as for uploads.
                                        string FileList = cmd.StrParams[1].ToLower();
                                        if (FileList.Contains("customers.txt") && !FileList.Contains("report_customers.txt")) IsCustomersDownload = true;
                                    }
                                    if (cmd.cmdType == EnumOsfCommand.FtpBatchUpload)
                                    {
                                        // Candidates keep their file order, and GetPictureFile
                                        // returns the first one that qualifies.
                                        PictureFileCandidates.Add(cmd.StrParams[0]);
                                    }
                                }
                            }
                        }
                        sr.Close();
                        // Loaded is true only when at least one line parsed into a command.
                        fLoaded = Count > 0;
                        return fLoaded;
                    }
                    catch
                    {
                        // On an error, commands and flags gathered before it remain, and fLoaded
                        // keeps its earlier value.
                        return false;
                    }
            }
        }

        public bool Loaded
        {
            get
            {
                return fLoaded;
            }
        }

        /// <summary>
        /// Relative candidates are resolved against RootDir and tested with
        /// MyFunctions.IsPictureFile; the result is null when none qualifies.
        /// </summary>
        public string GetPictureFile(string RootDir)
        {
            if (PictureFileCandidates == null) return null;
            string fileValid;
            string ret = null;
            foreach (string file in PictureFileCandidates)
            {
                fileValid = MyFunctions.GetAbsolutePath(file, RootDir);
                if (MyFunctions.IsPictureFile(fileValid))
                {
                    ret = fileValid;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Splits one name=value pair at its first '=', with no URL decoding. Examples: "a=b=c"
        /// gives "a" and "b=c"; "flag" gives "flag" and an empty value and returns true; "=x" gives
        /// an empty name and "x" but returns false, as does an empty string.
        /// </summary>
        public static bool ParseQueryParam(string Param, out string Name, out string Value)
        {
            if (string.IsNullOrEmpty(Param))
            {
                Name = string.Empty;
                Value = string.Empty;
                return false;
            }
            int pos = Param.IndexOf("=");
            if (pos == 0)
            {
                Name = string.Empty;
                Value = Param.Remove(0, 1);
                return false;
            }
            else if (pos < 0)
            {
                Name = Param;
                Value = string.Empty;
            }
            else
            {
                Name = Param.Substring(0, pos);
                Value = Param.Remove(0, pos + 1);
            }
            return true;
        }
    }
}

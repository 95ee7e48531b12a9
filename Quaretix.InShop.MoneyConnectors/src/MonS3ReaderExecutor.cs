/*
 * Lists the agendas of a Money S3 data folder by starting a helper executable and reading the JSON
 * result it leaves on disk. The constructor chooses the reader library, preferring the 64-bit one,
 * and checks the data folder. A failure in either step throws, so a constructed instance holds
 * both paths. GetAgends then starts the helper whose bitness matches the chosen library, passing
 * arguments built by CreateArgs and QuoteArgument. It turns the helper's exit code into an
 * exception or, on 0, parses AgendaInfo.txt into the Agends list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Quaretix.InShop.Utils.JSON;

namespace Quaretix.InShop.MoneyConnectors
{
    public class MonS3ReaderExecutor
    {
        /// <summary>
        /// Backing field of ErrorMessage; the constructor sets it to an empty list and nothing in
        /// this class adds to it.
        /// </summary>
        private List<string> _ErrorMessage;
        /// <summary>
        /// Backing field of Agends; it starts empty and is replaced by each successful GetAgends
        /// call.
        /// </summary>
        private List<MoneySetuper.MoneyAgenda> _result;
        /// <summary>
        /// The constructor always overwrites this default with the path found by GetDllFilePath, or
        /// throws.
        /// </summary>
        private string DLLFile = @"C:\Program Files (x86)\Common Files\Solitea\MonS3Reader_32.dll";
        /// <summary>
        /// Replaced by the constructor's pDataPath when it passes CheckDataPath; otherwise it is
        /// set to "" just before the constructor throws.
        /// </summary>
        private string DataFolder = @"c:\Users\Public\Documents\Solitea\Money S3\Data";
        /// <summary>
        /// The agenda listing is done by an external executable, and the bitness chosen by
        /// GetDllFilePath decides which one is started.
        /// </summary>
        private string AppName = "ZIM";
        /// <summary>
        /// GetAgends sets this on every call; while it is "", CreateArgs leaves out the -log
        /// switch.
        /// </summary>
        private string LogFileId = "";
        /// <summary>
        /// Stays true unless GetDllFilePath fails to find the 64-bit library. The constructor must
        /// therefore run GetDllFilePath before GetAgends reads this flag to pick the executable.
        /// </summary>
        private bool _bIs64BitApp = true;

        /// <summary>
        /// The library check runs before the data check, so a missing library is reported even when
        /// the data path is also wrong.
        /// </summary>
        public MonS3ReaderExecutor(string pPassword, string pDllPath, string pDataPath)
        {
            Agends = new List<MoneySetuper.MoneyAgenda>();
            ErrorMessage = new List<string>();
            DLLFile = GetDllFilePath(pDllPath);
            if (DLLFile == "")
            {
                throw new Exception(string.Format("Knihovna MonS3Reader_xx.dll NEBYLA na zadané cestě {0} nalezena!", pDllPath));
            }

            if (CheckDataPath(pDataPath))
            {
                DataFolder = pDataPath;
            }
            else
            {
                DataFolder = "";
                throw new Exception(string.Format("Složka {0} neobsahuje data programu Money S3!", pDataPath));
            }
        }

        public List<string> ErrorMessage
        {
            get
            {
                return _ErrorMessage;
            }
            set
            {
                _ErrorMessage = value;
            }
        }

        public List<MoneySetuper.MoneyAgenda> Agends
        {
            get
            {
                return _result;
            }
            set
            {
                _result = value;
            }
        }

        public bool Is64BitApp
        {
            get
            {
                return _bIs64BitApp;
            }
            private set
            {
                _bIs64BitApp = value;
            }
        }

        /// <summary>
        /// Switches are emitted in the fixed order -dll, -df, -log, -p, -a. For example, library
        /// C:\x\a.dll, data D:\Data, no password, no log id and AppName ZIM give -dll "C:\x\a.dll"
        /// -df "D:\Data" -a ZIM.
        /// </summary>
        private static string CreateArgs(string DllFile, string DataPath, string PassWord, string AppName, string LogFileId)
        {
            string Result = "";

            if (DllFile == "")
                throw new Exception("Neznámá cesta ke souboru MonS3Reader_32.Dll");
            else
                Result += "-dll " + QuoteArgument(DllFile);

            if (DataPath == "")
                throw new Exception("Neznámá cesta k datům Money S3");
            else
                Result += " -df " + QuoteArgument(DataPath);

            // LogFileId and AppName are passed without QuoteArgument.
            if (LogFileId != "")
                Result += " -log " + LogFileId;

            if (PassWord != "")
                Result += " -p " + QuoteArgument(PassWord);

            if (AppName != "")
                Result += " -a " + AppName;

            return Result;
        }

        /// <summary>
        /// A null value is treated like an empty string and becomes "". Backslashes are only
        /// counted until a non-backslash character shows how many must be written. For example, a"b
        /// becomes "a\"b", because one backslash is added before the quote.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            StringBuilder quoted = new StringBuilder("\"");
            int backslashes = 0;

            // Windows command-line quoting: backslashes are doubled only before a quote or the
            // closing quote, and an inner quote is escaped. For example, C:\dir\ becomes
            // "C:\dir\\".
            foreach (char ch in value ?? "")
            {
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }

                if (ch == '"')
                    quoted.Append('\\', backslashes * 2 + 1);
                else
                    quoted.Append('\\', backslashes);

                quoted.Append(ch);
                backslashes = 0;
            }

            // Trailing backslashes are doubled so the closing quote is not read as escaped.
            quoted.Append('\\', backslashes * 2);
            quoted.Append('"');
            return quoted.ToString();
        }

        /// <summary>
        /// pPassword goes to the helper as -p. Every exit code other than 0 ends in an exception,
        /// so a returned list always comes from a parsed AgendaInfo.txt.
        /// </summary>
        public List<MoneySetuper.MoneyAgenda> GetAgends(string pPassword)
        {
            List<MoneySetuper.MoneyAgenda> Result = new List<MoneySetuper.MoneyAgenda>();

            try
            {
                // The result is read from this fixed file under Common Documents, not from the
                // process output.
                string WorkFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), "InShop4");
                string OutPutFile = System.IO.Path.Combine(WorkFolder, "AgendaInfo.txt");
                // Both helper executables are looked up next to the assembly that contains this
                // class.
                string BasePath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                // LogFileId is the current time to the minute, so runs in the same minute share
                // the same log id.
                LogFileId = DateTime.Now.ToString("yyyyMMddHHmm");

                Process proc = new Process();
                proc.StartInfo.FileName = System.IO.Path.Combine(BasePath, Is64BitApp ? "MonS3ReaderExecutor64.exe" : "MonS3ReaderExecutor.exe");
                proc.StartInfo.CreateNoWindow = true;
                proc.StartInfo.Arguments = CreateArgs(DLLFile, DataFolder, pPassword, AppName, LogFileId);
                proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                // CreateNoWindow is honored only when UseShellExecute is false, and FileName is
                // then started directly instead of through the shell.
                proc.StartInfo.UseShellExecute = false;
                proc.Start();

                // Waits up to one minute, then polls without sleeping. After a further minute the
                // loop gives up.
                proc.WaitForExit((int)TimeSpan.FromMinutes(1).TotalMilliseconds);

                DateTime InitialDate = DateTime.Now;
                while (!proc.HasExited)
                {
                    if ((DateTime.Now - InitialDate).TotalMinutes > 1)
                    {
                        throw new Exception("Timeout reached, too long!");
                    }
                }

                // Exit code 0 requires AgendaInfo.txt in the InShop4 folder under Common
                // Documents. Every other known code is turned into its own error message.
                switch (proc.ExitCode)
                {
                    case 0:
                        if (!System.IO.File.Exists(OutPutFile))
                        {
                            throw new Exception("File not found!");
                        }
                        else
                        {
                            Console.WriteLine("Vysledek v souboru: " + OutPutFile);

                            if (System.IO.File.Exists(OutPutFile))
                            {
                                string fileText = System.IO.File.ReadAllText(OutPutFile);

                                JSONObject jres = JSONParser.Parse(fileText);

                                // The agendas are read from the "Agends" array of the top-level
                                // JSON object.
                                var jAgends = jres.GetJSONObjectsArray("Agends");

                                // The parsed list is returned and is also stored in Agends.
                                Result = Agends = MoneySetuper.MoneyAgenda.JSONObjectsToMoneyAgendaList(jAgends);
                            }
                        }
                        break;

                    case 2:
                        throw new Exception("Chyba na strane MonS3Reader_xx.dll.");

                    case 4:
                        throw new Exception("Spatny parametr nebo neuplna nebo spatna hodnota parametru.");

                    case 5:
                        throw new Exception("Špatné heslo do Money S3.");

                    case 10:
                        throw new Exception("Ziskani agend selhalo.");

                    case 11:
                        throw new Exception("Ziskani informaci ke zvolene agende selhalo.");

                    case 12:
                        throw new Exception("Inicializace Readeru selhala.");

                    default:
                        throw new Exception("Neznama chyba.");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Result;
        }

        /// <summary>
        /// pDllFolder is a folder, and the library file names are appended to it. This method is
        /// the only caller of the private Is64BitApp setter, so the bitness is fixed once
        /// construction ends.
        /// </summary>
        private string GetDllFilePath(string pDllFolder)
        {
            string DllPath = System.IO.Path.Combine(pDllFolder, "MonS3Reader_64.dll");

            // The 64-bit library is tried first, and finding it keeps Is64BitApp true. Otherwise
            // the 32-bit one is used. If neither exists, the result is "" and the constructor
            // throws.
            if (!System.IO.File.Exists(DllPath))
            {
                Is64BitApp = false;
                DllPath = System.IO.Path.Combine(pDllFolder, "MonS3Reader_32.dll");
                if (!System.IO.File.Exists(DllPath))
                {
                    return "";
                }
            }
            return DllPath;
        }

        /// <summary>
        /// Only the direct subfolders of pDataPath are inspected, not deeper levels. Because the
        /// test uses full paths, a data path such as C:\Agenda\Data makes every one of its
        /// subfolders a candidate.
        /// </summary>
        private bool CheckDataPath(string pDataPath)
        {
            bool isDataPath = false;
            DirectoryInfo dirInfo = new DirectoryInfo(pDataPath);

            List<string> dirs = dirInfo.GetDirectories().Select(x => x.FullName).ToList();
            foreach (var dir in dirs)
            {
                // A folder counts as Money data if any subfolder whose full path contains "Agenda"
                // or "AGENDA" holds an AGENDA.DAT file, matched case-insensitively. A missing
                // folder makes GetDirectories throw.
                if (dir.Contains("Agenda") || dir.Contains("AGENDA"))
                {
                    DirectoryInfo Info2 = new DirectoryInfo(dir);
                    List<string> filesInFolder = Info2.GetFiles().Select(x => x.Name).ToList();
                    foreach (var file in filesInFolder)
                    {
                        // Later files do not stop the loop; a single AGENDA.DAT in any candidate
                        // subfolder is enough, and the flag is never reset to false.
                        if (file.ToUpper() == "AGENDA.DAT")
                        {
                            isDataPath = true;
                        }
                    }
                }
            }

            return isDataPath;
        }
    }
}

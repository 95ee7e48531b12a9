/*
 * Finds the folder of an installed inshop.exe. The program path registered for
 * inshop.SchemaLibrary is tried first and returned at once when that folder holds inshop.exe.
 * Otherwise a list of root folders is built, the immediate subfolders of each root are tested for
 * inshop.exe, and among the hits the folder whose inshop.exe was written most recently is chosen.
 * An empty string means nothing was found.
 */
namespace Quaretix.InShop.DataExchange
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Microsoft.Win32;

    public static class DesignerPathResolver
    {
        public static string GetDesignerPath()
        {
            List<string> searchPaths = new List<string>();
            if (GetInshopDirFromInstallSchema(out string installPath))
            {
                if (IsInshopFolder(installPath)) return installPath;

                // A registry folder without inshop.exe is still searched as a root, ahead of the
                // standard folders.
                AddUniquePath(installPath, searchPaths);
            }

            string programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            string commonProgramFiles = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);

            // These literal paths keep the non-x86 Program Files folder in the search when a
            // 32-bit process on 64-bit Windows gets the x86 folder from
            // SpecialFolder.ProgramFiles.
            AddUniquePath(@"C:\Program Files", searchPaths);
            AddUniquePath(@"C:\Program Files\Quaretix", searchPaths);
            AddUniquePath(programFiles, searchPaths);
            AddUniquePath(Path.Combine(programFiles, "Quaretix"), searchPaths);
            AddUniquePath(Path.Combine(programFiles, "asdfg"), searchPaths);

            AddUniquePath(commonProgramFiles, searchPaths);
            AddUniquePath(Path.Combine(commonProgramFiles, "Quaretix"), searchPaths);

            return SelectInshopDir(SearchPossibleInshopFoldersInFolders(searchPaths.ToArray()));
        }

        /// <summary>
        /// Normalises the path with GetFullPath before adding it. An empty path (a special folder
        /// the system does not have, as under Mono) is not added, since GetFullPath throws on it.
        /// </summary>
        private static void AddUniquePath(string PathToAdd, List<string> PathList)
        {
            if (string.IsNullOrEmpty(PathToAdd)) return;
            string fullPath = Path.GetFullPath(PathToAdd);
            if (!PathList.Contains(PathToAdd)) PathList.Add(fullPath);
        }

        /// <summary>
        /// Only one level deep is searched, and a root or subfolder that cannot be listed or tested
        /// is skipped silently, so one inaccessible folder does not stop the search.
        /// </summary>
        private static string[] SearchPossibleInshopFoldersInFolders(string[] SearchPaths)
        {
            List<string> candidates = new List<string>();
            foreach (string scanPath in SearchPaths)
            {
                if (string.IsNullOrEmpty(scanPath)) continue;
                try
                {
                    foreach (string scanFolder in Directory.GetDirectories(scanPath))
                    {
                        try
                        {
                            // GetDirectories returns rooted paths here because each root was
                            // stored as a full path, so Combine yields scanFolder unchanged.
                            string candidate = Path.Combine(scanPath, scanFolder);
                            if (IsInshopFolder(candidate)) candidates.Add(candidate);
                        }
                        catch { }
                    }
                }
                catch { }
            }
            return candidates.ToArray();
        }

        private static string SelectInshopDir(string[] PossibleDirs)
        {
            if (PossibleDirs.Length == 0) return string.Empty;
            if (PossibleDirs.Length == 1) return PossibleDirs[0];

            string latestInshopDir = string.Empty;
            DateTime latestDateTime = DateTime.MinValue;
            foreach (string eachPath in PossibleDirs)
            {
                try
                {
                    FileInfo info = new FileInfo(Path.Combine(eachPath, "inshop.exe"));
                    // The strict comparison keeps the earlier candidate on a tie; a candidate
                    // whose file info throws is skipped.
                    if (info.LastWriteTimeUtc > latestDateTime)
                    {
                        latestInshopDir = eachPath;
                        latestDateTime = info.LastWriteTimeUtc;
                    }
                }
                catch { }
            }
            return latestInshopDir;
        }

        public static bool GetInshopDirFromInstallSchema(out string path)
        {
            bool result = false;
            path = string.Empty;
            try
            {
                RegistryKey reg = Registry.ClassesRoot.OpenSubKey(@"inshop.SchemaLibrary\shell\open\command", false);
                if (reg != null)
                {
                    // A missing default value, or one with no double quote, throws inside the try
                    // and gives false with an empty path. Example: the value "C:\App\inshop.exe"
                    // "%1" splits on quotes into an empty string, C:\App\inshop.exe, a space, %1
                    // and an empty string, so keys[1] is the program path and the case-sensitive
                    // Replace leaves C:\App.
                    string regValue = reg.GetValue("").ToString();
                    string[] keys = regValue.Split('\"');
                    path = keys[1].Replace("\\inshop.exe", "");
                    // True means only that the value parsed; GetDesignerPath checks the folder
                    // itself.
                    result = true;
                }
            }
            catch (Exception) { }

            return result;
        }

        /// <summary>
        /// Only an inshop.exe directly inside the folder counts; null, empty or any IO error gives
        /// false.
        /// </summary>
        public static bool IsInshopFolder(string Folder)
        {
            try
            {
                if (string.IsNullOrEmpty(Folder)) return false;
                if (File.Exists(Path.Combine(Folder, "inshop.exe"))) return true;

                return false;
            }
            catch
            {
                return false;
            }
        }
    }
}

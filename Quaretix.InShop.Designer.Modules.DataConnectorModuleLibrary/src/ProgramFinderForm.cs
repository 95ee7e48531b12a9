/*
 * Dialog that lists the paths where a given program file was found and returns the chosen one in
 * AppPath. The search runs in OnShown, after the form is visible. It always checks the program's
 * install folder under both Program Files folders and, when IsAutoFinderMode was set beforehand,
 * walks the top levels of every ready fixed drive. OK and Browse both go through Choose, which
 * ignores empty paths and closes the dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary
{
    /// <summary>
    /// Vyhledani programu ucetniho systemu: nejdrive ve vychozi instalaci (Program Files\&lt;vyrobce&gt;\&lt;program&gt;),
    /// v automatickem rezimu pak na vsech pevnych discich; nalezene cesty nabidne k vyberu, jinou lze vybrat rucne.
    /// </summary>
    public class ProgramFinderForm : Form
    {
        private readonly string ProgramName;
        private readonly string installFolder;
        private readonly ListBox lbPaths = new ListBox { Dock = DockStyle.Fill };

        /// <param name="programName">soubor programu (Pohoda.exe)</param>
        /// <param name="installFolder">adresar vychozi instalace v Program Files (STORMWARE\Pohoda)</param>
        public ProgramFinderForm(string programName, string installFolder)
        {
            ProgramName = programName;
            this.installFolder = installFolder;
            Text = "Vyhledání programu " + Path.GetFileNameWithoutExtension(programName);
            ClientSize = new Size(480, 220);
            StartPosition = FormStartPosition.CenterParent;
            // Right-to-left flow puts Cancel at the right edge, then OK, then Browse.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            Button cancel = new Button { Text = "Zrušit", DialogResult = DialogResult.Cancel };
            // OK has no DialogResult of its own; Choose sets it, so the form stays open while
            // nothing is selected.
            Button ok = new Button { Text = "OK" };
            Button browse = new Button { Text = "Procházet..." };
            ok.Click += (s, e) => Choose(lbPaths.SelectedItem as string);
            browse.Click += (s, e) =>
            {
                // The filter uses the file name as both description and pattern, so only files of
                // exactly that name are listed.
                using (OpenFileDialog dialog = new OpenFileDialog { Filter = ProgramName + "|" + ProgramName })
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        Choose(dialog.FileName);
            };
            buttons.Controls.AddRange(new Control[] { cancel, ok, browse });
            // The list is added before the button panel because docking is laid out from the
            // last-added control: the panel takes the bottom first and the list fills the rest.
            Controls.Add(lbPaths);
            Controls.Add(buttons);
            // Escape closes with Cancel and leaves AppPath unchanged.
            CancelButton = cancel;
        }

        /// <summary>
        /// Prohledat vsechny pevne disky.
        /// </summary>
        public bool IsAutoFinderMode { get; set; }

        /// <summary>
        /// Cesta k programu (na zacatku soucasna, po potvrzeni vybrana).
        /// </summary>
        public string AppPath { get; set; }

        private void Choose(string path)
        {
            if (string.IsNullOrEmpty(path))
                return;
            // AppPath is only written here, so it keeps the caller's value unless a path is
            // confirmed.
            AppPath = path;
            DialogResult = DialogResult.OK;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Cursor = Cursors.WaitCursor;
            try
            {
                // The search blocks the UI thread; the finally restores the cursor even if the
                // search throws.
                foreach (string path in FindPrograms(IsAutoFinderMode))
                    lbPaths.Items.Add(path);
                // Preselecting the first hit lets OK be pressed at once.
                if (lbPaths.Items.Count > 0)
                    lbPaths.SelectedIndex = 0;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private List<string> FindPrograms(bool allDrives)
        {
            List<string> found = new List<string>();
            // Both folders are tried because they differ for a 64-bit process; when they resolve
            // to the same folder, Contains keeps the path once. An empty folder path, returned for
            // a folder that does not exist, is skipped.
            foreach (Environment.SpecialFolder folder in new[] { Environment.SpecialFolder.ProgramFilesX86, Environment.SpecialFolder.ProgramFiles })
            {
                string programFiles = Environment.GetFolderPath(folder);
                if (string.IsNullOrEmpty(programFiles))
                    continue;
                // Example: Program Files at C:\Program Files, installFolder "A\B" and program
                // "x.exe" give C:\Program Files\A\B\x.exe.
                string path = Path.Combine(Path.Combine(programFiles, installFolder), ProgramName);
                if (File.Exists(path) && !found.Contains(path))
                    found.Add(path);
            }
            if (allDrives)
                foreach (DriveInfo drive in DriveInfo.GetDrives())
                    if (drive.DriveType == DriveType.Fixed && drive.IsReady)
                        Search(drive.RootDirectory.FullName, 3, found);
            return found;
        }

        private void Search(string folder, int depth, List<string> found)
        {
            // A folder that cannot be listed because of access or I/O errors is skipped along with
            // its subtree, while paths found before are kept; duplicates are detected by exact
            // string match.
            try
            {
                string path = Path.Combine(folder, ProgramName);
                if (File.Exists(path) && !found.Contains(path))
                    found.Add(path);
                // At depth 0 the folder itself is checked but not its subfolders.
                if (depth > 0)
                    foreach (string subfolder in Directory.GetDirectories(folder))
                        Search(subfolder, depth - 1, found);
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (IOException)
            {
            }
        }
    }
}

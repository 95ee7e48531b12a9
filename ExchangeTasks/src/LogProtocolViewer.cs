namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Prohlizec protokolu jedne vymeny: strom souboru protokolu zvolene logovaci slozky behu
    /// (LogProtocolExplorer nad touto slozkou) s vybranym poslednim souborem.
    /// </summary>
    public class LogProtocolViewer : LogProtocolExplorer
    {
        /// <summary>
        /// Zobrazi protokoly ve slozce folder (logovaci slozka jednoho behu konektoru).
        /// </summary>
        public void ShowSelectedLogFolder(string folder)
        {
            LogFolderRoot = folder;
            ShowLast = true;
            DataRefresh();
        }
    }
}

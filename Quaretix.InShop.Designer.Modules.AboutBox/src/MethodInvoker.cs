/*
 * Handles the AboutBox module's menu commands and content-tree selections, dispatching each by its
 * numeric ID to a dialog, the help file, a browser page, the shop's pages or an update check.
 * Every handler reads the static state in InstanceInfo: Infrastructure supplies language texts,
 * paths, configuration and shop info, and Instance is the module control whose Page and Title the
 * tree handler sets. Those fields must therefore be filled before any method here runs. Most
 * failures are caught and either logged through ProtocolSender or shown in a StandardHTMLDialog,
 * so they rarely reach the caller. The update check sends the running application's version to a
 * web service, downloads the offered file in chunks while a wait form shows progress, and may
 * start that file and end the UI thread.
 */
using System;
using Quaretix.InShop.Designer.Modules.Actions;

using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Resources;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Security.Authentication;
using System.Text;
using System.Windows.Forms;

using Infrastructure.Interface;

using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.WaitForm;
using Quaretix.InShop.Designer.BussinesLayer;

using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Misc;

namespace Quaretix.InShop.Designer.Modules.AboutBox
{
    /// <summary>
    /// Method invoker
    /// </summary>
    public class MethodInvoker : ModuleMethodInvoker
    {
        #region Make foreground

        [DllImport("User32.dll")]
        static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        #endregion //Make Foreground

        #region Public Methods

        /// <summary>
        /// Builds the path &lt;ApplicationRoot&gt;\help\&lt;language code&gt;\i4help.chm, so with
        /// code en-US the file is &lt;ApplicationRoot&gt;\help\en-US\i4help.chm, and opens the
        /// given topic in it, owned by the first open form. Nothing is caught here: a null
        /// SelectedLanguage (no language selected yet) or an empty OpenForms collection throws to
        /// the caller.
        /// </summary>
        public void ShowHelp(string file)
        {
            string pathToHelp = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.ApplicationRoot,"help");
            pathToHelp = Path.Combine(pathToHelp, InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
            pathToHelp = Path.Combine(pathToHelp, "i4help.chm");
            Help.ShowHelp(Application.OpenForms[0], pathToHelp, HelpNavigator.Topic, file);
        }

        /// <summary>
        /// Opens the same per-language help file at its default page; unlike the public overload,
        /// any exception is logged instead of thrown.
        /// </summary>
        private void ShowHelp()
        {
            try
            {
                string pathToHelp = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.ApplicationRoot, "help");
                pathToHelp = Path.Combine(pathToHelp, InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
                pathToHelp = Path.Combine(pathToHelp, "i4help.chm");

                Help.ShowHelp(Application.OpenForms[0],pathToHelp);
            }
            catch (System.Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }

        }
        #region Changed

        /// <summary>
        /// IDs not matched by any case are ignored without notice. Several IDs lead to the same web
        /// page, so changing one address does not change the others.
        /// </summary>
        public void OnMenuItemClick(MenuItemInfo menuItemInfo)
        {
            switch (menuItemInfo.MenuItemID)
            {
                case MenuItem.ABOUTBOX:
                    // The using block disposes the form once the modal dialog has closed.
                    using (AboutBoxForm aboutBoxForm = new AboutBoxForm(InstanceInfo.Infrastructure))
                    {
                        aboutBoxForm.ShowDialog();
                    }
                    break;
                case MenuItem.HELPFILE:
                    ShowHelp();
                    break;
                case MenuItem.CHECKMANAGERVERSION:
                    CheckManagerVersion();
                    break;
                case MenuItem.CUST_SHOP:
                    ShowShop();
                    break;
                case MenuItem.CUST_ADMINISTRATION:
                    ShowAdministration();
                    break;
                case MenuItem.CUST_COMPANY:
                    ShowWWWPage("https://www.eshop-product.example");
                    break;
                case MenuItem.CUST_CONTACT:
                    ShowWWWPage("https://eshop-vendor.example/kontakty/");
                    break;
                case MenuItem.CUST_FAQ:
                    ShowWWWPage("https://www.eshop-product.example/podpora/faq-caste-dotazy");
                    break;
                case MenuItem.CUST_NEWS:
                    ShowWWWPage("https://www.eshop-product.example");
                    break;
                case MenuItem.CUST_FORUM:
                    ShowWWWPage("http://help.eshop-help.example/Forum.aspx");
                    break;
                case MenuItem.CUST_TECH_SUPPORT:
                    ShowWWWPage("https://eshop-vendor.example/kontakty/");
                    break;
                case MenuItem.CUST_HELP:
                    ShowWWWPage("http://help.eshop-help.example");
                    break;
                case MenuItem.CUST_INSHOPCINEMA:
                    ShowWWWPage("https://www.eshop-product.example/podpora/inshop-cinema");
                    break;

                // Opens customization with a null startup setting.
                case MenuItem.CUST_PERSONALIZATION:
                    ShowCustomizeForm();
                    break;
                case MenuItem.ABOUTBOX_RESTRICTION:
                    CheckRestrictions();
                    break;
                case MenuItem.CUST_SUPPORT:
                    ShowWWWPage("https://eshop-vendor.example/kontakty/");
                    break;
                case MenuItem.FILL_DEMO_DATA:
                    FillDemoData();
                    break;
                case MenuItem.SHOW_SEO_EBOOK:
                    ShowWWWPage("https://www.eshop-product.example/files/inshop-seobook.pdf");
                    break;
                case MenuItem.SHOW_SALES_BOOSTERS_EBOOK:
                    ShowWWWPage("https://www.eshop-product.example/files/ebook-19-zpusobu.pdf");
                    break;
            }
        }


        /// <summary>
        /// Exceptions from the demo data fill are not caught here and reach the caller, which for
        /// the menu path is OnMenuItemClick.
        /// </summary>
        public static void FillDemoData()
        {
            DemoData demod = new DemoData(InstanceInfo.Infrastructure);
            demod.fillDemoData();

        }

        #endregion


        #endregion

        #region Private Methods
        #region Check Restrictions

        /// <summary>
        /// Shows the restriction list modally, centred on its parent; any exception while creating
        /// or showing it is logged.
        /// </summary>
        private void CheckRestrictions()
        {
            try
            {


                MSRestrictionListBox restrictionDlg = new MSRestrictionListBox(InstanceInfo.Infrastructure);
                restrictionDlg.StartPosition = FormStartPosition.CenterParent;


                restrictionDlg.ShowDialog();
            }
            catch (System.Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        #endregion

        /// <summary>
        /// Show Customization
        /// </summary>
        public void ShowCustomizeForm()
        {
            // A null startup setting is passed on unchanged to the customization dialog.
            this.ShowCustomizeForm(null);
        }
        /// <summary>
        /// StartupSetting is assigned after UpdateGUI and before ShowDialog, so the value is in
        /// place when the modal dialog opens.
        /// </summary>
        public void ShowCustomizeForm(string startupSetting)
        {
            CustomizeManager customizeForm = new CustomizeManager();
            customizeForm.UpdateGUI();
            customizeForm.StartupSetting = startupSetting;
            customizeForm.ShowDialog();
        }
        /// <summary>
        /// CheckManagerVersion
        /// </summary>
        private void CheckManagerVersion()
        {
            // Declared outside the try so the finally block can dispose the wait form whichever
            // step fails.
            WaitFormHelper wf = null;
            try
            {
                // SSL/TLS
                SecureCommunicationManager.SetupSecurityProtocols();
                // SSL/TLS

                wf = new WaitFormHelper(InstanceInfo.Infrastructure, false);
                wf.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(2453));
                wf.Show();

                // The service query counts as a single step: the maximum is 1 and the value is set
                // to 1 when the call returns.
                wf.SetProgressBarMaxValue(1);

                string filePath = String.Empty;
                cz.inshop.www.ProductsUpdatingService webService = new cz.inshop.www.ProductsUpdatingService();
                webService.AllowAutoRedirect = true;

                // Uses the version of the entry assembly, that is the running application, not of
                // this module.
                Version version = Assembly.GetEntryAssembly().GetName().Version;

                string sRev = version.Revision.ToString();
                if (version.Revision == 9998)
                {
                    sRev = "-2";
                }
                else if (version.Revision == 9999)
                { 
                    sRev = "-1"; 
                }

                cz.inshop.www.FileObject newFile = webService.GetBestUpdatingFile(
                    "Inshop50_Manager",
                   string.Format("{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, sRev),
                    "public");


                // The progress bar is reset to 0 after hiding so the same wait form can show the
                // download from zero.
                wf.SetProgressBarValue(1);
                wf.Hide();
                wf.SetProgressBarValue(0);

                // A null result means the service offered no file, and text 2458 is shown instead.
                if (newFile != null)
                {
                    // Text 0 is the dialog title throughout this class; the download continues
                    // only on Yes.
                    if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(2454), MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        System.Windows.Forms.SaveFileDialog dialog = new SaveFileDialog();
                        // The suggested file name comes from the last segment of the URL's local
                        // path, e.g. a URL ending in /files/setup.exe suggests setup.exe.
                        Uri uriResult = new Uri(newFile.URL);
                        dialog.FileName = Path.GetFileName(uriResult.LocalPath);
                        dialog.DefaultExt = Path.GetExtension(uriResult.LocalPath);
                        dialog.Title = InstanceInfo.Infrastructure.LanguageManager.GetString(2456);
                        dialog.Filter = "*." + dialog.DefaultExt + "|*." + dialog.DefaultExt;

                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            WebRequest request = WebRequest.Create(newFile.URL);
                            HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                            Stream stream = response.GetResponseStream();

                            System.IO.FileStream outStream = new FileStream(dialog.FileName, FileMode.Create);
                            long fileSize = response.ContentLength;
                            // The progress maximum is the byte count the server reports for the
                            // download.
                            wf.SetProgressBarMaxValue((int)response.ContentLength);
                            wf.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(2455));
                            wf.Show();
                            // Each read takes at most DEF_PACKET_LENGTH (2048) bytes; Stream.Read
                            // may return fewer, so a 5000-byte file can arrive as 2048, 2048 and
                            // 904 bytes.
                            byte[] buf = new byte[DEF_PACKET_LENGTH];


                            // Reset before the loop; the loop tests the flag both in its condition
                            // and after updating progress, and stops without writing the chunk it
                            // just read.
                            _ExitThread = false;
                            int bytesRead;
                            try
                            {
                                while ((bytesRead = stream.Read(buf, 0, buf.Length)) > 0 && !_ExitThread)
                                {
                                    // Progress is set to the bytes already written before the
                                    // current chunk is written, so the bar lags one chunk behind.
                                    wf.SetProgressBarValue((int)outStream.Position);
                                    if (_ExitThread)
                                    {
                                        break;
                                    }

                                    outStream.Write(buf, 0, bytesRead);
                                }
                                // Reached only when the loop ends without an exception; filePath
                                // is what the later launch uses.
                                filePath = dialog.FileName;
                            }
                            finally
                            {
                                // Runs even when a read or write throws, so the wait form is
                                // hidden and the response and output file are closed before the
                                // exception reaches the outer catch.
                                wf.Hide();
                                wf.Dispose();
                                stream.Close();
                                response.Close();
                                outStream.Close();
                                outStream.Dispose();
                            }

                            // Two confirmations are needed, Yes to text 2457 and then OK to the
                            // warning 2709, before the downloaded file is started from its own
                            // folder and Application.ExitThread ends the message loop of the
                            // current thread.
                            if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(2457), MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                            {
                                if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0),InstanceInfo.Infrastructure.LanguageManager.GetString(2709), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                                { 
                                    System.Diagnostics.Process proc = new System.Diagnostics.Process();
                                    proc.StartInfo.FileName = filePath;
                                    proc.StartInfo.WorkingDirectory = Path.GetDirectoryName(filePath);
                                    proc.Start();
                                    Application.ExitThread();
                                }
                            }
                        }
                    }
                }

                else
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(2458), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        

            }
            catch (System.Exception ex)
            {
                // Service, network and file errors from anywhere in the check end up here and are
                // logged; the user sees no message for them.
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            finally
            {
                if (wf != null)
                    wf.Dispose();
            }
        }
        /// <summary>
        /// Checked by the download loop to stop early; reset to false at the start of each
        /// download.
        /// </summary>
        private bool _ExitThread = false;

        /// <summary>
        /// Size in bytes of the download buffer.
        /// </summary>
        private static readonly int DEF_PACKET_LENGTH = 2048;
        /// <summary>
        /// ShowWWWPage
        /// </summary>
        /// <param name="url"></param>
        private void ShowWWWPage(string url)
        {
            // Created outside the try so the catch can put the requested address into the error
            // text 2665 as its {0} argument.
            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            try
            {
                proc.StartInfo.FileName = url;
                // The address is handed to the shell, which opens it with the default handler for
                // its scheme.
                proc.Start();
            }
            catch (System.Exception)
            {
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2665), proc.StartInfo.FileName), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shows shop
        /// </summary>
        private void ShowShop()
        {
            try
            {
                // The wait cursor is set on the first open form; the finally block restores it on
                // every path, including the early return for a missing address.
                Application.OpenForms[0].Cursor = Cursors.WaitCursor;
                
                // The title is set before the address is checked, so it changes even when the shop
                // cannot be opened.
                InstanceInfo.Instance.Title = InstanceInfo.Infrastructure.LanguageManager.GetString(2460);
                bool useTransferElement = true;

                Process proc = new Process();
                string url = InstanceInfo.Infrastructure.ShopInfo.WWWServer;
                // An empty or null WWWServer shows error 2534 with title 2535 and stops.
                if (string.IsNullOrEmpty(url))
                {
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2535), 
                        InstanceInfo.Infrastructure.LanguageManager.GetString(2534), 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                
                try
                {
                    if (!(url.StartsWith("http") ))
                    {
                        string prefix = "http:";
                        url = prefix + "//" + url;
                    }

                    proc.StartInfo.FileName = url;
                    proc.Start();
                }
                catch (System.Exception)
                {
         // The same text 2534 is passed to string.Format with the address as {0}.
         StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2535), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2534), proc.StartInfo.FileName), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }

            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            finally
            {
                Application.OpenForms[0].Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Shows administration.
        /// </summary>
        private void ShowAdministration()
        {
            try
            {

                // The cursor change is undone in the finally block on every path, including both
                // early exits.
                Application.OpenForms[0].Cursor = Cursors.WaitCursor;

                // The shop's connection section is chosen by warehouse index, e.g. index 2 gives
                // "Shop.Connection.2".
                string shopSectionName = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();
                InstanceInfo.Instance.Title = InstanceInfo.Infrastructure.LanguageManager.GetString(2460);
                // A missing section shows the same error 2534 as an empty address.
                if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(shopSectionName))
                {
                    Process proc = new Process();
                    string url = InstanceInfo.Infrastructure.ConfigManager.ReadValue(shopSectionName, "WWWAddress");
                    if (url == String.Empty)
                    {
                        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2535), InstanceInfo.Infrastructure.LanguageManager.GetString(2534), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    try
                    {
                        if (!(url.StartsWith("http") ))
                        {
                            string prefix = "http:";
                            if (InstanceInfo.Infrastructure.ShopInfo.HTTPSIsEnabled)
                                prefix = "https:";
                            url = prefix + "//" + url;
                        }

                        proc.StartInfo.FileName = url + "/inshop/admin/default.aspx";
                        // Errors from building the address or starting the browser are shown as
                        // error 2534 with the address as its {0} argument.
                        proc.Start();
                    }
                    catch (System.Exception)
                    {
                        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2535), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2534), proc.StartInfo.FileName), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2535), InstanceInfo.Infrastructure.LanguageManager.GetString(2534), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (System.Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            finally
            {
                Application.OpenForms[0].Cursor = Cursors.Default;
            }
        }

        #endregion
        #region Content Tree node selected

        /// <summary>
        /// Sets the module control's Page and Title for the selected tree item and then refreshes
        /// it with UpdateGui; IDs without a case leave the control unchanged.
        /// </summary>
        public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
        {
            try
            {
                switch (treeItemInfo.ItemID)
                {
                    case TreeItem.SHOP:
                        // This variable is also used by the WEB_ADMINISTRATION case, because a
                        // switch shares one scope across its cases.
                        string shopSectionName = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();
                        InstanceInfo.Instance.Title = InstanceInfo.Infrastructure.LanguageManager.GetString(2460);
                        if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(shopSectionName))
                        {
                            string url = InstanceInfo.Infrastructure.ConfigManager.ReadValue(shopSectionName, "WWWAddress");
                            string username = InstanceInfo.Infrastructure.ConfigManager.ReadValue(shopSectionName, "ServerUser");
                            string password = InstanceInfo.Infrastructure.ConfigManager.ReadValue(shopSectionName, "ServerPassword");

                            // The scheme follows ShopInfo.HTTPSIsEnabled, as in
                            // ShowAdministration.
                            string scheme = InstanceInfo.Infrastructure.ShopInfo.HTTPSIsEnabled ? "https://" : "http://";
                            // User name and password are escaped with Uri.EscapeDataString and
                            // null becomes empty, e.g. a user name "a b" is sent as "a%20b".
                            if (!string.IsNullOrEmpty(url))
                                InstanceInfo.Instance.Page = scheme + url + "/inshop/scripts/shop.aspx?action=statsmain&username=" + Uri.EscapeDataString(username ?? string.Empty) + "&password=" + Uri.EscapeDataString(password ?? string.Empty);
                            else
                                InstanceInfo.Instance.Page = "stats_undefined.htm";
                        }
                        else
                        {
                            // A missing connection section or an empty address both fall back to
                            // the local page stats_undefined.htm.
                            InstanceInfo.Instance.Page = "stats_undefined.htm";
                        }
                        InstanceInfo.Instance.UpdateGui();
                        break;
                    case TreeItem.SETTINGS:
                        // Settings, marketing, ERP and web settings each show a fixed local page
                        // with a title from the language texts.
                        InstanceInfo.Instance.Page = "setting.htm";
                        InstanceInfo.Instance.Title = InstanceInfo.Infrastructure.LanguageManager.GetString(2242);
                        InstanceInfo.Instance.UpdateGui();
                        break;
                    case TreeItem.MARKETING:
                        InstanceInfo.Instance.Page = "marketing.htm";
                        InstanceInfo.Instance.Title = InstanceInfo.Infrastructure.LanguageManager.GetString(2243);
                        InstanceInfo.Instance.UpdateGui();
                        break;

                    case TreeItem.ERP:
                        InstanceInfo.Instance.Page = "erp.htm";
                        InstanceInfo.Instance.Title = InstanceInfo.Infrastructure.LanguageManager.GetString(3699);
                        InstanceInfo.Instance.UpdateGui();
                        break;
                    case TreeItem.WEB_SETTINGS:
                        InstanceInfo.Instance.Page = "globalsetting.htm";
                        InstanceInfo.Instance.Title = InstanceInfo.Infrastructure.LanguageManager.GetString(2250);
                        InstanceInfo.Instance.UpdateGui();
                        break;
                    case TreeItem.WEB_ADMINISTRATION:
                        {
                            shopSectionName = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();
                            InstanceInfo.Instance.Title = InstanceInfo.Infrastructure.LanguageManager.GetString(3580);
                            if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(shopSectionName))
                            {
                                String url = InstanceInfo.Infrastructure.ConfigManager.ReadValue(shopSectionName, "WWWAddress");
                                String username = InstanceInfo.Infrastructure.ConfigManager.ReadValue(shopSectionName, "ServerUser");
                                String password = InstanceInfo.Infrastructure.ConfigManager.ReadValue(shopSectionName, "ServerPassword");

                                if (!string.IsNullOrEmpty(url))
                                {
                                    InstanceInfo.Instance.Page = "http://" + url + "/inshop/admin/default.aspx";
                                }
                                else
                                    InstanceInfo.Instance.Page = "web_admin_undefined.htm";
                            }
                            else
                            {
                                InstanceInfo.Instance.Page = "web_admin_undefined.htm";
                            }
                            // Called once Page and Title both hold their new values, so the
                            // control refreshes with both.
                            InstanceInfo.Instance.UpdateGui();
                        }
                        break;
                }
            }
            catch (System.Exception ex)
            {
                // Any error while choosing or showing a page is logged, and the control keeps
                // whatever it already showed.
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        #endregion
    }
}

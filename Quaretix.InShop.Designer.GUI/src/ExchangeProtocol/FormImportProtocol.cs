/*
 * Displays a loaded exchange protocol in two views: a list of summary rows at the top and a tree
 * of sections with their nested actions below. When the form is shown, it loads the protocol from
 * a file name set beforehand, or from a file picked in an open dialog, or it uses a protocol
 * object assigned directly. A file dropped on the list later replaces it. showProtocol fills the
 * list through the addHead overloads, which color the result column and can embed a small button
 * that opens an exception or error-item dialog, and then calls showActions to build the tree.
 * Selecting a tree node shows its counts and result in the two labels, and double-clicking opens
 * the same detail dialogs. Set LanguageManager before the form is shown, because rows read the
 * captions when they are built.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.GUI.ExchangeProtocol
{
    public class FormImportProtocol : Form
    {
        /// <summary>
        /// Protocol being displayed. It is replaced when a file is loaded in Shown or by
        /// drag-and-drop, and a null value leaves both views empty.
        /// </summary>
        private ExchangeProtocol _protocol;
        /// <summary>
        /// Path of the protocol file. When it is non-empty at Shown, it takes precedence over an
        /// assigned Protocol, which is then rebuilt from this file.
        /// </summary>
        private string _fileName;
        /// <summary>
        /// Error tips that turn a ProtocolException into short and long texts. They are reloaded
        /// whenever LanguageManager is set and are passed on to the exception dialog.
        /// </summary>
        private ErrorTips _tips;
        private LanguageManager _LanguageManager;
        private ImageList imageList1;
        private Button button1;
        private ToolTip toolTip1;
        private SplitContainer splitContainer1;
        private ListViewEmbeddedControls.ListViewEx listView1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader4;
        private Label lblActionResult;
        private Label lblAction;
        private TreeView treeView1;

        /// <summary>
        /// Built-in Czech captions, used until LanguageManager is set. UpdateTexts overwrites every
        /// one of them with the localized text, so a caption added here also needs its line there.
        /// </summary>
        private string _msgProtocolCannotLoad = "Protokol nelze načíst:";
        private string _showErrorDetailTooltip = "Zobrazit detail chyby";
        private string _showErrorItemListTooltip = "Zobrazit seznam chybných položek";
        private string _captionManagerVersion = "Verze Manageru";
        private string _caprionWWWAddress = "WWW";
        private string _captionFTPAddress = "FTP";
        private string _captionStartTime = "Začátek";
        private string _captionLastActionDuration = "Doba do poslední akce";
        private string _captionSummaryResult = "CELKOVÝ VÝSLEDEK";
        private string _captionInAction = "Při akci";
        private string _captionFirstError = "První chyba";
        private string _captionActionWithErrorItems = "Chybné položky při akci";
        private string _captionCountOfItemsWithError = "Položek s chybou";
        private string _captionPhase = "FÁZE:";
        private string _actionSuccess = "Úspěšně dokončeno";
        private string _actionFailed = "Neúspěšně";
        private string _actionFinishedWithErrors = "Dokončeno s chybami";
        private string _actionSkipped = "Vynecháno";
        private string _captionSection = "Sekce";
        private string _actionCountTotal = "Celkem:";
        private string _actionCountAdded = "Přidáno:";
        private string _actionCountUpdated = "Opraveno:";
        private string _captionActionsGroup = "Skupina akcí";
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public FormImportProtocol()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            _tips = new ErrorTips();
            // Loads the error tips as soon as the designer controls exist. The second lookup by
            // resource namespace is the fallback used when the language-specific file comes back
            // null.
            System.IO.Stream s = ResourceLoader.GetEmbeddedFile(_LanguageManager, "ExchangeErrorTips.xml");
            if (s == null) s = ResourceLoader.GetEmbeddedFile((LanguageManager)null, "Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocol", "ErrorTips.xml");
            _tips.load(s);
        }


        public string fileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        public ExchangeProtocol Protocol
        {
            get { return _protocol; }
            set { _protocol = value; }
        }

        /// <summary>
        /// Setting the manager immediately reloads the tips and captions. Rows already in the list
        /// keep the texts they were built with.
        /// </summary>
        public LanguageManager LanguageManager
        {
            set
            {
                _LanguageManager = value;
                UpdateTexts();
            }
            get { return _LanguageManager; }
        }


        private void UpdateTexts()
        {
            // A null manager leaves the current captions and tips untouched.
            if (_LanguageManager != null)
            {
                System.IO.Stream s = ResourceLoader.GetEmbeddedFile(_LanguageManager, "ExchangeErrorTips.xml");
                if (s == null) s = ResourceLoader.GetEmbeddedFile((LanguageManager)null, "Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocol", "ErrorTips.xml");
                _tips.load(s);


                _msgProtocolCannotLoad = getText("ProtocolCannotBeLoaded");
                _showErrorDetailTooltip = getText("ShowErrorDetailTooltip");
                _showErrorItemListTooltip = getText("ShowErrorItemListTooltip");
                _captionManagerVersion = getText("CaptionManagerVersion");
                _caprionWWWAddress = getText("captionWWWAddress");
                _captionFTPAddress = getText("captionFTPAddress");
                _captionStartTime = getText("captionStartTime");
                _captionLastActionDuration = getText("captionTimeToLastAction");
                _captionSummaryResult = getText("captionSummaryResult");
                _captionFirstError = getText("captionFirstError");
                _captionInAction = getText("captionInAction");
                _captionActionWithErrorItems = getText("captionActionWithErrorItems");
                _captionCountOfItemsWithError = getText("captionCountOfItemsWithError");
                _captionPhase = getText("captionPhase");
                _actionSuccess = getText("actionSuccess");
                _actionFailed = getText("actionFailed");
                _actionFinishedWithErrors = getText("actionFinishedWithErrors");
                _actionSkipped = getText("actionSkipped");
                _captionSection = getText("captionSection");
                _actionCountTotal = getText("actionCountTotal");
                _actionCountAdded = getText("actionCountAdded");
                _actionCountUpdated = getText("actionCountUpdated");
                _captionActionsGroup = getText("captionActionsGroup");
            }
        }

        /// <summary>
        /// Looks up a text in the Exchanges group under the ExchangeProtocol. prefix; for example,
        /// key captionPhase becomes ExchangeProtocol.captionPhase. Without a manager it returns an
        /// empty string, which getActionTitle treats as having no translation.
        /// </summary>
        private string getText(string textKey)
        {
            if (_LanguageManager != null)
                return _LanguageManager.GetString("Exchanges", "ExchangeProtocol." + textKey);
            else
                return String.Empty;
        }
        private void FormImportProtocol_Shown(object sender, EventArgs e)
        {
            try
            {
                // The open dialog appears only when the caller supplied neither a file name nor a
                // protocol. Cancelling it leaves both empty, and showProtocol then just clears the
                // views.
                if (String.IsNullOrEmpty(fileName) && _protocol == null)
                {
                    OpenFileDialog dlg = new OpenFileDialog();
                    dlg.CheckFileExists = false;

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        _fileName = dlg.FileName;
                    }
                }
                // A file name wins over a protocol assigned through the Protocol property.
                if (!String.IsNullOrEmpty(_fileName)) _protocol = new ExchangeProtocol(_fileName, _LanguageManager);
                showProtocol(_protocol);
                resizeTextCol();
            }
            catch (Exception exc)
            {
                // Any failure while loading or displaying reports the message after the localized
                // prefix and closes the form.
                MessageBox.Show(_msgProtocolCannotLoad + " " + exc.Message);
                this.Close();
            }
        }

        /// <summary>
        /// Adds an uncolored row with no attached data. The strings fill the caption and text
        /// columns in order.
        /// </summary>
        private void addHead(params string[] line)
        {
            addHead(ProtocolItem.ResultEnum.UNKNOWN, null, line);
        }

        private void addHead(ProtocolItem.ResultEnum result, params string[] line)
        {
            addHead(result, null, line);
        }

        /// <summary>
        /// Appends one row to the summary list. line[0] is the caption and line[1] the text, whose
        /// color follows result: red for ABORT, orange for WITHERRORS, green for SUCCESS. A second
        /// string is needed whenever a color is set, because SubItems[1] is indexed.
        /// </summary>
        private void addHead(ProtocolItem.ResultEnum result, Object data, params string[] line)
        {
            ListViewItem item = new ListViewItem(line);
            item.Tag = data;
            listView1.Items.Add(item);
            // Without this, the per-subitem ForeColor values set below would be ignored in favor
            // of the row style.
            item.UseItemStyleForSubItems = false;
            if (result == ProtocolItem.ResultEnum.ABORT) item.SubItems[1].ForeColor = Color.Red;
            if (result == ProtocolItem.ResultEnum.WITHERRORS) item.SubItems[1].ForeColor = Color.Orange;
            // The data decides the detail button. A ProtocolException gets a button that opens the
            // exception dialog, and a List<ErrorItem> gets one that opens the error-item list. Any
            // other object is only stored in Tag.
            if (data != null)
            {
                Button btn = null;
                if (data is ProtocolException)
                {
                    btn = new Button();
                    btn.Text = "*";
                    btn.Tag = data;
                    btn.Click += new EventHandler(btn_ClickErrorDetail);
                    item.SubItems[1].ForeColor = Color.Red;
                    toolTip1.SetToolTip(btn, _showErrorDetailTooltip);
                }
                else if (data is System.Collections.Generic.List<ErrorItem>)
                {
                    btn = new Button();
                    btn.Text = "*";
                    btn.Tag = data;
                    toolTip1.SetToolTip(btn, _showErrorItemListTooltip);
                    btn.Click += new EventHandler(btn_ClickErrorList);
                    item.SubItems[1].ForeColor = Color.Orange;
                }
                if (btn != null)
                {
                    // The button is docked left in column 2 of the row just added, whose index is
                    // Count - 1 because the item was added above.
                    listView1.AddEmbeddedControl(btn, 2, listView1.Items.Count - 1, System.Windows.Forms.DockStyle.Left);
                    btn.Width = btn.Height;
                    btn.TextAlign = ContentAlignment.TopCenter;
                }
            }
            // This is checked last, so SUCCESS stays green even after the data branches above have
            // set a color.
            if (result == ProtocolItem.ResultEnum.SUCCESS) item.SubItems[1].ForeColor = Color.Green;
        }


        private void btn_ClickErrorDetail(object sender, EventArgs e)
        {
            // The exception travels in the button's Tag, which addHead set.
            ProtocolException ex = (sender as Button).Tag as ProtocolException;
            if (ex != null)
            {
                showException(ex);
            }
        }

        /// <summary>
        /// Opens the exception in a modal dialog, handing it the same tips instance that is used
        /// for the short texts here.
        /// </summary>
        private void showException(ProtocolException error)
        {
            if (error == null) return;
            FormProtocolException form = new FormProtocolException();
            form.Tips = this._tips;
            form.Exception = error;
            form.ShowDialog();
        }

        private void btn_ClickErrorList(object sender, EventArgs e)
        {
            System.Collections.Generic.List<ErrorItem> list = (sender as Button).Tag as System.Collections.Generic.List<ErrorItem>;
            showErrorItems(list);
        }

        /// <summary>
        /// Only a null list is ignored; an empty list still opens the dialog.
        /// </summary>
        private void showErrorItems(System.Collections.Generic.List<ErrorItem> errorList)
        {
            if (errorList != null)
            {
                FormProtocolErrorItems form = new FormProtocolErrorItems();
                form.LanguageManager = _LanguageManager;
                form.ErrorList = errorList;
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Rebuilds both views from scratch. The list gets header rows, the overall result,
        /// first-error details, error-item rows and, when there is more than one section, one row
        /// per phase. The tree is filled last, by showActions.
        /// </summary>
        private void showProtocol(ExchangeProtocol protocol)
        {
            listView1.Items.Clear();
            treeView1.Nodes.Clear();
            if (protocol == null) return;

            addHead(_captionManagerVersion, protocol.ManagerVersion);
            addHead(_caprionWWWAddress, protocol.FirstWWWAddress);
            addHead(_captionFTPAddress, protocol.FirstFTPAddress);
            addHead(_captionStartTime, protocol.StartTime.ToString());

            string s1;
            string s2;
            // Elapsed time from the start to the last recorded action, formatted by
            // TimeSpan.ToString; for example, two minutes fifteen seconds gives 00:02:15.
            TimeSpan ts = protocol.LastTime - protocol.StartTime;
            addHead(_captionLastActionDuration, ts.ToString());

            /*Informace pro celkový výsledek*/
            ProtocolItem.ResultEnum sumRes = ProtocolItem.ResultEnum.SUCCESS;

            // An error outranks error items. WasError gives ABORT even if items also failed;
            // otherwise WithErrorItems gives WITHERRORS; otherwise the result is SUCCESS.
            if (protocol.WasError) sumRes = ProtocolItem.ResultEnum.ABORT;
            else if (protocol.WithErrorItems) sumRes = ProtocolItem.ResultEnum.WITHERRORS;

            addHead(sumRes, _captionSummaryResult, getResString(protocol));

            if (protocol.WasError)
            {
                ProtocolException exc = protocol.FirstException;
                if (exc != null)
                {
                    s1 = getShortTip(exc);
                    // The first-error row carries the exception, so its button opens the detail
                    // dialog. Its text is the tip's short text, or the exception name when no tip
                    // matches.
                    addHead(ProtocolItem.ResultEnum.ABORT, exc, _captionFirstError, s1);
                    addHead(ProtocolItem.ResultEnum.ABORT, _captionInAction, getActionTitle(protocol.FirstErrorActionName));
                }
            }
            if (protocol.WithErrorItems)
            {
                if (protocol.FirstException != null)
                {
                    s1 = _captionActionWithErrorItems;
                    s2 = getActionTitle(protocol.FirstErrorActionName);
                    // This row is built only when an exception also exists, and it attaches the
                    // error-item list so that its button opens that list.
                    addHead(ProtocolItem.ResultEnum.WITHERRORS, protocol.ErrorneousItems, s1, s2);
                }

                // The count row is skipped for a null or empty list, so WithErrorItems alone does
                // not make it appear.
                if (protocol.ErrorneousItems != null && protocol.ErrorneousItems.Count > 0)
                {
                    s1 = _captionCountOfItemsWithError;
                    s2 = protocol.ErrorneousItems.Count.ToString();
                    addHead(ProtocolItem.ResultEnum.WITHERRORS, protocol.ErrorneousItems, s1, s2);
                }
            }


            // Phase rows appear only when there are at least two sections.
            if (protocol.sections.Count > 1)
            {
                s1 = _captionPhase;
                addHead(s1);
                for (int i = 0; i < protocol.sections.Count; i++)
                {
                    s1 = "  " + getActionTitle(protocol.sections[i].Method);
                    s2 = getResString(protocol.sections[i]);

                    Object obj = null;
                    if (protocol.sections[i].WithErrorItems)
                    {
                        obj = protocol.sections[i].ErrorneousItems;
                    }

                    // Per section, a first exception gives ABORT and red text, while error items
                    // give WITHERRORS. Only sections with error items attach their list, so a
                    // failed section without items gets no button.
                    ProtocolItem.ResultEnum res = ProtocolItem.ResultEnum.SUCCESS;
                    if (protocol.sections[i].firstException != null) res = ProtocolItem.ResultEnum.ABORT;
                    else if (protocol.sections[i].WithErrorItems) res = ProtocolItem.ResultEnum.WITHERRORS;

                    addHead(res, obj, s1, s2);
                    if (protocol.sections[i].WithErrorItems)
                    {
                        // Indented four spaces so it sits under the phase row it belongs to.
                        if (protocol.sections[i].ErrorneousItems != null && protocol.sections[i].ErrorneousItems.Count > 0)
                            addHead("    " + _captionCountOfItemsWithError, protocol.sections[i].ErrorneousItems.Count.ToString());
                    }

                }
            }

            showActions(protocol);
        }

        /// <summary>
        /// Falls back to the exception name when no tip matches.
        /// </summary>
        private string getShortTip(ProtocolException exception)
        {
            ErrorTip tip = _tips.getItem(exception);
            if (tip == null)
                return exception.Name;
            else
                return tip.shortText;
        }

        /// <summary>
        /// Uses the tip's long text, or the exception description when no tip matches or the long
        /// text is empty.
        /// </summary>
        private string getLongTip(ProtocolException exception)
        {
            ErrorTip tip = _tips.getItem(exception);
            if (tip == null || String.IsNullOrEmpty(tip.longText))
                return exception.Description;
            else
                return tip.longText;
        }

        private string getResString(bool isError)
        {
            if (isError) return _actionFailed;
            else return _actionSuccess;
        }

        private string getResString(ExchangeProtocol protocol)
        {
            if (protocol.WasError) return _actionFailed;
            else if (protocol.WithErrorItems) return _actionFinishedWithErrors;
            else return _actionSuccess;
        }

        private string getResString(ProtocolSection section)
        {
            if (section.WasError) return _actionFailed;
            else if (section.WithErrorItems) return _actionFinishedWithErrors;
            else return _actionSuccess;
        }



        /// <summary>
        /// Maps an action result to a caption. FAILED and ABORT share the failed caption, and any
        /// value not listed gives an empty string.
        /// </summary>
        private string getResString(ProtocolItem.ResultEnum result)
        {
            if (result == ProtocolItem.ResultEnum.ABORT || result == ProtocolItem.ResultEnum.FAILED) return _actionFailed;
            else if (result == ProtocolItem.ResultEnum.WITHERRORS) return _actionFinishedWithErrors;
            else if (result == ProtocolItem.ResultEnum.SUCCESS) return _actionSuccess;
            else if (result == ProtocolItem.ResultEnum.SKIPPED) return _actionSkipped;
            else return "";
        }

        /// <summary>
        /// Adds one root node per section, in protocol order. Sections with an error or with error
        /// items are expanded.
        /// </summary>
        private void showActions(ExchangeProtocol protocol)
        {
            treeView1.Nodes.Clear();
            foreach (ProtocolSection section in protocol.sections)
            {
                TreeNode node = createSectionNode(section);
                treeView1.Nodes.Add(node);
                if (section.WasError || section.WithErrorItems) node.Expand();
            }
        }

        /// <summary>
        /// A section node is titled by its method, falling back to the generic section caption when
        /// that title is empty. Skipped actions are left out of the tree.
        /// </summary>
        private TreeNode createSectionNode(ProtocolSection section)
        {
            string text = getActionTitle(section.Method);
            if (String.IsNullOrEmpty(text)) text = _captionSection;
            int idx = getSectionImageIndex(section);
            TreeNode parent = new TreeNode(text, idx, idx);
            foreach (ProtocolAction action in section.Actions)
            {
                if (action.Result == ProtocolItem.ResultEnum.SKIPPED) continue;
                TreeNode node = createActionNode(action);
                parent.Nodes.Add(node);
            }
            return parent;
        }

        /// <summary>
        /// Builds a node whose text is the action title, eight spaces and the result enum name. It
        /// recurses into child items that are themselves actions, skipping skipped ones; other item
        /// types are not shown. The action is kept in Tag for selection and double-click.
        /// </summary>
        private TreeNode createActionNode(ProtocolAction action)
        {
            int idx = getResImageIndex(action);
            string s = "        " + action.Result.ToString();
            TreeNode node = new TreeNode(getActionTitle(action.Name) + s, idx, idx);
            node.Tag = action;
            if (action.WasError || action.WithErrorItems) node.Expand();
            foreach (ProtocolItem item in action.items)
            {
                if (item is ProtocolAction)
                {
                    ProtocolAction act = item as ProtocolAction;
                    if (act.Result == ProtocolItem.ResultEnum.SKIPPED) continue;
                    TreeNode childNode = createActionNode(act);
                    node.Nodes.Add(childNode);
                }
            }

            return node;
        }

        /// <summary>
        /// Indexes into imageList1: 0 is ok, 1 is warning and 2 is error, matching the key order
        /// set in InitializeComponent.
        /// </summary>
        private int getSectionImageIndex(ProtocolSection section)
        {
            if (section.WasError) return 2;
            else if (section.WithErrorItems)
                return 1;
            else return 0;
        }

        /// <summary>
        /// The error flags take priority over Result. Only when neither is set does Result choose
        /// the image, and any unlisted value, such as SKIPPED, maps to 3, the pending image.
        /// </summary>
        private int getResImageIndex(ProtocolItem action)
        {
            if (action.WasError) return 2;
            else if (action.WithErrorItems)
                return 1;
            else
            switch (action.Result)
            {
                case ProtocolItem.ResultEnum.SUCCESS: return 0;
                case ProtocolItem.ResultEnum.WITHERRORS: return 1;
                case ProtocolItem.ResultEnum.FAILED: return 2;
                case ProtocolItem.ResultEnum.ABORT: return 2;
                default: return 3;
            }
        }

        /// <summary>
        /// A localized title for ActionTitle.&lt;name&gt; wins. Otherwise the name is matched
        /// case-insensitively, through ToUpper, against the built-in Czech titles, and an unknown
        /// name is returned unchanged. Null gives an empty string, which createSectionNode replaces
        /// with the section caption.
        /// </summary>
        private string getActionTitle(string actionName)
        {
            if (actionName == null) return string.Empty;

            string title = getText("ActionTitle." + actionName);
            if (!String.IsNullOrEmpty(title))
                return title;

            switch (actionName.ToUpper())
            {
                case "UPLOADTOSERVERFROMDB": return "Export a odeslání dat (Manager -> server)";
                case "DOWNLOADFROMSERVERTODB": return "Stažení dat (server -> Manager)";

                case "UPLOADDATAACTION": return "Odeslání dat na server";
                case "DATATRANSFORMATION": return "Transformace dat";
                case "IMPORTFROMESTOINSHOP": return "Import dat z ES do Manageru";
                case "ONLYIMPORT": return "Import dat z ES do Manageru";

                case "DATACHECKACTION": return "Kontrola dat";
                case "LOCALEXPORTACTION": return "Export dat z Manageru do souboru";
                case "REMOTEEXPORTACTION": return "Export dat na serveru";
                case "DBFILEEXPORTACTION": return "Export souborů z databáze (obrázky)";
                case "EXPORTPICTURESFROMDB": return "Export obrázků z DB";
                case "DATAPACKING": return "Komprese dat";
                case "UPLOADDATA": return "Upload dat na server";
                case "REMOTEMAKEDIRECTORY": return "Vytvoření adresáře na serveru";
                case "CSVTRANSFORM": return "Převod z CSV souboru";

                case "UPLOADDBFILESACTION": return "Import souborů do DB";
                case "UPLOADFILESTODB": return "Nahrát obrázky do serverové DB";
                case "DELETEUNREFERENCEDFILES": return "Smazat nadbytečné soubory (obrázky)";
                case "FINISHDOWNLOADACTION": return "Dokončovací operace";
                case "LOGIN": return "Přihlášení k datové výměně";
                case "UNPACKING": return "Rozbalení dat";
                case "DOWNLOADDATAACTION": return "Stažení dat ze serveru";
                case "LOCALIMPORTACTION": return "Import dat do DB";
                case "REMOTEIMPORTACTION": return "Import dat na serveru";
                case "REMOTEUNPACKING": return "Rozbalování dat na serveru";
                case "XSLTRANSFORMACTION": return "Transformace podle šablony";
                case "SENDMAILABOUTORDERSTATECHANGE": return "Odeslání emailů o změně stavu objednávek";
                case "REMOTEPREGENERATEACTION": return "Dokončení";
                case "GENERATEFRIENDLYURL": return "Vytvoření přátelských odkazů";
                case "CLEARCACHE": return "Smazání keše";
                default: return actionName;

            }
        }


        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Computes the width left for the text column: the client width minus column 0 and column
        /// 2. For a 650 pixel client with the designer widths, 650 - 209 - 33 = 408. If the result
        /// is under 30, the text column keeps its current width.
        /// </summary>
        int getLastColWidth(ListView list)
        {
            int width = 0;
            for (int i = 0; i < 1; i++) width += list.Columns[i].Width;
            width += list.Columns[2].Width;
            int w = list.ClientRectangle.Width - width;
            if (w >= 30) return w;
            else return list.Columns[1].Width;
        }

        private void resizeTextCol()
        {
            listView1.Columns[1].Width = getLastColWidth(listView1);
        }

        /// <summary>
        /// Keeps the text column filling the remaining width whenever the list is resized.
        /// </summary>
        private void listView1_Resize(object sender, EventArgs e)
        {
            resizeTextCol();
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Nodes without a ProtocolAction in Tag, such as section nodes, produce null, which
            // clears both labels.
            ProtocolAction action = e.Node.Tag as ProtocolAction;
            showAction(action);
        }

        private void showAction(ProtocolAction action)
        {
            lblAction.Text = "";
            lblActionResult.Text = "";
            if (action == null) return;
            // A subaction shows its counts, and a count below zero leaves that part out. With the
            // default captions, Count 10, CountForInsert 4 with 3 inserted and CountForUpdate -1
            // give "Celkem: 10, Přidáno: 3/4".
            if (action is ProtocolSubaction)
            {
                ProtocolSubaction sub = action as ProtocolSubaction;
                string s = String.Empty;
                if (sub.Count >= 0) s = s + _actionCountTotal + " " + sub.Count.ToString();
                if (sub.CountForInsert >= 0) s = s + ", " + _actionCountAdded + " " + sub.SuccessInserted.ToString() + "/" + sub.CountForInsert.ToString();
                if (sub.CountForUpdate >= 0) s = s + ", " + _actionCountUpdated + " " + sub.SuccessUpdated.ToString() + "/" + sub.CountForUpdate.ToString();

                lblAction.Text = s;
            }
            else
            {
                // A plain action with child items only gets the group caption.
                if (action.items != null && action.items.Count > 0)
                    lblAction.Text = _captionActionsGroup;
            }

            lblActionResult.Text = getResString(action.Result);
        }

        /// <summary>
        /// An exception takes priority over error items; an action with neither does nothing on
        /// double-click.
        /// </summary>
        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            ProtocolAction action = e.Node.Tag as ProtocolAction;
            if (action == null) return;
            if (action.exception != null)
            {
                showException(action.exception);
            }
            else if (action.errorItems != null && action.errorItems.Count > 0)
            {
                showErrorItems(action.errorItems);
            }
        }

        private void listView1_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data is System.Uri)
            {

            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // When the form is shown modally, the button's DialogResult of OK closes it, so only a
            // modeless form needs the explicit Close.
            if (!Modal) Close();
        }

        private void listView1_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.Text))
            {
            }
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Only the first dropped file is loaded.
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                if (files != null && files.Length > 0)
                {
                    try
                    {
                        _fileName = files[0];
                        _protocol = new ExchangeProtocol(_fileName, _LanguageManager);
                        showProtocol(_protocol);
                    }
                    catch (Exception exc)
                    {
                        // Unlike a failure in Shown, a failed drop only reports the error and
                        // keeps the form open.
                        MessageBox.Show(_msgProtocolCannotLoad + " " + exc.Message);
                    }
                }
            }
        }

        private void listView1_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops are accepted, shown with the link cursor. Anything else gets no
            // effect, so DragDrop is not raised for it.
            e.Effect = DragDropEffects.None;

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Link;
            }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormImportProtocol));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.button1 = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lblActionResult = new System.Windows.Forms.Label();
            this.lblAction = new System.Windows.Forms.Label();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.listView1 = new ListViewEmbeddedControls.ListViewEx();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "_ok.png");
            this.imageList1.Images.SetKeyName(1, "_warning_without_frame.png");
            this.imageList1.Images.SetKeyName(2, "_error.png");
            this.imageList1.Images.SetKeyName(3, "_pending.png");
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(531, 10);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(122, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "Zavřít";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(12, 39);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.listView1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.lblActionResult);
            this.splitContainer1.Panel2.Controls.Add(this.lblAction);
            this.splitContainer1.Panel2.Controls.Add(this.treeView1);
            this.splitContainer1.Size = new System.Drawing.Size(653, 637);
            this.splitContainer1.SplitterDistance = 258;
            this.splitContainer1.TabIndex = 3;
            // 
            // lblActionResult
            // 
            this.lblActionResult.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblActionResult.AutoSize = true;
            this.lblActionResult.Location = new System.Drawing.Point(484, 355);
            this.lblActionResult.Name = "lblActionResult";
            this.lblActionResult.Size = new System.Drawing.Size(77, 13);
            this.lblActionResult.TabIndex = 3;
            this.lblActionResult.Text = "Výsledek akce";
            // 
            // lblAction
            // 
            this.lblAction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblAction.AutoSize = true;
            this.lblAction.Location = new System.Drawing.Point(3, 355);
            this.lblAction.Name = "lblAction";
            this.lblAction.Size = new System.Drawing.Size(32, 13);
            this.lblAction.TabIndex = 2;
            this.lblAction.Text = "Akce";
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Location = new System.Drawing.Point(3, 3);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(650, 348);
            this.treeView1.TabIndex = 1;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
            // 
            // listView1
            // 
            this.listView1.AllowDrop = true;
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader4});
            this.listView1.Location = new System.Drawing.Point(3, 3);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(650, 252);
            this.listView1.TabIndex = 2;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.listView1_DragDrop);
            this.listView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.listView1_DragEnter);
            this.listView1.DragOver += new System.Windows.Forms.DragEventHandler(this.listView1_DragOver);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Titulek";
            this.columnHeader1.Width = 209;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Text";
            this.columnHeader2.Width = 277;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "";
            this.columnHeader4.Width = 33;
            // 
            // FormImportProtocol
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(679, 678);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.button1);
            this.Name = "FormImportProtocol";
            this.Text = "Protokol importu do Manageru";
            this.Shown += new System.EventHandler(this.FormImportProtocol_Shown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            
        }
        #endregion
    }
}

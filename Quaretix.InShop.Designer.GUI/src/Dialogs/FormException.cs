/*
 * Shows a dialog that describes an exception. The exception's message and stack trace are matched
 * against a static list of error identifiers loaded from embedded XML, which yields an
 * ExceptionDescriptor for the exception and one for each inner exception. Those descriptors then
 * fill a list view, a tip panel and a read-only text box. ShowError creates the form, sets
 * LanguageManager (which localizes captions and reloads the shared identifier and tip lists when
 * the language changes) and Exception, then shows it. All filling happens in showValue when the
 * form is first shown, so Exception must be set before that. A row carrying an inner-exception
 * descriptor gets a "*" button that opens a nested modal FormException for that inner exception.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;

using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Text.RegularExpressions;


using ListViewEmbeddedControls;

using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.GUI.ExchangeProtocol;

namespace Quaretix.InShop.Designer.GUI.Dialogs
{
    /// <summary>
    /// zobrazi okno s informacemi o chybe behem zpracovani exykace
    /// </summary>
    public partial class FormException : Form
    {
        /// <summary>
        /// Exception to display; showValue dereferences it without a check, so it must be set
        /// before the form is shown.
        /// </summary>
        Exception _exception;
        /// <summary>
        /// Static, so every FormException, including nested detail dialogs, shares one tip set; the
        /// Tips setter replaces it for all instances.
        /// </summary>
        static ErrorTips _tips = null;  //informuje o chybach v definovanych konkretnich pripadech s popisem
        /// <summary>
        /// Static list searched in order by ressolveErrorType, where the first matching identifier
        /// wins.
        /// </summary>
        static ErrorIdentList errorIdents; //obsahuje typove znaky chyb



        #region language specific

        /// <summary>
        /// Assigning the property immediately runs UpdateTexts, so localization happens at
        /// assignment time, not when the form is shown.
        /// </summary>
        private LanguageManager _LanguageManager;
        /// <summary>
        /// jde o jazykové verze
        /// </summary>
        public LanguageManager LanguageManager
        {
            get { return _LanguageManager; }
            set
            {
                // The field must be stored before UpdateTexts, because getText reads it.
                _LanguageManager = value;
                UpdateTexts();
            }
        }
        /// <summary>
        /// aktualizuje všechny texty
        /// </summary>
        private void UpdateTexts()
        {
            // Without a manager the Czech default captions and designer texts stay as they are.
            if (_LanguageManager != null)
            {
                // Reloads the shared identifiers when the selected language code differs from the
                // code the list was built for.
                if (errorIdents == null || (_LanguageManager != null && _LanguageManager.SelectedLanguage.LanguageCode != errorIdents.LangCode))
                    errorIdents = initErrorIdents(_LanguageManager);

                // Same language-code check for the shared tips; initErrorTips reuses the existing
                // ErrorTips object and loads into it again.
                if (_tips == null || (_LanguageManager != null && _LanguageManager.SelectedLanguage.LanguageCode != _tips.LangCode))
                    initErrorTips();

                // These caption fields are read later by showValue and addHead, so localized
                // values must be set before the Shown event.
                _showErrorDetailTooltip = getText("showErrorDetailTooltip");
                _captionErrorType = getText("captionErrorType");
                _captionErrorDescription = getText("captionErrorDescription");
                _captionErrorDetail = getText("captionErrorDetail");
                _captionSystemMessage = getText("captionSystemMessage");
                _captionExceptionName = getText("captionExceptionName");
                _captionTime = getText("captionTime");
                _captionErrorRemark = getText("captionErrorRemark");
                _captionErrorTip = getText("captionErrorTip");
                _captionInnerError = getText("captionInnerError");


                this.Text = getText("WindowCaption");
                button1.Text = getText("ButtonClose");
                colDescription.Text = getText("colDescriptionHeader");
                colText.Text = getText("colTextHeader");
               

            }
        }
        /// <summary>
        /// texty formulare
        /// </summary>
        /// <param name="textKey"></param>
        /// <returns></returns>
        string getText(string textKey)
        {
            if (_LanguageManager != null)
            {
                // Keys are looked up in the "Normal" section with a "FormException." prefix, e.g.
                // "ButtonClose" becomes "FormException.ButtonClose".
                return _LanguageManager.GetString("Normal", "FormException" + "." + textKey);
            }
            else
                return string.Empty;
        }
        /// <summary>
        /// Default captions, used when no LanguageManager is ever assigned, as in nested detail
        /// dialogs.
        /// </summary>
        string _showErrorDetailTooltip = "Zobrazit detail chyby";
        string _captionErrorType = "Druh chyby";
        string _captionErrorDescription = "Popis";
        string _captionErrorDetail = "Detaily";
        string _captionSystemMessage = "Zpráva systému";
        string _captionExceptionName = "Typ vyjímky";
        string _captionTime = "Čas";
        string _captionErrorRemark = "Detaily: ";
        string _captionErrorTip = "Tip";
        string _captionInnerError = "Vnitřní chyba";
        #endregion


        public FormException()
        {
            InitializeComponent();
            // Loads the shared static list once with the default file. UpdateTexts reloads it for
            // the selected language, and a form whose LanguageManager is never set, such as the
            // nested dialog from btn_ClickErrorDetail, keeps the list already loaded.
            if (errorIdents == null)
                errorIdents = initErrorIdents(null);

            // Icon shown at the left of the tip panel.
            pictureBox1.Image = Dialogs.Properties.Resources.Information_24x24; 
        }

        /// <summary>
        /// Writes the static field, so setting it on a nested dialog also changes the tips of every
        /// other instance.
        /// </summary>
        internal ErrorTips Tips
        {
            get { return _tips; }
            set { _tips = value; }
        }

        /// <summary>
        /// vyjimka k zobrazeni
        /// </summary>
        public Exception Exception
        {
            get { return _exception; }
            set { _exception = value; }
        }

        /// <summary>
        /// inicializuje seznamy na zaklade jazyka
        /// </summary>
        /// <param name="languageManager"></param>
        /// <returns></returns>
        ErrorIdentList initErrorIdents(LanguageManager languageManager)
        {

            // LangCode is set only when a manager is given; UpdateTexts compares it to decide
            // whether to reload.
            ErrorIdentList identList = new ErrorIdentList();
            if (languageManager != null)
                identList.LangCode = languageManager.SelectedLanguage.LanguageCode;
            // Tries the language-specific resource first and falls back to the default
            // Exceptions.xml in the ExchangeProtocol namespace.
            Stream stream = ResourceLoader.GetEmbeddedFile(languageManager, "ExchangeExceptions.xml");
            if (stream == null)
                stream = ResourceLoader.GetEmbeddedFile(null, "Quaretix.InShop.Designer.GUI.ExchangeProtocol", "Exceptions.xml");


            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            // Each ItemError element becomes one ErrorIdent, added in document order, which is the
            // order in which matching tries them.
            XmlNodeList nodeList = doc.SelectNodes("/Exceptions/ItemError");
            foreach (XmlNode node in nodeList)
            {
                ErrorIdent errId = new ErrorIdent();
                errId.load(node);
                identList.Add(errId);
            }
            return identList;
        }

        /// <summary>
        /// prida rozliseny text (hlavicku) do seznamu
        /// </summary>
        /// <param name="line"></param>
        void addHead(params string[] line)
        {
            // Delegates with a null colour, which ends in the three-argument overload with null
            // data, so no row button is added.
            addHead(null, line);
        }

        /// <summary>
        /// prida rozliseny text (hlavicku) do seznamu
        /// </summary>
        /// <param name="line"></param>
        void addHead(Color? color, params string[] line)
        {
            // Delegates with null data, so the row gets only the optional colour.
            addHead(null, color, line);
        }


        /// <summary>
        /// urci druh chyby exception
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        ExceptionDescriptor ressolveErrorType(Exception exception)
        {
            // Builds the descriptor chain recursively, one level per InnerException, before
            // classifying this exception.
            ExceptionDescriptor rslt = new ExceptionDescriptor();
            rslt.exception = exception;

            //nastaveni inner exceptions, pokud existuje
            if (exception.InnerException != null)
                rslt.InnerException = ressolveErrorType(exception.InnerException);

            //nastaveni popisu chyby
            foreach (ErrorIdent errIdent in errorIdents)
	        {
                // The searched text is Message, a space, then StackTrace, so markers can match
                // either part; a null StackTrace adds nothing.
                string errMessage = exception.Message + " " + exception.StackTrace;
                bool match = false;
                // A plain marker uses case-sensitive Contains; a regular marker is matched
                // case-insensitively with line feeds removed.
                if (!errIdent.markerIsRegular)
                    match = errMessage.Contains(errIdent.marker);
                else
                {
                    Regex markerRegEx = new Regex(errIdent.marker, RegexOptions.Multiline | RegexOptions.IgnoreCase);
                    match = markerRegEx.IsMatch(errMessage.Replace("\n", ""));
                }
                    // Only the first matching identifier is used, because every path inside this
                    // block returns.
                    if (match)
                    {
                        rslt.Name = errIdent.caption;
                        rslt.Ident = errIdent;
                        rslt.knownErrorType = errIdent.resultingType;
                        // An identifier with resultingType UNKNOWN is treated as OTHERKNOWNERROR,
                        // and its own strType string becomes the displayed type; any other type
                        // shows its enum name.
                        if (rslt.knownErrorType == ErrorTypeEnum.UNKNOWN)
                        {
                            rslt.knownErrorType = ErrorTypeEnum.OTHERKNOWNERROR;
                            rslt.knownErrorTypeStr = errIdent.strType;
                        }
                        else
                        {
                            rslt.knownErrorTypeStr = rslt.knownErrorType.ToString();
                        }
                        string regular = errIdent.regular;

                        //zjisteni remarks  //"Kontrola integrity DB: DBInvalidData(storage_duration ==> static)"
                        if (string.IsNullOrEmpty(regular))
                            return rslt;
                        Regex errMessageRegEx = new Regex(regular, RegexOptions.Multiline | RegexOptions.IgnoreCase);
                        // Here line feeds become spaces and carriage returns are dropped, unlike
                        // marker matching, which only removes line feeds.
                        Match remMatch = errMessageRegEx.Match(errMessage.Replace("\n", " ").Replace("\r", ""));
                        if (remMatch.Success)
                        {
                            rslt.remarksTable = new RemarksTable();
                            // Labels are semicolon-separated and paired by position: label i-1
                            // names capture group i.
                            string[] labels = errIdent.labels.Split(';');
                            // Group 0 is the whole match, so only the capture groups are read.
                            for (int i = 1; i < remMatch.Groups.Count; i++)
                            {
                                Group group = remMatch.Groups[i];
                                string foundLabelName = string.Empty;
                                // Empty or unmatched groups are skipped and add neither a remark
                                // nor a table entry.
                                if (!string.IsNullOrEmpty(group.Value))
                                {
                                    if (i - 1 < labels.Length)
                                        foundLabelName = labels[i - 1];
                                    rslt.remarksTable.Add(foundLabelName, group.Value);
                                    if (!string.IsNullOrEmpty(foundLabelName))
                                    {
                                        rslt.errorRemark += foundLabelName;
                                        rslt.errorRemark += ": ";
                                    }
                                    rslt.errorRemark += group.Value;
                                    // Example: pattern groups "storage_duration" and "static" with
                                    // labels "Field;Value" give errorRemark "Field:
                                    // storage_duration, Value: static".
                                    if (i < remMatch.Groups.Count - 1)
                                        rslt.errorRemark += ", ";
                                }
                            }
                        }
                        return rslt;
                    }
	        }
            
            // With no match only exception and InnerException are set; Name and knownErrorTypeStr
            // stay null, and showValue falls back to the CLR type name.
            return rslt;
        }

        /// <summary>
        /// prida rozliseny text (hlavicku) do seznamu
        /// </summary>
        /// <param name="data">data spojena s radky. pokud data existuji, budou zobrazena tlacitka a na ne se bude odkazovat dano dat</param>
        /// <param name="line"></param>
        void addHead(object data, Color? color, params string[] line)
        {
            // The strings become the row's columns, caption then value; every caller passes at
            // least two, which the SubItems[1] accesses below need.
            System.Windows.Forms.ListViewItem itm = new System.Windows.Forms.ListViewItem(line);
            itm.Tag = data;
            listView1.Items.Add(itm);
            if (color != null)
            {
                // Sub-item colours are ignored unless the item stops applying its own style to the
                // sub-items.
                itm.UseItemStyleForSubItems = false;
                itm.SubItems[1].ForeColor = color.Value;
            }
            if (data != null)
            {
                Button btn = null;
                // Only a descriptor gets a button; it goes in column 2, the narrow unlabeled
                // column, on the row just added.
                if (data is ExceptionDescriptor)
                {
                    btn = new Button();
                    btn.Text = "*";
                    btn.Tag = data;
                    btn.Click += new EventHandler(btn_ClickErrorDetail);
                    // A row linked to a descriptor is always red, overriding any colour passed in.
                    itm.SubItems[1].ForeColor = Color.Red;
                    toolTip1.SetToolTip(btn, _showErrorDetailTooltip);
                }
                if (btn != null)
                {
                    listView1.AddEmbeddedControl(btn, 2, listView1.Items.Count - 1, DockStyle.Left);
                    // Setting width to height makes the button square.
                    btn.Width = btn.Height;
                    btn.TextAlign = ContentAlignment.TopCenter;
                    itm.Bounds.Inflate(0, 2);
                }
            }
        }
        /// <summary>
        /// zobrazí dlouhý tip pod seznamem chyb
        /// </summary>
        void showLongTip(string tip)
        {
            // Example with the designer layout: no tip gives list height 224-13-3=208; with the
            // 44-pixel panel it is 224-44-6-13=161.
            if (string.IsNullOrEmpty(tip))
            {
                panelTip.Visible = false;
                listView1.Height = richTextBox1.Top - listView1.Top - 3;
            }
            else
            {
                listView1.Height = richTextBox1.Top - panelTip.Height - 6 - listView1.Top;
                panelTip.Visible = true;
                lblTip.Text = tip;
            }

        }

        void btn_ClickErrorDetail(object sender, EventArgs e)
        {
            // The nested form gets the shared tips and the inner exception but no LanguageManager,
            // so it shows the default captions; ShowDialog makes it modal.
            ExceptionDescriptor desc = (sender as Button).Tag as ExceptionDescriptor;
            if (desc != null)
            {
                FormException frm = new FormException();
                frm.Tips = _tips;
                frm.Exception = desc.exception;
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Filling is deferred to Shown so that the Exception and LanguageManager assigned after
        /// construction are used.
        /// </summary>
        void FormProtocolException_Shown(object sender, EventArgs e)
        {
            showValue();
        }

        /// <summary>
        /// inicializuje rozsireny text chybove hlasky
        /// </summary>
        void initErrorTips()
        {
            // Language-specific tips resource first, then the default ErrorTips.xml resource.
            Stream stream = ResourceLoader.GetEmbeddedFile(_LanguageManager, "ExchangeErrorTips.xml");
            if (stream == null)
            stream = ResourceLoader.GetEmbeddedFile(null, "Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocol", "ErrorTips.xml");
            if (_tips == null)
                _tips = new ErrorTips();
            _tips.load(stream);
        }

        /// <summary>
        /// vypise podrobnosti protokolu
        /// </summary>
        void showValue()
        {
            // Forms without a LanguageManager, such as nested dialogs given null tips, load the
            // default tips here.
            if (_tips == null)
            {
                initErrorTips();
            }

            // Rows are added in order: type, description when a tip exists, detail when remarks
            // exist, system message, exception name, long tip, inner error.
            ExceptionDescriptor ressolvedException = ressolveErrorType(_exception);

            // druh chyby
            string captionErrorType = _captionErrorType;
            string captionValue = ressolvedException.knownErrorTypeStr;
            // Falls back to the CLR type name when no identifier matched.
            if (string.IsNullOrEmpty(captionValue))
                captionValue = _exception.GetType().Name;
            string longText = "";
            lblTip.Text = string.Empty;
            addHead(captionErrorType, captionValue);

            // Looks up the tip for the resolved descriptor; null when none applies.
            ErrorTip tip = _tips.getItem(ressolvedException);
            if (tip != null)
            {
                // popis chyby
                captionErrorType = _captionErrorDescription;
                captionValue = tip.shortText;
                addHead(Color.Red, captionErrorType, captionValue);
            }

            //detail chyby
            if (!string.IsNullOrEmpty(ressolvedException.errorRemark))
                addHead(_captionErrorDetail, ressolvedException.errorRemark);
            //zprava systemu
            addHead(Color.Red, _captionSystemMessage, _exception.Message);
            //typ vyjimky
            addHead(_captionExceptionName, ressolvedException.Name);

            // Hides the panel first, then the long texts of this exception and its inner exception
            // are gathered and shown together below.
            showLongTip("");
            string longTip = string.Empty;

            if (tip != null && !string.IsNullOrEmpty(tip.longText))
            {
                captionErrorType = _captionErrorTip;
                captionValue = tip.longText;
                addHead(captionErrorType, captionValue);
                if (!string.IsNullOrEmpty(captionValue))
                {
                    longTip += captionValue +"\n";
                }
            }

            //Vnitřní chyba
            if (_exception.InnerException != null)
            {
                // druh chyby
                captionErrorType = _captionInnerError;
                // Caption priority for the inner exception: inner tip short text, else its known
                // type string, else its Name and message.
                captionValue = ressolvedException.InnerException.knownErrorTypeStr;
                if (string.IsNullOrEmpty(captionValue))
                    captionValue = ressolvedException.InnerException.Name + ": " + _exception.InnerException.Message;
                longText = "";
                ErrorTip iTip = _tips.getItem(ressolvedException.InnerException);
                if (iTip != null)
                {                   
                    captionValue = iTip.shortText;
                    longText = iTip.longText;
                }
                // Passing the inner descriptor as data adds the "*" button that opens a nested
                // dialog for it.
                addHead(ressolvedException.InnerException, Color.Red, captionErrorType, captionValue);

                if (!string.IsNullOrEmpty(longText))
                {
                    longTip += longText + "\n";
                }
            }

            // The panel becomes visible only if either tip supplied long text.
            showLongTip(longTip);

            //vypsani detailniho textu
            //presunu ho do extra remarks kvuli možným chybám pro uživatele
            richTextBox1.Text = "";
            // The text box collects tip short and long texts, the remark, "Name: message", a blank
            // line, then the stack trace.
            if (tip != null)
            {
                richTextBox1.Text += tip.shortText + "\n";
                if (!string.IsNullOrEmpty(tip.longText))
                    richTextBox1.Text += tip.longText + "\n";
            }

            if (!string.IsNullOrEmpty(ressolvedException.errorRemark))
            {
                richTextBox1.Text += _captionErrorRemark + " " +  ressolvedException.errorRemark + "\n";
            }

            // The blank separator line is added only when earlier content exists.
            if (richTextBox1.Text != "")
                richTextBox1.Text += "\n";
            richTextBox1.Text += ressolvedException.Name + ": " + _exception.Message;

            richTextBox1.Text += "\n\n";
            richTextBox1.Text += _exception.StackTrace;
            // Run after the rows are added so the Text column fills the remaining width.
            resizeTextCol();
        }

        /// <summary>
        /// Width for column 1 is the client width minus the widths of columns 0 and 2; the loop
        /// only reads column 0. Example: 579-167-25=387. Below 30 the current width is kept.
        /// </summary>
        int getLastColWidth(ListView list)
        {
            int freeWidth = 0;
            for (int i = 0; i < 1; i++)
				freeWidth += list.Columns[i].Width;
            
            freeWidth +=  list.Columns[2].Width;
            int newWidth = list.ClientRectangle.Width - freeWidth;
            if (newWidth < 30)
                return list.Columns[1].Width;
            return newWidth;
        }

        /// <summary>
        /// Keeps the Text column filling the list as the dialog is resized.
        /// </summary>
        private void listView1_Resize(object sender, EventArgs e)
        {
            resizeTextCol();
        }

        void resizeTextCol()
        {
            listView1.Columns[1].Width = getLastColWidth(listView1);
        }

        /// <summary>
        /// zobrazi textovou hlasku chyby
        /// </summary>
        /// <param name="exception"></param>
        /// <param name="languageManager"></param>
        public static void ShowError(Exception exception, LanguageManager languageManager)
        {
            // Non-modal path: LanguageManager and Exception are both set before Show, so the Shown
            // handler sees them.
            FormException frm = new FormException();

            frm.LanguageManager = languageManager; 
            frm.Exception = exception;
            frm.Show();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Modal dialogs close through the button's DialogResult OK, so Close is needed only
            // for a form opened with Show.
            if (!Modal)
                Close();
        }

        /// <summary>
        /// Centres the button; e.g. client width 643 and button width 75 give Left 284.
        /// </summary>
        private void FormException_SizeChanged(object sender, EventArgs e)
        {
            button1.Left = (ClientSize.Width - button1.Width)/2;
        }

    }

    /// <summary>
    /// popisuje rozpoznanou vyjimku
    /// </summary>
    class ExceptionDescriptor
    {
        /// <summary>
        /// Caption of the matched identifier; null when nothing matched.
        /// </summary>
        public string Name;
        public ErrorIdent Ident;

        /// <summary>
        /// znamy typ 
        /// </summary>
        public ErrorTypeEnum knownErrorType;
        /// <summary>
        /// Text shown as the error type: the enum name, or the identifier's strType for
        /// OTHERKNOWNERROR.
        /// </summary>
        public string knownErrorTypeStr;
        
        /// <summary>
        /// id do ErrorTip
        /// </summary>
        public ErrorTip errorTip;
        /// <summary>
        /// Comma-separated "label: value" pairs from the extraction pattern's groups.
        /// </summary>
        public string errorRemark;
        /// <summary>
        /// Same captured values as errorRemark, stored as label/value pairs; an empty label is used
        /// when there are fewer labels than groups.
        /// </summary>
        public RemarksTable remarksTable;
        public Exception exception;
        /// <summary>
        /// Descriptor of the inner exception, mirroring the exception chain; null when there is no
        /// inner exception.
        /// </summary>
        public ExceptionDescriptor InnerException;
    }

}

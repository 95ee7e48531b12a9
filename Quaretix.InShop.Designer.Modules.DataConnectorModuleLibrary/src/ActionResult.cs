/*
 * Shows the outcome of a data exchange run in a Windows Forms user control and lets the user send
 * the logs onward. After a run, UpdateGuiData copies the protocol file into the log folder's Zip
 * subfolder, reads LogProtocol.xml, fills the flow panel with per-entity counts and links to
 * problem records and error messages, then turns the numeric result code into a localized status
 * text. The send-error link calls SendError. SendError shows a dialog, then on a background task
 * zips the log folder, clears the remote log directory through a web service, uploads the zip over
 * FTP and mails the message. LogFolder, ProtocolPath, SilentMode and EsName are set from outside
 * before these run.
 */
using System;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary.EsClearLogService;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary.MailServices;
using Quaretix.InShop.Misc.Configuration;
using System.IO.Compression;
using System.Threading.Tasks;

namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary
{
    #region class ActionResult
    /// <summary>
    /// Gives the localization control name and table for this control's texts.
    /// </summary>
    [LocalisationAttribute(ControlName = "DCMLActionResult", TableName = "ESTextTable")]
    /// <summary>
    /// Summary description for ActionResult.
    /// </summary>
    public class ActionResult : UserControl
    {
        /// <summary>
        /// InitializeComponent runs first so the child controls exist before LocalizeControl is
        /// applied to them. The result label is then blanked so its designer placeholder does not
        /// show before UpdateGuiData sets a status.
        /// </summary>
        public ActionResult(DesignerInfrastructure designerInfrastructure)
        {

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            this.designerInfrastructure = designerInfrastructure;

            designerInfrastructure.LanguageManager.LocalizeControl(this);
            this.lblDataExchangeResult.Text = string.Empty;
        }

        #region private Props(iminutives)

        private DesignerInfrastructure designerInfrastructure;

        /// <summary>
        /// Set only at the start of SendError and cleared in its background task's finally block;
        /// UploadZipToFTP, SendMail and ClearPath read it, so they work only during that task.
        /// </summary>
        private ShopInfo shopInfo = null;

        /// <summary>
        /// Directory holding LogProtocol.xml and the Zip backup subfolder; UpdateGuiData creates it
        /// when missing, and SendError zips its whole contents.
        /// </summary>
        private string _logFolder;

        public string LogFolder
        {
            get { return _logFolder; }
            set { _logFolder = value; }
        }

        /// <summary>
        /// Protocol file copied into the Zip subfolder; if the copy throws, the surrounding catch
        /// absorbs it and LogProtocol.xml is not read.
        /// </summary>
        private string _protocolPath;

        public string ProtocolPath
        {
            get { return _protocolPath; }
            set { _protocolPath = value; }
        }

        /// <summary>
        /// When true, UpdateGuiData does not read LogProtocol.xml, and no exception message boxes
        /// are shown.
        /// </summary>
        bool _SilentMode = false;

        public bool SilentMode
        {
            get { return _SilentMode; }
            set { _SilentMode = value; }
        }

        /// <summary>
        /// Inserted into the title of the record views opened from this control.
        /// </summary>
        string _strEsName = "";

        public string EsName
        {
            get { return _strEsName; }
            set { _strEsName = value; }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Přeloží nazvy tabulek zapsaných v protokolu na defaultní,
        /// podle kterych se ukládají transfer recordy
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private string TranslateItemToDefaultName( string name )
        {
            // Matching is a case-insensitive substring test tried in the order customer, order,
            // product, so "Customer_Orders" maps to customer. A name matching none of them gives
            // an empty string, which callers treat as skip.
            name = name.ToLower().Trim();

            if( string.IsNullOrEmpty( name ) )
                return string.Empty;
            else if( name.IndexOf( "customer" ) != -1 )
                return "customer";
            else if( name.IndexOf( "order" ) != -1 )
                return "order";
            else if( name.IndexOf( "product" ) != -1 )
                return "product";
            else return string.Empty;
        }

        /// <summary>
        /// Maps the three default names to localized captions; any other value, including empty,
        /// comes back unchanged.
        /// </summary>
        private string LocalizeDefaultName( string defaultName )
        {
            if( defaultName == "product" )
                return designerInfrastructure.LanguageManager.GetString( this, "Catalogue" );
            else if( defaultName == "customer" )
                return designerInfrastructure.LanguageManager.GetString( this, "Customer" );
            else if( defaultName == "order" )
                return designerInfrastructure.LanguageManager.GetString( this, "Order" );
            else
                return defaultName;
        }

        /// <summary>
        /// Returns the first table whose name reduces to the same default name, or null; both sides
        /// come from TranslateItemToDefaultName and are lowercase.
        /// </summary>
        private TransferRecordTable FindTransferRecordTableByDefName( string defTableName, System.Collections.Generic.List<TransferRecordTable> tables )
        {
            foreach( var t in tables )
            {
                if( string.Compare( TranslateItemToDefaultName( t.TableName ), defTableName ) == 0 )
                    return t;
            }
            return null;
        }

        #endregion

        #region public Typemethods
        /// <summary>
        /// metoda aktualizuje data a je volána z ModuleLibraty
        /// </summary>
        /// <param name="result">při 1 úspěch, při jiném čísle chyba nebo přerušení</param>
        /// <param name="error"></param>
        public void UpdateGuiData( int result, Exception error, string ProtocolSuffix )
        {
            //zkopiruji protokol a Summary y logovani do Backupu
            if( !String.IsNullOrEmpty( LogFolder ) && !System.IO.Directory.Exists( LogFolder ) )
                System.IO.Directory.CreateDirectory( LogFolder );

            // Also false when LogFolder is null or empty, because creation was skipped above; then
            // only the show-log-folder link is disabled.
            if( System.IO.Directory.Exists( LogFolder ) )
            {
                // Any failure while copying or parsing ends this block quietly, so the panel may
                // be partly filled and the result code alone decides the status text.
                try
                {
                    // Example: suffix "export" gives Protocol-export.xml, and a null or empty
                    // suffix gives Protocol.xml.
                    string strDestination = "Protocol";
                    if( !string.IsNullOrEmpty( ProtocolSuffix ) )
                    {
                        strDestination += "-" + ProtocolSuffix;
                    }
                    strDestination += ".xml";

                    // Subfolder named after BackupFolder.Zip; an existing copy with the same name
                    // is overwritten.
                    string zFolder = System.IO.Path.Combine( LogFolder, BackupFolder.Zip.ToString() );
                    if( !Directory.Exists( zFolder ) )
                        Directory.CreateDirectory( zFolder );

                    System.IO.File.Copy( ProtocolPath, System.IO.Path.Combine( zFolder, strDestination ), true );



                    //zpracuji logProtokol
                    var logProtocolpath = System.IO.Path.Combine( LogFolder, "LogProtocol.xml" );

                    // When the log protocol reports Failed, result is forced to -1, so the
                    // connector error status wins over the caller's code.
                    if( System.IO.File.Exists( logProtocolpath ) && !_SilentMode )
                    {
                        LogProtocol logProtocol = LogManager.Load( logProtocolpath );

                        if( logProtocol.Header.ResultState == States.Failed )
                            result = -1;

                        // One info line per exchange entity whose name maps to customer, order or
                        // product; all other entities are skipped.
                        foreach( var eei in logProtocol.Header.ExchangeEntityInfos )
                        {
                            var defName = TranslateItemToDefaultName( eei.Name );

                            if( string.IsNullOrEmpty( defName ) ) continue;

                            var t = FindTransferRecordTableByDefName( defName, logProtocol.Header.TransferRecordTables );
                            var name = LocalizeDefaultName( defName );


                            var lable = new Label();
                            // Counts show successes over total, so Count 10 with Unsuccess 3 gives
                            // "<action> <caption> : 7/10". Without a matching transfer table the
                            // line shows 0/0.
                            if( t != null )
                            {
                                lable.Text = string.Format( "{0} {1} : {2}/{3} ",
                                    logProtocol.Header.Action,
                                    name,
                                    t.Count - t.Unsuccess,
                                    t.Count );

                            }
                            else
                            {
                                lable.Text = string.Format( "{0} {1} : {2}/{3} ",
                                    logProtocol.Header.Action,
                                    name,
                                    0,
                                    0 );
                            }
                            // The label is given the panel's width so the whole line has room in
                            // the top-down flow.
                            lable.Width = this.flpInfos.Width;

                            this.flpInfos.Controls.Add( lable );

                            // Under the entity line, one link is added for each non-empty group of
                            // failed, with-errors and ignored records, in that order.
                            if( t != null )
                            {
                                CreateTransferRecordsLabel( t.TransferRecords, States.Failed, "StatesFailed" );
                                CreateTransferRecordsLabel( t.TransferRecords, States.WithErrors, "StatesWithErrors" );
                                CreateTransferRecordsLabel( t.TransferRecords, States.Ignored, "StatesIgnored" );
                            }


                        }

                        //chybove hlasky v komunikaci s data providerem
                        CreateErrorLabels( logProtocol.DataProviderSection, this.designerInfrastructure.LanguageManager.GetString( this, "ErrorInComWithExProg" ) );

                        //transformace
                        foreach( var item in logProtocol.TransformSection )
                        {
                            // The localized text is a format string; its placeholder receives the
                            // file name of this transformation's target data file.
                            CreateErrorLabels( item, String.Format( this.designerInfrastructure.LanguageManager.GetString( this, "ErrorInDatTransform" ), System.IO.Path.GetFileName( item.TargetDataFile ) ) );
                        }
                    }
                }
                catch
                {
                }
            }
            else
            {
                // Without a log folder there is nothing to open.
                lbtShowLogFolder.Enabled = false;
            }

            // Hidden first and shown again only for codes -1, 2 and 3.
            llbSendError.Visible = false;

            // Codes: 1 success, 2 finished with errors, 3 data exchange failure, 4 and 5
            // cancellations, -1 connector failure. Any other value leaves the label text
            // unchanged.
            switch( result )
            {
                case -1:
                    lblDataExchangeResult.Text = this.designerInfrastructure.LanguageManager.GetString( this, "ErrorFailedOnConnector" );
                    llbSendError.Visible = true;
                    break;
                case 1:
                    lblDataExchangeResult.Text = this.designerInfrastructure.LanguageManager.GetString( this, "ExchangeSuccess" );
                    break;
                case 3:
                    lblDataExchangeResult.Text = this.designerInfrastructure.LanguageManager.GetString( this, "ErrorFailedOnDatExch" );
                    llbSendError.Visible = true;
                    break;
                case 2:
                    lblDataExchangeResult.Text = this.designerInfrastructure.LanguageManager.GetString( this, "FinnishWithError" );
                    llbSendError.Visible = true;
                    break;
                case 5:
                    lblDataExchangeResult.Text = this.designerInfrastructure.LanguageManager.GetString( this, "CanceldByUser" );
                    break;
                case 4:
                    lblDataExchangeResult.Text = this.designerInfrastructure.LanguageManager.GetString( this, "Canceled" );
                    break;

            }
            // The full exception text is shown for every non-success code, except in silent mode.
            if( result != 1 && error != null && !_SilentMode ) // error message propragovat  - E_EXERROR
                MessageBox.Show( error.ToString() );
        }

        /// <summary>
        /// Adds a link only when some records have the given state. The handler keeps this filtered
        /// list, so the view opened later shows the records as they were when the link was built.
        /// </summary>
        private void CreateTransferRecordsLabel( System.Collections.Generic.List<DataConnectors.DataExchangeLayer.TransferRecord> transferRecords, States transferState, string LocalizationKey )
        {
            var filteredRecords = transferRecords.FindAll( tr => tr.TransferState == transferState );
            if( filteredRecords.Count > 0 )
            {
                var linkLabel = new LinkLabel();
                linkLabel.Text = designerInfrastructure.LanguageManager.GetString( this, LocalizationKey );
                // The link starts two characters after the first hyphen, so "Failed - show"
                // (hyphen at 7) links from index 9, the word "show". Text without a hyphen gives
                // IndexOf -1 and the link starts at index 1.
                linkLabel.LinkArea = new LinkArea( linkLabel.Text.IndexOf( '-' ) + 2, linkLabel.Text.Length );
                linkLabel.Width = flpInfos.Width;
                linkLabel.LinkClicked += ( sender, e ) =>
                {
                    var viewForm = new TransferRecordsViewForm( filteredRecords, designerInfrastructure );
                    viewForm.Text = String.Format( designerInfrastructure.LanguageManager.GetString( this, "ConnectedViaXML" ), EsName );
                    viewForm.ShowDialog();
                };

                flpInfos.Controls.Add( linkLabel );
            }
        }

        /// <summary>
        /// Adds a link only when the section holds error messages. The list is kept in Tag, and a
        /// click shows all error texts in one message box, one per line.
        /// </summary>
        private void CreateErrorLabels( MessageSection messageSection, string labelText )
        {
            var msgList = messageSection.GetMessagesByType( MessageType.Error );
            if( msgList.Count > 0 )
            {
                var label = new LinkLabel();
                label.Tag = msgList;
                label.Text = labelText;
                label.Width = flpInfos.Width;
                // Link starts two characters after the last hyphen, the same layout rule as in
                // CreateTransferRecordsLabel.
                label.LinkArea = new LinkArea( label.Text.LastIndexOf( "-" ) + 2, 100 );
                label.LinkClicked += ( sender, e ) =>
                {
                    var _msgList = (System.Collections.Generic.List<DataConnectors.Log.File.Message>)label.Tag;
                    var sbMsg = new StringBuilder();
                    for( int i = 0; i < _msgList.Count; i++ )
                    {
                        sbMsg.AppendLine( String.Format( "{0}", _msgList[i].Text ) );
                    }
                    MessageBox.Show( sbMsg.ToString() );
                };

                flpInfos.Controls.Add( label );
            }
        }

        #endregion

        #region event Handlers
        /// <summary>
        /// Expects a LinkLabel whose Tag holds a TransferRecordTable, and shows all its records
        /// whose state is not Success.
        /// </summary>
        private void lblExport_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            var recordsViewForm = new TransferRecordsViewForm( ((TransferRecordTable)((LinkLabel)sender).Tag).TransferRecords.FindAll( tr => tr.TransferState != States.Success ), designerInfrastructure );
            recordsViewForm.Text = String.Format( designerInfrastructure.LanguageManager.GetString( this, "ConnectedViaXML" ), EsName );
            recordsViewForm.ShowDialog();
        }

        /// <summary>
        /// The background send task calls this on the UI thread to report errors; silent mode
        /// suppresses it.
        /// </summary>
        public void ShowException( Exception ex )
        {
            if( !_SilentMode )
                MessageBox.Show( ex.ToString() );
        }
        #endregion

        #region event Hadlers



        /// <summary>
        /// Opens the log folder through the shell.
        /// </summary>
        private void linkLabel1_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            System.Diagnostics.Process.Start( new System.Diagnostics.ProcessStartInfo( this.LogFolder ) );
        }




        #endregion

        #region private Props
        #endregion

        #region components

        private System.Windows.Forms.LinkLabel lbtShowLogFolder;
        private System.Windows.Forms.Label lblDataExchangeResult;
        /// <summary>
        /// UpdateGuiData adds its info lines and links here and never removes controls, so a second
        /// call appends to the first.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel flpInfos;
        private System.Windows.Forms.LinkLabel llbSendError;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbtShowLogFolder = new System.Windows.Forms.LinkLabel();
            this.lblDataExchangeResult = new System.Windows.Forms.Label();
            this.flpInfos = new System.Windows.Forms.FlowLayoutPanel();
            this.llbSendError = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // lbtShowLogFolder
            // 
            this.lbtShowLogFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lbtShowLogFolder.AutoSize = true;
            this.lbtShowLogFolder.Location = new System.Drawing.Point( 20, 278 );
            this.lbtShowLogFolder.Name = "lbtShowLogFolder";
            this.lbtShowLogFolder.Size = new System.Drawing.Size( 119, 13 );
            this.lbtShowLogFolder.TabIndex = 6;
            this.lbtShowLogFolder.TabStop = true;
            this.lbtShowLogFolder.Text = "Otevřít složku logovaní";
            this.lbtShowLogFolder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.linkLabel1_LinkClicked );
            // 
            // lblDataExchangeResult
            // 
            this.lblDataExchangeResult.AutoSize = true;
            this.lblDataExchangeResult.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)) );
            this.lblDataExchangeResult.Location = new System.Drawing.Point( 20, 40 );
            this.lblDataExchangeResult.Name = "lblDataExchangeResult";
            this.lblDataExchangeResult.Size = new System.Drawing.Size( 41, 13 );
            this.lblDataExchangeResult.TabIndex = 9;
            this.lblDataExchangeResult.Text = "label2";
            // 
            // flpInfos
            // 
            this.flpInfos.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flpInfos.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpInfos.Location = new System.Drawing.Point( 17, 102 );
            this.flpInfos.Name = "flpInfos";
            this.flpInfos.Size = new System.Drawing.Size( 497, 127 );
            this.flpInfos.TabIndex = 12;
            // 
            // llbSendError
            // 
            this.llbSendError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left)));
            this.llbSendError.AutoSize = true;
            this.llbSendError.Location = new System.Drawing.Point( 439, 278 );
            this.llbSendError.Name = "llbSendError";
            this.llbSendError.Size = new System.Drawing.Size( 75, 13 );
            this.llbSendError.TabIndex = 13;
            this.llbSendError.TabStop = true;
            this.llbSendError.Text = "Odeslat chybu";
            this.llbSendError.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.llbSendError.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.lbSendError_LinkClicked );
            // 
            // ActionResult
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.llbSendError );
            this.Controls.Add( this.flpInfos );
            this.Controls.Add( this.lblDataExchangeResult );
            this.Controls.Add( this.lbtShowLogFolder );
            this.Name = "ActionResult";
            this.Size = new System.Drawing.Size( 535, 320 );
            this.ResumeLayout( false );
            this.PerformLayout();

        }
        #endregion
        #endregion

        private void lbSendError_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            SendError();
        }
        /// <summary>
        /// Everything up to the dialog runs on the UI thread. Zipping, clearing, uploading and
        /// mailing run on a background task so the form stays responsive.
        /// </summary>
        private void SendError()
        {
            // Remote parent directory for uploaded logs; ClearPath is called on it before each
            // upload.
            string strLogFolder = "EsErrorLog";
            shopInfo = designerInfrastructure.ShopInfo;
            //Vytvoreni layoutmodule.
            Quaretix.InShop.LayoutModule.LayoutModule layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule( designerInfrastructure.DbEngine, designerInfrastructure.LogObject, designerInfrastructure.CacheManager, designerInfrastructure.BusinessCore );
            //Nacteni adresy odesilatele ze TAGu.
            string sender = layoutModule.GetTag( "MailBasic" ).GetTagValue( "SenderAddress" ).ToString();
            string recipent = "help@support.example";
            // The sender comes from the SenderAddress value of the MailBasic tag, and the subject
            // starts with the shop's web server name.
            SendErrorLog sendErrorLog = new SendErrorLog( sender, recipent, shopInfo.WWWServer + " - Chyba penosu mezi inShop managerem a ES" );

            // Nothing is sent unless the dialog returns OK; the mail then uses the dialog's From,
            // To, Subject and Message.
            if( sendErrorLog.ShowDialog() == DialogResult.OK )
            {
                //Priprava promennych pro komunikaci s FTP.
                new Task( () =>
                 {
                     try
                     {
                         //Vytvoreni tmp zip složky na lokálu.
                         string guidTemp = Guid.NewGuid().ToString().Replace( "-", "" );
                         // Each upload goes to a new GUID-named subfolder such as EsErrorLog\<32
                         // hex digits>, which UploadZipToFTP creates with MKD.
                         string ftpDestinationFolder = @strLogFolder + "\\" + Guid.NewGuid().ToString().Replace( "-", "" );
                         string[] source = LogFolder.Split( '\\' );

                         // The zip is named after the last segment of LogFolder with hyphens
                         // removed, plus a second GUID, and is placed in the temp directory.
                         string sourceForZip = source[source.Length - 1].Replace( "-", "" );
                         string tempZip = Path.Combine( Path.GetTempPath(), sourceForZip + "_" + guidTemp + ".zip" );
                         string message = "";
                         bool isZIP = CreateZipFileToDestination( LogFolder, tempZip );
                         if( isZIP )
                         {
                             FileInfo fi = new FileInfo( tempZip );
                             string ftpPath = "";
                             //Nejdříve smažu adresář. Error message jsou vždy v nové složce.
                             ClearPath( strLogFolder, shopInfo.ExchangeUser, shopInfo.ExchangePassword );
                             //Upload souboru.
                             var isUpload = UploadZipToFTP( tempZip, ftpDestinationFolder, fi, out ftpPath );
                             // If zipping or the MKD step does not succeed, message stays empty
                             // and the mail is still sent with an empty body.
                             if( isUpload )
                             {
                                 message = string.Format( "{0}\n\nLog. složka na ftp: {1}", sendErrorLog.Message, ftpPath );
                             }

                         }
                         SendMail( shopInfo.ExchangeUser, shopInfo.ExchangePassword, sendErrorLog.From, sendErrorLog.To, message, sendErrorLog.Subject );
                     }
                     catch( Exception ex )
                     {
                         // Errors reach the UI thread only while the control has a handle and is
                         // not disposed; otherwise nothing is shown.
                         if( IsHandleCreated && !IsDisposed )
                             BeginInvoke( new System.Action( () => ShowException( ex ) ) );
                     }
                     finally
                     {
                         // Clearing shopInfo ends the period in which the helper methods may use
                         // it.
                         shopInfo = null;
                         layoutModule = null;
                     }

                 } ).Start();
            }
        }
        /// <summary>
        /// FTP metoda pro nahraní soubaoru na target.
        /// </summary>
        private bool UploadZipToFTP( string pSource, string pDestinationFolder, FileInfo pFileInfo, out string pFtpFilePath )
        {
            string ftpPath = "";
            pFtpFilePath = "";
            //Nejdříve je nutné vytvořit požadovanou složku na FTP.

            ftpPath = "ftp://" + shopInfo.FtpServer + "/" + pDestinationFolder.Replace( "\\", "/" );
            // MKD must answer PathnameCreated; any other success status returns false with
            // pFtpFilePath empty. An FTP error reply makes GetResponse throw a WebException
            // instead.
            var requestDir = (FtpWebRequest)WebRequest.Create( ftpPath );
            requestDir.Method = "MKD";
            requestDir.Credentials = new NetworkCredential( shopInfo.FtpUser, shopInfo.FtpPassword );
            var response = (FtpWebResponse)requestDir.GetResponse();

            if( response.StatusCode != FtpStatusCode.PathnameCreated )
            {
                response.Close();
                return false;
            }
            response.Close();
            //Cesta kam se bude daný soubor nahrávat.

            ftpPath = ftpPath + "/" + pFileInfo.Name;

            FtpWebRequest request = (FtpWebRequest)WebRequest.Create( ftpPath );
            request.Credentials = new NetworkCredential( shopInfo.FtpUser, shopInfo.FtpPassword );
            request.Method = "STOR";


            //nacteni souboru
            using( var fileStream = File.OpenRead( pSource ) )
            using( var ftpStream = request.GetRequestStream() )
            {
                // Streams the whole file into the STOR request; the temp zip is deleted only after
                // the copy completes.
                fileStream.CopyTo( ftpStream );
            }

            //smazani docasneho zip souboru
            if( File.Exists( pSource ) )
                File.Delete( pSource );

            // The returned path drops the scheme, as in server/EsErrorLog/<guid>/name.zip, and is
            // quoted in the mail body.
            pFtpFilePath = ftpPath.Replace( "ftp://", "" );
            return true;
        }
        private bool CreateZipFileToDestination( string pSourcePath, string pDestination )
        {
            // Zips the folder's contents without the folder itself as root. CreateFromDirectory
            // throws if the destination exists, and the GUID in the name keeps each one new.
            ZipFile.CreateFromDirectory( pSourcePath, pDestination, CompressionLevel.Fastest, false );
            if( !File.Exists( pDestination ) )
                return false;

            return true;
        }
        private void SendMail( string pUser, string pPassword, string pSender, string pRecipent, string pMessage, string pSubject )
        {
            try
            {
                // The endpoint is the shop's MailService.asmx; transport security is used only
                // when the shop has HTTPS enabled.
                string adress = shopInfo.getWebServiceUrl( "MailService.asmx" );
                EndpointAddress remoteAddress = new EndpointAddress( adress );

                BasicHttpBinding httpBinding = new BasicHttpBinding();
                httpBinding.AllowCookies = true;
                if( shopInfo.HTTPSIsEnabled )
                    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;

                MailServiceSoapClient mailService = new MailServiceSoapClient( httpBinding, remoteAddress );

                MailServices.RequestResult result = mailService.SendMail( pUser, pPassword, pSender, pRecipent, pSubject, pMessage, false );
                // A false result becomes an exception carrying ErrorType and Message. It, like any
                // transport error, is wrapped in a generic exception that reaches SendError's
                // catch.
                if( !result.Result )
                {
                    string resultMessage = "ErrorType: " + result.ErrorType;
                    resultMessage += "\nMessage: " + result.Message;
                    throw new Exception( resultMessage );
                }
            }
            catch( Exception ex )
            {
                throw new Exception( "Něco je špatně!", ex );
            }
        }
        private void ClearPath( string pPath, string pUser, string pPassword )
        {
            try
            {
                // Same endpoint and binding setup as SendMail, but for EsClearLogService.asmx and
                // without cookies.
                string adress = shopInfo.getWebServiceUrl( "EsClearLogService.asmx" );
                EndpointAddress remoteAddress = new EndpointAddress( adress );

                BasicHttpBinding httpBinding = new BasicHttpBinding();
                if( shopInfo.HTTPSIsEnabled )
                    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;

                EsClearLogServiceSoapClient esClearLogService = new EsClearLogServiceSoapClient( httpBinding, remoteAddress );

                EsClearLogService.RequestResult result = esClearLogService.ClearDirectory( pPath, pUser, pPassword, 5 );
                if( !result.Result )
                {
                    string resultMessage = "ErrorType: " + result.ErrorType;
                    resultMessage += "\nMessage: " + result.Message;
                    throw new Exception( resultMessage );
                }
                // The count the service returns in result.Message is only written to the console.
                System.Console.WriteLine( "Bylo smazano " + result.Message + " logovacich slozek." );
            }
            catch( Exception ex )
            {
                throw new Exception( "Něco je špatně!", ex );
            }
        }
    }
    #endregion
}

/*
 * Hosts a progress view for one data-exchange run at a time and forwards most of its settings to a
 * `MainExchanger`. One of the `InitCore` overloads must run first. It creates the exchanger and
 * subscribes this control's handlers, and nearly every property reads or writes
 * `_Exchanger.UserData`. `RunActionAsync` then refuses or allows the run when another exchange is
 * active, checks restrictions for uploads and synchronisation, and calls the exchanger method
 * chosen by `ExchangeMethod`. Exchanger events add grid rows keyed by Guids, move the progress bar
 * and finally report a `ResultData` through `OnCompletedAction`. `DeInitCore` detaches the
 * handlers and releases the exchanger's SQL connection.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.ComponentModel;

using System.IO;
using System.Collections;
using System.Xml;
using System.Text;

using System.Resources;
using System.Security;
using System.Security.Permissions;
using System.Security.Policy;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Quaretix.InShop.Misc.Configuration;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.Encryption;
using Quaretix.InShop.ProtocolLayer;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.GUI.Dialogs;
using System.Collections.Generic;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.BusinessLayer.ExternalControlData;
using Quaretix.InShop.Misc.Logging.Core;
using Quaretix.InShop.DataExchange.Parcels;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.Services.Localization;
using Quaretix.InShop.Services;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Services.Core;

namespace Quaretix.InShop.DataExchange
{
  /// <summary>
  /// Summary description for ExchangeControl.
  /// </summary>
  public class ExchangeClientControl : System.Windows.Forms.Control
  {
    /// <summary>
    /// Last result passed to `_Exchanger_onExchangeCompleted`; it stays null until the first run
    /// completes, and `LicenceRestrictionsBroken` does not store its result here.
    /// </summary>
    private ResultData _ResultData = null;

    private ProgressGrid progressGrid; 
    private DataGrid errorGrid;
    /// <summary>
    /// Holds the answer of the last cancel confirmation; the decision to cancel is taken from it
    /// immediately in `btnCancel_Click`.
    /// </summary>
    private bool _Cancel; 
    private bool _DisabledConfirmCancel = false;
    /// <summary>
    /// Read by `ConfirmCancelOperation`: while it equals `LICENCE_BROKEN`, the cancel confirmation
    /// dialog is skipped and the cancel is treated as confirmed.
    /// </summary>
    public EnumFinishState finishState;
    private System.Windows.Forms.ImageList progressImages;
    private Panel panel;
    private ProgressBar progressBar;
    private Button btnCancel;
    private Label lblLegendCaption;
    private Label lblLegend;
    private Quaretix.InShop.Designer.Languages.LanguageManager langManager;
    /// <summary>
    /// Set once a cancel has been requested so that repeated Storno clicks or `StopExchange` calls
    /// do not cancel the exchanger again. It is cleared when a run starts and when the exchanger
    /// reports completion.
    /// </summary>
    private bool _CancelPanding;
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Shared by every instance of the control. It is built during type initialisation, so an
    /// exception from its constructor surfaces as a `TypeInitializationException` on first use of
    /// the class.
    /// </summary>
    internal static InstanceInfoClass InstanceInfo = new InstanceInfoClass();
    /// <summary>
    /// Interni trida pro info o tride
    /// </summary>
    internal class InstanceInfoClass
    {
      /// <summary>
      /// Resource strings looked up by numeric id or by key throughout the control come from this
      /// manager once a language has been selected.
      /// </summary>
      private Quaretix.InShop.Designer.Languages.LanguageManager _LangManager = new Quaretix.InShop.Designer.Languages.LanguageManager();

      /// <summary>
      /// Points the manager at the "languages" folder under the installation root, loads the files
      /// and selects "cs-CZ". If that language cannot be selected, construction throws, and with it
      /// the static initialisation of the control.
      /// </summary>
      public InstanceInfoClass()
      {
        // Nastavime adresar, kde se nachazeji jazyka
        _LangManager.LanguageDirectory = System.IO.Path.Combine(InshopInstaller.GetRoot(),"languages");
        // Nacteme jazyka
        LangManager.LoadLanguages();
        if (!LangManager.SelectLanguage("cs-CZ"))
          throw new Exception("Invalid lang");
      }

      /// <summary>
      /// Language manager pro konkretni tridu
      /// </summary>
      public Quaretix.InShop.Designer.Languages.LanguageManager LangManager
      {
        get { return _LangManager;  }
      }

    }

    /// <summary>
    /// Signature of `OnCompletedAction`; it receives either the exchanger's final `ResultData` or a
    /// locally built one with `Result` set to `LICENCE_BROKEN`.
    /// </summary>
    public delegate void CompletedAction(ResultData Args);

    /// <summary>
    /// The explicit values order the outcomes from worst to best, with ERROR at 0 and COMPLETED at
    /// 3.
    /// </summary>
    public enum EnumExchangeResult : int
    {
      ERROR = 0,
      COMPLETEDWITHERRORS = 1,
      CANCELED = 2,
      COMPLETED = 3,
    }

    private bool _ImportFromInshop3;
    private XmlDocument _ImportCSVSchema;
    private String _UserName;
    private String _Password;
    private string _TxtTransformType; //by typ transformace uvnitr assembly s tridami
    private EnumExchangeFile _ExportTypeFile;
    private bool _SuppressErrorMessage;
    private string _DestDir; // adresar pro docasny ZIP pred odeslanim na server
    private string _InputDir; // adresar odkud se naplnuje databaze (import ze standardniho XML souboru s Products a Pricelists)
    private String _StoreRoom;

    /// <summary>
    /// Chooses which exchanger method `RunActionAsync` calls; it is held only by this control and
    /// is also written into the debug log lines.
    /// </summary>
    private EnumExchangeMethod _ExchangeMethod; // umožnění nastavit jiný exchange než v configu

    /// <summary>
    /// Used by `CheckRestrictions` only when `ConfigManager` is null; that method may rewrite it to
    /// end with "config.xml".
    /// </summary>
    public string ConfigPath{ get; set;}
    public ConfigManager ConfigManager { get; set; }

    /// <summary>
    /// Created anew by each `InitCore` call. Every property that goes through `UserData`
    /// dereferences it, so those properties throw `NullReferenceException` until an `InitCore`
    /// overload has run.
    /// </summary>
    private MainExchanger _Exchanger;

    /// <summary>
    /// dictionary registered legend providers
    /// </summary>
    private Dictionary<System.Type, bool> _legendProviders;

    /// <summary>
    /// aktualní záznam køivky postupu pøenosù
    /// </summary>
    private int ActionCursor;

    public event CompletedAction OnCompletedAction;
    public event EventHandler<ProgressChangedEventArgs> OnProgressChanged;

    public event EventHandler<DebugEventArgs> OnDebug;

    public ExchangeClientControl():base()
    {
      // The designer-built controls must exist before the progress grid is added, because the grid
      // goes into `panel` and takes `progressImages`.
      InitializeComponent();

      // aby se naplnil language manager pro tuto tridu
      InstanceInfo.LangManager.LanguageDirectory = System.IO.Path.Combine(InshopInstaller.GetRoot(),"languages");
      // Repeats the language loading already done by the static instance's constructor, so each
      // new control reloads the language files from disk.
      InstanceInfo.LangManager.LoadLanguages();
      if (!InstanceInfo.LangManager.SelectLanguage("cs-CZ"))
        throw new Exception("Invalid lang");

      // The grid is created in code rather than by the designer and is filled to the panel. Its
      // rows are later addressed only by the Guids returned from `AddAction` and `AddSubAction`.
      progressGrid = new ProgressGrid(InstanceInfo.LangManager);
      panel.Controls.Add(progressGrid);
      progressGrid.Dock = DockStyle.Fill;
      progressGrid.ImageList = progressImages;

    }

    /// <summary>
    /// Like most properties below, this passes straight through to `_Exchanger.UserData`, so the
    /// value lives on the exchanger and is lost when a later `InitCore` replaces it.
    /// </summary>
    public SpecialImportProduct SpecialImportData
    {
      get { return _Exchanger.UserData.SpecialImportData; }
      set { _Exchanger.UserData.SpecialImportData = value; }
    }

    public bool ResizeBigProductThumbs
    {
      get { return _Exchanger.UserData.ResizeBigProductThumbs; }
      set { _Exchanger.UserData.ResizeBigProductThumbs = value; }
    }


    public int MaxThumbWidth
    {
      get { return _Exchanger.UserData.MaxThumbWidth; }
      set { _Exchanger.UserData.MaxThumbWidth = value; }
    }

    public int MaxThumbHeight
    {
      get { return _Exchanger.UserData.MaxThumbHeight; }
      set { _Exchanger.UserData.MaxThumbHeight = value; }
    }

    public void ClearProgress()
    {
      // Removes every action row from the grid; it leaves the progress bar and legend unchanged.
      if (progressGrid!=null) {
        progressGrid.Rows.Clear();
        progressGrid.Refresh();
      }
    }

    public bool ImportFromInshop3
    {
      get { return _Exchanger.UserData.ImportFromInshop3; }
      set { _Exchanger.UserData.ImportFromInshop3 = value; }
    }

    public String CSVImportPictureFile
    {
      get { return _Exchanger.UserData.CSVImportPictureFile; }
      set { _Exchanger.UserData.CSVImportPictureFile = value;  }
    }

    public UserFilters.Filter Filter
    {
      get { return _Exchanger.UserData.Filter; }
      set { _Exchanger.UserData.Filter = value;  }
    }

    /// <summary>
    /// Urceni, zda se budou odesilat xml soubory, ktere obsahuji inserty
    /// </summary>
    public bool InsertImportDisabled 
    {
      get { return _Exchanger.UserData.InsertDisabled; }
      set { _Exchanger.UserData.InsertDisabled = value;  }
    }

    public bool LegendVisible
    {
      get { return lblLegend.Visible; }
      // The caption and the legend text are always shown or hidden together;
      // `RegisterDetailLegend` turns both on when the first legend arrives.
      set { lblLegend.Visible = value; lblLegendCaption.Visible = value; }
    }

    public TxtExportAttrs TxtExportAttrs
    {
      get { 
        return _Exchanger.UserData.TxtExportAttribs;
      }
    }

    public XmlDocument ImportCSVSchema
    {
      get { return _Exchanger.UserData.ImportCSVSchema;  }
      set { _Exchanger.UserData.ImportCSVSchema = value;  }
    }

    public String UserName
    {
      get { return _UserName;  }
      set { _UserName = value;  }
    }

    public String Password
    {
      get { return _Password;  }
    }

    public bool SendNewsLetter
    {
      get { return _Exchanger.UserData.SendNewsLetter;  }
      set { _Exchanger.UserData.SendNewsLetter = value;  }
    }
    public String ImportFileInfoPath
    {
      get { return _Exchanger.UserData.ImportFileInfoPath;  }
      set { _Exchanger.UserData.ImportFileInfoPath = value;  }
    }
    public string ImportFileRootDir
    {
      get { return _Exchanger.UserData.ImportFileRootDir; }
      set { _Exchanger.UserData.ImportFileRootDir = value; }
    }

    public EnumImportMode ForcedImportType
    {
      // `UserData` stores the mode as an int, so any int value round-trips through the enum cast,
      // including values with no named member.
      get { return (EnumImportMode)_Exchanger.UserData.ForcedImportType; }
      set { _Exchanger.UserData.ForcedImportType = (int)value; }
    }

    /// <summary>
    /// Indikuje, zda se má generovat tabulka s výpisem všech importovaných souborù
    /// </summary>
    public bool CreateImportFileList
    {
      get { return _Exchanger.UserData.CreateImportFileList; }
      set { _Exchanger.UserData.CreateImportFileList = value; }
    }

    public bool ShowMailingPreview
    {
      get { return _Exchanger.UserData.WithPreview;  }
      set { _Exchanger.UserData.WithPreview = value;  }
    }

    public List<string> AccountGroups
    {
      get
      {
        return _Exchanger.UserData.AccountGroups;
      }
      set
      {
        _Exchanger.UserData.AccountGroups = value;
      }
    }

    /// <summary>
    /// identifikátor jazyka , ve kterém se budou odesílat, pøipravovat informace na
    /// server
    /// </summary>
    public int IDSelectedlanguage
    {
      get { return _Exchanger.UserData.IDSelectedLanguage; }
      set { _Exchanger.UserData.IDSelectedLanguage = value; }
    }

    /// <summary>
    /// Kód jazyka (shoda dat v column Code v tabulce Language), do kterého se mají data exportovat
    /// </summary>
    public string LanguageCode
    {
      get { return _Exchanger.UserData.LanguageCode; }
      set { _Exchanger.UserData.LanguageCode = value; }
    }

    public string TxtTransformAssembly
    {
      get { return _Exchanger.UserData.TxtTransformAssembly; }
      set { _Exchanger.UserData.TxtTransformAssembly = value; }
    }
    public string TxtTransformType
    {
      get { return _Exchanger.UserData.TxtTransformType; }
      set { _Exchanger.UserData.TxtTransformType = value; }
    }

    public bool VisibleCancelButton
    {
      get { return btnCancel.Visible;  }
      set { btnCancel.Visible = value;  }
    }

    public EnumExchangeFile ExportTypeFile
    {
      get { return (EnumExchangeFile)_Exchanger.UserData.ExportFileType;  }
      set { 
        // Choosing `FILE` also switches on `FilePathWithObjectDef`, and any other type switches it
        // off, so the two settings cannot be set independently through this property.
        _Exchanger.UserData.ExportFileType = (int)value;
        _Exchanger.UserData.FilePathWithObjectDef = value==EnumExchangeFile.FILE;
      }
    }

    public bool SuppressErrorMessage
    {
      get { return _SuppressErrorMessage;  }
      set { _SuppressErrorMessage = value;  }
    }

    public String ProtocolPath
    {
      get { return _Exchanger.UserData.ProtocolPath;  }
      set { _Exchanger.UserData.ProtocolPath = value;  }
    }

    public String DestDir
    {
      get { return _Exchanger.UserData.DestDir;  }
      set { _Exchanger.UserData.DestDir = value;  }
    }

    public bool AppendTimeStampToDestFiles
    {
      get { return _Exchanger.UserData.AppendTimeStampToDestFiles; }
      set { _Exchanger.UserData.AppendTimeStampToDestFiles = value; }
    }

    public string TimeStamp
    {
      get { return _Exchanger.UserData.TimeStamp; }
      set { _Exchanger.UserData.TimeStamp = value; }
    }

    public String InputDir
    {
      get { return _InputDir;  }
      set { _InputDir = value;  }
    }

    /// <summary>
    /// Pokud chceme vyvolat storno operace programove, je potreba pouzit tuto metodu.
    /// Vola metodu btnCancel_Click predavajic jeji argumenty, pokud jsou zadany,
    /// tyto paramatry nikde nejsou pouzity a jsou predavany do base metody
    /// </summary>
    /// <param name="e"></param>
    public void btnCancel_Click(EventArgs e)
    {
      // Gives callers a programmatic Storno that goes through the same confirmation and
      // cancel-once logic as a click on the button.
      btnCancel_Click(this, e);
    }


    public String StoreRoom
    {
      get { return _StoreRoom;  }
      set { _StoreRoom = value;  }
    }

    public string ServerPassword
    {
      // Write-only: the server password is stored on the exchanger and cannot be read back through
      // the control.
      set { _Exchanger.UserData.ServerPassword = value; }
    }



    public string ServerUser
    {
      get { return _Exchanger.UserData.ServerUser;  }
      set { _Exchanger.UserData.ServerUser = value;  }
    }


    public bool InShop3Emulation
    {
      get { return _Exchanger.UserData.InShop3Emulation;  }
      set { _Exchanger.UserData.InShop3Emulation = value;  }
    }

    public int ExchangeMode
    {
      // `UserData` keeps an `EnumExchangeMode`, while callers see a plain int, so no range check
      // is made on the value.
      get { return (int)_Exchanger.UserData.ExchangeMode;  }
      set { _Exchanger.UserData.ExchangeMode = (EnumExchangeMode)value;  }
    }

    public BusinessCore.EnumMasterMode MasterMode
    {
      get { return (BusinessCore.EnumMasterMode)_Exchanger.UserData.MasterMode;  }
      set { _Exchanger.UserData.MasterMode = (short)value;  }
    }

    public string MasterParams
    {
      get { return _Exchanger.UserData.MasterParams;  }
      set { _Exchanger.UserData.MasterParams = value;  }
    }

    public string OtherExchangeParams
    {
      get { return _Exchanger.UserData.OtherExchangeParams;  }
      set { _Exchanger.UserData.OtherExchangeParams = value;  }
    }

    public DateTime DateFrom
    {
      get { return _Exchanger.UserData.From;  }
      set { _Exchanger.UserData.From = value;  }
    }

    public DateTime DateChanged
    {
      get { return _Exchanger.UserData.DateChanged;  }
      set { _Exchanger.UserData.DateChanged = value;  }
    }

    public string ExchangeType
    {
      get { return _Exchanger.UserData.ExportType;  }
      set
      {
        _Exchanger.UserData.ExportType = value;

        // Setting the exchange type also lazily opens the debug log and writes a start line
        // containing the current `StartingContext` and `ExchangeMethod`.
        LogInit();
      }
    }

    public int ExchangeTypeNum
    {
      get { return _Exchanger.UserData.ExportTypeNum;  }
      set { _Exchanger.UserData.ExportTypeNum = value;  }
    }

    public string[] SelectedUIDs
    {
      get { return _Exchanger.UserData.SelectedUIDs; }
      set { _Exchanger.UserData.SelectedUIDs = value; }
    }

    public string ImportXmlSchema
    {
      get { return _Exchanger.UserData.ImportXmlDocument;  }
      set { _Exchanger.UserData.ImportXmlDocument = value;  }
    }

    /// <summary>
    /// adresar vstupnich max.3 xml souboru pro transformaci
    /// </summary>
    public string XslInputDir
    {
      get { return _Exchanger.UserData.XslInputDir; }
      set { _Exchanger.UserData.XslInputDir = value; }
    }

    /// <summary>
    /// adresar vystupnich souboru po transformaci
    /// </summary>
    public string XslOutputDir
    {
      get { return _Exchanger.UserData.XslOutputDir; }
      set { _Exchanger.UserData.XslOutputDir = value; }
    }

    /// <summary>
    /// adresar externich xslt transformacnich sablon
    /// </summary>
    public string XslTransformationTemplateDir
    {
      get { return _Exchanger.UserData.XslTransformationTemplatesDir; }
      set { _Exchanger.UserData.XslTransformationTemplatesDir = value; }
    }

    /// <summary>
    /// transformacni zaznamy; jsou to externi transformacni sablona nebo instance objektu
    /// rozhrani IDataTransformControl z dostupneho/ch assembly v ramci adresare
    /// programu / dll (noregister)
    /// </summary>
    public XslTransformationList XslTransformations
    {
      get { 
        // Lazily creates an empty list so callers can add transformations without first assigning
        // one.
        if (_Exchanger.UserData.XslTransformations == null)
          _Exchanger.UserData.XslTransformations = new XslTransformationList();

        return _Exchanger.UserData.XslTransformations; }
      set { _Exchanger.UserData.XslTransformations = value; }
    }

    /// <summary>
    /// xml schema pro transformaci do jednoho vystupniho xml souboru
    /// </summary>
    public string ExportXmlSchema
    {
      get { return _Exchanger.UserData.ExportXmlDocument;  }
      set { _Exchanger.UserData.ExportXmlDocument = value;  }
    }

    #region Operace s datovym skladem

    public bool WithFiles
    {
      get { return _Exchanger.UserData.WithPictures;  }
      set { _Exchanger.UserData.WithPictures = value;  }
    }

    public bool ContinueOnFilesUploadError
    {
      get { return _Exchanger.UserData.ContinueOnFilesUploadError;  }
      set { _Exchanger.UserData.ContinueOnFilesUploadError = value;  }
    }

    public bool OnlyChangedFiles
    {
      get { return _Exchanger.UserData.OnlyChangedFiles;  }
      set { _Exchanger.UserData.OnlyChangedFiles = value;  }
    }

    /// <summary>
    /// Při hromadném importu její originál kopírovat do zadané složky key=InputDir
    /// </summary>
    public bool CopyDownloadedXMLs
    {
      get { return _Exchanger.UserData.CopyDownloadedXMLs;  }
      set { _Exchanger.UserData.CopyDownloadedXMLs = value;  }
    }

    public string CopyDownloadedXMLsDestDir
    {
      get { return _Exchanger.UserData.CopyDownloadedXMLsDestDir;  }
      set { _Exchanger.UserData.CopyDownloadedXMLsDestDir = value;  }
    }

    #endregion
    /// <summary>
    /// Zjisti, zda je jiz nastaveno ES
    /// </summary>
    /// <returns></returns>
    public bool SettingAlreadyExists()
    {
      // Has the side effect of setting the selected language id to 1 before the exchanger checks
      // whether the ES setting exists.
      IDSelectedlanguage = 1;
      return _Exchanger.IsESEnabled();
    }

    /// <summary>
    /// Inicializace importu ze zadavaciho SW (ES), metoda plni vnitrni promenne
    /// a scita je se session ES
    /// </summary>
    /// <param name="configPath"></param>
    /// <returns></returns>
    public bool InitImportFromES(String configPath)
    {
      // The settings form reaches back into this control through `ExControl`, for example through
      // `SettingAlreadyExists` on the dialog-free path.
      ESSettings frm = new ESSettings();
      frm.ExControl = this;
      DialogResult dr = DialogResult.OK;

      // Shows the dialog when `RunForm` returns true. Otherwise it shows the dialog when no data
      // store is found, or when one is found but `SettingAlreadyExists` reports false. In the
      // remaining case no dialog appears and `dr` keeps its initial `OK`.
      if (frm.RunForm(configPath))
      {
        // preskakuje se pokud je config personalizovan a existuje datovy sklad s db
        dr = frm.ShowDialog(this);
      }
      else
      {
        // nova instalace
        if (!frm.TestDataStore())
        {
          // neexistuji personalizovane informace
          dr = frm.ShowDialog(this);
        }
        else
        {
          // existuji informace o personalizaci
          // vyzadame Login, pokud session v datech neni
          if (!SettingAlreadyExists())
          {
            // vyzadame Login, pokud session v datech neni
            dr = frm.ShowDialog(this);
          }
        }
      }
      // True either when no dialog was needed or when the user confirmed it with OK.
      return dr == DialogResult.OK;
    }

    /// <summary>
    /// Inicializace importu ze zadavaciho SW (ES), metoda pouziva info o ES z datoveho
    /// skladu s rootem storeRoom nebo z datoveho skladu s.name = storeName
    /// </summary>
    /// <param name="ConfigPath"></param>
    /// <param name="User"></param>
    /// <param name="Password"></param>
    /// <param name="StoreRoom"></param>
    /// <param name="storeName"></param>
    /// <param name="useAutoCredentials"></param>
    public void InitImportFromES(string ConfigPath, string UserName, string Password, string StoreRoom, string StoreName, bool UseAutoCredentials)
    {
      ESSettings frm = new ESSettings();
      frm.ExControl = this;

      // Upravime StoreRoom podle zadaneho StoreName
      if (!String.IsNullOrEmpty(StoreName))
      {
        // When both a store name and a store room are given, they must resolve to the same room
        // after trimming, or the call throws. When only the name is given, the room is taken from
        // it.
        string storeRoomByName = frm.FindStoreRoomByName(ConfigPath, StoreName);
        if (!String.IsNullOrEmpty(StoreRoom))
        {
          if (StoreRoom.Trim() != storeRoomByName.Trim())
            throw new UserMessageException("Parametry StoreRoom (" + StoreRoom + ") a StoreName (" + StoreName + ") nepatří stejnému datovému skladu!");
        }
        else
          StoreRoom = storeRoomByName;
      }

      if (UseAutoCredentials)
      {
        // Auto credentials replace whatever user name and password the caller passed in.
        frm.GetAutoCredentials(ConfigPath, StoreRoom, out UserName, out Password);
      }

      try
      {
        // Login failures are turned into a `UserMessageException` with the same localised text for
        // both a wrong password and an unknown account. Other exceptions pass through unchanged.
        InitCore(ConfigPath, UserName, Password, StoreRoom, "InitImportFromES");
      }
      catch (Quaretix.InShop.Misc.Exceptions.EInvalidPassword)
      {
        throw new UserMessageException(InstanceInfo.LangManager.GetString(2183));
      }
      catch (Quaretix.InShop.Misc.Exceptions.EAccountNotFound)
      {
        throw new UserMessageException(InstanceInfo.LangManager.GetString(2183));
      }

      // Initialisation alone is not enough: without an existing ES setting the call fails even
      // after a successful login.
      if (!SettingAlreadyExists())
        throw new UserMessageException(InstanceInfo.LangManager.GetString(2181));

    }

    public bool InitImportFrom3(string configPath, int SessionID, string StoreRoom)
    {
      // Uses the session-id overload, which neither stores credentials on the control nor fills
      // the `MSRestrictions` singleton.
      InitCore(configPath, SessionID, StoreRoom, "InitImportFrom3");

      if (!SettingAlreadyExists())
      {
        MessageBox.Show("Ekonomický systém není nastaven. Nastavíte jej v agendě Nastavení/nastavení pro ekonomické systémy.", "Import dat ze Quaretix inShop 3", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        // Returns false after telling the user with a message box, rather than throwing as the
        // credential-based overload does.
        return false;
      }
      else
        return true;
    }


    /// <summary>
    /// Nastaví jiný import nez běžně z konfiguraèního souboru
    /// </summary>
    public EnumExchangeMethod ExchangeMethod
    {
      get { return _ExchangeMethod; }
      set { this._ExchangeMethod = value; }
    }



    public bool IsExchangeEncryption
    {
      get { return _Exchanger.UserData.IsExchangeEncryption;  }
      set
      {
        _Exchanger.UserData.IsExchangeEncryption = value;
        // Every assignment of true generates a fresh random password, passes 20 to
        // `GenerateRNGPassword`, and derives a new key from the result. Toggling the flag on twice
        // therefore replaces the key, while setting false leaves the old key in place.
        if (value)
        {
          // generuji náhodné heslo
          string password = AesEncryption.GenerateRNGPassword(20);
          _Exchanger.UserData.ExchangeEncryptionKey = AesEncryption.GenerateKey(password);
        }

      }
    }

    public MainExchanger Exchanger
    {
      get { return _Exchanger; }
    }

    private string GetActionDescription(string ActionName)
    {
      try
      {
        // Parses the name case-insensitively into the main-action enum and uses the enum's integer
        // value as an index into the label array. Names that do not parse, and values at or past
        // the array's length, fall back to the raw name.
        Texts.EnumMainActions action = (Texts.EnumMainActions)Enum.Parse(typeof(Texts.EnumMainActions), ActionName, true);
        if ((int)action < Texts.MainActionLabels.Length)

          return Texts.MainActionLabels[(int)action];

        return ActionName;
      }
      catch (Exception)
      {
        return ActionName;
      }
    }
    private string GetSubActionDescription(string ActionName)
    {
      try
      {
        // Same lookup as `GetActionDescription`, but against the sub-action enum and its label
        // array.
        EnumAction subaction = (EnumAction)Enum.Parse(typeof(EnumAction), ActionName, true);
        if ((int)subaction < Texts.SubActionLabels.Length)
          return Texts.SubActionLabels[(int)subaction];

        return ActionName;
      }
      catch (Exception)
      {
        return ActionName;
      }
    }

    public void _Exchanger_OnInitAction(MainExchanger.InitActionArgs args)
    {
      // Called when the exchanger starts a main action. It sets the action's maximum and adds one
      // sub-action row per object table.
      ProgressAction pa = progressGrid.GetAction(args.GuidAction);
      pa.MaximumProgress = (long)args.MaxValue;
      if (args.UserData is List<MainExchanger.ObjectTable>)
      {
        List<MainExchanger.ObjectTable> otables = args.UserData as List<MainExchanger.ObjectTable>;
        for (int i = 0; i < otables.Count; i++)
        {
          // A table with an empty Guid gets a newly generated row Guid. A preset Guid is reused as
          // the row key, so later events can address the row by the Guid already known to the
          // exchanger. Either way the Guid is written back into the table.
          if (otables[i].guid == Guid.Empty)
            otables[i].guid = progressGrid.AddSubAction(args.GuidAction, otables[i].Description, "", 0, 0, -1);
          else
            otables[i].guid = progressGrid.AddSubAction(otables[i].guid, args.GuidAction, otables[i].Description, "", 0, 0, -1, false);
        }

      }
      else if (args.UserData is List<MainExchanger.ImportObjectTable>)
      {   // SynchronDataInit
        List<MainExchanger.ImportObjectTable> otables = args.UserData as List<MainExchanger.ImportObjectTable>;
        for (int i = 0; i < otables.Count; i++)
        {
          if (otables[i].Guid == Guid.Empty)
            otables[i].Guid = progressGrid.AddSubAction(args.GuidAction, otables[i].Description, "", 0, 0, -1);
          else
            otables[i].Guid = progressGrid.AddSubAction(otables[i].Guid, args.GuidAction, otables[i].Description, "", 0, 0, -1, false);
        }
      }
      else
      {
      }
      // Image index 1 is the "_actual" image in `progressImages`, marking this action as the one
      // in progress.
      progressGrid.SetActionImage(args.GuidAction,1);
      progressGrid.FocusAction(args.GuidAction);
      progressGrid.UpdateGridLayout();
      // Signalled only after every row Guid has been written back into the tables, so whatever
      // waits on this signal sees complete Guids.
      args.InitFinishedSignal.Set();
    }

    public void _Exchanger_OnFinishSubAction(MainExchanger.FinishSubActionArgs args)
    {
      ProgressAction pa = progressGrid.GetAction(args.ParentGuid);
      double value = pa.Progress;
      // The parent's progress bar share grows by one sub-action's part of 100. For example, with
      // `MaximumProgress` 8 the quotient is 12.5, which `Math.Round` (banker's rounding) makes 12.
      value = 1d / pa.MaximumProgress * 100;

      int result = Convert.ToInt32(Math.Round(value));
      // The increment is applied only while the result stays strictly below the maximum, so
      // finishing sub-actions never fills the bar by themselves; `_Exchanger_OnFinishAction` sets
      // it to whole-action steps.
      if (progressBar.Value + result < progressBar.Maximum)
        progressBar.Value = progressBar.Value + result;

      // nastaveni akci na DONE, pokud je to subAction
      pa = progressGrid.GetSubAction(args.Guid);
      // The Guid may belong to a row that is not a sub-action, in which case only the overall bar
      // moved.
      if (pa != null)
      {
        pa = progressGrid.GetSubAction(args.Guid);
        pa.Progress = pa.MaximumProgress;

        // The generic image is set first, then `SetSubActionImage` may replace it according to the
        // finish state. Unhandled states keep image 1.
        progressGrid.SetSubActionImage(args.Guid, 1); // zaskrtnuta ok-ka, nastavim obrazek
        //Dekoduju error a nastavim obrazek ok, ok s warning,error
        SetSubActionImage(args.Guid, args.State);

        progressGrid.FocusAction(args.Guid);
        progressGrid.UpdateGridLayout();
      }
    }

    internal void _Exchanger_OnNextAction(MainExchanger.NextActionArgs args)
    {
      // aktualizovat progress u guid MainAction
      ProgressAction paction = progressGrid.GetAction(args.ParentGuid);
      // Each next sub-action advances its parent main action's progress by exactly one step.
      progressGrid.ProgressAction(args.ParentGuid, paction.Progress + 1, "");

      // ve vnitrnich akcích není potřeba hledat, pokud je už guid nastaven
      ProgressAction pa = progressGrid.GetSubAction(args.Guid);
      // An unknown Guid means the sub-action has no row yet. It is added with the Guid the
      // exchanger supplied, and the returned Guid is written back to `args` for the caller.
      if (pa == null)
      {
        string sdata = GetSubActionDescription(args.Action);

        // Passing `args.Guid` lets the row keep the caller's key; the label comes from the
        // sub-action enum text, or the raw action name if none matches.
        args.Guid = progressGrid.AddSubAction(args.Guid, args.ParentGuid, sdata, "", 1, 0, args.MaxActionValue, args.IsFileSize);
        progressGrid.UpdateGridLayout();
        if (args.ActionCategory != LoggingActionCategory.None)
        {
          pa = progressGrid.GetSubAction(args.Guid);
          pa.ActionCategory = (int)args.ActionCategory;
        }
      }
      else
      {
        pa = progressGrid.GetSubAction(args.Guid);
        // An existing row is reused for the next phase: its maximum and file-size flag are
        // replaced, and it is marked current again.
        pa.MaximumProgress = args.MaxActionValue;
        ((ProgressSubAction)pa).IsFileSize = args.IsFileSize;

        progressGrid.SetSubActionImage(args.Guid, 1);

      }
      // Listeners are told only about positive maximums, so an unknown or zero size does not raise
      // `OnMaxActionValueSet`.
      if (args.MaxActionValue > 0)
      {
        if (OnMaxActionValueSet != null)
        {
          MainExchanger.MaxActionValueSetEventArgs uArgs = new MainExchanger.MaxActionValueSetEventArgs();
          uArgs.GuidAction = args.Guid;
          uArgs.MaxValue = args.MaxActionValue;
          OnMaxActionValueSet(this, uArgs);
        }
      }

      progressGrid.FocusAction(args.Guid);
      progressGrid.UpdateGridLayout();
    }

    /// <summary>
    /// Udalost reportuje postup akce
    /// </summary>
    /// <param name="args"></param>
    internal void _Exchanger_OnProgressAction(MainExchanger.ProgressActionArgs args)
    {
      string details = string.Empty;
      ProgressSubAction pa = progressGrid.GetSubAction(args.Guid);
      // The reported full count can only raise the row's maximum, never lower it. For example, a
      // maximum of 100 with `FullCount` 150 becomes 150, while `FullCount` 80 is ignored.
      if (args.FullCount != null && args.FullCount >= pa.MaximumProgress)
        pa.MaximumProgress = (long)args.FullCount;

      // Detail objects take precedence and are shown through their `ToString()`. Those that also
      // provide a legend register it once per type.
      if( args.Details != null ) {
        details = args.Details.ToString();
        if (args.Details is IGetProgressDetailLegend) {
          // Reference legend provideru pro pozdejsi zobrazeni
          RegisterDetailLegend(args.Details as IGetProgressDetailLegend);
        }
      } else
      {
        // Without details, file-size rows show "position / maximum" in readable units, and other
        // rows show the bare position.
        if (pa != null && pa.IsFileSize)
        {
          details = FormatFileSize(args.Position) + " / " + FormatFileSize(pa.MaximumProgress);
        } else 
        details = args.Position.ToString();
      }
      
      progressGrid.ProgressSubAction(args.Guid,args.Position,details);
      progressGrid.UpdateGridLayout();
    }

    private string FormatFileSize(long value)
    {

      // Values below 10000 stay in bytes. Above that, 500000 gives 488.28 kB because it is under 1
      // MB, 5000000 gives 4.77 MB, and only sizes over 2000 MB switch to GB, so 3000000000 gives
      // 2.79 GB. The decimal separator follows the current culture.
      if (value < 10000)
        return String.Format("{0} B", value);

      double dkbytes = value / 1024.0; // kB
      double dmegabytes = value / 1024.0/1024; 

      if (dmegabytes > 2000) {
        double dgigabytes = dmegabytes / 1024;
        return String.Format("{0:f2} GB", dgigabytes);
      } else
      if (dmegabytes < 1)
      {
        return String.Format("{0:f2} kB", dkbytes);
      } else
      return String.Format("{0:f2} MB", dmegabytes);
    }

    /// <summary>Zaznamena provider pro legendu</summary>
    /// <param name="legendProvider">legend provider instance</param>
    private void RegisterDetailLegend(IGetProgressDetailLegend legendProvider)
    {
      // Uloz si zjisteni typy legend providers ke kterym uz mame legend zobrazeny
      if (_legendProviders == null)
        _legendProviders = new Dictionary<Type, bool>();

      // Keyed by runtime type, so two provider instances of the same class contribute the legend
      // text only once.
      if (!_legendProviders.ContainsKey(legendProvider.GetType()))
      {
        _legendProviders.Add(legendProvider.GetType(), true);

        // Prida tento provider do legendy a zobrazi ji
        if (lblLegend.Text != "")
          lblLegend.Text += "\r\n";
        // Legends are appended line by line, with a CRLF separator, before each text except the
        // first.
        lblLegend.Text += legendProvider.Legend;

        LegendVisible = true;
      }
    }

    private string getText(string key, string def)
    {
      if (InstanceInfo.LangManager != null)
      {
        // Keys are looked up in the "Exchanges" section with a "DataExchange." prefix. A null or
        // empty translation falls back to the given default, which callers pass as the key itself.
        string InputExtensionKey = InstanceInfo.LangManager.GetString("Exchanges", "DataExchange." + key);
        if (string.IsNullOrEmpty(InputExtensionKey))
          return def;
        else
          return InputExtensionKey;
      }
      else
        return def;
    }

    internal void _Exchanger_OnProgressPreloadAction(MainExchanger.ProgressPreloadingActionArgs args)
    {

      string details;

      if (!string.IsNullOrEmpty(args.Description))
      {
        details = args.Description;
        // The description is first treated as a translation key, so an untranslated key is shown
        // as written.
        details = getText(details, details);

        if (args.MaxCount > 0 && args.Position >= 0)
        {
          long value = args.Position;
          // A "%" in the text switches the inserted value from the position to a rounded
          // percentage. For example, position 30 of `MaxCount` 120 gives 25. The text is then used
          // as a format string with that value as {0}.
          if (details.Contains("%"))
          {
            value = (int)Math.Round(100d * args.Position / args.MaxCount);
          }
          // Formatting happens only when both a positive `MaxCount` and a non-negative position
          // are known; otherwise the translated text is shown as is.
          details = string.Format(details, value);
        }
      }
      else
        details = args.Position.ToString();

      progressGrid.ProgressPreloadSubAction(args.Guid, args.Position, args.MaxCount, details);
      progressGrid.UpdateGridLayout();
    }

    internal void _Exchanger_OnFinishAction(MainExchanger.FinishActionArgs args)
    {
      // nastavim ikonu podle stavu end...
      SetActionImage(args.Guid, args.FinishState);
      // Each finished main action moves the bar to the next whole multiple of 100. With three
      // actions the maximum is 300, so the second finish shows 200, or 66 in `ProgressState`. More
      // finishes than the actions announced in `_Exchanger_OnBeforeAction` would push `Value` past
      // `Maximum`, which `ProgressBar` rejects.
      ActionCursor++;
      progressBar.Value = ActionCursor * 100;
    }

    private Guid SetSubActionImage(Guid dummy, EnumFinishState state)
    {
      //nastaveni obrazku
      switch (state)
      {
        // Images follow the key order set in `InitializeComponent`: EXPIRED, data errors and
        // protocol finishes show the "_error" image (2), MULTIPLE_ERROR the "_warning" image (4),
        // and OK the "_ok" image (3). Other states leave the image unchanged. The Guid is returned
        // unchanged.
        case EnumFinishState.EXPIRED:
          progressGrid.SetSubActionImage(dummy, 2);
          break;
        case EnumFinishState.FINISH_WITH_DATA_ERRORS:
          progressGrid.SetSubActionImage(dummy, 2);
          break;
        case EnumFinishState.FINISHED_WITH_PROTOCOL:
          progressGrid.SetSubActionImage(dummy, 2);
          break;
        case EnumFinishState.MULTIPLE_ERROR:
          progressGrid.SetSubActionImage(dummy, 4);
          break;
        case EnumFinishState.OK:
          progressGrid.SetSubActionImage(dummy, 3);
          break;
        default:
          break;
      }
      return dummy;
    }

    /// <summary>
    /// Nastavuje obrázek u rodièovské akce
    /// </summary>
    /// <param name="dummy"></param>
    /// <param name="state"></param>
    /// <returns></returns>
    private Guid SetActionImage(Guid dummy, EnumFinishState state)
    {
      //nastaveni obrazku
      switch (state)
      {
        // Same state-to-image mapping as `SetSubActionImage`, applied to a main action row.
        case EnumFinishState.EXPIRED:
          progressGrid.SetActionImage(dummy, 2);
          break;
        case EnumFinishState.FINISH_WITH_DATA_ERRORS:
          progressGrid.SetActionImage(dummy, 2);
          break;
        case EnumFinishState.FINISHED_WITH_PROTOCOL:
          progressGrid.SetActionImage(dummy, 2);
          break;
        case EnumFinishState.MULTIPLE_ERROR:
          progressGrid.SetActionImage(dummy, 4);
          break;
        case EnumFinishState.OK:
          progressGrid.SetActionImage(dummy, 3);
          break;
        default:
          break;
      }
      return dummy;
    }


    internal void _Exchanger_onExchangeCompleted(ResultData resultData)
    {
      // Both flags are reset before listeners run, so a completion handler can start a new run or
      // query `ActionRunning` and see it false.
      _ResultData = resultData;

      _CancelPanding = false;
      _ActionRunning = false;
      if (OnCompletedAction != null)
        OnCompletedAction(resultData);
    }

    /// <summary>
    /// Preposilani udalosti provadeni exchangeru
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    internal void _Exchanger_ProgressChanged(object sender, ProgressChangedEventArgs args)
    {
      if (OnProgressChanged != null)
        OnProgressChanged(this, args);
    }

    /// <summary>
    /// navratove informace
    /// </summary>
    public ResultData ResultData
    {
      get { return _ResultData; }
    }

    public RecordCountsByObjectType RecordCounts
    {
      // Returns null instead of throwing when the exchanger has no `UserData`; it still needs
      // `_Exchanger` itself to exist.
      get { if (_Exchanger.UserData!=null)
        return _Exchanger.UserData.RecordCounts;
        else
          return null;
      }
    }

    internal void _Exchanger_OnBeforeAction(string[] Actions,out Guid[] GuidActions)
    {
      // Creates one grid row per announced main action and hands back their Guids in the same
      // order as the names. The bar is sized for these actions, and the finish cursor restarts at
      // zero.
      GuidActions = new Guid[Actions.Length];
      string ua;
      for (int i = 0; i != Actions.Length; ++i)
      {
        GuidActions[i]=progressGrid.AddAction(GetActionDescription(Actions[i]), "",0,0,-1);
      }
      progressGrid.UpdateGridLayout();
      progressBar.Maximum = 100 * Actions.Length;
      ActionCursor=0;
    }

    private void _Exchanger_OnActionsCreated(object sender, MainExchanger.ActionsCreatedEventArgs e)
    {
      // Labels are filled only when someone subscribes, so without a subscriber the action list
      // reaches no one and keeps its empty labels.
      if (OnActionsCreated != null)
      {// Pokud je nejaký eventhandler na této udalosti, pak vytvoř texty
        fillActionLabels(e.Actions);
        OnActionsCreated(this, e);
      }
    }

    private void fillActionLabels(MainExchanger.ActionInfoList actions)
    { // Projdi popisy hlavních akcí a doplň texty
      // Labels already supplied are kept. Only empty ones are filled from the main-action or
      // sub-action enum texts, or with the raw name when no text matches.
      foreach (MainExchanger.ActionInfo action in actions)
      {
        if (string.IsNullOrEmpty(action.Label))
        { // Pokud nemá akce zadaný popisek, zjisti ho
          action.Label = GetActionDescription(action.Name);
        }
        // A zpracuj i podakce
        if (action.Subactions != null)
        {
          foreach (MainExchanger.ActionInfo subaction in action.Subactions)
          {
            if (string.IsNullOrEmpty(subaction.Label))
              subaction.Label = GetSubActionDescription(subaction.Name);
          }
        }
      }
    }

    /// <summary>
    /// Externe pozadovat ukonceni prenosu
    /// </summary>
    public void StopExchange()
    {
      // Unlike the Storno button, this cancels without asking. It acts only while a run is active
      // and no cancel is pending yet, so repeated calls are ignored.
      if (ActionRunning && !_CancelPanding)
      {
        if (_Exchanger != null)
          _Exchanger.CancelAsyncOperation();
        _CancelPanding = true;
      }
    }


    /// <summary>
    /// STORNO stisknuti
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnCancel_Click(object sender, System.EventArgs e)
    {
      // The user must confirm before the exchanger is asked to cancel; declining leaves the run
      // and the pending flag untouched.
      if (ActionRunning && !_CancelPanding)
      {
        _Cancel = ConfirmCancelOperation();
        if (_Cancel)
        {
          if (_Exchanger != null)
            _Exchanger.CancelAsyncOperation();
          _CancelPanding = true;
        }
      }

    }


    /// <summary>Indikuje, zda se vypne dialog pro potvrzeni storna</summary>
    public bool DisabledConfirmCancel
    {
      get { return _DisabledConfirmCancel; }
      set { _DisabledConfirmCancel = value; }
    }

    /// <summary>
    /// Zobraz dialog pro potvrzeni storna
    /// </summary>
    /// <returns></returns>
    private bool ConfirmCancelOperation()
    {
      DialogResult dr = DialogResult.Yes;

      // The dialog is skipped when confirmation is disabled or after a licence break, and the
      // answer then counts as Yes. "No" is the default button, so pressing Enter does not cancel.
      if (!DisabledConfirmCancel && finishState != EnumFinishState.LICENCE_BROKEN)
        dr =
          MessageBox.Show("Opravdu chcete ukončit výměnu dat?", System.Windows.Forms.Application.ProductName,
                          MessageBoxButtons.YesNo,
                          MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

      return (dr == DialogResult.Yes);
    }

    protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
    {
      base.OnPaint(pe);
    }

    /// <summary>
    /// Inicializuje vnitrni parametry pro vstupni a vystupni parametry metody Run
    /// </summary>
    /// <param name="ConfigPath"></param>
    /// <param name="User"></param>
    /// <param name="Password"></param>
    /// <param name="StoreRoom"></param>
    public void InitCore(String ConfigPath, String User, String Password, String StoreRoom, string callingContext)
    {
      InitCore(ConfigPath, User, Password, StoreRoom, EnumExchangeMethod.Undefined, callingContext);
    }
    public void InitCore(String ConfigPath, String User, String Password, String StoreRoom, EnumExchangeMethod exchMethod, string callingContext)
    {
      // This overload keeps the credentials on the control and later copies them, with the config
      // path and store room, into the `MSRestrictions` singleton that the restriction check uses.
      _UserName = User;
      _Password = Password;
      this.StoreRoom = StoreRoom;

      StartingContext = callingContext;

      // vytvorime exchanger s hodnotami prectenymi z configu
      _Exchanger = new MainExchanger(ConfigPath, StoreRoom, User, Password, exchMethod);

      // Every handler subscribed here has a matching removal in `DeInitCore`; a handler added here
      // without one keeps this control referenced by the exchanger.
      _Exchanger.OnInitAction += new MainExchanger.InitAction(_Exchanger_OnInitAction);
      _Exchanger.OnNextAction += new MainExchanger.NextAction(_Exchanger_OnNextAction);
      _Exchanger.OnFinishAction += new MainExchanger.FinishAction(_Exchanger_OnFinishAction);
      _Exchanger.OnProgressAction += new MainExchanger.ProgressAction(_Exchanger_OnProgressAction);
      _Exchanger.OnProgressPreloadAction += new MainExchanger.ProgressPreloadingAction(_Exchanger_OnProgressPreloadAction);
      _Exchanger.OnBeforeAction += new MainExchanger.BeforeAction(_Exchanger_OnBeforeAction);
      _Exchanger.OnFinishSubAction += new MainExchanger.FinishSubAction(_Exchanger_OnFinishSubAction);
      _Exchanger.onExchangeCompleted += new MainExchanger.ExchangeCompleted(_Exchanger_onExchangeCompleted);
      _Exchanger.OnSyncImportError += CallSyncImportError;
      _Exchanger.OnProgressChanged += _Exchanger_ProgressChanged;
      _Exchanger.OnActionsCreated += new System.EventHandler<MainExchanger.ActionsCreatedEventArgs>(_Exchanger_OnActionsCreated);

      // The singleton is shared process-wide, so the last control initialised with credentials
      // decides which server account and store room it refers to.
      MSRestrictions.Instance.ServerPassword = _Password;
      MSRestrictions.Instance.ServerUser = _UserName;
      MSRestrictions.Instance.ConfigPath = ConfigPath;
      MSRestrictions.Instance.StoreRoom = _StoreRoom;
    }

    public void DeInitCore()
    {
      // Tags the debug log entry with "unknown" when the caller gives no context.
      DeInitCore("unknown");
    }
    /// <summary>
    /// uvolni vnitrni objekty db komponent
    /// </summary>
    public void DeInitCore(string callingContext)
    {
      // The log entry is written even when no exchanger exists, which also creates the debug log
      // file if needed.
      LogDeinit(callingContext);

      if (_Exchanger != null)
      {
        // Removal with a new delegate instance works because delegates compare equal by target and
        // method.
        _Exchanger.OnInitAction -= new MainExchanger.InitAction(_Exchanger_OnInitAction);
        _Exchanger.OnNextAction -= new MainExchanger.NextAction(_Exchanger_OnNextAction);
        _Exchanger.OnFinishAction -= new MainExchanger.FinishAction(_Exchanger_OnFinishAction);
        _Exchanger.OnProgressAction -= new MainExchanger.ProgressAction(_Exchanger_OnProgressAction);
        _Exchanger.OnProgressPreloadAction -= new MainExchanger.ProgressPreloadingAction(_Exchanger_OnProgressPreloadAction);
        _Exchanger.OnBeforeAction -= new MainExchanger.BeforeAction(_Exchanger_OnBeforeAction);
        _Exchanger.OnFinishSubAction -= new MainExchanger.FinishSubAction(_Exchanger_OnFinishSubAction);
        _Exchanger.onExchangeCompleted -= new MainExchanger.ExchangeCompleted(_Exchanger_onExchangeCompleted);
        _Exchanger.OnSyncImportError -= CallSyncImportError;
        _Exchanger.OnProgressChanged -= _Exchanger_ProgressChanged;
        _Exchanger.OnActionsCreated -= _Exchanger_OnActionsCreated;

        // Event handlers are detached first, then the connection's pool is cleared and the
        // connection disposed, so the database files are released and can be attached elsewhere.
        if (_Exchanger.BusinessCore != null && _Exchanger.BusinessCore.DBEngineMod.SqlConnection != null)
        {// Clear sql connection pool to enable mdf files attachment
          System.Data.SqlClient.SqlConnection.ClearPool(_Exchanger.BusinessCore.DBEngineMod.SqlConnection);
          _Exchanger.BusinessCore.DBEngineMod.SqlConnection.Dispose();
        }
      }
    }


    /// <summary>
    /// Inicializace za behu na zaklade konfiguracniho souboru
    /// </summary>
    /// <param name="ConfigPath"></param>
    /// <param name="callingContext"></param>
    public void InitCore(String ConfigPath, int IDSession, String StoreRoom, string callingContext)
    {
      // Uses `EnumExchangeMethod.Undefined` when the caller gives no method.
      InitCore(ConfigPath, IDSession, StoreRoom, EnumExchangeMethod.Undefined, callingContext);
    }

    public void InitCore(String ConfigPath, int IDSession, String StoreRoom, EnumExchangeMethod exchMethod, string callingContext)
    {
      StartingContext = callingContext;

      // The session-based exchanger skips the credential fields and the `MSRestrictions` setup
      // done by the credential overload. It additionally forwards the exchanger's debug messages
      // through `OnDebug`.
      _Exchanger = new MainExchanger(ConfigPath, StoreRoom, IDSession, exchMethod);
      _Exchanger.OnDebug += _Exchanger_OnDebug;

      _Exchanger.OnInitAction += new MainExchanger.InitAction(_Exchanger_OnInitAction);
      _Exchanger.OnNextAction += new MainExchanger.NextAction(_Exchanger_OnNextAction);
      _Exchanger.OnFinishAction += new MainExchanger.FinishAction(_Exchanger_OnFinishAction);
      _Exchanger.OnProgressAction += new MainExchanger.ProgressAction(_Exchanger_OnProgressAction);
      _Exchanger.OnProgressPreloadAction += new MainExchanger.ProgressPreloadingAction(_Exchanger_OnProgressPreloadAction);
      _Exchanger.OnBeforeAction += new MainExchanger.BeforeAction(_Exchanger_OnBeforeAction);
      _Exchanger.onExchangeCompleted += new MainExchanger.ExchangeCompleted(_Exchanger_onExchangeCompleted);
      _Exchanger.OnFinishSubAction += new MainExchanger.FinishSubAction(_Exchanger_OnFinishSubAction);
      _Exchanger.OnSyncImportError += CallSyncImportError;
      _Exchanger.OnProgressChanged += _Exchanger_ProgressChanged;
      _Exchanger.OnActionsCreated += new System.EventHandler<MainExchanger.ActionsCreatedEventArgs>(_Exchanger_OnActionsCreated);
    }

    private void _Exchanger_OnDebug(object sender, DebugEventArgs e)
    {
      if (OnDebug != null)
        OnDebug(this, e);
    }

    private void LogInit()
    {
      // Runs from the `ExchangeType` setter, so the logged context and method are the values set
      // before the type was assigned.
      initDebugLogger();

      if (_DebugLogger != null)
      {
        _DebugLogger.Write("ExchangeClientControl.InitCore - start: " + StartingContext + ", Type: " + ExchangeMethod.ToString());
      }
    }

    /// <summary>
    /// Initialize debug log
    /// </summary>
    private void initDebugLogger()
    {
      // Created on first use in the per-user "Logs" folder returned by `GetProtocolDir`, and kept
      // for the life of the control.
      if (_DebugLogger == null)
      {
        string protocolDir = GetProtocolDir();
        string pathDebugLog = Path.Combine(protocolDir, "ExchangeClientControl.debug.log");

        _DebugLogger = new DebugLogger(pathDebugLog);
      }
    }

    private DebugLogger _DebugLogger;

    private void LogDeinit(string context)
    {
      initDebugLogger();

      if (_DebugLogger != null)
      {
        // Records both the context the control was initialised with and the caller that is tearing
        // it down, so the two can be paired in the log.
        _DebugLogger.Write("ExchangeClientControl.DeinitCore - start: " + StartingContext + ", from: " + context + ", Type: " + ExchangeMethod.ToString());
      }

    }

    /// <summary>
    /// Run - spusteni vnitrni metody exchanger run v jinem vlakne
    /// </summary>
    public void RunActionAsync()
    {
      // Runs with no user state attached to the exchanger.
      RunActionAsync(null);
    }

    /// <summary>
    /// Caches the collision setting: null means it has not been read yet, and after the first read
    /// the cached value is used for the rest of the control's life.
    /// </summary>
    private bool? _IsAllowedExchangeOnCollision;

    private bool getSettingAllowExchangeOnCollision()
    {
      try
      {
        // Reads the setting from the account-specific SQL config of the current session. A missing
        // value, or any exception while loading, yields false.
        Quaretix.InShop.DatabaseLayer.SQLConfig sqlconfig = new Quaretix.InShop.DatabaseLayer.SQLConfig(_Exchanger.BusinessCore.DBEngineMod);
        int idAccount = _Exchanger.BusinessCore.UserSession.IDAccount;
        sqlconfig.AccountID = idAccount;
        sqlconfig.LoadConfig();
        if (sqlconfig.ValueExists(Quaretix.InShop.DatabaseLayer.SQLConfig.GlobalSettingSection,Quaretix.InShop.DatabaseLayer.SQLConfig.AllowExchangeOnCollision))
          return sqlconfig.ReadBoolean(Quaretix.InShop.DatabaseLayer.SQLConfig.GlobalSettingSection, Quaretix.InShop.DatabaseLayer.SQLConfig.AllowExchangeOnCollision);
        else
          return false;

      }
      catch (Exception)
      {
      }
      return false;
    }

    internal bool IsAllowedExchangeOnCollision
    {
      get
      {
        // The first access hits the database through the exchanger's session; a false result
        // caused by an error is cached just like a real false.
        if (_IsAllowedExchangeOnCollision != null)
          return _IsAllowedExchangeOnCollision.Value;
        else
        {
          _IsAllowedExchangeOnCollision = getSettingAllowExchangeOnCollision();
          return _IsAllowedExchangeOnCollision.Value;
        }
      }
    }


    /// <summary>
    /// Spusteni vnitrni metody exchanger run v jinem vlakne
    /// </summary>
    /// <param name="userState"></param>
    public void RunActionAsync(object userState)
    {
      if (OnDebug != null)
        OnDebug(this, new DebugEventArgs() { Message = "ExchangeClientControl.RunActionAsync starting" });
      // Prvotni kontrola, nemusi se pokracovat, pokud se zjisti bezici
      // exchange
      bool isRemote = false;
      // The run counts as active from here on, so a refusal further down must clear
      // `_ActionRunning` itself.
      _CancelPanding = false;
      _ActionRunning = true;

      if (ProfileEnabled)
        _Exchanger.ProfileEnabled = true;

      List<string> who = null;
      ILogger silentErrorHandler = null;
      // Collision errors are sent to the protocol sender only in interactive, non-suppressed mode;
      // otherwise the check gets a null handler.
      if (!Silent && !SuppressErrorMessage)
        silentErrorHandler = ProtocolSender.Instance;

      // The check is skipped for the two connection tests and the five parcel methods, so these
      // can run while another exchange is active.
      if (!IsTestMethod && !IsParcelMethod)
      { // U TestConnection a TestParcelConnection se nekontroluje synchroní beh
        if (_Exchanger.ExchangeAlreadyRuning(out isRemote, out who, silentErrorHandler))
        {
          if (OnDebug != null)
            OnDebug(this, new DebugEventArgs() { Message = "Exchange already running" });

          // A run counts as planned when either the connector's invoke info or the control's own
          // invoke info says `INT_SCHED`; the connector's info is checked first.
          bool isPlanned = false;
          if (_Exchanger.UserData != null && _Exchanger.UserData.DataConnector != null && _Exchanger.UserData.DataConnector.InvokeInfo != null && _Exchanger.UserData.DataConnector.InvokeInfo.InvokeType == EnumExchangeInvokeType.INT_SCHED)
            isPlanned = true;
          else
            if (InvokeInfo != null &&  InvokeInfo.InvokeType == EnumExchangeInvokeType.INT_SCHED)
              isPlanned = true;


          if (OnDebug != null)
            OnDebug(this, new DebugEventArgs() { Message = "Exchange already running, SilentMode: " + Silent + ", IsPlanned: " + isPlanned + ", IsAllowedExchangeOnCollision: " + IsAllowedExchangeOnCollision + ", isRemote: " + isRemote });

          try
          {
            // Chooses the message text: a remote collision with more than one reported name lists
            // the trimmed names through `OtherStrings[2]`, any other remote collision uses
            // `OtherStrings[0]`, and a local one uses `OtherStrings[1]`.
            string srr = string.Empty;
            if (isRemote)
            {
              if (who != null && who.Count > 1)
              {

                for (int i = 0; i < who.Count; i++)
                {
                  if (!string.IsNullOrEmpty(who[i]))
                    who[i] = who[i].Trim();
                }
                
                srr = string.Format(Texts.OtherStrings[2], string.Join(", ", who.ToArray()));
              }
              else
                srr = Texts.OtherStrings[0];
            }
            else
              srr = Texts.OtherStrings[1];

            // The exception is thrown and caught at once. This way the message reaches the handler
            // below as `e`, and a refused run can rethrow it with its original type.
            throw new ERemoteExchangeRunning(srr);

          }
          catch (ERemoteExchangeRunning e)
          {
            bool retro = false;

            bool errorAskUser = false;

            // Continuing is possible only when the account allows runs during a collision. In that
            // case silent or planned runs continue without asking, and remote collisions in
            // interactive mode ask the user. A local collision in interactive mode is refused even
            // then.
            if (IsAllowedExchangeOnCollision)
            {
              if (Silent | isPlanned)
              {
                retro = true;
              }
              else if (isRemote)
              {

                string srr = string.Format(Texts.OtherStrings[3], string.Join(", ", who.ToArray()));
                string caption = "Pozor";
                if (InstanceInfo != null && InstanceInfo.LangManager != null)
                  caption = InstanceInfo.LangManager.GetString("ExchangeClientControl.captionCollision");

                errorAskUser = true;

                // The dialog's Yes lets the run continue despite the other exchange; No refuses it
                // quietly, since the user has already seen the message.
                DialogResult dialogResult = Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(caption, srr, MessageBoxButtons.YesNo);

                if (dialogResult == DialogResult.Yes)
                {
                  retro = true;
                }
                else
                {
                  retro = false;
                }

              }
            }

            if (!retro)
            {
              _ActionRunning = false;

              if (OnDebug != null)
                OnDebug(this, new DebugEventArgs() { Message = "Exchange not started due a collision with another running exchange, msg: " + e.Message });

              // A refused run releases the exchanger's event hooks and its database connection
              // before the exception leaves this method, or before it returns after the user's No.
              DeInitCore("ExchangeClinetControl.RunActionAsync.ERemoteExchangeRunning");

              // When the user was never asked, the collision exception reaches the caller; after
              // an answered dialog the method just returns without starting anything.
              if (!errorAskUser)
                throw;
              return;
            }
          }
        }
      }
      if (OnDebug != null)
        OnDebug(this, new DebugEventArgs() { Message = "ExchangeClientContro.RunActionAsync: after ExchangeAlreadyRuning check, starting method" });

      // The user state is handed to the exchanger before dispatch so that it is available to
      // whichever method runs.
      _Exchanger.UserState = userState;
      // Exactly one exchanger method is called per run. `Undefined` and any other unlisted method
      // fall to the default case and start nothing.
      switch (ExchangeMethod)
      {
        case EnumExchangeMethod.Download:
          _Exchanger.DownloadFromServer();
          break;
        case EnumExchangeMethod.Upload:
          // Upload and synchronisation run only after the licence restrictions pass. On failure
          // the method returns without calling the exchanger, after the check has reported
          // `LICENCE_BROKEN` through `OnCompletedAction`.
          if (!CheckRestrictions())
            return;
          _Exchanger.UploadToServer();
          break;
        case EnumExchangeMethod.First: // jenom na zaklade exportXml
          _Exchanger.OnlyExportFromDB();
          break;
        case EnumExchangeMethod.Second:
          _Exchanger.OnlyImportToDB(_InputDir);
          break;
        case EnumExchangeMethod.TestConnection:
          _Exchanger.TestConnection();
          break;
        case EnumExchangeMethod.TestFTPConnection:
          _Exchanger.TestFTP();
          break;
        case EnumExchangeMethod.Synchronisation:
          if (!CheckRestrictions())
            return;
          _Exchanger.SynchronisationData();
          break;
        case EnumExchangeMethod.SendCompleteMailing:
          _Exchanger.CompleteMailing();
          break;
        case EnumExchangeMethod.SendNewMailing:
          _Exchanger.SendNewMailing();
          break;
        case EnumExchangeMethod.SendOnlyMailingConfig:
          _Exchanger.SendMailingConfig();
          break;
        case EnumExchangeMethod.DataTransformation:
          _Exchanger.DataTransformation();
          break;
        case EnumExchangeMethod.ImportFromEconomySystem:
          _Exchanger.ImportFromESToInShop(_InputDir);
          break;
        case EnumExchangeMethod.ExportToEconomySystem:
          _Exchanger.ExportFromInShopToES();
          break;
        case EnumExchangeMethod.DataConsistencyCheck:
          _Exchanger.DataConsistencyCheck(false);
          break;
        case EnumExchangeMethod.UploadStoreToServer:
          _Exchanger.UploadStoreToServer();
          break;
        case EnumExchangeMethod.UploadAuctions:
          _Exchanger.UploadAuctions();
          break;
        case EnumExchangeMethod.DownloadPasswordHashes:
          _Exchanger.DownloadPasswordHashes();
          break;
        case EnumExchangeMethod.DownloadOrders:
          _Exchanger.DownloadOrder();
          break;
        case EnumExchangeMethod.CancelDeliveringParcelsForOrders:
          _Exchanger.CancelDeliveringParcelsForOrders();
          break;
        case EnumExchangeMethod.CancelParcel:
          _Exchanger.CancelDeliveringParcel();
          break;
        case EnumExchangeMethod.CreateDeliveringParcelsForOrders:
          _Exchanger.CreateDeliveringParcelsForOrders();
          break;
        case EnumExchangeMethod.UploadDeliveringParcelsForOrders:
          _Exchanger.UploadDeliveringParcelsForOrders();
          break;
        case EnumExchangeMethod.UploadAndOrderDeliveringParcelSets:
          _Exchanger.UploadAndOrderDeliveringParcelSets();
          break;
        case EnumExchangeMethod.FillDemoData:
          _Exchanger.FillDemoData();
          break;
        default:
          break;
      }

    }

    /// <summary>
    /// Kontroluje omezeni a ev. preruseni operace
    /// </summary>
    /// <returns></returns>
    private bool CheckRestrictions()
    {
      bool retVal = false;

      try
      {
        // An injected `ConfigManager` is preferred. Otherwise the config file is loaded from
        // `ConfigPath`, and if neither is available the result stays false.
        if (ConfigManager != null)
        {
          retVal = CheckRestrictions(ConfigManager);
        }
        else
        {
          ConfigManager configManager = null;
          // pokud neni dodan ConfigManager, natahneme si jej v lokalni promenne         
          if (!string.IsNullOrEmpty(ConfigPath))
          {
            // A folder path is turned into the "config.xml" path inside it and stored back into
            // `ConfigPath`, so later calls already see the full file path.
            if (!ConfigPath.EndsWith("config.xml"))
              ConfigPath = System.IO.Path.Combine(ConfigPath, "config.xml");

            if (File.Exists(ConfigPath))
            {
              configManager = new ConfigManager();
              configManager.LoadConfig(ConfigPath);

              retVal = CheckRestrictions(configManager);
            }
          }
        }

        // Any false result from this method's own checks triggers the abort report. An exception
        // thrown while loading the config skips the report and is only logged.
        if (!retVal)
          AbordActionCorectly();
      }
      catch (Exception exc)
      {
        if (!Silent && !SuppressErrorMessage)
          ProtocolSender.Instance.LogException(exc);
      }

      return retVal;

    }

    private bool CheckRestrictions(ConfigManager cfgMan)
    {
      bool retVal = false;

      try
      {
        // Restriction data must have loaded. Demo data passes outright, and otherwise the real
        // check decides; unloaded data returns false.
        MSRestrictions.Instance.TryLoadData(_Exchanger.BusinessCore.DBEngineMod, cfgMan);

        if (MSRestrictions.Instance.Loaded)
        {
          if (MSRestrictions.Instance.IsDemo)
            retVal = true;
          else
          {
            string connectorName = null;
            if (_Exchanger.UserData.DataConnector != null)
            {
              connectorName = _Exchanger.UserData.DataConnector.ToString();
              // Keeps only the text after the last dot of the connector's `ToString()`, so
              // "A.B.MyConnector" becomes "MyConnector". A string with no dot is kept whole,
              // because `LastIndexOf` returns -1.
              connectorName = connectorName.Substring(connectorName.LastIndexOf('.') + 1);
            }

            Quaretix.InShop.Global.RestrictionsInfo restrictionsInfo = Quaretix.InShop.Global.RestrictionChecker.CheckRestrictions(_Exchanger.BusinessCore, _Exchanger.BusinessCore.DBEngineMod, connectorName);
            // Any invalid restriction makes the check fail. In interactive mode the user sees a
            // dialog first, and in every mode listeners receive a `LICENCE_BROKEN` result carrying
            // the list.
            if (restrictionsInfo.InvalidRestrictions != null && restrictionsInfo.InvalidRestrictions.Count > 0)
            {
              string brokenRestrictionsText = GetBrokenRestrictionsText(restrictionsInfo.InvalidRestrictions);

              if (!Silent && !SuppressErrorMessage && InstanceInfo != null && InstanceInfo.LangManager != null)
              {
                Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(InstanceInfo.LangManager.GetString(0),
                                                                          InstanceInfo.LangManager.GetString(3842) +
                                                                          "<BR><BR>" + InstanceInfo.LangManager.GetString(3845) +
                                                                          "<BR>" + brokenRestrictionsText,
                  MessageBoxButtons.OK, MessageBoxIcon.Information);

                LicenceRestrictionsBroken(InstanceInfo.LangManager.GetString(3845) + brokenRestrictionsText);
              }
              else
                LicenceRestrictionsBroken("Byla porušena tato licenční omezení: " + brokenRestrictionsText);
            }
            else
              retVal = true;
          }
        }
      }
      catch (Exception exc)
      {
        if (!Silent && !SuppressErrorMessage)
          ProtocolSender.Instance.LogException(exc);
      }

      return retVal;
    }

    private void AbordActionCorectly()
    {
      try
      {
        // Reports the abort by dialog only in interactive mode with a language manager available;
        // the `LICENCE_BROKEN` result is raised in both branches.
        if (!Silent && !SuppressErrorMessage && InstanceInfo != null && InstanceInfo.LangManager != null)
        {
          Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(InstanceInfo.LangManager.GetString(0),
                                                                    InstanceInfo.LangManager.GetString(3847),
                                                                  MessageBoxButtons.OK, MessageBoxIcon.Information);

          LicenceRestrictionsBroken(InstanceInfo.LangManager.GetString(3846));
        }
        else
          LicenceRestrictionsBroken("Nebylo možné stáhnout aktuální informace ze serveru, proto musí být pokus o odeslání dat na server zamítnut.");
      }
      catch (Exception exc)
      {
        if (!Silent && !SuppressErrorMessage)
          ProtocolSender.Instance.LogException(exc);
      }
    }

    private string GetBrokenRestrictionsText(List<Quaretix.InShop.Global.RestrictionChecker.RestrictionValidityInfo> brokenRestrictionsList)
    {
      string retVal = string.Empty;

      try
      {
        // Each restriction key is mapped to a localised text, and unknown keys are logged and
        // shown raw. The entries are joined with ", ", and the trailing separator is trimmed at
        // the end. For example, `product_count` and an unknown "foo" give the product text
        // followed by ", foo".
        foreach (var info in brokenRestrictionsList)
        {
          if (InstanceInfo != null && InstanceInfo.LangManager != null)
          {
            switch (info.Key)
            {
              case "accountgroup_count":
                retVal += InstanceInfo.LangManager.GetString(3801);
                break;
              case "currentmanager_count":
                retVal += InstanceInfo.LangManager.GetString(3833);
                break;
              case "googleanalytics_enabled":
                retVal += InstanceInfo.LangManager.GetString(3120);
                break;
              case "heureka_enabled":
                retVal += InstanceInfo.LangManager.GetString(3805);
                break;
              case "inputcondition_count":
                retVal += InstanceInfo.LangManager.GetString(3806);
                break;
              case "language_count":
                retVal += InstanceInfo.LangManager.GetString(3807);
                break;
              case "pricelist_count":
                retVal += InstanceInfo.LangManager.GetString(3809);
                break;
              case "product_count":
                retVal += InstanceInfo.LangManager.GetString(3810);
                break;
              case "rss_enabled":
                retVal += InstanceInfo.LangManager.GetString(3811);
                break;
              case "skinconditions_count":
                retVal += InstanceInfo.LangManager.GetString(3803);
                break;
              case "smssender_enabled":
                retVal += InstanceInfo.LangManager.GetString(3549);
                break;
              case "visualsearch_enabled":
                retVal += InstanceInfo.LangManager.GetString(2971);
                break;
              case "volumediscount_count":
                retVal += InstanceInfo.LangManager.GetString(3804);
                break;
              case "paymentmethod_select":
                retVal += InstanceInfo.LangManager.GetString(950);
                break;
              case "webadminorders_enabled":
                retVal += InstanceInfo.LangManager.GetString(3580);
                break;
              case "moneysx_enabled":
                retVal += InstanceInfo.LangManager.GetString(4679);
                break;
              default:
                ProtocolSender.Instance.LogEvent("Neznámá restrikce v GetBrokenRestrictionsText v ExchangeClientControl: " + info.Key);
                retVal += info.Key;
                break;
            }

            retVal += ", ";

          }
          else
          {
            // Without a language manager, only the raw keys are listed.
            retVal = retVal + info.Key + ", ";
          }
        }

        // Trims every trailing space and comma, which removes the last ", " separator.
        retVal = retVal.TrimEnd(' ', ',');
      }
      catch (Exception exc)
      {
        if (!Silent && !SuppressErrorMessage)
          ProtocolSender.Instance.LogException(exc);
      }

      return retVal;
    }

    private void LicenceRestrictionsBroken(string message)
    {
      try
      {
        // The licence result reaches only `OnCompletedAction` subscribers. It is not stored in
        // `_ResultData`, and `_ActionRunning` is left as it was.
        if (OnCompletedAction != null)
        {
          ResultData rd = new ResultData();
          rd.Result = EnumFinishState.LICENCE_BROKEN;

          rd.Error = new Quaretix.InShop.Designer.Codebooks.LicenceBrokenException(message);

          OnCompletedAction(rd);
        }
      }
      catch (Exception exc)
      {
        if (!Silent && !SuppressErrorMessage)
          ProtocolSender.Instance.LogException(exc);
      }

    }

    public delegate void SyncImportError(DataTable ErrorTable);
    public event SyncImportError OnSyncImportError;

    /// <summary>
    /// Re-raises the exchanger's synchronisation error table to this control's subscribers; nothing
    /// happens without one.
    /// </summary>
    public void CallSyncImportError(DataTable ErrorTable)
    {
      if (OnSyncImportError != null)
        OnSyncImportError(ErrorTable);
    }

    /// <summary>
    /// Kontrola, zda je prerušování uživatelem již požádáno.
    /// </summary>
    public bool CancelPending
    {
      get
      {
        // The field is copied to a local once, so the null check and the read use the same
        // exchanger even if `_Exchanger` is replaced meanwhile. Without an exchanger it reports
        // true.
        MainExchanger exchanger = _Exchanger;
        if (exchanger != null)
          return exchanger.CancelAction;
        else
          return true;
      }
    }

    private bool _ActionRunning;
    /// <summary>
    /// True indikuje, ze operace bezi
    /// </summary>
    public bool ActionRunning
    {
      get { return _ActionRunning; }
    }

    /// <summary>
    /// Procentualni stav prenosu.
    /// </summary>
    public int ProgressState
    {
      get
      {
        // Integer percentage of the whole run, guarded against a zero maximum. For example, 200 of
        // 300 gives 66.
        return progressBar.Maximum == 0 ? 0 : progressBar.Value * 100 / progressBar.Maximum;
      }
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExchangeClientControl));
      this.progressImages = new System.Windows.Forms.ImageList(this.components);
      this.panel = new System.Windows.Forms.Panel();
      this.progressBar = new System.Windows.Forms.ProgressBar();
      this.btnCancel = new System.Windows.Forms.Button();
      this.lblLegend = new System.Windows.Forms.Label();
      this.lblLegendCaption = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // progressImages
      // 
      this.progressImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("progressImages.ImageStream")));
      this.progressImages.TransparentColor = System.Drawing.Color.Transparent;
      this.progressImages.Images.SetKeyName(0, "_pending_without_frame.png");
      this.progressImages.Images.SetKeyName(1, "_actual_without_frame.png");
      this.progressImages.Images.SetKeyName(2, "_error_without_frame.png");
      this.progressImages.Images.SetKeyName(3, "_ok_without_frame.png");
      this.progressImages.Images.SetKeyName(4, "_warning_without_frame.png");
      // 
      // panel
      // 
      this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panel.Location = new System.Drawing.Point(12, 12);
      this.panel.Name = "panel";
      this.panel.Size = new System.Drawing.Size(380, 303);
      this.panel.TabIndex = 0;
      // 
      // progressBar
      // 
      this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.progressBar.Location = new System.Drawing.Point(13, 321);
      this.progressBar.Name = "progressBar";
      this.progressBar.Size = new System.Drawing.Size(379, 23);
      this.progressBar.TabIndex = 1;
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.Location = new System.Drawing.Point(317, 350);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 2;
      this.btnCancel.Text = "&Storno";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // lblLegendCaption
      // 
      this.lblLegendCaption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.lblLegendCaption.Location = new System.Drawing.Point(10, 346);
      this.lblLegendCaption.AutoSize = true;
      this.lblLegendCaption.ForeColor = System.Drawing.SystemColors.GrayText;
      this.lblLegendCaption.Font = new Font(lblLegendCaption.Font, FontStyle.Bold);
      this.lblLegendCaption.Text = "Legenda:";
      this.lblLegendCaption.Visible = false;
      // 
      // lblLegend
      // 
      this.lblLegend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.lblLegend.Location = new System.Drawing.Point(10, 364);
      this.lblLegend.AutoSize = true;
      this.lblLegend.ForeColor = System.Drawing.SystemColors.GrayText;
      this.lblLegend.Text = "";
      this.lblLegend.Visible = false;
      // 
      // ExchangeForm
      // 
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.progressBar);
      this.Controls.Add(this.panel);
      this.Controls.Add(this.lblLegend);
      this.Controls.Add(this.lblLegendCaption);
      this.Name = "ExchangeForm";
      this.Size = new System.Drawing.Size(404, 385);
      this.Text = "ExchangeForm";
      this.ResumeLayout(false);

    }
    #endregion

    #region Protokol
    public static string GetProtocolDir()
    {
      // Creates the per-user "Logs" folder if it does not exist, then returns its path; an
      // existing folder is left as it is.
      System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Application.LocalUserAppDataPath, "Logs"));
      return System.IO.Path.Combine(Application.LocalUserAppDataPath, "Logs");

    }
    #endregion

    #region Vlastnosti
    public Hashtable ActionParams
    {
      // The table lives on the exchanger's `UserData`, so callers fill parameters into that shared
      // instance.
      get { return _Exchanger.UserData.ActionParams; }
    }

    /// <summary>
    /// flexibilni connector (objekt zahrujici Quaretix.inShop.ES.dll dodavany)
    /// </summary>
    public DataConnector ESConnector
    {
      get { return _Exchanger.UserData.DataConnector; }
      set { _Exchanger.UserData.DataConnector = value; }
    }

    public ExchangeInvokeInfo InvokeInfo
    {
      get { return _Exchanger.InvokeInfo; }
      set { _Exchanger.InvokeInfo = value; }
    }


    /// <summary>
    /// Suppresses dialogs and exception protocol messages, and makes collision handling continue
    /// without asking the user.
    /// </summary>
    public bool Silent { get; set; }

    public String StartingContext { get; set; }


    public bool IsTestMethod
    {
      get
      {
        // Identifies the two connection tests, which `RunActionAsync` exempts from the
        // running-exchange check.
        if (_ExchangeMethod == EnumExchangeMethod.TestFTPConnection || _ExchangeMethod == EnumExchangeMethod.TestConnection)
          return true;
        else
          return false;
      }
    }

    public bool IsParcelMethod
    {
      get
      {
        // Identifies the five parcel methods, which are likewise exempt from the running-exchange
        // check.
        if (_ExchangeMethod == EnumExchangeMethod.CancelParcel || 
          _ExchangeMethod == EnumExchangeMethod.CancelDeliveringParcelsForOrders ||
          _ExchangeMethod == EnumExchangeMethod.CreateDeliveringParcelsForOrders || 
          _ExchangeMethod == EnumExchangeMethod.UploadAndOrderDeliveringParcelSets ||
          _ExchangeMethod == EnumExchangeMethod.UploadDeliveringParcelsForOrders)
          return true;
        else
          return false;
      }
    }

    public bool ProfileEnabled { get; set; }

    /// <summary>
    /// Raised from `_Exchanger_OnNextAction` with the sub-action's Guid whenever a positive maximum
    /// is reported for it.
    /// </summary>
    public event EventHandler<MainExchanger.MaxActionValueSetEventArgs> OnMaxActionValueSet;



    #endregion

    /// <summary>
    /// Subscribing here also makes `_Exchanger_OnActionsCreated` fill empty action labels before
    /// passing the list on.
    /// </summary>
    public event EventHandler<MainExchanger.ActionsCreatedEventArgs> OnActionsCreated;

  }
}

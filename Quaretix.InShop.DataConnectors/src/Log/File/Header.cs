/*
 * Models the header of an exchange log file for XmlSerializer: action, result state, start and end
 * times, messages, transfer record tables, exchanged entities, data store and invocation info.
 * getEntityDescription turns the ExchangeEntityInfos list into a comma-separated summary. It looks
 * up each entity and mode label through the supplied language delegate. It falls back to built-in
 * Czech texts when the delegate is null or returns an empty string.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Quaretix.InShop.DataConnectors.Log.File
{
  public class Header
  {
    private Action _action;
    private States _resultState;
    private DateTime _start;
    private DateTime _end;
    private List<Message> _messages;
    private List<TransferRecordTable> _transferRecordTables;
    private List<ExchangeEntityInfo> _exchangeEntityInfos;

    public Header()
    {
      // Every list and sub-object is created up front, so a new header can be filled in and
      // serialized without null checks.
      Messages = new List<Message>();
      TransferRecordTables = new List<TransferRecordTable>();
      ExchangeEntityInfos = new List<ExchangeEntityInfo>();
      DataStore = new DataStoreInfo();
      InvokeInfo = new ExchangeInvokeInfo();
    }

    [XmlElement]
    public DataStoreInfo DataStore { get; set; }

    [XmlElement]
    public ExchangeInvokeInfo InvokeInfo { get; set; }

    [XmlElement]
    public Action Action
    {
      get { return _action; }
      set { _action = value; }
    }

    /// <summary>
    /// ResultState, TransferRecordTables and ExchangeEntityInfos carry no attribute, but as public
    /// read/write properties they are still serialized as elements.
    /// </summary>
    public States ResultState
    {
      get { return _resultState; }
      set { _resultState = value; }
    }

    [XmlElement]
    public DateTime Start
    {
      get { return _start; }
      set { _start = value; }
    }

    [XmlElement]
    public DateTime End
    {
      get { return _end; }
      set { _end = value; }
    }

    [XmlArray]
    public List<Message> Messages
    {
      get { return _messages; }
      set { _messages = value; }
    }

    public List<TransferRecordTable> TransferRecordTables
    {
      get { return _transferRecordTables; }
      set { _transferRecordTables = value; }
    }

    public List<ExchangeEntityInfo> ExchangeEntityInfos
    {
      get { return _exchangeEntityInfos; }
      set { _exchangeEntityInfos = value; }
    }

    /// <summary>
    /// Take ExchangeEntityInfos of [("ImportOrder", All), ("ExportCustomer", OnlyChange)], a null
    /// delegate and modeExtend true: the result is "objednávky: vše, zákazníci: jen změny". With
    /// modeExtend false the mode parts are left out. An empty list gives an empty string.
    /// </summary>
    public string getEntityDescription(LanguageManagerGetString lmGetString, bool modeExtend)
    {
      string strText = string.Empty;
      foreach (ExchangeEntityInfo info in ExchangeEntityInfos)
      {
        if (!string.IsNullOrEmpty(strText)) strText += ", ";
        strText += this.getEntityDescription(info.Name, lmGetString);
        if (modeExtend) strText += this.getEntityModeDescription(info.Mode, lmGetString);
      }
      return strText;
    }

    private string getEntityDescription(string entity, LanguageManagerGetString lmGetString)
    {
      string strText = string.Empty;
      // Matching ignores case, and several entity names share one label key; e.g.
      // "ImportCatalogue" and "importproduct" both use "catalog". A null entity name throws
      // NullReferenceException.
      switch (entity.ToLower())
      {
        case "importproduct":
        case "importcatalog":
        case "importcatalogue":
          strText = this.getTextLogProtocol("catalog", lmGetString);
          if (string.IsNullOrEmpty(strText))
            strText = "katalog";
          break;
        case "importorder":
        case "exportorder":
          strText = this.getTextLogProtocol("order", lmGetString);
          if (string.IsNullOrEmpty(strText))
            strText = "objednávky";
          break;
        case "importcustomer":
        case "exportcustomer":
          strText = this.getTextLogProtocol("customer", lmGetString);
          if (string.IsNullOrEmpty(strText))
            strText = "zákazníci";
          break;
        case "importstorestate":
          strText = this.getTextLogProtocol("storestate", lmGetString);
          if (string.IsNullOrEmpty(strText))
            strText = "stav skladu";
          break;
        case "convert":
        case "conversion":
          strText = this.getTextLogProtocol("convert", lmGetString);
          if (string.IsNullOrEmpty(strText))
            strText = "přechod ze starého propojení";
          break;
        default:
          // Unknown names return a fixed text at once, with no language lookup and no fallback
          // step.
          return "Unknown entity";
      }
      return strText;
    }

    private string getEntityModeDescription(Mode mode, LanguageManagerGetString lmGetString)
    {
      // The key is the enum name prefixed with "Mode", so Mode.OnlyChange looks up
      // "LogProtocol.ModeOnlyChange". The built-in texts are used only when that lookup yields
      // nothing.
      string strText = this.getTextLogProtocol("Mode" + mode.ToString(), lmGetString);
      if (string.IsNullOrEmpty(strText))
      {
        switch (mode)
        {
          case Mode.None:
            strText = "neznámý";
            break;
          case Mode.All:
            strText = "vše";
            break;
          case Mode.OnlyChange:
            strText = "jen změny";
            break;
          case Mode.AllWithFiles:
            strText = "vše se soubory";
            break;
          case Mode.OnlyChangeWithFiles:
            strText = "jen změny se soubory";
            break;
          case Mode.AllMirror:
            strText = "vše 1:1";
            break;
          case Mode.OnlyChangeMirror:
            strText = "jen změny 1:1";
            break;
          case Mode.AllWithFilesMirror:
            strText = "vše se soubory 1:1";
            break;
          case Mode.OnlyChangeWithFilesMirror:
            strText = "jen změny se soubory 1:1";
            break;
          default:
            strText = "unknown mode";
            break;
        }
      }
      // The leading ": " is added here, so callers append the result directly after the entity
      // label.
      return ": " + strText;
    }

    /// <summary>
    /// Looks keys up in the "Exchanges" section under a "LogProtocol." prefix. A null delegate
    /// gives an empty string, which sends every caller to its built-in text.
    /// </summary>
    private string getTextLogProtocol(string textKey, LanguageManagerGetString lmGetString)
    {
      if (lmGetString != null)
      {
        return lmGetString("Exchanges", "LogProtocol." + textKey);
      }
      return string.Empty;
    }
  }
}

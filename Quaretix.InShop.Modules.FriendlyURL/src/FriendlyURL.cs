/*
 * Supplies the shared building blocks of the friendly-URL module: small holders for item names,
 * level lists and tree keys, a language registry that maps language IDs and codes both ways, a
 * time-based on/off switch, and a family of counters, queues and tables guarded by a lock on their
 * own instance. GlobalStats holds one Stats object, created by its static constructor, which keeps
 * counters, the last 50 errors and URLs, and the requests still in progress. FriendlyURLLog opens
 * one file log on first use. HashList wraps a dictionary that uses the subclass itself as its key
 * comparer.
 */
using System;
using Quaretix.InShop.DatabaseLayer;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;

using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Modules.FriendlyURL.DatabaseFetcher;
using BusinessConfig;

using System.Text;
using Quaretix.InShop.Misc.Logging.Exceptions;

namespace Quaretix.InShop.Modules.FriendlyURL
{
  // Nazev polozky v danem jazyce.
  public class ItemLanguageAttrs
  {
    public string Name;
    public int LanguageID;
    public ItemLanguageAttrs(string Name, int LanguageID)
    {
      this.Name = Name;
      this.LanguageID = LanguageID;
    }
  }

  public class ItemLanguagesAttrs : List<ItemLanguageAttrs>
  {
    public ItemLanguagesAttrs()
    { }
  }

  // Seznam ID urovni.
  public class InLevelsList : List<int>
  {
    public bool ContainsNormalLevel;

    public InLevelsList() : base() { }
    public InLevelsList(int capacity) : base(capacity) {}
    /// <summary>
    /// Builds a brace-wrapped, comma-separated list of the IDs. For example, 3, 8 and 12 give "{3,
    /// 8, 12}", and an empty list gives "{}". The first flag keeps the separator off the front.
    /// </summary>
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder(); 

      sb.Append("{");
      bool first = true;
      foreach (int Item in (InLevelsList)this)
      {
        if (first) {
          first = false;
        }
        else {
          sb.Append(", ");
        }
        sb.Append(Item);
      }
      sb.Append("}");
      return sb.ToString();

    }

  }

  // Prvek v ItemsTree
  public struct ItemsTreeKey
  {
    public string Name;
    public int ParentID;

    // PreferCustomNames oznacuje, ze se maji prednostne vzit vlastni nazvy polozek.
    public bool PreferCustomNames;

    public ItemsTreeKey(string Name, int ParentID, bool PreferCustomNames)
    {
      this.Name = Name;
      this.ParentID = ParentID;
      this.PreferCustomNames = PreferCustomNames;
    }

    /*************************************************************************************
     * Metody pro hashovani, musime predefinovat Equals, GetHashCode.                    *
     *************************************************************************************/
    public override bool Equals(object obj)
    {
      // Two keys match only when all three fields match. Name is compared ordinally and
      // case-sensitively, so "Shoes" and "shoes" under the same parent are different keys. Name
      // must not be null here, because both Equals and the hash call methods on it.
      if (obj is ItemsTreeKey)
        return Name.Equals(((ItemsTreeKey)obj).Name) && ParentID == ((ItemsTreeKey)obj).ParentID && PreferCustomNames == ((ItemsTreeKey)obj).PreferCustomNames;
      else
        return false;
    }
    public override int GetHashCode()
    {
      // Sums the Name hash, ParentID and the bool hash, which is 1 for true and 0 for false. For
      // example, ParentID 7 with PreferCustomNames true adds 8 to the Name hash. Keys that are
      // equal therefore always hash alike.
      return Name.GetHashCode() + ParentID + PreferCustomNames.GetHashCode();
    }
    /// <summary>
    /// Runs the same test as Equals, but takes the struct directly, with no type check. The string
    /// == operator also compares ordinally, so it agrees with Equals.
    /// </summary>
    public bool CustomEquals(ItemsTreeKey y)
    {
      return Name == y.Name && ParentID == y.ParentID && PreferCustomNames == y.PreferCustomNames;
    }

    /// <summary>
    /// Gives the same value as GetHashCode, so CustomEquals and CustomGetHashCode agree with each
    /// other as a pair.
    /// </summary>
    public int CustomGetHashCode()
    {
      return Name.GetHashCode() + ParentID + PreferCustomNames.GetHashCode();
    }

    /// <summary>
    /// Copies the three fields into a plain class instance, returned as object, from which the
    /// object constructor below can rebuild the key.
    /// </summary>
    public object GetSerializableData()
    {
      ItemsTreeKeySerializable sd = new ItemsTreeKeySerializable();
      sd.Name = this.Name;
      sd.ParentID = this.ParentID;
      sd.PreferCustomNames = this.PreferCustomNames;
      return sd;
  }
    /// <summary>
    /// Rebuilds a key from what GetSerializableData returned. Any other object, including null,
    /// gives a key with a null Name, ParentID 0 and PreferCustomNames false. Such a key must not be
    /// compared or hashed until Name is set.
    /// </summary>
    public ItemsTreeKey(object o)
    {
      if (o is ItemsTreeKeySerializable)
      {
        ItemsTreeKeySerializable s = o as ItemsTreeKeySerializable;
        this.Name = s.Name;
        this.ParentID = s.ParentID;
        this.PreferCustomNames = s.PreferCustomNames;
      }
      else
      {
        Name = null;
        ParentID = 0;
        PreferCustomNames = false;
      }
    }

  }

  public class ItemsTreeKeySerializable
  {
    public string Name;
    public int ParentID;
    public bool PreferCustomNames;
  }


  // Instance jednoho jazyka. Obsahuje ID jazyka a URL text, ktery je v DB nastaven.
  public class LanguageItem
  {
    private int _LanguageID;
    private string _LanguageText;
    private bool _isDefault;
    
    /// <summary>
    /// LanguageCode is set to the same text as LanguageText, so GetLanguageID in LanguageList
    /// matches against the text given here.
    /// </summary>
    public LanguageItem(int LanguageID, string LanguageText, bool isDefault)
	{
      _LanguageID = LanguageID;
      _LanguageText = LanguageText;
      _isDefault = isDefault;
      LanguageCode = LanguageText;
	}

    public int LanguageID
    {
      get
      {
        return _LanguageID;
      }
    }

    public string LanguageText
    {
      get
      {
        return _LanguageText;
      }
    }
    public bool IsDefault
    {
      get
      {
        return _isDefault;
      }
    }

    public string LanguageCode
    {
      get;
      private set;
    }
  }

  public class LanguageIDs
  {
    List<int> _ids=null;
    public LanguageIDs(Dictionary<int, int>.KeyCollection IDs)
    {
      // The List constructor copies the keys. Removals here do not affect the source dictionary,
      // and later additions there do not show up here.
      _ids = new List<int>(IDs);
    }
    /// <summary>
    /// Removes the first occurrence of the ID. An ID that is not present is ignored, because
    /// List.Remove just returns false.
    /// </summary>
    public void DeleteID(int id)
    {
      _ids.Remove(id);
    }

    /// <summary>
    /// This is a property, not a GetEnumerator method, so foreach cannot be applied to LanguageIDs
    /// directly. Callers take the enumerator from this property, and each read returns a new one
    /// over the IDs still present.
    /// </summary>
    public IEnumerator<int> GetEnumerator
    {
      get
      {
        return _ids.GetEnumerator();
      }
    }

    public bool IsEmpty
    {
      get
      {
        return _ids.Count == 0;
      }
    }
  }

  // Kolekce vsech jazyku aplikace.
  public class LanguageList : List<LanguageItem>
  {
    /// <summary>
    /// _dID maps an ID, and _dText maps a lower-cased code, to the item's position in the list.
    /// Both are filled only by the three-argument Add, so items put in through the inherited List
    /// methods are not found by the lookups below.
    /// </summary>
    private Dictionary<int, int> _dID = new Dictionary<int, int>();
    private Dictionary<string, int> _dText = new Dictionary<string, int>();
    /// <summary>
    /// Holds the item flagged as default, or the one chosen later by GetDefaultLanguageItem.
    /// </summary>
    private LanguageItem _default = null;

    /// <summary>
    /// A repeated ID is ignored and the first entry stays. The text must be non-null and, ignoring
    /// case, not already used by another ID, or the _dText.Add call throws. If several items are
    /// flagged default, the last one added wins.
    /// </summary>
    public void Add(int LanguageID, string LanguageText, bool isDefault)
    {
      if (!_dID.ContainsKey(LanguageID))
      {
        LanguageItem li = new LanguageItem(LanguageID, LanguageText, isDefault);
        // Count is read before base.Add, so it is the index the new item is about to get. For
        // example, the third language added is stored under position 2 in both dictionaries.
        _dID.Add(LanguageID, this.Count);
        _dText.Add(LanguageText.ToLower(), this.Count);
        base.Add(li);
        if (isDefault)
        {
          _default = li;
        }
      }
    }

    // Metoda nehodi vyjimku, pri nenalezeni vrati null.
    public int? TryTranslateToLanguageID(string LanguageAbbrev)
    {
      if (LanguageAbbrev == null)
        return null;
      // Lower-casing first makes the lookup case-insensitive, so "CS", "cs" and "Cs" find the same
      // ID. The stored position is checked against the list length before it is used.
      LanguageAbbrev = LanguageAbbrev.ToLower();
      if (_dText.ContainsKey(LanguageAbbrev))
      {
        int iPos = _dText[LanguageAbbrev];
        if (iPos >= 0 && this.Count > iPos)
        {
          return base[iPos].LanguageID;
        }
      }
      return null;
    }

    // Stejne tak jako metoda TryTranslateToLanguageID, tak ani tato nehodi (resp. nesmi hodit) vyjimku.
    public string TryTranslateToLanguageAbbrev(int LanguageID)
    {
      // Returns the text as it was added, not lower-cased. Unknown IDs give null.
      if (_dID.ContainsKey(LanguageID))
      {
        int iPos = _dID[LanguageID];
        if (iPos >= 0 && this.Count > iPos)
        {
          return base[iPos].LanguageText;
        }
      }
      return null;
    }

    /// <summary>
    /// When no item was flagged default, picks the first item whose text is exactly "CS", compared
    /// case-sensitively unlike the lookups above. Failing that, it picks the first item in the
    /// list. The choice is cached in _default, and an empty list gives null.
    /// </summary>
    public LanguageItem GetDefaultLanguageItem()
    {
      if (_default == null && this.Count > 0)
      {
        for (int iChk = 0; iChk < this.Count; iChk++)
        {
          if (base[iChk].LanguageText == "CS")
          {
            _default = base[iChk];
            break;
          }
        }
        if (_default == null)
        {
          _default = base[0];
        }
      }
      return _default;
    }


    /// <summary>
    /// Returns a fresh LanguageIDs built from the current keys, one per distinct ID added.
    /// </summary>
    public LanguageIDs GetCopyLanguageIDs()
    {
      LanguageIDs ids = new LanguageIDs(_dID.Keys);
      return ids;
    }

    // Najde ID jazyka podle kodu jazyka, pri nenalezeni vrati -1.
    internal int GetLanguageID(string langCode)
    {
      // Scans linearly, comparing LanguageCode case-insensitively. Unlike
      // TryTranslateToLanguageID, it returns -1 rather than null when nothing matches.
      for (int i = 0; i < Count; i++)
      {
        LanguageItem li = this[i];
        if (string.Compare(li.LanguageCode, langCode, true) == 0)
          return li.LanguageID;
      }
      return -1;
    }
  }

  // Trida, ktera mi umoznuje "planovani akci" na zadany casy.
  internal class ActionScheduler
  {
    /// <summary>
    /// Starts allowed or not as given, with no moment scheduled.
    /// </summary>
    public ActionScheduler(bool ActionAllowed)
    {
      this._ActionAllowed = ActionAllowed;
    }

    private bool _ActionAllowed;
    /// <summary>
    /// Each read first applies any due schedule. Once the scheduled moment has passed, the flag
    /// turns true and the schedule is cleared. The flag then stays true until RescheduleAction or
    /// DisableSchedule turns it off.
    /// </summary>
    public bool ActionAllowed
    {
      get {
        CheckSchedule();
        return _ActionAllowed;
      }
    }

    private DateTime? _ActionSchedule;

    private void CheckSchedule()
    {
      if (_ActionSchedule.HasValue)
        if (DateTime.Now >= _ActionSchedule.Value) {
          _ActionAllowed = true;
          _ActionSchedule = null;
        }
    }
    /// <summary>
    /// Sets the moment relative to now. For example, 5000 means the first ActionAllowed read at
    /// least 5 seconds later turns the flag on.
    /// </summary>
    public void ScheduleAction(int Milliseconds)
    {
      ScheduleAction(DateTime.Now.AddMilliseconds(Milliseconds));
    }

    /// <summary>
    /// Only sets the moment and does not clear the flag, so an action that is already allowed stays
    /// allowed. A later call replaces an earlier moment.
    /// </summary>
    public void ScheduleAction(DateTime ActionSchedule)
    {
      _ActionSchedule = ActionSchedule;
    }

    /// <summary>
    /// Turns the action off until the delay has passed and writes a HIGH-priority entry to the
    /// module log. For example, 60000 keeps ActionAllowed false for the next minute.
    /// </summary>
    public void RescheduleAction(int Milliseconds)
    {
      FriendlyURLLog.Log.Write("Preplanovani akce na uplynuti " + Milliseconds + " ms.", LoggingPriority.HIGH);
      _ActionAllowed = false;
      ScheduleAction(Milliseconds);
    }

    public void RescheduleAction(DateTime ActionSchedule)
    {
      FriendlyURLLog.Log.Write("Preplanovani akce na " + ActionSchedule.ToString(), LoggingPriority.HIGH);
      _ActionAllowed = false;
      ScheduleAction(ActionSchedule);
    }

    /// <summary>
    /// Turns the action off with no moment set. ActionAllowed then stays false until a schedule is
    /// set again and falls due.
    /// </summary>
    public void DisableSchedule()
    {
      _ActionAllowed = false;
      _ActionSchedule = null;
    }            
  }


  // Lockovane promenne a ruzne kolekce, ktere mezi sebou sdileji instance FriendlyURL.

  // Lockovana promenna
  public class Locked<ValueType> where ValueType : struct
  {
    /// <summary>
    /// Subclasses lock the same instance, so their compound updates and the Value property exclude
    /// one another.
    /// </summary>
    protected ValueType _Value;
    public Locked() { }
    public Locked(ValueType InitialValue)
    {
      _Value = InitialValue;
    }

    /// <summary>
    /// Get and set each lock the instance. Because the value is a struct, the getter returns a
    /// copy, and changing a field of the returned value does not change the stored one.
    /// </summary>
    public ValueType Value {
      get {
        lock (this) {
          return _Value;
        }
      }
      set {
        lock (this) {
          _Value = value;
        }
      }
    }      
  }

  public class LockedInt32 : Locked<Int32>
  {
    public LockedInt32() { }
    public LockedInt32(int InitialValue) : base(InitialValue) { }
    /// <summary>
    /// Increments and returns the new value in one locked step. Two threads calling Inc on a
    /// counter at 0 get 1 and 2, never both 1.
    /// </summary>
    public int Inc()
    {
      lock (this) {
        _Value++;
        return _Value;
      }
    }

    /// <summary>
    /// Decrements and returns the new value in one locked step, so 3 becomes 2 and 2 is returned.
    /// </summary>
    public int Dec()
    {
      lock (this) {
        _Value--;
        return _Value;
      }
    }


    public int Add(int I)
    {
      lock (this)
      {
        _Value+=I;
        return _Value;
      }
    }

    public int Sub(int I)
    {
      lock (this)
      {
        _Value-=I;
        return _Value;
      }
    }        

  }

  // Lockovana promenna typu DateTime.
  public class LockedDateTime : Locked<DateTime>
  {
    public LockedDateTime() : base() { }
    public LockedDateTime(DateTime InitialValue) : base(InitialValue) { }

    /// <summary>
    /// Metoda vycisti timer.
    /// </summary>
    /// <returns>Vrati aktualni datum a cas.</returns>
    public DateTime ReserTimer()
    {
      // Stores the current local time as the new start and returns that same value. The caller
      // therefore sees exactly the moment Timer will measure from.
      lock (this)
      {
        DateTime start = DateTime.Now;
        _Value = start;
        return start;
      }
    }

    /// <summary>
    /// Returns the time elapsed since the stored start. Before the first ReserTimer the stored
    /// value is default(DateTime), so the span reaches back to year one.
    /// </summary>
    public TimeSpan Timer
    {
      get {
        lock (this)
        {
          DateTime start = _Value;
          DateTime end = DateTime.Now;
          return end.Subtract(start);
        }          
      }
    }

  }

  public class LockedTimeSpan : Locked<TimeSpan>
  {
    public LockedTimeSpan() : base() { }
  }



  // Retezec zabaleny ve strukture.
  public class LockedStringStruct : Locked<StringStruct>
  {
    /// <summary>
    /// Reads only the S field under the lock, working on the stored struct directly. The inherited
    /// Value property would hand out a copy instead.
    /// </summary>
    public string GetValue()
    {
      lock (this) {
        return _Value.S;
      }
    }
    /// <summary>
    /// Assigning through the _Value field changes the stored struct in place. Setting S on a copy
    /// taken from Value would be lost.
    /// </summary>
    public void SetValue(string S)
    {
      lock (this) {
        _Value.S = S;
      }
    }

    public LockedStringStruct() : base() { }
  }

  // Genericka lockovana fronta s omezenym poctem polozek.
  public class LockedQueue<ItemType>
  {
    private int _MaxItemsCount;
    protected Queue<ItemType> _Items = new Queue<ItemType>();
    public LockedQueue(int MaxItemsCount)
    {
      this._MaxItemsCount = MaxItemsCount;
    }
    /// <summary>
    /// Keeps at most MaxItemsCount items for a limit of at least one. When the queue is full, the
    /// oldest item is dropped before the new one goes in. For example, with a limit of 50, the 51st
    /// Add removes the first item.
    /// </summary>
    public virtual void Add(ItemType Item)
    {
      lock (this) {
        if (_Items.Count >= _MaxItemsCount)
          _Items.Dequeue();
        _Items.Enqueue(Item);
      }
    }
    /// <summary>
    /// Metoda smaze vsechny itemy.
    /// </summary>
    public void Clear()
    {
      lock (this) {
        _Items.Clear();
      }
    }

    /// <summary>
    /// Copies the items to an array under the lock and returns the copy after the lock is released.
    /// Callers can walk it while other threads keep adding, and the items come out oldest first.
    /// </summary>
    public ItemType[] GetItems()
    {
      ItemType[] i;
      lock (this) {
        i = _Items.ToArray();
      }
      return i;
    }

    /// <summary>
    /// Adds nothing by default, so ToString on the base class yields an empty string. Subclasses
    /// decide the format.
    /// </summary>
    protected virtual void WriteItem(ItemType Item, StringBuilder sb)
    {
    }

    /// <summary>
    /// Formats a snapshot taken by GetItems, so WriteItem runs without holding the queue's lock.
    /// </summary>
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      foreach (ItemType Item in GetItems())
      {
        WriteItem(Item, sb);
      }
      return sb.ToString();
    }
  }

  public class LockedErrorQueue : LockedQueue<string>
  {
    public LockedErrorQueue(int MaxItemsCount) : base(MaxItemsCount) { }
    /// <summary>
    /// Prefixes each message with the current local time and " - " before storing it. The timestamp
    /// is therefore the moment of Add.
    /// </summary>
    public override void Add(string Item)
    {
      base.Add(DateTime.Now.ToString() + " - " + Item);
    }

    /// <summary>
    /// Writes each stored line as it is, followed by an HTML line break.
    /// </summary>
    protected override void WriteItem(string Item, StringBuilder sb)
    {
      sb.Append(Item);
      sb.Append("<BR />");
    }
  }

  // Polozka URLRequest queue
  public class URLQueueItem
  {
    public string URL;
    public DateTime ProcessingStart;
    public DateTime ProcessingEnd;
  }

  public class LockedURLQueue : LockedQueue<URLQueueItem>
  {
    public LockedURLQueue(int MaxItemsCount) : base(MaxItemsCount) { }

    /// <summary>
    /// Shows the start time, the HTML-encoded URL, and End minus Start in seconds with up to two
    /// decimals. For example, a 1.237 s run prints "1.24 s" and a 2 s run prints "2 s".
    /// </summary>
    protected override void WriteItem(URLQueueItem Item, StringBuilder sb)
    {
      TimeSpan Diff = Item.ProcessingEnd.Subtract(Item.ProcessingStart);
      sb.Append(Item.ProcessingStart.ToString() + " - " + HttpUtility.HtmlEncode(Item.URL) + " (processing time: " + Diff.TotalSeconds.ToString("0.##") + " s)<BR />");
    }
  }

  public class LockedPendingURLTable
  {
    /// <summary>
    /// Maps each request object to the local time it was added.
    /// </summary>
    Dictionary<HttpRequest, DateTime> _Items = new Dictionary<HttpRequest, DateTime>();

    /// <summary>
    /// Dictionary.Add throws if the same request is already present, so a request must be removed
    /// before it can be added again.
    /// </summary>
    public void Add(HttpRequest Request)
    {
      lock (this)
      {
        _Items.Add(Request, DateTime.Now);
      }
    }

    /// <summary>
    /// Throws KeyNotFoundException for a request that is not in the table.
    /// </summary>
    public DateTime this[HttpRequest Request]
    {
      get {
        lock (this)
        {
          return _Items[Request];
        }
      }        
    }

    /// <summary>
    /// Returns false when the request was not present.
    /// </summary>
    public bool Remove(HttpRequest Request)
    {
      lock (this)
      {
        return _Items.Remove(Request);
      }
    }

    public void Clear()
    {
      lock (this)
      {
        _Items.Clear();
      }
    }

    /// <summary>
    /// In detailed mode, writes a block of request details with each line ending in a line break.
    /// Otherwise it writes one line with the start time, the URL and how long the request has been
    /// pending. Age is measured from StartTime to now, so an entry added 3.5 s ago shows 3.5.
    /// </summary>
    protected void WriteItem(HttpRequest Request, DateTime StartTime, StringBuilder sb, bool DetailedDump)
    {
      if (Request == null)
        sb.Append("WARNING! Null reference.");
      else
      {
        TimeSpan Diff = DateTime.Now.Subtract(StartTime);
        if (DetailedDump)
        {
          sb.Append("<BR />");
          sb.Append("URL: " + HttpUtility.HtmlEncode(Request.Url) + "<BR />");

          sb.Append("Started: " + StartTime.ToString() + "<BR />");
          sb.Append("RequestAge: " + Diff.TotalSeconds.ToString("0.##") + " s<BR />");
          // Adds the address in parentheses only when it differs from the host name.
          if (Request.UserHostName == Request.UserHostAddress)
            sb.Append("Client: " + HttpUtility.HtmlEncode(Request.UserHostName) + "<BR />");
          else
            sb.Append("Client: " + HttpUtility.HtmlEncode(Request.UserHostName) + " (" + HttpUtility.HtmlEncode(Request.UserHostAddress) + ")<BR />");
          sb.Append("Referrer: " + HttpUtility.HtmlEncode(Request.UrlReferrer) + "<BR />");
          sb.Append("RequestLength: " + Request.TotalBytes + " B<BR />");
          sb.Append("RequestType: " + HttpUtility.HtmlEncode(Request.RequestType) + "<BR />");
          sb.Append("HttpMethod: " + HttpUtility.HtmlEncode(Request.HttpMethod) + "<BR />");

          if (Request.Form != null)
          {
            if (Request.Form.Count > 0)
            {
              sb.Append("FORM Data:" + "<BR />");
              string sFormValue;
              foreach (string sFormKey in Request.Form)
              {
                sFormValue = Request.Form[sFormKey];
                // Writes "?" instead of the value for form fields whose name contains "pass" or
                // "hesl" in any letter case.
                if (sFormKey.ToLower().Contains("pass") || sFormKey.ToLower().Contains("hesl"))
                  sFormValue = "?";
                sb.Append(" - " + HttpUtility.HtmlEncode(sFormKey) + "=\"" + HttpUtility.HtmlEncode(sFormValue) + "\"" + "<BR />");
              }
            }
          }
        }
        else
        {
          sb.Append(StartTime.ToString() + " - " + HttpUtility.HtmlEncode(Request.Url) + " (is beeing processed for: " + Diff.TotalSeconds.ToString("0.##") + " s)<BR />");
        }
      }
    }

    public int Count
    {
      get {
        lock (this)
        {
          return _Items.Count;
        }
      }
    }

    /// <summary>
    /// Holds the lock for the whole dump, including reading each request's properties. Add, Remove
    /// and Clear on other threads wait until the text is built.
    /// </summary>
    public string ToString(bool DetailedDump)
    {
      lock (this)
      {
        StringBuilder sb = new StringBuilder();
        foreach (HttpRequest Item in this._Items.Keys)
        {
          WriteItem(Item, this._Items[Item], sb, DetailedDump);
        }
       return sb.ToString();
      }
    }
  }


  // Pocitadlo uspesnych (OK) a neuspesnych (KO) pokusu.
  public class LockedOKKOCounter
  {
    protected LockedInt32 _OK = new LockedInt32();
    protected LockedInt32 _KO = new LockedInt32();
    public LockedInt32 OK
    {
      get { 
      return _OK;
      }
    }
    public LockedInt32 KO {
      get
      {
        return _KO;
      }
    }
    /// <summary>
    /// Reads OK and then KO, each under its own lock. While other threads are counting, the sum can
    /// combine values from slightly different moments.
    /// </summary>
    public int Total
    {
      get
      {
        return _OK.Value + _KO.Value;
      }
    }
  }


  // LockedList
  public class LockedList<ItemType>
  {
    public void Add(ItemType Item)
    {
      lock (this) {
        _Items.Add(Item);
      }
    }
    /// <summary>
    /// Returns a copy taken under the lock, so later Adds do not change an array already returned.
    /// </summary>
    public ItemType[] GetAll() {
      lock (this){
        return _Items.ToArray();
      }
    }

    protected List<ItemType> _Items = new List<ItemType>();


  }






  // GlobalStats je staticka trida obsahujici globalni statistiky aplikace.
  public static class GlobalStats
  {
    /// <summary>
    /// The single Stats instance, created once by the static constructor on first use of
    /// GlobalStats. Because it is a public field, any caller can replace or dispose it.
    /// </summary>
    public static Stats _Stats;

    static GlobalStats()
    {
      _Stats = new Stats();
    }


    public class Stats : IDisposable
    {
      /// <summary>
      /// Field initializers run before this body, so ApplicationStart already exists when its clock
      /// is set to the moment the statistics were created.
      /// </summary>
      public Stats()
      {    	
        // Zinicializujem "Start" casovac
        ApplicationStart.ReserTimer();
      }

      // flag: has Dispose already been called?  
      protected bool Disposed = false;

      /// <summary>
      /// Runs once under the instance lock; a second call sees Disposed and does nothing. With
      /// disposing true, it clears the queues and the table and sets the counters and timers to
      /// null, after which any use of these fields through this instance throws
      /// NullReferenceException. The finalizer path, with disposing false, only marks the object
      /// disposed.
      /// </summary>
      public void Dispose(bool disposing)
      {
        lock (this)
        {
          if (!Disposed)
          {
            if (disposing)
            {
              // Actual cleanup goes here
              // Total requests from last restart
              Requests = null;
              // *1) Prefix translation (with unchanged result)
              TranslatedRequests = null;
              UntranslatedRequests = null;
              UnchangedRequests = null;

              FriendlyURLDisabledRequests = null;
              InShop3Requests = null;

              TestRequests = null;
              LocalTestRequests = null;
              WebServiceRequests = null;
              RedirectedRequests = null;
              Page404Requests = null;
              RedirectedToFriendlyUrlRequests = null;
              OtherRequests = null;

              FriendlyURLCreated = null;
              FriendlyURLCreationFailed = null;

              InitializedHTTPModules = null;       
              DisposedHTTPModules = null;
              FinishedHTTPModules = null;

              // **********************************************************************
              // FriendlyURLManager - pocitadla instanci a jejich pristupu

              FriendlyURLManagerCreatedInstances = null;
              FriendlyURLManagerActiveInstances = null;
              FriendlyURLManager_SwitchInstances = null;
              FriendlyURLLoadingOccurrances = null;
              FriendlyURLLoadingTime = null;              
              // **********************************************************************

              // Celkove statistiky
              LevelsParentsOK = null;
              LevelsParentsKO = null;
              LevelsOK = null;
              LevelsKO = null;

              ProductsOK = null;
              ProductsKO = null;

              CatalogueNumbersOK = null;
              CatalogueNumbersKO = null;
              InlevelsOK = null;
              InlevelsKO = null;

              LanguagesOK = null;
              LanguagesKO = null;
              // **********************************************************************
              // FriendlyName automatic generation
              AutoFriendlyNames_ProductObjects = null;
              AutoFriendlyNames_ProductNames = null;
              AutoFriendlyNames_LevelObjects = null;
              AutoFriendlyNames_LevelNames = null;

              // **********************************************************************
              // FriendlyName batch generation
              BatchProductsRenamingCalls = null;
              BatchLevelsRenamingCalls = null;

              BatchAutoFriendlyNames_ProductObjects = null;
              BatchAutoFriendlyNames_ProductNames = null;
              BatchAutoFriendlyNames_LevelObjects = null;
              BatchAutoFriendlyNames_LevelNames = null;

              // **********************************************************************
              // Logging
              ErrorQueue.Clear();
              ErrorQueue = null;

              PendingURLs.Clear();
              PendingURLs = null;

              this.LastURLs.Clear();
              this.LastURLs = null;

              FriendlyURLManagerStart = null;
              ApplicationStart = null;
            }
            Disposed = true;
          }
        }
      }

      /// <summary>
      /// Performs full disposal, then calls GC.SuppressFinalize so the finalizer does not run
      /// later.
      /// </summary>
      public void Dispose()
      {
        Dispose(true);
        GC.SuppressFinalize(this);
      }

      ~Stats()
      {
        Dispose(false);
      }

      /// <summary>
      /// The error and URL histories keep the 50 most recent entries each.
      /// </summary>
      public LockedErrorQueue ErrorQueue = new LockedErrorQueue(50);
      public LockedPendingURLTable PendingURLs = new LockedPendingURLTable();
      public LockedURLQueue LastURLs = new LockedURLQueue(50);

      public LockedDateTime ApplicationStart = new LockedDateTime();
      /// <summary>
      /// Unlike ApplicationStart, this timer is not reset by the constructor. Its Timer measures
      /// from default(DateTime) until ReserTimer is called on it.
      /// </summary>
      public LockedDateTime FriendlyURLManagerStart = new LockedDateTime();

      // Celkovy pocet requestu
      public LockedInt32 Requests = new LockedInt32();

      // *1) Prefix translation (with unchanged result)

      public LockedInt32 TranslatedRequests = new LockedInt32();
      // Normalni, neprerewritovane Requests
      public LockedInt32 UnchangedRequests = new LockedInt32();
      public LockedInt32 UntranslatedRequests = new LockedInt32();
      public LockedInt32 FriendlyURLDisabledRequests = new LockedInt32();
      public LockedInt32 InShop3Requests = new LockedInt32();

      public LockedInt32 TestRequests = new LockedInt32();
      public LockedInt32 LocalTestRequests = new LockedInt32();
      public LockedInt32 WebServiceRequests = new LockedInt32();
      public LockedInt32 RedirectedRequests = new LockedInt32();
      public LockedInt32 Page404Requests = new LockedInt32();
      public LockedInt32 RedirectedToFriendlyUrlRequests = new LockedInt32();
      public LockedInt32 OtherRequests = new LockedInt32();

      public LockedInt32 FriendlyURLCreated = new LockedInt32();
      public LockedInt32 FriendlyURLCreationFailed = new LockedInt32();


      // Pocitadla HTTP modulu
      public LockedInt32 InitializedHTTPModules = new LockedInt32();
      public LockedInt32 DisposedHTTPModules = new LockedInt32();
      public LockedInt32 FinishedHTTPModules = new LockedInt32();

      //FriendlyURLManager - pocitadla instanci a jejich pristupu
      public LockedInt32 FriendlyURLManagerCreatedInstances = new LockedInt32();
      //  Kolik instanci FriendlyURLManageru je aktivnich
      public LockedInt32 FriendlyURLManagerActiveInstances = new LockedInt32();
      public LockedInt32 FriendlyURLManager_SwitchInstances = new LockedInt32();

      // Kolik loadu FriendlyURLManager probehlo a jak dlouho trvaly
      public LockedInt32 FriendlyURLLoadingOccurrances = new LockedInt32();
      /// <summary>
      /// LockedTimeSpan has no add operation. A new total has to be read and written back through
      /// Value in two separate locked steps.
      /// </summary>
      public LockedTimeSpan FriendlyURLLoadingTime = new LockedTimeSpan();
      // **********************************************************************

      // Celkove statistiky
      public LockedInt32 LevelsParentsOK = new LockedInt32();
      public LockedInt32 LevelsParentsKO = new LockedInt32();
      public LockedInt32 LevelsOK = new LockedInt32();
      public LockedInt32 LevelsKO = new LockedInt32();
      public LockedInt32 ProductsOK = new LockedInt32();
      public LockedInt32 ProductsKO = new LockedInt32();

      public LockedInt32 CatalogueNumbersOK = new LockedInt32();
      public LockedInt32 CatalogueNumbersKO = new LockedInt32();
      public LockedInt32 InlevelsOK = new LockedInt32();
      public LockedInt32 InlevelsKO = new LockedInt32();

      public LockedInt32 LanguagesOK = new LockedInt32();
      public LockedInt32 LanguagesKO = new LockedInt32();

      // **********************************************************************

      // FriendlyName automatic generation
      public LockedOKKOCounter AutoFriendlyNames_ProductObjects = new LockedOKKOCounter();
      public LockedOKKOCounter AutoFriendlyNames_ProductNames = new LockedOKKOCounter();
      public LockedOKKOCounter AutoFriendlyNames_LevelObjects = new LockedOKKOCounter();
      public LockedOKKOCounter AutoFriendlyNames_LevelNames = new LockedOKKOCounter();

      // **********************************************************************

      // FriendlyName batch generation
      public LockedInt32 BatchProductsRenamingCalls = new LockedInt32();
      public LockedInt32 BatchLevelsRenamingCalls = new LockedInt32();

      public LockedOKKOCounter BatchAutoFriendlyNames_ProductObjects = new LockedOKKOCounter();
      public LockedOKKOCounter BatchAutoFriendlyNames_ProductNames = new LockedOKKOCounter();
      public LockedOKKOCounter BatchAutoFriendlyNames_LevelObjects = new LockedOKKOCounter();
      public LockedOKKOCounter BatchAutoFriendlyNames_LevelNames = new LockedOKKOCounter();

    }
  }



  // Debugovaci log pro modul FriendlyURL
  internal static class FriendlyURLLog
  {
    public static readonly FileLog Log;

    /// <summary>
    /// Runs once, on first use of Log, placing the file in the Logs folder under the web
    /// application's root with the name from Constants.DEBUG_LOG_FILE. HttpRuntime.AppDomainAppPath
    /// must be available, so this needs a hosted ASP.NET application domain. If this constructor
    /// throws, every later use of Log fails with TypeInitializationException.
    /// </summary>
    static FriendlyURLLog()
    {
      string LogFile = System.IO.Path.Combine(HttpRuntime.AppDomainAppPath, "Logs", Constants.DEBUG_LOG_FILE);
      Log = new FileLog(LogFile, 5000, LoggingPriority.NORMAL, Constants.MAX_LOG_SIZE);
    }
  }


  public class InShop4Log
  {
    private Quaretix.InShop.Misc.Logging.LogObject _Log;

    public void Log(string Message)
    {
    }
  }

  /// <summary>
  /// Derives from EqualityComparer so it can act as the key comparer of its own dictionary.
  /// </summary>
  public abstract class HashList<KeyType, ValueType> : System.Collections.Generic.EqualityComparer<KeyType>
  {
    protected Dictionary<KeyType, ValueType> ItemsList;

    public HashList()
    : base()
    {
      // Passes this instance as the comparer, so a subclass override of Equals(KeyType, KeyType)
      // and GetHashCode(KeyType) decides which keys count as the same. The default overrides below
      // fall back to the key type's own Equals and GetHashCode.
      ItemsList = new Dictionary<KeyType, ValueType>(this);
    }

    public int Count
    {
      get
      {
        return ItemsList.Count;
      }
    }

    /// <summary>
    /// These are live views of the dictionary: they reflect later changes, and changing the
    /// dictionary while enumerating them throws.
    /// </summary>
    public Dictionary<KeyType, ValueType>.KeyCollection Keys
    {
      get
      {
        return ItemsList.Keys;
      }
    }

    public Dictionary<KeyType, ValueType>.ValueCollection Values
    {
      get
      {
        return ItemsList.Values;
      }
    }

    public abstract KeyType GetKey(KeyType Value);

    public override bool Equals(KeyType x, KeyType y)
    {
      return x.Equals(y);
    }

    public override int GetHashCode(KeyType obj)
    {
      return obj.GetHashCode();
    }

    /// <summary>
    /// Throws ArgumentException when an equal key is already present, and ArgumentNullException for
    /// a null key.
    /// </summary>
    public virtual void Add(KeyType Key, ValueType Value)
    {
      ItemsList.Add(Key, Value);
    }

    public virtual bool Remove(KeyType Key)
    {
      return ItemsList.Remove(Key);
    }

    /// <summary>
    /// The getter returns default(ValueType), which is null for reference types, for a missing key
    /// instead of throwing. A stored default value and a missing key therefore look the same; use
    /// Contains or TryGetValue to tell them apart. The setter adds a new entry or overwrites an
    /// existing one.
    /// </summary>
    public virtual ValueType this[KeyType Index]
    {
      get
      {
        ValueType V;
        if (ItemsList.TryGetValue(Index, out V))
          return V;
        else
          return default(ValueType); // Null
      }
      set
      {
        ItemsList[Index] = value;
      }
    }

    public bool Contains(KeyType Key)
    {
      return ItemsList.ContainsKey(Key);
    }

    public bool TryGetValue(KeyType Key, out ValueType Value)
    {
      return ItemsList.TryGetValue(Key, out Value);
    }

    public void Clear()
    {
      ItemsList.Clear();
    }
  }
}

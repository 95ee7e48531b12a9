/*
 * Shows server messages in a single warning panel on the dashboard, and falls back to a rotating
 * set of daily tips whenever the panel is empty. The constructor loads a local MessagesDatabase
 * that keeps each message with its closed, shown and test flags. getMessages filters that
 * database, showMessages and showMessageItems render what is left as HTML items, and
 * showRandomTips fills an empty panel. A download starts when the internet connects (if the last
 * one is over five minutes old) or on Ctrl+double-click of the icon. Its async completion merges
 * the result into the database, saves it and redraws. Closing items, one by one or all at once,
 * marks them closed in the database and saves it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Quaretix.InShop.Utils;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.DashBoard.managermessengerservices;

namespace Quaretix.InShop.Designer.Modules.DashBoard
{
  public partial class MessagesWidgetControl : BasicWidgetControl
  {
    private MessagesDatabase _database;

    /// <summary>
    /// Persisted through FormPlacementManager under "LastDownloadTime". MinValue means no known
    /// download, so the first connection always triggers one and the request carries an empty time
    /// stamp.
    /// </summary>
    private DateTime _lastDownloadTime = DateTime.MinValue;

    /// <summary>
    /// Cached tips for the current day, so the same five tips rotate until the date changes;
    /// _dateTipsGenerated records when they were drawn.
    /// </summary>
    private List<MessageItem> _todayTips;
    private DateTime _dateTipsGenerated;

    private bool _showTest = false;

    /// <summary>
    /// True only while real (non-tip) messages are on the panel; it enables "close all" in the
    /// context menu.
    /// </summary>
    private bool _showingMessages = false;

    public MessagesWidgetControl()
    {
      InitializeComponent();

      this._activeOnBackground = true;
      this._autoRefresh = true;
      _StandardErrorDisplay = false;

      this.ServiceConnectionRequired = false;

      // 10 * 60 gives an AutoRefreshPeriod of 600.
      this.AutoRefreshPeriod = 10 * 60;
      this.OnInternetConnected += new EventHandler(MessagesWidgetControl_OnInternetConnected);

      try {
        // A missing or unconvertible stored value falls into the catch and resets to MinValue.
        object dd = InstanceInfo.Infrastructure.FormPlacementManager.loadProperty(this, "", "LastDownloadTime");
        _lastDownloadTime = Convert.ToDateTime(dd);
      } catch {
        _lastDownloadTime = DateTime.MinValue;
      }

      msgPanel.OnItemClosed += new EventHandler<WarningButtonEventArgs>(msgPanel_OnItemClosed);

      // This replaces the Owner set to mainPanel in InitializeComponent.
      msgPanel.Owner = this;
      _database = new MessagesDatabase();
      // The database must be loaded before showStartupMessages, because getMessages reads from it.
      _database.Load();


      showStartupMessages();
    }

    public override void DashboardVisibilityChanged(bool value)
    {
      base.DashboardVisibilityChanged(value);

      // While the dashboard is hidden, the panel's rotation timer is suspended, and it resumes
      // when the dashboard is shown again.
      if (!value) {
        msgPanel.SuspendTimer();
      } else {
        msgPanel.ResumeTimer();
      }
    }

    private void showStartupMessages()
    {
      showStartupMessages(false, 0, false, 0);
    }

    /// <summary>
    /// Rebuilds the panel from scratch: clears it, shows the filtered messages, and shows tips if
    /// nothing got onto the panel (for example, when every message is outside its publication
    /// window).
    /// </summary>
    private void showStartupMessages(bool withClosed, int closedDays, bool withTest, int testDays)
    {
      List<MessageItem> messages = getMessages(withClosed, closedDays, withTest, testDays);
      lock (msgPanel) {
        msgPanel.ClearAll();

        if (messages.Count > 0) {
          //message found
          showMessages(messages);
        }

        if (msgPanel.Items.Count == 0) {
          showRandomTips();
        }
      }
    }

    /// <summary>
    /// Two filters apply. Closed messages are dropped unless withClosed is set, and closedDays &gt;
    /// 0 then keeps only those published within that many days. Test messages are dropped unless
    /// withTest is set, and testDays &gt; 0 likewise limits their age. A day count of 0 skips the
    /// age check. For example, (false, 0, true, 7) keeps unclosed messages, closed test messages,
    /// and test messages whose PublicFrom is under 7 days old, so a test item from 10 days ago is
    /// dropped.
    /// </summary>
    private List<MessageItem> getMessages(bool withClosed, int closedDays, bool withTest, int testDays)
    {
      List<MessageItem> messages = null;
      messages = _database.GetMessages();

      if (!withClosed || closedDays > 0) {
        // With the defaults (false, 0, false, 0), this keeps only items with WasClosed false.
        messages = messages.FindAll(item => (!item.WasClosed || (item.PublicTest && withTest)) || (withClosed && (closedDays <= 0 || item.PublicFrom > DateTime.Now.AddDays(-closedDays))));
      }

      if (!withTest || testDays > 0) {
        messages = messages.FindAll(item => !item.PublicTest || (withTest && (testDays <= 0 || item.PublicFrom > DateTime.Now.AddDays(-testDays))));
      }

      return messages;
    }


    /// <summary>
    /// The panel key is the message GUID passed to the Add* calls, so the closed flag is stored
    /// against the matching database entry and survives a restart.
    /// </summary>
    void msgPanel_OnItemClosed(object sender, WarningButtonEventArgs e)
    {
      if (!string.IsNullOrEmpty(e.Key)) {
        //find in database();
        MessageItem item = _database.GetMessage(e.Key);
        if (item != null) {
          item.WasClosed = true;
          _database.Save();
        }
      }

      //show tips if no item is left
      if (msgPanel.Items.Count == 0) {
        showRandomTips();
      }

    }
    /// <summary>
    /// Example: if the last download was at 10:00, connecting at 10:03 only makes sure tips are
    /// shown, while connecting at 10:06 starts a new download.
    /// </summary>
    void MessagesWidgetControl_OnInternetConnected(object sender, EventArgs e)
    {
      Loading = false;
      if (_lastDownloadTime.AddMinutes(5) < DateTime.Now) {
        StartDownloadMessages();
      } else {
        if (msgPanel.Items.Count == 0) {
          showRandomTips();
        }

      }
    }

    #region G e t  M e s s a g e s  F r o m  S e r v e r

    /// <summary>
    /// Only the request starts here; the result arrives in service_ListMessagesCompleted. Loading
    /// stays true until that handler or the catch below clears it.
    /// </summary>
    private void StartDownloadMessages()
    {
      Loading = true;

      try {

        GetMessage service = new GetMessage();
        service.ListMessagesCompleted +=
                    new ListMessagesCompletedEventHandler(service_ListMessagesCompleted);
        string domain = InstanceInfo.Infrastructure.ShopInfo.Domain;
        string lastTime = string.Empty;
        // The time stamp is sent only when the database loaded and a previous download is known;
        // otherwise an empty string goes to the service.
        if (_database.IsLoaded && _lastDownloadTime > DateTime.MinValue)
          lastTime = _lastDownloadTime.ToString("yyyy-MM-dd HH:mm:ss");

        service.ListMessagesAsync(domain, lastTime);
      }
      catch (Exception) {
        Loading = false;
      }
    }

    /// <summary>
    /// True when tips were never drawn or were drawn on an earlier calendar day.
    /// </summary>
    private bool newTipsNeeded()
    {

      if (_todayTips == null) return true;
      if (_dateTipsGenerated.Date < DateTime.Today) return true;

      return false;

    }


    /// <summary>
    /// Sets _showingMessages to false first, so "close all" is disabled while tips are showing.
    /// </summary>
    private void showRandomTips()
    {
      _showingMessages = false;

      //pokud jsou chyby, tak je zrusit

      bool newTipsNeed = false;
      // The panel is cleared when its first item is not in the "TIP" category (a message or an
      // error is still showing) or when the day has changed. Tips from today that are already
      // showing are left as they are, so their rotation position is kept.
      if (msgPanel.Items.Count > 0)
        if ((msgPanel.Items[0] as WarningItem).Category != "TIP")
          newTipsNeed = true;

      bool todayDateChanged = newTipsNeeded();
      if (newTipsNeed || todayDateChanged) {
        msgPanel.ClearAll();
      }

      if (msgPanel.Items.Count == 0) {
        List<MessageItem> todayTips = getTodaysTips();

        // Tips cannot be closed by the user and rotate automatically, starting at the first one.
        msgPanel.CanClose = false;
        msgPanel.AutoChange = true;

        showMessageItems(todayTips);

        msgPanel.SelectedIndex = 0;
      }
    }

    /// <summary>
    /// Reuses the cached list unless it is missing, empty or from an earlier day; otherwise it
    /// draws five new random tips from the database.
    /// </summary>
    private List<MessageItem> getTodaysTips()
    {
      bool newTipsNeed = newTipsNeeded();

      List<MessageItem> todayTips = _todayTips;
      if ((todayTips == null || todayTips.Count == 0) || newTipsNeed) {
        _todayTips = _database.GetRandomTips(5);
        todayTips = _todayTips;
        _dateTipsGenerated = DateTime.Now;
      }
      return todayTips;
    }

    private void service_ListMessagesCompleted(object sender, ListMessagesCompletedEventArgs e)
    {
      try {
        Loading = false;
        if (e.Result != null) {
          // The stamp is set 30 seconds back, so the next request's time stamp overlaps the end of
          // this download.
          _lastDownloadTime = DateTime.Now.AddSeconds(-30);

          InstanceInfo.Infrastructure.FormPlacementManager.saveProperty(this, "", "LastDownloadTime", _lastDownloadTime);

          // The messages not shown yet are taken from the database after it is merged, so only new
          // items are added to the panel.
          _database.Update(e.Result);
          List<MessageItem> unshownMessages = _database.GetUnshownMessages();

          lock (msgPanel) {
            // Error items from earlier failed downloads share the "downloaderrors" category and
            // are removed here.
            msgPanel.ClearAll("downloaderrors");
            showMessages(unshownMessages);

            if (msgPanel.Items.Count == 0) showRandomTips();
          }

          //save downloaded items with shownCounter to file
          _database.Save();
        }


      }
      catch (Exception ex) {
        // Any exception in this handler, including one raised when reading e.Result of a failed
        // call, becomes an error item in the "downloaderrors" category. The next successful
        // download removes it.
        Loading = false;
        msgPanel.AddError("Chyba při stahování zpráv ze serveru. " + ex.Message, null, "downloaderror", "downloaderrors");
      }
    }

    #endregion

    #region S h o w   M e s s a g e s

    /// <summary>
    /// ClearAll("TIP") removes tips, mailings and offers, because all three are added with that
    /// category. The method returns how many items showMessageItems counted as shown.
    /// </summary>
    private int showMessages(List<MessageItem> messages)
    {
      msgPanel.CanClose = true;
      msgPanel.ClearAll("TIP");
      msgPanel.AutoChange = false;

      int shown = showMessageItems(messages);

      _showingMessages = (msgPanel.Items.Count > 0);
      return shown;
    }

    /// <summary>
    /// Tips are always eligible. Other messages are eligible only while now is between PublicFrom
    /// and PublicTo, both ends included. BeginUpdate and EndUpdate wrap the whole batch of
    /// additions.
    /// </summary>
    private int showMessageItems(List<MessageItem> messages)
    {
      int shown = 0;
      msgPanel.BeginUpdate();

      foreach (MessageItem item in messages) {

        if ((item.MessageType == MessageType.tip) || (item.PublicFrom <= DateTime.Now && item.PublicTo >= DateTime.Now)) {

          //pokud existuje datum zmezi od do, tak mohu v nem publikovat zpravu 

          //pokud zprava je starsi 3 dnu, nebyla zatim zavrena a byla zobrazena vice nez 10x, tak ji zavru
          if (!(item.MessageType == MessageType.tip || item.MessageType == MessageType.error)
            && (item.PublicTo > item.DateDownloaded.AddDays(3.0) && !item.WasClosed && item.ShownCount > 10)
            && item.DateDownloaded.AddDays(3) < DateTime.Now) {
            // A message that is neither a tip nor an error is closed automatically instead of
            // shown when all of these hold: its window ends more than 3 days after download, it
            // was shown more than 10 times, and it was downloaded over 3 days ago. For example,
            // ShownCount 11 five days after download closes it, while ShownCount 10 still shows
            // it.
            item.WasClosed = true;

          } else {
            shown++;

            item.WasShown = true;

            //create message
            MessageType type = item.MessageType;
            string msg = string.Empty;

            //ukazuji titulek, pokud je a pokud je titulek odlisny od textu zpravy
            if (!string.IsNullOrEmpty(item.Title) && item.Title != item.Message) {
              string color = getMessageTitleColor(item.MessageType);
              msg = "<h1 color=\"" + color + "\">" + item.Title + "</h1>";
            }

            if (!string.IsNullOrEmpty(item.Message)) {
              string pomMSG = replaceTags(item.Message);

              // The body is wrapped in a paragraph unless the raw message already starts with a
              // "<p" or "<h" tag.
              if (!item.Message.StartsWith("<p") && !item.Message.StartsWith("<h")) msg += "<p>" + pomMSG + "</p>"; else msg += pomMSG;

            }

            // Info, announcement, error and maintenance items keep item.Type as their category.
            // Tip, mailing and offer items all use "TIP", so showRandomTips and showMessages treat
            // them alike. Unknown types are shown as info.
            switch (type) {

              case MessageType.info:
                msgPanel.AddInfo(msg, null, item.GUID, item.Type);
                break;

              case MessageType.tip:
                msgPanel.AddTip(msg, null, item.GUID, "TIP");
                break;

              case MessageType.mailing:
                msgPanel.AddMailing(msg, null, item.GUID, "TIP");
                break;

              case MessageType.offer:
                msgPanel.AddOffer(msg, null, item.GUID, "TIP");
                break;

              case MessageType.announcement:
                msgPanel.AddFavorite(msg, null, item.GUID, item.Type);
                break;

              case MessageType.error:
                msgPanel.AddError(msg, null, item.GUID, item.Type);
                break;

              case MessageType.planned_maintenance:
                msgPanel.AddWarning(msg, null, item.GUID, item.Type);
                break;

              default:
                msgPanel.AddInfo(msg, null, item.GUID, item.Type);
                break;
            }

          }
        }
      }//foreach (MessageItem item in messages)
      msgPanel.EndUpdate();

      return shown;
    }

    /// <summary>
    /// The Replace calls run only when a '{' is present. "{CurrentCurrency}" is replaced before
    /// "{CurrentCurrencyID}", but its closing brace keeps it from matching inside the longer tag,
    /// so the order is safe; the same holds for the language tags.
    /// </summary>
    private string replaceTags(string msg) //zamenime tagy za skutecne hodnoty
    {
      if (msg.Contains('{')) {//pravdepodobne obsahuje nejake z tagu {...}

        //aktualni domena
        string shopDomain = InstanceInfo.Infrastructure.ShopInfo.Domain;
        // If the shop has no domain, a fixed placeholder domain is put in its place.
        if (string.IsNullOrEmpty(shopDomain)) shopDomain = "VaseDomena.cz";

        string message = msg.Replace("{ShopDomain}", shopDomain);

        //defaultni mena
        string mena = InstanceInfo.Infrastructure.DefaultCurrency.Code;
        message = message.Replace("{CurrentCurrency}", mena);
        message = message.Replace("{CurrentCurrencyID}", InstanceInfo.Infrastructure.DefaultCurrency.IDCurrency.ToString());

        message = message.Replace("{CurrentLanguage}", InstanceInfo.Infrastructure.ActiveLanguage.Code);
        message = message.Replace("{CurrentLanguageName}", InstanceInfo.Infrastructure.ActiveLanguage.Name);
        message = message.Replace("{CurrentLanguageID}", InstanceInfo.Infrastructure.ActiveLanguage.IDLanguage.ToString());

        return message;
      } else return msg;
    }


    /// <summary>
    /// Returns the color value written into the title's h1 color attribute. Announcement and offer
    /// share Orange, and unlisted types use DimGray.
    /// </summary>
    private string getMessageTitleColor(MessageType messageType)
    {
      switch (messageType) {
        case MessageType.tip: return "CornFlowerBlue";
        case MessageType.error: return "red";
        case MessageType.planned_maintenance: return "LightSalmon";
        case MessageType.announcement: return "Orange";
        case MessageType.mailing: return "#3B5689";
        case MessageType.offer: return "Orange";
        default: return "DimGray";
      }
    }

    #endregion


    /// <summary>
    /// Acts on the link's prefix. "agend:" forwards the whole link to the ContentPanel module,
    /// "help:" passes the rest as the page name to ShowHelp, "copytoclipboard:" copies the text
    /// after its 16-character prefix (so "copytoclipboard:ABC" copies "ABC"), and http or https
    /// links open through the shell.
    /// </summary>
    private void msgPanel_OnLinkClick(object sender, LinkClickedEventArgs e)
    {
      string link = e.LinkText;
      if (link.StartsWith("agend:")) {
        InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("ContentPanel", "FollowLink", new object[] { link });
      }
      if (link.StartsWith("help:")) {
        string Page = link.Substring(5);
        InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{88f9b369-720f-4483-ab45-06c92c4941aa}"), "ShowHelp", new object[] { Page });
        


      }

      if (link.StartsWith("copytoclipboard:")) {
        string s = link.Substring(16);
        Clipboard.SetText(s);
      } else {

        if (link.StartsWith("http:") || link.StartsWith("https:")) {

          System.Diagnostics.ProcessStartInfo sInfo = new System.Diagnostics.ProcessStartInfo();
          sInfo.FileName = link;
          sInfo.UseShellExecute = true;

          System.Diagnostics.Process.Start(sInfo);

        }
      }
    }

    private void msgPanel_MouseDoubleClick(object sender, MouseEventArgs e)
    {
    }

    /// <summary>
    /// Modifiers are compared exactly. Ctrl+Shift+Alt shows every message, closed and test
    /// included. Ctrl+Shift shows closed messages without test ones. Ctrl alone forces a download
    /// and skips the five-minute check used on connection.
    /// </summary>
    private void msgPanel_OnIconDoubleClick(object sender, EventArgs e)
    {
      if (ModifierKeys == (Keys.Shift | Keys.Control | Keys.Alt)) {

        showStartupMessages(true, 0, true, 0);
        return;
      }

      if (ModifierKeys == (Keys.Shift | Keys.Control)) {
        showStartupMessages(true, 0, false, 0);
        return;
      }

      if (ModifierKeys == (Keys.Control)) {
        StartDownloadMessages();
        return;
      }

    }

    private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Holding Ctrl while the menu opens reveals the test submenu, and nothing here hides it
      // again.
      if (ModifierKeys == (Keys.Control)) ctxMenuShowTest.Visible = true;
      ctxMenuCloseAll.Enabled = _showingMessages;
      ctxMenuNextMessage.Enabled = (msgPanel.Items.Count > 0);
    }

    private void ctxMenuShowClosed_Click(object sender, EventArgs e)
    {
      showStartupMessages(true, 0, false, 0);
    }

    /// <summary>
    /// Only non-tip messages found in the database by panel key are marked closed. The database is
    /// saved and tips are shown even when no messages were on the panel.
    /// </summary>
    private void ctxMenuCloseAll_Click(object sender, EventArgs e)
    {
      if (_showingMessages) {
        for (int i = 0; i < msgPanel.Items.Count; i++) {
          string key = msgPanel.Items[i].Key;
          if (!string.IsNullOrEmpty(key)) {
            MessageItem item = _database.GetMessage(key);
            if (item != null && item.MessageType != MessageType.tip) {
              item.WasClosed = true;
            }
          }
        }
        msgPanel.ClearAll();
      }

      _database.Save();

      showRandomTips();




    }

    private void zobrazitTestovacíZprávyToolStripMenuItem_Click(object sender, EventArgs e)
    {

    }

    private void ctxMenuShowTestingToday_Click(object sender, EventArgs e)
    {

      // testDays 1 limits test messages to those published within the last day; the week item uses
      // 7, and "all" uses 0, which sets no age limit.
      showStartupMessages(false, 0, true, 1);
    }

    private void ctxMenuShowTestingWeek_Click(object sender, EventArgs e)
    {
      showStartupMessages(false, 0, true, 7);
    }

    private void ctxMenuShowTestingAll_Click(object sender, EventArgs e)
    {
      showStartupMessages(false, 0, true, 0);
    }

    private void ctxMenuNextMessage_Click(object sender, EventArgs e)
    {
      msgPanel.Rotate();
    }
  }
}

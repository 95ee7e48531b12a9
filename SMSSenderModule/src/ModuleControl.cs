/*
 * Edits the Designer's SMS sender settings in a WinForms user control that loads the SMSSender tag
 * group and the SMS text group through a LayoutModule. The constructor adds the gate item, a data
 * exchange strip, a status panel, translated labels and the text tab, then calls LoadSettings,
 * which runs again each time the control is shown. LoadSettings fills the controls with
 * eventsEnabled off. After that, change handlers write each edit into the loaded tag objects and
 * enable Save, and SaveSettings validates and stores the group and the changed texts. The state
 * list joins built-in EnumOrderState codes with custom mapped states.
 */
#region Used namespaces
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;

using Quaretix.InShop.BusinessLayer;

using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.LayoutModule;

#endregion

namespace Quaretix.InShop.Designer.Modules.SMSSenderModule
{
    /// <summary>
    /// Summary description for ModuleControl.
    /// </summary>
    public class ModuleControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The tag group and the main tag share the name "SMSSender". The tag is found inside the
        /// group.
        /// </summary>
        private const string SMSSENDER_TAGGROUP= "SMSSender";
        /// <summary>
        /// Name of the tag that holds SMSWidthMail and the per-state SendSMSToCustomer_* flags.
        /// LoadSettings looks it up inside the SMSSender group, while getSendSMSInfo reads it
        /// through layoutModule.GetTag, so both places must use this same string.
        /// </summary>
        private const string SMSSENDER_ORDERSTATES_TAG = "SMSSender_OrderStates";

        /// <summary>
        /// The tag with this name holds the Enabled, SMSGate, Login and Password properties, and
        /// the field tag refers to it after LoadSettings.
        /// </summary>
        private const string SMSSENDER_TAG = "SMSSender";
        /// <summary>
        /// Name of the text group whose user texts are the SMS message bodies. The constructor
        /// loads it into _textGroup and binds it to textGroupControl, and addMissingTexts adds
        /// newly created texts to it.
        /// </summary>
        private const string SMSSENDER_TEXTGROUP = "SMSSender_InfoMail";

        private const string QUARETIX = "Quaretix";
        /// <summary>
        /// This is the stored gate key, not the text shown in the list. LoadSettings and
        /// cbGateList_SelectedIndexChanged both rely on it.
        /// </summary>
        private const string AXIMA = "Dreamcom–Axima";



        /// <summary>
        /// These are the order state mappings, loaded on demand by readOrderStates. They are needed
        /// for custom state names and inner states.
        /// </summary>
        private OrderStateMappings _orderStates = null;
        private System.Windows.Forms.Label lblTabDesc;

        private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpMain;
        private System.Windows.Forms.Panel panel3;

        /// <summary>
        /// The SMSSender tag group as last loaded by LoadSettings, or lazily by setSendSMSInfo. The
        /// edits written through tag and tagOrderStates live in this group's objects, so the single
        /// _smsSetting.Save(true) in SaveSettings writes them all at once.
        /// </summary>
        private Quaretix.InShop.LayoutModule.TagGroups _smsSetting = null;
        /// <summary>
        /// The mail module's tag group. setSendMailInfo loads it once, prepares it for update and
        /// keeps it, so later changes go into the same object.
        /// </summary>
        private Quaretix.InShop.LayoutModule.TagGroups _mailSetting = null;

        private System.Windows.Forms.CheckBox cbEnableSMSSender;
        private System.Windows.Forms.PictureBox pbImage;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnSaveChanges;
        private System.Windows.Forms.GroupBox gbSMSSenderSettings;
        private System.Windows.Forms.Label lblSelectGate;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avlePassword;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleLogin;
        private System.Windows.Forms.GroupBox gbSMSSending;
        

        

        /// <summary>
        /// This radio button and rbSendWithMail share gbSMSSending, so checking one unchecks the
        /// other. Both handlers run on every switch, and lbStates is editable only while this one
        /// is checked.
        /// </summary>
        private System.Windows.Forms.RadioButton rbOwnSetting;
        private System.Windows.Forms.RadioButton rbSendWithMail;
        private System.Windows.Forms.CheckBox cbDeliveries;
        private System.Windows.Forms.CheckBox cbImpossibleExecute;
        private System.Windows.Forms.CheckBox cbCanceled;
        private System.Windows.Forms.CheckBox cbOnTheWay;
        private System.Windows.Forms.CheckBox cbExecuting;
        private System.Windows.Forms.CheckBox cbAdmittedByDealer;
        /// <summary>
        /// The gate list holds SmsGateItem objects. The stored SMSGate value is the item's key, not
        /// the text shown, so loading matches by key and saving maps the text back to the key.
        /// </summary>
        private System.Windows.Forms.ComboBox cbGateList;
        private System.Windows.Forms.TabControl tcSMSSender;
        private System.Windows.Forms.TabPage tpSMSSenderSetting;
        private System.Windows.Forms.TabPage tpSMSSenderTexts;

        // text skupiny
        private Quaretix.InShop.LayoutModule.TextGroup _textGroup = null;


        #region General Definitions
        #endregion

        #region Other

        /// <summary>
        /// The SMS text editor is created in the constructor and docked on the texts tab. It is
        /// reloaded after texts are added and saved as part of SaveSettings.
        /// </summary>
        private Quaretix.InShop.Designer.Modules.LayoutModule.TextGroupControl textGroupControl = null;

        /// <summary>
        /// The SMSSender tag, found or created by LoadSettings. The handlers for the enable box,
        /// gate, login and password write into it, and it stays null until LoadSettings gets that
        /// far.
        /// </summary>
        private Quaretix.InShop.LayoutModule.Tag tag = null;
        /// <summary>
        /// The order states tag, found or created by LoadSettings. The radio handlers and the
        /// hidden per-state check boxes write into it.
        /// </summary>
        private Quaretix.InShop.LayoutModule.Tag tagOrderStates = null;

        /// <summary>
        /// While false, change handlers update only the UI and write nothing to the settings. This
        /// keeps loading and refilling from counting as user edits.
        /// </summary>
        private bool eventsEnabled = false;
        /// <summary>
        /// Created in the constructor from the shared infrastructure. setSendMailInfo and
        /// setSendSMSInfo create it again if it is still null, so they can run even when it was
        /// never built.
        /// </summary>
        private Quaretix.InShop.LayoutModule.LayoutModule layoutModule = null;
        private string domainName = System.String.Empty;
        private string serverUser = System.String.Empty;
        private string serverPassword = System.String.Empty;

        /// <summary>
        /// The checked list of order states. Each item is an OrderStateInfo, its tick is the
        /// state's SMS flag, and its shown text comes from lbStates_Format.
        /// </summary>
        private Quaretix.InShop.Designer.GUI.Components.AVCheckedListBox lbStates;
        #endregion

        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public ModuleControl()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // All setup runs inside one try. If any step fails, the control stays partly built and
            // the error is only logged.
            try
            {
                // Only one gate is offered. Its key AXIMA is the value stored in SMSGate.
                cbGateList.Items.AddRange(new object[] {
            new SmsGateItem(AXIMA, "sms.sluzba.cz – Axima")});
                // The LayoutModule is built from InstanceInfo.Infrastructure, so the static
                // infrastructure must be set before this control is created. Otherwise this line
                // throws, the catch below logs it, and the control is left without its settings.
                layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine,
                                                             InstanceInfo.Infrastructure.LogObject,
                                                             InstanceInfo.Infrastructure.CacheManager,
                                                             InstanceInfo.Infrastructure.BusinessCore);

                // Save stays disabled until an edit enables it.
                btnSaveChanges.Enabled = false;

                // The data exchange strip is added at runtime rather than in InitializeComponent.
                // It uses the same infrastructure and calls BeforeAction before it acts.
                DataExchangeStrip strip = new DataExchangeStrip();
                // Index 1 places the data exchange strip right after btnSaveChanges.
                toolStrip1.Items.Insert(1, strip);
                // Because of this handler, pending edits are saved before any strip action starts.
                strip.BeforeAction += new EventHandler(BeforeAction);
                // The structure given to LoadStrips sets what the strip offers under sync type
                // WEBCONFIG: full download, full upload and upload of changes, but no download of
                // changes, with SyncEnabled off.
                DataExchangeStrip.SyncStructure structure = new DataExchangeStrip.SyncStructure();
                structure.DownloadAll = true;
                structure.SyncType = "WEBCONFIG";
                structure.UploadAll = true;
                structure.UploadChanges = true;
                structure.DownloadChanges = false;
                structure.SyncEnabled = false;
                strip.Infrastructure = InstanceInfo.Infrastructure;
                strip.LoadStrips(structure);

                // The section is per warehouse, for example WarehouseIndex 2 reads
                // "Shop.Connection.2".
                string configSection = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();
                // These locals stay empty when the config keys are missing, and the status panel
                // then gets empty strings rather than nulls.
                string domain = String.Empty;
                string user = String.Empty;
                string pass = String.Empty;

                // The web address is read on its own, so a section that has WWWAddress but no
                // credentials still gives the status panel a domain.
                if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(configSection) &&
                    InstanceInfo.Infrastructure.ConfigManager.ValueExists(configSection, "WWWAddress"))
                {
                    domain = InstanceInfo.Infrastructure.ConfigManager.ReadValue(configSection, "WWWAddress");
                }
                // The user and password are read only when both exist. Otherwise both stay empty.
                if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(configSection) &&
                    InstanceInfo.Infrastructure.ConfigManager.ValueExists(configSection, "ServerUser") &&
                    InstanceInfo.Infrastructure.ConfigManager.ValueExists(configSection, "ServerPassword"))
                {
                    user = InstanceInfo.Infrastructure.ConfigManager.ReadValue(configSection, "ServerUser");
                    pass = InstanceInfo.Infrastructure.ConfigManager.ReadValue(configSection, "ServerPassword");
                }
                // The status panel gets the domain and the service name "SMSSender" at
                // construction. The credentials are set afterwards as properties.
                MSServiceStatusPanel statusPanel = new MSServiceStatusPanel(domain, "SMSSender", InstanceInfo.Infrastructure);
                statusPanel.ServerUser = user;
                statusPanel.ServerPassword = pass;
                // This position puts the status panel between the title row, which ends at y 82,
                // and panel3, which starts at y 121.
                statusPanel.Top = 88;
                // The width is taken once, from the control's size at this point. Under the
                // default Top and Left anchoring the panel does not follow later resizes of the
                // control.
                statusPanel.Width = Width;
                Controls.Add(statusPanel);

                //TranslateTab
                lblTabDesc.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3545);
                btnSaveChanges.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(163);

                cbEnableSMSSender.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3546);

                gbSMSSenderSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3547);
                lblSelectGate.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3548);
                avleLogin.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1171);
                avlePassword.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1172);

                gbSMSSending.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3549);
                rbSendWithMail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3550);
                rbOwnSetting.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3551);
                // The six fixed per-state check boxes get their translated labels here even though
                // LoadSettings hides them later.
                cbAdmittedByDealer.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3552);
                cbImpossibleExecute.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3553);
                cbExecuting.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3554);
                cbCanceled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3555);
                cbDeliveries.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3556);
                cbOnTheWay.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3557);

                // text skupiny SMSMail
                    tpSMSSenderSetting.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3547);
                    // The two tab captions are translated like the labels. The settings tab uses
                    // the same string as the settings group box.
                    tpSMSSenderTexts.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3563);
                // The text group is fetched by its name. The same object is shared by
                // textGroupControl, addMissingTexts and SaveSettings, so texts added to it show in
                // the editor after a Reload.
                _textGroup = layoutModule.GetTextGroup(SMSSENDER_TEXTGROUP);

                // The editor is bound to the same _textGroup instance that addMissingTexts and
                // SaveSettings work on, so all three see one set of texts.
                textGroupControl = new Quaretix.InShop.Designer.Modules.LayoutModule.TextGroupControl(SMSSENDER_TEXTGROUP, _textGroup);
                // Texts are not saved as they are typed. SaveSettings saves them together with the
                // rest of the settings.
                textGroupControl.SaveImmediatelly = false;
                textGroupControl.AutoUpdate = true;

                // The header panel shows the same translated title as lblTabDesc.
                tpMain.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3545);
                textGroupControl.Dock = DockStyle.Fill;
                // Any text edit enables Save, and a save from the text control saves every
                // setting, not just the texts.
                textGroupControl.DataChangedEvent += new TextGroupControl.DataChangedEventHandler(textGroupControl_DataChangedEvent);
                textGroupControl.SaveTextEvent += new TextGroupControl.SaveTextEventHandler(textGroupControl_SaveTextEvent);

                // The editor is added to the texts tab only after its events are wired, so changes
                // are caught from its first use.
                tpSMSSenderTexts.Controls.Add(textGroupControl);

                // LoadSettings runs last because it needs layoutModule, the gate list items and
                // textGroupControl, which addMissingTexts reloads.
                LoadSettings();
            }
            catch (System.Exception e)
            {
                // Construction errors are only logged. No dialog is shown, and the control stays
                // on screen as far as it was built.
                ProtocolSender.Instance.LogException(e, InstanceInfo.Infrastructure);
            }
        }

        private void textGroupControl_UndoClicked(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// A save requested from the text editor saves every setting. The true or false result of
        /// SaveSettings is not checked here, because SaveSettings already reports and logs its own
        /// failures.
        /// </summary>
        private void textGroupControl_SaveTextEvent(object sender)
        {
            try
            {
                SaveSettings();
            }
            catch (System.Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// A text edit only enables Save. The text itself is written when SaveSettings runs.
        /// </summary>
        private void textGroupControl_DataChangedEvent(object sender)
        {
            try
            {
                btnSaveChanges.Enabled = true;
            }
            catch (System.Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }
        #endregion

        /// <summary>
        /// Načtení dostupných stavů objednávek.
        /// </summary>
        /// <returns></returns>
        private List<OrderStateInfo> readOrderStates()
        {
            // The mappings are loaded once and kept. Only rebuildOrderStates clears them to force
            // a new load.
            if (_orderStates == null)
            {
                // The same mapping object serves createOrderStateInfo and getDefaultStateName for
                // custom names and parent states, so it must exist before either runs.
                _orderStates = new OrderStateMappings(InstanceInfo.Infrastructure.BusinessCore);
                _orderStates.Load(true /* ignoreBusinessPrivileges */);
            }

            // _orderStates must be loaded before this call, because createOrderStateInfo reads
            // names and inner states from it.
            List<OrderStateInfo> info = fillOrderStateList();

            // A new list is built on every call, and each entry holds the SMS and mail flags as
            // stored at that moment.
            return info;
        }

        /// <summary>
        /// Znovu načte info o stavech objednávek.
        /// </summary>
        public void rebuildOrderStates()
        {
            // The current tick marks are read before the cache is dropped, so ticks the user has
            // not saved yet survive the reload. Clearing _orderStates makes readOrderStates load
            // the state mappings again, so custom states added since the last load appear in the
            // list.
            List<int> states = readCheckedStates();
            _orderStates = null;
            // The refill runs with eventsEnabled off, so lbStates_ItemCheck ignores any check
            // changes it causes instead of writing them to the settings as user edits.
            eventsEnabled = false;
            fillStatesList(states);
            eventsEnabled = true;

            // Custom states that are new after the reload get their SMS text here. This step must
            // come after fillStatesList because it walks lbStates.Items.
            addMissingTexts();
            textGroupControl.Reload();
        }

        /// <summary>
        /// Makes sure every state in lbStates has an SMS text. Missing texts are created, saved,
        /// added to _textGroup, and then the group is saved. The method reads lbStates.Items, so
        /// the list must be filled first.
        /// </summary>
        private void addMissingTexts()
        {
            bool needSave = false;
            // A state whose SMS text already exists is left untouched. Only missing texts are
            // created, so edited texts are never overwritten.
            foreach (OrderStateInfo info in lbStates.Items)
            {
                // The identifier is empty for AcceptedByWarehouse and for any built-in code with
                // no case in getSMSTextIdentifier.
                string userTextIdentifier = getSMSTextIdentifier(info.state);
                // The lookup runs before the empty check. An empty identifier is filtered out just
                // below, so it never leads to a new text.
                Quaretix.InShop.LayoutModule.UserText text = layoutModule.GetUserText(userTextIdentifier);
                if (text == null)
                {
                    if (!String.IsNullOrEmpty(userTextIdentifier))
                    {
                        // The new text is bound to the shared business core, as the tags and
                        // properties created in LoadSettings are.
                        text = new Quaretix.InShop.LayoutModule.UserText(InstanceInfo.Infrastructure.BusinessCore);
                        text.UserTextIdentifier = userTextIdentifier;

                        // The TextID label uses the custom name when one is set, and the default
                        // name otherwise.
                        String stateName = info.CustomName;

                        // Built-in states normally have no custom name, so they get their
                        // translated default name in the label.
                        if (String.IsNullOrEmpty(stateName))
                            stateName = info.DefaultName;

                        // The TextID label is Czech text. Custom states are marked as custom in
                        // it, for example "Text pro vlastní stav Packed" for a custom state named
                        // Packed.
                        if (!info.IsBuiltIn)
                        {
                            //It is custom state
                            text.TextID = "Text pro vlastní stav " + stateName;
                        }
                        else
                        {
                            text.TextID = "Text pro stav " + stateName;
                        }

                        // A new text is saved at once, not on SaveSettings, so it exists before
                        // the text group control shows it.
                        text.Save();

                        // The text is added to the group only after its own save, so the group
                        // refers to a stored text.
                        _textGroup.Add(text);

                        // The group is saved once after the loop, not once for each new text.
                        needSave = true;
                    }
                }

            }

            // The group's new members are saved too, so the reload below finds the texts in the group.
            if (needSave)
                _textGroup.Save();

            // The reload lets the text tab show the texts created above.
            textGroupControl.Reload();
        }

        /// <summary>
        /// Returns the codes of the ticked states in list order. Items that are not OrderStateInfo
        /// are skipped, and an empty list means nothing is ticked, which fillStatesList treats
        /// differently from null.
        /// </summary>
        private List<int> readCheckedStates()
        {
            List<int> result = new List<int>();

            // GetItemChecked gives the current ticks, including ones not yet saved, which
            // rebuildOrderStates relies on.
            for (int i = 0; i < lbStates.Items.Count; i++)
            {
                OrderStateInfo state = (lbStates.Items[i] as OrderStateInfo);
                if (state != null && lbStates.GetItemChecked(i))
                {
                    //vložíme jen nastavené stavy
                    result.Add((int)state.state);
                }
            }
            return result;
        }

        /// <summary>
        /// The list holds each EnumOrderState value first and then each mapped custom state, all
        /// built through createOrderStateInfo, and is then sorted. It needs _orderStates loaded
        /// before the call.
        /// </summary>
        private List<OrderStateInfo> fillOrderStateList()
        {
            List<OrderStateInfo> info = new List<OrderStateInfo>();

            //přidáme vestavěné stavy
            EnumOrderState[] enumStates = (EnumOrderState[])Enum.GetValues(typeof(EnumOrderState));
            // Enum.GetValues returns every defined EnumOrderState value, so a value added to the
            // enum joins the list without further changes here.
            for (int j = 0; j < enumStates.Length; j++)
            {
                // State codes are carried as Int16 everywhere in this control, so each enum value
                // must fit that range.
                Int16 orderState = (Int16)enumStates[j];

                OrderStateInfo builtInState = createOrderStateInfo(orderState);
                info.Add(builtInState);
            }

            //přidáme vlastní stavy - custom state
            for (int i = 0; i < _orderStates.Count; i++)
            {
                OrderStateMapping stateMapping = _orderStates[i];
                Int16 orderState = stateMapping.State;

                // Custom codes go through the same builder, which takes the custom branch for any
                // code outside 1 to the last enum value.
                OrderStateInfo customState = createOrderStateInfo(orderState);

                info.Add(customState);
            }

            // Built-in and custom states are collected separately, and the sort merges them into
            // one list grouped by parent state.
            info.Sort(new OrderStateComparer());

            return info;
        }

        /// <summary>
        /// Vytvoří OrderStateInfo objekt
        /// </summary>
        /// <param name="state">Stav objednávky.</param>
        /// <returns></returns>
        private OrderStateInfo createOrderStateInfo(Int16 state)
        {
            // One OrderStateInfo is built per code. It carries the code, whether it is built-in,
            // the parent enum state, both names, both flags, and the shop and mail texts.
            OrderStateInfo info = new OrderStateInfo();

            // The raw code is kept, and readCheckedStates, fillStatesList and lbStates_ItemCheck
            // key on it.
            info.state = state;

            // Enum.GetValues returns the values sorted, so Last() is the largest code. Every code
            // from 1 up to that value counts as built-in. Zero, negative and larger codes count as
            // custom. isBuiltInState and getDefaultStateName use the same range and must stay in
            // step with this one.
            Int16 lastEnum = (Int16)Enum.GetValues(typeof(EnumOrderState)).Cast<EnumOrderState>().Last();

            if (state > 0 && state <= lastEnum)
            {
                info.IsBuiltIn = true;
                info.builtInState = (EnumOrderState)state;
            }
            else
            {
                // For a custom code, builtInState comes from the parent recorded in the mapping. A
                // custom state with no parent gets -1 here, which has no enum name.
                info.IsBuiltIn = false;
                //nemáme enum, zjistíme enum předka
                Int16 innerState = _orderStates.GetInnerState(state);
                info.builtInState = (EnumOrderState)innerState;
            }

            // The custom name is looked up for built-in codes as well, so a built-in state renamed
            // in the mappings shows under its new name.
            info.CustomName = _orderStates.GetStateName(state);
            // The default name is the translated parent name, so custom states show their parent's
            // text when they have no custom name.
            info.DefaultName = getDefaultStateName(state);

            // Both flags are read from the stored tags through layoutModule at this point.
            // SendSMSInfo gives the initial tick when fillStatesList gets no list.
            info.SendMailInfo = getSendMailInfo(state);
            info.SendSMSInfo = getSendSMSInfo(state);

            // The shop text and the mail text are looked up by identifiers built in
            // OrderStateInfo. A state with no such text keeps whatever GetUserText returns for a
            // missing identifier.
            string textIdentifier = OrderStateInfo.getOrderStateTextIdentifier(state);
            info.TextInShop = layoutModule.GetUserText(textIdentifier);

            textIdentifier = OrderStateInfo.getOrderStateMailTextIdentifier(state);
            info.TextInMail = layoutModule.GetUserText(textIdentifier);

            return info;
        }

        /// <summary>
        /// This is the same range test as in createOrderStateInfo. For example, code 0 or -1 is not
        /// built-in, and any code above the last enum value is custom.
        /// </summary>
        private bool isBuiltInState(Int16 state)
        {
            Int16 lastEnum = (Int16)Enum.GetValues(typeof(EnumOrderState)).Cast<EnumOrderState>().Last();

            return (state > 0 && state <= lastEnum);
        }

        /// <summary>
        /// Returns a translated default name. A built-in code uses its enum name as the language
        /// key, and a custom code takes its parent's name through recursion, ending at "UNKNOWN"
        /// when it has no parent.
        /// </summary>
        private string getDefaultStateName(Int16 state)
        {
            string retName = String.Empty;
            string defName = String.Empty;

            Int16 lastEnum = (Int16)Enum.GetValues(typeof(EnumOrderState)).Cast<EnumOrderState>().Last();

            if (state > 0 && state <= lastEnum)
            {
                EnumOrderState builtInState = (EnumOrderState)state;
                retName += builtInState.ToString(); // current knwon state without any custom suffix/prefix/rename
                // The known status text is kept as the second choice, after the "OrderState."
                // language key.
                defName = GetKnownOrderStatusText(builtInState);
            }
            else
            {   //hledá se vlastní stav, ne vestavěný
                // The mapping gives the parent code, which may itself be custom, and the recursion
                // follows the chain upward.
                Int16 innerState = _orderStates.GetInnerState(state);

                // A custom state takes its parent's default name through the recursive call. Only
                // a custom state with no parent (-1) falls through to "UNKNOWN".
                if (innerState != -1)
                    return getDefaultStateName(innerState);

                // An orphan custom state looks up the key "OrderState.UNKNOWN" and shows the bare
                // "UNKNOWN" if that key is missing.
                retName += "UNKNOWN";
            }

            // The language key is built from the enum name, for example "OrderState.Shipped". When
            // it is missing, the known status text is used, and then the bare name.
            string retVal= InstanceInfo.Infrastructure.LanguageManager.GetString("OrderState." + retName);
            
            if (String.IsNullOrEmpty(retVal))
            {
                retVal = defName;
            }

            if (String.IsNullOrEmpty(retVal))
                retVal = retName;

            return retVal;
        }

        /// <summary>
        /// Maps a built-in state to its translated status text. Most states use a numeric language
        /// ID, and four states use a key built from the enum name.
        /// </summary>
        private string GetKnownOrderStatusText(Quaretix.InShop.BusinessLayer.EnumOrderState state)
        {
            // The position of default in the list does not matter, because a C# switch checks
            // every case label first.
            switch (state)
            {
                // Any state not listed below, including one added to the enum later, falls back to
                // this one generic text.
                default:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1364);

                case EnumOrderState.AcceptedByDealer:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1317);

                case EnumOrderState.Canceled:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1318);

                case EnumOrderState.CompletelyExecuted:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1319);

                case EnumOrderState.AcceptedByWarehouse:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1320);

                case EnumOrderState.PartialyExecuted:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1321);

                case EnumOrderState.Executing:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1322);

                case EnumOrderState.Shipped:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1323);

                case EnumOrderState.Dropped:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1324);

                case EnumOrderState.Reaction:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1958);

                // These four states have no numeric text ID. Their key is built from the enum
                // name, for example "OrdersCodebook.OrderState.Undelivered".
                case EnumOrderState.SuccessfullyDelivered:
                case EnumOrderState.Undelivered:
                case EnumOrderState.ReturnedInTrialPeriod:
                case EnumOrderState.ReturnedAsComplaint:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString("OrdersCodebook.OrderState." + state.ToString());

            }
        }


        /// <summary>
        /// Zjistí, zda daný stav spouští posílání mailů.
        /// </summary>
        /// <param name="state">Identifikátor stavu z tabulky OrderState.</param>
        /// <returns></returns>
        private bool getSendMailInfo(Int16 state)
        {
            // Reads the mail flag through layoutModule.GetTag and not through the cached
            // _mailSetting group, so it returns the stored value rather than changes not yet
            // saved.
            string configName = getMailConfigName(state);

            if (!String.IsNullOrEmpty(configName))
            {
                // A missing mail tag or a missing property counts as false, so the state shows no
                // mail flag.
                Quaretix.InShop.LayoutModule.Tag mailGroup = layoutModule.GetTag("MailChangeOrderStateToCustomer");
                bool result = false;
                if (mailGroup != null)
                {
                    Quaretix.InShop.LayoutModule.TagProperties properties = mailGroup.GetTagProperty(configName);
                    // The unboxing cast on the next line throws if the stored value is null or not
                    // a bool, and the exception goes to the caller.
                    if (properties != null)
                        result = (bool)properties.GetTagPropertyValue();
                }
                return result;
            }
            else
                return false;
        }

        /// <summary>
        /// Writes one state's mail flag into the cached mail group, loading and preparing that
        /// group on the first call. A state without a config name is skipped.
        /// </summary>
        private void setSendMailInfo(Int16 state, bool value)
        {
            if (layoutModule == null)
                layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine,
                                                             InstanceInfo.Infrastructure.LogObject,
                                                             InstanceInfo.Infrastructure.CacheManager,
                                                             InstanceInfo.Infrastructure.BusinessCore);

            string configName = getMailConfigName(state);

            if (!String.IsNullOrEmpty(configName))
            {
                // The mail settings group is loaded and prepared for update only once. Later calls
                // reuse it, so several changes are saved together.
                if (_mailSetting == null)
                {
                    // The mail group is looked up by a fixed identifier string, not by its name.
                    _mailSetting = layoutModule.GetTagGroups("E3B725FC-3476-4C6D-B6AB-17559C01321C");
                    // PrepareForUpdate is called once, when the group is first loaded. Later calls
                    // reuse the prepared object.
                    _mailSetting.PrepareForUpdate();
                }

                Quaretix.InShop.LayoutModule.Tag tagMailSender = _mailSetting.Tags.FindTag("MailChangeOrderStateToCustomer");
                // A missing tag makes this method throw instead of skipping the write, so the
                // caller's catch receives the error.
                if (tagMailSender != null)
                    tagMailSender.SetTagValue(configName, value, true);
                else
                    throw new Exception("Tag MailChangeOrderStateToCustomer not found");

            }
        }

        /// <summary>
        /// Gives the mail flag's property name for a state. The names for built-in states are fixed
        /// strings, custom states get one built from their code, and an empty result means there is
        /// no flag.
        /// </summary>
        private string getMailConfigName(Int16 state)
        {
            if(isBuiltInState(state))
            {   //vestavěný stav
                switch ((EnumOrderState)state)
                {
                    case EnumOrderState.AcceptedByDealer:
                        // These strings are stored setting keys in the mail module's tag. Renaming
                        // one orphans the saved flag for that state.
                        return "SendMailToCustomer_AcceptedOrder";
                    case EnumOrderState.AcceptedByWarehouse:
                        // An empty name means the state has no mail flag. getSendMailInfo then
                        // reports false and setSendMailInfo writes nothing.
                        return "";
                    case EnumOrderState.Canceled:
                        return "SendMailToCustomer_CancelOrder";
                    case EnumOrderState.Executing:
                        return "SendMailToCustomer_ProcessingOrder";
                    case EnumOrderState.PartialyExecuted:
                        return "SendMailToCustomer_PartiallyExecutedOrder";
                    case EnumOrderState.CompletelyExecuted:
                        return "SendMailToCustomer_ExecutedOrder";
                    case EnumOrderState.Reaction:
                        return "SendMailToCustomer_ReactionOrder";
                    case EnumOrderState.Shipped:
                        return "SendMailToCustomer_ShippedOrder";
                    case EnumOrderState.Dropped:
                        return "SendMailToCustomer_UnExecutebaleOrder";
                    case EnumOrderState.SuccessfullyDelivered:
                        return "SendMailToCustom_SuccessfullyDeliveredOrder";
                    case EnumOrderState.Undelivered:
                        return "SendMailToCustomer_UndeliveredOrder";
                    case EnumOrderState.ReturnedInTrialPeriod:
                        return "SendMailToCustomer_ReturnedInTrialPeriodOrder";
                    case EnumOrderState.ReturnedAsComplaint:
                        return "SendMailToCustomer_ReturnedAsComplaintOrder";

                    default:
                        return String.Empty;
                }
            }
            else
            {   //vlastní stav
                // Custom states are keyed by their code, for example state 105 gives
                // "SendMailToCustomer_OrderCustomState-105".
                return "SendMailToCustomer_OrderCustomState-" + state.ToString();
            }
        }

        /// <summary>
        /// Reads the stored SMS flag through layoutModule.GetTag, not from the loaded
        /// tagOrderStates. rebuildOrderStates therefore passes the current ticks so that unsaved
        /// changes are not lost.
        /// </summary>
        private bool getSendSMSInfo(Int16 state)
        {
            string configName = getSMSConfigName(state);

            if (!String.IsNullOrEmpty(configName))
            {
                // A missing tag or a missing property leaves the flag false, so the state starts
                // unticked.
                Quaretix.InShop.LayoutModule.Tag smsGroup = layoutModule.GetTag(SMSSENDER_ORDERSTATES_TAG);
                bool result = false;
                if (smsGroup != null)
                {
                    Quaretix.InShop.LayoutModule.TagProperties properties = smsGroup.GetTagProperty(configName);
                    if (properties != null)
                        result = (bool)properties.GetTagPropertyValue();
                }
                return result;
            }
            else
                return false;
        }

        /// <summary>
        /// Writes one state's SMS flag into _smsSetting. lbStates_ItemCheck calls it, and the value
        /// reaches storage only when SaveSettings saves the group.
        /// </summary>
        private void setSendSMSInfo(Int16 state, bool value)
        {
            if (layoutModule == null)
                layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine,
                                                             InstanceInfo.Infrastructure.LogObject,
                                                             InstanceInfo.Infrastructure.CacheManager,
                                                             InstanceInfo.Infrastructure.BusinessCore);

            string configName = getSMSConfigName(state);

            if (!String.IsNullOrEmpty(configName))
            {
                // Normally LoadSettings has already loaded _smsSetting. PrepareForUpdate is called
                // only when the group is first loaded here.
                if (_smsSetting == null)
                {
                    // This path runs only when LoadSettings has not set _smsSetting. It looks the
                    // group up by the same name LoadSettings uses.
                    _smsSetting = layoutModule.GetTagGroups(SMSSENDER_TAGGROUP);
                    _smsSetting.PrepareForUpdate();
                }

                // This local variable hides the field of the same name. It is looked up again in
                // _smsSetting on each call, which after LoadSettings is the group the field came
                // from.
                Quaretix.InShop.LayoutModule.Tag tagOrderStates = _smsSetting.Tags.FindTag(SMSSENDER_ORDERSTATES_TAG);
                // A missing tag throws, and lbStates_ItemCheck catches and logs the error, so the
                // tick stays changed on screen but no flag is written.
                if (tagOrderStates != null)
                    tagOrderStates.SetTagValue(configName, value, true);
                else
                    throw new Exception("Tag SMSSender_OrderStates not found");

            }
        }

        /// <summary>
        /// Gives the SMS flag's property name for a state. Six of these names match the properties
        /// LoadSettings creates up front and the keys the hidden check boxes write.
        /// </summary>
        private string getSMSConfigName(Int16 state)
        {
            if (isBuiltInState(state))
            {   //vestavěný stav
                switch ((EnumOrderState)state)
                {
                    case EnumOrderState.AcceptedByDealer:
                        return "SendSMSToCustomer_AcceptedOrder";
                    case EnumOrderState.AcceptedByWarehouse:
                        // AcceptedByWarehouse has no SMS flag. The empty name makes getSendSMSInfo
                        // report false and setSendSMSInfo skip the write.
                        return String.Empty;
                    case EnumOrderState.Canceled:
                        return "SendSMSToCustomer_CancelOrder";
                    case EnumOrderState.Executing:
                        return "SendSMSToCustomer_ProcessingOrder";
                    case EnumOrderState.PartialyExecuted:
                        return "SendSMSToCustomer_PartiallyExecutedOrder";
                    case EnumOrderState.CompletelyExecuted:
                        return "SendSMSToCustomer_ExecutedOrder";
                    case EnumOrderState.Reaction:
                        return "SendSMSToCustomer_ReactionOrder";
                    case EnumOrderState.Shipped:
                        return "SendSMSToCustomer_ShippedOrder";
                    case EnumOrderState.Dropped:
                        return "SendSMSToCustomer_UnExecutebaleOrder";
                    case EnumOrderState.SuccessfullyDelivered:
                        return "SendSMSToCustomer_SuccessfullyDeliveredOrder";
                    case EnumOrderState.Undelivered:
                        return "SendSMSToCustomer_UndeliveredOrder";
                    case EnumOrderState.ReturnedInTrialPeriod:
                        return "SendSMSToCustomer_ReturnedInTrialPeriodOrder";
                    case EnumOrderState.ReturnedAsComplaint:
                        return "SendSMSToCustomer_ReturnedAsComplaintOrder";
                    default:
                        return String.Empty;
                }
            }
            else
            {   //vlastní stav
                // For example, custom state 105 gives "SendSMSToCustomer_OrderCustomState-105".
                // This is the same number that readCheckedStates and lbStates_ItemCheck use.
                return "SendSMSToCustomer_OrderCustomState-" + state.ToString();
            }
        }

        /// <summary>
        /// Gives the SMS text identifier for a state. These keys follow their own pattern, for
        /// example Accepted for AcceptedByDealer and Refused for Dropped, which differs from the
        /// flag names.
        /// </summary>
        private string getSMSTextIdentifier(Int16 state)
        {
            if (isBuiltInState(state))
            {   //vestavěný stav
                switch ((EnumOrderState)state)
                {
                    case EnumOrderState.AcceptedByDealer:
                        return "SMSChangeState_Accepted";
                    case EnumOrderState.AcceptedByWarehouse:
                        // An empty identifier means no SMS text exists for this state, and
                        // addMissingTexts skips it.
                        return String.Empty;
                    case EnumOrderState.Canceled:
                        return "SMSChangeState_Canceled";
                    case EnumOrderState.Executing:
                        return "SMSChangeState_Executing";
                    case EnumOrderState.PartialyExecuted:
                        return "SMSChangeState_PartlyExecuted";
                    case EnumOrderState.CompletelyExecuted:
                        return "SMSChangeState_Finished";
                    case EnumOrderState.Reaction:
                        return "SMSChangeState_Reaction";
                    case EnumOrderState.Shipped:
                        return "SMSChangeState_Shipped";
                    case EnumOrderState.Dropped:
                        return "SMSChangeState_Refused";
                    case EnumOrderState.SuccessfullyDelivered:
                        return "SMSChangeState_SuccessfullyDeliveredOrder";
                    case EnumOrderState.Undelivered:
                        return "SMSChangeState_UndeliveredOrder";
                    case EnumOrderState.ReturnedInTrialPeriod:
                        return "SMSChangeState_ReturnedInTrialPeriodOrder";
                    case EnumOrderState.ReturnedAsComplaint:
                        return "SMSChangeState_ReturnedAsComplaintOrder";
                    default:
                        return String.Empty;
                }
            }
            else
            {   //vlastní stav
                // For example, custom state 105 gives "SMSChangeState_OrderCustomState-105".
                // Changing the pattern leaves texts created under the old pattern unused.
                return "SMSChangeState_OrderCustomState-" + state.ToString();
            }
        }

        /// <summary>
        /// Refills lbStates from a fresh readOrderStates. Callers turn eventsEnabled off around it,
        /// so ticks set here are not written back as edits.
        /// </summary>
        private void fillStatesList(List<int> checkedStates)
        {
            // The list is cleared first, so nothing from an earlier fill remains.
            lbStates.Items.Clear();

            // Reading the states here also re-reads every stored SMS flag, which the loop uses
            // when no list of ticked codes is given.
            List<OrderStateInfo> info = readOrderStates();

            for (int i = 0; i < info.Count; i++)
            {
                OrderStateInfo state = info[i];
                bool check = state.SendSMSInfo;
                // With null, each tick comes from the stored SMS flag. With a list, only the codes
                // in the list are ticked, whatever is stored. For example, [3, 105] ticks just
                // those two states.
                if (checkedStates != null)
                {
                    check = (checkedStates.IndexOf(state.state) > -1);
                }
                // The OrderStateInfo object itself is stored as the item, and lbStates_Format
                // turns it into the shown name.
                lbStates.Items.Add(state, check);
            }
        }

        /// <summary>
        /// Fills every control from the stored SMS settings and creates the SMSSender group, its
        /// two tags and their starting properties when they are missing. On failure it shows an
        /// error, disables the enable box and logs the exception.
        /// </summary>
        private void LoadSettings()
        {
            // Controls are filled from stored values with events off, so their change handlers
            // neither mark the page dirty nor write the values back. The finally block always
            // turns events on again.
            eventsEnabled = false;
            try
            {
                // The group is fetched anew on every call, so edits not yet saved in the previous
                // group object are replaced by the stored values.
                _smsSetting = layoutModule.GetTagGroups(SMSSENDER_TAGGROUP);
                // If the group is missing, it is created here as built-in under the external ID
                // "SMSSender".
                if (_smsSetting == null)
                {   //kupinu asi v instalaci nevytvarim


                    // A new group gets the "SMSSender" name and external ID, which later lookups
                    // by SMSSENDER_TAGGROUP find. The group is written by the _smsSetting.Save
                    // calls below.
                    _smsSetting = layoutModule.CreateTagGroup();
                    _smsSetting.ISObject.ExternalID = SMSSENDER_TAGGROUP;
                    _smsSetting.Name = SMSSENDER_TAGGROUP;
                    _smsSetting.Description = "Odesílání SMS";
                    _smsSetting.ISObject.AssignAsBultIn();
                }


                // The four properties are created together and saved right away, so the
                // GetTagValue calls below find them on a fresh install.
                tag = _smsSetting.Tags.FindTag(SMSSENDER_TAG);
                // The main tag is created only when it is missing, so values a user has already
                // saved are not reset.
                if (tag == null)
                {   //Tag SMSSender
                    // The new tag is linked to the group both ways: it points at the group, and
                    // the group's tag list holds it.
                    tag = new Quaretix.InShop.LayoutModule.Tag(InstanceInfo.Infrastructure.BusinessCore);
                    tag.TagGroups = _smsSetting;
                    tag.Name = SMSSENDER_TAG;
                    tag.Description = "Odesílání SMS";
                    tag.TagGroups.Tags.Add(tag);

                    {   //Enabled
                        // The strType strings name .NET types. Enabled is stored as a Boolean, and
                        // SMSGate, Login and Password as strings, which matches the checks in the
                        // reads below.
                        Quaretix.InShop.LayoutModule.TagProperties tagProp = new Quaretix.InShop.LayoutModule.TagProperties(InstanceInfo.Infrastructure.BusinessCore);
                        tagProp.Name = "Enabled";
                        tagProp.TagItem = tag;
                        tagProp.strType = "System.Boolean";
                        tagProp.TextID = "Enabled";
                        tagProp.Description = "Povolit SMS Sender";
                        tag.TagProperties.Add(tagProp);
                    }
                    {   //SMS gate
                        Quaretix.InShop.LayoutModule.TagProperties tagProp = new Quaretix.InShop.LayoutModule.TagProperties(InstanceInfo.Infrastructure.BusinessCore);
                        tagProp.TagItem = tag;
                        tagProp.Name = "SMSGate";
                        tagProp.strType = "System.String";
                        tagProp.TextID = "SMSGate";
                        tagProp.Description = "SMS brána";
                        tag.TagProperties.Add(tagProp);
                    }
                    {   //Login
                        Quaretix.InShop.LayoutModule.TagProperties tagProp = new Quaretix.InShop.LayoutModule.TagProperties(InstanceInfo.Infrastructure.BusinessCore);
                        tagProp.TagItem = tag;
                        tagProp.Name = "Login";
                        tagProp.strType = "System.String";
                        tagProp.TextID = "Login";
                        tagProp.Description = "Prihlašovací jméno";
                        tag.TagProperties.Add(tagProp);
                    }
                    {   //Password
                        Quaretix.InShop.LayoutModule.TagProperties tagProp = new Quaretix.InShop.LayoutModule.TagProperties(InstanceInfo.Infrastructure.BusinessCore);
                        tagProp.TagItem = tag;
                        tagProp.Name = "Password";
                        tagProp.strType = "System.String";
                        tagProp.TextID = "Password";
                        tagProp.Description = "Prihlašovací heslo";
                        tag.TagProperties.Add(tagProp);
                    }

                    // The save runs only after all four properties are added, so a new tag is
                    // stored whole.
                    _smsSetting.Save();
                }


                // Only SMSWidthMail and six per-state flags are created up front. Flags for other
                // states and for custom states are only written through setSendSMSInfo.
                tagOrderStates = _smsSetting.Tags.FindTag(SMSSENDER_ORDERSTATES_TAG);
                // The order states tag is created separately from the main tag, so a group that
                // has only the main tag still gets this one.
                if (tagOrderStates == null)
                {
                    //Tag SMSSender_OrderStates
                    tagOrderStates = new Quaretix.InShop.LayoutModule.Tag(InstanceInfo.Infrastructure.BusinessCore);
                    tagOrderStates.TagGroups = _smsSetting;
                    tagOrderStates.Name = SMSSENDER_ORDERSTATES_TAG;
                    tagOrderStates.Description = "Odesílání SMS o stavu objednávky";
                    tagOrderStates.TagGroups.Tags.Add(tagOrderStates);

                    Quaretix.InShop.LayoutModule.TagProperties tagProp = new Quaretix.InShop.LayoutModule.TagProperties(InstanceInfo.Infrastructure.BusinessCore);
                    tagProp = new Quaretix.InShop.LayoutModule.TagProperties(InstanceInfo.Infrastructure.BusinessCore);
                    tagProp.TagItem = tagOrderStates;
                    // SMSWidthMail holds the choice between the two radio buttons: true means the
                    // SMS goes together with the mail.
                    tagProp.Name = "SMSWidthMail";
                    tagProp.strType = "System.Boolean";
                    tagProp.TextID = "SMSWidthMail";
                    tagProp.Description = "Odeslat spolu s mailem.";
                    tagOrderStates.TagProperties.Add(tagProp);

                    tagProp = new Quaretix.InShop.LayoutModule.TagProperties(InstanceInfo.Infrastructure.BusinessCore);
                    tagProp.TagItem = tagOrderStates;
                    // The six per-state property names match getSMSConfigName and the keys the six
                    // fixed check box handlers write.
                    tagProp.Name = "SendSMSToCustomer_AcceptedOrder";
                    tagProp.strType = "System.Boolean";
                    tagProp.TextID = "SendSMSToCustomer_AcceptedOrder";
                    tagProp.Description = "Odeslat SMS pri změně stavu objednávky na: Přijata obchodnikem";
                    tagOrderStates.TagProperties.Add(tagProp);

                    tagProp = new Quaretix.InShop.LayoutModule.TagProperties(InstanceInfo.Infrastructure.BusinessCore);
                    tagProp.TagItem = tagOrderStates;
                    tagProp.Name = "SendSMSToCustomer_UnExecutebaleOrder";
                    tagProp.strType = "System.Boolean";
                    tagProp.TextID = "SendSMSToCustomer_UnExecutebaleOrder";
                    tagProp.Description = "Odeslat SMS pri změně stavu objednávky na: Nelze vyřídit";
                    tagOrderStates.TagProperties.Add(tagProp);

                    tagProp = new Quaretix.InShop.LayoutModule.TagProperties(InstanceInfo.Infrastructure.BusinessCore);
                    tagProp.TagItem = tagOrderStates;
                    tagProp.Name = "SendSMSToCustomer_ProcessingOrder";
                    tagProp.strType = "System.Boolean";
                    tagProp.TextID = "SendSMSToCustomer_ProcessingOrder";
                    tagProp.Description = "Odeslat SMS pri změně stavu objednávky na: Vyřizuje se";
                    tagOrderStates.TagProperties.Add(tagProp);

                    tagProp = new Quaretix.InShop.LayoutModule.TagProperties(InstanceInfo.Infrastructure.BusinessCore);
                    tagProp.TagItem = tagOrderStates;
                    tagProp.Name = "SendSMSToCustomer_CancelOrder";
                    tagProp.strType = "System.Boolean";
                    tagProp.TextID = "SendSMSToCustomer_CancelOrder";
                    tagProp.Description = "Odeslat SMS pri změně stavu objednávky na: Stornováno";
                    tagOrderStates.TagProperties.Add(tagProp);

                    tagProp = new Quaretix.InShop.LayoutModule.TagProperties(InstanceInfo.Infrastructure.BusinessCore);
                    tagProp.TagItem = tagOrderStates;
                    tagProp.Name = "SendSMSToCustomer_ExecutedOrder";
                    tagProp.strType = "System.Boolean";
                    tagProp.TextID = "SendSMSToCustomer_ExecutedOrder";
                    tagProp.Description = "Odeslat SMS pri změně stavu objednávky na: Expedováno";
                    tagOrderStates.TagProperties.Add(tagProp);

                    tagProp = new Quaretix.InShop.LayoutModule.TagProperties(InstanceInfo.Infrastructure.BusinessCore);
                    tagProp.TagItem = tagOrderStates;
                    tagProp.Name = "SendSMSToCustomer_ShippedOrder";
                    tagProp.strType = "System.Boolean";
                    tagProp.TextID = "SendSMSToCustomer_ShippedOrder";
                    tagProp.Description = "Odeslat SMS pri změně stavu objednávky na: Na cestě";
                    tagOrderStates.TagProperties.Add(tagProp);

                    // Saved immediately, so the GetTagValue calls below find the new properties.
                    _smsSetting.Save();
                }

                // One object variable is reused for every read, and each read checks both null and
                // type before the value is used.
                object value;

                // Enabled
                value = tag.GetTagValue("Enabled");
                // A missing or non-bool value means disabled. The designer default is checked, so
                // this assignment also disables the two group boxes through CheckedChanged.
                if (value != null && value is bool)
                    cbEnableSMSSender.Checked = (bool)value;
                else
                    cbEnableSMSSender.Checked = false;

                // SMS brána
                value = tag.GetTagValue("SMSGate");
                // The stored value is matched against SmsGateItem.Key, not the display text. If
                // nothing matches, the current selection stays as it is.
                if (value != null && value is string)
                {
                    // A matching key selects that item. While events are off, SelectedIndexChanged
                    // writes nothing.
                    string selectedSMSGate = value as string;
                    foreach (object o in cbGateList.Items)
                    {
                        if (o is SmsGateItem)
                        {
                            SmsGateItem gateItem = o as SmsGateItem;
                            if (gateItem.Key == selectedSMSGate)
                            {
                                cbGateList.SelectedItem = o;
                                cbGateList.SelectedItem = gateItem;                                
                            }
                        }
                    }
                }

                // Login
                value = tag.GetTagValue("Login");
                // A missing or non-string value leaves the login box unchanged.
                if (value != null && value is string)
                {
                    avleLogin.Text = value as string;
                }

                // Password
                value = tag.GetTagValue("Password");
                if (value != null && value is string)
                {
                    avlePassword.Text = value as string;
                }

                // Byl posilan i email
                value = tagOrderStates.GetTagValue("SMSWidthMail");
                // A missing value defaults to sending together with the mail. Checking one radio
                // button unchecks its partner in the same group box.
                if (value != null && value is bool)
                {
                    // Both radio buttons are set from the stored value. Their handlers still
                    // update lbStates.Enabled while events are off.
                    rbSendWithMail.Checked = (bool)value;
                    rbOwnSetting.Checked = !((bool)value);
                }
                else
                    rbSendWithMail.Checked = true;

                {
                    // The fixed per-state check boxes are hidden. lbStates sits at the same
                    // position and is the editor for the state flags.
                    cbAdmittedByDealer.Visible = false;
                    // Hiding these boxes does not unhook their handlers. They write only if their
                    // Checked value changes.
                    cbCanceled.Visible = false;
                    cbImpossibleExecute.Visible = false;
                    cbDeliveries.Visible = false;
                    cbOnTheWay.Visible = false;
                    cbExecuting.Visible = false;
                    cbImpossibleExecute.Visible = false;
                }

                // naplni list boxu se stavi
                fillStatesList(null);

                // This must run after fillStatesList, because it creates texts only for the states
                // now in lbStates.
                addMissingTexts();
            }
            catch (Exception ex)
            {
                // The error dialog is shown before the controls are changed, so the user sees why
                // the page cannot be used.
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3558), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // eventsEnabled is already true here. Unchecking the box below therefore goes
                // through cbEnableSMSSender_CheckedChanged, which enables Save and writes Enabled
                // = false when tag was loaded.
                eventsEnabled = true;

                // The chained assignment clears Checked first and then disables the box, so the
                // user cannot turn sending on after a failed load.
                cbEnableSMSSender.Enabled = cbEnableSMSSender.Checked = false;
                // The exception is logged after the dialog, so it is recorded whether or not the
                // user reads the message.
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            finally
            {
                // Events are turned back on on every path, so later user edits are recorded
                // whether loading worked or failed.
                eventsEnabled = true;
            }
        }

        internal void ChangeLanguage()
        {
            try
            {
            }
            catch
            {
            }
        }

        /// <summary>
        /// Saves settings
        /// </summary>
        internal bool SaveSettings()
        {
            // Nothing in SaveSettings throws to its callers. Every failure becomes a false result
            // after a dialog or a log entry.
            try
            {
                // Validation runs first. A failed check returns false without saving anything and
                // leaves Save enabled.
                if (!CheckData()) { return false; }

                // The settings group is saved before the texts. textGroupControl.SaveSettings then
                // moves the editor's changes into the text objects, which the loop below saves.
                _smsSetting.Save(true);

                // The editor's text changes are written into the UserText objects here. That is
                // why the loop below can find them as Added or Changed.
                textGroupControl.SaveSettings();

                // The loop walks every text in the group, not only the SMS texts this control
                // created. Items that are not UserText are skipped.
                for (int i = 0; i < _textGroup.AllUserTexts.Count; i++)
                {
                    Quaretix.InShop.LayoutModule.UserText item = _textGroup.AllUserTexts[i] as Quaretix.InShop.LayoutModule.UserText;
                    // Only texts that are new or changed are saved. Unchanged texts are not
                    // written again.
                    if (item != null && (item.GetTotalSaveState() == EnumSaveState.Added || item.GetTotalSaveState() == EnumSaveState.Changed))
                        item.Save();
                }

                // The group is saved last, so its list of members is stored after the texts
                // themselves.
                _textGroup.Save();

                // The Save button is turned off only after every save above has succeeded.
                btnSaveChanges.Enabled = false;
                // True is returned only when every save step has finished.
                return true;
            }
            catch (Quaretix.InShop.Misc.Exceptions.EObjectOldVersion)
            {
                // This exception type gets its own message dialog and no log entry. Any other
                // exception below is only logged, with no dialog.
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0),
                InstanceInfo.Infrastructure.LanguageManager.GetString(3767), 
                MessageBoxButtons.OK);
                return false;
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
                return false;
            }
        }

        /// <summary>
        /// Checks the fields required while sending is enabled and shows a warning for the first
        /// one that is empty. A disabled sender passes with no checks.
        /// </summary>
        private bool CheckData()
        {
            try
            {
                // The gate, login and password are required only while sending is enabled. Only
                // the first missing value is reported.
                if (cbEnableSMSSender.Checked)
                {
                    // Typing into the gate box is blocked, so its text is empty only when no gate
                    // is selected.
                    if (String.IsNullOrEmpty(cbGateList.Text))
                    {
                        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(3559),
                        InstanceInfo.Infrastructure.LanguageManager.GetString(3560), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    if (String.IsNullOrEmpty(avleLogin.Text))
                    {
                        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(3559),
                        InstanceInfo.Infrastructure.LanguageManager.GetString(3561), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    if (String.IsNullOrEmpty(avlePassword.Text))
                    {
                        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(3559),
                        InstanceInfo.Infrastructure.LanguageManager.GetString(3562), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
                // Reaching this line means either that sending is disabled or that all three
                // values are present.
                return true;
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
                return false;
            }
        }

        /// <summary>
        /// The strip receives nothing back from this handler, so a failed validation or save is
        /// only shown or logged here.
        /// </summary>
        private void BeforeAction(object Sender, EventArgs Atgs)
        {
            try
            {
                // Pending edits are saved before the data exchange strip runs its sync, so the
                // sync works with the saved settings.
                SaveSettings();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void cbEnableSMSSender_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                // The group boxes follow the checkbox even while events are off, so a loaded
                // "disabled" setting greys them out as well.
                gbSMSSenderSettings.Enabled = gbSMSSending.Enabled = cbEnableSMSSender.Checked;
                if (eventsEnabled)
                {
                    btnSaveChanges.Enabled = true;
                    // The flag is written to the tag object at once. Only the Save button stores
                    // it.
                    tag.SetTagValue("Enabled", cbEnableSMSSender.Checked);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void rbOwnSetting_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                // lbStates follows the own-setting choice even while events are off, so a loaded
                // "send with mail" setting locks the state list.
                lbStates.Enabled = rbOwnSetting.Checked;
                if (eventsEnabled)
                {
                    btnSaveChanges.Enabled = true;
                    // The two radio handlers both run on one switch and both write the same
                    // meaning: SMSWidthMail is true exactly when "send with mail" is chosen. The
                    // state list is editable only for the own setting.
                    tagOrderStates.SetTagValue("SMSWidthMail", !rbOwnSetting.Checked);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void rbSendWithMail_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                // This reads rbOwnSetting, not the button that raised the event, so both handlers
                // give lbStates the same state.
                lbStates.Enabled = rbOwnSetting.Checked;
                if (eventsEnabled)
                {
                    btnSaveChanges.Enabled = true;
                    // SMSWidthMail is true when "send with mail" is checked, the same value the
                    // other handler writes by negating rbOwnSetting.
                    tagOrderStates.SetTagValue("SMSWidthMail", rbSendWithMail.Checked);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// The result of SaveSettings is not used. On failure Save stays enabled, because
        /// SaveSettings turns it off only after success.
        /// </summary>
        private void btnSaveChanges_Click(object sender, System.EventArgs e)
        {
            try
            {
                SaveSettings();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void cbGateList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // While events are off, a selection made in code, as in LoadSettings, is not
                // written back.
                if (eventsEnabled)
                {
                    btnSaveChanges.Enabled = true;
                    // Any gate whose text contains "Axima" is stored under the AXIMA key, not its
                    // display text. For example, "sms.sluzba.cz – Axima" is stored as AXIMA, which
                    // is the key LoadSettings matches. Other gates store their display text.
                    if (cbGateList.Text.Contains("Axima"))
                    {
                        // Only the fixed AXIMA key is stored for such a gate, whatever text the
                        // item shows.
                        tag.SetTagValue("SMSGate", AXIMA);
                    }
                    else
                    {
                        tag.SetTagValue("SMSGate", cbGateList.Text);
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Each keystroke writes the whole login text into the tag, so the tag always holds the
        /// current text.
        /// </summary>
        private void avleLogin_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (eventsEnabled)
                {
                    btnSaveChanges.Enabled = true;
                    tag.SetTagValue("Login", avleLogin.Text);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void avlePassword_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (eventsEnabled)
                {
                    btnSaveChanges.Enabled = true;
                    // The password is written to the tag in plain form, the same way as the login.
                    tag.SetTagValue("Password", avlePassword.Text);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// The six fixed check box handlers each write one SendSMSToCustomer_* flag into
        /// tagOrderStates. They use the same keys as getSMSConfigName, so they and lbStates edit
        /// the same stored values.
        /// </summary>
        private void cbAdmittedByDealer_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (eventsEnabled)
                {
                    btnSaveChanges.Enabled = true;
                    tagOrderStates.SetTagValue("SendSMSToCustomer_AcceptedOrder", cbAdmittedByDealer.Checked);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void cbImpossibleExecute_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (eventsEnabled)
                {
                    btnSaveChanges.Enabled = true;
                    tagOrderStates.SetTagValue("SendSMSToCustomer_UnExecutebaleOrder", cbImpossibleExecute.Checked);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void cbExecuting_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (eventsEnabled)
                {
                    btnSaveChanges.Enabled = true;
                    tagOrderStates.SetTagValue("SendSMSToCustomer_ProcessingOrder", cbExecuting.Checked);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void cbCanceled_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (eventsEnabled)
                {
                    btnSaveChanges.Enabled = true;
                    tagOrderStates.SetTagValue("SendSMSToCustomer_CancelOrder", cbCanceled.Checked);
                }

            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void cbDeliveries_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (eventsEnabled)
                {
                    btnSaveChanges.Enabled = true;
                    tagOrderStates.SetTagValue("SendSMSToCustomer_ExecutedOrder", cbDeliveries.Checked);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void cbOnTheWay_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (eventsEnabled)
                {
                    btnSaveChanges.Enabled = true;
                    tagOrderStates.SetTagValue("SendSMSToCustomer_ShippedOrder", cbOnTheWay.Checked);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Setting Handled on every KeyPress also blocks Backspace and pasted characters. The
        /// KeyDown handler for Ctrl+S is separate.
        /// </summary>
        private void cbGateList_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Every typed character is swallowed, so the combo box text can only change by
                // choosing a listed gate.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// This handler is wired to KeyDown on the combo box, both text boxes, both radio buttons
        /// and every check box. Ctrl+S works from any of them.
        /// </summary>
        private void SMSSender_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Ctrl+S saves from every control this handler is wired to.
                if (e.Control && e.KeyCode == Keys.S)
                {
                    SaveSettings();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// VisibleChanged fires on both show and hide, and only a show reloads the settings.
        /// </summary>
        private void ModuleControl_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                // This handler is wired only to this control's VisibleChanged, so the sender is
                // always this control.
                if ((sender as ModuleControl).Visible)
                {
                    // The wait cursor covers the reload, and the finally block puts back the
                    // default cursor even if the reload throws.
                    Cursor.Current = Cursors.WaitCursor;
                    // Settings are reloaded every time the control becomes visible, and the
                    // controls are refilled with events off.
                    LoadSettings();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            finally { Cursor.Current = Cursors.Default; };
        }

        /// <summary>
        /// This handler reuses the selection handler, which writes SMSGate only while eventsEnabled
        /// is true.
        /// </summary>
        private void cbGateList_EnabledChanged(object sender, EventArgs e)
        {
            try
            {
                // When the enabled state changes, SMSGate is written again from the current text.
                // As in the selection handler, this happens only while eventsEnabled is true.
                cbGateList_SelectedIndexChanged(sender, e);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// A tick change in the list goes through setSendSMSInfo, which writes the flag for that
        /// state's code into _smsSetting.
        /// </summary>
        private void lbStates_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            try
            {
                if (eventsEnabled)
                {
                    btnSaveChanges.Enabled = true;
                    // ItemCheck is raised before the tick changes, so the new value comes from
                    // e.NewValue. GetItemChecked still returns the old value at this point.
                    OrderStateInfo info = lbStates.Items[e.Index] as OrderStateInfo;
                    // Items that are not OrderStateInfo change their tick on screen but write
                    // nothing.
                    if (info != null)
                        setSendSMSInfo(info.state, (e.NewValue == CheckState.Checked));
                }
            }
            catch(Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// ListControl raises Format only when FormattingEnabled is true, as InitializeComponent
        /// sets for lbStates. Without that, the list would show the item objects' default text.
        /// </summary>
        private void lbStates_Format(object sender, ListControlConvertEventArgs e)
        {
            OrderStateInfo info = e.ListItem as OrderStateInfo;
            if (info != null)
            {
                // The list shows the custom name when one is set, and the default name otherwise.
                if (!String.IsNullOrEmpty(info.CustomName))
                    e.Value = info.CustomName;
                else
                    e.Value = info.DefaultName;
            }
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // When disposing is false, only the base class runs, and the designer components are
            // not touched.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleControl));
            this.lblTabDesc = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tcSMSSender = new System.Windows.Forms.TabControl();
            this.tpSMSSenderSetting = new System.Windows.Forms.TabPage();
            this.gbSMSSenderSettings = new System.Windows.Forms.GroupBox();
            this.cbGateList = new System.Windows.Forms.ComboBox();
            this.avlePassword = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.avleLogin = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lblSelectGate = new System.Windows.Forms.Label();
            this.gbSMSSending = new System.Windows.Forms.GroupBox();
            this.lbStates = new Quaretix.InShop.Designer.GUI.Components.AVCheckedListBox();
            this.cbDeliveries = new System.Windows.Forms.CheckBox();
            this.cbImpossibleExecute = new System.Windows.Forms.CheckBox();
            this.cbCanceled = new System.Windows.Forms.CheckBox();
            this.cbOnTheWay = new System.Windows.Forms.CheckBox();
            this.cbExecuting = new System.Windows.Forms.CheckBox();
            this.cbAdmittedByDealer = new System.Windows.Forms.CheckBox();
            this.rbOwnSetting = new System.Windows.Forms.RadioButton();
            this.rbSendWithMail = new System.Windows.Forms.RadioButton();
            this.tpSMSSenderTexts = new System.Windows.Forms.TabPage();
            this.cbEnableSMSSender = new System.Windows.Forms.CheckBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnSaveChanges = new System.Windows.Forms.ToolStripButton();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.tpMain = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.panel3.SuspendLayout();
            this.tcSMSSender.SuspendLayout();
            this.tpSMSSenderSetting.SuspendLayout();
            this.gbSMSSenderSettings.SuspendLayout();
            this.gbSMSSending.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTabDesc
            // 
            this.lblTabDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTabDesc.BackColor = System.Drawing.Color.Transparent;
            this.lblTabDesc.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTabDesc.Location = new System.Drawing.Point(41, 50);
            this.lblTabDesc.Name = "lblTabDesc";
            this.lblTabDesc.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.lblTabDesc.Size = new System.Drawing.Size(785, 32);
            this.lblTabDesc.TabIndex = 17;
            this.lblTabDesc.Text = "lblTabDesc";
            this.lblTabDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.tcSMSSender);
            this.panel3.Controls.Add(this.cbEnableSMSSender);
            this.panel3.Location = new System.Drawing.Point(3, 121);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(823, 498);
            this.panel3.TabIndex = 18;
            // 
            // tcSMSSender
            // 
            this.tcSMSSender.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcSMSSender.Controls.Add(this.tpSMSSenderSetting);
            this.tcSMSSender.Controls.Add(this.tpSMSSenderTexts);
            this.tcSMSSender.Location = new System.Drawing.Point(3, 37);
            this.tcSMSSender.Name = "tcSMSSender";
            this.tcSMSSender.SelectedIndex = 0;
            this.tcSMSSender.Size = new System.Drawing.Size(815, 456);
            this.tcSMSSender.TabIndex = 9;
            // 
            // tpSMSSenderSetting
            // 
            this.tpSMSSenderSetting.Controls.Add(this.gbSMSSenderSettings);
            this.tpSMSSenderSetting.Controls.Add(this.gbSMSSending);
            this.tpSMSSenderSetting.Location = new System.Drawing.Point(4, 22);
            this.tpSMSSenderSetting.Name = "tpSMSSenderSetting";
            this.tpSMSSenderSetting.Padding = new System.Windows.Forms.Padding(3);
            this.tpSMSSenderSetting.Size = new System.Drawing.Size(807, 430);
            this.tpSMSSenderSetting.TabIndex = 0;
            this.tpSMSSenderSetting.Text = "tpSMSSenderSetting";
            this.tpSMSSenderSetting.UseVisualStyleBackColor = true;
            // 
            // gbSMSSenderSettings
            // 
            this.gbSMSSenderSettings.Controls.Add(this.cbGateList);
            this.gbSMSSenderSettings.Controls.Add(this.avlePassword);
            this.gbSMSSenderSettings.Controls.Add(this.avleLogin);
            this.gbSMSSenderSettings.Controls.Add(this.lblSelectGate);
            this.gbSMSSenderSettings.Location = new System.Drawing.Point(6, 6);
            this.gbSMSSenderSettings.Name = "gbSMSSenderSettings";
            this.gbSMSSenderSettings.Size = new System.Drawing.Size(334, 241);
            this.gbSMSSenderSettings.TabIndex = 7;
            this.gbSMSSenderSettings.TabStop = false;
            this.gbSMSSenderSettings.Text = "Nastaveni SMS zprav";
            // 
            // cbGateList
            // 
            this.cbGateList.FormattingEnabled = true;
            this.cbGateList.Location = new System.Drawing.Point(165, 20);
            this.cbGateList.Name = "cbGateList";
            this.cbGateList.Size = new System.Drawing.Size(163, 21);
            this.cbGateList.TabIndex = 13;
            this.cbGateList.SelectedIndexChanged += new System.EventHandler(this.cbGateList_SelectedIndexChanged);
            this.cbGateList.EnabledChanged += new System.EventHandler(this.cbGateList_EnabledChanged);
            this.cbGateList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SMSSender_KeyDown);
            this.cbGateList.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbGateList_KeyPress);
            // 
            // avlePassword
            // 
            this.avlePassword.AcceptsReturn = true;
            this.avlePassword.AcceptsTab = true;
            this.avlePassword.EmptyText = "";
            this.avlePassword.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.avlePassword.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.avlePassword.LabelSpacing = 8;
            this.avlePassword.LabelText = "avlePassword";
            this.avlePassword.Location = new System.Drawing.Point(165, 73);
            this.avlePassword.MaxLength = 20;
            this.avlePassword.Name = "avlePassword";
            this.avlePassword.Size = new System.Drawing.Size(163, 20);
            this.avlePassword.TabIndex = 10;
            this.avlePassword.UseSystemPasswordChar = true;
            this.avlePassword.TextChanged += new System.EventHandler(this.avlePassword_TextChanged);
            this.avlePassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SMSSender_KeyDown);
            // 
            // avleLogin
            // 
            this.avleLogin.AcceptsReturn = true;
            this.avleLogin.AcceptsTab = true;
            this.avleLogin.EmptyText = "";
            this.avleLogin.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.avleLogin.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.avleLogin.LabelSpacing = 8;
            this.avleLogin.LabelText = "avleLogin";
            this.avleLogin.Location = new System.Drawing.Point(165, 47);
            this.avleLogin.MaxLength = 20;
            this.avleLogin.Name = "avleLogin";
            this.avleLogin.Size = new System.Drawing.Size(163, 20);
            this.avleLogin.TabIndex = 7;
            this.avleLogin.TextChanged += new System.EventHandler(this.avleLogin_TextChanged);
            this.avleLogin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SMSSender_KeyDown);
            // 
            // lblSelectGate
            // 
            this.lblSelectGate.AutoSize = true;
            this.lblSelectGate.Location = new System.Drawing.Point(67, 23);
            this.lblSelectGate.Name = "lblSelectGate";
            this.lblSelectGate.Size = new System.Drawing.Size(92, 13);
            this.lblSelectGate.TabIndex = 0;
            this.lblSelectGate.Text = "Vyber SMS brany:";
            // 
            // gbSMSSending
            // 
            this.gbSMSSending.Controls.Add(this.lbStates);
            this.gbSMSSending.Controls.Add(this.cbDeliveries);
            this.gbSMSSending.Controls.Add(this.cbImpossibleExecute);
            this.gbSMSSending.Controls.Add(this.cbCanceled);
            this.gbSMSSending.Controls.Add(this.cbOnTheWay);
            this.gbSMSSending.Controls.Add(this.cbExecuting);
            this.gbSMSSending.Controls.Add(this.cbAdmittedByDealer);
            this.gbSMSSending.Controls.Add(this.rbOwnSetting);
            this.gbSMSSending.Controls.Add(this.rbSendWithMail);
            this.gbSMSSending.Location = new System.Drawing.Point(346, 6);
            this.gbSMSSending.Name = "gbSMSSending";
            this.gbSMSSending.Size = new System.Drawing.Size(311, 241);
            this.gbSMSSending.TabIndex = 8;
            this.gbSMSSending.TabStop = false;
            this.gbSMSSending.Text = "SMS Sending";
            // 
            // lbStates
            // 
            this.lbStates.FormattingEnabled = true;
            this.lbStates.HighlightedItem = -1;
            this.lbStates.HightlightEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lbStates.HightlightFontStyle = System.Drawing.FontStyle.Bold;
            this.lbStates.HightlightStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lbStates.Location = new System.Drawing.Point(31, 65);
            this.lbStates.Name = "lbStates";
            this.lbStates.Size = new System.Drawing.Size(261, 169);
            this.lbStates.TabIndex = 8;
            this.lbStates.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lbStates_ItemCheck);
            this.lbStates.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.lbStates_Format);
            // 
            // cbDeliveries
            // 
            this.cbDeliveries.AutoSize = true;
            this.cbDeliveries.Location = new System.Drawing.Point(31, 157);
            this.cbDeliveries.Name = "cbDeliveries";
            this.cbDeliveries.Size = new System.Drawing.Size(86, 17);
            this.cbDeliveries.TabIndex = 7;
            this.cbDeliveries.Text = "Expedovano";
            this.cbDeliveries.UseVisualStyleBackColor = true;
            this.cbDeliveries.CheckedChanged += new System.EventHandler(this.cbDeliveries_CheckedChanged);
            this.cbDeliveries.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SMSSender_KeyDown);
            // 
            // cbImpossibleExecute
            // 
            this.cbImpossibleExecute.AutoSize = true;
            this.cbImpossibleExecute.Location = new System.Drawing.Point(31, 88);
            this.cbImpossibleExecute.Name = "cbImpossibleExecute";
            this.cbImpossibleExecute.Size = new System.Drawing.Size(83, 17);
            this.cbImpossibleExecute.TabIndex = 6;
            this.cbImpossibleExecute.Text = "Nelze vyridit";
            this.cbImpossibleExecute.UseVisualStyleBackColor = true;
            this.cbImpossibleExecute.CheckedChanged += new System.EventHandler(this.cbImpossibleExecute_CheckedChanged);
            this.cbImpossibleExecute.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SMSSender_KeyDown);
            // 
            // cbCanceled
            // 
            this.cbCanceled.AutoSize = true;
            this.cbCanceled.Location = new System.Drawing.Point(31, 134);
            this.cbCanceled.Name = "cbCanceled";
            this.cbCanceled.Size = new System.Drawing.Size(81, 17);
            this.cbCanceled.TabIndex = 5;
            this.cbCanceled.Text = "Stornovano";
            this.cbCanceled.UseVisualStyleBackColor = true;
            this.cbCanceled.CheckedChanged += new System.EventHandler(this.cbCanceled_CheckedChanged);
            this.cbCanceled.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SMSSender_KeyDown);
            // 
            // cbOnTheWay
            // 
            this.cbOnTheWay.AutoSize = true;
            this.cbOnTheWay.Location = new System.Drawing.Point(31, 180);
            this.cbOnTheWay.Name = "cbOnTheWay";
            this.cbOnTheWay.Size = new System.Drawing.Size(69, 17);
            this.cbOnTheWay.TabIndex = 4;
            this.cbOnTheWay.Text = "Na ceste";
            this.cbOnTheWay.UseVisualStyleBackColor = true;
            this.cbOnTheWay.CheckedChanged += new System.EventHandler(this.cbOnTheWay_CheckedChanged);
            this.cbOnTheWay.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SMSSender_KeyDown);
            // 
            // cbExecuting
            // 
            this.cbExecuting.AutoSize = true;
            this.cbExecuting.Location = new System.Drawing.Point(31, 111);
            this.cbExecuting.Name = "cbExecuting";
            this.cbExecuting.Size = new System.Drawing.Size(76, 17);
            this.cbExecuting.TabIndex = 3;
            this.cbExecuting.Text = "Vyrizuje se";
            this.cbExecuting.UseVisualStyleBackColor = true;
            this.cbExecuting.CheckedChanged += new System.EventHandler(this.cbExecuting_CheckedChanged);
            this.cbExecuting.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SMSSender_KeyDown);
            // 
            // cbAdmittedByDealer
            // 
            this.cbAdmittedByDealer.AutoSize = true;
            this.cbAdmittedByDealer.Location = new System.Drawing.Point(31, 65);
            this.cbAdmittedByDealer.Name = "cbAdmittedByDealer";
            this.cbAdmittedByDealer.Size = new System.Drawing.Size(122, 17);
            this.cbAdmittedByDealer.TabIndex = 2;
            this.cbAdmittedByDealer.Text = "Prijata obchodnikem";
            this.cbAdmittedByDealer.UseVisualStyleBackColor = true;
            this.cbAdmittedByDealer.CheckedChanged += new System.EventHandler(this.cbAdmittedByDealer_CheckedChanged);
            this.cbAdmittedByDealer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SMSSender_KeyDown);
            // 
            // rbOwnSetting
            // 
            this.rbOwnSetting.AutoSize = true;
            this.rbOwnSetting.Location = new System.Drawing.Point(6, 42);
            this.rbOwnSetting.Name = "rbOwnSetting";
            this.rbOwnSetting.Size = new System.Drawing.Size(240, 17);
            this.rbOwnSetting.TabIndex = 1;
            this.rbOwnSetting.TabStop = true;
            this.rbOwnSetting.Text = "Odeslat SMS pri zmene stavu objednavky na:";
            this.rbOwnSetting.UseVisualStyleBackColor = true;
            this.rbOwnSetting.CheckedChanged += new System.EventHandler(this.rbOwnSetting_CheckedChanged);
            this.rbOwnSetting.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SMSSender_KeyDown);
            // 
            // rbSendWithMail
            // 
            this.rbSendWithMail.AutoSize = true;
            this.rbSendWithMail.Location = new System.Drawing.Point(6, 19);
            this.rbSendWithMail.Name = "rbSendWithMail";
            this.rbSendWithMail.Size = new System.Drawing.Size(135, 17);
            this.rbSendWithMail.TabIndex = 0;
            this.rbSendWithMail.TabStop = true;
            this.rbSendWithMail.Text = "Odeslat spolu s mailem.";
            this.rbSendWithMail.UseVisualStyleBackColor = true;
            this.rbSendWithMail.CheckedChanged += new System.EventHandler(this.rbSendWithMail_CheckedChanged);
            this.rbSendWithMail.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SMSSender_KeyDown);
            // 
            // tpSMSSenderTexts
            // 
            this.tpSMSSenderTexts.Location = new System.Drawing.Point(4, 22);
            this.tpSMSSenderTexts.Name = "tpSMSSenderTexts";
            this.tpSMSSenderTexts.Padding = new System.Windows.Forms.Padding(3);
            this.tpSMSSenderTexts.Size = new System.Drawing.Size(807, 430);
            this.tpSMSSenderTexts.TabIndex = 1;
            this.tpSMSSenderTexts.Text = "tpSMSSenderTexts";
            this.tpSMSSenderTexts.UseVisualStyleBackColor = true;
            // 
            // cbEnableSMSSender
            // 
            this.cbEnableSMSSender.AutoSize = true;
            this.cbEnableSMSSender.Checked = true;
            this.cbEnableSMSSender.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbEnableSMSSender.Location = new System.Drawing.Point(3, 14);
            this.cbEnableSMSSender.Name = "cbEnableSMSSender";
            this.cbEnableSMSSender.Size = new System.Drawing.Size(121, 17);
            this.cbEnableSMSSender.TabIndex = 6;
            this.cbEnableSMSSender.Text = "Povolit SMS Sender";
            this.cbEnableSMSSender.UseVisualStyleBackColor = true;
            this.cbEnableSMSSender.CheckedChanged += new System.EventHandler(this.cbEnableSMSSender_CheckedChanged);
            this.cbEnableSMSSender.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SMSSender_KeyDown);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSaveChanges});
            this.toolStrip1.Location = new System.Drawing.Point(0, 25);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(829, 25);
            this.toolStrip1.TabIndex = 19;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnSaveChanges
            // 
            this.btnSaveChanges.Enabled = false;
            this.btnSaveChanges.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveChanges.Image")));
            this.btnSaveChanges.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSaveChanges.Name = "btnSaveChanges";
            this.btnSaveChanges.Size = new System.Drawing.Size(51, 22);
            this.btnSaveChanges.Text = "&Save";
            this.btnSaveChanges.Click += new System.EventHandler(this.btnSaveChanges_Click);
            // 
            // pbImage
            // 
            this.pbImage.BackColor = System.Drawing.Color.Transparent;
            this.pbImage.Image = global::SMSSenderModule.Properties.Resources.sms_sender_nadpis;
            this.pbImage.Location = new System.Drawing.Point(3, 50);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(32, 32);
            this.pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbImage.TabIndex = 15;
            this.pbImage.TabStop = false;
            // 
            // tpMain
            // 
            this.tpMain.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpMain.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.tpMain.BackgroundImageEnabled = false;
            this.tpMain.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpMain.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpMain.DoubleBufferedEnabled = true;
            this.tpMain.DrawBottomLine = true;
            this.tpMain.DrawGradient = false;
            this.tpMain.DrawLeftLine = false;
            this.tpMain.DrawRightLine = false;
            this.tpMain.DrawTopLine = false;
            this.tpMain.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.tpMain.ForeColor = System.Drawing.Color.White;
            this.tpMain.FrameBottomColor = System.Drawing.Color.Gray;
            this.tpMain.FrameLeftColor = System.Drawing.Color.Gray;
            this.tpMain.FrameRightColor = System.Drawing.Color.Gray;
            this.tpMain.FrameTopColor = System.Drawing.Color.Gray;
            this.tpMain.GradientAngle = 90F;
            this.tpMain.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpMain.Image = null;
            this.tpMain.ImageXPos = 4;
            this.tpMain.ImageYPos = 3;
            this.tpMain.InnerMargin = new System.Windows.Forms.Padding(0);
            this.tpMain.Location = new System.Drawing.Point(0, 0);
            this.tpMain.Name = "tpMain";
            this.tpMain.Size = new System.Drawing.Size(829, 25);
            this.tpMain.TabIndex = 14;
            this.tpMain.Text = "avThickPanel1";
            this.tpMain.TextMargin = new System.Windows.Forms.Padding(0);
            this.tpMain.ThemesEnabled = true;
            this.tpMain.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // ModuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.lblTabDesc);
            this.Controls.Add(this.tpMain);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.pbImage);
            this.Name = "ModuleControl";
            this.Size = new System.Drawing.Size(829, 622);
            this.VisibleChanged += new System.EventHandler(this.ModuleControl_VisibleChanged);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tcSMSSender.ResumeLayout(false);
            this.tpSMSSenderSetting.ResumeLayout(false);
            this.gbSMSSenderSettings.ResumeLayout(false);
            this.gbSMSSenderSettings.PerformLayout();
            this.gbSMSSending.ResumeLayout(false);
            this.gbSMSSending.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

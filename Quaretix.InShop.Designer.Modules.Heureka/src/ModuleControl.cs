/*
 * Hosts the designer page for Heureka settings: one main profile plus per-language profiles, each
 * with certificate, conversion and cart sections. The constructor creates the layout module and
 * the sync strip. UpdateGui then wires the grid value events and loads the cart code book and
 * depots, and LoadSettings loads the HeurekaInfrastructure and fills the language combo. Controls
 * are filled from the profile of the language that getSelectedHeurekaLanguage returns, under an
 * event lock so handlers do not write back. User edits go through handlers that write straight
 * into that profile and enable Save. The three binding grids run in virtual mode over
 * DeliveryBinding, PaymentBinding and OrderStateBinding lists, and validateCartMappings colours
 * unmapped cells and shows one error message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Heureka.Properties;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Designer.Modules.Heureka
{
	public partial class ModuleControl : UserControl
	{
		/// <summary>
		/// Fallback titles for Heureka order state codes 0 to 11. FillHeurekaOrderStates adds each
		/// key that the loaded code book lacks, so these codes still have a title when the
		/// downloaded list is incomplete.
		/// </summary>
		static Dictionary<int, string> hOrderStates = new Dictionary<int, string> {
		{ 0, "expedováno" },
		{ 1, "odesláno do obchodu" },
		{ 2, "částečeně vyřízena" },
		{ 3, "přijata" },
		{ 4, "storno obchodem" },
		{ 5, "storno zákazníkem" },
		{ 6, "storno, nezaplaceno" },
		{ 7, "vráceno do 14 dnů" },
		{ 8, "objednávka dokončena na Heurece" },
		{ 9, "objednávka dokončena" },
		{ 10, "objednávka připravena na pobočce" },
		{ 11, "expedována na výdejní místo" }
		};

		LayoutModule.LayoutModule layoutModule = null;
		/// <summary>
		/// Loaded settings for every language. Entry 0 of HeurekaLanguages is the main profile (see
		/// MainHeurekaLanguage). The change handlers edit the profiles held here in place until
		/// SaveSettings persists them.
		/// </summary>
		HeurekaInfrastructure heurekaInfrastructure = null;
		/// <summary>
		/// Delivery and payment method lists, refetched with argument true each time
		/// ShowHeurekaCart runs. The grids' CellValueNeeded handlers look up a row's name here by
		/// UniqueID and leave the row empty when it is not found. allPayments is fetched once with
		/// false and only fills the PayU combo.
		/// </summary>
		Quaretix.InShop.BusinessLayer.DeliveryMethodCollection deliveries;
		Quaretix.InShop.BusinessLayer.PaymentMethodCollection payments;
		Quaretix.InShop.BusinessLayer.PaymentMethodCollection allPayments;
		/// <summary>
		/// Comes from the web service or, failing that, from the local heurekacodes.txt. It feeds
		/// the Heureka type combo columns and the title lookups, and UploadHeurekaCartGui and
		/// ShowHeurekaCart read its members directly.
		/// </summary>
		HeurekaCartCodeBook heurekaCartCodeBook = null;
		MSServiceStatusPanel msServiceStatusPanel;
		/// <summary>
		/// Set once LoadHeurekaDepotsFromHeureka has finished, whichever source it used.
		/// colHeurekaDepot_ObjectListNeeded loads depots lazily only while this is false.
		/// </summary>
		bool DepotsLoaded = false;
		List<HeurekaDepot> depots = null;
		/// <summary>
		/// The same list objects as the current cart's binding lists, and also the grids'
		/// DataSource. Values pushed from the grids therefore change the cart's data in place.
		/// </summary>
		List<OrderStateBinding> orderStateBindings = null;
		List<DeliveryBinding> deliveryBindings = null;
		List<PaymentBinding> paymentBindings = null;

		/// <summary>
		/// LoadProfiles tries to reselect this language. When it is null or the main language, the
		/// selection falls back to HeurekaLanguages[1].
		/// </summary>
		HeurekaLanguage LastSelectedHeurekaLang = null;

		/// <summary>
		/// Nesting counter behind lockEvents and unlockEvents. While it is above zero, change
		/// handlers neither write to the profile nor enable Save, so filling controls from a
		/// profile does not look like a user edit. It counts rather than flags because locks nest:
		/// LoadSettings locks, and the language selection it triggers reaches ShowHideDisableLang,
		/// which locks again.
		/// </summary>
		int _eventsLock = 0;

		/// <summary>
		/// Starts true and is combined into pHeurekaCartSetting.Enabled by
		/// chbHeurekaCartEnabled_CheckedChanged.
		/// </summary>
		bool _serverModuleEnabled = true;

		/// <summary>
		/// Set in the constructor from the access check. When true, UpdateGui disables the editing
		/// panels, and the cart handlers keep pHeurekaCartSetting disabled.
		/// </summary>
		public bool ReadOnly { get; set; }

		private void lockEvents()
		{
			_eventsLock++;
		}

		private void unlockEvents()
		{
			// An unmatched unlock cannot push the counter below zero, where it would cancel the
			// effect of a later lockEvents.
			if (_eventsLock > 0) _eventsLock--;
		}

		private bool isEventsLocked()
		{
			return _eventsLock > 0;
		}

		/// <summary>
		/// Order matters. InitializeComponent must run before any control is touched, and ReadOnly
		/// must be set before UpdateGui reads it. UpdateGui loads the cart code book before
		/// LoadSettings shows a profile, because ShowHeurekaCart reads that code book. Any
		/// exception is logged and swallowed, which can leave the control partly initialised.
		/// </summary>
		public ModuleControl()
		{
			try
			{
				InitializeComponent();
				// The control becomes read-only when the check for this permission string returns
				// false.
				ReadOnly = !InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE|MANAGER.MARKETING.CHANGE");
				layoutModule = new LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine, InstanceInfo.Infrastructure.LogObject, InstanceInfo.Infrastructure.CacheManager, InstanceInfo.Infrastructure.BusinessCore);
				DataExchangeStrip dsDownloader = new DataExchangeStrip();
				// Inserted at index 1, right after the Save button. SaveSettings casts
				// toolStrip1.Items[1] back to this strip, so the position must not change.
				toolStrip1.Items.Insert(1, dsDownloader);
				// BeforeAction forces a save of pending edits before the strip runs an action.
				dsDownloader.BeforeAction += BeforeAction;
				DataExchangeStrip.SyncStructure syncStruct = new DataExchangeStrip.SyncStructure();
				syncStruct.DownloadAll = true;
				syncStruct.SyncType = "WEBCONFIG";
				syncStruct.UploadAll = true;
				syncStruct.UploadChanges = true;
				syncStruct.DownloadChanges = false;
				syncStruct.SyncEnabled = false;
				dsDownloader.Infrastructure = InstanceInfo.Infrastructure;
				dsDownloader.LoadStrips(syncStruct);

				// Status panel for the service named heurekacartserver on the shop's domain, given
				// the shop's exchange credentials. It is docked at the top of the panel that holds
				// the cart enable checkbox.
				msServiceStatusPanel = new MSServiceStatusPanel(InstanceInfo.Infrastructure.ShopInfo.Domain, "heurekacartserver", InstanceInfo.Infrastructure);
				msServiceStatusPanel.OnChangeState += msServiceStatusPanel_OnChangeState;
				msServiceStatusPanel.ServerUser = InstanceInfo.Infrastructure.ShopInfo.ExchangeUser;
				msServiceStatusPanel.ServerPassword = InstanceInfo.Infrastructure.ShopInfo.ExchangePassword;
				msServiceStatusPanel_OnChangeState(this, EventArgs.Empty);
				msServiceStatusPanel.Dock = DockStyle.Top;
				panelHeurekaCart1.Controls.Add(msServiceStatusPanel);

				UpdateGui();
				// LoadSettings returns true whenever it completes. If it throws instead, the catch
				// below logs the exception and Enabled keeps its current value.
				this.Enabled = LoadSettings();
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		void msServiceStatusPanel_OnChangeState(object sender, EventArgs e)
		{
		}

		private void ModuleControl_VisibleChanged(object sender, EventArgs e)
		{
		}

		public void ChangeLanguage()
		{
		}

		/// <summary>
		/// Loads profiles under the event lock, so selecting a language in cbLanguageSelect does
		/// not mark data as changed. The finally block releases the lock even if loading throws,
		/// and the exception then reaches the constructor's catch.
		/// </summary>
		private bool LoadSettings()
		{
			lockEvents();
			try
			{
				LoadProfiles();
			}
			finally
			{
				unlockEvents();
			}

			return true;
		}

		/// <summary>
		/// Sets localized texts, wires the virtual-mode CellValueNeeded handlers, and loads the
		/// code book and depots through UploadHeurekaCartGui before any profile is shown.
		/// Exceptions are logged, not rethrown.
		/// </summary>
		private void UpdateGui()
		{
			try
			{
				lblMainHeurekaServer.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3659);
				// ShowHeurekaServer clears the list before adding the servers again, so the
				// entries do not pile up.
				cbHeurekaServer.Items.AddRange(HeurekaInfrastructure.REQUEST_SERVERS);
				txHeurekaId.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(3660);
				lblTabDesc.Text = tpMain.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3524);
				chbHeurekaEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3525);
				chbHeurekaAskCustomer.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3526);
				chbHeurekaOrderInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3527);
				btnSaveChanges.Text = btnSaveChanges.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(3125);
				pbImage.Image = Resources.heureka_32x32;

				dgwDeliveries.CellValueNeeded += new DataGridViewCellValueEventHandler(dgwDeliveries_CellValueNeeded);
				dgwOrderStates.CellValueNeeded += new DataGridViewCellValueEventHandler(dgwOrderStates_CellValueNeeded);
				dgwPayments.CellValueNeeded += new DataGridViewCellValueEventHandler(dgwPayments_CellValueNeeded);
				colHeurekaDepot.SelectedObjectChanged += new EventHandler(colHeurekaDepot_SelectedObjectChanged);
				UploadHeurekaCartGui();

				infoPanelMainProfile.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
				infoPanelLanguages.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;

				infoPanelMainProfile.BackgroundImageEnabled = true;
				infoPanelLanguages.BackgroundImageEnabled = true;

				// Fills the question-language combo early, so comboQuestionLang already has a
				// selection when ShowCertificat reads it.
				fillComboLanguages();
				InstanceInfo.Infrastructure.LanguageManager.LocalizeControl("Heureka", this);
				// These texts are format strings. No language is selected yet at this point, so
				// getLangName supplies an empty string for the placeholder.
				rbUseLangProfile.Text = String.Format(getText(rbUseLangProfile), getLangName());
				chbEnabledLang.Text = String.Format(getText(chbEnabledLang), getLangName());

				// Disables whole panels rather than single controls, so everything inside them
				// becomes read-only at once.
				if (ReadOnly)
				{
					cbHeurekaServer.Enabled = false;
					pnlHeureka.Enabled = false;
					pnlConversionsSetting.Enabled = false;
					panelHeurekaCart1.Enabled = false;
					pHeurekaCartSetting.Enabled = false;
				}
			}
			catch (Exception eUpdate)
			{
				ProtocolSender.Instance.LogException(eUpdate, InstanceInfo.Infrastructure);
			}
		}

		/// <summary>
		/// Lists all shop languages and preselects the one flagged IsDefault. If none is flagged,
		/// index 0 is chosen. With no languages at all, setting index 0 throws, and UpdateGui's
		/// catch logs it.
		/// </summary>
		private void fillComboLanguages()
		{
			comboQuestionLang.Items.Clear();
			comboQuestionLang.DisplayMember = "Name";
			var langs = InstanceInfo.Infrastructure.BusinessCore.GetLanguages();
			Language defLang = null;
			for (int i = 0; i < langs.Count; i++)
			{
				var lng = langs[i];
				comboQuestionLang.Items.Add(lng);
				if (lng.IsDefault) defLang = lng;
			}

			if (defLang != null)
				comboQuestionLang.SelectedItem = defLang;

			if (comboQuestionLang.SelectedIndex == -1)
				comboQuestionLang.SelectedIndex = 0;

		}

		/// <summary>
		/// Looks up ModuleControl.&lt;name&gt; in the Heureka resources and, when that is null or
		/// empty, ModuleControl.&lt;name&gt;.Text. For rbUseLangProfile it tries
		/// ModuleControl.rbUseLangProfile first, then ModuleControl.rbUseLangProfile.Text.
		/// </summary>
		private string getText(Control ctrl)
		{
			string text = InstanceInfo.Infrastructure.LanguageManager.GetString("Heureka", "ModuleControl." + ctrl.Name);
			if (String.IsNullOrEmpty(text))
				text=InstanceInfo.Infrastructure.LanguageManager.GetString("Heureka", "ModuleControl." + ctrl.Name + ".Text");
			
			return text;
		}

		/// <summary>
		/// A single lookup with the ModuleControl. prefix and no .Text fallback. It is used for
		/// messages, info texts, help topics and mapping errors.
		/// </summary>
		private string getText(string key)
		{
			string text = InstanceInfo.Infrastructure.LanguageManager.GetString("Heureka", "ModuleControl." + key);
			return text;
		}

		/// <summary>
		/// Returns an empty string when nothing is selected or the selected entry has no Language,
		/// so the format strings still produce text.
		/// </summary>
		private string getLangName()
		{
			HeurekaLanguage lang = cbLanguageSelect.SelectedItem as HeurekaLanguage;
			if (lang != null && lang.Language != null)
				return lang.Language.Name;
			
			return string.Empty;
		}

		private void BeforeAction(Object Sender, EventArgs Atgs)
		{
			try
			{
				SaveSettings(true);
			}
			catch (Exception consFailure)
			{
				ProtocolSender.Instance.LogException(consFailure, InstanceInfo.Infrastructure);
			}
		}

		/// <summary>
		/// Disables Save only when SaveSettings reports success. After a validation failure the
		/// button stays enabled and the edits stay pending.
		/// </summary>
		private void btnSaveChanges_Click(object sender, EventArgs e)
		{
			try
			{
				if (SaveSettings(true))
					btnSaveChanges.Enabled = false;
			}
			catch (Exception cFailure)
			{
				ProtocolSender.Instance.LogException(cFailure, InstanceInfo.Infrastructure);
			}
		} // btnSaveChanges_Click

		/// <summary>
		/// Does nothing and returns false while Save is disabled, meaning there are no pending
		/// changes. With force false the user is asked first, and any answer other than Yes returns
		/// false; with force true the question is skipped. If CheckData fails, a message is shown,
		/// the Heureka ID box gets focus and the result is false. Exceptions are logged and also
		/// give false.
		/// </summary>
		public bool SaveSettings(bool force)
		{
			try
			{
				if (btnSaveChanges.Enabled)
				{
					if (!force)
					{
						if (btnSaveChanges.Enabled)
						{
							System.Windows.Forms.DialogResult result = MessageBox.Show(getText("msgSaveChanges"), getText("captionSaveChanges"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
							if (result != DialogResult.Yes)
								return false;
						}
						else
							return true;
					}

					if (!CheckData())
					{
						StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(3524), InstanceInfo.Infrastructure.LanguageManager.GetString(3528), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						txHeurekaId.Focus();
						return false;
					}

					// The handlers have already written every edit into the profiles, so no
					// control values are read back here. UpdateInfrastructure runs before Save.
					heurekaInfrastructure.UpdateInfrastructure();
					heurekaInfrastructure.Save();

					DataExchangeStrip dsDownloader = (DataExchangeStrip)toolStrip1.Items[1];

					btnSaveChanges.Enabled = false;

					return true;
				}
			}
			catch (Exception exc)
			{
				ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
			}

			return false;
		}

		private void DataChanged()
		{
			btnSaveChanges.Enabled = true;
		}

		/// <summary>
		/// Enables Save unless events are locked, and tints the combo salmon when its text is
		/// empty.
		/// </summary>
		private void cbMainHeurekaServer_TextChanged(object sender, EventArgs e)
		{
			try
			{
				if (!isEventsLocked())
				{
					btnSaveChanges.Enabled = true;
				}
				if (String.IsNullOrEmpty(cbHeurekaServer.Text))
					cbHeurekaServer.BackColor = Color.LightSalmon;
				else
					cbHeurekaServer.BackColor = Color.White;
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}

		}

		/// <summary>
		/// Stores the selected server string, or null when nothing is selected, in the current
		/// language's profile. A language without its own profile is left unchanged, but Save is
		/// still enabled.
		/// </summary>
		private void cbHeurekaServer_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!isEventsLocked())
			{
				HeurekaLanguage lang = getSelectedHeurekaLanguage();
				if (lang != null && lang.Profile != null)
				{
					lang.Profile.Server = cbHeurekaServer.SelectedItem == null ? null : cbHeurekaServer.SelectedItem.ToString();
				}
				DataChanged();
			}
		}

		/// <summary>
		/// Rebuilds the list from REQUEST_SERVERS and selects profile.Server by IndexOf. A stored
		/// server that is not in the list leaves nothing selected, and then CheckData fails
		/// whenever the certificate is enabled, because the combo text is empty.
		/// </summary>
		private void ShowHeurekaServer(HeurekaProfile profile)
		{
			cbHeurekaServer.BeginUpdate();
			try
			{
				cbHeurekaServer.Items.Clear();
				cbHeurekaServer.Items.AddRange(HeurekaInfrastructure.REQUEST_SERVERS);
			}
			finally
			{
				cbHeurekaServer.EndUpdate();
			}
			var indx = cbHeurekaServer.Items.IndexOf(profile.Server);
			if (indx > -1)
			{
				cbHeurekaServer.SelectedIndex = indx;
			}
			else
				cbHeurekaServer.SelectedItem = null;
		}

		/// <summary>
		/// Null until LoadProfiles has created heurekaInfrastructure.
		/// </summary>
		public HeurekaLanguage MainHeurekaLanguage
		{
			get {
				if (heurekaInfrastructure != null)
					return heurekaInfrastructure.HeurekaLanguages[0];
				return null;
			}
		}



		/// <summary>
		/// Reloads the infrastructure, lists every language except the main one, restores or
		/// defaults the selection, and refreshes the info texts. Setting SelectedItem raises
		/// SelectedIndexChanged, and that handler displays the language.
		/// </summary>
		private void LoadProfiles()
		{
			heurekaInfrastructure = HeurekaInfrastructure.LoadHeurekaInfrastructure(layoutModule);
			cbLanguageSelect.Items.Clear();
			//first is MAin profile, we don't want display it in combo box

			foreach (var lang in heurekaInfrastructure.HeurekaLanguages)
			{
				if (lang != MainHeurekaLanguage)
					cbLanguageSelect.Items.Add(lang);
			}

			// Compares against the main language because the main entry is never in the combo and
			// cannot be selected there.
			if (LastSelectedHeurekaLang != MainHeurekaLanguage)
				cbLanguageSelect.SelectedItem = LastSelectedHeurekaLang;

			//select first lang,(def is main)
			if (cbLanguageSelect.SelectedItem == null && heurekaInfrastructure.HeurekaLanguages.Count > 1)
				cbLanguageSelect.SelectedItem = heurekaInfrastructure.HeurekaLanguages[1];

			updateInfoText();
		}

		private void ShowHeurekaLanguage(HeurekaLanguage lang)
		{
			ShowHideDisableLang(lang);
		}

		/// <summary>
		/// A language uses its own settings when its Profile is non-null. Otherwise the default
		/// profile is shown with the panel disabled. The work runs under the event lock so that
		/// setting the radio buttons and fields does not write back.
		/// </summary>
		private void ShowLangProfile(HeurekaLanguage lang)
		{
			lockEvents();

			try
			{
				bool useCustomProfile = lang.Profile != null;
				{
					rbUseDefaultProfile.Checked = !useCustomProfile;
				}
				
				rbUseLangProfile.Checked = useCustomProfile;
				
				pHeurekaProfile.Enabled = useCustomProfile;
				
				if (useCustomProfile)
					ShowProfile(lang.Profile);
				else
					ShowProfile(heurekaInfrastructure.GetDefaultProfile());
			}
			finally
			{
				unlockEvents();
			}
		}

		/// <summary>
		/// Adjusts visibility for the disabled flag, then shows the profile. A null Language marks
		/// the main entry, which hides the per-language controls and always shows the profile
		/// panel. For a disabled language, both radio buttons are disabled and the
		/// inherited-settings label replaces the panel.
		/// </summary>
		private void ShowHideDisableLang(HeurekaLanguage lang)
		{
			lockEvents();
			try
			{

				if (lang.Language != null)
				{
					chbEnabledLang.Visible = true;
					rbUseDefaultProfile.Visible = true;
					chbEnabledLang.Checked = !lang.Disabled;
					rbUseDefaultProfile.Enabled = !lang.Disabled;
					rbUseLangProfile.Enabled = rbUseDefaultProfile.Enabled;
					pHeurekaProfile.Visible = !lang.Disabled && lang.Profile != null;
					lblSettingsByMainProfile.Visible = (lang.Disabled || lang.Profile == null);
				}
				else
				{
					//is default profile
					chbEnabledLang.Visible = false;
					rbUseDefaultProfile.Visible = false;
					pHeurekaProfile.Visible = true;
					lblSettingsByMainProfile.Visible = false;
				}
			}
			finally
			{
				unlockEvents();
			}

			// Runs after this method's lock is released; ShowLangProfile takes its own lock.
			ShowLangProfile(lang);
		}

		/// <summary>
		/// A null profile is ignored, and the controls keep their previous values.
		/// </summary>
		private void ShowProfile(HeurekaProfile profile)
		{
			if (profile != null)
			{

				ShowHeurekaServer(profile);

				ShowCertificat(profile.Certificat);
				ShowConversion(profile.Conversion);
				ShowHeurekaCart(profile.Cart);
			}
		}

		/// <summary>
		/// Checks only the certificate section. When it is enabled, both the Heureka ID and the
		/// server text must be non-blank after trimming. Cart and conversion fields are not checked
		/// here, and validateCartMappings only shows warnings.
		/// </summary>
		bool CheckData()
		{
			if (chbHeurekaEnabled.Checked)
			{
				if (!String.IsNullOrEmpty(txHeurekaId.Text.Trim()) &&
					!String.IsNullOrEmpty(cbHeurekaServer.Text.Trim()))
					return true;
				else
					return false;
			}
			else
				return true;
		}


		/// <summary>
		/// The entry without a Language shows a fixed label; every other entry shows its language
		/// name.
		/// </summary>
		private void cbLanguageSelect_Format(object sender, ListControlConvertEventArgs e)
		{
			HeurekaLanguage lang = e.ListItem as HeurekaLanguage;
			if (lang.Language == null)
				e.Value = "Výchozí";
			else
				e.Value = lang.Language.Name;
		}

		/// <summary>
		/// Refreshes the texts that embed the language name, then shows the language. While the
		/// main tab is active, getSelectedHeurekaLanguage returns the main language instead of the
		/// combo's selection.
		/// </summary>
		private void cbLanguageSelect_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cbLanguageSelect.SelectedItem != null)
			{
				rbUseLangProfile.Text = String.Format(getText(rbUseLangProfile), getLangName());
				chbEnabledLang.Text = String.Format(getText(chbEnabledLang), getLangName());

				HeurekaLanguage lang = getSelectedHeurekaLanguage();
				ShowHeurekaLanguage(lang);
			}
		}

		/// <summary>
		/// Switches the language off or on only for user clicks. The layout refresh in
		/// ShowHideDisableLang runs even while events are locked.
		/// </summary>
		private void chbDisabledLang_CheckedChanged(object sender, EventArgs e)
		{
			HeurekaLanguage lang = getSelectedHeurekaLanguage();
			if (!isEventsLocked())
			{
				if (!chbEnabledLang.Checked)
					lang.SwitchOff();
				else
					lang.SwitchOn();
			}
			ShowHideDisableLang(lang);
		}

		/// <summary>
		/// Tab 0 edits the main language. Tab 1 edits the combo's selection, which may be null.
		/// </summary>
		private HeurekaLanguage getSelectedHeurekaLanguage()
		{
			//get current selected lang
			HeurekaLanguage lang = null;
			if (mainProfileTab.SelectedIndex == 0)
				lang = MainHeurekaLanguage; //main profile
			else
				//some language
				lang = cbLanguageSelect.SelectedItem as HeurekaLanguage;
			return lang;
		}

		/// <summary>
		/// Both radio buttons share this handler, so one switch can raise it for each of them. A
		/// user-driven call checks rbUseDefaultProfile. If it is checked, the language's own
		/// profile is dropped; otherwise a profile is enabled and filled from DefaultHeurekaProfile
		/// through AssignFromProfile.
		/// </summary>
		private void chbCustomProfile_CheckedChanged(object sender, EventArgs e)
		{
			HeurekaLanguage lang = getSelectedHeurekaLanguage();

			if (!isEventsLocked())
			{
				if (rbUseDefaultProfile.Checked)
					lang.DisableProfile();
				else
				{
					lang.EnableProfile();
					lang.AssignFromProfile(heurekaInfrastructure.DefaultHeurekaProfile);
				}
			}

			var radio = sender as RadioButton;
			if (radio != null)
			{
				// Bold marks the chosen option only while the language is enabled. Each call
				// builds a new Font from the current one.
				if (radio.Checked && chbEnabledLang.Checked)
					radio.Font = new Font(radio.Font,FontStyle.Bold);
				else
					radio.Font = new Font(radio.Font, FontStyle.Regular);
			}
			
			// On the main tab the profile panel stays visible. On the language tab it is shown
			// only for an enabled language with its own settings.
			pHeurekaProfile.Visible = mainProfileTab.SelectedIndex == 0 || chbEnabledLang.Checked && rbUseLangProfile.Checked;
			lblSettingsByMainProfile.Visible = chbEnabledLang.Checked;
			ShowLangProfile(lang);
		}

		/// <summary>
		/// Shows the language name for a profile, or a fixed label when the profile has no
		/// Language.
		/// </summary>
		private void cbProfils_Format(object sender, ListControlConvertEventArgs e)
		{
			HeurekaProfile heurekaProfile = e.ListItem as HeurekaProfile;
			if (heurekaProfile.Language != null)
				e.Value = heurekaProfile.Language.Name;
			else
			{
				e.Value = "<Hlavní profil>";
			}

		}

		/// <summary>
		/// Calls LoadCodes on the shop's heurekaservice.asmx endpoint and deserializes JsonText
		/// into a code book. Returns null when the URL is not a well-formed absolute URI, when the
		/// service reports failure, or when an exception is thrown and logged; the caller then
		/// falls back to the local file.
		/// </summary>
		private HeurekaCartCodeBook LoadHeurekacodebookFromHeureka()
		{
			HeurekaCartCodeBook heurekacart = null;

			try
			{
				var client = new global::Heureka.Quaretix.inShop.HeurekaService.HeurekaService();
				string sUrl = InstanceInfo.Infrastructure.ShopInfo.getWebServiceUrl("heurekaservice.asmx");

				if (Uri.IsWellFormedUriString(sUrl, UriKind.Absolute))
				{
					client.Url = sUrl;
					var result = client.LoadCodes();
					if (result.Result)
					{
						System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
						heurekacart = serializer.Deserialize<HeurekaCartCodeBook>(result.JsonText);
					}
				}

			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex);
			}


			return heurekacart;
		}

		/// <summary>
		/// Fills depots from LoadDepots on the service, then from heurekadepots.txt in the designer
		/// modules folder, and finally falls back to an empty list. Exceptions from the service
		/// call are logged. Exceptions from reading the local file are not caught here.
		/// </summary>
		private void LoadHeurekaDepotsFromHeureka()
		{
			depots = null;
			bool result = false;
			try
			{
				var client = new global::Heureka.Quaretix.inShop.HeurekaService.HeurekaService();
				string sUrl = InstanceInfo.Infrastructure.ShopInfo.getWebServiceUrl("heurekaservice.asmx");

				if (Uri.IsWellFormedUriString(sUrl, UriKind.Absolute))
				{
					client.Url = sUrl;
					var serviceResult = client.LoadDepots();
					if (serviceResult.Result)
					{
						System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
						depots = serializer.Deserialize<List<HeurekaDepot>>(serviceResult.JsonText);
						result = true;
					}
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex);
			}
			if (!result)
			{
				var path = System.IO.Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Modules, "heurekadepots.txt");
				if (System.IO.File.Exists(path))
				{
					var json = System.IO.File.ReadAllText(path);
					System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
					var jObj = serializer.DeserializeObject(json);
					depots = serializer.Deserialize<List<HeurekaDepot>>(json);
				}
			}

			if (depots == null)
				depots = new List<HeurekaDepot>();

			// A placeholder with id 0, type 0 and a dash name goes first, so the suggest list
			// offers a "no depot" choice. It matches DepotID 0, which dgwDeliveries_CellFormatting
			// shows as a dash.
			var emptyDepot = new HeurekaDepot();
			emptyDepot.id = 0; emptyDepot.type = 0; emptyDepot.name = "—";
			depots.Insert(0, emptyDepot);
			DepotsLoaded = true;
		}

		/// <summary>
		/// One entry per EnumDepotType value, with the numeric value stored as a string. This
		/// matches the DepotType.ToString() that dgwDeliveries_CellValueNeeded supplies for column
		/// 4, so the combo finds the value.
		/// </summary>
		private List<Code> CreateDepotTypeList()
		{
			List<Code> list = new List<Code>();
			var vals = Enum.GetValues(typeof(EnumDepotType));
			Code c;
			foreach (var val in vals)
			{
				c = new Code();
				c.code = ((int) val).ToString();
				c.title = GetDepotDescription((EnumDepotType) val);
				list.Add(c);
			}
			return list;
		}

		/// <summary>
		/// Codes are the enum's numbers as strings, matching the DeliveryHeurekaType.ToString()
		/// that dgwOrderStates_CellValueNeeded supplies for column 3.
		/// </summary>
		private List<Code> CreateDeliveryTypeForOrderstateList()
		{
			List<Code> list = new List<Code>();
			var vals = Enum.GetValues(typeof(EnumDeliveryType));
			foreach (var val in vals)
			{
				Code c = new Code();
				c.code = ((int)val).ToString();
				c.title = GetDeliveryTypeForOrderStateDescription((EnumDeliveryType)val);
				list.Add(c);
			}
			return list;
		}

		/// <summary>
		/// Any value without a case returns an empty string.
		/// </summary>
		private string GetDeliveryTypeForOrderStateDescription(EnumDeliveryType deliveryType)
		{
			switch (deliveryType)
			{
				case EnumDeliveryType.ALL: return "Všechny dopravy";
				case EnumDeliveryType.DELIVERYSERVICE: return "Balíková přerava";
				case EnumDeliveryType.DEPOT: return "Osobní odběr na pobočce";
				case EnumDeliveryType.HEUREKADEPOT: return "Osobní odběr na pobočce HeurekaPoint";
			}
			return string.Empty;
		}

		private string GetDepotDescription(EnumDepotType depotType)
		{
			switch (depotType)
			{
				case EnumDepotType.SHOP: return "Pobočka eshopu";
				case EnumDepotType.HEUREKA: return "HeurekaPoint";
				case EnumDepotType.NONE: return "-";
			}
			return string.Empty;
		}

		/// <summary>
		/// Converts each EnumOrderState value with Convert.ToInt32, so every code is a numeric
		/// string. Column 2 of dgwOrderStates supplies OrderState.ToString(), or null for 0.
		/// </summary>
		private List<Code> CreateOrderstateCombo()
		{
			List<Code> list = new List<Code>();
			Array vals = Enum.GetValues(typeof(EnumOrderState));
			for (int i = 0; i < vals.Length; i++)
			{
				Code c = new Code();
				c.code = Convert.ToInt32(vals.GetValue(i)).ToString();
				c.title = GetOrderStateText(Convert.ToInt32(vals.GetValue(i)));
				list.Add(c);
			}
			return list;
		}

		/// <summary>
		/// Maps states 1 to 9 to localized strings. Any other value, 0 included, gets an empty
		/// title.
		/// </summary>
		private string GetOrderStateText(int state)
		{
			switch (state)
			{
				case 2: return InstanceInfo.Infrastructure.LanguageManager.GetString(1317);
				case 4: return InstanceInfo.Infrastructure.LanguageManager.GetString(1318);
				case 8: return InstanceInfo.Infrastructure.LanguageManager.GetString(1319);
				case 1: return InstanceInfo.Infrastructure.LanguageManager.GetString(1320);
				case 6: return InstanceInfo.Infrastructure.LanguageManager.GetString(1321);
				case 5: return InstanceInfo.Infrastructure.LanguageManager.GetString(1322);
				case 7: return InstanceInfo.Infrastructure.LanguageManager.GetString(1323);
				case 3: return InstanceInfo.Infrastructure.LanguageManager.GetString(1324);
				case 9: return InstanceInfo.Infrastructure.LanguageManager.GetString(1958);
			}
			return string.Empty;
		}


		/// <summary>
		/// Returns a new array with the given codes followed by one Code for each hOrderStates key
		/// that is not already present, in key order. For example, codes "0" and "3" gain "1", "2"
		/// and "4" through "11". SingleOrDefault throws if the input holds the same code twice.
		/// </summary>
		private Code[] FillHeurekaOrderStates(Code[] codes)
		{
			List<Code> list = new List<Code>();
			list.AddRange(codes);

			foreach (int key in hOrderStates.Keys)
			{
				Code code = list.SingleOrDefault(o => o.code == key.ToString());
				if (code == null)
				{
					code = new Code();
					code.code = key.ToString();
					code.title = hOrderStates[key];
					list.Add(code);
				}
			}

			Code[] codesArr = list.ToArray();

			return codesArr;
		}

		/// <summary>
		/// Refetches the method lists and syncs the enable checkbox. It merges the fallback order
		/// states into the code book, and lets cart.ValidateData reconcile the bindings with the
		/// code book and the current methods. Then it fills the key and PayU combo and binds the
		/// three grids to the cart's lists.
		/// </summary>
		private void ShowHeurekaCart(HeurekaCartSettings cart)
		{
			deliveries = InstanceInfo.Infrastructure.BusinessCore.GetDeliveryMethods(true);
			payments = InstanceInfo.Infrastructure.BusinessCore.GetPayments(true); 
			// If the checkbox is disabled, for example inside a panel disabled for read-only
			// users, it does not take its state from the cart.
			if (chbHeurekaCartEnabled.Enabled)
				chbHeurekaCartEnabled.Checked = cart.CartEnabled;
			pHeurekaCartSetting.Enabled = chbHeurekaCartEnabled.Checked && !ReadOnly;
			// Runs on every show, but FillHeurekaOrderStates adds only missing keys, so repeated
			// calls do not duplicate entries.
			heurekaCartCodeBook.order_state.codes = FillHeurekaOrderStates(heurekaCartCodeBook.order_state.codes);

			cart.ValidateData(heurekaCartCodeBook, payments, deliveries);

			txHeurekaCartKey.Text = cart.Key;
			fillComboAllPaymentMethods();
			// The handler is detached while the stored payment is applied, so loading it neither
			// writes back nor flags a change. The fallbacks below run with the handler attached: a
			// cart with no stored or matching payment gets PAYU, or else the first entry, written
			// into the current profile, and Save is enabled.
			comboPaymentForPayU.SelectedIndexChanged -= comboPaymentForPayU_SelectedIndexChanged;
			if (!String.IsNullOrEmpty(cart.DefaultPayment))
				comboPaymentForPayU.SelectedItem = allPayments.FindByUniqueID(cart.DefaultPayment) as PaymentMethod;
			comboPaymentForPayU.SelectedIndexChanged += comboPaymentForPayU_SelectedIndexChanged;
			if (comboPaymentForPayU.SelectedItem == null)
				comboPaymentForPayU.SelectedItem = allPayments.FindByUniqueID("PAYU") as PaymentMethod;
			if (comboPaymentForPayU.SelectedItem == null)
				comboPaymentForPayU.SelectedIndex = 0;

			// The grids are bound to the cart's own lists, so grid edits change the cart directly.
			deliveryBindings = cart.DeliveryBindings;
			dgwDeliveries.DataSource = deliveryBindings;

			orderStateBindings = cart.OrderstateBindings;
			dgwOrderStates.DataSource = orderStateBindings;

			paymentBindings = cart.PaymentBindings;
			dgwPayments.DataSource = paymentBindings;
		}

		/// <summary>
		/// allPayments is fetched once and cached; the combo is refilled on every call.
		/// </summary>
		private void fillComboAllPaymentMethods()
		{
			if (allPayments == null)
				allPayments = InstanceInfo.Infrastructure.BusinessCore.GetPayments(false);
			comboPaymentForPayU.Items.Clear();
			foreach (PaymentMethod pm in allPayments)
			{
				comboPaymentForPayU.Items.Add(pm);
			}
		}

		/// <summary>
		/// Loads the code book (from the service, then heurekacodes.txt in the modules folder) and
		/// the depots. It then binds the combo columns: Heureka delivery and payment types come
		/// from the code book, and shop order states, delivery kinds and depot types come from
		/// enums. Each combo shows title and stores code. If neither source yields a code book,
		/// reading delivery_type throws, and UpdateGui logs it.
		/// </summary>
		private void UploadHeurekaCartGui()
		{
			//dat z heureky
			
			var heurekaCartCodebookPath = System.IO.Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Modules, "heurekacodes.txt");
			heurekaCartCodeBook = LoadHeurekacodebookFromHeureka();
			LoadHeurekaDepotsFromHeureka();

			// pokud se do eshopu nepodarilo nahrat codebook tak se pouzije lokalni
			if (heurekaCartCodeBook == null && File.Exists(heurekaCartCodebookPath))
			{
				var json = System.IO.File.ReadAllText(heurekaCartCodebookPath);
				System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
				var jCodeBook = serializer.DeserializeObject(json);
				heurekaCartCodeBook = serializer.Deserialize<HeurekaCartCodeBook>(json);
			}

			// Only the columns built in the designer are used; column indexes in the handlers
			// depend on their order.
			dgwDeliveries.AutoGenerateColumns = false;
			dgwPayments.AutoGenerateColumns = false;
			dgwOrderStates.AutoGenerateColumns = false;
			colDeliveryType.DataSource = heurekaCartCodeBook.delivery_type.codes;
			colDeliveryType.DisplayMember = "title";
			colDeliveryType.ValueMember = "code";
			colInshopState.DataSource = CreateOrderstateCombo();
			colInshopState.DisplayMember = "title";
			colInshopState.ValueMember = "code";
			colPaymentType.DataSource = heurekaCartCodeBook.payment_type.codes;
			colPaymentType.DisplayMember = "title";
			colPaymentType.ValueMember = "code";
			colOrderState_Delivery.DataSource = CreateDeliveryTypeForOrderstateList();
			colOrderState_Delivery.DisplayMember = "title";
			colOrderState_Delivery.ValueMember = "code";
			colHeurekaDepotType.DataSource = CreateDepotTypeList();
			colHeurekaDepotType.DisplayMember = "title";
			colHeurekaDepotType.ValueMember = "code"; ;
			colHeurekaDepot.ObjectListNeeded += new EventHandler<Quaretix.InShop.Designer.GUI.Components.SuggestListNeededEventArgs>(colHeurekaDepot_ObjectListNeeded);
			colHeurekaDepot.SelectedObjectChanged += new EventHandler(colHeurekaDepot_SelectedObjectChanged);
		}

		/// <summary>
		/// The enable state of the cart panel is recomputed even while events are locked, combining
		/// the server flag, the checkbox and ReadOnly. The key box turns salmon when the cart is
		/// enabled with an empty key.
		/// </summary>
		private void chbHeurekaCartEnabled_CheckedChanged(object sender, EventArgs e)
		{
			if (!isEventsLocked())
			{
				HeurekaLanguage lang = getSelectedHeurekaLanguage();
				if (lang != null && lang.Profile != null)
				{
					lang.Profile.Cart.CartEnabled = chbHeurekaCartEnabled.Checked;
				}

				btnSaveChanges.Enabled = true;
			}
			pHeurekaCartSetting.Enabled = _serverModuleEnabled && chbHeurekaCartEnabled.Checked && !ReadOnly;
			validateCartKey();
		}

		private void txHeurekaCartKey_TextChanged(object sender, EventArgs e)
		{
			if (!isEventsLocked())
			{
				HeurekaLanguage lang = getSelectedHeurekaLanguage();
				if (lang != null && lang.Profile != null)
				{
					lang.Profile.Cart.Key = txHeurekaCartKey.Text;
				}

				btnSaveChanges.Enabled = true;
			}
			validateCartKey();
		}

		private void validateCartKey()
		{
			validateCheckText(chbHeurekaCartEnabled, txHeurekaCartKey);
		}

		/// <summary>
		/// Writes an edited cell back into the DeliveryBinding for that row. Columns follow
		/// designer order: 0 enabled, 1 name (read-only), 2 Heureka delivery type, 3 depot, 4 depot
		/// type.
		/// </summary>
		private void dgwDeliveries_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
		{
			if (e.RowIndex > -1)
			{
				DeliveryBinding deliveryBinding = (dgwDeliveries.DataSource as List<DeliveryBinding>)[e.RowIndex];
				switch (e.ColumnIndex)
				{
					case 0: deliveryBinding.Enabled = (bool)e.Value;  break;
					case 1: break;
					case 2:
						{
							// Choosing a type also enables the row. The depot cells become
							// editable only when IsPersonalHeurekaType holds for the new type.
							deliveryBinding.HeurekaType = (string)e.Value;
							if (!deliveryBinding.Enabled)
								deliveryBinding.Enabled = true;
							dgwDeliveries.Rows[e.RowIndex].Cells[3].ReadOnly = !deliveryBinding.IsPersonalHeurekaType;
							dgwDeliveries.Rows[e.RowIndex].Cells[4].ReadOnly = !deliveryBinding.IsPersonalHeurekaType;
						}
						break;
					case 3:
						// The depot value can arrive as text or as the HeurekaDepot picked in the
						// suggest list. For example, "0" from the Delete key handler gives DepotID
						// 0. Any other value leaves DepotID unchanged. Cell 4 is invalidated
						// because its display depends on DepotID.
						int val;
						if (e.Value != null && int.TryParse(e.Value.ToString(), out val))
							deliveryBinding.DepotID = val;
						else if (e.Value is HeurekaDepot)
						{
							deliveryBinding.DepotID = (int)(e.Value as HeurekaDepot).id;
						}
						dgwDeliveries.InvalidateCell(dgwDeliveries.Rows[e.RowIndex].Cells[4]);
							break;
					// Combo values are numeric strings (see CreateDepotTypeList), so int.Parse
					// yields the enum number.
					case 4: deliveryBinding.DepotType = int.Parse((string)e.Value); break;
				}

				btnSaveChanges.Enabled = true;
				validateCartMappings();
			}
		}

		/// <summary>
		/// Same write-back as for deliveries: 0 enabled, 1 name (read-only), 2 Heureka payment type
		/// code.
		/// </summary>
		private void dgwPayments_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
		{
			if (e.RowIndex > -1)
			{
				PaymentBinding paymentBinding = (dgwPayments.DataSource as List<PaymentBinding>)[e.RowIndex];
				switch (e.ColumnIndex)
				{
					case 0: paymentBinding.Enabled = (bool)e.Value; break;
					case 1: break;
					case 2: paymentBinding.HeurekaType = (string)e.Value; break;
				}

				btnSaveChanges.Enabled = true;
				validateCartMappings();
			}
		}

		private void dgwOrderStates_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
		{
			if (e.RowIndex > -1)
			{
				OrderStateBinding orderStateBinding = (dgwOrderStates.DataSource as List<OrderStateBinding>)[e.RowIndex];
				switch (e.ColumnIndex)
				{
					case 0: orderStateBinding.Enabled = (bool)e.Value; break;
					case 1: break;
					// A value cleared with Delete arrives as null and is stored as 0, the
					// unassigned state that validateCartMappings flags.
					case 2: if (e.Value == null)
							orderStateBinding.OrderState = 0;
						else
							orderStateBinding.OrderState = int.Parse((string)e.Value); break;
					// The delivery kind comes in as a numeric string from
					// CreateDeliveryTypeForOrderstateList.
					case 3: orderStateBinding.DeliveryHeurekaType = int.Parse((string)e.Value); break;
				}

				btnSaveChanges.Enabled = true;
				validateCartMappings();
			}
		}

		private void dgwDeliveries_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			validateCartMappings();	
		}

		private void dgwDeliveries_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			validateCartMappings();	
		}

		/// <summary>
		/// Shared by all three grids. It commits each edit at once, so checkbox and combo changes
		/// reach CellValuePushed and validation immediately rather than when the cell loses focus.
		/// </summary>
		private void dgwDeliveries_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			DataGridView dgw = sender as DataGridView;

			(sender as DataGridView).CommitEdit(DataGridViewDataErrorContexts.Commit);
			var val = dgw.CurrentCell.Value;
		}

		void colHeurekaDepot_SelectedObjectChanged(object sender, EventArgs e)
		{

			if (sender is DataGridViewSuggestCell)
			{
				var sug = sender as DataGridViewSuggestCell;
			}
		}


		/// <summary>
		/// Loads depots on the first request and hands the same list, placeholder first, to the
		/// suggest cell.
		/// </summary>
		void colHeurekaDepot_ObjectListNeeded(object sender, SuggestListNeededEventArgs e)
		{
			if (!DepotsLoaded)
			{
				LoadHeurekaDepotsFromHeureka();
			}
			e.SuggestList = depots;
		}

		/// <summary>
		/// Supplies the Heureka state's title from the code book, or nothing if the code is not
		/// found. OrderState is supplied as a string, with 0 shown as empty, and the delivery kind
		/// as a string to match the combo values.
		/// </summary>
		private void dgwOrderStates_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			if (e.RowIndex > -1)
			{
				try
				{
					OrderStateBinding orderStateBinding = orderStateBindings[e.RowIndex];
					switch (e.ColumnIndex)
					{
						case 0: e.Value = orderStateBindings[e.RowIndex].Enabled; break;
						case 1:
							Code code = heurekaCartCodeBook.order_state.FindCode(orderStateBindings[e.RowIndex].HeurekaState);
							if (code != null)
								e.Value = code.title;
							break;
						case 2: if (orderStateBinding.OrderState == 0) e.Value = null;
							else e.Value = orderStateBinding.OrderState.ToString(); break;
						case 3: e.Value = orderStateBinding.DeliveryHeurekaType.ToString(); break;
					}
				}
				catch (Exception ex)
				{
					throw ex;
				}
			}
		}

		/// <summary>
		/// Rows whose UniqueID is not among the loaded payments get no values at all. The Heureka
		/// type is supplied only when the code book contains it, so an unknown code leaves the
		/// combo empty.
		/// </summary>
		private void dgwPayments_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			if (e.RowIndex > -1)
			{
				try
				{


					PaymentMethod payment = payments.FindByUniqueID(paymentBindings[e.RowIndex].UniqueID) as PaymentMethod;
					if (payment != null)
					{
						switch (e.ColumnIndex)
						{
							case 0: e.Value = paymentBindings[e.RowIndex].Enabled; break;
							case 1: e.Value = payment.Name; break;
							case 2: if (heurekaCartCodeBook.payment_type.FindCode(paymentBindings[e.RowIndex].HeurekaType) != null) e.Value = (string)paymentBindings[e.RowIndex].HeurekaType; break;
						}

					}

				}
				catch (Exception ex)
				{
					throw ex;
				}
			}
		}

		/// <summary>
		/// Rows whose delivery method is not loaded stay empty. Supplying column 2 also sets the
		/// read-only state of the depot cells, so it is right after loading without any edit.
		/// Column 3 supplies the numeric DepotID, which CellFormatting replaces with a dash for 0.
		/// </summary>
		private void dgwDeliveries_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			if (e.RowIndex > -1)
			{
				try
				{
					DeliveryMethod delivery = deliveries.FindByUniqueID(deliveryBindings[e.RowIndex].UniqueID) as DeliveryMethod;
					if (delivery != null)
					{
						switch (e.ColumnIndex)
						{
							case 0: e.Value = deliveryBindings[e.RowIndex].Enabled; break;
							case 1: e.Value = delivery.Name; break;
							case 2:
								if (heurekaCartCodeBook.delivery_type.FindCode(deliveryBindings[e.RowIndex].HeurekaType) != null)
									e.Value = deliveryBindings[e.RowIndex].HeurekaType;
								dgwDeliveries.Rows[e.RowIndex].Cells[3].ReadOnly = !deliveryBindings[e.RowIndex].IsPersonalHeurekaType;
								dgwDeliveries.Rows[e.RowIndex].Cells[4].ReadOnly = !deliveryBindings[e.RowIndex].IsPersonalHeurekaType;
								break;
							case 3: e.Value = deliveryBindings[e.RowIndex].DepotID;
								break;
							case 4: e.Value = deliveryBindings[e.RowIndex].DepotType.ToString();
								break;
						}
					}
				}
				catch (Exception ex)
				{
					throw ex;
				}
			}
		}

		/// <summary>
		/// A DefaultHeurekaCertificat holds a text per shop language. For it, the language combo is
		/// shown, and the text for its current selection is loaded and remembered in Tag. Other
		/// certificates hold one confirm text: the combo is hidden, and the reset button is shown
		/// only when the text is not the default one.
		/// </summary>
		private void ShowCertificat(HeurekaCertificat certificat)
		{

			txHeurekaId.Text = certificat.HeurekaID;
			txWidgetCode.Text = certificat.WidgetCode;
			if (certificat is DefaultHeurekaCertificat)
			{
				var defCert = (certificat as DefaultHeurekaCertificat);
				comboQuestionLang.Visible = true;
				var lang = comboQuestionLang.SelectedItem as Language;
				txQuestionForCustomer.Text = defCert.AllConfirmText.GetTextValue(lang.IDLanguage);
				txQuestionForCustomer.Tag = lang;
			}
			else
			{
				comboQuestionLang.Visible = false;
				txQuestionForCustomer.Text = certificat.ConfirmText;
				txQuestionForCustomer.Tag = null;

				btnResetQuestion.Visible = !certificat.IsDefaultConfirmText;
			}
			chbHeurekaAskCustomer.Checked = certificat.AskCustomer;
			chbHeurekaOrderInfo.Checked = certificat.OrderInfoEnabled;
			chbHeurekaEnabled.Checked = certificat.Enabled;
			chbWidgetEnabled.Checked = certificat.WidgetEnabled;
		}

		/// <summary>
		/// Panel enabling and key colouring also run while events are locked, so showing a profile
		/// updates them.
		/// </summary>
		private void chbHeurekaEnabled_CheckedChanged_1(object sender, EventArgs e)
		{
			if (!isEventsLocked())
			{
				var lang = getSelectedHeurekaLanguage();
				if (lang != null && lang.Profile != null)
				{
					lang.Profile.Certificat.Enabled = chbHeurekaEnabled.Checked;
				}

				DataChanged();
			}
			pnlHeurekaSettings.Enabled = chbHeurekaEnabled.Checked;
			validateCertificateKey();
		}

		/// <summary>
		/// The ID is trimmed when stored in the profile, while the box keeps the raw text.
		/// </summary>
		private void txHeurekaId_TextChanged(object sender, EventArgs e)
		{
			if (!isEventsLocked())
			{
				var lang = getSelectedHeurekaLanguage();
				if (lang != null && lang.Profile != null)
					if (lang.Profile != null)
					{
						lang.Profile.Certificat.HeurekaID = txHeurekaId.Text.Trim();
					}
				DataChanged();
			}
			validateCertificateKey();
		}

		private void validateCertificateKey()
		{
			validateCheckText(chbHeurekaEnabled, txHeurekaId);
		}

		/// <summary>
		/// Tints a required box salmon when its checkbox is on and the text is empty.
		/// Whitespace-only text counts as filled here, unlike in CheckData, which trims.
		/// </summary>
		private void validateCheckText(CheckBox check, TextBox textBox)
		{
			if (check.Checked && String.IsNullOrEmpty(textBox.Text))
				textBox.BackColor = Color.LightSalmon;
			else
				textBox.BackColor = SystemColors.Window;
		}

		private void chbHeurekaOrderInfo_CheckedChanged_1(object sender, EventArgs e)
		{
			if (!isEventsLocked())
			{
				var lang = getSelectedHeurekaLanguage();
				if (lang != null && lang.Profile != null)
					if (lang.Profile != null)
					{
						lang.Profile.Certificat.OrderInfoEnabled = chbHeurekaOrderInfo.Checked;
					}
				DataChanged();
			}
		}

		/// <summary>
		/// The question box is enabled only while consent is requested, and it is required then.
		/// </summary>
		private void chbHeurekaAskCustomer_CheckedChanged_1(object sender, EventArgs e)
		{
			if (!isEventsLocked())
			{
				var lang = getSelectedHeurekaLanguage();
				if (lang != null && lang.Profile != null)
					if (lang.Profile != null)
					{
						lang.Profile.Certificat.AskCustomer = chbHeurekaAskCustomer.Checked;
					}

				DataChanged();
			}
			txQuestionForCustomer.Enabled = chbHeurekaAskCustomer.Checked;
			validateQuestion();
		}

		/// <summary>
		/// Stores the text through showQuestionForLang for the combo's language, and shows the
		/// reset button, because the text is now user-entered.
		/// </summary>
		private void txQuestionForCustomer_TextChanged(object sender, EventArgs e)
		{
			if (!isEventsLocked())
			{
				var lang = getSelectedHeurekaLanguage();
				if (lang != null && lang.Profile != null)
				{
					showQuestionForLang(comboQuestionLang.SelectedItem as Language, txQuestionForCustomer.Text);
				}
				btnResetQuestion.Visible = true;

				DataChanged();
			}
			validateQuestion();
		}

		private void validateQuestion()
		{
			validateCheckText(chbHeurekaAskCustomer, txQuestionForCustomer);
		}

		private void validateIconText()
		{
			validateCheckText(chbWidgetEnabled, txWidgetCode);
		}

		private void chbWidgetEnabled_CheckedChanged(object sender, EventArgs e)
		{
			if (!isEventsLocked())
			{
				var lang = getSelectedHeurekaLanguage();
				if (lang != null && lang.Profile != null)
					if (lang.Profile != null)
					{
						lang.Profile.Certificat.WidgetEnabled = chbWidgetEnabled.Checked;
					}

				DataChanged();
			}
			// The widget code box is editable only while the widget is enabled, and
			// validateIconText requires it then.
			txWidgetCode.Enabled = chbWidgetEnabled.Checked;
			validateIconText();
		}

		private void txWidgetCode_TextChanged(object sender, EventArgs e)
		{
			if (!isEventsLocked())
			{
				var lang = getSelectedHeurekaLanguage();
				if (lang != null && lang.Profile != null)
					if (lang.Profile != null)
					{
						lang.Profile.Certificat.WidgetCode = txWidgetCode.Text;
					}

				DataChanged();
			}
			validateIconText();
		}

		/// <summary>
		/// Colours the key box right away, so an enabled conversion with an empty key shows at
		/// once.
		/// </summary>
		private void ShowConversion(HeurekaConversion conversion)
		{
			txConversionKey.Text = conversion.Key;
			chbConversionEnabled.Checked = conversion.Enabled;
			validateConversionKey();
		}

		private void txConversionKey_TextChanged(object sender, EventArgs e)
		{
			if (!isEventsLocked())
			{
				var lang = getSelectedHeurekaLanguage();
				if (lang != null && lang.Profile != null)
					if (lang.Profile != null)
					{
						lang.Profile.Conversion.Key = txConversionKey.Text;
					}

				DataChanged();
			}
			validateConversionKey();
		}

		private void chbConversionEnabled_CheckedChanged(object sender, EventArgs e)
		{
			if (!isEventsLocked())
			{
				var lang = getSelectedHeurekaLanguage();
				if (lang != null && lang.Profile != null)
					if (lang.Profile != null)
					{
						lang.Profile.Conversion.Enabled = chbConversionEnabled.Checked;
					}

				DataChanged();
			}
			// The key box is enabled only while conversion tracking is on.
			txConversionKey.Enabled = chbConversionEnabled.Checked;
			validateConversionKey();
		}

		private void validateConversionKey()
		{
			validateCheckText(chbConversionEnabled, txConversionKey);
		}

		private void infoPanelHeurekaCart_CloseClicked(object sender, EventArgs e)
		{
			tpCartBinding.ResumeLayout(true);
		}

		private void pHeurekaCartSetting_Resize(object sender, EventArgs e)
		{
			this.ResumeLayout(true);

			// Keeps equal left and right margins and 8 pixels below the tabs. For example, a
			// client width of 876 with Left 22 gives a width of 832.
			tpCartBinding.Width = pHeurekaCartSetting.ClientSize.Width - 2 * tpCartBinding.Left;
			tpCartBinding.Height = pHeurekaCartSetting.ClientSize.Height - tpCartBinding.Top - 8;
		}

		private void infoPanelHeurekaCart_VisibleChanged(object sender, EventArgs e)
		{
			tpCartBinding.ResumeLayout(true);
		}

		/// <summary>
		/// Only one pHeurekaProfile exists, so it is moved into whichever tab is shown before that
		/// tab's language is displayed. BringToFront makes the Fill-docked panel lay out after its
		/// siblings and take the remaining space.
		/// </summary>
		private void mainProfileTab_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (mainProfileTab.SelectedIndex == 0)
			{
				pHeurekaProfile.Parent = pHeurekaLanguage;
				showMainProfile();
			}
			else
			{
				pHeurekaProfile.Parent = pnLangProfile;
				pHeurekaProfile.BringToFront();
				showLangProfile();
			}
			updateInfoText();
		}

		private void showMainProfile()
		{
			pHeurekaProfile.Visible = true;
			ShowHeurekaLanguage(MainHeurekaLanguage);
		}

		/// <summary>
		/// With nothing selected in the combo, the controls are left as they were.
		/// </summary>
		private void showLangProfile()
		{
			HeurekaLanguage lang = cbLanguageSelect.SelectedItem as HeurekaLanguage;
			if (lang != null)
				ShowHeurekaLanguage(lang);
		}

		private void infoPanelHeurekaCertificate_VisibleChanged(object sender, EventArgs e)
		{
			// Sizes the settings panel so its right margin equals its left offset.
			int w =	pnlHeureka.ClientSize.Width - 2*pnlHeurekaSettings.Left;
			pnlHeurekaSettings.Width = w;
		}

	    private void pnTopSeparator_Paint(object sender, PaintEventArgs e)
	    {
	    }

	    private void tcHeureka_SelectedIndexChanged(object sender, EventArgs e)
	    {
	        updateInfoText();
	    }

	    /// <summary>
	    /// Each info panel gets its own prefix followed by the text for the current tcHeureka
	    /// sub-tab, plus a help topic keyed as &lt;key&gt;.HelpTopic. An unexpected index falls
	    /// back to the certificate text. For example, tab 2 uses InfoHeurekaCart and
	    /// InfoHeurekaCart.HelpTopic.
	    /// </summary>
	    private void updateInfoText()
	    {
	        string key = string.Empty;
	        string topicKey = string.Empty;
            switch (tcHeureka.SelectedIndex)
            {
                case 0: key = "InfoHeurekaCertificate"; break;
                case 1: key = "InfoHeurekaConversions"; break;
                case 2: key = "InfoHeurekaCart"; break;
                default:
                    key = "InfoHeurekaCertificate"; break;
            }
            infoPanelMainProfile.Text = getText("MainInfoText") + getText(key);
            infoPanelLanguages.Text = getText("LangInfoText") + getText(key);
            topicKey = key + ".HelpTopic";
            infoPanelMainProfile.HelpTopic = getText(topicKey);
            infoPanelLanguages.HelpTopic = getText(topicKey);

	    }

		/// <summary>
		/// Counts enabled rows in each grid and tints unmapped type or state cells salmon,
		/// resetting the others. It then shows at most one message, in this order: no enabled
		/// delivery or payment, unmapped delivery, unmapped payment, no enabled state, unmapped
		/// state. For example, two enabled deliveries and one enabled payment with an empty
		/// HeurekaType give errHeurekaCartMappings_PaymentUnassigned.
		/// </summary>
		private void validateCartMappings()
		{
			int enabledActiveDeliveries = 0;
			int enabledActivePayments = 0;
			int enabledActiveStates = 0;
			bool warnDelivery = false;
			bool warnPayment = false;
			bool warnState = false;

			if (dgwDeliveries.DataSource == null)
				return;

			for (int i = 0; i < dgwDeliveries.Rows.Count; i++)
			{
				var deliveryBinding = (dgwDeliveries.DataSource as List<DeliveryBinding>)[i];
				if (deliveryBinding != null)
				{
					if (deliveryBinding.Enabled)
					{
						enabledActiveDeliveries++;
						// A delivery type of "0" counts as unassigned, like an empty one.
						if (String.IsNullOrEmpty(deliveryBinding.HeurekaType) || deliveryBinding.HeurekaType == "0")
						{
							warnDelivery = true;
							dgwDeliveries.Rows[i].Cells[2].Style.BackColor = Color.LightSalmon;
						}
						else
						{
							dgwDeliveries.Rows[i].Cells[2].Style.BackColor = dgwDeliveries.DefaultCellStyle.BackColor;
						}
					}
					else
					{
						dgwDeliveries.Rows[i].Cells[2].Style.BackColor = dgwDeliveries.DefaultCellStyle.BackColor;
					}
				}
			}

			for (int i = 0; i < dgwPayments.Rows.Count; i++)
			{
				var paymentBinding = (dgwPayments.DataSource as List<PaymentBinding>)[i];
				if (paymentBinding != null)
				{
					if (paymentBinding.Enabled)
					{
						enabledActivePayments++;
						if (String.IsNullOrEmpty(paymentBinding.HeurekaType))
						{
							warnPayment = true;
							dgwPayments.Rows[i].Cells[2].Style.BackColor = Color.LightSalmon;
						}
						else
						{
							dgwPayments.Rows[i].Cells[2].Style.BackColor = dgwDeliveries.DefaultCellStyle.BackColor;
						}
					}
					else
					{
						dgwPayments.Rows[i].Cells[2].Style.BackColor = dgwDeliveries.DefaultCellStyle.BackColor;
					}
				}
			}

			for (int i = 0; i < dgwOrderStates.Rows.Count; i++)
			{
				var osb = (dgwOrderStates.DataSource as List<OrderStateBinding>)[i];
				bool bUpdateTypicalStateColor = false;
				if (osb.Enabled)
				{
					enabledActiveStates++;
					// OrderState 0 means no shop state was chosen; see
					// dgwOrderStates_CellValuePushed.
					if (osb.OrderState == 0)
					{
						warnState = true;
						dgwOrderStates.Rows[i].Cells[2].Style.BackColor = Color.LightSalmon;
						bUpdateTypicalStateColor = true;
					}
				}
				if (!bUpdateTypicalStateColor)
					dgwOrderStates.Rows[i].Cells[2].Style.BackColor = dgwOrderStates.DefaultCellStyle.BackColor;
			}

			string errText = string.Empty;
			if (enabledActiveDeliveries == 0 || enabledActivePayments == 0)
				errText = "DelPayMissing";
			else
			if (warnDelivery) errText = "DeliveryUnassigned";
			else if (warnPayment) errText = "PaymentUnassigned";
			else
				if (enabledActiveStates == 0) errText = "StatesMissing";
				else 
				if (warnState) errText = "StateUnassigned";

            if (!string.IsNullOrEmpty(errText))
			{
				errText = "errHeurekaCartMappings_" + errText;
				lblMappingError.Text = getText(errText);
				lblMappingError.Visible = true;
			}
			else
				lblMappingError.Visible = false;	
		}

		private void dgwPayments_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			validateCartMappings();
		}

		private void dgwOrderStates_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			validateCartMappings();
		}

		private void dgwDeliveries_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
		}

		/// <summary>
		/// Replaces the Heureka state code with its code book title; an unknown code keeps the raw
		/// value.
		/// </summary>
		private void dgwOrderStates_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex > -1)
			{
				try
				{
					OrderStateBinding orderStateBinding = orderStateBindings[e.RowIndex];
					switch (e.ColumnIndex)
					{
						case 1:
							Code code = heurekaCartCodeBook.order_state.FindCode(orderStateBindings[e.RowIndex].HeurekaState);
							if (code != null)
							{
								e.Value = code.title;
								e.FormattingApplied = true;
							}
							break;
						case 2:
							break;
					}
				}
				catch (Exception ex)
				{
					throw ex;
				}
			}
		}

		/// <summary>
		/// Rows without a depot (DepotID 0) show a dash in both depot columns instead of 0 and the
		/// depot type.
		/// </summary>
		private void dgwDeliveries_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex >= 0 && dgwDeliveries.DataSource != null && dgwDeliveries.DataSource is List<DeliveryBinding>)
			{
				var delBind = (dgwDeliveries.DataSource as List<DeliveryBinding>)[e.RowIndex];
				if (e.ColumnIndex == 3)
				{
					if (delBind != null && delBind.DepotID == 0)
					{
						e.Value = "—";
						e.FormattingApplied = true;
					}
				}
				else if (e.ColumnIndex == 4)
				{
					if (delBind != null && delBind.DepotID == 0)
					{
						e.Value = "-";
						e.FormattingApplied = true;
					}
				}
			}
		}

		private void dgwPayments_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			validateCartMappings();	
		}

		/// <summary>
		/// Blocks editing the depot cell unless the row has a Heureka type and
		/// IsPersonalHeurekaType holds for it.
		/// </summary>
		private void dgwDeliveries_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			if (e.RowIndex >= 0)
			{
				var deliveryBinding = (sender as DataGridView).DataSource as List<DeliveryBinding>;
				var deliveryBindingItem = deliveryBinding[e.RowIndex];
				DataGridViewCell curCell = (sender as DataGridView).Rows[e.RowIndex].Cells[e.ColumnIndex];
				if (curCell.OwningColumn == colHeurekaDepot)
				{
					if (deliveryBindingItem.HeurekaType == null || !deliveryBindingItem.IsPersonalHeurekaType)
						e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Shared by all three grids. Delete on the depot cell writes "0", which CellValuePushed
		/// turns into DepotID 0. Space on column 1 toggles the row's enabled checkbox. Delete on
		/// other combo cells clears them: the delivery kind gets "0", the depot type is left alone,
		/// and the rest get null.
		/// </summary>
		private void dgwDeliveries_KeyDown(object sender, KeyEventArgs e)
		{
			DataGridView dgv = sender as DataGridView;

			if (e.KeyCode == Keys.Delete)
			{
				if (dgv.CurrentCell.OwningColumn == colHeurekaDepot)
				{
					dgv.CurrentCell.Value = "0";
					e.Handled = true;
					return;
				}
			}


			if (e.KeyCode == Keys.Space)
			{
				if (dgv.CurrentCell.ColumnIndex == 1)
				{
					// Checking ValueType first keeps the cast to Boolean from running on a
					// non-bool cell.
					if (dgv.Rows[dgv.CurrentCell.RowIndex].Cells[0].ValueType == typeof(Boolean))
					{
						Boolean val = (Boolean)dgv.Rows[dgv.CurrentCell.RowIndex].Cells[0].Value;
						dgv.Rows[dgv.CurrentCell.RowIndex].Cells[0].Value = !val;
					}
				}
			}

			if (dgv.CurrentCell is DataGridViewComboBoxCell)
			{
				if (e.KeyCode == Keys.Delete)
				{
					if (dgv.CurrentCell.OwningColumn == colHeurekaDepot)
					{
						dgv.CurrentCell.Value = "0";
						e.Handled = true;
						return;
					}
					else if (dgv.CurrentCell.OwningColumn == colOrderState_Delivery)
					{
						dgv.CurrentCell.Value = "0";
						e.Handled = true;
						return;
					}
					else if (dgv.CurrentCell.OwningColumn == colHeurekaDepotType)
					{
						//NOP
					}
					else
					{
						dgv.CurrentCell.Value = null;
						e.Handled = true;
					}

				}
			}
		}

		/// <summary>
		/// For the main profile, turns off UseUserText on that language's entry. For a language
		/// profile, sets IsDefaultConfirmText. The lang argument is used only in the first case.
		/// </summary>
		private void resetQuestionForLang(Language lang)
		{
			var lng = getSelectedHeurekaLanguage();
			if (lng != null && lng.Profile != null)
			{
				if (lng.Language == null)
				{
					DefaultHeurekaCertificat cert = lng.Profile.Certificat as DefaultHeurekaCertificat;
					UserLanguageText lTxt = cert.AllConfirmText.GetUserLanguageText(lang.IDLanguage);
					lTxt.UseUserText = false;
				}
				else
				{
					lng.Profile.Certificat.IsDefaultConfirmText = true;
				}
			}
		}

		/// <summary>
		/// Returns the question text and whether it is the default: per language from the main
		/// certificate, otherwise the single confirm text. With no profile it returns null and
		/// isDefault true.
		/// </summary>
		private string getQuestionForLang(Language lang, out bool isDefault)
		{
			var lng = getSelectedHeurekaLanguage();
			isDefault = true;
			if (lng != null && lng.Profile != null)
			{
				if (lng.Language == null)
				{
					DefaultHeurekaCertificat cert = lng.Profile.Certificat as DefaultHeurekaCertificat;
					UserLanguageText lTxt = cert.AllConfirmText.GetUserLanguageText(lang.IDLanguage);
					isDefault = !lTxt.UseUserText;
					return cert.AllConfirmText.GetTextValue(lang.IDLanguage); 
				}
				else
				{
					isDefault = lng.Profile.Certificat.IsDefaultConfirmText;
					return lng.Profile.Certificat.ConfirmText;
				}
			}

			return null;
		}

		/// <summary>
		/// Writes value into the profile: per language into the main certificate, otherwise as the
		/// single confirm text.
		/// </summary>
		private void showQuestionForLang(Language lang, string value)
		{
			var lng = getSelectedHeurekaLanguage();
			if (lng != null && lng.Profile != null)
			{
				if (lng.Language == null)
				{
					DefaultHeurekaCertificat cert = lng.Profile.Certificat as DefaultHeurekaCertificat;
					cert.AllConfirmText.SetTextValue(value, lang);
				}
				else
				{
					lng.Profile.Certificat.ConfirmText = value;
				}
			}
		}

		/// <summary>
		/// Skipped before profiles are loaded, because UpdateGui fills this combo earlier.
		/// TextChanged is detached so that loading another language's text is neither stored nor
		/// flagged as an edit.
		/// </summary>
		private void comboQuestionLang_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (heurekaInfrastructure == null) return;
			Language lang = txQuestionForCustomer.Tag as Language;

			lang = comboQuestionLang.SelectedItem as Language;
			txQuestionForCustomer.Tag = lang;
			txQuestionForCustomer.TextChanged -= txQuestionForCustomer_TextChanged;
			try
			{
				bool isDefault;
				txQuestionForCustomer.Text = getQuestionForLang(lang, out isDefault);
				btnResetQuestion.Visible = !isDefault;
			}
			finally
			{
				txQuestionForCustomer.TextChanged += txQuestionForCustomer_TextChanged;
			}
		}

		/// <summary>
		/// Resets the language remembered in Tag, reloads the resulting text, and hides the button
		/// once the text is the default. DataChanged is called directly because TextChanged is
		/// detached.
		/// </summary>
		private void btnResetQuestion_Click(object sender, EventArgs e)
		{
			Language lang = txQuestionForCustomer.Tag as Language;
			resetQuestionForLang(lang);
			bool isDefault;
			string val = getQuestionForLang(lang, out isDefault);
			txQuestionForCustomer.TextChanged -= txQuestionForCustomer_TextChanged;
			try
			{
				txQuestionForCustomer.Text = val;
				btnResetQuestion.Visible = !isDefault;
				DataChanged();
			}
			finally
			{
				txQuestionForCustomer.TextChanged += txQuestionForCustomer_TextChanged;
			}

		}

		/// <summary>
		/// Puts the reset button just left of the combo when the combo is visible, or at the
		/// combo's right edge when it is hidden. With Left 661, combo width 156 and button width
		/// 24, that gives 633 or 793.
		/// </summary>
		private void comboQuestionLang_VisibleChanged(object sender, EventArgs e)
		{
			if(comboQuestionLang.Visible)
				btnResetQuestion.Left = comboQuestionLang.Left - btnResetQuestion.Width - 4;
			else
				btnResetQuestion.Left = comboQuestionLang.Left + comboQuestionLang.Width - btnResetQuestion.Width;
		}

		/// <summary>
		/// Stores the chosen method's UniqueID as the cart's default payment. There is no lock
		/// check here, which is why ShowHeurekaCart detaches this handler while applying stored
		/// values.
		/// </summary>
		private void comboPaymentForPayU_SelectedIndexChanged(object sender, EventArgs e)
		{
			var lang = getSelectedHeurekaLanguage();
			var payment = comboPaymentForPayU.SelectedItem as PaymentMethod;
			if (payment != null && lang != null && lang.Profile != null)
			{
				lang.Profile.Cart.DefaultPayment = payment.UniqueID;
				DataChanged();
			}

		}

		private void rbUseLangProfile_CheckedChanged(object sender, EventArgs e)
		{

		}

		private void dgwDeliveries_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{

		}

	}
}

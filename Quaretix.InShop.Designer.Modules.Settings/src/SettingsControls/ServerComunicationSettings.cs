/*
 * Moves server-connection settings between the controls and the config manager. These cover FTP,
 * web address and shop login, transfer options, and proxy and proxy-credential choices, stored in
 * a per-warehouse "Shop.Connection.<index>" section plus a shared exchange section. LoadSettings
 * fills the controls and then sets enableEvents, so change handlers only set dataChanged and raise
 * DataChangedEvent after the first load. SaveSettings writes every value, saves config.xml and
 * clears the flag. The six basic connection fields can also be filled from pasted, dropped or
 * dialog-entered text parsed by TextCommunicationSettings. Editing the web address starts, after a
 * 500 ms pause, an asynchronous DNS lookup and then an HTTPS probe, whose result drives the status
 * icons, warning labels and the button that turns HTTPS off.
 */
using Quaretix.InShop.Designer.Codebooks;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.Settings.Properties;
using System.Net;
using System.Text;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Framework.Main;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Exchange;
using Quaretix.Render.Common;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
	[TabID(900100)]
	public partial class ServerComunicationSettings : UserControl, ISettingsInterface, IReportsChanges
	{
		/// <summary>
		/// Set to true by the change handlers only once enableEvents is on; cleared at the end of
		/// LoadSettings and SaveSettings, and read through DataChanged.
		/// </summary>
		private bool dataChanged = false;

		#region settings sections
		/// <summary>
		/// Key names inside the config sections. The FTP address, FTP user and password, WWW
		/// address and server user and password keys also serve as the dictionary keys of
		/// TextCommunicationSettings, so renaming one affects both storage and text parsing.
		/// </summary>
		private const string FTP_SERVER_ADDRESS = "FtpAddress";
		private const string FTP_SERVER_UID = "FtpUser";
		private const string FTP_SERVER_PWD = "FtpPassword";
		private const string WWW_ADDRESS = "WWWAddress";
		private const string FTP_ENABLED = "FtpIsEnabled";
		private const string FTPS_ENABLED = "FTPSIsEnabled";
		private const string HTTPS_ENABLED = "HTTPSIsEnabled";

		private const string SERVER_UID = "ServerUser";
		private const string SERVER_PWD = "ServerPassword";
		private const string PASSIVEMODE = "PassiveMode";
		/// <summary>
		/// Unlike the connection keys, the three exchange keys live in this fixed section, which
		/// does not depend on the warehouse index.
		/// </summary>
		private const string EXCHANGE_SECTION = "Shop.Exchange.Config";
		private const string ALLOWLONGPATHNAMES = "AllowLongPathNames";
		private const string DISABLEEXPECT100CONTINUE = "DisableExpect100Continue";
		private const string OPTIMIZEFILESUPLOAD = "OptimizeFilesUpload";
		private const string PROXYMODE = "ProxyMode";
		private const string FTPPROXYENABLED = "FtpProxyEnabled";
		private const string WWWPROXYHOST = "WwwProxyHost";
		private const string FTPPROXYHOST = "FtpProxyHost";
		private const string WWWPROXYPORT = "WwwProxyPort";
		private const string FTPPROXYPORT = "FtpProxyPort";
		private const string PROXYCREDENTIALSMODE = "ProxyCredentialsMode";
		private const string PROXYUSERNAME = "ProxyUsername";
		private const string PROXYPASSWORD = "ProxyPassword";
		private const string PROXYDOMAIN = "ProxyDomain";
		#endregion

		private bool _readOnly;


		#region GUI properties
		/// <summary>
		/// Parses the port box. int.TryParse leaves r at 0 on failure, so empty or non-numeric text
		/// such as "80a" reads as 0 and is saved as "0".
		/// </summary>
		private int WwwProxyPort
		{
			get
			{
				int r = 0;

				if (int.TryParse(leWwwProxyPort.Text, out r))
				{
					return r;
				}
				return r;
			}
			set { leWwwProxyPort.Text = value.ToString(); }
		}

		private int FtpProxyPort
		{
			get
			{
				int r = 0;

				if (int.TryParse(leFtpProxyPort.Text, out r))
				{
					return r;
				}
				return r;
			}
			set { leFtpProxyPort.Text = value.ToString(); }
		}

		/// <summary>
		/// Maps the credential radio buttons to 0 (none), 1 (default) and 2 (custom). Later checks
		/// override earlier ones, and if no button is checked the result is 0.
		/// </summary>
		private int ProxyCredentialsMode
		{
			get
			{
				int proxyMode = 0;
				proxyMode = rbNoCredentials.Checked ? 0 : proxyMode;
				proxyMode = rbDefaultCredentials.Checked ? 1 : proxyMode;
				proxyMode = rbCustom.Checked ? 2 : proxyMode;
				return proxyMode;
			}
			// Values outside 0–2 fall back to the no-credentials button; for example, a stored 7
			// selects rbNoCredentials.
			set
			{
				switch (value)
				{
					case 0:
						rbNoCredentials.Checked = true;
						break;
					case 1:
						rbDefaultCredentials.Checked = true;
						break;
					case 2:
						rbCustom.Checked = true;
						break;
					default:
						rbNoCredentials.Checked = true;
						break;
				}
			}
		}

		/// <summary>
		/// Maps the proxy radio buttons to 0 (rb1IE), 1 (no proxy) and 2 (user-defined). With none
		/// checked, the getter returns 0.
		/// </summary>
		private int ProxyMode
		{
			get
			{
				int proxyMode = 0;
				proxyMode = rb1IE.Checked ? 0 : proxyMode;
				proxyMode = rb2ForbiddenProxi.Checked ? 1 : proxyMode;
				proxyMode = rb3UserDefine.Checked ? 2 : proxyMode;
				return proxyMode;
			}
			// A value outside 0–2 only checks chbProxyServer and leaves the current radio
			// selection as it is.
			set
			{
				switch (value)
				{
					case 0:
						rb1IE.Checked = true;
						break;
					case 1:
						rb2ForbiddenProxi.Checked = true;
						break;
					case 2:
						rb3UserDefine.Checked = true;
						break;
					default:
						chbProxyServer.Checked = true;
						break;
				}
			}
		}
		#endregion


		/// <summary>
		/// DataChangedEvent is raised with the edited control as sender each time a handler marks
		/// the data changed. SaveTextEvent is raised after a Ctrl+S save.
		/// </summary>
		public event DataChangedEventHandler DataChangedEvent;
		public event SaveTextEventHandler SaveTextEvent;
		public delegate void SaveTextEventHandler(object sender);

		/// <summary>
		/// Builds the layout, then replaces the designer texts with language-manager strings looked
		/// up by numeric id and applies the theme. enableEvents is still false here, so no text set
		/// during construction counts as a user edit.
		/// </summary>
		public ServerComunicationSettings()
		{
			InitializeComponent();
			DoubleBuffered = true;

			leFTPAddress.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1170);
			leFTPUID.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1171);
			leFTPPWD.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1172);
			leWWWAddress.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1173);
			btnTestConnection.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1191);
			leServerUID.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1192);
			leServerPWD.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1193);
			ThemeColorManager.ThemeForm(this);
			btnCreateNewInShop.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3538);
			tpExtendedServerComunicationSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2643);
			tpBasicServerComunicationSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1215);
			chbPassiveMode.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2644);
			chbProxyServer.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2645);
			chbLongNames.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2769);

			groupBoxProxySetting.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3485);
			rb1IE.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3486);
			rb2ForbiddenProxi.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3487);
			rb3UserDefine.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3488);
			leWwwProxyHost.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(3489);
			lblAdresa.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3490);
			leFtpProxyHost.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(3491);
			lblPort.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3492);
			groupBoxProxyLogSetting.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3493);
			rbNoCredentials.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3494);
			rbDefaultCredentials.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3495);
			rbCustom.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3496);
			leProxyUsername.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(3497);
			leProxyPassword.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(3498);
			leProxyDomain.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(3499);
			chbDisableExpect100Continue.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4342);

			InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
		}


		#region ISettingsInterface Members

		public string Description
		{
			get { return InstanceInfo.Infrastructure.LanguageManager.GetString(1165); }
		}

		public Image Image
		{
			get { return Resources.komunikace_se_serverem_nadpis; }
		}

		public string SyncType
		{
			get { return string.Empty; }
		}

		public bool DataChanged
		{
			get { return dataChanged; }
		}

		/// <summary>
		/// Setting true disables all five containers. Setting false only stores the flag and does
		/// not re-enable them.
		/// </summary>
		public bool ReadOnly
		{
			set
			{
				_readOnly = value;
				if (_readOnly)
				{
					panel1.Enabled = false;
					groupBox1.Enabled = false;
					groupBox2.Enabled = false;
					groupBoxProxyLogSetting.Enabled = false;
					groupBoxProxySetting.Enabled = false;
				}
			}
			get
			{
				return _readOnly;
			}
		}

		#region modified

		/// <summary>
		/// Writes every control value into the config manager and always returns true. Address and
		/// user-name fields are trimmed, while passwords and proxy host, user and domain texts are
		/// written as typed. FtpIsEnabled is always written as "true". Ports come from the port
		/// properties, so unparsable text is stored as "0".
		/// </summary>
		public bool SaveSettings()
		{
			// The section name depends on the warehouse index; for example, index 2 gives
			// "Shop.Connection.2". LoadSettings builds the same name, so both must stay in step.
			string confSection = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex;

			InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, FTP_SERVER_ADDRESS, leFTPAddress.Text.Trim(), true);
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, FTP_SERVER_UID, leFTPUID.Text.Trim(), true);
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, FTP_SERVER_PWD, leFTPPWD.Text, true);
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, WWW_ADDRESS, leWWWAddress.Text.Trim(), true);
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, FTP_ENABLED, @"true");
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, FTPS_ENABLED, chkFTPSEnabled.Checked.ToString());
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, HTTPS_ENABLED, chkHTTPSEnabled.Checked.ToString());
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, SERVER_UID, leServerUID.Text.Trim(), true);
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, SERVER_PWD, leServerPWD.Text, true);
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, PASSIVEMODE, chbPassiveMode.Checked.ToString(), true);
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(EXCHANGE_SECTION, ALLOWLONGPATHNAMES, chbLongNames.Checked.ToString(), true);
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(EXCHANGE_SECTION, DISABLEEXPECT100CONTINUE, chbDisableExpect100Continue.Checked.ToString(), false);
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(EXCHANGE_SECTION, OPTIMIZEFILESUPLOAD, chbOptimizeFilesUpload.Checked.ToString(), false);
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, PROXYMODE, ProxyMode.ToString(), true);
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, FTPPROXYENABLED, chbProxyServer.Checked.ToString(), true);
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, WWWPROXYHOST, leWwwProxyHost.Text, true);
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, FTPPROXYHOST, leFtpProxyHost.Text, true);
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, WWWPROXYPORT, WwwProxyPort.ToString(), true);
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, FTPPROXYPORT, FtpProxyPort.ToString(), true);
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, PROXYCREDENTIALSMODE, ProxyCredentialsMode.ToString(), true);
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, PROXYUSERNAME, leProxyUsername.Text, true);
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, PROXYPASSWORD, leProxyPassword.Text, true);
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, PROXYDOMAIN, leProxyDomain.Text, true);

			// Writes the accumulated values to Config\config.xml under the designer config path.
			InstanceInfo.Infrastructure.ConfigManager.SaveConfig(Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Config, "Config\\config.xml"));

			// When the Expect100Continue box differs from its baseline, the flag is cleared and
			// the current value becomes the new baseline before the dialog appears. The user is
			// then asked about restarting: OK restarts the application, and Cancel keeps the saved
			// value without a restart.
			if (DisableExpect100ContinueChanged)
			{
				DisableExpect100ContinueChanged = false;
				DisableExpect100ContinueOriginalValue = chbDisableExpect100Continue.Checked;
				if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1998), InstanceInfo.Infrastructure.LanguageManager.GetString(1999), 
					MessageBoxButtons.OKCancel, MessageBoxIcon.Question, InstanceInfo.Infrastructure.LanguageManager) == DialogResult.OK)
					InstanceInfo.Infrastructure.ModuleManager.RestartApplication(null);
			}

			InstanceInfo.Infrastructure.ShopInfoChanged();

			// Clearing the flag last means a failure in any earlier write leaves the control
			// marked as changed.
			dataChanged = false;
			return true;
		}
		#endregion


		/// <summary>
		/// Same conversion with false as the fallback.
		/// </summary>
		private bool asBool(object value)
		{
			return asBool(value, false);
		}

		/// <summary>
		/// Converts a config value to bool. Null gives defValue. Strings are compared
		/// case-insensitively with TRUE or 1 and FALSE or 0, and empty or other text gives
		/// defValue; for example, "yes" gives defValue. Other objects go through Convert.ToBoolean,
		/// and any exception yields defValue.
		/// </summary>
		private bool asBool(object value, bool defValue)
		{
			if (value == null)
				return defValue;
			else if (value is bool)
				return defValue;
			else if (value is string)
			{
				string text = (string)value;
				if (text == string.Empty)
					return defValue;
				else
				{
					text = text.ToUpper();
					if (text == "TRUE" || text == "1")
						return true;
					else if (text == "FALSE" || text == "0")
						return false;
					else
						return defValue;
				}
			}
			else
			{
				try
				{
					return Convert.ToBoolean(value);
				}
				catch
				{
					return defValue;
				}
			}
		}

		#region modified

		/// <summary>
		/// Reads back the section written by SaveSettings. If the section does not exist, only the
		/// six basic text fields are cleared and every other control keeps its state. Setting the
		/// controls fires their handlers. On the first load enableEvents is false, so nothing
		/// counts as an edit; on later loads the handlers do raise DataChangedEvent, but
		/// dataChanged is reset at the end.
		/// </summary>
		public bool LoadSettings()
		{
			string confSection = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex;

			int mode = 0;

			if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(confSection))
			{
				leFTPAddress.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, FTP_SERVER_ADDRESS);
				leFTPUID.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, FTP_SERVER_UID);
				leFTPPWD.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, FTP_SERVER_PWD);

				// FTPS and HTTPS default to checked when the value is absent, empty or unparsable,
				// because asBool gets true as its fallback.
				chkFTPSEnabled.Checked = asBool(InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, FTPS_ENABLED), true);
				if (chkFTPSEnabled.Checked)
					chkFTPSEnabled.Visible = true;

				leWWWAddress.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, WWW_ADDRESS);
				// Checking the HTTPS box here fires chkHTTPSEnabled_CheckedChanged, which may
				// start a DNS lookup for the address loaded just above.
				chkHTTPSEnabled.Checked = asBool(InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, HTTPS_ENABLED), true);


				leServerUID.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, SERVER_UID);
				leServerPWD.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, SERVER_PWD);
				
				// Passive mode and long names default to checked when the stored text is empty.
				// Otherwise Convert.ToBoolean is used, which throws FormatException on text other
				// than true or false in any case, and that exception leaves LoadSettings.
				chbPassiveMode.Checked = string.IsNullOrEmpty(InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, PASSIVEMODE)) ||
					Convert.ToBoolean(InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, PASSIVEMODE));
				chbLongNames.Checked = string.IsNullOrEmpty(InstanceInfo.Infrastructure.ConfigManager.ReadValue(EXCHANGE_SECTION, ALLOWLONGPATHNAMES)) ||
					Convert.ToBoolean(InstanceInfo.Infrastructure.ConfigManager.ReadValue(EXCHANGE_SECTION, ALLOWLONGPATHNAMES));
				// Expect100Continue and, further down, FtpProxyEnabled work the opposite way:
				// empty text means unchecked.
				chbDisableExpect100Continue.Checked = !string.IsNullOrEmpty(InstanceInfo.Infrastructure.ConfigManager.ReadValue(EXCHANGE_SECTION, DISABLEEXPECT100CONTINUE)) &&
					Convert.ToBoolean(InstanceInfo.Infrastructure.ConfigManager.ReadValue(EXCHANGE_SECTION, DISABLEEXPECT100CONTINUE));
				chbOptimizeFilesUpload.Checked = StaticFunctions.ConvertToBool(InstanceInfo.Infrastructure.ConfigManager.ReadValue(EXCHANGE_SECTION, OPTIMIZEFILESUPLOAD), true);
				// The baseline is taken after the box is set, and the changed flag is reset after
				// that. This order matters because the box's handler ran during the set and
				// compared against the old baseline.
				DisableExpect100ContinueOriginalValue = chbDisableExpect100Continue.Checked;
				DisableExpect100ContinueChanged = false;
				
				// Each integer falls back to 0 when unparsable. Setting ProxyMode fires
				// rbGroup1_CheckedChanged, which enables or disables the host and port boxes
				// before they are filled below.
				if (int.TryParse(InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, PROXYMODE), out mode))
					ProxyMode = mode;
				else
					ProxyMode = 0;

				// The same mode variable is reused as the parse target for each integer value.
				if (int.TryParse(InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, WWWPROXYPORT), out mode))
					WwwProxyPort = mode;
				else
					WwwProxyPort = 0;

				if (int.TryParse(InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, FTPPROXYPORT), out mode))
					FtpProxyPort = mode;
				else
					FtpProxyPort = 0;

				if (int.TryParse(InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, PROXYCREDENTIALSMODE), out mode))
					ProxyCredentialsMode = mode;
				else
					ProxyCredentialsMode = 0;

				chbProxyServer.Checked = !string.IsNullOrEmpty(InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, FTPPROXYENABLED)) &&
					Convert.ToBoolean(InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, FTPPROXYENABLED));

				leWwwProxyHost.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, WWWPROXYHOST);
				leFtpProxyHost.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, FTPPROXYHOST);

				leProxyUsername.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, PROXYUSERNAME);
				leProxyPassword.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, PROXYPASSWORD);
				leProxyDomain.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, PROXYDOMAIN);
			}
			else
			{
				leFTPAddress.Text = leFTPPWD.Text = leFTPUID.Text = leWWWAddress.Text = leServerUID.Text = leServerPWD.Text = string.Empty;
			}

			// From here on, user edits mark the data changed.
			enableEvents = true;
			dataChanged = false;
			return true;
		}
		#endregion

		private void TextBoxesLeave(object sender, EventArgs e)
		{
			TextBox textBox = (TextBox)sender;

			textBox.Text = textBox.Text.Trim();
			int pos = textBox.Text.IndexOf("://");
			if (pos > 0)
				textBox.Text = textBox.Text.Substring(pos + 3);

			if (textBox == leWWWAddress)
			{
				invokeDomainCheck();
			}
		}

		/// <summary>
		/// Stays false until the first LoadSettings, so the handlers ignore changes made while the
		/// control is being set up.
		/// </summary>
		private bool enableEvents = false;

		/// <summary>
		/// Debounce timer for the WWW box, created on first use and reused afterwards.
		/// </summary>
		Timer timer1 = null;

		/// <summary>
		/// For the WWW box, hides the domain icon and restarts the 500 ms timer on every change, so
		/// quick typing triggers only one lookup after the user pauses. Every watched box also
		/// marks the data changed once events are enabled.
		/// </summary>
		private void TextBoxTextChanged(object sender, EventArgs e)
		{
			try
			{
				if (sender == leWWWAddress)
				{
					pbDomain.Visible = false;
					if (timer1 == null)
					{
						timer1 = new Timer();
						timer1.Tick += timer1_Tick;
						timer1.Interval = 500;
					}

					timer1.Stop();
					timer1.Start();
				}

				if (enableEvents)
				{
					dataChanged = true;
					if (DataChangedEvent != null) DataChangedEvent(sender);
				}

			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		/// <summary>
		/// Disabling the timer on the first tick means each pause in typing produces a single
		/// check.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			(sender as Timer).Enabled = false;
			invokeDomainCheck();
		}

		/// <summary>
		/// Saves any pending edits first, so the test uses the values on screen, then calls
		/// TestConnectionToServer in the module identified by the GUID. On
		/// UnauthorizedAccessException, an admin user or a system that disallows elevation only
		/// gets a warning. Otherwise the user is offered an elevated restart, and this thread exits
		/// when the restart starts. The finally block re-enables the button on every path.
		/// </summary>
		private void btnTestConnection_Click(object sender, EventArgs e)
		{
			try
			{
				btnTestConnection.Enabled = false;
				if (dataChanged)
				{
					SaveSettings();
				}
				InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(
					new Guid("{7A95AC5A-FF04-47c9-87EE-EC47F435BBCF}"), 
					"TestConnectionToServer");
				System.Threading.Thread.Sleep(1000);
				btnTestConnection.Enabled = true;
			}
			catch (UnauthorizedAccessException ex)
			{
				if (OSSecurity.IsAdmin() || !OSSecurity.RightsElevationAllowed)
				{
					StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0),
					InstanceInfo.Infrastructure.LanguageManager.GetString(66) + "<BR><BR><BR>" + ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					DialogResult res = StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0),
	InstanceInfo.Infrastructure.LanguageManager.GetString(3523) + "\n\n" + ex.Source + "\n" + ex.Message, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

					if (res == DialogResult.Yes)
					{
						if (OSSecurity.RestartElevated(false, false))
						{
							Application.ExitThread();
						}
					}
				}
			}
			catch (Exception ex)
			{
				StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0),
					ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
			finally
			{
				btnTestConnection.Enabled = true;
			}
		}

		private void btnEnhancedSetting_Click(object sender, EventArgs e)
		{
			try
			{
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		private void btnEnhancedSetting_TextChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Opens the order address through the shell. If the start fails, the address is formatted
		/// into message 2665 and the exception is logged.
		/// </summary>
		private void btnCreateNewInShop_Click(object sender, EventArgs e)
		{
			Process p = new Process();
			try
			{
				p.StartInfo.FileName = "http://www.shop-vendor.example/order/Objednavka.aspx";
				p.Start();
			}
			catch (Exception ex)
			{
				StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0),
					string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2665), p.StartInfo.FileName), MessageBoxButtons.OK, MessageBoxIcon.Error);
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		/// <summary>
		/// Shared KeyDown handler for the control and most of its children. Ctrl+S saves and raises
		/// SaveTextEvent. Every key is then passed to tryTakeFromClipboard, which acts only on
		/// Ctrl+V.
		/// </summary>
		private void SeCoSettings_KeyDown(Object sender, KeyEventArgs e)
		{
			try
			{
				if (e.Control && e.KeyCode == Keys.S)
				{
					SaveSettings();
					if (SaveTextEvent != null) SaveTextEvent(sender);
				}

				tryTakeFromClipboard(e);
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		/// <summary>
		/// The host and port boxes and the whole credentials group are enabled only for a
		/// user-defined proxy, and auto-detection only for rb1IE. Switching radios fires this
		/// handler for both the unchecked and the checked button, so one switch raises
		/// DataChangedEvent twice.
		/// </summary>
		private void rbGroup1_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				leFtpProxyHost.Enabled = rb3UserDefine.Checked;
				leFtpProxyPort.Enabled = rb3UserDefine.Checked;
				leWwwProxyHost.Enabled = rb3UserDefine.Checked;
				leWwwProxyPort.Enabled = rb3UserDefine.Checked;
				groupBoxProxyLogSetting.Enabled = rb3UserDefine.Checked;
				chbProxyServer.Enabled = rb1IE.Checked;
				if (enableEvents)
				{
					dataChanged = true;
					if (DataChangedEvent != null) DataChangedEvent(sender);
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		/// <summary>
		/// The user, password and domain boxes are editable only while custom credentials are
		/// selected.
		/// </summary>
		private void rbGroup2_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				leProxyUsername.Enabled = rbCustom.Checked;
				leProxyPassword.Enabled = rbCustom.Checked;
				leProxyDomain.Enabled = rbCustom.Checked;
				if (enableEvents)
				{
					dataChanged = true;
					if (DataChangedEvent != null) DataChangedEvent(sender);
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		/// <summary>
		/// Digit filter for the port boxes. Backspace (8) passes, any character that parses as an
		/// int (a single digit) passes, and everything else is swallowed with Handled.
		/// </summary>
		private void leProxyPort_KeyPress(object sender, KeyPressEventArgs e)
		{
			try
			{
				int znak = 0;
				if (e.KeyChar == 8)
				{//backspace - nedoporcim
					return;
				}
				else if (!int.TryParse(e.KeyChar.ToString(), out znak))
				{//pokud i po konverzi vznikla chyba, tak nedovolim pokracovani provadeni
					e.Handled = true;
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		private void chbPassiveMode_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				if (enableEvents)
				{
					dataChanged = true;
					if (DataChangedEvent != null) DataChangedEvent(sender);
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		/// <summary>
		/// The changed flag is true while the Expect100Continue box differs from the baseline in
		/// OriginalValue. The checkbox handler sets it, and LoadSettings and SaveSettings reset
		/// both.
		/// </summary>
		private bool DisableExpect100ContinueChanged = false;
		private bool DisableExpect100ContinueOriginalValue = false;

		private void chbLongNames_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				if (enableEvents)
				{
					dataChanged = true;
					if (DataChangedEvent != null) DataChangedEvent(sender);
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		private void chbDisableExpect100Continue_CheckedChanged(object sender, EventArgs e)
		{
			// Computed before the enableEvents check, so it also updates during LoadSettings,
			// which resets it afterwards.
			DisableExpect100ContinueChanged = chbDisableExpect100Continue.Checked == DisableExpect100ContinueOriginalValue ? false : true;
			try
			{
				if (enableEvents)
				{
					dataChanged = true;
					if (DataChangedEvent != null) DataChangedEvent(sender);
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		private void chbProxyServer_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				if (enableEvents)
				{
					dataChanged = true;
					if (DataChangedEvent != null) DataChangedEvent(sender);
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		// Method for verification if all fields are empty
		private bool areAllEmptyFields()
		{

			// Only the six basic fields count; proxy and option fields are ignored. A false result
			// makes paste or drop ask before overwriting.
			return String.IsNullOrEmpty(leFTPAddress.Text)
					&& String.IsNullOrEmpty(leFTPUID.Text)
					&& String.IsNullOrEmpty(leFTPPWD.Text)
					&& String.IsNullOrEmpty(leWWWAddress.Text)
					&& String.IsNullOrEmpty(leServerUID.Text)
					&& String.IsNullOrEmpty(leServerPWD.Text);
		}

		/// <summary>
		/// Copies the six parsed values into the boxes. Callers check isValid first, so none of
		/// them is null or empty. The boxes' TextChanged handlers then mark the data changed.
		/// </summary>
		private void acceptTextSettings(TextCommunicationSettings textSettings)
		{
			leFTPAddress.Text = textSettings.getFtpAddress();
			leFTPUID.Text = textSettings.getFtpUID();
			leFTPPWD.Text = textSettings.getFtpPassword();
			leWWWAddress.Text = textSettings.getWWWAddress();
			leServerUID.Text = textSettings.getShopAdminUID();
			leServerPWD.Text = textSettings.getShopAdminPassword();
		}


		/// <summary>
		/// On Ctrl+V, parses the clipboard text. A valid report is applied after the overwrite
		/// check, and the key is marked handled only if it was applied. Invalid text with more than
		/// two non-empty lines is also marked handled, while one- or two-line text is left to the
		/// normal paste.
		/// </summary>
		private void tryTakeFromClipboard(KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.V)
			{
				IDataObject iData = Clipboard.GetDataObject();

				if (iData.GetDataPresent(DataFormats.StringFormat))
				{
					TextCommunicationSettings tcs = new TextCommunicationSettings((string)iData.GetData(DataFormats.StringFormat));

					if (tcs.isValid())
					{
						if (tryTakeFromTextSettings(tcs))
							e.Handled = true;
					}
					else
					{
						if (tcs.linesCount > 2)
							e.Handled = true;
					}
				}
			}
		}

		/// <summary>
		/// Returns false without changing anything when filled fields exist and the user does not
		/// answer Yes.
		/// </summary>
		private bool tryTakeFromTextSettings(TextCommunicationSettings settings)
		{
			if (!areAllEmptyFields())
			{
				if (MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(4074), InstanceInfo.Infrastructure.LanguageManager.GetString(4075),
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
					return false;
			}
			acceptTextSettings(settings);
			return true;
		}

		/// <summary>
		/// Offers Copy only for text that parses as a complete report; any other drag keeps the
		/// effect it arrived with.
		/// </summary>
		private void panel1_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.StringFormat))
			{
				string value = (string)e.Data.GetData(DataFormats.StringFormat);
				TextCommunicationSettings tcs = new TextCommunicationSettings(value);
				if (tcs.isValid())
					e.Effect = DragDropEffects.Copy;
			}
		}

		/// <summary>
		/// Parses the dropped text again, because DragEnter keeps no state.
		/// </summary>
		private void panel1_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.StringFormat))
			{
				string value = (string)e.Data.GetData(DataFormats.StringFormat);
				TextCommunicationSettings tcs = new TextCommunicationSettings(value);
				if (tcs.isValid())
				{
					tryTakeFromTextSettings(tcs);
				}
			}
		}

		/// <summary>
		/// Zobrazi se dialog pro vlozeni textu
		/// Pokud je v clipboardu text odpovidajici nastaveni komunikace se serverem, vyplni se textbox v dialogu timto textem
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			// The dialog is pre-filled only when the clipboard holds a valid report. After OK, the
			// edited text is applied without the overwrite confirmation that paste and drop use,
			// and invalid text is silently ignored.
			String ClipBoardText = String.Empty;

			IDataObject iData = Clipboard.GetDataObject();

			if (iData.GetDataPresent(DataFormats.StringFormat))
			{
				string value = (string)iData.GetData(DataFormats.StringFormat);
				TextCommunicationSettings tcsSettings = new TextCommunicationSettings(value);
				if (tcsSettings.isValid())
				{
					ClipBoardText = value;
				}
			}

			ServerConnectionReportForm dialog = new ServerConnectionReportForm();
			dialog.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
			dialog.ReportText = ClipBoardText;

			if (dialog.ShowDialog() == DialogResult.OK)
			{
				TextCommunicationSettings tcs = new TextCommunicationSettings(dialog.ReportText);
				if (tcs.isValid())
				{
					acceptTextSettings(tcs);
				}

			}
		}

		private void btnExtra_Click(object sender, EventArgs e)
		{
			chkFTPSEnabled.Visible = true;
		}


		#region TextCommunicationSettings
		internal class TextCommunicationSettings : Dictionary<string, string>
		{
			private string[] lines;

			public TextCommunicationSettings(string values)
			{
				lines = values.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
				foreach (string line in lines)
				{
					string[] pair = line.Split(new char[] { ':' });
					if (pair != null && pair.Length == 2)
					{
						string k = pair[0].Trim();
						string v = pair[1].Trim();
						string key = getKeyByName(k);
						if (!string.IsNullOrEmpty(key) && !ContainsKey(key))
							Add(key, v);
					}

				}
			}

			/// <summary>
			/// Returns null for absent keys, which isValid treats the same as an empty string.
			/// </summary>
			private string getValue(string key)
			{
				if (ContainsKey(key))
					return this[key];
				else
					return null;
			}

			/// <summary>
			/// Counts every non-empty line, recognized or not.
			/// </summary>
			public int linesCount
			{
				get
				{
					if (lines != null)
						return lines.Length;
					else
						return 0;
				}
			}

			public string getFtpAddress()
			{
				string address = getValue(FTP_SERVER_ADDRESS);
				return address;
			}

			public string getFtpUID()
			{
				return getValue(FTP_SERVER_UID);
			}

			public string getFtpPassword()
			{
				return getValue(FTP_SERVER_PWD);
			}

			public string getWWWAddress()
			{
				return getValue(WWW_ADDRESS);
			}

			public string getShopAdminUID()
			{
				return getValue(SERVER_UID);
			}

			public string getShopAdminPassword()
			{
				return getValue(SERVER_PWD);
			}


			/// <summary>
			/// Several accepted spellings of each label, matched after lower-casing. Any other
			/// label returns an empty string, which the constructor skips.
			/// </summary>
			private string getKeyByName(string name)
			{
				switch (name.ToLower())
				{
					case "adresa ftp serveru":
					case "adresa ftp servera":
						return FTP_SERVER_ADDRESS;
					case "adresa http serveru":
					case "adresa www serveru":
					case "adresa www":
					case "www adresa":
						return WWW_ADDRESS;
					case "ftp přístupové jméno":
					case "přihlašovací jméno":
					case "prihlasovacie meno":
						return FTP_SERVER_UID;
					case "ftp přístupové heslo":
					case "heslo":
						return FTP_SERVER_PWD;
					case "jméno pro datovou výměnu":
					case "přihlašovací jméno pro datovou výměnu":
					case "prihlasovacie meno pre datovu vymenu":
					case "prihlasovacie meno pre datovú výmenu":
						return SERVER_UID;
					case "heslo pro datovou výměnu":
					case "heslo pre datovu vymenu":
					case "heslo pre datovú výmenu":
						return SERVER_PWD;
					default:
						return string.Empty;
				}
			}

			/// <summary>
			/// True only when all six values are present and non-empty.
			/// </summary>
			public bool isValid()
			{
				return !string.IsNullOrEmpty(getFtpAddress())
				&& !string.IsNullOrEmpty(getFtpUID())
				&& !string.IsNullOrEmpty(getFtpPassword())
				&& !string.IsNullOrEmpty(getWWWAddress())
				&& !string.IsNullOrEmpty(getShopAdminUID())
				&& !string.IsNullOrEmpty(getShopAdminPassword());

			}
		}
		#endregion

		/// <summary>
		/// Cache shared by the domain and HTTPS checks. _dateHTTPSChecked holds the start time of
		/// the last HTTPS probe, _domainChecked the last domain whose lookup finished, and
		/// _domainExists whether that lookup resolved.
		/// </summary>
		private DateTime _dateHTTPSChecked = DateTime.MinValue;
		private String _domainChecked = String.Empty;
		private bool _domainExists = false;

		/// <summary>
		/// True only when the current address maps to the cached domain and that domain resolved.
		/// An empty address gives false.
		/// </summary>
		private bool domainExists()
		{
			string address = leWWWAddress.Text.Trim();
			if (String.IsNullOrEmpty(address))
				return false;

			string domain = ShopInfo.getDomain(address);
			if (_domainChecked == domain && _domainExists)
				return true;
			else
				return false;

		}

		/// <summary>
		/// An empty address counts as checked, so no lookup starts. Otherwise this compares the
		/// current domain with the cached one.
		/// </summary>
		private bool domainChecked()
		{
			string address = leWWWAddress.Text.Trim();
			if (String.IsNullOrEmpty(address))
				return true;

			string domain = ShopInfo.getDomain(address);
			if (_domainChecked == domain)
				return true;
			else
				return false;

		}

		/// <summary>
		/// A resolved current domain goes straight to the HTTPS status. A domain not yet looked up
		/// starts a DNS check, which calls updateHttpsStatus when it resolves. A looked-up but
		/// unresolved domain just hides the warnings.
		/// </summary>
		private void chkHTTPSEnabled_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				if (domainExists())
					updateHttpsStatus();
				else if (!domainChecked())
					invokeDomainCheck();
				else
					hideHttpsWarning();

				if (enableEvents)
				{
					dataChanged = true;
					if (DataChangedEvent != null) DataChangedEvent(sender);
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		/// <summary>
		/// Shows status only while HTTPS is checked. Without a fresh probe it starts one; otherwise
		/// it reads the certificate state again.
		/// </summary>
		private void updateHttpsStatus()
		{
			if (chkHTTPSEnabled.Checked)
			{
				if (!httpsChecked())
					invokeHttpsCheck();
				else
				{
					// Invalid or Missing gives a warning, Valid or CloudFlare the OK icon, and any
					// other state hides the indicators.
					CertificateValidityEnum certStatus = SecureCommunicationManager.IsValidCertificate(leWWWAddress.Text);
					if (certStatus == CertificateValidityEnum.Invalid || certStatus == CertificateValidityEnum.Missing)
						showHttpsWarning(certStatus);
					else if (certStatus == CertificateValidityEnum.Valid || certStatus == CertificateValidityEnum.CloudFlare)
						showHttpsOK();
					else
						hideHttpsWarning();
				}
			}
			else
			{
				hideHttpsWarning();
			}
		}

		/// <summary>
		/// Treated as not checked when the certificate state is Unknown or the last probe started
		/// over 5 minutes ago; for example, a probe started 6 minutes ago gives false.
		/// </summary>
		private bool httpsChecked()
		{
			CertificateValidityEnum certStatus = SecureCommunicationManager.IsValidCertificate(leWWWAddress.Text);

			if (certStatus == CertificateValidityEnum.Unknown || _dateHTTPSChecked.AddMinutes(5) < DateTime.Now)
				return false;
			else
				return true;
		}

		/// <summary>
		/// Does nothing after disposal or with an empty address. Otherwise it shows the progress
		/// icon and starts an asynchronous DNS lookup, passing the domain as state. If starting the
		/// lookup throws, the domain is recorded as checked and not existing, and a warning is
		/// shown.
		/// </summary>
		private void invokeDomainCheck()
		{
			if (Disposing || IsDisposed)
				return;

			string address = leWWWAddress.Text.Trim();
			if (String.IsNullOrEmpty(address))
				return;

			string domain = ShopInfo.getDomain(address);

			try
			{
				setToolTip(pbDomain, getText("pbDomain.ToolTip.CheckRunning"));
				pbDomain.BackgroundImage = Resources.progress_circle_anim;
				pbDomain.Visible = true;
				System.Net.Dns.BeginGetHostEntry(domain, new AsyncCallback(DnsCheckFinished), domain);
			}
			catch (Exception)
			{
				if (Disposing || IsDisposed)
					return;

				_domainChecked = domain;
				_domainExists = false;
				pbDomain.BackgroundImage = Resources.Warning;
				pbDomain.Visible = true;
				string sToolTip = getText("pbDomain.ToolTip.Error");
				setToolTip(pbDomain, sToolTip);
				hideHttpsWarning();

			}
		}

		/// <summary>
		/// The callback can arrive on a worker thread, so it re-enters itself on the UI thread
		/// through Invoke. On success it records the domain, shows the OK icon and continues with
		/// the HTTPS status. _domainChecked is set before EndGetHostEntry, so a lookup that ends in
		/// SocketException still counts as checked; the SocketException branch shows the warning
		/// icon and the domain error text.
		/// </summary>
		private void DnsCheckFinished(IAsyncResult asyncResult)
		{
			if (Disposing || IsDisposed)
				return;

			if (this.InvokeRequired)
				this.Invoke(new AsyncCallback(DnsCheckFinished), asyncResult);
			else
			{
				if (asyncResult.IsCompleted)
				{
					string sToolTip = string.Empty;
					string domain = asyncResult.AsyncState as string;

					try
					{
						_domainChecked = asyncResult.AsyncState as string;
						IPHostEntry dns = Dns.EndGetHostEntry(asyncResult);
						_domainExists = true;
						pbDomain.BackgroundImage = Resources._ok;
						pbDomain.Visible = true;
						sToolTip = getText("pbDomain.ToolTip.OK");
						setToolTip(pbDomain, sToolTip);
						updateHttpsStatus();
					}
					catch (System.Net.Sockets.SocketException)
					{
						pbDomain.BackgroundImage = Resources.Warning;
						pbDomain.Visible = true;
						sToolTip = getText("pbDomain.ToolTip.Failed");
						hideHttpsWarning();

						if (!string.IsNullOrEmpty(domain))
						{
							lblHttpsWarning2.Text = string.Format(getText("DomainCheckError"), domain);
							lblHttpsWarning2.Visible = true;
						}
						
						setToolTip(pbDomain, sToolTip);
					}

				}
			}
		}

		private void invokeHttpsCheck()
		{
			_dateHTTPSChecked = DateTime.Now;

			pbHTTPSWarning.BackgroundImage = Resources.progress_circle_anim;
			pbHTTPSWarning.Visible = true;
			string sToolTip = getText("pbHttpsWarning.ToolTip.CheckInProgress");
			setToolTip(pbHTTPSWarning, sToolTip);

			string address = leWWWAddress.Text.Trim();
			if (String.IsNullOrEmpty(address))
				return;

			string domain = ShopInfo.getDomain(address);
			if (String.IsNullOrEmpty(domain))
				return;

			MyClient client = new MyClient();
			client.DownloadStringCompleted += new DownloadStringCompletedEventHandler(client_DownloadStringCompleted);

			try
			{
				address = "https://" + domain + "/";
				Uri url = new Uri(address);
				client.DownloadStringAsync(url, address);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Same probe over plain HTTP; it is started only by the completion handler as a fallback.
		/// </summary>
		private void invokeHttpCheck()
		{
			_dateHTTPSChecked = DateTime.Now;

			pbHTTPSWarning.BackgroundImage = Resources.progress_circle_anim;
			pbHTTPSWarning.Visible = true;
			string sToolTip = getText("pbHttpsWarning.ToolTip.CheckInProgress");
			setToolTip(pbHTTPSWarning, sToolTip);

			string address = leWWWAddress.Text.Trim();
			if (String.IsNullOrEmpty(address))
				return;

			string domain = ShopInfo.getDomain(address);
			if (String.IsNullOrEmpty(domain))
				return;

			MyClient client = new MyClient();
			client.DownloadStringCompleted += new DownloadStringCompletedEventHandler(client_DownloadStringCompleted);

			try
			{
				address = "http://" + domain + "/";
				Uri url = new Uri(address);
				client.DownloadStringAsync(url, address);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Uses the user state to tell the probes apart. For the plain-HTTP fallback, a failed
		/// request shows the Unknown warning and a successful one the Error warning. For HTTPS,
		/// Missing or Invalid certificates warn. Unknown with an error checks the WebException
		/// status, where an inner exception's status overrides the outer one. ConnectionClosed,
		/// SendFailure or ConnectFailure retries over HTTP, and other statuses hide the indicators.
		/// All remaining outcomes show OK.
		/// </summary>
		void client_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
		{
			try
			{
				string address = e.UserState as string;
				if (String.IsNullOrEmpty(address))
					address = leWWWAddress.Text.Trim();

				bool isHttps = false;
				if (address != null)
				{
					if (address.StartsWith("https:"))
					{
						isHttps = true;
					}
				}

				if (!isHttps)
				{
					if (e.Error != null)
					{
						showHttpsWarning(CertificateValidityEnum.Unknown);
					}
					else
					{
						showHttpsWarning(CertificateValidityEnum.Error);
					}
					return;
				}

				if (!String.IsNullOrEmpty(address))
				{
					CertificateValidityEnum resSSL = SecureCommunicationManager.IsValidCertificate(address);
					if (resSSL == CertificateValidityEnum.Missing || resSSL == CertificateValidityEnum.Invalid)
						showHttpsWarning(resSSL);
					else if (resSSL == CertificateValidityEnum.Unknown && e.Error != null)
					{
						WebExceptionStatus wStatus = WebExceptionStatus.UnknownError;

						if (e.Error is WebException)
							wStatus = (e.Error as WebException).Status;

						if (e.Error.InnerException != null && e.Error.InnerException is WebException)
							wStatus = (e.Error.InnerException as WebException).Status;

						if (wStatus == WebExceptionStatus.ConnectionClosed ||
							wStatus == WebExceptionStatus.SendFailure ||
							wStatus == WebExceptionStatus.ConnectFailure)
						{
							if (isHttps)
								invokeHttpCheck();
							else
							{
								showHttpsWarning(CertificateValidityEnum.Unknown);
							}
						}
						else
							hideHttpsWarning();
					}
					else
						showHttpsOK();
				}
				else
					hideHttpsWarning();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Shows the warning state on both tabs: icons, labels and the deactivate button. The
		/// tooltip and label keys are chosen by validity, with any unlisted value using the Unknown
		/// texts, and each text gets the domain as its {0} argument.
		/// </summary>
		private void showHttpsWarning(CertificateValidityEnum validity)
		{
			pbHTTPSWarning.BackgroundImage = Resources.Warning;
			pbHTTPSWarning.Visible = true;

			pbHttpsWarning2.BackgroundImage = Resources.Warning;
			pbHttpsWarning2.Visible = true;

			string toolTip;
			string domain = leWWWAddress.Text.Trim();
			domain = ShopInfo.getDomain(domain);

			string label = string.Empty;
			if (validity == CertificateValidityEnum.Missing)
			{
				toolTip = getText("pbHttpsWarning.ToolTip.Missing");
				label = getText("lblHttpsWarning.Missing");
			}
			else if (validity == CertificateValidityEnum.Invalid)
			{
				toolTip = getText("pbHttpsWarning.ToolTip.Invalid");
				label = getText("lblHttpsWarning.Invalid");
			}
			else if (validity == CertificateValidityEnum.Error)
			{
				toolTip = getText("pbHttpsWarning.ToolTip.Error");
				label = getText("lblHttpsWarning.Error");
			}
			else
			{
				toolTip = getText("pbHttpsWarning.ToolTip.Unknown");
				label = getText("lblHttpsWarning.Unknown");
			}
			toolTip = String.Format(toolTip, domain);
			setToolTip(pbHTTPSWarning, toolTip);
			setToolTip(pbHttpsWarning2, toolTip);

			lblHttpsWarning.Text = string.Format(label, domain);
			lblHttpsWarning2.Text = string.Format(label, domain);

			lblHttpsWarning.Visible = true;
			lblHttpsWarning2.Visible = true;
			btnDeactivateHTTPS.Visible = true;
		}

		/// <summary>
		/// Prefixes the key with the runtime type name; for example, "pbDomain.ToolTip.OK" becomes
		/// "ServerComunicationSettings.pbDomain.ToolTip.OK". Without a language manager, the bare
		/// key is returned.
		/// </summary>
		private string getText(string key)
		{
			if (InstanceInfo.Infrastructure.LanguageManager != null)
				return InstanceInfo.Infrastructure.LanguageManager.GetString(this.GetType().Name + "." + key);
			else
				return key;
		}

		/// <summary>
		/// Returns false without touching anything if the control or this instance is disposed, the
		/// control has no handle yet, or no tooltip is found.
		/// </summary>
		private bool setToolTip(Control control, string text)
		{
			if (control == null || control.IsDisposed || Disposing || IsDisposed || !control.IsHandleCreated)
				return false;

			ToolTip toolTip = getParentFormToolTip(control);

			if (toolTip != null && control != null && !control.IsDisposed)
			{
				toolTip.SetToolTip(control, text);
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Walks up from the control itself, including it, and searches every Form or UserControl
		/// on the way. The nearest container that owns a non-null ToolTip wins, and null means none
		/// was found.
		/// </summary>
		private static ToolTip getParentFormToolTip(System.Windows.Forms.Control control)
		{
			for (Control p = control; p != null; p = p.Parent)
			{
				if (p is Form || p is UserControl)
				{
					ToolTip toolTip = findToolTipControl(p as ContainerControl);
					if (toolTip != null)
					{
						return toolTip;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Searches by reflection in a fixed order, and the first non-null ToolTip wins. It tries
		/// public instance properties, including inherited ones, then non-public fields declared on
		/// the exact type. Unless the type is UserControl, Form or object, it then tries non-public
		/// fields declared on the direct base type; deeper base types are not searched.
		/// </summary>
		private static ToolTip findToolTipControl(ContainerControl control)
		{
			Type t = control.GetType();

			System.Reflection.PropertyInfo[] properties = t.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
			foreach (System.Reflection.PropertyInfo prop in properties)
			{
				if (isTypeOf(prop.PropertyType, typeof(ToolTip)))
				{
					object toolTip = prop.GetValue(control, null);
					if (toolTip != null)
						return toolTip as ToolTip;
				}
			}

			System.Reflection.FieldInfo[] fields = t.GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly);
			foreach (System.Reflection.FieldInfo fi in fields)
			{
				if (isTypeOf(fi.FieldType, typeof(ToolTip)))
				{
					object toolTip = fi.GetValue(control);
					if (toolTip != null)
						return toolTip as ToolTip;
				}
			}


			//pokud je to typ, ktery ma presne tento scope a lze jej jiz ukoncit (quick exit), tak konec
			if (t == typeof(UserControl) || t == typeof(Form) || t == typeof(object))
				return null;

			//V ostatnich pripadech prohledej move
			fields = t.BaseType.GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly);
			foreach (System.Reflection.FieldInfo fi in fields)
			{
				if (isTypeOf(fi.FieldType, typeof(ToolTip)))
				{
					object toolTip = fi.GetValue(control);
					if (toolTip != null)
						return toolTip as ToolTip;
				}
			}

			return null;
		}

		/// <summary>
		/// Walks the BaseType chain of child, so a subclass of ToolTip also matches. The end of the
		/// chain, null, gives false.
		/// </summary>
		private static bool isTypeOf(Type child, Type parent)
		{
			if (child == parent)
				return true;
			else if (child == null)
				return false;
			else
				return isTypeOf(child.BaseType, parent);
		}

		private void hideHttpsWarning()
		{
			btnDeactivateHTTPS.Visible = false;
			lblHttpsWarning.Visible = false;
			pbHTTPSWarning.Visible = false;
			lblHttpsWarning2.Visible = false;
			pbHttpsWarning2.Visible = false;
		}

		/// <summary>
		/// OK state: hides the labels and button, and shows the OK icon with a domain tooltip on
		/// both tabs.
		/// </summary>
		private void showHttpsOK()
		{
			btnDeactivateHTTPS.Visible = false;
			lblHttpsWarning.Visible = false;

			pbHTTPSWarning.BackgroundImage = Resources._ok;
			pbHTTPSWarning.Visible = true;

			lblHttpsWarning2.Visible = false;

			pbHttpsWarning2.BackgroundImage = Resources._ok;
			pbHttpsWarning2.Visible = true;

			string address = leWWWAddress.Text.Trim();
			string domain = ShopInfo.getDomain(address);
			string toolTip = String.Format(getText("pbHttpsWarning.ToolTip.OK"), domain);
			setToolTip(pbHTTPSWarning, toolTip);
			setToolTip(pbHttpsWarning2, toolTip);
		}

		private void chkFTPSEnabled_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				if (enableEvents)
				{
					dataChanged = true;
					if (DataChangedEvent != null) DataChangedEvent(sender);
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		/// <summary>
		/// Unchecking fires chkHTTPSEnabled_CheckedChanged, which hides the warnings and marks the
		/// data changed.
		/// </summary>
		private void btnDeactivateHTTPS_Click(object sender, EventArgs e)
		{
			chkHTTPSEnabled.Checked = false;
		}

		private void chbOptimizeFilesUpload_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				if (enableEvents)
				{
					dataChanged = true;
					if (DataChangedEvent != null) DataChangedEvent(sender);
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		/// <summary>
		/// WebClient whose requests get a 5000 ms Timeout. HeadOnly (false by default) turns GET
		/// requests into HEAD.
		/// </summary>
		class MyClient : WebClient
		{
			public bool HeadOnly { get; set; }

			protected override WebRequest GetWebRequest(Uri address)
			{
				WebRequest req = base.GetWebRequest(address);

				req.Timeout = 5000;
				if (HeadOnly && req.Method == "GET")
				{
					req.Method = "HEAD";
				}
				return req;
			}
		}
	}
	#endregion
}

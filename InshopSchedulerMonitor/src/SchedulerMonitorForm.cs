using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.Modules.Scheduler.Service.Properties;

namespace Quaretix.InShop.Modules.Scheduler.Service
{
	/// <summary>
	/// Okno monitoru planovace v oblasti oznameni: jedna zalozka se SchedulerThreadControl pro kazdy
	/// obchod, ktery sluzba obsluhuje. Stav stahne ze sluzby pres .NET Remoting (DownloadAllPages)
	/// a dal ho dostava udalostmi FormUpdateGUI a FormTabsReset; nedostupnou sluzbu zkousi znovu
	/// po kazdem tiku casovace. Zavreni okna ho jen skryje, monitor konci polozkou Konec v nabidce ikony.
	/// </summary>
	public partial class SchedulerMonitorForm : Form
	{
		private const string SERVICE_URL = "tcp://localhost:2233/InshopSchedulerService.rem";

		private ISchedulerServiceServer _service;
		private EventWrapper _formUpdateWrapper, _tabsResetWrapper;
		private LanguageManager _languageManager;
		private bool _exiting = false;

		public SchedulerMonitorForm()
		{
			InitializeComponent();

			string exeDir = Path.GetDirectoryName(typeof(SchedulerMonitorForm).Assembly.Location);
			_languageManager = new LanguageManager();
			_languageManager.LanguageDirectory = Path.Combine(exeDir, @"..\Languages");
			_languageManager.LoadLanguages();
			_languageManager.SelectLanguage("cs-CZ");

			Text = getText("Caption", "InShop plánovač úloh");
			notifyIcon1.Text = Text;
			notifyIcon1.Icon = Icon = Resources.scheduler;
			miShow.Text = getText("Show", "Zobrazit");
			miExit.Text = getText("Exit", "Konec");

			try
			{
				// kanal pro zpetna volani sluzby (udalosti), stejny jako u klienta Designeru
				RemotingConfiguration.Configure(Path.Combine(exeDir, "SchedulerClient.config"), false);
			}
			catch (Exception)
			{
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			connect();
			tmConnect.Start();
		}

		/// <summary>
		/// Pripoji se ke sluzbe a vytvori zalozky obchodu; pri neuspechu ukaze, ze sluzba nebezi.
		/// </summary>
		private void connect()
		{
			try
			{
				ISchedulerServiceServer service = (ISchedulerServiceServer)Activator.GetObject(typeof(ISchedulerServiceServer), SERVICE_URL);
				showPages(service.DownloadAllPages());

				_formUpdateWrapper = new EventWrapper();
				_formUpdateWrapper.OnEvent += new EventHandler(service_FormUpdateGUI);
				service.FormUpdateGUI += new EventHandler<FormDataEventArgs>(_formUpdateWrapper.RaiseEvent);
				_tabsResetWrapper = new EventWrapper();
				_tabsResetWrapper.OnEvent += new EventHandler(service_FormTabsReset);
				service.FormTabsReset += new EventHandler(_tabsResetWrapper.RaiseEvent);

				_service = service;
			}
			catch (Exception exc)
			{
				_service = null;
				showStatus(getText("ServiceNotRunning", "Služba plánovače neběží.") + " (" + exc.Message + ")");
			}
		}

		private void disconnect()
		{
			ISchedulerServiceServer service = _service;
			_service = null;
			if (service == null)
				return;
			try
			{
				service.FormUpdateGUI -= new EventHandler<FormDataEventArgs>(_formUpdateWrapper.RaiseEvent);
				service.FormTabsReset -= new EventHandler(_tabsResetWrapper.RaiseEvent);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Jedna zalozka na obchod (sklad) sluzby.
		/// </summary>
		private void showPages(List<FormDataEventArgs> pages)
		{
			tabShops.TabPages.Clear();
			foreach (FormDataEventArgs page in pages)
				addPage(page);

			if (pages.Count == 0)
				showStatus(getText("NoShop", "Služba zatím neobsluhuje žádný obchod."));
			else
				lbStatus.Visible = false;
		}

		private void addPage(FormDataEventArgs page)
		{
			TabPage tabPage = new TabPage(page.Warehouse.ShopName);
			SchedulerThreadControl control = new SchedulerThreadControl(page, _languageManager, notifyIcon1);
			control.Dock = DockStyle.Fill;
			tabPage.Controls.Add(control);
			tabShops.TabPages.Add(tabPage);
			lbStatus.Visible = false;
		}

		private void showStatus(string text)
		{
			tabShops.TabPages.Clear();
			lbStatus.Text = text;
			lbStatus.Visible = true;
		}

		/// <summary>
		/// Data pro zalozku jednoho obchodu (z vlakna remotingu); neznamy obchod dostane novou zalozku.
		/// </summary>
		private void service_FormUpdateGUI(object sender, EventArgs e)
		{
			FormDataEventArgs args = e as FormDataEventArgs;
			if (args == null || args.Warehouse == null || !IsHandleCreated)
				return;
			BeginInvoke(new MethodInvoker(delegate
			{
				foreach (TabPage tabPage in tabShops.TabPages)
				{
					SchedulerThreadControl control = tabPage.Controls[0] as SchedulerThreadControl;
					if (control != null && control.UpdateGUIifIsForThis(args))
						return;
				}
				addPage(args);
			}));
		}

		/// <summary>
		/// Sluzba zmenila sadu obchodu: zalozky se nactou znovu.
		/// </summary>
		private void service_FormTabsReset(object sender, EventArgs e)
		{
			if (!IsHandleCreated)
				return;
			BeginInvoke(new MethodInvoker(delegate
			{
				try
				{
					if (_service != null)
						showPages(_service.DownloadAllPages());
				}
				catch (Exception)
				{
					disconnect();
				}
			}));
		}

		/// <summary>
		/// Bez spojeni se zkusi pripojit; se spojenim overi, ze sluzba odpovida a obsluhuje tytez obchody.
		/// </summary>
		private void tmConnect_Tick(object sender, EventArgs e)
		{
			if (_service == null)
			{
				connect();
				return;
			}
			try
			{
				List<FormDataEventArgs> pages = _service.DownloadAllPages();
				if (pages.Count != tabShops.TabPages.Count)
					showPages(pages);
			}
			catch (Exception exc)
			{
				disconnect();
				showStatus(getText("ServiceNotRunning", "Služba plánovače neběží.") + " (" + exc.Message + ")");
			}
		}

		private void SchedulerMonitorForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F6 && tabShops.SelectedTab != null)
			{
				SchedulerThreadControl control = tabShops.SelectedTab.Controls[0] as SchedulerThreadControl;
				if (control != null)
					control.ShowNextPanel();
			}
		}

		private void SchedulerMonitorForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!_exiting && e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
				return;
			}
			tmConnect.Stop();
			disconnect();
			notifyIcon1.Visible = false;
		}

		private void showWindow(object sender, EventArgs e)
		{
			Show();
			WindowState = FormWindowState.Normal;
			Activate();
		}

		private void miExit_Click(object sender, EventArgs e)
		{
			_exiting = true;
			Close();
		}

		/// <summary>
		/// Text z tabulky ScheduledTasks s predponou "SchedulerMonitor.Form."; vychozi, neni-li prelozen.
		/// </summary>
		private string getText(string key, string def)
		{
			string value = _languageManager.GetString("ScheduledTasks", "SchedulerMonitor.Form." + key);
			return string.IsNullOrEmpty(value) ? def : value;
		}
	}
}

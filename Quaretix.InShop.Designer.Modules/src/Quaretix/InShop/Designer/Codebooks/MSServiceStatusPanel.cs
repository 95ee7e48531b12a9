using System;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks {

	#region MSServiceStatusPanel

	/// <summary>
	/// Pruh se stavem placene sluzby obchodu (planovac, vernostni program, SMS, ...) pro domenu
	/// obchodu. Aktivaci sluzeb vydava server omezeni vyrobce (MSRestrictions), ktery tu neni k
	/// dispozici: kontrola (CheckServiceStatusAsync) proto konci stavem NotActivated a agendy,
	/// ktere na sluzbe zavisi, zustanou vypnute. Zmena stavu vyvola OnChangeState.
	/// </summary>
	public class MSServiceStatusPanel : UserControl {

		/// <summary>
		/// Stav sluzby.
		/// </summary>
		public enum ServiceState {
			StateUnknown,
			Checking,
			NotActivated,
			ServiceActivated,
			Run,
			InstallSuccess,
			ExchangeDataSuccess,
			Error
		}

		private readonly string domainName;
		private readonly string serviceName;
		private readonly DesignerInfrastructure infrastructure;
		private readonly WarningPanel statusPanel = new WarningPanel();
		private readonly SynchronizationContext context;
		private ServiceState state = ServiceState.StateUnknown;
		private int checkVersion;

		public MSServiceStatusPanel(string domainName, string serviceName, DesignerInfrastructure infrastructure) {
			this.domainName = domainName ?? string.Empty;
			this.serviceName = serviceName ?? string.Empty;
			this.infrastructure = infrastructure;
			context = SynchronizationContext.Current;
			LastCheck = DateTime.MinValue;
			Height = 40;

			statusPanel.Dock = DockStyle.Fill;
			statusPanel.Owner = this;
			statusPanel.OnActionButtonClick += (sender, e) => CheckServiceStatusAsync(this, EventArgs.Empty);
			Controls.Add(statusPanel);
			showState();
			CheckServiceStatusAsync(this, EventArgs.Empty);
		}

		/// <summary>
		/// Zmena stavu sluzby.
		/// </summary>
		public event EventHandler OnChangeState;

		public string DomainName {
			get { return domainName; }
		}

		public string ServiceName {
			get { return serviceName; }
		}

		/// <summary>
		/// Prihlaseni k serveru obchodu (uzivatel vymeny dat).
		/// </summary>
		public string ServerUser { get; set; }

		public string ServerPassword { get; set; }

		public ServiceState State {
			get { return state; }
		}

		/// <summary>
		/// Cas posledni dokoncene kontroly; DateTime.MinValue = jeste nebyla.
		/// </summary>
		public DateTime LastCheck { get; private set; }

		/// <summary>
		/// Spusti kontrolu stavu sluzby na pozadi; vysledek nastavi State a vyvola OnChangeState ve
		/// vlakne, ktere panel vytvorilo.
		/// </summary>
		public void CheckServiceStatusAsync(object sender, EventArgs e) {
			int version = Interlocked.Increment(ref checkVersion);
			setState(ServiceState.Checking);
			Task.Factory.StartNew(() => checkServiceStatus()).ContinueWith(task => {
				ServiceState result = task.IsFaulted ? ServiceState.Error : task.Result;
				if (context != null)
					context.Post(delegate { finishCheck(version, result); }, null);
				else
					finishCheck(version, result);
			});
		}

		/// <summary>
		/// Aktivace sluzby pro domenu obchodu. Udaje o aktivacich vydava jen server omezeni vyrobce;
		/// bez nich sluzba aktivovana neni.
		/// </summary>
		private ServiceState checkServiceStatus() {
			if (string.IsNullOrEmpty(domainName))
				return ServiceState.Error;
			return ServiceState.NotActivated;
		}

		private void finishCheck(int version, ServiceState result) {
			if (version != checkVersion || IsDisposed)
				return;
			LastCheck = DateTime.Now;
			setState(result);
		}

		private void setState(ServiceState newState) {
			if (state == newState)
				return;
			state = newState;
			showState();
			if (OnChangeState != null)
				OnChangeState(this, EventArgs.Empty);
		}

		private void showState() {
			statusPanel.ClearAll();
			switch (state) {
				case ServiceState.Run:
				case ServiceState.ServiceActivated:
				case ServiceState.InstallSuccess:
				case ServiceState.ExchangeDataSuccess:
					statusPanel.AddInfo(string.Format(text("Activated", "Služba <b>{0}</b> je pro obchod {1} aktivní."), serviceName, domainName));
					break;
				case ServiceState.NotActivated:
					statusPanel.AddStrongWarning(string.Format(text("NotActivated", "Služba <b>{0}</b> není pro obchod {1} aktivována."), serviceName, domainName),
						text("CheckAgain", "Ověřit znovu"), "check");
					break;
				case ServiceState.Error:
					statusPanel.AddError(string.Format(text("Error", "Stav služby <b>{0}</b> pro obchod {1} se nepodařilo zjistit."), serviceName, domainName),
						text("CheckAgain", "Ověřit znovu"), "check");
					break;
				default:
					statusPanel.AddInfo(string.Format(text("Checking", "Ověřuje se stav služby <b>{0}</b>…"), serviceName));
					break;
			}
		}

		private string text(string key, string defaultText) {
			string value = infrastructure != null && infrastructure.LanguageManager != null ? infrastructure.LanguageManager.GetString("MSServiceStatusPanel." + key) : null;
			return string.IsNullOrEmpty(value) ? defaultText : value;
		}
	}

	#endregion
}

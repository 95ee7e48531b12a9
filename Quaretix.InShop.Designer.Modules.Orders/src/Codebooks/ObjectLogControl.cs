/*
 * Lists when an object was created and when it was last changed, as rows of time and event text in
 * a details view. Setting ObjectLog clears the list and refills it. The optional Infrastructure
 * supplies translated event texts; without it, the built-in defaults are shown.
 */
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks
{
	/// <summary>
	/// Historie objektu v editoru: kdy byl zalozen a kdy naposledy zmenen (jeho ISObject).
	/// </summary>
	public class ObjectLogControl : UserControl
	{
		private readonly ListView lvLog = new ListView();
		private ISObjectBase objectLog;

		public ObjectLogControl()
		{
			lvLog.Dock = DockStyle.Fill;
			lvLog.View = View.Details;
			lvLog.FullRowSelect = true;
			lvLog.Columns.Add("Čas", 150);
			lvLog.Columns.Add("Událost", 300);
			Controls.Add(lvLog);
		}

		public DesignerInfrastructure Infrastructure { get; set; }

		/// <summary>
		/// Objekt, jehoz historie se zobrazi; nastaveni ji nacte.
		/// </summary>
		public ISObjectBase ObjectLog
		{
			get { return objectLog; }
			set
			{
				objectLog = value;
				lvLog.Items.Clear();
				// A null or new object has no stored times, so the list stays empty.
				if (objectLog == null || objectLog.IsNew)
					return;
				add(objectLog.ISObject.CreatedOn, text(1305, "Vytvořeno"));
				// Id 0 fails the id > 0 test in text, so this row always shows its default
				// caption.
				add(objectLog.ISObject.ChangedOn, text(0, "Změněno"));
			}
		}

		private void add(System.DateTime time, string what)
		{
			// A time equal to the database's null value adds no row.
			if (time != DBEngine.DATETIME_NULL_VALUE)
				lvLog.Items.Add(new ListViewItem(new string[] { time.ToString("g"), what }));
		}

		private string text(int id, string defaultText)
		{
			// Example: with no Infrastructure, or a lookup that returns null or empty, text(1305,
			// "Vytvořeno") gives "Vytvořeno".
			string value = id > 0 && Infrastructure != null ? Infrastructure.LanguageManager.GetString(id) : null;
			return string.IsNullOrEmpty(value) ? defaultText : value;
		}
	}
}

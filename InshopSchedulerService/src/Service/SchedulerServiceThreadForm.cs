/*
 * A Windows Forms dialog that shows one tab per warehouse, each holding a SchedulerStatusControl
 * built from that warehouse's TaskInfrastructure. Callers set the caption with
 * setAsStartedAndWaiting, whose texts come from a LanguageManager with Czech defaults, and add
 * tabs with addTab; the close button only hides the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.SchedulerTasks;

namespace Quaretix.InShop.Modules.Scheduler.Service
{
	/// <summary>
	/// Form pro zobrazení behu u zvoleneho skladu
	/// </summary>
	public class SchedulerServiceThreadForm : Form
	{
		private TabControl tabWarehouses;
		private Button button1;
		private System.ComponentModel.IContainer components = null;

		private DataGridViewTextBoxColumn makeColumn(string propName, string header)
		{
			DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
			c.DataPropertyName = propName;
			c.HeaderText = header;
			return c;
		}

		BindingList<ScheduledTaskRun> _Runs = new BindingList<ScheduledTaskRun>();
		LanguageManager _LanguageManager;

		/// <summary>
		/// Konstruktor
		/// </summary>
		public SchedulerServiceThreadForm()
		{
			InitializeComponent();
			// Turns off the cross-thread check for all controls, so scheduler threads can update
			// the tabs without marshalling to the UI thread.
			Control.CheckForIllegalCrossThreadCalls = false;
		}

		// fires when the form is closed, even if the user did not close it via the user interface
		private void SchedulerServiceThreadForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Disposes the form once it is closed, so a closed form cannot be shown again; the
			// close button only hides it instead.
			base.Dispose();
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Visible = false;
		}

		public void setStatus(string status)
		{
		}

		/// <summary>
		/// Stores the language manager before any text lookup, because getText falls back to the
		/// defaults while the manager is null.
		/// </summary>
		public void setAsStartedAndWaiting(LanguageManager languageManager, string warehouseName)
		{
			_LanguageManager = languageManager;

			Text = string.Format(
				getText("Caption", "InShop plánovač úloh běžící na {0}"),
				warehouseName);

			setStatus(getText("Status.Waiting", "Služba čeká"));
		}

		public SchedulerStatusControl addTab(TaskInfrastructure taskInfrastructure)
		{
			// Vytvoreni tabulky a databindingu
			TabPage tp = new TabPage(taskInfrastructure.Warehouse.ShopName);
			// One tab per call, titled with the shop name; the control is returned so the caller
			// can update it.
			SchedulerStatusControl ssc = new SchedulerStatusControl(taskInfrastructure);
			tp.Controls.Add(ssc);
			tp.Controls[0].Visible = true;
			tabWarehouses.TabPages.Add(tp);
			return ssc;
		}

		/// <summary>
		/// Looks up "SchedulerService.Form." plus key in the "ScheduledTasks" group; a null or
		/// empty result, or no manager, returns the given default.
		/// </summary>
		private string getText(string key, string def)
		{
			if (_LanguageManager != null)
			{
				string result = _LanguageManager.GetString("ScheduledTasks", "SchedulerService.Form." + key);
				// pokud neni nalezen, pouzij vychozi
				if (string.IsNullOrEmpty(result))
					return def;
				else
					return result;
			}
			else
				return def;
		}

		private void button1_Click(object sender, EventArgs e)
		{
			this.Visible = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.tabWarehouses = new TabControl();
			this.button1 = new Button();
			this.SuspendLayout();
			// 
			// tabWarehouses
			// 
			this.tabWarehouses.Location = new Point(2, 3);
			this.tabWarehouses.Name = "tabWarehouses";
			this.tabWarehouses.SelectedIndex = 0;
			this.tabWarehouses.Size = new Size(899, 474);
			this.tabWarehouses.TabIndex = 0;
			// 
			// button1
			// 
			this.button1.Location = new Point(806, 483);
			this.button1.Name = "button1";
			this.button1.Size = new Size(75, 23);
			this.button1.TabIndex = 1;
			this.button1.Text = "Zavři";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new EventHandler(this.button1_Click);
			// 
			// SchedulerServiceThreadForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(903, 513);
			this.ControlBox = false;
			this.Controls.Add(this.button1);
			this.Controls.Add(this.tabWarehouses);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "SchedulerServiceThreadForm";
			this.ShowInTaskbar = false;
			this.Text = "Inshop scheduler service status control";
			this.FormClosed += new FormClosedEventHandler(this.SchedulerServiceThreadForm_FormClosed);
			this.ResumeLayout(false);
		}
	}
}

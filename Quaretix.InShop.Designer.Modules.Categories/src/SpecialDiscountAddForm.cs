/*
 * Base dialog for a special discount: the user picks a discount holder in a drop-down and enters a
 * percentage. Derived dialogs pass the header and label text IDs, fill the list with FillHolders
 * and supply each holder's display text. Each combo item wraps the holder object with its display
 * text. SelectedHolder finds an item by primary key and adds the holder to the list if no item
 * matches. OK stays disabled until an item is selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Dialog specialni slevy na kategorii pro vybrany ucet nebo skupinu uctu: vyber drzitele slevy a sleva v
	/// procentech. OK jen s vybranym drzitelem. Texty a seznam drzitelu dava odvozeny dialog.
	/// </summary>
	public abstract class SpecialDiscountAddForm : Form
	{
		protected readonly AVThinPanel tpHeader = new AVThinPanel();
		protected readonly Label lblHolder = new Label();
		protected readonly ComboBox cbHolder = new ComboBox();
		protected readonly LabeledCurrencyEdit ceDiscount = new LabeledCurrencyEdit();
		protected readonly Button btnOK = new Button();
		protected readonly Button btnCancel = new Button();

		/// <summary>
		/// Both arguments are language string IDs for the header and the holder label.
		/// </summary>
		protected SpecialDiscountAddForm(int headerText, int holderText)
		{
			DesignerInfrastructure infrastructure = InstanceInfo.Infrastructure;
			Font = new Font("Tahoma", 8.25f);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(360, 170);
			Text = infrastructure.LanguageManager.GetString(1451);

			tpHeader.Dock = DockStyle.Top;
			tpHeader.Height = 25;
			tpHeader.Text = " " + infrastructure.LanguageManager.GetString(headerText);

			lblHolder.Text = infrastructure.LanguageManager.GetString(holderText);
			lblHolder.SetBounds(12, 36, 336, 15);
			cbHolder.Name = "cbHolder";
			cbHolder.DropDownStyle = ComboBoxStyle.DropDownList;
			cbHolder.SetBounds(12, 53, 336, 21);
			// The only place OK is enabled; selecting nothing (index -1) disables it again.
			cbHolder.SelectedIndexChanged += (sender, e) => btnOK.Enabled = cbHolder.SelectedItem != null;

			ceDiscount.Name = "ceDiscount";
			ceDiscount.LabelText = infrastructure.LanguageManager.GetString(1454);
			ceDiscount.LabelPosition = LabelPosition.Top;
			ceDiscount.SetBounds(12, 96, 120, 21);
			ceDiscount.Value = 0;

			btnOK.Name = "btnOK";
			btnOK.Text = infrastructure.LanguageManager.GetString(10).Replace("&", "");
			btnOK.DialogResult = DialogResult.OK;
			btnOK.SetBounds(192, 135, 75, 23);
			// Starts disabled because the combo starts with no selection.
			btnOK.Enabled = false;
			btnCancel.Name = "btnCancel";
			btnCancel.Text = infrastructure.LanguageManager.GetString(13).Replace("&", "");
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.SetBounds(273, 135, 75, 23);

			Controls.Add(lblHolder);
			Controls.Add(cbHolder);
			Controls.Add(ceDiscount);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);
			Controls.Add(tpHeader);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
		}

		/// <summary>
		/// Sleva v procentech.
		/// </summary>
		public double Discount
		{
			get { return ceDiscount.Value; }
			set { ceDiscount.Value = value; }
		}

		/// <summary>
		/// Drzitel slevy je dany (uprava slevy), vybrat jineho nelze.
		/// </summary>
		public void DisableAccountSelector()
		{
			cbHolder.Enabled = false;
		}

		/// <summary>
		/// Vybrany drzitel; nastaveny, ktery v seznamu neni, se do nej prida.
		/// </summary>
		protected BaseBusinessObject SelectedHolder
		{
			// Returns null when nothing is selected.
			get { return cbHolder.SelectedItem != null ? ((HolderItem)cbHolder.SelectedItem).Holder : null; }
			set
			{
				// Null clears the selection, which also disables OK.
				if (value == null)
				{
					cbHolder.SelectedIndex = -1;
					return;
				}
				// Holders are matched by primary key, so a different instance of the same record
				// selects the existing item.
				foreach (HolderItem item in cbHolder.Items)
					if (item.Holder.PrimaryKey == value.PrimaryKey)
					{
						cbHolder.SelectedItem = item;
						return;
					}
				// A holder not yet listed is appended and selected, e.g. an account that a derived
				// dialog removed from the list.
				cbHolder.SelectedIndex = cbHolder.Items.Add(new HolderItem(value, HolderText(value)));
			}
		}

		/// <summary>
		/// Nabidne drzitele slevy z kolekce (po jednom).
		/// </summary>
		protected void FillHolders(BasicCollection holders)
		{
			// HolderText is abstract and called for every item, so the derived type must be ready
			// to format holders when FillHolders runs.
			cbHolder.BeginUpdate();
			try
			{
				// Replaces any previous list; the current selection is lost.
				cbHolder.Items.Clear();
				for (int i = 0; i < holders.Count; i++)
					cbHolder.Items.Add(new HolderItem(holders[i], HolderText(holders[i])));
			}
			finally
			{
				cbHolder.EndUpdate();
			}
		}

		/// <summary>
		/// Text drzitele v seznamu.
		/// </summary>
		protected abstract string HolderText(BaseBusinessObject holder);

		private class HolderItem
		{
			public readonly BaseBusinessObject Holder;
			private readonly string text;

			public HolderItem(BaseBusinessObject holder, string text)
			{
				Holder = holder;
				this.text = text;
			}

			/// <summary>
			/// The combo shows this text for each item.
			/// </summary>
			public override string ToString()
			{
				return text;
			}
		}
	}
}

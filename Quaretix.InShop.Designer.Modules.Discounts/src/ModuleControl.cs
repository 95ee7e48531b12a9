/*
 * Edits the volume discount price bands and the rules for when that discount does not apply. The
 * bands are loaded once into DataCollection and shown one per grid row as minimum, maximum and
 * percent. A cell edit goes from CellBeginEdit to CellParsing (also called from CellEndEdit),
 * which updates the Discount and calls RecalculatePrices to keep the bands in order before
 * ShowDiscounts redraws the grid. The restriction checkboxes are read from and written to the
 * VOLUMEDISCOUNT/RESTRICTIONS settings subsection. Reading happens under an event lock, so filling
 * the controls does not enable Save. The Save button writes both the bands and the restrictions;
 * ReadOnly, set from an access right in the constructor, hides the editing buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GUIComponents = Quaretix.InShop.Designer.GUI.Components;
using Dialogs = Quaretix.InShop.Designer.GUI.Dialogs;

using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.BusinessLayer;

using Quaretix.InShop.Designer.Interfaces;

namespace Quaretix.InShop.Designer.Modules.Discounts
{
	[Localisation(ControlName = "DiscountsModuleControl")]
	public partial class ModuleControl : UserControl
	{
		private DiscountCollection DataCollection = null;
		/// <summary>
		/// Value for "greater than"
		/// </summary>
		private const double MAX_PRICE = 1.7976931348623157E+308;

		/// <summary>
		/// Set once in the constructor before UpdateGUI, which hides the buttons from it only at
		/// that point; the handlers and save methods check it again on each call.
		/// </summary>
		public bool ReadOnly { get; set; }

		/// <summary>
		/// Counter rather than flag, so nested lockEvents/unlockEvents pairs work; handlers return
		/// early while it is above zero.
		/// </summary>
		private int _eventsLock = 0;

		public ModuleControl()
		{
			try
			{
				InitializeComponent();

				// Must be set before UpdateGUI, which reads it to hide the editing buttons and
				// disable the restriction panel.
				ReadOnly = !InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE");
				UpdateGUI();

				// Appended after Save/Add/Delete, so it sits at the right end of the strip.
				var toolstripButton = new GUIComponents.DataExchangeStrip();
				toolStrip1.Items.Add(toolstripButton);

				GUIComponents.DataExchangeStrip.SyncStructure syncInfo = new GUIComponents.DataExchangeStrip.SyncStructure();
				syncInfo.DownloadAll = true;
				syncInfo.SyncType = "SETTINGS";
				syncInfo.UploadAll = true;
				syncInfo.UploadChanges = true;
				syncInfo.DownloadChanges = false;
				syncInfo.SyncEnabled = false;
				toolstripButton.Infrastructure = InstanceInfo.Infrastructure;
				toolstripButton.LoadStrips(syncInfo);

				// ShowDiscounts loads the collection here. CheckRestrictions(false) only tells the
				// user when the existing count is already over the licence limit, and its result
				// is ignored.
				ShowDiscounts();
				CheckRestrictions(false);
			}
			catch (Exception exc)
			{
				ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
			}

		}

		/// <summary>
		/// Reloads only the restriction controls; the band grid is not reread.
		/// </summary>
		public void LoadSettings()
		{
			ShowDiscountRestrictions();
		}

		/// <summary>
		/// Saves only the restrictions; bands are saved through the Save button.
		/// </summary>
		public void SaveSettings()
		{
			if (ReadOnly) return;
			SaveDiscountRestrictions();
		}

		private void UpdateGUI()
		{
			tpText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(Labels.EditDiscounts);
			btnSaveChanges.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(Labels.Save);
			btnAdd.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(Labels.Add);
			btnDelete.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(Labels.Delete);

			// Save waits for the first change and Delete for a grid selection.
			btnSaveChanges.Enabled = btnDelete.Enabled = false;

			// Three consecutive label values starting at LowerPrice give the headers of columns 0
			// to 2 (minimum, maximum, percent).
			for (int j = 0; j <= 2; j++)
				dgDiscounts.Columns[j].HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(Labels.LowerPrice + j);

			InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
			GUIComponents.ThemeColorManager.ThemeForm(this);

			if (ReadOnly)
			{
				btnSaveChanges.Visible = false;
				btnAdd.Visible = false;
				btnDelete.Visible = false;

				gbRegParams.Enabled = false;
			}
		}

		/// <summary>
		/// Show items in DataGrid
		/// </summary>
		public void ShowDiscounts()
		{
			// Later calls reuse the edited collection and never reload it from the business core.
			if (DataCollection == null)
				DataCollection = InstanceInfo.Infrastructure.BusinessCore.GetVolumeDiscounts();

			// Kept so the same cell can be selected again after the rows are rebuilt.
			Point Pos = dgDiscounts.CurrentCellAddress;

			// Rows are recreated only when the count differs; otherwise the cells are rewritten in
			// place and the selection survives.
			if (DataCollection.Count != dgDiscounts.RowCount)
			{
				dgDiscounts.Rows.Clear();
				dgDiscounts.RowCount = DataCollection.Count;
			}

			for (int I = 0; I <= DataCollection.Count - 1; I++)
			{
				dgDiscounts.Rows[I].Cells[0].Value = InstanceInfo.Infrastructure.DefaultCurrency.FormatPrice(DataCollection[I].MinimumPrice);
				dgDiscounts.Rows[I].Cells[1].Value = DataCollection[I].MaximumPrice == MAX_PRICE ? InstanceInfo.Infrastructure.LanguageManager.GetString(Labels.GreaterThan) : InstanceInfo.Infrastructure.DefaultCurrency.FormatPrice(DataCollection[I].MaximumPrice);
				dgDiscounts.Rows[I].Cells[2].Value = DataCollection[I].Value + "%";
				DataGridViewCellStyle dgvStyle = dgDiscounts.Rows[I].DefaultCellStyle;
				// Alternating row colours come from the theme: even rows use GridCells, odd rows
				// GridAltCells.
				dgvStyle.BackColor = (I % 2 == 0) ? GUIComponents.ThemeColorManager.GetColorElementData(GUIComponents.ColorElement.GridCells).FirstColor : GUIComponents.ThemeColorManager.GetColorElementData(GUIComponents.ColorElement.GridAltCells).FirstColor;

				// On the open-ended row the maximum cell cannot be edited, is greyed, and uses the
				// row colour when selected, so it does not look selectable.
				if (DataCollection[I].MaximumPrice == MAX_PRICE)
				{
					dgDiscounts.Rows[I].Cells[1].ReadOnly = true;
					dgDiscounts.Rows[I].Cells[1].Style.BackColor = dgDiscounts.Rows[I].Cells[1].Style.SelectionBackColor = (I % 2 == 0) ? GUIComponents.ThemeColorManager.GetColorElementData(GUIComponents.ColorElement.GridCells).FirstColor : GUIComponents.ThemeColorManager.GetColorElementData(GUIComponents.ColorElement.GridAltCells).FirstColor;

					dgDiscounts.Rows[I].Cells[1].Style.ForeColor = dgDiscounts.Rows[I].Cells[1].Style.SelectionForeColor = dgDiscounts.Rows[I].Cells[1].Style.SelectionForeColor = SystemColors.GrayText;
				}
				else
				{
					dgDiscounts.Rows[I].Cells[1].ReadOnly = false;
					dgDiscounts.Rows[I].Cells[1].Style.ForeColor = SystemColors.ControlText;
					dgDiscounts.Rows[I].Cells[1].Style.BackColor = (I % 2 == 0) ? GUIComponents.ThemeColorManager.GetColorElementData(GUIComponents.ColorElement.GridCells).FirstColor : GUIComponents.ThemeColorManager.GetColorElementData(GUIComponents.ColorElement.GridAltCells).FirstColor;
					dgDiscounts.Rows[I].Cells[1].Style.SelectionForeColor = SystemColors.HighlightText;
					dgDiscounts.Rows[I].Cells[1].Style.SelectionBackColor = SystemColors.Highlight;
				}
			}

			// Restored only if still in range; after deleting the last row Pos.Y equals RowCount
			// and the selection is not restored.
			if (Pos.X > -1 && Pos.X < dgDiscounts.ColumnCount && Pos.Y > -1 && Pos.Y < dgDiscounts.RowCount)
				dgDiscounts.CurrentCell = dgDiscounts[Pos.X, Pos.Y];
		}

		/// <summary>
		/// Makes price intervals same as min and max prices.
		/// </summary>
		private void RecalculatePrices()
		{
			// Walks the bands from top to bottom. Example: [0,100],[50,40] becomes
			// [0,100],[100,101], because the minimum is raised to the previous maximum and then
			// the maximum becomes minimum + 1. A gap such as [0,100],[150,200] is left as it is.
			// Needs at least one band, because the last element is always indexed.
			for (int I = 0; I <= DataCollection.Count - 1; I++)
			{
				if (I > 0)
					if (DataCollection[I].MinimumPrice < DataCollection[I - 1].MaximumPrice)
						DataCollection[I].MinimumPrice = DataCollection[I - 1].MaximumPrice;

				if (DataCollection[I].MinimumPrice > DataCollection[I].MaximumPrice)
					DataCollection[I].MaximumPrice = DataCollection[I].MinimumPrice + 1;
			}

			// The last band is always made open-ended, whatever its maximum was.
			DataCollection[DataCollection.Count - 1].MaximumPrice = MAX_PRICE;
		}

		/// <summary>
		/// Maps both '.' and ',' to the current culture's number decimal separator, collapses a
		/// doubled separator and drops every other character, including the minus sign. Example
		/// with a comma culture: "12.5 %" gives "12,5", and "-5" gives "5".
		/// </summary>
		private string RemoveAlphabetFromString(string value)
		{
			// Only one doubled separator is collapsed per pair, so "1..5" gives "1,5" in a comma
			// culture. Text that keeps two separators fails TryParse, and the edit is ignored.
			string curSplit = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			value = value.Trim().Replace(".", curSplit).Replace(",", curSplit).Replace(curSplit + curSplit, curSplit);
			string AllowedCharacters = string.Concat("0123456789", curSplit);
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int I = 0; I <= value.Length - 1; I++)
				if ((AllowedCharacters.IndexOf(value[I]) >= 0))
					sb.Append(value[I]);

			return sb.ToString();
		}

		private bool eventsDisabled()
		{
			return _eventsLock > 0;
		}

		private void lockEvents()
		{
			_eventsLock++;
		}

		private void unlockEvents()
		{
			// Never goes below zero, so an extra unlock cannot leave events blocked.
			if (_eventsLock > 0) _eventsLock--;
		}

		/// <summary>
		/// Data changed from gui
		/// </summary>
		private void DataChanged()
		{
			// Only marks the data as unsaved by enabling Save; nothing is written here.
			btnSaveChanges.Enabled = !ReadOnly;
		}

		/// <summary>
		/// Closes the current last band and adds an open-ended band after it at 0 %. Example: a
		/// last band [500, MAX] becomes [500, 501], and the new band is [501, MAX]. With no bands,
		/// the new one starts at 0.
		/// </summary>
		private void AddItem()
		{
			try
			{
				if (ReadOnly) return;

				double MinPrice = 0;

				if (DataCollection.Count > 0)
				{
					DataCollection[DataCollection.Count - 1].MaximumPrice = DataCollection[DataCollection.Count - 1].MinimumPrice + 1;
					MinPrice = DataCollection[DataCollection.Count - 1].MaximumPrice;
				}

				// The new discount lives only in the collection until the Save button calls
				// SaveCollection.
				Discount discount = InstanceInfo.Infrastructure.BusinessCore.CreateVolumeDiscount();

				discount.MinimumPrice = MinPrice;
				discount.MaximumPrice = MAX_PRICE;
				discount.Value = 0;
				DataCollection.Add(discount);
				DataChanged();
				ShowDiscounts();
			}
			catch (Exception exc)
			{
				ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
			}
		}

		/// <summary>
		/// Provede kontrolu omezeni pro funkci na zaklade licence
		/// </summary>
		/// <param name="addMode">Pokud true, pak se jedna operaci pridani. Pokud false, pak se jedna o editaci</param>
		/// <returns></returns>
		private bool CheckRestrictions(bool addMode)
		{
			// Stays true in demo mode, when no restrictions are loaded, or when no
			// "volumediscount_count" key exists. Only the first matching key is checked. Example:
			// limit 5 with 5 bands gives true for an edit, but false and a dialog for an add (6 >
			// 5).
			bool result = true;
			try
			{
				MSRestrictions.Instance.TryLoadData();
				if (MSRestrictions.Instance.IsDemo)
				{
					return true;
				}
				if (MSRestrictions.Instance.Loaded && MSRestrictions.Instance.RestrictionProxyList != null)
				{
					foreach (MSRestrictionProxy ss in MSRestrictions.Instance.RestrictionProxyList)
					{

						if (ss.Key == "volumediscount_count")
						{
							// Provest restriction check...
							int maxallowedcount = (int)ss.Value;
							int newcount = addMode ? DataCollection.Count + 1 : DataCollection.Count;

							if (newcount > maxallowedcount)
							{
								result = false;
								// The message shows the current count, not the count that would
								// result from adding.
								Dialogs.StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(Languages.Labels.Sales),
																string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(Labels.MaxAllowedInLicence),
																			  InstanceInfo.Infrastructure.LanguageManager.GetString(Labels.VolumeDiscountFunction),
																			  DataCollection.Count, maxallowedcount,
																			  MSRestrictions.Instance.Licence, ss.Licence),
																System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
							}
							else
								result = true;
							break;
						}
					}
				}
			}
			catch (Exception exc)
			{
				// After an exception, result keeps its last value: true unless the limit had
				// already been found exceeded.
				ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
			}
			return result;
		}

		/// <summary>
		/// Loads controls with settings from DB.
		/// </summary>
		private void ShowDiscountRestrictions()
		{
			// Stops the CheckedChanged/ValueChanged/ItemCheck handlers from flagging the changes
			// made while loading; the finally block always releases the lock.
			lockEvents();

			try
			{
				Quaretix.InShop.BusinessLayer.GlobalSettSection settSection = InstanceInfo.Infrastructure.BusinessCore.GetGlobalSettSection("VOLUMEDISCOUNT");
				// A missing section is created and saved at once, so SaveDiscountRestrictions,
				// which does not check for null, can load it later.
				if (settSection == null)
				{
					settSection = new Quaretix.InShop.BusinessLayer.GlobalSettSection(InstanceInfo.Infrastructure.BusinessCore);
					settSection.PrepareForUpdate();
					settSection.SectionCode = "VOLUMEDISCOUNT";
					settSection.Save();
				}
				Quaretix.InShop.BusinessLayer.GlobalSettSubSection restrictionsSubSection = settSection.FindSubSection("RESTRICTIONS");
				if (restrictionsSubSection != null)
				{
					chkIsDealer.Checked = asBool(restrictionsSubSection.GetSettValue("ISDEALER"));
					chkWithPersonalDiscount.Checked = asBool(restrictionsSubSection.GetSettValue("WITHPERSONALDISCOUNT"));

					// INGROUP holds account group UniqueIDs joined with ';', the format written by
					// SaveDiscountRestrictions. An empty value means "not restricted by group".
					string sInGroup = Convert.ToString(restrictionsSubSection.GetSettValue("INGROUP"));
					if (sInGroup == null) sInGroup = string.Empty;

					chkInGroup.Checked = !string.IsNullOrEmpty(sInGroup);

					if (!string.IsNullOrEmpty(sInGroup))
						lblGroupNames.Text = String.Join(", ", getAccountGroupNames(sInGroup.Split(';')));
					else
						lblGroupNames.Text = "—";
					// An empty string splits to a single "" entry, which matches no group, so
					// every item ends up unchecked.
					fillAccountGroupsInList(sInGroup.Split(';'));

					chkActionInCart.Checked = asBool(restrictionsSubSection.GetSettValue("ACTIONINCART"));
					chkPersonalPriceInCart.Checked = asBool(restrictionsSubSection.GetSettValue("PERSONALPRICEINCART"));
					chkAmountPriceInCart.Checked = asBool(restrictionsSubSection.GetSettValue("AMOUNTPRICEINCART"));
					chkAnyDiscountInCart.Checked = asBool(restrictionsSubSection.GetSettValue("ANYDISCOUNTINCART"));

					// Saved as double.MinValue when off. Any value up to 0 leaves the checkbox
					// clear and the numeric control at its designer value of 5.
					double dDiscount = asDouble(restrictionsSubSection.GetSettValue("MAXDISCOUNTINCART"), 0d);
					this.chkMaxDiscountInCart.Checked = dDiscount > 0d;
					if (dDiscount > 0d)
						this.numMaxDiscount.Value = Convert.ToDecimal(dDiscount);
					chkActionSignInCart.Checked = asBool(restrictionsSubSection.GetSettValue("ACTIONSIGNINCART"));
				}
				else
					fillAccountGroupsInList(null);
			}
			finally
			{
				unlockEvents();
			}
		}

		/// <summary>
		/// Items are AccountGroup objects, shown by name through the Format handler. Groups of Type
		/// 3 are left out, so they can never be selected or saved.
		/// </summary>
		private void fillAccountGroupsInList(string[] selected)
		{
			this.chklAccountGroups.BeginUpdate();
			this.chklAccountGroups.Items.Clear();

			var agc = InstanceInfo.Infrastructure.BusinessCore.GetAccountGroups();
			for (int i = 0; i < agc.Count; i++)
			{
				var ag = agc[i];
				if (ag.Type == 3) continue;

				int addedIndex = this.chklAccountGroups.Items.Add(ag);
				if (selected != null && (Array.IndexOf(selected, ag.UniqueID) != -1))
				{
					// SetItemChecked raises ItemCheck; during loading the event lock makes that
					// handler return.
					this.chklAccountGroups.SetItemChecked(addedIndex, true);
				}
				else
					this.chklAccountGroups.SetItemChecked(addedIndex, false);
			}
			this.chklAccountGroups.EndUpdate();
		}

		/// <summary>
		/// Save DiscountRestrictions to DB
		/// </summary>
		private void SaveDiscountRestrictions()
		{
			if (ReadOnly) return;

			GlobalSettSection settSection = InstanceInfo.Infrastructure.BusinessCore.GetGlobalSettSection("VOLUMEDISCOUNT");
			// Marks the section for update before any subsection value changes; one Save on the
			// section at the end writes everything.
			settSection.PrepareForUpdate();
			GlobalSettSubSection restrictionsSubSection = settSection.FindSubSection("RESTRICTIONS");
			if (restrictionsSubSection == null)
			{
				restrictionsSubSection = settSection.AddNewSubSection();
				restrictionsSubSection.PrepareForUpdate();
				restrictionsSubSection.SubSectionCode = "RESTRICTIONS";
			}

			restrictionsSubSection.SettGlobalValue("ISDEALER", chkIsDealer.Checked, true);
			restrictionsSubSection.SettGlobalValue("WITHPERSONALDISCOUNT", chkWithPersonalDiscount.Checked, true);

			// When the checkbox is clear, INGROUP is saved empty even if groups are ticked in the
			// list.
			string sInGroup = string.Empty;
			if (chkInGroup.Checked)
				sInGroup = string.Join(";", acceptAccountGroupUIDS());
			restrictionsSubSection.SettGlobalValue("INGROUP", sInGroup, true);

			restrictionsSubSection.SettGlobalValue("ACTIONINCART", chkActionInCart.Checked, true);
			restrictionsSubSection.SettGlobalValue("ACTIONSIGNINCART", chkActionSignInCart.Checked, true);
			restrictionsSubSection.SettGlobalValue("PERSONALPRICEINCART", chkPersonalPriceInCart.Checked, true);
			restrictionsSubSection.SettGlobalValue("AMOUNTPRICEINCART", chkAmountPriceInCart.Checked, true);
			restrictionsSubSection.SettGlobalValue("ANYDISCOUNTINCART", chkAnyDiscountInCart.Checked, true);

			// double.MinValue marks "off", and loading treats it so because it is not > 0.
			double dDiscount = double.MinValue;
			if (chkMaxDiscountInCart.Checked)
				dDiscount = (double)this.numMaxDiscount.Value;
			restrictionsSubSection.SettGlobalValue("MAXDISCOUNTINCART", dDiscount);

			settSection.Save();
		}

		private List<string> getAccountGroupNames(string[] groups)
		{
			var lst = new List<string>();
			// IDs with no matching group are skipped, so the label shows only groups that still
			// exist.
			foreach (string g in groups)
			{
				var ag = InstanceInfo.Infrastructure.BusinessCore.GetAccountGroup(g);
				if (ag != null)
					lst.Add(ag.Name);
			}
			return lst;
		}

		private List<string> acceptAccountGroupUIDS()
		{
			var lst = new List<string>();
			// Returns the checked groups' UniqueIDs in list order.
			for (int i = 0; i < this.chklAccountGroups.CheckedItems.Count; i++)
			{
				var item = (this.chklAccountGroups.CheckedItems[i] as AccountGroup);
				lst.Add(item.UniqueID);
			}
			return lst;
		}

		private bool asBool(object value)
		{
			return asBool(value, false);
		}

		/// <summary>
		/// "1"/"0" and "true"/"false" in any case are handled directly. Other values go to
		/// Convert.ToBoolean, and any failure, such as "yes", gives defValue.
		/// </summary>
		private bool asBool(object value, bool defValue)
		{
			if (value == null)
				return defValue;
			try
			{
				if (value is string str)
				{
					if (str == "1" || str.ToUpper() == "TRUE") return true;
					if (str == "0" || str.ToUpper() == "FALSE") return false;
				}
				return Convert.ToBoolean(value);
			}
			catch
			{
				return defValue;
			}
		}

		private double asDouble(object value)
		{
			return asDouble(value, double.MinValue);
		}

		private double asDouble(object value, double defValue)
		{
			if (value == null)
				return defValue;
			else if (value is double)
				return (double)value;
			if (value is string str)
			{
				if (double.TryParse(str, out var dbl))
					return dbl;
			}
			try
			{
				return Convert.ToDouble(value);
			}
			catch
			{
				return defValue;
			}
		}

		private void dgDiscounts_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			try
			{
				if (ReadOnly)
				{
					e.Cancel = true;
					return;
				}
				// Add and Delete stay disabled until CellEndEdit, so the collection cannot change
				// under an open edit.
				btnDelete.Enabled = btnAdd.Enabled = false;
				e.Cancel = false;
				dgDiscounts.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.ForeColor = SystemColors.InfoText;
				dgDiscounts.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = SystemColors.Info;

				// The formatted display text is replaced by the raw number, so the user edits a
				// plain value rather than a currency string or "x%".
				switch (e.ColumnIndex)
				{
					case 1:
						dgDiscounts.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = DataCollection[e.RowIndex].MaximumPrice.ToString();
						break;
					case 2:
						dgDiscounts.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = DataCollection[e.RowIndex].Value.ToString();
						break;
					default:
						dgDiscounts.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = DataCollection[e.RowIndex].MinimumPrice.ToString();
						break;
				}
			}
			catch (Exception exc)
			{
				ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
			}
		}



		private void dgDiscounts_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				// Undoes the edit colouring from CellBeginEdit and restores the alternating row
				// colour.
				dgDiscounts.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.ForeColor = SystemColors.ControlText;
				dgDiscounts.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = (e.RowIndex % 2 == 0) ? GUIComponents.ThemeColorManager.GetColorElementData(GUIComponents.ColorElement.GridCells).FirstColor : GUIComponents.ThemeColorManager.GetColorElementData(GUIComponents.ColorElement.GridAltCells).FirstColor;
				// Mono's grid raises no CellParsing: the typed value, now in the cell, is taken here (taking it twice
				// stores the same value)
				DataGridViewCell cell = dgDiscounts.Rows[e.RowIndex].Cells[e.ColumnIndex];
				dgDiscounts_CellParsing(sender, new DataGridViewCellParsingEventArgs(e.RowIndex, e.ColumnIndex, cell.Value, cell.ValueType, cell.InheritedStyle));
				// Rebuilds every row, so values corrected by RecalculatePrices or rejected input
				// show their stored form again.
				ShowDiscounts();

				btnDelete.Enabled = btnAdd.Enabled = true;
			}
			catch (Exception exc)
			{
				ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
			}
		}



		private void dgDiscounts_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
		{
			try
			{
				if (e != null)
				{
					// Empty input keeps this 0. Clearing the percent gives 0 %, and clearing a
					// minimum gives 0, which RecalculatePrices then raises to the previous band's
					// maximum.
					double value = 0;

					// When leaving the last field, the value is not a valid number (but it is an empty string).
					bool isLeavingField = (e.Value.ToString().Trim() == string.Empty);
					// Text that does not parse leaves the Discount unchanged; the redraw in
					// CellEndEdit shows the old value again. The minus sign is stripped first, so
					// "-5" is stored as 5.
					if (isLeavingField || double.TryParse(RemoveAlphabetFromString(e.Value.ToString()), out value))
					{
						Discount disc = DataCollection[e.RowIndex];
						// Marks the Discount for update before its fields change, so
						// SaveCollection can write it later.
						disc.PrepareForUpdate();
						switch (e.ColumnIndex)
						{
							case 1:
								disc.MaximumPrice = value;
								btnSaveChanges.Enabled = !ReadOnly;
								RecalculatePrices();
								break;
							case 2:
								// Clamped to 0 to 100; for example, "150" is stored as 100.
								disc.Value = Math.Max(0, Math.Min(value, 100.0));
								btnSaveChanges.Enabled = !ReadOnly;
								break;
							default:
								disc.MinimumPrice = value;
								btnSaveChanges.Enabled = !ReadOnly;
								RecalculatePrices();
								break;
						}
					}
				}
			}
			catch (Exception exc)
			{
				ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
			}
		}

		private void btnSaveChanges_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				try
				{
					// Bands are saved first, then the restrictions. If either throws, the
					// exception is logged and Save stays enabled.
					DataCollection.SaveCollection(false);
					SaveDiscountRestrictions();
					btnSaveChanges.Enabled = false;
				}
				catch (Exception exc)
				{
					ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
				}
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		private void dgDiscounts_SelectionChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Any selected cell enables Delete; the row removed is the row of the first
				// selected cell.
				btnDelete.Enabled = dgDiscounts.RowCount > 0 && dgDiscounts.SelectedCells.Count > 0;
			}
			catch (Exception exc)
			{
				ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
			}
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			try
			{
				if (ReadOnly) return;

				if (dgDiscounts.SelectedCells.Count > 0)
				{
					DataCollection.Remove(dgDiscounts.SelectedCells[0].RowIndex);
					// RecalculatePrices indexes the last band, so it is skipped once the list is
					// empty. Otherwise it makes the new last band open-ended and raises any
					// minimum that is now below the previous maximum.
					if (DataCollection.Count > 0)
						RecalculatePrices();

					btnSaveChanges.Enabled = true;
					ShowDiscounts();
				}
			}
			catch (Exception exc)
			{
				ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
			}
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			try
			{
				if (ReadOnly) return;
				// The licence limit is checked against count + 1 before the band is added.
				if (CheckRestrictions(true))
				{
					AddItem();
				}
			}
			catch (Exception exc)
			{
				ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
			}
		}



		private void chklAccountGroups_Format(object sender, ListControlConvertEventArgs e)
		{
			// Shows the group's name instead of the object's default text.
			var agr = (e.ListItem as AccountGroup);
			if (agr != null)
				e.Value = agr.Name;
		}

		private void button1_Click(object sender, EventArgs e)
		{
			// Opens the checked list in a popup placed at the group names label.
			var popup = new GUIComponents.PKPopup(this.chklAccountGroups);
			popup.Show(lblGroupNames);
		}

		/// <summary>
		/// Shared by every restriction checkbox and the max-discount number box; any change outside
		/// loading enables Save.
		/// </summary>
		private void chkIsDealer_CheckedChanged(object sender, EventArgs e)
		{
			if (eventsDisabled()) return;
			DataChanged();
		}

		private void chklAccountGroups_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void chklAccountGroups_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (eventsDisabled()) return;
			// Must be called ASYNCHRONNOUSLY since the CheckedItem property returns the item value BEFORE the editing is applied.
			this.BeginInvoke(new Action<ItemCheckEventArgs>(chklAccountGroups_ItemChecked), e);
		}

		/// <summary>
		/// Rebuilds the label from all checked items, in list order. With none checked the label
		/// becomes empty, not "—" as it is after loading.
		/// </summary>
		private void chklAccountGroups_ItemChecked(ItemCheckEventArgs e)
		{
			List<string> sNotForAccGroups = new List<string>();
			for (int i = 0; i < this.chklAccountGroups.CheckedItems.Count; i++)
			{
				var ag = (this.chklAccountGroups.CheckedItems[i] as AccountGroup);
				sNotForAccGroups.Add(ag.Name);
			}
			lblGroupNames.Text = string.Join(", ", sNotForAccGroups);
			DataChanged();
		}
	}
}

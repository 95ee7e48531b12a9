/*
 * A user control for editing one contact's name, titles, postal address, country and phone and
 * email details. The constructor replaces label captions with localized strings and fills the
 * country combo box. Every text box shares one Leave handler, which trims the text, and one
 * TextChanged handler; both re-raise as this control's own events, and a country change raises
 * both. The country combo box is owner-drawn as a bold code followed by the name. The button next
 * to it opens a countries codebook, reloads the list and selects the country picked there.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using System.Drawing.Drawing2D;

namespace Quaretix.InShop.Designer.Modules
{
   
	public partial class AddressEdit: UserControl
	{
        #region General

        /// <summary>
        /// Raised with this control as sender and a new EventArgs, so subscribers cannot tell which
        /// field changed.
        /// </summary>
        public event EventHandler OnTextBoxLeave;
        public event EventHandler OnTextBoxTextChanged;

		/// <summary>
		/// Labels keep their designer captions unless the language manager is available; the
		/// country list is loaded only when the infrastructure exists.
		/// </summary>
		public AddressEdit()
		{
            InitializeComponent();
            if (InstanceInfo.Infrastructure != null)
            {
                if (InstanceInfo.Infrastructure.LanguageManager != null)
                {
                    // Each caption is looked up by a numeric string id in the language manager.
                    lblStreet.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(121);
                    lblStreetNum.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(122);
                    lblStreetNum2.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(123);
                    lblCity.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(124);
                    lblZipCode.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(125);
                    lblState.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(126);
                    lblCountry.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(127);
                    lblEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(144);
                    lblPhone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(145);
                    lblCellphone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(146);
                    lblFax.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(147);
                    lblFirstname.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(102);
                    lblSurname.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(104);
                    lblPreAcademicTitle.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(155);
                    lblPostAcademicTitle.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(156);
                }
                LoadCountries();
            }
		}

		/// <summary>
		/// These properties return the controls themselves, so callers read and write Text directly
		/// and can attach their own handlers.
		/// </summary>
		public TextBox Street
		{
			get { return tbStreet; }
		}

		public TextBox StreetNumber
		{
			get { return tbStreetNum; }
		}

		public TextBox StreetNumber2
		{
			get { return tbStreetNum2; }
		}

		public TextBox City
		{
			get { return tbCity; }
		}

		public TextBox ZipCode
		{
			get { return tbZipCode; }
		}

		public TextBox State
		{
			get { return tbState; }
		}

        public TextBox PreAcademicTitle
        {
            get { return tbPreAcademicTitle; }
        }

        public TextBox PostAcademicTitle
        {
            get { return tbPostAcademicTitle; }
        }

        public TextBox Firstname
        {
            get { return tbFirstname; }
        }

        public TextBox Surname
        {
            get { return tbSurname; }
        }

        public TextBox Phone
        {
            get { return tbPhone; }
        }

        public TextBox Cellphone
        {
            get { return tbCellphone; }
        }

        public TextBox Fax
        {
            get { return tbFax; }
        }

        public TextBox Email
        {
            get { return tbEmail; }
        }
        
        /// <summary>
        /// The panel holds every input, including the country combo box and its button, so setting
        /// this to false disables all of them at once.
        /// </summary>
        public bool ElementsPanelEnabled
		{
			get 
			{
				return pnlElements.Enabled;
			}
			set
			{
				pnlElements.Enabled = value;
			}
		}

        public System.Windows.Forms.ComboBox Countries
        {
            get { return cbCountry; }
        }

		/// <summary>
		/// Assigning the trimmed text raises TextChanged when trimming removed anything, so
		/// OnTextBoxTextChanged fires before OnTextBoxLeave in that case.
		/// </summary>
		private void TextBoxLeave(object sender, EventArgs e)
		{
			if(sender is TextBox) (sender as TextBox).Text = (sender as TextBox).Text.Trim();
            if (OnTextBoxLeave != null) OnTextBoxLeave(this, new EventArgs());

		}
		private void LoadCountries()
		{
            // Without the business core the combo box stays as it was, possibly empty.
            if (InstanceInfo.Infrastructure.BusinessCore == null) return;

            // The selection is captured before the reload so a reopened list can restore the same
            // country; if that country no longer exists, the default country is chosen instead.
            Country selectedCountry = cbCountry.SelectedItem as Country;
            CountryCollection countries = InstanceInfo.Infrastructure.BusinessCore.GetEnabledCountries();
			cbCountry.BeginUpdate();	
			try
			{
				// Sorted is turned off while filling so each Add appends, then turned on once so
				// the list is sorted in a single pass; the saved country is then looked up in the
				// sorted order.
				cbCountry.Items.Clear();
				cbCountry.Sorted = false;
				for(int i = 0; i <= countries.Count - 1; i++)
					cbCountry.Items.Add(countries[i]);
				cbCountry.Sorted = true;
			}
			finally
			{
				cbCountry.EndUpdate();
				if (selectedCountry != null) SetSelectedCountry(selectedCountry);
				// Runs after EndUpdate so the selection is made on the finished, sorted list.
				if (cbCountry.SelectedIndex < 0) SetDefaultCountry();
			}
		}

		/// <summary>
		/// Each item is drawn as its bold TextCode at the left, then its TextID to the right.
		/// </summary>
		private void cbCountry_DrawItem(object sender, DrawItemEventArgs e)
		{
			int xOffset = 30;// x - padding of selected country code

			if( e.Index >= 0)
			{
				string countryCode = ((((Country)cbCountry.Items[e.Index]).TextCode != string.Empty) ?
				((Country)cbCountry.Items[e.Index]).TextCode : string.Empty);
				string countryName = ((Country)cbCountry.Items[e.Index]).ISObject.TextID;
                e.DrawBackground();
                // The gradient strip behind the code is painted only on enabled items that are
                // neither focused nor selected.
                if (cbCountry.Enabled && (e.State & DrawItemState.Focus) != DrawItemState.Focus && !((e.State & DrawItemState.Selected) == DrawItemState.Selected))
                {
                    LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 0, xOffset, e.Bounds.Height), SystemColors.ControlLightLight, SystemColors.ControlLight, 0f);
                    e.Graphics.FillRectangle(brush, new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.X + xOffset, e.Bounds.Height));
				}
                Color foreColor;
                // Enabled items that are focused or selected use the highlight text color, other
                // enabled items use the normal control text color, and a disabled combo box draws
                // in gray.
                if (cbCountry.Enabled) foreColor = !(((e.State & DrawItemState.Focus) != DrawItemState.Focus && (e.State & DrawItemState.Selected) != DrawItemState.Selected)) ? SystemColors.HighlightText : SystemColors.ControlText;
                else foreColor = SystemColors.GrayText;
                Font drawFont = new Font(cbCountry.Font, FontStyle.Bold);
				try
				{
					e.Graphics.DrawString(countryCode, drawFont, new SolidBrush(foreColor), e.Bounds.X, e.Bounds.Y + 1);
					// The name starts after the wider of 30 pixels and the code's measured width.
					// For example, a code measuring 42.6 pixels makes xOffset 1 + 42 = 43, so the
					// name is drawn at X + 46; a narrower code leaves it at X + 33.
					if(e.Graphics.MeasureString(countryCode,drawFont).Width > xOffset) xOffset = 1 + (int)e.Graphics.MeasureString(countryCode, drawFont).Width;
				}
				finally
				{
				    drawFont.Dispose();
				}
				e.Graphics.DrawString(countryName, cbCountry.Font, new SolidBrush(foreColor), e.Bounds.X + (xOffset + 3), e.Bounds.Y + 1);
				e.DrawFocusRectangle();
			}
			else
				e.DrawBackground();
		}

		/// <summary>
		/// A country change counts as both leaving a field and changing text, so listeners of
		/// either event see it.
		/// </summary>
		private void cbCountry_SelectedIndexChanged(object sender, EventArgs e)
		{
            if (OnTextBoxLeave != null) OnTextBoxLeave(this, new EventArgs());
            if (OnTextBoxTextChanged != null) OnTextBoxTextChanged(this, new EventArgs());
		}

        /// <summary>
        /// On an empty list nothing is selected. Otherwise it picks the item whose IDCountry equals
        /// the price module's default country, or falls back to the first item in sorted order.
        /// </summary>
        public void SetDefaultCountry()
        {
            if (cbCountry.Items.Count > 0)
            {
                int id = InstanceInfo.Infrastructure.BusinessCore.PriceModule.DefaultCountry.IDCountry;
                bool found = false;
                for (int i = 0; i < cbCountry.Items.Count; i++)
                {
                    if ((cbCountry.Items[i] as Country).IDCountry == id)
                    {
                        found = true;
                        cbCountry.SelectedItem = cbCountry.Items[i];
                        break;
                    }
                }
                if (!found)
                {
                    cbCountry.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Matches on IDCountry rather than on the object itself. When no item matches, the current
        /// selection is left unchanged. A new index raises SelectedIndexChanged and therefore both
        /// public events.
        /// </summary>
        public void SetSelectedCountry(Country country)
        {
            int selectedIndex = -1;
            for (int i = 0; i <= cbCountry.Items.Count - 1; i++)
                if (((Country)cbCountry.Items[i]).IDCountry == country.IDCountry)
                {
                    selectedIndex = i;
                    break;
                }
            if (selectedIndex > -1) cbCountry.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// Every text box in the control uses this handler, not only the pre-title box.
        /// </summary>
        private void tbPreAcademicTitle_TextChanged(object sender, EventArgs e)
        {
            if (OnTextBoxTextChanged != null) OnTextBoxTextChanged(this, new EventArgs());        
        }

        private void btnCountries_Click(object sender, EventArgs e)
        {
            // The codebook is shown with false as its first argument, and the items chosen in it
            // are returned.
            List<BaseBusinessObject> list = CodebookHelper.ShowCodebookForSelection(false, new CountriesCodebook(), InstanceInfo.Infrastructure, InstanceInfo.Invoker);

            // The list is reloaded after the dialog so it shows the currently enabled countries
            // while LoadCountries keeps the previous selection where it can.
            this.LoadCountries();
            // Only a result of exactly one item changes the selection; an empty or larger result
            // keeps what LoadCountries restored.
            if (list.Count == 1) SetSelectedCountry((Country)(object)list[0]);
        }

        #endregion General
    }
}

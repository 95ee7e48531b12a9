using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.ExternalToolsSupport
{
    public class RSS : UserControl, ISettingsInterface
    {

		/// <summary>
		/// Instance to layout modul
		/// </summary>
		public Quaretix.InShop.LayoutModule.LayoutModule LayoutModule { get { return layModule; } set { layModule = value; } }
		private Quaretix.InShop.LayoutModule.LayoutModule layModule = null;
		private Tag tag = null;

		private UserText textName = null;
		private UserText textDescription = null;

		private TagGroups tagGroups = null;

        private bool _dataChanged = false;
		private bool EventsDisabled = false;

		private bool _readOnly = false;

		public RSS()
		{
			InitializeComponent();

			UpdateGui();
		}

		/// <summary>
		/// Saves settings of this module into Layout Manager
		/// </summary>
		/// <returns></returns>
		public bool SaveSettings()
		{
			if (ReadOnly)
				return false;

			if (chbRSSEnabled.Checked)
			{
				if (!CheckRestrictions())
				{
					return false;
				}
			}

			chbRSSEnabled.Focus();

			if (tag != null)
			{
				tagGroups.Save(true);
				if (textName != null)
					textName.Save();
				if (textDescription != null)
					textDescription.Save();
			}

			_dataChanged = false;
			InstanceInfo.Instance.ChangeData = false;

			return true;
		}


		/// <summary>Helper for creating icons.</summary>
		/// <param name="img">The image from which the icon is created</param>
		/// <param name="size">The desired size of the icon</param>
		/// <param name="keepAspectRatio">Determines if the image aspect ratio should be kept when creating the icon</param>
		/// <returns>An icon from the given image</returns>
		System.Drawing.Icon MakeIcon(System.Drawing.Image img, int size, bool keepAspectRatio)
		{
			Bitmap square = new Bitmap(size, size); // create new bitmap
			Graphics g = Graphics.FromImage(square); // Allow drawing to it
														// Find position and size of rectangle to fit image
			int x, y, w, h;
			if ((img.Height == img.Width) || !keepAspectRatio)
			{
				x = y = 0;
				w = h = size;
			}
			else
			{
				var ratio = (float)img.Width / (float)img.Height;
				if (ratio > 1)
				{
					w = size;
					h = (int)(size / ratio);
					x = 0;
					y = (size - h) / 2;
				}
				else
				{
					w = (int)(size * ratio);
					h = size;
					y = 0;
					x = (size - w) / 2;
				}
			}
			g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			g.DrawImage(img, x, y, w, h); // Draw the image on our custom icon
			g.Flush(); // Make sure all buffered commands are executed
			return System.Drawing.Icon.FromHandle(square.GetHicon()); // Get icon from the custom bitmap
		}



		/// <summary>
		/// Loads settings of this module from Layout Manager
		/// </summary>
		/// <returns></returns>
		public bool LoadSettings()
		{
			EventsDisabled = true;
			try
			{
				
				tagGroups = layModule.GetTagGroups("EXTERNALTOOLS");

				if (tagGroups != null)
					tag = tagGroups.Tags.FindTag("RSS");
				if (tag != null)
				{
					object tagValue = tag.GetTagValue("RSS_Enabled");
					if (tagValue is bool)
						chbRSSEnabled.Checked = (bool)tagValue;
					if(chbRSSEnabled.Checked)
					{
						CheckRestrictions();
					}


					tagValue = tag.GetTagValue("RSS_Domain");
					if (tagValue is string)
						lDomainRSS.Text = (string)tagValue;
					if (string.IsNullOrEmpty(lDomainRSS.Text))
					{
						string key = "Shop.Connection." +  InstanceInfo.Infrastructure.WarehouseIndex.ToString();
						lDomainRSS.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(key, "WWWAddress");
						tag.SetTagValue("RSS_Domain", (object)lDomainRSS.Text);
					}
					tagValue = tag.GetTagValue("RSS_ProductCount");
					if (tagValue is int)
						ceRSSCount.Value = (int)tagValue;
					tagValue = tag.GetTagValue("RSS_ShortDescription");
					if (tagValue is bool)
						chbRSSDescrEnabled.Checked = (bool)tagValue;
					tagValue = tag.GetTagValue("RSS_Thumbnail");
					if (tagValue is bool)
						chbRSSThumbEnabled.Checked = (bool)tagValue;
					tagValue = tag.GetTagValue("RSS_ThumbWidth");
					if (tagValue is int)
						chbRSSThumbWidth.Value = (int)tagValue;
					tagValue = tag.GetTagValue("RSS_ThumbHeight");
					if (tagValue is int)
						chbRSSThumbHeight.Value = (int)tagValue;

					tagValue = tag.GetTagValue("RSS_FlagNewEnabled");
					if (tagValue is bool)
						cbFlagNewEnabled.Checked = (bool)tagValue;

					tagValue = tag.GetTagValue("RSS_LevelEnabled");
					if (tagValue is bool)
						chbRSS_LevelEnabled.Checked = (bool)tagValue;

					tagValue = tag.GetTagValue("RSS_LevelType");
					if (tagValue is string)        
						cbbRSSLevel.SelectedIndex = Convert.ToInt32(tagValue);
					

					textName = layModule.GetUserText("RSS_ShopName");
					if (textName != null)
						lShopNameRSS.Text = textName.TextValue;
					if (string.IsNullOrEmpty(lShopNameRSS.Text)) 
					{
						lShopNameRSS.Text = layModule.GetTextValue("ShopName");
					}

					textDescription = layModule.GetUserText("RSS_ShopDescription");
					if (textDescription != null)
						lRSSDescr.Text = textDescription.TextValue;

				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
			finally
			{
				EventsDisabled = false;
			}

			return true;
		}
		/// <summary>
		/// Notifies parent form that data was changed manualy by user
		/// </summary>
		public void ChangeData()
        {
            if (ReadOnly)
                return;

            _dataChanged = true;
            InstanceInfo.Instance.ChangeData = true;
        }

        /// <summary>
        /// Aktualizuje popisky v GUI
        /// </summary>
        private void UpdateGui()
        {
            try
            {
                txDescription.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2981);
				
				chbRSSEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2973);
				lShopNameRSS.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2974);
				lRSSDescr.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2976);
				lDomainRSS.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2975);
				lProductCount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2977);
				lProductImageHeight.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2980);
				lProductImageWidth.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2979);
				cbFlagNewEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2991);
				chbRSSDescrEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2990);
				chbRSSThumbEnabled.Text= InstanceInfo.Infrastructure.LanguageManager.GetString(2989);
				gbRSSItems.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2982);
				cbbRSSLevel.Items.Clear();
				 cbbRSSLevel.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2984));
				cbbRSSLevel.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2985));
				cbbRSSLevel.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2986));
				cbbRSSLevel.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2987));
			}
           catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

		private bool CheckRestrictions()
		{
			bool retval = true;
			try
			{
				MSRestrictions.Instance.TryLoadData();

				if (!MSRestrictions.Instance.IsDemo && MSRestrictions.Instance.Loaded && MSRestrictions.Instance.RestrictionProxyList != null)
				{

					foreach (MSRestrictionProxy restriction in MSRestrictions.Instance.RestrictionProxyList)
					{

						if (restriction.Key == "rss_enabled")
						{
							bool B = (bool)restriction.Value;
							if (chbRSSEnabled.Checked && !B)
							{
								retval = false;
								StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(3797), restriction.Licence),
														System.Windows.Forms.MessageBoxButtons.OK,
														System.Windows.Forms.MessageBoxIcon.Asterisk);

							}
							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}

			return retval;
		}


		#region ISettingsInterface Members

		public string Description
        {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(2983); }
        }

		public bool ReadOnly
		{ 
			get
			{ 
				return _readOnly; 
			}
			set
			{ 
				_readOnly = value;
				if (_readOnly)
				{
					panel1.Enabled = false;
				}
			}
		}

		public bool DataChanged { get { return _dataChanged; } }

        public System.Drawing.Image Image
        {
			get { return Quaretix.InShop.Designer.Modules.ExternalToolsSupport.Properties.Resources.search_rss_nadpis; }
        }
		#endregion ISettingsInterface Member

		private void currencyEdit3_TextChanged(object sender, EventArgs e)
		{
			try
			{
				if (!EventsDisabled)
				{
					tag.SetTagValue("RSS_ProductCount", (object)ceRSSCount.Value);
					ChangeData();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		private void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				if (!EventsDisabled)
				{
					tag.SetTagValue("RSS_ShortDescription", (object)chbRSSDescrEnabled.Checked);
					ChangeData();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		private void checkBox2_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				if (!EventsDisabled)
				{
					tag.SetTagValue("RSS_Thumbnail", (object)chbRSSThumbEnabled.Checked);
					ChangeData();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}


		private void chbOpenSearchEnabled_CheckedChanged(object sender, EventArgs e)
		{
			try
			{

				pOpenSearch.Enabled = chbRSSEnabled.Checked;

				if (!EventsDisabled)
				{
					if (!CheckRestrictions())
					{
						chbRSSEnabled.Checked = false;
					}
					tag.SetTagValue("RSS_Enabled",(object)chbRSSEnabled.Checked);
					ChangeData();
				}

			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		private void lDomainOpenSearch_TextChanged(object sender, EventArgs e)
		{
			try
			{
				if (!EventsDisabled)
				{
					tag.SetTagValue("RSS_Domain", (object)lDomainRSS.Text);
					ChangeData();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		private void chbOpenSearchThumbWidth_TextChanged(object sender, EventArgs e)
		{
			try
			{
				if (!EventsDisabled)
				{
					tag.SetTagValue("RSS_ThumbWidth",(object)chbRSSThumbWidth.Value);
					ChangeData();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		private void chbOpenSearchThumbHeight_TextChanged(object sender, EventArgs e)
		{
			try
			{
				if (!EventsDisabled)
				{
					tag.SetTagValue("RSS_ThumbHeight",(object)chbRSSThumbHeight.Value);
					ChangeData();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}

		}

		private void lShopNameOpenSearch_TextChanged(object sender, EventArgs e)
		{
			try
			{
				if (!EventsDisabled)
				{
					textName.TextValue = lShopNameRSS.Text;
					ChangeData();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		private void lOpenSearchDescr_TextChanged(object sender, EventArgs e)
		{
			try
			{
				if (!EventsDisabled)
				{
					textDescription.TextValue = lRSSDescr.Text;
					ChangeData();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		private void chbRSS_LevelEnabled_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				//Nastavuju validní hodnotu na informaci o stavu
				cbbRSSLevel.Enabled = chbRSS_LevelEnabled.Checked;

				if (!EventsDisabled)
				{
					tag.SetTagValue("RSS_LevelEnabled", (object)chbRSS_LevelEnabled.Checked);
					ChangeData();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		private void cbbRSSLevel_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				if (!EventsDisabled)
				{
					tag.SetTagValue("RSS_LevelType", (object)cbbRSSLevel.SelectedIndex.ToString());
					ChangeData();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		private void cbFlagNewEnabled_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				if (!EventsDisabled)
				{
					tag.SetTagValue("RSS_FlagNewEnabled", (object)cbFlagNewEnabled.Checked);
					ChangeData();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.chbRSSEnabled = new System.Windows.Forms.CheckBox();
			this.pOpenSearch = new System.Windows.Forms.Panel();
			this.gbRSSItems = new System.Windows.Forms.GroupBox();
			this.cbbRSSLevel = new System.Windows.Forms.ComboBox();
			this.chbRSS_LevelEnabled = new System.Windows.Forms.CheckBox();
			this.cbFlagNewEnabled = new System.Windows.Forms.CheckBox();
			this.lProductCount = new System.Windows.Forms.Label();
			this.chbRSSThumbHeight = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
			this.ceRSSCount = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
			this.chbRSSThumbWidth = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
			this.lProductImageHeight = new System.Windows.Forms.Label();
			this.chbRSSDescrEnabled = new System.Windows.Forms.CheckBox();
			this.lProductImageWidth = new System.Windows.Forms.Label();
			this.chbRSSThumbEnabled = new System.Windows.Forms.CheckBox();
			this.lShopNameRSS = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.lDomainRSS = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.lRSSDescr = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.txDescription = new System.Windows.Forms.RichTextBox();
			this.panel1.SuspendLayout();
			this.pOpenSearch.SuspendLayout();
			this.gbRSSItems.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.BackColor = System.Drawing.Color.Transparent;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.chbRSSEnabled);
			this.panel1.Controls.Add(this.pOpenSearch);
			this.panel1.Location = new System.Drawing.Point(3, 51);
			this.panel1.MinimumSize = new System.Drawing.Size(400, 375);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(734, 375);
			this.panel1.TabIndex = 27;
			// 
			// chbRSSEnabled
			// 
			this.chbRSSEnabled.AutoSize = true;
			this.chbRSSEnabled.Location = new System.Drawing.Point(7, 3);
			this.chbRSSEnabled.Name = "chbRSSEnabled";
			this.chbRSSEnabled.Size = new System.Drawing.Size(349, 17);
			this.chbRSSEnabled.TabIndex = 0;
			this.chbRSSEnabled.Text = "Umožnit zákazníkovi přidat prodejnu do vyhledávací lišty prohlížeče";
			this.chbRSSEnabled.UseVisualStyleBackColor = true;
			this.chbRSSEnabled.CheckedChanged += new System.EventHandler(this.chbOpenSearchEnabled_CheckedChanged);
			// 
			// pOpenSearch
			// 
			this.pOpenSearch.Controls.Add(this.gbRSSItems);
			this.pOpenSearch.Controls.Add(this.lShopNameRSS);
			this.pOpenSearch.Controls.Add(this.lDomainRSS);
			this.pOpenSearch.Controls.Add(this.lRSSDescr);
			this.pOpenSearch.Enabled = false;
			this.pOpenSearch.Location = new System.Drawing.Point(18, 26);
			this.pOpenSearch.Name = "pOpenSearch";
			this.pOpenSearch.Size = new System.Drawing.Size(704, 339);
			this.pOpenSearch.TabIndex = 1;
			// 
			// gbRSSItems
			// 
			this.gbRSSItems.Controls.Add(this.cbbRSSLevel);
			this.gbRSSItems.Controls.Add(this.chbRSS_LevelEnabled);
			this.gbRSSItems.Controls.Add(this.cbFlagNewEnabled);
			this.gbRSSItems.Controls.Add(this.lProductCount);
			this.gbRSSItems.Controls.Add(this.chbRSSThumbHeight);
			this.gbRSSItems.Controls.Add(this.ceRSSCount);
			this.gbRSSItems.Controls.Add(this.chbRSSThumbWidth);
			this.gbRSSItems.Controls.Add(this.lProductImageHeight);
			this.gbRSSItems.Controls.Add(this.chbRSSDescrEnabled);
			this.gbRSSItems.Controls.Add(this.lProductImageWidth);
			this.gbRSSItems.Controls.Add(this.chbRSSThumbEnabled);
			this.gbRSSItems.Location = new System.Drawing.Point(350, 10);
			this.gbRSSItems.Name = "gbRSSItems";
			this.gbRSSItems.Size = new System.Drawing.Size(338, 265);
			this.gbRSSItems.TabIndex = 27;
			this.gbRSSItems.TabStop = false;
			this.gbRSSItems.Text = "Zobrazované výrobky";
			// 
			// cbbRSSLevel
			// 
			this.cbbRSSLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbbRSSLevel.Enabled = false;
			this.cbbRSSLevel.FormattingEnabled = true;
			this.cbbRSSLevel.Items.AddRange(new object[] {
            "Jen pro jednotlivá oddělení",
            "Jen pro oddělení a členění",
            "Jen pro oddělení a členění a kategorie první úrovně",
            "Pro všechny úrovně"});
			this.cbbRSSLevel.Location = new System.Drawing.Point(39, 49);
			this.cbbRSSLevel.Name = "cbbRSSLevel";
			this.cbbRSSLevel.Size = new System.Drawing.Size(250, 21);
			this.cbbRSSLevel.TabIndex = 24;
			this.cbbRSSLevel.SelectedIndexChanged += new System.EventHandler(this.cbbRSSLevel_SelectedIndexChanged);
			// 
			// chbRSS_LevelEnabled
			// 
			this.chbRSS_LevelEnabled.AutoSize = true;
			this.chbRSS_LevelEnabled.Location = new System.Drawing.Point(7, 26);
			this.chbRSS_LevelEnabled.Name = "chbRSS_LevelEnabled";
			this.chbRSS_LevelEnabled.Size = new System.Drawing.Size(314, 17);
			this.chbRSS_LevelEnabled.TabIndex = 23;
			this.chbRSS_LevelEnabled.TabStop = false;
			this.chbRSS_LevelEnabled.Text = "Umožnit vytvořit zvláštní RSS kanál jen pro vybranou úroveň";
			this.chbRSS_LevelEnabled.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.chbRSS_LevelEnabled.UseVisualStyleBackColor = true;
			this.chbRSS_LevelEnabled.CheckedChanged += new System.EventHandler(this.chbRSS_LevelEnabled_CheckedChanged);
			// 
			// cbFlagNewEnabled
			// 
			this.cbFlagNewEnabled.AutoSize = true;
			this.cbFlagNewEnabled.Location = new System.Drawing.Point(9, 242);
			this.cbFlagNewEnabled.Name = "cbFlagNewEnabled";
			this.cbFlagNewEnabled.Size = new System.Drawing.Size(244, 17);
			this.cbFlagNewEnabled.TabIndex = 22;
			this.cbFlagNewEnabled.TabStop = false;
			this.cbFlagNewEnabled.Text = "Při výběru novinek aplikovat příznak Novinka";
			this.cbFlagNewEnabled.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.cbFlagNewEnabled.UseVisualStyleBackColor = true;
			this.cbFlagNewEnabled.CheckedChanged += new System.EventHandler(this.cbFlagNewEnabled_CheckedChanged);
			// 
			// lProductCount
			// 
			this.lProductCount.AutoSize = true;
			this.lProductCount.Location = new System.Drawing.Point(6, 87);
			this.lProductCount.Name = "lProductCount";
			this.lProductCount.Size = new System.Drawing.Size(151, 13);
			this.lProductCount.TabIndex = 6;
			this.lProductCount.Text = "Počet zobrazovaných výrobků";
			// 
			// chbRSSThumbHeight
			// 
			this.chbRSSThumbHeight.AcceptsReturn = true;
			this.chbRSSThumbHeight.CurrencyFormat = "{0} px";
			this.chbRSSThumbHeight.ForeColor = System.Drawing.SystemColors.GrayText;
			this.chbRSSThumbHeight.IgnoreDecimalSeparator = false;
			this.chbRSSThumbHeight.Location = new System.Drawing.Point(168, 189);
			this.chbRSSThumbHeight.MaxLength = 20;
			this.chbRSSThumbHeight.MinusValueEnabled = false;
			this.chbRSSThumbHeight.Name = "chbRSSThumbHeight";
			this.chbRSSThumbHeight.NullString = "(nezadáno)";
			this.chbRSSThumbHeight.NumberFormat = "#,##0";
			this.chbRSSThumbHeight.Size = new System.Drawing.Size(100, 20);
			this.chbRSSThumbHeight.TabIndex = 10;
			this.chbRSSThumbHeight.Text = "(nezadáno)       ";
			this.chbRSSThumbHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chbRSSThumbHeight.TruncateNumberFormat = "#,##0.";
			this.chbRSSThumbHeight.Value = -2147483648D;
			this.chbRSSThumbHeight.Leave += new System.EventHandler(this.chbOpenSearchThumbHeight_TextChanged);
			this.chbRSSThumbHeight.TextChanged += new System.EventHandler(this.chbOpenSearchThumbHeight_TextChanged);
			// 
			// ceRSSCount
			// 
			this.ceRSSCount.CurrencyFormat = "{0}";
			this.ceRSSCount.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ceRSSCount.IgnoreDecimalSeparator = false;
			this.ceRSSCount.Location = new System.Drawing.Point(233, 84);
			this.ceRSSCount.MaxLength = 20;
			this.ceRSSCount.MinusValueEnabled = false;
			this.ceRSSCount.Name = "ceRSSCount";
			this.ceRSSCount.NullString = "(nezadáno)";
			this.ceRSSCount.NumberFormat = "#,##0";
			this.ceRSSCount.Size = new System.Drawing.Size(76, 20);
			this.ceRSSCount.TabIndex = 7;
			this.ceRSSCount.Text = "(nezadáno)   ";
			this.ceRSSCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ceRSSCount.TruncateNumberFormat = "#,##0.";
			this.ceRSSCount.Value = -2147483648D;
			this.ceRSSCount.Leave += new System.EventHandler(this.currencyEdit3_TextChanged);
			this.ceRSSCount.TextChanged += new System.EventHandler(this.currencyEdit3_TextChanged);
			// 
			// chbRSSThumbWidth
			// 
			this.chbRSSThumbWidth.CurrencyFormat = "{0} px";
			this.chbRSSThumbWidth.ForeColor = System.Drawing.SystemColors.GrayText;
			this.chbRSSThumbWidth.IgnoreDecimalSeparator = false;
			this.chbRSSThumbWidth.Location = new System.Drawing.Point(168, 163);
			this.chbRSSThumbWidth.MaxLength = 20;
			this.chbRSSThumbWidth.MinusValueEnabled = false;
			this.chbRSSThumbWidth.Name = "chbRSSThumbWidth";
			this.chbRSSThumbWidth.NullString = "(nezadáno)";
			this.chbRSSThumbWidth.NumberFormat = "#,##0";
			this.chbRSSThumbWidth.Size = new System.Drawing.Size(100, 20);
			this.chbRSSThumbWidth.TabIndex = 9;
			this.chbRSSThumbWidth.Text = "(nezadáno)       ";
			this.chbRSSThumbWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chbRSSThumbWidth.TruncateNumberFormat = "#,##0.";
			this.chbRSSThumbWidth.Value = -2147483648D;
			this.chbRSSThumbWidth.Leave += new System.EventHandler(this.chbOpenSearchThumbWidth_TextChanged);
			this.chbRSSThumbWidth.TextChanged += new System.EventHandler(this.chbOpenSearchThumbWidth_TextChanged);
			// 
			// lProductImageHeight
			// 
			this.lProductImageHeight.AutoSize = true;
			this.lProductImageHeight.Location = new System.Drawing.Point(36, 192);
			this.lProductImageHeight.Name = "lProductImageHeight";
			this.lProductImageHeight.Size = new System.Drawing.Size(118, 13);
			this.lProductImageHeight.TabIndex = 20;
			this.lProductImageHeight.Text = "Výška náhledu výrobku";
			// 
			// chbRSSDescrEnabled
			// 
			this.chbRSSDescrEnabled.AutoSize = true;
			this.chbRSSDescrEnabled.Location = new System.Drawing.Point(7, 117);
			this.chbRSSDescrEnabled.Name = "chbRSSDescrEnabled";
			this.chbRSSDescrEnabled.Size = new System.Drawing.Size(159, 17);
			this.chbRSSDescrEnabled.TabIndex = 7;
			this.chbRSSDescrEnabled.Text = "Zobrazovat i zkrácený popis";
			this.chbRSSDescrEnabled.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.chbRSSDescrEnabled.UseVisualStyleBackColor = true;
			this.chbRSSDescrEnabled.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// lProductImageWidth
			// 
			this.lProductImageWidth.AutoSize = true;
			this.lProductImageWidth.Location = new System.Drawing.Point(36, 167);
			this.lProductImageWidth.Name = "lProductImageWidth";
			this.lProductImageWidth.Size = new System.Drawing.Size(116, 13);
			this.lProductImageWidth.TabIndex = 21;
			this.lProductImageWidth.Text = "Šířka náhledu výrobku";
			// 
			// chbRSSThumbEnabled
			// 
			this.chbRSSThumbEnabled.AutoSize = true;
			this.chbRSSThumbEnabled.Location = new System.Drawing.Point(7, 140);
			this.chbRSSThumbEnabled.Name = "chbRSSThumbEnabled";
			this.chbRSSThumbEnabled.Size = new System.Drawing.Size(161, 17);
			this.chbRSSThumbEnabled.TabIndex = 8;
			this.chbRSSThumbEnabled.TabStop = false;
			this.chbRSSThumbEnabled.Text = "Zobrazovat i náhled výrobku";
			this.chbRSSThumbEnabled.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.chbRSSThumbEnabled.UseVisualStyleBackColor = true;
			this.chbRSSThumbEnabled.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
			// 
			// lShopNameRSS
			// 
			this.lShopNameRSS.AcceptsReturn = true;
			this.lShopNameRSS.AcceptsTab = true;
			this.lShopNameRSS.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lShopNameRSS.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
			this.lShopNameRSS.LabelSpacing = 8;
			this.lShopNameRSS.LabelText = "Název prodejny v liště";
			this.lShopNameRSS.Location = new System.Drawing.Point(3, 36);
			this.lShopNameRSS.Name = "lShopNameRSS";
			this.lShopNameRSS.Size = new System.Drawing.Size(217, 20);
			this.lShopNameRSS.TabIndex = 1;
			this.lShopNameRSS.TextChanged += new System.EventHandler(this.lShopNameOpenSearch_TextChanged);
			// 
			// lDomainRSS
			// 
			this.lDomainRSS.AcceptsReturn = true;
			this.lDomainRSS.AcceptsTab = true;
			this.lDomainRSS.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lDomainRSS.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
			this.lDomainRSS.LabelSpacing = 8;
			this.lDomainRSS.LabelText = "Doména";
			this.lDomainRSS.Location = new System.Drawing.Point(3, 90);
			this.lDomainRSS.Name = "lDomainRSS";
			this.lDomainRSS.Size = new System.Drawing.Size(335, 20);
			this.lDomainRSS.TabIndex = 2;
			this.lDomainRSS.TextChanged += new System.EventHandler(this.lDomainOpenSearch_TextChanged);
			// 
			// lRSSDescr
			// 
			this.lRSSDescr.AcceptsReturn = true;
			this.lRSSDescr.AcceptsTab = true;
			this.lRSSDescr.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lRSSDescr.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
			this.lRSSDescr.LabelSpacing = 8;
			this.lRSSDescr.LabelText = "Popis prodejny v liště";
			this.lRSSDescr.Location = new System.Drawing.Point(3, 136);
			this.lRSSDescr.Multiline = true;
			this.lRSSDescr.Name = "lRSSDescr";
			this.lRSSDescr.Size = new System.Drawing.Size(335, 139);
			this.lRSSDescr.TabIndex = 3;
			this.lRSSDescr.TextChanged += new System.EventHandler(this.lOpenSearchDescr_TextChanged);
			// 
			// txDescription
			// 
			this.txDescription.BackColor = System.Drawing.SystemColors.ControlLight;
			this.txDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txDescription.Location = new System.Drawing.Point(3, 0);
			this.txDescription.Name = "txDescription";
			this.txDescription.ReadOnly = true;
			this.txDescription.Size = new System.Drawing.Size(734, 42);
			this.txDescription.TabIndex = 28;
			this.txDescription.TabStop = false;
			this.txDescription.Text = "";
			// 
			// RSS
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.Controls.Add(this.txDescription);
			this.Controls.Add(this.panel1);
			this.Name = "RSS";
			this.Size = new System.Drawing.Size(754, 438);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.pOpenSearch.ResumeLayout(false);
			this.pOpenSearch.PerformLayout();
			this.gbRSSItems.ResumeLayout(false);
			this.gbRSSItems.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chbRSSEnabled;
        private System.Windows.Forms.Panel pOpenSearch;
        private AVLabeledEdit lShopNameRSS;
        private AVLabeledEdit lDomainRSS;
        private AVLabeledEdit lRSSDescr;
        private CheckBox chbRSSThumbEnabled;
        private Label lProductImageWidth;
        private CheckBox chbRSSDescrEnabled;
		private System.Windows.Forms.Label lProductImageHeight;
		private System.Windows.Forms.Label lProductCount;
		private CurrencyEdit chbRSSThumbWidth;
		private CurrencyEdit ceRSSCount;
		private CurrencyEdit chbRSSThumbHeight;
		private System.Windows.Forms.ToolTip toolTip1;
		private RichTextBox txDescription;
		private GroupBox gbRSSItems;
		private ComboBox cbbRSSLevel;
		private CheckBox cbFlagNewEnabled;
		private CheckBox chbRSS_LevelEnabled;
	}
}

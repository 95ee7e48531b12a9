/*
 * Edits the OpenSearch settings of a shop layout: values stored on the "OpenSearch" tag of the
 * "EXTERNALTOOLS" tag group, two user texts for the shop name and description, and an icon image
 * kept in the SQL file system. The LayoutModule property must be set before LoadSettings, which
 * fills the controls while EventsDisabled is true so that filling them does not write anything
 * back. After loading, each control's handler writes its value into the tag or user text and calls
 * ChangeData. SaveSettings then persists the tag group, the texts and the icon, and applies
 * pending file changes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Constants;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Codebooks.Constants;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.Interfaces;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.Designer.ImageSelector;
using System.IO;

namespace Quaretix.InShop.Designer.Modules.ExternalToolsSupport
{
	public partial class OpenSearch : UserControl, ISettingsInterface
	{
		/// <summary>
		/// File record that holds the icon data. LoadSettings finds it through the icon's Guid,
		/// button1_Click creates it when none exists, and btnDelete_Click deletes it and sets it
		/// back to null.
		/// </summary>
		private SQLFile sqlFile;
		public OpenSearch()
		{
			InitializeComponent();
			// Replaces the designer captions with strings from the language manager, so
			// InstanceInfo.Infrastructure must already be available when the control is
			// constructed.
			UpdateGui();
		}

		private LayoutModule.LayoutModule layModule = null;
		private Quaretix.InShop.LayoutModule.Image icon = null;
		private SQLFileSystem sqlSystem = null;
		/// <summary>
		/// Holds all OpenSearch_* values. It stays null when the tag group or tag is missing;
		/// LoadSettings then leaves every control at its designer state and SaveSettings skips all
		/// persisting.
		/// </summary>
		private Tag tag = null;
		private UserText textName = null;
		private UserText textDescription = null;
		private TagGroups tagGroups = null;

		#region ISettings Members

		/// <summary>
		/// Returns false when the page is read-only, or when OpenSearch is enabled and the licence
		/// check fails. Otherwise it persists and clears the changed flag.
		/// </summary>
		public bool SaveSettings()
		{
			if (ReadOnly)
				return false;
			else
			{
				// opensearch
				// Zkontroluj licenci
				if (chbOpenSearchEnabled.Checked)
				{
					if (!CheckRestrictions())
					{
						return false;
					}
				}

				// akceptuj
				chbOpenSearchEnabled.Focus();

				// save tags
				if (tag != null)
				{
					// The Focus call above moves focus off any CurrencyEdit. Its Leave event is
					// wired to the same handler as TextChanged, so the edit's current Value
					// reaches the tag before the group is saved. ApplyChanges comes last and
					// commits the file creations and deletions made by the icon buttons.
					tagGroups.Save(true);
					// name
					if (textName != null)
						textName.Save();
					// desc
					if (textDescription != null)
						textDescription.Save();
					// icon
					if (icon != null)
						icon.Save();
					// apply
					if (sqlSystem != null)
						sqlSystem.ApplyChanges();
				}

				// Clears the local flag and mirrors it into the shared instance flag, the reverse
				// of ChangeData.
				_dataChanged = false;
				InstanceInfo.Instance.ChangeData = _dataChanged;
				return true;
			}
		}

		/// <summary>
		/// Draws img into a size×size bitmap and converts it to an Icon. With keepAspectRatio, a
		/// 200×100 image and size 32 give r=2, w=32, h=16, x=0, y=8, so the image is centred
		/// vertically. A 100×200 image gives r=0.5, w=16, h=32, x=8.
		/// </summary>
		private Icon MakeIcon(System.Drawing.Image img, int size, bool keepAspectRatio)
		{
			Bitmap square = new Bitmap(size, size); // create new bitmap
			Graphics g = Graphics.FromImage(square); // allow drawing to it

			int x, y, w, h; // dimensions for new image

			if (!keepAspectRatio || img.Height == img.Width)
			{
				// just fill the square
				x = y = 0; // set background to top left
				w = h = size; // set to bitmap size
			}
			else
			{
				// work out the aspect ratio
				float r = (float)img.Width / (float)img.Height;

				// set dimensions accordingly to fit inside square
				if (r > 1)
				{ // width is higher than height
					w = size;
					h = (int)((float)size / r);
					x = 0;
					y = (size - h) / 2; // center the image
				}
				else
				{ // height higher than width
					w = (int)((float)size * r);
					h = size;
					y = 0;
					x = (size - w) / 2; // center the image
				}
			}

			// make the image shrink nicely by using HighQualityBicubic mode
			g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			g.DrawImage(img, x, y, w, h); // draw the image into the rectangle
			g.Flush(); // make sure all drawing ops are complete
			
			// Icon.FromHandle wraps the HICON created by GetHicon.
			return Icon.FromHandle(square.GetHicon()); // get icon from bitmap
		}

		/// <summary>
		/// Set only during LoadSettings. While it is true, the change handlers skip writing to the
		/// tag or user texts and do not call ChangeData.
		/// </summary>
		private bool EventsDisabled = false;

		public bool LoadSettings()
		{
			EventsDisabled = true;
			try
			{
				// hlavni tagGroup
				tagGroups = layModule.GetTagGroups("EXTERNALTOOLS");
				if (tagGroups != null)
					tag = tagGroups.Tags.FindTag("OpenSearch");
				if (tag != null)
				{
					object val = tag.GetTagValue("OpenSearch_Enabled");
					// Setting Checked still runs chbOpenSearchEnabled_CheckedChanged, which
					// enables pOpenSearch even though EventsDisabled stops it from writing back.
					if (val is Boolean)
						chbOpenSearchEnabled.Checked = (Boolean)val;
					// Aktivace dalsiho ovladani podle aktivace open search
					if (chbOpenSearchEnabled.Checked)
					{
						// The result is not used here. A failed check only shows the licence
						// dialog, and the checkbox stays checked.
						CheckRestrictions();
					}

					val = tag.GetTagValue("OpenSearch_Domain");
					if (val is String)
						lDomainOpenSearch.Text = (String)val;
					// Falls back to the WWWAddress of the current warehouse; for example, index 2
					// reads section "Shop.Connection.2". The value is written into the tag
					// immediately, so it is saved with the tag group even if the user never edits
					// it.
					if (String.IsNullOrEmpty(lDomainOpenSearch.Text))
					{
						String section = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex;
						lDomainOpenSearch.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(section, "WWWAddress");
						tag.SetTagValue("OpenSearch_Domain", lDomainOpenSearch.Text);
					}

					val = tag.GetTagValue("OpenSearch_ProductCount");
					// Only a boxed int is accepted. Any other type leaves the edit at its designer
					// Value of -2147483648.
					if (val is int)
						ceOpenSearchCount.Value = (int)val;

					val = tag.GetTagValue("OpenSearch_ShortDescription");
					if (val is Boolean)
						chbOpenSearchDescrEnabled.Checked = (Boolean)val;
					val = tag.GetTagValue("OpenSearch_Thumbnail");
					if (val is Boolean)
						chbOpenSearchThumbEnabled.Checked = (Boolean)val;
					val = tag.GetTagValue("OpenSearch_ThumbWidth");
					if (val is int)
						chbOpenSearchThumbWidth.Value = (int)val;
					val = tag.GetTagValue("OpenSearch_ThumbHeight");
					if (val is int)
						chbOpenSearchThumbHeight.Value = (int)val;

					textName = layModule.GetUserText("OpenSearch_ShopName");
					if (textName != null)
						lShopNameOpenSearch.Text = textName.TextValue;
					// A missing or empty user text falls back to the layout's ShopName text. The
					// fallback is shown but not written into textName here.
					if (String.IsNullOrEmpty(lShopNameOpenSearch.Text))
					{
						// default
						lShopNameOpenSearch.Text = layModule.GetTextValue("ShopName");
					}

					textDescription = layModule.GetUserText("OpenSearch_Description");
					if (textDescription != null)
						lOpenSearchDescr.Text = textDescription.TextValue;

					// Any failure to get the image is swallowed, leaving icon null and no preview.
					try
					{
						icon = layModule.GetImage("OPENSEARCHIMAGE");
					}
					catch { }

					if (icon != null)
					{
						sqlSystem = new SQLFileSystem(InstanceInfo.Infrastructure.DbEngine);
						// Loads the IMAGES_SYSTEM files at level 100 so that the icon's file can
						// be looked up by Guid and its thumbnail shown.
						sqlSystem.LoadFilesFromLevel(SQLLevels.IMAGES_SYSTEM, 100);
						sqlFile = sqlSystem.GetFileByID(icon.Guid);
						if (sqlFile != null)
							pbOpenSearchIcon.BackgroundImage = sqlFile.GetThumbnailAsImage();
					}
				}
			}
			finally
			{
				EventsDisabled = false;
			}
			return true;
		}

		/// <summary>
		/// Ignored in read-only mode. Otherwise it marks the page dirty both locally and in the
		/// shared instance flag.
		/// </summary>
		public void ChangeData()
		{
			if (ReadOnly)
				return;
			_dataChanged = true;
			InstanceInfo.Instance.ChangeData = _dataChanged;
		}
		#endregion

		private void UpdateGui()
		{
			txDescription.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2969);
			chbOpenSearchEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2958);
			lShopNameOpenSearch.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2959);
			lOpenSearchDescr.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2961);
			lDomainOpenSearch.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2960);
			lProductCount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2965);
			lShopImage.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2962);
			lProductImageHeight.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2968);
			lProductImageWidth.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2967);
			toolTip1.SetToolTip(btnDelete, InstanceInfo.Infrastructure.LanguageManager.GetString(2964));
			btnOpen.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2963);
			chbOpenSearchDescrEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2966);
			chbOpenSearchThumbEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2988);
			gbSuggestions.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2970);

		}

		/// <summary>
		/// Returns true in demo mode, when restrictions are not loaded, or when no
		/// "visualsearch_enabled" entry exists. Returns false and shows the licence dialog only
		/// when the checkbox is checked and that entry is false. An exception thrown before ret is
		/// set to false, such as a failed cast of the value, is logged and the method returns true.
		/// </summary>
		private bool CheckRestrictions()
		{
			bool ret = true;
			try
			{
				// Kontrola Licenci
				MSRestrictions.Instance.TryLoadData();
				if (MSRestrictions.Instance.IsDemo)
				{
					return true;
				}

				if (MSRestrictions.Instance.Loaded && MSRestrictions.Instance.RestrictionProxyList != null)
				{
					foreach (MSRestrictionProxy mp in MSRestrictions.Instance.RestrictionProxyList)
					{
						if (mp.Key == "visualsearch_enabled")
						{
							Boolean rValue = (Boolean)(object)mp.Value;
							if (chbOpenSearchEnabled.Checked && rValue == false)
							{
								ret = false;
								StandardHTMLDialog.Show
									(InstanceInfo.Infrastructure.LanguageManager.GetString(0)
									,
									String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(3798), mp.Licence)
									, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
							}
							else
								ret = true;
							break;
						}
					}
				}

			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex,InstanceInfo.Infrastructure);
			}
			return ret;
		}
		#region ISettingsInterface Members

		public string Description
		{
			get { return InstanceInfo.Infrastructure.LanguageManager.GetString(2971); }
		}

		private bool _readOnly = false;

		/// <summary>
		/// Setting true disables panel1 and so every editing control. Setting false does not
		/// re-enable it.
		/// </summary>
		public bool ReadOnly
		{
			get { return _readOnly; }
			set
			{
				_readOnly = value;
				if (_readOnly)
				{
					panel1.Enabled = false;

				}
			}
		}

		private bool _dataChanged = false;
		public bool DataChanged
		{
			get { return _dataChanged; }
		}

		public System.Drawing.Image Image
		{
			get { return Properties.Resources.search; }
		}

		#endregion

		/// <summary>
		/// Runs on both TextChanged and Leave, so the count is written to the tag on each keystroke
		/// and again when focus leaves.
		/// </summary>
		private void currencyEdit3_TextChanged(object sender, EventArgs e)
		{
			try
			{
				if (!EventsDisabled)
				{
					tag.SetTagValue("OpenSearch_ProductCount", ceOpenSearchCount.Value);
					ChangeData();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex,InstanceInfo.Infrastructure);
			}
		}

		private void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				if (!EventsDisabled)
				{
					tag.SetTagValue("OpenSearch_ShortDescription", chbOpenSearchDescrEnabled.Checked);
					ChangeData();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex,InstanceInfo.Infrastructure);
			}
		}

		private void checkBox2_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				if (!EventsDisabled)
				{
					tag.SetTagValue("OpenSearch_Thumbnail", chbOpenSearchThumbEnabled.Checked);
					ChangeData();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex,InstanceInfo.Infrastructure);
			}
		}

		/// <summary>
		/// pOpenSearch follows the checkbox even while EventsDisabled is true.
		/// </summary>
		private void chbOpenSearchEnabled_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				pOpenSearch.Enabled = chbOpenSearchEnabled.Checked;
				if (!EventsDisabled)
				{
					// If the licence check fails, setting Checked to false re-enters this handler
					// through the else branch below, which writes false and calls ChangeData. The
					// outer call then writes false again.
					if (chbOpenSearchEnabled.Checked)
					{
						if (CheckRestrictions())
						{
							tag.SetTagValue("OpenSearch_Enabled", chbOpenSearchEnabled.Checked);
							ChangeData();
						}
						else
						{
							// odznac
							chbOpenSearchEnabled.Checked = false;
							tag.SetTagValue("OpenSearch_Enabled", chbOpenSearchEnabled.Checked);
							ChangeData();
						}
					}
					else
					{
						tag.SetTagValue("OpenSearch_Enabled", chbOpenSearchEnabled.Checked);
						ChangeData();
					}
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex,InstanceInfo.Infrastructure);
			}
		}

		private void lDomainOpenSearch_TextChanged(object sender, EventArgs e)
		{
			try
			{
				if (!EventsDisabled)
				{
					tag.SetTagValue("OpenSearch_Domain", lDomainOpenSearch.Text);
					ChangeData();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex,InstanceInfo.Infrastructure);
			}
		}

		private void chbOpenSearchThumbWidth_TextChanged(object sender, EventArgs e)
		{
			try
			{
				if (!EventsDisabled)
				{
					tag.SetTagValue("OpenSearch_ThumbWidth", chbOpenSearchThumbWidth.Value);
					ChangeData();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex,InstanceInfo.Infrastructure);
			}
		}

		private void chbOpenSearchThumbHeight_TextChanged(object sender, EventArgs e)
		{
			try
			{
				if (!EventsDisabled)
				{
					tag.SetTagValue("OpenSearch_ThumbHeight", chbOpenSearchThumbHeight.Value);
					ChangeData();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex,InstanceInfo.Infrastructure);
			}
		}

		private void lShopNameOpenSearch_TextChanged(object sender, EventArgs e)
		{
			try
			{
				if (!EventsDisabled)
				{
					// Edits the UserText object directly; it is persisted only by textName.Save in
					// SaveSettings.
					textName.TextValue = lShopNameOpenSearch.Text;
					ChangeData();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex,InstanceInfo.Infrastructure);
			}
		}

		private void lOpenSearchDescr_TextChanged(object sender, EventArgs e)
		{
			try
			{
				if (!EventsDisabled)
				{
					textDescription.TextValue = lOpenSearchDescr.Text;
					ChangeData();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex,InstanceInfo.Infrastructure);
			}
		}

		/// <summary>
		/// Handles only External selections. The chosen file is loaded as an Icon, so a file the
		/// Icon constructor cannot read throws, and the exception is logged with nothing changed.
		/// The thumbnail is the icon's bitmap saved as BMP. The file data is the original file, and
		/// the stored width and height come from the icon.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			try
			{
				string path;
				bool included;
				ImageSelectorReturnType retVal;
				if (ImageSelector.ImageSelector.SelectImage(InstanceInfo.Infrastructure, out path, out included, out retVal, false, false, 2957))
				{
					if (retVal == ImageSelectorReturnType.External)
					{
						if (sqlSystem == null)
							sqlSystem = new SQLFileSystem(InstanceInfo.Infrastructure.DbEngine);
						// Reuses an existing file record, so picking a new icon overwrites the
						// same record instead of adding a new one.
						if (sqlFile == null)
							sqlFile = sqlSystem.CreateFile(SQLLevels.IMAGES_SYSTEM, 100);
						using (var stream = new MemoryStream())
						{
							Icon ico = new Icon(path);
							int height = ico.Height;
							int width = ico.Width;
							System.Drawing.Image image = ico.ToBitmap();
							image.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
							sqlFile.AssignThumbnailFromStream(stream);
							sqlFile.OriginalFileName = Path.GetFileNameWithoutExtension(path);
							sqlFile.OriginalExtension = Path.GetExtension(path);
							sqlFile.OriginalPath = Path.GetDirectoryName(path);
							sqlSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);
							sqlFile.DataAssigned = true;
							sqlFile.AssignDataFromFile(path);
							sqlFile.DataWidth = width;
							sqlFile.DataHeight = height;
							sqlFile.ImageType = 0;
							if (icon == null)
							{
								icon = new Quaretix.InShop.LayoutModule.Image(InstanceInfo.Infrastructure.BusinessCore, "OPENSEARCHIMAGE", 1, false);
							}

							// Undoes a previous delete mark, so picking after a delete restores
							// the image entry, now pointing at the new file's ID.
							icon.ResetDeleted();
							icon.Guid = sqlFile.ID.ToString();
							icon.Path = sqlFile.OriginalFileName + sqlFile.OriginalExtension;
							pbOpenSearchIcon.BackgroundImage = sqlFile.GetThumbnailAsImage();
						}
						ChangeData();
					}
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex,InstanceInfo.Infrastructure);
			}
		}

		/// <summary>
		/// Marks the image entry deleted and removes its file record; both take effect on save
		/// through icon.Save and ApplyChanges. Because sqlFile is cleared, the next pick creates a
		/// new file record.
		/// </summary>
		private void btnDelete_Click(object sender, EventArgs e)
		{
			try
			{
				if (icon != null)
					icon.SignedAsDeleted(false);
				if (sqlSystem != null)
					if (sqlFile != null)
					{
						sqlSystem.DeleteFile(sqlFile.ID.ToString());
						sqlFile = null;
					}
				pbOpenSearchIcon.BackgroundImage = null;
				ChangeData();
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex,InstanceInfo.Infrastructure);
			}
		}

		#region Properties

		/// <summary>
		/// Must be assigned before LoadSettings, which dereferences it without a null check.
		/// </summary>
		public Quaretix.InShop.LayoutModule.LayoutModule LayoutModule
		{
			set { layModule = value; }
			get { return layModule; }
		}
		#endregion
	}
}

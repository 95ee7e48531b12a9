/*
 * Shows and edits the image slots of the current skin schema. lbImages holds
 * ImageListBoxImageHolder items, each pairing an ImageIdentifier with its SQLFile. The list is
 * owner-drawn as a header band above a thumbnail card. Selecting an item runs ShowSelectedImage,
 * which fills the detail panel and then calls UpdateImageSize. btnChangeImage_Click replaces a
 * slot's image: it may first clone a non-editable schema, then store a new SQLFile through
 * sqlFileSystem or pick an existing layout image, save the slot, apply the file-system changes and
 * refresh. Visibility queries load the template options lazily and treat everything as visible
 * when no options are loaded.
 */
using ImageResizeModule;
using SharedUtils;
using System;
using System.Data.SqlTypes;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Categories;
using Quaretix.InShop.DBEngine;
using Quaretix.InShop.Designer.Dialogs;
using Quaretix.InShop.Designer.Dialogs.Templates;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.ImageSelector;
using Quaretix.InShop.Designer.Logging;
using Quaretix.InShop.Designer.Modules.CodebookModule;
using Quaretix.InShop.Designer.Modules.Filter;
using Quaretix.InShop.Designer.Modules.LayoutModule.CreateMasterPages;
using Quaretix.InShop.Designer.Modules.LayoutModule.CreateMasterPagesStartSettings;
using Quaretix.InShop.Designer.Modules.LayoutModule.import;
using Quaretix.InShop.Designer.Modules.LayoutModule.modestSelector;
using Quaretix.InShop.Designer.Modules.LayoutModule.optionsXMLModel;
using Quaretix.InShop.Designer.Modules.Properties;
using Quaretix.InShop.Designer.Modules.TemplatesIndexedDB;
using Quaretix.InShop.Designer.Modules.Wizards;
using Quaretix.InShop.Designer.ProfilerControls;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.LayoutModule;
using Image = System.Drawing.Image;
using ImageFormat = System.Drawing.Imaging.ImageFormat;
using FrameDimension = System.Drawing.Imaging.FrameDimension;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
	public partial class ModuleControl : UserControl, CssSettingsClientComponents.ICssSettingsParentWindow
	{
		/// <summary>
		/// Identifiers starting with "srv_" in any letter case are hidden without loading options,
		/// so "SRV_Logo" returns false. Other identifiers are checked against every template in
		/// _usedTemplates, and count as visible when no provider is loaded.
		/// </summary>
		private bool getIsImageVisible(string imageIdentifier)
		{
			if (imageIdentifier.ToLower().StartsWith("srv_"))
				return false;

			// The load must run before the provider test; the test that follows covers a provider
			// that is still null or did not load.
			EnsureTemplateOptionsXmlLoaded(false);
			if (templateOptionsProvider == null || templateOptionsProvider.Loaded == false)
				return true;
			return templateOptionsProvider.getIsImageVisible(imageIdentifier, _usedTemplates);
		}

		/// <summary>
		/// Asks about one named template. Unlike the overload above, it has no "srv_" filter.
		/// </summary>
		private bool getIsImageVisible(string imageIdentifier, string templateName)
		{
			EnsureTemplateOptionsXmlLoaded(false);
			if (templateOptionsProvider == null || templateOptionsProvider.Loaded == false)
				return true;
			return templateOptionsProvider.getIsImageVisible(imageIdentifier, templateName);
		}

		/// <summary>
		/// Uses the same default as the image checks: a schema counts as visible whenever the
		/// template options are unavailable.
		/// </summary>
		private bool getIsSchemaVisible(string schemaName, string templateName)
		{
			EnsureTemplateOptionsXmlLoaded(false);
			if (templateOptionsProvider == null || templateOptionsProvider.Loaded == false)
				return true;
			return templateOptionsProvider.getIsSchemaVisible(schemaName, templateName);
		}

		/// <summary>
		/// Returns the activeSkin field as it is, with no lookup.
		/// </summary>
		private Skin getSelectedSkin()
		{
			return activeSkin;
		}

		/// <summary>
		/// Owner-draw handler. Each item gets a 22-pixel header with the icon and the bold
		/// description, a separator on its bottom edge, and the remaining height is handed to
		/// DrawImage. For bounds (0,100,300,110) the header is (0,100,300,22) and the card area is
		/// (0,122,300,88).
		/// </summary>
		private void lbImages_DrawItem(object sender, DrawItemEventArgs e)
		{
			// The background is painted before the index test, so a call with index -1 (for
			// example on an empty list) still clears the area.
			e.DrawBackground();
			if (e.Index < 0)
				return;
			ImageListBoxImageHolder item = (ImageListBoxImageHolder)lbImages.Items[e.Index];
			int HeaderHeight = 22;
			if (e.Index >= 0 && lbImages.Items.Count > 0)
			{
				Rectangle headerBounds = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, HeaderHeight);
				// LinearGradientBrush throws for a rectangle with zero width or height, so the
				// gradient is skipped for a collapsed item.
				if (headerBounds.Width > 0 && headerBounds.Height > 0)
				{
					if ((e.State & DrawItemState.Selected) != DrawItemState.Selected)
					{
						using (LinearGradientBrush br = new LinearGradientBrush(headerBounds, ControlPaint.LightLight(SystemColors.ControlLight), SystemColors.ControlLightLight, 0.0f))
						{
							e.Graphics.FillRectangle(br, headerBounds);
						}
					}
					else
					{
						using (LinearGradientBrush br = new LinearGradientBrush(headerBounds, ControlPaint.Light(SystemColors.Highlight), SystemColors.Highlight, 0.0f))
						{
							e.Graphics.FillRectangle(br, headerBounds);
						}
					}
					e.Graphics.DrawLine(SystemPens.ControlDark, new Point(e.Bounds.X, e.Bounds.Bottom - 1), new Point(e.Bounds.Right, e.Bounds.Bottom - 1));
					using (StringFormat sf = new StringFormat())
					{
						sf.Alignment = StringAlignment.Near;
						sf.LineAlignment = StringAlignment.Center;
						sf.Trimming = StringTrimming.EllipsisCharacter;
						sf.FormatFlags = StringFormatFlags.NoWrap;
						using (Font fnt = new Font(lbImages.Font, FontStyle.Bold))
						{
							// Text starts 23 pixels in, just past the 16-pixel icon drawn at X+5.
							Rectangle txtBnd = new Rectangle(e.Bounds.X + 23, e.Bounds.Y, e.Bounds.Width - 10, HeaderHeight);
							e.Graphics.DrawImage(Quaretix.InShop.Designer.Modules.Properties.Resources.kostka, e.Bounds.X + 5, e.Bounds.Y + 3, 16, 16);
							e.Graphics.DrawString(item.ImageIdentifier.Description, fnt, (e.State & DrawItemState.Selected) != DrawItemState.Selected ? SystemBrushes.ControlText : SystemBrushes.HighlightText, txtBnd, sf);
						}
					}
					Rectangle imgRectangle = new Rectangle(e.Bounds.X, e.Bounds.Y + HeaderHeight, e.Bounds.Width, e.Bounds.Height - HeaderHeight);
					// The thumbnail is decoded again on every paint; without one, DrawImage falls
					// back to a resource icon.
					if (item.SqlFile != null && item.SqlFile.IsThumbnailAssigned())
					{
						using (Image rToDraw = item.SqlFile.GetThumbnailAsImage())
						{
							DrawImage(e, item.SqlFile, imgRectangle, rToDraw);
						}
					}
					else
						DrawImage(e, item.SqlFile, imgRectangle, null);
				}
			}
		}

		/// <summary>
		/// Draws a 96x76 rounded card at offset (5,7) and three cases. A file with data gets its
		/// image, or globe48 when no thumbnail was passed, centred in the thumbnail area, plus text
		/// lines. A file without data, or no file at all, gets none48 and localized text 1423. Text
		/// rows start at bounds.Y+7 and step 20 pixels: name, description, size, path. When width
		/// or height is 0 the size row is skipped, so the path moves up from Y+67 to Y+47.
		/// </summary>
		private void DrawImage(DrawItemEventArgs e, SQLFile file, Rectangle bounds, Image image)
		{
			Rectangle newBounds = new Rectangle(bounds.X + 5, bounds.Y + 7, 96, 76);
			if (image == null && file != null && file.DataAssigned)
				image = Quaretix.InShop.Designer.Modules.Properties.Resources.globe48;
			using (Pen p = new Pen(Color.Gray))
			{
				using (LinearGradientBrush br = new LinearGradientBrush(newBounds, SystemColors.ControlLightLight, SystemColors.ControlLight, 90))
				{
					GraphicUtils.DrawRoundRectangle(e.Graphics, p, br, newBounds.X, newBounds.Y, newBounds.Width, newBounds.Height, 8);
					if (file != null && file.DataAssigned)
					{
						if (image != null)
						{
							// Centres the image in a THUMBNAIL_WIDTH by THUMBNAIL_HEIGHT area: a
							// 48-pixel icon is shifted by (THUMBNAIL_WIDTH - 48) / 2 past the
							// VK_RETURN offset.
							int x = bounds.X + VK_RETURN + (THUMBNAIL_WIDTH - image.Width) / 2;
							int y = bounds.Y + 15 + (THUMBNAIL_HEIGHT - image.Height) / 2;
							e.Graphics.DrawImage(image, x, y, image.Width, image.Height);
							StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
							sf.Trimming = StringTrimming.EllipsisCharacter;
							// The text column starts 30 pixels right of the thumbnail width and
							// stops 10 pixels short of the item's right edge.
							newBounds = new Rectangle(bounds.X + THUMBNAIL_WIDTH + 30, bounds.Y + 7, bounds.Width - THUMBNAIL_WIDTH - 40, 30);
							Font nFnt = new Font(Font, FontStyle.Bold);
							SolidBrush sbr = new SolidBrush((e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemColors.HighlightText : SystemColors.ControlText);
							e.Graphics.DrawString(file.OriginalFileName, nFnt, sbr, newBounds, sf);
							newBounds = new Rectangle(newBounds.X, newBounds.Y + 20, newBounds.Width, newBounds.Height);
							e.Graphics.DrawString(file.FileDescription, Font, sbr, newBounds, sf);
							newBounds = new Rectangle(newBounds.X, newBounds.Y + 20, newBounds.Width, newBounds.Height);
							if (file.DataWidth > 0 && file.DataHeight > 0)
							{
								e.Graphics.DrawString(String.Format(strSizeFormat, file.DataWidth, file.DataHeight, file.GetFileSizeString()), Font, sbr, newBounds, sf);
								newBounds = new Rectangle(newBounds.X, newBounds.Y + 20, newBounds.Width, newBounds.Height);
							}
							e.Graphics.DrawString(file.OriginalPath, Font, sbr, newBounds, sf);
							nFnt.Dispose();
							sbr.Dispose();
							image.Dispose();
						}
						else
						{
							StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
							sf.Trimming = StringTrimming.EllipsisCharacter;
							newBounds = new Rectangle(bounds.X + THUMBNAIL_WIDTH + 30, bounds.Y + 7, bounds.Width - THUMBNAIL_WIDTH - 40, 30);
							Font nFnt = new Font(Font, FontStyle.Bold);
							SolidBrush sbr = new SolidBrush((e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemColors.HighlightText : SystemColors.ControlText);
							e.Graphics.DrawString(file.OriginalFileName, nFnt, sbr, newBounds, sf);
							newBounds = new Rectangle(newBounds.X, newBounds.Y + 20, newBounds.Width, newBounds.Height);
							e.Graphics.DrawString(file.FileDescription, Font, sbr, newBounds, sf);
							newBounds = new Rectangle(newBounds.X, newBounds.Y + 20, newBounds.Width, newBounds.Height);
							if (file.DataWidth > 0 && file.DataHeight > 0)
							{
								e.Graphics.DrawString(String.Format(strSizeFormat, file.DataWidth, file.DataHeight, file.GetFileSizeString()), Font, sbr, newBounds, sf);
								newBounds = new Rectangle(newBounds.X, newBounds.Y + 20, newBounds.Width, newBounds.Height);
							}
							nFnt.Dispose();
							sbr.Dispose();
						}
					}
					else
					{
						// The "no image" state uses the none48 resource and a localized caption
						// instead of file details.
						image = Quaretix.InShop.Designer.Modules.Properties.Resources.none48;
						int x = bounds.X + VK_RETURN + (THUMBNAIL_WIDTH - image.Width) / 2;
						int y = bounds.Y + 15 + (THUMBNAIL_HEIGHT - image.Height) / 2;
						e.Graphics.DrawImage(image, x, y, image.Width, image.Height);
						StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
						sf.Trimming = StringTrimming.EllipsisCharacter;
						newBounds = new Rectangle(bounds.X + THUMBNAIL_WIDTH + 30, bounds.Y + 7, bounds.Width - THUMBNAIL_WIDTH - 40, 30);
						Font nFnt = new Font(Font, FontStyle.Bold);
						SolidBrush sbr = new SolidBrush((e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemColors.HighlightText : SystemColors.ControlText);
						e.Graphics.DrawString(InstanceInfo.Infrastructure.LanguageManager.GetString(1423), nFnt, sbr, newBounds, sf);
						nFnt.Dispose();
						sbr.Dispose();
						image.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// Looks the ID up after loading images. On a miss it clears imagesLoaded, calls
		/// LoadImagesFromDatabase again and looks up once more; a second miss returns null to the
		/// caller.
		/// </summary>
		private SQLFile GetSqlFileByImageID(string imageID)
		{
			LoadImagesFromDatabase();
			var found = sqlFileSystem.GetFileByID(imageID);
			if (found == null)
			{
				imagesLoaded = false;
				LoadImagesFromDatabase();
				found = sqlFileSystem.GetFileByID(imageID);
			}
			return found;
		}

		/// <summary>
		/// Both areas paint gradients across their whole client area, so they are invalidated to
		/// repaint at the new size.
		/// </summary>
		private void splitter2_SplitterMoved(object sender, SplitterEventArgs e)
		{
			pnlImageContainer.Invalidate();
			spImageSplitter.Invalidate();
		}

		/// <summary>
		/// Linear search that matches on IDImageIdentifier rather than on reference. This lets
		/// btnChangeImage_Click find the slot again after a schema clone, when the list may hold
		/// new holder objects. Returns -1 when nothing matches.
		/// </summary>
		private int FindImageIdentifier(ImageIdentifier img)
		{
			for (int i = 0; i < lbImages.Items.Count; i++)
			{
				ImageListBoxImageHolder item = (ImageListBoxImageHolder)lbImages.Items[i];
				if (item != null)
				{
					if (item.ImageIdentifier.IDImageIdentifier == img.IDImageIdentifier)
						return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Decodes the stream and falls back to the none48 resource if decoding throws, because the
		/// empty catch swallows the error. Any GIF with at least one frame is redrawn onto a new
		/// 32-bit ARGB bitmap, which keeps only its current (first) frame, and the clone of that
		/// bitmap is returned.
		/// </summary>
		private Image GetImage(MemoryStream ms)
		{
			Image result = Quaretix.InShop.Designer.Modules.Properties.Resources.none48;
			try
			{
				result = Image.FromStream(ms);
				//Zkusime zahrat na Gif
				if (result.RawFormat.Guid == ImageFormat.Gif.Guid)
				{
					//Pouzijeme GetFrameCount to byh vedel jestli se jedna o animaci
					FrameDimension frameDimension = new FrameDimension(result.FrameDimensionsList[0]);
					int frameCount = result.GetFrameCount(frameDimension);
					if (frameCount > 0)
					{
						Bitmap bmp = new Bitmap(result.Width, result.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
						try
						{
							using (Graphics gr = Graphics.FromImage(bmp))
							{
								gr.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
								gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
								gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
								gr.DrawImage(result, 0, 0, result.Width, result.Height);
							}
							// The clone is taken before the finally block disposes bmp, so the
							// returned image outlives the temporary bitmap.
							result = bmp.Clone() as Image;
						}
						finally
						{
							bmp.Dispose();
						}
					}
				}
			}
			catch { }
			return result;
		}

		/// <summary>
		/// Fills the detail panel from the selected holder, with the wait cursor restored in the
		/// finally block. ImageType 0 with a thumbnail means a stored file: the full data is
		/// decoded and the path is shown. ImageType 1 means a web address: its thumbnail or globe48
		/// is shown and the path is hidden. Anything else, including a type-0 file with no
		/// thumbnail, shows none48 and disables the remove and size controls.
		/// </summary>
		private void ShowSelectedImage()
		{
			ImageListBoxImageHolder item = (ImageListBoxImageHolder)lbImages.SelectedItem;
			if (item == null)
			{
				pnlImage.Visible = spHorizontalSplitter.Visible = false;
			}
			else
			{
				pnlImage.Visible = spHorizontalSplitter.Visible = true;
				Cursor.Current = Cursors.WaitCursor;
				try
				{
					tpImageName.Text = " " + item.ImageIdentifier.Description;
					if (item.SqlFile != null && item.SqlFile.ImageType == 0 && item.SqlFile.IsThumbnailAssigned())
					{
						if (item.SqlFile.IsDataAssigned())
						{
							using (MemoryStream str = new MemoryStream(item.SqlFile.Data))
							{
								using (Image decoded = GetImage(str))
								{
									// Image.FromStream needs its stream to stay open for the
									// image's lifetime, so a new Bitmap copy is kept before both
									// the stream and the decoded image are disposed.
									pbImage.Image = new Bitmap(decoded);
								}
							}
						}
						btnRemoveImage.Enabled = lblImageWidth.Enabled = lblImageHeight.Enabled = tbImageWidth.Enabled = tbImageHeight.Enabled = btnSetDefaultSize.Enabled = true;
						leImageName.Text = item.SqlFile.OriginalFileName;
						leImageType.Text = item.SqlFile.FileDescription;
						if (item.SqlFile.DataWidth > 0 && item.SqlFile.DataHeight > 0)
							leImageSize.Text = String.Format(strSizeFormat, item.SqlFile.DataWidth, item.SqlFile.DataHeight, item.SqlFile.GetFileSizeString());
						else
							leImageSize.Text = String.Empty;
						leImagePath.Text = item.SqlFile.OriginalPath;
						leImagePath.Visible = true;
						leImageName.Visible = true;
						leImageSize.Visible = true;
						leImageType.Visible = true;
					}
					else
					{
						if (item.SqlFile != null && item.SqlFile.ImageType == 1)
						{
							if (item.SqlFile.IsThumbnailAssigned())
								pbImage.Image = item.SqlFile.GetThumbnailAsImage();
							else
								pbImage.Image = Quaretix.InShop.Designer.Modules.Properties.Resources.globe48;
							btnRemoveImage.Enabled = lblImageWidth.Enabled = lblImageHeight.Enabled = tbImageWidth.Enabled = tbImageHeight.Enabled = btnSetDefaultSize.Enabled = true;
							leImageName.Text = item.SqlFile.OriginalFileName;
							leImageType.Text = item.SqlFile.FileDescription;
							if (item.SqlFile.DataWidth > 0 && item.SqlFile.DataHeight > 0)
								leImageSize.Text = String.Format(strSizeFormat, item.SqlFile.DataWidth, item.SqlFile.DataHeight, item.SqlFile.GetFileSizeString());
							else
								leImageSize.Text = String.Empty;
							leImagePath.Visible = false;
							leImageName.Visible = true;
							leImageSize.Visible = true;
							leImageType.Visible = true;
						}
						else
						{
							pbImage.Image = Quaretix.InShop.Designer.Modules.Properties.Resources.none48;
							btnRemoveImage.Enabled = lblImageWidth.Enabled = lblImageHeight.Enabled = tbImageWidth.Enabled = tbImageHeight.Enabled = btnSetDefaultSize.Enabled = false;
							leImageName.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1423);
							leImageName.Visible = true;
							leImagePath.Visible = false;
							leImageSize.Visible = false;
							leImageType.Visible = false;
						}
					}
					// Runs for all three cases and expects the selected item to be non-null; only
					// the non-null branch reaches it.
					UpdateImageSize();
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}
		}

		/// <summary>
		/// Sizes pbImage and fills the size boxes using localized format 1424 with the value as
		/// {0}. Stored files use GetSelectedImageWidth and GetSelectedImageHeight directly. For web
		/// images, int.MinValue means no value and blanks the box; the picture box takes the
		/// globe48 size, or the thumbnail constants when a thumbnail exists. The warning panel
		/// shows only in that last case.
		/// </summary>
		private void UpdateImageSize()
		{
			ImageListBoxImageHolder item = (ImageListBoxImageHolder)lbImages.SelectedItem;
			if (item.SqlFile != null && item.SqlFile.IsThumbnailAssigned() && item.SqlFile.ImageType == 0)
			{
				int w = GetSelectedImageWidth();
				tbImageWidth.Text = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1424), w);
				pbImage.Width = w;
				w = GetSelectedImageHeight();
				tbImageHeight.Text = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1424), w);
				pbImage.Height = w;
				pnlImageWarning.Visible = false;
			}
			else
				if (item.SqlFile != null && item.SqlFile.ImageType == 1)
			{
				int w = GetSelectedImageWidth();
				if (w != int.MinValue)
					tbImageWidth.Text = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1424), w);
				else
					tbImageWidth.Text = String.Empty;

				w = GetSelectedImageHeight();
				if (w != int.MinValue)
					tbImageHeight.Text = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1424), w);
				else
					tbImageHeight.Text = String.Empty;

				if (!item.SqlFile.IsThumbnailAssigned())
				{
					pbImage.Width = global::Quaretix.InShop.Designer.Modules.Properties.Resources.globe48.Width;
					pbImage.Height = global::Quaretix.InShop.Designer.Modules.Properties.Resources.globe48.Height;
					pnlImageWarning.Visible = false;
				}
				else
				{
					pbImage.Width = THUMBNAIL_WIDTH;
					pbImage.Height = THUMBNAIL_HEIGHT;
					pnlImageWarning.Visible = true;
				}
			}
			else
			{
				// Any other case gets the none48 size and empty boxes.
				pbImage.Width = global::Quaretix.InShop.Designer.Modules.Properties.Resources.none48.Width;
				pbImage.Height = global::Quaretix.InShop.Designer.Modules.Properties.Resources.none48.Height;
				tbImageWidth.Text = String.Empty;
				tbImageHeight.Text = String.Empty;
				pnlImageWarning.Visible = false;
			}
		}

		/// <summary>
		/// Every selection change redraws the detail panel, including when the selection becomes
		/// null.
		/// </summary>
		private void lbImages_SelectedIndexChanged(object sender, EventArgs e)
		{
			ShowSelectedImage();
		}

		/// <summary>
		/// Both paint handlers fill pnlImageContainer's client rectangle with a vertical (90
		/// degree) gradient running toward the window colour.
		/// </summary>
		private void spImageSplitter_Paint(object sender, PaintEventArgs e)
		{
			using (LinearGradientBrush lb = new LinearGradientBrush(pnlImageContainer.ClientRectangle, SystemColors.ControlLight, SystemColors.Window, 90))
			{
				e.Graphics.FillRectangle(lb, pnlImageContainer.ClientRectangle);
			}
		}

		private void pnlImageContainer_Paint(object sender, PaintEventArgs e)
		{
			using (LinearGradientBrush lb = new LinearGradientBrush(pnlImageContainer.ClientRectangle, ControlPaint.LightLight(SystemColors.ControlLight), SystemColors.Window, 90))
			{
				e.Graphics.FillRectangle(lb, pnlImageContainer.ClientRectangle);
			}
		}

		/// <summary>
		/// Returns false for every imageID.
		/// </summary>
		public bool IsImageUsedInOtherCondition(int imageID)
		{
			return false;
		}

		/// <summary>
		/// Replaces the selected slot's image. When the schema can't be edited and the slot's
		/// Priority isn't 1, the schema is cloned first and the slot is reselected by ID. The
		/// selector can return a new local file, a new external image or an ID from the layout
		/// image database. Each new-file branch removes the old image with
		/// CheckAndDeleteSelectedImage, then runs CreateImage, links the slot to the new SQLFile
		/// through its Guid, saves, applies the file-system changes and refreshes the panel.
		/// </summary>
		private void btnChangeImage_Click(object sender, EventArgs e)
		{
			ImageListBoxImageHolder item = (ImageListBoxImageHolder)lbImages.SelectedItem;
			bool imageWasCloned = false;
			if (!CanEditActualSchema() && !(item.ImageIdentifier.Priority == 1))
			{
				DoCloneActualSchema();
				imageWasCloned = true;
			}
			// CanEditActualSchema is checked again because the clone above should now allow
			// editing; if it still doesn't, nothing is changed except the list repaint.
			if (CanEditActualSchema() || item.ImageIdentifier.Priority == 1 /* pozadi muzeme menit v jakekoliv scheme*/)
			{
				bool isURL;
				string newPath;
				ImageSelectorReturnType insp;
				if (imageWasCloned)
				{
					int ind = FindImageIdentifier(item.ImageIdentifier);
					if (ind > -1)
					{
						lbImages.SelectedIndex = ind;
						item = (ImageListBoxImageHolder)lbImages.SelectedItem;
					}
				}
				if (Quaretix.InShop.Designer.ImageSelector.ImageSelector.SelectImage(InstanceInfo.Infrastructure, out newPath, out isURL, out insp, true))
				{
					if (insp == ImageSelectorReturnType.NewImage) //Soubor
					{

						// A local file is stored with ImageType 0. If CreateThumbnailFromFile
						// fails, no thumbnail is assigned, and ShowSelectedImage then shows the
						// file as none48 with the editing controls disabled.
						SQLFile fl = sqlFileSystem.CreateFile(SQLLevels.slLayout, SQLFileSystem.sqlDataType.dtJpg);
						using (MemoryStream ms = new MemoryStream())
						{
							int width;
							int height;
							int size;
							if (ImageProcessor.CreateThumbnailFromFile(newPath, ms, InstanceInfo.Infrastructure, out width, out height, out size))
							{
								fl.AssignThumbnailFromStream(ms);
							}
							fl.OriginalFileName = Path.GetFileNameWithoutExtension(newPath);
							fl.OriginalExtension = Path.GetExtension(newPath);
							fl.OriginalPath = Path.GetDirectoryName(newPath);
							sqlFileSystem.SetFileDescription(fl, fl.OriginalExtension);
							fl.DataAssigned = true;
							fl.AssignDataFromFile(newPath);
							fl.DataWidth = width;
							fl.DataHeight = height;
							fl.ImageType = 0;
							// The old image is removed before CreateImage, so the slot never
							// points at two files.
							CheckAndDeleteSelectedImage(item); // smazani obrazku (soubor, webstranka)
							item.ImageIdentifier.CreateImage();
							item.ImageIdentifier.SelectedImage.Guid = fl.ID.ToString();
							item.ImageIdentifier.SelectedImage.Path = fl.OriginalFileName + fl.OriginalExtension;
							// A slot without a schema takes the one selected in cbSchemata before
							// saving.
							if (item.ImageIdentifier.SelectedImage.Schema == null)
								item.ImageIdentifier.SelectedImage.Schema = (Schema)cbSchemata.SelectedItem;
							item.ImageIdentifier.SelectedImage.Save();
							item.SqlFile = fl;
							sqlFileSystem.ApplyChanges();
							ShowSelectedImage();
							// Only this local-file branch updates the CSS background through
							// schemaImageChanged.
							schemaImageChanged(item.ImageIdentifier, fl.OriginalFileName + fl.OriginalExtension);
						}

					}
					else if (insp == ImageSelectorReturnType.NewExternalImage)
					{

						using (MemoryStream ms = new MemoryStream())
						{
							int width;
							int height;
							int size;
							bool isWebFile = false;
							if (isURL)
							{
								// Result 0 stores the address with its thumbnail, size and
								// ImageType 1. Result 1 asks the user whether to keep the address
								// anyway, and Yes stores it as a web file without a thumbnail.
								// Result 2 only shows an error, and nothing is stored.
								int iResult = ImageProcessor.CreateThumbnailFromURL(newPath, ms, InstanceInfo.Infrastructure, out width, out height, out size);
								if (iResult == 0)
								{
									SQLFile fl = sqlFileSystem.CreateFile(SQLLevels.slLayout, SQLFileSystem.sqlDataType.dtJpg);
									fl.OriginalFileName = newPath;
									fl.OriginalExtension = ".url";
									fl.DataAssigned = true;
									fl.DataWidth = width;
									fl.DataHeight = height;
									fl.Size = size;
									sqlFileSystem.SetFileDescription(fl, fl.OriginalExtension);
									fl.ImageType = 1;
									fl.AssignThumbnailFromStream(ms);
									CheckAndDeleteSelectedImage(item);
									item.ImageIdentifier.CreateImage();
									item.ImageIdentifier.SelectedImage.Guid = fl.ID.ToString();
									item.ImageIdentifier.SelectedImage.Path = fl.OriginalFileName.ToString();
									if (item.ImageIdentifier.SelectedImage.Schema == null)
										item.ImageIdentifier.SelectedImage.Schema = (Schema)cbSchemata.SelectedItem;
									item.ImageIdentifier.SelectedImage.Save();
									item.SqlFile = fl;
									sqlFileSystem.ApplyChanges();
									ShowSelectedImage();
								}
								else
									if (iResult == 1) //Neplatne URL
								{
									if (Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(553), String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(552), newPath), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
									{
										isWebFile = true;
									}
								}
									else if (iResult == 2) //Neni dostupny net
								{
									Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(553), InstanceInfo.Infrastructure.LanguageManager.GetString(554), MessageBoxButtons.OK, MessageBoxIcon.Error);
								}
							}
							else
								isWebFile = true;
							// A non-URL path goes straight here, and the entry carries no
							// thumbnail or dimensions.
							if (isWebFile)
							{
								SQLFile fl = sqlFileSystem.CreateFile(SQLLevels.slLayout, SQLFileSystem.sqlDataType.dtJpg);
								fl.OriginalFileName = newPath;
								fl.OriginalExtension = ".url";
								fl.DataAssigned = true;
								sqlFileSystem.SetFileDescription(fl, fl.OriginalExtension);
								fl.ImageType = 1;
								CheckAndDeleteSelectedImage(item);
								item.ImageIdentifier.CreateImage();
								item.ImageIdentifier.SelectedImage.Guid = fl.ID.ToString();
								item.ImageIdentifier.SelectedImage.Path = fl.OriginalFileName.ToString();
								if (item.ImageIdentifier.SelectedImage.Schema == null)
									item.ImageIdentifier.SelectedImage.Schema = (Schema)cbSchemata.SelectedItem;
								item.ImageIdentifier.SelectedImage.Save();
								item.SqlFile = fl;
								sqlFileSystem.ApplyChanges();
								ShowSelectedImage();
							}
						}
					}
					else
					{ //obrazek v image databazi

						// newPath holds a database image ID, and int.MinValue means nothing was
						// chosen. This return exits before btnSave is enabled and before the list
						// repaint.
						if (int.Parse(newPath) == int.MinValue)
							return;
						Quaretix.InShop.LayoutModule.Image img = layoutModule.GetImage(int.Parse(newPath));
						item.ImageIdentifier.UpdateImage(img);
						if (item.ImageIdentifier.SelectedImage.Schema == null)
							item.ImageIdentifier.SelectedImage.Schema = (Schema)cbSchemata.SelectedItem;
						item.ImageIdentifier.SelectedImage.Save();
						// The SQLFile is found through the layout image's Guid;
						// GetSqlFileByImageID reloads once on a miss.
						item.SqlFile = GetSqlFileByImageID(img.Guid);
						sqlFileSystem.ApplyChanges();
						ShowSelectedImage();
					}
					// Saving is enabled only after the selector returned true, whichever branch
					// ran.
					btnSave.Enabled = true;
				}
			}
			lbImages.Invalidate();
		}


		private void imageListChanged()
		{
			notifySchemaImageUpdated();
		}


		/// <summary>
		/// The CSS parser's background entry for the identifier's name is updated before the
		/// schema-image notification is raised.
		/// </summary>
		private void schemaImageChanged(ImageIdentifier imageIdentifier, string fileName)
		{
			CurrentCssParser.UpdateBackgroundImage(imageIdentifier.Name, fileName);
			notifySchemaImageUpdated();
		}
	}
}

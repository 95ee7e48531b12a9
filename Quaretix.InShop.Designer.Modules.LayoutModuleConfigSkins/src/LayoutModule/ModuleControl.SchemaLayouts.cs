/*
 * Backs the image, layout and CSS-tree parts of the skin editor control. Image size edits move
 * from the width and height boxes into the selected image record and then to UpdateImageSize,
 * while removing an image may first clone the schema and then deletes the stored file and flags
 * the record inside one database transaction. Changing the schema refills the layout combo,
 * switches CSS through parsers cached in cssParsers by layout file name, reloads images and
 * compares slider state before and after to raise warnings. The CSS tree is rebuilt from the
 * current parser's config XML by the recursive ProcessLevel, filtered by the cbSelCss index.
 * SelectedLayout keeps its value in btnPosLayout.Tag, which SetLayout writes and switchCss reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Utils.CSSParser;
using Quaretix.InShop.Utils.CSSParser.CssValues;
using WebFontFamily = Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.WebFontFamily;
using Quaretix.InShop.Utils.CSSParser.ExistingImportanceStrategies;

namespace Quaretix.InShop.Designer.Modules.LayoutModule {
	public partial class ModuleControl : System.Windows.Forms.UserControl, ICssSettingsParentWindow {
		#region Updates to components

		/// <summary>
		/// Forwards a schema image change to each loaded client component that implements
		/// ICssSchemaImageSettingComponent; null entries and entries without an instance are
		/// skipped.
		/// </summary>
		private void notifySchemaImageUpdated() {
			foreach (CssClientComponentInstance cci in cssClientComponentInstances) {
				if (cci != null && cci.Instance != null && cci.Instance is ICssSchemaImageSettingComponent) {
					(cci.Instance as ICssSchemaImageSettingComponent).SchemaImageUpdated();
				}
			}
		}

		#endregion // Updates to components

		#region Image related
		/// <summary>
		/// When an image is selected and not built in, the file is deleted and the record flagged
		/// and saved only if no other identifier in the selected schema and active language still
		/// uses it. With no selected image, or a built-in one, the identifier's image is detached
		/// instead and the holder's SqlFile cleared.
		/// </summary>
		public void CheckAndDeleteSelectedImage(ImageListBoxImageHolder holder) {
			//Check if the image is used by another image identifier
			if (holder.ImageIdentifier.SelectedImage != null && !holder.ImageIdentifier.SelectedImage.ISObject.BuiltIn) {
				if (!layoutModule.IsImageUsedByOtherIdentifier(holder.ImageIdentifier.SelectedImage, holder.ImageIdentifier, cbSchemata.SelectedItem as Schema, InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage)) {
					sqlFileSystem.DeleteFile(holder.ImageIdentifier.SelectedImage.Guid);
					holder.ImageIdentifier.SelectedImage.PrepareForUpdate();
					holder.ImageIdentifier.SelectedImage.SignedAsDeleted(false);
					holder.ImageIdentifier.SelectedImage.Save();
				}
			} else {
				holder.ImageIdentifier.DeleteImage();
				holder.SqlFile = null;
			}
		}


		/// <summary>
		/// Returns the width stored on the image record, falling back to the stored file's
		/// DataWidth when there is no record or its width is int.MinValue, the value
		/// btnSetDefaultSize writes to mean not set. lbImages must have an ImageListBoxImageHolder
		/// selected.
		/// </summary>
		private int GetSelectedImageWidth() {
			int retval = int.MinValue;
			ImageListBoxImageHolder imageHolder = lbImages.SelectedItem as ImageListBoxImageHolder;
			if (imageHolder.ImageIdentifier.SelectedImage != null && imageHolder.ImageIdentifier.SelectedImage.Width != int.MinValue) {
				retval = imageHolder.ImageIdentifier.SelectedImage.Width;
			}
			else {
				retval = imageHolder.SqlFile.DataWidth;
			}
			return retval;
		}

		/// <summary>
		/// Same fallback as the width getter: record Height unless it is missing or int.MinValue,
		/// otherwise SqlFile.DataHeight.
		/// </summary>
		private int GetSelectedImageHeight() {
			int retval = int.MinValue;
			ImageListBoxImageHolder imageHolder = lbImages.SelectedItem as ImageListBoxImageHolder;
			if (imageHolder.ImageIdentifier.SelectedImage != null && imageHolder.ImageIdentifier.SelectedImage.Height != int.MinValue) {
				retval = imageHolder.ImageIdentifier.SelectedImage.Height;
			}
			else {
				retval = imageHolder.SqlFile.DataHeight;
			}
			return retval;
		}

		/// <summary>
		/// Keeps only the characters 0 to 9, so "120px" gives "120", "-5" gives "5" and "1.5" gives
		/// "15"; text without digits gives "", which int.TryParse rejects.
		/// </summary>
		private string GetNumberFromText(string text) {
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i <= text.Length - 1; i++) {
				if (text[i] >= '0' && text[i] <= '9') {
					sb.Append(text[i]);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// On focus the box shows the bare number, and an unset size (int.MinValue) shows as empty.
		/// </summary>
		private void tbImageWidth_Enter(object sender, System.EventArgs e) {
			int imageWidth = GetSelectedImageWidth();
			if (imageWidth == int.MinValue) {
				tbImageWidth.Text = string.Empty;
			}
			else {
				tbImageWidth.Text = imageWidth.ToString();
			}
		}
		/// <summary>
		/// Only digits are kept before parsing. A digit string too long for int makes TryParse
		/// fail, so the record is left unchanged, but UpdateImageSize still runs in every case to
		/// refresh the display. The wait cursor is restored in finally even if saving throws.
		/// </summary>
		private void tbImageWidth_Leave(object sender, System.EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			try {
				string number = GetNumberFromText(tbImageWidth.Text);
				int width;
				if (int.TryParse(number, out width)) {
					ImageListBoxImageHolder imageHolder = lbImages.SelectedItem as ImageListBoxImageHolder;
					if (imageHolder.ImageIdentifier.SelectedImage != null) {
						imageHolder.ImageIdentifier.SelectedImage.PrepareForUpdate();
						imageHolder.ImageIdentifier.SelectedImage.Width = width;
						imageHolder.ImageIdentifier.SelectedImage.Save();
					}
				}
				UpdateImageSize();
			} finally {
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// On focus the box shows the bare height, or empty when it is unset.
		/// </summary>
		private void tbImageHeight_Enter(object sender, System.EventArgs e) {
			int imageHeight = GetSelectedImageHeight();
			if (imageHeight == int.MinValue) {
				tbImageHeight.Text = string.Empty;
			}
			else {
				tbImageHeight.Text = imageHeight.ToString();
			}
		}
		/// <summary>
		/// Mirrors the width handler: the digits are parsed, the height is saved only on a
		/// successful parse with an image record present, and the size display is always refreshed.
		/// </summary>
		private void tbImageHeight_Leave(object sender, System.EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			try {
				string number = GetNumberFromText(tbImageHeight.Text);
				int height;
				if (int.TryParse(number, out height)) {
					ImageListBoxImageHolder imageHolder = lbImages.SelectedItem as ImageListBoxImageHolder;
					if (imageHolder.ImageIdentifier.SelectedImage != null) {
						imageHolder.ImageIdentifier.SelectedImage.PrepareForUpdate();
						imageHolder.ImageIdentifier.SelectedImage.Height = height;
						imageHolder.ImageIdentifier.SelectedImage.Save();
					}
				}
				UpdateImageSize();
			} finally {
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Writing int.MinValue to both sizes makes the size getters fall back to the stored file's
		/// own dimensions.
		/// </summary>
		private void btnSetDefaultSize_Click(object sender, System.EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			try {
				ImageListBoxImageHolder imageHolder = lbImages.SelectedItem as ImageListBoxImageHolder;
				if (imageHolder.ImageIdentifier.SelectedImage != null) {
					imageHolder.ImageIdentifier.SelectedImage.PrepareForUpdate();
					imageHolder.ImageIdentifier.SelectedImage.Width = int.MinValue;
					imageHolder.ImageIdentifier.SelectedImage.Height = int.MinValue;
					imageHolder.ImageIdentifier.SelectedImage.Save();
				}
				UpdateImageSize();
			} finally {
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// When the schema cannot be edited and the identifier's priority is not 1, the schema is
		/// cloned first. If it is still not editable afterwards, nothing is removed and only the
		/// display is refreshed.
		/// </summary>
		private void btnRemoveImage_Click(object sender, System.EventArgs e) {
			ImageListBoxImageHolder imageHolder = lbImages.SelectedItem as ImageListBoxImageHolder;
			bool actualSchemaCloned = false;
			if (!CanEditActualSchema() && !(imageHolder.ImageIdentifier.Priority == 1)) {
				DoCloneActualSchema();
				actualSchemaCloned = true;
			}
			if (CanEditActualSchema() || imageHolder.ImageIdentifier.Priority == 1) {
				// After a clone the matching identifier is reselected in the list and the holder
				// is read again, so the later steps act on the entry the list now shows.
				if (actualSchemaCloned) {
					int ix = FindImageIdentifier(imageHolder.ImageIdentifier);
					if (ix > -1) {
						lbImages.SelectedIndex = ix;
					}
					imageHolder = lbImages.SelectedItem as ImageListBoxImageHolder;
				}
				if (imageHolder.ImageIdentifier.SelectedImage != null) imageHolder.ImageIdentifier.SelectedImage.PrepareForUpdate();

				// The image is captured before DeleteImage so it can still be checked for other
				// uses and deleted afterwards.
				Quaretix.InShop.LayoutModule.Image img = imageHolder.ImageIdentifier.SelectedImage;
				imageHolder.ImageIdentifier.DeleteImage();
				imageHolder.SqlFile = null;
				sqlFileSystem.ApplyChanges();

				// Built-in images and images still referenced by another identifier are only
				// detached, never deleted.
				if (img != null && !img.ISObject.BuiltIn) {
					if (!layoutModule.IsImageUsedByOtherIdentifier(img, imageHolder.ImageIdentifier, cbSchemata.SelectedItem as Schema, InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage)) {
						img.PrepareForUpdate();
						// The file deletion and the deleted flag on the image record are grouped
						// in one transaction; it is committed only when every step succeeds.
						InstanceInfo.Infrastructure.DbEngine.BeginTransaction();
						try {
							sqlFileSystem.DeleteFile(img.Guid);
							img.SignedAsDeleted(false);
							img.Save();
							sqlFileSystem.ApplyChanges();
							InstanceInfo.Infrastructure.DbEngine.CommitTransaction();
						} catch {
							InstanceInfo.Infrastructure.DbEngine.RollbackTransaction();
							throw;
						}
					}
				}
				// Any removal counts as an unsaved change.
				btnSave.Enabled = true;
			}
			// The preview and list are refreshed in every case, also when nothing was removed.
			ShowSelectedImage();
			lbImages.Invalidate();
		}



		/// <summary>
		/// Horizontal gradient (angle 0) from light red at the left edge to the window colour.
		/// </summary>
		private void pnlImageWarning_Paint(object sender, PaintEventArgs e) {
			using (LinearGradientBrush lgb = new LinearGradientBrush(pnlImageWarning.ClientRectangle, Color.FromArgb(255, 220, 220), SystemColors.Window, 0f)) {
				e.Graphics.FillRectangle(lgb, pnlImageWarning.ClientRectangle);
			}
		}

		#endregion //Image related

		#region Schema & Layout Fill
		/// <summary>
		/// Applies the selected schema's own default layout; nothing happens when no Schema is
		/// selected.
		/// </summary>
		private void ShowSelectedLayout() {
			Schema schema = cbSchemata.SelectedItem as Schema;
			if (schema != null) {
				SetLayout(schema.SelectedLayout);
			}
		}

		/// <summary>
		/// Sets the active skin on the business core as a side effect before reading identifiers.
		/// Returns true as soon as an identifier in the priority-5 filter has a selected image with
		/// a non-empty Guid; false when no skin is selected or none qualifies.
		/// </summary>
		private bool getAreSliderPictures() {
			if (lbSkins.SelectedItem == null) return false;
			InstanceInfo.Infrastructure.BusinessCore.ActiveSkin = getSelectedSkin();
			ImageIdentifierCollection imgIdentifiers = layoutModule.GetAllImageIdentifiers();
			imgIdentifiers.OrderByPriority = true;
			imgIdentifiers.Priority = 5;
			for (int i = 0; i <= imgIdentifiers.Count - 1; i++) {
				ImageIdentifier imgId = (ImageIdentifier)imgIdentifiers[i];
				try {
					if ((imgId.SelectedImage != null && imgId.SelectedImage.Guid != string.Empty)) return true;
				} catch (Exception ex) {
					throw ex;
				}
			}
			return false;
		}

		/// <summary>
		/// Convenience overload that discards the slide count.
		/// </summary>
		private bool getIsSliderActive() {
			int slides;
			return getIsSliderActive(out slides);
		}
		/// <summary>
		/// Active only when a "Slider" tag exists, its "Enabled" value is a bool true and
		/// "SLIDECOUNT" is above zero. SLIDECOUNT is accepted as int or numeric string: "3" gives
		/// 3, "abc" or any other type gives 0. The count is reported even when the slider is
		/// disabled; missing tag groups give false with count 0.
		/// </summary>
		private bool getIsSliderActive(out int slideCount) {
			slideCount = 0;
			TagGroups tgs = layoutModule.GetTagGroups(MainPageUI);
			if (tgs != null) {
				Tag tag = tgs.Tags.FindTag("Slider");
				if (tag == null) return false;
				bool enabled = false;
				object o = tag.GetTagValue("Enabled");
				if (o != null && o is bool) enabled = (bool)o;
				o = tag.GetTagValue("SLIDECOUNT");
				int slides;
				int retVal = 0;
				if (o != null && o is int) retVal = (int)o;
				else if (o != null && o is string) {
					if (int.TryParse(o as string, out slides)) retVal = slides;
				}
				slideCount = retVal;
				return enabled && retVal > 0;
			}
			else {
				return false;
			}
		}

		private void cbSchemata_SelectedIndexChanged(object sender, System.EventArgs e) {
			//Check if slider is used on the MainPage BEFORE the change.
			bool areSliderPictures = getIsSliderActive() && getAreSliderPictures();

			// While eventsLock is non-zero the new schema is not written to the skin and no
			// warnings are shown.
			btnImportCss.Enabled = btnExportCss.Enabled = cbSchemata.SelectedIndex >= 0;
			if (lbSkins.SelectedItem != null && eventsLock == 0) {
				(lbSkins.SelectedItem as Skin).Schema = cbSchemata.SelectedItem as Schema;
				btnSave.Enabled = true;
			}
			(cbSchemata.SelectedItem as Schema).PrepareForUpdate();
			fillComboPosLayout(cbSchemata.SelectedItem as Schema);
			// A layout chosen earlier is kept only if the new schema offers it; otherwise it is
			// cleared so the schema's own default layout is applied through ShowSelectedLayout. A
			// kept layout that differs from the schema's default marks the skin changed, and only
			// CSS is switched.
			if (SelectedLayout.HasValue) {
				if (GetLayoutIndex(SelectedLayout.Value) == -1) {
					SelectedLayout = null;
				}
			}
			if (!SelectedLayout.HasValue) {
				ShowSelectedLayout();
			}
			else {
				if (SelectedLayout.Value != (cbSchemata.SelectedItem as Schema).SelectedLayout) {
					btnSave.Enabled = true;
				}
				switchCss();
			}

			LoadImages();
			warningPanel.ClearAll();
			if (eventsLock == 0) {
				// Warnings apply only when pictures existed before: a strong warning with an
				// update button if the new schema leaves none, a plain one if they remain but
				// depend on the schema.
				if (areSliderPictures) {
					//Check if slider is used on Main page.
					//If it is used, then show warning (we have checked same situation BEFORE it was changed)
					bool areSliderPicturesAfter = getAreSliderPictures();
					if (!areSliderPicturesAfter) showStrongWarning("warningMissingSliderPicturesOnSchemaChange", "updateSliderImages");
					else showWarning("warningSliderPicturesDependOnSchema");
				}
			}
		}

		/// <summary>
		/// Refills the layout combo, preferring the current SelectedLayout over the schema's
		/// default as the entry to select. If that layout is not in the schema, the combo is left
		/// without selection. BeginUpdate and EndUpdate are paired in finally so the combo repaints
		/// even if filling throws.
		/// </summary>
		private void fillComboPosLayout(Schema schema) {
			Layout selectedLayout = schema.SelectedLayout;
			if (SelectedLayout.HasValue) selectedLayout = SelectedLayout.Value;
			cbPosLayout.BeginUpdate();
			try {
				int newIndex = -1;
				cbPosLayout.Items.Clear();
				for (int i = 0; i <= schema.LayoutIdentifiers.Count - 1; i++) {
					if (selectedLayout == schema.LayoutIdentifiers[i]) newIndex = i;
					cbPosLayout.Items.Add(schema.LayoutIdentifiers[i]);
				}
				if (newIndex > -1)
					cbPosLayout.SelectedIndex = newIndex;
			}
			finally {
				cbPosLayout.EndUpdate();
			}
		}

		/// <summary>
		/// Maps a layout to its localized caption; a layout outside the six cases returns an empty
		/// string.
		/// </summary>
		private String getLayoutText(Layout layout) {
			string layoutText = string.Empty;
			int layoutIndex = 0;

			DesignerInfrastructure infrastructure = InstanceInfo.Infrastructure;
			switch (layout) {
				case Quaretix.InShop.LayoutModule.Layout.Header:
					layoutText = infrastructure.LanguageManager.GetString(1477);
					layoutIndex = 0;
					break;
				case Quaretix.InShop.LayoutModule.Layout.ContentAndMenu:
					layoutText = infrastructure.LanguageManager.GetString(1478);
					layoutIndex = 1;
					break;
				case Quaretix.InShop.LayoutModule.Layout.MenuAndContent:
					layoutText = infrastructure.LanguageManager.GetString(1479);
					layoutIndex = 2;
					break;
				case Quaretix.InShop.LayoutModule.Layout.Content:
					layoutText = infrastructure.LanguageManager.GetString(1480);
					layoutIndex = 3;
					break;
				case Quaretix.InShop.LayoutModule.Layout.ContentMenu:
					layoutText = infrastructure.LanguageManager.GetString(1481);
					layoutIndex = 4;
					break;
				case Quaretix.InShop.LayoutModule.Layout.MenuContent:
					layoutText = infrastructure.LanguageManager.GetString(1482);
					layoutIndex = 5;
					break;
			}
			return layoutText;
		}

		/// <summary>
		/// Both arguments are text keys resolved through getText; buttonKey is also passed as the
		/// identifier of the warning's button.
		/// </summary>
		private void showStrongWarning(string textKey, string buttonKey) {
			warningPanel.AddStrongWarning(getText(textKey), getText(buttonKey), buttonKey);
		}

		private void showWarning(string textKey) {
			warningPanel.AddWarning(getText(textKey));
		}
		private void showInfo(string textKey) {
			warningPanel.AddInfo(getText(textKey));
		}

		/// <summary>
		/// Requires SelectedLayout to have a value. A parser missing from cssParsers is loaded from
		/// the database; a cached one is re-read into the tree and options. An empty file name
		/// means the layout has no CSS, so colour variables are emptied and the Colors tab hidden.
		/// </summary>
		private void switchCss() {
			string layoutFileName = getLayoutCssFileName(SelectedLayout.Value);
			if (!string.IsNullOrEmpty(layoutFileName)) {
				if (!cssParsers.ContainsKey(layoutFileName)) LoadLayoutCssFromDatabase();
				else {
					ParseAndShowCSSXmlElements();
					ParseCSSOptions();
				}
				_colorVariables = getCssVariablesAsColorList(CurrentCssParser.Variables);
			}
			else {
				_colorVariables = new List<DerivedNamedColor>();
				HideTabPageColors();
			}
		}

		/// <summary>
		/// Keeps only variables whose raw value ColorCssValue.isColor accepts; each
		/// DerivedNamedColor receives the list under construction. A null dictionary gives an empty
		/// list.
		/// </summary>
		private List<DerivedNamedColor> getCssVariablesAsColorList(Dictionary<string, CssVariable> cssVariables) {
			List<DerivedNamedColor> retval = new List<DerivedNamedColor>();
			if (cssVariables == null) return retval;
			foreach (string key in cssVariables.Keys) {
				CssVariable cssVariable = cssVariables[key];
				string variableValue = cssVariable.RawValue;
				if (ColorCssValue.isColor(variableValue, true, true)) retval.Add(new DerivedNamedColor(key, cssVariable.Name, variableValue, retval));
			}

			return retval;
		}

		/// <summary>
		/// The index selects the layout picture in ilLayouts; a layout outside the cases keeps
		/// index 0 and empty text. The Tag write is what SelectedLayout later reads. A layout not
		/// in the combo gives IndexOf -1, which clears its selection. Parsers for the skin are
		/// ensured before switchCss looks them up.
		/// </summary>
		private void SetLayout(Layout layout) {
			int index = 0;
			string text = string.Empty;
			switch (layout) {
				case Quaretix.InShop.LayoutModule.Layout.Header:
					text = InstanceInfo.Infrastructure.LanguageManager.GetString(1477);
					index = 0;
					break;
				case Quaretix.InShop.LayoutModule.Layout.ContentAndMenu:
					text = InstanceInfo.Infrastructure.LanguageManager.GetString(1478);
					index = 1;
					break;
				case Quaretix.InShop.LayoutModule.Layout.MenuAndContent:
					text = InstanceInfo.Infrastructure.LanguageManager.GetString(1479);
					index = 2;
					break;
				case Quaretix.InShop.LayoutModule.Layout.Content:
					text = InstanceInfo.Infrastructure.LanguageManager.GetString(1480);
					index = 3;
					break;
				case Quaretix.InShop.LayoutModule.Layout.ContentMenu:
					text = InstanceInfo.Infrastructure.LanguageManager.GetString(1481);
					index = 4;
					break;
				case Quaretix.InShop.LayoutModule.Layout.MenuContent:
					text = InstanceInfo.Infrastructure.LanguageManager.GetString(1482);
					index = 5;
					break;
			}
			btnPosLayout.Text = text;
			btnPosLayout.Image = ilLayouts.Images[index];
			btnPosLayout.Tag = layout;
			cbPosLayout.SelectedIndex = cbPosLayout.Items.IndexOf(layout);
			EnsureCssParsersForSkin();
			switchCss();
		}

		/// <summary>
		/// Setting null only clears the Tag; button text, image and CSS stay as they were.
		/// </summary>
		public Layout? SelectedLayout {
			get {
				return getSelectedLayout();
			}
			set {
				if (value != null) SetLayout((Layout)value);
				else btnPosLayout.Tag = null;
			}
		}

		private Layout? getSelectedLayout() {
			if (btnPosLayout.Tag == null) return null;
			else return (Layout)btnPosLayout.Tag;
		}
		#endregion // Schema & Layout Fill
		#region Parsing CSS
		/// <summary>
		/// Does nothing without a layout. A failure while assigning CSS is reported in a dialog,
		/// but the tree and options are still refreshed from whatever the parser holds.
		/// </summary>
		private void ParseCSSFile(string originalText, string ownText) {
			if (SelectedLayout == null) return;
			Cursor.Current = Cursors.WaitCursor;
			try {
				try {
					CurrentCssParser.OriginalCss = originalText;
					CurrentCssParser.OwnCss = ownText;
				} catch (Exception) {
					StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2449), InstanceInfo.Infrastructure.LanguageManager.GetString(2450), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				ParseAndShowCSSXmlElements();
				ParseCSSOptions();
			} finally {
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Loads CSS into a given parser without refreshing the tree or options; a null parser
		/// throws.
		/// </summary>
		private void ParseCSSFile(EnhCSSParser cssParser, string originalText, string ownText) {
			if (cssParser == null) throw new Exception("cssParser is null");
			Cursor.Current = Cursors.WaitCursor;
			try {
				try {
					cssParser.OriginalCss = originalText;
					cssParser.OwnCss = ownText;
				} catch (Exception) {
					StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2449), InstanceInfo.Infrastructure.LanguageManager.GetString(2450), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			} finally {
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Invalid or empty config XML is ignored, leaving an empty document, so SelectNodes finds
		/// nothing and the tree stays empty. cachedCssParser is reset before the tree is rebuilt.
		/// The previous element is reselected if still present, otherwise the first root; the
		/// change flag from ProcessLevel then updates the filter combo after EndUpdate.
		/// </summary>
		private void ParseAndShowCSSXmlElements() {
			bool hasChanges = false;
			tvLevels.BeginUpdate();
			try {
				tvLevels.Nodes.Clear();

				XmlDocument xdoc = new XmlDocument();
				try {
					xdoc.LoadXml(CurrentCssParser.ConfigXMLInnerText.Trim());
				} catch { }
				cachedCssParser = null;
				ProcessLevel(xdoc.SelectNodes("css/levels/level"), null, false, out hasChanges);
				ExpandLevels();
				if (selectedCssElement != null) selectCssElement(selectedCssElement);
				if (tvLevels.SelectedNode == null) {
					if (tvLevels.Nodes.Count > 0)
						tvLevels.SelectedNode = tvLevels.Nodes[0];
				}
				if (tvLevels.SelectedNode != null) tvLevels.SelectedNode.EnsureVisible();
				ShowSelectedCSSElement();
				SetupCssSettingVisibility();
			} finally {
				tvLevels.EndUpdate();
			}
			showCssHasChanges(hasChanges);
		}

		/// <summary>
		/// Before initialization nothing changes. Afterwards the Colors tab is removed when no node
		/// is selected and reinserted as the first tab when one is.
		/// </summary>
		private void SetupCssSettingVisibility() {
			if (_initialized) {
				if (tvLevels.SelectedNode == null)
					HideTabPageColors();
				else
					if (tcMain.TabPages.IndexOf(tpColors) == -1) tcMain.TabPages.Insert(0, tpColors);
			}
		}

		private void HideTabPageColors() {
			if (tcMain.TabPages.IndexOf(tpColors) != -1) tcMain.TabPages.Remove(tpColors);
		}

		/// <summary>
		/// Tolerates bad options XML like the tree parse; fonts are loaded from /OPTIONS/FONTS when
		/// that node exists, otherwise the own font list is cleared.
		/// </summary>
		private void ParseCSSOptions() {
			XmlDocument xdoc = new XmlDocument();
			try {
				xdoc.LoadXml(CurrentCssParser.OptionsXMLInnerText.Trim());
			} catch { }
			XmlNode node = xdoc.SelectSingleNode("/OPTIONS/FONTS");
			if (node != null)
				OwnFontFamilies.LoadFromXml(node, predefinedFonts);
			else
				OwnFontFamilies.Clear();
		}

		#region property selection routines
		/// <summary>
		/// Depth-first search over each root; the first match is selected and the search stops.
		/// </summary>
		private void selectCssElement(CssXmlElement selectedCssElement) {
			foreach (TreeNode node in tvLevels.Nodes) {
				if (selectCssElement(selectedCssElement, node)) return;
			}
		}

		/// <summary>
		/// Elements match on StyleName and ElementName, levels on LevelPath and Name; a level never
		/// matches an element. On a match the node is selected, expanded and scrolled into view,
		/// and true ends the recursion.
		/// </summary>
		private bool selectCssElement(CssXmlElement cssElement, TreeNode currentNode) {
			if ((currentNode != null) && (currentNode.Tag != null) && (currentNode.Tag is CssXmlElement)) {
				CssXmlElement currentCssXmlElement = currentNode.Tag as CssXmlElement;
				//select element
				if (!currentCssXmlElement.IsLevel && !cssElement.IsLevel
						&& currentCssXmlElement.StyleName == cssElement.StyleName && currentCssXmlElement.ElementName == cssElement.ElementName) {
					tvLevels.SelectedNode = currentNode;
					tvLevels.SelectedNode.Expand();
					tvLevels.SelectedNode.EnsureVisible();
					return true;
				}
				//select level
				if (currentCssXmlElement.IsLevel && cssElement.IsLevel
						&& currentCssXmlElement.LevelPath == cssElement.LevelPath && currentCssXmlElement.Name == cssElement.Name) {
					tvLevels.SelectedNode = currentNode;
					currentNode.Expand();
					tvLevels.SelectedNode.EnsureVisible();
					return true;
				}
			}

			foreach (TreeNode node in currentNode.Nodes) {
				bool retVal = selectCssElement(cssElement, node);
				if (retVal) return true;
			}

			return false;
		}



		/// <summary>
		/// Path lookup; returns whether any node matched.
		/// </summary>
		private bool selectCssElement(string path) {
			foreach (TreeNode node in tvLevels.Nodes) {
				if (selectCssElement(path, node)) return true;
			}
			return false;
		}

		/// <summary>
		/// Matches only non-level nodes whose LevelPath equals the path; levels are searched
		/// through but never selected.
		/// </summary>
		private bool selectCssElement(string path, TreeNode currentNode) {
			if ((currentNode != null) && (currentNode.Tag != null) && (currentNode.Tag is CssXmlElement)) {
				CssXmlElement currentCssXmlElement = currentNode.Tag as CssXmlElement;
				//select element
				if (!currentCssXmlElement.IsLevel && currentCssXmlElement.LevelPath == path) {
					tvLevels.SelectedNode = currentNode;
					tvLevels.SelectedNode.Expand();
					tvLevels.SelectedNode.EnsureVisible();
					return true;
				}
			}

			foreach (TreeNode node in currentNode.Nodes) {
				bool retVal = selectCssElement(path, node);
				if (retVal) return true;
			}

			return false;
		}
		#endregion

		/// <summary>
		/// The filter combo holds two fixed entries and an optional third "changed" entry at index
		/// 2. It is added only when two entries exist, so repeated calls do not duplicate it; on
		/// removal a selection of index 2 falls back to index 1.
		/// </summary>
		private void showCssHasChanges(bool value) {
			if (value) {
				//Changed css - only add the missing item
				if (cbSelCss.Items.Count == 2) cbSelCss.Items.Add(getText("cbSelCss.Items:changed"));
			}
			else {
				//No change - remove changes from combo
				if (cbSelCss.Items.Count == 3) {
					int ix = cbSelCss.SelectedIndex;
					cbSelCss.Items.RemoveAt(2);
					if (ix == 2) cbSelCss.SelectedIndex = 1;
				}
			}
		}

		#region Level parse core method
		public void ExpandLevels() {
			foreach (TreeNode node in tvLevels.Nodes) {
				node.Expand();
			}
		}


		/// <summary>
		/// Maps combo index 0, 1, 2 to all, basic, changed; no selection (-1) or any other index
		/// gives basic.
		/// </summary>
		private CssFilterEnum getSelectedCssFilter() {
			switch (cbSelCss.SelectedIndex) {
				case 0:
					return CssFilterEnum.all;
				case 1:
					return CssFilterEnum.basic;
				case 2:
					return CssFilterEnum.changed;
				default:
					return CssFilterEnum.basic; //should never be executed
			}
		}

		/// <summary>
		/// Builds tree nodes for the levels, their elements and, recursively, their sub-levels, and
		/// reports through hasChanges whether any element here or below has an unsaved state.
		/// </summary>
		private void ProcessLevel(XmlNodeList levels, TreeNode parentNode, bool sortNodes, out bool hasChanges) {
			Font elementsFont = null;
			hasChanges = false; ;
			CssFilterEnum filter = getSelectedCssFilter();

			CssXmlElement parentCssXmlElement = null;
			if (parentNode != null && parentNode.Tag != null && parentNode.Tag is CssXmlElement) {
				parentCssXmlElement = parentNode.Tag as CssXmlElement;
			}

			foreach (XmlNode level in levels) {
				CssXmlElement levelCssXmlElement = new CssXmlElement(level, parentCssXmlElement);
				levelCssXmlElement.IsLevel = true;
				// A child of a level whose LevelPath is "/A" and Name "B" gets "/A/B"; root levels
				// keep the path CssXmlElement gives them.
				if (parentCssXmlElement != null) levelCssXmlElement.LevelPath = parentCssXmlElement.LevelPath + "/" + parentCssXmlElement.Name;

				TreeNode levelNode = new TreeNode(levelCssXmlElement.Name);
				levelNode.Tag = levelCssXmlElement;
				levelNode.SelectedImageIndex = levelNode.ImageIndex = 3;
				if (parentNode != null) {
					levelNode.NodeFont = new Font(tvLevels.Font, FontStyle.Regular);
				}

				// A group-setting level collects every element and group into GroupedElements
				// before filtering; the basic filter then shows only elements with Mode "1", while
				// all and changed show every element.
				XmlNodeList elements = level.SelectNodes("elements/element|elements/group");
				bool hasLevelSubNodesVisible = false;
				bool add;
				foreach (XmlNode element in elements) {
					add = false;
					CssXmlElement elementCssXmlElement = new CssXmlElement(element, levelCssXmlElement);
					if (levelCssXmlElement.IsGroupSetting) levelCssXmlElement.GroupedElements.Add(elementCssXmlElement);

					switch (filter) {
						case CssFilterEnum.all:
						case CssFilterEnum.changed:
							add = true;
							break;
						case CssFilterEnum.basic:
							//Note - there is no need to consider isBasicGroup, because its properties are not displayed by css names
							if (elementCssXmlElement.Mode == "1") add = true;
							break;
					}
					if (add) {
						TreeNode elementNode = new TreeNode(elementCssXmlElement.Name);
						elementNode.Tag = elementCssXmlElement;
						if (elementsFont == null) elementsFont = new Font(tvLevels.Font, FontStyle.Regular);
						elementNode.NodeFont = elementsFont;
						elementNode.SelectedImageIndex = elementNode.ImageIndex = 4;

						levelNode.Nodes.Add(elementNode);

						// Change tracking and saved-state marks apply only when the schema can be
						// edited, so a read-only schema never reports changes.
						ElementStateEnum saveState = getNodeSaveState(elementNode);
						if (CanEditActualSchema() && saveState != ElementStateEnum.none) {
							hasLevelSubNodesVisible = true;
							hasChanges = true;
						}
						if (CanEditActualSchema()) {
							showNodeIsSaved(elementNode);
						}
					}
				}

				bool subSort = false;
				// A "sort" attribute on the level's levels node of "1" or "true" (trimmed, any
				// case) makes the recursive call sort this level's child nodes.
				XmlNode subSortAttribute = level.SelectSingleNode("levels/@sort");
				if (subSortAttribute != null) subSort = subSortAttribute.InnerText.Trim() == "1" || subSortAttribute.InnerText.ToLower().Trim() == "true";

				XmlNodeList subLevels = level.SelectNodes("levels/level");
				bool processLevelHasChanges;
				ProcessLevel(subLevels, levelNode, subSort, out processLevelHasChanges);
				if (processLevelHasChanges) hasChanges = true;

				// Levels with no child nodes are never added. Under the changed filter a level
				// also needs a changed element of its own or a change below it.
				if (levelNode.Nodes.Count > 0) {
					bool addLevelNode = true;
					if (filter == CssFilterEnum.changed) {
						addLevelNode = hasLevelSubNodesVisible || processLevelHasChanges;
					}
					if (addLevelNode) {
						if (parentNode != null)
							parentNode.Nodes.Add(levelNode);
						else
							tvLevels.Nodes.Add(levelNode);
						if (CanEditActualSchema()) {
							showNodeIsSaved(levelNode);
						}
					}
				}
			}
			// Sorting runs after all levels are added. sortNodes is true only in recursive calls,
			// which always pass a non-null parentNode; the nodes are copied out, sorted with
			// levelTreeNodeComparer, and re-added in the new order.
			if (sortNodes && parentNode.Nodes.Count > 0) {
				TreeNode[] subnodes = new TreeNode[parentNode.Nodes.Count];
				parentNode.Nodes.CopyTo(subnodes, 0);
				Array.Sort(subnodes, new Comparison<TreeNode>(levelTreeNodeComparer));
				parentNode.Nodes.Clear();
				foreach (TreeNode nd in subnodes) parentNode.Nodes.Add(nd);
			}
		}
		#endregion
		#endregion // Parsing CSS
	}
}

/*
 * Edits an HTML body as plain text in a TextBox, with a rendered preview above it. The preview is
 * refreshed from that text whenever the text, the mode or the control size changes. Setting
 * HtmlBodyCode raises the loading flag, so the TextChanged handler skips change tracking, while
 * typing by the user sets IsCodeChanged and raises CodeChanged. The mode button and SwitchMode
 * both go through setMode, which stores the mode, re-applies the layout and raises OnSwitchMode
 * only on a real change. Full-screen editing runs a second editor in a modal form and copies its
 * text back only when the edit was confirmed and changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Misc.FileLog;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Editor HTML obsahu stranky (tela dokumentu): zdrojovy text s listou znacek (TextEditToolBar).
	/// V navrhovem rezimu (DesignMode) je nad zdrojem nahled vykreslene stranky (AVHTMLLabel),
	/// v textovem jen zdroj; SwitchMode rezimy prepina a vyvola OnSwitchMode (InvokedByUser u
	/// prepnuti tlacitkem). WysiwygModeDisabled navrhovy rezim vypne. HtmlBodyCode je kod, jak byl
	/// napsan, XhtmlBodyCode kod s prazdnymi znackami uzavrenymi podle XHTML. Zmena kodu uzivatelem
	/// vyvola CodeChanged a nastavi IsCodeChanged.
	/// </summary>
	public class WYSIWYGEditor : UserControl
	{
		/// <summary>
		/// Matches an opening tag of one of the listed void elements, with its attributes taken
		/// lazily and any trailing whitespace and slash dropped. The word boundary keeps longer
		/// names such as "&lt;bra&gt;" out. For example, "&lt;BR class=x&gt;" and "&lt;br/&gt;"
		/// become "&lt;br class=x /&gt;" and "&lt;br /&gt;", and an already closed "&lt;br /&gt;"
		/// comes out unchanged.
		/// </summary>
		private static readonly Regex voidTagRegex = new Regex(@"<(br|hr|img|input|meta|link)\b([^>]*?)\s*/?>", RegexOptions.IgnoreCase | RegexOptions.Compiled);

		private readonly TextEditToolBar toolBar = new TextEditToolBar();
		private readonly ToolStripButton btnMode = new ToolStripButton("Náhled");
		private readonly ToolStripButton btnFullScreen = new ToolStripButton("Celá obrazovka");
		private readonly SplitContainer split = new SplitContainer();
		private readonly Panel previewPanel = new Panel();
		private readonly AVHTMLLabel preview = new AVHTMLLabel();
		private readonly TextBox source = new TextBox();
		/// <summary>
		/// Stored mode chosen by the user or caller. The effective mode is the DesignMode property,
		/// which is also false whenever wysiwygModeDisabled is set.
		/// </summary>
		private bool designMode = true;
		private bool wysiwygModeDisabled;
		/// <summary>
		/// True only while HtmlBodyCode writes the text box. TextBox.TextChanged fires inside that
		/// assignment, and this flag stops the write from counting as a user edit.
		/// </summary>
		private bool loading;

		public WYSIWYGEditor()
		{
			source.Multiline = true;
			source.ScrollBars = ScrollBars.Both;
			source.AcceptsReturn = true;
			source.AcceptsTab = true;
			source.WordWrap = true;
			source.Dock = DockStyle.Fill;
			source.Font = new Font(FontFamily.GenericMonospace, 9f);
			source.TextChanged += source_TextChanged;

			preview.AutoHeight = true;
			preview.Dock = DockStyle.Top;
			preview.BackColor = SystemColors.Window;
			previewPanel.AutoScroll = true;
			previewPanel.BackColor = SystemColors.Window;
			previewPanel.Dock = DockStyle.Fill;
			previewPanel.Controls.Add(preview);

			split.Dock = DockStyle.Fill;
			split.Orientation = Orientation.Horizontal;
			split.Panel1.Controls.Add(previewPanel);
			split.Panel2.Controls.Add(source);

			btnMode.CheckOnClick = true;
			btnMode.Checked = true;
			// CheckOnClick has already flipped the button's Checked state before Click runs.
			// setMode then toggles the stored mode and applyMode sets Checked back to match the
			// actual mode.
			btnMode.Click += (sender, e) => switchMode(true);
			btnFullScreen.Click += (sender, e) => showFullScreen();
			toolBar.ToolStrip.Items.Add(new ToolStripSeparator());
			toolBar.ToolStrip.Items.Add(btnMode);
			toolBar.ToolStrip.Items.Add(btnFullScreen);
			// The toolbar's own edit button is hidden because this control supplies the mode and
			// full-screen buttons instead.
			toolBar.btnEdit.Visible = false;
			toolBar.TextBox = source;
			toolBar.Dock = DockStyle.Top;
			toolBar.ImageInserted += (sender, e) => WasImageInserted = true;

			// Docking runs in reverse order of adding, so the toolbar added last takes its strip
			// at the top first and the split fills what remains.
			Controls.Add(split);
			Controls.Add(toolBar);
			Size = new Size(400, 300);
			IsFullScreenEnabled = true;
			WarnOnDataLost = true;
			KeepSourceInTextMode = true;
			// Syncs the collapsed preview panel and the mode button with the initial design mode
			// before the control is shown.
			applyMode();
		}

		/// <summary>
		/// Zmena kodu uzivatelem.
		/// </summary>
		public event EventHandler CodeChanged;

		/// <summary>
		/// Prepnuti navrhoveho a textoveho rezimu.
		/// </summary>
		public event EventHandler<UIChangedEventArgs> OnSwitchMode;

		#region Vlastnosti

		/// <summary>
		/// Kod tela dokumentu, jak je napsan.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string HtmlBodyCode
		{
			get { return source.Text; }
			set
			{
				// The flag is cleared in finally so that an exception while setting the text
				// cannot leave later user edits untracked. A null value is stored as an empty
				// string.
				loading = true;
				try
				{
					source.Text = value ?? string.Empty;
				}
				finally
				{
					loading = false;
				}
				// A freshly loaded text counts as unchanged. The preview is refreshed explicitly
				// here, because the change handler only does so in design mode.
				IsCodeChanged = false;
				updatePreview();
			}
		}

		/// <summary>
		/// Kod tela dokumentu s prazdnymi znackami (br, hr, img, ...) uzavrenymi podle XHTML.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string XhtmlBodyCode
		{
			// Only the tag name is lower-cased and the tag is rewritten in self-closing form. The
			// attribute text is kept as written, and the source text box is not modified.
			get { return voidTagRegex.Replace(source.Text, m => "<" + m.Groups[1].Value.ToLowerInvariant() + m.Groups[2].Value + " />"); }
			set { HtmlBodyCode = value; }
		}

		/// <summary>
		/// Navrhovy rezim (nahled stranky nad zdrojem); bez WysiwygModeDisabled.
		/// </summary>
		public new bool DesignMode
		{
			// Hides Component.DesignMode, so inside this class DesignMode means the editor's
			// preview mode, not hosting in a form designer.
			get { return designMode && !wysiwygModeDisabled; }
			// Assigning this property switches the mode without raising OnSwitchMode; only
			// SwitchMode and the mode button raise it.
			set { designMode = value; applyMode(); }
		}

		public bool WysiwygModeDisabled
		{
			get { return wysiwygModeDisabled; }
			set { wysiwygModeDisabled = value; applyMode(); }
		}

		[Browsable(false)]
		public bool IsCodeChanged { get; private set; }

		public bool WasImageInserted { get; set; }

		public bool ReadOnly
		{
			get { return source.ReadOnly; }
			set { source.ReadOnly = value; toolBar.Enabled = !value; }
		}

		public bool InsertImageEnabled
		{
			get { return toolBar.InsertImageEnabled; }
			set { toolBar.InsertImageEnabled = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<string> LocalImages
		{
			get { return toolBar.LocalImages; }
			set { toolBar.LocalImages = value; }
		}

		public string LocalImagesRoot
		{
			get { return toolBar.LocalImagesRoot; }
			set { toolBar.LocalImagesRoot = value; }
		}

		public string Domain
		{
			get { return toolBar.Domain; }
			set { toolBar.Domain = value; }
		}

		/// <summary>
		/// Protokol chyb editoru.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FileLog FileLog { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FormPlacementManager FormPlacementManager
		{
			get { return toolBar.FormPlacementManager; }
			set { toolBar.FormPlacementManager = value; }
		}

		public bool IsFullScreenEnabled
		{
			get { return btnFullScreen.Visible; }
			set { btnFullScreen.Visible = value; }
		}

		/// <summary>
		/// Relativni adresy obrazku se prijimaji i mimo LocalImages.
		/// </summary>
		public bool AllowAllRelativeImages { get; set; }

		/// <summary>
		/// Pri prepnuti do textoveho rezimu zustava zdroj, jak byl napsan.
		/// </summary>
		public bool KeepSourceInTextMode { get; set; }

		/// <summary>
		/// Pred zahozenim neulozenych zmen (zavreni cele obrazovky bez potvrzeni) se editor zepta.
		/// </summary>
		public bool WarnOnDataLost { get; set; }

		#endregion

		#region Rezimy

		/// <summary>
		/// Prepne do navrhoveho (designMode) nebo textoveho rezimu.
		/// </summary>
		public void SwitchMode(bool designMode)
		{
			setMode(designMode, false);
		}

		private void switchMode(bool invokedByUser)
		{
			setMode(!designMode, invokedByUser);
		}

		private void setMode(bool design, bool invokedByUser)
		{
			// When the preview mode is disabled, or the requested mode is already active, nothing
			// changes and no event is raised. applyMode still runs to resync the button's Checked
			// state after a click.
			if (wysiwygModeDisabled || designMode == design)
			{
				applyMode();
				return;
			}
			designMode = design;
			applyMode();
			if (OnSwitchMode != null) OnSwitchMode(this, new UIChangedEventArgs(invokedByUser));
		}

		private void applyMode()
		{
			// Reads the property rather than the field, so a disabled preview mode always
			// collapses the preview panel even if designMode is still true.
			bool design = DesignMode;
			split.Panel1Collapsed = !design;
			btnMode.Visible = !wysiwygModeDisabled;
			btnMode.Checked = design;
			updatePreview();
		}

		private void updatePreview()
		{
			// In text mode the preview is not rendered at all; it is rebuilt from the current text
			// when design mode comes back.
			if (!DesignMode) return;
			try
			{
				// Keeps the preview at least 10 px wide. For example, a panel with client width 0
				// still gives a 10 px label. Its height follows its content, and the panel scrolls
				// it.
				preview.Width = Math.Max(10, previewPanel.ClientSize.Width);
				preview.Text = source.Text;
			}
			catch (Exception ex)
			{
				// Rendering errors are logged when a FileLog is set and otherwise dropped, so a
				// bad fragment never stops editing of the source.
				if (FileLog != null) FileLog.LogException(ex, "WYSIWYGEditor preview");
			}
		}

		private void source_TextChanged(object sender, EventArgs e)
		{
			// The preview is refreshed before the loading check, so it also follows text written
			// by HtmlBodyCode.
			updatePreview();
			if (loading) return;
			IsCodeChanged = true;
			if (CodeChanged != null) CodeChanged(this, EventArgs.Empty);
		}

		private void showFullScreen()
		{
			// The form is disposed when the using block ends, together with the second editor and
			// the OK button it contains.
			using (Form form = new Form())
			{
				WYSIWYGEditor editor = new WYSIWYGEditor();
				editor.Dock = DockStyle.Fill;
				editor.IsFullScreenEnabled = false;
				// WysiwygModeDisabled is copied before DesignMode. DesignMode here is the
				// effective value, so a disabled mode arrives as text mode.
				editor.WysiwygModeDisabled = wysiwygModeDisabled;
				editor.DesignMode = DesignMode;
				editor.InsertImageEnabled = InsertImageEnabled;
				editor.LocalImages = LocalImages;
				editor.LocalImagesRoot = LocalImagesRoot;
				editor.Domain = Domain;
				editor.ReadOnly = ReadOnly;
				// The text is assigned through HtmlBodyCode, so the second editor starts with
				// IsCodeChanged false and only real edits there count.
				editor.HtmlBodyCode = HtmlBodyCode;
				Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
				form.Text = FindForm() != null ? FindForm().Text : string.Empty;
				form.WindowState = FormWindowState.Maximized;
				form.Controls.Add(editor);
				form.Controls.Add(ok);
				form.FormClosing += (sender, e) =>
				{
					// The user is asked only when the form is closed without OK, the copy was
					// edited, and WarnOnDataLost is set. Any answer other than Yes cancels the
					// close.
					if (form.DialogResult != DialogResult.OK && editor.IsCodeChanged && WarnOnDataLost
						&& MessageBox.Show(form, toolBarText("DataLost", "Zahodit provedené změny?"), form.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
						e.Cancel = true;
				};
				if (form.ShowDialog(FindForm()) == DialogResult.OK && editor.IsCodeChanged)
				{
					// This assignment is not guarded by loading, so this editor marks itself
					// changed and raises CodeChanged as if the user had typed the text.
					source.Text = editor.HtmlBodyCode;
					// OR-ing keeps an earlier image insertion flagged even if none happened in the
					// full-screen editor.
					WasImageInserted |= editor.WasImageInserted;
				}
			}
		}

		#endregion

		/// <summary>
		/// Prelozi texty editoru.
		/// </summary>
		public void UpdateGui(LanguageManager languageManager)
		{
			toolBar.UpdateGui(languageManager);
			// The current caption serves as the fallback, so a missing translation keeps the
			// existing text. Lookups read toolBar.LanguageManager rather than the argument, which
			// is why the toolbar is updated first.
			btnMode.Text = toolBarText("DesignMode", btnMode.Text);
			btnFullScreen.Text = toolBarText("FullScreen", btnFullScreen.Text);
		}

		private string toolBarText(string key, string defaultText)
		{
			string value = toolBar.LanguageManager != null ? toolBar.LanguageManager.GetString("WYSIWYGEditor." + key) : null;
			// Keys are prefixed with "WYSIWYGEditor.". Both a missing language manager and an
			// empty translation yield defaultText.
			return string.IsNullOrEmpty(value) ? defaultText : value;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Re-sets the preview width so the rendered page wraps to the new panel width.
			updatePreview();
		}
	}
}

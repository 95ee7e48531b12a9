/*
 * Provides a toolbar control that edits HTML markup inside an attached TextBoxBase. Bold, italic,
 * underline and link all go through WrapSelection, which replaces the current selection with the
 * selection wrapped in tags. Image insertion picks a path from LocalImages or a file dialog and
 * turns it into a forward-slash src relative to LocalImagesRoot. The edit button copies the text
 * into a WYSIWYG editor in a modal form and copies it back only on OK, and the load button
 * replaces the text with a UTF-8 file. Every editing action returns early while TextBox is unset
 * or read-only, and localized strings come through text(), which falls back to built-in Czech
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Lista pro upravu HTML textu v poli TextBox: tucne, kurziva, podtrzeni (obali vybrany text
	/// znackou), odkaz, obrazek (s InsertImageEnabled; z LocalImages v LocalImagesRoot nebo ze
	/// souboru), uprava v editoru WYSIWYG (btnEdit), nacteni textu ze souboru (btnLoadFile) a
	/// zpet (UndoVisible, OnUndoClicked).
	/// </summary>
	public class TextEditToolBar : UserControl
	{
		private readonly ToolStrip toolStrip = new ToolStrip();
		private readonly ToolStripButton btnBold = new ToolStripButton("B");
		private readonly ToolStripButton btnItalic = new ToolStripButton("I");
		private readonly ToolStripButton btnUnderline = new ToolStripButton("U");
		private readonly ToolStripButton btnLink = new ToolStripButton("Odkaz");
		private readonly ToolStripButton btnImage = new ToolStripButton("Obrázek");
		private readonly ToolStripButton btnUndo = new ToolStripButton("Zpět");
		/// <summary>
		/// Null until the TextBox property is set; every editing action checks it before touching
		/// the field.
		/// </summary>
		private TextBoxBase textBox;

		/// <summary>
		/// Uprava textu v editoru WYSIWYG.
		/// </summary>
		public readonly ToolStripButton btnEdit = new ToolStripButton("Upravit");

		/// <summary>
		/// Nacteni textu ze souboru.
		/// </summary>
		public readonly ToolStripButton btnLoadFile = new ToolStripButton("Ze souboru");

		public TextEditToolBar()
		{
			// Each letter button gets a font derived from the strip's font, so the button itself
			// previews its style.
			btnBold.Font = new Font(toolStrip.Font, FontStyle.Bold);
			btnItalic.Font = new Font(toolStrip.Font, FontStyle.Italic);
			btnUnderline.Font = new Font(toolStrip.Font, FontStyle.Underline);
			btnBold.Click += (sender, e) => WrapSelection("<b>", "</b>");
			btnItalic.Click += (sender, e) => WrapSelection("<i>", "</i>");
			btnUnderline.Click += (sender, e) => WrapSelection("<u>", "</u>");
			btnLink.Click += (sender, e) => insertLink();
			btnImage.Click += (sender, e) => InsertImage();
			btnEdit.Click += (sender, e) => editInEditor();
			btnLoadFile.Click += (sender, e) => loadFile();
			// The toolbar performs no undo itself; it only raises OnUndoClicked for the owner to
			// handle.
			btnUndo.Click += (sender, e) => { if (OnUndoClicked != null) OnUndoClicked(this, EventArgs.Empty); };
			// The image button starts hidden, so inserting images stays off until
			// InsertImageEnabled is set to true.
			btnImage.Visible = false;
			toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			toolStrip.Dock = DockStyle.Fill;
			toolStrip.Items.AddRange(new ToolStripItem[] { btnBold, btnItalic, btnUnderline, new ToolStripSeparator(), btnLink, btnImage,
				new ToolStripSeparator(), btnEdit, btnLoadFile, btnUndo });
			Controls.Add(toolStrip);
			// The control's height is set after the strip is added, so the control is exactly one
			// strip tall.
			Height = toolStrip.Height;
		}

		/// <summary>
		/// Kliknuti na Zpet.
		/// </summary>
		public event EventHandler OnUndoClicked;

		/// <summary>
		/// Vlozeni obrazku (WasImageInserted u editoru).
		/// </summary>
		public event EventHandler ImageInserted;

		#region Vlastnosti

		/// <summary>
		/// Upravovane pole.
		/// </summary>
		public TextBoxBase TextBox
		{
			get { return textBox; }
			set { textBox = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LanguageManager LanguageManager { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FormPlacementManager FormPlacementManager { get; set; }

		/// <summary>
		/// Domena obchodu (adresy odkazu a obrazku).
		/// </summary>
		public string Domain { get; set; }

		public bool InsertImageEnabled
		{
			get { return btnImage.Visible; }
			set { btnImage.Visible = value; }
		}

		/// <summary>
		/// Soubory obrazku nabizene k vlozeni (cesty pod LocalImagesRoot).
		/// </summary>
		public List<string> LocalImages { get; set; }

		public string LocalImagesRoot { get; set; }

		public bool UndoVisible
		{
			get { return btnUndo.Visible; }
			set { btnUndo.Visible = value; }
		}

		/// <summary>
		/// Lista s tlacitky (pro pridani dalsich).
		/// </summary>
		[Browsable(false)]
		public ToolStrip ToolStrip
		{
			get { return toolStrip; }
		}

		#endregion

		#region Uprava textu

		/// <summary>
		/// Obali vybrany text znackami (bez vyberu je vlozi na pozici kurzoru).
		/// </summary>
		public void WrapSelection(string startTag, string endTag)
		{
			if (textBox == null || textBox.ReadOnly) return;
			int start = textBox.SelectionStart;
			string selected = textBox.SelectedText;
			// Example: in "abcd" with "cd" selected (start 2), wrapping with <b> and </b> gives
			// "ab<b>cd</b>", and the selection moves to start 2+3=5 with length 2, so "cd" stays
			// selected inside the tags; with no selection the cursor ends up between the two tags.
			textBox.SelectedText = startTag + selected + endTag;
			textBox.SelectionStart = start + startTag.Length;
			textBox.SelectionLength = selected.Length;
			textBox.Focus();
		}

		private void insertLink()
		{
			if (textBox == null || textBox.ReadOnly) return;
			string url;
			string caption = text("LinkCaption", "Odkaz");
			// The dialog returning false (cancel) or an address that is blank after trimming
			// aborts without changing the text.
			if (!InputQuery.Show(caption, caption, caption, text("LinkAddress", "Adresa:"), "http://", null, out url) || url.Trim().Length == 0)
				return;
			// The trimmed address is HTML-encoded, so a quote in it cannot end the href attribute
			// early.
			WrapSelection("<a href=\"" + System.Net.WebUtility.HtmlEncode(url.Trim()) + "\">", "</a>");
		}

		/// <summary>
		/// Vlozi obrazek: vyber z LocalImages, jinak soubor z disku.
		/// </summary>
		public void InsertImage()
		{
			if (textBox == null || textBox.ReadOnly) return;
			// A non-empty LocalImages list is offered instead of the disk dialog; an empty or null
			// list falls back to the file dialog.
			string file = LocalImages != null && LocalImages.Count > 0 ? selectLocalImage() : selectImageFile();
			if (string.IsNullOrEmpty(file)) return;
			// Unlike WrapSelection, this replaces the selected text instead of keeping it.
			textBox.SelectedText = "<img src=\"" + imageSource(file) + "\" alt=\"\" />";
			if (ImageInserted != null) ImageInserted(this, EventArgs.Empty);
		}

		private string imageSource(string file)
		{
			string root = LocalImagesRoot;
			// Example: with root "C:\shop\img" and file "C:\shop\img\a\b.png", the root and
			// leading slash are removed and the result is "a/b.png"; a path outside the root keeps
			// its full form with backslashes turned into slashes.
			if (!string.IsNullOrEmpty(root) && Path.IsPathRooted(file) && file.StartsWith(root, StringComparison.OrdinalIgnoreCase))
				file = file.Substring(root.Length).TrimStart('\\', '/');
			return file.Replace('\\', '/');
		}

		private string selectLocalImage()
		{
			using (Form form = new Form())
			using (ListBox list = new ListBox())
			{
				form.Text = text("SelectImage", "Vložit obrázek");
				form.StartPosition = FormStartPosition.CenterParent;
				form.Size = new Size(360, 300);
				list.Dock = DockStyle.Fill;
				list.Items.AddRange(LocalImages.ToArray());
				// The list form has no OK button, so a double-click on an item is the only way to
				// return OK; closing the window returns null.
				list.DoubleClick += (sender, e) => form.DialogResult = DialogResult.OK;
				form.Controls.Add(list);
				if (list.Items.Count > 0) list.SelectedIndex = 0;
				return form.ShowDialog(FindForm()) == DialogResult.OK ? list.SelectedItem as string : null;
			}
		}

		private string selectImageFile()
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				// The first filter entry lists picture types and the second allows any file.
				dialog.Filter = "Obrázky|*.png;*.jpg;*.jpeg;*.gif;*.bmp|*.*|*.*";
				if (!string.IsNullOrEmpty(LocalImagesRoot) && Directory.Exists(LocalImagesRoot)) dialog.InitialDirectory = LocalImagesRoot;
				return dialog.ShowDialog(FindForm()) == DialogResult.OK ? dialog.FileName : null;
			}
		}

		private void editInEditor()
		{
			if (textBox == null || textBox.ReadOnly) return;
			using (Form form = new Form())
			{
				// The editor receives the same domain, image settings and current text as the
				// toolbar, so images inserted there follow the same rules.
				WYSIWYGEditor editor = new WYSIWYGEditor();
				editor.Dock = DockStyle.Fill;
				editor.Domain = Domain;
				editor.LocalImages = LocalImages;
				editor.LocalImagesRoot = LocalImagesRoot;
				editor.InsertImageEnabled = InsertImageEnabled;
				editor.HtmlBodyCode = textBox.Text;
				if (LanguageManager != null) editor.UpdateGui(LanguageManager);
				Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
				form.Text = btnEdit.Text;
				form.Size = new Size(700, 500);
				form.StartPosition = FormStartPosition.CenterParent;
				form.Controls.Add(editor);
				form.Controls.Add(ok);
				// No accept button is set, so pressing Enter while typing in the editor does not
				// close the dialog with OK.
				form.AcceptButton = null;
				if (FormPlacementManager != null) FormPlacementManager.RegisterForm(form, "TextEditToolBar");
				// The text is written back only on OK; closing the form any other way leaves the
				// field unchanged.
				if (form.ShowDialog(FindForm()) == DialogResult.OK)
					textBox.Text = editor.HtmlBodyCode;
			}
		}

		private void loadFile()
		{
			if (textBox == null || textBox.ReadOnly) return;
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "HTML, text|*.htm;*.html;*.txt|*.*|*.*";
				if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
					textBox.Text = File.ReadAllText(dialog.FileName, Encoding.UTF8);
			}
		}

		#endregion

		/// <summary>
		/// Prelozi texty tlacitek.
		/// </summary>
		public void UpdateGui(LanguageManager languageManager)
		{
			// The manager is stored so that later text() calls, in the link dialog and image
			// selection, use the same language.
			LanguageManager = languageManager;
			btnBold.ToolTipText = text("Bold", "Tučně");
			btnItalic.ToolTipText = text("Italic", "Kurzíva");
			btnUnderline.ToolTipText = text("Underline", "Podtržení");
			// The current caption is the fallback, so a missing key keeps whatever text the button
			// already shows.
			btnLink.Text = text("Link", btnLink.Text);
			btnImage.Text = text("Image", btnImage.Text);
			btnUndo.Text = text("Undo", btnUndo.Text);
		}

		private string text(string key, string defaultText)
		{
			// Keys are looked up with the "TextEditToolBar." prefix; a null manager or an empty
			// translation yields the default text.
			string value = LanguageManager != null ? LanguageManager.GetString("TextEditToolBar." + key) : null;
			return string.IsNullOrEmpty(value) ? defaultText : value;
		}
	}
}

/*
 * A modal dialog for adding or editing a link reference: either a local file path or a remote
 * address, plus a description, a window position and an optional icon image. The caller sets
 * Infrastructure and EditMode and calls UpdateGui. It may then call LoadUrlReference to fill the
 * fields from an existing reference, and afterwards shows the form and reads IsLocal, Url,
 * Description, Position and IconFile. The text and radio handlers call DataChanged, which enables
 * OK only when a description and the chosen address are filled. Handlers catch their exceptions
 * and log them through ProtocolSender instead of letting them escape.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Misc;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.UrlReferences
{
	/// <summary>
	/// Dialog pro vyber url reference
	/// </summary>
	public class UrlReferenceSelect : System.Windows.Forms.Form
	{
		/// <summary>
		/// Config section name used with SQLConfig; together with LAST_OPEN_PATH_KEY it stores the
		/// folder the file dialog last opened.
		/// </summary>
		public static readonly string SECTION = "UrlReferenceSelect";
		/// <summary>
		/// The key includes the machine and user name, so each machine and user keeps its own last
		/// folder. For example, machine HOST and user u give "HOST.u.LastOpenPath".
		/// </summary>
		public static readonly string LAST_OPEN_PATH_KEY = string.Format("{0}.{1}.LastOpenPath", Environment.MachineName, Environment.UserName);

		#region Data & Properaties
		/// <summary>
		/// Supplies LanguageManager for every localized text and SQLConfig for the remembered
		/// folder. UpdateGui, button3_Click and LoadUrlReference dereference it, so it must be set
		/// before any of them run.
		/// </summary>
		DesignerInfrastructure infrastructure = null;
		string _Url;

		public DesignerInfrastructure Infrastructure
		{
			get { return infrastructure; }
			set { infrastructure = value; }
		}

		/// <summary>
		/// Only UpdateGui reads this, to pick the add or edit title, so it must be set before
		/// UpdateGui is called.
		/// </summary>
		bool _EditMode = false;
		/// <summary>
		/// DataChanged sets this on each edit, including the radio selection made in the
		/// constructor.
		/// </summary>
		bool _DataChanged = false;

		public bool EditMode
		{
			get { return _EditMode; }
			set { _EditMode = value; }
		}

		private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpClientArea;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button button1;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit txRemoteUrl;
		private System.Windows.Forms.RadioButton rbLocal;
		private System.Windows.Forms.RadioButton rbRemote;
		private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpHeader;
		private System.Windows.Forms.Button btnOpenDlg;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit txLocalFile;
		private System.Windows.Forms.OpenFileDialog oFD;
		private Quaretix.InShop.Designer.GUI.Components.AVThinPanel tpDesc;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit txName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cbPosition;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.WebBrowser webBrowser1;
		private System.Windows.Forms.Button btnChangeIcon;
		private System.Windows.Forms.OpenFileDialog odIcon;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnDeleteIcon;
		private System.Windows.Forms.Panel panel3;
		private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel pbImage;
		private System.Windows.Forms.ToolTip toolTip1;
		
		/// <summary>
		/// Holds either a path picked from disk by btnIcon_Click or the stored icon name copied
		/// from a reference by LoadUrlReference. An empty string means no icon.
		/// </summary>
		private string _IconFile = string.Empty;

		public bool IsLocal
		{
			get { return rbLocal.Checked; }
		}

		public string Description
		{
			get { return txName.Text; }
		}

		/// <summary>
		/// Only the box that matches the radio choice counts. For example, a typed remote address
		/// followed by a switch to Local file returns the local box text, and the remote text is
		/// kept but not used.
		/// </summary>
		public string Url
		{
			get 
			{
				if (IsLocal) return txLocalFile.Text;
				else return txRemoteUrl.Text;
			}
		}

		public short Position
		{
			get
			{
				// SelectedItem.ToString() is the enum member name. A name that is not defined
				// falls back to SingleTab.
				if (Enum.IsDefined(typeof(BusinessLayer.URLReference.EnumUrlWindowPosition), cbPosition.SelectedItem.ToString()))
				{
					// For example, the TabPage item gives "TabPage", which parses back to the enum
					// and is returned as its numeric short value.
					return (short)(BusinessLayer.URLReference.EnumUrlWindowPosition)Enum.Parse(typeof(BusinessLayer.URLReference.EnumUrlWindowPosition), cbPosition.SelectedItem.ToString(), true);
				}
				return (short)BusinessLayer.URLReference.EnumUrlWindowPosition.SingleTab;
			}
			set
			{
				// The combo holds boxed enum values, so the short is cast back to the enum for
				// SelectedItem to match an item. This needs the items that UpdateGui adds.
				cbPosition.SelectedItem = (BusinessLayer.URLReference.EnumUrlWindowPosition)value;
			}
		}

		public string IconFile
		{
			get { return _IconFile; }
		}

		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public UrlReferenceSelect()
		{
			// Creates and wires the controls, including the CheckedChanged handlers, so it has to
			// run before rbLocal is touched below.
			InitializeComponent();
			// Checking here raises rbLocal_CheckedChanged, which enables the local-file controls
			// and runs DataChanged. OK stays disabled because all fields are empty.
			rbLocal.Checked = true;
		}

		#region GUI


		/// <summary>
		/// Aktualizuje GUI na zaklade jazyka
		/// </summary>
		public void UpdateGui()
		{
			// BeginUpdate and EndUpdate stop redrawing while the items are rebuilt, and the
			// finally block ensures EndUpdate runs even if a localized lookup throws.
			cbPosition.BeginUpdate();
			try
			{
				// Clearing first keeps repeated UpdateGui calls from adding the three items again.
				cbPosition.Items.Clear();

				// The items are the enum values themselves. cbPosition_Format supplies their
				// displayed text, and Position converts between them and the short value.
				cbPosition.Items.Add(BusinessLayer.URLReference.EnumUrlWindowPosition.SingleTab);
				cbPosition.Items.Add(BusinessLayer.URLReference.EnumUrlWindowPosition.TabPage);
				cbPosition.Items.Add(BusinessLayer.URLReference.EnumUrlWindowPosition.NewWindow);
				// Index 1 is TabPage, following the order of the Adds above.
				cbPosition.SelectedIndex = 1;

				// This replaces the designer filter with the localized one and needs
				// Infrastructure to be set.
				oFD.Filter = infrastructure.LanguageManager.GetString(StringId.MultimediaSelectInternetView);
			}
			finally
			{
				cbPosition.EndUpdate();
			}

			// Resets only the preview to the no-icon state. _IconFile is not cleared here.
			pbImage.BackgroundImage = null;
			pbImage.Text = infrastructure.LanguageManager.GetString(StringId.NoIcon);

			label1.Text = infrastructure.LanguageManager.GetString(StringId.InternetPageOpenOptions);
	
			// vratime jazyk a line-style tlacitek zpet - protoze je nastavil dialog pro multimedia
			if (_EditMode)
				this.Text = infrastructure.LanguageManager.GetString(StringId.InternetPageEditDlgHeader);
			else
				this.Text = infrastructure.LanguageManager.GetString(StringId.InternetPageAddDlgHeader);

			tpHeader.Text = this.Text;

			GUI.Components.ThemeColorManager.ThemeForm(this);


			// The icon buttons show only images, so their meaning comes from these localized
			// tooltips.
			label2.Text = infrastructure.LanguageManager.GetString(StringId.Image);

			toolTip1.SetToolTip(this.btnDeleteIcon, infrastructure.LanguageManager.GetString(StringId.Delete));
			toolTip1.SetToolTip(this.btnChangeIcon, infrastructure.LanguageManager.GetString(StringId.Change));
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// Namapuje startupovy adresar a otevre dialog pro vyber souboru
		/// </summary>
		private void button3_Click(object sender, System.EventArgs e)
		{
			try
			{
				// InitialDirectory is set only once a folder has been stored.
				if (infrastructure.SQLConfig.ValueExists(SECTION, LAST_OPEN_PATH_KEY)) oFD.InitialDirectory =  infrastructure.SQLConfig.ReadString(SECTION, LAST_OPEN_PATH_KEY);

				// On cancel neither the path box nor the stored folder changes.
				if (oFD.ShowDialog(this) == DialogResult.OK)
				{
					// Setting the text raises txLocalFile_TextChanged, which re-evaluates OK and
					// may fill an empty description from the file name.
					txLocalFile.Text = oFD.FileName;
					// This stores the folder of the chosen file, not the file itself.
					infrastructure.SQLConfig.WriteValue(SECTION, LAST_OPEN_PATH_KEY, System.IO.Path.GetDirectoryName(oFD.FileName));
				}
			}
			catch (Exception ex)
			{
				// A failure, for example in reading or writing the config, is logged and the
				// dialog stays open.
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}
		#endregion

		#region Internal Methods

		/// <summary>
		/// Nastavi ovladace tak, aby odpovidali referenci
		/// </summary>
		public void LoadUrlReference(BusinessLayer.URLReference reference, SQLFS.SQLFileSystem sqlfilesystem)
		{
			// Call this after UpdateGui, which resets the position to TabPage and clears the icon
			// preview and would overwrite what is loaded here. Exceptions are only logged, so a
			// failure can leave the dialog partly filled.
			try
			{
				// Only a web link (OuterWWW, as OtherUrlReferences stores it) loads as a remote URL.
				// Every other type goes into the local-file box.
				if (reference.ReferenceType == (short)BusinessLayer.URLReferenceTypes.OuterWWW)
				{
					// Checking this raises rbLocal_CheckedChanged, which enables the URL box,
					// disables the file box and browse button, and moves focus.
					rbRemote.Checked = true;
					txRemoteUrl.Text = reference.URLAddress;

					// A stored file can be looked up only when both the icon name and its file
					// Guid are known.
					if (reference.Icon != string.Empty && reference.IconGuid != string.Empty)
					{
						// In this block the files are loaded under the hash of reference.Guid.
						sqlfilesystem.LoadFilesFromLevel(SQLFS.SQLLevels.SQLL_KATALOG, Quaretix.InShop.Misc.General.StringUtils.GetHashCodeInvariant(reference.Guid));
						// A null result means no stored file has this ID, which is handled in the
						// else branch.
						SQLFS.SQLFile sqlfile = sqlfilesystem.GetFileByID(reference.IconGuid);
						if (sqlfile != null)
						{
							// The stream is not closed because the image read from it stays in use
							// as the background.
							System.IO.MemoryStream ms = new System.IO.MemoryStream();
							// The stored bytes are copied into memory so the image can be decoded
							// from them.
							sqlfile.WriteDataToStream(ms);
							System.Drawing.Image image = System.Drawing.Image.FromStream(ms);

							// Stretch is used only when the image is larger than the panel in both
							// directions, otherwise Center. With the 86x75 panel, 100x80 stretches
							// and 100x50 is centred.
							if (pbImage.Height < image.Height && pbImage.Width < image.Width)
								pbImage.BackgroundImageLayout = ImageLayout.Stretch;
							else if (pbImage.Height < image.Height || pbImage.Width < image.Width)
								pbImage.BackgroundImageLayout = ImageLayout.Center;
							else 
								pbImage.BackgroundImageLayout = ImageLayout.Center;

							pbImage.BackgroundImage = image;

							// Here IconFile takes the reference's stored icon name rather than a
							// path picked from disk.
							_IconFile = reference.Icon;
							pbImage.Text = string.Empty;

							toolTip1.SetToolTip(pbImage, System.IO.Path.GetFileName(reference.Icon));
						}
						else
						{
							// The icon name is kept even when the stored file is missing, so
							// IconFile still returns it.
							_IconFile = reference.Icon;
							pbImage.BackgroundImage = null;
							pbImage.Text = infrastructure.LanguageManager.GetString(StringId.IconNotFound);
							toolTip1.SetToolTip(pbImage, System.IO.Path.GetFileName(reference.Icon));
						}
					}
				}
				else
				{
					rbLocal.Checked = true;
					// This raises txLocalFile_TextChanged, which can fill an empty description
					// from the file name before the reference's own description is set below.
					txLocalFile.Text = reference.URLAddress;
				}

				// Set after the address so that the reference's description replaces any name
				// filled in from the file name.
				txName.Text = reference.Description;
				// This overrides the TabPage default chosen by UpdateGui with the stored window
				// type.
				Position = reference.WindowType;

				// This runs for every reference type after the type-specific part, so for remote
				// references its result replaces the one set above. Files are looked up under the
				// hash of the identity root, not of the Guid.
				if (reference.Icon != string.Empty && reference.IconGuid != string.Empty)
				{
					// The hash is taken from the identity root that
					// UrlReferenceControl.CreateIndentityRoot builds for the reference.
					int hash = Quaretix.InShop.Misc.General.StringUtils.GetHashCodeInvariant(UrlReferenceControl.CreateIndentityRoot(reference));
					sqlfilesystem.LoadFilesFromLevel(SQLFS.SQLLevels.SQLL_KATALOG, hash);
					SQLFS.SQLFile sqlfile = sqlfilesystem.GetFileByID(reference.IconGuid);
					if (sqlfile != null)
					{
						System.IO.MemoryStream ms = new System.IO.MemoryStream();
						sqlfile.WriteDataToStream(ms);
						System.Drawing.Image image = System.Drawing.Image.FromStream(ms);

						if (pbImage.Height < image.Height && pbImage.Width < image.Width)
							pbImage.BackgroundImageLayout = ImageLayout.Stretch;
						else if (pbImage.Height < image.Height || pbImage.Width < image.Width)
							pbImage.BackgroundImageLayout = ImageLayout.Center;
						else
							pbImage.BackgroundImageLayout = ImageLayout.Center;

						pbImage.BackgroundImage = image;

						_IconFile = reference.Icon;
						pbImage.Text = string.Empty;

						toolTip1.SetToolTip(pbImage, System.IO.Path.GetFileName(reference.Icon));
					}
					else
					{
						_IconFile = reference.Icon;
						pbImage.BackgroundImage = null;
						pbImage.Text = infrastructure.LanguageManager.GetString(StringId.IconNotFound);
						toolTip1.SetToolTip(pbImage, System.IO.Path.GetFileName(reference.Icon));
					}
				}
				else if (reference.Icon != string.Empty && reference.IconGuid == string.Empty)
				{
					// An icon name without a Guid has nothing to look up, so the preview shows the
					// not-found text, and _IconFile keeps whatever value it already had.
					pbImage.BackgroundImage = null;
					pbImage.Text = infrastructure.LanguageManager.GetString(StringId.IconNotFound);
					toolTip1.SetToolTip(pbImage, System.IO.Path.GetFileName(reference.Icon));
				}
			}
			catch (Exception ex) 
			{
				// The exception is not rethrown, so the caller still shows the dialog with the
				// fields that were set before the failure.
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}
		#endregion

		#region Code behind
		/// <summary>
		/// Medoda je volana pri zmene stavu uzivatelskeho rozhrani
		/// </summary>
		private void DataChanged()
		{
			// For example, with description "Docs", Remote checked and URL "   ", the URL trims to
			// empty and OK stays disabled; typing "x" into the URL box enables it.
			_DataChanged = true;
			// The description is tested untrimmed, so a single space counts as filled. The
			// selected address field must be non-blank after trimming.
			btnOk.Enabled = ((txName.Text != string.Empty) && ((rbLocal.Checked && txLocalFile.Text.Trim() != string.Empty) || (rbRemote.Checked && txRemoteUrl.Text.Trim() != string.Empty)));
		}
		#endregion

		#region Event Handling Code

		/// <summary>
		/// Both radio buttons are wired to this handler, so it runs twice per switch, once for the
		/// button being unchecked and once for the one being checked. Both runs read rbLocal, so
		/// they end in the same state.
		/// </summary>
		private void rbLocal_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The address box and the browse button follow the radio choice, and the other
				// address box is disabled so that only one can be edited.
				txLocalFile.Enabled = rbLocal.Checked;
				txRemoteUrl.Enabled = !rbLocal.Checked;
				btnOpenDlg.Enabled = rbLocal.Checked;
				if (rbLocal.Checked)
					txLocalFile.Focus();
				else
					txRemoteUrl.Focus();
				// Switching the radio changes which address DataChanged checks, so OK is
				// re-evaluated here.
				DataChanged();
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		private void txName_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Editing the description can by itself enable or disable OK.
				DataChanged();
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		private void txLocalFile_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// OK is re-evaluated before the description is filled. When the description is
				// filled, its own TextChanged evaluates OK again.
				DataChanged();
				// The description is filled only while it is empty. For example,
				// C:\docs\manual.pdf gives "manual". Setting txName raises its own TextChanged,
				// which runs DataChanged again with the new description.
				if (txName.Text == string.Empty)
					txName.Text = System.IO.Path.GetFileNameWithoutExtension(txLocalFile.Text);
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		private void txRemoteUrl_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				DataChanged();
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		private void UrlReferenceSelect_Shown(object sender, System.EventArgs e)
		{
			try
			{
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		private void cbPosition_Format(object sender, ListControlConvertEventArgs e)
		{
			// Only the displayed text changes here; the items themselves stay enum values for
			// Position to read.
			try
			{
				// The cast assumes every item is an EnumUrlWindowPosition, as added in UpdateGui.
				switch ((BusinessLayer.URLReference.EnumUrlWindowPosition)e.ListItem)
				{
					case BusinessLayer.URLReference.EnumUrlWindowPosition.TabPage: e.Value = infrastructure.LanguageManager.GetString(StringId.InternetPageOpenInTabControl); break;
					case BusinessLayer.URLReference.EnumUrlWindowPosition.SingleTab: e.Value = infrastructure.LanguageManager.GetString(StringId.InternetPageOpenInCurrentTabControl); break;
					case BusinessLayer.URLReference.EnumUrlWindowPosition.NewWindow: e.Value = infrastructure.LanguageManager.GetString(StringId.InternetPageNewWindow); break;
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		private void txLocalFile_Leave(object sender, EventArgs e)
		{
			try
			{
				// This also covers a description that was cleared after the path was entered. For
				// example, clearing it and tabbing out of a file box holding C:\a\b.txt gives "b".
				if (txName.Text == string.Empty)
					txName.Text = System.IO.Path.GetFileNameWithoutExtension(txLocalFile.Text);
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		private void txRemoteUrl_Leave(object sender, EventArgs e)
		{
			try
			{
				// For remote links the whole address becomes the description.
				if (txName.Text == string.Empty)
					txName.Text = txRemoteUrl.Text;
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		private void tpHeader_Paint(object sender, PaintEventArgs e)
		{
			try
			{
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		private void btnIcon_Click(object sender, EventArgs e)
		{
			try
			{
				// Cancelling leaves the current icon and IconFile unchanged.
				if (odIcon.ShowDialog(this) == DialogResult.OK)
				{
					try
					{
						// Image.FromFile keeps the file open for as long as the image lives.
						System.Drawing.Image image = System.Drawing.Image.FromFile(odIcon.FileName);

						// Same layout choice as in LoadUrlReference: Stretch only when both sides
						// exceed the 86x75 panel, otherwise Center.
						if (pbImage.Height < image.Height && pbImage.Width < image.Width)
							pbImage.BackgroundImageLayout = ImageLayout.Stretch;
						else if (pbImage.Height < image.Height || pbImage.Width < image.Width)
							pbImage.BackgroundImageLayout = ImageLayout.Center;
						else
							pbImage.BackgroundImageLayout = ImageLayout.Center;

						pbImage.BackgroundImage = image;
						// The path is stored only after the image has loaded. On failure the
						// previous icon path and preview remain, and only the tooltip is cleared.
						_IconFile = odIcon.FileName;
						pbImage.Text = string.Empty;
						toolTip1.SetToolTip(pbImage, System.IO.Path.GetFileName(_IconFile));
					}
					catch (Exception)
					{
						// A file that is not a readable image reaches this inner handler, so the
						// user sees an error message instead of a logged exception.
						GUI.Dialogs.StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(StringId.ImageFileError), infrastructure.LanguageManager.GetString(StringId.InvalidFormatOrCorruptedTitle), MessageBoxButtons.OK, MessageBoxIcon.Error);
						toolTip1.SetToolTip(pbImage, string.Empty);
					}
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		private void label2_Click(object sender, EventArgs e)
		{
			try
			{
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		private void btnDeleteIcon_Click(object sender, EventArgs e)
		{
			try
			{
				// An empty IconFile is how the caller sees that there is no icon.
				_IconFile = string.Empty;
				// The panel text takes the localized no-icon wording that UpdateGui also uses, so
				// the preview looks as it did before any icon was chosen.
				pbImage.Text = infrastructure.LanguageManager.GetString(StringId.NoIcon);
				pbImage.BackgroundImage = null; 
				toolTip1.SetToolTip(pbImage, string.Empty);

			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		/// <summary>
		/// The dialog closes with OK through the button's DialogResult and the form's AcceptButton,
		/// not through code here.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			try
			{
			}
			catch (Exception ex) 
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}

		}

		#endregion


		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components owns toolTip1, which is created with this container, so disposing it also
			// releases the tooltip.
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
            this.oFD = new System.Windows.Forms.OpenFileDialog();
            this.odIcon = new System.Windows.Forms.OpenFileDialog();
            this.btnOk = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.gpClientArea = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pbImage = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.btnDeleteIcon = new System.Windows.Forms.Button();
            this.btnChangeIcon = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cbPosition = new System.Windows.Forms.ComboBox();
            this.txName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.btnOpenDlg = new System.Windows.Forms.Button();
            this.txLocalFile = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.txRemoteUrl = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.rbLocal = new System.Windows.Forms.RadioButton();
            this.rbRemote = new System.Windows.Forms.RadioButton();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.tpDesc = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.tpHeader = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.gpClientArea.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // oFD
            // 
            this.oFD.Filter = "Všechny soubory|*.*|WWW stránky|*.html;*.htm|Obrázky|*.jpg;*.jpeg;*.gif;*.png";
            // 
            // odIcon
            // 
            this.odIcon.Filter = "Obrázky|*.jpg;*.jpeg;*.gif;*.png";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(238, 370);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 67;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(319, 370);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 68;
            this.button1.Text = "Storno";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // gpClientArea
            // 
            this.gpClientArea.BackColor = System.Drawing.SystemColors.Control;
            this.gpClientArea.ColorGradientEnd = System.Drawing.SystemColors.Window;
            this.gpClientArea.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gpClientArea.Controls.Add(this.btnOk);
            this.gpClientArea.Controls.Add(this.button1);
            this.gpClientArea.Controls.Add(this.panel1);
            this.gpClientArea.Controls.Add(this.tpDesc);
            this.gpClientArea.Controls.Add(this.tpHeader);
            this.gpClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpClientArea.DoubleBufferedEnabled = true;
            this.gpClientArea.DrawBottomLine = true;
            this.gpClientArea.DrawGradient = true;
            this.gpClientArea.DrawLeftLine = true;
            this.gpClientArea.DrawRightLine = true;
            this.gpClientArea.DrawTopLine = false;
            this.gpClientArea.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpClientArea.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpClientArea.FrameRightColor = System.Drawing.Color.Gray;
            this.gpClientArea.FrameTopColor = System.Drawing.Color.Gray;
            this.gpClientArea.GradientAngle = 90F;
            this.gpClientArea.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gpClientArea.Image = null;
            this.gpClientArea.ImageXPos = 9;
            this.gpClientArea.ImageYPos = 18;
            this.gpClientArea.Location = new System.Drawing.Point(0, 0);
            this.gpClientArea.Name = "gpClientArea";
            this.gpClientArea.Padding = new System.Windows.Forms.Padding(7, 7, 7, 35);
            this.gpClientArea.Size = new System.Drawing.Size(401, 399);
            this.gpClientArea.TabIndex = 66;
            this.gpClientArea.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.webBrowser1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(7, 61);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(387, 303);
            this.panel1.TabIndex = 66;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.pbImage);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.btnDeleteIcon);
            this.panel3.Controls.Add(this.btnChangeIcon);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.cbPosition);
            this.panel3.Controls.Add(this.txName);
            this.panel3.Controls.Add(this.btnOpenDlg);
            this.panel3.Controls.Add(this.txLocalFile);
            this.panel3.Controls.Add(this.txRemoteUrl);
            this.panel3.Controls.Add(this.rbLocal);
            this.panel3.Controls.Add(this.rbRemote);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(387, 303);
            this.panel3.TabIndex = 67;
            // 
            // pbImage
            // 
            this.pbImage.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.pbImage.ColorGradientStart = System.Drawing.Color.Transparent;
            this.pbImage.DoubleBufferedEnabled = true;
            this.pbImage.DrawBottomLine = true;
            this.pbImage.DrawGradient = true;
            this.pbImage.DrawLeftLine = true;
            this.pbImage.DrawRightLine = true;
            this.pbImage.DrawTopLine = true;
            this.pbImage.FrameBottomColor = System.Drawing.Color.Gray;
            this.pbImage.FrameLeftColor = System.Drawing.Color.Gray;
            this.pbImage.FrameRightColor = System.Drawing.Color.Gray;
            this.pbImage.FrameTopColor = System.Drawing.Color.Gray;
            this.pbImage.GradientAngle = 90F;
            this.pbImage.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.pbImage.Image = null;
            this.pbImage.ImageXPos = 4;
            this.pbImage.ImageYPos = 3;
            this.pbImage.Location = new System.Drawing.Point(17, 196);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(86, 75);
            this.pbImage.TabIndex = 26;
            this.pbImage.Text = "Není definován";
            this.pbImage.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 179);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(118, 13);
            this.label2.TabIndex = 25;
            this.label2.Text = "Obrázek před odkazem";
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // btnDeleteIcon
            // 
            this.btnDeleteIcon.Image = global::Quaretix.InShop.Designer.UrlReferences.Properties.Resources.cross;
            this.btnDeleteIcon.Location = new System.Drawing.Point(43, 268);
            this.btnDeleteIcon.Name = "btnDeleteIcon";
            this.btnDeleteIcon.Size = new System.Drawing.Size(29, 20);
            this.btnDeleteIcon.TabIndex = 24;
            this.btnDeleteIcon.UseVisualStyleBackColor = true;
            this.btnDeleteIcon.Click += new System.EventHandler(this.btnDeleteIcon_Click);
            // 
            // btnChangeIcon
            // 
            this.btnChangeIcon.Image = global::Quaretix.InShop.Designer.UrlReferences.Properties.Resources.link;
            this.btnChangeIcon.Location = new System.Drawing.Point(17, 268);
            this.btnChangeIcon.Name = "btnChangeIcon";
            this.btnChangeIcon.Size = new System.Drawing.Size(29, 20);
            this.btnChangeIcon.TabIndex = 19;
            this.btnChangeIcon.UseVisualStyleBackColor = true;
            this.btnChangeIcon.Click += new System.EventHandler(this.btnIcon_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(166, 179);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Odkaz otevřít";
            // 
            // cbPosition
            // 
            this.cbPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPosition.FormattingEnabled = true;
            this.cbPosition.Location = new System.Drawing.Point(169, 196);
            this.cbPosition.Name = "cbPosition";
            this.cbPosition.Size = new System.Drawing.Size(133, 21);
            this.cbPosition.TabIndex = 7;
            this.cbPosition.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbPosition_Format);
            // 
            // txName
            // 
            this.txName.AcceptsReturn = true;
            this.txName.AcceptsTab = true;
            this.txName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.txName.LabelSpacing = 8;
            this.txName.LabelText = "Popis odkazu";
            this.txName.Location = new System.Drawing.Point(17, 36);
            this.txName.Name = "txName";
            this.txName.Size = new System.Drawing.Size(352, 20);
            this.txName.TabIndex = 1;
            this.txName.TextChanged += new System.EventHandler(this.txName_TextChanged);
            // 
            // btnOpenDlg
            // 
            this.btnOpenDlg.Location = new System.Drawing.Point(303, 141);
            this.btnOpenDlg.Name = "btnOpenDlg";
            this.btnOpenDlg.Size = new System.Drawing.Size(66, 23);
            this.btnOpenDlg.TabIndex = 6;
            this.btnOpenDlg.Text = "Načíst";
            this.btnOpenDlg.UseVisualStyleBackColor = true;
            this.btnOpenDlg.Click += new System.EventHandler(this.button3_Click);
            // 
            // txLocalFile
            // 
            this.txLocalFile.AcceptsReturn = true;
            this.txLocalFile.AcceptsTab = true;
            this.txLocalFile.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txLocalFile.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.txLocalFile.LabelSpacing = 8;
            this.txLocalFile.LabelText = "Název souboru";
            this.txLocalFile.Location = new System.Drawing.Point(88, 144);
            this.txLocalFile.Name = "txLocalFile";
            this.txLocalFile.Size = new System.Drawing.Size(209, 20);
            this.txLocalFile.TabIndex = 5;
            this.txLocalFile.TextChanged += new System.EventHandler(this.txLocalFile_TextChanged);
            this.txLocalFile.Leave += new System.EventHandler(this.txLocalFile_Leave);
            // 
            // txRemoteUrl
            // 
            this.txRemoteUrl.AcceptsReturn = true;
            this.txRemoteUrl.AcceptsTab = true;
            this.txRemoteUrl.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txRemoteUrl.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.txRemoteUrl.LabelSpacing = 8;
            this.txRemoteUrl.LabelText = "Url";
            this.txRemoteUrl.Location = new System.Drawing.Point(88, 96);
            this.txRemoteUrl.Name = "txRemoteUrl";
            this.txRemoteUrl.Size = new System.Drawing.Size(281, 20);
            this.txRemoteUrl.TabIndex = 3;
            this.txRemoteUrl.TextChanged += new System.EventHandler(this.txRemoteUrl_TextChanged);
            this.txRemoteUrl.Leave += new System.EventHandler(this.txRemoteUrl_Leave);
            // 
            // rbLocal
            // 
            this.rbLocal.AutoSize = true;
            this.rbLocal.Location = new System.Drawing.Point(17, 122);
            this.rbLocal.Name = "rbLocal";
            this.rbLocal.Size = new System.Drawing.Size(96, 17);
            this.rbLocal.TabIndex = 4;
            this.rbLocal.TabStop = true;
            this.rbLocal.Text = "Lokální soubor";
            this.rbLocal.UseVisualStyleBackColor = true;
            this.rbLocal.CheckedChanged += new System.EventHandler(this.rbLocal_CheckedChanged);
            // 
            // rbRemote
            // 
            this.rbRemote.AutoSize = true;
            this.rbRemote.Location = new System.Drawing.Point(17, 73);
            this.rbRemote.Name = "rbRemote";
            this.rbRemote.Size = new System.Drawing.Size(131, 17);
            this.rbRemote.TabIndex = 2;
            this.rbRemote.TabStop = true;
            this.rbRemote.Text = "Vzdálená url reference";
            this.rbRemote.UseVisualStyleBackColor = true;
            this.rbRemote.CheckedChanged += new System.EventHandler(this.rbLocal_CheckedChanged);
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(387, 303);
            this.webBrowser1.TabIndex = 65;
            // 
            // tpDesc
            // 
            this.tpDesc.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpDesc.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpDesc.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpDesc.DoubleBufferedEnabled = true;
            this.tpDesc.DrawBottomLine = true;
            this.tpDesc.DrawGradient = true;
            this.tpDesc.DrawLeftLine = true;
            this.tpDesc.DrawRightLine = true;
            this.tpDesc.DrawTopLine = true;
            this.tpDesc.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpDesc.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpDesc.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpDesc.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.tpDesc.GradientAngle = 90F;
            this.tpDesc.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpDesc.Image = null;
            this.tpDesc.ImageXPos = 4;
            this.tpDesc.ImageYPos = 3;
            this.tpDesc.Location = new System.Drawing.Point(7, 32);
            this.tpDesc.Name = "tpDesc";
            this.tpDesc.Size = new System.Drawing.Size(387, 29);
            this.tpDesc.TabIndex = 64;
            this.tpDesc.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tpHeader
            // 
            this.tpHeader.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpHeader.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpHeader.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.tpHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpHeader.DoubleBufferedEnabled = true;
            this.tpHeader.DrawBottomLine = true;
            this.tpHeader.DrawGradient = false;
            this.tpHeader.DrawLeftLine = true;
            this.tpHeader.DrawRightLine = true;
            this.tpHeader.DrawTopLine = true;
            this.tpHeader.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tpHeader.ForeColor = System.Drawing.Color.White;
            this.tpHeader.FrameBottomColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameLeftColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameRightColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameTopColor = System.Drawing.Color.Gray;
            this.tpHeader.GradientAngle = 90F;
            this.tpHeader.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpHeader.Image = null;
            this.tpHeader.ImageXPos = 4;
            this.tpHeader.ImageYPos = 3;
            this.tpHeader.Location = new System.Drawing.Point(7, 7);
            this.tpHeader.Name = "tpHeader";
            this.tpHeader.Size = new System.Drawing.Size(387, 25);
            this.tpHeader.TabIndex = 63;
            this.tpHeader.Text = "Přidání reference k výrobku";
            this.tpHeader.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            this.tpHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.tpHeader_Paint);
            // 
            // UrlReferenceSelect
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button1;
            this.ClientSize = new System.Drawing.Size(401, 399);
            this.Controls.Add(this.gpClientArea);
            this.Name = "UrlReferenceSelect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "UrlReferenceSelect";
            this.Shown += new System.EventHandler(this.UrlReferenceSelect_Shown);
            this.gpClientArea.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}

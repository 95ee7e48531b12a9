/*
 * Shows one catalogue level as a read-only detail panel: its name, its tree path, its hidden and
 * sale-forbidden flags, its keywords, both descriptions, a type icon and its thumbnail and picture
 * files. ShowLevelDetails is the entry point: it fills each control in turn, then calls
 * GetKeywords, GetCategoryIcon and ShowImagesInListBox. A single SQLFileSystem, built in the
 * constructor, is shared across calls and is cleared before each image load. Resizing the client
 * area splits it into halves, and clicking an image opens it in a separate viewer.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.Designer.GUI;

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using WaitForm;
using System.Data.SqlClient;
using Quaretix.InShop.Designer.Modules.Properties;
using Quaretix.InShop.DbEngine;
using Quaretix.InShop.Designer.ImageViewer;

namespace Quaretix.InShop.Designer.Modules
{
	public class CategoryDetail : UserControl
	{
		#region Private members
		private IContainer					components				= null;
		private DesignerInfrastructure		infrastructure			= null;
		private
			SQLFileSystem					sqlFileSystem			= null;
		/// <summary>
		/// Holds the level last passed to ShowLevelDetails, including null when the panel was
		/// hidden.
		/// </summary>
		private Level						selLevel				= null;

		private AVGradientPanel				avGradientPanel2;
		private TextBox						tbCategoryPath;
		private PictureBox					pbCategoryImage;
		private TextBox						tbCategoryName;
		private Panel						pnlClientArea;
		private Panel						pnlFirstLine;
		private Panel						pnlParams;
		private Label						lblSaleForbiddenValue;
		private Label						lblSaleForbidden;
		private Label						lblHiddenValue;
		private Label						lblHidden;
		private AVGradientPanel				gpParameters;
		private Panel						pnlDescriptions;
		private Panel						pnlEnhancedDescription;
		private TextBox						tbEnhancedDescription;
		private AVGradientPanel				gpEnhancedDescription;
		private Panel						pnlDescription;
		private TextBox						tbDescription;
		private AVGradientPanel				gpDescription;
		private Panel						pnlKeywords;
		private TextBox						tbKeywords;
		private AVGradientPanel				gpKeywords;
		private Panel						pnlPicture;
		private AVGradientPanel				gpPicture;
		private ImageListBox 				imageListBox;
		#endregion
		#region Standard constructor and resources cleanup
		public
			CategoryDetail(DesignerInfrastructure infrastructure)
		{
			// Must run first, because every following line sets properties on controls that this
			// call creates.
			InitializeComponent();

			this.infrastructure 									= infrastructure;
			//Otextovani
			gpParameters.Text										= infrastructure.LanguageManager.GetString(477); //Parametry
			gpKeywords.Text											= infrastructure.LanguageManager.GetString(478); //Klicova slova
			gpDescription.Text										= infrastructure.LanguageManager.GetString(479); //Popis
			gpEnhancedDescription.Text								= infrastructure.LanguageManager.GetString(480); //Rozsireny popis
			gpPicture.Text											= infrastructure.LanguageManager.GetString(481); //Obrazek
			lblHidden.Text											= string.Format(infrastructure.LanguageManager.GetString(483), InstanceInfo.GetLevelLabel4st(selLevel)); //Skryvat kategorii ve vypisu kategorii
			lblSaleForbidden.Text									= infrastructure.LanguageManager.GetString(520); //Zakazat nakup zbozi z kategorie

			imageListBox.StrThumbnailNoItem							= infrastructure.LanguageManager.GetString(549);
			imageListBox.StrImageNoItem							= infrastructure.LanguageManager.GetString(550);
			imageListBox.StrSizeFormat								= infrastructure.LanguageManager.GetString(551);

			// Built once and reused for every level shown; ShowImagesInListBox clears it before
			// loading a level's files.
			sqlFileSystem											= new SQLFileSystem(infrastructure.DbEngine);

			ThemeColorManager.ThemeForm(this);
		}
		#endregion
		#region Public functions
		/// <summary>
		/// Show details of level on the right site details panel
		/// </summary>
		/// <param name="level"></param>
		public void ShowLevelDetails( Level level, AVCategoryTreeView treeView )
		{
			// 0 means the selected-language attributes exist, 1 means the name fell back to the
			// default language, and 2 means a placeholder text is shown. Only mode 0 keeps the
			// normal text colour.
			int labelMode											= 0;

			this.selLevel											= level;

			// A null level hides the whole control and returns early, so the other fields keep the
			// previous level's values.
			if (level == null) {
				this.Visible										= false;
				return;
			}

			Visible													= true;

			//Store the Name attribute to use him after Attrs were changed check
			string name												= string.Empty;

			Level lv												= level;
			if (lv.SelectedLevelLangAttrs != null) {
				name												= lv.Name;
				labelMode											= 0;
			} else
			{
				// Used only when no selected-language attributes are attached; a null result leads
				// to the placeholder string.
				LevelLangAttrs attrs								= lv.GetLevelLangAttrs(infrastructure.DefaultLanguage.IDLanguage);
				if ( attrs != null )
				{
					name											= attrs.Name;
					labelMode										= 1;
				}
				else
				{
					name											= infrastructure.LanguageManager.GetString( 505 ); //<Neni zvoleno>
					labelMode										= 2;
				}
			}
			
			tbCategoryName.Text										= name;
			// Without a tree view the path box is emptied; otherwise the tree builds the path with
			// " > " as the separator.
			tbCategoryPath.Text										= (treeView == null ? string.Empty : treeView.GetSelectedNodeFullPath( " > " ) );
			lblHiddenValue.Text										= ( level.Hidden ? InstanceInfo.Infrastructure.LanguageManager.GetString(475) : //Ano
																										   InstanceInfo.Infrastructure.LanguageManager.GetString(476) ); //Ne
			lblSaleForbiddenValue.Text								= ( level.SaleForbidden ? InstanceInfo.Infrastructure.LanguageManager.GetString(475) : //Ano
																										   InstanceInfo.Infrastructure.LanguageManager.GetString(476) ); //Ne

			tbKeywords.Text											= GetKeywords( level );
			// Any exception raised while reading the description becomes an empty text box instead
			// of aborting the whole refresh.
			try
			{
				tbDescription.Text									= level.Description;
			}
			catch
			{
				tbDescription.Text									= string.Empty; 
			}
			
			try
			{
				tbEnhancedDescription.Text							= level.EnhancedDescription;
			}
			catch
			{
				tbEnhancedDescription.Text							= string.Empty;
			}
			
			// The descriptions row is shown only if either text is non-blank after trimming; two
			// whitespace-only descriptions hide it.
			pnlDescriptions.Visible									= tbDescription.Text.Trim() != string.Empty || tbEnhancedDescription.Text.Trim() != string.Empty;
			pbCategoryImage.Image									= GetCategoryIcon( level );
			// Fallback names and the placeholder are drawn in grey (90,90,90) to set them apart
			// from a real selected-language name.
			tbCategoryName.ForeColor								= labelMode == 0 ? SystemColors.ControlText : Color.FromArgb(90, 90, 90);

			ShowImagesInListBox( level );
		}

		/// <summary>
		/// looks for http: at the beginning of the string
		/// </summary>
		/// <param name="dummy"></param>
		/// <returns></returns>
		private bool IsURL(string dummy)
		{
			string dummyLower = dummy.ToLower();
			return (dummyLower.StartsWith("http:"));
		}

		/// <summary>
		/// Zobrazeni obrazku kategorie v imagelistboxu
		/// </summary>
		/// <param name="level"></param>
		private void ShowImagesInListBox(Quaretix.InShop.BusinessLayer.Level level)
		{
			// Runs only when the level has a thumbnail or picture ID. Otherwise only the picture
			// panel is hidden and the list box keeps its old items.
			if ( (level.IDThumbnail != string.Empty) || (level.IDPicture != string.Empty) )
			{
				sqlFileSystem.Clear();
				// Reloads the shared file system with the files stored for this category level
				// before the IDs are looked up.
				sqlFileSystem.LoadFilesFromLevel(SQLLevels.sqlLevels_Categories, level.IDLevel);
				imageListBox.BeginUpdate();
				try
				{
					imageListBox.Items.Clear();
					if ( (level.IDThumbnail != string.Empty) || (level.IDPicture != string.Empty) )
					{
						SQLFile sqlFile1 = null, sqlFile2 = null;

						if (level.IDThumbnail != string.Empty)
							sqlFile1 = sqlFileSystem.GetFileByID( level.IDThumbnail );

						if (level.IDPicture != string.Empty)
							sqlFile2 = sqlFileSystem.GetFileByID( level.IDPicture );

						// A missing or unresolved file is replaced by an empty SQLFile with
						// DataAssigned false, so the single list item always receives two non-null
						// files.
						if (sqlFile1 == null)
						{
							sqlFile1 = new SQLFile();
							sqlFile1.DataAssigned = false;
						}
						if (sqlFile2 == null)
						{
							sqlFile2 = new SQLFile();
							sqlFile2.DataAssigned = false;
						}
						
						ImageListBoxItem imageListBoxItem = new ImageListBoxItem(sqlFile1, sqlFile2);
						imageListBox.Items.Add(imageListBoxItem);

						pnlPicture.Visible							= true;
					}
				}
				finally
				{
					// In finally so that the list box resumes drawing even if Clear or Add throws.
					imageListBox.EndUpdate();
				}
			}
			else
				pnlPicture.Visible = false;
		}

		/// <summary>
		/// Returns an empty string for a null level, for null or blank keywords, or if reading
		/// Keywords throws.
		/// </summary>
		public string GetKeywords(Level level)
		{
			try
			{
				if (level == null || level.Keywords == null || level.Keywords.Trim() == string.Empty) 
					return string.Empty;
			}
			catch
			{
				return string.Empty;
			}
			
			// Empty entries are dropped but the rest are not trimmed: "red,,blue, green" becomes
			// "red, blue,  green", with two spaces before green.
			string[] arr = level.Keywords.Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries);

			StringBuilder builder = new StringBuilder();
			for (int i = 0; i <= arr.Length - 1; i++)
			{
				builder.Append(arr[i]);
				if (i != arr.Length - 1)
					builder.Append(", ");
			}
			return builder.ToString();
		}

		private void pnlClientArea_Resize(object sender, EventArgs e)
		{
			// With a client height of 289 and a first line of 63, descriptions get (289-63)/2 =
			// 113 and the picture panel gets 112.
			this.pnlDescriptions.Height = ((this.pnlClientArea.ClientSize.Height - this.pnlFirstLine.Height) / 2);
			this.pnlPicture.Height = this.pnlDescriptions.Height - 1;

			// Integer halving: 645 gives 322. The description column is given the same width so
			// that it lines up under the parameters column.
			this.pnlParams.Width = this.pnlFirstLine.Width / 2;
			this.pnlDescription.Width = this.pnlParams.Width;
		}

		#region Categories panel images
		/// <summary>
		/// Types 3, 2 and 1 map to red cube, orange cube and folder icons; any other type returns
		/// null and blanks the picture box.
		/// </summary>
		private Image GetCategoryIcon(Level level)
		{
			string file = string.Empty;
			Image img = null;
			switch( level.Type )
			{
				case 3://polozka
					img = Resources.cube_red_32;
					file = "cube_red_32.png";
					break;
				case 2://kategorie
					img = Resources.cube_orange_32;
					file = "cube_orange_32.png";
					break;
				case 1://slozka
					img = Resources.folder_32;
					file = "folder_32.png";
					if ( level.SaleForbidden == true )
					{
						img = Resources.folder_blue_32;
						file = "folder_blue_32.png";
					}
					// Checked after SaleForbidden, so a folder that is both hidden and
					// sale-forbidden gets the red icon.
					if ( level.Hidden == true )
					{
						img = Resources.folder_red_32;
						file = "folder_red_32.png";
					}
					break;
			}
			
			return img;
		}
		#endregion

		#endregion
		#region Private methods
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// The Czech texts set here are placeholders; the constructor replaces the panel titles,
		/// flag labels and image-list strings with localized ones.
		/// </summary>
		private void InitializeComponent()
		{
			this.avGradientPanel2 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
			this.pnlClientArea = new System.Windows.Forms.Panel();
			this.pnlPicture = new System.Windows.Forms.Panel();
			this.imageListBox = new Quaretix.InShop.Designer.GUI.Components.ImageListBox();
			this.gpPicture = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
			this.pnlDescriptions = new System.Windows.Forms.Panel();
			this.pnlEnhancedDescription = new System.Windows.Forms.Panel();
			this.tbEnhancedDescription = new System.Windows.Forms.TextBox();
			this.gpEnhancedDescription = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
			this.pnlDescription = new System.Windows.Forms.Panel();
			this.tbDescription = new System.Windows.Forms.TextBox();
			this.gpDescription = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
			this.pnlFirstLine = new System.Windows.Forms.Panel();
			this.pnlKeywords = new System.Windows.Forms.Panel();
			this.tbKeywords = new System.Windows.Forms.TextBox();
			this.gpKeywords = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
			this.pnlParams = new System.Windows.Forms.Panel();
			this.lblSaleForbiddenValue = new System.Windows.Forms.Label();
			this.lblSaleForbidden = new System.Windows.Forms.Label();
			this.lblHiddenValue = new System.Windows.Forms.Label();
			this.lblHidden = new System.Windows.Forms.Label();
			this.gpParameters = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
			this.tbCategoryPath = new System.Windows.Forms.TextBox();
			this.pbCategoryImage = new System.Windows.Forms.PictureBox();
			this.tbCategoryName = new System.Windows.Forms.TextBox();
			this.avGradientPanel2.SuspendLayout();
			this.pnlClientArea.SuspendLayout();
			this.pnlPicture.SuspendLayout();
			this.pnlDescriptions.SuspendLayout();
			this.pnlEnhancedDescription.SuspendLayout();
			this.pnlDescription.SuspendLayout();
			this.pnlFirstLine.SuspendLayout();
			this.pnlKeywords.SuspendLayout();
			this.pnlParams.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbCategoryImage)).BeginInit();
			this.SuspendLayout();
			// 
			// avGradientPanel2
			// 
			this.avGradientPanel2.BackColor = System.Drawing.Color.White;
			this.avGradientPanel2.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TOPLEFT;
			this.avGradientPanel2.BackgroundImageEnabled = false;
			this.avGradientPanel2.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
			this.avGradientPanel2.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
			this.avGradientPanel2.Controls.Add(this.pnlClientArea);
			this.avGradientPanel2.Controls.Add(this.tbCategoryPath);
			this.avGradientPanel2.Controls.Add(this.pbCategoryImage);
			this.avGradientPanel2.Controls.Add(this.tbCategoryName);
			this.avGradientPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.avGradientPanel2.DoubleBufferedEnabled = true;
			this.avGradientPanel2.DrawBottomLine = true;
			this.avGradientPanel2.DrawGradient = false;
			this.avGradientPanel2.DrawLeftLine = true;
			this.avGradientPanel2.DrawRightLine = true;
			this.avGradientPanel2.DrawTopLine = true;
			this.avGradientPanel2.FrameBottomColor = System.Drawing.Color.Gray;
			this.avGradientPanel2.FrameLeftColor = System.Drawing.Color.Gray;
			this.avGradientPanel2.FrameRightColor = System.Drawing.Color.Gray;
			this.avGradientPanel2.FrameTopColor = System.Drawing.Color.Gray;
			this.avGradientPanel2.GradientAngle = 90F;
			this.avGradientPanel2.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
			this.avGradientPanel2.Image = null;
			this.avGradientPanel2.ImageXPos = 4;
			this.avGradientPanel2.ImageYPos = 3;
			this.avGradientPanel2.InnerMargin = new System.Windows.Forms.Padding(0);
			this.avGradientPanel2.Location = new System.Drawing.Point(0, 0);
			this.avGradientPanel2.Name = "avGradientPanel2";
			this.avGradientPanel2.Size = new System.Drawing.Size(663, 357);
			this.avGradientPanel2.TabIndex = 6;
			this.avGradientPanel2.TextMargin = new System.Windows.Forms.Padding(0);
			this.avGradientPanel2.ThemesEnabled = true;
			this.avGradientPanel2.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// pnlClientArea
			// 
			this.pnlClientArea.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlClientArea.AutoScroll = true;
			this.pnlClientArea.Controls.Add(this.pnlPicture);
			this.pnlClientArea.Controls.Add(this.pnlDescriptions);
			this.pnlClientArea.Controls.Add(this.pnlFirstLine);
			this.pnlClientArea.Location = new System.Drawing.Point(9, 57);
			this.pnlClientArea.Name = "pnlClientArea";
			this.pnlClientArea.Size = new System.Drawing.Size(645, 289);
			this.pnlClientArea.TabIndex = 14;
			this.pnlClientArea.Resize += new System.EventHandler(this.pnlClientArea_Resize);
			// 
			// pnlPicture
			// 
			this.pnlPicture.Controls.Add(this.imageListBox);
			this.pnlPicture.Controls.Add(this.gpPicture);
			this.pnlPicture.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlPicture.Location = new System.Drawing.Point(0, 123);
			this.pnlPicture.MinimumSize = new System.Drawing.Size(0, 50);
			this.pnlPicture.Name = "pnlPicture";
			this.pnlPicture.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
			this.pnlPicture.Size = new System.Drawing.Size(645, 166);
			this.pnlPicture.TabIndex = 4;
			// 
			// imageListBox
			// 
			this.imageListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.imageListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.imageListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.imageListBox.FormattingEnabled = true;
			this.imageListBox.Location = new System.Drawing.Point(0, 25);
			this.imageListBox.Name = "imageListBox";
			this.imageListBox.Size = new System.Drawing.Size(645, 141);
			this.imageListBox.StrImageNoItem = "Obrazek neni k dispozici.";
			this.imageListBox.StrSizeFormat = "{0}x{1} pixelu, {2} kB";
			this.imageListBox.StrThumbnailNoItem = "Obrazek neni k dispozici.";
			this.imageListBox.TabIndex = 14;
			this.imageListBox.MouseImageClick += new Quaretix.InShop.Designer.GUI.Components.ImageListBox.OnMouseImageClick(this.imageListBox_MouseImageClick);
			// 
			// gpPicture
			// 
			this.gpPicture.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TOPLEFT;
			this.gpPicture.BackgroundImageEnabled = false;
			this.gpPicture.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
			this.gpPicture.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
			this.gpPicture.Dock = System.Windows.Forms.DockStyle.Top;
			this.gpPicture.DoubleBufferedEnabled = true;
			this.gpPicture.DrawBottomLine = false;
			this.gpPicture.DrawGradient = true;
			this.gpPicture.DrawLeftLine = false;
			this.gpPicture.DrawRightLine = false;
			this.gpPicture.DrawTopLine = false;
			this.gpPicture.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.gpPicture.FrameBottomColor = System.Drawing.Color.Gray;
			this.gpPicture.FrameLeftColor = System.Drawing.Color.Gray;
			this.gpPicture.FrameRightColor = System.Drawing.Color.Gray;
			this.gpPicture.FrameTopColor = System.Drawing.Color.Gray;
			this.gpPicture.GradientAngle = 0F;
			this.gpPicture.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
			this.gpPicture.Image = null;
			this.gpPicture.ImageXPos = 4;
			this.gpPicture.ImageYPos = 3;
			this.gpPicture.InnerMargin = new System.Windows.Forms.Padding(0);
			this.gpPicture.Location = new System.Drawing.Point(0, 10);
			this.gpPicture.Name = "gpPicture";
			this.gpPicture.Size = new System.Drawing.Size(645, 15);
			this.gpPicture.TabIndex = 13;
			this.gpPicture.Text = "Obrazek";
			this.gpPicture.TextMargin = new System.Windows.Forms.Padding(0);
			this.gpPicture.ThemesEnabled = true;
			this.gpPicture.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// pnlDescriptions
			// 
			this.pnlDescriptions.Controls.Add(this.pnlEnhancedDescription);
			this.pnlDescriptions.Controls.Add(this.pnlDescription);
			this.pnlDescriptions.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlDescriptions.Location = new System.Drawing.Point(0, 63);
			this.pnlDescriptions.MinimumSize = new System.Drawing.Size(0, 60);
			this.pnlDescriptions.Name = "pnlDescriptions";
			this.pnlDescriptions.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
			this.pnlDescriptions.Size = new System.Drawing.Size(645, 60);
			this.pnlDescriptions.TabIndex = 1;
			// 
			// pnlEnhancedDescription
			// 
			this.pnlEnhancedDescription.Controls.Add(this.tbEnhancedDescription);
			this.pnlEnhancedDescription.Controls.Add(this.gpEnhancedDescription);
			this.pnlEnhancedDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlEnhancedDescription.Location = new System.Drawing.Point(310, 10);
			this.pnlEnhancedDescription.Name = "pnlEnhancedDescription";
			this.pnlEnhancedDescription.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.pnlEnhancedDescription.Size = new System.Drawing.Size(335, 50);
			this.pnlEnhancedDescription.TabIndex = 7;
			// 
			// tbEnhancedDescription
			// 
			this.tbEnhancedDescription.BackColor = System.Drawing.SystemColors.Window;
			this.tbEnhancedDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbEnhancedDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbEnhancedDescription.Location = new System.Drawing.Point(10, 15);
			this.tbEnhancedDescription.Multiline = true;
			this.tbEnhancedDescription.Name = "tbEnhancedDescription";
			this.tbEnhancedDescription.ReadOnly = true;
			this.tbEnhancedDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbEnhancedDescription.Size = new System.Drawing.Size(325, 35);
			this.tbEnhancedDescription.TabIndex = 23;
			this.tbEnhancedDescription.Text = "description";
			// 
			// gpEnhancedDescription
			// 
			this.gpEnhancedDescription.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TOPLEFT;
			this.gpEnhancedDescription.BackgroundImageEnabled = false;
			this.gpEnhancedDescription.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
			this.gpEnhancedDescription.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
			this.gpEnhancedDescription.Dock = System.Windows.Forms.DockStyle.Top;
			this.gpEnhancedDescription.DoubleBufferedEnabled = true;
			this.gpEnhancedDescription.DrawBottomLine = false;
			this.gpEnhancedDescription.DrawGradient = true;
			this.gpEnhancedDescription.DrawLeftLine = false;
			this.gpEnhancedDescription.DrawRightLine = false;
			this.gpEnhancedDescription.DrawTopLine = false;
			this.gpEnhancedDescription.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.gpEnhancedDescription.FrameBottomColor = System.Drawing.Color.Gray;
			this.gpEnhancedDescription.FrameLeftColor = System.Drawing.Color.Gray;
			this.gpEnhancedDescription.FrameRightColor = System.Drawing.Color.Gray;
			this.gpEnhancedDescription.FrameTopColor = System.Drawing.Color.Gray;
			this.gpEnhancedDescription.GradientAngle = 0F;
			this.gpEnhancedDescription.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
			this.gpEnhancedDescription.Image = null;
			this.gpEnhancedDescription.ImageXPos = 4;
			this.gpEnhancedDescription.ImageYPos = 3;
			this.gpEnhancedDescription.InnerMargin = new System.Windows.Forms.Padding(0);
			this.gpEnhancedDescription.Location = new System.Drawing.Point(10, 0);
			this.gpEnhancedDescription.Name = "gpEnhancedDescription";
			this.gpEnhancedDescription.Size = new System.Drawing.Size(325, 15);
			this.gpEnhancedDescription.TabIndex = 12;
			this.gpEnhancedDescription.Text = "Rozsireny popis";
			this.gpEnhancedDescription.TextMargin = new System.Windows.Forms.Padding(0);
			this.gpEnhancedDescription.ThemesEnabled = true;
			this.gpEnhancedDescription.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// pnlDescription
			// 
			this.pnlDescription.Controls.Add(this.tbDescription);
			this.pnlDescription.Controls.Add(this.gpDescription);
			this.pnlDescription.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlDescription.Location = new System.Drawing.Point(0, 10);
			this.pnlDescription.Name = "pnlDescription";
			this.pnlDescription.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
			this.pnlDescription.Size = new System.Drawing.Size(310, 50);
			this.pnlDescription.TabIndex = 6;
			// 
			// tbDescription
			// 
			this.tbDescription.BackColor = System.Drawing.SystemColors.Window;
			this.tbDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbDescription.Location = new System.Drawing.Point(0, 15);
			this.tbDescription.Multiline = true;
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.ReadOnly = true;
			this.tbDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbDescription.Size = new System.Drawing.Size(300, 35);
			this.tbDescription.TabIndex = 23;
			this.tbDescription.Text = "description";
			// 
			// gpDescription
			// 
			this.gpDescription.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TOPLEFT;
			this.gpDescription.BackgroundImageEnabled = false;
			this.gpDescription.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
			this.gpDescription.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
			this.gpDescription.Dock = System.Windows.Forms.DockStyle.Top;
			this.gpDescription.DoubleBufferedEnabled = true;
			this.gpDescription.DrawBottomLine = false;
			this.gpDescription.DrawGradient = true;
			this.gpDescription.DrawLeftLine = false;
			this.gpDescription.DrawRightLine = false;
			this.gpDescription.DrawTopLine = false;
			this.gpDescription.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.gpDescription.FrameBottomColor = System.Drawing.Color.Gray;
			this.gpDescription.FrameLeftColor = System.Drawing.Color.Gray;
			this.gpDescription.FrameRightColor = System.Drawing.Color.Gray;
			this.gpDescription.FrameTopColor = System.Drawing.Color.Gray;
			this.gpDescription.GradientAngle = 0F;
			this.gpDescription.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
			this.gpDescription.Image = null;
			this.gpDescription.ImageXPos = 4;
			this.gpDescription.ImageYPos = 3;
			this.gpDescription.InnerMargin = new System.Windows.Forms.Padding(0);
			this.gpDescription.Location = new System.Drawing.Point(0, 0);
			this.gpDescription.Name = "gpDescription";
			this.gpDescription.Size = new System.Drawing.Size(300, 15);
			this.gpDescription.TabIndex = 12;
			this.gpDescription.Text = "Popis";
			this.gpDescription.TextMargin = new System.Windows.Forms.Padding(0);
			this.gpDescription.ThemesEnabled = true;
			this.gpDescription.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// pnlFirstLine
			// 
			this.pnlFirstLine.Controls.Add(this.pnlKeywords);
			this.pnlFirstLine.Controls.Add(this.pnlParams);
			this.pnlFirstLine.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlFirstLine.Location = new System.Drawing.Point(0, 0);
			this.pnlFirstLine.Name = "pnlFirstLine";
			this.pnlFirstLine.Size = new System.Drawing.Size(645, 63);
			this.pnlFirstLine.TabIndex = 0;
			// 
			// pnlKeywords
			// 
			this.pnlKeywords.Controls.Add(this.tbKeywords);
			this.pnlKeywords.Controls.Add(this.gpKeywords);
			this.pnlKeywords.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlKeywords.Location = new System.Drawing.Point(310, 0);
			this.pnlKeywords.Name = "pnlKeywords";
			this.pnlKeywords.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.pnlKeywords.Size = new System.Drawing.Size(335, 63);
			this.pnlKeywords.TabIndex = 26;
			// 
			// tbKeywords
			// 
			this.tbKeywords.BackColor = System.Drawing.SystemColors.Window;
			this.tbKeywords.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbKeywords.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbKeywords.Location = new System.Drawing.Point(10, 15);
			this.tbKeywords.Multiline = true;
			this.tbKeywords.Name = "tbKeywords";
			this.tbKeywords.ReadOnly = true;
			this.tbKeywords.Size = new System.Drawing.Size(325, 48);
			this.tbKeywords.TabIndex = 23;
			this.tbKeywords.Text = "keywords";
			// 
			// gpKeywords
			// 
			this.gpKeywords.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TOPLEFT;
			this.gpKeywords.BackgroundImageEnabled = false;
			this.gpKeywords.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
			this.gpKeywords.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
			this.gpKeywords.Dock = System.Windows.Forms.DockStyle.Top;
			this.gpKeywords.DoubleBufferedEnabled = true;
			this.gpKeywords.DrawBottomLine = false;
			this.gpKeywords.DrawGradient = true;
			this.gpKeywords.DrawLeftLine = false;
			this.gpKeywords.DrawRightLine = false;
			this.gpKeywords.DrawTopLine = false;
			this.gpKeywords.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.gpKeywords.FrameBottomColor = System.Drawing.Color.Gray;
			this.gpKeywords.FrameLeftColor = System.Drawing.Color.Gray;
			this.gpKeywords.FrameRightColor = System.Drawing.Color.Gray;
			this.gpKeywords.FrameTopColor = System.Drawing.Color.Gray;
			this.gpKeywords.GradientAngle = 0F;
			this.gpKeywords.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
			this.gpKeywords.Image = null;
			this.gpKeywords.ImageXPos = 4;
			this.gpKeywords.ImageYPos = 3;
			this.gpKeywords.InnerMargin = new System.Windows.Forms.Padding(0);
			this.gpKeywords.Location = new System.Drawing.Point(10, 0);
			this.gpKeywords.Name = "gpKeywords";
			this.gpKeywords.Size = new System.Drawing.Size(325, 15);
			this.gpKeywords.TabIndex = 12;
			this.gpKeywords.Text = "Klíčová slova";
			this.gpKeywords.TextMargin = new System.Windows.Forms.Padding(0);
			this.gpKeywords.ThemesEnabled = true;
			this.gpKeywords.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// pnlParams
			// 
			this.pnlParams.Controls.Add(this.lblSaleForbiddenValue);
			this.pnlParams.Controls.Add(this.lblSaleForbidden);
			this.pnlParams.Controls.Add(this.lblHiddenValue);
			this.pnlParams.Controls.Add(this.lblHidden);
			this.pnlParams.Controls.Add(this.gpParameters);
			this.pnlParams.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlParams.Location = new System.Drawing.Point(0, 0);
			this.pnlParams.Name = "pnlParams";
			this.pnlParams.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
			this.pnlParams.Size = new System.Drawing.Size(310, 63);
			this.pnlParams.TabIndex = 1;
			// 
			// lblSaleForbiddenValue
			// 
			this.lblSaleForbiddenValue.AutoSize = true;
			this.lblSaleForbiddenValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblSaleForbiddenValue.Location = new System.Drawing.Point(195, 36);
			this.lblSaleForbiddenValue.Name = "lblSaleForbiddenValue";
			this.lblSaleForbiddenValue.Size = new System.Drawing.Size(29, 13);
			this.lblSaleForbiddenValue.TabIndex = 16;
			this.lblSaleForbiddenValue.Text = "Ano";
			// 
			// lblSaleForbidden
			// 
			this.lblSaleForbidden.AutoSize = true;
			this.lblSaleForbidden.Location = new System.Drawing.Point(6, 36);
			this.lblSaleForbidden.Name = "lblSaleForbidden";
			this.lblSaleForbidden.Size = new System.Drawing.Size(160, 13);
			this.lblSaleForbidden.TabIndex = 15;
			this.lblSaleForbidden.Text = "Zakázat nákup zboží z kategorie";
			// 
			// lblHiddenValue
			// 
			this.lblHiddenValue.AutoSize = true;
			this.lblHiddenValue.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblHiddenValue.Location = new System.Drawing.Point(195, 21);
			this.lblHiddenValue.Name = "lblHiddenValue";
			this.lblHiddenValue.Size = new System.Drawing.Size(29, 13);
			this.lblHiddenValue.TabIndex = 14;
			this.lblHiddenValue.Text = "Ano";
			// 
			// lblHidden
			// 
			this.lblHidden.AutoSize = true;
			this.lblHidden.Location = new System.Drawing.Point(6, 21);
			this.lblHidden.Name = "lblHidden";
			this.lblHidden.Size = new System.Drawing.Size(181, 13);
			this.lblHidden.TabIndex = 13;
			this.lblHidden.Text = "Skryvat kategorii ve vypisu kategorii";
			// 
			// gpParameters
			// 
			this.gpParameters.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TOPLEFT;
			this.gpParameters.BackgroundImageEnabled = false;
			this.gpParameters.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
			this.gpParameters.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
			this.gpParameters.Dock = System.Windows.Forms.DockStyle.Top;
			this.gpParameters.DoubleBufferedEnabled = true;
			this.gpParameters.DrawBottomLine = false;
			this.gpParameters.DrawGradient = true;
			this.gpParameters.DrawLeftLine = false;
			this.gpParameters.DrawRightLine = false;
			this.gpParameters.DrawTopLine = false;
			this.gpParameters.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.gpParameters.FrameBottomColor = System.Drawing.Color.Gray;
			this.gpParameters.FrameLeftColor = System.Drawing.Color.Gray;
			this.gpParameters.FrameRightColor = System.Drawing.Color.Gray;
			this.gpParameters.FrameTopColor = System.Drawing.Color.Gray;
			this.gpParameters.GradientAngle = 0F;
			this.gpParameters.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
			this.gpParameters.Image = null;
			this.gpParameters.ImageXPos = 1;
			this.gpParameters.ImageYPos = 0;
			this.gpParameters.InnerMargin = new System.Windows.Forms.Padding(0);
			this.gpParameters.Location = new System.Drawing.Point(0, 0);
			this.gpParameters.Name = "gpParameters";
			this.gpParameters.Size = new System.Drawing.Size(300, 15);
			this.gpParameters.TabIndex = 12;
			this.gpParameters.Text = "Parametry";
			this.gpParameters.TextMargin = new System.Windows.Forms.Padding(0);
			this.gpParameters.ThemesEnabled = true;
			this.gpParameters.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// tbCategoryPath
			// 
			this.tbCategoryPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbCategoryPath.BackColor = System.Drawing.SystemColors.Window;
			this.tbCategoryPath.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbCategoryPath.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.tbCategoryPath.Location = new System.Drawing.Point(60, 35);
			this.tbCategoryPath.Multiline = true;
			this.tbCategoryPath.Name = "tbCategoryPath";
			this.tbCategoryPath.ReadOnly = true;
			this.tbCategoryPath.Size = new System.Drawing.Size(587, 28);
			this.tbCategoryPath.TabIndex = 12;
			// 
			// pbCategoryImage
			// 
			this.pbCategoryImage.BackColor = System.Drawing.Color.Transparent;
			this.pbCategoryImage.Location = new System.Drawing.Point(15, 12);
			this.pbCategoryImage.Name = "pbCategoryImage";
			this.pbCategoryImage.Size = new System.Drawing.Size(39, 33);
			this.pbCategoryImage.TabIndex = 4;
			this.pbCategoryImage.TabStop = false;
			// 
			// tbCategoryName
			// 
			this.tbCategoryName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbCategoryName.BackColor = System.Drawing.SystemColors.Window;
			this.tbCategoryName.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbCategoryName.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.tbCategoryName.Location = new System.Drawing.Point(60, 12);
			this.tbCategoryName.Name = "tbCategoryName";
			this.tbCategoryName.ReadOnly = true;
			this.tbCategoryName.Size = new System.Drawing.Size(590, 20);
			this.tbCategoryName.TabIndex = 3;
			this.tbCategoryName.Text = "Categoryname";
			// 
			// CategoryDetail
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.avGradientPanel2);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Name = "CategoryDetail";
			this.Size = new System.Drawing.Size(663, 357);
			this.avGradientPanel2.ResumeLayout(false);
			this.avGradientPanel2.PerformLayout();
			this.pnlClientArea.ResumeLayout(false);
			this.pnlPicture.ResumeLayout(false);
			this.pnlDescriptions.ResumeLayout(false);
			this.pnlEnhancedDescription.ResumeLayout(false);
			this.pnlEnhancedDescription.PerformLayout();
			this.pnlDescription.ResumeLayout(false);
			this.pnlDescription.PerformLayout();
			this.pnlFirstLine.ResumeLayout(false);
			this.pnlKeywords.ResumeLayout(false);
			this.pnlKeywords.PerformLayout();
			this.pnlParams.ResumeLayout(false);
			this.pnlParams.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbCategoryImage)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region Form events
		/// <summary>
		/// Each click creates a new AsyncImageViewer for the clicked file, so several viewers can
		/// be open at once.
		/// </summary>
		private void imageListBox_MouseImageClick(object sender, SQLFile sqlFile, short imgType)
		{
			AsyncImageViewer imageViewer = new AsyncImageViewer();
			imageViewer.ShowImage(sqlFile, infrastructure);
		}
		#endregion
	}
}

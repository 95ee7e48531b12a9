/*
 * Collects the settings for installing a new SQL Server Express instance: the instance name, the
 * sa password, the warehouse name and whether the warehouse is shared with other users of the
 * computer. UpdateGUI sets the localized texts and puts default values into the instance name and
 * password boxes. PageShow proposes a warehouse name the first time the page opens. Keystrokes and
 * leaving the instance name box filter that name. GetNextPageIndex validates the input and hands
 * the values to the wizard as internal parameters.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules;
using Quaretix.Utils;
using Microsoft.Win32;
using System.ServiceProcess;
using System.Management;
using Quaretix.InShop.Designer.WaitForm;

namespace Quaretix.InShop.Designer.WizardPages
{
	/// <summary>
	/// Summary description for WizardPage3
	/// </summary>
	public class WizardPage3 : System.Windows.Forms.UserControl, IWizardPage
	{
		/// <summary>
		/// Used by UpdateGUI as the initial instance name, and by tbInstanceName_Leave when the box
		/// is left empty.
		/// </summary>
		private const string DEFAULT_INSTANCE_NAME = "INSHOPSERVER";
    private const string STRONG_SA_PASSWORD = "<SA_PASSWORD>";
		/// <summary>
		/// Characters that tbInstanceName_KeyPress refuses as they are typed.
		/// </summary>
		private const string FORBIDDENCHARS = "\\,:;'&@";
		/// <summary>
		/// Space-separated list of reserved words. The leading and trailing spaces let
		/// tbInstanceName_Leave match only whole words: " TABLE " is found, but " TABLES " is not.
		/// </summary>
		private const string FORBIDDENWORDS = " ADD EXCEPT PERCENT ALL EXEC PLAN ALTER EXECUTE PRECISION AND EXISTS PRIMARY ANY EXIT PRINT AS FETCH PROC ASC FILE PROCEDUREAUTHORIZATION FILLFACTOR PUBLIC BACKUP FOR RAISERROR BEGIN FOREIGN READ BETWEEN FREETEXT READTEXT BREAK FREETEXTTABLE RECONFIGURE BROWSE FROM REFERENCES BULK FULL REPLICATION BY FUNCTIONRESTORE CASCADE GOTO RESTRICT CASE GRANT RETURN CHECK GROUP REVOKE CHECKPOINT HAVING RIGHT CLOSE HOLDLOCK ROLLBACK CLUSTERED IDENTITY ROWCOUNT COALESCE IDENTITY_INSERT ROWGUIDCOL COLLATEIDENTITYCOL RULE COLUMN IF SAVE COMMIT IN SCHEMA COMPUTE INDEX SELECT CONSTRAINT INNER SESSION_USER CONTAINS INSERT SET CONTAINSTABLE INTERSECT SETUSER CONTINUE INTO SHUTDOWN CONVERT ISSOME CREATE JOIN STATISTICS CROSS KEY SYSTEM_USER CURRENT KILL TABLE CURRENT_DATE LEFT TEXTSIZE CURRENT_TIME LIKE THEN CURRENT_TIMESTAMP LINENO TO CURRENT_USER LOAD TOP CURSOR NATIONALTRAN DATABASE NOCHECK TRANSACTION DBCC NONCLUSTERED TRIGGER DEALLOCATE NOT TRUNCATE DECLARE NULL TSEQUAL DEFAULT NULLIF UNION DELETE OF UNIQUE DENY OFF UPDATE DESC OFFSETS UPDATETEXT DISKON USE DISTINCT OPEN USER DISTRIBUTED OPENDATASOURCE VALUES DOUBLE OPENQUERY VARYING DROP OPENROWSET VIEW DUMMY OPENXML WAITFOR DUMP OPTION WHEN ELSE OR WHERE END ORDER WHILE ERRLVL OUTERWITH ESCAPE OVER WRITETEXT MSSQLSERVER ";

		private DesignerInfrastructure infrastructure;
		private Wizard wizard;
		private System.Windows.Forms.Label lblInstanceName;
		private System.Windows.Forms.TextBox tbInstanceName;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leAdminPassword;
		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.PictureBox pictureBox1;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit tbStoreName;
		private System.Windows.Forms.CheckBox chbEnableStore;
		private System.ComponentModel.IContainer components = null;

		public WizardPage3()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardPage3));
			this.lblInstanceName = new System.Windows.Forms.Label();
			this.tbInstanceName = new System.Windows.Forms.TextBox();
			this.lblInfo = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.chbEnableStore = new System.Windows.Forms.CheckBox();
			this.tbStoreName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.leAdminPassword = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// lblInstanceName
			// 
			this.lblInstanceName.Location = new System.Drawing.Point(14, 12);
			this.lblInstanceName.Name = "lblInstanceName";
			this.lblInstanceName.Size = new System.Drawing.Size(246, 32);
			this.lblInstanceName.TabIndex = 0;
			this.lblInstanceName.Text = "Zadejte nazev instance SQL serveru, pod kterou ji chcete nainstalovat";
			// 
			// tbInstanceName
			// 
			this.tbInstanceName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.tbInstanceName.Location = new System.Drawing.Point(16, 42);
			this.tbInstanceName.MaxLength = 16;
			this.tbInstanceName.Name = "tbInstanceName";
			this.tbInstanceName.Size = new System.Drawing.Size(150, 21);
			this.tbInstanceName.TabIndex = 1;
			this.tbInstanceName.Text = "INSHOP";
			this.tbInstanceName.TextChanged += new System.EventHandler(this.leAdminPassword_TextChanged);
			this.tbInstanceName.Leave += new System.EventHandler(this.tbInstanceName_Leave);
			this.tbInstanceName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbInstanceName_KeyUp);
			this.tbInstanceName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbInstanceName_KeyPress);
			// 
			// lblInfo
			// 
			this.lblInfo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.lblInfo.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
	    	this.lblInfo.Location = new System.Drawing.Point(50, 207);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(280, 58);
			this.lblInfo.TabIndex = 4;
			this.lblInfo.Text = "Kliknutím na tlačítko Další zahájíte instalaci nové instance SQL Serveru 2005 Exp" +
    "ress Edition se zvolenými parametry.";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(12, 207);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(32, 32);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 5;
			this.pictureBox1.TabStop = false;
			// 
			// chbEnableStore
			// 
			this.chbEnableStore.AutoSize = true;
			this.chbEnableStore.Checked = true;
			this.chbEnableStore.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbEnableStore.Location = new System.Drawing.Point(17, 168);
			this.chbEnableStore.Name = "chbEnableStore";
			this.chbEnableStore.Size = new System.Drawing.Size(282, 17);
			this.chbEnableStore.TabIndex = 10;
			this.chbEnableStore.Text = "Zpřístupnit datový sklad ostatním uživatelům počítače";
			this.chbEnableStore.UseVisualStyleBackColor = true;
			// 
			// tbStoreName
			// 
			this.tbStoreName.AcceptsReturn = true;
			this.tbStoreName.AcceptsTab = true;
			this.tbStoreName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tbStoreName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.tbStoreName.LabelSpacing = 3;
			this.tbStoreName.LabelText = "Název datového skladu";
			this.tbStoreName.Location = new System.Drawing.Point(17, 141);
			this.tbStoreName.Name = "tbStoreName";
			this.tbStoreName.Size = new System.Drawing.Size(185, 21);
			this.tbStoreName.TabIndex = 7;
			// 
			// leAdminPassword
			// 
			this.leAdminPassword.AcceptsReturn = true;
			this.leAdminPassword.AcceptsTab = true;
			this.leAdminPassword.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.leAdminPassword.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.leAdminPassword.LabelSpacing = 0;
			this.leAdminPassword.LabelText = "Zadejte administratorske heslo k nove instanci";
			this.leAdminPassword.Location = new System.Drawing.Point(16, 92);
			this.leAdminPassword.Name = "leAdminPassword";
			this.leAdminPassword.Size = new System.Drawing.Size(100, 21);
			this.leAdminPassword.TabIndex = 2;
			this.leAdminPassword.TextChanged += new System.EventHandler(this.leAdminPassword_TextChanged);
			// 
			// WizardPage3
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.chbEnableStore);
			this.Controls.Add(this.tbStoreName);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.leAdminPassword);
			this.Controls.Add(this.tbInstanceName);
			this.Controls.Add(this.lblInstanceName);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.Name = "WizardPage3";
			this.Padding = new System.Windows.Forms.Padding(10, 20, 20, 20);
			this.Size = new System.Drawing.Size(353, 325);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	#region IWizardPage Members

		public DesignerInfrastructure Infrastructure
		{
			get { return infrastructure; }
			set { infrastructure = value; }
		}

		public Wizard Wizard
		{
			get { return wizard; }
			set { wizard = value; }
		}

		public void PageShow(bool firstShow)
		{
			if (firstShow)
			{
        // Only on the first show, so a warehouse name the user edited survives going back and
        // forward between pages.
        tbStoreName.Text = wizard.GetDefaultStoreName();
			}
			wizard.UpdateWizardButtons(true,true, lblInstanceName.Text != string.Empty || leAdminPassword.LabelText != string.Empty);
		}

		public void UpdateGUI()
		{
			lblInstanceName.Text		= infrastructure.LanguageManager.GetString(1684);
			leAdminPassword.LabelText	= infrastructure.LanguageManager.GetString(1685);

      string edition = String.Empty;
      
      // On a 32-bit OS the edition is always "2014 32bit". On a 64-bit OS it follows
      // SupportedSQLExpress, and any value not listed leaves the edition empty in the info text.
      if(!CSCheckOSBitness.Is64BitOperatingSystem())      
         edition = "2014 32bit";      
      else
      {
        switch (SystemInfo.SupportedSQLExpress())
        {
          case SystemInfo.SQLExpressEdition.E2014:
            edition = "2014 64bit";
            break;

          case SystemInfo.SQLExpressEdition.E2017:
            edition = "2017 64bit";
            break;
          case SystemInfo.SQLExpressEdition.E2019:
            edition = "2019 64bit";
            break;
        }

      }
      lblInfo.Text = String.Format(infrastructure.LanguageManager.GetString(1686), edition);

      // Each call overwrites the instance name and password boxes with the constants, so anything
      // typed earlier is replaced.
      tbInstanceName.Text			= DEFAULT_INSTANCE_NAME;
			leAdminPassword.Text		= STRONG_SA_PASSWORD;
      tbStoreName.LabelText   = infrastructure.LanguageManager.GetString(2288);
      chbEnableStore.Text     = infrastructure.LanguageManager.GetString(2621);
		}

		public int GetNextPageIndex(bool nextBottonPressed)
		{

			// Back leads to WizardPage2a without validating anything and without storing any
			// parameters.
			if (!nextBottonPressed) return (int)WizardPageIndexes.WizardPage2a;
			
			Wizard.EnumDuplicateWareHouseReason reason;
			// The duplicate-warehouse check comes before the password check. A name clash sends
			// the user to the warning page without showing the password dialog.
			if (Wizard.IsExistWareHouse(tbStoreName.Text, tbInstanceName.Text, string.Empty, true, out reason))
				return (int)WizardPageIndexes.WizardPageWarning;

      if (!IsStrongPassword(leAdminPassword.Text))
      {
        StandardHTMLDialog.Show(this.infrastructure.LanguageManager.GetString(1706), this.infrastructure.LanguageManager.GetString(1707), MessageBoxButtons.OK, MessageBoxIcon.Error, this.infrastructure.LanguageManager);
        this.leAdminPassword.Focus();
        // Returns the warning page index so the wizard does not advance past the weak-password
        // dialog.
        return (int)WizardPageIndexes.WizardPageWarning;// naparuj uzivatele na dialog
      }

			// These keys are the only output of this page. ServerName joins the machine name and
			// the instance, as in MACHINE\INSHOPSERVER.
			wizard.AddToInternalParameters("WA", true);         // priznak instalace nove WareHouse            
			wizard.AddToInternalParameters("InstanceName", tbInstanceName.Text);
			wizard.AddToInternalParameters("ServerName", Environment.MachineName + "\\" + tbInstanceName.Text);
			wizard.AddToInternalParameters("EnableStore", chbEnableStore.Checked);
			wizard.AddToInternalParameters("UID", "sa");
			wizard.AddToInternalParameters("PWD", leAdminPassword.Text);
      wizard.AddToInternalParameters("StoreName", tbStoreName.Text);
			
			return (int)WizardPageIndexes.WizardPageFinish;

		}
	#endregion

		/// <summary>
		/// Metoda pro formatovani polozky v rozbalovacim seznamu instanci. V USERGUID je ukladana kompletni informace o instanci
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cbServers_Format(object sender, System.Windows.Forms.ListControlConvertEventArgs e)
		{
			// Shows the instance's FullName as the display text of a list item.
			e.Value = ((SQLServerInstanceInfo)e.ListItem).FullName;
		}

		/// <summary>
		/// Metoda otestuje neslabost hesla bez nutnosti pouziti regulernich vyrazu
		/// </summary>
		/// <param name="pwd">Testovany retezec</param>
		/// <returns></returns>
		private bool IsStrongPassword(string pwd)
		{
			// Rejects, ignoring case, a few common words, the machine name and the current user
			// name, and any password shorter than 8 characters. Only after that are the character
			// classes counted.
			if(  string.Compare( "password", pwd, true) != 0 
					&& string.Compare( "admin", pwd, true) != 0 
					&& string.Compare( "administrator", pwd, true) != 0 
					&& string.Compare( "sa", pwd, true) != 0 
					&& string.Compare( "sysadmin", pwd, true) != 0 
					&& string.Compare( System.Environment.MachineName, pwd, true) != 0 
					&& string.Compare( System.Environment.UserName, pwd, true) != 0
					&& pwd.Length >= 8 )
			{
				bool small	  = false;		//malé písmeno
				bool big	  = false;		//velké písmeno
				bool number	  = false;		//číslo
				bool note	  = false;		//jiný znak (specialita ;)
				string buffS  = "ABCDEFGHIJKLMNOPQRSTUVWXYZ",	// mnoziny
							 buffM  = "abcdefghijklmnopqrstuvwxyz",
							 buffN  = "0123456789",
							 buffO  = "#%^.,!@$&*()-+";

				//kontrola
				foreach(char ch in pwd)
				{
					// Each character is checked against all four sets. Characters found in none of
					// them, such as '?' or '_', count toward the length but toward no class.
					if(buffS.IndexOf(ch) > -1) big     = true;
					if(buffM.IndexOf(ch) > -1) small   = true;
					if(buffN.IndexOf(ch) > -1) number  = true;
					if(buffO.IndexOf(ch) > -1) note    = true;
				}

				//ošetření
				short level_Strong = 0;						// pocitadlo pro hodnoceni hodnoty hesla
				if(big)   level_Strong++;		
				if(small) level_Strong++;	
				if(number)level_Strong++;	
				if(note)  level_Strong++;	

			  // At least three of the four classes are required. "Shop2024" has upper, lower and
			  // digit, so it passes with 3. "shopshop" has only lower, so it fails with 1.
			  return level_Strong >= 3;
			}
		  else
        return false;
    }

		private void leAdminPassword_TextChanged(object sender, System.EventArgs e)
		{
			wizard.UpdateWizardButtons(true, true, (lblInstanceName.Text != string.Empty || leAdminPassword.LabelText != string.Empty));
		}

		private void tbInstanceName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Setting Handled stops the character from reaching the box. Pasted text does not
			// raise KeyPress, but the filtering in tbInstanceName_Leave still removes such
			// characters.
			if (FORBIDDENCHARS.Contains(e.KeyChar.ToString()))
			{
				e.Handled = true;
			}
		}

		private void tbInstanceName_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		private void tbInstanceName_Leave(object sender, System.EventArgs e)
		{
			// The name is wrapped in spaces to match a whole entry of FORBIDDENWORDS. A hit shows
			// a message and clears the box, so the fallback below then supplies the default name.
			if (FORBIDDENWORDS.Contains(" " + tbInstanceName.Text.ToUpper() +" "))
			{
				StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(0), infrastructure.LanguageManager.GetString(3507), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				tbInstanceName.Text = string.Empty;
			}

			string instanceName = tbInstanceName.Text.Trim();

			if (instanceName == string.Empty)
			{
				// The fallback happens before filtering. A name made only of filtered-out
				// characters, such as "___", still ends up empty.
				instanceName = WizardPage3.DEFAULT_INSTANCE_NAME;
			}

			string resultText = string.Empty;
			foreach(Char ch in instanceName)
			{
				// Keeps only upper-case letters and digits. The box already upper-cases input, so
				// "my-db_1" arrives as "MY-DB_1" and becomes "MYDB1".
				if ("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789".IndexOf(ch) >= 0)
				{
					resultText += ch.ToString();
				}
			}

			tbInstanceName.Text = resultText;
		}
	}

}

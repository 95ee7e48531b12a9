/*
 * Shows four global settings as check boxes and writes them back to the SQLConfig global section
 * on OK. Each check box carries its SQLConfig key in Tag, set in the constructor, and the settings
 * array ties loading, focusing and saving to the same four boxes. UpdateGUI must be called before
 * the form is shown to load its texts and values; the Shown handler then focuses the box named by
 * StartupSetting.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.AboutBox;

namespace Infrastructure.Interface
{
    /// <summary>
    /// Prizpusobeni Manageru: globalni nastaveni uzivatele ulozena v SQLConfig (sekce GlobalSettingSection) -
    /// posledni agenda pri startu, vypnuty WYSIWYG editor, prenos dat pri kolizi, odesilani jen zmenenych souboru.
    /// </summary>
    public class CustomizeManager : Form
    {
        private CheckBox chbUseLastAgenda;
        private CheckBox chbDisableWysiwygEditor;
        private CheckBox chbAllowExchangeOnCollision;
        private CheckBox chbUploadOnlyChangedFiles;
        private Button btnOK;
        private Button btnCancel;

        public CustomizeManager()
        {
            InitializeComponent();
            ThemeColorManager.ThemeForm(this);
            // The Tag holds the key that UpdateGUI reads and btnOK_Click writes, so both always
            // address the same setting.
            chbUseLastAgenda.Tag = SQLConfig.UseLastAgendaKey;
            chbDisableWysiwygEditor.Tag = SQLConfig.DisableWysiwygEditor;
            chbAllowExchangeOnCollision.Tag = SQLConfig.AllowExchangeOnCollision;
            chbUploadOnlyChangedFiles.Tag = SQLConfig.UploadOnlyChangedFilesInChangeMode;
        }

        /// <summary>
        /// Jmeno nastaveni (UseLastAgenda, DisableWysiwygEditor, AllowExchangeOnCollision, UploadOnlyChangedFiles), ktere ma
        /// po otevreni fokus; null - prvni.
        /// </summary>
        public string StartupSetting { get; set; }

        /// <summary>
        /// Nacte texty a hodnoty nastaveni.
        /// </summary>
        public void UpdateGUI()
        {
            InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
            string title = InstanceInfo.Infrastructure.LanguageManager.GetString(2783);
            // An empty localized title keeps the designer caption; otherwise any trailing full
            // stops are cut.
            if (!string.IsNullOrEmpty(title))
                Text = title.TrimEnd('.');
            // A box is checked only if the value exists and reads true; a missing value leaves it
            // unchecked.
            foreach (CheckBox chb in settings)
                chb.Checked = InstanceInfo.Infrastructure.SQLConfig.ValueExists(SQLConfig.GlobalSettingSection, (string)chb.Tag)
                    && InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(SQLConfig.GlobalSettingSection, (string)chb.Tag);
        }

        private CheckBox[] settings
        {
            get { return new CheckBox[] { chbUseLastAgenda, chbDisableWysiwygEditor, chbAllowExchangeOnCollision, chbUploadOnlyChangedFiles }; }
        }

        private void CustomizeManager_Shown(object sender, EventArgs e)
        {
            // Matching is by control name, ignoring case: StartupSetting "uselastagenda" matches
            // "chbUseLastAgenda". A null StartupSetting gives "chb", which matches no box, so no
            // box is focused here.
            foreach (CheckBox chb in settings)
                if (string.Equals(chb.Name, "chb" + StartupSetting, StringComparison.OrdinalIgnoreCase))
                    chb.Focus();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // All four values are written, changed or not, and ApplyChanges then commits them;
            // Cancel writes nothing.
            foreach (CheckBox chb in settings)
                InstanceInfo.Infrastructure.SQLConfig.WriteValue(SQLConfig.GlobalSettingSection, (string)chb.Tag, chb.Checked);
            InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();
        }

        private void InitializeComponent()
        {
            this.chbUseLastAgenda = new System.Windows.Forms.CheckBox();
            this.chbDisableWysiwygEditor = new System.Windows.Forms.CheckBox();
            this.chbAllowExchangeOnCollision = new System.Windows.Forms.CheckBox();
            this.chbUploadOnlyChangedFiles = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // chbUseLastAgenda
            // 
            this.chbUseLastAgenda.AutoSize = true;
            this.chbUseLastAgenda.Location = new System.Drawing.Point(12, 12);
            this.chbUseLastAgenda.Name = "chbUseLastAgenda";
            this.chbUseLastAgenda.Text = "Při spuštění otevřít naposledy použitou agendu";
            // 
            // chbDisableWysiwygEditor
            // 
            this.chbDisableWysiwygEditor.AutoSize = true;
            this.chbDisableWysiwygEditor.Location = new System.Drawing.Point(12, 38);
            this.chbDisableWysiwygEditor.Name = "chbDisableWysiwygEditor";
            this.chbDisableWysiwygEditor.Text = "Vypnout WYSIWYG editor";
            // 
            // chbAllowExchangeOnCollision
            // 
            this.chbAllowExchangeOnCollision.AutoSize = true;
            this.chbAllowExchangeOnCollision.Location = new System.Drawing.Point(12, 64);
            this.chbAllowExchangeOnCollision.Name = "chbAllowExchangeOnCollision";
            this.chbAllowExchangeOnCollision.Text = "Povolit přenos dat při kolizi změn";
            // 
            // chbUploadOnlyChangedFiles
            // 
            this.chbUploadOnlyChangedFiles.AutoSize = true;
            this.chbUploadOnlyChangedFiles.Location = new System.Drawing.Point(12, 90);
            this.chbUploadOnlyChangedFiles.Name = "chbUploadOnlyChangedFiles";
            this.chbUploadOnlyChangedFiles.Text = "Při přenosu změn odesílat jen změněné soubory";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(216, 124);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(297, 124);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "Storno";
            // 
            // CustomizeManager
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 161);
            this.Controls.Add(this.chbUseLastAgenda);
            this.Controls.Add(this.chbDisableWysiwygEditor);
            this.Controls.Add(this.chbAllowExchangeOnCollision);
            this.Controls.Add(this.chbUploadOnlyChangedFiles);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomizeManager";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Přizpůsobit Quaretix inShop Manager";
            this.Shown += new System.EventHandler(this.CustomizeManager_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

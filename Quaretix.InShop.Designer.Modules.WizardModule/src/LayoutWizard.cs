/*
 * Wiring happens in InitializeComponent. Load adds the two pages and starts the wizard, while
 * FormClosed applies the result, logs any failure and disposes the form. Every close therefore
 * ends the instance, and the next Instance call builds a new one.
 */
using System;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    /// <summary>
    /// Pruvodce nastavenim vzhledu: vyber skinu (SelectSkin), potom sady sablon a barevneho schematu
    /// (SelectSchema). Stranky zapisuji volbu primo do instance pruvodce (skin, templateSet, schema); po
    /// dokonceni pruvodce dostane vybrany skin zvolenou sadu sablon a schema jako vychozi a ulozi se.
    /// Pruvodce je jeden: Instance vytvori novy, az kdyz se predchozi zavrel.
    /// </summary>
    public class LayoutWizard : DefaultWizard
    {
        /// <summary>
        /// The current wizard, cleared on close; Instance rebuilds it when it is null or disposed.
        /// </summary>
        private static LayoutWizard _instance = null;

        public Quaretix.InShop.LayoutModule.Skin skin = null;
        public Quaretix.InShop.LayoutModule.TemplateSet templateSet = null;
        public Quaretix.InShop.LayoutModule.Schema schema = null;

        /// <summary>
        /// Ikony polozek v seznamech stranek: 0 obycejna polozka, 1 predvolena pro sadu sablon, 5 pouzita ve
        /// skinu.
        /// </summary>
        public ImageList ilImages;

        private System.ComponentModel.IContainer components = null;

        public static LayoutWizard Instance
        {
            get
            {
                // IsDisposed also covers a wizard that was disposed without going through
                // FormClosed.
                if (_instance == null || _instance.IsDisposed)
                    _instance = new LayoutWizard();
                return _instance;
            }
        }

        public LayoutWizard()
        {
            InitializeComponent();
        }

        private void LayoutWizard_Load(object sender, EventArgs e)
        {
            this.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3631);
            this.DefaultCaption = InstanceInfo.Infrastructure.LanguageManager.GetString(3631);
            this.AddWizardPage(new SelectSkin());
            this.AddWizardPage(new SelectSchema());
            this.StartWizard();
        }

        /// <summary>
        /// Dokonceny pruvodce (OK) nastavi skinu zvolenou sadu sablon a schema.
        /// </summary>
        private void LayoutWizard_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Cancel or a missing skin saves nothing. A null templateSet or schema leaves that
                // default on the skin as it was.
                if (this.DialogResult == DialogResult.OK && skin != null)
                {
                    if (templateSet != null)
                        skin.DefaultTemplateSet = templateSet;
                    if (schema != null)
                        skin.DefaultSchema = schema;
                    skin.Save();
                }
            }
            catch (Exception ex)
            {
                // A failed save is logged and swallowed, so the form still closes and is disposed.
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            finally
            {
                // Cleared only while it still refers to this form, so a newer wizard isn't lost.
                if (_instance == this)
                    _instance = null;
                // Disposing here sets IsDisposed, so Instance never hands out a closed form.
                this.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Image order sets the indexes the pages use (see ilImages). pbHeadLineIco is not declared
        /// in this class and comes from DefaultWizard. The Load and FormClosed handlers are hooked
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ilImages = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pbHeadLineIco)).BeginInit();
            this.SuspendLayout();
            // 
            // ilImages
            // 
            this.ilImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ilImages.ImageSize = new System.Drawing.Size(16, 16);
            this.ilImages.Images.Add(global::WizardModule.Properties.Resources.bullet_empty);
            this.ilImages.Images.Add(global::WizardModule.Properties.Resources.bullet_arrow);
            this.ilImages.Images.Add(global::WizardModule.Properties.Resources.bullet_grey);
            this.ilImages.Images.Add(global::WizardModule.Properties.Resources.bullet_dark);
            this.ilImages.Images.Add(global::WizardModule.Properties.Resources.bullet_error);
            this.ilImages.Images.Add(global::WizardModule.Properties.Resources.bullet_ok);
            // 
            // pbHeadLineIco
            // 
            this.pbHeadLineIco.Image = global::WizardModule.Properties.Resources.pruvodce32;
            // 
            // LayoutWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "LayoutWizard";
            this.Load += new System.EventHandler(this.LayoutWizard_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LayoutWizard_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.pbHeadLineIco)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

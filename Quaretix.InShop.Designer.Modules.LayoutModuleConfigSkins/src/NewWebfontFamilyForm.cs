/*
 * Runs a two-page wizard that creates or edits a web or system font family together with
 * comma-separated alternative names. The wizard state lives in one string-keyed dictionary,
 * exposed as Data. Assigning WebFontFamily seeds its two entries from an existing family, and
 * reading WebFontFamily builds a new family from whatever those entries hold. When the form loads,
 * it resolves captions through the language manager, adds the pages and starts the wizard.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.WebFonts;

namespace Quaretix.InShop.Designer.Modules
{
	public class NewWebfontFamilyForm : Quaretix.InShop.Designer.Modules.WizardModule.DefaultWizard
	{
        public WebFontFamilyList WebFontFamily
        {
            get
            {
                return this.getNewFontFamily();
            }
            set 
            {
                this.parseFontData(value);
            }
        }

        public bool Editing
        {
            get;
            set;
        }

        public List<WebFontFamilyList> AlternativeFamilies
        {
            get;
            set;
        }

        public Dictionary<string, WebFontFamily> AllFontFamilies
        {
            get;
            set;
        }

        NewWebFontPage1 clientControl;
        DesignerInfrastructure infrastructure;

        Dictionary<string, Object> _Data;
        public Dictionary<string, Object> Data
        {
            get
            {
                return _Data;
            }
        }

        private System.ComponentModel.IContainer components = null;

        public NewWebfontFamilyForm(DesignerInfrastructure infrastructure)
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

            this.infrastructure = infrastructure;

            this._Data = new Dictionary<string, object>();
            clientControl = new NewWebFontPage1(infrastructure);

            this.ConfirmClose = false;


		}

        private string getText(string key)
        {
            return this.getText(key, string.Empty);
        }

        /// <summary>
        /// Looks up the key with the NewWebFontFamilyForm. prefix in the Normal section, so Title
        /// becomes NewWebFontFamilyForm.Title. A null or empty result falls back to defValue, which
        /// the one-argument overload passes as an empty string.
        /// </summary>
        private string getText(string key, string defValue)
        {
            string text = this.infrastructure.LanguageManager.GetString("Normal", "NewWebFontFamilyForm." + key);
            if(string.IsNullOrEmpty(text))
                return defValue;
            else
                return text;
        }

        private void NewWebfontFamilyForm_Load(object sender, EventArgs e)
        {
            this.Text = this.getText("Title");

            this.btnNext.Text = this.infrastructure.LanguageManager.GetString(1668);
            this.btnBack.Text = this.infrastructure.LanguageManager.GetString(1667);
            this.btnCancel.Text = this.infrastructure.LanguageManager.GetString(3628);

            this.DefaultCaption = this.getText("Caption");

            this.AddWizardPage(new NewWebFontPage1(this.infrastructure));
            this.AddWizardPage(new NewWebFontPage2(this.infrastructure));

            this.StartWizard();
        }

        /// <summary>
        /// Seeds the wizard state from an existing family. Only the first entry decides the type: a
        /// non-empty Url makes it a web font, otherwise it is a system font. A family with no
        /// entries adds nothing. Dictionary.Add throws if the keys are already present, so the
        /// setter can only be used once per form.
        /// </summary>
        private void parseFontData(WebFontFamilyList family)
        {
            var ft = new FontSelectionTypeData();

            if (family.Families.Count > 0)
            {
                if(!string.IsNullOrEmpty(family.Families[0].Url))
                    ft.FontType = FontSelectionTypeData.FontTypeEnum.web;
                else
                    ft.FontType = FontSelectionTypeData.FontTypeEnum.system;

                ft.FamilyName = family.Families[0].Name;
                ft.Url = family.Families[0].Url;

                this._Data.Add("SelectFontType", ft);                
                this._Data.Add("SelectAlternatives", family.AlternativeNames);
            }
        }

        /// <summary>
        /// Builds the result from the wizard state. Both keys must exist, because the indexer
        /// throws for a missing key. Returns null when no font type was chosen or when the
        /// alternatives are not a non-empty string.
        /// </summary>
        private WebFontFamilyList getNewFontFamily()
        {
            var ft = this._Data["SelectFontType"] as FontSelectionTypeData;
            var altText = this._Data["SelectAlternatives"] as String;

            if (ft != null && !string.IsNullOrEmpty(altText))
            {
                var family = new WebFontFamilyList();
                family.Title = ft.FamilyName;
                // The chosen family becomes both the first entry and the list's title.
                var first = new WebFontFamily(ft.FamilyName);

                if (ft.FontType == FontSelectionTypeData.FontTypeEnum.web)
                {
                    first.Url = ft.Url;
                }
                else
                {
                    // System fonts get localized descriptions, with built-in fallback text when
                    // the language manager has none.
                    if(string.IsNullOrEmpty(first.ShortDescription))
                        first.ShortDescription = this.getText("SystemFont.Short", "Systémový font");

                    if (string.IsNullOrEmpty(family.Description))
                        first.Description = this.getText("SystemFont.Description", "Systémový font, nemusí být dostupný na jiných PC.");
                }

                family.Families.Add(first);

                // Alternatives follow the first entry in input order. Each piece is trimmed and
                // skipped when the resulting Name is empty, such as the gap in "Arial,
                // ,Helvetica".
                var names = altText.Split(new char[] { ',' });
                foreach (var name in names)
                {
                    var f = new WebFontFamily(name.Trim());
                    if (!string.IsNullOrEmpty(f.Name))
                        family.Families.Add(f);
                }

                return family;
            }
            else
                return null;
        }


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.pbHeadLineIco)).BeginInit();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// NewWebfontFamilyForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(627, 439);
			this.Name = "NewWebfontFamilyForm";
			this.Text = "NewWebfontFamilyForm";
			this.Load += new System.EventHandler(this.NewWebfontFamilyForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.pbHeadLineIco)).EndInit();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Holds the font-type choice: whether the family is a system or web font, its name, and
        /// for web fonts the Url copied into the first WebFontFamily.
        /// </summary>
        public class FontSelectionTypeData
        {
            public enum FontTypeEnum
            {
                system,
                web
            }

            public FontTypeEnum FontType
            {
                get;
                set;
            }

            public string FamilyName
            {
                get;
                set;
            }

            public string Url
            {
                get;
                set;
            }
        }
    }
}

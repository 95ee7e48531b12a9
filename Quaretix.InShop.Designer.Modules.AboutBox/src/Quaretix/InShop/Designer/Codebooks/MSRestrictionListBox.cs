/*
 * Fills a two-column list once, in the constructor, from RestrictionChecker.CheckRestrictions;
 * afterwards the form only shows the list and closes through its Cancel button.
 */
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Global;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Prehled omezeni licence obchodu (klic a povolena hodnota), jak je zjisti RestrictionChecker z databaze obchodu;
    /// nelze-li je zjistit (licence neni k dispozici), ukaze to misto nich.
    /// </summary>
    public class MSRestrictionListBox : Form
    {
        private ListView lvRestrictions;
        private ColumnHeader chKey;
        private ColumnHeader chValue;
        private Button btnClose;

        public MSRestrictionListBox(DesignerInfrastructure infrastructure)
        {
            InitializeComponent();
            ThemeColorManager.ThemeForm(this);
            infrastructure.LanguageManager.LocalizeControl(this);

            try
            {
                RestrictionsInfo restrictions = RestrictionChecker.CheckRestrictions(infrastructure.BusinessCore, infrastructure.DbEngine);
                // A null AllRestrictions leaves the list empty without an error.
                if (restrictions.AllRestrictions != null)
                    foreach (RestrictionChecker.RestrictionValidityInfo restriction in restrictions.AllRestrictions)
                        lvRestrictions.Items.Add(new ListViewItem(new string[] { restriction.Key, System.Convert.ToString(restriction.EnabledValue) }));
            }
            catch (ERestrictionsNotAvailable e)
            {
                // When restrictions are not available, the exception's message fills the key
                // column of a single row and the value column is left empty. Any other exception
                // is not caught here and leaves the constructor.
                lvRestrictions.Items.Add(new ListViewItem(new string[] { e.Message, string.Empty }));
            }
        }

        private void InitializeComponent()
        {
            this.lvRestrictions = new System.Windows.Forms.ListView();
            this.chKey = new System.Windows.Forms.ColumnHeader();
            this.chValue = new System.Windows.Forms.ColumnHeader();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvRestrictions
            // 
            this.lvRestrictions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvRestrictions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.chKey, this.chValue });
            this.lvRestrictions.FullRowSelect = true;
            this.lvRestrictions.Location = new System.Drawing.Point(12, 12);
            this.lvRestrictions.Name = "lvRestrictions";
            this.lvRestrictions.Size = new System.Drawing.Size(410, 250);
            this.lvRestrictions.View = System.Windows.Forms.View.Details;
            // 
            // chKey
            // 
            this.chKey.Text = "Omezení";
            this.chKey.Width = 250;
            // 
            // chValue
            // 
            this.chValue.Text = "Hodnota";
            this.chValue.Width = 140;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(347, 272);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.Text = "Zavřít";
            // 
            // MSRestrictionListBox
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(434, 309);
            this.Controls.Add(this.lvRestrictions);
            this.Controls.Add(this.btnClose);
            this.MinimizeBox = false;
            this.Name = "MSRestrictionListBox";
            this.ShowInTaskbar = false;
            this.Text = "Licence";
            this.ResumeLayout(false);
        }
    }
}

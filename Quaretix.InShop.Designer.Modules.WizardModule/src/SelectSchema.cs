/*
 * Wizard page that lets the user pick a template set and a colour schema from the layout model and
 * stores both choices on the shared LayoutWizard.Instance. When the control loads, it creates a
 * LayoutModule from the infrastructure services, fills the template-set combo and selects its
 * first entry, then fills the schema combo and tags each schema that belongs to the selected
 * template set. The selection handlers copy each choice to LayoutWizard.Instance as soon as it
 * changes. The owner-drawn combo callbacks (NeedBitmap, NeedColor, Format) give the items matching
 * the current skin's defaults their own icon, a gradient background and an extra caption. Validate
 * and ValidAndSave are the wizard's checks before leaving the page.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using Quaretix.InShop.Codebooks;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.ModuleObjects;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.BaseForms;
using Image = System.Drawing.Image;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    // the layout model (061), not the namespace of the Designer's layout modules
    using LayoutModule = Quaretix.InShop.LayoutModule;

    public partial class SelectSchema : UserControl, IWizardPage
    {
        /// <summary>
        /// Only builds the controls and wires their events, including Load; all data loading waits
        /// for SelectSchema_Load.
        /// </summary>
        public SelectSchema()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Backing field for the Wizard property, assigned by the hosting wizard.
        /// </summary>
        private DefaultWizard _wizard;

        private LayoutModule.ProfileCollection profiles = null;
        /// <summary>
        /// Created in SelectSchema_Load; both Show methods read from it, so neither can run before
        /// Load.
        /// </summary>
        private LayoutModule.LayoutModule layoutModule = null;
        /// <summary>
        /// templateSets and schemata keep the same order as the items of their combos, so the
        /// selection handlers can look up an item by the combo's SelectedIndex.
        /// </summary>
        private LayoutModule.TemplateSetCollection templateSets = null;
        private LayoutModule.SchemaCollection schemata = null;

        /// <summary>
        /// Hold the choice last copied to LayoutWizard.Instance by the selection handlers.
        /// </summary>
        private LayoutModule.TemplateSet selectedTemplateSet = null;
        private LayoutModule.Schema selectedSchema = null;

        /// <summary>
        /// Rebuilds the schema list and tags each schema with 1 when its PrimaryKey appears in the
        /// selected template set's Schemata collection, or 0 otherwise; cbSchemata_NeedBitmap reads
        /// this Tag to pick the icon. No schema is preselected, so Validate fails until the user
        /// picks one.
        /// </summary>
        private void ShowPrefferedSchemata()
        {
            // BeginUpdate stops repainting while the list is rebuilt, and the finally block makes
            // EndUpdate run even when loading fails.
            this.cbSchemata.BeginUpdate();
            try
            {
                // Items are cleared first, so if anything below throws, for example when no
                // template set is selected and SelectedItem is null, the combo stays empty and the
                // exception is only logged.
                this.cbSchemata.Items.Clear();
                this.schemata = this.layoutModule.GetSchemata();
                
                //Zvyraznit v nabidce vsechny schemata spojena s  mojim templatesetem
                LayoutModule.SchemaForTemplateSetCollection preferenceSchemata = ((LayoutModule.TemplateSet)this.cbTemplateSets.SelectedItem).Schemata;

                // Example: schemata with keys 3, 7 and 9, checked against a template set that
                // lists only 7, get Tags 0, 1 and 0.
                for (int i = 0; i <= this.schemata.Count - 1; i++)
                {
                    this.cbSchemata.Items.Add(this.schemata[i]);
                    ((LayoutModule.Schema)this.schemata[i]).Tag = 0;
                    // The inner scan stops at the first match, so a key listed twice in the
                    // template set's collection still gives Tag 1.
                    for (int j = 0; j <= preferenceSchemata.Count - 1; j++)
                    {
                        // Matching is by PrimaryKey, not by object identity.
                        if (((LayoutModule.Schema)preferenceSchemata[j]).PrimaryKey == ((LayoutModule.Schema)this.schemata[i]).PrimaryKey)
                        {
                            ((LayoutModule.Schema)this.schemata[i]).Tag = 1; //jednicka pro zvyraznene
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged through ProtocolSender and not rethrown, so the page still
                // shows whatever was loaded.
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            finally
            {
                this.cbSchemata.EndUpdate();
            }
        }

        /// <summary>
        /// Fills the template-set combo in collection order; with no template sets nothing gets
        /// selected, and Validate then reports the missing set.
        /// </summary>
        private void ShowTemplateSets()
        {
            this.cbTemplateSets.BeginUpdate();
            try
            {
                this.cbTemplateSets.Items.Clear();
                this.templateSets = this.layoutModule.GetTemplateSets();

                for (int i = 0; i <= this.templateSets.Count - 1; i++)
                {
                    this.cbTemplateSets.Items.Add(this.templateSets[i]);
                }
                // Setting SelectedIndex raises cbTemplateSets_SelectedIndexChanged right away, and
                // that handler reads this.templateSets, so the list must be assigned before this
                // line.
                if ( this.cbTemplateSets.Items.Count > 0 ) this.cbTemplateSets.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            finally
            {
                this.cbTemplateSets.EndUpdate();
            }

        }

        /// <summary>
        /// PageKey, MainNextPageKey and NextPageKey all return the static Key, "SelectSchema".
        /// </summary>
        public string PageKey
        {
            get { return Key; }
        }

        public string MainNextPageKey
        {
            get { return Key; }
        }

        public string NextPageKey { get { return MainNextPageKey; } }

        public string PageCaption
        {
            get { return string.Empty; }
        }

        public string NavigatorCaption
        {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(4520); /*Profil používaný v SHOPu a barevné schéma*/ }
        }

        public DefaultWizard Wizard
        {
            get { return _wizard; }
        	set { _wizard = value; }
        }

        /// <summary>
        /// Checks the template set first and reports only the first missing choice, so with neither
        /// selected only the template-set error is returned.
        /// </summary>
        public ValidationResult Validate()
        {
            ValidationResult res = new ValidationResult();
            if (this.cbTemplateSets.SelectedIndex == -1)
            {
                res.setError(InstanceInfo.Infrastructure.LanguageManager.GetString(3636)); //Nutné vybrat sadu šablon (TemplateSet)
            }
            else if (this.cbSchemata.SelectedIndex == -1)
            {
                res.setError(InstanceInfo.Infrastructure.LanguageManager.GetString(3637)); //Nutné vybrat schéma
            }
            return res;
        }

        /// <summary>
        /// Writes only after validation passes. The selection handlers already copy each choice to
        /// LayoutWizard.Instance, so here a value is stored only when that field is still null, and
        /// an existing value is kept even if the combo now shows another item. Any exception is
        /// logged, and its message becomes the validation error.
        /// </summary>
        public ValidationResult ValidAndSave()
        {
            ValidationResult res = this.Validate();
            if (res.Result)
            {
                try
                {
                    if (LayoutWizard.Instance.templateSet == null)
                    {
                        LayoutWizard.Instance.templateSet = (LayoutModule.TemplateSet)this.cbTemplateSets.SelectedItem;
                    }
                    if (LayoutWizard.Instance.schema == null)
                    {
                        LayoutWizard.Instance.schema = (LayoutModule.Schema)this.cbSchemata.SelectedItem;
                    }
                }
                catch (Exception ex)
                {
                    ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
                    res.setError(ex.Message);
                }
            }
            return res;
        }

        public static string Key
        {
            get { return "SelectSchema"; }
        }

        public string HelpKeyword { get { return string.Empty; } }

        /// <summary>
        /// Pri zobrazeni kroku pruvodce
        /// </summary>
        public void Shown()
        {
        }

        /// <summary>
        /// This page never blocks the wizard from closing.
        /// </summary>
        public bool CanClose
        {
            get { return true; }
        }

        public void WizardClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Any failure while loading is logged, and the page stays with whatever controls were
        /// filled by then.
        /// </summary>
        private void SelectSchema_Load(object sender, EventArgs e)
        {
            try
            {
                // Makes the page fill the container it is placed in.
                this.Dock = DockStyle.Fill;

                // The Designer texts are replaced at run time by language-manager strings with a
                // leading space.
                this.tpTemplatesSet.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1207); //Sada šablon ve profilu
                this.tpScheme.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1206); //Schéma ve profilu

                this.layoutModule = new LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine, InstanceInfo.Infrastructure.LogObject, InstanceInfo.Infrastructure.CacheManager, InstanceInfo.Infrastructure.BusinessCore);
                this.profiles = this.layoutModule.GetProfiles();


                // Order matters: ShowTemplateSets must run first because ShowPrefferedSchemata
                // reads the template-set combo's selection to tag the schemas.
                this.ShowTemplateSets();
                this.ShowPrefferedSchemata();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Looks up the item in templateSets by the combo index, which depends on ShowTemplateSets
        /// having added items in the same order. The choice goes to LayoutWizard.Instance at once,
        /// before ValidAndSave runs. An index of -1 is not checked here, and any exception is only
        /// logged.
        /// </summary>
        private void cbTemplateSets_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.selectedTemplateSet = (LayoutModule.TemplateSet)this.templateSets[this.cbTemplateSets.SelectedIndex];
                LayoutWizard.Instance.templateSet = (LayoutModule.TemplateSet)this.selectedTemplateSet;
            }
            catch (Exception ex)
            {

                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Same pattern as the template-set handler: look up the schema by combo index in schemata
        /// and store it on LayoutWizard.Instance at once.
        /// </summary>
        private void cbSchemata_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.selectedSchema = (LayoutModule.Schema)this.schemata[this.cbSchemata.SelectedIndex];
                LayoutWizard.Instance.schema = (LayoutModule.Schema)this.selectedSchema;
            }
            catch (Exception ex)
            {

                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        //vykresleni ikon pro combo se vzhledy
        private void cbTemplateSets_NeedBitmap(object sender, int index, object listItem, ref Image image)
        {
            try
            { 
                // The skin's DefaultTemplateSet gets image 5 of the shared image list and every
                // other set gets image 1; with no skin, all sets get image 1. On an exception the
                // image argument is left as it was passed in.
                if (LayoutWizard.Instance.skin != null && ((LayoutModule.TemplateSet)listItem).PrimaryKey == LayoutWizard.Instance.skin.DefaultTemplateSet.PrimaryKey)
                    image = LayoutWizard.Instance.ilImages.Images[5]; //default templateset
                else
                    image = LayoutWizard.Instance.ilImages.Images[1];
            }
            catch (Exception ex)
            { 
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        //obarvení položky v seznamu
        private void cbTemplateSets_NeedColor(object sender, DrawItemEventArgs e, int index, object listItem, ref Brush foreColorBrush, ref Brush backColorBrush)
        {
            try
            {
                // A null listItem falls through to the plain brushes.
                if (LayoutWizard.Instance.skin != null && listItem != null && ((LayoutModule.TemplateSet)listItem).PrimaryKey == LayoutWizard.Instance.skin.DefaultTemplateSet.PrimaryKey)
                {
                    foreColorBrush = new System.Drawing.SolidBrush(System.Drawing.SystemColors.ControlText);
                    // With angle 0F the gradient runs left to right across the item bounds, from
                    // RGB (192, 237, 255) to the window colour, marking the skin's default
                    // template set.
                    backColorBrush = new System.Drawing.Drawing2D.LinearGradientBrush(e.Bounds, System.Drawing.Color.FromArgb(192, 237, 255), System.Drawing.SystemColors.Window, 0F);
                    //zvyrazneni
                }
                else
                {
                    //default
                    foreColorBrush = new System.Drawing.SolidBrush(System.Drawing.SystemColors.ControlText);
                    // Every other item is drawn in the control-text colour on the window colour.
                    backColorBrush = new System.Drawing.SolidBrush(System.Drawing.SystemColors.Window);
                }
            }
            catch (Exception ex)
            { 
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }
        private void cbTemplateSets_Format(object sender, ListControlConvertEventArgs e)
        {
            try
            {
                // The skin's default template set shows its Name followed by three spaces and
                // language string 1523; other sets show their Name alone.
                if (LayoutWizard.Instance.skin != null && ((LayoutModule.TemplateSet)e.ListItem).PrimaryKey == LayoutWizard.Instance.skin.DefaultTemplateSet.PrimaryKey)
                    e.Value = ((LayoutModule.TemplateSet)e.ListItem).Name + "   " + InstanceInfo.Infrastructure.LanguageManager.GetString(1523); //(použito ve Skinu)
                else
                    e.Value = ((LayoutModule.TemplateSet)e.ListItem).Name;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void cbSchemata_NeedBitmap(object sender, int index, object listItem, ref Image image)
        {
            try
            {
                // The skin default is checked before the Tag, so a schema that is both the skin's
                // DefaultSchema and tagged 1 gets image 5. Tag is unboxed as int, which holds for
                // values set by ShowPrefferedSchemata; any failed cast is caught and logged.
                if (LayoutWizard.Instance.skin != null && ((LayoutModule.Schema)listItem).PrimaryKey == LayoutWizard.Instance.skin.DefaultSchema.PrimaryKey)
                    image = LayoutWizard.Instance.ilImages.Images[5]; //default schema
                else if ( (int)((LayoutModule.Schema)listItem).Tag == 1 ) //je to jednicka, tzn. predvolene schema templatesetu
                    image = LayoutWizard.Instance.ilImages.Images[1]; //templatesetova schemata
                else
                    image = LayoutWizard.Instance.ilImages.Images[0];
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }


        //obarvení položky v seznamu
        private void cbSchemata_NeedColor(object sender, DrawItemEventArgs e, int index, object listItem, ref Brush foreColorBrush, ref Brush backColorBrush)
        {
            try
            {
                // Same highlight rule as for template sets, keyed on the skin's DefaultSchema.
                if (LayoutWizard.Instance.skin != null && ((LayoutModule.Schema)listItem).PrimaryKey == LayoutWizard.Instance.skin.DefaultSchema.PrimaryKey)
                {
                    foreColorBrush = new System.Drawing.SolidBrush(System.Drawing.SystemColors.ControlText);
                    backColorBrush = new System.Drawing.Drawing2D.LinearGradientBrush(e.Bounds, System.Drawing.Color.FromArgb(192, 237, 255), System.Drawing.SystemColors.Window, 0F);
                    //zvyrazneni
                }
                else
                {
                    //default
                    foreColorBrush = new System.Drawing.SolidBrush(System.Drawing.SystemColors.ControlText);
                    backColorBrush = new System.Drawing.SolidBrush(System.Drawing.SystemColors.Window);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void cbSchemata_Format(object sender, ListControlConvertEventArgs e)
        {
            try
            {
                // Schemas are shown by ISObject.TextID, and the skin's default schema gets the
                // same suffix as the default template set.
                if (LayoutWizard.Instance.skin != null && ((LayoutModule.Schema)e.ListItem).PrimaryKey == LayoutWizard.Instance.skin.DefaultSchema.PrimaryKey)
                {
                    e.Value = ((LayoutModule.Schema)e.ListItem).ISObject.TextID + "   " + InstanceInfo.Infrastructure.LanguageManager.GetString(1523); //(použito ve Skinu)
                }
                else
                    e.Value = ((LayoutModule.Schema)e.ListItem).ISObject.TextID;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }
    }
}

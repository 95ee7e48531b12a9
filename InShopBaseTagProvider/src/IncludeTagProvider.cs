using System.ComponentModel;
using System.IO;
using System.Web.UI;
using static Quaretix.InShop.Misc.GlobalConstants;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Base of the tags that include a template (.ascx) of the shop's template set: TemplatePath
    /// (a name in the template set, or a path from the application), or the page's template of
    /// the tag's position (header, left bar...) when no path is given.
    /// </summary>
    public class IncludeTagProvider : InShopBaseTagProvider
    {
        private TemplatePosition _templatePosition = TemplatePosition.NONE;

        [Bindable(true), Category("Data")]
        public string TemplatePath { get; set; }

        /// <summary>
        /// Position of the included template in the page's layout.
        /// </summary>
        [Bindable(true), Category("Data"), NotParseable(true)]
        public virtual TemplatePosition TemplatePosition
        {
            get { return _templatePosition; }
            set { _templatePosition = value; }
        }

        private string _usedTemplatePath = string.Empty;

        /// <summary>
        /// The template included (application path); empty when none was.
        /// </summary>
        [Browsable(false)]
        public string UsedTemplatePath { get { return _usedTemplatePath; } }

        /// <summary>
        /// Application path of the template to include.
        /// </summary>
        protected virtual string ResolveTemplatePath()
        {
            string path = TemplatePath;
            if (string.IsNullOrEmpty(path))
            {
                Quaretix.InShop.ShopManager.ShopBasePage page = Page as Quaretix.InShop.ShopManager.ShopBasePage;
                if (page == null || page.LayInfo == null)
                    return string.Empty;
                path = page.LayInfo.GetTemplatePathByPosition(TemplatePosition);
                // a template an action names without its extension (the polls' EnquiryAdministration)
                return string.IsNullOrEmpty(path) || Path.GetExtension(path) != string.Empty ? path : path + ".ascx";
            }
            if (Path.GetExtension(path) == string.Empty)
                path += ".ascx";
            return SM.GetTemplatePath(path, TemplatePosition, SM.ActualTemplateSetDirectory);
        }

        protected override void CreateChildControls()
        {
            if (SM == null || Page == null)
                return;
            ReadConfig();
            // values of the tag's parameters (shop tags in TemplatePath)
            Parameters = SM.GetTagParams(this);
            string path = ResolveTemplatePath();
            if (string.IsNullOrEmpty(path) || !File.Exists(Page.Server.MapPath(path)))
                return;
            _usedTemplatePath = path;
            string previous = SM.CurrentTemplate;
            SM.CurrentTemplate = path;
            try
            {
                ITemplate template = Page.LoadTemplate(path);
                Container container = new Container(Page);
                container.TemplatePath = path;
                template.InstantiateIn(container);
                Quaretix.InShop.ShopManager.ShopManager.InitializeUserControls(container, Page);
                Controls.Add(container);
            }
            finally
            {
                SM.CurrentTemplate = previous;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Base of the shop's template tags (&lt;shop:GetText .../&gt;): a label whose text is the result
    /// of the tag processor registered under the tag's class name. The tag's properties become the
    /// processor's parameters (ShopManager.GetTagParams), the result is written without a wrapping
    /// element. InShopModuleManager.getTagObjectType recognises tags by this base class.
    /// </summary>
    public class InShopBaseTagProvider : Label
    {
        /// <summary>
        /// Name of the tag processor: the class name. A field, so that it is not read as a tag
        /// parameter and tags may have a property of that name.
        /// </summary>
        public readonly string Type;

        /// <summary>
        /// Parameters of the last processing of the tag.
        /// </summary>
        protected InShopModuleParametersTable Parameters { get; set; }

        private Quaretix.InShop.ShopManager.ShopManager _SM;

        public InShopBaseTagProvider()
        {
            Type = GetType().Name;
        }

        /// <summary>
        /// The shop manager of the request (of the page the tag is on).
        /// </summary>
        public virtual Quaretix.InShop.ShopManager.ShopManager SM
        {
            get
            {
                if (_SM == null)
                    _SM = Quaretix.InShop.ShopManager.ShopManager.GetShopManagerForControl(this);
                return _SM;
            }
        }

        /// <summary>
        /// The value the tag writes: a property of its object or item (Name, Url...), the
        /// parameter "Property" of its processor.
        /// </summary>
        [Bindable(true), Category("Data")]
        public string Property { get; set; }

        /// <summary>
        /// Section of the shop configuration whose values fill the tag's properties that the
        /// template leaves empty (ReadConfig). Not an attribute of the markup: ASP.NET matches attributes ignoring
        /// case, and the tag Config has its own attribute config.
        /// </summary>
        protected string Config { get; set; }

        /// <summary>
        /// The tag's own properties (declared by the tag classes, not by the web control it is
        /// built on): the parameters ShopManager.GetTagParams reads for tags that list their
        /// properties (IPropertyListProvider), and Visible, which always has a value (the shop
        /// manager expects at least one parameter of every tag).
        /// </summary>
        public virtual PropertyInfo[] getProperties()
        {
            List<PropertyInfo> result = new List<PropertyInfo>();
            HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (System.Type t = GetType(); t != null && t != typeof(Label); t = t.BaseType)
            {
                foreach (PropertyInfo pi in t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (pi.GetIndexParameters().Length == 0 && pi.CanRead && names.Add(pi.Name))
                        result.Add(pi);
                }
            }
            if (names.Add("Visible"))
                result.Add(typeof(Control).GetProperty("Visible"));
            return result.ToArray();
        }

        /// <summary>
        /// A value of the tag's configuration section Config.
        /// </summary>
        protected object GetConfigValue(string property, System.Type type, object defaultValue)
        {
            if (string.IsNullOrEmpty(Config))
                return defaultValue;
            return SM.GetConfigValue(Config, property, type, defaultValue);
        }

        /// <summary>
        /// Fills the tag's empty string properties from the configuration section Config.
        /// </summary>
        protected virtual void ReadConfig()
        {
            if (string.IsNullOrEmpty(Config) || SM == null)
                return;
            foreach (PropertyInfo pi in getProperties())
            {
                if (pi.PropertyType != typeof(string) || !pi.CanWrite || pi.Name == "Config")
                    continue;
                if (!string.IsNullOrEmpty((string)pi.GetValue(this, null)))
                    continue;
                object value = GetConfigValue(pi.Name, typeof(string), null);
                if (value != null)
                    pi.SetValue(this, value.ToString(), null);
            }
        }

        /// <summary>
        /// Runs the tag processor tagName with the tag's parameters.
        /// </summary>
        protected virtual object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            return SM.ProcessTag(tagName, parameters);
        }

        /// <summary>
        /// Writes the processor's result as the tag's text.
        /// </summary>
        protected virtual void ProcessTagResult(object tagResult)
        {
            Text = tagResult == null ? string.Empty : Convert.ToString(tagResult);
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            if (SM == null)
                return;
            ReadConfig();
            Parameters = SM.GetTagParams(this);
            ProcessTagResult(DoProcessTag(Type, Parameters));
        }

        /// <summary>
        /// Creates the child controls of this tag and of the tags inside it now: the tags inside a
        /// collection compute their values while their item is the current one.
        /// </summary>
        public static void EnsureChildControlsRecursive(Control control)
        {
            InShopBaseTagProvider tag = control as InShopBaseTagProvider;
            if (tag != null)
                tag.EnsureChildControls();
            if (!control.HasControls())
                return;
            // The collection may grow while its members create their children.
            for (int i = 0; i < control.Controls.Count; i++)
                EnsureChildControlsRecursive(control.Controls[i]);
        }

        /// <summary>
        /// The first control up from ctrl (ctrl included) whose type derives from the requested
        /// type; null at the top of the tree.
        /// </summary>
        protected Control FindControlRecursiveUp(Control ctrl, System.Type requestedBaseType)
        {
            for (Control c = ctrl; c != null; c = c.Parent)
            {
                if (c.GetType().IsSubclassOf(requestedBaseType))
                    return c;
            }
            return null;
        }

        /// <summary>
        /// The tag writes its content only, without the span of a label.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            // a tag rendered outside a page's cycle (ShopManager.RenderFromTemplate) gets its
            // value now
            EnsureChildControls();
            RenderContents(writer);
        }
    }
}

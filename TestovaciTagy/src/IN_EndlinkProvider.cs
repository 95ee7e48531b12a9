/*
 * Defines a hyperlink server control whose body text may embed nested tag controls. At parse time
 * each nested tag becomes a numbered placeholder, and when child controls are created every
 * placeholder is filled through String.Format with that tag's value as processed by the shop
 * manager. The link target is Href when set, with paths starting "~" or "/" made
 * application-absolute; otherwise it is the result of processing a tag named after the control's
 * runtime type. All tag processing is scoped to the identity of the nearest enclosing collection
 * tag provider, found by walking up the control tree, and LinkControlBuilder limits which controls
 * may be nested.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Quaretix.InShop.ShopManager;
using XmlSetting;
using Quaretix.InShop.Basket;
using Quaretix.InShop.BL;


namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:Link runat=server></{0}:Link>")]
    [ParseChildren(false)]
    [DefaultProperty("Text")]
    [ControlBuilder(typeof(LinkControlBuilder))]
    public class Link : HyperLink, INamingContainer
    {
        /// <summary>
        /// Identity of the enclosing collection tag, resolved lazily. Null means it has not been
        /// looked up yet; an empty string means there is no enclosing collection tag, so tags are
        /// processed without an identity.
        /// </summary>
        private string parentTagIdentity = null;
        /// <summary>
        /// Next placeholder number. It always equals the count of nested controls added so far, so
        /// placeholders run {0}, {1}, and so on in parse order.
        /// </summary>
        private int subObjIdx = 0;
        private string _Href = null;
        /// <summary>
        /// Nested tag controls in parse order, kept separate from the control's own Controls
        /// collection. The field stays null until the first non-literal child arrives, and that
        /// null tells AddParsedSubObject whether literal braces still go in raw.
        /// </summary>
        private ControlCollection _Controls = null;
        /// <summary>
        /// Makes CreateChildControls do its work at most once. A second String.Format over Text
        /// would collapse the doubled braces and try to fill placeholders that are already gone.
        /// </summary>
        private bool _controlsCreated = false;

        /// <summary>
        /// Holds the literal body of the tag, persisted as the encoded inner default property. Once
        /// a nested tag has been parsed it becomes a composite format string until
        /// CreateChildControls formats it.
        /// </summary>
        [Browsable(false)]
        [DefaultValue("")]
        [PersistenceMode(PersistenceMode.EncodedInnerDefaultProperty)]
        [Bindable(true)]
        [NotParseableAttribute(true)]
        public override String Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// Explicit link target. When it is non-null it takes precedence over the tag-processed URL
        /// in CreateChildControls.
        /// </summary>
        [Bindable(true)]
        [ParsingType(ParseType.String)]
        public string Href
        {
            get
            {
                return _Href;
            }
            set
            {
                _Href = value;
            }
        }

        public Link()
        {
        }

        /// <summary>
        /// OnInit has normally created the child controls already, so EnsureChildControls here does
        /// nothing more. The identity lookup repeats only if it is still null.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (parentTagIdentity == null)
                parentTagIdentity = GetParentTagIdentity(this);
            EnsureChildControls();
            base.OnLoad(e);
        }

        /// <summary>
        /// Builds Text as a composite format string. Literal text is appended as-is until the first
        /// nested control; after that, braces are doubled so String.Format keeps them. Example: "Go
        /// {x} ", then a tag, then " now" gives "Go {{x}} {0} now", which later formats to "Go {x}
        /// " + value + " now".
        /// </summary>
        protected override void AddParsedSubObject(Object obj)
        {
            if (obj is LiteralControl)
            { // just add the raw text to the content
                if (_Controls == null)
                    this.Text += ((LiteralControl)obj).Text;
                else
                    this.Text += ((LiteralControl)obj).Text.Replace("{", "{{").Replace("}", "}}");
            }
            else
            {
                if (_Controls == null)
                {
                    _Controls = new ControlCollection(this);
                    // Escapes the literal text gathered before this first nested control. Later
                    // literals are escaped as they arrive, in the branch above.
                    Text = Text.Replace("{", "{{").Replace("}", "}}");
                }
                _Controls.Add((Control)obj);
                Text += "{" + subObjIdx + "}";
                subObjIdx++;
            }
        }

        /// <summary>
        /// Child controls are created as early as Init, so Text and NavigateUrl are already final
        /// when later stages run.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            EnsureChildControls();
        }
  
        /// <summary>
        /// Walks upward from the control. If the parent of its naming container, or else its
        /// binding container, derives from the collection tag provider, that provider's _TAGIDENT
        /// is returned; otherwise the walk recurses from that parent, and an empty string is
        /// returned once a parent is null. IsSubclassOf does not match the base collection type
        /// itself, only types derived from it.
        /// </summary>
        protected string GetParentTagIdentity(Control Ctrl)
        {
            Type colType = typeof(InShopBaseCollectionTagProvider);
            Control ParentControl = Ctrl.NamingContainer.Parent;
            Control BindingControl = Ctrl.BindingContainer;
            if (ParentControl == null)
                return string.Empty;
            else
                if (ParentControl.GetType().IsSubclassOf(colType))
            {
                    InShopBaseCollectionTagProvider obj = (InShopBaseCollectionTagProvider)ParentControl;
                    return obj._TAGIDENT;
            }
            else
                    // Mono: a template's user control placed outside a naming container has no binding container
                    if (BindingControl != null && BindingControl.GetType().IsSubclassOf(colType))
            {
                        InShopBaseCollectionTagProvider obj2 = (InShopBaseCollectionTagProvider)BindingControl;
                        return obj2._TAGIDENT;
            }
            else
                return GetParentTagIdentity(ParentControl);
        }
      
        /// <summary>
        /// Shop manager for this control, looked up on first use and cached for all later tag
        /// processing.
        /// </summary>
        private ShopManager.ShopManager _SM;
        public ShopManager.ShopManager SM
        {
            get
            {
                if (_SM == null)
                {
                    _SM = ShopManager.ShopManager.GetShopManagerForControl(this);
                }
                return _SM;
            }
        }

        /// <summary>
        /// Uses the identity-scoped ProcessTag overload when an enclosing collection identity
        /// exists; a null or empty identity uses the unscoped overload.
        /// </summary>
        protected object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            object result = null;
            if (String.IsNullOrEmpty(parentTagIdentity))
                result = SM.ProcessTag(tagName, parameters);
            else
                result = SM.ProcessTag(parentTagIdentity, tagName, parameters);

            return result;
        }

        /// <summary>
        /// Nested tags are resolved in the order they were parsed, so each value lines up with its
        /// placeholder. Literal braces in the text are escaped when parsed, so String.Format keeps them.
        /// </summary>
        protected override void CreateChildControls()
        {
            if (_controlsCreated)
                return;
            // CreateChildControls runs from OnInit before OnLoad, so the identity is resolved here
            // as well.
            if (parentTagIdentity == null)
                parentTagIdentity = GetParentTagIdentity(this);
            ArrayList subObjValues = null;
            if (_Controls != null)
            {
                subObjValues = new ArrayList();
                foreach (Control subObj in _Controls)
                {
                    // Same scoping rule as DoProcessTag, but it passes the nested control's own
                    // Type and its own tag parameters.
                    if (String.IsNullOrEmpty(parentTagIdentity) == true)
                        subObjValues.Add(SM.ProcessTag(((InShopBaseTagProvider)subObj).Type, SM.GetTagParams(subObj)));
                    else
                        subObjValues.Add(SM.ProcessTag(parentTagIdentity, ((InShopBaseTagProvider)subObj).Type, SM.GetTagParams(subObj)));
                }

                if (subObjValues.Count > 0)
                    Text = String.Format(Text, subObjValues.ToArray());
            }

            if (Href != null)
            {
                // Example: "~/cart" or "/cart" is rewritten relative to the application root,
                // while a relative path such as "cart" is used unchanged. Href itself is
                // overwritten, and the once-only flag keeps that rewrite from being applied twice.
                if (Href.StartsWith("~") || Href.StartsWith("/"))
                    Href = UrlPath.MakeVirtualPathAppAbsolute(Href);
                NavigateUrl = Href;
            }
            else
            {
                // Without Href, the tag name is the runtime class name, so "Link" here or a
                // subclass's own name. A null result leaves NavigateUrl unchanged.
                object p = DoProcessTag(this.GetType().Name, SM.GetTagParams(this));
                if (p != null)
                    NavigateUrl = p.ToString();
            }
            _controlsCreated = true;
        }

        protected override void EnsureChildControls()
        {
            base.EnsureChildControls();
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
        }

        protected override bool OnBubbleEvent(object source, EventArgs args)
        {
            return base.OnBubbleEvent(source, args);
        }
    }

    /// <summary>
    /// Checks each nested control at parse time. A builder with no control type, or one whose type
    /// derives from the base tag provider, is accepted; any other throws InvalidOperationException
    /// naming both this control's type and the nested type.
    /// </summary>
    public class LinkControlBuilder : ControlBuilder
    {
        public override void AppendSubBuilder(ControlBuilder subBuilder)
        {
            if (subBuilder.ControlType == null || subBuilder.ControlType.IsSubclassOf(typeof(InShopBaseTagProvider)))
            {
                base.AppendSubBuilder(subBuilder);
            }
            else
                throw new InvalidOperationException(string.Format("Control {0} may not contain {1}", this.ControlType.FullName, subBuilder.ControlType.FullName));
        }
        /// <summary>
        /// Whitespace-only literals are dropped during parsing, so indentation between nested tags
        /// does not end up in Text or its format string.
        /// </summary>
        public override bool AllowWhitespaceLiterals()
        {
            return false;
        }
    }

    public class LinkContent : Literal
    {
        public LinkContent()
        {
        }
    }
}

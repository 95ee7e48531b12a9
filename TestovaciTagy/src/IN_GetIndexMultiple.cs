/*
 * Defines a tag control whose inner content, Value, may embed nested tag controls. At parse time
 * nested tags become numbered placeholders, and when child controls are created each is replaced
 * by its processed value. After that, the control's own Text is set to the string form of a tag
 * named after its runtime type, processed with its own tag parameters. Child controls are ensured
 * from OnLoad, and IndexControlBuilder admits only nested controls derived from the base tag
 * provider.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Data;
namespace Quaretix.InShop.Modules
{
    using InShopModuleInterface;
    using Quaretix.InShop.BL;
    using Quaretix.InShop.ShopManager;
    using XmlSetting;
    using ZoneFw;
    [ToolboxData("<{0}:GetIndexMultiple runat=server></{0}:GetIndexMultiple>")]
    [ParseChildren(false)]
    [DefaultProperty("Value")]
    [ControlBuilder(typeof(IndexControlBuilder))]
    public class GetIndexMultiple : InShopBaseTagProvider
    {
        string _Index;
        string _Value;
        /// <summary>
        /// Nested tag controls in parse order. The field stays null until the first one arrives,
        /// and that null decides whether literal braces are still appended raw.
        /// </summary>
        ControlCollection _Controls = null;
        string parentTagIdentity = null;
        /// <summary>
        /// Next placeholder number; it matches the count of nested controls added, so value n fills
        /// {n}.
        /// </summary>
        int subObjIdx = 0;

        [Bindable(true)]
        [Category("Data")]

        [NotParseableAttribute(true)]
        public string Index
        {
            get
            {
                return _Index;
            }

            set
            {
                _Index = value;
            }
        }

        /// <summary>
        /// Inner content of the tag. It becomes a composite format string once a nested tag is
        /// parsed, and holds the formatted result after CreateChildControls.
        /// </summary>
        [Browsable(false)]
        [DefaultValue("")]
        [PersistenceMode(PersistenceMode.EncodedInnerDefaultProperty)]
        [Bindable(true)]

        [NotParseableAttribute(true)]
        public string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
            }
        }


        /// <summary>
        /// Child controls are created before base.OnLoad raises Load, so Load handlers already see
        /// the computed Value and Text.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this.EnsureChildControls();
            base.OnLoad(e);
        }

        /// <summary>
        /// Example: literal "a{b", then a nested tag, then "c}" gives Value "a{{b{0}c}}", which
        /// formats to "a{b" + value + "c}". While Value is still null, += treats it as empty.
        /// </summary>
        protected override void AddParsedSubObject(Object obj)
        {
            if (obj is LiteralControl)
            { // add the text to the content, braces escaped once a nested tag exists
                string text = ((LiteralControl)obj).Text;
                this.Value += _Controls == null ? text : text.Replace("{", "{{").Replace("}", "}}");
            }
            else
            {
                if (_Controls == null)
                {
                    _Controls = new ControlCollection(this);
                    Value = Convert.ToString(Value).Replace("{", "{{").Replace("}", "}}");
                }
                _Controls.Add((Control)obj);
                Value += "{" + subObjIdx + "}";
                subObjIdx++;
            }
        }

        /// <summary>
        /// Climbs the control tree. If the parent of the naming container, or else the binding
        /// container, derives from the collection tag provider, that provider's _TAGIDENT is
        /// returned; otherwise the walk repeats from that parent, and a null parent yields an empty
        /// string.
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
                    if (BindingControl.GetType().IsSubclassOf(colType))
            {
                        InShopBaseCollectionTagProvider obj2 = (InShopBaseCollectionTagProvider)BindingControl;
                        return obj2._TAGIDENT;
            }
            else
                return GetParentTagIdentity(ParentControl);
        }

        /// <summary>
        /// The parent identity is looked up only when nested tags exist. Each nested tag is
        /// processed in parse order, scoped to that identity when it is non-empty, and Value is
        /// formatted so value n fills {n}.
        /// </summary>
        protected override void CreateChildControls()
        {
            ArrayList subObjValues = null;
            if (_Controls != null)
            {
                subObjValues = new ArrayList();
                parentTagIdentity = GetParentTagIdentity(this);
                foreach (Control subObj in _Controls)
                {
                    if (parentTagIdentity == string.Empty)
                        subObjValues.Add(SM.ProcessTag(((InShopBaseTagProvider)subObj).Type, SM.GetTagParams(subObj)));
                    else
                        subObjValues.Add(SM.ProcessTag(parentTagIdentity, ((InShopBaseTagProvider)subObj).Type, SM.GetTagParams(subObj)));
                }

                Value = String.Format(Value, subObjValues.ToArray());
            }
            // The control's own tag always goes through the unscoped overload. Convert.ToString
            // turns a null result into an empty Text.
            this.Text = Convert.ToString(SM.ProcessTag(this.GetType().Name, SM.GetTagParams(this)));
        }
    }

    /// <summary>
    /// Accepts nested builders with no control type or with a type derived from the base tag
    /// provider. Any other nested control makes parsing throw InvalidOperationException naming both
    /// types.
    /// </summary>
    public class IndexControlBuilder : ControlBuilder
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
        /// Whitespace-only literals are discarded, so layout whitespace around nested tags stays
        /// out of Value.
        /// </summary>
        public override bool AllowWhitespaceLiterals()
        {
            return false;
        }
    }
    public class ValueContent : Literal
    {
        public ValueContent()
        {
        }
    }
}

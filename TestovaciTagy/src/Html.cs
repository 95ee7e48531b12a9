/*
 * Tag whose inner content is collected as text rather than kept as child controls.
 * HtmlControlBuilder admits only literals and tags derived from InShopBaseTagProvider. During a
 * request, AddParsedSubObject appends literal text to Text and evaluates each nested tag at once
 * through SM.ProcessTag, splicing in its result. Outside a request, children stay as controls and
 * CreateChildControls renders them into Text. TextControlBuilder is the variant that keeps
 * whitespace-only literals.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc.General;
using static Quaretix.InShop.Misc.GlobalConstants;
using System.Text;
using System.IO;

namespace Quaretix.InShop.Modules
{
    [DefaultProperty("Text")]
    [ParseChildren(false)]
    [ControlBuilder(typeof(Modules.HtmlControlBuilder))]
    public class Html : InShopBaseTagProvider
    {
        [Browsable(false)]
        [DefaultValue("")]
        [Bindable(true)]
        [NotParseable(true)]
        [PersistenceModeAttribute(PersistenceMode.EncodedInnerDefaultProperty)]
        public override string Text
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
        /// Called once for each parsed child, so Text grows as parsing proceeds. The Text built so
        /// far is the context that decides how the next result is escaped and joined.
        /// </summary>
        protected override void AddParsedSubObject(object obj)
        {
            string inner = Text;
            // No HttpContext: children are kept as controls and are turned into Text later by
            // CreateChildControls.
            if (HttpContext.Current == null)
            {
                if (obj is Control)
                    this.Controls.Add(obj as Control);
            }
            else
            {
                if (obj is LiteralControl)
                {
                    string s = ((LiteralControl)obj).Text;
                    inner = inner + @"" + s;
                }
                else
                {
                    try
                    {
                        // The cast holds because HtmlControlBuilder admits only
                        // InShopBaseTagProvider subclasses besides literals. Any exception from
                        // processing drops that tag's output without a message.
                        object res = SM.ProcessTag(((InShopBaseTagProvider)obj).Type, SM.GetTagParams(obj));
                        if (res != null)
                        {
                            string s = res.ToString();
                            // Results that are not HTML have each double quote doubled, or
                            // encoded as an entity when placed inside an attribute value.
                            if (!SafeHtml.IsHtml(s))
                                s = (SafeHtml.IsHtmlTagAttrValue(inner) || SafeHtml.IsInHtmlTagAttrValue(inner))
                                    ? s.Replace("\"", "&quot;")
                                    : s.Replace("\"", "\"\"");

                            // Outside an attribute value the result is joined with a space; inside
                            // one it is appended directly, so the attribute value stays
                            // contiguous.
                            if (!SafeHtml.IsHtmlTagAttrValue(inner) && !SafeHtml.IsInHtmlTagAttrValue(inner))
                                inner = inner + " " + s;
                            else
                                inner += s;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                this.Text = inner;
            }
        }

        /// <summary>
        /// Runs only without HttpContext and only when children exist: their rendered markup
        /// replaces Text before the base creates its own controls.
        /// </summary>
        protected override void CreateChildControls()
        {
            if (HttpContext.Current == null)
            {
                if (this.Controls.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    using (StringWriter writer = new StringWriter(sb))
                    {
                        using (HtmlTextWriter txtWriter = new HtmlTextWriter(writer))
                        {
                            this.RenderChildren(txtWriter);
                        }
                    }

                    this.Text = sb.ToString();
                }
            }

            base.CreateChildControls();
        }
    }

    /// <summary>
    /// Drops sub-builders whose control type is not derived from InShopBaseTagProvider, so that
    /// markup never reaches the Html tag. A null control type, as for literals, is kept.
    /// </summary>
    public class HtmlControlBuilder : ControlBuilder
    {
        public override void AppendSubBuilder(ControlBuilder subBuilder)
        {
            if (subBuilder.ControlType == null ||
                subBuilder.ControlType.IsSubclassOf(typeof(InShopBaseTagProvider)))
            {
                base.AppendSubBuilder(subBuilder);
            }
            else
            {
            }
        }

        /// <summary>
        /// Whitespace-only literals are discarded and are never appended to Text.
        /// </summary>
        public override bool AllowWhitespaceLiterals()
        {
            return false;
        }
    }

    /// <summary>
    /// Same filter as HtmlControlBuilder, but whitespace-only literals are kept; MailSubject uses
    /// this builder.
    /// </summary>
    public class TextControlBuilder : ControlBuilder
    {
        public override void AppendSubBuilder(ControlBuilder subBuilder)
        {
            if (subBuilder.ControlType == null ||
                subBuilder.ControlType.IsSubclassOf(typeof(InShopBaseTagProvider)))
            {
                base.AppendSubBuilder(subBuilder);
            }
            else
            {
            }
        }

        public override bool AllowWhitespaceLiterals()
        {
            return true;
        }
    }

    /// <summary>
    /// Literal subclass with no members of its own.
    /// </summary>
    public class HtmlContent : Literal
    {
    }
}

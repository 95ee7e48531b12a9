/*
 * Implements a conditional tag that renders one of two branches from the boolean tag result. Each
 * branch can come from a template file, an inline template, or a literal string, in that order of
 * preference. When the base reports partial evaluation, the tag instead writes out markup for a
 * new <shop:Test> tag carrying the partly evaluated values and its template contents. The shop
 * manager's CurrentTemplate points at the chosen template file while the branch is built and is
 * restored afterwards.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Quaretix.InShop.InShopModule;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using System.Xml.Schema;
using Quaretix.InShop.ShopManager;



namespace Quaretix.InShop.Modules
{
    [
    ToolboxData("<{0}:Test runat=server></{0}:Test>")
    ]
    public class Test : Evaluate, IPropertyListProvider
    {
        public Test()
        {
            // Sets _boolResult true, matching If and unlike its base Evaluate.
            _boolResult = true;
        }


        ITemplate _successTemplate;
        [
        TemplateContainer(typeof(Container)),
        PersistenceMode(PersistenceMode.InnerProperty),
        Browsable(false),
        DefaultValue(null)
        ]
        public ITemplate SuccessTemplate { get { return _successTemplate; } set { _successTemplate = value; } }


        ITemplate _alternativeTemplate;
        [
        TemplateContainer(typeof(Container)),
        PersistenceMode(PersistenceMode.InnerProperty),
        Browsable(false),
        DefaultValue(null)
        ]
        public ITemplate AlternativeTemplate { get { return _alternativeTemplate; } set { _alternativeTemplate = value; } }

        /// <summary>
        /// Virtual path of a template file that, when the file exists, overrides SuccessTemplate.
        /// </summary>
        private string _successTemplateFile;
        [
            Bindable(true),
            Category("Appearance"),
            DefaultValue("")
        ]
        public string SuccessTemplateFile { get { return _successTemplateFile; } set { _successTemplateFile = value; } }

        private string _alternativeTemplateFile;
        [
            Bindable(true),
            Category("Appearance"),
            DefaultValue("")
        ]
        public string AlternativeTemplateFile { get { return _alternativeTemplateFile; } set { _alternativeTemplateFile = value; } }

        /// <summary>
        /// Literal text used only when no success template is available; an empty value means
        /// nothing is rendered.
        /// </summary>
        private string _successResult = "";
        [
            Bindable(true),
            Category("Appearance"),
            DefaultValue("")
        ]
        public string SuccessResult { get { return _successResult; } set { _successResult = value; } }


        private string _alternativeResult = "";
        [
            Bindable(true),
            Category("Appearance"),
            DefaultValue("")
        ]
        public string AlternativeResult { get { return _alternativeResult; } set { _alternativeResult = value; } }

        protected override void ProcessTagResult(object tagResult)
        {
            string origTemplate = string.Empty;
            if (this.SM != null)
                origTemplate = this.SM.CurrentTemplate;
            // Both start as the current template; each is replaced by its file path only when that
            // file is found.
            string sucTempl = this.SM.CurrentTemplate;
            string altTempl = this.SM.CurrentTemplate;

            try
            {
                ITemplate tag=null;
                string innerTemplate = null;
                ITemplate innerTemplateSuccess = null;
                ITemplate innerTemplateElse = null;

                //resolve template paths
                if ((_successTemplateFile != null) && (File.Exists(Page.Server.MapPath(_successTemplateFile))))
                {
                    // A missing file is skipped silently: the path is mapped with Server.MapPath
                    // and checked with File.Exists, which leaves the inline template in effect.
                    sucTempl = _successTemplateFile;
                    innerTemplateSuccess = this.Page.LoadTemplate(_successTemplateFile);
                }
                if ((_alternativeTemplateFile != null) && (File.Exists(Page.Server.MapPath(_alternativeTemplateFile))))
                {
                    altTempl = _alternativeTemplateFile;
                    innerTemplateElse = this.Page.LoadTemplate(_alternativeTemplateFile);
                }

                // In partial mode the result is passed on as text and no branch is chosen.
                if (IsPartiallyEvaluated)
                {
                    ProcessPartialResult(tagResult.ToString(), innerTemplateSuccess, innerTemplateElse);
                }
                else
                {
                    // A null tagResult converts to false. Strings like "true" are read in any
                    // letter case, but "1" or "yes" throw FormatException; the finally block still
                    // restores CurrentTemplate.
                    var success = false;
                    // treat the case when tagResult is bool, because it does work with "True" uppercase
                    if (tagResult is bool)
                        success = (bool)tagResult;
                    else
                        success = Convert.ToBoolean(tagResult);
                    if (success)
                    {
                        // A file template beats the inline template. CurrentTemplate is set to the
                        // branch's file path, or left as the current template, before
                        // instantiation.
                        tag = (innerTemplateSuccess == null) ? _successTemplate : innerTemplateSuccess;
                        innerTemplate = _successResult;
                        this.SM.CurrentTemplate = sucTempl;
                    }
                    else
                    {
                        tag = (innerTemplateElse == null) ? _alternativeTemplate : innerTemplateElse;
                        innerTemplate = _alternativeResult;
                        this.SM.CurrentTemplate = altTempl;
                    }
                    // Previous children are dropped so only the selected branch renders.
                    this.Controls.Clear();
                    if (tag != null)
                    {
                        Container innerTemplateContainer = new Container();
                        tag.InstantiateIn(innerTemplateContainer);
                        if (innerTemplateContainer.Controls.Count > 0)
                            this.Controls.Add(innerTemplateContainer);
                    }
                    else
                    {
                        // The literal fallback runs only when neither template exists; a false
                        // result with no alternative templates and AlternativeResult "n/a" renders
                        // the text n/a.
                        if (!String.IsNullOrEmpty(innerTemplate))
                        {
                            LiteralControl lt = new LiteralControl();
                            lt.Text = innerTemplate;
                            this.Controls.Add(lt);
                        }
                    }
                }
            }
            finally
            {
                if (this.SM != null)
                    this.SM.CurrentTemplate = origTemplate;
            }
        }

        /// <summary>
        /// Rebuilds the tag as markup text instead of rendering a branch. It writes an opening
        /// &lt;shop:Test&gt; with attributes, the success template body inside
        /// &lt;SuccessTemplate&gt;, the alternative body inside &lt;AlternativeTemplate&gt;, and
        /// then &lt;/shop:Test&gt;. Template choice follows the same file-over-inline rule as
        /// ProcessTagResult.
        /// </summary>
        private void ProcessPartialResult(string tagResult, ITemplate sucTempl, ITemplate altTempl)
        {
            ITemplate inTmplSuc = (sucTempl == null) ? _successTemplate : sucTempl;
            ITemplate inTmplElse = (altTempl == null) ? _alternativeTemplate : altTempl;

            this.Controls.Clear();

            LiteralControl lt = new LiteralControl();
            string src = string.Empty;
            src = "<shop:Test";
            // With Expression set, the partly evaluated result becomes the Expression attribute,
            // so result "x>1" yields Expression="x>1". Otherwise each non-empty Parameter1,
            // Parameter2 and Operator is written with its value from the tag parameter table,
            // defaulting to empty.
            if (!String.IsNullOrEmpty(Expression))
                src += " Expression=\"" + tagResult + "\"";
            else
            {
                InShopModuleParametersTable p = this.SM.GetTagParams(this);
                if (!string.IsNullOrEmpty(Parameter1))
                {
                    string param1 = (string)p.GetValue("Parameter1", typeof(string), string.Empty);
                    src += " Parameter1=\"" + param1 + "\"";
                }
                if (!string.IsNullOrEmpty(Parameter2))
                {
                    string param2 = (string)p.GetValue("Parameter2", typeof(string), string.Empty);
                    src += " Parameter2=\"" + param2 + "\"";
                }
                if (!string.IsNullOrEmpty(Operator))
                {
                    string opr = (string)p.GetValue("Operator", typeof(string), string.Empty);
                    src += " Operator=\"" + opr + "\"";
                }
            }
            // Result texts are copied only when non-empty.
            if(!String.IsNullOrEmpty(this.SuccessResult))
                src += " SuccessResult=\"" + this.SuccessResult + "\"";     
            if (!String.IsNullOrEmpty(this.AlternativeResult))
                src += " AlternativeResult=\"" + this.AlternativeResult + "\"";
            
            src += " runat=server>";
            lt.Text = src;
            // The SuccessTemplate opening is appended to the same literal as the tag and is
            // written whenever a success template exists, even if it produces no controls. The
            // alternative wrapper below appears only when its template produced controls.
            if (inTmplSuc != null)
                lt.Text += "\r\n<SuccessTemplate>";
            this.Controls.Add(lt);

            if (inTmplSuc != null)
            {
                Container innerTemplateContainer = new Container();
                inTmplSuc.InstantiateIn(innerTemplateContainer);
                if (innerTemplateContainer.Controls.Count > 0)
                    this.Controls.Add(innerTemplateContainer);

                lt = new LiteralControl();
                lt.Text = "</SuccessTemplate>\r\n";
                this.Controls.Add(lt);
            }

            if (inTmplElse != null)
            {
                Container _innerTemplateElse = new Container();
                inTmplElse.InstantiateIn(_innerTemplateElse);
                if (_innerTemplateElse.Controls.Count > 0)
                {
                    lt = new LiteralControl();
                    lt.Text = "\r\n<AlternativeTemplate>";
                    this.Controls.Add(lt);

                    this.Controls.Add(_innerTemplateElse);

                    lt = new LiteralControl();
                    lt.Text = "</AlternativeTemplate>\r\n";
                    this.Controls.Add(lt);
                }
            }

            // The closing tag is always written, so the output is a complete element even with no
            // templates.
            lt = new LiteralControl();
            lt.Text = "</shop:Test>";
            this.Controls.Add(lt);
        }
    }
}

/*
 * Implements a switch tag that compares the evaluated tag result against a list of Case children
 * and renders the template of the first match. Markup fills Cases either as parsed children or
 * through the Case1 to Case10 slot properties, which pad the list on demand. ProcessTagResult
 * resolves shop: expressions in case values and picks a template by precedence. It then
 * instantiates that template into a fresh Container and restores the shop manager's
 * CurrentTemplate afterwards. Case.equalsValue holds the comparison rules.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.ObjectModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.InShopModule;



namespace Quaretix.InShop.Modules
{
    [
        ToolboxData("<{0}:Switch runat=server></{0}:Switch>")
    ]
    [
        DefaultProperty("Cases"),
        ParseChildren(true, "Cases")
    ]
    public class Switch : EvaluateTagProvider, IPropertyListProvider, System.Web.UI.IParserAccessor
    {
        private object _value;
        
        public Switch()
        {
            // _boolResult starts false, as in Evaluate, and Cases starts as an empty list rather
            // than null.
            _value = string.Empty;
            _boolResult = false;
            _Cases = new CaseList();
        }

        /// <summary>
        /// Pads Cases with blank Case objects until it holds at least count items; reading Case3 on
        /// an empty list adds three, so index count-1 then exists. Blank cases have a null Value
        /// and Default false, so they never match and never serve as a fallback.
        /// </summary>
        private void ensure(int count)
        {
            if (_Cases.Count < count)
            {
                for (int i = _Cases.Count; i < count; i++)
                {
                    _Cases.Add(new Case());
                }
            }
        }

        private CaseList _Cases;

        [
            TemplateContainer(typeof(Case)),
            PersistenceMode(PersistenceMode.InnerDefaultProperty),
            Browsable(false),
            MergableProperty(false),
            DefaultValue(null)
        ]
        public CaseList Cases
        {
            get{
                return _Cases;
            }
            set{
                _Cases = value;
            }
        }

        /// <summary>
        /// Slot properties map CaseN to index N-1; setting Case4 first leaves Case1 to Case3 as
        /// blank placeholders.
        /// </summary>
        public Case Case1 { get { ensure(1); return _Cases[0]; } set { ensure(1); _Cases[0] = value; } }
        public Case Case2 { get { ensure(2); return _Cases[1]; } set { ensure(2); _Cases[1] = value; } }
        public Case Case3 { get { ensure(3); return _Cases[2]; } set { ensure(3); _Cases[2] = value; } }
        public Case Case4 { get { ensure(4); return _Cases[3]; } set { ensure(4); _Cases[3] = value; } }
        public Case Case5 { get { ensure(5); return _Cases[4]; } set { ensure(5); _Cases[4] = value; } }
        public Case Case6 { get { ensure(6); return _Cases[5]; } set { ensure(6); _Cases[5] = value; } }
        public Case Case7 { get { ensure(7); return _Cases[6]; } set { ensure(7); _Cases[6] = value; } }
        public Case Case8 { get { ensure(8); return _Cases[7]; } set { ensure(8); _Cases[7] = value; } }
        public Case Case9 { get { ensure(9); return _Cases[8]; } set { ensure(9); _Cases[8] = value; } }
        public Case Case10 { get { ensure(10); return _Cases[9]; } set { ensure(10); _Cases[9] = value; } }
        
        private ITemplate _Default;

        [
            TemplateContainer(typeof(Container)),
            PersistenceMode(PersistenceMode.InnerProperty),
            Browsable(false),
            DefaultValue(null)
        ]
        public ITemplate Default {
            get
            {
                return _Default;
            }
            set
            {
                _Default = value;
            }
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();
        }

        /// <summary>
        /// Case children are appended in markup order, which is the order in which matching tries
        /// them. A parsed CaseList replaces the whole list, and anything else goes to the base.
        /// </summary>
        protected override void AddParsedSubObject(object obj)
        {
            if (obj is Case)
            {
                if (_Cases == null)
                    _Cases = new CaseList();

                Cases.Add(obj as Case);
            }
            else if (obj is CaseList)
            {
                Cases = obj as CaseList;
            }
            else
                base.AddParsedSubObject(obj);
        }

        protected override void ProcessTagResult(object tagResult)
        {
            string origTemplate = string.Empty;
            if (this.SM != null)
                origTemplate = this.SM.CurrentTemplate;
            
            // Both start as the current template, so the assignment below leaves CurrentTemplate
            // unchanged during instantiation.
            string sucTempl = this.SM.CurrentTemplate;
            string altTempl = this.SM.CurrentTemplate;

            try
            {
                ITemplate tag = null;
                ITemplate innerTemplate = null;
                Parser p = null;

                Case caseDefault = null;
                foreach (Case case_ in Cases)
                {
                    var cas = case_.Value;
                    if (cas != null)
                        if (cas is string)
                        {
                            string cas_string = cas.ToString();
                            // Only values containing "shop:" go through the Parser, which is
                            // created once per call and reused for later cases.
                            bool containsProperty = cas_string.Contains("shop:");
                            if (containsProperty)
                            {
                                if (p == null)
                                    p = new Parser(this.SM);

                                // The parsed text replaces Value on the Case object itself, so
                                // later calls see the resolved text. A null parse result clears
                                // Value, and that case cannot match.
                                object val = p.Parse(cas, ParseType.CodedText);
                                if (val == null)
                                    case_.Value = null;
                                else
                                    case_.Value = val.ToString();
                            }
                        }

                    // The first matching case wins and ends the loop; a non-matching case flagged
                    // Default is remembered only if it is the first such case.
                    if ((case_.Value != null) && (case_.equalsValue(tagResult)))
                    {
                        innerTemplate = case_.Template;
                        break;
                    }
                    else
                        if ((case_.Default) && (caseDefault == null))
                            caseDefault = case_;
                }

                // Precedence is the matched case, then the Default template property, then the
                // first Default-flagged case; with none of these, the control is left empty.
                if ((innerTemplate == null) && Default != null)
                    innerTemplate = Default;

                if ((innerTemplate == null) && (caseDefault != null))
                {
                    innerTemplate = caseDefault.Template;
                }

                tag = innerTemplate;
                this.SM.CurrentTemplate = sucTempl;
                // Clearing first drops controls from any previous run, so only the chosen template
                // is rendered.
                this.Controls.Clear();
                if (tag != null)
                {
                    Container innerTemplateContainer = new Container();
                    tag.InstantiateIn(innerTemplateContainer);
                    // An empty template adds no container at all.
                    if (innerTemplateContainer.Controls.Count > 0)
                        this.Controls.Add(innerTemplateContainer);
                }                
            }
            finally
            {
                // Restores the template saved at entry even if parsing or instantiation throws.
                if (this.SM != null)
                    this.SM.CurrentTemplate = origTemplate;
            }
        }
    }

    #region class Case
    /// <summary>
    /// Holds one branch of a Switch: a Value to compare, a Default flag and the inner Template.
    /// </summary>
    [
        DefaultProperty("Template"),
        ParseChildren(true, "Template")
    ]
    public class Case : System.Web.UI.Control,System.Web.UI.INamingContainer
    {
        [
            PersistenceMode(PersistenceMode.Attribute)
        ]
        public string Value { get; set;}

        [            
            PersistenceMode(PersistenceMode.Attribute)
        ]
        public bool Default { get; set;}
       
        [
            PersistenceMode(PersistenceMode.InnerDefaultProperty),
            DefaultValue(null)
        ]
        public System.Web.UI.ITemplate Template { get; set;}
        
        /// <summary>
        /// Decides whether aValue matches this case's Value. Null or empty input matches only a
        /// null or empty Value, and strings compare case-insensitively, so "RED" matches "red". For
        /// other types, Value is converted to aValue's type and compared with Equals, so int 5
        /// matches "5". If conversion fails, as with "abc" to int, the fallback compares
        /// aValue.ToString() to Value ignoring case.
        /// </summary>
        internal bool equalsValue(object aValue)
        {
            if ((aValue == null) || ((aValue is string) && ((string)aValue == string.Empty)))
            {
                if (String.IsNullOrEmpty(Value))
                    return true;
                else
                    return false;
            }
            else
            {
                System.Type typeofValue = aValue.GetType();
                if (typeofValue == typeof(string))
                {
                    string cmpString = (string)aValue;
                    if (String.Compare(cmpString, Value, true) == 0)
                        return true;
                    else
                        return false;
                }
                else
                {
                    try
                    {
                        // try to use object compare
                        object val = Convert.ChangeType(Value, typeofValue);
                        // Convert.ChangeType uses the current culture, so numeric and date text is
                        // read in that culture's format.
                        if (val.Equals(aValue))
                            return true;
                        else
                            return false;
                    }
                    catch (System.Exception)
                    {
                        // try to use form of string comapre
                        string cmpString = aValue.ToString();
                        if (String.Compare(cmpString, Value, true) == 0)
                            return true;
                        else
                            return false;
                    }
                }
            }
        }

        protected override void AddParsedSubObject(object obj)
        {
            base.AddParsedSubObject(obj);
        }
    }
    #endregion
    #region class CaseList
    /// <summary>
    /// Plain Collection&lt;Case&gt; that adds no behavior beyond the naming-container and
    /// parse-children markers.
    /// </summary>
    [
        ParseChildren(true)
    ]
    public class CaseList : System.Collections.ObjectModel.Collection<Case>, System.Web.UI.INamingContainer
    {
    }
    #endregion
}

/*
 * Control tag that loads another template into the page where it is placed and passes it a set of
 * named parameters. CreateChildControls builds the parameter set and publishes it in the page
 * cache under "CallTemplateParameters". While that set is published, doCreateChildControls
 * resolves the path, checks nesting depth and adds the loaded content as children; afterwards the
 * parent's set is put back. Render and OnBubbleEvent repeat the same publish-and-restore around
 * the base call and also swap SM.CurrentTemplate, so tags inside the called template see its own
 * parameters. Nested calls to the same template are counted through ancestor containers that
 * IncludeContainer tags with their path.
 */
using System;
using System.ComponentModel.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc.General;
using static Quaretix.InShop.Misc.GlobalConstants;
using Quaretix.InShop.Modules;
using System.Linq;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Implements IIncludedTemplate, so its lower-cased TemplatePath is one of the values
    /// FindParentContainerByTemplatePath compares when nested calls walk up the tree.
    /// </summary>
    [ToolboxData("<{0}:CallTemplate runat=server Param1=Value1 />")]
    public class CallTemplate : Evaluate, ICalledTemplate, IIncludedTemplate, IPropertyListProvider
    {
        /// <summary>
        /// Path of the template to call.
        /// </summary>
        /// <remarks>The path is relative to the template directory of the current used templateset.</remarks>
        [Bindable(true), Category("Data"), ParsingType(ParseType.pureValue)]
        public virtual string TemplatePath
        {
            // Returns the stored path lower-cased while the setter keeps the casing given;
            // getTemplatePath later overwrites the field with the TemplatePath value from the tag
            // parameters.
            get { return _templatePath.ToLower(); }
            set { this._templatePath = value; }
        }

        /// <summary>
        /// Parameters handed to the called template, "name=value" pairs separated by '&amp;' or ';'.
        /// </summary>
        [Bindable(true), Category("Data")]
        public string Params { get; set; }



        /// <summary>
        /// Every access to Controls first builds the child controls, so code that reads the
        /// collection before the usual lifecycle step still finds the loaded template.
        /// </summary>
        public override ControlCollection Controls
        {
            get
            {
                EnsureChildControls();//we need recreate this control always
                return base.Controls;
            }
        }

        /// <summary>
        /// When true, an .ascx template is not instantiated as controls; its rendered text with all
        /// markup removed is inserted instead (see doCreateChildControls).
        /// </summary>
        bool _Truncate = false;

        /// <summary>
        /// Parse as static control
        /// </summary>
        [Bindable(true)]
        [Category("Data")]
        [NotParseable(true)]
        public bool Truncate
        {
            get
            {
                return _Truncate;
            }
            set
            {
                _Truncate = value;
            }
        }

        /// <summary>
        /// Number of nested calls to the same template allowed before inclusion stops;
        /// doCreateChildControls maps zero or negative values to 3 and caps larger values at 100.
        /// </summary>
        private int _maxNestingLevel = 3;
        public int MaxNestingLevel
        {
            set { _maxNestingLevel = value; }
            get { return _maxNestingLevel; }
        }

        /// <summary>
        /// Builds the children during Init rather than on demand, so the called template's controls
        /// exist for the rest of the page lifecycle.
        /// </summary>
        protected override void OnInit(System.EventArgs e)
        {
            EnsureChildControls();
        }

        /// <summary>
        /// The parameters to use when evaluating the template.
        /// </summary>
        /// <remarks>když dojde k rekurzi - šablona A obsahuje CallTemplate šablonu A - pak nedojde k nekonečném zacyklení
        /// ale vnitřní šablona si na začátku vezme parametry vnější</remarks>
        [Browsable(false)]
        public System.Web.UI.AttributeCollection CurrentParameters
        {
            get { return _currentParameters; }
        }

        /// <summary>
        /// Gets the parameters which was active when calling this template 
        /// </summary>
        [Browsable(false)]
        public System.Web.UI.AttributeCollection ParentParameters
        {
            get
            {
                return _parentParameters;
            }
        }

        /// <summary>
        /// Parameters found in the page cache at the first InitParameters call, i.e. the set
        /// published by an enclosing CallTemplate, or null when there is none.
        /// </summary>
        private System.Web.UI.AttributeCollection _parentParameters;
        /// <summary>
        /// Built once by getCurrentParameters; the null check in InitParameters keeps later calls
        /// from rebuilding it or re-reading the parent set.
        /// </summary>
        private System.Web.UI.AttributeCollection _currentParameters;

        /// <summary>
        /// Returns SM.ShowTemplatesEnabled, or false when SM is null or reading it throws; when
        /// true, HTML comments mark where each called template starts and ends.
        /// </summary>
        private bool canShowMargins()
        {
            try
            {
                if (SM != null)
                {
                    return SM.ShowTemplatesEnabled;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        private string _templatePath;
        private string _usedTemplatePath;

        /// <summary>
        /// Order matters: the parameters are published before doCreateChildControls, so nested
        /// CallTemplate controls created inside read them as their parent set. The finally restores
        /// the parent set even when building fails, so later sibling tags do not see this call's
        /// parameters.
        /// </summary>
        protected override void CreateChildControls()
        {
            this.Controls.Clear();
            
            bool bShowMargins = canShowMargins();            
            DateTime tBegin = DateTime.Now;
            InitParameters();

            SM.SaveDataToPageCache("CallTemplateParameters", _currentParameters);

            try
            {
                doCreateChildControls();
            }
            finally
            {
                SM.SaveDataToPageCache("CallTemplateParameters", _parentParameters);
            }
        }

        /// <summary>
        /// The body runs only once per instance. The parent set is whatever the page cache holds at
        /// that moment, so the first call must happen while the enclosing template's parameters are
        /// published.
        /// </summary>
        private void InitParameters()
        {
            if (_currentParameters == null)
            {
                _parentParameters = SM.LoadDataFromPageCache("CallTemplateParameters") as System.Web.UI.AttributeCollection;

                _currentParameters = getCurrentParameters();
            }
        }

        /// <summary>
        /// Runs event bubbling from the called template's controls in the same context as creation:
        /// this call's parameters and template path are made current, then restored in finally. The
        /// elapsed time is added to the template's time counter only when a path was resolved
        /// during creation.
        /// </summary>
        protected override bool OnBubbleEvent(object source, EventArgs args)
        {
            var timer = System.Diagnostics.Stopwatch.StartNew();
            bool templateUsed = !string.IsNullOrEmpty(_usedTemplatePath);
            InitParameters();
            

            string oldCurrentTemplate = SM.CurrentTemplate;

            // Uses the raw _templatePath field as read from the tag parameters, not the resolved
            // path kept in _usedTemplatePath.
            SM.CurrentTemplate = _templatePath;

            SM.SaveDataToPageCache("CallTemplateParameters", _currentParameters);
            try
            {
                return base.OnBubbleEvent(source, args);
            }
            finally
            {
                SM.SaveDataToPageCache("CallTemplateParameters", _parentParameters);

                SM.CurrentTemplate = oldCurrentTemplate;

                timer.Stop();
                if (templateUsed)
                    SM.IncTimeOfTemplateCounter(_usedTemplatePath, new TemplateTagCounterArgs(false, timer.Elapsed, false));
            }
            
        }

        /// <summary>
        /// Renders the children with this call's parameters and template path current, so tags
        /// evaluated at render time resolve against the called template. Both are restored
        /// afterwards, and the render time goes to the same counter as in OnBubbleEvent.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            var timer = System.Diagnostics.Stopwatch.StartNew();
            bool templateUsed = !string.IsNullOrEmpty(_usedTemplatePath);
            InitParameters();


            string oldCurrentTemplate = SM.CurrentTemplate;

            SM.CurrentTemplate = _templatePath;

            SM.SaveDataToPageCache("CallTemplateParameters", _currentParameters);
            try
            {
                base.Render(writer);
            }
            finally
            {
                SM.SaveDataToPageCache("CallTemplateParameters", _parentParameters);

                SM.CurrentTemplate = oldCurrentTemplate;

                timer.Stop();
                if (templateUsed)
                    SM.IncTimeOfTemplateCounter(_usedTemplatePath, new TemplateTagCounterArgs(false, timer.Elapsed, false));
            }            
        }

        /// <summary>
        /// Builds the set only when the tag has a Params string or attributes; otherwise it returns
        /// an empty collection, and the parent's parameters are not inherited. When built, later
        /// layers override earlier ones: parent entries (keys lower-cased), then Params pairs, then
        /// evaluated attributes. Example: parent a=1, b=1 with attribute b="4" gives a=1, b=4.
        /// </summary>
        private System.Web.UI.AttributeCollection getCurrentParameters()
        {
            var result = new System.Web.UI.AttributeCollection(new StateBag());

            if (!string.IsNullOrEmpty(Params) || (Attributes != null && Attributes.Count > 0))
            {
                if (_parentParameters != null)
                {
                    foreach (string key in _parentParameters.Keys)
                    {
                        result.Add(key.ToLower(), _parentParameters[key.ToLower()]);
                    }
                }
                if (!string.IsNullOrEmpty(Params))
                {
                    // Splits on both separators, so "x=1&y=2;z=3" yields three parts. The first
                    // two elements from SplitNameValue become key and value, and a later duplicate
                    // key overwrites an earlier one.
                    foreach (string part in Params.Split('&', ';'))
                    {
                        string[] kav = StaticFunctions.SplitNameValue(part);
                        result[kav[0]] = kav[1];
                    }
                }

                var attrs = Attributes;
                if (attrs != null)
                {
                    foreach (string key in attrs.Keys)
                    {
                        string value = attrs[key.ToLower()];

                        // When a tag caching context exists, each attribute name is registered
                        // with it as a Self variable before the value is evaluated.
                        if (SM.TagCachingContext != null)
                            SM.TagCachingContext.SetVariable(key, EnumVariableTypeForCachingContext.Self);
                        value = evaluateParameter(value);

                        // Attribute keys are lower-cased on store, so an attribute replaces a
                        // parent or Params entry that has the same lower-case name.
                        result[key.ToLower()] = value;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Only values containing "shop:" in any casing are parsed, each with a new Parser. A null
        /// result becomes null and any non-string result is converted with ToString; null or plain
        /// input is returned unchanged.
        /// </summary>
        private string evaluateParameter(string value)
        {
            if (value != null &&
                value.IndexOf("shop:", StringComparison.OrdinalIgnoreCase) > -1)
            {
                Quaretix.InShop.ShopManager.Parser tg = new Quaretix.InShop.ShopManager.Parser(SM.Infrastructure);
                object tmp = tg.Parse(value);

                if (tmp == null)
                    return null;
                else if (tmp is string)
                    return (string)tmp;
                else
                    return tmp.ToString();
            }
            else
                return value;
        }

        /// <summary>
        /// Overridden with an empty body, so the tag result passed in is not used; output comes
        /// only from the child controls.
        /// </summary>
        protected override void ProcessTagResult(object tagResult)
        {
        }

        /// <summary>
        /// Reads TemplatePath from the tag parameters into _templatePath and resolves it as a
        /// user-defined template in the active template set directory. Returns an empty string when
        /// the parameter is missing or empty, when resolution is skipped, or when an exception
        /// occurs; an exception is recorded with SM.SetLastError.
        /// </summary>
        protected string getTemplatePath()
        {
            string templatePath = string.Empty;
            InShopModuleParametersTable itbParms = SM.GetTagParams(this);
            try
            {
                _templatePath = string.Empty;
                if (itbParms.Contains("TemplatePath"))
                {
                    _templatePath = (string)itbParms["TemplatePath"];
                }
                
                if (_templatePath.Length > 0)
                {
                    bool testReferrer = true;
                    // With NoLog=1 in the query string, the three template names below, compared
                    // by lower-cased file name without extension, are not resolved at all, so
                    // nothing is included for them. Any other name is resolved as usual.
                    bool noLog = getIsNoLogParam();
                    if (noLog)
                    {
                        var extLess= UrlPath.GetFileNameWithoutExtension(_templatePath);
                        switch (extLess.ToLower())
                        {
                            case "betterprice":
                            case "productqueryform":
                            case "sendlink":
                                testReferrer = false;
                                break;
                        }
                    }
                    if (testReferrer)
                        templatePath = SM.GetTemplatePath(_templatePath, TemplatePosition.UserDefined, SM.ActualTemplateSetDirectory);                    
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception e)
            {
                SM.SetLastError(e);
            }
            return templatePath;
        }

        /// <summary>
        /// Zjistí, zda je v url parametr "NoLog==1". Tím se indikuje, že nechceme v záznamu o šabloně uvést hodnotu bit=2 (bylo vyžádáno explicitně url adresou)
        /// </summary>
        /// <returns></returns>
        private bool getIsNoLogParam()
        {
            // True only when the query string value is exactly "1", so "01" or "true" give false.
            // A missing page or request, or any exception while reading, also gives false.
            try
            {
                bool result = false;
                if (SM.Page != null && SM.Page.Request != null)
                    result = ( SM.Page.Request.QueryString["NoLog"] == "1" );
                return result;
            }
            catch (Exception)
            {
                return false;
            }
        }

        

        /// <summary>
        /// Resolves the template, makes it current and pushes it on SM.TemplateChain, then adds
        /// content chosen by the physical file's extension. An .ascx file is instantiated, or
        /// flattened to text when Truncate is set; .html, .htm and .txt are parsed as markup;
        /// images become an Image control; other extensions add nothing. The finally always
        /// restores the previous current template and pops the chain, even when the path is empty.
        /// An exception is shown in place as an HTML-encoded message, and the usage counter is not
        /// updated.
        /// </summary>
        protected void doCreateChildControls()
        {
            string oldCurrentTemplate = SM.CurrentTemplate;
            string templatePath = string.Empty;
            try 
            {
                DateTime tBegin = DateTime.Now;

                templatePath = getTemplatePath();
                                
                // Kept for Render and OnBubbleEvent, which time the template only when this value
                // is non-empty.
                _usedTemplatePath = templatePath;

                SM.CurrentTemplate = templatePath;
                SM.TemplateChain.Push(templatePath);
                // Times everything from here to the counter update, including loading and
                // instantiation.
                var timer = System.Diagnostics.Stopwatch.StartNew();
                bool error = false;

                if (!string.IsNullOrEmpty(templatePath))
                {
                    bool found;
                    DateTime modif;
                    string physTemplatePath = SM.GetPhysTemplatePath(templatePath, out found, out modif);
                    // Example: a MaxNestingLevel of 0 or -5 gives 3, 10 stays 10, and 250 is
                    // capped to 100.
                    int maxNestingLevel = _maxNestingLevel;
                    if (maxNestingLevel <= 0)
                        maxNestingLevel = 3;
                    else
                        maxNestingLevel = Math.Min(maxNestingLevel, 100);//limit

                    bool bShowMargins = canShowMargins();
                    if (bShowMargins)
                    {
                        var evalFrom = new Literal();
                        evalFrom.Text = "<!-- calling template \"" + templatePath + "\" -->";
                        this.Controls.Add(evalFrom);
                    }

                    if (found)
                    {
                        // Stops when enough ancestors already include this same template, which
                        // keeps a template that calls itself from recursing without end.
                        if (!this.MaxIncludedCountExceeded(templatePath, maxNestingLevel))//kontrola zacyklení
                        {
                            // Branches on the physical file's extension, but the branches below
                            // load by the virtual templatePath.
                            switch (System.IO.Path.GetExtension(physTemplatePath).ToLower())
                            {
                                case ".ascx":
                                    if (!this.Truncate)
                                    {
                                        var controlCompList = System.Diagnostics.Stopwatch.StartNew();
                                        System.Web.UI.ITemplate template = null;

                                        // Loading is serialised per template through a shared lock
                                        // object, with a wait of at most 30 ms to acquire it.
                                        object objTemplateLock = ShopBasePage.getTemplateLock(templatePath);
                                        bool lockWasTaked=System.Threading.Monitor.TryEnter(objTemplateLock,30);
                                        try
                                        {
                                            // If the lock cannot be taken in time, the starting
                                            // error is raised, SM is disposed and the response is
                                            // ended instead of waiting longer.
                                            if (!lockWasTaked)
                                            {
                                                //připojil se další klient a čeká nebo se nemohl připojit             
                                                SM.ThrowStartingHttpError();
                                                //obsluha klienta ukončena - resetnout SM
                                                SM.Dispose();
                                                if (HttpContext.Current != null && HttpContext.Current.Response != null)                                                
                                                    HttpContext.Current.Response.End();
                                                
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    template = this.Page.LoadTemplate(templatePath);
                                                }
                                                finally
                                                {
                                                    //odemčení kódu načítání (pokud jsem se zamkl)
                                                    System.Threading.Monitor.Exit(objTemplateLock);
                                                    // Cleared after the release so the outer finally
                                                    // does not release the monitor a second time.
                                                    lockWasTaked = false;
                                                }
                                            }

                                        }
                                        finally 
                                        {
                                            if (lockWasTaked)//pokud se neudělalo při chybě se data neodemkla
                                                System.Threading.Monitor.Exit(objTemplateLock);
                                        }
                                        
                                        // Loads that take more than 200 ms are logged with their
                                        // duration and path.
                                        if (controlCompList.ElapsedMilliseconds > 200)
                                        {
                                            SM.LogToDB("Templates compilated, time: " + controlCompList.Elapsed + ", template: " + templatePath);
                                        }

                                            if (template != null)
                                            {
                                                
                                                // Instantiated into a Container that
                                                // IncludeContainer tags with the path, so nested
                                                // calls can find it when counting depth.
                                                Container container = new Container();
                                                template.InstantiateIn(container);
                                                
                                                
                                                this.IncludeContainer(container, templatePath);
                                                
                                            }

                                        
                                    }
                                    else
                                    {
                                        // Truncate branch: reads the file as UTF-8, drops CRLF
                                        // pairs, renders it to a string, removes everything
                                        // matching <...> and trims. Example: a rendered
                                        // "<b>Total</b> 5 " becomes "Total 5".
                                        var strReaded = System.IO.File.ReadAllText(this.Page.Server.MapPath(templatePath), System.Text.Encoding.UTF8);
                                        strReaded = strReaded.Replace("\r\n", string.Empty);
                                        string audit = SM.RenderFromString(strReaded);
                                        
                                        //ostranění značek
                                        var rxRemHtmlTags=new System.Text.RegularExpressions.Regex(@"<[^>]*>", System.Text.RegularExpressions.RegexOptions.Compiled);
                                        audit = rxRemHtmlTags.Replace(audit, string.Empty).Trim();


                                        LiteralContainer c = new LiteralContainer();
                                        c.Text = audit;
                                        this.IncludeContainer(c, templatePath);
                                    }
                                    break;
                                case ".html":
                                case ".htm":
                                case ".txt":
                                    // Static markup is trimmed and parsed into controls. A
                                    // Container root is tagged with the path through
                                    // IncludeContainer; any other root control is added as it is.
                                    string html = StaticFunctions.GetHtml(this.Page.Server.MapPath(templatePath));
                                    html = html.Trim();
                                    Control ctrl = this.Page.ParseControl(html);
                                    if (ctrl is Container)            //cannot add controls in container (it's only template for ParentName) so call deep
                                        this.IncludeContainer(ctrl as Container, templatePath);
                                    else
                                        this.Controls.Add(ctrl);
                                    break;
                                case ".gif":
                                case ".jpg":
                                case ".jpeg":
                                case ".bmp":
                                case ".tiff":
                                    // Image files are not read. The virtual path becomes the image
                                    // URL, and the file name (e.g. "logo.gif" for "img/logo.gif")
                                    // is used as alternate text and tooltip.
                                    var img = new System.Web.UI.WebControls.Image();
                                    img.ImageUrl = templatePath;
                                    img.AlternateText = System.IO.Path.GetFileName(templatePath);
                                    img.ToolTip = System.IO.Path.GetFileName(templatePath);
                                    this.Controls.Add(img);
                                    break;
                            }
                            // Records in the page cache that the cookie template was included;
                            // IncludeTemplate sets the same flag. The path is lower-cased first,
                            // so any casing matches.
                            if (templatePath.ToLower().Contains(@"cookies2022"))
                                SM.SaveDataToPageCache("cookies2022included", true);

                            if (bShowMargins)
                            {
                                var evalTo = new Literal();
                                // Measured from tBegin, which is taken before path resolution, so
                                // the duration includes resolving and loading.
                                TimeSpan treal = DateTime.Now - tBegin;
                                evalTo.Text = "<!-- end template \"" + templatePath + "\", duration: " + treal.ToString() + " -->";
                                this.Controls.Add(evalTo);
                            }

                        }
                        else
                        {
                            // Depth exceeded: nothing is added except a marker comment when
                            // margins are shown, and error stays false.
                            if (bShowMargins)
                            {
                                Literal litMsg = new Literal();
                                litMsg.Text = "<!-- cannot include template \"" + this.TemplatePath + "\", max nesting level=" + maxNestingLevel + " exceeded -->";
                                this.Controls.Add(litMsg);
                            }
                        }
                    }
                    else
                    {
                        //not found
                        error = true;

                        if (bShowMargins)
                        {
                            Literal litMsg = new Literal();
                            litMsg.Text = "<!-- template not found: \"" + this.TemplatePath + "\" -->";
                            this.Controls.Add(litMsg);
                        }                        
                    }
                }
                timer.Stop();
                // error is true only for a missing file; an empty path and an exceeded depth are
                // both counted without error.
                TemplateTagCounterArgs counterArgs = new TemplateTagCounterArgs(false, timer.Elapsed, error);
                SM.IncTemplateCounter(_usedTemplatePath, counterArgs);
            }
            catch (Exception e)
            {
                // Build failures do not propagate: the HTML-encoded message is shown in place of
                // the template, and the counter update above is skipped.
                System.Text.StringBuilder message = new System.Text.StringBuilder();
                message.AppendFormat("Error in template {0}:<br />", templatePath);
                message.AppendLine(System.Web.HttpUtility.HtmlEncode(e.Message));
                LiteralControl lc = new LiteralControl(message.ToString());
                this.Controls.Add(lc);
            }
            finally
            {
                //vrátí cestu použitou v nadřazené šabloně
                SM.CurrentTemplate = oldCurrentTemplate;
                SM.TemplateChain.Pop();
            }

        }

        /// <summary>
        /// Counts controls, starting with this one, whose included-template path equals
        /// strTemplatePath, and continues the search above each match. Example with maxCount 3: the
        /// first match makes i=1, the next above it i=2, and a third makes i=3, so the method
        /// returns true. Reaching the top of the tree first returns false.
        /// </summary>
        private bool MaxIncludedCountExceeded(string strTemplatePath, int maxCount)
        {
            Control control = this;
            int i = 0;

            while (true)
            {
                Control foundControl = FindParentContainerByTemplatePath(control, strTemplatePath);
                if (foundControl == null)
                    return false;
                ++i;
                if (i >= maxCount)
                    return true;
                control = foundControl.Parent;
            }
        }

        /// <summary>
        /// Walks up from control itself through Parent and returns the first control that
        /// implements IIncludedTemplate with a non-null TemplatePath equal to templatePath,
        /// ignoring case. Returns null when the top of the tree is reached.
        /// </summary>
        public static Control FindParentContainerByTemplatePath(Control control, string templatePath)
        {
            if (control == null)
            {
                return control;
            }
            else
            {
                IIncludedTemplate dyn_obj = control as IIncludedTemplate;
                if ((dyn_obj != null))
                    if ((dyn_obj.TemplatePath != null))
                        if (dyn_obj.TemplatePath.Equals(templatePath, StringComparison.OrdinalIgnoreCase))
                        {
                            return control;
                        }

                return FindParentContainerByTemplatePath(control.Parent, templatePath);
            }
        }

        /// <summary>
        /// Tags the container with the template path before adding it. The cast requires a control
        /// implementing IIncludedTemplate, and FindParentContainerByTemplatePath relies on this tag
        /// when nested calls check depth.
        /// </summary>
        private void IncludeContainer(Control container, string path)
        {
            //container je Container
            ((IIncludedTemplate)container).TemplatePath = path;
            this.Controls.Add(container);
        }
    }
}

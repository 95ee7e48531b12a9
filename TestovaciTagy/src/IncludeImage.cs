/*
 * Renders shop page tags as ASP.NET server controls: images with an optional WebP srcset template,
 * text or image buttons carrying a shop action, hidden fields for an advanced search, a live-chat
 * template and stylesheet links. The precompilable tags (IncludeImage, IncludeButton, IncludeCSS)
 * share one pattern. Precompile stores the given shop manager and parameter table, AssignParams
 * copies table values onto public properties by reflection, and the control is rendered into a
 * string. During a normal page request, CheckProperties instead fetches the parameter table from
 * the shop manager on first use. CreateChildControls and Render depend on that table and shop
 * manager being set first.
 */
#region using block

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.DataAccess;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.ShopManager;
using Quaretix.Net.BusinessConfig;
using Quaretix.Net.BusinessLayer;
using Quaretix.Net.BussinesLayer;
using Quaretix.Net.DBEngine;
using Quaretix.Net.GlobalConstants;
using Quaretix.Net.squishyTree;

#endregion

namespace Quaretix.InShop.Modules
{

  /// <summary>
  /// An img control whose source, alt text and size come from the shop manager's image lookup for
  /// this tag. Render can replace the img with a srcset template.
  /// </summary>
  [
    ToolboxData("<{0}:IncludeImage runat=server />")
  ]
  public class IncludeImage : System.Web.UI.HtmlControls.HtmlImage, IInShopPrecompilableTag
  {
    /// <summary>
    /// Created lazily by SM. shopManager and parameters stay null until CheckProperties or
    /// Precompile sets them, and CreateChildControls needs both.
    /// </summary>
    ShopManager.ShopManager _SM;
    IBaseShopManager shopManager;
    InShopModuleParametersTable parameters;

    string _imageIdentifier = null;
    string _src = null;
    string _width = null;
    string _height = null;
    string _title = null;
    string _pathsForSchemata = null;

    public IncludeImage() { }

    /// <summary>
    /// Sets the identifier and source directly for controls built in code rather than from markup.
    /// </summary>
    public IncludeImage(string imgIdent, string src)
    {
      _imageIdentifier = imgIdent;
      _src = src;
    }

    /// <summary>
    /// Resolved once per instance. The current shopManager field is passed along, and it is still
    /// null unless Precompile has already set it.
    /// </summary>
    public ShopManager.ShopManager SM
    {
      get
      {
        if (_SM == null)
        {
          _SM = ShopManager.ShopManager.GetShopManagerForControl(this, shopManager);
        }
        return _SM;

      }
    }

    [Bindable(true), Category("Data")]
    [ParsingType(ParseType.Text)]
    public string ImageIdentifier
    {
      get { return (_imageIdentifier); }
      set { _imageIdentifier = value; }
    }

    public string Inheritance
    {
      get;
      set;
    }

    [Bindable(true), Category("Data")]
    [ParsingType(ParseType.Text)]
    public string Src
    {
      get { return (_src); }
      set { _src = value; }
    }

    [Bindable(true), Category("Appearence")]
    [ParsingType(ParseType.Text)]
    public string PictureWidth
    {
      get { return (_width); }
      set { _width = value; }
    }

    [Bindable(true), Category("Appearence")]
    [ParsingType(ParseType.Text)]
    public string PictureHeight
    {
      get { return (_height); }
      set { _height = value; }
    }

    [Bindable(true), Category("Data")]
    [ParsingType(ParseType.Numeric)]
    public string Title
    {
      get { return (_title); }
      set { _title = value; }
    }

    /// <summary>
    /// Hides HtmlImage.Alt only so the binding and parsing attributes apply. The value is still
    /// stored in the base attribute, so base rendering emits it.
    /// </summary>
    [Bindable(true), Category("Data")]
    [ParsingType(ParseType.Text)]
    public new string Alt
    {
      get { return base.Alt; }
      set { base.Alt = value; }
    }

    [Bindable(true), Category("Data")]
    public string PathsForSchemata
    {
      get { return (_pathsForSchemata); }
      set { _pathsForSchemata = value; }
    }

    /// <summary>
    /// Gets or sets value of srcset attribute
    /// </summary>
    [Bindable(true), Category("Data")]
    [ParsingType(ParseType.Text)]
    public string SrcSet { get; set; }

    /// <summary>
    /// Touching Controls forces CreateChildControls, which resolves the image attributes even
    /// though it adds no children.
    /// </summary>
    public override ControlCollection Controls
    {
      get
      {
        EnsureChildControls();
        return base.Controls;
      }
    }

    private string getCurrentDomain()
    {
      return shopManager.getCurrentDomain();
    }

    /// <summary>
    /// Sets attributes on the base HtmlImage rather than building child controls. CheckProperties
    /// runs first so shopManager and parameters are available.
    /// </summary>
    protected override void CreateChildControls()
    {
      CheckProperties();

      // The tag name passed is the runtime type name, so a subclass is looked up under its own
      // name. The cast throws unless ProcessTag returns an ImageInfo for that name.
      ImageInfo imageInfo = (ImageInfo)shopManager.ProcessTag(this.GetType().Name, parameters);
      // When the lookup returns no path, base.Src keeps whatever it already had. If that is empty
      // too, Render writes only the Alt text.
      if (!string.IsNullOrEmpty(imageInfo.Path))
      {
        if (shopManager.AbsoluteUrlsRequired)
        {
          string baseDomain = getCurrentDomain();
          base.Src = UrlPath.GetAbsoluteUrl(imageInfo.Path, baseDomain);
        }
        else
        {
          base.Src = imageInfo.Path;
        }
      }
      // An explicit Alt wins. Otherwise the file-name part of the resolved path is used, and the
      // Alt is empty when there is no path.
      if (string.IsNullOrEmpty(Alt))
      {
        Alt = !string.IsNullOrEmpty(imageInfo.Path) ? UrlPath.GetFileName(imageInfo.Path) : string.Empty;
      }

      int n;
      // TryParse leaves n at 0 for a null, empty or non-numeric PictureHeight, so failures fall
      // into the n <= 0 branch. For example, "120" sets Height to 120, while "abc" uses
      // imageInfo.Height, but only if no positive Height is already set.
      bool res = Int32.TryParse(PictureHeight, out n); //just convert, do not report error

      if (n <= 0)
      {
        if ((Height <= 0 && imageInfo.Height > 0))
          Height = imageInfo.Height;
      }
      else
      {
        Height = n;
      }

      int i;
      // Unlike height, an existing Width is not kept. A missing or non-positive PictureWidth takes
      // imageInfo.Width, or -1 when that is 0, and HtmlImage treats -1 as no width attribute.
      res = Int32.TryParse(PictureWidth, out i); //just convert, do not report error

      if (i <= 0)
      {
        if (imageInfo.Width > 0)
          this.Width = imageInfo.Width;
        else
          this.Width = -1;
      }
      else
      {
        this.Width = i;
      }
    }

    /// <summary>
    /// Gets or sets paramater key.
    /// File ImageSrcSet_Key.tmp is loaded and used as template for srcset.
    /// </summary>
    public string Key { get; set; }

    /// <summary>
    /// Gets or sets value of class attribute.
    /// </summary>
    public string Class { get; set; }

    // Renders attributes to writer.
    protected override void RenderAttributes(HtmlTextWriter writer)
    {
      // Class, Title and SrcSet are plain properties kept outside Attributes, so
      // base.RenderAttributes would not emit them.
      if (!string.IsNullOrEmpty(Class))
        writer.WriteAttribute("class", Class);

      if (!string.IsNullOrEmpty(Title))
        writer.WriteAttribute("title", Title);

      if (!string.IsNullOrEmpty(SrcSet))
        writer.WriteAttribute("srcset", SrcSet);

      base.RenderAttributes(writer);
    }

    /// <summary>
    /// Resolving the image during Load makes Src and Alt final before anything inspects them at
    /// render time.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      EnsureChildControls();
      base.OnLoad(e);
    }

    /// <summary>
    /// There are three outcomes. An empty Src writes only the Alt text. A usable srcset template
    /// replaces the img entirely. Every other case renders the plain img.
    /// </summary>
    protected override void Render(HtmlTextWriter writer)
    {
      EnsureChildControls();

      if (string.IsNullOrEmpty(base.Src))
      {
        writer.Write(Alt);
        return;
      }

      if (string.IsNullOrEmpty(SrcSet))
      {
        string extension = UrlPath.GetExtension(base.Src);

        // image source which is not a path or does not support webp alternative is rendered as it is
        bool supportsWebp = !(
          base.Src.StartsWith("http:")
          || base.Src.StartsWith("https:")
          || extension == ".svg"
          || base.Src.Contains(".svg")
          || extension == ".gif"
          || base.Src.Contains(".gif")
        );

        if (supportsWebp)
        {
          String srcSets = String.Empty;

          // With no Key, an identifier beginning with "slider" (case-insensitive) selects the
          // ImageSrcSet_slider template and anything else selects ImageSrcSet_default. The chosen
          // Key is stored on the property.
          if (string.IsNullOrEmpty(Key))
          {
            if (ImageIdentifier != null && ImageIdentifier.ToLower().StartsWith("slider"))
              Key = "slider";
            else
              Key = "default";
          }

          // WebP output is on unless the configuration value Catalogue.Pictures.WebP.Enabled turns
          // it off.
          bool addWebpSrc = SM.GetWebConfigValue("Catalogue.Pictures.WebP.Enabled", true);
          String template = loadSrcSetTemplate(Key);

          // If the template is missing or WebP is disabled, the code falls through to base.Render
          // and emits an ordinary img.
          if (!string.IsNullOrEmpty(template) & addWebpSrc)
          {
            // Detects a source that is already WebP, either at the end of the path or before a
            // query. Such a source is used unchanged instead of gaining a second ".webp".
            bool imageIsWebp = base.Src.EndsWith(".webp") || base.Src.Contains(".webp?");

            // A srcset separates candidates with spaces, so a raw space inside the URL would split
            // it. The encoded value also replaces base.Src itself.
            if (base.Src.Contains(" "))
              base.Src = base.Src.Replace(" ", "%20");

            // Class and Alt are inserted unencoded. A null Class removes the placeholder, because
            // String.Replace with a null replacement deletes matches.
            srcSets = template.Replace("{:class:}", Class);
            srcSets = srcSets.Replace("{:alt:}", Alt);

            String srcOrig, srcwebpParams, srcwebp;

            // When the source already carries a query, ".webp" is inserted before the first "?" so
            // the extension stays on the path, and template parameters are appended with "&amp;"
            // instead of a second "?". Without a query, "img/a.jpg" becomes "img/a.jpg.webp" and
            // parameters start with "?".
            if (base.Src.Contains("?"))
            {
              if (imageIsWebp)
                srcwebp = base.Src;
              else
                srcwebp = base.Src.Replace("?", ".webp?");

              srcOrig = base.Src + "&amp;";
              srcwebpParams = srcwebp + "&amp;";
            }
            else
            {
              if (imageIsWebp)
                srcwebp = base.Src;
              else
                srcwebp = base.Src + ".webp";

              srcOrig = base.Src + "?";
              srcwebpParams = srcwebp + "?";
            }

            // The "{:src:}?" and "{:src.webp:}?" forms must be replaced before the bare
            // placeholders, or the bare replacement would consume them and leave a stray "?" after
            // a URL that already has a query. Example: "a.jpg?v=2" gives "a.jpg?v=2&amp;" for
            // "{:src:}?" and "a.jpg.webp?v=2&amp;" for "{:src.webp:}?".
            srcSets = srcSets.Replace("{:src:}?", srcOrig);
            srcSets = srcSets.Replace("{:src:}", base.Src);
            srcSets = srcSets.Replace("{:src.webp:}?", srcwebpParams);
            srcSets = srcSets.Replace("{:src.webp:}", srcwebp);
            // The filled template is the whole output, so the template itself must contain the
            // picture or img markup.
            writer.Write(srcSets);
            return;
          }
        }
      }
      base.Render(writer);
    }


    /// <summary>
    /// The parameter table is fetched once. SM is resolved while shopManager is still null, and
    /// shopManager then becomes that same instance.
    /// </summary>
    public void CheckProperties()
    {
      if (parameters == null)
      {
        shopManager = SM;
        parameters = shopManager.GetTagParams(this);
      }
    }

    /// <summary>
    /// Walks every public property, including those inherited from HtmlImage, except Controls. A
    /// value present in the table is converted and assigned to the property. A property missing
    /// from the table has its current value recorded into the table instead.
    /// </summary>
    public void AssignParams()
    {
      object actualValue;
      System.Type propertyType;

      System.Reflection.PropertyInfo[] properties = this.GetType().GetProperties();
      foreach (System.Reflection.PropertyInfo property in properties)
      {
        try
        {
          if (property.Name != "Controls")
          {
            actualValue = property.GetValue(this, null);
            propertyType = property.PropertyType;

            if (parameters.Contains(property.Name))
            {
              // A zero Height or Width in the table does not overwrite the property. The (int)
              // cast requires the table to hold an int under those two names.
              if ((property.Name != "Height" || (int)parameters[property.Name] != 0) && (property.Name != "Width" || (int)parameters[property.Name] != 0))
                shopManager.SetPropertyValue(this, property.Name, shopManager.ConvertToSystemType(parameters[property.Name], propertyType));
            }
            else
            {
              // Adding current values makes the table complete for the later ProcessTag call
              // inside CreateChildControls.
              parameters.Add(property.Name, shopManager.ConvertToSystemType(actualValue, propertyType));
            }
          }
        }
        catch (System.Reflection.TargetInvocationException)
        {
        }
      }
    }

    /// <summary>
    /// Returns the rendered markup, or null in two cases. One is when the table defines
    /// ImageIdentifier and the shop is not single-schema. The other is when anything during
    /// assignment or rendering throws.
    /// </summary>
    public object Precompile(IBaseShopManager sm, InShopModuleParametersTable pars)
    {
      string result = null;

      System.Text.StringBuilder sb = new System.Text.StringBuilder();
      System.IO.StringWriter sw = new System.IO.StringWriter(sb);
      HtmlTextWriter htmlWriter = new HtmlTextWriter(sw);

      shopManager = sm;
      parameters = pars;

      try
      {
        if (!parameters.IsDefined("ImageIdentifier", string.Empty) || shopManager.IsOneSchema())
        {
          AssignParams();
          this.RenderControl(htmlWriter);
          result = sb.ToString();
        }
      }
      catch (Exception)
      {
      }
      return result;
    }

    /// <summary>
    /// Looks in three places in order: the page cache by name, then the shared cache keyed by the
    /// name's hash code, then the template file. The method returns null when none of them yields
    /// text.
    /// </summary>
    private string loadSrcSetTemplate(string key)
    {
      string cacheName = "ImageSrcSet-" + key;
      // load source set from page cache if available.
      string template = SM.LoadDataFromPageCache(cacheName) as string;
      if (template != null)
        return template;

      // load template file name and compute actual physical path
      string templateFilename = SM.GetTemplatePath("ImageSrcSet_" + key + ".tmp", Quaretix.InShop.Misc.GlobalConstants.TemplatePosition.Common, SM.ActualTemplateSetDirectory);

      bool isTemplateFileRelative;
      DateTime modifiedOn;
      string templatePathPhysical = SM.GetPhysTemplatePath(templateFilename, out isTemplateFileRelative, out modifiedOn);

      if (template == null)
      {
        // File template isn't loaded, load it from cache
        TemplateHolder templateHolder = SM.LoadDataFromCache(typeof(TemplateHolder), cacheName.GetHashCode()) as TemplateHolder;
        // but use it only if it is not older than the template file

        if (templateHolder != null)
        {
          // A cached copy is used only if it was stored no earlier than the file's modification
          // time. Editing the file therefore invalidates it.
          if (templateHolder.CachedTime >= modifiedOn)
          {
            // use cached version, store it in page cache and set it as template
            template = templateHolder.Template;
            SM.SaveDataToPageCache(cacheName, template);
          }
        }
      }

      if (template == null)
      {
        // The file is read only when GetPhysTemplatePath reports a relative template file.
        // Otherwise null is returned, nothing is cached, and the lookup repeats on the next
        // render.
        if (isTemplateFileRelative)
        {
          template = StaticFunctions.GetHtml(templatePathPhysical);

          // store item in cache and also in page cache
          TemplateHolder holder = new TemplateHolder();
          holder.Template = template;
          // This timestamp is what the comparison with modifiedOn checks on later requests.
          holder.CachedTime = DateTime.Now;

          SM.SaveDataToCache(cacheName.GetHashCode(), holder);
          SM.SaveDataToPageCache(cacheName, template);
        }
      }
      return template;
    }

  }

  /// <summary>
  /// Declares only an ImageIdentifier property. All of its processing comes from
  /// InShopBaseTagProvider.
  /// </summary>
  public class GetImageUrl : InShopBaseTagProvider
  {
    public string ImageIdentifier { get; set; }

  }

  #region IncludeButton

  /// <summary>
  /// Renders either an HtmlButton (when Text is set) or an HtmlInputImage, plus hidden action
  /// fields. The markup is rendered immediately into a string and then replaced by a literal, or
  /// wrapped in an anchor when Url is set.
  /// </summary>
  [
    ToolboxData("<{0}:IncludeButton runat=server />")
  ]
  public class IncludeButton : System.Web.UI.Control, System.Web.UI.INamingContainer, IInShopPrecompilableTag, IUserTextContainer
  {
    /// <summary>
    /// The fields start as string.Empty, and the code tests them with != string.Empty. A null
    /// assigned through a property therefore counts as set.
    /// </summary>
    string _ImageIdentifier = string.Empty;
    string _Action = string.Empty;
    string _ActionParams = string.Empty;
    string _Alt = string.Empty;
    string _Src = string.Empty;
    string _Text = string.Empty;
    string _Type = string.Empty;
    string _Params = string.Empty;
    string _Url = string.Empty;
    string _cssClass = string.Empty;

    /// <summary>
    /// The child controls are created in CreateChildControls and then rendered into its string
    /// buffer.
    /// </summary>
    HtmlInputImage buttonImage = null;
    HiddenAction hiddenAction = null;
    HtmlInputButton inputButton = null;
    HtmlButton button = null;
    HtmlGenericControl anchor = null;

    /// <summary>
    /// Raised by ButtonClicked with this control as the sender.
    /// </summary>
    public event System.EventHandler Click;

    ShopManager.ShopManager _SM;
    IBaseShopManager shopManager;
    InShopModuleParametersTable parameters;

    public ShopManager.ShopManager SM
    {
      get
      {
        if (_SM == null)
        {
          _SM = ShopManager.ShopManager.GetShopManagerForControl(this, shopManager);
        }
        return _SM;
      }
    }

    [Bindable(true), Category("Data")]
    [ParsingType(ParseType.Numeric)]
    public string ImageIdentifier
    {
      get { return (_ImageIdentifier); }
      set { _ImageIdentifier = value; }
    }

    /// <summary>
    /// Gets or sets name of the user text registered under TextsManager.
    /// Valid only if Text is given.
    /// </summary>
    /// <remarks>
    /// UserTextID must not contain "|" or ";", any other character is allowed.
    /// </remarks>
    public string UserTextID { get; set; }

    [Bindable(true), Category("Data")]
    [ParsingType(ParseType.Text)]
    public string Action
    {
      get { return (_Action); }
      set { _Action = value; }
    }

    [Bindable(true), Category("Data")]
    [ParsingType(ParseType.Numeric)]
    public string ActionParams
    {
      get { return (_ActionParams); }
      set { _ActionParams = value; }
    }

    [Bindable(true), Category("Data")]
    [NotParseable(true)]
    public string Alt
    {
      get { return (_Alt); }
      set { _Alt = value; }
    }

    [Bindable(true), Category("Data")]
    [ParsingType(ParseType.Numeric)]
    public string Src
    {
      get { return (_Src); }
      set { _Src = value; }
    }

    [Bindable(true), Category("Data")]
    [ParsingType(ParseType.Text)]
    public string Text
    {
      get { return (_Text); }
      set { _Text = value; }
    }

    [Bindable(true), Category("Data")]
    [NotParseable(true)]
    public string Type
    {
      get { return (_Type); }
      set { _Type = value; }
    }

    [Bindable(true), Category("Data")]
    [ParsingType(ParseType.Numeric)]
    public string Params
    {
      get { return (_Params); }
      set { _Params = value; }
    }

    [Bindable(true), Category("Data")]
    [ParsingType(ParseType.Text)]
    public string Url
    {
      get { return (_Url); }
      set { _Url = value; }
    }

    [Bindable(true), Category("Data")]
    [ParsingType(ParseType.Numeric)]
    public string CssClass
    {
      get { return (_cssClass); }
      set { _cssClass = value; }
    }

    public string Postback { get; set; }

    public override ControlCollection Controls
    {
      get
      {
        EnsureChildControls();
        return base.Controls;
      }
    }

    /// <summary>
    /// Postback mode is the default. It stays on for an empty value, "1" or "true"
    /// (case-insensitive), and any other value such as "0" switches the text button to data
    /// attributes.
    /// </summary>
    private bool isPostback()
    {
      if (string.IsNullOrEmpty(Postback) || Postback == "1" || Postback.ToLower() == "true")
        return true;
      else
        return false;
    }

    protected override void OnLoad(EventArgs e)
    {
      EnsureChildControls();
      base.OnLoad(e);
    }


    protected override void Render(HtmlTextWriter writer)
    {
      EnsureChildControls();

      base.Render(writer);
    }


    /// <summary>
    /// Sets javascript function name which is called on button click
    /// </summary>
    public string OnClick { get; set; }

    /// <summary>
    /// Returns true when Type is undefined, submit or text.
    /// </summary>
    /// <returns>True when Type is undefined, submit or text</returns>
    private bool IsSubmitButton()
    {
      bool result = true;
      if (!string.IsNullOrEmpty(_Type))
      {
        if (_Type.ToLower() == "button" || _Type.ToLower() == "reset")
          result = false;
      }
      return result;
    }

    // The parent control creates the controls it contains.
    protected override void CreateChildControls()
    {
      // CheckProperties must come first. It loads the parameter table and rejects pages that do
      // not implement IInShopBasePage.
      CheckProperties();
      Controls.Clear();

      // Each child is rendered into this buffer as soon as it is built. The final Controls
      // collection is then rebuilt from the buffered markup.
      StringBuilder sb = new StringBuilder();
      StringWriter sw = new StringWriter(sb);
      HtmlTextWriter htmlWriter = new HtmlTextWriter(sw);

      if (_Text != string.Empty)
      {
        button = new HtmlButton();
        button.InnerHtml = _Text;
        // GetButtonName returns the control's ID by default, and subclasses may override it.
        button.ID = GetButtonName(parameters);

        // do not add onclick if Url attribute is specified!!
        if (_Url == string.Empty)
        {
          if (_Action != string.Empty)
          {
            if (isPostback())
            {
              // Jednotný koncept - do ActionParams se pøidá Action objekt
              _ActionParams = string.IsNullOrEmpty(_ActionParams) ? "Action=" + _Action : "Action=" + _Action + ";" + _ActionParams;
              // The postback argument carries the action first. For example, Action Add2Cart with
              // ActionParams "x=1" gives "Action=Add2Cart;x=1", and "return false" stops the
              // button's own submit.
              string jsCall = Page.ClientScript.GetPostBackEventReference(button, _ActionParams);
              jsCall += "; return false";
              // Custom OnClick code runs before the postback call.
              if (!string.IsNullOrEmpty(OnClick))
                jsCall = OnClick + ";" + jsCall;
              button.Attributes.Add("onclick", jsCall);
            }
            else
            {
              // In non-postback mode no onclick is attached. The action, event target and
              // parameters are exposed as data attributes for client script.
              button.Attributes.Add("data-action", _Action);

              // In AJAX knowing Action is important in AJAX GUI updating (AJAXLIB).
              // ASP.NET uses __eventtarget so we need use "custom" attribute data-eventtarget
              button.Attributes.Add("data-eventtarget", button.ID);

              if (!string.IsNullOrEmpty(_ActionParams))
                button.Attributes.Add("data-actionparams", _ActionParams);
            }
          }
        }
        else
        {
          // A navigation onclick is added only for browsers reported as IE. Other browsers rely on
          // the anchor that wraps the markup further down. The URL here is read from the parameter
          // table rather than from _Url.
          if (HttpContext.Current.Request.Browser.Browser.ToUpper() == "IE")
          {
            string url = Convert.ToString(parameters["Url"]).Trim();
            // A bare query such as "cat=5" becomes "~/scripts/shop.aspx?cat=5" before it is made
            // absolute.
            if ((url.Contains(".aspx") == false)
              && (!url.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
              && (!url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
              url = "~/scripts/shop.aspx?" + url;

            url = UrlPath.GetAbsoluteUrl(url);

            string jsCall = "self.location.href='" + url + "'";
            if (!string.IsNullOrEmpty(OnClick))
              jsCall = OnClick + ";" + jsCall;

            button.Attributes.Add("onclick", jsCall);
          }
        }
        if (_cssClass != string.Empty)
          button.Attributes.Add("class", CssClass);

        if (!string.IsNullOrEmpty(_Type))
        {
          button.Attributes["type"] = _Type;
        }
        // The text identifier is exposed only in designer mode.
        if ((!string.IsNullOrEmpty(UserTextID)) && shopManager.IsDesignerMode)
        {
          button.Attributes.Add("data-TextID", UserTextID);
        }

        Controls.Add(button);
        button.RenderControl(htmlWriter);
      }
      else
      {
        // The image button ignores Postback. Any Action is always wired as a postback.
        buttonImage = new HtmlInputImage();
        Controls.Add(buttonImage);
        buttonImage.ID = GetButtonName(parameters);

        if (_Action != string.Empty)
        {
          // Jednotný koncept - do ActionParams se pøidá Action objekt
          _ActionParams = string.IsNullOrEmpty(_ActionParams) ? "Action=" + _Action : "Action=" + _Action + ";" + _ActionParams;
          string jsCall = Page.ClientScript.GetPostBackEventReference(buttonImage, _ActionParams);
          jsCall += "; return false";
          if (!string.IsNullOrEmpty(OnClick))
            jsCall = OnClick + ";" + jsCall;
          buttonImage.Attributes.Add("onclick", jsCall);
        }

        // The image is resolved under GetTagName, which is the runtime type name unless a subclass
        // overrides it.
        ImageInfo imageInfo = (ImageInfo)SM.ProcessTag(GetTagName(), parameters);

        if (!string.IsNullOrEmpty(imageInfo.Path))
          buttonImage.Src = imageInfo.Path;

        if (!string.IsNullOrEmpty(Alt))
          buttonImage.Alt = Alt;
        else
          buttonImage.Alt = !string.IsNullOrEmpty(imageInfo.Path) ? Path.GetFileName(imageInfo.Path) : string.Empty;

        // A bare OnClick is applied only when no action onclick exists. With an Action, OnClick
        // has already been prefixed to the postback call.
        if ((buttonImage.Attributes["onclick"] == null) && (!string.IsNullOrEmpty(OnClick)))
          buttonImage.Attributes["onclick"] = OnClick;

        if (_cssClass != string.Empty)
          buttonImage.Attributes["class"] = CssClass;

        buttonImage.RenderControl(htmlWriter);
      }

      // Submit-type buttons with an Action post a hidden field named "action" carrying that
      // action.
      if (_Action != string.Empty && IsSubmitButton())
      {
        // pridani akce (parametru) Action na stranku misto puvodniho
        // _Action = [Add2Cart | AddConfigurableAssemblyToCart | Search ]
        hiddenAction = new HiddenAction();
        Controls.Add(hiddenAction);
        hiddenAction.Name = "action";
        hiddenAction.Value = _Action;
        hiddenAction.RenderControl(htmlWriter);

        // For AddConfigurableAssemblyToCart (case-insensitive) with a selected product, the
        // product's ID is posted as ProductID as well.
        if (_SM.Infrastructure.BaseShopManager.ActualSelectedProduct != null
            && _Action.ToLower() == "addconfigurableassemblytocart"
          )
        {
          // sablona konfigurovatelne sestavy - ProductID identifikuje sestavu
          Hidden h = new Hidden();
          h.Name = "ProductID";
          h.Value = ((SelectedProduct)_SM.Infrastructure.BaseShopManager.ActualSelectedProduct).IDProduct.ToString();
          Controls.Add(h);
          h.RenderControl(htmlWriter);
        }
      }

      // When Url is set, the temporary children are discarded and the buffered markup becomes the
      // inner HTML of an undecorated link. A relative query is rewritten to shop.aspx just as in
      // the IE branch.
      if (_Url != string.Empty)
      {
        Controls.Clear();
        anchor = new HtmlGenericControl("a");
        string url = _Url;
        if ((url.Contains(".aspx") == false)
          && (!url.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
          && (!url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
          url = "~/scripts/shop.aspx?" + url;

        url = UrlPath.GetAbsoluteUrl(url);

        anchor.Attributes["href"] = url;
        anchor.Attributes["style"] = "TEXT-DECORATION: none;";
        anchor.InnerHtml = sb.ToString();
        Controls.Add(anchor);
      }
      else
      {
        // Without a Url, the buffered markup is emitted unchanged as a single literal.
        LiteralControl lit = new LiteralControl(sb.ToString());
        Controls.Clear();
        Controls.Add(lit);
      }
    }

    /// <summary>
    /// Hook for subclasses to look up the image under another tag name.
    /// </summary>
    protected virtual string GetTagName()
    {
      return this.GetType().Name;
    }

    /// <summary>
    /// Hook for subclasses to derive the button ID from the parameters.
    /// </summary>
    protected virtual string GetButtonName(InShopModuleParametersTable parameters)
    {
      return this.ID;
    }

    protected void ButtonClicked(object sender, EventArgs e)
    {
      if (Click != null)
      {
        Click(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// The page check compares the interface by full name and is skipped when there is no Page.
    /// Either way the parameter table is fetched only once.
    /// </summary>
    public void CheckProperties()
    {
      if (parameters == null)
      {
        if (Page != null)
          if (Page.GetType().GetInterface("Quaretix.InShop.ShopManager.IInShopBasePage") == null)
            throw new Exception("Control must be placed on IInShopBasePage control!");

        shopManager = SM;
        parameters = shopManager.GetTagParams(this);
      }
    }

    /// <summary>
    /// Same reflection copy as the image tag. Table values are set onto properties and missing ones
    /// are recorded, with zero Height or Width skipped and property access exceptions swallowed.
    /// </summary>
    public void AssignParams()
    {
      object actualValue;
      System.Type propertyType;

      System.Reflection.PropertyInfo[] properties = this.GetType().GetProperties();
      foreach (System.Reflection.PropertyInfo property in properties)
      {
        try
        {
          if (property.Name != "Controls")
          {
            actualValue = property.GetValue(this, null);
            propertyType = property.PropertyType;

            if (parameters.Contains(property.Name))
            {
              if ((property.Name != "Height" || (int)parameters[property.Name] != 0) && (property.Name != "Width" || (int)parameters[property.Name] != 0))
                shopManager.SetPropertyValue(this, property.Name, shopManager.ConvertToSystemType(parameters[property.Name], propertyType));
            }
            else
            {
              parameters.Add(property.Name, shopManager.ConvertToSystemType(actualValue, propertyType));
            }
          }
        }
        catch (System.Reflection.TargetInvocationException)
        {
        }
      }
    }

    /// <summary>
    /// Returns null when ImageIdentifier is defined and the shop is not single-schema, or when
    /// anything throws. Otherwise it returns the rendered markup.
    /// </summary>
    public object Precompile(IBaseShopManager sm, InShopModuleParametersTable pars)
    {
      string result = null;

      System.Text.StringBuilder sb = new System.Text.StringBuilder();
      System.IO.StringWriter sw = new System.IO.StringWriter(sb);
      HtmlTextWriter htmlWriter = new HtmlTextWriter(sw);

      shopManager = sm;
      parameters = pars;

      try
      {
        if (!parameters.IsDefined("ImageIdentifier", string.Empty) || shopManager.IsOneSchema())
        {
          AssignParams();
          this.RenderControl(htmlWriter);
          result = sb.ToString();
        }
      }
      catch (Exception)
      {
      }
      return result;
    }

  }

  /// <summary>
  /// HtmlInputHidden normally derives its name from UniqueID and ignores assignments. This override
  /// renders exactly the assigned name, such as "action".
  /// </summary>
  public class HiddenAction : HtmlInputHidden
  {
    string _name;
    public override string Name
    {
      get
      {
        return _name;
      }
      set { _name = value; }
    }
  }

  public class ButtonImage : HtmlInputImage
  { }

  #endregion

  #region Button

  /// <summary>
  /// A standard WebForms button that also posts its Action in a hidden field.
  /// </summary>
  public class Button : System.Web.UI.WebControls.Button
  {
    ShopManager.ShopManager _SM;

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

    string _Action;

    [Bindable(true), Category("Data")]
    [ParsingType(ParseType.Text)]
    public string Action
    {
      get { return (_Action); }
      set { _Action = value; }
    }

    protected override void OnLoad(EventArgs e)
    {
      InShopModuleParametersTable parameters = SM.GetTagParams(this);
      base.OnLoad(e);
    }

    /// <summary>
    /// The hidden field named "Action" is written right after the button, so both are posted with
    /// the form.
    /// </summary>
    public override void RenderControl(HtmlTextWriter writer)
    {
      base.RenderControl(writer);
      // pridani akce (parametru) Action na stranku misto puvodniho
      // _Action = [Add2Cart | AddConfigurableAssemblyToCart | Search ]
      HiddenAction h = new HiddenAction();
      h.Name = "Action";
      h.Value = this.Action;
      h.RenderControl(writer);
    }
  }

  #endregion

  #region IncludeAdvSearchFields

  /// <summary>
  /// Posts the terms of the current advanced search back as hidden fields, leaving out omitted
  /// fields.
  /// </summary>
  public class IncludeAdvSearchFields : System.Web.UI.Control
  {
    string[] _omitFields = null;
    /// <summary>
    /// Fields listed here are never emitted. The entries are separated by semicolons or spaces.
    /// </summary>
    string _OmitFields = "ProductAction;IsNew;Sale;Preparing;Tip;InStore;ManufacturerID;ParamID";
    ShopManager.ShopManager _SM;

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

    public string OmitFields
    {
      get { return (_OmitFields); }
      set { _OmitFields = value; }
    }

    public override void RenderControl(HtmlTextWriter writer)
    {
      base.RenderControl(writer);
    }

    protected override void CreateChildControls()
    {
      Controls.Clear();
      // Outside an advanced search, no fields are produced.
      if (!this.SM.IsAdvancedSearch)
        return;

      Dictionary<string, string> searches = new Dictionary<string, string>();
      foreach (string sKey in this.SM.BasicSearchQueryForListing.Keys)
      {
        searches.Add(sKey, this.SM.BasicSearchQueryForListing[sKey].ToString());
      }
      foreach (string sKey in searches.Keys)
      {
        bool canInlcudeField = getCanIncludeField(sKey);
        if (canInlcudeField)
        {
          Hidden h = new Hidden();

          string sVal = searches[sKey];
          h.Name = sKey;
          h.Value = sVal;
          Controls.Add(h);
        }
      }
    }

    /// <summary>
    /// The omit list is built on the first call and cached. "searchphrase" is appended to
    /// OmitFields, which changes that property, and the list is lowercased and split on ';' or
    /// space. For example, "IsNew Sale" gives isnew, sale and searchphrase.
    /// </summary>
    private bool getCanIncludeField(string fieldName)
    {
      if (_omitFields == null)
      {
        if (OmitFields == null)
          OmitFields = string.Empty;
        OmitFields = OmitFields + ";searchphrase";
        _omitFields = (OmitFields).ToLower().Split(new char[2] { ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
      }
      string searched = fieldName.ToLower();
      // Indexed field names fold to their base name. For example, "ManufacturerID_12" is checked
      // as "manufacturerid", which the default list omits.
      if (searched.StartsWith("manufacturerid_"))
        searched = "manufacturerid";
      if (searched.StartsWith("paramid_"))
        searched = "paramid";
      int ndx = Array.IndexOf<string>(_omitFields, searched);
      return (ndx == -1);
    }
  }

  #endregion

  /// <summary>
  /// Emits a live-chat template only when LIVECHAT/Enabled is true, and records that fact in the
  /// page cache.
  /// </summary>
  public class IncludeLiveChat : IncludeTemplate
  {
    protected override void CreateChildControls()
    {
      bool enabled = (bool)SM.GetConfigValue("LIVECHAT", "Enabled", typeof(bool), false);
      if (enabled)
      {
        SM.PageCache.Add("LiveChatIncluded", true);
        // The service defaults to Zopim and is matched case-insensitively. An unknown name leaves
        // TemplatePath empty, but base.CreateChildControls still runs.
        string chatService = SM.GetConfigValue("LIVECHAT", "Service", typeof(string), "Zopim") as string;
        string template = string.Empty;
        if (chatService != null)
        {
          switch (chatService.ToUpper())
          {
            case "ZOPIM":
              template = "ZopimLiveChat.ascx";
              break;
            case "SMARTSUPP":
              template = "SmartSuppLiveChat.ascx";
              break;
          }

          this.TemplatePath = template;
          base.CreateChildControls();
        }
      }
    }
  }

  /// <summary>
  /// Writes a stylesheet reference. While precompiling it inlines the file inside a style element;
  /// on normal requests it writes a link tag pointing at a static-file URL.
  /// </summary>
  public class IncludeCSS : System.Web.UI.Control, IInShopPrecompilableTag
  {
    ShopManager.ShopManager _SM;
    IBaseShopManager _shopManager;
    InShopModuleParametersTable _parameters;

    public ShopManager.ShopManager SM
    {
      get
      {
        if (_SM == null)
        {
          _SM = ShopManager.ShopManager.GetShopManagerForControl(this, _shopManager);
        }
        return _SM;
      }
    }

    /// <summary>
    /// Gets or sets stylesheet URL (file path). If Href is empty SchemaPath is userd for current page.
    /// </summary>
    public string Href { get; set; }

    /// <summary>
    /// Gets or sets value indicating if stylehsheet Href is used in schema (meta).
    /// </summary>
    public bool ForSchema { get; set; }

    protected override void Render(HtmlTextWriter writer)
    {
      string result = string.Empty;

      // Outside Precompile no shop manager was handed in, so the control's own one is resolved.
      if (_shopManager == null)
        _shopManager = SM;

      bool precompiling = _shopManager.Precompilling;

      // Do nothing if Href is empty or currently processed page isn't descendant of ShopBasePage.
      if (string.IsNullOrEmpty(Href))
      {
        // Href is not specified, assign SchemaPath directly if current page is ShopBasePage.
        if (_shopManager.Page != null && _shopManager.Page is ShopBasePage && ((ShopBasePage)_shopManager.Page).LayInfo != null)
        {
          // With no Href, the current page's schema stylesheet is used. This applies only when the
          // page is a ShopBasePage with layout info.
          Href = ((ShopBasePage)_shopManager.Page).LayInfo.SchemaPath;
        }
      }
      if (!string.IsNullOrEmpty(Href))
      {
        if (precompiling)
        {
          // if CSS cannot be loaded as static file (eg. path CSS contains css .aspx)
          // put file content between style tags and still precompile it
          bool isTemplateFileRelative;
          DateTime modifiedOn;
          string stylePathPhysical = SM.GetPhysTemplatePath(Href, out isTemplateFileRelative, out modifiedOn);

          // Only a relative template file is inlined. Otherwise the result stays empty and nothing
          // visible is written. The original link is kept as an HTML comment above the inlined
          // style.
          if (isTemplateFileRelative)
          {
            result = StaticFunctions.GetHtml(stylePathPhysical);
            result = "<style type=\"text/css\">\n" + result + "\n</style>";
            result = "<!-- <link rel=\"stylesheet\" type=\"text/css\" href=\"" + Href + "\"> -->\n" + result;
          }
        }
        else
        {
          string href = getStaticFileUrl(Href);
          result = "<link rel=\"stylesheet\" type=\"text/css\" href=\"" + href + "\">";
        }
        writer.Write(result);
        // The schema flag is set only when a stylesheet reference was actually written.
        if (ForSchema)
        {
          SM.PageCache["SchemaCssLinkUsed"] = true;
        }
      }
    }

    /// <summary>
    /// Asks the getstaticurl tag for a static address, with force set to true. It falls back to the
    /// given URL when the result is empty or not a string.
    /// </summary>
    private string getStaticFileUrl(string url)
    {
      if (SM != null)
      {
        InShopModuleParametersTable pars = new InShopModuleParametersTable();
        pars.Add("url", url);
        pars.Add("force", true);
        string staticUrl = SM.ProcessTag("getstaticurl", pars) as string;
        if (!string.IsNullOrEmpty(staticUrl))
          return staticUrl;
      }
      return url;
    }

    /// <summary>
    /// Fetches the parameter table once, using the control's own shop manager.
    /// </summary>
    public void CheckProperties()
    {
      if (_parameters == null)
      {
        _shopManager = SM;

        _parameters = _shopManager.GetTagParams(this);
      }
    }

    /// <summary>
    /// Copies table values onto Href and ForSchema by reflection and records missing values into
    /// the table, following the same rules as the other tags.
    /// </summary>
    public void AssignParams()
    {
      object actualValue;
      System.Type propertyType;

      System.Reflection.PropertyInfo[] properties = this.GetType().GetProperties();
      foreach (System.Reflection.PropertyInfo property in properties)
      {
        try
        {
          if (property.Name != "Controls")
          {
            actualValue = property.GetValue(this, null);
            propertyType = property.PropertyType;

            if (_parameters.Contains(property.Name))
            {
              if ((property.Name != "Height" || (int)_parameters[property.Name] != 0) && (property.Name != "Width" || (int)_parameters[property.Name] != 0))
                _shopManager.SetPropertyValue(this, property.Name, _shopManager.ConvertToSystemType(_parameters[property.Name], propertyType));
            }
            else
            {
              _parameters.Add(property.Name, _shopManager.ConvertToSystemType(actualValue, propertyType));
            }
          }
        }
        catch (System.Reflection.TargetInvocationException)
        {
        }
      }
    }

    /// <summary>
    /// Unlike the image and button tags, this has no ImageIdentifier condition. It returns the
    /// rendered markup, or null if anything throws.
    /// </summary>
    public object Precompile(IBaseShopManager shopManager, InShopModuleParametersTable parameters)
    {
      string result = null;

      StringBuilder sb = new StringBuilder();
      StringWriter sw = new StringWriter(sb);
      HtmlTextWriter htmlWriter = new HtmlTextWriter(sw);

      _shopManager = shopManager;
      _parameters = parameters;

      try
      {
        AssignParams();
        this.RenderControl(htmlWriter);
        result = sb.ToString();
      }
      catch (Exception)
      {
      }

      return result;
    }
  }
}

using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules
  {
  /// <summary>
  /// Literal counterpart of Container for templates given as plain text.
  /// </summary>
  public class LiteralContainer : Literal, IIncludedTemplate
    {
    /// <summary>
    /// TemplatePath is for passing the template location to debugging only; the database stores
    /// just template names.
    /// </summary>
    private string _templatePath = null; // vraci name=Inshop:Container testovani a predani informace o path pro debuger. Jinak DB plnit jen nazvama templata

    /// <summary>
    /// Path relativly k modul (for example: ~/KPML/Template/template.ascx). !!! Use ResolveUrl for get correct path. !!!
    /// <para></para>
    /// !!! This property cannot be stored into DB. When it is assigned in modul that means that property TemplateName cannote be stored into DB too. !!!    
    /// </summary>
    public string TemplatePath
      {
      get { return _templatePath; }
      set { _templatePath = value; }
      }

    public LiteralContainer()
      : base()
      {
      }
    }
  }

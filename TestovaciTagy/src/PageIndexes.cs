using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using InShop.ModuleParameters;
using Quaretix.InShop.BusinessLayer;
using System.Web.Configuration;

namespace Quaretix.InShop.Modules
{
   /// <summary>
   /// Represents search result for all pages. The number of pages is determinated by
   /// <see cref="Interfaces.ISearchTag.ProductListPageSize">product list page size</see>
   /// property of tag with search query(e.g. <see cref="GetProductList">GetProductList</see>).  
   /// 
   /// Seznam existujících stránek pro vstupní dotaz. Počet výstupních stránek je ovlivněn
   /// proměnnou 'Velikost stránky'(ProductListPageSize). Rozsah počtu vytvořených stránek 
   /// lze ovlivnit pomocí parametrů 'PageCount' a 'Range'.  Seznam existujících stránek
   ///  je stránkován po 10 stránkách. Následující stránky jsou přístupné pomocí
   /// tagu 'GetPageIndex'. Pomocí odkazu 'Další stránky' lze z první stránky přejít na
   /// stránky následující. 
   /// 
   /// <code>
   /// <PageIndexes runat="server">
   ///   <Begin><hr>Stránky:</Begin>
   ///   <BeginItem>(</BeginItem>
   ///   <Item><a href="<Quaretix.InShop:GetPageUrl  runat="server"/>"><Quaretix.InShop:GetPageIndex runat="server" Encoded="true" /></a></Item>
   ///   <ItemSeparator>)</ItemSeparator>
   ///   <EndItem>)</EndItem>
   ///   <End><p></End>
   /// </PageIndexes>
   /// </code>
   /// </summary>
   [ToolboxData("<{0}:GetPageIndex runat=server/>")]
   public class PageIndexes : InShopBaseCollectionTagProvider
   {
      int _PageSize = 0;
      private string _CollectionAction = string.Empty;
      public PageIndexes()
      {
         // Default pager size of 11 pages.
         MaxCount = 11;
      }

      /// <summary>
      /// Maximal number of pages in pager. 
      /// </summary>
      public int MaxCount { get; set; }

      /// <summary>
      /// Number of pages after and before current page. 
      /// </summary>
      public int Range { get; set; }

      /// <summary>
      /// Implementation of IBL behaviour
      /// </summary>
      public override int PageSize
      {
         get
         {
            return _PageSize;
         }
         set
         {
            _PageSize = value;
         }
      }

      /// <summary>
      /// Virtual returning query parameter of recognized items
      /// </summary>
      public override string CollectionItem
      {
         get
         {
            // Two item tags are separated by ";".
            return "GetPageIndex;GetPageUrl";
         }
      }

      #region CollectionAction property
      /// <summary>
      /// Value of "action" attribute of query form
      /// </summary>
      public override string CollectionAction
      {
         get
         {
            return _CollectionAction;
         }
      }
      #endregion

      #region CreateChildControls
      protected override void CreateChildControls()
      {
         // The action is filled only once. A later call sees a non-empty value and skips the
         // lookup.
         if (string.IsNullOrEmpty(CollectionAction))
         {
            // Takes the pager action from the nearest enclosing collection tag. If there is none,
            // the action stays empty.
            Control products = FindControlRecursiveUp(Parent, typeof(InShopBaseCollectionTagProvider));
            if (products != null)
               _CollectionAction = ((Quaretix.InShop.Modules.InShopBaseCollectionTagProvider)(products)).PagerAction;
         }

         // Runs after the action is set, so children see the resolved value.
         base.CreateChildControls();
      }
      #endregion
   }
}

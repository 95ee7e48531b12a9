using System;
using System.ComponentModel;
using System.Web;
using System.Text;
using System.Web.UI;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.PresentationLayer;
using Quaretix.InShop.GlobalConstants;
using StringBuilder = System.Text.StringBuilder;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:SelectableTextValues runat=server></{0}:SelectableTextValues>")]

	public class SelectableTextValues : InshopBaseSubCollectionProvider
	{
		/// <summary>
		///  Implicitni velikost stranky pro stitkovy nastaveni vyberu podle hodnot vlastnosti
		/// </summary>
		public override int PageSize
		{
			get { return _PageSize; }
			set { _PageSize = value; }
		}
		/// <summary>
		/// Jméno položky kolekce
		/// </summary>
		public override string CollectionItem
		{
            // Items of this collection are rendered by the GetPropertyTextValue tag, whose
            // ParentCollectionType points back to this class.
            get { return "GetPropertyTextValue"; }
		}
		/// <summary>
		/// Operace se stejnou identitou. Pro Grid, Prev, Next... 
		/// </summary>
		/// <returns></returns>
		protected override string GetCollectionIdentity()
		{
			// The identity is taken from "GetProperty" rather than this tag's own name, so Grid,
			// Prev and Next operations act on the same collection as the GetProperty tag.
			return SM.GetCollectionIdentity("GetProperty");
		}

		/// <summary>
		/// Jméno operace, bez parametru. Ex: DoChangeLevel, Perform.......
		/// </summary>
		public override string CollectionAction
		{
			// Empty action: clicking an item triggers no server operation.
			get { return ""; }
		}

		/// <summary>
		/// Default page size of 50 applies until the template sets PageSize.
		/// </summary>
		private int _PageSize = 50;
	}

    /// <summary>
    /// Položka kolekce SelectableTextValues
    /// </summary>
    [ToolboxData("<{0}:GetPropertyTextValue runat=server />")]
    public class GetPropertyTextValue : InshopBaseCollectionItemProvider, IPropertyListProvider
    {
        public override string ParentCollectionType
        {
            // Fixed to "SelectableTextValues" so the item always binds to that collection; the
            // setter still forwards to the base.
            get { return "SelectableTextValues"; }
            set { base.ParentCollectionType = value; }
        }
    }

    /// <summary>
    /// Načte z databáze properties a access vlastnosti zboží, vybraného produktu 
    /// </summary>
    [ToolboxData("<{0}:GetProperty runat=server />")]
    public class GetProperty : InshopBaseCollectionItemProvider, IPropertyListProvider
    {
        private string _Mode = string.Empty;
        private string _OnChange = string.Empty;
        private string _Name;
		
        /// <summary>
        /// Videt uživatelem definovanou vlastnost Name
        /// </summary>
		[Bindable(true), Category("Data"), ParsingType(ParseType.Text)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Property ID
        /// </summary>
		[Bindable(true), Category("Data"), ParsingType(ParseType.Macro)]
        public string PropertyID
        {
            get { return propID; }
            set { propID = value; }
        }
		
        private string propID;

        /// <summary>
        /// Property Unique ID
        /// </summary>
		[Bindable(true), Category("Data"), ParsingType(ParseType.Macro)]
        public string PropertyUniqueID
        {
            get { return propUID; }
            set { propUID = value; }
        }
        private string propUID;

       /// <summary>
        /// Videt uživatelem definovanou vlastnost Kind
        /// </summary>
        [Bindable(true), Category("Data"), ParsingType(ParseType.Macro)]
        public string Kind { get; set; }

        /// <summary>
        /// priznak, že se jedná o jeden product nebo o davku (Mode=0 oba nezaskrtnuty, Mode=1 v davce, Mode=2 single)
        /// </summary>
        [Bindable(true), Category("Data"), ParsingType(ParseType.Macro)]
        public string Mode
        {
            get { return _Mode; }
            set { _Mode = value; }
        }

        public string SquareUp { get; set; }

        protected override void Render(HtmlTextWriter output)
        {
            base.Render(output);
        } // protected override void Render(HtmlTextWriter output)



        public string ValueOrdering { get; set; }



        protected override void CreateChildControls()
        {
            base.CreateChildControls();
        }

        /// <summary>
        /// (DEPRECATED) Javascriptový kód, který je proveden v případě, že se 
        /// hodnota vlastnosti mění.
        /// Při vyživání je k dispozici proměnná javascriptu width, c_value.
        /// </summary>
        [Bindable(true), ParsingType(ParseType.Text)]
        public string OnChange
        {
            get
            {
                 return _OnChange;
            }
            set
            {
                _OnChange = value;
            }
        }// public string OnChange

        /// <summary>
        /// Jestli formátovat jako odstavec html
        /// </summary>
        [Bindable(true), Category("Data")]
        public string DoHtmlParagraph { get; set; }
    } // public class GetProperty : InshopBaseCollectionItemProvider, IPropertyListProvider


    [ToolboxData("<{0}:ProductDetailPageable runat=server></{0}:ProductList>")]
    public class ProductDetailPageable : InShopBaseCollectionTagProvider
    {
        private bool isProcessed = false;
        private string _Ordering = string.Empty;
        private string _PreOrdering = string.Empty;
        private string _Descending ;
        private string _Config = string.Empty;

        public override int PageSize
        {
            // Always one item per page; the setter ignores any value from the template.
            get { return 1; }
            set { }
        }

        public override string CollectionItem
        {
            get { return "GetProduct"; }
        }

        public override string CollectionAction
        {
            get { return "DoViewProductDetail"; }
        }

        public override string ParentCollectionAction
        {
            get { return "DoChangeLevel"; }
        }

        protected override void DoProcessCollectionTag()
        {
            InshopCollectionItem coll = null;

            // isProcessed guards against querying twice, because CreateChildControls calls this
            // method directly and the base class may call it again.
            if (!isProcessed)
            {
                // The page index comes from the session manager, so each page shows exactly one
                // product and the index picks which one.
                this.PageIdx = SM.ProductDetailPageIndex;

                identity = SM.ProcessCollectionTag(this.GetType().Name, CollectionItem, string.Empty, SM.GetTagParams(this), out coll);

                if (coll != null)
                {
                    DataSource = coll.Collection;
                    PageCount = coll.PageCount;

                    // The first product of the page becomes the selected product only when none is
                    // selected yet, so an existing selection is never overwritten.
                    if (SM.ActualSelectedProduct == null && DataSource.Count > 0)
                        SM.ActualSelectedProduct = (SelectedProduct)DataSource.CurrentItem();
                }
                isProcessed = true;
            }
        }
        private object GetConfigValue(string Property, Type Type, object DefaultValue)
        {
            return SM.GetConfigValue(_Config, Property, Type, DefaultValue);
        }
        protected override void CreateChildControls()
        {
            // ReadConfig must run first, because it fills Ordering and Descending that
            // SM.GetTagParams reads when the collection is built.
            ReadConfig();
            DoProcessCollectionTag();
			
            // PageListing is read from the "Detail" section, not from this tag's _Config.
            bool PageListing = (bool)SM.GetConfigValue("Detail", "PageListing", typeof(bool), false);
            // The collection is dropped and only the plain body is rendered when paging is off,
            // the list is empty, or the selected product differs from the one on the current page;
            // otherwise the normal item loop runs.
            if (!(PageListing && DataSource != null && DataSource.Count > 0) || (SM.ActualSelectedProduct != null && SM.ActualSelectedProduct.IDProduct != ((SelectedProduct)DataSource.CurrentItem()).IDProduct))
            {
                SM.RemoveCollectionFromTable(identity);
                if (this.TagBody != null)
                {
                    Container cont = new Container();
                    this.TagBody.InstantiateIn(cont);
                    this.Controls.Add(cont);
                }
            }
            else
                base.CreateChildControls();
        }

        public string Ordering
        {
            get
            {
                return _Ordering;
            }
            set
            {
                _Ordering = value;
            }
        }

        public string Descending
        {
            get
            {
                return _Descending;
            }
            set
            {
                _Descending = value;
            }
        }
        private void ReadConfig()
        {
            // _Config is reset on every call and then always taken from
            // ActualProductListDisplayType, so a Config value set elsewhere has no effect here.
            _Config = string.Empty;
            //Pokud ActualProductListDisplayType je prázdný tak nahodí implicitní konfiguraci.
            if (_Config == string.Empty) _Config = SM.ActualProductListDisplayType;
            if (_Config != string.Empty)
            {
                bool IsEvaluated = false;
                bool IsEvaluated2 = false;

                // PreOrdering defaults to "none"; "inherited" falls back to the "Basic1" section.
                _PreOrdering = (string)GetConfigValue("PreOrdering", typeof(string), "none");
                if (_PreOrdering.ToLower() == "inherited")
				{
                    _PreOrdering = (string)SM.GetConfigValue("Basic1", "PreOrdering", typeof(string), "none");
				}
				
                // An Ordering given in the tag wins over the config; IsEvaluated marks that
                // Ordering came from config or inheritance.
                if (_Ordering == string.Empty)
                {
                    _Ordering = (string)GetConfigValue("Ordering", typeof(string), string.Empty);
                    IsEvaluated = true;
                }
				
                // "inherited" takes both the ordering and its direction from "Basic1", overriding
                // any Descending set in the tag.
                if (_Ordering.ToLower() == "inherited")
                {
                    _Ordering = (string)SM.GetConfigValue("Basic1", "ImplicitOrdering");
                    IsEvaluated = true;
                    _Descending = (string)SM.GetConfigValue("Basic1", "IsDescOrdering", typeof(string), "false");
                    IsEvaluated2 = true;
                }
                //_Descending == String.Empty znamena, zadny druh nebyl nastaven v konfiguraci(obojique).
                if (String.IsNullOrEmpty(_Descending))
                {
                    // The key is spelled "Desceding", so the config must use that exact spelling.
                    _Descending = (string)GetConfigValue("Desceding", typeof(string), string.Empty);
                    IsEvaluated2 = true;
                }

                // PreOrdering is only prepended when Ordering itself came from config, never to a
                // tag-supplied ordering.
                if (IsEvaluated)
                {					
                    if (_PreOrdering != string.Empty && _PreOrdering.ToLower() != "none")
                    {
                        // Example: PreOrdering "stock" and Ordering "title" give "stock;title",
                        // and Descending "false" becomes "true;false", so each ordering part gets
                        // its own direction.
                        _Ordering = _PreOrdering + ";" + _Ordering;
                        //_Descending mohlo zustit prazdne, kdyz nebylo nic definovano v odpovidajicim config. a pritom _Ordering bylo inherited.
                        _Descending = "true;" + _Descending;
                        IsEvaluated2 = true;
                    }
                }
            }
        }

        /// <summary>
        /// Pokud je seznam produktu uspesne zpracovan, zaplni oblast v ktere je aktualni produkt.
        /// </summary>
        /// <param name="DataSource"></param>
        protected override void SetCurrentItem(Quaretix.IInShopCollection DataSource)
        {
            // Exposes the current product to nested tags for the duration of one item.
            SM.CurrentProductItem = (SelectedProduct)DataSource.CurrentItem();
        }

		/// <summary>
		/// Vynuluje oblast s aktualnim produktem - uspesne provedeni tagu
		/// </summary>
		protected override void ResetCurrentItem()
		{
			// Cleared after processing so tags outside the loop do not see a stale product.
			SM.CurrentProductItem = null;
		}

    } // public class ProductDetailPageable : InShopBaseCollectionTagProvider

}

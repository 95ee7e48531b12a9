/*
 * Declares page tags for component groups: two list tags that name the same compound collection
 * item, an item tag tied to its parent collection, and a select tag that builds a choice list.
 * ComponentInGroupSelect fixes its own Name and passes its tag parameters to DoProcessTag. If that
 * returns an InshopSelectTable, the tag wraps it in an InshopSelectProvider child control. Errors
 * are recorded with SM.SetLastError instead of propagating.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Text;
using System.Web.UI;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.PresentationLayer;
using Quaretix.InShop.GlobalConstants;
using System.Web.UI.WebControls;
using StringBuilder = System.Text.StringBuilder;

namespace Quaretix.InShop.Modules
{
    #region GetGroups family
    [ToolboxData("<{0}:AllComponentGroupList runat=server></{0}:GroupsList>")]
    public class AllComponentGroupList : InshopBaseSubCollectionProvider
    {
        /// <summary>
        /// Vrací kolekci vlastností produktů. 
        /// </summary>
        public override string CollectionItem
        {
            // Two tag names joined by a semicolon; SelectedComponentGroupList returns exactly the
            // same string.
            get { return "ComponentInGroupSelect;GetComponentGroup"; }
        }

        public override string CollectionAction
        {
            // An empty string means this collection names no action operation.
            get { return ""; }
            
        }
    }




    [ToolboxData("<{0}:SelectedComponentGroupList runat=server></{0}:GroupsList>")]
    public class SelectedComponentGroupList : InshopBaseSubCollectionProvider
    {
        /// <summary>
        /// Vrací kolekci vlastností produktů. 
        /// </summary>
        public override string CollectionItem
        {
            get { return "ComponentInGroupSelect;GetComponentGroup"; }
        }

        public override string CollectionAction
        {
            get { return ""; }

        }

    }
    #endregion

    [ToolboxData("<{0}:GetComponentGroup runat=server />")]
    public class GetComponentGroup : InshopBaseCollectionItemProvider
    {
        /// <summary>
        /// Selects owner collection type for this tag . 
        /// This property should be overriden in derived tags if parent collection type is different
        /// Collection is represented as a GetXXX tag. 
        /// </summary>
        public override string ParentCollectionType
        {
            // Both accessors only defer to the base class, so this override changes nothing about
            // the parent collection type.
            get { return base.ParentCollectionType; }
            set { base.ParentCollectionType = value; }
        }
    }










    [ToolboxData("<{0}:ComponentInGroupSelect runat=server />")]
    public class ComponentInGroupSelect : InshopCollectionItemCompositeProvider
    {
        private short _ForcedMode = short.MinValue;
        private short _ForcedListStyle = short.MinValue;
        /// <summary>
        /// Nullable so that the ShowCatalogueNumber getter can return null while no value has been
        /// set.
        /// </summary>
        private bool? _ShowCatalogueNumber = null;
        private string _PriceType = null;
        private string _PriceView = null;

        [Bindable(true), Category("Appearance"), NotParseable(true)]
        public short ForcedMode
        {
            get { return _ForcedMode; }
            set { _ForcedMode = value; }
        }

        [Bindable(true), Category("Appearance"), NotParseable(true)]
        public short ForcedListStyle
        {
            get { return _ForcedListStyle; }
            set { _ForcedListStyle = value; }
        }

        public string ShowCatalogueNumber
        {
            get { return _ShowCatalogueNumber != null ? _ShowCatalogueNumber.Value.ToString() : null; }
            // Null or empty input is ignored and the previous value stays; any other text is
            // parsed to a bool by XmlFormatter.Parse.
            set { if (!String.IsNullOrEmpty(value)) _ShowCatalogueNumber = (bool)Quaretix.InShop.Misc.Xml.XmlFormatter.Parse(value, typeof(bool)); }
        } // public string ShowCatalogueNumber

        public string PriceType
        {
            get { return _PriceType; }
            set { _PriceType = value; }
        } // public string PriceType

        public string PriceView
        {
            get { return _PriceView; }
            set { _PriceView = value; }
        } // public string PriceView


        public string Ordering { get; set; }


        protected override void CreateChildControls()
        {
            InshopSelectTable table = null;
            InshopSelectProvider _ip = null;
            RadioButtonList rbl = null;
            CheckBoxList chbl = null;
            try
            {
                // Overwrites any Name given on the tag before processing; this same string later
                // becomes the provider's Name and ID.
                this.Name = "group_shop:GetComponentGroup(Property=ComponentGroup.IDComponentGroup)";
                // If this call or the cast throws, the error is stored and table stays null, so no
                // select control is added.
                table = (InshopSelectTable)DoProcessTag(this.GetType().Name, SM.GetTagParams(this));
            }
            catch (Exception e)
            {
                SM.SetLastError(e);
            }
            if (table != null)
            {
                _ip = new InshopSelectProvider();
                // Posted data and view state are turned off, so the selection comes only from
                // table.SelIndex on each request.
                _ip.PostedDataDisabled = true;
                _ip.EnableViewState = false;
                _ip.Table = table;
                _ip.SelectedIndex = table.SelIndex;
                _ip.Name = Name;
            }
            if (_ip != null)
            {
                _ip.ID = this.Name;
                this.Controls.Add(_ip);
            }
            // Runs whether or not a provider was added, so the base child controls are always
            // built.
            base.CreateChildControls();
        }
    }
}

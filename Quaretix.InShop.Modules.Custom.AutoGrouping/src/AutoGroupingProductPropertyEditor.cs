/*
 * Defines two product collections that pre-load related subcollections for each product row, plain
 * holders for draft-grouping state, and a property definition that is read from XML or settings
 * and turned into SQL expressions. MainGroupingProductCollection keeps two subquery sets, one for
 * the row's own product and one for the banded product named by its SelectedBandedProductID
 * constraint. Each Prepare method picks a set by passing "main" or "banded" to the base
 * preparation, which calls back into getSubqueries to get it. INListProductCollection limits rows
 * to a fixed ID list and keeps a single subquery set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using System.Data.SqlClient;
using System.Xml;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
    #region Preparing product collections
    /// <summary>
    /// Product collection filtered to product type 4 that can prepare subcollections both for each
    /// row's product and for the banded product that row points to.
    /// </summary>
    internal class MainGroupingProductCollection : PreparedProductCollection
    {
        /// <summary>
        /// Subqueries keyed by bind collection whose parent keys come from the row itself; returned
        /// by getSubqueries for "main".
        /// </summary>
        Dictionary<EnumProductBindCollection, SubQueryPageCollection> _mainSubqueries;
        /// <summary>
        /// Same bind collections, but parent keys are read from the SelectedBanded* constraints of
        /// the row; returned for "banded".
        /// </summary>
        Dictionary<EnumProductBindCollection, SubQueryPageCollection> _bandedSubqueries;
        /// <summary>
        /// Lookup of banded products by the ID stored in each row's SelectedBandedProductID
        /// constraint.
        /// </summary>
        SubQueryPageCollection _bandedProducts;

        public MainGroupingProductCollection(BusinessCore core, String name)
            : base(core, name)
        {
        }

        public MainGroupingProductCollection(BasicCollection parentCollection)
            : base(parentCollection)
        {
        }

        protected override void AddBasicConditions()
        {
            base.AddBasicConditions();
            // The root filter is cast to FilterBindOperator, so this override requires the base
            // conditions to leave a root of that type.
            var filterItemType = ((FilterBindOperator)this.DynamicSql.FilterRoot).AddFilterValue(this._BusinessCore.Config.GetConstraint("ProductType"));
            filterItemType.CompareOperator = EnumCompareOperator.Equal;
            // Only rows whose product type constraint equals 4 are loaded.
            filterItemType.Value = 4;
        }

        /// <summary>
        /// Loads the row at index and prepares its subcollections from the "main" set, which
        /// getSubqueries maps to _mainSubqueries.
        /// </summary>
        public void PrepareMainProduct(int index)
        {
            Product p = this[index];
            prepareProductSubcollections(index, p, "main");
        }

        public async Task PrepareMainProductAsync(int index)
        {
            Product p = await GetProductAsync(index);
            await prepareProductSubcollectionsAsync(index, p, "main");
        }

        /// <summary>
        /// Maps the type string from the Prepare methods to a subquery set; the match ignores case,
        /// so "Banded" also returns _bandedSubqueries, while null or any other text throws.
        /// </summary>
        protected override Dictionary<EnumProductBindCollection, SubQueryPageCollection> getSubqueries(string type)
        {
            if (type == null) throw new ArgumentNullException();
            switch (type.ToLower())
            {
                case "main": return _mainSubqueries;
                case "banded": return _bandedSubqueries;
                default: throw new ArgumentOutOfRangeException("Only main and banded subqueries types are supported");
            }
        }

        /// <summary>
        /// Returns the banded product selected for the row, or null when its
        /// SelectedBandedProductID is zero or negative.
        /// </summary>
        public Product GetSelectedBandedProduct(int index)
        {
            Product p = this[index];
            // The unboxing cast requires the constraint value to be a boxed int.
            int IDBanded = (int)p.GetConstraintValue("SelectedBandedProductID");
            if (IDBanded > 0)
            {
                // The row index is passed along with the ID; the as-cast yields null when the
                // found object is not a Product.
                Product ip = _bandedProducts.FindObjectByID(IDBanded, index) as Product;
                return ip;
            }
            return null;
        }

        /// <summary>
        /// Async counterpart of GetSelectedBandedProduct with the same zero-or-negative rule.
        /// </summary>
        public async Task<Product> GetSelectedBandedProductAsync(int index)
        {
            Product p = await GetProductAsync(index);
            int IDBanded = (int)p.GetConstraintValue("SelectedBandedProductID");
            if (IDBanded > 0)
            {
                Product ip = await _bandedProducts.FindObjectByIDAsync(IDBanded, index) as Product;
                return ip;
            }
            return null;
        }

        /// <summary>
        /// Prepares the banded product's subcollections from the "banded" set; when the row has no
        /// positive banded ID nothing is prepared.
        /// </summary>
        public void PrepareBandedProduct(int index)
        {
            Product p = this[index];
            int IDBanded = (int)p.GetConstraintValue("SelectedBandedProductID");
            if (IDBanded > 0)
            {
                Product ip = _bandedProducts.FindObjectByID(IDBanded, index) as Product;
                prepareProductSubcollections(index, ip, "banded");
            }
        }

        public async Task PrepareBandedProductAsync(int index)
        {
            Product p = await GetProductAsync(index);
            int IDBanded = (int)p.GetConstraintValue("SelectedBandedProductID");
            if (IDBanded > 0)
            {
                // Unlike the synchronous version this is a direct cast, so a found object that is
                // not a Product throws instead of becoming null.
                Product ip = (Product) await _bandedProducts.FindObjectByIDAsync(IDBanded, index);
                await prepareProductSubcollectionsAsync(index, ip, "banded");
            }
        }

        /// <summary>
        /// Builds both dictionaries and the banded product lookup, then fills them with the same
        /// nine bind collections, differing only in where parent keys come from.
        /// </summary>
        protected override void createSubqueries()
        {
            _mainSubqueries = new Dictionary<EnumProductBindCollection, SubQueryPageCollection>();
            _bandedSubqueries = new Dictionary<EnumProductBindCollection, SubQueryPageCollection>();

            _bandedProducts = new SubQueryPageCollection(this, typeof(ProductCollection), "IDProduct");
            _bandedProducts.SqlColumn = "intIDProduct";
            // Ties the lookup to the row constraint that also drives GetSelectedBandedProduct and
            // PrepareBandedProduct.
            _bandedProducts.ParentKeyInConstraint = "SelectedBandedProductID";

            createSubqueries(_mainSubqueries, false);
            createSubqueries(_bandedSubqueries, true);
        }

        /// <summary>
        /// Fills one dictionary with a subquery per bind collection; adding the same key twice
        /// throws, so each set must start empty.
        /// </summary>
        private void createSubqueries(Dictionary<EnumProductBindCollection, SubQueryPageCollection> subqueries, bool forBanded)
        {
            BasicCollection scf = this;
            string strIDProductKeyConstraint = String.Empty;
            string strIDProductBaseKeyConstraint = String.Empty;
            string strIDISObjectKeyConstraint = String.Empty;
            // For the main set the three constraint names stay empty; for the banded set they
            // point at the row constraints holding the banded product, product base and object
            // IDs.
            if (forBanded)
            {
                strIDProductKeyConstraint = "SelectedBandedProductID";
                strIDProductBaseKeyConstraint = "SelectedBandedProductBaseID";
                strIDISObjectKeyConstraint = "SelectedBandedISObjectID";
            }
            //{ for identification
            SubQueryPageCollection ipc = new SubQueryPageCollection(this, typeof(InlevelsCollection), "IDProduct");
            ipc.Name = "Inlevels";
            ipc.SqlColumn = "intIDProduct"; // original DB column name
            ipc.ParentKeyInConstraint = strIDProductKeyConstraint;
            subqueries.Add(EnumProductBindCollection.Inlevels, ipc);

            // Language attributes are keyed by product base, not product, so they use the product
            // base constraint.
            SubQueryPageCollection ipc2 = new SubQueryPageCollection(this, typeof(ProductBaseLangAttrsCollection), "IDProductBase");
            ipc2.InPropertyIndex = "IDProductBase";
            ipc2.SqlColumn = "intIDProductBase"; // original DB column name
            ipc2.ParentKeyInConstraint = strIDProductBaseKeyConstraint;
            subqueries.Add(EnumProductBindCollection.LangAttrs, ipc2);

            ipc = new SubQueryPageCollection(this, typeof(PriceCollection), "IDProduct");
            ipc.Name = "Prices";
            ipc.SqlColumn = "intIDProduct"; // original DB column name
            ipc.ParentKeyInConstraint = strIDProductKeyConstraint;
            subqueries.Add(EnumProductBindCollection.Prices, ipc);

            ipc = new SubQueryPageCollection(this, typeof(ProductInDiscountCollection), "IDProduct");
            ipc.Name = "ProductInDiscounts";
            ipc.SqlColumn = "intIDProduct"; // original DB column name
            ipc.ParentKeyInConstraint = strIDProductKeyConstraint;
            subqueries.Add(EnumProductBindCollection.ProductInDiscounts, ipc);

            ipc = new SubQueryPageCollection(this, typeof(ProductPropertyRefinementCollection), "IDProduct");
            ipc.Name = "ProductPropertyRefinements";
            ipc.SqlColumn = "intIDProduct"; // original DB column name
            ipc.ParentKeyInConstraint = strIDProductKeyConstraint;
            subqueries.Add(EnumProductBindCollection.ProductPropertyRefinements, ipc);

            // Product files are keyed by the object ID rather than the product ID.
            ipc = new SubQueryPageCollection(this, typeof(URLReferenceCollection), "IDISObject");
            ipc.Name = "ProductFiles";
            ipc.SqlColumn = "intIDISObject"; // original DB column name
            // InPropertyIndex is set only for the main set; the banded set relies on the
            // SelectedBandedISObjectID constraint alone.
            if (!forBanded) ipc.InPropertyIndex = "IDISObject";
            ipc.ParentKeyInConstraint = strIDISObjectKeyConstraint;
            subqueries.Add(EnumProductBindCollection.ProductFiles, ipc);

            ipc = new SubQueryPageCollection(this, typeof(CoupledProductCollection), "IDProduct");
            ipc.Name = "CoupledProducts";
            ipc.SqlColumn = "intIDProduct";
            ipc.ParentKeyInConstraint = strIDProductKeyConstraint;
            subqueries.Add(EnumProductBindCollection.CoupledProducts, ipc);

            ipc = new SubQueryPageCollection(this, typeof(ComponentGroupForProductCollection), "IDProduct");
            ipc.Name = "ComponentGroups";
            // The parent key is IDProduct, but the SQL column matched here is
            // intIDProductAssembly.
            ipc.SqlColumn = "intIDProductAssembly";
            ipc.ParentKeyInConstraint = strIDProductKeyConstraint;
            subqueries.Add(EnumProductBindCollection.ComponentGroups, ipc);

            ipc = new SubQueryPageCollection(this, typeof(ExternalCategoryForProductCollection), "IDProduct");
            ipc.Name = "ExternalCategories";
            ipc.SqlColumn = "intIDProduct";
            ipc.ParentKeyInConstraint = strIDProductKeyConstraint;
            subqueries.Add(EnumProductBindCollection.ExternalCategories, ipc);
            //} for identification
        }

        
    }

    /// <summary>
    /// Product collection restricted to an explicit list of product IDs, with one subquery set
    /// whose parent keys all come from the row itself.
    /// </summary>
    class INListProductCollection : PreparedProductCollection
    {
        /// <summary>
        /// Array of the given IDs, handed to the dynamic SQL as its IN arguments.
        /// </summary>
        int[] _idlist;
        Dictionary<EnumProductBindCollection, SubQueryPageCollection> _subqueries;

        public INListProductCollection(BusinessCore core, String name, IEnumerable<int> inlist)
            : base(core, name)
        {
            // ToArray takes a snapshot, so later changes to the source sequence have no effect; a
            // null sequence throws ArgumentNullException.
            _idlist = inlist.ToArray<int>();
            this._DynamicSql.InArgs = _idlist;
        }

        protected override void AddBasicConditions()
        {
            base.AddBasicConditions();
            // The list is assigned both in the constructor and here, after the base conditions, so
            // each path leaves InArgs set to the same array.
            this._DynamicSql.InArgs = _idlist;
        }

        protected override void createSubqueries()
        {
            _subqueries = new Dictionary<EnumProductBindCollection, SubQueryPageCollection>();
            createSubqueries(_subqueries);
        }

        /// <summary>
        /// Same nine bind collections as MainGroupingProductCollection, but with all constraint
        /// names empty and no subquery names.
        /// </summary>
        private void createSubqueries(Dictionary<EnumProductBindCollection, SubQueryPageCollection> subqueries)
        {
            BasicCollection scf = this;
            string strIDProductKeyConstraint = String.Empty;
            string strIDProductBaseKeyConstraint = String.Empty;

            string strIDISObjectKeyConstraint = String.Empty;

            //{ for identification
            SubQueryPageCollection ipc = new SubQueryPageCollection(this, typeof(InlevelsCollection), "IDProduct");
            ipc.SqlColumn = "intIDProduct"; // original DB column name
            ipc.ParentKeyInConstraint = strIDProductKeyConstraint;
            subqueries.Add(EnumProductBindCollection.Inlevels, ipc);

            SubQueryPageCollection ipc2 = new SubQueryPageCollection(this, typeof(ProductBaseLangAttrsCollection), "IDProductBase");
            ipc2.InPropertyIndex = "IDProductBase";
            ipc2.SqlColumn = "intIDProductBase"; // original DB column name
            ipc2.ParentKeyInConstraint = strIDProductBaseKeyConstraint;
            subqueries.Add(EnumProductBindCollection.LangAttrs, ipc2);

            ipc = new SubQueryPageCollection(this, typeof(PriceCollection), "IDProduct");
            ipc.SqlColumn = "intIDProduct"; // original DB column name
            ipc.ParentKeyInConstraint = strIDProductKeyConstraint;
            subqueries.Add(EnumProductBindCollection.Prices, ipc);

            ipc = new SubQueryPageCollection(this, typeof(ProductInDiscountCollection), "IDProduct");
            ipc.SqlColumn = "intIDProduct"; // original DB column name
            ipc.ParentKeyInConstraint = strIDProductKeyConstraint;
            subqueries.Add(EnumProductBindCollection.ProductInDiscounts, ipc);

            ipc = new SubQueryPageCollection(this, typeof(ProductPropertyRefinementCollection), "IDProduct");
            ipc.SqlColumn = "intIDProduct"; // original DB column name
            ipc.ParentKeyInConstraint = strIDProductKeyConstraint;
            subqueries.Add(EnumProductBindCollection.ProductPropertyRefinements, ipc);

            ipc = new SubQueryPageCollection(this, typeof(URLReferenceCollection), "IDISObject");
            ipc.SqlColumn = "intIDISObject"; // original DB column name
            ipc.ParentKeyInConstraint = strIDISObjectKeyConstraint;
            subqueries.Add(EnumProductBindCollection.ProductFiles, ipc);

            ipc = new SubQueryPageCollection(this, typeof(CoupledProductCollection), "IDProduct");
            ipc.SqlColumn = "intIDProduct";
            ipc.ParentKeyInConstraint = strIDProductKeyConstraint;
            subqueries.Add(EnumProductBindCollection.CoupledProducts, ipc);

            ipc = new SubQueryPageCollection(this, typeof(ComponentGroupForProductCollection), "IDProduct");
            ipc.SqlColumn = "intIDProductAssembly";
            ipc.ParentKeyInConstraint = strIDProductKeyConstraint;
            subqueries.Add(EnumProductBindCollection.ComponentGroups, ipc);

            ipc = new SubQueryPageCollection(this, typeof(ExternalCategoryForProductCollection), "IDProduct");
            ipc.SqlColumn = "intIDProduct";
            ipc.ParentKeyInConstraint = strIDProductKeyConstraint;
            subqueries.Add(EnumProductBindCollection.ExternalCategories, ipc);
            //} for identification
        }

        /// <summary>
        /// The type string is ignored; every caller gets the single set.
        /// </summary>
        protected override Dictionary<EnumProductBindCollection, SubQueryPageCollection> getSubqueries(string type)
        {
            return _subqueries;
        }
        /// <summary>
        /// Prepares subcollections for the row at index; the empty type string is accepted because
        /// getSubqueries ignores it.
        /// </summary>
        public void PrepareProduct(int index)
        {
            Product p = this[index];

            prepareProductSubcollections(index, p, "");
        }
    }

    #endregion Preparing product collections

    #region Data preparation for drafts operations
    /// <summary>
    /// Pair of IDs for one banded member of a grouping, holding its draft and original product.
    /// </summary>
    class PreparedDraftBandedItem
    {
        public int? IDDraftProduct;
        public int? IDOriginalProduct;
        public bool DraftIsNew;

        /// <summary>
        /// With IsDraft true, (15, 9) gives draft 15 and original 9; with IsDraft false, original
        /// is 15, draft stays null and 9 is ignored. DraftIsNew is never set here and stays false.
        /// </summary>
        public PreparedDraftBandedItem(int IDProduct, int IDRefObject, bool IsDraft)
        {
            if (IsDraft)
            {
                this.IDDraftProduct = IDProduct;
                this.IDOriginalProduct = IDRefObject;
            }
            else
                this.IDOriginalProduct = IDProduct;
        }
    }

    /// <summary>
    /// State of one grouping: its main product as original and draft, the banded member IDs and the
    /// grouping value.
    /// </summary>
    class PreparedDraftGrouping
    {
        public int IDGrouping;
        public int IDOriginalMainProduct;
        public int IDDraftMainProduct;
        public string GroupingValue;
        /// <summary>
        /// OriginalBandedIDs and DraftBandedIDs start null; they must be assigned before the
        /// HasUserModified* methods that iterate them are called.
        /// </summary>
        public List<int> OriginalBandedIDs;
        public List<int> DraftBandedIDs;
        public List<PreparedDraftBandedItem> BandedItems = new List<PreparedDraftBandedItem>();

        public List<Product> CreatedBandedDraftProducts;

        /// <summary>
        /// Passes 0 as the excluded ID, so only a product whose IDProduct is 0 would be skipped.
        /// </summary>
        internal bool HasUserModifiedMembers(BusinessCore core)
        {
            return HasUserModifiedMembers(core, 0);
        }

        /// <summary>
        /// Returns true as soon as any draft member other than exceptIDProduct carries user
        /// modifications or has no positive IDRefObject; each draft is loaded first and its
        /// IDProduct is compared.
        /// </summary>
        internal bool HasUserModifiedMembers(BusinessCore core, int exceptIDProduct)
        {
            // if any draft was modified or is inserted 
            foreach (int draftBandedID in this.DraftBandedIDs)
            {
                Product draftBanded = core.GetProduct(draftBandedID, false);
                if (draftBanded.IDProduct == exceptIDProduct) continue; //  if object has been fished by draft operation pass
                if (draftBanded.ISObject.HasUserModifications || draftBanded.ISObject.IDRefObject <= 0) return true;
            }
            return false;
        }

        /// <summary>
        /// Same test as for members, applied to the main draft; with no positive draft ID the
        /// answer is false without loading anything.
        /// </summary>
        internal bool HasUserModifiedMain(BusinessCore core)
        {
            if (this.IDDraftMainProduct > 0)
            {
                Product draftMain = core.GetProduct(this.IDDraftMainProduct, false);
                return (draftMain.ISObject.HasUserModifications || draftMain.ISObject.IDRefObject <= 0);
            }
            else
                return false;
        }
        /// <summary>
        /// Walks the original members and checks each one's draft, counting only user
        /// modifications; unlike HasUserModifiedMembers, a zero IDRefObject does not count. The
        /// excluded ID is tested before loading, so that product is never fetched.
        /// </summary>
        internal bool HasUserModifiedMembersDrafts(int exceptIDProduct, BusinessCore core)
        {
            // if any draft was modified
            foreach (int bandedID in this.OriginalBandedIDs)
            {
                if (bandedID == exceptIDProduct) continue; //  if object has been fished by draft operation pass
                Product prod = core.GetProduct(bandedID, false);
                // Originals without a draft are passed over.
                if (prod.HasDraftObject())
                {
                    Product draftBanded = prod.GetDraftProduct(false);
                    if (draftBanded.ISObject.HasUserModifications) return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Groups the grouping states gathered for a draft product: the grouping its draft was in
    /// before, the one it is in now, and the one its original is in.
    /// </summary>
    class PreparedDraftGroupings
    {
        public int IDDraftProduct;
        public Product GivenDraftProduct;
        public PreparedDraftGrouping PrevExistingDraftGrouping;
        public PreparedDraftGrouping CurrentDraftGrouping;
        public PreparedDraftGrouping OriginalGrouping;
    }
    #endregion Data preparation for drafts

    #region Property definition structure
    /// <summary>
    /// Describes how a grouping property name is found: either a fixed PropertyIdent matched by
    /// IdentType, or a value read from the main or banded product through PropertyByProductSetting.
    /// </summary>
    public class PropertyDefinition
    {
        public string PropertyIdent;
        public bool CreateMissingEnabled { get; set; }
        public PropertyIdentTypeEnum IdentType;
        public bool PropertyByProduct;
        public GroupingProductTypeEnum ProductWithProperty;
        public FieldValueSetting PropertyByProductSetting;

        /// <summary>
        /// Defaults: no ident, matched by unique ID, taken from the banded item when by product,
        /// creating missing properties allowed.
        /// </summary>
        public PropertyDefinition()
        {
            PropertyIdent = String.Empty;
            ProductWithProperty = GroupingProductTypeEnum.Item;
            PropertyByProduct = false;
            IdentType = PropertyIdentTypeEnum.UniqueID;
            CreateMissingEnabled = true;
        }

        /// <summary>
        /// Reads the definition from an XML node and returns false only when PropertyByProduct is
        /// set but no setting node exists; the other fields are already overwritten by then.
        /// </summary>
        public bool LoadFromXml(XmlNode node)
        {
            PropertyIdent = Functions.getNodeValue(node, "Property|PropertyIdent|Ident");
            IdentType = Functions.asEnum<PropertyIdentTypeEnum>(Functions.getNodeValue(node, "IdentType|@IdentType"), PropertyIdentTypeEnum.UniqueID);
            // With no PropertyIdent the default turns PropertyByProduct on, so an empty ident
            // means the name comes from a product.
            PropertyByProduct = Functions.asBoolXmlNode(node, "PropertyByProduct", String.IsNullOrEmpty(PropertyIdent));
            CreateMissingEnabled = Functions.asBoolXmlNode(node, "CreateMissingEnabled", CreateMissingEnabled);

            if (PropertyByProduct)
            {
                ProductWithProperty = Functions.asEnum<GroupingProductTypeEnum>(Functions.getNodeValue(node, "ProductWithProperty|Product/@type"), ProductWithProperty);

                // An XPath union: SelectSingleNode returns the first of the PropertyByProduct,
                // PropertyByProductSetting or Product children in document order.
                XmlNode SettingNode = node.SelectSingleNode("PropertyByProduct|PropertyByProductSetting|Product");
                if (SettingNode != null)
                {
                    FieldValueSetting fd = new FieldValueSetting();
                    fd.LoadFromXml(SettingNode);
                    PropertyByProductSetting = fd;
                }
                else
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the SQL expression for a property's identifying column from the given table
        /// aliases; other IdentType values give an empty string.
        /// </summary>
        internal string getSqlPropertyNameField(PropertyTables propertyTables)
        {
            string tableAlias;
            string fieldName;
            switch (IdentType)
            {
                case PropertyIdentTypeEnum.Name:
                case PropertyIdentTypeEnum.Description:
                    fieldName = "str" + IdentType.ToString();
                    string LA_IDLanguage = propertyTables.LangAttrs;
                    // Falls back to the default language: with aliases la and dla, Name gives
                    // IsNull(la.strName, dla.strName).
                    return "IsNull(" + LA_IDLanguage + "." + fieldName + ", " + propertyTables.DefLangAttrs + "." + fieldName + ")";
                case PropertyIdentTypeEnum.TextID:
                    tableAlias = propertyTables.ISObject;
                    fieldName = "str" + IdentType.ToString();
                    return tableAlias + "." + fieldName;
                case PropertyIdentTypeEnum.UniqueID:
                    tableAlias = propertyTables.ISObject;
                    fieldName = "strExternalID";
                    return tableAlias + "." + fieldName;
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Returns a SQL expression for the property name: a product field when PropertyByProduct
        /// is set (which then requires PropertyByProductSetting), or a quoted literal of
        /// PropertyIdent otherwise.
        /// </summary>
        internal string getSqlProductPropertyNameField(ProductTables mainProductTables, ProductTables bandedProductTables, bool useDefLanguage)
        {
            if (PropertyByProduct)
            {
                Type retType;
                switch (ProductWithProperty)
                {
                    case GroupingProductTypeEnum.Main:
                        return PropertyByProductSetting.getSqlValueField(mainProductTables, useDefLanguage, out retType);
                    case GroupingProductTypeEnum.Item:
                        // Item reads from the banded product's tables; other ProductWithProperty
                        // values fall through to the empty string at the end.
                        return PropertyByProductSetting.getSqlValueField(bandedProductTables, useDefLanguage, out retType);
                    default: break;
                }
            }
            else
                return "'" + PropertyIdent.Replace("'", "''") + "'";

            return String.Empty;
        }


        /// <summary>
        /// Reads the definition from settings whose keys are prefixed by ident, for example
        /// Size.PropertyIdent when ident is Size; the keys match those written by Save.
        /// </summary>
        internal void Load(GlobalSettSubSection subSection, string ident)
        {
            PropertyIdent = subSection.GetSettValue(ident + ".PropertyIdent", String.Empty) as string;
            string ptis = subSection.GetSettValue(ident + ".IdentType", String.Empty) as string;
            IdentType = Functions.asEnum<PropertyIdentTypeEnum>(ptis, PropertyIdentTypeEnum.UniqueID);
            PropertyByProduct = Functions.asBool(subSection.GetSettValue(ident + ".PropByProduct"), String.IsNullOrEmpty(PropertyIdent));
            CreateMissingEnabled = Functions.asBool(subSection.GetSettValue(ident + ".CreateMissing"), CreateMissingEnabled);

            // When PropertyByProduct is false, ProductWithProperty and PropertyByProductSetting
            // keep their earlier values.
            if (PropertyByProduct)
            {
                ProductWithProperty = Functions.asEnum<GroupingProductTypeEnum>(subSection.GetSettValue(ident + ".ProductWithProp", String.Empty) as string, ProductWithProperty);
                // The local shadows the field; it becomes the field's value only once its
                // ValueField is shown to be non-empty, otherwise the field is set to null.
                FieldValueSetting PropertyByProductSetting = new FieldValueSetting();
                PropertyByProductSetting.Load(subSection, ident + ".PropByProductSet");

                if (!String.IsNullOrEmpty(PropertyByProductSetting.ValueField))
                {
                    this.PropertyByProductSetting = PropertyByProductSetting;
                }
                else
                    this.PropertyByProductSetting = null;
            }
        }

        /// <summary>
        /// Writes every scalar field under the ident prefix; the product setting is written only
        /// when present.
        /// </summary>
        internal void Save(GlobalSettSubSection subSection, string ident)
        {
            subSection.SettGlobalValue(ident + ".PropertyIdent", PropertyIdent, true);
            subSection.SettGlobalValue(ident + ".IdentType", IdentType.ToString(), true);
            subSection.SettGlobalValue(ident + ".PropByProduct", PropertyByProduct, true);
            subSection.SettGlobalValue(ident + ".ProductWithProp", ProductWithProperty.ToString(), true);
            subSection.SettGlobalValue(ident + ".CreateMissing", CreateMissingEnabled, true);
            if (PropertyByProductSetting != null)
                PropertyByProductSetting.Save(subSection, ident + ".PropByProductSet");
        }

        /// <summary>
        /// Copies all fields; the product setting is copied into a new instance so the two
        /// definitions never share one.
        /// </summary>
        public void CopyTo(PropertyDefinition target)
        {
            target.PropertyIdent = this.PropertyIdent;
            target.IdentType = this.IdentType;
            target.PropertyByProduct = this.PropertyByProduct;
            target.ProductWithProperty = this.ProductWithProperty;
            target.CreateMissingEnabled = this.CreateMissingEnabled;
            if (this.PropertyByProductSetting != null)
            {
                target.PropertyByProductSetting = new FieldValueSetting();
                this.PropertyByProductSetting.CopyTo(target.PropertyByProductSetting);
            }
            else
                target.PropertyByProductSetting = null;
        }

        /// <summary>
        /// Overloads rather than overrides Equals, comparing every field including the product
        /// setting; target must not be null.
        /// </summary>
        public bool Equals(PropertyDefinition target)
        {
            bool res = target.PropertyIdent == this.PropertyIdent;
            res = res && (target.IdentType == this.IdentType);
            res = res && (target.PropertyByProduct == this.PropertyByProduct);
            res = res && (target.ProductWithProperty == this.ProductWithProperty);
            res = res && (target.CreateMissingEnabled == this.CreateMissingEnabled);
            res = res && FieldValueSetting.Equals(this.PropertyByProductSetting, target.PropertyByProductSetting);
            return res;
        }
    }
    #endregion
}

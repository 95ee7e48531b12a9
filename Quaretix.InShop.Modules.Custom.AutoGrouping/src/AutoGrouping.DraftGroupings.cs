/*
 * Builds and tears down the draft groupings of products in the ProductGrouping and
 * ProductGroupingMember tables. A product is found in a grouping either through a member row or as
 * the grouping's intIDMainProduct, and every lookup tries both in that order. DraftDeleting
 * detaches or deletes the draft grouping of a draft being removed, then cancels the drafts around
 * its original's grouping unless users have modified them, and reports whether such modifications
 * blocked it. PrepareDraftGroupings stores the options in _options and collects three views: the
 * original's grouping, the draft's earlier grouping and a new grouping chosen by the active rules.
 * prepareNewDraftGrouping, getGroupingValueForRule and getCoupledProductsListForGivenBanded read
 * _options, so PrepareDraftGroupings must have run before them.
 */
using System; 
using System.Collections.Generic; 
using System.Data; 
using System.Data.SqlClient; 
using Quaretix.InShop.Components; 
using Quaretix.InShop.BusinessLayer; 
using Quaretix.InShop.IShopManagerLibrary; 
using Quaretix.InShop.EventsModule; 
using Quaretix.InShop.InShopModuleInterface; 
using Quaretix.InShop.Logging; 
using Quaretix.InShop.Templates;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping 
{ 
    internal partial class AutoGrouping 
   {           

        #region DraftDeleting

        /// <summary>
        /// Smaže draft grouping pro daný draft produkt, pokud ve skupině nejsou userModified drafty
        /// </summary>
        /// <param name="IDDraftProduct">ID draftu, které ruší, a jehož skupina se maže</param>
        /// <param name="force">true - maže se i v případě, že uživatel modifikoval jiné produkty v našich skupinách. false = nemaže se.</param>
        /// <returns>true = nějaký uživatelský draft se může spojit s jiným produktem; false = neexistuje nic takového; pokud je to true, volající by měl zavolat DraftDeleting s parametrem force, aby se to vyřešilo</returns>
        internal bool DraftDeleting(int IDDraftProduct, bool force)
        {
            bool debugAlreadyExecuted = false; //pokud ano, nespoušti to znova nic....

            // Returns null when the draft is neither a member of a grouping nor the main product
            // of one, and then only the original-product phase below runs.
            PreparedDraftGrouping preparedDraftGrouping = GetExistingDraftGrouping(IDDraftProduct);

            // This is the return value. It turns true when the draft grouping has modified members
            // and force is false, and also whenever the original's grouping has modified drafts,
            // whatever force is.
            bool userModification = false;

            
            bool debugIsNull = preparedDraftGrouping == null;
            string debugGrouping = "NULL";
            if (preparedDraftGrouping != null)
                debugGrouping = preparedDraftGrouping.IDGrouping.ToString();

             // debugGrouping stays "NULL" when no draft grouping was found, so the log line always
             // shows a value.
             LogMessage("Draft deleting for IDDraftProduct={0}, force={1}, grouping: {2}", IDDraftProduct, force, debugGrouping);
            

            if (preparedDraftGrouping != null && preparedDraftGrouping.IDGrouping > 0)
            {
                //test, jestli v preparedDraftGrouping jsou userModified drafty
                bool userModifiedProduct = preparedDraftGrouping.HasUserModifiedMembers(_core, IDDraftProduct);
                // Members are checked first, with the deleted draft's ID passed along. The main
                // draft is checked only if no member is modified and the deleted draft is not
                // itself the main, so a main product deleting itself never counts its own changes.
                if (!userModifiedProduct && !(preparedDraftGrouping.IDDraftMainProduct == IDDraftProduct))
                    userModifiedProduct = preparedDraftGrouping.HasUserModifiedMain(_core);

             
                // Example: force=false with a modified member gives handle=false, and the else at
                // the end sets userModification so the caller can retry with force. force=true
                // with a modified member skips the wholesale removal and only detaches this one
                // draft.
                bool handle = force || !userModifiedProduct; //buď je forcován, nebo to uživatel nemodifikoval
                if (handle)
                {
                    string query = string.Empty;
                    List<SqlParameter> param = new List<SqlParameter>();
                                        
                    
                    bool debugAlreadyExec = false;
                   

                    // With no modified members the whole grouping can go. The other members'
                    // drafts are cancelled first, then the grouping is removed. The deleted draft
                    // is excluded from the select because it is already being removed by the
                    // caller.
                    if (!userModifiedProduct) //pokud to user neni, nejedna se o modifikovany produkt, a mohu zrusit vsechny drafty teto skupiny
                    {
                        
                                LogMessage("DraftDeleting: Draft product {0} is member of grouping {1} which does not have any modified members, removing it all", IDDraftProduct, preparedDraftGrouping.IDGrouping);

                                param.Clear();
                                param.Add(new SqlParameter("@intIDProductGrouping", preparedDraftGrouping.IDGrouping));
                                param.Add(new SqlParameter("@intIDProduct", IDDraftProduct));
                                query = "Select intIDProduct from ProductGroupingMember where intIDProductGrouping=@intIDProductGrouping and " +
                                    " intIDProduct != @intIDProduct";
                                // The select reads ProductGroupingMember rows, so it has to run
                                // while the grouping still has its members, before
                                // RemoveProductGrouping below.
                                this.cancelDraftProductsInSelect(query,"DraftDeleting-removing unnecessary draft grouping", param.ToArray());

                                RemoveProductGrouping(preparedDraftGrouping.IDGrouping, "DraftDeleting-removing unnecessary draft grouping");


                                // Marks the grouping as already removed, so the single-member
                                // delete below does not run against it.
                                debugAlreadyExec = true;                                                                
                    }

                    #region debugmsg
                    else
                        LogMessage("DraftDeleting: Draft product {0} is member of grouping {1} which have some modified members", IDDraftProduct, preparedDraftGrouping.IDGrouping);
                    #endregion

                    // Reached when force is true and the grouping has modified members. Only this
                    // draft is taken out, and the other members keep their drafts.
                    if (!debugAlreadyExec)
                    {
                    if (!debugAlreadyExecuted)
                    {
                        //odstraním tento produkt (draft) ze skupiny
                        param.Clear();
                        // Removes the draft's membership in every grouping flagged bitIsDraft=1,
                        // not only in preparedDraftGrouping. Member rows of non-draft groupings
                        // for the same product are left untouched.
                        query = "Delete ProductGroupingMember from ProductGroupingMember INNER JOIN ProductGrouping ON ProductGrouping.intIDProductGrouping = ProductGroupingMember.intIDProductGrouping where ProductGroupingMember.intIDProduct = @intIDProduct and ProductGrouping.bitIsDraft=1";
                        param.Add(new SqlParameter("@intIDProduct", IDDraftProduct));
                        execQuery(query, param, "deleting draft - removing from Members table");
                        
                        //pokud je skupina po tomto kroku prázdná, smažu ji
                        query = "Delete ProductGrouping from ProductGrouping " +
                                " LEFT JOIN ProductGroupingMember ON ProductGrouping.intIDProductGrouping = ProductGroupingMember.intIDProductGrouping " +
                                " WHERE ProductGroupingMember.intIDRow is null and ProductGrouping.intIDProductGrouping = @intIDProductGrouping " +
                                " and ProductGrouping.bitIsDraft=1 ";
                                
                                                         
         

                        // The LEFT JOIN with intIDRow null deletes the grouping only if no member
                        // rows remain. Example: members A and B, deleting A leaves B, so the row
                        // stays. If A was the only member, the row is deleted. A main product is
                        // referenced by intIDMainProduct, not by a member row, so it does not keep
                        // a grouping alive.
                        param.Clear();
                        param.Add(new SqlParameter("@intIDProductGrouping", preparedDraftGrouping.IDGrouping));
                        execQuery(query, param, string.Format("deleting ProductGrouping when it is empty. IDProductGrouping: {0}", preparedDraftGrouping.IDGrouping));
                    }
                    else
                    {
                        //smazu  vsech N draftu teto skupiny

                        //vymazu nejdřív Members
                        param.Clear();
                        query = "Delete ProductGroupingMember from ProductGroupingMember INNER JOIN ProductGrouping ON ProductGroupingMember.intIDProductGrouping = ProductGrouping.intIDProductGrouping where ProductGrouping.intIDProductGrouping = @intIDProductGrouping and ProductGrouping.bitIsDraft=1 ";
                        param.Add(new SqlParameter("@intIDProductGrouping", preparedDraftGrouping.IDGrouping));
                        execQuery(query, param, string.Format("deleting main draft - removing all rows from Members table for IDProductGrouping: {0}", preparedDraftGrouping.IDGrouping));
                        
                        //následně vymažu ProductGrouping tabulku
                        query = "Delete ProductGrouping from ProductGrouping where intIDProductGrouping = @intIDProductGrouping and ProductGrouping.bitIsDraft=1 ";
                        param.Add(new SqlParameter("@intIDProductGrouping", preparedDraftGrouping.IDGrouping));
                        execQuery(query, param, string.Format("deleting main draft - removing row from ProductGrouping with IDProductGrouping: {0}", preparedDraftGrouping.IDGrouping));
                    }
                    }
                }
                else
                    userModification = true;
            }

            // Runs whatever the first phase did. A draft that has an original also affects the
            // grouping its original belongs to.
            Product draftProduct = _core.GetProduct(IDDraftProduct, false);
            if (draftProduct.HasOriginalObject())
            {
                // For a draft, IDRefObject is read as the ID of its original product.
                int idOriginalProduct = draftProduct.ISObject.IDRefObject;

                // Unlike PrepareDraftGroupings, this lookup creates no missing drafts.
                PreparedDraftGrouping preparedOriginalGrouping = this.GetExistingGrouping(idOriginalProduct);

                if (preparedOriginalGrouping != null)
                {
                    // Members' drafts are checked first. If none is modified, the draft of the
                    // original main product is checked through its ISObject's HasUserModifications
                    // flag.
                    bool userModifiedOther = preparedOriginalGrouping.HasUserModifiedMembersDrafts(idOriginalProduct, _core);
                    if (!userModifiedOther  && preparedOriginalGrouping.IDOriginalMainProduct > 0)
                    {
                        Product origMainProduct = _core.GetProduct(preparedOriginalGrouping.IDOriginalMainProduct, false);
                        if (origMainProduct.HasDraftObject())
                        {
                            Product origMainProductDraftProduct = origMainProduct.GetDraftProduct(false); 
                            userModifiedOther = origMainProductDraftProduct.ISObject.HasUserModifications;
                        }
                    }

                    // When set, this forces the result to true regardless of force, and nothing in
                    // the original grouping is cancelled.
                    if (userModifiedOther)
                        userModification = true;
                    else
                        LogMessage("Original of draft is in grouping which has not any modified drafts");


                    if (!userModifiedOther)
                    {
                        /// originál, ale nikdo v této skupině draft neměl
                        /// zrušit hlavní produkt skupiny (pokud je jiný než deletnutý produkt) + všechny 
                        int idDraftProduct = 0;
                        int idDraftMainProduct = 0;

                        // Cancels the drafts of every other original member. While doing so it
                        // remembers the main product of the draft grouping reached through the
                        // first member whose draft gives a positive main ID. The lookup runs
                        // before CancelDraftObject, so the membership rows are still there to
                        // query.
                        foreach (int id in preparedOriginalGrouping.OriginalBandedIDs)
                        {
                            if (id == idOriginalProduct)
                                continue; //neni totozny s deletnutym (cely tento cyklus je toto jen nutne pro vymazani pripadneho draftu - smazany draft proba zadat o original a protoze jiz neexistuje tvori novy draft)

                            Product product2 = _core.GetProduct(id, false);
                            if (product2.HasDraftObject())
                            {
                                if (idDraftMainProduct <= 0)
                                {
                                    // On an original product, IDRefObject is taken as the ID of
                                    // its draft, the reverse of the draft-to-original use above.
                                    idDraftProduct = product2.ISObject.IDRefObject;
                                    idDraftMainProduct = this.getExistingMainProductForItem(idDraftProduct);
                                }
                            }

                            DebugMessage(string.Format("Deleting draft of band of original grouping. Band.IDProduct: {0}", product2.IDProduct));
                            // Called for every other member, whether or not HasDraftObject was
                            // true for it.
                            product2.CancelDraftObject();
                        }

                        bool origMainDeleted = false;
                        // Only a positive ID is a real product. Values of zero or below skip the
                        // main-product cancellation.
                        if (preparedOriginalGrouping.IDOriginalMainProduct > 0) //opravdu existující produkt - neměl by být -1!
                        {
                            Product origMainProduct = _core.GetProduct(preparedOriginalGrouping.IDOriginalMainProduct, false);
                            if (origMainProduct.HasDraftObject())
                            {
                                DebugMessage("Deleting draft of main product of original grouping");
                                origMainProduct.CancelDraftObject(); //mohlo se stat, ze provozovatel vsechny draft vrati zpet. Hlavni produkt v tomto pripade musim zrusit
                                origMainDeleted = true;
                            }
                        }

                        // If the original main had no draft to cancel, the main draft product
                        // found through a member's draft grouping is instead flagged as deleted
                        // and saved. It is not cancelled.
                        if (!origMainDeleted)
                        {
                            if (idDraftMainProduct > 0)
                            {
                                //pokud to je skupina, ktera je ulozena draftem v tabulce produktu, tak musim deletnout tento produkt....
                                Product draftMainProduct = _core.GetProduct(idDraftMainProduct, false);
    
                                DebugMessage(string.Format("Deleting main draft product of draft grouping. IDDraftMainProduct: {0}", idDraftMainProduct));
                                draftMainProduct.SignedAsDeleted(true);
                                draftMainProduct.Save();
                            }
                        }
                        //smažu pak draft skupinu
                        RemoveDraftGrouping(preparedOriginalGrouping.IDGrouping);
                    }
                }
            }
            // True means something was left in place because of user modifications. Per the
            // summary, the caller may then repeat the call with force=true.
            return userModification;
        }

        /// <summary>
        /// Deletes a draft grouping's members and then the grouping itself, both only when the
        /// grouping is flagged bitIsDraft=1. The member delete joins ProductGrouping to test that
        /// flag. If the grouping row were deleted first, the member delete would match nothing and
        /// orphaned member rows would remain.
        /// </summary>
        private void RemoveDraftGrouping(int IDGrouping)
        {
            List<SqlParameter> param = new List<SqlParameter>();

            param.Add(new SqlParameter("@intIDProductGrouping", IDGrouping));
            string query = "Delete ProductGroupingMember from ProductGroupingMember INNER JOIN ProductGrouping ON ProductGroupingMember.intIDProductGrouping = ProductGrouping.intIDProductGrouping where ProductGrouping.intIDProductGrouping = @intIDProductGrouping and ProductGrouping.bitIsDraft=1 ";
            execQuery(query, param, string.Format("deleting main draft - removing all rows from Members table for IDProductGrouping: {0}", IDGrouping));
                        
            //následně vymažu ProductGrouping tabulku
            query = "Delete ProductGrouping from ProductGrouping where intIDProductGrouping = @intIDProductGrouping and ProductGrouping.bitIsDraft=1 ";
            // Reuses the same parameter list, because both statements take only
            // @intIDProductGrouping.
            execQuery(query, param, string.Format("deleting main draft - removing row from ProductGrouping with IDProductGrouping: {0}", IDGrouping));
        }



        #endregion

        #region Preparing

        /// <summary>
        /// Builds up to three groupings for a draft: OriginalGrouping for its original product,
        /// PrevExistingDraftGrouping for the draft itself, and CurrentDraftGrouping from the active
        /// rules. Any of them may stay null. The options are stored in _options here and read later
        /// by the rule helpers.
        /// </summary>
        internal PreparedDraftGroupings PrepareDraftGroupings(AllGroupingOptions options, int IDDraftProduct)
        {
            PreparedDraftGroupings result = new PreparedDraftGroupings();

            // _lastPhase records which phase is running. It is not read in this method.
            _lastPhase = "PrepareDraftGroupings";
            _options = options;
           

            ////////////////////////////////////////////////////////////////////////////////////////////////
            //nejprve se podivám na daný produkt, jestli už není existujícím user draftem součástí nějaké skupiny
            bool isMain = false;

            Product draftProduct = _core.GetProduct(IDDraftProduct, false);

            
            // Only drafts that point to an original product look for an original grouping. For
            // other products OriginalGrouping stays unset.
            if (draftProduct.HasOriginalObject())
            {
                int idOrig = draftProduct.ISObject.IDRefObject;

                // Falls back to the main-product lookup when the original is not a member.
                // Example: the original is intIDMainProduct of grouping 12 but has no member row,
                // so the first lookup gives no positive ID, the second gives 12, and isMain is
                // true.
                int originalIDProductGrouping = this.getExistingIDProductGroupingForItem(idOrig);
                isMain = false;
                if (!(originalIDProductGrouping > 0))
                { //černá hvězdička
                    //pak by měl existovat hlavní produkt této skupiny, který by měl mít ID draftu rovno IDOriginálního produktu daného draftu
                    //protože o tomto hlavním produktu nic nevím, tak projdu skupiny zda je v nějaké skupině produkt s tímto ID jako IDMainproduct
                    originalIDProductGrouping = this.getExistingIDProductGroupingForMain(idOrig);
                    isMain = true;
                }


                if (originalIDProductGrouping > 0)
                {
                    //existující originál všude kde je

                    PreparedDraftGrouping originalPreparedGrouping = prepareOriginalGrouping(idOrig, originalIDProductGrouping, isMain, true);


                    result.OriginalGrouping = originalPreparedGrouping;

                }

            }

            // Follows the same steps as GetExistingDraftGrouping but writes into
            // result.PrevExistingDraftGrouping. A change to one should be mirrored in the other.
            int prevDraftIDProductGrouping = this.getExistingIDProductGroupingForItem(IDDraftProduct);
            isMain = false;
            if (!(prevDraftIDProductGrouping > 0))
            { //černá hvězdička
                //pak by měl existovat hlavní produkt této skupiny, který by měl mít ID draftu rovno IDOriginálního produktu daného draftu
                //protože o tomto hlavním produktu nic nevím, tak projdu skupiny zda je v nějaké skupině produkt s tímto ID jako IDMainproduct
                prevDraftIDProductGrouping = this.getExistingIDProductGroupingForMain(IDDraftProduct);
                isMain = true;
            }

            if (prevDraftIDProductGrouping > 0)
            {

                result.PrevExistingDraftGrouping = new PreparedDraftGrouping();
                result.PrevExistingDraftGrouping.IDGrouping = prevDraftIDProductGrouping;

                int idDraftMainProduct;
                // When the draft is itself the main product of the grouping, it is its own main.
                // Otherwise the main is read from its member row's grouping.
                if (!isMain)
                    idDraftMainProduct = this.getExistingMainProductForItem(IDDraftProduct);
                else
                    idDraftMainProduct = IDDraftProduct;

                result.PrevExistingDraftGrouping.IDDraftMainProduct = idDraftMainProduct;
                if (idDraftMainProduct > 0)
                {
                    Product mainOf = _core.GetProduct(idDraftMainProduct, false);
                    // The original of the main draft is taken from its ISObject.IDRefObject. It is
                    // left unset when no positive main ID was found.
                    result.PrevExistingDraftGrouping.IDOriginalMainProduct = mainOf.ISObject.IDRefObject;
                }
                // DraftBandedIDs holds every member row of the grouping.
                result.PrevExistingDraftGrouping.DraftBandedIDs = getExistingIDProductGroupingMembers(prevDraftIDProductGrouping);

                result.PrevExistingDraftGrouping.OriginalBandedIDs = new List<int>();
                foreach (int idBanded in result.PrevExistingDraftGrouping.DraftBandedIDs)
                {
                    Product bandProduct = _core.GetProduct(idBanded, false);

                    // OriginalBandedIDs keeps only members that are drafts with an original, and
                    // stores the originals' IDs. Any other member contributes nothing, so the two
                    // lists can differ in length.
                    if (bandProduct.ISObject.IsDraft && bandProduct.HasOriginalObject()) //pokud ne, je to hlavni produkt skupiny, kterej tam je taky
                        result.PrevExistingDraftGrouping.OriginalBandedIDs.Add(bandProduct.ISObject.IDRefObject);
                }
            }

            // Always computed, even when earlier groupings were found. It is null when no active
            // rule yields a grouping value with coupled products.
            result.CurrentDraftGrouping = prepareNewDraftGrouping(IDDraftProduct);
                        
            return result;
        }

        /// <summary>
        /// Reads the grouping a draft belongs to, either as a member or as its main product,
        /// without creating anything. It returns null when neither is found. It fills the main
        /// draft, that main's original, every member ID and the originals of the members that are
        /// drafts.
        /// </summary>
        internal PreparedDraftGrouping GetExistingDraftGrouping(int IDDraftProduct)
        {
            PreparedDraftGrouping result = null;

            int prevDraftIDProductGrouping = this.getExistingIDProductGroupingForItem(IDDraftProduct);
            bool isMain = false;
            if (!(prevDraftIDProductGrouping > 0))
            { //černá hvězdička
                //pak by měl existovat hlavní produkt této skupiny, který by měl mít ID draftu rovno IDOriginálního produktu daného draftu
                //protože o tomto hlavním produktu nic nevím, tak projdu skupiny zda je v nějaké skupině produkt s tímto ID jako IDMainproduct
                prevDraftIDProductGrouping = this.getExistingIDProductGroupingForMain(IDDraftProduct);
                isMain = true;
            }

            if (prevDraftIDProductGrouping > 0)
            {

                result = new PreparedDraftGrouping();
                result.IDGrouping = prevDraftIDProductGrouping;

                int idDraftMainProduct;
                if (!isMain)
                    idDraftMainProduct = this.getExistingMainProductForItem(IDDraftProduct);
                else
                    idDraftMainProduct = IDDraftProduct;

                result.IDDraftMainProduct = idDraftMainProduct;
                if (idDraftMainProduct > 0)
                {
                    Product mainOf = _core.GetProduct(idDraftMainProduct, false);
                    result.IDOriginalMainProduct = mainOf.ISObject.IDRefObject;
                }
                result.DraftBandedIDs = getExistingIDProductGroupingMembers(prevDraftIDProductGrouping);

                result.OriginalBandedIDs = new List<int>();
                foreach (int idBanded in result.DraftBandedIDs)
                {
                    Product bandProduct = _core.GetProduct(idBanded, false);

                    if (bandProduct.ISObject.IsDraft && bandProduct.HasOriginalObject()) //pokud ne, je to hlavni produkt skupiny, kterej tam je taky
                        result.OriginalBandedIDs.Add(bandProduct.ISObject.IDRefObject);
                }
            }
            return result;
        }


        /// <summary>
        /// Finds the grouping of a given product, as a member or as the main product, and prepares
        /// it with createDrafts=false, so no drafts are made. It returns null when the product is
        /// in no grouping.
        /// </summary>
        internal PreparedDraftGrouping GetExistingGrouping(int IDProduct)
        {
            PreparedDraftGrouping result = null;

            bool isMain = false;
            int originalIDProductGrouping = this.getExistingIDProductGroupingForItem(IDProduct);
            if (!(originalIDProductGrouping > 0))
            { //černá hvězdička
                //pak by měl existovat hlavní produkt této skupiny, který by měl mít ID draftu rovno IDOriginálního produktu daného draftu
                //protože o tomto hlavním produktu nic nevím, tak projdu skupiny zda je v nějaké skupině produkt s tímto ID jako IDMainproduct
                originalIDProductGrouping = this.getExistingIDProductGroupingForMain(IDProduct);
                isMain = true;
            }

            if (originalIDProductGrouping > 0)
            {
                result = prepareOriginalGrouping(IDProduct, originalIDProductGrouping, isMain, false);                
            }

            return result;
        }
        #endregion

        #region helper methods


        /// <param name="isMain">je-li true, IDOriginalProduct je hlavní produkt skupiny</param>
        private PreparedDraftGrouping prepareOriginalGrouping(int IDOriginalProduct, int originalIDProductGrouping, bool isMain, bool createDrafts)
        {
            // OriginalBandedIDs here is every member row, unfiltered, unlike the draft-grouping
            // variant above.
            PreparedDraftGrouping result = new PreparedDraftGrouping();
            result.IDGrouping = originalIDProductGrouping;
            result.OriginalBandedIDs = getExistingIDProductGroupingMembers(originalIDProductGrouping);
            
            result.GroupingValue = getExistingGroupingValue(originalIDProductGrouping);

            // A product known only as the main of the grouping is its own original main. A member
            // asks its grouping for the main.
            if (!isMain)
                result.IDOriginalMainProduct = this.getExistingMainProductForItem(IDOriginalProduct);
            else
                result.IDOriginalMainProduct = IDOriginalProduct;

            List<int> idsToInclude = new List<int>();

            // Drafts are created only when the grouping has a positive main product ID. Otherwise
            // the result is returned with its lists filled and nothing created.
            if (result.IDOriginalMainProduct > 0)
            {
                //musím vytvořit drafty ke všem produktům teto skupiny (kromě daného produktu)
                if (!isMain)
                {
                    //pokud existorig hlavního původního produktu skupiny
                    idsToInclude.Add(result.IDOriginalMainProduct);
                }

                // Example: given product 5 is a member of a grouping with main 9 and members 5, 6
                // and 7. idsToInclude becomes [9, 5, 6, 7]. The helper skips 5 as the given
                // product and creates drafts only for the remaining IDs that have none yet.
                if (createDrafts)
                {
                    idsToInclude.AddRange(result.OriginalBandedIDs);

                    // No callback is passed, so the created drafts' IDs are not recorded in
                    // result.
                    int count = createMissingDraftsForOriginals(IDOriginalProduct, idsToInclude, result, null);

                    DebugMessage(string.Format("Bylo vytvoreno {0} draftu pro cleny originalni skupiny", count));
                }
            }

            return result;
        }

        /// <summary>
        /// Creates and saves a draft for each listed original that has none, skipping the given
        /// product and products of Type 4. It returns how many drafts it created. Originals that
        /// already have a draft are neither counted nor reported to onDraftCreated. Passing 0 as
        /// the given ID excludes nothing by ID.
        /// </summary>
        private int createMissingDraftsForOriginals(int idGivenOriginalProduct, List<int> origIDs, PreparedDraftGrouping preparedGrouping, DraftCreatedDelegate onDraftCreated)
        {
            //INListProductsCollection
            INListProductCollection prods = new INListProductCollection(_core, "OriginalProducts", origIDs);

            int createdDraftsCount = 0;
            
            for (int i = 0; i < prods.Count; i++)
            {
                Product orig = prods[i];
                
                int origID = orig.IDProduct;

                #region nechceme hlavní produkty skupiny
                // The given product is skipped because the caller already handles its own draft.
                if (origID == idGivenOriginalProduct)
                    continue;
                if (orig.Type == 4)
                    continue;
                #endregion

                #region kontrola draftů v segmentu......

                //pouze do původní skupiny nesmějí vstupovat draftové (cílové) produkty segmentu
                if (orig.ISObject.IsDraft) //hledám pouze v původní skupině
                {    
                    //měl jsem to najít v getExistingGroup, které to musí třídit
                    throw new Exception("Draft product encountered in original grouping!");
                }
                
                #endregion
                if (!orig.HasDraftObject()) //draft neexistuje
                {
                    //pokud ani draft ani jeho hlavní produkt neexistuje, pak event nefungovat nemůže....

                    #region debugmsg
                    DetailDebugMessage(string.Format("..Vytvari se draft pro orig. clena skupiny s kat.cislem: '{0}', IDProduct: {1}", orig.CatalogueNumber, orig.IDProduct));
                    #endregion

                    // The collection entry is prepared before its draft is requested with
                    // create=true.
                    prods.PrepareProduct(i);
                    Product newDraft = orig.GetDraftProduct(true);
                    // Marks the draft as auto-created so it can be told apart from drafts made by
                    // hand.
                    newDraft.ISObject.IsAutocreated = true;
                    
                    // Keeps the new draft from being removed from the cache before its
                    // segmentation and callback steps below run.
                    newDraft.DisableRemovingFromCache(true);
                    newDraft.Save();

                    #region debugmsg
                    DetailDebugMessage("new draft saved, adding it to segmentation");
                    #endregion

                    // The draft is added to segmentation only after Save, so it is stored before
                    // it is segmented.
                    _core.AddProductToSegmentation(newDraft, false,true);
                    // The callback receives the original's and the new draft's IDs, so the caller
                    // can attach the draft ID to its prepared items.
                    if (onDraftCreated != null)
                        onDraftCreated(orig.IDProduct, newDraft.IDProduct, preparedGrouping);
                    createdDraftsCount++;

                }
            }
            
            return createdDraftsCount;
        }

        /// <summary>
        /// Reads the stored grouping value text of a grouping through execStringQuery, with the
        /// grouping ID bound as a parameter.
        /// </summary>
        private string getExistingGroupingValue (int IDProductGrouping)
        {
            string query = "Select strGroupingValue FROM dbo.ProductGrouping where ProductGrouping.intIDProductGrouping = @intIDProductGrouping";
            List<SqlParameter> param = new List<SqlParameter>();
            SqlParameter prm = new SqlParameter("@intIDProductGrouping", IDProductGrouping);
            param.Add(prm);
            string groupingValue = execStringQuery(query, "PreparingDraftProduct-getExistingGroupingValue", param.ToArray());
            return groupingValue;
        }

        /// <summary>
        /// Vrácí přípravu nové skupiny pro DRAFT produkt
        /// </summary>
        /// <param name="IDDraftProduct"></param>
        /// <returns></returns>
        private PreparedDraftGrouping prepareNewDraftGrouping(int IDDraftProduct)
        {
            #region DOCASNE:
            GroupingRule preferedRule = null;
            #endregion
            // Every rule query in this method uses the with-drafts mode.
            EnumDraftMode draftMode = EnumDraftMode.WITHDRAFTS;
            
            // The number of active rules is passed on as rulesCount. When it is 1,
            // getCoupledProductsListForGivenBanded_MainExists discards a single-row result.
            int deleteCount = _options.GetActiveRulesCount();
            

            PreparedDraftGrouping pg = null;
            //procházím pravidla pro skupinu
            for (int i = 0; i < _options.GroupingRules.Count; i++)
            {
                GroupingRule rule = _options.GroupingRules[i];
                // Rules are tried in list order. The first active rule that yields a grouping
                // value, satisfies the main-product check and returns coupled products wins, and
                // the loop breaks there.
                if (rule.Active)
                {
                    string groupingValue = null;

                    //a zjišťuji jejich hodnotu pro draftProduct
                    groupingValue = getGroupingValueForRule(IDDraftProduct, draftMode, deleteCount, rule);
                    
                    #region debugmsg
                    if (!string.IsNullOrEmpty(groupingValue))
                        DebugMessage(string.Format("For given draft IDDraftProduct: {0} is found grouping value: '{1}'", IDDraftProduct, groupingValue));
                    else
                        DebugMessage(string.Format("For given draft IDDraftProduct: {0} is not found any grouping value", IDDraftProduct));
                    #endregion

                    if (!string.IsNullOrEmpty(groupingValue))
                    {
                        //pokud skupinová hodnota existuje
                        //a hlavní produkt musí existovat za daných podmínek (dodací lhůta) ... tak taky, respektive nemusí..viz funkce
                        //pak načtu skupinu
                        int idOriginalMainProduct = 0;
                        int idDraftMainProduct = 0;
                        bool ok = true;
                        // A main product has to be found only when the rule requires one but may
                        // not create it. When none is found, ok is false and the rule is passed
                        // over.
                        if (!rule.CreateMainProductEnabled && rule.MainSetting.IsMainProduct)
                        {
                            //zkusim najit hlavni produkt skupiny, pokud neexistuje, pak ok = false;
                            Tuple<int, int, bool> mains = getMainProductForRuleAndGroupingValue(rule, groupingValue, draftMode);
                            if (mains == null)
                                ok = false;
                            else
                            {
                                PreparedDraftBandedItem mainitem = new PreparedDraftBandedItem(mains.Item1, mains.Item2, mains.Item3);
                                // The original and draft IDs of the main come from
                                // PreparedDraftBandedItem built from the row's three values.
                                // Either one can be absent, and then it stays 0.
                                if (mainitem.IDOriginalProduct.HasValue)
                                    idOriginalMainProduct = mainitem.IDOriginalProduct.Value;

                                if (mainitem.IDDraftProduct.HasValue)
                                    idDraftMainProduct = mainitem.IDDraftProduct.Value;
                            }
                        }

                        if (ok)
                        {
                            // The coupled list comes back as (product ID, IDRefObject, bitIsDraft)
                            // rows, which are turned into banded items one by one below.
                            List<Tuple<int, int, bool>> vals = getCoupledProductsListForGivenBanded(IDDraftProduct, rule, deleteCount, draftMode);

                            if (vals.Count > 0)
                            {
                                preferedRule = rule;
                                pg = new PreparedDraftGrouping();
                                // This stays 0 when the rule did not require a main lookup or the
                                // main had no original ID.
                                pg.IDOriginalMainProduct = idOriginalMainProduct;

                                pg.GroupingValue = groupingValue;
                                for (int v = 0; v < vals.Count; v++)
                                {
                                    Tuple<int, int, bool> val1 = vals[v];
                                    PreparedDraftBandedItem item = new PreparedDraftBandedItem(val1.Item1, val1.Item2, val1.Item3);
                                    pg.BandedItems.Add(item);
                                }
                                break;

                            }
                            #region debugmsg

                            // Reached only when the coupled list was empty, because a non-empty
                            // list breaks out of the loop above. The loop then goes on to the next
                            // rule.
                            DebugMessage(string.Format("For given draft IDDraftProduct: {0} is found grouping value '{1}', but there is not any banded product", IDDraftProduct, groupingValue));
                            #endregion
                        }
                        else
                        {
                            #region debugmsg
                            DebugMessage(string.Format("For given draft IDDraftProduct: {0} is found grouping value '{1}', but there is not any appropriate main product", IDDraftProduct, groupingValue));
                            #endregion

                        }

                    }

                }
            }
                    

            // After a rule was chosen, drafts are created for the original main product and for
            // every banded item that has no draft yet.
            if (pg != null)
            {
                //Produkt byl zjištěn buď existující v distribui, nebo na internetu - v každém případě respektuji requireAction

                
                //1) vytvoriti produkty z toho, co je potřeba

                List<int> idsToInclude = new List<int>();

                
                if (pg.IDOriginalMainProduct > 0) //avsak asi takhle...
                    idsToInclude.Add(pg.IDOriginalMainProduct);

                for (int b = 0; b < pg.BandedItems.Count; b++)
                {
                    PreparedDraftBandedItem item = pg.BandedItems[b];

                    // Items without a draft must carry an original ID, because .Value is read
                    // without a check. DraftIsNew is set before the draft exists, and the callback
                    // fills in the draft ID later.
                    if (!item.IDDraftProduct.HasValue) //novy drafty jen
                    {
                        idsToInclude.Add(item.IDOriginalProduct.Value);

                        item.DraftIsNew = true;
                    }
                }

                
                // A given ID of 0 skips nothing by ID. DraftForNewGroupingCreated writes each new
                // draft's ID into the matching banded item. A draft made for the main original
                // matches no item unless the main is also banded.
                int createdDraftsCount = createMissingDraftsForOriginals(0, idsToInclude, pg, DraftForNewGroupingCreated);
                                        


                DebugMessage(String.Format("Bylo vytvoreno {0} draftu pro cleny nove skupiny", createdDraftsCount));
            }

            return pg;


        }

        /// <summary>
        /// Fills the template's placeholders for the rule and mode, then returns the first matching
        /// main product as (product ID, IDRefObject, bitIsDraft), or null when nothing matches. The
        /// query has no ORDER BY, so with several matches it does not fix which row comes first.
        /// </summary>
        private Tuple<int, int, bool> getMainProductForRuleAndGroupingValue(GroupingRule rule, string groupingValue, EnumDraftMode draftMode)
        {
            string query = "Select MainProduct.intIDProduct, MainISO.intIDRefObject, MainISO.bitIsDraft \n" +
                                "FROM Product as MainProduct  \n" +
                                "  INNER JOIN ISObject as MainISO ON MainProduct.intIDISObject = MainISO.intIDISObject and MainISO.bitIsDeleted=0 {DRAFT_MAINISO} \n" +
                                "  INNER JOIN ProductBase as MainPB ON MainProduct.intIDProductBase = MainPB.intIDProductBase \n" +
                                "  LEFT JOIN ProductBaseLangAttrs as MainPBLA ON MainPBLA.intIDProductBase = MainProduct.intIDProductBase  and MainPBLA.intIDLanguage = {CURRENTLANGUAGEID} \n" +
                                "  LEFT JOIN ProductBaseLangAttrs as DefMainPBLA ON DefMainPBLA.intIDProductBase = MainProduct.intIDProductBase  and DefMainPBLA.intIDLanguage = {DEFAULTLANGUAGEID} \n" +
                                "WHERE {MainGroupingField}=@groupingValue  \n" +
                                "     {MAINANDWHERE} \n" +
                                "";




            List<SqlParameter> param = new List<SqlParameter>();
            param.Add(new SqlParameter("@groupingValue", groupingValue));

            // The grouping value is bound as @groupingValue. The template placeholders, such as
            // the grouping field and the draft filters, are replaced by
            // prepareTemplateQueryForStandardTables.
            query = prepareTemplateQueryForStandardTables(query, rule, draftMode, DateTime.MinValue, false, false, false, param);

            List<Tuple<int, int, bool>> idOriginalMainProducts = exec3TupleListQuery(query,  "getMainProductForRuleAndGroupingValue", param.ToArray());
            


            if (idOriginalMainProducts != null && idOriginalMainProducts.Count > 0)
                return idOriginalMainProducts[0];                
            return null;
        }



        /// <summary>
        /// Callback for new-grouping drafts. It sets IDDraftProduct on the last banded item whose
        /// original ID equals idOrig. If several items share that original, only the last one gets
        /// the draft ID. A null grouping or no match changes nothing.
        /// </summary>
        private void DraftForNewGroupingCreated(int idOrig, int idDraft, PreparedDraftGrouping preparedGrouping)
        {
            if (preparedGrouping != null)
            {
                PreparedDraftBandedItem item = preparedGrouping.BandedItems.FindLast(delegate(PreparedDraftBandedItem item1) { return item1.IDOriginalProduct == idOrig; });
                                
                if (item != null)
                    item.IDDraftProduct = idDraft;
            }
        }


        /// <summary>
        /// Metoda, která pro daný produkt hledá hodnotu skupinového pravidla - distrubservis - tuto hodnotu nenajde 
        /// </summary>
        /// <param name="IDDraftProduct">Daný produkt</param>
        /// <param name="draftMode">Ovlivňuje distribservis</param>
        /// <param name="rulesCount">Parametr</param>
        /// <param name="rule">Pravidlo, pro něž se skupinová hodnota hledá</param>
        /// <returns></returns>
        private string getGroupingValueForRule(int IDDraftProduct, EnumDraftMode draftMode, int rulesCount, GroupingRule rule)
        {
            // Picks the lookup variant from the options and the rule. Example: when
            // CreateMainEnabled is true but the rule cannot create a main, the second branch is
            // also skipped and the may-not-exist variant runs. The main-exists variant runs only
            // when creating mains is disabled and the rule has a main product.
            string groupingValue = null;
            if (_options.CreateMainEnabled && rule.CreateMainProductEnabled && rule.MainSetting.IsMainProduct && rule.MainSetting.NewMainSetting != null)
            {
                groupingValue = getGroupingValueForGivenBanded_MainMayNotExists(IDDraftProduct, rule, rulesCount, draftMode);
            }
            else if (!_options.CreateMainEnabled && rule.MainSetting.IsMainProduct)
            {
                groupingValue = getGroupingValueForGivenBanded_MainExists(IDDraftProduct, rule, rulesCount, draftMode);
            }
            else
            {
                groupingValue = getGroupingValueForGivenBanded_MainMayNotExists(IDDraftProduct, rule, rulesCount, draftMode);
            }
            return groupingValue;
        }

        /// <summary>
        /// Vrací existující ID skupiny daného produktu, pokud není členem skupiny, vrací -1
        /// </summary>
        /// <param name="idProduct"></param>
        /// <returns></returns>
        private int getExistingIDProductGroupingForItem(int idProduct)
        {
            // Reads the grouping ID of a member product through execCountQuery. Callers treat only
            // positive values as found. The query has no ordering, so a product in several
            // groupings gives no fixed choice.
            string query = "Select ProductGrouping.intIDProductGrouping FROM dbo.ProductGrouping INNER JOIN dbo.ProductGroupingMember ON ProductGroupingMember.intIDProductGrouping = ProductGrouping.intIDProductGrouping where ProductGroupingMember.intIDProduct = @intIDProduct";
            List<SqlParameter> param = new List<SqlParameter>();
            SqlParameter prm = new SqlParameter("@intIDProduct", idProduct);
            param.Add(prm);
            int idProductGrouping = execCountQuery(query, param, "PreparingDraftProduct-getExistingIDProductGrouipngForItem");
            return idProductGrouping;
        }

        /// <summary>
        /// Vrací existující ID skupiny daného produktu, pokud produkt není hlavním produktem v hrupě, vrací -1
        /// </summary>
        /// <param name="idProduct"></param>
        /// <returns></returns>
        private int getExistingIDProductGroupingForMain(int idProduct)
        {
            // Matches the product against intIDMainProduct, which finds groupings the product
            // leads without being a member row.
            string query = "Select ProductGrouping.intIDProductGrouping FROM dbo.ProductGrouping where ProductGrouping.intIDMainProduct = @intIDProduct";
            List<SqlParameter> param = new List<SqlParameter>();
            SqlParameter prm = new SqlParameter("@intIDProduct", idProduct);
            param.Add(prm);
            int idProductGrouping = execCountQuery(query, param, "PreparingDraftProduct-getExistingIDProductGroupingForMain");
            return idProductGrouping;
        }

        private int getExistingMainProductForItem(int idProduct)
        {
            // Returns the intIDMainProduct of the grouping the product is a member of. As with the
            // other lookups, callers test for a value above zero.
            string query = "Select intIDMainProduct FROM dbo.ProductGrouping INNER JOIN dbo.ProductGroupingMember ON ProductGroupingMember.intIDProductGrouping = ProductGrouping.intIDProductGrouping where ProductGroupingMember.intIDProduct = @intIDProduct";
            List<SqlParameter> param = new List<SqlParameter>();
            SqlParameter prm = new SqlParameter("@intIDProduct", idProduct);
            param.Add(prm);
            int idProductGrouping = execCountQuery(query, param, "PreparingDraftProduct-getExistingMainProductForItem");
            return idProductGrouping;
        }



        /// <summary>
        /// Reads every member product ID of a grouping, in reader order. It returns an empty list
        /// when the grouping has no members. GetInt32 expects a non-null integer column.
        /// </summary>
        private List<int> getExistingIDProductGroupingMembers(int idProductGrouping)
        {
            List<int> members = new List<int>();
            string query = "Select intIDProduct FROM dbo.ProductGroupingMember where ProductGroupingMember.intIDProductGrouping = @intIDProductGrouping";
            List<SqlParameter> param = new List<SqlParameter>();
            SqlParameter prm = new SqlParameter("@intIDProductGrouping", idProductGrouping);
            param.Add(prm);
            
            using (SqlDataReader reader = _core.DBEngineMod.ExecuteReader(System.Data.CommandType.Text, query, param.ToArray()))
            {
                while (reader.Read())
                {                    
                    Int32 idMember = reader.GetInt32(0);
                    
                    members.Add(idMember);
                }
            }
            return members;
        }


        /// <summary>
        /// Vrací TUPLE složenou z ID skupiny, ID produktu. Každý produkt je pak orig + původně existující draft tohoto produktu
        /// </summary>
        /// <returns></returns>
        private List<Tuple<int,int, bool>> getCoupledProductsListForGivenBanded(int GivenIDProduct, GroupingRule rule, int rulesCount, EnumDraftMode draftMode)
        {
            List<Tuple<int,int,bool>> resultList = new List<Tuple<int,int,bool>>();
            // Uses the same condition as the first branch of getGroupingValueForRule. When
            // CreateMainEnabled is true but this condition fails, neither branch runs and the list
            // stays empty, so such a rule never forms a new grouping.
            if (_options.CreateMainEnabled && rule.CreateMainProductEnabled && rule.MainSetting.IsMainProduct && rule.MainSetting.NewMainSetting != null) //skupiny s dany q kat.cislem pravidlem
            {
                resultList = getCoupledProductsListForGivenBanded_MainMayNotExists(GivenIDProduct, rule, rulesCount, draftMode);
            }
            else if (!_options.CreateMainEnabled)
            {
                resultList = getCoupledProductsListForGivenBanded_MainExists(GivenIDProduct, rule, rulesCount, draftMode);
            }
            return resultList;
        }


        private List<Tuple<int, int, bool>> getCoupledProductsListForGivenBanded_MainExists(int GivenIDProduct, GroupingRule rule, int rulesCount, EnumDraftMode draftMode)
        {
            #region query definition
            string query = string.Empty;

            string coupledSignificance = ((short)rule.CoupledSignificance).ToString();



            // Joins a main product to every banded product whose grouping value equals the main's
            // field, and requires the given product to match the same main. Only the main itself
            // is excluded from the rows, so the given product can appear among them. Each row is
            // (banded product ID, IDRefObject, bitIsDraft).
            query = "  Select BandedProduct.intIDProduct as intIDCoupledProduct, BandedISO.intIDRefObject, BandedISO.bitIsDraft  \n" +
                    "  FROM Product as MainProduct   \n" +
                    "     INNER JOIN ISObject as MainISO ON MainProduct.intIDISObject = MainISO.intIDISObject and MainISO.bitIsDeleted=0 and {DRAFT_MAINISO} \n" +
                    "     INNER JOIN ProductBase as MainPB ON MainPB.intIDProductBase = MainProduct.intIDProductBase  \n" +
                    "     LEFT JOIN ProductBaseLangAttrs as MainPLA ON MainPLA.intIDProductBase = MainProduct.intIDProductBase  and MainPLA.intIDLanguage = {CURRENTLANGUAGEID}  \n" +
                    "     LEFT JOIN ProductBaseLangAttrs as MainDefPLA ON MainDefPLA.intIDProductBase = MainProduct.intIDProductBase  and MainDefPLA.intIDLanguage = {DEFAULTLANGUAGEID}  \n" +
                    "     INNER JOIN (Product as BandedProduct \n" +
                    "         INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase  \n" +
                    "         INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and BandedISO.bitIsDeleted=0 and {DRAFT_BANDEDISO} \n" +
                    "         LEFT JOIN ProductBaseLangAttrs as BandedPLA ON BandedPLA.intIDProductBase = BandedProduct.intIDProductBase  and BandedPLA.intIDLanguage = {CURRENTLANGUAGEID}  \n" +
                    "         LEFT JOIN ProductBaseLangAttrs as BandedDefPLA ON BandedDefPLA.intIDProductBase = BandedProduct.intIDProductBase  and BandedDefPLA.intIDLanguage = {DEFAULTLANGUAGEID}  \n" +
                    "     ) ON {MainGroupingField}={MainGroupingFieldPrefix}{GroupingValueField}  \n" +
                    "     INNER JOIN (Product as GivenBandedProduct --musi obsahovat zadany produkt \n" +
                    "         INNER JOIN ProductBase as GivenBandedPB ON GivenBandedPB.intIDProductBase = GivenBandedProduct.intIDProductBase  \n" +
                    "         INNER JOIN ISObject as GivenBandedISO ON GivenBandedISO.intIDISObject = GivenBandedProduct.intIDISObject and GivenBandedISO.bitIsDeleted=0  \n" +
                    "         LEFT JOIN ProductBaseLangAttrs as GivenBandedPLA ON GivenBandedPLA.intIDProductBase = GivenBandedProduct.intIDProductBase  and GivenBandedPLA.intIDLanguage = {CURRENTLANGUAGEID}  \n" +
                    "         LEFT JOIN ProductBaseLangAttrs as GivenBandedDefPLA ON GivenBandedDefPLA.intIDProductBase = GivenBandedProduct.intIDProductBase  and GivenBandedDefPLA.intIDLanguage = {DEFAULTLANGUAGEID}  \n" +
                    "     ) ON {MainGroupingField}={MainGroupingFieldPrefix}{GivenGroupingValueField} \n" +
                    "          AND GivenBandedProduct.intIDProduct=@GivenIDProduct \n" +
                    " WHERE MainProduct.intIDProduct <> BandedProduct.intIDProduct  \n" +
                    "   {ANDWHERE} \n" +
                    "   {MAINANDWHERE} \n" +
                    "";


            #endregion

            // The templated helper fills the {…} placeholders for the rule and mode and binds
            // @GivenIDProduct.
            List<Tuple<int, int, bool>> resultList = exec3TupleListTemplatedQuery(rule, draftMode, query, "getCoupledProductsListForGivenBanded_MainExists", new SqlParameter("@GivenIDProduct", GivenIDProduct));


            // Example: one active rule and exactly one coupled row returns an empty list, so
            // prepareNewDraftGrouping logs that no banded product exists for this rule. With two
            // active rules, the same single row is kept.
            if (resultList != null && resultList.Count == 1 && rulesCount == 1)
            {
                //rozlišuji, jestli je moje pravidlo jediné - pokud ano, a ještě ono navíc k produktu nenajde distrib/inter, pak existoval převod vazeb
                resultList = new List<Tuple<int, int, bool>>();
            }

            return resultList;
        }

        #endregion
    }
}

/*
 * Builds HQL and SQL filter text for item, stock, party, price, cost and tax queries, and runs
 * several item queries through the generic NHibernate data layer. Most methods pair criteria names
 * with the query paths of one entity in a two-column table, hand that table to
 * CommonFunctionFrameDAL.ApplyCriteria and return the amended string, or the input unchanged when
 * the criteria are null. GetItemSelectlistFromQuery and GetItemMasterReport start from a base
 * query ending in "where 1=1" and pass it through their matching Apply method twice: first with
 * the caller's criteria, then with LoginDTO.UserCriteriaDTO. GetProductCost, UpdateRouting and
 * GetItemMasterReport open a lazy-loading session and commit it once their work is done. Each key
 * table names only aliases, so the query text passed in must declare every alias its table uses.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections;
using System.Text.RegularExpressions;
using Evrenia.AdminDAL;
using Evrenia.DevadminDAL;
using Evrenia.FrameworkDAL;
using TalraVia;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.Item;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkBLL.FileUplaod.Alfresco;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using TalraVia.Poco.Reporting;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;

#endregion


namespace TalraVia.CustomCode.Item
{
    public partial class ItemDAL : IItemDAL
	{
        #region ApplyItemDetailsCriteria
        /// <summary>
        /// Adds item-detail filters to Hql. The key table refers to four aliases: item,
        /// materialaccountdetail, transactiontype and itemou. The query passed in must declare all
        /// four for a matching criterion to resolve. With null criteria, Hql is returned exactly as
        /// given.
        /// </summary>
        public string ApplyItemDetailsCriteria(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDALObj = new CommonFunctionFrameDAL();

            try
            {
                //Check the Parameter type and set the value
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria name with the query path it stands for.
                    // TransactionTypeId and Type reach the transaction type through two different
                    // aliases: the id through materialaccountdetail and the type field through
                    // transactiontype.
                    string[,] keyName =
                    {
                       {"ItemId","item.Id"},{"ItemCode","item.Code"},{"ItemName","item.Name"},{"TransactionTypeId","materialaccountdetail.TransactionType.Id"},{"Type","transactiontype.Type"},{"IsMakeOrBuy","itemou.IsMakeOrBuy"},
                       {"MASTERPLANMETHOD","itemou.MasterPlanMethod"},{"IsPurchaseable","itemou.IsPurchasable"},{"IsSaleableItem","itemou.IsSaleableItem"},
                    };

                    // ApplyCriteria receives the whole table and returns the new query text, which
                    // replaces Hql.
                    Hql = commonFunctionFrameDALObj.ApplyCriteria(Hql, keyName, CriteriaDTO, LoginDTO);


                }
                return Hql;
            }
            catch (Exception Ex)
            {

                // No session is opened in these filter builders, so a failure is only passed back
                // up to the caller.
                throw Ex;
            }
            finally
            {
                // This only clears the local reference. The finally block runs on both success and
                // failure.
                commonFunctionFrameDALObj = null;
            }
        }
        #endregion

        #region ApplyItemPositionCriteria
        /// <summary>
        /// Adds stock-position filters, all on the single alias stockposition. Store, OU, item and
        /// SKU are each matched by the id of the related entity.
        /// </summary>
        public string ApplyItemPositionCriteria(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDALObj = new CommonFunctionFrameDAL();

            try
            {
                //Check the Parameter type and set the value
                if (CriteriaDTO != null)
                {
                    // SKUId and OUId map to navigation paths ending in .Id here, unlike the flat
                    // columns used by the header and SQL variants further down.
                    string[,] keyName =
                    {
                        {"StoreId","stockposition.Store.Id"},{"OUId","stockposition.OU.Id"},{"ItemId","stockposition.Item.Id"},
                        {"SKUId","stockposition.SKU.Id"}
                    };

                    Hql = commonFunctionFrameDALObj.ApplyCriteria(Hql, keyName, CriteriaDTO, LoginDTO);


                }
                return Hql;
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {
                commonFunctionFrameDALObj = null;
            }
        }
        #endregion

        #region ApplyItemPartyCriteria
        /// <summary>
        /// Adds item-party filters on the alias itempartydetail. Party, item and SKU are reached
        /// through itempartydetail.ItemParty.
        /// </summary>
        public string ApplyItemPartyCriteria(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDALObj = new CommonFunctionFrameDAL();

            try
            {
                //Check the Parameter type and set the value
                if (CriteriaDTO != null)
                {
                    // PeriodFromDate and PeriodToDate bound two different columns, EffectiveFrom
                    // and EffectiveTo. How each bound is compared is left to ApplyCriteria.
                    string[,] keyName =
                    {
                       {"PartyId","itempartydetail.ItemParty.Party.Id"},{"ItemId","itempartydetail.ItemParty.Item.Id"},
                       {"PeriodFromDate","itempartydetail.EffectiveFrom"},{"PeriodToDate","itempartydetail.EffectiveTo"},
                       {"SKUId","itempartydetail.ItemParty.Sku.Id"}
                    };

                    Hql = commonFunctionFrameDALObj.ApplyCriteria(Hql, keyName, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {
                commonFunctionFrameDALObj = null;
            }
        }
        #endregion

        #region ApplyPriceListCriteria
        /// <summary>
        /// Adds price-list filters on the alias pricelist. SalesPurCategoryId maps to the separate
        /// alias partypricecategorydetail, so a query filtered on it must declare that alias too.
        /// </summary>
        public string ApplyPriceListCriteria(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDALObj = new CommonFunctionFrameDAL();

            try
            {
                //Check the Parameter type and set the value
                if (CriteriaDTO != null)
                {
                    // PriceListId reaches the list type through three steps:
                    // pricelist.PriceListDetail.PriceListType.Id.
                    string[,] keyName =
                    {
                       {"ItemId","pricelist.Item.Id"},{"SKUId","pricelist.SKU.Id"},{"OUId","pricelist.OU.Id"},
                       {"PeriodFromDate","pricelist.EffectiveFrom"},{"PeriodToDate","pricelist.EffectiveTo"},{"PriceListId","pricelist.PriceListDetail.PriceListType.Id"},{"SalesPurCategoryId","partypricecategorydetail.PartyPriceCategory.Id"}
                    };

                    Hql = commonFunctionFrameDALObj.ApplyCriteria(Hql, keyName, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {
                commonFunctionFrameDALObj = null;
            }
        }
        #endregion

        #region ApplyPriceListCriteriaSql
        /// <summary>
        /// Works like ApplyPriceListCriteria but on plain SQL. It writes column names under the
        /// table aliases A, B and C, which the SQL passed in must define.
        /// </summary>
        public string ApplyPriceListCriteriaSql(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDALObj = new CommonFunctionFrameDAL();

            try
            {
                //Check the Parameter type and set the value
                if (CriteriaDTO != null)
                {
                    // This table has no item or date rows. Only SKU, OU, price-list type and party
                    // price category can filter the SQL text.
                    string[,] keyName =
                    {
                        {"SKUId","A.SKUId"},{"OUId","A.OUId"},{"PriceListId","B.PriceListTypeId"}
                        ,{"SalesPurCategoryId","C.PartyPriceCategoryId"}

                    };

                    Sql = commonFunctionFrameDALObj.ApplyCriteria(Sql, keyName, CriteriaDTO, LoginDTO);


                }
                return Sql;
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {
                commonFunctionFrameDALObj = null;
            }

        }
        #endregion

        #region ApplyPriceListHeaderCriteria
        /// <summary>
        /// Adds price-list header filters. SKUId and OUId map to the flat properties
        /// pricelist.SKUId and pricelist.OUID instead of the navigation paths used in
        /// ApplyPriceListCriteria.
        /// </summary>
        public string ApplyPriceListHeaderCriteria(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDALObj = new CommonFunctionFrameDAL();

            try
            {
                //Check the Parameter type and set the value
                if (CriteriaDTO != null)
                {
                    string[,] keyName =
                    {
                       {"SKUId","pricelist.SKUId"},{"OUId","pricelist.OUID"},
                       {"PeriodFromDate","pricelist.EffectiveFrom"},{"PeriodToDate","pricelist.EffectiveTo"}
                    };

                    Hql = commonFunctionFrameDALObj.ApplyCriteria(Hql, keyName, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {
                commonFunctionFrameDALObj = null;
            }
        }
        #endregion


        #region ApplyPriceCostingCriteria
        /// <summary>
        /// Adds product-cost filters on the alias productcost. FromDate and ToDate map to two
        /// separate columns of that entity.
        /// </summary>
        public string ApplyPriceCostingCriteria(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDALObj = new CommonFunctionFrameDAL();

            try
            {
                //Check the Parameter type and set the value
                if (CriteriaDTO != null)
                {
                    string[,] keyName =
                    {
                       {"ItemId","productcost.Item.Id"},{"SKUId","productcost.SKU.Id"},{"FromDate","productcost.FromDate"},
                       {"OUId","productcost.OU.Id"},{"ToDate","productcost.ToDate"}
                    };

                    Hql = commonFunctionFrameDALObj.ApplyCriteria(Hql, keyName, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {
                commonFunctionFrameDALObj = null;
            }
        }
        #endregion

        #region ApplyPriceCostingCriteriaSQL
        /// <summary>
        /// SQL form of ApplyPriceCostingCriteria. OU is matched on the column productcost.OUId
        /// rather than a navigation path.
        /// </summary>
        public string ApplyPriceCostingCriteriaSQL(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDALObj = new CommonFunctionFrameDAL();

            try
            {
                //Check the Parameter type and set the value
                if (CriteriaDTO != null)
                {
                    // Only the date range and OU can be applied here. Item and SKU criteria have
                    // no row in this table.
                    string[,] keyName =
                    {
                       {"FromDate","productcost.FromDate"},{"OUId","productcost.OUId"},
                       {"ToDate","productcost.ToDate"}
                    };

                    Sql = commonFunctionFrameDALObj.ApplyCriteria(Sql, keyName, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {
                commonFunctionFrameDALObj = null;
            }
        }

        #endregion

        #region ApplyTaxPeriodCriteria
        /// <summary>
        /// Adds tax-period filters on the alias taxtableperiod. The period criteria map to
        /// WithEffectFrom and WithEffectTo.
        /// </summary>
        public string ApplyTaxPeriodCriteria(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDALObj = new CommonFunctionFrameDAL();

            try
            {
                //Check the Parameter type and set the value
                if (CriteriaDTO != null)
                {
                    string[,] keyName =
                    {
                       {"PeriodFromDate","taxtableperiod.WithEffectFrom"},{"PeriodToDate","taxtableperiod.WithEffectTo"}
                    };

                    Hql = commonFunctionFrameDALObj.ApplyCriteria(Hql, keyName, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {
                commonFunctionFrameDALObj = null;
            }
        }
        #endregion


        #region GetItemSelectlistFromQuery
        /// <summary>
        /// Returns id, code and name picklist rows for items. A document filter on "mmheadid" is
        /// turned into a subquery before the ordinary item criteria are applied.
        /// </summary>
        public List<ItemPicklistDTO> GetItemSelectlistFromQuery(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericFrameDALObj = new GenericNhibernateFrameDAL();
            try
            {
                string HqlQuery = " ";

                // The "1=1" lets every later filter, including the subquery below, be appended
                // with a leading "and".
                HqlQuery = @"Select  
                item.Id as ItemPicklistId,  
                item.Code as ItemPicklistCode,  
                item.Name as ItemPicklistName  
            from  
                Item item  
            where  
                1=1 
";
                // A value of 0 means no document head has been found in the criteria.
                int MMHeadId = 0;
                if (CriteriaDTO != null)
                {
                    // Scans every attribute of every section, because the head id may sit in any
                    // section.
                    for (int cnt = 0; cnt < CriteriaDTO.SectionCriteriaList.Count; cnt++)
                    {
                        for (int innercount = 0; innercount < CriteriaDTO.SectionCriteriaList[cnt].AttributesCriteriaList.Count; innercount++)
                        {                          
                            // ToLower makes the field-name match case-insensitive, so "MMHeadId"
                            // and "MMHEADID" both match.
                            if (CriteriaDTO.SectionCriteriaList[cnt].AttributesCriteriaList[innercount].FieldName.ToLower() == "mmheadid")
                            {
                                // The first entry that converts to a nonzero value wins. For
                                // example, values "0", "45", "60" leave MMHeadId at 45: the 0
                                // keeps the search open, and 60 is ignored.
                                if (MMHeadId == 0)
                                {
                                    MMHeadId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[cnt].AttributesCriteriaList[innercount].FieldValue);
                                }
                            }
                        }
                    }
                }
                if (MMHeadId != 0)
                {
                    // This limits the items to those on MMDetail rows of that document. MMHeadId
                    // is an int, so only its digits are joined into the text.
                    HqlQuery += " and item.Id in(Select distinct mmdetail.Item.Id from MMDetail mmdetail where mmdetail.Document.Id = " + MMHeadId.ToString() + ")";
                }
                // The caller's criteria are applied first. The item key table has no "mmheadid"
                // row, which is why that filter is built separately above.
                HqlQuery = ApplyItemSelectlistFromQuery(HqlQuery, CriteriaDTO, LoginDTO);

                // The user's own criteria are then added on top of the caller's, through the same
                // key table.
                HqlQuery = ApplyItemSelectlistFromQuery(HqlQuery, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The generic layer runs the finished HQL and maps each row onto ItemPicklistDTO
                // through the column aliases in the select.
                return GenericFrameDALObj.GetDistinctFieldsFromEachTableQuery<ItemPicklistDTO>(HqlQuery, LoginDTO);

            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {
                GenericFrameDALObj = null;
            }
        }
        #endregion

        #region ApplyItemSelectlistFromQuery
        /// <summary>
        /// Adds item filters on the alias item for the picklist query.
        /// </summary>
        public string ApplyItemSelectlistFromQuery(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDALObj = new CommonFunctionFrameDAL();

            try
            {
                //Check the Parameter type and set the value
                if (CriteriaDTO != null)
                {
                    // The keys here are bare field names, such as Id, Code, Name and CategoryId,
                    // rather than the ItemId and ItemCode used by the other tables. ItemType maps
                    // to item.Type.
                    string[,] keyName =
                    {
                       {"Id","item.Id"},{"Code","item.Code"},{"Name","item.Name"},
                       {"ShortName","item.ShortName"},{"CategoryId","item.Category.Id"},{"SubCategoryId","item.SubCategory.Id"}
,{"ItemGroupId","item.ItemGroup.Id"},{"ItemBrandId","item.ItemBrand.Id"},{"ModelId","item.Model.Id"},{"PriceCategoryId","item.PriceCategory.Id"},{"MaterialGroupId","item.MaterialGroup.Id"}
,{"ProcessGroupId","item.ProcessGroup.Id"},{"MaterialAccountId","item.MaterialAccount.Id"},{"ParameterSetId","item.ParameterSet.Id"},{"DefaultSKUId","item.DefaultSKU.Id"},{"PurchaseUOMId","item.PurchaseUOM.Id"}
,{"StockUOMId","item.StockUOM.Id"},{"UOMSetId","item.UOMSet.Id"},{"PackSetId","item.PackSet.Id"},{"DefaultPackId","item.DefaultPack.Id"},{"QualityParameterSetId","item.QualityParameterSet.Id"}
,{"LinkItemId","item.LinkItem.Id"},{"RoutingId","item.Routing.Id"},{"PlannerId","item.Planner.Id"},{"ProcurmentInchargeId","item.ProcurmentIncharge.Id"},{"DutyTableId","item.DutyTable.Id"}
,{"DutyTariffId","item.DutyTariff.Id"},{"Status","item.Status"},{"ItemType","item.Type"},{"IsSaleableItem","item.IsSaleableItem"},{"BOMType","item.BOMType"},{"IsStockPosting","item.IsStockPosting"}
                       ,{"IsStyleApplicable","item.IsStyleApplicable"},{"IsColorApplicable","item.IsColorApplicable"},{"IsProcessApplicable","item.IsProcessApplicable"}
                    };

                    Hql = commonFunctionFrameDALObj.ApplyCriteria(Hql, keyName, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {
                commonFunctionFrameDALObj = null;
            }
        }
        #endregion

        #region GetProductCost
        /// <summary>
        /// Loads every ProductCost row for one item and SKU pair, newest ToDate first, inside its
        /// own lazy-loading session.
        /// </summary>
        public IList<ProductCost> GetProductCost(int ItemId,int SKUId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALObj = null;
            ICommonFunctionFrameDAL commonFunctionFrameDALObj = new CommonFunctionFrameDAL();
            try
            {
                string Hql = " ";

                GenericLazyLoadingFrameDALObj = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);


                // Sorting by ToDate descending puts the most recent cost period at index 0 of the
                // returned list.
                Hql = @"Select
                   productcost 
            from  
                   ProductCost productcost 
            where  
                   1=1  and productcost.Item.Id=:itemid and productcost.SKU.Id=:skuid order by productcost.ToDate DESC 
";
                // The names and values are paired by position: itemid takes ItemId and skuid takes
                // SKUId.
                string[] Name = { "itemid", "skuid"
                };
                object[] Value = { ItemId, SKUId
                };
                // ChangedByNamedParam returns the query with the named parameters filled in, and
                // that text replaces Hql.
                Hql = commonFunctionFrameDALObj.ChangedByNamedParam(Hql, Name, Value);
                // The list is read before Commit, while the session is still open.
                IList<ProductCost> ProductCostList=GenericLazyLoadingFrameDALObj.GetGenericCriteriaLoadQuery<ProductCost>(Hql, LoginDTO);

                // The session is committed even though this method only reads.
                GenericLazyLoadingFrameDALObj.Commit();

                return ProductCostList;

            }
            catch (Exception Ex)
            {
                if (GenericLazyLoadingFrameDALObj != null)
                {
                    // The null check covers a failure inside the session constructor, where no
                    // session exists to roll back.
                    GenericLazyLoadingFrameDALObj.Rollback();
                }

                throw Ex;
            }
            finally
            {
                GenericLazyLoadingFrameDALObj = null;
                commonFunctionFrameDALObj = null;
            }
        }
        #endregion

        #region UpdateRouting
        /// <summary>
        /// Sets an item's routing and copies the raw material item, SKU and quantity from the
        /// routing's last RoutingVersion onto that item. It returns the executed HQL text.
        /// </summary>
        public string UpdateRouting(int RoutingId, int ItemId,  LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALObj = null;
            ICommonFunctionFrameDAL commonFunctionFrameDALObj = new CommonFunctionFrameDAL();
            try
            {
                GenericLazyLoadingFrameDALObj = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);


               // Fetches every RoutingVersion whose Routing.Id equals RoutingId, in the order the
               // data layer returns them.
               IList<RoutingVersion> RoutingVersionList = GenericLazyLoadingFrameDALObj.GetCondition<RoutingVersion>("Routing.Id", RoutingId, OperationType.Equal, LoginDTO);

                int count = RoutingVersionList.Count;

               // Uses the last element of the list. With 3 versions, count - 1 = 2 selects the
               // third. An empty list gives index -1, the lookup throws, and the exception reaches
               // the catch block.
               int LastItemId= RoutingVersionList[count - 1].Item.Id;
               int LastSKUId = RoutingVersionList[count - 1].SKU.Id;
               double LastQty = RoutingVersionList[count - 1].Quantity;


                // A bulk HQL update touching only the item whose Id matches itemid.
                string Hql = @"UPDATE Item item SET item.Routing.Id=:routingid,item.RawMaterialItem.Id=:rawmaterialitem,item.RawMaterialSKU.Id=:rawmaterialsku,item.RawMaterialQuantity=:rawquantity
    where item.Id=:itemid 
";
                // The names and values are paired by position, not by their order in the
                // statement. For example, rawmaterialitem takes LastItemId and rawquantity takes
                // LastQty.
                string[] Name = { "routingid", "itemid","rawmaterialitem","rawmaterialsku","rawquantity"
                };
                object[] Value = { RoutingId, ItemId,LastItemId,LastSKUId,LastQty
                };
                Hql = commonFunctionFrameDALObj.ChangedByNamedParam(Hql, Name, Value);
             // Runs the update inside the open session. The change is kept only by the Commit that
             // follows.
             GenericLazyLoadingFrameDALObj.ExceuteUpdateHqlQuery(Hql, LoginDTO);

                GenericLazyLoadingFrameDALObj.Commit();

                // The caller receives the query text with values filled in, not a count of updated
                // rows.
                return Hql;

            }
            catch (Exception Ex)
            {
                if (GenericLazyLoadingFrameDALObj != null)
                {
                    GenericLazyLoadingFrameDALObj.Commit();
                }

                throw Ex;
            }
            finally
            {
                GenericLazyLoadingFrameDALObj = null;
                commonFunctionFrameDALObj = null;
            }
        }

        #endregion

        #region GetItemMasterReport
        /// <summary>
        /// Returns one page of item master report rows, or a single row holding only the record
        /// count when Count is true. Rows with a stored document id are given a view URL.
        /// </summary>
        public IList<ItemMasterReport> GetItemMasterReport(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, int FromNumber, int ToNumber, string Orderbyfield, Boolean Count = false)
        {

            IAlfrescoFileUpload AlfrescoFileUploadBLLObj = new AlfrescoFileUpload();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALObj = null;
            try
            {
                GenericLazyLoadingFrameDALObj = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                string Hql = "";
                Hql = @"select 
            itemmasterreport
            from 
            ItemMasterReport itemmasterreport
            where 1=1 
";
                // The caller's criteria are applied first, then the user's criteria from LoginDTO.
                Hql = GetItemMasterAnalysisReport(Hql, CriteriaDTO, LoginDTO);
                Hql = GetItemMasterAnalysisReport(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Orderbyfield is used only when it is non-null and made solely of letters,
                // digits, underscores, dots, commas and whitespace. "itemmasterreport.Code desc"
                // passes; "Code(1)" fails on the parentheses and falls back to the default order.
                if (Orderbyfield == null || !Regex.IsMatch(Orderbyfield, @"^[A-Za-z0-9_.,\s]+$"))
                {
                    Hql = Hql + " order by\r\n";
                    Hql = Hql + "itemmasterreport.Type,itemmasterreport.Category.Id,itemmasterreport.SubCategory.Id,itemmasterreport.ItemBrand.Id\r\n";
                }
                else
                {
                    Hql = Hql + " order by  \r\n";
                    // The accepted text is appended as it stands, so it must name properties of
                    // itemmasterreport.
                    Hql = Hql + Orderbyfield;
                }

                if (Count == false)
                {
                    // Counts every matching row across all pages, using the full query including
                    // its order by.
                    int TotalRecords = GenericLazyLoadingFrameDALObj.TotalCount(Hql, LoginDTO);

                    // The limit is strict: 20000 matching rows load normally, while 20001 throw
                    // NotFoundException.
                    if (TotalRecords > 20000)
                    {
                       throw new NotFoundException(ExceptionMessages.UNID0191);
                    }

                    // Only rows in the window from FromNumber to ToNumber are loaded.
                    IList<ItemMasterReport> ItemMasterReportList = GenericLazyLoadingFrameDALObj.GetGenericCriteriaLoadQuery<ItemMasterReport>(Hql, LoginDTO, FromNumber, ToNumber);

                    // One token is fetched per call and reused for every row's URL.
                    string Token = AlfrescoFileUploadBLLObj.GetAlfrescoToken(false);
                    for (int i = 0; i < ItemMasterReportList.Count; i++)
                    {                      
                        // Rows without a DefaultCmsId keep CmsUrl unset. The row index i is passed
                        // along with the id and token.
                        if(ItemMasterReportList[i].DefaultCmsId != null)
                        {
                            ItemMasterReportList[i].CmsUrl = AlfrescoFileUploadBLLObj.GetAlfrescoViewUrl(ItemMasterReportList[i].DefaultCmsId, i, Token);

                        } 

                    }
                    GenericLazyLoadingFrameDALObj.Commit();
                    return ItemMasterReportList;
                }
                else
                {
                    // In count mode the returned list always holds exactly one otherwise empty
                    // report object.
                    List<ItemMasterReport> ItemMasterReportList = new List<ItemMasterReport>();

                    ItemMasterReport ItemMasterReportobj = new ItemMasterReport();


                    int TotalRecords = GenericLazyLoadingFrameDALObj.TotalCount(Hql, LoginDTO);

                    // The total is carried in NumberOfReocrds. No report rows are loaded, and the
                    // 20000 limit does not apply in this branch.
                    ItemMasterReportobj.NumberOfReocrds = TotalRecords;

                    ItemMasterReportList.Add(ItemMasterReportobj);



                    GenericLazyLoadingFrameDALObj.Commit();
                    return ItemMasterReportList;

                   
                    
                }


            }
            catch (Exception Ex)
            {

                if (GenericLazyLoadingFrameDALObj != null)
                {
                    // Any failure, including the over-limit exception, rolls the session back
                    // before being rethrown.
                    GenericLazyLoadingFrameDALObj.Rollback();
                }

                throw Ex;
            }
            finally
            {
                AlfrescoFileUploadBLLObj = null;
                GenericLazyLoadingFrameDALObj = null;
            }
        }
        #endregion

        #region GetItemMasterAnalysisReport
        /// <summary>
        /// Adds item master report filters on the alias itemmasterreport. Both GetItemMasterReport
        /// calls use this table.
        /// </summary>
        public string GetItemMasterAnalysisReport(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDALObj = new CommonFunctionFrameDAL();

            try
            {
                //Check the Parameter type and set the value
                if (CriteriaDTO != null)
                {
                    // PeriodFromDate and PeriodToDate both map to ModifiedOn, so the period
                    // filters the modification date. IsBINTrackRequired maps to
                    // ISBINTRACKINGREQUIRED, and CodeCategoryId is a flat property rather than an
                    // .Id path.
                    string[,] keyName =
                    {
                        {"Category","itemmasterreport.Category.Id"},{"SubCategory","itemmasterreport.SubCategory.Id"},{"ItemGroup","itemmasterreport.ItemGroup.Id"},
                        {"ItemBrand","itemmasterreport.ItemBrand.Id"},{"ModelId","itemmasterreport.Model.Id"},
                        {"ItemId","itemmasterreport.Id"},{"ItemCode","itemmasterreport.Code"},{"ItemName","itemmasterreport.Name"},{"Type","itemmasterreport.Type"},
                        {"Status","itemmasterreport.Status"},{"PeriodFromDate","itemmasterreport.ModifiedOn"},{"PeriodToDate","itemmasterreport.ModifiedOn"},
                        {"IsPurchasable","itemmasterreport.IsPurchasable"},{"CodeCategoryId","itemmasterreport.CodeCategoryId"},{"EWVendor","itemmasterreport.EWVendor.Id"},
                        {"SupplyGroup","itemmasterreport.SupplyGroup.Id"},{"IsTransactable","itemmasterreport.IsTransactable"},{"IsStockPosting","itemmasterreport.IsStockPosting"},
                        {"IsBINTrackRequired","itemmasterreport.ISBINTRACKINGREQUIRED"}
                    };

                    // The returned text replaces Hql, so the order by that GetItemMasterReport
                    // adds afterward comes after every filter.
                    Hql = commonFunctionFrameDALObj.ApplyCriteria(Hql, keyName, CriteriaDTO, LoginDTO);

                }

                return Hql;

            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {
                commonFunctionFrameDALObj = null;
            }
        }
        #endregion
    }

}

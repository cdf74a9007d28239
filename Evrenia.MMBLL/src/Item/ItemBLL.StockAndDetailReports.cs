/*
 * Report and pick-list methods of the item business layer. Most of them create an item data-access
 * object and a common-function helper, ask the data layer for one page of rows chosen by
 * FirstNumber, MaxResult and a criteria object, and return those rows serialized as JSON. Where a
 * Count flag exists, setting it returns the first row's NumberOfRecords as text, so a caller asks
 * once for a page and once for the total. A few methods write their own SQL and run it through an
 * NHibernate lazy-loading session, committing on success and rolling back on failure. The
 * multi-SKU and multi-item methods split a comma list taken from the criteria and call
 * GetItemDetailsFromTransaction once per id, rewriting the caller's criteria in place before each
 * call, then merge the rows.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.CustomCode.Item;
using TalraVia.DTO.Item;

namespace Evrenia.MMBLL.Item
{
    public partial class ItemBLL : IItemBLL
    {
        /// <summary>
        /// Maps criteria field names to column expressions: OuId to itemou.OUId, and ItemId,
        /// ItemCode and ItemName to alias a. ApplyCriteria then works from that table, so the
        /// mapping only fits SQL that defines the aliases itemou and a. A null criteria object
        /// returns the SQL unchanged.
        /// </summary>
        string ApplyItemCriteria(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            CommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();

            if (CriteriaDTO != null)
            {
                // Each row pairs a criteria field name (column 0) with the SQL expression it is
                // matched against (column 1).
                string[,] StdSearcher = new string[,] {
                     { "OuId","itemou.OUId" },
                    { "ItemId", "a.ItemId" },
                    { "ItemCode", "a.ItemCode" },
                    { "ItemName", "a.ItemName" },
                };
                Sql = CommonFunction.ApplyCriteria(Sql, StdSearcher, CriteriaDTO, LoginDTO);
            }

            return Sql;
        }
        /// <summary>
        /// With Count false, the DAL gets false and the returned list is serialized as JSON. With
        /// Count true, the same DAL method gets true and only NumberOfRecords of row 0 is returned,
        /// for example "42". The count branch relies on the DAL returning at least one row, because
        /// indexing an empty list throws.
        /// </summary>
        public string GetItemNearingExpiry(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // The pooled helper is released in the finally block, so it is disposed on both
            // success and failure.
            PooledCommonFunctionFrameDAL CommonFunction = new PooledCommonFunctionFrameDAL();
            IItemDAL IItemDAL = new ItemDAL();
            try
            {
                string Result = "";
                #region MainData

                if (Count == false)
                {
                    var OrganisationQuery = IItemDAL.GetItemNearingExpiry(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonFunction.SerializeJson<List<ItemsNearingExpiryDTO>>(OrganisationQuery);
                }

                #endregion
                #region For Count
                else
                {

                    // Count is passed through, and here it is always true.
                    var CountTemp = IItemDAL.GetItemNearingExpiry(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = CountTemp[0].NumberOfRecords.ToString();
                }
                #endregion
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs after both the return and the rethrow, so the pooled helper never outlives
                // the call.
                CommonFunction.Dispose();
            }
        }
        /// <summary>
        /// Same page-or-count pattern as GetItemNearingExpiry, but for the where-used detail
        /// report, with rows typed as WhereUsedItemDetailReportDTD.
        /// </summary>
        public string GetWhereUsedItemDetailReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            PooledCommonFunctionFrameDAL CommonFunction = new PooledCommonFunctionFrameDAL();
            IItemDAL IItemDAL = new ItemDAL();
            try
            {
                string Result = "";
                #region MainData

                if (Count == false)
                {
                    var OrganisationQuery = IItemDAL.GetWhereUsedItemDetailReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonFunction.SerializeJson<List<WhereUsedItemDetailReportDTD>>(OrganisationQuery);
                }

                #endregion
                #region For Count
                else
                {

                    var CountTemp = IItemDAL.GetWhereUsedItemDetailReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The total comes from the first row only. Any other rows in the count result
                    // are ignored.
                    Result = CountTemp[0].NumberOfRecords.ToString();
                }
                #endregion
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunction.Dispose();
            }
        }
        /// <summary>
        /// Same page-or-count pattern for the raw material stock report. It uses a plain helper,
        /// which the finally block only drops and does not dispose.
        /// </summary>
        public string GetRawMaterialStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IItemDAL IItemDAL = new ItemDAL();
            try
            {
                string Result = "";
                #region MainData

                if (Count == false)
                {
                    var OrganisationQuery = IItemDAL.GetRawMaterialStockReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonFunction.SerializeJson<List<RawMaterialStockReportDTO>>(OrganisationQuery);
                }

                #endregion
                #region For Count
                else
                {

                    var CountTemp = IItemDAL.GetRawMaterialStockReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Row 0 must exist, or the index throws before anything is returned.
                    Result = CountTemp[0].NumberOfRecords.ToString();
                }
                #endregion
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunction = null;
                IItemDAL = null;
            }
        }

        /// <summary>
        /// There is no count mode. The DAL always gets false, and the page of ItemWithSKUListDTO
        /// rows is returned as JSON.
        /// </summary>
        public string GetItemWithSkuList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IItemDAL IItemDAL = new ItemDAL();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                var ItemSKU = IItemDAL.GetItemWithSkuList(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                return CommonFunction.SerializeJson<List<ItemWithSKUListDTO>>(ItemSKU);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                IItemDAL = null;
                CommonFunction = null;
            }
        }

        /// <summary>
        /// Page-only lookup that serializes ItemFrequencyDTO rows. The DAL count flag is fixed at
        /// false.
        /// </summary>
        public string GetItemFrequecy(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IItemDAL IItemDAL = new ItemDAL();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                var ItemFrequency = IItemDAL.GetItemFrequecy(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                return CommonFunction.SerializeJson<List<ItemFrequencyDTO>>(ItemFrequency);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                IItemDAL = null;
                CommonFunction = null;
            }
        }

        /// <summary>
        /// Page-or-count pattern for the cycle stock report. A true Count yields the first row's
        /// NumberOfRecords as a string instead of JSON.
        /// </summary>
        public string GetCycleStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IItemDAL IItemDAL = new ItemDAL();
            try
            {
                string Result = "";
                #region MainData

                if (Count == false)
                {
                    var CycleStock = IItemDAL.GetCycleStockReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonFunction.SerializeJson<List<CycleStockReportDTO>>(CycleStock);
                }

                #endregion
                #region For Count
                else
                {

                    var CountTemp = IItemDAL.GetCycleStockReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = CountTemp[0].NumberOfRecords.ToString();
                }
                #endregion
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunction = null;
                IItemDAL = null;
            }
        }

        /// <summary>
        /// Page-or-count pattern for the item alias detail report, returning either JSON rows or a
        /// record total.
        /// </summary>
        public string GetItemAliasDetailReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IItemDAL IItemDAL = new ItemDAL();
            try
            {
                string Result = "";
                #region MainData

                if (Count == false)
                {
                    var ItemAliasDetails = IItemDAL.GetItemAliasDetailReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonFunction.SerializeJson<List<ItemAliasDetailReportDTO>>(ItemAliasDetails);
                }

                #endregion
                #region For Count
                else
                {

                    var CountTemp = IItemDAL.GetItemAliasDetailReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = CountTemp[0].NumberOfRecords.ToString();
                }
                #endregion
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunction = null;
                IItemDAL = null;
            }
        }

        /// <summary>
        /// Builds its own query listing the items that appear on detail lines of documents. The
        /// query joins detail to head on DOCUMENTID and detail to item on ITEMID, then narrows it
        /// through ApplyGetSelectListItemNewDocumentWiseCriteria. It runs one page in a
        /// lazy-loading session and commits before serializing.
        /// </summary>
        public string GetSelectListItemDocumentWise(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            IList<ItemPicklistDTO> ItemPicklistDtoList = new List<ItemPicklistDTO>();
            string Result = "";
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL generics = null;
            string Sql = "";
            try
            {
                // The session is created inside try. If construction fails, generics stays null
                // and the catch skips the rollback.
                generics = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);

                // DISTINCT turns an item that sits on several detail lines into one row. The
                // statement ends in its WHERE conditions so the criteria step can extend it.
                Sql = @"SELECT DISTINCT c.ITEMID as ItemPicklistId,
            c.ITEMCODE as ItemPicklistCode,
            c.ITEMNAME as ItemPicklistName
            FROM   TMMDETAIL a,
                    TMMHEAD b,
                    MITEM C
            WHERE a.DOCUMENTID = b.DOCUMENTID
                    AND a.ITEMID = c.itemid 
";
                // Filters can reach item (c), head (b) and detail (a) columns, matching the
                // aliases used in the query above.
                Sql = ApplyGetSelectListItemNewDocumentWiseCriteria(Sql, CriteriaDTO, LoginDTO);

                ItemPicklistDtoList = generics.ExceuteSelectQuery<ItemPicklistDTO>(Sql, LoginDTO, FirstNumber, MaxResult);
                // The read is committed before the rows are serialized.
                generics.Commit();
                Result = CommonFunction.SerializeJosn(ItemPicklistDtoList);
                return Result;
            }

            catch (Exception ex)
            {
                // Rollback is attempted only when the session exists. The exception is then
                // rethrown to the caller.
                if (generics != null) { generics.Rollback(); }
                throw ex;

            }
            finally
            {
                ItemPicklistDtoList = null;
                Result = "";
                CommonFunction = null;
                generics = null;
                Sql = "";
            }
        }


        /// <summary>
        /// Takes a comma list of SKU ids from the criteria field named SKUId. For each non-empty
        /// entry, it sets every SKUId field to that id and calls GetItemDetailsFromTransaction,
        /// then appends all returned rows to one list. Example: "5,,7" triggers two lookups, for 5
        /// and then 7. Afterwards the caller's criteria holds 7 as an integer.
        /// </summary>
        public string GetMultipleSkuWiseItemDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            string SkuIdStrings = "";
            List<ItemDetailsDTO> ItemDetailsDTOList = new List<ItemDetailsDTO>();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            string Result = "";
            try
            {
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // Field names are compared in lower case, so "skuid" and "SKUID" both
                            // match. If several fields match, the last one read wins.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "SKUId".ToLower())
                            {
                                SkuIdStrings = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }

                // This also covers a null CriteriaDTO, so the loops below never dereference null
                // criteria.
                if (SkuIdStrings == "")
                {
                    throw new MethodNotAllowedException("SkuId(s) are required to load data..");
                }

               
                 // Entries are not trimmed or checked. A non-numeric entry makes Convert.ToInt32
                 // throw FormatException below, ending the whole call.
                 var SkuIdStringArray = SkuIdStrings.Split(',');

                for (int i = 0; i < SkuIdStringArray.Length; i++)
                {
                    // Empty entries from doubled or trailing commas are skipped without a lookup.
                    if (Convert.ToString(SkuIdStringArray[i]) != "")
                    {
                        for (int k = 0; k < CriteriaDTO.SectionCriteriaList.Count; k++)
                        {
                            for (int l = 0; l < CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList.Count; l++)
                            {
                                if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "SKUId".ToLower())
                                {
                                    // Replaces the string list in the caller's criteria with one
                                    // integer id. This is what scopes the next
                                    // GetItemDetailsFromTransaction call to a single SKU.
                                    CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue = Convert.ToInt32(SkuIdStringArray[i]);
                                }
                            }
                        }

                        // Each lookup returns JSON, which is deserialized back into DTOs so the
                        // rows can be merged.
                        var ItemDetailsJOSN = GetItemDetailsFromTransaction(CriteriaDTO, LoginDTO);
                        var ItemDetails = CommonFunction.JsonDeserializerString<List<ItemDetailsDTO>>(ItemDetailsJOSN);
                        // Every row returned for this SKU is kept, so one SKU can add several
                        // entries.
                        for(int m=0;m<ItemDetails.Count;m++)
                        {
                            ItemDetailsDTOList.Add(ItemDetails[m]); 
                        }
                        
                    }


                }

                 // Serializes the merged rows from all SKUs in the order the ids were listed.
                 Result = CommonFunction.SerializeJosn(ItemDetailsDTOList);
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                SkuIdStrings = "";
                ItemDetailsDTOList = null;
                CommonFunction = null;
                Result = "";
            }

        }


        /// <summary>
        /// Same split-and-loop approach as GetMultipleSkuWiseItemDetails, but driven by the ItemId
        /// field. Only the first row returned for each item is kept. Example: "3,9", where 3 yields
        /// two rows and 9 yields none, returns a one-element list holding the first row for item 3.
        /// </summary>
        public string GetMultipleItemWiseItemDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            string ItemIdStrings = "";
            List<ItemDetailsDTO> ItemDetailsDTOList = new List<ItemDetailsDTO>();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            string Result = "";
            try
            {
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ItemId".ToLower())
                            {
                                ItemIdStrings = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }

                // A missing ItemId field, or a null criteria object, leaves the string empty and
                // raises MethodNotAllowedException before any lookup.
                if (ItemIdStrings == "")
                {
                    throw new MethodNotAllowedException("ItemId(s) are required to load data..");
                }


                var ItemIdStringArray = ItemIdStrings.Split(',');

                for (int i = 0; i < ItemIdStringArray.Length; i++)
                {
                    if (Convert.ToString(ItemIdStringArray[i]) != "")
                    {
                        for (int k = 0; k < CriteriaDTO.SectionCriteriaList.Count; k++)
                        {
                            for (int l = 0; l < CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList.Count; l++)
                            {
                                if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "ItemId".ToLower())
                                {
                                    // Overwrites the caller's ItemId field with the current id as
                                    // an integer. The criteria stay changed after the method
                                    // returns.
                                    CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue = Convert.ToInt32(ItemIdStringArray[i]);
                                }
                            }
                        }

                        var ItemDetailsJOSN = GetItemDetailsFromTransaction(CriteriaDTO, LoginDTO);
                        var ItemDetails = CommonFunction.JsonDeserializerString<List<ItemDetailsDTO>>(ItemDetailsJOSN);
                       
                            // Items with no detail rows add nothing. Extra rows for one item are
                            // dropped.
                            if(ItemDetails.Count>0)
                            { ItemDetailsDTOList.Add(ItemDetails[0]); }

                       
                    }


                }

                Result = CommonFunction.SerializeJosn(ItemDetailsDTOList);
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ItemIdStrings = "";
                ItemDetailsDTOList = null;
                CommonFunction = null;
                Result = "";
            }

        }

        /// <summary>
        /// Criteria mapping for GetSelectListItemDocumentWise: item columns under c, party and
        /// party branch under head alias b, and DocumentId under detail alias a. The SQL is
        /// returned unchanged when no criteria object is given.
        /// </summary>
        string ApplyGetSelectListItemNewDocumentWiseCriteria(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            if (CriteriaDTO != null)
            {
                string[,] StdSearcher = new string[,] {{ "ItemName","c.ItemName" },                                          
                                                       { "ItemId","c.ItemId" },
                                                       { "ItemCode","c.ItemCode" },
                                                       { "PartyId","b.PartyId" },
                                                       { "PartyBranchId","b.PartyBranchId" },
                                                       { "DocumentId","a.DocumentId" }

                                                                                       };

                Sql = CommonFunction.ApplyCriteria(Sql, StdSearcher, CriteriaDTO, LoginDTO);
            }

            return Sql;
        }

        /// <summary>
        /// Get Parameterset List for Tenant Parameter Set
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetParameterSetList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IItemDAL itemDAL = new ItemDAL();
            try
            {
                string Result = "";
                // Returns the page of ParameterSetListDTO rows as JSON. The DAL's count flag is
                // passed as false.
                var Tenant = itemDAL.GetParameterSetList(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                Result = CommonFunction.SerializeJson<List<ParameterSetListDTO>>(Tenant);

                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            finally
            {
                CommonFunction = null;
                itemDAL = null;
            }
        }

        /// <summary>
        /// Get Item Quality and Specification Data Sheet
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetItemQualityandSpecificationDataSheet(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IItemDAL itemDAL = new ItemDAL();
            try
            {
                string Result = "";
                // Type is forwarded unchanged to the DAL, together with the paging values and
                // criteria.
                var Tenant = itemDAL.GetItemQualityandSpecificationDataSheet(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                Result = CommonFunction.SerializeJson<List<ItemQualityandSpecificationDataSheetDTO>>(Tenant);

                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            finally
            {
                CommonFunction = null;
                itemDAL = null;
            }
        }


        /// <summary>
        /// GetItemWipStock
        /// </summary>
        /// <param name="ItemId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetItemWipStock(int ItemId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL generics = null;
            string result = "";
            string Sql = "";
            IList<ItemWipQuantityDTO> ItemWipQuantityDTOList = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                // The session is opened without a page window. Both paging arguments below are -1.
                generics = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);
                // Lists the SKUs produced by routings of the item that are valid today (fromdate
                // up to todate inclusive), with stock from the login's work OU, in SLNO order.
                // Stock is left-joined, but the ISNULL(quantity,0) > 0 test drops SKUs with no
                // stock row or a non-positive quantity.
                Sql = @"    SELECT B.itemid AS ItemId,
           B.itemcode AS ItemCode,
           B.itemname AS ItemName,
           C.skuid as SkuId,
           C.skucode as SkuCode,
           C.skuname as SkuName,
           isnull(a.quantity,0) as Quantity,
           d.routingid as RoutingId,
           d.routingdetailid as RoutingDetailId
        FROM   vwrouting d,
               mitem b,
               msku c
               LEFT OUTER JOIN TSTOCKPOSITION a
                            ON(c.skuid = a.skuid
                                  AND a.ouid = :ouid )
        WHERE d.OUTPUTITEMID = :itemid
               AND d.OUTPUTITEMID = b.itemid
               AND d.OUTPUTSKUID = c.skuid
               AND d.fromdate <= Cast(Getdate() AS DATE)
               AND d.todate >= Cast(Getdate() AS DATE)
               AND d.OUTPUTSKUID<>- 1
               AND ISNULL(a.quantity,0) > 0   order by  d.SLNO"; //out put skuid = -1 means goods or special process issue without alternate routing hence we dont want in routing view

                // Placeholders are filled by text replacement. Example: ItemId 15 and WorkOUId 2
                // give "d.OUTPUTITEMID = 15" and "a.ouid = 2".
                Sql = Sql.Replace(":itemid", ItemId.ToString());
                Sql = Sql.Replace(":ouid", LoginDTO.WorkOUId.ToString());


                ItemWipQuantityDTOList = generics.ExceuteSelectQuery<ItemWipQuantityDTO>(Sql, LoginDTO, -1, -1);
               // Unlike the other session methods here, this one serializes before committing.
               result = CommonFunction.SerializeJosn(ItemWipQuantityDTOList);
                generics.Commit();
                return result;
            }

            catch (Exception ex)
            {
                if (generics != null) { generics.Rollback(); }
                throw ex;
            }
            finally
            {
                generics = null;
                result = "";
                Sql = "";
                ItemWipQuantityDTOList = null;
                CommonFunction = null;

            }
        }


        /// <summary>
        /// Builds an item pick list for one document. It reads documentid, name and type from the
        /// criteria, matching names case-insensitively, with the last match winning. Type 0 lists
        /// detail lines with the item's stock UOM. Type 1 first stores in #temp the detail ids that
        /// carry costing details, then lists the remaining detail lines with their transaction UOM,
        /// or the stock UOM when that is -1. The document filter and an optional code/name search
        /// are appended before one page is read.
        /// </summary>
        public string GetItemBasedOnDocument(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            string Result = "";
            IGenericLazyLoadingFrameDAL generics = null;
            string Sql = "";
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            // -1 marks a missing document, so an explicitly supplied -1 is rejected as well.
            int DocumentId = -1;
            string Name = "";
            IList<ItemPickListDTONew> ItemPickListDTOList = null;
            // With no type field, Type stays 0 and the first query is used.
            int Type = 0;
            try
            {
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "documentid".ToLower())
                            {
                                DocumentId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "name".ToLower())
                            {
                                Name = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "type".ToLower())
                            {
                                Type = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }

                if (DocumentId == -1)
                {
                    // Thrown before any session is opened.
                    throw new MethodNotAllowedException("Document must be supplied to get item filter..");
                }
                generics = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);

                if (Type == 0)
                {
                    // "where 1=1" lets ApplyItemDocumentFilter and the name search append "and
                    // ..." conditions. This query has no document condition of its own.
                    Sql = @" select
                a.DocumentDetailId as DocumentDetailId,  b.ITEMID as Id,b.ITEMCODE as Code,a.PRODUCTDESCRIPTION as Name,a.GoodQuantity as Quantity,D.UOMId as StockUOMId,D.UOMCODE as StockUOMCode, d.UomName as StockUOMName
                from
                TMMDETAIL a, MITEM b, MUOM D
                where 1=1
                and a.ITEMID=b.ITEMID
                and b.stockUOMID=d.UOMID";
                }
                else if (Type == 1)
                {
                    // Selects into #temp the detail ids on this document that have costing details
                    // of one fixed object type, where the costing was created no earlier than the
                    // head's last modification.
                    Sql = @" select 
                    b.OBJECTID 
                    into #temp
                     from
                     TCOSTING a, TCOSTINGDETAIL b,TMMDETAIL c, TMMHEAD d
                     where a.COSTINGID=b.COSTINGID
                     and b.OBJECTID=c.DOCUMENTDETAILID
                     and b.OBJECTTYPEID=-1899997854
                     and a.CREATEDON>=d.MODIFIEDON
                     and d.DocumentId IN(:documentid)  ";

                    // The document id is written as integer text inside IN(...).
                    Sql = Sql.Replace(":documentid", DocumentId.ToString());
                    // Runs the temp-table statement on its own, with no rows returned.
                    generics.ExceuteQuery(Sql, LoginDTO);

                    // Detail lines whose ids are in #temp are excluded. The join uses the
                    // transaction UOM unless it is -1, in which case it falls back to the item's
                    // stock UOM.
                    Sql = @" select
                a.DocumentDetailId as DocumentDetailId,  b.ITEMID as Id,b.ITEMCODE as Code,a.PRODUCTDESCRIPTION as Name,a.GoodQuantity as Quantity,
                D.UOMId as StockUOMId,D.UOMCODE as StockUOMCode, d.UomName as StockUOMName                  
                from
                  TMMDETAIL a,      
                  MITEM b,
                  MUOM D
                where 1=1            
                and a.ITEMID=b.ITEMID 
                and case when a.TRANSACTIONUOMID=-1 then b.stockUOMID else  a.TRANSACTIONUOMID end =d.UOMID 
                and a.DOCUMENTDETAILID not in (select * from #temp) 
";
                }
                else
                {
                    throw new MethodNotAllowedException("Type Not supported..");
                }

                // Adds the DocumentId condition on alias a, which both queries use for the detail
                // table.
                Sql = ApplyItemDocumentFilter(Sql, CriteriaDTO, LoginDTO);
                if (Name != "")
                {
                    // Both :name placeholders are replaced, with single quotes doubled. Example:
                    // O'Ring becomes '%O''Ring%' in the code test and in the name test.
                    Sql = Sql + @"
 and (b.Itemcode like '%:name%' or b.itemname like '%:name%')";
                    Sql = Sql.Replace(":name", Name.Replace("'", "''"));
                }

                // Runs in the same session as the temp-table statement. A #temp table exists only
                // in the session that created it, so a new session could not see it.
                ItemPickListDTOList = generics.ExceuteSelectQuerySameSession<ItemPickListDTONew>(Sql, LoginDTO, FirstNumber, MaxResult);
                Result = CommonFunction.SerializeJson<IList<ItemPickListDTONew>>(ItemPickListDTOList);

                // The commit comes after serialization, so a serializing error triggers the
                // rollback.
                generics.Commit();
                return Result;
            }

            catch (Exception ex)
            {
                if (generics != null) { generics.Rollback(); }
                throw ex;

            }
            finally
            {
                Result = "";
                generics = null;
                Sql = "";
                CommonFunction = null;
                ItemPickListDTOList = null;

            }
        }

        /// <summary>
        /// Maps only DocumentId to a.DocumentId. A null criteria object returns the SQL unchanged.
        /// </summary>
        string ApplyItemDocumentFilter(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            if (CriteriaDTO != null)
            {
                string[,] StdSearcher = new string[,] {{ "DocumentId","a.DocumentId" }};
                Sql = CommonFunction.ApplyCriteria(Sql, StdSearcher, CriteriaDTO, LoginDTO);
            }
            return Sql;
        }
    }
}

/*
 * Builds the filtered SQL text for stock ageing totals and wraps the stock report data-access
 * calls that return JSON pages or record counts. ApplyStockAgeingCriteriaTotal reads filter values
 * from the first criteria section and cleans each one through SqlCriteriaValue or SqlIdList. It
 * then fills the SQL's named placeholders in two passes through ChangedByNamedParam: store join
 * fragments first, then the stock-ledger and item/account condition fragments. Each report method
 * creates its own DAL objects and calls the DAL with the Count flag. It then either serializes the
 * returned list to JSON or returns the first row's NumberOfRecords as a string.
 */
using Oracle.DataAccess.Client;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.CustomCode.Stock;
using TalraVia.DTO.Stock;

using TalraVia;
using System.Net.Mail;
using LumenWorks.Framework.IO.Csv;
using Evrenia.DevadminDAL.DTO.Base;



namespace Evrenia.MMBLL.Stock
{
    public partial class StockPositionBLL:IStockPositionBLL
    {
        #region StockAgeing
        /// <summary>
        /// Returns Sql with its placeholders filled from CriteriaDTO. Only SectionCriteriaList[0]
        /// is read, so an empty section list makes the [0] index throw before any SQL is touched.
        /// Type changes two things: Type 6 leaves out the store join fragments, though the
        /// stock-ledger store condition is still added. Only Type 0 adds the account condition. A
        /// value that fails SqlIdList validation raises ArgumentException, and the catch block
        /// rethrows it.
        /// </summary>
        public string ApplyStockAgeingCriteriaTotal(int Type, string Sql, CriteriaDTO CriteriaDTO)
        {
            // One helper serves both substitution passes below; the finally block only drops this
            // local reference.
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                #region Replace Named Paremeter
                // Each filter starts as an empty string with operation In. An empty string means
                // "no filter", so if no attribute names a field, no condition is added for it.
                string OUIds = "";
                CriteriaDTO.OperationType OUIdsOperationTypeType = CriteriaDTO.OperationType.In;

                string BizTransactionTypeIds = "";
                CriteriaDTO.OperationType BizTransactionTypeIdsOperationTypeType = CriteriaDTO.OperationType.In;

                string ItemIds = "";
                CriteriaDTO.OperationType ItemIdsOperationTypeType = CriteriaDTO.OperationType.In;

                string AccountIds = "";
                CriteriaDTO.OperationType AccountIdsOperationTypeType = CriteriaDTO.OperationType.In;

                string ItemCategoryIds = "";
                CriteriaDTO.OperationType ItemCategoryIdsOperationTypeType = CriteriaDTO.OperationType.In;
                
                string ItemSubCategoryIds = "";
                CriteriaDTO.OperationType ItemSubCategoryIdsOperationTypeType = CriteriaDTO.OperationType.In;

                string ItemGroupIds = "";
                CriteriaDTO.OperationType ItemGroupIdsOperationTypeType = CriteriaDTO.OperationType.In;
                

                string ItemBrandIds = "";
                CriteriaDTO.OperationType ItemBrandIdsOperationTypeType = CriteriaDTO.OperationType.In;

                string ItemModelIds = "";
                CriteriaDTO.OperationType ItemModelIdsOperationTypeType = CriteriaDTO.OperationType.In;

                string StoreIds = "";
                CriteriaDTO.OperationType StoreIdsOperationTypeType = CriteriaDTO.OperationType.In;

                string PackIds = "";
                // This operation variable belongs to PackIds despite its doubled name; it is set
                // in the packid branch and read when the pack condition is built.
                CriteriaDTO.OperationType PackIdsIdsOperationTypeType = CriteriaDTO.OperationType.In;

                string SKUIds = "";
                CriteriaDTO.OperationType SKUIdsOperationTypeType = CriteriaDTO.OperationType.In;
                
             
                // Every attribute is tested against every field name with lower-cased, ordinal
                // string equality, so "OUID" and "OuId" both match "ouid". The names are distinct,
                // so at most one branch fires per attribute. If the same field appears twice, the
                // later attribute overwrites both the value and the operation of the earlier one.
                // A null FieldName would throw on ToLower.
                for (int icount = 0; icount < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; icount++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].FieldName.ToLower() == "ouid")
                    {
                        // The raw value is kept unescaped here; it is only made fit for SQL in the
                        // cleaning step after the loop, which must run before any fragment is
                        // built.
                        OUIds = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].FieldValue);
                        OUIdsOperationTypeType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].OperationType;
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].FieldName.ToLower() == "biztransactiontypeid")
                    {
                        BizTransactionTypeIds = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].FieldValue);
                        BizTransactionTypeIdsOperationTypeType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].OperationType;
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].FieldName.ToLower() == "itemid")
                    {
                        ItemIds = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].FieldValue);
                        ItemIdsOperationTypeType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].OperationType;
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].FieldName.ToLower() == "accountid")
                    {
                        AccountIds = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].FieldValue);
                        AccountIdsOperationTypeType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].OperationType;
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].FieldName.ToLower() == "itemcategoryid")
                    {
                        ItemCategoryIds = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].FieldValue);
                        ItemCategoryIdsOperationTypeType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].OperationType;
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].FieldName.ToLower() == "itemsubcategoryid")
                    {
                        ItemSubCategoryIds = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].FieldValue);
                        ItemSubCategoryIdsOperationTypeType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].OperationType;
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].FieldName.ToLower() == "itemgroupid")
                    {
                        ItemGroupIds = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].FieldValue);
                        ItemGroupIdsOperationTypeType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].OperationType;
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].FieldName.ToLower() == "itembrandid")
                    {
                        ItemBrandIds = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].FieldValue);
                        ItemBrandIdsOperationTypeType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].OperationType;
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].FieldName.ToLower() == "itemmodelid")
                    {
                        ItemModelIds = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].FieldValue);
                        ItemModelIdsOperationTypeType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].OperationType;
                    }

                    // The store operation type is captured but never consulted; the store
                    // condition further down always uses "in".
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].FieldName.ToLower() == "storeid")
                    {
                        StoreIds = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].FieldValue);
                        StoreIdsOperationTypeType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].OperationType;
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].FieldName.ToLower() == "packid")
                    {
                        PackIds = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].FieldValue);
                        PackIdsIdsOperationTypeType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].OperationType;
                    }


                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].FieldName.ToLower() == "skuid")
                    {
                        SKUIds = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].FieldValue);
                        SKUIdsOperationTypeType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icount].OperationType;
                    }
                    

                }

                // Cleans each value according to its operation. Like values get single quotes
                // doubled. In, EqualTo, NotEqualTo and NotIn values are rebuilt as a validated id
                // list. Any other operation type passes the value through unchanged, and no branch
                // below uses it. For example, "12, 3.50,'O'Neil'" with In becomes
                // "12,3.50,'O''Neil'", while "abc" with In throws ArgumentException.
                OUIds = SqlCriteriaValue(OUIds, OUIdsOperationTypeType);
                BizTransactionTypeIds = SqlCriteriaValue(BizTransactionTypeIds, BizTransactionTypeIdsOperationTypeType);
                ItemIds = SqlCriteriaValue(ItemIds, ItemIdsOperationTypeType);
                AccountIds = SqlCriteriaValue(AccountIds, AccountIdsOperationTypeType);
                ItemCategoryIds = SqlCriteriaValue(ItemCategoryIds, ItemCategoryIdsOperationTypeType);
                ItemSubCategoryIds = SqlCriteriaValue(ItemSubCategoryIds, ItemSubCategoryIdsOperationTypeType);
                ItemGroupIds = SqlCriteriaValue(ItemGroupIds, ItemGroupIdsOperationTypeType);
                ItemBrandIds = SqlCriteriaValue(ItemBrandIds, ItemBrandIdsOperationTypeType);
                ItemModelIds = SqlCriteriaValue(ItemModelIds, ItemModelIdsOperationTypeType);
                PackIds = SqlCriteriaValue(PackIds, PackIdsIdsOperationTypeType);
                SKUIds = SqlCriteriaValue(SKUIds, SKUIdsOperationTypeType);
                // Store ids always go through SqlIdList whatever their operation type, matching
                // the unconditional "in(...)" store condition built below.
                StoreIds = SqlIdList(StoreIds);

                string STKLEDGERWHERECon = "";
                string ITEMMASTWHERECon = "";

                string STCKLEDGERQUA = "";
                string StoreMatchingQuery = "";

                // The extra tables and join predicates are added only when a store filter exists
                // and Type is not 6. Otherwise both fragments stay empty, and their placeholders
                // receive empty text.
                if (StoreIds != "" && Type != 6)
                {
                    // The leading comma means this fragment is appended to an existing FROM list.
                    // It joins item stock and store rows to the item alias through
                    // StoreMatchingQuery.
                    STCKLEDGERQUA = ",Mitemstock itemstock,MSTORE store";
                    StoreMatchingQuery = "and    item.ItemId=itemstock.ItemId\r\nand    itemstock.StoreId=store.StoreId";
                }

                // The two name arrays must stay in step by position: the first name receives the
                // table list and the second receives the join predicates.
                string[] ReplaceStockPositionReportType_IF = { "replacestorecondition", "replacestoretablemacthing" };
                object[] ReplaceStockPositionReportType_THEN = { STCKLEDGERQUA, StoreMatchingQuery };

           
                // This first pass runs before the condition fragments exist. If the join fragment
                // itself contained one of the later placeholder names, it would still be filled by
                // the second pass.
                Sql = objCommonFunctionFrameDAL.ChangedByNamedParam(Sql, ReplaceStockPositionReportType_IF, ReplaceStockPositionReportType_THEN);
                #endregion

                #region stkledger

                // Every operation follows one mapping across all filters in this method. In and
                // EqualTo both give "in(...)", NotEqualTo and NotIn both give "not in(...)", and
                // Like gives like '%value%'. Every fragment starts with "and " and ends with CRLF,
                // so the placeholder must follow an existing predicate. For example, OUIds "5,7"
                // with In adds "and stkledger.OUID in(5,7)".
                if (OUIds != "")
                {
                    if (OUIdsOperationTypeType == CriteriaDTO.OperationType.In)
                    {
                        STKLEDGERWHERECon += "and stkledger.OUID in(" + OUIds + ")\r\n";
                    }
                    if (OUIdsOperationTypeType == CriteriaDTO.OperationType.Like)
                    {
                        // The Like value was only quote-escaped, not validated, so any text can
                        // appear between the % wildcards; for example, AB gives like '%AB%'.
                        STKLEDGERWHERECon += "and stkledger.OUID like '%" + OUIds + "%'\r\n";
                    }

                    if (OUIdsOperationTypeType == CriteriaDTO.OperationType.EqualTo)
                    {
                        // EqualTo builds the same "in" list as In, so "equal to" several ids
                        // behaves as membership in that list.
                        STKLEDGERWHERECon += "and stkledger.OUID in(" + OUIds + ")\r\n";
                    }

                    if (OUIdsOperationTypeType == CriteriaDTO.OperationType.NotEqualTo)
                    {
                        STKLEDGERWHERECon += "and stkledger.OUID not in(" + OUIds + ")\r\n";
                    }

                    if (OUIdsOperationTypeType == CriteriaDTO.OperationType.NotIn)
                    {
                        STKLEDGERWHERECon += "and stkledger.OUID not in(" + OUIds + ")\r\n";
                    }
                    

                }

                // The item id filter is applied to the stock-ledger rows through the stkledger
                // alias, not to the item master, so it is added to the stock-ledger fragment.
                if (ItemIds != "")
                {
                    if (ItemIdsOperationTypeType == CriteriaDTO.OperationType.In)
                    {
                        STKLEDGERWHERECon += "and stkledger.ItemId in(" + ItemIds + ")\r\n";
                    }
                    if (ItemIdsOperationTypeType == CriteriaDTO.OperationType.Like)
                    {
                        STKLEDGERWHERECon += "and stkledger.ItemId like '%" + ItemIds + "%'\r\n";
                    }

                    if (ItemIdsOperationTypeType == CriteriaDTO.OperationType.EqualTo)
                    {
                        STKLEDGERWHERECon += "and stkledger.ItemId in(" + ItemIds + ")\r\n";
                    }

                    if (ItemIdsOperationTypeType == CriteriaDTO.OperationType.NotEqualTo)
                    {
                        STKLEDGERWHERECon += "and stkledger.ItemId not in(" + ItemIds + ")\r\n";
                    }

                    if (ItemIdsOperationTypeType == CriteriaDTO.OperationType.NotIn)
                    {
                        STKLEDGERWHERECon += "and stkledger.ItemId not in(" + ItemIds + ")\r\n";
                    }
                    
                }
                // The transaction type filter follows the same operation mapping and is also
                // placed in the stock-ledger fragment.
                if (BizTransactionTypeIds != "")
                {
                    if (BizTransactionTypeIdsOperationTypeType == CriteriaDTO.OperationType.In)
                    {
                        STKLEDGERWHERECon += "and stkledger.BIZTRANSACTIONTYPEID in(" + BizTransactionTypeIds + ")\r\n";
                    }
                    if (BizTransactionTypeIdsOperationTypeType == CriteriaDTO.OperationType.Like)
                    {
                        STKLEDGERWHERECon += "and stkledger.BIZTRANSACTIONTYPEID like '%" + BizTransactionTypeIds + "%'\r\n";
                    }
                    if (BizTransactionTypeIdsOperationTypeType == CriteriaDTO.OperationType.EqualTo)
                    {
                        STKLEDGERWHERECon += "and stkledger.BIZTRANSACTIONTYPEID in(" + BizTransactionTypeIds + ")\r\n";
                    }

                    if (BizTransactionTypeIdsOperationTypeType == CriteriaDTO.OperationType.NotEqualTo)
                    {
                        STKLEDGERWHERECon += "and stkledger.BIZTRANSACTIONTYPEID not in(" + BizTransactionTypeIds + ")\r\n";
                    }

                    if (BizTransactionTypeIdsOperationTypeType == CriteriaDTO.OperationType.NotIn)
                    {
                        STKLEDGERWHERECon += "and stkledger.BIZTRANSACTIONTYPEID not in(" + BizTransactionTypeIds + ")\r\n";
                    }
                    
                }

               
                // Added for every Type, including 6, whenever a store filter is present. It joins
                // to StoreIds already cleaned by SqlIdList.
                if (StoreIds != "")
                {
                    STKLEDGERWHERECon += "and stkledger.STOREID  in(" + StoreIds + ")\r\n";

                }
                #endregion

                #region Item&Accounts

                // Only Type 0 filters by account through the acc alias. For any other Type, an
                // account criterion is read and cleaned but adds nothing to the SQL.
                if (Type == 0)
                {
                    //Accounts
                    if (AccountIds != "")
                    {
                        if (AccountIdsOperationTypeType == CriteriaDTO.OperationType.In)
                        {
                            ITEMMASTWHERECon += "and acc.AccountId in(" + AccountIds + ")\r\n";
                        }
                        if (AccountIdsOperationTypeType == CriteriaDTO.OperationType.Like)
                        {
                            ITEMMASTWHERECon += "and acc.AccountId like '%" + AccountIds + "%'\r\n";
                        }

                        if (AccountIdsOperationTypeType == CriteriaDTO.OperationType.EqualTo)
                        {
                            ITEMMASTWHERECon += "and acc.AccountId in(" + AccountIds + ")\r\n";
                        }

                        if (AccountIdsOperationTypeType == CriteriaDTO.OperationType.NotEqualTo)
                        {
                            ITEMMASTWHERECon += "and acc.AccountId not in(" + AccountIds + ")\r\n";
                        }

                        if (AccountIdsOperationTypeType == CriteriaDTO.OperationType.NotIn)
                        {
                            ITEMMASTWHERECon += "and acc.AccountId not in(" + AccountIds + ")\r\n";
                        }
                    }
                }

                //Item Category
                if (ItemCategoryIds != "")
                {
                    // From here on, conditions go into the item-master fragment against the item
                    // alias and apply for every Type. Category values are matched against
                    // item.CATEGORYID.
                    if (ItemCategoryIdsOperationTypeType == CriteriaDTO.OperationType.In)
                    {
                        ITEMMASTWHERECon += "and item.CATEGORYID in(" + ItemCategoryIds + ")\r\n";
                    }
                    if (ItemCategoryIdsOperationTypeType == CriteriaDTO.OperationType.Like)
                    {
                        ITEMMASTWHERECon += "and item.CATEGORYID like '%" + ItemCategoryIds + "%'\r\n";
                    }

                    if (ItemCategoryIdsOperationTypeType == CriteriaDTO.OperationType.EqualTo)
                    {
                        ITEMMASTWHERECon += "and item.CATEGORYID in(" + ItemCategoryIds + ")\r\n";
                    }

                    if (ItemCategoryIdsOperationTypeType == CriteriaDTO.OperationType.NotEqualTo)
                    {
                        ITEMMASTWHERECon += "and item.CATEGORYID not in(" + ItemCategoryIds + ")\r\n";
                    }

                    if (ItemCategoryIdsOperationTypeType == CriteriaDTO.OperationType.NotIn)
                    {
                        ITEMMASTWHERECon += "and item.CATEGORYID not in(" + ItemCategoryIds + ")\r\n";
                    }
                }

                //Item Sub- Category
                if (ItemSubCategoryIds != "")
                {
                    // Sub-category values are matched against item.SUBCATEGORYID with the same
                    // operation mapping.
                    if (ItemSubCategoryIdsOperationTypeType == CriteriaDTO.OperationType.In)
                    {
                        ITEMMASTWHERECon += "and item.SUBCATEGORYID in(" + ItemSubCategoryIds + ")\r\n";
                    }
                    if (ItemSubCategoryIdsOperationTypeType == CriteriaDTO.OperationType.Like)
                    {
                        ITEMMASTWHERECon += "and item.SUBCATEGORYID like '%" + ItemSubCategoryIds + "%'\r\n";
                    }

                    if (ItemSubCategoryIdsOperationTypeType == CriteriaDTO.OperationType.EqualTo)
                    {
                        ITEMMASTWHERECon += "and item.SUBCATEGORYID in(" + ItemSubCategoryIds + ")\r\n";
                    }

                    if (ItemSubCategoryIdsOperationTypeType == CriteriaDTO.OperationType.NotEqualTo)
                    {
                        ITEMMASTWHERECon += "and item.SUBCATEGORYID not in(" + ItemSubCategoryIds + ")\r\n";
                    }

                    if (ItemSubCategoryIdsOperationTypeType == CriteriaDTO.OperationType.NotIn)
                    {
                        ITEMMASTWHERECon += "and item.SUBCATEGORYID not in(" + ItemSubCategoryIds + ")\r\n";
                    }
                }

                //Item Group
                if (ItemGroupIds != "")
                {
                    // Group values are matched against item.ITEMGROUPID.
                    if (ItemGroupIdsOperationTypeType == CriteriaDTO.OperationType.In)
                    {
                        ITEMMASTWHERECon += "and item.ITEMGROUPID in(" + ItemGroupIds + ")\r\n";
                    }
                    if (ItemGroupIdsOperationTypeType == CriteriaDTO.OperationType.Like)
                    {
                        ITEMMASTWHERECon += "and item.ITEMGROUPID like '%" + ItemGroupIds + "%'\r\n";
                    }

                    if (ItemGroupIdsOperationTypeType == CriteriaDTO.OperationType.EqualTo)
                    {
                        ITEMMASTWHERECon += "and item.ITEMGROUPID in(" + ItemGroupIds + ")\r\n";
                    }

                    if (ItemGroupIdsOperationTypeType == CriteriaDTO.OperationType.NotEqualTo)
                    {
                        ITEMMASTWHERECon += "and item.ITEMGROUPID not in(" + ItemGroupIds + ")\r\n";
                    }

                    if (ItemGroupIdsOperationTypeType == CriteriaDTO.OperationType.NotIn)
                    {
                        ITEMMASTWHERECon += "and item.ITEMGROUPID not in(" + ItemGroupIds + ")\r\n";
                    }
                }

                //Item Brand
                if (ItemBrandIds != "")
                {
                    // Brand values are matched against item.ITEMBRANDID.
                    if (ItemBrandIdsOperationTypeType == CriteriaDTO.OperationType.In)
                    {
                        ITEMMASTWHERECon += "and item.ITEMBRANDID in(" + ItemBrandIds + ")\r\n";
                    }

                    if (ItemBrandIdsOperationTypeType == CriteriaDTO.OperationType.Like)
                    {
                        ITEMMASTWHERECon += "and item.ITEMBRANDID like '%" + ItemBrandIds + "%'\r\n";
                    }

                    if (ItemBrandIdsOperationTypeType == CriteriaDTO.OperationType.EqualTo)
                    {
                        ITEMMASTWHERECon += "and item.ITEMBRANDID in(" + ItemBrandIds + ")\r\n";
                    }

                    if (ItemBrandIdsOperationTypeType == CriteriaDTO.OperationType.NotEqualTo)
                    {
                        ITEMMASTWHERECon += "and item.ITEMBRANDID not in(" + ItemBrandIds + ")\r\n";
                    }

                    if (ItemBrandIdsOperationTypeType == CriteriaDTO.OperationType.NotIn)
                    {
                        ITEMMASTWHERECon += "and item.ITEMBRANDID not in(" + ItemBrandIds + ")\r\n";
                    }
                }

                //Item Model
                if (ItemModelIds != "")
                {
                    // Model values are matched against item.MODELID.
                    if (ItemModelIdsOperationTypeType == CriteriaDTO.OperationType.In)
                    {
                        ITEMMASTWHERECon += "and item.MODELID in(" + ItemModelIds + ")\r\n";
                    }
                    if (ItemModelIdsOperationTypeType == CriteriaDTO.OperationType.Like)
                    {
                        ITEMMASTWHERECon += "and item.MODELID like '%" + ItemModelIds + "%'\r\n";
                    }

                    if (ItemModelIdsOperationTypeType == CriteriaDTO.OperationType.EqualTo)
                    {
                        ITEMMASTWHERECon += "and item.MODELID in(" + ItemModelIds + ")\r\n";
                    }

                    if (ItemModelIdsOperationTypeType == CriteriaDTO.OperationType.NotEqualTo)
                    {
                        ITEMMASTWHERECon += "and item.MODELID not in(" + ItemModelIds + ")\r\n";
                    }

                    if (ItemModelIdsOperationTypeType == CriteriaDTO.OperationType.NotIn)
                    {
                        ITEMMASTWHERECon += "and item.MODELID not in(" + ItemModelIds + ")\r\n";
                    }
                }

                //Item Pack
                if (PackIds != "")
                {
                    // The pack filter compares against the item's DEFAULTPACKID column rather than
                    // a pack held in stock rows.
                    if (PackIdsIdsOperationTypeType == CriteriaDTO.OperationType.In)
                    {
                        ITEMMASTWHERECon += "and item.DEFAULTPACKID in(" + PackIds + ")\r\n";
                    }

                    if (PackIdsIdsOperationTypeType == CriteriaDTO.OperationType.Like)
                    {
                        ITEMMASTWHERECon += "and item.DEFAULTPACKID like '%" + PackIds + "%'\r\n";
                    }

                    if (PackIdsIdsOperationTypeType == CriteriaDTO.OperationType.EqualTo)
                    {
                        ITEMMASTWHERECon += "and item.DEFAULTPACKID in(" + PackIds + ")\r\n";
                    }

                    if (PackIdsIdsOperationTypeType == CriteriaDTO.OperationType.NotEqualTo)
                    {
                        ITEMMASTWHERECon += "and item.DEFAULTPACKID not in(" + PackIds + ")\r\n";
                    }

                    if (PackIdsIdsOperationTypeType == CriteriaDTO.OperationType.NotIn)
                    {
                        ITEMMASTWHERECon += "and item.DEFAULTPACKID not in(" + PackIds + ")\r\n";
                    }
                }

                //Item SKU
                if (SKUIds != "")
                {
                    // The SKU filter likewise compares against the item's DEFAULTSKUID column.
                    if (SKUIdsOperationTypeType == CriteriaDTO.OperationType.In)
                    {
                        ITEMMASTWHERECon += "and item.DEFAULTSKUID in(" + SKUIds + ")\r\n";
                    }

                    if (SKUIdsOperationTypeType == CriteriaDTO.OperationType.Like)
                    {
                        ITEMMASTWHERECon += "and item.DEFAULTSKUID like '%" + SKUIds + "%'\r\n";
                    }

                    if (SKUIdsOperationTypeType == CriteriaDTO.OperationType.EqualTo)
                    {
                        ITEMMASTWHERECon += "and item.DEFAULTSKUID in(" + SKUIds + ")\r\n";
                    }

                    if (SKUIdsOperationTypeType == CriteriaDTO.OperationType.NotEqualTo)
                    {
                        ITEMMASTWHERECon += "and item.DEFAULTSKUID not in(" + SKUIds + ")\r\n";
                    }

                    if (SKUIdsOperationTypeType == CriteriaDTO.OperationType.NotIn)
                    {
                        ITEMMASTWHERECon += "and item.DEFAULTSKUID not in(" + SKUIds + ")\r\n";
                    }
                }

                #endregion

                // The second pass pairs names and fragments by position. With no criteria at all,
                // both fragments are empty strings and Sql comes back with these placeholders
                // filled by nothing.
                string[] ReplaceByNamedParam = { "stkledgerreplace", "criteriareplace" };
                object[] ReplaceValue = { STKLEDGERWHERECon, ITEMMASTWHERECon};

                Sql = objCommonFunctionFrameDAL.ChangedByNamedParam(Sql, ReplaceByNamedParam, ReplaceValue);

                return Sql;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Clearing the local reference is the only cleanup; no connection or other
                // resource is closed here.
                objCommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Prepares one criteria value for the fragment its operation will produce. Null or empty
        /// input is returned as is, which keeps the "no filter" test downstream. Like doubles
        /// single quotes, so O'Hara becomes O''Hara inside '%...%'. The list operations are handed
        /// to SqlIdList, and any other operation returns the value untouched.
        /// </summary>
        private static string SqlCriteriaValue(string value, CriteriaDTO.OperationType operationType)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            if (operationType == CriteriaDTO.OperationType.Like)
                return value.Replace("'", "''");
            if (operationType == CriteriaDTO.OperationType.In || operationType == CriteriaDTO.OperationType.EqualTo
                || operationType == CriteriaDTO.OperationType.NotEqualTo || operationType == CriteriaDTO.OperationType.NotIn)
                return SqlIdList(value);
            return value;
        }

        /// <summary>
        /// Rebuilds a comma-separated id list so that it only holds quoted strings or numbers. The
        /// input is split on every comma, so a quoted token that contains a comma, such as 'a,b',
        /// breaks into two pieces that both fail validation and throw. Null or empty input is
        /// returned unchanged.
        /// </summary>
        private static string SqlIdList(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            string[] parts = value.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                // Surrounding spaces are trimmed from each token, and the result is joined back
                // with bare commas, so "1, 2" becomes "1,2".
                string part = parts[i].Trim();
                decimal number;
                // A token of two or more characters wrapped in single quotes keeps its outer
                // quotes, and any quote inside it is doubled. For example, 'O'Neil' becomes
                // 'O''Neil'. A lone ' is too short for this branch and falls through to the number
                // test, which rejects it.
                if (part.Length > 1 && part.StartsWith("'") && part.EndsWith("'"))
                    parts[i] = "'" + part.Substring(1, part.Length - 2).Replace("'", "''") + "'";
                else if (decimal.TryParse(part, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
                    parts[i] = number.ToString(CultureInfo.InvariantCulture);
                else
                    throw new ArgumentException("Invalid identifier list: " + value);
            }
            return string.Join(",", parts);
        }
        #endregion

        /// <summary>
        /// Asks the DAL for the stock position rows where the given item is used and returns them
        /// serialized to JSON; no count mode exists here.
        /// </summary>
        public string GetStockPositionItemWhereUsed(int ItemId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL objICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IStockPositionDAL objStockPositionDAL = new StockPositionDAL();
            try
            {
                string Data = "";

                List<StockPositionDTO> DTOList = objStockPositionDAL.GetStockPositionItemWhereUsed(ItemId, LoginDTO);

                Data = objICommonFunctionFrameDAL.SerializeJson(DTOList);

                return Data;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objICommonFunctionFrameDAL = null;
                objStockPositionDAL = null;
            }
        }

        /// <summary>
        /// Returns either one page of non-moving stock rows as JSON or, when Count is true, the
        /// total row count as text. Type, FirstNumber and MaxResult are passed through unchanged to
        /// the DAL.
        /// </summary>
        public string GetNonMovingReport(int Type,int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL objICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IStockPositionDAL objStockPositionDAL = new StockPositionDAL();
            try
            {
                string Result = "";
                if (!Count)
                {
                    // The paging arguments go to the DAL as given, and the whole returned list is
                    // serialized.
                    IList<NonMovingReportDTO> DTOList = objStockPositionDAL.GetNonMovingReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = objICommonFunctionFrameDAL.SerializeJson(DTOList);
                }
                else
                {
                    // The count path reads NumberOfRecords from the first returned row. An empty
                    // list would make the [0] index throw, so the DAL is expected to return at
                    // least one row in count mode.
                    IList<NonMovingReportDTO> DTOList = objStockPositionDAL.GetNonMovingReport(Type,FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = DTOList[0].NumberOfRecords.ToString();
                }
                return Result;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objICommonFunctionFrameDAL = null;
                objStockPositionDAL = null;
            }

        }

        /// <summary>
        /// Lot-wise stock report with the same two modes: a JSON page when Count is false, or the
        /// first row's NumberOfRecords as text when it is true.
        /// </summary>
        public string GetLotWiseStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL objICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IStockPositionDAL objStockPositionDAL = new StockPositionDAL();

            try
            {
                string Result = "";

                if (Count == false)
                {
                    List<LotWiseStockReportDTO> DTOList = objStockPositionDAL.GetLotWiseStockReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = objICommonFunctionFrameDAL.SerializeJson(DTOList);
                }
                else
                {
                    List<LotWiseStockReportDTO> DTOList = objStockPositionDAL.GetLotWiseStockReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // As in the other count paths, this relies on the DAL returning at least one
                    // row; an empty list throws on [0].
                    Result = DTOList[0].NumberOfRecords.ToString();
                }

                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objICommonFunctionFrameDAL = null;
                objStockPositionDAL = null;
            }
        }

        /// <summary>
        /// Day-sales inventory position report; Type is forwarded to the DAL along with the paging
        /// and criteria, and the Count flag picks JSON rows or a row count.
        /// </summary>
        public string GetDaySalesInventoryPosition(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL objICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IStockPositionDAL objStockPositionDAL = new StockPositionDAL();

            try
            {
                string Result = "";

                if (Count == false)
                {
                    List<DaySalesInventoryReportDTO> DTOList = objStockPositionDAL.GetDaySalesInventoryPosition(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = objICommonFunctionFrameDAL.SerializeJson(DTOList);
                }
                else
                {
                    List<DaySalesInventoryReportDTO> DTOList = objStockPositionDAL.GetDaySalesInventoryPosition(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The total is taken from the first row only; any further rows in the count
                    // result are ignored.
                    Result = DTOList[0].NumberOfRecords.ToString();
                }

                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objICommonFunctionFrameDAL = null;
                objStockPositionDAL = null;
            }
        }


        /// <summary>
        /// Month-wise stock ledger report, following the same pattern: serialize the page when
        /// Count is false, or return the first row's record count when it is true.
        /// </summary>
        public string GetMonthWiseStockLedgerReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL objICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IStockPositionDAL objStockPositionDAL = new StockPositionDAL();

            try
            {
                string Result = "";

                if (Count == false)
                {
                    List<MonthWiseStockLedgerReportDTO> DTOList = objStockPositionDAL.GetMonthWiseStockLedgerReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = objICommonFunctionFrameDAL.SerializeJson(DTOList);
                }
                else
                {
                    List<MonthWiseStockLedgerReportDTO> DTOList = objStockPositionDAL.GetMonthWiseStockLedgerReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = DTOList[0].NumberOfRecords.ToString();
                }

                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objICommonFunctionFrameDAL = null;
                objStockPositionDAL = null;
            }
        }
        /// <summary>
        /// Batch-wise register report, following the same pattern: DAL page serialized to JSON, or
        /// the first row's NumberOfRecords when Count is true.
        /// </summary>
        public string GetBatchWiseRegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL objICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IStockPositionDAL objStockPositionDAL = new StockPositionDAL();

            try
            {
                string Result = "";

                if (Count == false)
                {
                    List<BatchWiseRegisterReportDTO> DTOList = objStockPositionDAL.GetBatchWiseRegisterReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = objICommonFunctionFrameDAL.SerializeJson(DTOList);
                }
                else
                {
                    List<BatchWiseRegisterReportDTO> DTOList = objStockPositionDAL.GetBatchWiseRegisterReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = DTOList[0].NumberOfRecords.ToString();
                }

                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objICommonFunctionFrameDAL = null;
                objStockPositionDAL = null;
            }
        }

        /// <summary>
        /// Line-wise lot stock report. Unlike the other reports, it only ever asks the DAL for a
        /// page of rows.
        /// </summary>
        public string GetLineWiseLotStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL objICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IStockPositionDAL objStockPositionDAL = new StockPositionDAL();

            try
            {
                string Result = "";

                if (Count == false)
                {
                    List<LineWiseLotStockReportDTO> DTOList = objStockPositionDAL.GetLineWiseLotStockReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = objICommonFunctionFrameDAL.SerializeJson(DTOList);
                }
                else
                {
                    // In count mode no DAL call is made and "0" is returned, so callers always get
                    // a total of zero from this report regardless of the criteria.
                    Result = "0";
                }

                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objICommonFunctionFrameDAL = null;
                objStockPositionDAL = null;
            }
        }
    }
}

/*
 * Rewrites a stock-ageing SQL template by filling named placeholders with filter clauses taken
 * from a criteria DTO. ApplyStockAgeingCriteria reads the first section's attribute list into one
 * value and one operation type per known field. It then builds two strings of "and ..."
 * predicates: one against the stkledger alias, and one against the item, acc and store aliases.
 * Placeholder substitution goes through CommonFunctionFrameDAL.ChangedByNamedParam in two passes:
 * first the store join fragments, then the two predicate strings. The private helpers SqlInList,
 * SqlLiteral and SqlText turn raw criteria text into SQL literals, doubling single quotes and
 * leaving numeric tokens unquoted.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Data.SqlClient;
using System.Data.OleDb;
using Evrenia.FrameworkDAL; 

using Evrenia.FrameworkBLL;
using Evrenia.AdminBLL;
using TalraVia;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace Evrenia.MMBLL.Stock{
    /// <summary>
    /// BLL related to the StockPosition window
    /// </summary>
    public partial class StockPositionBLL : IStockPositionBLL
    {
        /// <summary>
        /// Returns Sql with its placeholders replaced. Type selects variants: only 0 adds the
        /// account filter, and 6 leaves the store join fragments empty even when a store filter is
        /// given. The caller must pass a CriteriaDTO whose SectionCriteriaList has at least one
        /// entry, because only index 0 is read and an empty list throws before any substitution.
        /// Fields that are absent from the criteria, or present with an empty value, add no clause.
        /// </summary>
        public string ApplyStockAgeingCriteria(int Type, string Sql, CriteriaDTO CriteriaDTO)
        {
            // A fresh DAL helper is created on each call and is used only for the two placeholder
            // substitutions below.
            ICommonFunctionFrameDAL ObjCommonFunctionFrame = new CommonFunctionFrameDAL();
            try
            {
                // Each filter field keeps its raw value text and its operation type. The empty
                // string means no filter, and In is only a default that matters once a value is
                // set.
                string OUID = ""; CriteriaDTO.OperationType OUIDOperationType = CriteriaDTO.OperationType.In;
                string BIZTRANSACTIONTYPEID = ""; CriteriaDTO.OperationType BIZTRANSACTIONTYPEIDOperationType = CriteriaDTO.OperationType.In;
                string ITEMID = ""; CriteriaDTO.OperationType ITEMIDOperationType = CriteriaDTO.OperationType.In;
                string ACCOUNTID = ""; CriteriaDTO.OperationType ACCOUNTIDOperationType = CriteriaDTO.OperationType.In;
                string CATEGORYID = ""; CriteriaDTO.OperationType CATEGORYIDOperationType = CriteriaDTO.OperationType.In;
                string SUBCATEGORYID = ""; CriteriaDTO.OperationType SUBCATEGORYIDOperationType = CriteriaDTO.OperationType.In;
                string ITEMGROUPID = ""; CriteriaDTO.OperationType ITEMGROUPIDOperationType = CriteriaDTO.OperationType.In;
                string ITEMBRANDID = ""; CriteriaDTO.OperationType ITEMBRANDIDOperationType = CriteriaDTO.OperationType.In;
                string ITEMMODELID = ""; CriteriaDTO.OperationType ITEMMODELIDOperationType = CriteriaDTO.OperationType.In;
                string STOREID = ""; CriteriaDTO.OperationType STOREIDOperationType = CriteriaDTO.OperationType.In;
                string PACKID = ""; CriteriaDTO.OperationType PACKIDOperationType = CriteriaDTO.OperationType.In;
                string SKUID = ""; CriteriaDTO.OperationType SKUIDOperationType = CriteriaDTO.OperationType.In;                
                // Scans every attribute in the first section. When a field name appears more than
                // once, the later entry overwrites the earlier value and operation type. Names not
                // checked below are ignored.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    // Names are compared after ToLower, so OUID and ouid both match; a null
                    // FieldName would throw here.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                    {
                        // Convert.ToString on a null FieldValue yields an empty string, and the
                        // field is then skipped when clauses are built.
                        OUID = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        OUIDOperationType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].OperationType;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "biztransactiontypeid")
                    {
                        BIZTRANSACTIONTYPEID = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        BIZTRANSACTIONTYPEIDOperationType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].OperationType;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemid")
                    {
                        ITEMID = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        ITEMIDOperationType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].OperationType;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "accountid")
                    {
                        ACCOUNTID = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        ACCOUNTIDOperationType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].OperationType;
                    }
                    // The criteria name itemcategoryid feeds CATEGORYID, which becomes
                    // item.CATEGORYID below; likewise itemsubcategoryid feeds SUBCATEGORYID.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemcategoryid")
                    {
                        CATEGORYID = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        CATEGORYIDOperationType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].OperationType;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemsubcategoryid")
                    {
                        SUBCATEGORYID = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        SUBCATEGORYIDOperationType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].OperationType;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemgroupid")
                    {
                        ITEMGROUPID = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        ITEMGROUPIDOperationType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].OperationType;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itembrandid")
                    {
                        ITEMBRANDID = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        ITEMBRANDIDOperationType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].OperationType;
                    }
                    // itemmodelid is written against item.MODELID, not against a column named
                    // after the criteria field.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemmodelid")
                    {
                        ITEMMODELID = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        ITEMMODELIDOperationType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].OperationType;
                    }
                    // STOREID drives three things below: the join fragments, an in-list on
                    // stkledger.STOREID, and an operation-specific clause on store.StoreId.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "storeid")
                    {
                        STOREID = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        STOREIDOperationType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].OperationType;
                    }
                    // packid and skuid filter the item's DEFAULTPACKID and DEFAULTSKUID columns
                    // rather than any stock-ledger column.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "packid")
                    {
                        PACKID = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        PACKIDOperationType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].OperationType;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "skuid")
                    {
                        SKUID = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        SKUIDOperationType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].OperationType;
                    }
                }
                // stkledgerreplace collects predicates on the stkledger alias, and criteriareplace
                // collects those on item, acc and store. Each clause starts with "and " and ends
                // with CRLF, so both strings can follow an existing WHERE condition, and each
                // stays empty when no filter applies to it.
                string stkledgerreplace = "";
                string criteriareplace = "";

                string storecondition = ""; string storetablemacthing = "";
                // The extra Mitemstock and MSTORE tables and their join conditions are added only
                // when a store filter exists and Type is not 6. Otherwise both placeholders are
                // replaced with empty strings.
                if (STOREID != "" && Type != 6)
                {
                    storecondition = ",Mitemstock itemstock,MSTORE store";
                    storetablemacthing = "and    item.ItemId=itemstock.ItemId\r\nand    itemstock.StoreId=store.StoreId";
                }
                // The placeholder names and their values are built in matching order, so adding a
                // placeholder means adding to both arrays at the same position.
                string[] str = new string[] { "replacestorecondition", "replacestoretablemacthing" };
                object[] obj = new object[] { storecondition, storetablemacthing };
                // This first substitution runs before the predicate strings are built; the second
                // call below works on the Sql already rewritten here.
                Sql = ObjCommonFunctionFrame.ChangedByNamedParam(Sql, str, obj);
                // Each operation type maps to one clause shape. For example, OUID text 1,2 with In
                // gives "and stkledger.OUID in(1,2)", with NotIn gives "not in(1,2)", and with
                // EqualTo gives a LIKE on '%1,2%'. An operation type outside these five adds
                // nothing.
                if (OUID != "")
                {
                    if (OUIDOperationType == CriteriaDTO.OperationType.In)
                    {
                        stkledgerreplace = stkledgerreplace + "and stkledger.OUID in(" + SqlInList(OUID) + ")\r\n";
                    }
                    // Here the value is not split on commas; SqlText only doubles quotes, so the
                    // whole text is matched as one pattern.
                    if (OUIDOperationType == CriteriaDTO.OperationType.EqualTo)
                    {
                        stkledgerreplace = stkledgerreplace + "and stkledger.OUID like '%" + SqlText(OUID) + "%'\r\n";
                    }
                    // EqualToAndSupAll produces the same in-list as In for this field.
                    if (OUIDOperationType == CriteriaDTO.OperationType.EqualToAndSupAll)
                    {
                        stkledgerreplace = stkledgerreplace + "and stkledger.OUID in(" + SqlInList(OUID) + ")\r\n";
                    }
                    // EqualToAndInf yields the same not in list as NotIn.
                    if (OUIDOperationType == CriteriaDTO.OperationType.EqualToAndInf)
                    {
                        stkledgerreplace = stkledgerreplace + "and stkledger.OUID not in(" + SqlInList(OUID) + ")\r\n";
                    }
                    if (OUIDOperationType == CriteriaDTO.OperationType.NotIn)
                    {
                        stkledgerreplace = stkledgerreplace + "and stkledger.OUID not in(" + SqlInList(OUID) + ")\r\n";
                    }
                }
                // ITEMID and BIZTRANSACTIONTYPEID follow the same five-way mapping as OUID, all
                // against stkledger columns.
                if (ITEMID != "")
                {
                    if (ITEMIDOperationType == CriteriaDTO.OperationType.In)
                    {
                        stkledgerreplace = stkledgerreplace + "and stkledger.ItemId in(" + SqlInList(ITEMID) + ")\r\n";
                    }
                    if (ITEMIDOperationType == CriteriaDTO.OperationType.EqualTo)
                    {
                        stkledgerreplace = stkledgerreplace + "and stkledger.ItemId like '%" + SqlText(ITEMID) + "%'\r\n";
                    }
                    if (ITEMIDOperationType == CriteriaDTO.OperationType.EqualToAndSupAll)
                    {
                        stkledgerreplace = stkledgerreplace + "and stkledger.ItemId in(" + SqlInList(ITEMID) + ")\r\n";
                    }
                    if (ITEMIDOperationType == CriteriaDTO.OperationType.EqualToAndInf)
                    {
                        stkledgerreplace = stkledgerreplace + "and stkledger.ItemId not in(" + SqlInList(ITEMID) + ")\r\n";
                    }
                    if (ITEMIDOperationType == CriteriaDTO.OperationType.NotIn)
                    {
                        stkledgerreplace = stkledgerreplace + "and stkledger.ItemId not in(" + SqlInList(ITEMID) + ")\r\n";
                    }
                }
                if (BIZTRANSACTIONTYPEID != "")
                {
                    if (BIZTRANSACTIONTYPEIDOperationType == CriteriaDTO.OperationType.In)
                    {
                        stkledgerreplace = stkledgerreplace + "and stkledger.BIZTRANSACTIONTYPEID in(" + SqlInList(BIZTRANSACTIONTYPEID) + ")\r\n";
                    }
                    if (BIZTRANSACTIONTYPEIDOperationType == CriteriaDTO.OperationType.EqualTo)
                    {
                        stkledgerreplace = stkledgerreplace + "and stkledger.BIZTRANSACTIONTYPEID like '%" + SqlText(BIZTRANSACTIONTYPEID) + "%'\r\n";
                    }
                    if (BIZTRANSACTIONTYPEIDOperationType == CriteriaDTO.OperationType.EqualToAndSupAll)
                    {
                        stkledgerreplace = stkledgerreplace + "and stkledger.BIZTRANSACTIONTYPEID in(" + SqlInList(BIZTRANSACTIONTYPEID) + ")\r\n";
                    }
                    if (BIZTRANSACTIONTYPEIDOperationType == CriteriaDTO.OperationType.EqualToAndInf)
                    {
                        stkledgerreplace = stkledgerreplace + "and stkledger.BIZTRANSACTIONTYPEID not in(" + SqlInList(BIZTRANSACTIONTYPEID) + ")\r\n";
                    }
                    if (BIZTRANSACTIONTYPEIDOperationType == CriteriaDTO.OperationType.NotIn)
                    {
                        stkledgerreplace = stkledgerreplace + "and stkledger.BIZTRANSACTIONTYPEID not in(" + SqlInList(BIZTRANSACTIONTYPEID) + ")\r\n";
                    }
                }
                // The store value is applied to stkledger.STOREID as an in-list whatever
                // STOREIDOperationType is. The operation-specific store clause is added to
                // criteriareplace further down.
                if (STOREID != "")
                {
                    stkledgerreplace = stkledgerreplace + "and stkledger.STOREID  in(" + SqlInList(STOREID) + ")\r\n";
                }

                // The account filter on the acc alias is emitted only for Type 0; for other Type
                // values ACCOUNTID adds no clause.
                if (Type == 0)
                {
                    if (ACCOUNTID != "")
                    {
                        if (ACCOUNTIDOperationType == CriteriaDTO.OperationType.In)
                        {
                            criteriareplace = criteriareplace + "and acc.AccountId in(" + SqlInList(ACCOUNTID) + ")\r\n";
                        }
                        if (ACCOUNTIDOperationType == CriteriaDTO.OperationType.EqualTo)
                        {
                            criteriareplace = criteriareplace + "and acc.AccountId like '%" + SqlText(ACCOUNTID) + "%'\r\n";
                        }
                        if (ACCOUNTIDOperationType == CriteriaDTO.OperationType.EqualToAndSupAll)
                        {
                            criteriareplace = criteriareplace + "and acc.AccountId in(" + SqlInList(ACCOUNTID) + ")\r\n";
                        }
                        if (ACCOUNTIDOperationType == CriteriaDTO.OperationType.EqualToAndInf)
                        {
                            criteriareplace = criteriareplace + "and acc.AccountId not in(" + SqlInList(ACCOUNTID) + ")\r\n";
                        }
                        if (ACCOUNTIDOperationType == CriteriaDTO.OperationType.NotIn)
                        {
                            criteriareplace = criteriareplace + "and acc.AccountId not in(" + SqlInList(ACCOUNTID) + ")\r\n";
                        }
                    }
                }
                // The remaining filters go into criteriareplace, mostly against the item alias,
                // and use the same mapping as the stock-ledger filters.
                if (CATEGORYID != "")
                {
                    if (CATEGORYIDOperationType == CriteriaDTO.OperationType.In)
                    {
                        criteriareplace = criteriareplace + "and item.CATEGORYID in(" + SqlInList(CATEGORYID) + ")\r\n";
                    }
                    if (CATEGORYIDOperationType == CriteriaDTO.OperationType.EqualTo)
                    {
                        criteriareplace = criteriareplace + "and item.CATEGORYID like '%" + SqlText(CATEGORYID) + "%'\r\n";
                    }
                    if (CATEGORYIDOperationType == CriteriaDTO.OperationType.EqualToAndSupAll)
                    {
                        criteriareplace = criteriareplace + "and item.CATEGORYID in(" + SqlInList(CATEGORYID) + ")\r\n";
                    }
                    if (CATEGORYIDOperationType == CriteriaDTO.OperationType.EqualToAndInf)
                    {
                        criteriareplace = criteriareplace + "and item.CATEGORYID not in(" + SqlInList(CATEGORYID) + ")\r\n";
                    }
                    if (CATEGORYIDOperationType == CriteriaDTO.OperationType.NotIn)
                    {
                        criteriareplace = criteriareplace + "and item.CATEGORYID not in(" + SqlInList(CATEGORYID) + ")\r\n";
                    }
                }
                if (SUBCATEGORYID != "")
                {
                    if (SUBCATEGORYIDOperationType == CriteriaDTO.OperationType.In)
                    {
                        criteriareplace = criteriareplace + "and item.SUBCATEGORYID in(" + SqlInList(SUBCATEGORYID) + ")\r\n";
                    }
                    if (SUBCATEGORYIDOperationType == CriteriaDTO.OperationType.EqualTo)
                    {
                        criteriareplace = criteriareplace + "and item.SUBCATEGORYID like '%" + SqlText(SUBCATEGORYID) + "%'\r\n";
                    }
                    if (SUBCATEGORYIDOperationType == CriteriaDTO.OperationType.EqualToAndSupAll)
                    {
                        criteriareplace = criteriareplace + "and item.SUBCATEGORYID in(" + SqlInList(SUBCATEGORYID) + ")\r\n";
                    }
                    if (SUBCATEGORYIDOperationType == CriteriaDTO.OperationType.EqualToAndInf)
                    {
                        criteriareplace = criteriareplace + "and item.SUBCATEGORYID not in(" + SqlInList(SUBCATEGORYID) + ")\r\n";
                    }
                    if (SUBCATEGORYIDOperationType == CriteriaDTO.OperationType.NotIn)
                    {
                        criteriareplace = criteriareplace + "and item.SUBCATEGORYID not in(" + SqlInList(SUBCATEGORYID) + ")\r\n";
                    }
                }
                if (ITEMGROUPID != "")
                {
                    if (ITEMGROUPIDOperationType == CriteriaDTO.OperationType.In)
                    {
                        criteriareplace = criteriareplace + "and item.ITEMGROUPID in(" + SqlInList(ITEMGROUPID) + ")\r\n";
                    }
                    if (ITEMGROUPIDOperationType == CriteriaDTO.OperationType.EqualTo)
                    {
                        criteriareplace = criteriareplace + "and item.ITEMGROUPID like '%" + SqlText(ITEMGROUPID) + "%'\r\n";
                    }
                    if (ITEMGROUPIDOperationType == CriteriaDTO.OperationType.EqualToAndSupAll)
                    {
                        criteriareplace = criteriareplace + "and item.ITEMGROUPID in(" + SqlInList(ITEMGROUPID) + ")\r\n";
                    }
                    if (ITEMGROUPIDOperationType == CriteriaDTO.OperationType.EqualToAndInf)
                    {
                        criteriareplace = criteriareplace + "and item.ITEMGROUPID not in(" + SqlInList(ITEMGROUPID) + ")\r\n";
                    }
                    if (ITEMGROUPIDOperationType == CriteriaDTO.OperationType.NotIn)
                    {
                        criteriareplace = criteriareplace + "and item.ITEMGROUPID not in(" + SqlInList(ITEMGROUPID) + ")\r\n";
                    }
                }
                if (ITEMBRANDID != "")
                {
                    if (ITEMBRANDIDOperationType == CriteriaDTO.OperationType.In)
                    {
                        criteriareplace = criteriareplace + "and item.ITEMBRANDID in(" + SqlInList(ITEMBRANDID) + ")\r\n";
                    }
                    if (ITEMBRANDIDOperationType == CriteriaDTO.OperationType.EqualTo)
                    {
                        criteriareplace = criteriareplace + "and item.ITEMBRANDID like '%" + SqlText(ITEMBRANDID) + "%'\r\n";
                    }
                    if (ITEMBRANDIDOperationType == CriteriaDTO.OperationType.EqualToAndSupAll)
                    {
                        criteriareplace = criteriareplace + "and item.ITEMBRANDID in(" + SqlInList(ITEMBRANDID) + ")\r\n";
                    }
                    if (ITEMBRANDIDOperationType == CriteriaDTO.OperationType.EqualToAndInf)
                    {
                        criteriareplace = criteriareplace + "and item.ITEMBRANDID not in(" + SqlInList(ITEMBRANDID) + ")\r\n";
                    }
                    if (ITEMBRANDIDOperationType == CriteriaDTO.OperationType.NotIn)
                    {
                        criteriareplace = criteriareplace + "and item.ITEMBRANDID not in(" + SqlInList(ITEMBRANDID) + ")\r\n";
                    }
                }
                if (ITEMMODELID != "")
                {
                    if (ITEMMODELIDOperationType == CriteriaDTO.OperationType.In)
                    {
                        criteriareplace = criteriareplace + "and item.MODELID in(" + SqlInList(ITEMMODELID) + ")\r\n";
                    }
                    if (ITEMMODELIDOperationType == CriteriaDTO.OperationType.EqualTo)
                    {
                        criteriareplace = criteriareplace + "and item.MODELID like '%" + SqlText(ITEMMODELID) + "%'\r\n";
                    }
                    if (ITEMMODELIDOperationType == CriteriaDTO.OperationType.EqualToAndSupAll)
                    {
                        criteriareplace = criteriareplace + "and item.MODELID in(" + SqlInList(ITEMMODELID) + ")\r\n";
                    }
                    if (ITEMMODELIDOperationType == CriteriaDTO.OperationType.EqualToAndInf)
                    {
                        criteriareplace = criteriareplace + "and item.MODELID not in(" + SqlInList(ITEMMODELID) + ")\r\n";
                    }
                    if (ITEMMODELIDOperationType == CriteriaDTO.OperationType.NotIn)
                    {
                        criteriareplace = criteriareplace + "and item.MODELID not in(" + SqlInList(ITEMMODELID) + ")\r\n";
                    }
                }
                // This clause references the store alias, which the storecondition fragment above
                // introduces for Type values other than 6.
                if (STOREID != "")
                {
                    if (STOREIDOperationType == CriteriaDTO.OperationType.In)
                    {
                        criteriareplace = criteriareplace + "and store.StoreId in(" + SqlInList(STOREID) + ")\r\n";
                    }
                    if (STOREIDOperationType == CriteriaDTO.OperationType.EqualTo)
                    {
                        criteriareplace = criteriareplace + "and store.StoreId like '%" + SqlText(STOREID) + "%'\r\n";
                    }
                    if (STOREIDOperationType == CriteriaDTO.OperationType.EqualToAndSupAll)
                    {
                        criteriareplace = criteriareplace + "and store.StoreId in(" + SqlInList(STOREID) + ")\r\n";
                    }
                    if (STOREIDOperationType == CriteriaDTO.OperationType.EqualToAndInf)
                    {
                        criteriareplace = criteriareplace + "and store.StoreId not in(" + SqlInList(STOREID) + ")\r\n";
                    }
                    if (STOREIDOperationType == CriteriaDTO.OperationType.NotIn)
                    {
                        criteriareplace = criteriareplace + "and store.StoreId not in(" + SqlInList(STOREID) + ")\r\n";
                    }
                }
                if (PACKID != "")
                {
                    if (PACKIDOperationType == CriteriaDTO.OperationType.In)
                    {
                        criteriareplace = criteriareplace + "and item.DEFAULTPACKID in(" + SqlInList(PACKID) + ")\r\n";
                    }
                    if (PACKIDOperationType == CriteriaDTO.OperationType.EqualTo)
                    {
                        criteriareplace = criteriareplace + "and item.DEFAULTPACKID like '%" + SqlText(PACKID) + "%'\r\n";
                    }
                    if (PACKIDOperationType == CriteriaDTO.OperationType.EqualToAndSupAll)
                    {
                        criteriareplace = criteriareplace + "and item.DEFAULTPACKID in(" + SqlInList(PACKID) + ")\r\n";
                    }
                    if (PACKIDOperationType == CriteriaDTO.OperationType.EqualToAndInf)
                    {
                        criteriareplace = criteriareplace + "and item.DEFAULTPACKID not in(" + SqlInList(PACKID) + ")\r\n";
                    }
                    if (PACKIDOperationType == CriteriaDTO.OperationType.NotIn)
                    {
                        criteriareplace = criteriareplace + "and item.DEFAULTPACKID not in(" + SqlInList(PACKID) + ")\r\n";
                    }
                }
                if (SKUID != "")
                {
                    if (SKUIDOperationType == CriteriaDTO.OperationType.In)
                    {
                        criteriareplace = criteriareplace + "and item.DEFAULTSKUID in(" + SqlInList(SKUID) + ")\r\n";
                    }
                    if (SKUIDOperationType == CriteriaDTO.OperationType.EqualTo)
                    {
                        criteriareplace = criteriareplace + "and item.DEFAULTSKUID like '%" + SqlText(SKUID) + "%'\r\n";
                    }
                    if (SKUIDOperationType == CriteriaDTO.OperationType.EqualToAndSupAll)
                    {
                        criteriareplace = criteriareplace + "and item.DEFAULTSKUID in(" + SqlInList(SKUID) + ")\r\n";
                    }
                    if (SKUIDOperationType == CriteriaDTO.OperationType.EqualToAndInf)
                    {
                        criteriareplace = criteriareplace + "and item.DEFAULTSKUID not in(" + SqlInList(SKUID) + ")\r\n";
                    }
                    if (SKUIDOperationType == CriteriaDTO.OperationType.NotIn)
                    {
                        criteriareplace = criteriareplace + "and item.DEFAULTSKUID not in(" + SqlInList(SKUID) + ")\r\n";
                    }
                }
                // In the second substitution pass, the two predicate strings replace their named
                // placeholders; each is empty when no matching filter was set.
                string[] str2 = new string[] { "stkledgerreplace", "criteriareplace" };
                object[] obj2 = new object[] { stkledgerreplace, criteriareplace };
                // The returned string is the template after both passes; no query is executed
                // here.
                Sql = ObjCommonFunctionFrame.ChangedByNamedParam(Sql, str2, obj2);
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ObjCommonFunctionFrame = null;
            }
        }

        /// <summary>
        /// Escapes text for use inside a single-quoted SQL literal by doubling each single quote,
        /// so O'Neil becomes O''Neil. A null value throws.
        /// </summary>
        private static string SqlText(string value)
        {
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Splits a comma-separated list into SQL literals, ignoring commas between single quotes.
        /// Tracing 10,'A,B',C: the first comma ends token 10, and the comma inside 'A,B' is kept
        /// because quoted is true. The result is 10,'A,B','C'.
        /// </summary>
        private static string SqlInList(string values)
        {
            List<string> items = new List<string>();
            StringBuilder token = new StringBuilder();
            // quoted flips on every single quote, so a doubled quote such as O''Brien flips twice
            // and leaves the state unchanged.
            bool quoted = false;
            foreach (char c in values)
            {
                if (c == '\'')
                    quoted = !quoted;
                // Only an unquoted comma ends a token, and the comma itself is not copied. Any
                // other character, quotes included, is kept for SqlLiteral to handle.
                if (c == ',' && !quoted)
                {
                    items.Add(SqlLiteral(token.ToString()));
                    token.Clear();
                }
                else
                    token.Append(c);
            }
            // The last token is added after the loop, so input without commas yields one literal.
            // A trailing comma yields an extra empty literal, so 1, becomes 1,''.
            items.Add(SqlLiteral(token.ToString()));
            return string.Join(",", items);
        }

        /// <summary>
        /// Turns one list token into a SQL literal: numbers stay bare, and everything else becomes
        /// a quoted string with its quotes doubled.
        /// </summary>
        private static string SqlLiteral(string value)
        {
            // Trimming drops the spaces around list items, such as the one after the comma in 1,
            // 2.
            string v = value.Trim();
            decimal number;
            // Invariant-culture parsing with NumberStyles.Number accepts a sign and a '.' decimal
            // point, so -5 or 3.25 are returned unquoted. Text such as 12ab falls through to
            // quoting.
            if (decimal.TryParse(v, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
                return v;
            // A token already wrapped in quotes is unwrapped and its doubled quotes collapsed. So
            // 'O''Brien' becomes O'Brien and is then re-escaped once, not twice.
            if (v.Length >= 2 && v[0] == '\'' && v[v.Length - 1] == '\'')
                v = v.Substring(1, v.Length - 2).Replace("''", "'");
            // Non-numeric tokens always come back quoted here, so an empty token becomes ''.
            return "'" + SqlText(v) + "'";
        }
    }
}

/*
 * Builds raw SQL text for two indent pick lists, runs it through the generic lazy-loading DAL, and
 * copies each row into an IndentPicklistDTO. IndentPicklist lists open indent details with
 * planned, produced, good, rejected, balance and previous-step quantities. IndentPicklistRework
 * lists details that carry a rework quantity. Both entry points follow the same order: scan the
 * search fields, add criteria through their ApplyIndent* helper (once for the request, once for
 * LoginDTO.UserCriteriaDTO), substitute :ouid, append ORDER BY, execute, commit, and keep only
 * rows whose ResourcePunchStatus is 0. The four ApplyIndent* helpers have the same body and differ
 * only in the column map they pass to ApplyCriteria.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.Indent;

namespace TalraVia.CustomCode.Production
{
    public partial class ProductionDAL : IProductionDAL
    {
        /// <summary>
        /// Returns pick-list rows for indent details that still have quantity left to produce.
        /// CriteriaDTO may be null, which means no search fields and no request criteria. LoginDTO
        /// must not be null, because its UserCriteriaDTO, WorkOUId and WorkPeriodId are read and
        /// its flags are written.
        /// </summary>
        public List<IndentPicklistDTO> IndentPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            string IndentNumber, DocumentNumber, Hql, ItemCode, ItemName, SKUName, ProcessName, NestingPlanCode, ReferenceNo, WorkOrderNumber;
            // Stays empty unless at least one recognised search field has a non-empty value; it
            // then holds "and (", which opens the OR group of search terms closed at the end of
            // the build.
            var whereCriteria = "";
            try
            {
                IndentNumber = "";
                DocumentNumber = "";
                Hql = "";
                ItemCode = "";
                ItemName = "";
                SKUName = "";
                ProcessName = "";
                NestingPlanCode = "";
                ReferenceNo = "";
                WorkOrderNumber = "";

                // Each FieldName is lower-cased before comparison, so "ItemCode" and "itemcode"
                // match the same way. FieldName must not be null, since ToLower is called on it.
                // If a field appears more than once across sections, the last value read wins.
                if (CriteriaDTO != null)
                {
                    for (int k = 0; k < CriteriaDTO.SectionCriteriaList.Count; k++)
                    {
                        for (int i = 0; i < CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList.Count; i++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldName.ToLower() == "number")
                            {
                                // Convert.ToString returns an empty string for a null FieldValue,
                                // so a null value counts as no filter. A later entry with an empty
                                // value does not clear whereCriteria once an earlier field has set
                                // it.
                                IndentNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldValue);
                                if (IndentNumber != "")
                                    whereCriteria = "and (";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldName.ToLower() == "workordernumber")
                            {
                                // The workordernumber field is stored on its own but is later
                                // matched against ind.IndentNumber with equality rather than LIKE.
                                WorkOrderNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldValue);
                                if (WorkOrderNumber != "")
                                    whereCriteria = "and (";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldName.ToLower() == "documentnumber")
                            {
                                DocumentNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldValue);
                                if (DocumentNumber != "")
                                    whereCriteria = "and (";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldName.ToLower() == "itemcode")
                            {
                                ItemCode = Convert.ToString(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldValue);
                                if (ItemCode != "")
                                    whereCriteria = "and (";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldName.ToLower() == "itemname")
                            {
                                ItemName = Convert.ToString(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldValue);
                                if (ItemName != "")
                                    whereCriteria = "and (";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldName.ToLower() == "skuname")
                            {
                                SKUName = Convert.ToString(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldValue);
                                if (SKUName != "")
                                    whereCriteria = "and (";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldName.ToLower() == "processname")
                            {
                                ProcessName = Convert.ToString(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldValue);
                                if (ProcessName != "")
                                    whereCriteria = "and (";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldName.ToLower() == "nestingplancode")
                            {
                                NestingPlanCode = Convert.ToString(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldValue);
                                if (NestingPlanCode != "")
                                    whereCriteria = "and (";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldName.ToLower() == "referencenumber")
                            {
                                ReferenceNo = Convert.ToString(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldValue);
                                if (ReferenceNo != "")
                                    whereCriteria = "and (";
                            }
                        }
                    }
                }

                // Base query: one row per posted indent detail, joined to its indent, nesting
                // plan, MM document, SKU, item, process, routing and work centre. The OUTER APPLY
                // named prev sums produced, excess/shortage and MM received over rows with the
                // same combine indent and item at the routing step one below this row's (step 3
                // reads step 2). An aggregate with no GROUP BY always returns one row, so when no
                // earlier step exists the sums are NULL and Isnull turns them into 0.
                Hql = "SELECT ind.INDENTID                                                                                       AS Id,  \r\n" +
            "            ind.INDENTNUMBER                                                                                           AS IndentNumber,  \r\n" +
            "            ind.INDENTDATE                                                                                             AS IndentDate,  \r\n" +
            "            ind.REFERENCENUMBER                                                                                        AS ReferenceNumber,  \r\n" +
            "            ind.REFERENCEDATE                                                                                          AS ReferenceDate,  \r\n" +
            "            indt.NESTINGPLANID                                                                                         AS NestingPlanId,  \r\n" +
            "            np.NESTINGPLANCODE                                                                                         AS NestingPlanCode,  \r\n" +
            "            indt.INDENTDETAILID                                                                                        AS IndentDetailId,  \r\n" +
            "            indt.MMDETAILDOCUMENTDETAILID                                                                              AS MMDetailId,  \r\n" +
            "            mmhead.DOCUMENTNUMBER                                                                                      AS DocumentNumber,  \r\n" +
            "            indt.SKUID                                                                                                 AS SKUId,  \r\n" +
            "            sku.SKUCODE                                                                                                AS SKUCode,  \r\n" +
            "            sku.SKUNAME                                                                                                AS SKUName,  \r\n" +
            "            indt.ITEMID                                                                                                AS ItemId,  \r\n" +
            "            item.ITEMCODE                                                                                              AS ItemCode,  \r\n" +
            "            item.ITEMNAME                                                                                              AS ItemName,  \r\n" +
            "            ind.PROCESSID                                                                                              AS ProcessId,  \r\n" +
            "            process.PROCESSCODE                                                                                        AS ProcessCode,  \r\n" +
            "            process.PROCESSNAME                                                                                        AS ProcessName,  \r\n" +
            "            indt.PLANNEDQUANTITY                                                                                       AS PlannedQuantity,  \r\n" +
            "            p.Produced                                                                                                 AS ProductionQuantity,  \r\n" +
            "            p.GoodQuantity                                                                                             AS GoodQuantity,  \r\n" +
            "            P.RejectedQuantity                                                                                         AS RejectedQuantity,            \r\n" +
            "            ( indt.PLANNEDQUANTITY - p.Produced )                                                                      AS BalanceQuantity, \r\n" +
            "            ( Isnull(prev.produced, 0) ) + ( Isnull(prev.EXCESSSHORTAGEQUANTITY, 0) ) + ( Isnull(prev.MMreceived, 0) ) AS PrevProduced  \r\n" +
            "     FROM   MBIZTRANSACTIONTYPE bt,  \r\n" +
            "            Tindent ind,  \r\n" +
            "            tindentdetail indt,  \r\n" +
            "            tpostedindentDEtail p          \r\n" +
            "     outer apply( \r\n" +
            "     select sum(produced) produced, \r\n" +
            "     sum(EXCESSSHORTAGEQUANTITY)  EXCESSSHORTAGEQUANTITY, \r\n" +
            "     sum(MMreceived) MMreceived  \r\n" +
            "     from  tpostedindentDEtail pdtl \r\n" +
            "     where  p.combineindentid = pdtl.combineindentid \r\n" +
            "            AND p.itemid = pdtl.itemid \r\n" +
            "            AND pdtl.routingdetailslno = P.routingdetailslno - 1 ) prev, \r\n" +
            "            TNESTINGPLAN np,  \r\n" +
            "            TNESTINGPLANDETAIL npd,  \r\n" +
            "            TMMDETAIL mmdetail,  \r\n" +
            "            TMMHEAD mmhead,  \r\n" +
            "            MSKU sku,  \r\n" +
            "            MITEM item,  \r\n" +
            "            MPROCESS process,  \r\n" +
            "            Mrouting rout,\r\n" +
            "            MWORKCENTER WC\r\n" +
            "     WHERE  1 = 1  \r\n" +
            "            AND ind.INDENTID = indt.INDENTID  \r\n" +
            "            AND ind.STATUS = 1  \r\n" +
            "            AND indt.nestingplanid = np.NESTINGPLANID  \r\n" +
            "            AND indt.MMDETAILDOCUMENTDETAILID = mmdetail.DOCUMENTDETAILID  \r\n" +
            "            AND mmhead.DOCUMENTID = mmdetail.DOCUMENTID\r\n" +
            "            AND indt.SKUID = sku.SKUID  \r\n" +
            "            AND indt.ITEMID = item.ITEMID  \r\n" +
            "            AND ind.PROCESSID = process.PROCESSID  \r\n" +
            "            AND np.NESTINGPLANID = npd.NESTINGPLANID  \r\n" +
            "            AND bt.BIZTRANSACTIONTYPEID = ind.BIZTRANSACTIONTYPEID  \r\n" +
            "            AND p.INDENTdetailID = indt.INDENTdetailID  \r\n" +
            "            AND INDT.ROUTINGID=ROUT.ROUTINGID   \r\n" +
            "            AND P.WORKCENTERID=WC.WORKCENTERID      \r\n" +
            "            AND ind.OUID = :ouid            \r\n" +
            "            AND indt.RELEASESTATUS IN ( 3, 6 ) \r\n" +
            "            AND ind.NATURE IN ( 1 ) \r\n" +
            "            AND ( P.INDENTID = P.COMBINEINDENTID OR P.AVAILABLETOWORK > 0  OR P.ROUTINGDETAILSLNO=1 OR IND.INDENTNATURE=2 \r\n" +
            "                   OR Isnull(prev.produced, 0) + Isnull(prev.EXCESSSHORTAGEQUANTITY, 0) + Isnull(prev.MMRECEIVED, 0) > 0\r\n" +
            "                   OR rout.ISFLEXIBLEROUTING=0\r\n" +
            "                ) \r\n" +
            "            and ( indt.PLANNEDQUANTITY - p.Produced ) >0 \r\n";

                // Criteria are added with the ind/indt/bt/wc column map from ApplyIndentNew, so
                // the base query must keep those aliases. The request criteria are applied first
                // and the logged-in user's own criteria second.
                Hql = ApplyIndentNew(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyIndentNew(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The "and (" opener is appended only after both criteria passes, so the search
                // terms that follow form one parenthesised group at the end of the WHERE text.
                Hql = Hql + whereCriteria;

                // Every non-empty search value adds a term that starts with the placeholder "
                // :operation". Later, the first placeholder is cut off and the rest become OR, so
                // a row matches if any one search term matches.
                string s = "";
                if (IndentNumber != "")
                {
                    // Replace doubles each single quote so the value stays inside the quoted
                    // literal; for example A'B becomes A''B. The %…% wrapping makes this a
                    // contains match.
                    s = s + " :operation ind.IndentNumber like ('%" + IndentNumber.Replace("'", "''") + "%') ";
                }
                if (WorkOrderNumber != "")
                {
                    // An exact match on the indent number, unlike the other terms, which are all
                    // contains matches.
                    s = s + " :operation ind.IndentNumber = '" + WorkOrderNumber.Replace("'", "''") + "'";
                }
                if (DocumentNumber != "")
                {
                    s = s + " :operation mmhead.DOCUMENTNUMBER like ('%" + DocumentNumber.Replace("'", "''") + "%') ";
                }
                if (ItemCode != "")
                {
                    s = s + " :operation item.itemCode like ('%" + ItemCode.Replace("'", "''") + "%') ";
                }
                if (ItemName != "")
                {
                    s = s + " :operation item.itemName like ('%" + ItemName.Replace("'", "''") + "%') ";
                }
                if (SKUName != "")
                {
                    s = s + " :operation sku.skuName like ('%" + SKUName.Replace("'", "''") + "%') ";
                }
                if (ProcessName != "")
                {
                    s = s + " :operation process.processName like ('%" + ProcessName.Replace("'", "''") + "%')";
                }
                if (NestingPlanCode != "")
                {
                    s = s + " :operation np.nestingplanCode like ('%" + NestingPlanCode.Replace("'", "''") + "%')";
                }
                if (ReferenceNo != "")
                {
                    s = s + " :operation ind.ReferenceNumber like ('%" + ReferenceNo.Replace("'", "''") + "%')";
                }

                // whereCriteria is non-empty exactly when at least one value was non-empty, so s
                // then holds at least one term and the Substring below has enough characters.
                if (whereCriteria != "")
                {
                    // " :operation" is 11 characters long, so this removes only the leading
                    // placeholder. For example, " :operation item.itemCode like ('%PL%')
                    // :operation sku.skuName like ('%10%') " becomes " item.itemCode like ('%PL%')
                    // :operation sku.skuName like ('%10%') ".
                    s = s.Substring(11, s.Length - 11);
                    // Continuing that example, the remaining placeholder becomes "or", and the
                    // query ends with "and ( item.itemCode like ('%PL%')  or sku.skuName like
                    // ('%10%') )".
                    s = s.Replace(":operation", "or");
                    Hql = Hql + s + ")";
                }

                // Both flags are set on LoginDTO before the DAL is constructed from it, so the new
                // DAL instance receives them.
                LoginDTO.IsValidationRequired = 1;
                LoginDTO.IsTransactionBeginRequired = 1;
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Names and values pair by position: "ouid" takes WorkOUId and "periodid" takes
                // WorkPeriodId. By this point every :operation placeholder from the search block
                // has already been replaced.
                string[] names = { "ouid", "periodid"};
                object[] values = { LoginDTO.WorkOUId, LoginDTO.WorkPeriodId };
                Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, names, values);
                
                // ORDER BY is appended only after every WHERE condition and the parameter
                // substitution, because no filter text may follow it.
                Hql = Hql + "ORDER  BY ind.INDENTID,indt.PLANNEDQUANTITY\r\n";

                // The rows are read into IndentPicklistNewDTO, whose property names match the
                // column aliases in the SELECT list.
                List<IndentPicklistNewDTO> indentPicklistDTOlist = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<IndentPicklistNewDTO>(Hql, LoginDTO, -1, -1, null);                
                // Only rows whose ResourcePunchStatus equals 0 are kept before mapping. The
                // filtered list replaces the original.
                indentPicklistDTOlist = indentPicklistDTOlist.FindAll(DTO => DTO.ResourcePunchStatus == 0);
                // The commit follows the read on the DAL that was built with
                // IsTransactionBeginRequired set.
                GenericLazyLoadingFrameDAL.Commit();

                // Copies each remaining row field by field into the IndentPicklistDTO shape that
                // callers receive, keeping the ORDER BY sequence.
                List<IndentPicklistDTO> Indentlist = new List<IndentPicklistDTO>();
                for (int i = 0; i < indentPicklistDTOlist.Count; i++)
                {
                    IndentPicklistDTO polist = new IndentPicklistDTO();
                    polist.Id = indentPicklistDTOlist[i].Id;
                    polist.IndentNumber = indentPicklistDTOlist[i].IndentNumber;
                    polist.IndentDate = indentPicklistDTOlist[i].IndentDate;
                    polist.ReferenceNumber = indentPicklistDTOlist[i].ReferenceNumber;
                    polist.ReferenceDate = indentPicklistDTOlist[i].ReferenceDate;
                    polist.NestingPlanId = indentPicklistDTOlist[i].NestingPlanId;
                    polist.NestingPlanCode = indentPicklistDTOlist[i].NestingPlanCode;
                    polist.IndentDetailId = indentPicklistDTOlist[i].IndentDetailId;
                    polist.MMDetailId = indentPicklistDTOlist[i].MMDetailId;
                    polist.DocumentNumber = indentPicklistDTOlist[i].DocumentNumber;
                    polist.SKUId = indentPicklistDTOlist[i].SKUId;
                    polist.SKUCode = indentPicklistDTOlist[i].SKUCode;
                    polist.SKUName = indentPicklistDTOlist[i].SKUName;
                    polist.ItemId = indentPicklistDTOlist[i].ItemId;
                    polist.ItemCode = indentPicklistDTOlist[i].ItemCode;
                    polist.ItemName = indentPicklistDTOlist[i].ItemName;
                    polist.ProcessId = indentPicklistDTOlist[i].ProcessId;
                    polist.ProcessCode = indentPicklistDTOlist[i].ProcessCode;
                    polist.ProcessName = indentPicklistDTOlist[i].ProcessName;
                    polist.PlannedQuantity = Convert.ToDouble(indentPicklistDTOlist[i].PlannedQuantity);
                    polist.ProductionQuantity = Convert.ToDouble(indentPicklistDTOlist[i].ProductionQuantity);
                    polist.GoodQuantity = Convert.ToDouble(indentPicklistDTOlist[i].GoodQuantity);
                    polist.RejectedQuantity = Convert.ToDouble(indentPicklistDTOlist[i].RejectedQuantity);
                    polist.BalanceQuantity = Convert.ToDouble(indentPicklistDTOlist[i].BalanceQuantity);
                    polist.ResourcePunchStatus = indentPicklistDTOlist[i].ResourcePunchStatus;
                    polist.PrevProduced = Convert.ToDouble(indentPicklistDTOlist[i].PrevProduced);
                    Indentlist.Add(polist);
                }
                return Indentlist;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns pick-list rows for indent details that have rework quantity. Only the "number"
        /// search field is read. CriteriaDTO may be null, and LoginDTO must not be null.
        /// </summary>
        public List<IndentPicklistDTO> IndentPicklistRework(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Collects the mapped rows. It is filtered on ResourcePunchStatus only after the
            // commit.
            List<IndentPicklistDTO> Indent = new List<IndentPicklistDTO>();
            string IndentNumber, Hql;
            try
            {
                IndentNumber = "";
                Hql = "";

                if (CriteriaDTO != null)
                {
                    for (int k = 0; k < CriteriaDTO.SectionCriteriaList.Count; k++)
                    {
                        for (int i = 0; i < CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList.Count; i++)
                        {
                            // Only the last "number" value found is kept. A null FieldValue
                            // becomes an empty string and adds no indent-number filter.
                            if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldName.ToLower() == "number")
                            {
                                IndentNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldValue);
                            }
                        }
                    }
                }

                Hql = "";
                // Base rework query. The first OUTER APPLY takes the TRESOURCEPUNCH row with the
                // highest RESOURCEPUNCHID whose WORKORDERID equals the indent id; when there is
                // none, ResourcePunchStatus comes out as 0. Each CROSS APPLY groups by
                // INDENTDETAILID, so a detail with no TPRODUCTIONDETAIL rows drops out entirely.
                // BalanceQuantity here is the summed REWORKQUANTITY, and only details where that
                // sum is above 0 and the nesting plan id is -1 are returned.
                Hql = "SELECT DISTINCT indent2_.INDENTID  AS Id,\r\n" +
                    "               indent2_.INDENTNUMBER                  AS IndentNumber,\r\n" +
                    "               indent2_.INDENTDATE                    AS IndentDate,\r\n" +
                    "               indent2_.REFERENCENUMBER               AS ReferenceNumber,\r\n" +
                    "               indent2_.REFERENCEDATE                 AS ReferenceDate,\r\n" +
                    "               indentdeta11_.NESTINGPLANID            AS NestingPlanId,\r\n" +
                    "               nestingpla3_.NESTINGPLANCODE           AS NestingPlanCode,\r\n" +
                    "               indentdeta11_.INDENTDETAILID           AS IndentDetailId,\r\n" +
                    "               indentdeta11_.MMDETAILDOCUMENTDETAILID AS MMDetailId,\r\n" +
                    "               mmhead6_.DOCUMENTNUMBER                AS DocumentNumber,\r\n" +
                    "               indentdeta11_.SKUID                    AS SKUId,\r\n" +
                    "               sku7_.SKUCODE                          AS SKUCode,\r\n" +
                    "               sku7_.SKUNAME                          AS SKUName,\r\n" +
                    "               indentdeta11_.ITEMID                   AS ItemId,\r\n" +
                    "               item8_.ITEMCODE                        AS ItemCode,\r\n" +
                    "               item8_.ITEMNAME                        AS ItemName,\r\n" +
                    "               indent2_.PROCESSID                     AS ProcessId,\r\n" +
                    "               process9_.PROCESSCODE                  AS ProcessCode,\r\n" +
                    "               process9_.PROCESSNAME                  AS ProcessName,\r\n" +
                    "               indentdeta11_.PLANNEDQUANTITY          AS PlannedQuantity,\r\n" +
                    "               Isnull(vv.GoodQuantity, 0)             AS ProductionQuantity,\r\n" +
                    "               Isnull(resourcepu1_.STATUS, 0)         AS ResourcePunchStatus,\r\n" +
                    "               Isnull(rework.REWORKQUANTITY, 0)       AS BalanceQuantity\r\n" +
                    "        FROM   TINDENT indent2_\r\n" +
                    "               OUTER apply (SELECT res.*\r\n" +
                    "                            FROM   TRESOURCEPUNCH res,\r\n" +
                    "                                   (SELECT Max(RESOURCEPUNCHID)RESOURCEPUNCHID\r\n" +
                    "                                    FROM   TRESOURCEPUNCH\r\n" +
                    "                                    WHERE  WORKORDERID = indent2_.INDENTID) sub\r\n" +
                    "                            WHERE  res.RESOURCEPUNCHID = sub.RESOURCEPUNCHID) resourcepu1_,\r\n" +
                    "               TINDENTDETAIL indentdeta11_\r\n" +
                    "               CROSS apply(SELECT Sum(GoodQuantity)GoodQuantity,\r\n" +
                    "                                  INDENTDETAILID\r\n" +
                    "                           FROM   TPRODUCTIONDETAIL\r\n" +
                    "                           WHERE  INDENTDETAILID = indentdeta11_.INDENTDETAILID\r\n" +
                    "                           GROUP  BY INDENTDETAILID)vv        \r\n" +
                    "                CROSS apply(SELECT INDENTDETAILID,\r\n" +
                    "                                  Sum(REWORKQUANTITY)REWORKQUANTITY\r\n" +
                    "                           FROM   TPOSTEDINDENTDETAIL\r\n" +
                    "                           WHERE  INDENTDETAILID = indentdeta11_.INDENTDETAILID                                 \r\n" +
                    "                           GROUP  BY INDENTDETAILID)rework, \r\n" +
                    "               TMMHEAD mmhead6_,\r\n" +
                    "               TMMDETAIL mmdetail5_,\r\n" +
                    "               TNESTINGPLAN nestingpla3_,\r\n" +
                    "               MSKU sku7_,\r\n" +
                    "               MITEM item8_,\r\n" +
                    "               MPROCESS process9_,\r\n" +
                    "               MBIZTRANSACTIONTYPE biztransac0_\r\n" +
                    "        WHERE  1 = 1\r\n" +
                    "               AND indent2_.INDENTID = indentdeta11_.INDENTID\r\n" +
                    "               AND indent2_.STATUS = 1\r\n" +
                    "               AND indentdeta11_.NESTINGPLANID = nestingpla3_.NESTINGPLANID\r\n" +
                    "               AND indentdeta11_.MMDETAILDOCUMENTDETAILID = mmdetail5_.DOCUMENTDETAILID\r\n" +
                    "               AND mmhead6_.DOCUMENTID = mmdetail5_.DOCUMENTID\r\n" +
                    "               AND indentdeta11_.SKUID = sku7_.SKUID\r\n" +
                    "               AND indentdeta11_.ITEMID = item8_.ITEMID\r\n" +
                    "               AND indent2_.PROCESSID = process9_.PROCESSID\r\n" +
                    "               AND indent2_.OUID =:ouid\r\n" +
                    "               AND ( indentdeta11_.RELEASESTATUS IN ( 3, 4, 6 ) )\r\n" +
                    "               AND biztransac0_.BIZTRANSACTIONTYPEID = indent2_.BIZTRANSACTIONTYPEID\r\n" +
                    "               AND ( indent2_.NATURE IN ( 1 ) )\r\n" +
                    "               AND ( indentdeta11_.NESTINGPLANID IN ( -1 ) )                     \r\n" +
                    "               AND Isnull(rework.REWORKQUANTITY, 0) > 0 \r\n";

                // Criteria use the indent2_/indentdeta11_/biztransac0_ aliases from
                // ApplyIndentRework, first from the request and then from the user's own criteria
                // on LoginDTO.
                Hql = ApplyIndentRework(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyIndentRework(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The indent-number filter is a single contains match added with AND after the
                // criteria, with single quotes doubled so the value stays inside the literal.
                if (IndentNumber != "")
                {
                    Hql = Hql + "\r\n and indent2_.INDENTNUMBER LIKE ('%" + IndentNumber.Replace("'", "''") + "%') ";
                }

                LoginDTO.IsValidationRequired = 1;
                LoginDTO.IsTransactionBeginRequired = 1;
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Only :ouid is substituted here, using the working organisation unit id from
                // LoginDTO.
                string[] names = { "ouid" };
                object[] values = { LoginDTO.WorkOUId };
                Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, names, values);

                // Appended after all filters and the parameter substitution so that no condition
                // follows the ORDER BY clause.
                Hql = Hql + "\r\n ORDER BY indent2_.INDENTID,indentdeta11_.PLANNEDQUANTITY \r\n";

                // The rows are read into IndentPicklistReWorkDTO, whose properties follow the
                // aliases in this SELECT list.
                List<IndentPicklistReWorkDTO> indentPicklistDTOlist = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<IndentPicklistReWorkDTO>(Hql, LoginDTO, -1, -1, null);

                // GoodQuantity, RejectedQuantity and PrevProduced are not set here, so they keep
                // whatever a new IndentPicklistDTO holds. ProductionQuantity carries the summed
                // good quantity from production details.
                for (int i = 0; i < indentPicklistDTOlist.Count; i++)
                {
                    IndentPicklistDTO polist = new IndentPicklistDTO();
                    polist.Id = indentPicklistDTOlist[i].Id;
                    polist.IndentNumber = indentPicklistDTOlist[i].IndentNumber;
                    polist.IndentDate = indentPicklistDTOlist[i].IndentDate;
                    polist.ReferenceNumber = indentPicklistDTOlist[i].ReferenceNumber;
                    polist.ReferenceDate = indentPicklistDTOlist[i].ReferenceDate;
                    polist.NestingPlanId = indentPicklistDTOlist[i].NestingPlanId;
                    polist.NestingPlanCode = indentPicklistDTOlist[i].NestingPlanCode;
                    polist.IndentDetailId = indentPicklistDTOlist[i].IndentDetailId;
                    polist.MMDetailId = indentPicklistDTOlist[i].MMDetailId;
                    polist.DocumentNumber = indentPicklistDTOlist[i].DocumentNumber;
                    polist.SKUId = indentPicklistDTOlist[i].SKUId;
                    polist.SKUCode = indentPicklistDTOlist[i].SKUCode;
                    polist.SKUName = indentPicklistDTOlist[i].SKUName;
                    polist.ItemId = indentPicklistDTOlist[i].ItemId;
                    polist.ItemCode = indentPicklistDTOlist[i].ItemCode;
                    polist.ItemName = indentPicklistDTOlist[i].ItemName;
                    polist.ProcessId = indentPicklistDTOlist[i].ProcessId;
                    polist.ProcessCode = indentPicklistDTOlist[i].ProcessCode;
                    polist.ProcessName = indentPicklistDTOlist[i].ProcessName;
                    polist.PlannedQuantity = Convert.ToDouble(indentPicklistDTOlist[i].PlannedQuantity);
                    polist.ProductionQuantity = Convert.ToDouble(indentPicklistDTOlist[i].ProductionQuantity);
                    polist.ResourcePunchStatus = indentPicklistDTOlist[i].ResourcePunchStatus;
                    polist.BalanceQuantity= Convert.ToDouble(indentPicklistDTOlist[i].BalanceQuantity);
                    Indent.Add(polist);
                }
                // Unlike IndentPicklist, the commit comes after mapping and the status filter is
                // applied afterwards to the mapped list.
                GenericLazyLoadingFrameDAL.Commit();
                // Keeps indents whose latest resource punch has status 0, or that have no punch at
                // all, since a missing punch was already mapped to 0 in the query.
                Indent = Indent.FindAll(DTO => DTO.ResourcePunchStatus == 0);
                return Indent;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Hands ApplyCriteria a map from criterion keys to object property paths such as
        /// indent.Receivedby.Id, rather than to table columns. It returns the text unchanged when
        /// CriteriaDTO is null.
        /// </summary>
        public String ApplyIndent(String Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criterion key with the expression it constrains. Changing a
                    // right-hand side changes which column or path a caller's criterion filters.
                    string[,] Attr = new string[,] { { "IndentId", "indent.Id" }, 
                                                     { "IndentDetail", "indentdetail.Id" }, 
                                                     { "Nature", "indent.Nature"},
                                                     { "Incharge", "indent.Receivedby.Id"},
                                                     { "Process", "indent.Process.Id"},
                                                     { "NestingPlan", "indentdetail.NestingPlan.Id"},
                                                     { "ItemId", "indentdetail.Item.Id"},
                                                     { "PeriodId", "indent.Period.Id"},
                                                     { "SelectionBiztransactionId", "biztype.BIZTransaction.Id"},
                                                     { "SelectionClassId", "biztype.BIZTransactionTypeClassId"},
                                                     { "SelectionSubClassId", "biztype.BIZTransactionTypeSubClassId"},
                                                   };
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, Attr, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Criterion map for the IndentPicklist query. Every expression uses that query's aliases
        /// ind, indt, bt and wc, so renaming an alias there needs the matching change here. It
        /// returns the text unchanged when CriteriaDTO is null.
        /// </summary>
        public String ApplyIndentNew(String Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Compared with the other maps, this one adds WorkCenterId, AllocationId,
                    // CombineIndentId and DepartmentId. DepartmentId is read through the
                    // work-centre alias.
                    string[,] Attr = new string[,] { { "IndentId", "ind.INDENTID" }, 
                                                     { "IndentDetail", "indt.indentdetailId" }, 
                                                     { "Nature", "ind.NATURE"},
                                                     { "Incharge", "ind.ReceivedbyId"},
                                                     { "Process", "ind.ProcessId"},
                                                     { "WorkCenterId", "ind.WORKCENTERID"},
                                                     { "NestingPlan", "indt.NestingPlanId"},
                                                     { "ItemId", "indt.ItemId"},
                                                     { "PeriodId", "ind.PeriodId"},
                                                     { "SelectionBiztransactionId", "bt.BIZTransactionId"},
                                                     { "SelectionClassId", "bt.BIZTRANSACTIONCLASSID"},
                                                     { "SelectionSubClassId", "bt.BIZTRANSACTIONSUBCLASSID"},
                                                     { "AllocationId", "indt.AllocationId"},
                                                     { "CombineIndentId", "ind.CombineIndentId"},
                                                     { "DepartmentId", "wc.DepartmentId"}
                                                   };
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, Attr, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Criterion map for the IndentPicklistRework query, written against its generated-style
        /// aliases indent2_, indentdeta11_ and biztransac0_. It returns the text unchanged when
        /// CriteriaDTO is null.
        /// </summary>
        public String ApplyIndentRework(String Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // The keys match those in ApplyIndent, so the same CriteriaDTO can drive
                    // either query shape.
                    string[,] Attr = new string[,] { { "IndentId", "indent2_.INDENTID" }, 
                                                     { "IndentDetail", "indentdeta11_.INDENTDETAILID" }, 
                                                     { "Nature", "indent2_.Nature"},
                                                     { "Incharge", "indent2_.RECEIVEDBYID"},
                                                     { "Process", "indent2_.ProcessId"},
                                                     { "NestingPlan", "indentdeta11_.NestingPlanId"},
                                                     { "ItemId", "indentdeta11_.ItemId"},
                                                     { "PeriodId", "indent2_.PeriodId"},
                                                     { "SelectionBiztransactionId", "biztransac0_.BIZTRANSACTIONID"},
                                                     { "SelectionClassId", "biztransac0_.BIZTRANSACTIONCLASSID"},
                                                     { "SelectionSubClassId", "biztransac0_.BIZTRANSACTIONSUBCLASSID"},
                                                   };
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, Attr, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Criterion map for a query that aliases the indent as a and its detail as b. It returns
        /// the text unchanged when CriteriaDTO is null.
        /// </summary>
        public String ApplyIndentDismantling(String Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // This map has eight keys and, unlike the other three, no business-transaction
                    // selection keys.
                    string[,] Attr = new string[,] { { "IndentId", "a.INDENTID" }, 
                                                     { "IndentDetail", "b.indentdetailId" }, 
                                                     { "Nature", "a.Nature"},
                                                     { "Incharge", "a.ReceivedbyId"},
                                                     { "Process", "a.ProcessId"},
                                                     { "NestingPlan", "b.NESTINGPLANID"},
                                                     { "ItemId", "b.ItemId"},
                                                     { "PeriodId", "a.PeriodId"}
                                                   };
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, Attr, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
    }
}

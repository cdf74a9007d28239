/*
 * Builds and runs two production report queries on the shared ProductionDAL class.
 * GetWOPlanStockTransferReport assembles a SQL select over indents, their material lines and the
 * stock-transfer quantities issued against them. It narrows that select through
 * ApplyGetWOPlanStockTransferReport, first with the caller's criteria and then with the user's
 * criteria, and returns either a page of rows or one row carrying the total count.
 * GetWorkOrderForProcessBasedonProcessGroup first stores the indent detail ids of one process
 * group in a temp table. It then runs a pick-list query restricted to those ids and copies each
 * result into an IndentPicklistDTO.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TalraVia.DTO.Indent;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.StringPoolClass;
using Evrenia.FrameworkDAL.DTO;

using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.AdminDAL.DTO;
using TalraVia.CustomCode.Indent;
using TalraVia.DTO;
using TalraVia.DTO.Production;

namespace TalraVia.CustomCode.Production
{
    /// <summary>
    /// Summary description for ProductionDAL.
    /// </summary>
    public partial class ProductionDAL : IProductionDAL
    {

        /// <summary>
        /// Business Code For GetWOPlanStockTransferReport
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
       
        public List<WOPlanStockTransferReportDTO> GetWOPlanStockTransferReport(Int32 FirstNumber, Int32 MaxResult,
                                           CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            String[] namedParameters;
            object[] values;
            string StrQuery = "";
            string StrOnlyIssued = "";
            // The builder comes from a shared pool and is handed back on both successful return
            // paths below.
            StringBuilder Sb = StringPool.Pool.Get();
            try
            {
                // A null criteria object is rejected before any DAL is opened, so the catch block
                // finds nothing to roll back.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Only the first section of the criteria is scanned, so SectionCriteriaList must
                // hold at least one entry or the indexing throws. Field names are compared after
                // lowering both sides, and if onlyissued appears more than once the last value
                // wins. If it is absent, StrOnlyIssued stays empty and no issued filter is added.
                for (Int32 Check = 0; Check < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; Check++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[Check].FieldName.ToLower() == "onlyissued".ToLower())
                    {
                        StrOnlyIssued = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[Check].FieldValue);
                    }
                }

                 // The DAL is opened only after the criteria checks; from here on any failure
                 // reaches the rollback in the catch block.
                 GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The data select and the count select share the same joins and filters, so the
                // count matches the rows the data query returns; a change to one must also be made
                // to the other.
                if (Count == false)
                {
                    // Balance is the final quantity minus the summed good quantity of
                    // stock-transfer documents whose reference number equals the indent number,
                    // for the same item and SKU. For example, a final quantity of 100 with
                    // transfers of 20 and 10 gives Issued 30 and Balance 70. With no transfer the
                    // OUTER APPLY sum is null, ISNULL turns it into 0, and Balance is 100. Only
                    // material lines with typeofdata 0 are kept.
                    Sb.Append(@"select 
               a.indentnumber AS IndentNumber,
               a.indentdate AS IndentDate,
               d.itemid AS ItemId,
               d.itemcode AS ItemCode,
               d.itemname AS ItemName,
               e.skuid AS SKUId,
               e.skucode AS SKUCode,
               e.skuname AS SKUName,
               c.finalquantity AS FinalQuantity,
               Isnull(sub.issuequantity, 0)                   AS Issued,
               c.finalquantity - Isnull(sub.issuequantity, 0) AS Balance
                from tindent a
               LEFT OUTER JOIN tindentdetail b
                            ON(a.indentid = b.indentid)
               LEFT OUTER JOIN tindentmaterial c
                            ON(b.indentdetailid = c.indentdetailid)
               OUTER apply(SELECT Sum(goodquantity) AS IssueQuantity
                            FROM   tmmhead head,
                                   mbiztransactiontype biztype,
                                   tmmdetail dtl
                            WHERE  1 = 1
                                   AND head.biztransactiontypeid =
                                       biztype.biztransactiontypeid
                                   AND head.documentid = dtl.documentid
                                   AND biztype.biztransactionclassid = -1799999913
                                   --Stock Transfer
                                   --AND head.DOCUMENTID= -1495838201
                                   AND head.referencenumber = a.indentnumber
                                   AND dtl.itemid = c.itemid
                                   AND dtl.skuid = c.skuid) sub,
               mitem d,
               msku e
               WHERE  1 = 1
               AND a.indentid = b.indentid
               AND b.indentdetailid = c.indentdetailid
               AND c.typeofdata = 0
               AND c.itemid = d.itemid
               AND c.skuid = e.skuid");

                }
                else
                {
                    // count(a.indentid) counts joined rows, not distinct indents. An indent with
                    // three material lines therefore counts three times, matching the number of
                    // rows the data query returns.
                    Sb.Append(@"select 
           count( a.indentid) AS IndentId
            from tindent a
                   LEFT OUTER JOIN tindentdetail b
                                ON(a.indentid = b.indentid)
                   LEFT OUTER JOIN tindentmaterial c
                                ON(b.indentdetailid = c.indentdetailid)
                   OUTER apply(SELECT Sum(goodquantity) AS IssueQuantity
                                FROM   tmmhead head,
                                       mbiztransactiontype biztype,
                                       tmmdetail dtl
                                WHERE  1 = 1
                                       AND head.biztransactiontypeid =
                                           biztype.biztransactiontypeid
                                       AND head.documentid = dtl.documentid
                                       AND biztype.biztransactionclassid = -1799999913
                                       --Stock Transfer
                                       --AND head.DOCUMENTID= -1495838201
                                       AND head.referencenumber = a.indentnumber
                                       AND dtl.itemid = c.itemid
                                       AND dtl.skuid = c.skuid) sub,
                   mitem d,
                   msku e
            WHERE  1 = 1
                   AND a.indentid = b.indentid
                   AND b.indentdetailid = c.indentdetailid
                   AND c.typeofdata = 0
                   AND c.itemid = d.itemid
                   AND c.skuid = e.skuid");

                    
                }
             
                


                // Criteria are applied twice to the same WHERE clause, first the caller's and then
                // the user-level criteria held on the login. Both steps must come before ORDER BY,
                // which is appended later.
                Sb = ApplyGetWOPlanStockTransferReport(Sb, CriteriaDTO, LoginDTO);
 
                Sb = ApplyGetWOPlanStockTransferReport(Sb, LoginDTO.UserCriteriaDTO, LoginDTO);

                // When onlyissued is "0", rows whose issued quantity is zero are dropped. Any
                // other value, including an empty string, leaves those rows in.
                if (StrOnlyIssued == "0")
                {
                  
                    Sb.Append(Environment.NewLine);
                    Sb.Append(" and   Isnull(sub.issuequantity, 0) <>0");
                }

                // Sorting is added only for the data query; the count query takes no ORDER BY.
                if (Count == false)
                {
                    Sb.Append(Environment.NewLine);
                    Sb.Append(" Order BY \r\n                a.indentdate,a.indentnumber");
                }

                // The onlyissued name and its value go to a named-parameter substitution over the
                // whole builder, which by now also holds any text added by the two criteria steps.
                namedParameters = new string[] { "onlyissued" };
                values = new object[] { StrOnlyIssued };

                Sb = CommonFunctionFrameDAL.ChangedByNamedParamSb(Sb, namedParameters, values);


                if (Count == false)
                {
                    // FirstNumber and MaxResult are used only here to page the rows; count mode
                    // ignores them.
                    List<WOPlanStockTransferReportDTO> Dto = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<WOPlanStockTransferReportDTO>(Sb.ToString(), LoginDTO, FirstNumber, MaxResult, null);

                    StringPool.Pool.Return(Sb);
                    GenericLazyLoadingFrameDAL.Commit();
                    return Dto;
                }
                else
                {

                    // Count mode returns a list holding a single DTO whose only populated field is
                    // NumberOfRecords.
                    List<WOPlanStockTransferReportDTO> Dto = new List<WOPlanStockTransferReportDTO>();

                    var dataDTO = new WOPlanStockTransferReportDTO();
                    var ToatalCount = GenericLazyLoadingFrameDAL.TotalCountSql(Sb.ToString(), LoginDTO, true);
                    dataDTO.NumberOfRecords = ToatalCount;
                    Dto.Add(dataDTO);
                
                    StringPool.Pool.Return(Sb);
                    GenericLazyLoadingFrameDAL.Commit();
                    return Dto;
                    
                }

            }
            catch (Exception ex)
            {
                // The DAL is still null only when the failure came before it was created, as with
                // the null criteria check.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
        }

        /// <summary>
        /// Business Code For GetWOPlanStockTransferReportApply
        /// </summary>
        /// <param name="Sb"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public StringBuilder ApplyGetWOPlanStockTransferReport(StringBuilder Sb, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL oCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // A null criteria object returns the builder unchanged, which lets the caller pass
                // LoginDTO.UserCriteriaDTO without checking it first.
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the column it is applied to. The
                    // aliases a, c and d must match the table aliases of the report query. Both
                    // period bounds map to a.indentdate, so a from-to period range acts on the
                    // indent date.
                    string[,] nameValueArr = {                                            
                                            {"OUId","a.OUId"},
                                            {"PeriodFromDate","a.indentdate"},
                                            {"PeriodToDate","a.indentdate"},
                                            {"IndentId","a.indentid"},
                                                  {"BIZTransactionTypeId","a.BIZTransactionTypeId"},
                                                          {"ItemId","d.itemid"},
                                                            {"SKUId","c.SKUId"},

                                        };
                    Sb = oCommonFunctionFrameDAL.ApplyCriteriaSb(Sb, nameValueArr, CriteriaDTO, LoginDTO);
                }
                return Sb;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                oCommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Lists work-order detail lines that belong to one process group and still have quantity
        /// left to produce, for the login's WorkOUId, with quantities converted to double.
        /// </summary>
        public List<IndentPicklistDTO> GetWorkOrderForProcessBasedonProcessGroup(Int32 ProcessGroupId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            string StrQuery = "";
            String[] namedParameters;
            object[] values;
            try
            {  
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Collects the group's indent detail ids into the temp table #tempprocessgroup.
                // The pick-list select below filters on that table, so this statement must run
                // first and through the same DAL instance.
                StrQuery = @"select b.INDENTDETAILID 
                into #tempprocessgroup
                 from TPROCESSGROUP a, 
                TprocessGroupdetail b
             where a.processgroupid=b.processgroupid and a.PROCESSGROUPID= :processgroupid";

                // The id is written into the text rather than bound as a parameter; because it is
                // an Int32, it can only render as digits and a sign.
                StrQuery = StrQuery.Replace(":processgroupid", ProcessGroupId.ToString());
                GenericLazyLoadingFrameDAL.ExceuteQuery(StrQuery, LoginDTO);


                // PrevProduced adds the produced, excess-or-shortage and MM-received sums of
                // posted rows for the same combined indent and item at the previous routing step.
                // For example, a row at step 3 whose step 2 rows total produced 40,
                // excess/shortage -2 and received 0 gets PrevProduced 38. At step 1 there are no
                // earlier rows, so ISNULL makes each part 0. A row is kept only if its balance is
                // above 0, its release status is 3 or 6, its nature is 1, and at least one
                // condition of the OR group holds.
                StrQuery = @"SELECT ind.INDENTID                                                                                       AS Id,  
            ind.INDENTNUMBER                                                                                           AS IndentNumber,  
            ind.INDENTDATE                                                                                             AS IndentDate,  
            ind.REFERENCENUMBER                                                                                        AS ReferenceNumber,  
            ind.REFERENCEDATE                                                                                          AS ReferenceDate,  
            indt.NESTINGPLANID                                                                                         AS NestingPlanId,  
            np.NESTINGPLANCODE                                                                                         AS NestingPlanCode,  
            indt.INDENTDETAILID                                                                                        AS IndentDetailId,  
            indt.MMDETAILDOCUMENTDETAILID                                                                              AS MMDetailId,  
            mmhead.DOCUMENTNUMBER                                                                                      AS DocumentNumber,  
            indt.SKUID                                                                                                 AS SKUId,  
            sku.SKUCODE                                                                                                AS SKUCode,  
            sku.SKUNAME                                                                                                AS SKUName,  
            indt.ITEMID                                                                                                AS ItemId,  
            item.ITEMCODE                                                                                              AS ItemCode,  
            item.ITEMNAME                                                                                              AS ItemName,  
            ind.PROCESSID                                                                                              AS ProcessId,  
            process.PROCESSCODE                                                                                        AS ProcessCode,  
            process.PROCESSNAME                                                                                        AS ProcessName,  
            indt.PLANNEDQUANTITY                                                                                       AS PlannedQuantity,  
            p.Produced                                                                                                 AS ProductionQuantity,  
            p.GoodQuantity                                                                                             AS GoodQuantity,  
            P.RejectedQuantity                                                                                         AS RejectedQuantity,            
            ( indt.PLANNEDQUANTITY - p.Produced )                                                                      AS BalanceQuantity, 
            ( Isnull(prev.produced, 0) ) + ( Isnull(prev.EXCESSSHORTAGEQUANTITY, 0) ) + ( Isnull(prev.MMreceived, 0) ) AS PrevProduced  
     FROM   MBIZTRANSACTIONTYPE bt,  
            Tindent ind,  
            tindentdetail indt,  
            tpostedindentDEtail p          
     outer apply( 
     select sum(produced) produced, 
     sum(EXCESSSHORTAGEQUANTITY)  EXCESSSHORTAGEQUANTITY, 
     sum(MMreceived) MMreceived  
     from  tpostedindentDEtail pdtl 
     where  p.combineindentid = pdtl.combineindentid 
            AND p.itemid = pdtl.itemid 
            AND pdtl.routingdetailslno = P.routingdetailslno - 1 ) prev, 
            TNESTINGPLAN np,  
            TNESTINGPLANDETAIL npd,  
            TMMDETAIL mmdetail,  
            TMMHEAD mmhead,  
            MSKU sku,  
            MITEM item,  
            MPROCESS process,  
            Mrouting rout,
            MWORKCENTER WC
     WHERE  1 = 1  
            AND ind.INDENTID = indt.INDENTID  
            AND ind.STATUS = 1  
            AND indt.nestingplanid = np.NESTINGPLANID  
            AND indt.MMDETAILDOCUMENTDETAILID = mmdetail.DOCUMENTDETAILID  
            AND mmhead.DOCUMENTID = mmdetail.DOCUMENTID
            AND indt.SKUID = sku.SKUID  
            AND indt.ITEMID = item.ITEMID  
            AND ind.PROCESSID = process.PROCESSID  
            AND np.NESTINGPLANID = npd.NESTINGPLANID  
            AND bt.BIZTRANSACTIONTYPEID = ind.BIZTRANSACTIONTYPEID  
            AND p.INDENTdetailID = indt.INDENTdetailID  
            AND INDT.ROUTINGID=ROUT.ROUTINGID   
            AND P.WORKCENTERID=WC.WORKCENTERID      
            AND ind.OUID = :ouid            
            AND indt.RELEASESTATUS IN ( 3, 6 ) 
            AND ind.NATURE IN ( 1 ) 
            AND ( P.INDENTID = P.COMBINEINDENTID OR P.AVAILABLETOWORK > 0  OR P.ROUTINGDETAILSLNO=1 OR IND.INDENTNATURE=2 
                   OR Isnull(prev.produced, 0) + Isnull(prev.EXCESSSHORTAGEQUANTITY, 0) + Isnull(prev.MMRECEIVED, 0) > 0
                   OR rout.ISFLEXIBLEROUTING=0
                ) 
            and ( indt.PLANNEDQUANTITY - p.Produced ) >0 
";
                // This condition is appended after the last WHERE condition, so it joins with AND
                // and limits the list to the process group gathered above.
                StrQuery = StrQuery + "\r\n and p.indentdetailid in(select indentdetailid from #tempprocessgroup)";

                // ouid is filled from the login's WorkOUId through the named-parameter
                // substitution.
                namedParameters = new string[] { "ouid", "periodid" };
                values = new object[] { LoginDTO.WorkOUId, LoginDTO.WorkPeriodId };
                StrQuery = CommonFunctionFrameDAL.ChangedByNamedParam(StrQuery, namedParameters, values);

                // Rows are returned ordered by indent id and then by planned quantity.
                StrQuery = StrQuery + @"ORDER  BY ind.INDENTID,indt.PLANNEDQUANTITY
";

                // Rows are first read into IndentPicklistNewDTO, and only those with
                // ResourcePunchStatus 0 are kept for conversion.
                List<IndentPicklistNewDTO> ListDTO = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<IndentPicklistNewDTO>(StrQuery, LoginDTO, -1, -1, null);
                ListDTO = ListDTO.FindAll(DTO => DTO.ResourcePunchStatus == 0);
                // The commit happens right after the read, before conversion. A failure in this
                // method goes to the catch block, which rethrows without calling Rollback.
                GenericLazyLoadingFrameDAL.Commit();
                List<IndentPicklistDTO> ToListDTO = new List<IndentPicklistDTO>();

                for (Int32 Count = 0; Count < ListDTO.Count; Count++)
                {
                    IndentPicklistDTO IndentPicklistDTO = new IndentPicklistDTO();
                    IndentPicklistDTO.Id = ListDTO[Count].Id;
                    IndentPicklistDTO.IndentNumber = ListDTO[Count].IndentNumber;
                    IndentPicklistDTO.IndentDate = ListDTO[Count].IndentDate;
                    IndentPicklistDTO.ReferenceNumber = ListDTO[Count].ReferenceNumber;
                    IndentPicklistDTO.ReferenceDate = ListDTO[Count].ReferenceDate;
                    IndentPicklistDTO.NestingPlanId = ListDTO[Count].NestingPlanId;
                    IndentPicklistDTO.NestingPlanCode = ListDTO[Count].NestingPlanCode;
                    IndentPicklistDTO.IndentDetailId = ListDTO[Count].IndentDetailId;
                    IndentPicklistDTO.MMDetailId = ListDTO[Count].MMDetailId;
                    IndentPicklistDTO.DocumentNumber = ListDTO[Count].DocumentNumber;
                    IndentPicklistDTO.SKUId = ListDTO[Count].SKUId;
                    IndentPicklistDTO.SKUCode = ListDTO[Count].SKUCode;
                    IndentPicklistDTO.SKUName = ListDTO[Count].SKUName;
                    IndentPicklistDTO.ItemId = ListDTO[Count].ItemId;
                    IndentPicklistDTO.ItemCode = ListDTO[Count].ItemCode;
                    IndentPicklistDTO.ItemName = ListDTO[Count].ItemName;
                    IndentPicklistDTO.ProcessId = ListDTO[Count].ProcessId;
                    IndentPicklistDTO.ProcessCode = ListDTO[Count].ProcessCode;
                    IndentPicklistDTO.ProcessName = ListDTO[Count].ProcessName;
                    IndentPicklistDTO.PlannedQuantity = Convert.ToDouble(ListDTO[Count].PlannedQuantity);
                    IndentPicklistDTO.ProductionQuantity = Convert.ToDouble(ListDTO[Count].ProductionQuantity);
                    IndentPicklistDTO.GoodQuantity = Convert.ToDouble(ListDTO[Count].GoodQuantity);
                    IndentPicklistDTO.RejectedQuantity = Convert.ToDouble(ListDTO[Count].RejectedQuantity);
                    IndentPicklistDTO.BalanceQuantity = Convert.ToDouble(ListDTO[Count].BalanceQuantity);
                    IndentPicklistDTO.ResourcePunchStatus = ListDTO[Count].ResourcePunchStatus;
                    IndentPicklistDTO.PrevProduced = Convert.ToDouble(ListDTO[Count].PrevProduced);
                    ToListDTO.Add(IndentPicklistDTO);
                }

                return ToListDTO;


            }


            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }

        }
    }
}

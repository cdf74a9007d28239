/*
 * Builds and runs raw SQL reports over indents and their production records, as part of a partial
 * data-access class. GetWOProductLevel rolls indent details up into one row per combined indent,
 * allocation and item. GetProductionLOTCOnsumptionDetails lists production details in one of two
 * layouts: with resources and quality parameters for report type 0, or with lots for any other
 * type. Each query method builds its SQL text and narrows it with the caller's criteria and then
 * the logged-in user's criteria, through an Apply method that maps criteria keys to table aliases.
 * It then either runs a paged select or returns a one-element list that holds only the record
 * count, and for type 0 the fetched rows also get their settlement consumption rows from a second
 * query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.DTO.Production;
namespace TalraVia.CustomCode.Production
{
    public partial class ProductionDAL : IProductionDAL
    {
        /// <summary>
        /// Pass Count true to get a one-element list whose NumberOfRecords holds the total;
        /// otherwise one page of rows is returned, from FirstNumber with MaxResult. The inner query
        /// marks each indent detail's routing step as first or last by comparing it with VWROUTING.
        /// The outer roll-up takes Produced from last-step rows only, and InProcess as first-step
        /// output minus last-step output minus the rejects of the other steps. Example with three
        /// steps producing 100, 90 and 60 and rejecting 2, 5 and 1: Produced 60, Rejected 8,
        /// InProcess 100 - (2 + 5 + 60) = 33.
        /// </summary>
        public List<WOProductLevelDTO> GetWOProductLevel(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            IGenericFrameDAL genericFrameDAL = null;
            try
            {
                genericFrameDAL = new GenericNhibernateFrameDAL();
                String Sql = "";
                // The text ends inside the derived table with an open WHERE clause, so the
                // criteria conditions added next land in the inner query, where the indent,
                // indentdetail and biztransactiontype aliases exist. Firstindentnumber is empty on
                // non-first steps, so MAX over a group picks a first-step indent number.
                // BalanceQuantity sums only first-step rows, as planned minus produced. The first
                // InProcess sum has no ELSE, so non-first rows add NULL, which SUM skips.
                Sql = "select\n    combineindentid as CombineIndentId,\n    max(Firstindentnumber)    as IndentNumber,\n    MAX(maxslno)  as NoofProcess,\n    allocationid as AllocationId,\n    allocationname as AllocationName,\n    itemid as ItemId,\n    itemcode as ItemCode,\n    itemname as ItemName,\n    min(startdate)  as StartDate,\n    max(enddate)    as EndDate,\n    max(plannedquantity)   Planned,\n    sum(case when islast = 0   then  productionquantity else 0 end) Produced,\n    sum(REJECTEDquantity) Rejected,\n    (sum(case when isfirst = 0   then  productionquantity  end) - sum(case when islast = 0  then productionquantity else REJECTEDquantity   end) ) InProcess,\n    sum(case when isfirst = 0   then  plannedquantity- productionquantity else 0 end)   AS BalanceQuantity \n    from\n    ( \n    SELECT \n    indent.combineindentid    AS combineindentid,\n    indent.indentnumber      AS indentnumber,\n    CASE when indentdetail.ROUTINGDETAILID = vr.firstroutingdetailid  then indentnumber else '' end Firstindentnumber,\n    CASE when indentdetail.ROUTINGDETAILID = vr.firstroutingdetailid  then 0 else 1 end Isfirst,\n    CASE when indentdetail.ROUTINGDETAILID = vr.Lastroutingdetailid  then 0  else 1 end IsLast,    indent.expectedfirstdeliverydate  AS indentdate,\n    indent.expectedfirstdeliverydate    AS completiondate,\n    indent.nature   AS nature,\n    indentdetail.releasestatus  AS releasestatus,\n    CASE\n       indentdetail.releasestatus\n       when  0 THEN 'planned'\n       WHEN  1 THEN 'firm planned'\n       WHEN  2 THEN 'readytorelease'\n       WHEN  3 THEN 'released'\n       WHEN  4 THEN 'completed'\n       WHEN  5 THEN 'closed'\n       WHEN  6 THEN 'processing'\n       WHEN  7 THEN 'settlement'\n       ELSE   '**Err**'\n    END AS releasestatusname,\n    indentdetail.allocationid AS allocationid,\n    allocation.allocationname AS allocationname,\n    indent.receivedbyid   AS inchargeid,\n    incharge.employeename AS inchargename,\n    CASE WHEN indentdetail.nestingplanid <> -1 THEN npitem.itemid   ELSE indentdetail.itemid  END  AS itemid,\n    CASE WHEN indentdetail.nestingplanid <> -1 THEN npitem.itemcode ELSE item.itemcode        END  AS itemcode,\n    CASE WHEN indentdetail.nestingplanid <> -1 THEN npitem.itemname ELSE item.itemname        END  AS itemname,\n    CASE WHEN indentdetail.nestingplanid <> -1 THEN npsku.skuid     ELSE indentdetail.skuid   END  AS skuid,\n    CASE WHEN indentdetail.nestingplanid <> -1 THEN npsku.skucode   ELSE sku.skucode          END  AS skucode,\n    CASE WHEN indentdetail.nestingplanid <> -1 THEN npsku.skuname   ELSE sku.skuname          END  AS skuname,\n    indentdetail.plannedquantity  AS plannedquantity,\n    Isnull(vindetdate.startdate, indent.indentdate)    AS startdate,\n    Isnull(vindetdate.startdate, indent.indentdate)    AS enddate,\n    CASE WHEN indentdetail.nestingplanid = -1 THEN Isnull(prod.productionquantity, 0) ELSE Isnull(prod.packquantity, 0)  END  AS productionquantity,\n    isnull(prod.REJECTEDquantity,0)   REJECTEDquantity,\n    indentdetail.plannedquantity - ( CASE  WHEN indentdetail.nestingplanid = -1 THEN Isnull(prod.productionquantity, 0) ELSE Isnull(prod.packquantity, 0) END ) AS balancequantity ,\n    isnull(vindetdate.Duration , 0) duration,\n    vr.firstroutingdetailid,\n    vr.lastroutingdetailid,\n    vr.maxslno\n    from   tindent indent,\n           tindentdetail indentdetail\n           LEFT OUTER JOIN (\n            SELECT\n                a.indentdetailid,\n                Sum(a.productionquantity)  productionquantity,\n                Sum(a.goodquantity)           goodquantity,\n                Sum(a.REJECTEDquantity)       REJECTEDquantity,  \n                Sum(CASE WHEN Isnull(b.goodquantity, 0) > 0 THEN b.packquantity ELSE 0  END) packquantity\n            FROM  \n                 tproductiondetail a\n                 LEFT OUTER JOIN tproductionitems b ON (a.productiondetailid = b.productiondetailid AND b.slno = 1 )\n            GROUP  BY a.indentdetailid) prod   ON( prod.indentdetailid = indentdetail.indentdetailid )\n            LEFT OUTER JOIN vindentdetaildate vindetdate  ON( vindetdate.indentdetailid = indentdetail.indentdetailid ),\n           VWROUTING  vr ,\n           memployee incharge,\n           mitem item,\n           msku sku,\n           mallocation allocation,\n           mbiztransactiontype biztransactiontype,\n           tnestingplan npd,\n           mitem npitem,\n           msku npsku\n    where  1 = 1\n           AND indent.indentid = indentdetail.indentid\n           AND indentdetail.nestingplanid = npd.nestingplanid\n           AND npd.sheetitemid = npitem.itemid\n           AND npd.sheetskuid = npsku.skuid\n           AND indentdetail.allocationid = allocation.allocationid\n           AND incharge.employeeid = indent.receivedbyid\n           AND item.itemid = indentdetail.itemid \n           and indentdetail.ROUTINGDETAILID = vr.ROUTINGDETAILID\n           AND indent.status = 1\n           AND indentdetail.skuid = sku.skuid \n      AND biztransactiontype.biztransactiontypeid = indent.biztransactiontypeid\n";

                // Caller criteria go first, then the user's own criteria from LoginDTO, both
                // through the same key map. A null criteria object leaves the SQL unchanged, but
                // LoginDTO itself must not be null because its UserCriteriaDTO is read.
                Sql = this.ApplyWOProductLevel(Sql, CriteriaDTO, LoginDTO);

                Sql = this.ApplyWOProductLevel(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The derived table must be closed only after both criteria passes. Grouping
                // outside it adds up all routing steps of one item within a combined indent and
                // allocation.
                Sql = Sql + " ) x" + "\n";
                Sql = Sql + "group by combineindentid,allocationid,allocationname, itemid,itemcode,itemname" + "\n";
                if (!Count)
                {
                    return genericFrameDAL.ExceuteSelectQuery<WOProductLevelDTO>(Sql, LoginDTO, FirstNumber, MaxResult, null);
                }
                else
                {
                    List<WOProductLevelDTO> PList = new List<WOProductLevelDTO>();
                    WOProductLevelDTO DTO = new WOProductLevelDTO();
                    // The grouped SQL goes to TotalCountSql as it stands, and the returned DTO
                    // carries only NumberOfRecords.
                    Int32 NumberOfRecords = genericFrameDAL.TotalCountSql(Sql, LoginDTO, false);
                    DTO.NumberOfRecords = NumberOfRecords;
                    PList.Add(DTO);
                    return PList;
                }
            }
            catch (Exception Ex)
            {
                // Any failure reaches the caller; the finally block only drops the local
                // reference.
                throw Ex;
            }
            finally
            {
                genericFrameDAL = null;
            }
        }

        public String ApplyWOProductLevel(String Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = null;
            try
            {
                CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                if (CriteriaDTO != null)
                {
                    String[,] KeyColumns =
                    {
                        {"OUId", "indent.ouid"},
                        {"PeriodFromDate", "indent.expectedfirstdeliverydate"},
                        {"PeriodToDate", "indent.expectedfirstdeliverydate"},
                        {"BIZTransactionClassId", "biztransactiontype.biztransactionclassid"},
                        {"BIZTransactionSubClassId", "biztransactiontype.biztransactionsubclassid"},
                        {"BIZTransactionTypeId", "indent.biztransactiontypeid"},
                        {"BIZTransactionId", "biztransactiontype.BizTransactionId"},
                        {"ItemId", "indentdetail.ITEMID"},
                        {"FromDocumentId", "indent.indentid"},{"ToDocumentId", "indent.indentid"},
                        {"IndentId","indent.IndentId"},
                    };
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, KeyColumns, CriteriaDTO, LoginDTO);
                }

                return Sql;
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
        /// Count chooses between a one-element count result and a page of rows. CriteriaDTO must
        /// hold at least one section. Only the first section's attributes are scanned for the
        /// combine indent list and the report type, names are matched without regard to case, and a
        /// later match overwrites an earlier one. Report type 0 requires a combine indent list; any
        /// other value takes the flat lot query, which does not need one.
        /// </summary>
        public IList<ProductionWithLotDetailsDTO> GetProductionLOTCOnsumptionDetails(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            IGenericFrameDAL genericFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = null;
            try
            {
                genericFrameDAL = new GenericNhibernateFrameDAL();
                CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                String Sql = "";
                String CombineIndentId = "";
                int ReportType = 0;
                // Null criteria raise NotFoundException before any SQL is built.
                if (CriteriaDTO == null)
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0077);
                for (int CriteriaIndex = 0; CriteriaIndex < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; CriteriaIndex++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[CriteriaIndex].FieldName.ToLower() == "combineindentid".ToLower())
                    {
                        CombineIndentId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[CriteriaIndex].FieldValue);
                    }
                    else if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[CriteriaIndex].FieldName.ToLower() == "reporttype".ToLower())
                    {
                        // Convert.ToInt32 throws for a value that is not an integer; if no
                        // reporttype field is present, the type stays 0.
                        ReportType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[CriteriaIndex].FieldValue);
                    }
                }

                // The list is checked before it is put into the consumption query's IN list. An
                // empty string passes through here and is then rejected below for type 0.
                CombineIndentId = ValidateIdList(CombineIndentId);

                if (ReportType == 0)
                {
                    if (CombineIndentId == "")
                    {
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException("Please Select Combine Indent Filter");
                    }
                }
                if (!Count)
                {
                    if (ReportType == 0)
                    {
                        // In the type 0 layout each production detail is joined to its resource,
                        // process, machine and quality parameter rows, so one detail can yield one
                        // row per resource and parameter pairing. The OUTER APPLY takes one BOM
                        // (TOP 1) from the details of the combined indent that owns the detail's
                        // indent, so BomName is null when none of them has a BOM. Parameter rows
                        // are limited to sample number 0 and fixed header and object type values.
                        // ParameterStatus codes 0 to 3 become text; any other code gives an empty
                        // string.
                        Sql = " select\n" +
                        "     a.productionid as ProductionId,\n" +
                             " a.PRODUCTIONNUMBER as ProductionNumber,\n" +
                        "      a.PRODUCTIONDATE as ProductionDate,\n" +
                        "      a.remarks as ProductionRemarks,\n" +
                        "      d.IndentId AS IndentId,\n" +
                        "      d.INDENTNUMBER as IndentNumber,\n" +
                        "      d.INDENTDATE as IndentDate,\n" +
                        "      b.itemid as ItemId,\n" +
                        "      i.ITEMCODE  as ItemCode,\n" +
                        "      i.ITEMNAME as ItemName,\n" +
                        "      b.PRODUCTIONQUANTITY as ProductionQuantity,\n" +
                        "     ( b.PRODUCTIONQUANTITY - b.EXCESSSHORTAGEQUANTITY) as ProductionActualQuantity,\n" +
                        "      mp.PARAMETERCODE as ParameterCode,\n" +
                        "      mp.PARAMETERNAME as ParameterName,\n" +
                        "      tmp.MINIMUM as Minimum,\n" +
                        "      tmp.MAXIMUM  as Maximum,\n" +
                        "      tmp.STANDARD   as Standard,\n" +
                        "     tmp.actual   as Actual,\n" +
                        "     tmp.DOCUMENTPARAMETERID AS DocumentParameterId,\n" +
                        "     tmp.PARAMETERID as ParameterId, \n" +
                        "     tmp.remarks as Remarks,\n" +
                        "     lt.lovid as LOVTypeId,\n" +
                        "    lt.lovcode as LOVTypeCode,\n" +
                        "    lt.lovname as LOVTypeName,\n" +
                        "     d.EXPECTEDFIRSTDELIVERYDATE as ExpectedStartDate,\n" +
                        "     d.EXPECTEDCOMPLETIONDATE as ExpextedEndDate,\n" +
                        "     biz.biztransactiontypecode as BiztransactionTypeCode,\n" +
                        "     biz.biztransactiontypename as BiztransactionTypeName,\n" +
                        "     mpr.PROCESSID as ProcessId,\n" +
                        "     mpr.PROCESSCODE as ProcessCode,\n" +
                        "     mpr.PROCESSNAME as ProcessName,\n" +
                        "     mm.MACHINECODE as MachineCode,\n" +
                        "     mm.MACHINENAME as MachineName,\n" +
                        "     tpr.DURATION as ProcessDuration,\n" +
                        "     tpr.STARTDATE as StartDate,\n" +
                        "    tpr.starttime as StartTime,\n" +
                        "     tpr.endtime as EndTime,\n" +
                        "    tpr.quantity as ProcessQuantity,\n" +
                        "     tpr.ENDDATE as EndDate\n" +
                        "    ,uom.UOMCODE as UOMCode,\n" +


                          @" case when tmp.PARAMETERSTATUS  =0 then 'Accepted'
      when tmp.PARAMETERSTATUS  =1 then 'Rejected'
      when tmp.PARAMETERSTATUS  =2 then 'Accepted With DR' 
      when tmp.PARAMETERSTATUS  =3 then 'Accepted With CR'
      else ''
      end
 as ParameterStatus,
" +
                        @"tmp.ACTUALTEXT as ActualText,
 tmp.STANDARDTEXT  as StandardText,
 b.GOODQUANTITY  as GoodQuantity,
 b.REJECTEDQUANTITY  as RejectedQuantity,
 b.REWORKQUANTITY  as ReworkQuantity,
 b.OTHERQUANTITY  as OtherQuantity,
 bom.BOMName      as BomName,
" +
                        "cr.username as CreatedByName\n" +
                        " from \n" +
"    TPRODUCTION a,\n" +
"    TPRODUCTIONDETAIL b" +


"           Outer apply(\n" +
"select " +
"  top(1) bom.* from TINDENTDETAIL  final,\n" +
" (select" +
"     ind.COMBINEINDENTID\n" +
"     from" +
"     TINDENTDETAIL dtl,TINDENT ind" +
"     where dtl.INDENTDETAILID=b.INDENTDETAILID" +
"     and dtl.INDENTID=ind.INDENTID) sub,Mbom bom" +
"     where final.INDENTID=sub.COMBINEINDENTID\n" +
"  and final.BOMID=bom.BOMID\n" +
"     )bom\n" +
        "    left outer join TPRODUCTIONRESOURCE tpr on (tpr.PRODUCTIONDETAILID =b.PRODUCTIONDETAILID and tpr.PRODUCTIONID =b.PRODUCTIONID )\n" +
        "    left outer join TPRODUCTIONPROCESS tpp on (tpp.PRODUCTIONDETAILID =b.PRODUCTIONDETAILID and tpr.PRODUCTIONPROCESSID =tpp.PRODUCTIONPROCESSID )\n" +
        "    left outer join MPROCESS mpr on (mpr.PROCESSID =tpp.PROCESSID )\n" +
        "    left outer join MMACHINE mm on(mm.MACHINEID =tpr.MACHINEID )\n" +
        "    left outer join TMMPARAMETER tmp on(tmp.OBJECTID =b.PRODUCTIONID  and tmp.OBJECTHEADERID =b.productionid and tmp.OBJECTHEADERTYPEID =-1399999705 and tmp.objecttypeid  =-1399999705 and tmp.samplenumber=0  )\n" +
        "    left outer join MPARAMETER mp on(mp.PARAMETERID =tmp.PARAMETERID)\n" +
        "    left outer join muom uom on(mp.UOMID  =uom.UOMID)\n" +
        "     left outer join MLOV   lt on(lt.LOVID  =tmp.inputid),\n" +
        "    TINDENTDETAIL  c,\n" +
"    TINDENT d,\n" +
"   MITEM i,\n" +
        "   mbiztransactiontype biz,muser cr\n" +
"where 1=1\n" +
"  and a.PRODUCTIONID =b.PRODUCTIONID\n" +
"  and b.INDENTDETAILID =c.INDENTDETAILID \n" +
"  and c.INDENTID =d.INDENTID \n" +
"  and b.ITEMID =i.ITEMID \n" +
        " and biz.biztransactiontypeid=a.biztransactiontypeid\n" +
        "and cr.userid=d.createdbyid\n";
                    }
                    else
                    {
                        // The flat layout has no resource or parameter columns. LotNumber and
                        // LotQuantity are null for a detail without lot rows. Here the UOM comes
                        // from the production detail through an inner join, not through the
                        // parameter.
                        Sql = " select\n" +
                         "     a.productionid as ProductionId,\n" +
                             " a.PRODUCTIONNUMBER as ProductionNumber,\n" +
                        "      a.PRODUCTIONDATE as ProductionDate,\n" +
                        "      a.remarks as ProductionRemarks,\n" +
                        "      d.IndentId AS IndentId,\n" +
                        "      d.INDENTNUMBER as IndentNumber,\n" +
                        "      d.INDENTDATE as IndentDate,\n" +
                        "      b.itemid as ItemId,\n" +
                        "      i.ITEMCODE  as ItemCode,\n" +
                        "      i.ITEMNAME as ItemName,\n" +
                        "      b.PRODUCTIONQUANTITY as ProductionQuantity,\n" +
                        "     (b.PRODUCTIONQUANTITY - b.EXCESSSHORTAGEQUANTITY) as ProductionActualQuantity,\n" +
                        "     d.EXPECTEDFIRSTDELIVERYDATE as ExpectedStartDate,\n" +
                        "     d.EXPECTEDCOMPLETIONDATE as ExpextedEndDate,\n" +
                        "     biz.biztransactiontypecode as BiztransactionTypeCode,\n" +
                        "     biz.biztransactiontypename as BiztransactionTypeName,\n" +
                        "   \n" +
                        "    uom.UOMCODE as UOMCode,\n" +
                          @"
 b.GOODQUANTITY  as GoodQuantity,
 b.REJECTEDQUANTITY  as RejectedQuantity,
 b.REWORKQUANTITY  as ReworkQuantity,
 b.OTHERQUANTITY  as OtherQuantity,
 bom.BOMName      as BomName,
" +
                        "cr.username as CreatedByName," +
                        "lot.LotNumber," +
                         "t.GOODQUANTITY as LotQuantity\n" +



                        " from\n" +
"    TPRODUCTION a,\n" +
"    TPRODUCTIONDETAIL b" +


"           Outer apply(\n" +
"select" +
"  top(1) bom.* from TINDENTDETAIL final,\n" +
" (select" +
"     ind.COMBINEINDENTID\n" +
"     from" +
"     TINDENTDETAIL dtl, TINDENT ind" +
"     where dtl.INDENTDETAILID=b.INDENTDETAILID" +
"     and dtl.INDENTID=ind.INDENTID) sub,Mbom bom" +
"     where final.INDENTID=sub.COMBINEINDENTID\n" +
"  and final.BOMID= bom.BOMID\n" +
"     )bom\n" +
         "     left outer join TLOTDETAIL t on(\n" +
                   "      t.OBJECTHEADERID = b.PRODUCTIONID\n" +
                   "     and t.OBJECTID = b.PRODUCTIONDETAILID\n" +
                   "     and t.OBJECTHEADERTYPEID = -1399999705\n" +
                   "     and t.OBJECTTYPEID = -1399999703)\n" +
                   "     left outer join TLOT lot on(lot.LOTID = t.LOTID)," +
        "  TINDENTDETAIL c,\n" +
        "    TINDENT d,\n" +
        "   MITEM i,\n" +
        "   mbiztransactiontype biz,muser cr, muom uom \n" +
        "where 1=1\n" +
        "  and a.PRODUCTIONID =b.PRODUCTIONID\n" +
        "  and b.INDENTDETAILID = c.INDENTDETAILID\n" +
        "  and c.INDENTID = d.INDENTID\n" +
        "  and b.ITEMID = i.ITEMID\n" +
        " and biz.biztransactiontypeid= a.biztransactiontypeid\n" +
        "and b.UOMID  = uom.UOMID\n" +
        "and cr.userid= d.createdbyid\n" +
        "\n";
                    }
                }
                else
                {
                    // The count query joins only the tables that the criteria columns need. It is
                    // shared by both report types; for the flat one it also joins the lot rows,
                    // which that report repeats each detail for and its LotId filter names.
                    Sql = " select\n" +
"count(d.indentid) as IndentId\n" +
" from \n" +
"    TPRODUCTION a,\n" +
"    TPRODUCTIONDETAIL b" + (ReportType == 0 ? "" : "\n" +
         "     left outer join TLOTDETAIL t on(\n" +
                   "      t.OBJECTHEADERID = b.PRODUCTIONID\n" +
                   "     and t.OBJECTID = b.PRODUCTIONDETAILID\n" +
                   "     and t.OBJECTHEADERTYPEID = -1399999705\n" +
                   "     and t.OBJECTTYPEID = -1399999703)\n" +
                   "     left outer join TLOT lot on(lot.LOTID = t.LOTID)") + ",\n" +
"    TINDENTDETAIL  c,\n" +
"    TINDENT d,\n" +
"   MITEM i,\n" +
"   mbiztransactiontype biz\n" +
"where 1=1\n" +
"  and a.PRODUCTIONID =b.PRODUCTIONID\n" +
"  and b.INDENTDETAILID =c.INDENTDETAILID \n" +
"  and c.INDENTID =d.INDENTID \n" +
"  and b.ITEMID =i.ITEMID \n" +
"  and biz.biztransactiontypeid=a.biztransactiontypeid\n";
                }
                // The same names and values feed both ChangedByNamedParam calls: the one just
                // below on the main or count SQL, and the later one on the consumption query's
                // :combineindentid.
                String[] ParameterName = { "combineindentid", "reporttype" };
                Object[] Value = { CombineIndentId, ReportType };
                // Substitution runs before the criteria are appended.
                Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, ParameterName, Value);
                // The two criteria maps differ only in the LotId filter. The lot alias exists only
                // in the flat query and its count.
                if (ReportType == 0)
                {
                    Sql = ApplyProductionLOTCOnsumptionDetails(Sql, CriteriaDTO, LoginDTO);

                    // UserCriteriaDTO may be null, and the Apply method then returns the SQL
                    // unchanged.
                    Sql = ApplyProductionLOTCOnsumptionDetails(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                else
                {
                    Sql = ApplyProductionLOTCOnsumptionDetailsFlat(Sql, CriteriaDTO, LoginDTO);

                    Sql = ApplyProductionLOTCOnsumptionDetailsFlat(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                // ORDER BY goes last and only on the row query, because the count query has no tmp
                // alias.
                if (!Count)
                {
                    if (ReportType == 0)
                    {
                        // Sorting by tmp sample number and slno keeps the parameter rows of each
                        // production in sequence.
                        Sql = Sql + "order by d.IndentId,a.PRODUCTIONNUMBER,tmp.samplenumber,tmp.slno\n";
                    }
                    else
                    {
                        // Only indent and production number are sorted, so lot rows within one
                        // production number come back in no fixed order.
                        Sql = Sql + "order by d.IndentId,a.PRODUCTIONNUMBER\n";
                    }
                }
                if (!Count)
                {
                    IList<ProductionWithLotDetailsDTO> ProductionWithLotDetailsDTOs = genericFrameDAL.ExceuteSelectQuery<ProductionWithLotDetailsDTO>(Sql, LoginDTO, FirstNumber, MaxResult, null);
                    if (ReportType == 0)
                    {
                        // The consumption query runs only for type 0, and only when the page has
                        // rows.
                        if (ProductionWithLotDetailsDTOs.Count > 0)
                        {
                            // Reads settlement rows whose header indent belongs to one of the
                            // requested combined indents. It keeps only nonzero adjustments with
                            // the single objecttypeid value named in the CASE, and drops
                            // adjustments whose transaction class is the excluded one. The lot
                            // numbers of each adjustment line are joined by FOR XML PATH with a
                            // space before each, and STUFF removes the first character: lots A1
                            // and B2 give " A1 B2", then "A1 B2". AdjQuantity is returned as an
                            // absolute value.
                            Sql = "select \n" +
"    vp.objectheaderid as IndentId,\n" +
"    vp.objectid as ObjectId,\n" +
"    vp.adjdocumentnumber as AdjNumber,\n" +
"    Vp.adjobjectheaderid as AdjObjectHeaderId,\n" +
"    abs(vp.adjquantity)                  AS AdjQuantity,\n" +
"    vp.itemid as ItemId,\n" +
"     mi.itemcode as ItemCode,\n" +
"     mi.itemname as ItemName,\n" +
                   "sku.skucode as SKUCode,\n" +
                   "sku.skuname as SKUName,\n" +
       "    u.UOMCODE as UOMCode,\n" +
       "     d.lotnumber as LotNumber\n" +
"from \n" +
"    vAllocationSettlementDetail vp\n" +
                   "         outer apply\n" +
                   "                   (\n" +
                   "                   SELECT STUFF((SELECT ' ' + d.LOTNUMBER\n" +
                   "                   FROM tlotdetail c,tlot d  where\n" +
                   "                   c.lotid=d.lotid\n" +
                   "                   and vp.adjobjectheaderid=c.objectheaderid\n" +
                   "                   and vp.adjobjectid=c.objectid\n" +
                   "                   FOR XML PATH('')) ,1,1,'') AS LOTNUMBER \n" +
                   "                    ) d\n" +
       "    cross apply(select *from     TINDENT where   INDENTID =VP.objectheaderid)T  \n" +
       "     cross apply (select  * from Tindentdetail where indentid=T.combineindentid) vv\n" +
       "     outer apply( select *from MBOMDETAIL where  \n" +
           " ITEMID=vp.itemid\n" +
          "and  SKUID=vp.skuid\n" +
        "and BOMID=vv.BOMID) kk,\n" +
        "     MITEM mi,\n" +
"muom u,msku sku,MBIZTRANSACTIONTYPE adj\n" +
"\n" +
" where 1=1\n" +
"   and vp.itemid=mi.ITEMID \n" +
  "  and vp.skuid=sku.skuid\n" +
"and mi.STOCKUOMID =u.UOMID\n" +
 " AND T.INDENTID =VP.objectheaderid  \n" +
"and T.COMBINEINDENTID IN(:combineindentid) \n" +
"  AND vp.adjquantity <>0\n" +
 " and  CASE vp.objecttypeid   WHEN -1899997494 THEN 'I'   ELSE 'O'  END ='I'\n" +
 " and vp.adjBIZTRANSACTIONTYPEID=adj.BIZTRANSACTIONTYPEID\n" +
 "and adj.BIZTRANSACTIONCLASSID<>-1399999858--wo close\n" +
 "order by   T.INDENTID, ISNULL(vv.slno,1)\n";
                            Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, ParameterName, Value);
                            // It is fetched once for the whole page, with -1 for both paging
                            // arguments instead of the caller's page bounds.
                            List<ProductionLOTConsumptionDTO> ProductionLOTConsumptionDTOs = genericFrameDAL.ExceuteSelectQuery<ProductionLOTConsumptionDTO>(Sql, LoginDTO, -1, -1, null);
                            for (int i = 0; i < ProductionWithLotDetailsDTOs.Count; i++)
                            {
                                // Rows are matched on IndentId, which in the consumption rows is
                                // the settlement header id. FindAll builds a new list for each
                                // row, so several rows of one indent get equal but separate lists,
                                // and an indent with no settlements gets an empty list.
                                ProductionWithLotDetailsDTOs[i].ProductionConsumptionArray = ProductionLOTConsumptionDTOs.FindAll(DTO => DTO.IndentId == ProductionWithLotDetailsDTOs[i].IndentId);
                            }
                        }
                    }
                    // This runs for both report types. The raw start, end and duration minute
                    // values are converted with Convert.ToInt32, passed to MinutesIntoTime and
                    // stored in the Call fields, and the raw fields are left as they were.
                    for (int i = 0; i < ProductionWithLotDetailsDTOs.Count; i++)
                    {
                        ProductionWithLotDetailsDTOs[i].CallStartTime = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(ProductionWithLotDetailsDTOs[i].StartTime));
                        ProductionWithLotDetailsDTOs[i].CallEndTime = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(ProductionWithLotDetailsDTOs[i].EndTime));
                        ProductionWithLotDetailsDTOs[i].CallProcessDuration = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(ProductionWithLotDetailsDTOs[i].ProcessDuration));
                    }
                    return ProductionWithLotDetailsDTOs;
                }
                else
                {
                    List<ProductionWithLotDetailsDTO> PList = new List<ProductionWithLotDetailsDTO>();
                    ProductionWithLotDetailsDTO DTO = new ProductionWithLotDetailsDTO();
                    // The count runs over the count SQL with its criteria applied and no ORDER BY.
                    Int32 NumberOfRecords = genericFrameDAL.TotalCountSql(Sql, LoginDTO, true);
                    DTO.NumberOfRecords = NumberOfRecords;
                    PList.Add(DTO);
                    return PList;
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                genericFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns Ids unchanged once every comma-separated part parses as a 64-bit integer.
        /// NumberStyles.Integer allows surrounding white space and a leading sign, so "12, 15" and
        /// "-3" pass. "12,,15", "12;15" or "12,abc" throw FormatException, and a part beyond the
        /// Int64 range throws OverflowException. Null and empty input are returned as they are.
        /// </summary>
        private static String ValidateIdList(String Ids)
        {
            if (String.IsNullOrEmpty(Ids))
                return Ids;
            foreach (String Part in Ids.Split(','))
            {
                Int64.Parse(Part, NumberStyles.Integer, CultureInfo.InvariantCulture);
            }
            return Ids;
        }

        /// <summary>
        /// Criteria key map for the type 0 row query and for the count query. Every alias it names
        /// (a, b, d, biz) exists in both, so one map serves rows and count. CombineIndentId here
        /// filters through d.CombineIndentId, apart from the named parameter. With null criteria
        /// the SQL is returned unchanged.
        /// </summary>
        public String ApplyProductionLOTCOnsumptionDetails(String Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = null;
            try
            {
                CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                if (CriteriaDTO != null)
                {
                    String[,] KeyColumns =
                    {
                        {"OUId", "a.ouid"},
                        {"BIZTransactionClassId", "biz.biztransactionclassid"},
                        {"BIZTransactionSubClassId", "biz.biztransactionsubclassid"},
                        {"BIZTransactionTypeId", "a.biztransactiontypeid"},
                        {"BIZTransactionId", "biz.BizTransactionId"},
                        {"ItemId", "b.ITEMID"},
                        {"CombineIndentId", "d.CombineIndentId"},
                        {"FromDocumentId", "d.indentid"},{"ToDocumentId", "d.indentid"},
                        {"AllocationId","b.AllocationId"}
                    };
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, KeyColumns, CriteriaDTO, LoginDTO);
                }

                return Sql;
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
        /// The same map as the type 0 version, plus LotId on lot.lotid, which exists only in the
        /// flat query and its count.
        /// </summary>
        public String ApplyProductionLOTCOnsumptionDetailsFlat(String Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = null;
            try
            {
                CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                if (CriteriaDTO != null)
                {
                    String[,] KeyColumns =
                    {
                        {"OUId", "a.ouid"},
                        {"BIZTransactionClassId", "biz.biztransactionclassid"},
                        {"BIZTransactionSubClassId", "biz.biztransactionsubclassid"},
                        {"BIZTransactionTypeId", "a.biztransactiontypeid"},
                        {"BIZTransactionId", "biz.BizTransactionId"},
                        {"ItemId", "b.ITEMID"},
                        {"CombineIndentId", "d.CombineIndentId"},
                        {"FromDocumentId", "d.indentid"},{"ToDocumentId", "d.indentid"},
                        {"AllocationId","b.AllocationId"},
                        {"LotId","lot.lotid"}
                    };
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, KeyColumns, CriteriaDTO, LoginDTO);
                }

                return Sql;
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

/*
 * Builds and runs the stage-wise shortage report for an MRP run as raw SQL. Type 1 selects a
 * per-item summary with day, week and month buckets, and any other Type selects a per-detail-row
 * query with SKU data. GetStageWiseShortageReport reads its filter values from the first criteria
 * section and picks the base query. It then appends shortage filters and passes the text through
 * the matching Apply method twice, first with the request criteria and then with the user's stored
 * criteria. Last, it substitutes named parameters and executes the query. The Apply methods follow
 * one pattern: a table that maps criteria field names to column expressions, whose aliases must
 * match the query they extend.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.MRP;
using TalraVia.DTO.MRPRun;


namespace TalraVia.CustomCode.MRPRun
{
    public partial class MRPRunDAL : IMRPRunDAL
    {
        /// <summary>
        ///To Get Stage wise Shortage Report Of Mrp Run
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <returns></returns> 
        public IList<MrpRunShortageReportDTO> GetStageWiseShortageReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            // Both helpers are created per call and released in the finally block, so no state
            // carries over between report requests.
            IGenericFrameDAL _ObjframeDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL _ObjFunc = new CommonFunctionFrameDAL();
            try
            {
                string _Hql = "";
                // The -1 defaults mean "not supplied". The shortage filters below act only on an
                // explicit 0, so a request without these fields returns rows with and without
                // shortage.
                int ShortageRequired = -1;
                int ShortageWithSchedule = -1;
                string MRPRunId = "";
                string MRPId = "";
                // Type defaults to 0, so a request with no "type" field gets the detailed per-row
                // query, not the summary.
                int Type = 0;
                string PeriodFromDate = "";
                string PeriodToDate = "";
                // A null criteria object is rejected before any SectionCriteriaList access would
                // dereference it.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0179);
                }
                //To Check whether atleast one  criteria is applied
                if (CriteriaDTO.SectionCriteriaList.Count == 0)
                {
                    // At least one section is required because only SectionCriteriaList[0] is read
                    // below; any further sections are ignored by this method.
                    throw new NotFoundException(ExceptionMessages.UNID0078);
                }
                //To Find the Criteria Value for the Corresponding Criteria Name
                for (int index = 0; index < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; index++)
                {
                    // Field names are lowercased before comparison, so "MRPRunId" and "mrprunid"
                    // both match. If a name repeats, the last occurrence wins because each match
                    // overwrites the variable.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[index].FieldName.ToLower() == "shortagerequired")
                    {
                        // Convert.ToInt32 throws on a non-numeric value, and the catch block
                        // rethrows that to the caller.
                        ShortageRequired = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[index].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[index].FieldName.ToLower() == "shortagewithschedulereceipt")
                    {
                        ShortageWithSchedule = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[index].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[index].FieldName.ToLower() == "mrprunid")
                    {
                        MRPRunId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[index].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[index].FieldName.ToLower() == "mrpid")
                    {
                        MRPId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[index].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[index].FieldName.ToLower() == "mrpid")
                    {
                        MRPId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[index].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[index].FieldName.ToLower() == "type")
                    {
                        Type = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[index].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[index].FieldName.ToLower() == "periodtodate")
                    {
                        // Dates arrive as epoch numbers. They are converted by FromEpoch and
                        // formatted yyyy/MM/dd so the text can be compared with REQUIREDPERIOD
                        // inside the SQL.
                        PeriodToDate = _ObjFunc.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[index].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[index].FieldName.ToLower() == "periodfromdate")
                    {
                        PeriodFromDate = _ObjFunc.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[index].FieldValue)).ToString("yyyy/MM/dd");
                    }

                }
                // The run id is mandatory. It is checked only after the loop, so a section with no
                // attributes also ends here.
                if (MRPRunId == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0187);
                }
                // The summary query aliases TMRPRUNDETAILS as a, MITEM as i and MITEMOU as io.
                // ApplyStageWiseShortageSummaryReport uses exactly these aliases, so renaming one
                // here breaks the criteria filters.
                if (Type == 1)
                {
                    // Buckets are cumulative from the period-to date: Day3Reqt, WeekReqt and
                    // MonthReqt each also include the earlier dates. Each shortage is requirement
                    // minus SOH, floored at 0. For example, Day1Rqt 50 and SOH 30 gives
                    // Day1Shortage 20, while SOH 80 gives 0. SOH sums stock of the OU in
                    // non-planning stores per item. The outer apply takes one action row per run
                    // and item to supply the party.
                    _Hql = "select\r\n    a.PLANITEMID as ItemId,\r\n    i.ITEMCODE as ItemCode,\r\n    i.ItemName as ItemName,\r\n    max(p.PARTYID) as PartyId, \r\n    max(p.PARTYCODE) as PartyCode,\r\n    max(p.PARTYNAME) as PartyName,\r\n    SUM(a.TOTALGROSSREQUIREMENT ) as GrossRequirement,\r\n    MAX(sp.soh) as SOH,\r\n  sum (case when a.REQUIREDPERIOD<':periodtodate' then a.TOTALGROSSREQUIREMENT else 0 end) as PrevReqt,\r\n  sum (case when a.REQUIREDPERIOD=':periodtodate' then a.TOTALGROSSREQUIREMENT else 0 end) as Day1Rqt, \r\n  sum (case when a.REQUIREDPERIOD <= (DATEADD(dd,3,':periodtodate'))  then  a.TOTALGROSSREQUIREMENT else 0 end) as Day3Reqt,\r\n  sum (case when a.REQUIREDPERIOD <= (DATEADD(dd,7,':periodtodate'))  then  a.TOTALGROSSREQUIREMENT else 0 end) as WeekReqt, \r\n  sum (case when a.REQUIREDPERIOD <= (DATEADD(dd,30,':periodtodate'))  then  a.TOTALGROSSREQUIREMENT else 0 end) as  MonthReqt, \r\n  sum (case when a.REQUIREDPERIOD < (DATEADD(dd,30,':periodtodate'))  then  a.SCHEDULEDRECEIPTS else 0 end) as  SchReceipts, \r\n   case when\r\n   (sum (case when a.REQUIREDPERIOD=':periodtodate' then a.TOTALGROSSREQUIREMENT else 0 end) -    MAX(sp.soh)) > 0 then\r\n   (sum (case when a.REQUIREDPERIOD=':periodtodate' then a.TOTALGROSSREQUIREMENT else 0 end) -    MAX(sp.soh))\r\n    else 0 end     as Day1Shortage,\r\n   case when\r\n   (sum (case when a.REQUIREDPERIOD <= (DATEADD(dd,7,':periodtodate'))  then  a.TOTALGROSSREQUIREMENT else 0 end) -  MAX(sp.soh)) > 0 then\r\n  (sum (case when a.REQUIREDPERIOD <= (DATEADD(dd,7,':periodtodate'))  then  a.TOTALGROSSREQUIREMENT else 0 end) - MAX(sp.soh))\r\n   else 0 end     as WeekShortage,\r\n   case when\r\n  (sum (case when a.REQUIREDPERIOD <= (DATEADD(dd,30,':periodtodate'))  then  a.TOTALGROSSREQUIREMENT else 0 end) - MAX(sp.soh)) > 0 then\r\n  (sum (case when a.REQUIREDPERIOD <= (DATEADD(dd,30,':periodtodate'))  then  a.TOTALGROSSREQUIREMENT else 0 end) - MAX(sp.soh))\r\n    else 0 end     as MonthShortage\r\nfrom TMRPRUNDETAILS a\r\n outer apply (select top 1 * from tmrpaction mac where mac.mrprunid =a.mrprunid and mac.PLANITEMID=a.planitemid) mac\r\n  left outer join (select itemid,sum(quantity) soh \r\n from\r\n  tstockposition ia,mstore  ib \r\n  where \r\n  ia.storeid=ib.storeid\r\n  and ib.isplanning=0\r\n  and ia.ouid=:ouid\r\n  group by\r\n  itemid\r\n  )sp on (a.planitemid =sp.itemid)\r\n  left outer join mparty p on (mac.partyid=p.partyid)  ,mitem i ,mitemou io\r\nwhere 1=1\r\n  and a.PLANITEMID =i.ITEMID \r\n  and i.itemid=io.itemid\r\n";
                }
                else
                {
                    // The detail query aliases TMRPRUN as a, TMRPRUNDETAILS as b and MITEM as c,
                    // matching ApplyStageWiseShortageReport. Shortage here is not floored and can
                    // be negative, while ShortageWithSchReceipts is floored at 0. The allsku join
                    // matches on item only, so each detail row repeats once per SKU of its item,
                    // carrying that SKU's stock.
                    _Hql = "select C.ITEMID                            AS ItemId,\r\n   C.ItemCode                          AS ItemCode,\r\n   C.ItemName                          AS ItemName,\r\n   b.PLANSKUID                         AS SkuId,\r\n   CASE\r\n     WHEN sku.SKUID IS NULL THEN 'None'\r\n     ELSE sku.SKUCODE\r\n   END                                 AS SkuCode,\r\n   CASE\r\n     WHEN sku.SKUID IS NULL THEN 'None'\r\n     ELSE sku.SKUNAME\r\n   END                                 AS SkuName,\r\n   b.REQUIREDPERIOD                    AS RequirePeriod,\r\n   b.TOTALGROSSREQUIREMENT             AS GrossRequirement,\r\n   b.SOH                               AS SOH,\r\n   ( b.TOTALGROSSREQUIREMENT - b.SOH ) AS Shortage,\r\n   b.scheduledreceipts                 AS ScheduledReceipts,\r\n   CASE\r\n     WHEN ( b.TOTALGROSSREQUIREMENT - b.SOH - b.scheduledreceipts ) > 0 THEN ( b.TOTALGROSSREQUIREMENT - b.SOH - b.scheduledreceipts )\r\n     ELSE 0\r\n   END                                 AS ShortageWithSchReceipts,\r\n   b.PLANNEDORDERRECEIPTS              AS PlanOrderRecipt,\r\n   b.projectedsoh                      AS ProjectedSOH,\r\n   uom.UOMCODE                         AS UOMCode,\r\n   allsku.skucode as AllSKUCode,\r\n   allsku.skuname as AllSKUName,\r\n   skusoh.soh     as AllSKUSOH \r\nfrom   TMRPRUN a,\r\n       TMRPRUNDETAILS b\r\n       LEFT OUTER JOIN MSKU sku\r\n         ON( b.PLANITEMID = sku.ITEMID\r\n             AND b.PLANSKUID = sku.SKUID )\r\n       LEFT OUTER JOIN MSKU allsku\r\n         ON( b.PLANITEMID = allsku.ITEMID ) \r\n       LEFT OUTER JOIN (SELECT itemid,\r\n                               skuid,\r\n                               Sum(quantity) SOH\r\n                        FROM   tstockposition\r\n                        WHERE  ouid in(:ouid)\r\n                        GROUP  BY itemid,\r\n                                  skuid) SKUSOH \r\n         ON ( allsku.skuid = skusoh.skuid\r\n              AND b.planitemid = skusoh.itemid ),\r\n       MITEM c,\r\n       muom uom,\r\n       mmrp m\r\nwhere  a.MRPRUNID = b.MRPRUNID\r\n       AND b.PLANITEMID = c.ITEMID\r\n       AND c.PURCHASEUOMID = uom.UOMID\r\n       AND m.mrpid = a.mrpid\r\n";
                }
                // These filters use the b alias of the detail query, so they are appended only for
                // that branch. Both are optional and independent.
                if (Type != 1)
                {
                    // ShortageRequired 0 keeps only rows where gross requirement exceeds SOH. For
                    // example, 100 against 60 stays, and 40 against 60 is dropped.
                    if (ShortageRequired == 0)
                    {
                        _Hql = _Hql + " and (b.TOTALGROSSREQUIREMENT-b.SOH)>0\r\n";
                    }
                    else
                    {
                        _Hql = _Hql == null ? "" : _Hql;
                    }
                    // ShortageWithSchedule 0 additionally subtracts scheduled receipts. For
                    // example, gross 100, SOH 60 and receipts 50 gives -10, so that row is
                    // dropped.
                    if (ShortageWithSchedule == 0)
                    {
                        _Hql = _Hql + "and  (b.TOTALGROSSREQUIREMENT-b.SOH-scheduledreceipts)> 0 \r\n";
                    }
                    else
                    {
                        _Hql = _Hql == null ? "" : _Hql;
                    }

                }
                // The summary criteria must be applied before the group by is appended below,
                // because WHERE conditions cannot follow GROUP BY.
                if (Type == 1)
                {
                    _Hql = ApplyStageWiseShortageSummaryReport(_Hql, CriteriaDTO, LoginDTO);
                    // The user's stored criteria are applied on top of the request criteria. A
                    // null UserCriteriaDTO leaves the query unchanged because the Apply method
                    // checks for null.
                    _Hql = ApplyStageWiseShortageSummaryReport(_Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                if (Type == 1)
                {
                    // Grouping is by item, so each summary row covers one item across all its
                    // detail rows. The non-grouped columns are therefore wrapped in SUM or MAX.
                    _Hql = _Hql + "group by \r\n";
                    _Hql = _Hql + "a.PLANITEMID,i.ITEMCODE ,i.ItemName,io.ismakeorbuy\r\n";
                    // For the summary, ShortageRequired 0 keeps only items whose 30-day cumulative
                    // requirement exceeds stock, the same condition MonthShortage uses to become
                    // positive.
                    if (ShortageRequired == 0)
                    {
                        _Hql = _Hql + " having (sum (case when a.REQUIREDPERIOD <= (DATEADD(dd,30,':periodtodate'))  then  a.TOTALGROSSREQUIREMENT else 0 end) > MAX(sp.soh))\r\n";
                    }
                    else
                    {
                        _Hql = _Hql + "  \r\n";
                    }

                }
                // The detail query has no group by, so its criteria can be appended at the end
                // after the shortage filters.
                if (Type != 1)
                {
                    _Hql = ApplyStageWiseShortageReport(_Hql, CriteriaDTO, LoginDTO);
                    _Hql = ApplyStageWiseShortageReport(_Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                // Keys and values are paired by position, so a key added here needs its value at
                // the same index in the value array.
                string[] _KeyArray = new string[] { "ouid"
                                                        , "shortagerequired"
                                                        , "shortagewithschedulereceipt"
                                                        , "mrprunid"
                                                        , "mrpid"
                                                        , "type"
                                                        ,"periodfromdate"
                                                        ,"periodtodate"
                                                    };
                // ouid comes from the login's working OU, not from the criteria. It scopes the
                // stock subqueries in both queries.
                object[] _ValueArray = new object[] { LoginDTO.WorkOUId
                                                  , ShortageRequired
                                                  , ShortageWithSchedule
                                                  , MRPRunId
                                                  , MRPId
                                                  , Type
                                                  , PeriodFromDate
                                                  , PeriodToDate
                                                };
                // Named parameters such as :ouid and :periodtodate in the query text are resolved
                // only here, after all fragments are appended, so fragments added later would keep
                // their placeholders.
                _Hql = _ObjFunc.ChangedByNamedParam(_Hql, _KeyArray, _ValueArray);
                // FirstNumber and MaxResult are passed through with the finished query. The result
                // maps the query's column aliases onto MrpRunShortageReportDTO.
                return _ObjframeDAL.ExceuteSelectQuery<MrpRunShortageReportDTO>(_Hql, LoginDTO, FirstNumber, MaxResult);

            }
            catch (Exception _exception)
            {
                // Any failure, including validation exceptions raised above, propagates to the
                // caller after the finally block runs.
                throw _exception;
            }
            finally
            {
                // Clearing the references in finally runs on both the return and the throw paths.
                _ObjFunc = null;
                _ObjframeDAL = null;

            }
        }
        /// <summary>
        ///To Apply grid criteria for Mrp Rolling and Schedule Offset Detail
        /// </summary>
        /// <param name="Hql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyGetMRPRunDetails(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ObjFunc = new CommonFunctionFrameDAL();
            try
            {
                // A null criteria object returns the query text unchanged.
                if (CriteriaDTO != null)
                {
                    // These targets are dotted entity paths such as mrprun.MRP.Id rather than
                    // table aliases, so they fit only a query that defines entities named item,
                    // mrprun, masterschedule, masterscheduledetail, period and the other prefixes
                    // listed.
                    string[,] arrConstraints ={
                                              
                                              {"Category","itemcategory.Id"},
                                              {"SubCategory","itemsubcategory.Id"},
                                              {"ItmBrand","brand.Id"},
                                              {"Model","model.Id"},
                                              {"ItemGroup","group.Id"},
                                              {"IsMakeOrBuy","item.IsMakeOrBuy"},
                                              {"SourceType","masterscheduledetail.SourceType"},
                                              {"Allocation","allocation.Id"},
                                              {"LowLevelCode","mrprundetail.LowLevelCode"},
                                              {"DemandType","mrprundetail.DemandType"},
                                              {"ItemId","item.Id"},
                                              {"PeriodFromDate"," masterscheduledetail.DateFrom"},
                                              {"PeriodToDate","masterscheduledetail.DateTo"},
                                              {"MasterScheduleId","masterschedule.Id"},
                                              {"MRPId","mrprun.MRP.Id"},
                                              {"MRPRunId","mrprun.Id"},
                                              {"OUId","masterschedule.OU.Id"},
                                              {"PeriodType","period.PeriodType"}
                                             
                                            };
                    // The query and the name-to-column table are handed to ApplyCriteria, and its
                    // returned text replaces Hql.
                    Hql = _ObjFunc.ApplyCriteria(Hql, arrConstraints, CriteriaDTO, LoginDTO);
                }
            }
            catch (Exception _exception)
            {
                throw _exception;
            }
            finally
            {
                _ObjFunc = null;
            }
            return Hql;
        }
        /// <summary>
        /// to apply criteria for Report-Mrp Working
        /// </summary> 
        /// <param name="Hql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyGetMRPWorkingReport(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ObjFunc = new CommonFunctionFrameDAL();
            try
            {
                // With no criteria, the query is returned as passed in.
                if (CriteriaDTO != null)
                {
                    // Every target is a property under the item prefix, so the query using this
                    // method must expose that name for the mapped fields to resolve.
                    string[,] arrConstraints ={

                                              {"Category","item.categoryId"},
                                              {"SubCategory","item.subcategoryId"},
                                              {"ItmBrand","item.itembrandId"},
                                              {"Model","item.modelId"},
                                              {"ItemGroup","item.itemgroupId"},
                                              {"IsMakeOrBuy","item.IsMakeOrBuy"},
                                              {"ItemId","item.itemId"}
                                             
                                            };
                    // Only the seven listed criteria names have a column here; other names in the
                    // criteria have no mapping in this table.
                    Hql = _ObjFunc.ApplyCriteria(Hql, arrConstraints, CriteriaDTO, LoginDTO);
                }
            }
            catch (Exception _exception)
            {
                throw _exception;
            }
            finally
            {
                _ObjFunc = null;
            }
            return Hql;
        }

        /// <summary>
        /// To Apply criteria for Mrp Run Shortage Report
        /// </summary>
        /// <param name="Sql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyShortageReort(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ObjFunc = new CommonFunctionFrameDAL();
            try
            {
                // A null criteria object skips filtering and returns Sql unchanged.
                if (CriteriaDTO != null)
                {
                    // Aliases a, b and c match the detail shortage query layout. PeriodFromDate
                    // and PeriodToDate both target b.REQUIREDPERIOD, so either date criterion
                    // filters the same column.
                    string[,] arrConstraints ={

                                              {"MrpId","a.MRPID"},
                                              {"ItemId","b.PLANITEMID"},
                                              {"SKUId","b.PLANSKUID"},
                                              {"MakeOrBuy","c.ISMAKEORBUY"},
                                              {"ItemTypeId","c.ITEMTYPEID"},
                                              {"CategoryId","c.CategoryId"},
                                              {"SubCategoryId","c.SUBCATEGORYID"},
                                              {"ItemBrandId","c.ItemBrandId"},
                                              {"ModelId","c.modelid "},
                                              {"ItemGroupId","c.ITEMGROUPID"},
                                              {"PlannerId","c.PLANNERID"},
                                              { "ProcureMentInchargeId","c.PROCUREMENTINCHARGEID"},
                                              {"PlanningGroupId","c.PLANNINGGROUPID"},
                                              {"PeriodFromDate","b.REQUIREDPERIOD"},
                                              {"PeriodToDate","b.REQUIREDPERIOD"}
                                             };
                    // ApplyCriteria's returned text is the new query, which is returned after the
                    // finally block.
                    Sql = _ObjFunc.ApplyCriteria(Sql, arrConstraints, CriteriaDTO, LoginDTO);
                }
            }
            catch (Exception _exception)
            {
                throw _exception;
            }
            finally
            {
                _ObjFunc = null;
            }
            return Sql;
        }

        /// <summary>
        /// To Apply criteria for  Stage Wise Shortage Report
        /// </summary>
        /// <param name="Sql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyStageWiseShortageReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ObjFunc = new CommonFunctionFrameDAL();
            try
            {
                // With no criteria, the detail query is returned as built so far.
                if (CriteriaDTO != null)
                {
                    // This table differs from the one in ApplyShortageReort by adding MRPRunId on
                    // a.MRPRUNID. Both date criteria map to b.REQUIREDPERIOD.
                    string[,] arrConstraints ={

                                              { "MrpId","a.MRPID"},
                                              { "MRPRunId","a.MRPRUNID"},
                                              {"ItemId","b.PLANITEMID"},
                                              {"SKUId","b.PLANSKUID"},
                                              {"MakeOrBuy","c.ISMAKEORBUY"},
                                              { "ItemTypeId","c.ITEMTYPEID"},
                                              { "CategoryId","c.CategoryId"},
                                              { "SubCategoryId","c.SUBCATEGORYID"},
                                              { "ItemBrandId","c.ItemBrandId"},
                                              { "ModelId","c.modelid "},
                                              { "ItemGroupId","c.ITEMGROUPID"},
                                              { "PlannerId","c.PLANNERID"},
                                              { "PROCUREMENTINCHARGEID","c.PROCUREMENTINCHARGEID"},
                                              { "PlanningGroupId","c.PLANNINGGROUPID"},
                                              { "PeriodFromDate","b.REQUIREDPERIOD"},
                                              { "PeriodToDate","b.REQUIREDPERIOD"}
                                             };
                    // This is called twice per report: once with the request criteria and once
                    // with the user's stored criteria, each extending the previous result.
                    Sql = _ObjFunc.ApplyCriteria(Sql, arrConstraints, CriteriaDTO, LoginDTO);
                }
            }
            catch (Exception _exception)
            {
                throw _exception;
            }
            finally
            {
                _ObjFunc = null;
            }
            return Sql;
        }
        /// <summary>
        /// To Apply criteria for  Stage Wise Shortage Summary Report
        /// </summary>
        /// <param name="Sql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyStageWiseShortageSummaryReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ObjFunc = new CommonFunctionFrameDAL();
            try
            {
                // A null criteria object leaves the summary query untouched.
                if (CriteriaDTO != null)
                {
                    // Aliases a, i and io match the summary query. OuId maps to io.ouid, the
                    // item-per-OU table that is joined only in that query.
                    string[,] arrConstraints ={

                                              { "MRPRunId","a.MRPRunId"},
                                              {"ItemId","a.PLANITEMID"},
                                              {"SKUId","a.PLANSKUID"},
                                              {"MakeOrBuy","i.ISMAKEORBUY"},
                                              { "ItemTypeId","i.ITEMTYPEID"},
                                              { "CategoryId","i.CategoryId"},
                                              { "SubCategoryId","i.SUBCATEGORYID"},
                                              { "ItemBrandId","i.ItemBrandId"},
                                              { "ModelId","i.modelid "},
                                              { "ItemGroupId","i.ITEMGROUPID"},
                                              { "PlannerId","i.PLANNERID"},
                                              { "PROCUREMENTINCHARGEID","i.PROCUREMENTINCHARGEID"},
                                              { "PlanningGroupId","i.PLANNINGGROUPID"},
                                              { "PeriodFromDate","a.REQUIREDPERIOD"},
                                              { "PeriodToDate","a.REQUIREDPERIOD"},
                                              {"OuId","io.ouid"}
                                             };
                    // The result must still precede the group by that GetStageWiseShortageReport
                    // appends after both calls.
                    Sql = _ObjFunc.ApplyCriteria(Sql, arrConstraints, CriteriaDTO, LoginDTO);
                }
            }
            catch (Exception _exception)
            {
                throw _exception;
            }
            finally
            {
                _ObjFunc = null;
            }
            return Sql;
        }
    }
}

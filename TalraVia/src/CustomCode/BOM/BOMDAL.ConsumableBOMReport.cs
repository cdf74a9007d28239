/*
 * Builds and runs the SQL behind a consumable bill-of-materials report, choosing one of four query
 * shapes by the Type argument and returning either paged rows or a single row that carries a total
 * count. GetConsumbaleBOMReport first pulls the period date, OU id and parent item id out of the
 * first criteria section. It then picks a row or count query and narrows it twice through one of
 * two criteria-mapping helpers, first with the request criteria and then with the login's user
 * criteria. Last, it appends any grouping, ordering or trailing join and substitutes the named
 * parameters before execution. Each method creates its own CommonFunctionFrameDAL, and no state is
 * kept between calls.
 */
using Evrenia.AdminDAL;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.BOM;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System.Collections.Generic;
using System;

using Evrenia.FrameworkDAL.GenericClassDAL;


namespace TalraVia.CustomCode.BOM
{
    public partial class BOMDAL : IBOMDAL
    {

        /// <summary>
        /// Narrows a BOM select by mapping criteria field names to columns of the alias a, so the
        /// caller's SQL must alias its BOM table as a.
        /// </summary>
        public string ApplySelectListBOMOrderSelectList(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL objICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {




                // With null criteria the SQL is returned unchanged, so callers can pass optional
                // criteria straight through.
                if (CriteriaDTO != null)
                {
                    // Left column is the criteria field name, right column the SQL expression it
                    // filters. BOMProductionItemId and BOMProductionItem.Id map to the same
                    // column, so either spelling filters on the production item.
                    string[,] strCriteria = {
                    {"Name",                  "a.BOMNAME"},
                    {"Type",                  "a.BOMTYPE"},
                    {"DefaultBOMId",          "a.DEFAULTBOMID"},
                    {"BOMProductionItemId",   "a.PRODUCTIONITEMID"},
                    {"BOMProductionItem.Id",   "a.PRODUCTIONITEMID"},
                    };
                    sql = objICommonFunctionFrameDAL.ApplyCriteria(sql, strCriteria, CriteriaDTO, LoginDTO);
                }
                return sql;
            }

            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                objICommonFunctionFrameDAL = null;
            }
        }


        /// <summary>
        /// Type selects the report. 0 lists level-0 consumable BOM lines per routing process. 1
        /// sums required quantities per work center and item over indent lines. 2 lists each indent
        /// line with its own requirement. 3 nets the per-work-center requirement against quantities
        /// already recorded in documents of the period date. Count switches each shape to a
        /// count(*) form.
        /// </summary>
        public List<ConsumableBOMReportDTO> GetConsumbaleBOMReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL objICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Executes the finished SQL text, either as a paged select or as a count.
            IGenericFrameDAL objDAL = new GenericNhibernateFrameDAL();
            try
            {
                var Sql = "";
                var PeriodToDate = "";
                var Ouid = "";
                var ParentItemId = "";
                // Null criteria is rejected before any SQL is built, because the period date is
                // mandatory and can only come from the criteria.
                if (CriteriaDTO == null)
                    throw new NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0077);
                // Only the first section's attributes are scanned, so SectionCriteriaList must
                // hold at least one section. Names are compared in lower case, and if a name
                // repeats, the later value overwrites the earlier one.
                for (var i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        // The field value is read as epoch time, converted through FromEpoch and
                        // formatted as yyyy/MM/dd. Every placeholder for it in the SQL already
                        // sits between single quotes, so the substituted text ends up inside a
                        // quoted literal.
                        PeriodToDate = (objICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd"));

                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid".ToLower())
                    {
                        // This value reaches the SQL only through the generic substitution at the
                        // end. The Type 3 query has its :ouid placeholder filled from the login
                        // before that point.
                        Ouid = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ParentItemId".ToLower())
                    {
                        ParentItemId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                    }
                }
                // A missing periodtodate attribute leaves the value empty. All four query shapes
                // filter on it, so the request is refused with its own error code rather than run
                // without a date.
                if (PeriodToDate == "")
                {
                    throw new NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0133);
                }

                if (Type == 0) // Isssue ; - all processes etc
                {

                    if (Count == false)
                    {
                        // Pairs each consumable BOM (bomtype 2) with a bomtype 0 BOM of the same
                        // production item and reports the latter's id, code, name and quantity,
                        // while detail lines come from the consumable BOM. Only level-0 detail
                        // lines are used, matched to routing details by production stage. The
                        // routing version and both BOMs must be valid on the period date. If an
                        // item has several bomtype 0 BOMs valid then, each consumable line appears
                        // once per such BOM.
                        Sql = @"select
             --a.bomid as BOMId,
             --a.Bomcode as BOMCode,
             --a.Bomname as BOMName,
             --a.PRODUCTIONITEMID as ProductionItemId ,

              probom.bomid as BOMId,
              probom.Bomcode as BOMCode,
              probom.Bomname as BOMName,
              probom.PRODUCTIONITEMID as ProductionItemId,
              probom.PRODUCTIONQTY as Quantity,
            c.ITEMCODE ProductionItemCode,
            c.itemname ProductionItemName, 
             --a.PRODUCTIONQTY as Quantity,
            b.PRODUCTIONSTAGE as Stage, 
            rvd.WORKCENTERID as WorkCenterId,
            rv.ROUTINGVERSIONID as RoutingVersion, 
            rvd.ROUTINGDETAILID as RoutingDetailId,
            rvd.PROCESSID as ProcessId, 
            p.processcode as ProcessCode, 
            p.processname as ProcessName,
            rvd.OUTPUTITEMID as ItemId,
            rvd.OUTPUTSKUID as SKUId,
            oi.ITEMCODE as ItemCode,
            oi.itemname as ItemName,
            os.SKUCODE as SKUCode,
            os.skuname as SKUName,
            b.SLNO as SlNo ,
            b.ITEMID as DetailItemId,
            ci.ITEMCODE as DetailItemCode,
            ci.ITEMNAME as DetailItemName,  
            b.QUANTITY as DetailQuantity,  
            b.NETQUANTITY as NetQuantity ,
            u.UOMCODE as UOM

            from
             mbom probom,
             mbom a,
             mbomdetail b,
             MROUTINGVERSION rv,
             MROUTINGVERSIONDETAIL rvd,
             mitem c,
             mitem ci,
             muom u,
             mitem oi,
             msku os,
             mprocess p
            where
                a.bomid = b.bomid
            and a.productionitemid =probom.productionitemid
            and probom.bomtype=0

            and   a.bomtype = 2   --  consumable
            and  b.bomlevel   =0
            and   a.PRODUCTIONITEMID    = c.itemid  
            and   b.itemid              = ci.itemid
            and   a.ROUTINGID           = rv.ROUTINGID
            and   rv.ROUTINGVERSIONID   = rvd.ROUTINGVERSIONID
            and   rvd.PROCESSID =  p.PROCESSID
            and   rvd.OUTPUTITEMID   =  oi.itemid
            and   rvd.outputskuid      = os.skuid
            and   b.PRODUCTIONSTAGE     = rvd.STAGE
            and   ci.STOCKUOMID         =  u.UOMID
            and   rv.FROMDATE <=  ':periodtodate' 
            and   rv.todate   >=  ':periodtodate'
            and   a.FROMDATE <= ':periodtodate'
            and   a.TODATE   >= ':periodtodate'
            and   probom.FROMDATE <= ':periodtodate'
            and   probom.TODATE   >= ':periodtodate'
";
                    }
                    else
                    {
                        // Uses the same joins and filters as the row query and gets the same
                        // helper passes, so the count equals the number of rows the row query
                        // yields before paging.
                        Sql = @"select
            count(*)
            from
               mbom probom,
               mbom a,
               mbomdetail b,
               MROUTINGVERSION rv,
               MROUTINGVERSIONDETAIL rvd,
               mitem c,
               mitem ci,
               muom u,
               mitem oi,
               msku os,
               mprocess p
            where
                  a.bomid = b.bomid
            and a.productionitemid =probom.productionitemid
            and probom.bomtype=0
            and   a.bomtype = 2   --  consumable
            and  b.bomlevel   =0
            and   a.PRODUCTIONITEMID    = c.itemid  
            and   b.itemid              = ci.itemid
            and   a.ROUTINGID           = rv.ROUTINGID
            and   rv.ROUTINGVERSIONID   = rvd.ROUTINGVERSIONID
            and   rvd.PROCESSID =  p.PROCESSID
            and   rvd.OUTPUTITEMID   =  oi.itemid
            and   rvd.outputskuid      = os.skuid
            and   b.PRODUCTIONSTAGE     = rvd.STAGE
            and   ci.STOCKUOMID         =  u.UOMID
            and   rv.FROMDATE <=  ':periodtodate' 
            and   rv.todate   >=  ':periodtodate'
            and   a.FROMDATE <= ':periodtodate'
            and   a.TODATE   >= ':periodtodate'
            and   probom.FROMDATE <= ':periodtodate'
            and   probom.TODATE   >= ':periodtodate'
";
                    }

                    // The Type 0 query has no indent, machine or work-center aliases, so it uses
                    // the helper whose mapping names only a, b and rvd columns. Request criteria
                    // go first, then the login's user criteria; a null UserCriteriaDTO passes
                    // through unchanged.
                    Sql = ApplyConsumableBOMList(Sql, CriteriaDTO, LoginDTO);
                    Sql = ApplyConsumableBOMList(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                //  - indented quantities
                if (Type == 1)
                {
                    if (Count == false)
                    {
                        // Sums requirements per work center and consumed item over indent lines
                        // whose resource plan spans the period date. Each level-0 line's net
                        // quantity is scaled from the BOM production quantity to the planned
                        // quantity: net 2 per BOM quantity 10 with 50 planned gives 2/10*50 = 10.
                        // These values are summed and rounded to four places. WorkCenterId comes
                        // from the routing detail, but the WorkCenter name comes from the planned
                        // machine's work center.
                        Sql = @"select
            rvd.WORKCENTERID as WorkCenterId,
            w.WORKCENTERNAME as WorkCenter,
            b.ITEMID as ItemId ,
            ci.ITEMCODE as ItemCode ,
            ci.itemname as ItemName,
            u.UOMCODE as UOM,
            round(sum(b.netquantity/a.PRODUCTIONQTY * id.PLANNEDQUANTITY) ,4) RequiredQty
            from
            TINDENTRESOURCE ir,
            tindentdetail id,
            tindent i,
            mbom a,
            mbomdetail b,
            --   MROUTINGVERSION rv,
            MROUTINGVERSIONDETAIL rvd,
            mitem c,
            mitem ci,
            muom u,
            mitem oi,
            msku os,
            mprocess p,
            MWORKCENTER W,
            MDEPARTMENT D,
            Mmachine m,
            mmachinetype mt ,
            mresourcetype   rt
            where
             ir.INDENTDETAILID  = id.INDENTDETAILID
            and id.INDENTID        = i.indentid
            and id.itemid          = a.PRODUCTIONITEMID
            and a.bomid = b.bomid
            and   a.bomtype = 2   --  consumable
            and   b.bomlevel   =0
            and   a.PRODUCTIONITEMID    = c.itemid  
            and   b.itemid              = ci.itemid
            and   id.ROUTINGdetailid  = rvd.ROUTINGDETAILID
            and   rvd.PROCESSID =  p.PROCESSID
            and   rvd.OUTPUTITEMID   =  oi.itemid
            and   rvd.outputskuid      = os.skuid
            and   b.PRODUCTIONSTAGE     = rvd.STAGE
            and   ci.STOCKUOMID         =  u.UOMID
            and   a.FROMDATE <= ':periodtodate'
            and   a.TODATE   >= ':periodtodate'
            and   ir.PLANSTARTDATE   <= ':periodtodate'
            and   ir.PLANENDDATE     >= ':periodtodate'
            and   ir.RESOURCETYPEID  = rt.resourcetypeid
            and   rt.MACHINETYPEID   = mt.MACHINETYPEID
            and   ir.machineid       = m.MACHINEID
            and   m.WORKCENTERID     = w.WORKCENTERID
            and   w.DEPARTMENTID     = d.DEPARTMENTID
";
                    }
                    else
                    {
                        // Selects the grouping columns inside a derived table that is closed, with
                        // the alias cnt, after filtering. As a result, count(*) counts work-center
                        // and item groups, not indent lines.
                        Sql = @"select
            count(*)
             from
            (select rvd.WORKCENTERID , b.ITEMID ,ci.ITEMCODE,ci.itemname  ,u.UOMCODE,w.WORKCENTERNAME
             from
               TINDENTRESOURCE ir,
               tindentdetail id,
               tindent i,
               mbom a,
               mbomdetail b,
            --   MROUTINGVERSION rv,
               MROUTINGVERSIONDETAIL rvd,
               mitem c,
               mitem ci,
               muom u,
               mitem oi,
               msku os,
               mprocess p,
               MWORKCENTER W,
               MDEPARTMENT D,
               Mmachine m,
               mmachinetype mt ,
               mresourcetype rt
            where
                ir.INDENTDETAILID  = id.INDENTDETAILID
            and id.INDENTID        = i.indentid
            and id.itemid          = a.PRODUCTIONITEMID
            and a.bomid = b.bomid
            and a.bomtype = 2 -- consumable
            and b.bomlevel   = 0
            and a.PRODUCTIONITEMID    = c.itemid
            and b.itemid              = ci.itemid
            and id.ROUTINGdetailid  = rvd.ROUTINGDETAILID
            and rvd.PROCESSID = p.PROCESSID
            and rvd.OUTPUTITEMID   = oi.itemid
            and rvd.outputskuid      = os.skuid
            and b.PRODUCTIONSTAGE     = rvd.STAGE
            and ci.STOCKUOMID         = u.UOMID
            and a.FROMDATE <= ':periodtodate'
            and a.TODATE   >= ':periodtodate'
            and ir.PLANSTARTDATE   <= ':periodtodate'
            and ir.PLANENDDATE     >= ':periodtodate'
            and ir.RESOURCETYPEID  = rt.resourcetypeid
            and rt.MACHINETYPEID   = mt.MACHINETYPEID
            and ir.machineid       = m.MACHINEID
            and m.WORKCENTERID     = w.WORKCENTERID
            and w.DEPARTMENTID     = d.DEPARTMENTID
";
                    }

                    // The indent-based queries define the ir, rt and w aliases, so they use the
                    // wider mapping that adds resource type, machine type, machine and department
                    // filters.
                    Sql = ApplyConsumableBOMProduction(Sql, CriteriaDTO, LoginDTO);
                    Sql = ApplyConsumableBOMProduction(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);


                    // Grouping is appended only after both filter passes, so it follows whatever
                    // conditions they add. Its column list matches the select's non-aggregated
                    // columns.
                    if (Count == false)
                    {
                        Sql = Sql + @"group by rvd.WORKCENTERID , b.ITEMID ,ci.ITEMCODE,ci.itemname  ,u.UOMCODE,w.WORKCENTERNAME
";
                    }
                    else
                    {
                        // The closing parenthesis and cnt alias complete the derived table opened
                        // by the count query.
                        Sql = Sql + @"group by rvd.WORKCENTERID , b.ITEMID ,ci.ITEMCODE,ci.itemname  ,u.UOMCODE,w.WORKCENTERNAME
            ) cnt
";
                    }
                }
                //  Consumable - detail list  - indented quantites
                if (Type == 2)
                {
                    if (Count == false)
                    {
                        // Lists one row per match of indent line and BOM line, without
                        // aggregation. RequiredQty here uses the detail line's per-production
                        // quantity directly: 0.25 per unit with 40 planned gives 10. Types 1 and 3
                        // instead derive it from net quantity divided by BOM production quantity.
                        Sql = @"select
            i.indentid as IndentId,
            i.indentnumber as IndentNumber,
            i.INDENTDATE as IndentDate,
            a.BOMID as BOMId,
            a.Bomcode as BOMCode,
            a.Bomname as BOMName,
            a.PRODUCTIONITEMID as ProductionItemId,
            c.ITEMCODE ProductionItemCode,
            c.itemname ProductionItemName,
            a.PRODUCTIONQTY as BOMQuantity ,
            id.PLANNEDQUANTITY as PlannedQuantity ,  -- to be changed to per day/shift qty
            b.PRODUCTIONSTAGE as Stage, 
            rvd.WORKCENTERID as WorkCenterId ,
               w.WORKCENTERNAME as WorkCenter,
            rvd.ROUTINGDETAILID as RoutingDetailId,
            rvd.PROCESSID as ProcessId, 
            p.processcode as ProcessCode, 
            p.processname as ProcessName,
            rvd.OUTPUTITEMID as ItemId,
            rvd.OUTPUTSKUID as SKUId,
            oi.ITEMCODE as ItemCode,
            oi.itemname as ItemName,
            os.SKUCODE as SKUCode ,
            os.skuname as SKUName,
            b.SLNO as SlNo,
            b.ITEMID as DetailItemId ,
            ci.ITEMCODE as DetailItemCode ,
            ci.ITEMNAME as DetailItemName,  
            --b.QUANTITY as Quantity , 
            --b.NETQUANTITY as NetQuantity,
            b.PERPRODUCTIONQUANTITY as PerProductionQuantity, 
            u.UOMCODE as UOM ,
            round(b.PERPRODUCTIONQUANTITY * id.plannedquantity, 4) RequiredQty

            from
            TINDENTRESOURCE ir,
            tindentdetail id,
            tindent i,
            mbom a,
            mbomdetail b,
            --   MROUTINGVERSION rv,
            MROUTINGVERSIONDETAIL rvd,
            mitem c,
            mitem ci,
            muom u,
            mitem oi,
            msku os,
            mprocess p,
            MWORKCENTER W,
            MDEPARTMENT D,
            Mmachine m,
            mmachinetype mt ,
            mresourcetype   rt
            where
             ir.INDENTDETAILID  = id.INDENTDETAILID
            and id.INDENTID        = i.indentid
            and id.itemid          = a.PRODUCTIONITEMID
            and a.bomid = b.bomid
            and   a.bomtype = 2   ---  consumable
            and   b.bomlevel   =0
            and   a.PRODUCTIONITEMID    = c.itemid  
            and   b.itemid              = ci.itemid
            and   id.ROUTINGdetailid  = rvd.ROUTINGDETAILID
            and   rvd.PROCESSID =  p.PROCESSID
            and   rvd.OUTPUTITEMID   =  oi.itemid
            and   rvd.outputskuid      = os.skuid
            and   b.PRODUCTIONSTAGE     = rvd.STAGE
            and   ci.STOCKUOMID         =  u.UOMID
            and   a.FROMDATE <= ':periodtodate'
            and   a.TODATE   >= ':periodtodate'
            and   ir.PLANSTARTDATE   <= ':periodtodate'
            and   ir.PLANENDDATE     >= ':periodtodate'
            and   ir.RESOURCETYPEID  = rt.resourcetypeid
            and   rt.MACHINETYPEID   = mt.MACHINETYPEID
            and   ir.machineid       = m.MACHINEID
            and   m.WORKCENTERID     = w.WORKCENTERID
            and   w.DEPARTMENTID     = d.DEPARTMENTID
";
                    }
                    else
                    {
                        // Counts the raw joined rows, as the ungrouped row query returns them, so
                        // no wrapping derived table is needed.
                        Sql = @"select
            count(*)
            from
               TINDENTRESOURCE ir,
               tindentdetail id,
               tindent i,
               mbom a,
               mbomdetail b,
            --   MROUTINGVERSION rv,
               MROUTINGVERSIONDETAIL rvd,
               mitem c,
               mitem ci,
               muom u,
               mitem oi,
               msku os,
               mprocess p,
               MWORKCENTER W,
               MDEPARTMENT D,
               Mmachine m,
               mmachinetype mt ,
               mresourcetype   rt
            where
                ir.INDENTDETAILID  = id.INDENTDETAILID
            and id.INDENTID        = i.indentid
            and id.itemid          = a.PRODUCTIONITEMID
            and a.bomid = b.bomid
            and   a.bomtype = 2   --  consumable
            and   b.bomlevel   =0
            and   a.PRODUCTIONITEMID    = c.itemid  
            and   b.itemid              = ci.itemid
            and   id.ROUTINGdetailid  = rvd.ROUTINGDETAILID
            and   rvd.PROCESSID =  p.PROCESSID
            and   rvd.OUTPUTITEMID   =  oi.itemid
            and   rvd.outputskuid      = os.skuid
            and   b.PRODUCTIONSTAGE     = rvd.STAGE
            and   ci.STOCKUOMID         =  u.UOMID
            and   a.FROMDATE <= ':periodtodate'
            and   a.TODATE   >= ':periodtodate'
            and   ir.PLANSTARTDATE   <= ':periodtodate'
            and   ir.PLANENDDATE     >= ':periodtodate'
            and   ir.RESOURCETYPEID  = rt.resourcetypeid
            and   rt.MACHINETYPEID   = mt.MACHINETYPEID
            and   ir.machineid       = m.MACHINEID
            and   m.WORKCENTERID     = w.WORKCENTERID
            and   w.DEPARTMENTID     = d.DEPARTMENTID 
";
                    }

                    Sql = ApplyConsumableBOMProduction(Sql, CriteriaDTO, LoginDTO);
                    Sql = ApplyConsumableBOMProduction(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                    // Ordering is added only to the row form, sorted by production item code, then
                    // stage, then serial number.
                    if (Count == false)
                    {
                        Sql = Sql + @"order by c.itemcode,b.PRODUCTIONSTAGE , b.slno
";
                    }
                }
                // consumable - gross requirement
                if (Type == 3)
                {
                    if (Count == false)
                    {
                        // The outer select reads from a derived table calc, which is left open
                        // here and is closed, grouped and joined to prior quantities after
                        // filtering. It subtracts the previously recorded quantity; isnull turns a
                        // missing match into 0.
                        Sql = @"Select
            calc. workcenterid as WorkCenterId,
            calc.WorkCenterName as WorkCenter,
            calc.ItemId as ItemId,
            calc.skuid as SKUId,
            calc.itemcode as ItemCode,
            calc.itemname as ItemName,
            calc.uom as UOM,
            calc.uomid as UOMId,
            calc.DEPARTMENTID as DepartmentId, 
            calc.RequiredQty-isnull(prev.previousqty,0) as RequiredQty
            from
            (
            select
                   rvd.WORKCENTERID as WorkCenterId,
                   w.WORKCENTERNAME as WorkCenterName,
                   b.ITEMID as ItemId ,
            b.skuid,
                   ci.ITEMCODE as ItemCode ,
                   ci.itemname as ItemName,
                   u.UOMCODE as UOM,
            u.uomid,D.DEPARTMENTID,
                   round(sum(b.netquantity/a.PRODUCTIONQTY * id.PLANNEDQUANTITY) ,4) RequiredQty
                 from
                    TINDENTRESOURCE ir,
                    tindentdetail id,
                    tindent i,
                    mbom a,
                    mbomdetail b,
               --   MROUTINGVERSION rv,
                    MROUTINGVERSIONDETAIL rvd,
                    mitem c,
                    mitem ci,
                    muom u,
                    mitem oi,
                    msku os,
                    mprocess p,
                    MWORKCENTER W,
                    MDEPARTMENT D,
                    Mmachine m,
                    mmachinetype mt ,
                    mresourcetype   rt
                 where
                     ir.INDENTDETAILID  = id.INDENTDETAILID
                 and id.INDENTID        = i.indentid
                 and id.itemid          = a.PRODUCTIONITEMID
                 and a.bomid = b.bomid
                 and   a.bomtype = 2
                 and   b.bomlevel   =0
                 and   a.PRODUCTIONITEMID    = c.itemid  
                 and   b.itemid              = ci.itemid
                 and   id.ROUTINGdetailid  = rvd.ROUTINGDETAILID
                 and   rvd.PROCESSID =  p.PROCESSID
                 and   rvd.OUTPUTITEMID   =  oi.itemid
                 and   rvd.outputskuid      = os.skuid
                 and   b.PRODUCTIONSTAGE     = rvd.STAGE
                 and   ci.STOCKUOMID         =  u.UOMID
                 and   a.FROMDATE <= ':periodtodate'
                 and   a.TODATE   >= ':periodtodate'
                 and   ir.PLANSTARTDATE   <= ':periodtodate'
                 and   ir.PLANENDDATE     >= ':periodtodate'
                 and   ir.RESOURCETYPEID  = rt.resourcetypeid
                 and   rt.MACHINETYPEID   = mt.MACHINETYPEID
                 and   ir.machineid       = m.MACHINEID
                 and   m.WORKCENTERID     = w.WORKCENTERID
                 and   w.DEPARTMENTID     = d.DEPARTMENTID
";
                    }
                    else
                    {
                        // The count form's inner select keeps only the work center, item, SKU and
                        // RequiredQty, which are the columns the trailing join and where clause
                        // need.
                        Sql = @"select
            count(*)
             from
            (select rvd.WORKCENTERID , b.ITEMID as ItemId ,b.skuid, round(sum(b.netquantity/a.PRODUCTIONQTY * id.PLANNEDQUANTITY) ,4) RequiredQty
             from
               TINDENTRESOURCE ir,
               tindentdetail id,
               tindent i,
               mbom a,
               mbomdetail b,
            --   MROUTINGVERSION rv,
               MROUTINGVERSIONDETAIL rvd,
               mitem c,
               mitem ci,
               muom u,
               mitem oi,
               msku os,
               mprocess p,
               MWORKCENTER W,
               MDEPARTMENT D,
               Mmachine m,
               mmachinetype mt ,
               mresourcetype rt
            where
                ir.INDENTDETAILID  = id.INDENTDETAILID
            and id.INDENTID        = i.indentid
            and id.itemid          = a.PRODUCTIONITEMID
            and a.bomid = b.bomid
            and a.bomtype = 2 -- consumable
            and b.bomlevel   = 0
            and a.PRODUCTIONITEMID    = c.itemid
            and b.itemid              = ci.itemid
            and id.ROUTINGdetailid  = rvd.ROUTINGDETAILID
            and rvd.PROCESSID = p.PROCESSID
            and rvd.OUTPUTITEMID   = oi.itemid
            and rvd.outputskuid      = os.skuid
            and b.PRODUCTIONSTAGE     = rvd.STAGE
            and ci.STOCKUOMID         = u.UOMID
            and a.FROMDATE <= ':periodtodate'
            and a.TODATE   >= ':periodtodate'
            and ir.PLANSTARTDATE   <= ':periodtodate'
            and ir.PLANENDDATE     >= ':periodtodate'
            and ir.RESOURCETYPEID  = rt.resourcetypeid
            and rt.MACHINETYPEID   = mt.MACHINETYPEID
            and ir.machineid       = m.MACHINEID
            and m.WORKCENTERID     = w.WORKCENTERID
            and w.DEPARTMENTID     = d.DEPARTMENTID
";
                    }

                    // Filters are applied before the grouping and outer join are appended, so they
                    // narrow the inner calc rows rather than the netted result.
                    Sql = ApplyConsumableBOMProduction(Sql, CriteriaDTO, LoginDTO);
                    Sql = ApplyConsumableBOMProduction(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // The count query ends like the row query, so it counts the grouped rows that
                    // are left after the previous indents.
                    Sql = Sql + @"group by rvd.WORKCENTERID , b.ITEMID ,b.skuid, ci.ITEMCODE,ci.itemname  ,u.uomid,u.UOMCODE,w.WORKCENTERNAME,D.DEPARTMENTID
            )  calc
            left outer join
            (  select
             ib.itemid,ib.skuid, sum(ib.transactionquantity ) PreviousQty
                   from
             tmmhead ia,
            tmmdetail ib,
             MBIZTRANSACTIONTYPE ibt
                   where
                ia.documentid = ib.documentid
                     and ia.BIZTRANSACTIONTYPEid   = ibt.BIZTRANSACTIONTYPEID
            and ibt.BIZTRANSACTIONCLASSid in (-1799999920) -- Material indent class
            and ibt.issuetype  = 1 -- consumable  (auto) ?
                     and ia.ouid  = :ouid 
            and ia.documentdate =   ':periodtodate'
                   group by
             ib.itemid,ib.skuid
                    ) Prev  on (calc.itemid= prev.itemid and calc.skuid=prev.skuid)
            where calc.RequiredQty-isnull(prev.previousqty,0)>0
";
                    // The :ouid placeholder is filled here from the login's WorkOUId before the
                    // generic substitution runs, so the ouid criteria value does not reach it.
                    // Prior quantities are summed per item and SKU only and joined to every calc
                    // row of that pair, so each work-center row is reduced by the full prior
                    // total. Required 10 with 4 recorded leaves 6, while 12 recorded gives -2 and
                    // the final where drops that row.
                    Sql = Sql.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                }

                // Names and values are paired by position, so both arrays must keep the same order
                // and length.
                String[] SqlAttribute = { "periodtodate", "parentitemid", "ouid" };
                Object[] SqlAttributeValues = { PeriodToDate, ParentItemId, Ouid };
                // Runs after every Type branch, so one substitution step serves every query shape.
                Sql = objICommonFunctionFrameDAL.ChangedByNamedParam(Sql, SqlAttribute, SqlAttributeValues);
                if (Count == false)
                {
                    // FirstNumber and MaxResult page only this row query; the count path does not
                    // use them.
                    return objDAL.ExceuteSelectQuery<ConsumableBOMReportDTO>(Sql, LoginDTO, FirstNumber, MaxResult, null);

                }
                else
                {
                    // Count results come back as a one-element list whose only set field is
                    // NumberOfRecords, so both modes share one return type.
                    var objTransLogHistoryDTO = new ConsumableBOMReportDTO();
                    var objTransLogHistoryDTOs = new List<ConsumableBOMReportDTO>();
                    var cont = objDAL.TotalCountSql(Sql, LoginDTO, true);
                    objTransLogHistoryDTO.NumberOfRecords = cont;
                    objTransLogHistoryDTOs.Add(objTransLogHistoryDTO);
                    return objTransLogHistoryDTOs;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                objICommonFunctionFrameDAL = null;
                objDAL = null;
            }
        }
        /// <summary>
        /// Maps the report's filter field names to columns of the a, b and rvd aliases, which all
        /// four query shapes define. Null criteria returns the SQL unchanged.
        /// </summary>
        public string ApplyConsumableBOMList(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL objICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {




                if (CriteriaDTO != null)
                {
                    // Left column is the criteria field name, right column the SQL expression
                    // ApplyCriteria filters on.
                    string[,] strCriteria = {
                    {"ProductionItemId",  "a.ProductionItemId"},
                    {"ItemId",            "rvd.OUTPUTITEMID"},
                    {"DetailItemId",      "b.ITEMID"}, 
                    {"ProcessId",         "rvd.PROCESSID"},
                    {"WorkCenterId",      "rvd.WORKCENTERID"},
                    {"BOMId" ,            "a.BOMId" },
                    {"BOMType" ,            "a.BOMType" },
                    


                    };
                    Sql = objICommonFunctionFrameDAL.ApplyCriteria(Sql, strCriteria, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }

            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                objICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Holds the ApplyConsumableBOMList mapping plus ir, rt and w columns, so it fits only the
        /// indent-based queries where those aliases exist. Null criteria returns the SQL unchanged.
        /// </summary>
        public string ApplyConsumableBOMProduction(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL objICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {




                if (CriteriaDTO != null)
                {
                    // DepartmentId filters through the planned machine's work center, not the
                    // routing detail's work center.
                    string[,] strCriteria = {
                    {"ProductionItemId",   "a.ProductionItemId"},
                    {"ItemId",            "rvd.OUTPUTITEMID"},
                    {"DetailItemId",      "b.ITEMID"},
                    {"ProcessId",         "rvd.PROCESSID"},
                    {"WorkCenterId",      "rvd.WORKCENTERID"},
                    {"BOMId" ,            "a.BOMId" },
                    {"BOMType" ,            "a.BOMType" },
                    {"ResourceTypeId",      "ir.RESOURCETYPEID" },
                    {"MachineTypeId",       "rt.MACHINETYPEID" },
                    {"MachineId" ,          "ir.machineid "},
                    {"DepartmentId" ,       "w.DepartmentId"},
                    


                    };
                    Sql = objICommonFunctionFrameDAL.ApplyCriteria(Sql, strCriteria, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }

            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                objICommonFunctionFrameDAL = null;
            }
        }
    }
}

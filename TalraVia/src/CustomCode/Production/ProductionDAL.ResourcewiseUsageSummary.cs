/*
 * Builds and runs the SQL for a work-order resource usage report and returns one list for paging
 * and one-row totals. The report has a planned view (report type "1") and an actual view (any
 * other type). The planned view reads planned durations from indent resources and is filtered
 * through ApplyWOResourceUsageDetail. The actual view reads recorded production resource time,
 * stoppages and costs, and is filtered by a clause string built from the criteria attributes and
 * then grouped. Each mode pairs a row query with a totals query whose first row is copied onto
 * every returned row, and a count mode returns only the number of matching rows.
 */
using System;
using System.Collections.Generic;
using Omu.ValueInjecter;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Event;

using TalraVia.CustomCode.Production;
using TalraVia.DTO.Production;


namespace TalraVia.CustomCode.Production
{
	public partial class ProductionDAL : IProductionDAL
	{
        /// <summary>
        /// Returns report rows, paged by FirstNumber and MaxResult, or, when Count is true, a
        /// single DTO whose NumberOfRecords holds the total. Only the first section of CriteriaDTO
        /// is read. LoginDTO must not be null, because its UserCriteriaDTO is read directly in the
        /// planned branch. Work runs inside a lazy-loading transaction that is committed before
        /// each return and rolled back on failure.
        /// </summary>
        public List<WOResourcewiseUsageSummaryDTO> GetWOResourcewiseUsageSummary(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count=false)
        {
            // GenericFrameDAL is used only for the row count in count mode; CommonFunctionFrameDAL
            // supplies epoch conversion, named-parameter substitution and minutes-to-time
            // formatting.
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Kept null until the criteria loop finishes, so the catch block can tell whether a
            // transaction exists to roll back.
            IGenericLazyLoadingFrameDAL TransactionFrameDAL = null;
            try
            {
                // sql returns the detail rows and sql2 returns grand totals; both are extended in
                // step so that their filters stay the same.
                string sql = "";
                string sql2 = "";
                string strPeriodFrom = "";
                string strPeriodTo = "";
                // Collects " and ..." fragments in criteria order; it is substituted for the
                // :replacedatefilterfield marker, which appears only in the actual-usage queries.
                string replacedatefilterfield = "";
                // "1" selects the planned view; every other value, including empty when the
                // attribute is absent, selects the actual-usage view.
                string strReportType = "";
                string strResourceId = "";
                string strItemId = "";
                string strResourceTypeId = "";
                string strSKUId = "";
                string strEmployeeId = "";
                string strMachineId = "";
                string strOUId = "";
                string strDepartmentId = "";
                string strIndentId = "";
                string strAllocationId = "";
                string strCombineIndentId = "";
                // "0" keeps detail lines whose SKU id is not -1, "1" keeps only lines whose SKU id
                // is -1, and any other value adds no SKU filter.
                string skutype = "";

                // Strips a criteria value down to digits, commas, hyphens and spaces before it is
                // placed inside an in(...) list. For example, "12, 15;x" becomes "12, 15". Null is
                // returned as null, and an empty result yields "in()".
                string SafeIdList(string value)
                {
                    if (value == null)
                    {
                        return value;
                    }
                    System.Text.StringBuilder builder = new System.Text.StringBuilder();
                    foreach (char ch in value)
                    {
                        // The hyphen is kept so negative ids such as -1 survive.
                        if (char.IsDigit(ch) || ch == ',' || ch == '-' || ch == ' ')
                        {
                            builder.Append(ch);
                        }
                    }
                    return builder.ToString();
                }

                // With no criteria, every filter string stays empty and the report runs unfiltered
                // apart from the user criteria in the planned view.
                if (CriteriaDTO != null)
                {
                    // Each attribute is matched by its lowercased FieldName against every name
                    // below; a repeated attribute appends its clause again.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        // Each id filter follows the same pattern: clean the value with
                        // SafeIdList, then append an in-list on the alias that the actual-usage
                        // query uses for that column.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemid")
                        {
                            strItemId = SafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            replacedatefilterfield = replacedatefilterfield + " and dtl.itemid in(" + strItemId + ")";
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "skuid")
                        {
                            strSKUId = SafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            replacedatefilterfield = replacedatefilterfield + " and dtl.skuid in(" + strSKUId + ")";
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "resourcetypeid")
                        {
                            strResourceTypeId = SafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            // Resource type and resource filter on the master resource table b,
                            // which is joined to the production resource row.
                            replacedatefilterfield = replacedatefilterfield + " and b.resourcetypeid in(" + strResourceTypeId + ")";
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "resourceid")
                        {
                            strResourceId = SafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            replacedatefilterfield = replacedatefilterfield + " and b.RESOURCEID in(" + strResourceId + ")";
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "employeeid")
                        {
                            strEmployeeId = SafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            // Employee and department both filter through the employee master d.
                            replacedatefilterfield = replacedatefilterfield + " and d.EMPLOYEEID in(" + strEmployeeId + ")";
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "machineid")
                        {
                            strMachineId = SafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            // The machine filter uses the machine master c, which joins to the
                            // machine id on the production resource row.
                            replacedatefilterfield = replacedatefilterfield + " and c.MACHINEID in(" + strMachineId + ")";
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                        {
                            strOUId = SafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            // The operating unit filter applies to the indent header, not to the
                            // production rows.
                            replacedatefilterfield = replacedatefilterfield + " and ind.OUID in(" + strOUId + ")";
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "departmentid")
                        {
                            strDepartmentId = SafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            replacedatefilterfield = replacedatefilterfield + " and d.DEPARTMENTID in(" + strDepartmentId + ")";
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfrom")
                        {
                            // The value is read as epoch time and formatted yyyy/MM/dd. For
                            // example, a value that FromEpoch maps to 5 March gives "…/03/05", and
                            // this is compared as a quoted literal.
                            strPeriodFrom = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                            // The lower bound is inclusive and is tested against the production
                            // resource start date a.STARTDATE.
                            replacedatefilterfield = replacedatefilterfield + " and a.STARTDATE>='" + strPeriodFrom + "'";
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodto")
                        {
                            strPeriodTo = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                            // The upper bound is also inclusive and is also tested against
                            // a.STARTDATE. Only the date part is formatted, so whether a start
                            // time later on the end day still matches depends on how the database
                            // compares a date-time with that literal.
                            replacedatefilterfield = replacedatefilterfield + " and a.STARTDATE<='" + strPeriodTo + "'";
                        }


                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "indentid")
                        {
                            strIndentId = SafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            // Indent and allocation filters target the indent header and the
                            // indent detail line.
                            replacedatefilterfield = replacedatefilterfield + " and ind.IndentId in(" + strIndentId + ")";
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "allocationid")
                        {
                            strAllocationId = SafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            replacedatefilterfield = replacedatefilterfield + " and inddtl.AllocationId in(" + strAllocationId + ")";
                        }



                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "combineindentid")
                        {
                            strCombineIndentId = SafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            // Combined indent ids filter on the indent header.
                            replacedatefilterfield = replacedatefilterfield + " and ind.CombineIndentId in(" + strCombineIndentId + ")";
                        }


                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "reporttype")
                        {
                            // The report type is read as raw text and is only compared, never
                            // placed into the SQL.
                            strReportType = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "skutype")
                        {
                             // The SKU type is also raw text; only the two exact values "0" and
                             // "1" change the query.
                             skutype = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                         }
                         
                    }
                }

                // The transaction is opened only after criteria parsing, so a failure while
                // reading attributes has nothing to roll back.
                TransactionFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false, false);

                // In the planned view, durations and quantities come from planned values on
                // TINDENTRESOURCE and nothing is aggregated, so no group by is added.
                if (strReportType == "1")
                {
                    // When a detail line's ITEMID is -1, item and SKU columns come from the sheet
                    // item and sheet SKU of its nesting plan. The resource columns take the first
                    // id that is not -1, in the order resource, machine, employee, and fall back
                    // to -1 and 'None'. The where equalities on r's columns drop indent rows that
                    // have no resource row. Each of the three ids must also find a row in its
                    // master table, even when the id is -1, or the row is dropped.
                    sql = @"select  
                  ind.indentid as IndentId,
                  ind.indentnumber as IndentNumber,
                  ind.indentdate as IndentDate,  
                  inddtl.slno as SlNo,
                  case when inddtl.ITEMID  =-1 then np.sheetitemid  else inddtl.ITEMID  end as ItemId,
                  case when inddtl.ITEMID  =-1 then npitem.itemcode else mitem.ITEMCODE  end as ItemCode,
                  case when inddtl.ITEMID  =-1 then npitem.itemname  else mitem.ITEMNAME end as ItemName,
                  case when inddtl.ITEMID   =-1 then np.sheetskuid   else inddtl.SKUID   end as SkuId,
                  case when inddtl.ITEMID  =-1 then npsku.skucode  else msku.SKUCODE END  as SkuCode,
                  case when inddtl.ITEMID  =-1 then npsku.skuname   else msku.SKUNAME END  as SkuName,
                  inddtl.plannedquantity as PlannedQuantity, 
                  p.processCode as ProcessName,
                   case when r.resourceid <>-1 then r.resourceid 
                  when r.machineid  <>-1 then r.machineid
                  when r.EmployeeID  <>-1 then r.EmployeeID 
                  else -1 end			ResourceId, 
                  case when r.resourceid <>-1 then b.resourcecode  
                  when r.machineid  <>-1 then c.machinecode 
                  when r.EmployeeID  <>-1 then d.employeecode 
                  else 'None'  end		ResourceCode,
                  case when r.resourceid <>-1 then b.resourcename
                  when r.machineid  <>-1 then c.machinename
                  when r.EmployeeID  <>-1 then d.employeename 
                  else 'None'  end		ResourceName, 
                  (r.planDuration) TotalDuration,
                  r.PLANSTARTDATE as StartDate,
                  r.PLANENDDATE as EndDate,
                  r.PLANNEDQUANTITY as QtyProduced, 
                  MITEM.PURCHASEUOMID as PlannedQtyUOMId,
                  MUOM.UOMCODE as PlannedQtyUOMCode,MUOM.UOMNAME as PlannedQtyUOMName,
                  case when mresourcetype.RESOURCENATURE =0 then 'Machinery' 
                  when mresourcetype.RESOURCENATURE =1 then 'Employee'
                  else 'Others'  end	as ResourceNature
             from 
                  tindent ind
                  left outer join tindentdetail inddtl on (ind.indentid=inddtl.indentid)
                  left outer join TINDENTRESOURCE r on (inddtl.INDENTDETAILID =r.INDENTDETAILID )
                  left outer join TNESTINGPLAN np on(np.NESTINGPLANID =inddtl.NESTINGPLANID )
                  left outer join MITEM npitem on(np.SHEETITEMID  =npitem.ITEMID )
                  left outer join MSKU npsku on(np.SHEETSKUID  =npsku.SKUID ),
                  mmachine c,
                  memployee d ,
                  mprocess p,
                  mresource  b,
                  mitem ,
                  msku ,
                  muom,
                  MWORKCENTER wc,
                  MRESOURCETYPE mresourcetype 
             where 
                  b.resourceid=r.resourceid  
                  and c.machineid=r.machineid  
                  and d.EmployeeID=r.EmployeeID    
                  and ind.processid=p.processid  
                  and mitem.itemid=inddtl.itemid   
                  and msku.skuid=inddtl.skuid  
                  and MITEM.PURCHASEUOMID =MUOM.UOMID 
                  and wc.WORKCENTERID =ind.WORKCENTERID 
                  and b.RESOURCETYPEID =mresourcetype.RESOURCETYPEID
";
                    // Request criteria are applied first and the logged-in user's own criteria
                    // second, so both narrow the same where clause.
                    sql = ApplyWOResourceUsageDetail(sql, CriteriaDTO, LoginDTO);
                    // UserCriteriaDTO may be null, and ApplyWOResourceUsageDetail then returns the
                    // text unchanged.
                    sql = ApplyWOResourceUsageDetail(sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                    // Sums the planned duration over the same joins and filters as the row query;
                    // it selects FinalTotalDuration only, so stoppage and cost totals are not
                    // filled from it.
                    sql2 = @"select  
            sum(r.planDuration) FinalTotalDuration
       from 
            tindent ind
            left outer join tindentdetail inddtl on (ind.indentid=inddtl.indentid)
            left outer join TINDENTRESOURCE r on (inddtl.INDENTDETAILID =r.INDENTDETAILID )
            left outer join TNESTINGPLAN np on(np.NESTINGPLANID =inddtl.NESTINGPLANID )
            left outer join MITEM npitem on(np.SHEETITEMID  =npitem.ITEMID )
            left outer join MSKU npsku on(np.SHEETSKUID  =npsku.SKUID ),
            mmachine c,
            memployee d ,
            mprocess p,
            mresource  b,
            mitem ,
            msku ,
            muom,
            MWORKCENTER wc,
            MRESOURCETYPE mresourcetype 
       where 
             b.resourceid=r.resourceid  
             and c.machineid=r.machineid  
             and d.EmployeeID=r.EmployeeID    
             and ind.processid=p.processid  
             and mitem.itemid=inddtl.itemid   
             and msku.skuid=inddtl.skuid  
             and MITEM.PURCHASEUOMID =MUOM.UOMID 
            and wc.WORKCENTERID =ind.WORKCENTERID 
             and b.RESOURCETYPEID =mresourcetype.RESOURCETYPEID
";
                    sql2 = ApplyWOResourceUsageDetail(sql2, CriteriaDTO, LoginDTO);
                    sql2 = ApplyWOResourceUsageDetail(sql2, LoginDTO.UserCriteriaDTO, LoginDTO);

                    // The SKU clause must come after the criteria clauses and before any Order by,
                    // because it continues the where clause.
                    if (skutype == "0")
                    {
                        sql = sql + @"and   inddtl.SKUID<>-1
";
                        sql2 = sql2 + @"and   inddtl.skuid<>-1
";
                    }

                    // Lines with SKU id -1 are the lines whose item and SKU values are replaced
                    // with nesting-plan sheet values when ITEMID is also -1.
                    if (skutype == "1")
                    {
                        sql = sql + @"and   inddtl.skuid=-1
";
                        sql2 = sql2 + @"and   inddtl.skuid=-1
";
                    }

                    // Ordering is skipped in count mode, so the count runs on the query without an
                    // Order by clause.
                    if (!Count)
                    {
                        sql = sql + @"Order by ind.indentdate,ind.indentid
";
                    }

                }
                else
                {
                    // Actual-usage rows are built from production detail, process, operation and
                    // resource records, grouped per indent line and resource. QtyProduced uses the
                    // pack quantity summed per production detail when ITEMID is -1, and otherwise
                    // the production quantity summed per indent detail. The rate comes from the
                    // resource type cost with type 0 whose period covers the indent date. Cost is
                    // rate × total minutes / the work centre's WORKINGMINUTES. Days, Hrs and Mins
                    // split the total by working-day length. For example, with integer columns,
                    // 1300 minutes and 480 working minutes give 2 days, 340 remaining minutes, 5
                    // hours and 40 minutes.
                    sql = @"select  
                      ind.indentid as IndentId,
                      ind.indentnumber as IndentNumber,
                      ind.indentdate as IndentDate,  
                      inddtl.slno as SlNo,                      
                      case when inddtl.ITEMID  =-1 then np.sheetitemid  else inddtl.ITEMID  end as ItemId,
                      case when inddtl.ITEMID  =-1 then npitem.itemcode else mitem.ITEMCODE  end as ItemCode,
                      case when inddtl.ITEMID  =-1 then npitem.itemname  else mitem.ITEMNAME end as ItemName,
                      case when inddtl.ITEMID   =-1 then np.sheetskuid   else inddtl.SKUID   end as SkuId,
                      case when inddtl.ITEMID  =-1 then npsku.skucode  else msku.SKUCODE END  as SkuCode,
                      case when inddtl.ITEMID  =-1 then npsku.skuname   else msku.SKUNAME END  as SkuName,
                      inddtl.plannedquantity as PlannedQuantity, 
                      case when inddtl.ITEMID  =-1 then max(packprod.PackQtyproduced) else max(Qtyproduced)  end QtyProduced,
                      p.processCode as ProcessName,
                      case when a.resourceid <>-1 then a.resourceid 
                      when a.machineid  <>-1 then a.machineid
                      when a.EmployeeID  <>-1 then a.EmployeeID 
                      else -1 end			ResourceId,   
                      case when a.resourceid <>-1 then b.resourcecode  
                      when a.machineid  <>-1 then c.machinecode 
                      when a.EmployeeID  <>-1 then d.employeecode 
                      else 'None'  end		ResourceCode,
                      case when a.resourceid <>-1 then b.resourcename
                      when a.machineid  <>-1 then c.machinename
                      when a.EmployeeID  <>-1 then d.employeename 
                      else 'None'  end		ResourceName, 
                      sum(a.Duration) TotalDuration,
                      max(cost.cost) rate,
                      max(cost.cost)*sum(a.Duration)/wc.WORKINGMINUTES  Cost,                    
                      sum(a.Duration)/wc.WORKINGMINUTES as Days,
                      (sum(a.Duration)%wc.WORKINGMINUTES)/60 as Hrs,
                      ((sum(a.Duration)%wc.WORKINGMINUTES) -((sum(a.Duration)%wc.WORKINGMINUTES)/60)*60) as Mins,
                      Isnull(Sum(st.STOPPAGEDURATION), 0) StoppageDuration,
                      MITEM.PURCHASEUOMID as PlannedQtyUOMId,
                      MUOM.UOMCODE as PlannedQtyUOMCode,MUOM.UOMNAME as PlannedQtyUOMName,
                      resourceCostUOM.UOMCODE as CostUomCode ,resourceCostUOM.UOMname as CostUomName,
                      case when mresourcetype.RESOURCENATURE =0 then 'Machinery' 
                      when mresourcetype.RESOURCENATURE =1 then 'Employee'
                      else 'Others'  end	as ResourceNature
                    from 
                      tindent ind
                       left outer join tindentdetail inddtl on (ind.indentid=inddtl.indentid)
                       left outer join TNESTINGPLAN np on(np.NESTINGPLANID =inddtl.NESTINGPLANID )
                       left outer join MITEM npitem on(np.SHEETITEMID  =npitem.ITEMID )
                       left outer join MSKU npsku on(np.SHEETSKUID  =npsku.SKUID )
                       left outer join TPRODUCTIONDETAIL dtl on (inddtl.indentdetailid=dtl.indentdetailid)	
                       left outer join TPRODUCTIONPROCESS pr on (dtl.PRODUCTIONdetailID=pr.PRODUCTIONdetailID)	
                       left outer join TPRODUCTIONOperation op on (pr.PRODUCTIONprocessID=op.PRODUCTIONprocessID)	
                       left outer join tproductionresource a on (op.PRODUCTIONoperationID=a.PRODUCTIONoperationID)	 	
                       left outer join TPRODUCTIONSTOPPAGE st on(a.PRODUCTIONRESOURCEID =st.PRODUCTIONRESOURCEID )	
                       left outer join  (select indentdetailid,sum(prod.productionquantity) Qtyproduced from TPRODUCTIONDETAIL prod group by indentdetailid ) actprod 
                       on (inddtl.indentdetailid=actprod.indentdetailid) 
                       left outer join  (select PRODUCTIONDETAILID,sum(proditem.packquantity) PackQtyproduced from TPRODUCTIONITEMS  proditem group by PRODUCTIONDETAILID ) packprod 
                       on (packprod.PRODUCTIONdetailID=dtl.PRODUCTIONdetailID)
                       left outer join mresourcetypecost cost on (a.resourcetypeid=cost.resourcetypeid and cost.type=0 and cost.periodfrom <=ind.indentdate  
                       and cost.periodto >=ind.indentdate ) 
                       LEFT outer join MUOM resourceCostUOM on(resourceCostUOM.uomid=cost.uomid),
                       mmachine c,
                       memployee d ,
                       mprocess p,
                       mresource  b,
                       mitem ,
                       msku ,
                       muom,
                       MWORKCENTER wc,
                       MRESOURCETYPE mresourcetype 
                    where 
                        a.resourceid=b.resourceid and 
                        a.machineid=c.machineid and 
                        a.EmployeeID=d.EmployeeID   and 
                        pr.processid=p.processid and 
                        mitem.itemid=inddtl.itemid and  
                        msku.skuid=inddtl.skuid  
                        and MITEM.PURCHASEUOMID =MUOM.UOMID 
                        and wc.WORKCENTERID =ind.WORKCENTERID 
                        and b.RESOURCETYPEID =mresourcetype.RESOURCETYPEID  
                        :replacedatefilterfield
";

                    // Grand totals over the same joins and filters: total duration, total stoppage
                    // (0 when there is none) and cost summed row by row rather than as max rate ×
                    // summed time.
                    sql2 = @"select  
              sum(a.Duration) FinalTotalDuration,
              Isnull(Sum(st.STOPPAGEDURATION), 0) FinalStoppageDuration,
              sum((cost.cost)*(a.Duration)/wc.WORKINGMINUTES)   FinalCost
              from 
                      tindent ind
                       left outer join tindentdetail inddtl on (ind.indentid=inddtl.indentid)
                       left outer join TNESTINGPLAN np on(np.NESTINGPLANID =inddtl.NESTINGPLANID )
                       left outer join MITEM npitem on(np.SHEETITEMID  =npitem.ITEMID )
                       left outer join MSKU npsku on(np.SHEETSKUID  =npsku.SKUID )
                       left outer join TPRODUCTIONDETAIL dtl on (inddtl.indentdetailid=dtl.indentdetailid)	
                       left outer join TPRODUCTIONPROCESS pr on (dtl.PRODUCTIONdetailID=pr.PRODUCTIONdetailID)	
                       left outer join TPRODUCTIONOperation op on (pr.PRODUCTIONprocessID=op.PRODUCTIONprocessID)	
                       left outer join tproductionresource a on (op.PRODUCTIONoperationID=a.PRODUCTIONoperationID)	 	
                       left outer join TPRODUCTIONSTOPPAGE st on(a.PRODUCTIONRESOURCEID =st.PRODUCTIONRESOURCEID )	
                       left outer join  (select indentdetailid,sum(prod.productionquantity) Qtyproduced from TPRODUCTIONDETAIL prod group by indentdetailid ) actprod 
                       on (inddtl.indentdetailid=actprod.indentdetailid) 
                       left outer join  (select PRODUCTIONDETAILID,sum(proditem.packquantity) PackQtyproduced from TPRODUCTIONITEMS  proditem group by PRODUCTIONDETAILID ) packprod 
                       on (packprod.PRODUCTIONdetailID=dtl.PRODUCTIONdetailID)
                       left outer join mresourcetypecost cost on (a.resourcetypeid=cost.resourcetypeid and cost.type=0 and cost.periodfrom <=ind.indentdate  
                       and cost.periodto >=ind.indentdate ) 
                       LEFT outer join MUOM resourceCostUOM on(resourceCostUOM.uomid=cost.uomid),
                       mmachine c,
                       memployee d ,
                       mprocess p,
                       mresource  b,
                       mitem ,
                       msku ,
                       muom,
                       MWORKCENTER wc,
                       MRESOURCETYPE mresourcetype 
              where 
                        a.resourceid=b.resourceid and 
                        a.machineid=c.machineid and 
                        a.EmployeeID=d.EmployeeID   and 
                        pr.processid=p.processid and 
                        mitem.itemid=inddtl.itemid and  
                        msku.skuid=inddtl.skuid  
                        and MITEM.PURCHASEUOMID =MUOM.UOMID 
                        and wc.WORKCENTERID =ind.WORKCENTERID 
                        and b.RESOURCETYPEID =mresourcetype.RESOURCETYPEID  
                       :replacedatefilterfield
";


                    // Appended after the :replacedatefilterfield marker but before the group by,
                    // which must come last.
                    if (skutype == "0")
                    {
                        sql = sql + @"and   inddtl.skuid<>-1
";
                        sql2 = sql2 + @"and   inddtl.skuid<>-1
";
                    }

                    if (skutype == "1")
                    {
                        sql = sql + @"and   inddtl.skuid=-1
";
                        sql2 = sql2 + @"and   inddtl.skuid=-1
";
                    }

                }

                // The planned branch selects no aggregates, so only the actual branch needs a
                // group by.
                if (strReportType == "1")
                {

                }
                else
                {
                    {
                        // Lists every non-aggregated select expression, repeating the CASE
                        // expressions exactly. inddtl.ITEMID and wc.WORKINGMINUTES are included
                        // because the QtyProduced CASE and the Days, Hrs, Mins and Cost arithmetic
                        // use them outside an aggregate. sql2 is not grouped, so it yields one
                        // totals row.
                        sql = sql + @"group by
               ind.indentid,
               ind.indentnumber ,
               ind.indentdate ,  
               inddtl.slno ,       
               case when inddtl.ITEMID  =-1 then np.sheetitemid  else inddtl.ITEMID  end ,
               case when inddtl.ITEMID  =-1 then npitem.itemcode else mitem.ITEMCODE end ,
               case when inddtl.ITEMID  =-1 then npitem.itemname  else mitem.ITEMNAME  end,
               case when inddtl.ITEMID   =-1 then np.sheetskuid   else inddtl.SKUID   end ,
               case when inddtl.ITEMID  =-1 then npsku.skucode  else msku.SKUCODE END  ,
               case when inddtl.ITEMID  =-1 then npsku.skuname   else msku.SKUNAME END  ,
               inddtl.plannedquantity , 
               p.processCode ,
               case when a.resourceid <>-1 then a.resourceid 
               when a.machineid  <>-1 then a.machineid
               when a.EmployeeID  <>-1 then a.EmployeeID 
               else -1 end	,		 
               case when a.resourceid <>-1 then b.resourcecode  
               when a.machineid  <>-1 then c.machinecode 
               when a.EmployeeID  <>-1 then d.employeecode 
               else 'None'  end	,	 
               case when a.resourceid <>-1 then b.resourcename
               when a.machineid  <>-1 then c.machinename
               when a.EmployeeID  <>-1 then d.employeename 
               else 'None'  end,
               MITEM.PURCHASEUOMID ,
               MUOM.UOMCODE,MUOM.UOMNAME,
               resourceCostUOM.UOMCODE,resourceCostUOM.UOMname,
               mresourcetype.RESOURCENATURE,inddtl.ITEMID,wc.WORKINGMINUTES
";
                    }
                }
                // Names and values are matched by position; the filter string built in the loop is
                // substituted under the name replacedatefilterfield.
                string[] Index = { "replacedatefilterfield", "reporttype", "skutype" };
                object[] Value = { replacedatefilterfield, strReportType, skutype };

                // Substitution runs on both queries after all appends, so the marker is replaced
                // wherever it sits in either text.
                sql = CommonFunctionFrameDAL.ChangedByNamedParam(sql, Index, Value);
                sql2 = CommonFunctionFrameDAL.ChangedByNamedParam(sql2, Index, Value);

                // Outside count mode, two queries run: the paged row query and the unpaged totals
                // query.
                if (!Count)
                {
                    List<WOResourcewiseUsageSummaryDTO> lstWOResourcewiseUsageSummaryDTO = new List<DTO.Production.WOResourcewiseUsageSummaryDTO>();
                    // FirstNumber and MaxResult page the detail rows; the result list replaces the
                    // empty list created just above.
                    lstWOResourcewiseUsageSummaryDTO = TransactionFrameDAL.ExceuteSelectQuery<WOResourcewiseUsageSummaryDTO>(sql, LoginDTO,FirstNumber,MaxResult);

                    List<WOResourcewiseUsageSummaryDTO> lstWOResourcewiseUsageSummaryDTO2 = new List<DTO.Production.WOResourcewiseUsageSummaryDTO>();
                    // The totals query is passed -1 for both paging arguments.
                    lstWOResourcewiseUsageSummaryDTO2 = TransactionFrameDAL.ExceuteSelectQuery<WOResourcewiseUsageSummaryDTO>(sql2, LoginDTO, -1, -1);

                    for (int j = 0; j < lstWOResourcewiseUsageSummaryDTO.Count; j++)
                    {
                        // Totals come from the first row only; if the totals query returns
                        // nothing, the Final fields keep the values from the row mapping.
                        if (lstWOResourcewiseUsageSummaryDTO2.Count > 0)
                        {
                            lstWOResourcewiseUsageSummaryDTO[j].FinalTotalDuration = lstWOResourcewiseUsageSummaryDTO2[0].FinalTotalDuration;
                            lstWOResourcewiseUsageSummaryDTO[j].FinalStoppageDuration = lstWOResourcewiseUsageSummaryDTO2[0].FinalStoppageDuration;
                            lstWOResourcewiseUsageSummaryDTO[j].FinalCost = lstWOResourcewiseUsageSummaryDTO2[0].FinalCost;
                        }
                    }

                    // This runs after the totals copy, so the Final durations converted here are
                    // the grand totals.
                    for (int j = 0; j < lstWOResourcewiseUsageSummaryDTO.Count; j++)
                    {
                        // Each minute count is turned into a display time through MinutesIntoTime.
                        // In the planned view no StoppageDuration column is selected, so that
                        // field holds whatever the mapping left.
                        lstWOResourcewiseUsageSummaryDTO[j].CallDurationTotal = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(lstWOResourcewiseUsageSummaryDTO[j].TotalDuration));
                        lstWOResourcewiseUsageSummaryDTO[j].CallStoppageDuration = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(lstWOResourcewiseUsageSummaryDTO[j].StoppageDuration));
                        lstWOResourcewiseUsageSummaryDTO[j].CallFinalStoppageDuration = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(lstWOResourcewiseUsageSummaryDTO[j].FinalStoppageDuration));
                        lstWOResourcewiseUsageSummaryDTO[j].CallFinalTotalDuration = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(lstWOResourcewiseUsageSummaryDTO[j].FinalTotalDuration));
                    }
                    // The transaction is committed on the success path only.
                    TransactionFrameDAL.Commit();
                    return lstWOResourcewiseUsageSummaryDTO;
                }
                else
                {
                    // Count mode returns a one-element list whose only meaningful field is
                    // NumberOfRecords.
                    List<WOResourcewiseUsageSummaryDTO> lstWOResourcewiseUsageSummaryDTOCount = new List<DTO.Production.WOResourcewiseUsageSummaryDTO>();
                    WOResourcewiseUsageSummaryDTO objWOResourcewiseUsageSummaryDTO = new DTO.Production.WOResourcewiseUsageSummaryDTO();
                    // Counts the rows of the main query alone; sql2 is built in count mode but
                    // never run.
                    int total = GenericFrameDAL.TotalCountSql(sql, LoginDTO, false);

                    objWOResourcewiseUsageSummaryDTO.NumberOfRecords = total;
                    lstWOResourcewiseUsageSummaryDTOCount.Add(objWOResourcewiseUsageSummaryDTO);
                    TransactionFrameDAL.Commit();

                    return lstWOResourcewiseUsageSummaryDTOCount;
                }


            }
            catch (Exception e)
            {
                // The transaction is null if the failure happened before it was opened, for
                // example while reading criteria.
                if (TransactionFrameDAL != null)
                {
                    TransactionFrameDAL.Rollback();
                }
                // The same exception object is rethrown after the rollback.
                throw e;
            }
            finally
            {
                // All three helpers are released on every path, including after a rethrow.
                GenericFrameDAL = null;
                CommonFunctionFrameDAL = null;

                TransactionFrameDAL = null;
            }


        }


        /// <summary>
        /// Adds the attribute-to-column filters of the planned view to Sql through ApplyCriteria.
        /// It is called twice per planned query: once with the request criteria and once with the
        /// user's criteria. Returns Sql unchanged when CriteriaDTO is null.
        /// </summary>
        public string ApplyWOResourceUsageDetail(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // A null CriteriaDTO is expected for users without their own criteria.
                if (CriteriaDTO != null)
                {
                    // Maps each criteria attribute name to the column it filters. The aliases ind,
                    // b, inddtl and r must exist in the Sql passed in, which holds for the planned
                    // queries. The period bounds map to the planned start and end dates rather
                    // than to a production start date.
                    string[,] AttributeColumnList = { 
                                                        { "OUId", "ind.OUId" }, 
                                                        { "ResourceTypeId", "b.RESOURCETYPEID" },
                                                        { "ResourceId", "b.resourceid" },
                                                        { "ItemId", "inddtl.itemid" },
                                                        { "SKUId", "inddtl.skuid" },
                                                        { "IndentId", "ind.IndentId" },
                                                        { "CombineIndentId", "ind.CombineIndentId" },
                                                        { "MachineId", "r.MachineId" },
                                                        { "EmployeeId", "r.EmployeeId" },
                                                        { "PeriodFrom", "r.planstartdate" },
                                                        { "PeriodTo", "r.planenddate" },
                                                        { "AllocationId", "inddtl.ALLOCATIONID" }
                                                    };

                    // ApplyCriteria receives the mapping, the criteria and the login, and its
                    // returned text replaces Sql.
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, AttributeColumnList, CriteriaDTO, LoginDTO);

                }

                // The returned text is then extended by the caller with the SKU clause and, when
                // not counting, the Order by.
                return Sql;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }





    }
}

using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Production;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;



namespace TalraVia.CustomCode.Production
{ 
	public partial class ProductionDAL:IProductionDAL
	{

		/// <summary>
		/// Builds and runs the resource punch report query. With Count false it returns one page of
		/// rows from FirstNumber, at most MaxResult long. With Count true it ignores paging and
		/// returns a single-element list that carries only the total in NumberOfRecords.
		/// </summary>
		public List<ResourcePunchDetailReportDTO> GetResourcePunchDetail(int FirstNumber,int MaxResult,CriteriaDTO CriteriaDTO,LoginDTO LoginDTO,bool Count=false)
		{
			IGenericFrameDAL genericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
			ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
			try
			{
				
 				string sql = "";
 				string 	strPeriodFromDate="";
      			string	strPeriodToDate="";
 				// A null criteria object is rejected before anything is read from it. A null
 				// UserCriteriaDTO on the login is passed through later without error, because
 				// ApplyResourcePunchDetail skips null criteria.
 				if (CriteriaDTO == null)
				{					
					throw new NotFoundException(ExceptionMessages.UNID0077);
				}
				
				// Only the first section's attribute list is scanned for the period bounds. If a
				// field name appears twice, the last match wins. If a bound is absent, its string
				// stays empty.
				for(int i=0;i<CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count;i++)
				{
					if(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower()=="PeriodFromDate".ToLower())
					{
						// The field value is parsed as a 64-bit number, passed through FromEpoch
						// and formatted as yyyy/MM/dd. For example, a value whose date is 5 March
						// gives "…/03/05" with zero-padded month and day.
						strPeriodFromDate=iCommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");

					}
					if(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower()=="PeriodToDate".ToLower())
					{
						strPeriodToDate=iCommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");

					}
					
				}
				// The detail and count statements share the same FROM list and WHERE clause, so
				// both modes filter the same rows. Any join or filter change must be made in both
				// strings.
				if(!Count)
				{
					// A punch row stores -1 in the employee, machine and resource columns it does
					// not use. The CASE order gives resource priority over machine and machine
					// over employee. The opord subquery takes, per work order, the highest punch
					// id of each kind. The outer filter then keeps only that latest punch per
					// kind, so one work order yields at most three rows per indent detail. Item
					// and SKU come from the detail when NESTINGPLANID is -1, otherwise from the
					// nesting plan's sheet item and SKU.
					sql="select \r\n    CASE\r\n      WHEN a.resourceid <> -1 THEN 'R'\r\n      WHEN a.machineid <> -1 THEN 'M'\r\n      WHEN a.EmployeeID <> -1 THEN 'E'\r\n      ELSE 'O'\r\n    END                          Type,\r\n    CASE\r\n       WHEN a.resourceid <> -1 THEN a.resourceid\r\n       WHEN a.machineid <> -1 THEN a.machineid\r\n       WHEN a.EmployeeID <> -1 THEN a.EmployeeID\r\n       ELSE -1\r\n    END                         Id,\r\n    CASE\r\n       WHEN a.resourceid <> -1 THEN r.resourcecode\r\n       WHEN a.machineid <> -1 THEN m.machinecode\r\n       WHEN a.EmployeeID <> -1 THEN b.employeecode\r\n       ELSE 'None'\r\n    END                         Code,\r\n    CASE\r\n       WHEN a.resourceid <> -1 THEN r.resourcename\r\n       WHEN a.machineid <> -1 THEN m.machinename\r\n       WHEN a.EmployeeID <> -1 THEN b.employeename\r\n       ELSE 'None'\r\n    END                         Name,\r\n    e.iNDENTID                 as IndentId,\r\n    e.INDENTNUMBER             AS IndentNumber,\r\n    e.INDENTDATE               AS IndentDate,\r\ncase when d.NESTINGPLANID =-1 then \r\nitem.itemcode   else si.ITEMCODE end  \r\nAS ItemCode,\r\ncase when d.NESTINGPLANID =-1 then \r\nitem.itemname     else si.ITEMNAME end         AS ItemName,\r\ncase when d.NESTINGPLANID =-1 THEn d.ITEMID else si.ITEMID end as ItemId,\r\ncase when d.NESTINGPLANID =-1 then  d.SKUID else sk.skuid end as SKUId,\r\ncase when d.NESTINGPLANID =-1 then  sku.SKUCODE else sk.SKUCODE end  as SKUCode,\r\ncase when d.NESTINGPLANID =-1 then  sku.SKUNAME else sk.skuname end as SKUName,\r\n    a.punchdatetime as PunchDateTime,\r\n    CONVERT(DATE, a.punchdatetime) as PunchDate, \r\n    convert(char(10),a.punchdatetime, 108)  as PunchTime,\r\n    a.REMARKS  as Remarks,\r\n    g.allocationname as AllocationName,\r\n    g.allocationshortname as AllocationShortName,\r\n    g.description as AllocationDescription\r\n    from\r\n      tresourcepunch a,\r\n     (select\r\n         ia.WORKORDERID,\r\n         MAX(case when ia.employeeid<>-1 then RESOURCEPUNCHID else -1 end) LastEmployeePunchid,\r\n         MAX(case when ia.resourceid<>-1 then RESOURCEPUNCHID else -1 end) LastResourcePunchid,\r\n         MAX(case when ia.machineid<>-1 then RESOURCEPUNCHID else  -1 end) LastMachinePunchid\r\n    from\r\n        tresourcepunch ia,tindent ii,tindentdetail id\r\n    where\r\n         ia.WORKORDERID = ii.indentid\r\n         and ii.indentid=id.INDENTID\r\n         and id.releasestatus in (3,6) --(0.Planned 1.FIRM Planned ,2.READYTORELEASE,3.RELEASED,  4.Completed 5 CLOSED,6.Processing,7.Settlement) \r\n      group by WORKORDERID)  opord,\r\n      MEMPLOYEE    b,\r\n      mresource r, \r\n      mmachine m,\r\n      TINDENT e,\r\n      TINDENTDETAIL d,\r\n      MITEM item, \r\n      msku sku,\r\n mitem si,\r\n  msku sk,\r\n  TNESTINGPLAN t,\r\n      mallocation g\r\n    where\r\n             1=1\r\n    and    a.status=0\r\n    and (a.workorderid=opord.workorderid)\r\n    and (\r\n          (a.employeeid<>-1 and a.resourcepunchid=LastEmployeePunchid) or\r\n          (a.machineid<>-1 and a.resourcepunchid=LastMachinePunchid) or\r\n          (a.resourceid<>-1 and a.resourcepunchid=LastResourcePunchid)\r\n        )\r\n    and a.EMPLOYEEID=b.EMPLOYEEID\r\n    and a.resourceid=r.resourceid\r\n    and a.machineid=m.machineid\r\n    and a.workorderid=e.indentid\r\n    and e.INDENTid =d.INDENTid\r\n    and item.ITEMID=d.ITEMID\r\n    and sku.SKUID =d.SKUID\r\n  and d.NESTINGPLANID =t.NESTINGPLANID \r\n    and t.SHEETITEMID =si.ITEMID \r\n    and t.SHEETSKUID =sk.SKUID \r\n   and d.allocationid=g.allocationid\r\n";
				}
				else
				{
					sql="select \r\ncount(*)\r\n    from\r\n      tresourcepunch a,\r\n     (select\r\n         ia.WORKORDERID,\r\n         MAX(case when ia.employeeid<>-1 then RESOURCEPUNCHID else -1 end) LastEmployeePunchid,\r\n         MAX(case when ia.resourceid<>-1 then RESOURCEPUNCHID else -1 end) LastResourcePunchid,\r\n         MAX(case when ia.machineid<>-1 then RESOURCEPUNCHID else  -1 end) LastMachinePunchid\r\n    from\r\n        tresourcepunch ia,tindent ii,tindentdetail id\r\n    where\r\n         ia.WORKORDERID = ii.indentid\r\n         and ii.indentid=id.INDENTID\r\n         and id.releasestatus in (3,6) --(0.Planned 1.FIRM Planned ,2.READYTORELEASE,3.RELEASED,  4.Completed 5 CLOSED,6.Processing,7.Settlement) \r\n      group by WORKORDERID)  opord,\r\n      MEMPLOYEE    b,\r\n      mresource r, \r\n      mmachine m,\r\n      TINDENT e,\r\n      TINDENTDETAIL d,\r\n      MITEM item, \r\n      msku sku,\r\n mitem si,\r\n  msku sk,\r\n  TNESTINGPLAN t,\r\n      mallocation g\r\n    where\r\n             1=1\r\n    and  a.status=0\r\n    and (a.workorderid=opord.workorderid)\r\n    and (\r\n          (a.employeeid<>-1 and a.resourcepunchid=LastEmployeePunchid) or\r\n          (a.machineid<>-1 and a.resourcepunchid=LastMachinePunchid) or\r\n          (a.resourceid<>-1 and a.resourcepunchid=LastResourcePunchid)\r\n        )\r\n    and a.EMPLOYEEID=b.EMPLOYEEID\r\n    and a.resourceid=r.resourceid\r\n    and a.machineid=m.machineid\r\n    and a.workorderid=e.indentid\r\n    and e.INDENTid =d.INDENTid\r\n    and item.ITEMID=d.ITEMID\r\n    and sku.SKUID =d.SKUID\r\n  and d.NESTINGPLANID =t.NESTINGPLANID \r\n    and t.SHEETITEMID =si.ITEMID \r\n    and t.SHEETSKUID =sk.SKUID \r\n   and d.allocationid=g.allocationid\r\n";
				}
				// Request criteria are applied first, then the logged-in user's own criteria, so
				// both sets of filters narrow the same statement.
				sql=ApplyResourcePunchDetail(sql,CriteriaDTO, LoginDTO);
				sql=ApplyResourcePunchDetail(sql,LoginDTO.UserCriteriaDTO, LoginDTO);
				// The two formatted dates are bound by name to periodfromdate and periodtodate.
				// This happens after the criteria are applied, so any such names those criteria
				// add are also covered.
				string[] strNamedParam = new string[]{"periodfromdate","periodtodate"};
				object[] objNamedParam = new object[]{ strPeriodFromDate,strPeriodToDate};
				sql=iCommonFunctionFrameDAL.ChangedByNamedParam(sql,strNamedParam,objNamedParam);
				// ORDER BY is appended only after every criterion and parameter has been applied,
				// so it stays the final clause. It is left off the count statement, where it has
				// no effect on the total.
				if(!Count)
				{
					sql+="order by a.workorderid,CONVERT(DATE, a.punchdatetime)\r\n";
				}
				
  			
				if(!Count)
				{
					// Paging is delegated to the executor through FirstNumber and MaxResult. No
					// paging clause appears in the SQL text itself.
					return genericNhibernateFrameDAL.ExceuteSelectQuery<ResourcePunchDetailReportDTO>(sql,LoginDTO,FirstNumber,MaxResult,null);
				}
				else
				{
					List<ResourcePunchDetailReportDTO> lstCountDTO=new List<ResourcePunchDetailReportDTO>();
					ResourcePunchDetailReportDTO sqlDTO = new ResourcePunchDetailReportDTO();
					// The total comes back as an object and is converted to a long. For example,
					// 25 matching punches give a list holding one DTO whose NumberOfRecords is 25,
					// with every other field at its default.
					var getCount=genericNhibernateFrameDAL.TotalCountSql(sql,LoginDTO,true);
					sqlDTO.NumberOfRecords=Convert.ToInt64(getCount);
					lstCountDTO.Add(sqlDTO);
					return lstCountDTO;
				}
			}	
			catch (Exception e)
			{
				throw e;
			}		
			finally
			{
				genericNhibernateFrameDAL = null;
				iCommonFunctionFrameDAL = null;
			}
				
		}
		/// <summary>
		/// Turns a criteria object into conditions on the report's table aliases and returns the
		/// extended SQL. When CriteriaDTO is null, the input SQL is returned unchanged.
		/// </summary>
		public string ApplyResourcePunchDetail(string Sql,CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
		{  	
			ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
			try
			{

				if(CriteriaDTO!=null)
				{
					// Each row pairs a criteria field name with the aliased column it filters. The
					// aliases must match the FROM list above: a is the punch, b the employee, r
					// the resource, m the machine, e the indent and d the indent detail.
					// PeriodFromDate and PeriodToDate both map to the indent's expected first
					// delivery date, so the period filters on that date and not on the punch time.
					string[,] ParameterArray = new string[,]{
						{"OUId","e.ouid"},
						{"PeriodFromDate","e.EXPECTEDFIRSTDELIVERYDATE"},
						{"PeriodToDate","e.EXPECTEDFIRSTDELIVERYDATE"},
						{"ItemId","d.itemid"}, 
						{"SKUId","d.skuid"}, 
						{"AllocationId","d.allocationid"},
						{"WorkCenterId","e.WorkCenterId"},
						{"ProcessId","e.ProcessId"},
                        {"EmployeeId","a.EmployeeId"}, 
                        {"MachineId","a.MachineId"}, 
                        {"ResourceId","a.ResourceId"},
                        {"MachineTypeId","m.machinetypeid"},
                        {"ResourceTypeId","r.ResourceTypeId"}, 
                        {"EmployeeTypeId","b.EmployeeTypeId"}, 
                        {"DepartmentId","b.DepartmentId"},

                    
					};
					// ApplyCriteria receives the login as well as the mapping. The returned string
					// replaces Sql, so callers must use the returned value.
					Sql=iCommonFunctionFrameDAL.ApplyCriteria(Sql, ParameterArray, CriteriaDTO, LoginDTO);
				}
				return Sql;
			}	
  			catch(Exception e)
			{
				throw e;
			}
			finally
			{
				iCommonFunctionFrameDAL =null;
			}
				
		}
		
	}

}

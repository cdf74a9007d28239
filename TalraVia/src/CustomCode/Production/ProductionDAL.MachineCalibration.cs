/*
 * Builds and runs the SQL for a calibration report of tasks planned on machines, assets and
 * resources, returning either report rows or one row that holds a record count.
 * GetMachineCalibrationReport reads the first criteria section, turning two epoch dates into
 * "yyyy/MM/dd" text and id lists into an extra filter string cleaned by SanitizeIdList. Type
 * chooses the query shape: 0, 1 and 2 list single tasks of one task nature and go through
 * ApplyMachineCalibrationReport twice, while 4 groups tasks by sub-period and gets the dates and
 * id filter through named placeholders. Grouping and ordering clauses are added last, after all
 * filter text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers; 
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event; 
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.Production;


namespace TalraVia.CustomCode.Production
{
	public partial class ProductionDAL:IProductionDAL
	{
		/// <summary>
		/// Type 0, 1 and 2 select machine, asset or resource tasks, and 4 gives one row per
		/// sub-period and item. Any other value runs the per-task query with no task-nature
		/// condition and no ORDER BY. With Count true the same query is counted instead, and
		/// FirstNumber and MaxResult are not used.
		/// </summary>
		public List<MachineCalibrationReportDTO> GetMachineCalibrationReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
		{
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
			try
			{
				string sql = "";
				string PeriodFromDate = "";
				string PeriodToDate = "";
				string MachineId = "";
				string AssetId = "";
				string ResourceId = "";
				string OUId = "";
				string replacefilter = "";

				if (CriteriaDTO == null)//if criteriaDTO is null or not sent then exception
				{
					throw new NotFoundException(ExceptionMessages.UNID0077);//Criteria cannot be null
				}
				// Only the first section's attributes are read, and field names match regardless
				// of case. A repeated date field keeps its last value, while a repeated id field
				// appends another "and ... in(...)" clause, so both conditions must hold.
				for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)//looping into all attributeCriteriaList
				{
					if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
					{
						// The field value must convert to a long epoch value; non-numeric text
						// makes Convert.ToInt64 throw a FormatException. The date is kept as text
						// because the Type 4 SQL puts it inside quotes.
						PeriodFromDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
					}
					if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
					{
						PeriodToDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
					}
					if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "machineid".ToLower())
					{
						MachineId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
						// Only numeric entries survive SanitizeIdList, so the clause holds only
						// digits and commas. It is used only where the query has the
						// :replacefilter placeholder, which is the Type 4 text.
						replacefilter = replacefilter + " and  a.Machineid in(" + SanitizeIdList(MachineId) + ")";
					}
					if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "assetid".ToLower())
					{
						AssetId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
						replacefilter = replacefilter + " and  a.AssetId in(" + SanitizeIdList(AssetId) + ")";
					}
					if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "resourceid".ToLower())
					{
						ResourceId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
						replacefilter = replacefilter + " and  a.ResourceId in(" + SanitizeIdList(ResourceId) + ")";
					}
					if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid".ToLower())
					{
						OUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
						replacefilter = replacefilter + " and  a.OUId in(" + SanitizeIdList(OUId) + ")";
					}

				}

				// Checked after the loop so that the date fields may sit at any position in the
				// list.
				if (PeriodFromDate == "")
				{
					throw new NotFoundException(ExceptionMessages.UNID0132);//0132: PeriodFromDate field is mandatory
				}
				if (PeriodToDate == "")
				{
					throw new NotFoundException(ExceptionMessages.UNID0133);//0133: PeriodToDate field is mandatory
				}
				// The per-task queries end their WHERE with the "--filters" line and have no named
				// placeholders. The period joins match the period and sub-period whose range holds
				// the task's PLANSTARTON, so a task outside every period still appears, with empty
				// sub-period columns.
				if (Type != 4)
				{
					if (Count == false)
					{
				// Type, Id, Code and Name come from whichever of the machine, asset or resource
				// joins matches TASKNATURE 2, 1 or 3. Any other nature gives Id -1 and an empty
				// code and name.
				sql = @"select
    a.taskid as TaskId,
    case when  a.TASKNATURE =0 then 'G'
         when  a.TASKNATURE =1 then 'A'
         when  a.TASKNATURE  =2 then 'M'
         when  a.TASKNATURE  =3 then 'R'
         when  a.TASKNATURE  =4 then 'C'
         when  a.TASKNATURE  =5 then 'W'
         else 'O' end as Type, 
    case when  a.TASKNATURE =2 then mm.MACHINEID 
         when  a.TASKNATURE  =1 then ma.assetid 
         when  a.TASKNATURE  =3 then mr.resourceid 
         else -1 end as Id, 
    case when  a.TASKNATURE =2 then mm.MACHINECODE 
         when  a.TASKNATURE =1 then ma.ASSETCODE 
         when  a.TASKNATURE =3 then mr.RESOURCECODE  
         else '' end as Code, 
    case when  a.TASKNATURE =2 then mm.MACHINENAME  
         when  a.TASKNATURE =1 then ma.ASSETNAME  
         when  a.TASKNATURE =3 then mr.RESOURCENAME   
         else '' end as Name, 
    b.ACTIVITYID   as ActivityId,
    b.ACTIVITYCODE as ActivityCode,
    b.ACTIVITYNAME as ActivityName,
    a.PLANSTARTON  as StartDate,
    a.Originalplanneddate as OriginalDate,
    a.ACTUALENDON  as EndDate,
    q.SUBPERIODNAME as SubPeriodName, 
    q.SUBPERIODFROMDATE as SubPeriodFromDate, 
    q.SUBPERIODtoDATE as SubPeriodToDate 
from 
    ttask a
    left outer join mmachine mm on (a.machineid=mm.machineid)
    left outer join masset   ma on (a.assetid=ma.assetid)
    left outer join mresource mr on (a.resourceid=mr.resourceid)
    left outer join MACTIVITY b on(a.ACTIVITYID=b.ACTIVITYID)
    left outer join MGBPERIOD p on(1=1 and p.gbperiodfromdate <=a.PLANSTARTON and p.gbperiodtodate >=a.PLANSTARTON )
    left outer join MGBPERIODDETAIL q on(p.gbperiodid=q.gbperiodid and a.PLANSTARTON <=q.subperiodtodate and  a.PLANSTARTON >=q.subperiodfromdate)
where 1=1 
--filters
";
					}
					else
					{
				// Uses the same joins and WHERE as the row query, so the count matches the rows
				// the same filters return, apart from paging.
				sql = @"select
count(*)
from 
    ttask a
    left outer join mmachine mm on (a.machineid=mm.machineid)
    left outer join masset   ma on (a.assetid=ma.assetid)
    left outer join mresource mr on (a.resourceid=mr.resourceid)
    left outer join MACTIVITY b on(a.ACTIVITYID=b.ACTIVITYID)
    left outer join MGBPERIOD p on(1=1 and p.gbperiodfromdate <=a.PLANSTARTON and p.gbperiodtodate >=a.PLANSTARTON )
    left outer join MGBPERIODDETAIL q on(p.gbperiodid=q.gbperiodid and a.PLANSTARTON <=q.subperiodtodate and  a.PLANSTARTON >=q.subperiodfromdate)
where 1=1 
--filters
";
					}
					sql = ApplyMachineCalibrationReport(sql, CriteriaDTO, LoginDTO);//apply filters 1
					// The request criteria are applied first, then the user's saved criteria from
					// LoginDTO, both through one field-to-column map. LoginDTO must not be null
					// here, or reading UserCriteriaDTO throws.
					sql = ApplyMachineCalibrationReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);//apply filters 2 from user entry screen
				}
				if (Type == 4)
				{
					if (Count == false)
					{
						// Starts from periods of type 2 and left-joins tasks with every task
						// condition, including :replacefilter, inside the ON clause, so a
						// sub-period with no matching task still gives a row. Such a row has a
						// null TASKNATURE and reads Type 'O', Id -1, Code 'Z', Capacity 0 and
						// Status 'P'. The dates are compared as quoted text against the sub-period
						// bounds.
						sql = @"select
    case when  a.TASKNATURE =0 then 'G'
         when  a.TASKNATURE =1 then 'A'
         when  a.TASKNATURE  =2 then 'M'
         when  a.TASKNATURE  =3 then 'R'
         when  a.TASKNATURE  =4 then 'C'
         when  a.TASKNATURE  =5 then 'W'
         else 'O' end as Type,
    case when  a.TASKNATURE =2 then mm.MACHINEID
         when  a.TASKNATURE  =1 then ma.assetid
         when  a.TASKNATURE  =3 then mr.resourceid
         else -1 end as Id,
    case when  a.TASKNATURE =2 then mm.MACHINECODE
         when  a.TASKNATURE =1 then ma.ASSETCODE
         when  a.TASKNATURE =3 then mr.RESOURCECODE
         else 'Z' end as Code,
    case when  a.TASKNATURE =2 then mm.MACHINENAME
         when  a.TASKNATURE =1 then ma.ASSETNAME
         when  a.TASKNATURE =3 then mr.RESOURCENAME
         else '' end as Name,
         case when  a.TASKNATURE =2 then mm.CAPACITY
         when  a.TASKNATURE =1 then ma.CAPACITY
         when  a.TASKNATURE =3 then mr.CAPACITY
         else 0 end as Capacity,
         ac.ACTIVITYNAME as ActivityName,
    max(a.PLANSTARTON)  as StartDate,
    q.SUBPERIODNAME as SubPeriodName,
    q.SUBPERIODFROMDATE as SubPeriodFromDate,
    case when a.tasknature  in (1,2,3) then 'A' else 'P' end as Status
from
    MGBPERIOD p
    left outer join MGBPERIODDETAIL q on(p.gbperiodid=q.gbperiodid)
    left outer join ttask a on( p.gbperiodfromdate <=a.PLANSTARTON and p.gbperiodtodate >=a.PLANSTARTON  and a.PLANSTARTON <=q.subperiodtodate and  a.PLANSTARTON >=q.subperiodfromdate :replacefilter)
    left outer join mmachine mm on (a.machineid=mm.machineid)
    left outer join masset   ma on (a.assetid=ma.assetid)
    left outer join mresource mr on (a.resourceid=mr.resourceid)
    left outer join MASSETACTIVITY at on(a.ASSETID =at.ASSETID )
    left outer join MACTIVITY ac on(at.ACTIVITYID =ac.ACTIVITYID )
where 1=1
  and p.periodtype IN(2)
   and q.subperiodfromdate >=':periodfromdate'
   and q.subperiodtodate <=':periodtodate'
";
					}
					else
					{
						// Counts the same joined rows, without the GROUP BY that the row query
						// adds, using the same placeholders.
						sql = @"select
count(*)
from
    MGBPERIOD p
    left outer join MGBPERIODDETAIL q on(p.gbperiodid=q.gbperiodid)
    left outer join ttask a on( p.gbperiodfromdate <=a.PLANSTARTON and p.gbperiodtodate >=a.PLANSTARTON  and a.PLANSTARTON <=q.subperiodtodate and  a.PLANSTARTON >=q.subperiodfromdate :replacefilter)
    left outer join mmachine mm on (a.machineid=mm.machineid)
    left outer join masset   ma on (a.assetid=ma.assetid)
    left outer join mresource mr on (a.resourceid=mr.resourceid)
    left outer join MASSETACTIVITY at on(a.ASSETID =at.ASSETID )
    left outer join MACTIVITY ac on(at.ACTIVITYID =ac.ACTIVITYID )
where 1=1
  and p.periodtype IN(2)
   and q.subperiodfromdate >=':periodfromdate'
   and q.subperiodtodate <=':periodtodate'
";
					}

				}

				// These conditions are added at the end of the WHERE text; Type 4 gets no
				// task-nature condition here.
				if (Type == 0)//Machine
				{
					sql += @"and a.tasknature=2
";
				}
				if (Type == 1)//asset
				{
					sql += @"and a.tasknature=1
";
				}
				if (Type == 2)//resource
				{
					sql += @"and a.tasknature=3
";
				}

				// Values match names by position, so both arrays must keep the same order. The
				// names are the placeholders found in the Type 4 text.
				string[] ParameterName = { "periodfromdate", "periodtodate", "replacefilter" };
				object[] ParameterValue = { PeriodFromDate, PeriodToDate, replacefilter };
				sql = CommonFunctionFrameDAL.ChangedByNamedParam(sql, ParameterName, ParameterValue);


				if (Type == 4)
				{
					// Lists every non-aggregated select expression, so max(a.PLANSTARTON) folds
					// the tasks of one item, activity and sub-period into a single row with the
					// latest planned start. It comes after the named-parameter step and before
					// ORDER BY, which must follow it in SQL.
					sql += @"group by 
 case when  a.TASKNATURE =0 then 'G' when  a.TASKNATURE =1 then 'A' when  a.TASKNATURE  =2 then 'M' when  a.TASKNATURE  =3 then 'R' when  a.TASKNATURE  =4 then 'C' when  a.TASKNATURE  =5 then 'W' else 'O' end ,
case when  a.TASKNATURE =2 then mm.MACHINEID when  a.TASKNATURE  =1 then ma.assetid when  a.TASKNATURE  =3 then mr.resourceid else -1 end ,
case when  a.TASKNATURE =2 then mm.MACHINECODE when  a.TASKNATURE =1 then ma.ASSETCODE when  a.TASKNATURE =3 then mr.RESOURCECODE else '' end,mm.MACHINECODE, ma.ASSETCODE,mr.RESOURCECODE,
case when  a.TASKNATURE =2 then mm.MACHINENAME when  a.TASKNATURE =1 then ma.ASSETNAME when  a.TASKNATURE =3 then mr.RESOURCENAME else '' end ,
case when  a.TASKNATURE =2 then mm.CAPACITY when  a.TASKNATURE =1 then ma.CAPACITY when  a.TASKNATURE =3 then mr.CAPACITY else 0 end, 
ac.ACTIVITYNAME ,q.SUBPERIODNAME,q.SUBPERIODFROMDATE,a.TASKNATURE,mm.MACHINECODE,ma.ASSETCODE,mr.RESOURCECODE 
";

				}
				//Datatable sorted on user entry screen
				if (Count == false)
				{
					// Ordering is skipped for counts because it does not change a count. For Type
					// 0 to 2, rows are ordered by item code and then by sub-period start.
					if (Type == 0)
					{
						sql += @"order by mm.MACHINECODE,q.SUBPERIODFROMDATE 
";
					}
					if (Type == 1)
					{
						sql += @"order by ma.assetcode,q.SUBPERIODFROMDATE 
";
					}
					if (Type == 2)
					{
						sql += @"order by mr.resourcecode,q.SUBPERIODFROMDATE 
";
					}
					if (Type == 4)
					{
						// Sorts by sub-period first. The CASE repeats the Code expression, so a
						// row with no task, coded 'Z', is placed by that letter within its
						// sub-period.
						sql += @"order by q.SUBPERIODFROMDATE, case when  a.TASKNATURE =2 then mm.MACHINECODE when  a.TASKNATURE =1 then ma.ASSETCODE when  a.TASKNATURE =3 then mr.RESOURCECODE else 'Z' end 
";
					}
				}

				List<MachineCalibrationReportDTO> ObjList;
				if (Count == false)
				{
					// FirstNumber and MaxResult are passed on for paging, and the columns map onto
					// MachineCalibrationReportDTO by their aliases.
					ObjList = GenericFrameDAL.ExceuteSelectQuery<MachineCalibrationReportDTO>(sql, LoginDTO, FirstNumber, MaxResult, null);
					return ObjList;
				}
				else
				{
					// The count comes back as a one-item list whose only item carries it in
					// NumberOfRecords, so both modes share one return type.
					List<MachineCalibrationReportDTO> list = new List<MachineCalibrationReportDTO>();
					MachineCalibrationReportDTO temping = new MachineCalibrationReportDTO();
					int totalRecords = GenericFrameDAL.TotalCountSql(sql, LoginDTO,true);
					temping.NumberOfRecords = totalRecords;
					list.Add(temping);
                    return list;
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
                //Set Nulls
                GenericFrameDAL = null;
                CommonFunctionFrameDAL = null;

			}

		}
		/// <summary>
		/// Returns Sql unchanged when CriteriaDTO is null, so the caller can pass the user's saved
		/// criteria even when there are none.
		/// </summary>
		public string ApplyMachineCalibrationReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
		{
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

			try
			{
				//---------------------For Critera from new list screen-----------------------------------
				if (CriteriaDTO != null)
				{
					// The left value is the criteria field name and the right is the SQL column.
					// The aliases a, b, p and q exist in the per-task queries, the only ones this
					// method is called for.
					string[,] FilterItems = {{ "OUId","a.OUID" },
                                            {"PeriodFromDate", "q.subperiodfromdate"},
                                            {"PeriodToDate", "q.subperiodtodate"},
                                             {"PeriodType","p.periodtype"},
                                             {"TaskNature","a.tasknature"},
                                             {"MachineId","a.machineid"},
                                             {"AssetId","a.assetid"},
                                             {"ResourceId","a.resourceid"},
                                             {"ActivityId","b.activityid"}
                                             };//field name, column name in view

					Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, FilterItems, CriteriaDTO, LoginDTO);

				}

				return Sql;

			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{

				CommonFunctionFrameDAL = null;

			}

		}

		//keeps only the numeric ids of a comma separated list
		private static string SanitizeIdList(string Ids)
		{
			// For example "12, x,007" gives "12,7": each part is trimmed, non-numeric parts are
			// dropped, and kept values are rewritten from the parsed long. A null or fully
			// non-numeric input gives an empty string.
			List<string> ValidIds = new List<string>();
			if (Ids != null)
			{
				foreach (string Id in Ids.Split(','))
				{
					long Value;
					// TryParse also drops numbers outside the long range, as well as empty parts
					// left by doubled or trailing commas.
					if (long.TryParse(Id.Trim(), out Value))
					{
						ValidIds.Add(Value.ToString());
					}
				}
			}
			return string.Join(",", ValidIds);
		}

	}


}

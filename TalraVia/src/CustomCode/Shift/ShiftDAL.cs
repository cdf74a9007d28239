/*
 * Builds and runs the shift picklist query, and adds filter conditions to shift queries.
 * ShiftPicklist reads code, description and time values from the criteria sections. It then runs
 * one of two queries: an entity query filtered by tenant and by code or description, or, when a
 * time is given, a native SQL query that finds the shifts covering that time of day. ApplyShift
 * passes a query and criteria to the common ApplyCriteria helper, with a map from criteria field
 * names to shift properties. Neither method keeps state between calls; each creates its own helper
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;


using TalraVia.DTO.Shift;

namespace TalraVia.CustomCode.Shift
{
    public class ShiftDAL : IShiftDAL
    {
        #region ShiftPicklist
 
        /// <summary>
        /// Returns Id, Code and Description rows for the shifts the client may see. Criteria are
        /// optional; with null criteria the code, description and time values all stay empty.
        /// </summary>
        public List<ShiftPicklistDTO> ShiftPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;

            try
            {
                int ClientId = LoginDTO.ClientId;
                
                string code = "";
                string description = "";
                string time = "";

                if (CriteriaDTO != null)
                {
                    // Every attribute in every section is checked, and field names are compared in
                    // lower case. A later attribute with the same name overwrites an earlier one.
                    // Convert.ToString turns a null FieldValue into an empty string.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "code")
                            {
                                code = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "description")
                            {
                                description = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }

                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "time")
                            {
                                time = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }

                string hql = "";

                hql = "";
        // The code and description filters are joined with or. An empty one becomes 1=0 when the
        // other is given, so it does not let every shift through; with both empty every shift is returned.
        hql = hql + @"Select  
            shift.Id as Id, 
            shift.Code as Code, 
            shift.Description as Description 
          from Shift shift 
          where 1=1
";        hql = hql + "and shift.BaseTenantId in (-1, " + ClientId.ToString() + " ) and ( (" + (code == "" && description != "" ? "1=0" : "shift.Code like '%" + (code ?? "").Replace("'", "''") + "%'") + ") or (" + (description == "" && code != "" ? "1=0" : "shift.Description like '%" + (description ?? "").Replace("'", "''") + "%'") + ") ) ";

                // This branch replaces the HQL built above entirely, so the code and description
                // filters do not apply to it; it keeps the tenant filter of its own.
                if (time != "")
                {
                    // The query below names tables and columns and uses the SQL Server functions
                    // DATEADD and getdate, unlike the entity query above that names the Shift
                    // entity, and it runs through the lazy-loading DAL.
                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);

                    // STARTTIME and ENDTIME are minutes added to today's midnight. When ENDTIME is
                    // less than STARTTIME the shift runs past midnight, and 1440 minutes push its
                    // end into the next day. For example, start 1320 and end 360 give 22:00 today
                    // to 06:00 tomorrow. Such a shift is also found for a time before its end today,
                    // when it began the day before.
                    hql = @"Select  
           SHIFTID as Id, 
           SHIFTCODE as Code, 
           SHIFTDESCRIPTION as Description, 
           DATEADD(mi,STARTTIME,cast(CAST(getdate() as DATE) as datetime)) as StartDateTime, 
           case when ENDTIME>=STARTTIME  then DATEADD(mi,ENDTIME,cast(CAST(getdate() as DATE) as datetime)) else  DATEADD(mi,ENDTIME+1440,cast(CAST(getdate() as DATE) as datetime)) end  as EndDateTime  
       from   
       MSHIFT   
       where SHIFTID<>-1 
        and ( ':time' between DATEADD(mi,STARTTIME,cast(CAST(getdate() as DATE) as datetime)) 
        and   
        case when ENDTIME>=STARTTIME  then DATEADD(mi,ENDTIME,cast(CAST(getdate() as DATE) as datetime)) else  DATEADD(mi,ENDTIME+1440,cast(CAST(getdate() as DATE) as datetime)) end
        or (ENDTIME<STARTTIME and ':time' between DATEADD(mi,STARTTIME-1440,cast(CAST(getdate() as DATE) as datetime)) and DATEADD(mi,ENDTIME,cast(CAST(getdate() as DATE) as datetime))) )
";
                    // Rows with tenant -1 are returned alongside the caller's own client rows, as
                    // in the entity query.
                    hql = hql + "and BASETENANTID in (-1, " + ClientId.ToString() + " ) ";

                    // Both :time placeholders sit inside single quotes, so the value is inserted
                    // as a literal, with any quote doubled. For example, take time 02:00 and a
                    // shift from 1320 to 360. The first range, 22:00 today to 06:00 tomorrow,
                    // misses. STARTTIME-1440 = -120 gives 22:00 yesterday to 06:00 today, which
                    // matches.
                    hql = hql.Replace(":time", (time ?? "").Replace("'", "''"));

                    return GenericLazyLoadingFrameDAL.ExceuteSelectQuery<ShiftPicklistDTO>(hql, LoginDTO);
                }

                // Only the entity query is sorted; the time branch has already returned without an
                // order by.
                hql = hql + 
@"
 order by shift.SortOrder";

                return GenericFrameDAL.GetDistinctFieldsFromEachTableQuery<ShiftPicklistDTO>(hql, LoginDTO);
            }
            catch (Exception exce)
            {
                // The lazy-loading DAL exists only when the time branch was reached, so only that
                // path rolls back before the exception is rethrown.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw exce;
            }
            finally
            {
                GenericFrameDAL = null;
                CommonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
            }
        }

        #endregion

        #region ApplyShift
           /// <summary>
           /// Adds the caller's criteria to Hql, which must use the alias shift because every
           /// mapped path starts with it. Each pair maps a criteria field name to the property it
           /// filters; with null criteria the text is returned unchanged.
           /// </summary>
           public string ApplyShift(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                     string[,] CriteriaField = { 
                                               {"Id","shift.Id"}
                                              ,{"Code","shift.Code"}
                                              ,{"Description","shift.Description"}
                                            ,{"StartTime","shift.StartTime"}
                                            ,{"EndTime","shift.EndTime"}
                                              };

                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, CriteriaField, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }
            catch (Exception exce)
            {
                throw exce;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
         #endregion
    }
}

/*
 * Reads casting, pouring and heat-ladle data and returns it as DTO lists or, for the daily
 * summary, as one JSON string. Each query method opens its own lazy-loading session from the login
 * and builds a raw SQL string. It then filters the text through a criteria column map or by
 * substituting named values (today's date, and in FlashDetails the user's work OU), runs a select
 * and commits. On any exception the session is rolled back if it was created, and the exception is
 * rethrown. No state is kept between calls; each method creates and drops its own helper objects.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Casting;
using Evrenia.FrameworkDAL.DTO.Parameter;
using TalraVia.DTO.Heat;

namespace TalraVia.CustomCode.Casting
{
    /// <summary>
    /// Has no fields, so calls on one instance do not affect each other.
    /// </summary>
    public class CastingDAL : ICastingDAL
    {
        /// <summary>
        /// Returns one row per casting detail box with status 1, together with its casting header,
        /// pattern and heat. The caller's criteria are applied first and then the login's own
        /// UserCriteriaDTO, both through ApplyCriteria, so both sets of conditions end up in the
        /// same SQL text.
        /// </summary>
        public List<CastingDetailDTO> GetPouringDetail(CriteriaDTO CriteriaDTO,LoginDTO LoginDTO)
        {
            // Declared outside the try so the catch can reach it. If the constructor throws, it
            // stays null, and that is why the catch checks it before Rollback.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                String ecsql = "";
                // The joins to MPATTERN and THEAT are inner joins, so a detail row appears only if
                // its pattern and heat rows exist. The CASE blanks the heat number when HEATID is
                // -1, but such a row still needs a THEAT row with id -1 to pass the join. Status 1
                // is the state that FlashDetails counts as moulded and ready to pour.
                ecsql = @"SELECT b.CASTINGDETAILID AS CastingDetailId,
                a.CASTINGID       AS CastingId,
                a.CASTINGNUMBER   AS CastingNumber,
                a.CASTINGDATE     AS CastingDate,
                b.SLNO            AS CastingDetailSlNo,
                b.BOXNUMBER       AS CastingDetailBoxNumber,
                b.PATTERNID       AS PatternId,
                c.PATTERNCODE     AS PatternCode,
                c.PATTERNNAME     AS PatternName,
                b.HEATID          AS HeatId,
                CASE
                WHEN b.HEATID = -1 THEN ''
                ELSE d.HEATNUMBER
                END               AS HeatNumber,
                b.BOXSTATUS       AS CastingDetailBoxStatus,
                b.MOULDINGREMARKS AS CastingDetailMouldingRemarks,
                b.POURINGREMARKS  AS CastingDetailPouringRemarks
                FROM   TCASTING a,
                TCASTINGDETAIL b,
                MPATTERN c,
                THEAT d
                WHERE  a.CASTINGID = b.CASTINGID
                AND b.PATTERNID = c.PATTERNID
                AND b.HEATID = d.HEATID
                AND b.BOXSTATUS = 1 
";
                // The second call works on the text the first call already extended. A null
                // UserCriteriaDTO returns the string unchanged.
                ecsql = ApplyCriteria(ecsql, CriteriaDTO, LoginDTO);
                ecsql = ApplyCriteria(ecsql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Every select in this class passes the same -1, -1 and null arguments.
                List<CastingDetailDTO> ec = 
                    GenericLazyLoadingFrameDAL.ExceuteSelectQuery<CastingDetailDTO>(ecsql, LoginDTO, -1, -1,
                        null);

                // Commit is called even though only a select ran, so every method ends its session
                // the same way on success.
                GenericLazyLoadingFrameDAL.Commit();
                return ec;
            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                // Rethrows after the rollback so the caller still sees the failure.
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Translates criteria field names into SQL column expressions for the GetPouringDetail
        /// query, then lets the common ApplyCriteria add the conditions. If CriteriaDTO is null,
        /// the text comes back unchanged and the common helper is never called.
        /// </summary>
        public String ApplyCriteria(String sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria name with a column qualified by the aliases of
                    // GetPouringDetail, where a is TCASTING. To filter on a new field, add a row
                    // here that uses those aliases.
                    String[,] re = new String[,]
                    {
                        {"PeriodFromDate", "a.CASTINGDATE"},
                        {"CastingId", "a.CASTINGID"}
                    };
                    sql = CommonFunctionFrameDAL.ApplyCriteria(sql, re, CriteriaDTO, LoginDTO);
                }
                return sql;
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

        /// <summary>
        /// Builds today's moulding and pouring summary for the login's work OU and returns it as
        /// JSON. Two aggregate queries run on one session: the first groups by grade name and tags
        /// its rows Type 1, the second groups by pattern name and tags its rows Type 0. Their rows
        /// are joined into one list, grade rows first, and serialized.
        /// </summary>
        public String FlashDetails(LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                List<FlashDTO> flash = new List<FlashDTO>();
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Box status 1 counts as moulded and ready to pour, status 2 as moulded and
                // poured, and any other value as neither. Example for one group of five boxes with
                // statuses 0, 1, 1, 2, 2 and pouring weight 10: Required 5, AlreadyMoulded 4,
                // BalancetoMould 1, AlreadyPoured 2, ReadyToPour 2, BalancetoPour 3,
                // RequiredWeight 50, AlreadyMouldedWeight 40, BalanceMouldedWeight 10,
                // AlreadyPouredWeight 20, BalancetoPourWeight 30.
                String sql =
                    @"SELECT e.gcmname                                              AS Name,               
                  Max (b.POURINGWEIGHT)                                        AS PerPatternWeight,   
                  Count(a.BOXNUMBER)                                           AS Required,           
                  Sum(CASE                                                                            
                        WHEN a.BOXSTATUS IN( 1, 2 ) THEN 1                                            
                        ELSE 0                                                                        
                      END)                                                     AS AlreadyMoulded,     
                  ( Count(a.BOXNUMBER) - Sum(CASE                                                     
                                               WHEN a.BOXSTATUS IN( 1, 2 ) THEN 1                     
                                               ELSE 0                                                 
                                             END) )                            AS BalancetoMould,     
                 Sum(CASE                                                                             
                        WHEN a.BOXSTATUS IN( 2 ) THEN 1                                               
                        ELSE 0                                                                        
                      END)                                                     AS AlreadyPoured,      
                  Sum(CASE                                                                            
                        WHEN a.BOXSTATUS IN( 1 ) THEN 1                                               
                        ELSE 0                                                                        
                      END)                                                     AS ReadyToPour,        
                  ( Count(a.BOXNUMBER) - Sum(CASE                                                     
                                               WHEN a.BOXSTATUS IN( 2 ) THEN 1                        
                                               ELSE 0                                                 
                                             END) )                            AS BalancetoPour,      
                  Sum (b.POURINGWEIGHT)                                        AS RequiredWeight,     
                  Sum(CASE                                                                            
                        WHEN a.BOXSTATUS IN( 1, 2 ) THEN 1                                            
                        ELSE 0                                                                        
                      END * b.POURINGWEIGHT)                                  AS AlreadyMouldedWeight,
                  ( Count(a.BOXNUMBER) - ( Sum(CASE                                                   
                                                 WHEN a.BOXSTATUS IN( 1, 2 ) THEN 1                   
                                                 ELSE 0                                               
                                              END) ) ) * Max(b.POURINGWEIGHT) AS BalanceMouldedWeight,
                  Sum(CASE                                                                            
                        WHEN a.BOXSTATUS IN( 2 ) THEN 1                                               
                        ELSE 0                                                                        
                      END * b.POURINGWEIGHT)                                   AS AlreadyPouredWeight,
    
                  ( Count(a.BOXNUMBER) - Sum(CASE                                                     
                                               WHEN a.BOXSTATUS IN( 2 ) THEN 1                        
                                               ELSE 0                                                 
                                            END) ) * Max(b.POURINGWEIGhT)     AS BalancetoPourWeight, 
                1                                                             AS Type                 
            FROM   TCASTINGDETAIL a,                                                                   
                  MPATTERN b,                                                                         
                  TCASTING d,                                                                         
                  Mgcm e                                                                              
            WHERE  a.PATTERNID = b.PATTERNID                                                           
                  AND a.CASTINGID = d.CASTINGID                                                       
                  AND b.gradeid = e.gcmid                                                             
                  AND d.CASTINGDATE = ':date'                                                         
                  AND d.status IN ( 0, 1 ) -- casting entry pending and active only                   
                  AND a.CASTINGDETAILID <> -1                                                         
                  and d.OUID=:ouid                                                                    
            GROUP  BY e.GCMNAME
";
                // Computed once from the server's local clock as year/month/day. Both queries get
                // this same string, so they summarize the same day even if midnight passes between
                // them.
                string date = "";
                date = DateTime.Now.ToString("yyyy/MM/dd");
                // Parallel arrays: the name at each index pairs with the value at the same index.
                // The ouid value restricts rows to the login's work OU, and date restricts them to
                // castings dated today.
                string[] param = { "ouid", "date" };
                object[] objs = { LoginDTO.WorkOUId, date };
                sql = CommonFunctionFrameDAL.ChangedByNamedParam(sql, param, objs);

                // Only castings with status 0 or 1 are counted, and the detail row with id -1 is
                // left out. Balance weights multiply the remaining count by Max(POURINGWEIGHT) of
                // the group. RequiredWeight and the already-done weights instead add up the weight
                // of each box.
                List<FlashDTO> grade = 
                    GenericLazyLoadingFrameDAL.ExceuteSelectQuery<FlashDTO>(sql, LoginDTO, -1, -1,
                        null);
                // Same columns and filters as the grade query, but grouped by pattern name and
                // without the Mgcm join. Patterns whose grade has no Mgcm row are therefore
                // counted here but not in the grade rows. The Type column is the only field that
                // tells these rows (0) apart from grade rows (1) in the combined list.
                String sql1 =
                    @"SELECT b.PATTERNNAME AS Name,
             Max(b.POURINGWEIGHT)                                        AS PerPatternWeight,
             Count(a.BOXNUMBER)                                           AS Required,
             Sum(CASE
                  WHEN a.BOXSTATUS IN(1, 2) THEN 1
                  ELSE 0
                END)                                                     AS AlreadyMoulded,
             ( Count(a.BOXNUMBER) - Sum(CASE
                                         WHEN a.BOXSTATUS IN(1, 2) THEN 1
                                         ELSE 0
                                       END) )                            AS BalancetoMould,
             Sum(CASE
                  WHEN a.BOXSTATUS IN(2) THEN 1
                  ELSE 0
                END)                                                     AS AlreadyPoured,
             Sum(CASE
                  WHEN a.BOXSTATUS IN(1) THEN 1
                  ELSE 0
                END)                                                     AS ReadyToPour,
             ( Count(a.BOXNUMBER) - Sum(CASE
                                         WHEN a.BOXSTATUS IN(2) THEN 1
                                        ELSE 0
                                       END) )                            AS BalancetoPour,
             Sum (b.POURINGWEIGHT)                                        AS RequiredWeight,
             Sum(CASE
                  WHEN a.BOXSTATUS IN(1, 2) THEN 1
                  ELSE 0
                END * b.POURINGWEIGHT)                                  AS AlreadyMouldedWeight,
             ( Count(a.BOXNUMBER) - (Sum(CASE
                                           WHEN a.BOXSTATUS IN(1, 2) THEN 1
                                           ELSE 0
                                        END)) ) * Max(b.POURINGWEIGHT) AS BalanceMouldedWeight,
             Sum(CASE
                  WHEN a.BOXSTATUS IN(2) THEN 1
                 ELSE 0
                END * b.POURINGWEIGHT)                                   AS AlreadyPouredWeight,
       
            ( Count(a.BOXNUMBER) - Sum(CASE
            WHEN a.BOXSTATUS IN(2) THEN 1
            ELSE 0
            END) ) * Max(b.POURINGWEIGhT)     AS BalancetoPourWeight,
            0 AS Type  
            FROM   TCASTINGDETAIL a,                                                    
            MPATTERN b,
            TCASTING d                                                           
            WHERE  a.PATTERNID = b.PATTERNID                                            
            AND a.CASTINGID = d.CASTINGID
            AND d.CASTINGDATE = ':date'
            AND d.status IN ( 0, 1 ) -- casting entry pending and active only
            AND a.CASTINGDETAILID<> -1                                          
            AND d.OUID=:ouid
            GROUP  BY b.PATTERNNAME
";
                // Same names and values as for the grade query, substituted into sql1's own text.
                string[] param1 = { "ouid", "date" };
                object[] objs1 = { LoginDTO.WorkOUId, date };
                sql1 = CommonFunctionFrameDAL.ChangedByNamedParam(sql1, param1, objs1);

                List<FlashDTO> pattern = 
                    GenericLazyLoadingFrameDAL.ExceuteSelectQuery<FlashDTO>(sql1, LoginDTO, -1, -1,
                        null);

                // Grade rows are appended in query order. An empty result adds nothing, so the
                // JSON is an empty list when no castings match today.
                if (grade.Count != 0)
                {
                    for (int i = 0; i < grade.Count; i++)
                    {

                        flash.Add(grade[i]);
                    }

                }

                // Pattern rows follow all grade rows in the combined list.
                if (pattern.Count != 0)
                {
                    for (int j = 0; j < pattern.Count; j++)
                    {

                        flash.Add(pattern[j]);
                    }

                }

                // Serialization happens before Commit, so if it throws, the catch rolls the
                // session back.
                String aa = CommonFunctionFrameDAL.SerializeJson<List<FlashDTO>>(flash);

                GenericLazyLoadingFrameDAL.Commit();
                return aa;
            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns today's pending boxes (status 0) together with the highest box number used in
        /// any casting dated today, with defaults filled in where nothing matches.
        /// </summary>
        public List<PreviousCastingDTO> GetPreviousCastingDetail(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                String sql = "";
                // The subquery always yields exactly one row: the largest box number over today's
                // castings of any status, or NULL when there are none. That row is left-joined to
                // every TCASTING row and then to each casting's status 0 details dated today.
                // Grouping gives one row per pending box, plus a row (-1, max, 0) for castings
                // with no pending box. Example: today's boxes 1, 2 and 3 with box 3 pending give
                // (3, 3, its id) and, if any casting has no pending box, also (-1, 3, 0).
                sql = @"select 
             isnull(b.BOXNUMBER,-1) as PendingBoxNumber,isnull(max(sub.BoxNumber),-1) as MaxBoxNumber,ISNULL(b.CASTINGDETAILID,0) as CastingDetailId
            from 
            (
            select 
             MAX(b.BOXNUMBER) BoxNumber
            from 
            TCASTING a, TCASTINGDETAIL b
            where 
            a.CASTINGID =b.CASTINGID
            and cast(a.CASTINGDATE as Date)=':date'
            ) sub
            left outer join 
            TCASTING a on(1=1)
            left outer join TCASTINGDETAIL b on(a.CASTINGID =b.CASTINGID and b.BOXSTATUS =0 and cast(a.CASTINGDATE as Date)=':date')
            group by b.BoxNumber,b.CASTINGDETAILID
";
                // This query casts CASTINGDATE to Date before comparing, so a stored time of day
                // does not stop a match. Both ':date' placeholders receive this one value.
                string date = "";
                date = DateTime.Now.ToString("yyyy/MM/dd");
                string[] param3 = { "date" };
                object[] objs3 = { date };
                sql = CommonFunctionFrameDAL.ChangedByNamedParam(sql, param3, objs3);

                List<PreviousCastingDTO> pa = 
                    GenericLazyLoadingFrameDAL.ExceuteSelectQuery<PreviousCastingDTO>(sql, LoginDTO, -1, -1,
                        null);



                GenericLazyLoadingFrameDAL.Commit();
                return pa;
            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Lists, as Name, Id and Code picklist rows, the parameters in the grade parameter sets
        /// and the pouring parameter sets of every pattern used in castings dated today.
        /// </summary>
        public List<ParameterPicklistDTO> GetParameterPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                String sql = "";
                // Each half goes from today's casting details to their patterns, then to one of
                // the pattern's parameter sets, then to that set's parameters. UNION removes
                // duplicate rows across the whole result, so a parameter found in several sets, or
                // in both halves, is listed once.
                sql =
                    @"select par.PARAMETERNAME as Name, par.PARAMETERID as Id, par.PARAMETERCODE as Code from MPARAMETERSETDETAIL det, MPARAMETER par where det.PARAMETERID =par.PARAMETERID  and det.PARAMETERSETID in(
            select a.GRADEPARAMETERSETID  from MPATTERN  a where a.PATTERNID in(
            select distinct(b.PATTERNID ) from TCASTING a, TCASTINGDETAIL b where a.CASTINGID =b.CASTINGID and a.CASTINGDATE =':date'))

            union 

            select pa.PARAMETERNAME as Name, pa.PARAMETERID as Id, pa.PARAMETERCODE as Code from MPARAMETERSETDETAIL detai, MPARAMETER pa where  detai.PARAMETERID= pa.PARAMETERID and detai.PARAMETERSETID in(
            select a.POURINGPARAMETERSETID   from MPATTERN  a where a.PATTERNID in(
            select distinct(b.PATTERNID ) from TCASTING a, TCASTINGDETAIL b where a.CASTINGID =b.CASTINGID and a.CASTINGDATE =':date'))
";
                // Uses the same year/month/day format as the other date-filtered queries. Only the
                // date is substituted here; no OU value is used.
                string date = "";
                date = DateTime.Now.ToString("yyyy/MM/dd");
                string[] param4 = { "date" };
                object[] objs4 = { date };

                sql = CommonFunctionFrameDAL.ChangedByNamedParam(sql, param4, objs4);
                List<ParameterPicklistDTO> ap = 
                    GenericLazyLoadingFrameDAL.ExceuteSelectQuery<ParameterPicklistDTO>(sql, LoginDTO, -1, -1,
                        null);


                GenericLazyLoadingFrameDAL.Commit();
                return ap;
            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns ladle serial numbers and ids for ladles whose heat has a THEAT row. The list is
        /// narrowed first by the caller's criteria and then by the login's UserCriteriaDTO, both
        /// through ApplyHeatLaddel.
        /// </summary>
        public List<HeatLaddelPicklistDTO> HeatLaddelPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                String ecsql = "";
                // Apart from the join, the base query has no condition, so with both criteria null
                // it returns every ladle of every heat.
                ecsql = @"select a.SLNO as LaddelSlNo, a.HEATLADDLEID as LaddelId  from THEATLADDLE a, THEAT b where a.HEATID =b.HEATID 
";
                ecsql = ApplyHeatLaddel(ecsql, CriteriaDTO, LoginDTO);
                ecsql = ApplyHeatLaddel(ecsql, LoginDTO.UserCriteriaDTO, LoginDTO);

                List<HeatLaddelPicklistDTO> ec = 
                    GenericLazyLoadingFrameDAL.ExceuteSelectQuery<HeatLaddelPicklistDTO>(ecsql, LoginDTO, -1, -1,
                        null);

                GenericLazyLoadingFrameDAL.Commit();
                return ec;
            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Works like ApplyCriteria, but its map uses the THEATLADDLE a and THEAT b aliases of
        /// HeatLaddelPicklist. A HeatId criterion becomes a condition on b.HEATID, and SlNo becomes
        /// a condition on a.SLNO. A null CriteriaDTO returns the text unchanged.
        /// </summary>
        public String ApplyHeatLaddel(String sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    String[,] re = new String[,]
                    {
                        {"HeatId", "b.HEATID"},
                        {"SlNo", "a.SLNO"},
                    };
                    sql = CommonFunctionFrameDAL.ApplyCriteria(sql, re, CriteriaDTO, LoginDTO);
                }
                return sql;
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
    }
}

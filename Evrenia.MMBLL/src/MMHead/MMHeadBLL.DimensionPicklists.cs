/*
 * Serves dimension lookups: picklists of dimension values for one of five levels, picklists of
 * dimension value sets, the id of the set matching five chosen values, and a document's e-way bill
 * number. Each of the four lookups reads its filters from the CriteriaDTO or its arguments. It
 * builds query text by concatenation and textual replacement and runs it through a
 * GenericNhibernateLazyLoadingFrameDAL opened for that call. It commits on success and rolls back
 * before rethrowing on failure. The two picklists pass their finished text through
 * ApplyDimensionFilter or ApplyDimensionValueSetFilter, which hand a column alias table to
 * ApplyCriteria, then page the rows with FirstNumber and MaxResult and return them as JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Oracle.DataAccess.Client;
using Evrenia.MMBLL.MMHead;


namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadBLL : IMMHeadBLL
    {

        /// <summary>
        /// Returns JSON for the dimension values of level Type (1 to 5), each row carrying the id,
        /// code and name of the value and of its ancestors on levels 1 to Type-1, as linked in the
        /// value set table. D1 to D4 narrow the rows to chosen ancestors, and the LnName matching
        /// Type searches the code or name of the level being listed; any other Type throws.
        /// </summary>
        public String GetDimensionPicklist(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            String Hql = "";
            IGenericLazyLoadingFrameDAL _tmpIGenericFrameDAL = null;
            // The common-function DAL is used only at the end, to turn the result list into JSON.
            ICommonFunctionFrameDAL _tmpCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IList<MMDetailDimensionPicklistDTO> _tmpIList = new List<MMDetailDimensionPicklistDTO>();
            string Result = "";

            try
            {
                // The value -1 marks an ancestor id filter as not given; each Dn is added to the
                // query only when it differs from -1, so a real id of -1 cannot be filtered on.
                int D1 = -1;
                int D2 = -1;
                int D3 = -1;
                int D4 = -1;
               



                // Only the name matching Type is used: Type 1 reads L1Name, Type 2 reads L2Name,
                // and so on; the others are parsed but ignored.
                string L1Name = "";
                string L2Name = "";
                string L3Name = "";
                string L4Name = "";
                string L5Name = "";


                #region criteria
                if (CriteriaDTO != null)
                {
                    // Field names are compared after ToLower, so "D1", "d1" and "L1NAME" all
                    // match; when a field appears more than once, in one section or across
                    // sections, the last occurrence wins because each match overwrites the
                    // variable.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {

                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "d1")
                            {
                                // Convert.ToInt32 throws on a value that is not a whole number;
                                // that happens before any DAL is opened, so the catch block finds
                                // nothing to roll back.
                                D1 = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }


                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "d2")
                            {
                                D2 = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }

                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "d3")
                            {
                                D3 = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }

                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "d4")
                            {
                                D4 = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }

                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "l1name")
                            {
                                L1Name = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }


                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "l2name")
                            {
                                L2Name = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "l3name")
                            {
                                L3Name = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "l4name")
                            {
                                L4Name = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "l5name")
                            {
                                L5Name = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }

                        }
                    }
                }
                #endregion


                // From here on, any exception, including the unsupported Type below, rolls back
                // this DAL before it is rethrown.
                _tmpIGenericFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                if (Type == 1)
                {
                    // Level 1 lists the values whose type is the largest bizdimensiontypeid among
                    // the TOP(1) type rows other than -1; it needs no value set join because level
                    // 1 has no ancestors.
                    Hql = @" SELECT  a.bizdimensionvalueid   AS L1Id,
                       a.bizdimensionvaluecode L1Code,
                       a.bizdimensionvaluename L1Name
               FROM   mbizdimensionvalue a
               WHERE  1 = 1
               AND a.bizdimensiontypeid = (SELECT Max(bizdimensiontypeid)
                                   FROM   (SELECT TOP (:number) bizdimensiontypeid
                                           FROM   mbizdimensiontype
                                           WHERE  bizdimensiontypeid <>- 1) sub)  
";
                    // The count is replaced textually before the query runs, so TOP gets a
                    // literal; for Type 1 it becomes TOP (1), and the Max of a single row is that
                    // row's id.
                    Hql = Hql.Replace(":number", "1");

                    if (L1Name != "")
                    {
                        // Doubling single quotes keeps a typed quote inside the string literal: a
                        // search for a'b becomes like '%a''b%' on both the code and the name
                        // column.
                        L1Name = L1Name.Replace("'", "''");
                        Hql = Hql + @"
 and (a.bizdimensionvaluecode like '%"+ L1Name + "%' or  a.bizdimensionvaluename like '%"+ L1Name + "%')";
                    }


                }

                else if (Type == 2)
                {
                    // For Type 2 the level's type id comes from a temporary table #temp filled
                    // with the TOP(2) type ids other than -1; the main query takes
                    // Max(bizdimensiontypeid) from it, so if the rows returned are 5 and 9, level
                    // 2 lists values of type 9.
                    Hql = @"SELECT TOP(:number) bizdimensiontypeid into #temp
                                                            FROM   mbizdimensiontype
                                                            WHERE  bizdimensiontypeid<>- 1";
                   Hql = Hql.Replace(":number", "2");
                    // #temp is created by this call and read by the main query built next, so the
                    // two must run in this order and on the same _tmpIGenericFrameDAL instance.
                    _tmpIGenericFrameDAL.ExceuteQuery(Hql, LoginDTO, null);
                    // Each row pairs a level-2 value a with its level-1 parent v1 through a set
                    // row b whose v2 is a and whose v1 is the parent; only set rows with
                    // APPLICABLESTATUS 0 count, and DISTINCT folds the many set rows that share
                    // the same pair.
                    Hql = @"SELECT DISTINCT 
                 v1.bizdimensionvalueid   AS L1Id,
                 v1.bizdimensionvaluecode L1Code,
                 v1.bizdimensionvaluename L1Name,

                 a.bizdimensionvalueid   AS L2Id,
                 a.bizdimensionvaluecode L2Code,
                 a.bizdimensionvaluename L2Name
       FROM mbizdimensionvalue a,
            mbizdimensionvalueset b,
            mbizdimensionvalue v1
      WHERE  1 = 1
      AND a.bizdimensiontypeid =  (SELECT Max(bizdimensiontypeid)  FROM   #temp)   
       AND a.bizdimensionvalueid = b.v2
       AND b.v1 = v1.BIZDIMENSIONVALUEID
       AND b.APPLICABLESTATUS=0 
";
                    
                  
                    // With D1 set, only level-2 values that appear in a set under that level-1 id
                    // are listed; the id is an int, so it is appended as a bare number.
                    if (D1 != -1)
                    {
                        Hql = Hql + @"
 and b.v1= " + D1;
                    }
                   
                    

                    // The search applies only to the level being listed; L1Name is ignored for
                    // Type 2.
                    if (L2Name != "")
                    {
                        L2Name = L2Name.Replace("'", "''");
                        Hql = Hql + @"
 and (a.bizdimensionvaluecode like '%" + L2Name + "%' or  a.bizdimensionvaluename like '%" + L2Name + "%')";
                    }
                }

                else if (Type == 3)
                {
                    // Same #temp pattern as Type 2 with TOP(3); Max over those ids picks the
                    // level-3 type.
                    Hql = @"SELECT TOP(:number) bizdimensiontypeid into #temp
                                                            FROM   mbizdimensiontype
                                                            WHERE  bizdimensiontypeid<>- 1";
                    Hql = Hql.Replace(":number", "3");
                    _tmpIGenericFrameDAL.ExceuteQuery(Hql, LoginDTO, null);

                    // Level-3 rows join the set row b to the listed value through b.v3 and to its
                    // two ancestors through b.v2 and b.v1, so one row shows the full path from
                    // level 1 to level 3.
                    Hql = @"  SELECT DISTINCT
                v1.bizdimensionvalueid   AS L1Id,
                v1.bizdimensionvaluecode L1Code,
                v1.bizdimensionvaluename L1Name,

                v2.bizdimensionvalueid   AS L2Id,
                v2.bizdimensionvaluecode L2Code,
                v2.bizdimensionvaluename L2Name,
                
                 a.bizdimensionvalueid   AS L3Id,
                 a.bizdimensionvaluecode L3Code,
                 a.bizdimensionvaluename L3Name
       FROM mbizdimensionvalue a,
            mbizdimensionvalueset b,
             mbizdimensionvalue v2,
              mbizdimensionvalue v1
      WHERE  1 = 1
      AND A.bizdimensiontypeid =  (SELECT Max(bizdimensiontypeid)  FROM   #temp)    
       AND a.bizdimensionvalueid = b.v3
       AND B.V2 = V2.BIZDIMENSIONVALUEID
       AND B.V1 = V1.BIZDIMENSIONVALUEID
       AND b.APPLICABLESTATUS=0  
";
                    Hql = Hql.Replace(":dim", D1.ToString());
                    // D1 and D2 filter independently; giving only D2 still narrows to sets whose
                    // level-2 entry is D2, whatever their level-1 entry.
                    if (D1 != -1)
                    {
                        Hql = Hql + @"
 and b.v1= " + D1;
                    }

                    if (D2 != -1)
                    {
                        Hql = Hql + @"
 and b.v2= " + D2;
                    }
                  


                    if (L3Name != "")
                    {
                        L3Name = L3Name.Replace("'", "''");
                        Hql = Hql + @"
 and (a.bizdimensionvaluecode like '%" + L3Name + "%' or  a.bizdimensionvaluename like '%" + L3Name + "%')";
                    }
                }

                else if (Type == 4)
                {
                    // Level 4 uses TOP(4) in #temp and adds v3 as a third ancestor.
                    Hql = @"SELECT TOP(:number) bizdimensiontypeid into #temp
                                                            FROM   mbizdimensiontype
                                                            WHERE  bizdimensiontypeid<>- 1";
                    Hql = Hql.Replace(":number", "4");
                    _tmpIGenericFrameDAL.ExceuteQuery(Hql, LoginDTO, null);


                    Hql = @"    SELECT DISTINCT
                v1.bizdimensionvalueid   AS L1Id,
                v1.bizdimensionvaluecode L1Code,
                v1.bizdimensionvaluename L1Name,

                v2.bizdimensionvalueid   AS L2Id,
                v2.bizdimensionvaluecode L2Code,
                v2.bizdimensionvaluename L2Name,
                
                v3.bizdimensionvalueid   AS L3Id,
                v3.bizdimensionvaluecode L3Code,
                v3.bizdimensionvaluename L3Name,
                
                 a.bizdimensionvalueid   AS L4Id,
                 a.bizdimensionvaluecode L4Code,
                 a.bizdimensionvaluename L4Name
       FROM mbizdimensionvalue a,
            mbizdimensionvalueset b,
             mbizdimensionvalue v3,
             mbizdimensionvalue v2,
              mbizdimensionvalue v1
      WHERE  1 = 1
      AND A.bizdimensiontypeid =  (SELECT Max(bizdimensiontypeid)  FROM   #temp)     
       AND a.bizdimensionvalueid = b.v4
       AND B.V3 = V3.BIZDIMENSIONVALUEID
       AND B.V2 = V2.BIZDIMENSIONVALUEID
       AND B.V1 = V1.BIZDIMENSIONVALUEID
       AND b.APPLICABLESTATUS=0
       
       
        
";
                    // Each of D1, D2 and D3 adds its own equality on the set row, so any
                    // combination of them may be given.
                    if (D1 != -1)
                    {
                        Hql = Hql + @"
 and b.v1= " + D1;
                    }

                    if (D2 != -1)
                    {
                        Hql = Hql + @"
 and b.v2= " + D2;
                    }
                    if (D3 != -1)
                    {
                        Hql = Hql + @"
 and b.v3= " + D3;
                    }

                    

                    if (L4Name != "")
                    {
                        L4Name = L4Name.Replace("'", "''");
                        Hql = Hql + @"
 and (a.bizdimensionvaluecode like '%" + L4Name + "%' or  a.bizdimensionvaluename like '%" + L4Name + "%')";
                    }
                }

                else if (Type == 5)
                {
                    // Level 5 uses TOP(5) in #temp; the listed value sits in b.v5 and all four
                    // ancestors are joined.
                    Hql = @"SELECT TOP(:number) bizdimensiontypeid into #temp
                                                            FROM   mbizdimensiontype
                                                            WHERE  bizdimensiontypeid<>- 1";
                    Hql = Hql.Replace(":number", "5");
                    _tmpIGenericFrameDAL.ExceuteQuery(Hql, LoginDTO, null);

                    Hql = @"  SELECT DISTINCT
                v1.bizdimensionvalueid   AS L1Id,
                v1.bizdimensionvaluecode L1Code,
                v1.bizdimensionvaluename L1Name,

                v2.bizdimensionvalueid   AS L2Id,
                v2.bizdimensionvaluecode L2Code,
                v2.bizdimensionvaluename L2Name,
                
                v3.bizdimensionvalueid   AS L3Id,
                v3.bizdimensionvaluecode L3Code,
                v3.bizdimensionvaluename L3Name,

                v4.bizdimensionvalueid   AS L4Id,
                v4.bizdimensionvaluecode L4Code,
                v4.bizdimensionvaluename L4Name,
                
                 a.bizdimensionvalueid   AS L5Id,
                 a.bizdimensionvaluecode L5Code,
                 a.bizdimensionvaluename L5Name
       FROM mbizdimensionvalue a,
            mbizdimensionvalueset b,
            mbizdimensionvalue v4,
             mbizdimensionvalue v3,
             mbizdimensionvalue v2,
              mbizdimensionvalue v1
      WHERE  1 = 1
      AND A.bizdimensiontypeid =  (SELECT Max(bizdimensiontypeid)  FROM   #temp)       
       AND a.bizdimensionvalueid = b.v5
       AND B.V4 = V4.BIZDIMENSIONVALUEID
       AND B.V3 = V3.BIZDIMENSIONVALUEID
       AND B.V2 = V2.BIZDIMENSIONVALUEID
       AND B.V1 = V1.BIZDIMENSIONVALUEID
       AND b.APPLICABLESTATUS=0
";
                    if (D1 != -1)
                    {
                        Hql = Hql + @"
 and b.v1= " + D1;
                    }

                    if (D2 != -1)
                    {
                        Hql = Hql + @"
 and b.v2= " + D2;
                    }
                    if (D3 != -1)
                    {
                        Hql = Hql + @"
 and b.v3= " + D3;
                    }
                    // D4 is applied only here, since Types 1 to 4 never read it.
                    if (D4 != -1)
                    {
                        Hql = Hql + @"
 and b.v4= " + D4;
                    }


                    if (L5Name != "")
                    {
                        L5Name = L5Name.Replace("'", "''");
                        Hql = Hql + @"
 and (a.bizdimensionvaluecode like '%" + L5Name + "%' or  a.bizdimensionvaluename like '%" + L5Name + "%')";
                    }
                }
                else
                {
                    // Any Type outside 1 to 5, such as 0 or 6, lands here after the DAL is open,
                    // so the catch block rolls it back before rethrowing.
                    throw new MethodNotAllowedException("Type is not supported..");
                }

                // The filter step runs only once the Type-specific text is complete, because it
                // works on the whole query string.
                Hql = ApplyDimensionFilter(Hql, CriteriaDTO, LoginDTO);

                // FirstNumber and MaxResult are passed straight through as the paging window for
                // the picklist rows.
                _tmpIList = _tmpIGenericFrameDAL.ExceuteSelectQuerySameSession<MMDetailDimensionPicklistDTO>(Hql, LoginDTO, FirstNumber, MaxResult, null);

                // Commit runs only once the rows are in hand; serialization follows it.
                _tmpIGenericFrameDAL.Commit();

                // The JSON string from SerializeJosn over the DTO list is the method's only
                // output.
                Result = _tmpCommonFunctionFrameDAL.SerializeJosn(_tmpIList);
                return Result;
            }
            catch (Exception ex)
            {
                // _tmpIGenericFrameDAL is still null when the failure came from parsing the
                // criteria, so the check keeps Rollback from being called on nothing.
                if (_tmpIGenericFrameDAL != null)
                {
                    _tmpIGenericFrameDAL.Rollback();
                }
                throw ex;
            }

            finally
            {
                // These assignments only clear locals; the returned string has already been handed
                // back.
                Hql = "";
                _tmpIGenericFrameDAL = null;
                _tmpCommonFunctionFrameDAL = null;
                _tmpIList = null;
                Result = null;

            }

        }

        #region ApplyDimensionFilter


        /// <summary>
        /// Maps the criteria field Name onto a.bizdimensionvaluename and lets ApplyCriteria rewrite
        /// the query. The alias a exists in the queries built by GetDimensionPicklist, where it is
        /// the value being listed. A null CriteriaDTO returns Hql unchanged.
        /// </summary>
        public String ApplyDimensionFilter(String Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            CommonFunctionFrameDAL _tmpCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {
                    // The array holds one row of two strings: the criteria field name first, the
                    // query column second.
                    string[,] Alias = new string[1, 2]{
                                                {
                                                    "Name","a.bizdimensionvaluename"
                                                }
                                            };
                    Hql = _tmpCommonFunctionFrameDAL.ApplyCriteria(Hql, Alias, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _tmpCommonFunctionFrameDAL = null; ;

            }
        }

        /// <summary>
        /// Returns JSON for dimension value sets, each row with the set id and the id and name of
        /// its value on all five levels. Type chooses the level whose name is searched with the
        /// Name criterion, and every level above it must already be chosen through the L1Id to L4Id
        /// criteria.
        /// </summary>
        public String GetDimensionValueSetPicklist(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            String Hql = "";

            IGenericLazyLoadingFrameDAL _tmpIGenericFrameDAL = null;
            ICommonFunctionFrameDAL _tmpCommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            IList<BizDimensionValueSetPicklistDTO> _tmpIList = new List<BizDimensionValueSetPicklistDTO>();
            string Result = "";
            // Here -1 means an L id criterion is absent; these ids feed only the required-filter
            // checks below, while ApplyDimensionValueSetFilter is what ties the L1Id to L4Id
            // criteria to the set columns.
            string Name = "";
            int L1Id = -1;
            int L2Id = -1;
            int L3Id = -1;
            int L4Id = -1;

            try
            {
                #region criteria
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // Field names match case-insensitively, and a repeated field keeps its
                            // last value.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "name")
                            {
                                Name = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "l1id")
                            {
                                L1Id = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "l2id")
                            {
                                L2Id = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "l3id")
                            {
                                L3Id = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "l4id")
                            {
                                L4Id = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }

                        }
                    }
                }
                #endregion

                _tmpIGenericFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Every set row is joined to five value rows, one per level through aa.v1 to
                // aa.v5, so a set with no matching value row on any level drops out.
                Hql = @"select
          aa.BIZDIMENSIONVALUESETID as Id,    
          v1.BIZDIMENSIONVALUEID as L1Id,    
          v1.BIZDIMENSIONVALUENAME as L1Name,  
          v2.BIZDIMENSIONVALUEID as L2Id,   
          v2.BIZDIMENSIONVALUENAME as L2Name,   
          v3.BIZDIMENSIONVALUEID as L3Id,   
          v3.BIZDIMENSIONVALUENAME as L3Name,    
          v4.BIZDIMENSIONVALUEID as L4Id,   
          v4.BIZDIMENSIONVALUENAME as L4Name,    
          v5.BIZDIMENSIONVALUEID as L5Id,   
          v5.BIZDIMENSIONVALUENAME as L5Name

          from
            MBIZDIMENSIONVALUESET aa,
            MBIZDIMENSIONVALUE v1,
            MBIZDIMENSIONVALUE v2,
            MBIZDIMENSIONVALUE v3,
            MBIZDIMENSIONVALUE v4,
            MBIZDIMENSIONVALUE v5
          where 1=1
           and aa.v1 = v1.BIZDIMENSIONVALUEID
           and aa.v2 = v2.BIZDIMENSIONVALUEID
          and aa.v3 = v3.BIZDIMENSIONVALUEID
           and aa.v4 = v4.BIZDIMENSIONVALUEID
           and aa.v5 = v5.BIZDIMENSIONVALUEID
";
                // The name placeholder stays in the text until the Replace below fills it, for
                // whichever level Type chose.
                if (Type == 1)
                {
                    Hql = Hql + @"
  and (v1.BIZDIMENSIONVALUENAME like '%:name%')";
                }
                 else if (Type == 2 )
                { 
                    Hql = Hql + @"
  and (v2.BIZDIMENSIONVALUENAME like '%:name%')";
                    // The text is appended before the check, but a missing L1Id throws here, so no
                    // query runs and the open DAL is rolled back.
                    if(L1Id == -1)
                    {
                        throw new MethodNotAllowedException("L1 filter must be selected..");
                    }
                }
                else if (Type == 3)
                {
                    Hql = Hql + @"
  and (v3.BIZDIMENSIONVALUENAME like '%:name%')";
                    if (L1Id == -1 || L2Id == -1)
                    {
                        throw new MethodNotAllowedException("L1,L2 filters must be selected..");
                    }
            }

                else if (Type == 4)
                {
                    Hql = Hql + @"
  and (v4.BIZDIMENSIONVALUENAME like '%:name%')";
                    // The condition is true when any of L1Id, L2Id or L3Id is -1; with L1Id 4,
                    // L2Id 8 and L3Id -1 it throws.
                    if (!(L1Id != -1 && L2Id != -1) || L3Id == -1)
                    {
                        throw new MethodNotAllowedException("L1,L2,L3 filters must be selected..");
                    }
                }
                else if (Type == 5)
                {
                    Hql = Hql + @"
  and (v5.BIZDIMENSIONVALUENAME like '%:name%')";
                    // Likewise, for Type 5 any of L1Id to L4Id equal to -1 throws.
                    if (!(L1Id != -1 && L2Id != -1 && L3Id != -1) || L4Id == -1)
                    {
                        throw new MethodNotAllowedException("L1,L2.L3,L4 filters must be selected..");
                    }
                }


                // Single quotes in Name are doubled before it fills the placeholder, so a'b
                // becomes like '%a''b%'. A Type outside 1 to 5 added no placeholder, so this
                // Replace changes nothing and the base join runs without a name condition.
                Hql = Hql.Replace(":name", Name.Replace("'", "''"));

                // ApplyDimensionValueSetFilter runs last so that it works on the complete text.
                Hql = ApplyDimensionValueSetFilter(Hql, CriteriaDTO, LoginDTO);

                // The paging window is passed through as in GetDimensionPicklist.
                _tmpIList = _tmpIGenericFrameDAL.ExceuteSelectQuerySameSession<BizDimensionValueSetPicklistDTO>(Hql, LoginDTO, FirstNumber, MaxResult, null);
                _tmpIGenericFrameDAL.Commit();

                Result = _tmpCommonFunctionFrameDAL.SerializeJosn(_tmpIList);
                return Result;
            }
            catch (Exception ex)
            {
                if (_tmpIGenericFrameDAL != null)
                {
                    _tmpIGenericFrameDAL.Rollback();
                }
                throw ex;
            }

            finally
            {
                Hql = "";
                _tmpIGenericFrameDAL = null;
                _tmpCommonFunctionFrameDAL = null;
                _tmpIList = null;
                Result = null;

            }

        }


        /// <summary>
        /// Looks up the id of the one value set whose five levels are exactly L1Id to L5Id and
        /// returns it as a string; no match or more than one match throws.
        /// </summary>
        public String GetDimensionValueSetId(int L1Id, int L2Id, int L3Id, int L4Id, int L5Id, LoginDTO LoginDTO)
        {
            String Hql = "";
            IGenericLazyLoadingFrameDAL _tmpIGenericFrameDAL = null;
            string DimensionValueSetId = "";

            try
            {
                _tmpIGenericFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);


                // The :v1 to :v5 markers are plain text replaced with the ids, so L1Id 12 gives
                // v1=12; the markers cannot clash because each differs in its digit.
                Hql = @"Select BIZDIMENSIONVALUESETID from MBIZDIMENSIONVALUESET where v1=:v1 and v2=:v2 and v3=:v3 and v4=:v4 and v5=:v5  ";

                Hql = Hql.Replace(":v1", L1Id.ToString());
                Hql = Hql.Replace(":v2", L2Id.ToString());
                Hql = Hql.Replace(":v3", L3Id.ToString());
                Hql = Hql.Replace(":v4", L4Id.ToString());
                Hql = Hql.Replace(":v5", L5Id.ToString());

                // Both paging arguments are -1, as in GetEwayNumberForDocument; since only
                // BIZDIMENSIONVALUESETID is selected, each element is taken as the id itself.
                IList temp = _tmpIGenericFrameDAL.ExceuteSelectQuery(Hql, LoginDTO, -1, -1, null);
                // An empty result throws, which the catch block turns into a rollback and rethrow.
                if (temp.Count == 0)
                {
                    throw new MethodNotAllowedException("There is no record found in bizdimensionset..Pl contact administrator..");
                }

                // Exactly one row is the only success case, and Commit runs only after it.
                if (temp.Count == 1)
                {
                    DimensionValueSetId = Convert.ToString(temp[0]);
                }
                else
                {
                    throw new MethodNotAllowedException("There are more than once record found in bizdimensionset..Pl contact administrator..");
                }
                _tmpIGenericFrameDAL.Commit();
                
                return DimensionValueSetId;
            }

            catch (Exception ex)
            {
                if (_tmpIGenericFrameDAL != null)
                {
                    _tmpIGenericFrameDAL.Rollback();
                }
                throw ex;
            }

            finally
            {
                // Clearing these locals has no effect on the value already returned.
                Hql = null;
                _tmpIGenericFrameDAL = null;
                DimensionValueSetId = null;
            }

        }



        /// <summary>
        /// Gives ApplyCriteria four pairs that link the L1Id to L4Id criteria to the set columns
        /// aa.v1 to aa.v4 of the query from GetDimensionValueSetPicklist. There is no pair for
        /// level 5, and a null CriteriaDTO leaves Hql unchanged.
        /// </summary>
        public String ApplyDimensionValueSetFilter(String Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            CommonFunctionFrameDAL _tmpCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {
                    string[,] Alias = new string[4, 2]{
                                                {
                                                    "L1Id","aa.v1"
                                                },
                                                {
                                                    "L2Id","aa.v2"
                                                },
                                                {
                                                    "L3Id","aa.v3"
                                                },
                                                {
                                                    "L4Id","aa.v4"
                                                }
                                            };
                    Hql = _tmpCommonFunctionFrameDAL.ApplyCriteria(Hql, Alias, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _tmpCommonFunctionFrameDAL = null; ;

            }
        }


        /// <summary>
        /// Returns the EBNUMBER stored on the TMMHEAD row with this DocumentId. If several rows
        /// come back, the first is used; if none does, an empty string is returned.
        /// </summary>
        public string GetEwayNumberForDocument(int DocumentId,LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _tmpCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL _tmpIGenericFrameDAL = null;
            string EwayBillNumber = "";

            try
            {
                _tmpIGenericFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // DocumentId is an int, so it is appended as a plain number.
                string Hql = @"select EBNUMBER from TMMHEAD where DOCUMENTID=" + DocumentId;
                IList temp = _tmpIGenericFrameDAL.ExceuteSelectQuery(Hql, LoginDTO, -1, -1, null);
                // Unlike GetDimensionValueSetId, a missing row is not an error here, and the empty
                // default is returned after Commit.
                if(temp.Count > 0)
                {
                    EwayBillNumber= Convert.ToString(temp[0]);
                }
                _tmpIGenericFrameDAL.Commit();

                return EwayBillNumber;
            }

            catch (Exception ex)
            {
                // Failures roll back and rethrow as in the other lookups; this method has no
                // finally block.
                if (_tmpIGenericFrameDAL != null)
                {
                    _tmpIGenericFrameDAL.Rollback();
                }
                throw ex;
            }
        }
        #endregion
    }
}

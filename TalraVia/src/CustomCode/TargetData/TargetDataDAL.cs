/*
 * Reads budget target rows for one period and organisation unit, optionally filtered, either as a
 * page of rows or as a single total count. LoadBudgetData takes ouid, period and date values from
 * the criteria sections. It places them into a fixed SQL text, then lets ApplyTargetData append
 * the caller's field filters through the shared framework helper. A single NHibernate-backed DAL
 * instance runs either the paged select or a count query. The count query repeats the same FROM
 * and WHERE text.
 */
using System;
using System.Collections.Generic;
using TalraVia.DTO.TargetData;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.CustomCode.TargetData
{
    /// <summary>
    /// Data access for target data; holds no fields, so every call builds its own helpers and DAL
    /// connection.
    /// </summary>
    public class TargetDataDAL : ITargetDataDAL
    {
        /// <summary>
        /// With Count false it returns the rows from FirstNumber up to MaxResult. With Count true
        /// it returns a one-item list whose only meaningful value is NumberOfRecords. A null
        /// CriteriaDTO skips both the value scan and the extra filters.
        /// </summary>
        public List<TargetDataTempDTO> LoadBudgetData(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Used only for epoch-to-date conversion, while the second helper below does the
            // parameter substitution.
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            ICommonFunctionFrameDAL objCommonFunctionFrame = new CommonFunctionFrameDAL();
            // Kept outside the try so the catch block can close the connection if it was opened
            // before the failure.
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                // These defaults stand when the criteria do not supply a field: empty dates and -1
                // ids go into the SQL as-is.
                string FormDate = "";
                string ToDate = "";
                int GBPeriodDetailID = -1;
                int OUID = -1;

                // Every section and every attribute is scanned. If a field name appears more than
                // once, the last match wins because each hit overwrites the variable.
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // Field names are matched case-insensitively, so "FROMDATE",
                            // "FromDate" and "fromdate" all fill the same variable.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "FromDate".ToLower())
                            {
                                // The field value must parse as a 64-bit number; FromEpoch turns
                                // it into a date, which is formatted as yyyy/MM/dd for the SQL
                                // text. A non-numeric value throws and reaches the catch below.
                                FormDate = Convert.ToDateTime(objCommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue))).ToString("yyyy/MM/dd");
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ToDate".ToLower())
                            {
                                ToDate = Convert.ToDateTime(objCommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue))).ToString("yyyy/MM/dd");
                            }
                            // The ids must parse as 32-bit integers, and otherwise Convert throws.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "gbperioddetailid")
                            {
                                GBPeriodDetailID = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ouid")
                            {
                                OUID = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }
                // Sql holds the row query, and SSql is filled only in the count branch.
                string Sql = "";
                string SSql = "";
                // mtarget is left-joined to vwtargetdata, so each target still appears when no
                // amount exists for the chosen ouid, period and dates, and its Amount becomes 0
                // through isnull. The dimension tables are cross-joined. For each dimension the
                // WHERE pairs decide the rows: if a.itemlevelid or a.splittypeid selects that
                // dimension, only rows with a real id (not -1) pass, one output row per member;
                // otherwise only the -1 row passes, so that dimension adds no extra rows. For
                // example, itemlevelid -1199999919 is listed in both the category and brand pairs,
                // so such a target yields one row per category and brand combination.
                Sql = @"select 
            a.itemlevelid as ItemLevelId, 
            a.splittypeid as SplitTypeId, 
            a.targetid as TargetId, 
            isnull(ci.itemid,-1) itemid,ci.itemcode as ItemCode,ci.itemname as ItemName, 
            isnull(d.itemcategoryid,-1) itemcategoryid,d.itemcategorycode as ItemCategoryCode,d.itemcategoryname as ItemCategoryName, 
            isnull(e.itemsubcategoryid,-1) itemsubcategoryid,e.itemsubcategorycode as ItemSubCategoryCode,e.itemsubcategoryname as ItemSubCategoryName, 
            isnull(f.itembrandid,-1) itembrandid,f.itembrandcode as BrandCode,f.itembrandname as BrandName, 
            isnull(g.itemgroupid,-1) itemgroupid,g.itemgroupcode as ItemGroupCode,g.itemgroupname as ItemGroupName, 
            isnull(h.counterid,-1) counterid,h.countercode as CounterCode,h.countername as CounterName, 

            isnull(i.departmentid,-1) departmentid,i.departmentcode as DepartmentCode,i.departmentname as DepartmentName, 
            isnull(j.costcenterid,-1) costcenterid,j.costcentercode as CostCenterCode,j.costcentername as CostCenterName, 
            isnull(k.allocationid,-1) allocationid,k.allocationshortname as AllocationShortName,k.allocationname as AllocationName, 
            isnull(l.partyid,-1) partyid,l.partycode as PartyCode,l.partyname as PartyName, 
            isnull(m.employeeid,-1) employeeid,m.employeecode as EmployeeCode,m.employeename as EmployeeName, 

            isnull(b.amount ,0) Amount 
            from 
                mtarget  a 
                left outer join vwtargetdata b on ( 
                a.targetid=b.targetid 
                and b.ouid =:ouid                                       --selected ouid 
                and b.gbperioddetailid  =:gbperioddetailid              --if applicable
                and b.fromdate= cast(':fromdate' as date)                                --if applicable
                and b.todate  = cast(':todate' as date)                                  --if applicable
                )  
                , mitemou c 
                , mitem ci 
                , mitemcategory d 
                , mitemsubcategory e 
                , mitembrand  f 
                , mitemgroup   g 
                , mcounter  h 

                , mdepartment  i 
                , vwcostcenter  j  
                , mallocation  k 
                , mparty  l 
                , memployee m 

                where 
                1=1 
                and ( 
                (a.itemlevelid in (-1199999925)  and c.ouid=:ouid and c.itemid<>-1 and c.ITEMID=ci.itemid)      -- selected ouid
                or 
                (a.itemlevelid NOT in (-1199999925) and c.itemid=-1 and c.OUID=-1 and c.ITEMID=ci.itemid) 
                ) 

                and ( 
                (a.itemlevelid  in (-1199999924,-1199999919) and d.itemcategoryid<>-1)      --category, cat brand
                or 
                (a.itemlevelid  NOT in (-1199999924,-1199999919) and d.itemcategoryid=-1) 
                ) 
                and ( 
                (a.itemlevelid  in (-1199999922) and e.itemsubcategoryid<>-1) 
                or 
                (a.itemlevelid  NOT in (-1199999922) and e.itemsubcategoryid=-1) 
                ) 
                and ( 
                (a.itemlevelid  in (-1199999921,-1199999919) and f.itembrandid<>-1)     --brand and catbrand
                or 
                (a.itemlevelid  NOT in (-1199999921,-1199999919) and f.itembrandid=-1) 
                )  

                and ( 
                (a.itemlevelid  in (-1199999923) and g.itemgroupid<>-1)  
                or 
                (a.itemlevelid  NOT in (-1199999923) and g.itemgroupid=-1) 
                )    
                and ( 
                (a.itemlevelid  in (-1199999920) and h.ouid=:ouid and h.counterid<>-1)  
                or 
                (a.itemlevelid  NOT in (-1199999920) and h.counterid=-1) 
                )          

               -- till here Itemlevel based and from here..split based

                and ( 
                (a.splittypeid  in (-1199999915) and i.departmentid<>-1) 
                or 
                (a.splittypeid  NOT in (-1199999915) and i.departmentid=-1) 
                )   

                and  ( 
                (a.splittypeid in (-1199999917) and j.costcategoryid=a.costcategoryid and j.costcenterid<>-1) 
                or 
                (a.splittypeid NOT in (-1199999917) and j.costcenterid=-1)  
                ) 

                and  ( 
                (a.splittypeid in (-1199999916) and k.allocationtypeid=a.allocationtypeid and k.allocationid<>-1)   
                or 
                (a.splittypeid NOT in (-1199999916) and k.allocationid=-1)  
                ) 

                and ( 
                (a.splittypeid  in (-1199999914) and l.partyid<>-1)  
                or 
                (a.splittypeid  NOT in (-1199999914) and l.partyid=-1) 
                )    

                and ( 
                (a.splittypeid  in (-1199999913) and m.employeeid<>-1)  
                or 
                (a.splittypeid  NOT in (-1199999913) and m.employeeid=-1) 
                )
";
                // The name and value arrays are paired by index, so a new parameter must be added
                // to both arrays at the same position.
                string[] ParameterNameList = new string[] { "ouid", "gbperioddetailid", "fromdate", "todate" };
                object[] ParameterValueList = new object[] { OUID, GBPeriodDetailID, FormDate, ToDate };

                // Parameters are resolved before the criteria filters are appended, so the filters
                // are applied to the already substituted text.
                Sql = objCommonFunctionFrame.ChangedByNamedParam(Sql, ParameterNameList, ParameterValueList);
                Sql = ApplyTargetData(Sql, CriteriaDTO, LoginDTO);



                // One DAL instance serves whichever branch runs, and the catch closes it on
                // failure.
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                if (Count == false)
                {
                    // FirstNumber and MaxResult go straight to the DAL for paging. The criteria
                    // only add WHERE filters and set no order.
                    List<TargetDataTempDTO> TableData = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<TargetDataTempDTO>(Sql, LoginDTO, FirstNumber, MaxResult);

                    // The connection is closed before returning, so the returned list must not
                    // depend on it.
                    GenericNhibernateLazyLoadingFrameDAL.CloseConnection();
                    return TableData;
                }
                else
                {
                    // This count text repeats the FROM and WHERE of Sql exactly. If either copy
                    // changes alone, the total count stops matching the rows that are paged.
                    SSql = @"select 
           Count(*) 
           from 
               mtarget  a 
               left outer join vwtargetdata b on ( 
               a.targetid=b.targetid 
               and b.ouid =:ouid                                       --selected ouid 
               and b.gbperioddetailid  =:gbperioddetailid              --if applicable
               and b.fromdate= cast(':fromdate' as date)                                --if applicable
               and b.todate  = cast(':todate' as date)                                  --if applicable
               )  
               , mitemou c 
               , mitem ci 
               , mitemcategory d 
               , mitemsubcategory e 
               , mitembrand  f 
               , mitemgroup   g 
               , mcounter  h 

               , mdepartment  i 
               , vwcostcenter  j  
               , mallocation  k 
               , mparty  l 
               , memployee m 

               where 
               1=1 
               and ( 
               (a.itemlevelid in (-1199999925)  and c.ouid=:ouid and c.itemid<>-1 and c.ITEMID=ci.itemid)      -- selected ouid
               or 
               (a.itemlevelid NOT in (-1199999925) and c.itemid=-1 and c.OUID=-1 and c.ITEMID=ci.itemid) 
               ) 

               and ( 
               (a.itemlevelid  in (-1199999924,-1199999919) and d.itemcategoryid<>-1)      --category, cat brand
               or 
               (a.itemlevelid  NOT in (-1199999924,-1199999919) and d.itemcategoryid=-1) 
               ) 
               and ( 
               (a.itemlevelid  in (-1199999922) and e.itemsubcategoryid<>-1) 
               or 
               (a.itemlevelid  NOT in (-1199999922) and e.itemsubcategoryid=-1) 
               ) 
               and ( 
               (a.itemlevelid  in (-1199999921,-1199999919) and f.itembrandid<>-1)     --brand and catbrand
               or 
               (a.itemlevelid  NOT in (-1199999921,-1199999919) and f.itembrandid=-1) 
               )  

               and ( 
               (a.itemlevelid  in (-1199999923) and g.itemgroupid<>-1)  
               or 
               (a.itemlevelid  NOT in (-1199999923) and g.itemgroupid=-1) 
               )    
               and ( 
               (a.itemlevelid  in (-1199999920) and h.ouid=:ouid and h.counterid<>-1)  
               or 
               (a.itemlevelid  NOT in (-1199999920) and h.counterid=-1) 
               )          

              -- till here Itemlevel based and from here..split based

               and ( 
               (a.splittypeid  in (-1199999915) and i.departmentid<>-1) 
               or 
               (a.splittypeid  NOT in (-1199999915) and i.departmentid=-1) 
               )   

               and  ( 
               (a.splittypeid in (-1199999917) and j.costcategoryid=a.costcategoryid and j.costcenterid<>-1) 
               or 
               (a.splittypeid NOT in (-1199999917) and j.costcenterid=-1)  
               ) 

               and  ( 
               (a.splittypeid in (-1199999916) and k.allocationtypeid=a.allocationtypeid and k.allocationid<>-1)   
               or 
               (a.splittypeid NOT in (-1199999916) and k.allocationid=-1)  
               ) 

               and ( 
               (a.splittypeid  in (-1199999914) and l.partyid<>-1)  
               or 
               (a.splittypeid  NOT in (-1199999914) and l.partyid=-1) 
               )    

               and ( 
               (a.splittypeid  in (-1199999913) and m.employeeid<>-1)  
               or 
               (a.splittypeid  NOT in (-1199999913) and m.employeeid=-1) 
               )
";
                    // The count text goes through the same parameter and filter steps with the
                    // same arrays, so both queries see the same conditions.
                    SSql = objCommonFunctionFrame.ChangedByNamedParam(SSql, ParameterNameList, ParameterValueList);
                    SSql = ApplyTargetData(SSql, CriteriaDTO, LoginDTO);

                    // The total is returned in an otherwise empty DTO so both modes share one
                    // return type.
                    TargetDataTempDTO TargetDataTempDTO = new TargetDataTempDTO();
                    int Count1 = GenericNhibernateLazyLoadingFrameDAL.TotalCountSql(SSql, LoginDTO, true);

                    TargetDataTempDTO.NumberOfRecords = Count1;
                    List<TargetDataTempDTO> TargetDataTempDTOList = new List<TargetDataTempDTO>();
                    TargetDataTempDTOList.Add(TargetDataTempDTO);

                    return TargetDataTempDTOList;
                }
            }
            catch (Exception Ex)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.CloseConnection();
                }
                throw Ex;
            }
            finally
            {
                // Clearing the locals has no effect on the returned list.
                objCommonFunctionFrameDAL = null;
                objCommonFunctionFrame = null;
                GenericNhibernateLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Adds the caller's filter criteria to the given SQL text and returns it unchanged when
        /// CriteriaDTO is null. Both queries in LoadBudgetData pass through here, so they get the
        /// same filters.
        /// </summary>
        private string ApplyTargetData(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the SQL alias it filters, for
                    // example BrandId with f.itembrandid. These aliases must match the table
                    // aliases in both query texts, or the filter will name a column that does not
                    // exist.
                    string[,] FieldsMapping = new string[,] {
                    {"TargetId","a.targetid" },
                    {"ItemId","ci.itemid" } ,
                    {"ItemCategoryId","d.itemcategoryid" } ,
                    {"ItemSubCategoryId","e.itemsubcategoryid" } ,
                    {"BrandId","f.itembrandid" } ,
                    {"ItemGroupId","g.itemgroupid" } ,
                    {"CounterId","h.counterid" } ,
                    {"DepartmentId","i.departmentid" },
                    {"CostCenterId","j.costcenterid" },
                    {"AllocationId","k.allocationid" },
                    {"PartyId","l.partyid" },
                    {"EmployeeId","m.employeeid" },
 };
                    // The framework helper decides how each criterion is written into the text,
                    // using this mapping and the login.
                    Hql = objCommonFunctionFrameDAL.ApplyCriteria(Hql, FieldsMapping, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                objCommonFunctionFrameDAL = null;
            }
        }
    }
}

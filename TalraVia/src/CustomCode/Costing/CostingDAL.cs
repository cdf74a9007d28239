/*
 * Reads costing data for picklists, purchase-cost lists, cost-head sets and a management report by
 * building SQL text and running it through a lazy-loading frame DAL created from the caller's
 * LoginDTO. Each query method opens its own DAL, runs one select, commits (except the report,
 * which uses a same-session call) and on any exception rolls back if the DAL was created before
 * rethrowing. Filters reach the SQL in two ways: Apply* and *Criteria helpers pass column-mapping
 * tables to CommonFunctionFrameDAL.ApplyCriteria, while CostingSelectlist and the id-based lookups
 * also splice values in through ChangedByNamedParam. Several methods apply the request criteria
 * first and then the user criteria held on LoginDTO.
 */
using System;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO;
using TalraVia.DTO.Costing;
using TalraVia.DTO.Item;
using TalraVia.DTO.BOM;
using Evrenia.FrameworkDAL.DTO.Event;


namespace TalraVia.CustomCode.Costing
{
    /// <summary>
    /// Stateless: it keeps no fields, so every method builds and discards its own helper objects
    /// and instances can be reused freely.
    /// </summary>
    public class CostingDAL : ICostingDAL
    {
        /// <summary>
        /// Returns one row per bought or made item, SKU and stock UOM found in costing materials,
        /// with the highest available and projected rates seen across all matching costings.
        /// </summary>
        public List<PurchaseCostDTO> PurchaseCost(CriteriaDTO CriteriaDTO,LoginDTO LoginDTO)
        {
            // Declared outside the try so the catch block can see whether construction succeeded
            // before calling Rollback.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                string sql = "";

                // Joins costing header, detail and material rows to item, SKU and UOM masters; MAX
                // per group collapses repeated materials, so an item costed at 10 in one costing
                // and 12 in another reports 12. Only items whose ISMAKEORBUY is 0 or 1 are kept.
                sql=@"select  distinct 
                c.ITEMID as ItemId,
                d.ITEMCODE as ItemCode,
                d.ITEMNAME as ItemName,
                c.SKUID as SKUId,
                e.SKUCODE as SKUCode,
                e.SKUNAME as SKUName,
                d.STOCKUOMID as UOMId,
                f.UOMCODE as UOMCode,
                f.UOMNAME as UOMName,
                max(c.AVAILABLERATE) as AvailableCost,
                max(c.PROJECTEDRATE) as ProjectedCost
             from 
                 TCOSTING a, TCOSTINGDETAIL b, TCOSTINGMATERIAL c, MITEM d, MSKU e, MUOM f
             where 
                 a.COSTINGID =b.COSTINGID 
                 and b.COSTINGDETAILID =c.COSTINGDETAILID 
                 and c.ITEMID =d.ITEMID 
                 and c.SKUID =e.SKUID 
                 and d.STOCKUOMID =f.UOMID 
             and d.ISMAKEORBUY in (0,1)
";

                // Criteria are added while the text still ends in the WHERE clause; the GROUP BY
                // must only be appended after both passes, or the extra conditions would land
                // after the grouping.
                sql = PurchaseCriteria(sql, CriteriaDTO, LoginDTO);
                
                // Replace UserCriteria
                sql = PurchaseCriteria(sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Groups by every non-aggregated column in the select list, which SQL Server
                // requires for the MAX columns to be valid.
                sql += @"group by c.ITEMID,d.ITEMCODE,d.ITEMNAME,c.SKUID,e.SKUCODE,e.SKUNAME,d.STOCKUOMID,f.UOMCODE,f.UOMNAME ";

                // The two -1 arguments are passed for the paging positions in every call in this
                // class, so the full result set is requested.
                List<PurchaseCostDTO> PurchaseCostDTOList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<PurchaseCostDTO>(sql, LoginDTO, -1, -1);

                GenericLazyLoadingFrameDAL.Commit();

                return PurchaseCostDTOList;
            }
            catch (Exception Ex)
            {
                // If the DAL constructor itself threw, there is no session to roll back, so the
                // null check avoids a second exception hiding the first.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                // Only drops the local reference; no Dispose or Close is called here.
                GenericLazyLoadingFrameDAL = null;
            }
        }
        

        /// <summary>
        /// Adds the costing-id filter from a criteria object to the purchase-cost SQL; a null
        /// criteria object returns the SQL unchanged, which lets the caller pass a user criteria
        /// that may be absent.
        /// </summary>
        public string PurchaseCriteria(string sql, CriteriaDTO CriteriaDTO,LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL= new CommonFunctionFrameDAL();
                try
                {
                    if (CriteriaDTO != null)
                    {
                        // Each row pairs a criteria field name with the SQL column it filters;
                        // here a criteria entry named CostingId is applied to a.COSTINGID from the
                        // TCOSTING alias used in PurchaseCost.
                        string[,] Criterias = new string[,] { { "CostingId", "a.COSTINGID" } };

                        sql = CommonFunctionFrameDAL.ApplyCriteria(sql, Criterias, CriteriaDTO, LoginDTO);


                    }

                    
                    return sql;
                }
                catch (Exception ExceptionMessage)
                {
                    throw ExceptionMessage;
                }
                finally
                {
                    CommonFunctionFrameDAL = null;
                }
            }
        /// <summary>
        /// Returns costing picklist rows with the linked source document, the next two documents in
        /// the allocation chain, their statuses, the customer, the item and how many versions share
        /// the costing number. Known field names are first pulled out of the criteria by hand and
        /// turned into SQL conditions, then status and analysis-type criteria are applied through
        /// ApplyCostingPicklistCriteria.
        /// </summary>
        public IEnumerable<CostingPicklistDTO> CostingSelectlist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO) 
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                string sql = "";
                // Sentinels mean "not requested": -1 for Type and the three id fields below it,
                // and 0 for ItemId and CostingId, so a criteria value equal to its sentinel adds
                // no condition.
                int Type = -1;
                int ItemId = 0;
                int CostingId = 0;
                int BizTransactionTypeId = -1;
                int DocumentId = -1;
                int ObjectTypeId = -1;
                // A null CriteriaDTO leaves every sentinel in place, giving an unfiltered picklist
                // apart from the fixed costing-id condition in the query.
                if (CriteriaDTO != null)
                {
                    // Scans every attribute of every section; field names are compared in lower
                    // case, and if a name repeats, the last value read wins.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemid")
                            {
                                ItemId = System.Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "type")
                            {
                                Type = System.Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "number")
                            {
                                // The sql variable holds the searched costing number here and is
                                // reset before the real query text is assigned.
                                sql = System.Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "costingid")
                            {
                                CostingId = System.Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactiontypeid")
                            {
                                BizTransactionTypeId = System.Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "documentid")
                            {
                                DocumentId = System.Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                             // The field name compared here is matched exactly as written, so a
                             // criteria attribute must use this spelling to set ObjectTypeId.
                             if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "objectypeid")
                            {
                                ObjectTypeId = System.Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    
                    }
                }
                // Each condition starts with a newline and "and" because it is placed after "where
                // 1=1"; with Type 2 and ItemId 15 the text becomes " and a.COSTINGTYPE IN (2)"
                // followed by " and b.ITEMID IN (15)".
                string replacefilter = "";
                if (sql != "")
                {
                    // Matches the number anywhere in COSTINGNUMBER; single quotes are doubled so a
                    // value such as A'1 becomes LIKE '%A''1%' and stays inside the string literal.
                    replacefilter = replacefilter + @"
 and a.COSTINGNUMBER LIKE '%"+sql.Replace("'", "''")+"%'";
                }
                if (Type != -1)
                {
                     replacefilter = replacefilter + @"
 and a.COSTINGTYPE IN ("+Type+")";
                }
                if (ItemId != 0)
                {
                    replacefilter = replacefilter + @"
 and b.ITEMID IN (" + ItemId + ")";
                }
                if (CostingId != 0)
                {
                    replacefilter = replacefilter + @"
 and a.COSTINGID IN (" + CostingId + ")";
                }
                if (BizTransactionTypeId != -1)
                {
                    replacefilter = replacefilter + @"
 and a.BIZTRANSACTIONTYPEID IN (" + BizTransactionTypeId + ")";
                }
                // The object-type condition is only added when a document id was also given, since
                // both refer to the joined source document; an object type alone is ignored.
                if (DocumentId != -1)
                {
                    if (ObjectTypeId != -1)
                    {
                        replacefilter = replacefilter + @"
 and b.OBJECTTYPEID IN (" + ObjectTypeId + ")";
                    }
                    replacefilter = replacefilter + @"
 and d.documentid IN (" + DocumentId + ")";
                }

                // Clears the searched number text before the variable is reused for the query.
                sql = "";
                // OUTER APPLY counts TCOSTING rows sharing this COSTINGNUMBER, so three versions
                // of one number give CostingVersionCount 3 on each. Status codes 0 to 5 map to
                // names; ISNULL turns a missing document's status into 6, which falls to the empty
                // string. ItemName shows the item master name when ISSTOCKPOSTING is 0 and
                // otherwise the detail's product description.
                sql = @"select distinct  
                a.COSTINGNUMBER as Number,             
                a.BiztransactionTypeId as BiztransactionTypeId,
                a.PeriodId as PeriodId,
                  ISNULL(d.DocumentNumber,'') as DocNumber,
                CASE ISNULL(d.STATUS,6)
                    WHEN 0 THEN 'Pending'
                    WHEN 1 THEN 'Active'
                    WHEN 2 THEN 'Deleted'
                    WHEN 3 THEN 'Amended'
                    WHEN 4 THEN 'Inactive'
                    WHEN 5 THEN 'Archived'
                    else
                    ''
                     END as  DocNumberStatus,  
                   ISNULL(cast(d.AMENDMENTSLNO as varchar(20)),'') as  DocNumberAmendmentSlNo,
                   
                   ISNULL(SQ.DOCUMENTNUMBER,'') as NextDocNumber,
                     CASE ISNULL(e.STATUS,6)
                    WHEN 0 THEN 'Pending'
                    WHEN 1 THEN 'Active'
                    WHEN 2 THEN 'Deleted'
                    WHEN 3 THEN 'Amended'
                    WHEN 4 THEN 'Inactive'
                    WHEN 5 THEN 'Archived'
                    else
                    ''
                     END as NextDocNumberStatus,  
                   ISNULL(cast(e.AMENDMENTSLNO as varchar(20)),'') as NextDocNumberAmendmentSlNo,
                   
                     ISNULL(SO.DOCUMENTNUMBER,'') as NextNextDocNumber,
                     CASE ISNULL(f.STATUS,6)
                    WHEN 0 THEN 'Pending'
                    WHEN 1 THEN 'Active'
                    WHEN 2 THEN 'Deleted'
                    WHEN 3 THEN 'Amended'
                    WHEN 4 THEN 'Inactive'
                    WHEN 5 THEN 'Archived'
                    else
                    ''
                     END as NextNextDocNumberStatus,  
                   ISNULL(cast(f.AMENDMENTSLNO as varchar(20)),'') as NextNextDocNumberAmendmentSlNo,
                   ISNULL(COSTVER.VERSIONCOUNT,0) AS CostingVersionCount,
                  ISNULL(PAR.PARTYCODE,'') AS CustomerCode,
                  ISNULL(PAR.PARTYNAME,'') as CustomerName,
                  
                  ISNULL(ITEM.ITEMID,-1) as ItemId,
                  ISNULL(ITEM.ITEMCODE,'') as ItemCode,
                  ISNULL(CASE WHEN ITEM.ISSTOCKPOSTING=0 THEN ITEM.ITEMNAME ELSE  B.PRODUCTDESCRIPTION END,'') as ItemName
              

             from TCOSTING  A
             OUTER APPLY(SELECT COUNT(COSTVER.COSTINGNUMBER) VERSIONCOUNT FROM TCOSTING COSTVER WHERE A.COSTINGNUMBER=COSTVER.COSTINGNUMBER) COSTVER,TCOSTINGDETAIL b 
             left outer join TMMDETAIL c on( b.OBJECTID=c.DOCUMENTDETAILID and  b.OBJECTTYPEID=-1899997854)
             left outer join TMMHEAD d on( c.DOCUMENTID=d.DOCUMENTID)  
             LEFT outer join TMMHEAD e on( b.COSTINGID=e.OBJECTID and e.OBJECTTYPEID=-1390135001 )
             LEFT OUTER JOIN TPENDINGALLOCATION SQ ON(e.DOCUMENTID=SQ.OBJECTHEADERID and SQ.OBJECTHEADERTYPEID=-1899997952)         
             LEFT OUTER JOIN TPENDINGALLOCATION SO ON(SQ.ALLOTEDALLOCATIONID=SO.PREALLOTEDALLOCATIONID and SO.OBJECTHEADERTYPEID=-1899997952)
             LEFT outer join TMMHEAD f on( SO.OBJECTHEADERID=f.DOCUMENTID )  
             LEFT OUTER JOIN MPARTY PAR ON (D.PARTYID=PAR.PARTYID)
             LEFT OUTER JOIN MITEM ITEM ON (B.ITEMID=ITEM.ITEMID)
             where 1=1  
             :replacefilter
             and a.costingid=b.costingid and a.costingid<>-1 
";
                // The two arrays are parallel: the name at each index is paired with the value at
                // the same index.
                string[] ReplaceStringList = new string[] { "replacefilter" };
                object[] ReplaceValueList = new object[] { replacefilter };
                // Puts the built filter text where the query has :replacefilter, so the dynamic
                // conditions sit directly after "where 1=1".
                sql =CommonFunctionFrameDAL.ChangedByNamedParam(sql, ReplaceStringList, ReplaceValueList); 

                // Status and analysis-type criteria are added after the fixed join conditions and
                // before ORDER BY is appended.
                sql = ApplyCostingPicklistCriteria(sql, CriteriaDTO, LoginDTO);

                // Highest costing number first, compared as text by SQL Server.
                sql += @" 
                order by  a.COSTINGNUMBER desc";
                IEnumerable<CostingPicklistDTO> selectlist = GenericLazyLoadingFrameDAL.ExceuteSelectQueryEnum<CostingPicklistDTO>(sql, LoginDTO, -1, -1);

                GenericLazyLoadingFrameDAL.Commit();

                return selectlist;
            }
            catch (Exception Ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Adds the status and cost-analysis-type criteria to the costing picklist SQL; returns it
        /// unchanged when the criteria object is null.
        /// </summary>
        public string ApplyCostingPicklistCriteria(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Both columns come from the TCOSTING alias a in the picklist query, so that
                    // alias must stay in any query this is applied to.
                    string[,] Criterias = new string[,] { { "Status", "a.STATUS" }, { "CostAnalysisType", "a.COSTANALYSISTYPE" } };

                    sql = CommonFunctionFrameDAL.ApplyCriteria(sql, Criterias, CriteriaDTO, LoginDTO);


                }


                return sql;
            }
            catch (Exception ExceptionMessage)
            {
                throw ExceptionMessage;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Maps costing id, number, type and item id criteria onto the a (costing header) and b
        /// (costing detail) aliases; the SQL it is applied to must define both.
        /// </summary>
        public string ApplyCriteria(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // ItemId filters b.ItemId, so the detail table must be joined under alias b
                    // for the condition to resolve.
                    string[,] Criterias = new string[,] { { "CostingId", "a.COSTINGID" }, { "Number", "a.COSTINGNUMBER" }, { "Type", "a.COSTINGTYPE" }, { "ItemId", "b.ItemId" } };

                    sql = CommonFunctionFrameDAL.ApplyCriteria(sql, Criterias, CriteriaDTO, LoginDTO);


                }
                return sql;
            }
            catch (Exception ExceptionMessage)
            {
                throw ExceptionMessage;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Lists the items on the detail lines of one costing as picklist id, code and name.
        /// </summary>
        public List<ItemPicklistDTO> CostingItem(int CostingId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                string sql = "";

                // An item appearing on several detail lines of the costing is returned once per
                // line, since no DISTINCT is used.
                sql = @"select a.ITEMID as ItemPicklistId, b.ITEMCODE as ItemPicklistCode, b.ITEMNAME as ItemPicklistName  
            from TCOSTINGDETAIL a, MITEM b
            where 
                a.ITEMID =b.ITEMID 
            and a.COSTINGID =:costingid
";

                string[] ReplaceStringList = new string[] { "costingid" };
                object[] ReplaceValueList = new object[] { CostingId };
                // The costing id is an int, so only a number can replace :costingid.
                sql = CommonFunctionFrameDAL.ChangedByNamedParam(sql, ReplaceStringList, ReplaceValueList);

                List<ItemPicklistDTO> ItemPicklistDTOList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<ItemPicklistDTO>(sql, LoginDTO, -1, -1);

                GenericLazyLoadingFrameDAL.Commit();

                return ItemPicklistDTOList;
            }
            catch (Exception Ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns cost head set id, code and name, filtered by the request's name and code
        /// criteria and then by the user criteria on LoginDTO.
        /// </summary>
        public List<CostHeadSetPicklistDTO> CostHeadSetPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                string sql = "";

                // "where 1=1" lets each criteria pass append its own "and" conditions without
                // checking whether a WHERE already exists.
                sql = @"select a.COSTHEADSETID as Id, a.COSTHEADSETCODE as Code, a.COSTHEADSETNAME as Name from MCOSTHEADSET a where 1=1
";
                // Applied twice: first with the request criteria, then with the user criteria; a
                // null criteria object in either pass leaves the SQL unchanged.
                sql = ApplyCostHeadSet(sql, CriteriaDTO, LoginDTO);

                 // Replace UserCriteria
                sql=ApplyCostHeadSet(sql,LoginDTO.UserCriteriaDTO,LoginDTO);
                

                List<CostHeadSetPicklistDTO> CostHeadSetPicklistDTOList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<CostHeadSetPicklistDTO>(sql, LoginDTO, -1, -1);

                GenericLazyLoadingFrameDAL.Commit();

                return CostHeadSetPicklistDTOList;
            }
            catch (Exception Ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Applies name and code criteria to the MCOSTHEADSET alias a; the caller's SQL must use
        /// that alias.
        /// </summary>
        public string ApplyCostHeadSet(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] Criterias = new string[,] { { "Name", "a.COSTHEADSETNAME" }, { "Code", "a.COSTHEADSETCODE" } };

                    sql = CommonFunctionFrameDAL.ApplyCriteria(sql, Criterias, CriteriaDTO, LoginDTO);


                }
                return sql;
            }
            catch (Exception ExceptionMessage)
            {
                throw ExceptionMessage;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns one row per detail line of a cost head set, repeating the set's code and name on
        /// each line with the cost head joined in.
        /// </summary>
        public List<CostHeadSetDTO> GetCostHeadSet(int CostHeadSetId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                string sql = "";

                // Inner joins drop any set detail whose cost head is missing from MCOSTHEAD, and a
                // set with no detail lines returns no rows at all.
                sql = @"select 
                a.COSTHEADSETID as CostHeadSetId,
                a.COSTHEADSETCODE AS CostHeadSetCode,
                a.COSTHEADSETNAME as CostHeadSetName,
                b.SLNO as SlNo,
                b.COSTHEADID as CostHeadId,
                c.COSTHEADCODE AS CostHeadCode,
                c.COSTHEADNAME AS CostHeadName,
                b.PARTICULARS as Particulars

            FROM 
                MCOSTHEADSET A, MCOSTHEADSETDETAIL B , MCOSTHEAD C
            WHERE A.COSTHEADSETID =B.COSTHEADSETID
                AND B.COSTHEADID=C.COSTHEADID
                AND A.COSTHEADSETID=:costheadsetid
";

                string[] ReplaceStringList = new string[] { "costheadsetid" };
                object[] ReplaceValueList = new object[] { CostHeadSetId };
                // The int id replaces :costheadsetid in the text before the query is run.
                sql = CommonFunctionFrameDAL.ChangedByNamedParam(sql, ReplaceStringList, ReplaceValueList);
                List<CostHeadSetDTO> CostHeadSetDTOList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<CostHeadSetDTO>(sql, LoginDTO, -1, -1);
                GenericLazyLoadingFrameDAL. Commit();
                return CostHeadSetDTOList;
            }
            catch (Exception Ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Builds a wide report tracing each source document line through its costing, costing
        /// materials, the documents that follow the costing, purchase request, purchase order,
        /// sales invoice, voucher and further allocation steps. When Count is true no query is run
        /// and a list holding one empty DTO is returned.
        /// </summary>
        public List<MISReportDTO> GetMISReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;

            try
            {
                String Sql = "";
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // Every joined step is a LEFT join or OUTER APPLY, so a source line still appears
                // when later steps are absent, with empty strings or nulls in their columns. Dates
                // converted with style 23 come out as yyyy-mm-dd text and null dates become empty
                // strings. The OUTER APPLY subqueries can return several rows each, so one source
                // line can produce several report rows. The h2 to h5 joins follow the allocation
                // chain step by step, starting only from pending-allocation rows whose
                // PENDINGQUANTITY is 0.
                Sql = @"select
  d.DOCUMENTID as HeadDocumentId,
  mc.allocationname as AllocationName,
  mc.ALLOCATIONID as AllocationId,
  ISNULL(d.DocumentNumber,'') as DocumentNumber,
  d.documentdate as DocumentDate,
  i.ITEMCODE as ItemCode,
  i.ITEMNAME as ItemName,
  c.PRODUCTDESCRIPTION as ProductDescription,
  uom.UOMNAME as UOMCode,
a.referencenumber as CostingReferenceNumber,
a.REFERENCEDATE as CostingReferenceDate,
  d.REFERENCENUMBER as ReferenceNumber,
  isnull(Replace(Convert(varchar(30),  d.REFERENCEDATE,23),'','-'),'') as ReferenceDate,
b.ObjectId ,
  CASE ISNULL(d.STATUS,6)
                    WHEN 0 THEN 'Pending'
                    WHEN 1 THEN 'Active'
                    WHEN 2 THEN 'Deleted'
                    WHEN 3 THEN 'Amended'
                    WHEN 4 THEN 'Inactive'
                    WHEN 5 THEN 'Archived'
                    else ''
  END as  DocumentNumberStatus,  
  ISNULL(cast(d.AMENDMENTSLNO as varchar(20)),'') as AmendmentSlno,
  a.COSTINGNUMBER as CostingNumber,
  isnull(Replace(Convert(varchar(30), a.COSTINGDATE,23),'','-'),'')  as CostingDate,
cmi.ITEMDESCRIPTION as CostingMaterialItem,
  cm.SPECIFICATIONS as Specifications,
cm.REMARKS as CostingRemarks,
  cm.finalQUANTITY as Quantity,
cm.projectedRATE as Rate,
cm.TotalValue,
b.totalvalue as Costingvalue,
cst.gcmname as Drawing,
0.0 as DrawingQty,
a.VERSIONNUMBER as CostingVersion,
a.BiztransactionTypeId as BiztransactionTypeId,
a.PeriodId as PeriodId,
  ISNULL(e.DOCUMENTNUMBER,'') as NextLevelDocumentNumber,
  isnull(Replace(Convert(varchar(30), e.DocumentDate,23),'','-'),'') as NextLevelDocumentDate,
CASE ISNULL(e.STATUS,6)
                    WHEN 0 THEN 'Pending'
                    WHEN 1 THEN 'Active'
                    WHEN 2 THEN 'Deleted'
                    WHEN 3 THEN 'Amended'
                    WHEN 4 THEN 'Inactive'
                    WHEN 5 THEN 'Archived'
  else '' END as NextDocNumberStatus,  
  ISNULL(cast(e.AMENDMENTSLNO as varchar(20)),'') as NextLevelSlno,
  ISNULL(SO.DOCUMENTNUMBER,'') as SecondLevelDocumentNumber,
  isnull(Replace(Convert(varchar(30),SO.DocumentDate,23),'','-'),'') as SecondLevelDocumentDate,
CASE ISNULL(f.STATUS,6)
                    WHEN 0 THEN 'Pending'
                    WHEN 1 THEN 'Active'
                    WHEN 2 THEN 'Deleted'
                    WHEN 3 THEN 'Amended'
                    WHEN 4 THEN 'Inactive'
                    WHEN 5 THEN 'Archived'
                    else '' END as SecondLevelDocNumberStatus,  
  ISNULL(cast(f.AMENDMENTSLNO as varchar(20)),'') as SecondLevelSlno,
f.DOCUMENTID as DocumentId,
case when  isnull(pr.DOCUMENTNUMBER ,'') =''then  'N' else 'Y' end AS PRStatus,
PR.DOCUMENTNUMBER as PRNumber,
PR.DOCUMENTDATE as PRDate,
prd.ITEMID as ItemId,
prd.rate as PRRate,
prd.TRANSACTIONACTUALQUANTITY as PRQuantity,
prd.ITEMBASICVALUE as PRValue,
case when  isnull(po.PONumber ,'') =''then  'N' else 'Y' end AS POStatus,
isnull(po.PONumber,'') as PO,
PO.PODocumentDate as PODate,
PO.PODocumentId,
PO.ITEMCODE as POItemCode,
PO.ITEMNAME as POItemName,
PO.ITEMDESCRIPTION as POItemDescription,
po.PORate as PORate,
po.POQuantity as POquantity,
po.POValue as POValue,
po.POPartyName, 
po.SKUID as POSKUId,
'' as Drg,
'' as DrgCategory,
'' as MFC,
'' as MFCDate,
0.0 as RMCost,
0.0 as FabricCost,
isnull(h3.DOCUMENTNUMBER,'') as Head3,
h3.DOCUMENTDATE as HeadDate3,
h3.PARTYREFERENCENUMBER as InsPartyReferenceNumber,
h3.PARTYREFERENCEDATE as InsPartyReferenceDate,
0.0 as LocalTransaportCost,
isnull(h4.DOCUMENTNUMBER,'') as Head4,
h4.DOCUMENTDATE as HeadDate4,
isnull(h5.DOCUMENTNUMBER,'') as Head5,
h5.DOCUMENTDATE as HeadDate5,
salesInvoice.SalNumber,
salesInvoice.SalDocumentDate as SalDate,
salesInvoice.RATE as SalRate,
salesInvoice.TRANSACTIONACTUALQUANTITY as SalQuantity,
salesInvoice.ITEMBASICVALUE as SalValue,
salesInvoice.ITEMNETVALUE as AssesableValue,
salesInvoice.Transporter ,
salesInvoice.CODAmount ,
salesInvoice.LRDate ,
salesInvoice.LRNumber ,
salesInvoice.SpecialInstruction ,
pv.VoucherNumber,
pv.VoucherDate ,
pv.VoucherAmount ,
po.HeadAllocationId,
'' as MRNDate,
0.0 as LdDeduction,
0.0 as BalQuantity,
'' as Remarks,
'' as MRStatus,
pb.PARTYNAME  
FROM 
tmmhead d,
tmmdetail c
              left outer join   TCOSTINGDETAIL b on(b.OBJECTID= c.DOCUMENTDETAILID and b.OBJECTTYPEID= -1899997854)
              left outer join tcosting a on(a.COSTINGID = b.COSTINGID)
left outer join mgcm cst on (cst.gcmid=a.costingstatusid)
left outer join TCOSTINGMATERIAL cm on (cm.COSTINGDETAILID =b.COSTINGDETAILID )
left outer join mitem cmi on (cmi.ITEMID =cm.ITEMID )
left outer join muom uom on (uom.UOMID =cm.uomid)
              LEFT outer join TMMHEAD e on(b.COSTINGID= e.OBJECTID and e.OBJECTTYPEID= -1390135001)
              LEFT OUTER JOIN TPENDINGALLOCATION SQ ON(e.DOCUMENTID= SQ.OBJECTHEADERID and SQ.OBJECTHEADERTYPEID= -1899997952)
              LEFT OUTER JOIN TPENDINGALLOCATION SO ON(SQ.ALLOTEDALLOCATIONID= SO.PREALLOTEDALLOCATIONID and SO.OBJECTHEADERTYPEID= -1899997952)
             LEFT outer join TMMHEAD f on(SO.OBJECTHEADERID= f.DOCUMENTID)
left outer join tmmhead pr on (pr.OBJECTID =a.COSTINGID and pr.OBJECTTYPEID=-1390124936)
left outer join tmmdetail prd on (prd.documentid = pr.DOCUMENTID )
LEFT OUTER JOIN TPENDINGALLOCATION tpa ON(prd.DOCUMENTID= tpa.OBJECTHEADERID and tpa.OBJECTHEADERTYPEID= -1899997952)
outer apply (
select 
PO.DOCUMENTNUMBER as PONumber ,PO.DOCUMENTID PODocumentId ,PO.DOCUMENTDATE as PODocumentDate,po.allocationid as HeadAllocationId,
d.TRANSACTIONACTUALQUANTITY as POQuantity,d.rate as PORate,d.ITEMBASICVALUE as POValue,i.ITEMDESCRIPTION ,i.ITEMCODE ,i.ITEMNAME ,p.PARTYNAME as POPartyName,d.SKUID 
from tmmhead po,mbiztransactiontype biz,TMMDETAIL d,mitem i,mparty p
where 1=1
and po.BIZTRANSACTIONTYPEID =biz.BIZTRANSACTIONTYPEID 
and po.PRIMARYDOCUMENTID =pr.DOCUMENTID
and biz.BIZTRANSACTIONCLASSID =-1499999975
and po.DOCUMENTID =d.DOCUMENTID 
and d.itemid=i.itemid
and po.PARTYID =p.PARTYID)PO
outer apply (
select 
sal.DOCUMENTNUMBER as SalNumber ,sal.DOCUMENTID SalDocumentId ,Sal.DOCUMENTDATE as SalDocumentDate,
d.RATE ,d.TRANSACTIONACTUALQUANTITY ,d.ITEMBASICVALUE ,d.ITEMNETVALUE ,t.PARTYNAME as Transporter,
sal.LRNUMBER ,
sal.LRDATE ,
sal.SPECIALINSTRUCTION ,
sal.CODAMOUNT
from tmmhead sal,mbiztransactiontype biz,TMMDETAIL d,mparty t
where 1=1
and sal.BIZTRANSACTIONTYPEID =biz.BIZTRANSACTIONTYPEID 
and sal.DOCUMENTID =d.DOCUMENTID 
and t.PARTYID =sal.TRANSPORTERID 
and sal.ALLOCATIONID=po.headallocationid
and sal.ALLOCATIONID<>-1
and biz.BIZTRANSACTIONCLASSID =-1799999904)salesInvoice
outer apply (
select 
v.VOUCHERNUMBER ,v.VOUCHERDATE,
v.VOUCHERAMOUNT 
from tvoucher v
where 1=1
and v.ALLOCATIONID =po.headALLOCATIONID
and v.ALLOCATIONID <>-1) PV
LEFT OUTER JOIN TPENDINGALLOCATION h2 ON(po.poDOCUMENTID= h2.OBJECTHEADERID and h2.OBJECTHEADERTYPEID= -1899997952 and h2.PENDINGQUANTITY =0)
LEFT OUTER JOIN TPENDINGALLOCATION h3 ON(h2.ALLOTEDALLOCATIONID= h3.PREALLOTEDALLOCATIONID and h3.OBJECTHEADERTYPEID= -1899997952)
LEFT OUTER JOIN TPENDINGALLOCATION h4 ON(h3.ALLOTEDALLOCATIONID= h4.PREALLOTEDALLOCATIONID and h4.OBJECTHEADERTYPEID= -1899997952)
LEFT OUTER JOIN TPENDINGALLOCATION h5 ON(h4.ALLOTEDALLOCATIONID= h5.PREALLOTEDALLOCATIONID and h5.OBJECTHEADERTYPEID= -1899997952)
,mallocation mc, MBIZTRANSACTIONTYPE t,MPARTY pb,mitem i
              where 1=1
and c.DOCUMENTID= d.DOCUMENTID
              and mc.allocationid= d.allocationid
              and t.BIZTRANSACTIONTYPEID = d.BIZTRANSACTIONTYPEID
and d.PARTYID  =pb.PARTYID
and i.ITEMID =c.ITEMID";
                // Request criteria are applied first, then the user criteria from LoginDTO, and
                // the ORDER BY is appended only after both so the added conditions stay in the
                // WHERE clause.
                Sql = ApplyMISReport(Sql, CriteriaDTO, LoginDTO);

                // Replace UserCriteria
                Sql = ApplyMISReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Sorts by allocation name, then newest document date and number first, then
                // amendment number.
                Sql += " order by mc.allocationname, d.DocumentDate desc,ISNULL(d.DocumentNumber,'') desc, ISNULL(cast(d.AMENDMENTSLNO as varchar(220)),'')";
                // The SQL is built even when Count is true but is only executed on this branch.
                if (!Count)
                {
                    // Runs in the DAL's current session without a Commit here, unlike the other
                    // query methods in this class.
                    return GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<MISReportDTO>(Sql, LoginDTO,-1, -1);

                }
                else
                {
                    // The count branch returns a single default-constructed MISReportDTO.
                    List<MISReportDTO> MISReportDTOList = new List<MISReportDTO>();
                    MISReportDTO MISReportDTO = new MISReportDTO();
                    MISReportDTOList.Add(MISReportDTO);
                    return MISReportDTOList;
                }
            }



            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Maps report criteria onto the document header d, business transaction type t and
        /// allocation mc aliases defined in GetMISReport's query.
        /// </summary>
        public string ApplyMISReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] Criterias = new string[,] { { "OUId", "d.OUId" }, 
                                                          { "BIZTransactionClassId", "t.BIZTransactionClassId" },
                                                          { "BIZTransactionSubClassId", "t.BIZTransactionSubClassId" },
                                                          { "BIZTransactionId", "t.BIZTransactionId" },
                                                          { "BiztransactionTypeid", "t.BiztransactionTypeid" }, 
                                                          { "AllocationId", "mc.AllocationId" }, 
                                                          { "FromDocumentNumber", "d.DocumentNumber" }, 
                                                          { "ToDocumentNumber", "d.DocumentNumber"} }; 

                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, Criterias, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception ExceptionMessage)
            {
                throw ExceptionMessage;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
    }
}

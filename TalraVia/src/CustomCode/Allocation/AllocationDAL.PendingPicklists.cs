/*
 * Builds the pending-allocation picklist queries of AllocationDAL as text and runs them through
 * the generic NHibernate DAL. GetWorkOrderAmendmentAllocation uses HQL on entity properties; the
 * other loaders use SQL over tables and views. Each SQL loader starts from a fixed query and scans
 * the criteria for control values that fill text placeholders. It then passes the text through its
 * own Apply method, whose field map ties criteria names to that query's aliases, and only after
 * that appends grouping. Filters must be in the text before any group by or subquery-closing text
 * is added, and a map is usable only with the aliases of its own query.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using TalraVia.Poco;
using TalraVia.DTO.Allocation;
using TalraVia.DTO.MMHead;

using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;


using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

namespace TalraVia.CustomCode.Allocation
{
    public partial class AllocationDAL : IAllocationDAL
    {
        /// <summary>
        /// Maps criteria field names to columns under the aliases d, b, a, dtl, partybranch, gcm
        /// and city, so the Hql passed in must declare those aliases. With a null CriteriaDTO the
        /// text comes back unchanged. The helper is created per call and released in finally.
        /// </summary>
        public string ApplyGetPendingNewSources(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the column expression handed to
                    // ApplyCriteria; for example, a criterion named WarpTypeId is tied to
                    // gcm.GCMID and CityId to city.CITYID.
                    String[,] FieldDefination = { 
                                                  { "BizTransactionClassId","d.BIZTRANSACTIONCLASSID"},
                                                  { "HeaderName","b.DOCUMENTNUMBER"},
                                                  { "Nature","a.ALLOCATIONNATURE"},
                                                  { "BizTransactionTypeId","a.BizTransactionTypeId"},
                                                  { "ObjectHeaderTypeId","a.ObjectHeaderTypeId"},
                                                  { "ObjectHeaderId","a.ObjectHeaderId"},
                                                  { "ObjectTypeId","a.ObjectTypeId"},
                                                  { "ObjectId","a.ObjectId"},
                                                  { "ProcessId","a.ProcessId"},
                                                  { "ItemId","dtl.ItemId"},
                                                  { "PartyBranchId","partybranch.PARTYBRANCHID"},
                                                  { "WarpTypeId","gcm.GCMID"},
                                                  { "CityId","city.CITYID"},
                                                };
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, FieldDefination, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Loads Allocation entities whose five ids all match the arguments exactly. The query is
        /// HQL over entity properties such as BizTransactionType.Id, not table columns. The leading
        /// 1=1 lets every condition begin with "and".
        /// </summary>
        public IList<Poco.Allocation> GetWorkOrderAmendmentAllocation(int BIZTransactionTypeId, int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectTypeId, int ObjectId, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                string Query = @"Select  
                allocation  
                from   
                Allocation allocation
                where  
                1=1  
                and allocation.BizTransactionType.Id = :biztransactiontypeid 
                and allocation.ObjectHeaderType.Id = :objectheadertypeid  
                and allocation.ObjectHeaderId = :objectheaderid  
                and allocation.ObjectType.Id = :objecttypeid  
                and allocation.ObjectId = :objectid 
";

                // The name and value arrays are paired by position, so a new parameter needs an
                // entry at the same index in both arrays and a matching :name in the query.
                string[] ParameterName = { "biztransactiontypeid", "objectheadertypeid", "objectheaderid", "objecttypeid", "objectid" };
                object[] ParameterValue = { BIZTransactionTypeId, ObjectHeaderTypeId, ObjectHeaderId, ObjectTypeId, ObjectId };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, ParameterName, ParameterValue);

                return GenericDAL.GetGenericCriteriaLoadQuery<Poco.Allocation>(Query, LoginDTO, -1);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {

                CommonFunctionFrameDAL = null;
                GenericDAL = null;
            }
        }

        /// <summary>
        /// Pairs each pending line "a" with every pending line "sa" of the same item and SKU,
        /// keeping only pairs where both pending quantities are above 0. For example, one "a" line
        /// with pending 10 and two "sa" lines with 4 and 6 give two rows, each with
        /// AllocationQuantity 10 and BPendingQuantity 4 or 6. Item, SKU and transaction type
        /// lookups are inner joins on "a".
        /// </summary>
        public List<AllocationNewDTO> GetPendingForContract(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            try
            {
                string Hql = " ";

                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                Hql = @"SELECT
                    a.DOCUMENTNUMBER AS HeaderName,
                    a.HeaderDate AS HeaderDate,
                    a.RefNumber AS RefNumber,
                    a.RefDate AS RefDate,
                    a.AllocationObjectHeaderId AS AllocationObjectHeaderId, 
                    a.itemid as ItemId,
                    ITT.itemcode as ItemCode,
                    ITT.itemname as ItemName,
                    a.skuid as SKUId,
                    skk.skucode as SKUCode,
                    skk.SKUNAME as SKUName,
                    a.PENDINGQUANTITY as AllocationQuantity,
                    sa.AllocationObjectHeaderId as BDocumentId,        
                    sa.ObjectId as BDocumentDetailId,
                    sa.documentnumber				as BDocumentNumber,
                    sa.HeaderDate					as BDocumentDate,
                    sa.pendingquantity				as BPendingQuantity
                    FROM
                    VPendingALLOCATIONitemDETAIL a,
                    VPendingALLOCATIONitemDETAIL sa,
                    MITEM ITT, MSKU SKK, MBIZTRANSACTIONTYPE mbizTYP
                    WHERE  1 = 1
                    and(a.itemid= sa.itemid and a.skuid= sa.skuid and a.itemid= ITT.ITEMID and SKK.SKUID= a.skuid)
                    and mbizTYP.BIZTRANSACTIONTYPEID=a.biztransactiontypeid
                    AND A.PENDINGQUANTITY > 0   
                    AND sA.PENDINGQUANTITY > 0    
";

                // Criteria are applied twice: first the caller's, then the user's own criteria
                // from LoginDTO. Both sets use the same map, so each can only narrow the result
                // further.
                Hql = ApplyGetPendingForContract(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyGetPendingForContract(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Period and OU come from the login's working period and OU and are tested on the
                // transaction type of the "a" side.
                Hql = Hql + " and mbizTYP.PERIODID=" + LoginDTO.WorkPeriodId.ToString();
                Hql = Hql + " and mbizTYP.OUID=" + LoginDTO.WorkOUId.ToString();
                return GenericDAL.ExceuteSelectQuery<AllocationNewDTO>(Hql, LoginDTO, -1);

            }
            catch (Exception Ex)
            {
                // GenericDAL is still null if its constructor threw, so Rollback runs only on a
                // DAL that was created.
                if (GenericDAL != null)
                {
                    GenericDAL.Rollback();
                }

                throw Ex;
            }
            finally
            {
                GenericDAL = null;
            }
        }

        /// <summary>
        /// Load* keys filter the "a" side, through mbizTYP and a.ALLOCATIONNATURE. Multi* keys and
        /// PartyId filter the "sa" side, so the two halves of each pair can be restricted
        /// separately.
        /// </summary>
        public string ApplyGetPendingForContract(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    String[,] FieldDefination = { 
                                                 {"LoadBizTransactionId","mbizTYP.BIZTRANSACTIONID"},
                                                {"MultiBizTransactionId","sa.biztransactiontypeid"},
                                                {"LoadAllocationNature","a.ALLOCATIONNATURE"},
                                                { "MultiAllocationNature","sa.ALLOCATIONNATURE"},
                                                {"PartyId","sa.partyid"}
                                                };
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, FieldDefination, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Lists items whose transaction rates exceed the party's item rate on the document date,
        /// summed per item. Quantity totals TRANSACTIONACTUALQUANTITY. Difference totals the
        /// per-line rate gaps and is not weighted by quantity. For example, an item with lines at
        /// rates 10 and 9 and a party rate of 8 gives (8-10)+(8-9) = -3, so it is listed.
        /// </summary>
        public List<RateDifferenceDTO> GetSupplementaryInvoicePicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDAL = null;

            try
            {
                // ModuleTag defaults to 0. If several moduletag attributes appear, the last one
                // read wins. A non-numeric value makes Convert.ToInt32 throw into the catch below.
                int ModuleTag = 0;
                String Hql;

                if (CriteriaDTO != null)
                {
                    for (int SectionLoop = 0; SectionLoop < CriteriaDTO.SectionCriteriaList.Count; SectionLoop++)
                    {
                        for (int AttributeLoop = 0; AttributeLoop < CriteriaDTO.SectionCriteriaList[SectionLoop].AttributesCriteriaList.Count; AttributeLoop++)
                        {
                            // Field names are compared in lower case, so "ModuleTag" and
                            // "moduletag" both match.
                            if (CriteriaDTO.SectionCriteriaList[SectionLoop].AttributesCriteriaList[AttributeLoop].FieldName.ToLower() == "moduletag")
                            {
                                ModuleTag = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SectionLoop].AttributesCriteriaList[AttributeLoop].FieldValue);
                            }
                        }
                    }
                }

                Hql = " ";

                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Each line B of header A is left-joined to the party item rate D whose
                // EFFECTIVEFROM..EFFECTIVETO range covers the document date. A line with no such
                // rate stays in the result with D.RATE null. The :replacetag placeholder sits both
                // in the MITEMPARTY join and at the end of the WHERE clause.
                Hql = @"SELECT                
                    B.ITEMID as ItemId,   
                    G.ITEMCODE as ItemCode,
                    G.ITEMNAME as ItemName,
                    sum(B.TRANSACTIONACTUALQUANTITY) as Quantity, 
                    H.UOMCODE as UOM,
                    G.MATERIALACCOUNTID as MaterialAccountId,   
                    I.CURRENCYCODE as CurrencyCode,           
                    sum(isnull(D.RATE,0)-B.RATE) as Difference   
                    from 
                      TMMHEAD A    left outer join TMMDETAIL B ON (A.DOCUMENTID = B.DOCUMENTID)
                    left outer join MITEMPARTY C ON ( A.PARTYID=C.PARTYID AND B.ITEMID = C.ITEMID :replacetag )
                    left outer join MITEMPARTYDETAIL D ON (C.ITEMPARTYID = D.ITEMPARTYID AND D.EFFECTIVEFROM <= A.DOCUMENTDATE AND D.EFFECTIVETO >= A.DOCUMENTDATE)
                    left outer join TMMDETAIL pd on (D.DOCUMENTDETAILID =pd.DOCUMENTDETAILID )
                    left outer join TMMHEAD pm on (pm.DOCUMENTID =pd.DOCUMENTID ),
                    MACCOUNT E,MBIZTRANSACTIONTYPE F,MITEM G,MUOM H,MCURRENCY I,MUSER J ,MBIZTRANSACTIONCLASS bclass
                    WHERE 
                    A.BIZTRANSACTIONTYPEID = F.BIZTRANSACTIONTYPEID
                    and bclass.BIZTRANSACTIONCLASSID=f.BIZTRANSACTIONCLASSID
                    AND A.PARTYID = E.ACCOUNTID
                    AND B.ITEMID = G.ITEMID 
                    AND B.TRANSACTIONRATEUOMID = H.UOMID 
                    AND B.TRANSACTIONCURRENCYID = I.CURRENCYID 
                    AND A.INCHARGEID = J.USERID         :replacetag 
";


                // Criteria are applied while :replacetag is still plain text and before group by
                // is appended, so their conditions stay inside the WHERE clause.
                Hql = ApplyGetSupplementaryInvoicePicklist(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyGetSupplementaryInvoicePicklist(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);



                // String.Replace swaps every occurrence, so both placeholder positions get the
                // same filter. For example, ModuleTag 2 puts "AND C.ITEMPARTYTYPE=2" in the join
                // and in the WHERE clause.
                if (ModuleTag == 0)
                {
                    Hql = Hql.Replace(":replacetag", "AND C.ITEMPARTYTYPE=0");
                }

                if (ModuleTag == 1)
                {
                    Hql = Hql.Replace(":replacetag", "AND C.ITEMPARTYTYPE=1");
                }

                if (ModuleTag == 2)
                {
                    Hql = Hql.Replace(":replacetag", "AND C.ITEMPARTYTYPE=2");
                }

                if (ModuleTag == 3)
                {
                    Hql = Hql.Replace(":replacetag", "AND C.ITEMPARTYTYPE=3");
                }

                // The group by must list every non-aggregated select column. Adding a column to
                // the select needs a matching entry here.
                Hql = Hql + " group by   B.ITEMID ,      G.ITEMCODE,   G.ITEMNAME ,   H.UOMCODE ,   I.CURRENCYCODE,G.MATERIALACCOUNTID ";

                // isnull treats a missing party rate as 0. For example, D.RATE null and B.RATE 10
                // gives -10, so the item is kept. The select column above uses the same isnull, so
                // the reported Difference matches this total.
                Hql = Hql + " having sum(isnull(D.RATE,0)-B.RATE) < 0 ";


                return GenericDAL.ExceuteSelectQuery<RateDifferenceDTO>(Hql, LoginDTO, -1);
            }
            catch (Exception Ex)
            {
                if (GenericDAL != null)
                {
                    GenericDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {

                GenericDAL = null;
            }
        }

        /// <summary>
        /// Maps criteria names to this query's aliases A, B and F. Both ends of the period range
        /// map to A.DOCUMENTDATE, both ends of the document-number range map to A.DOCUMENTNUMBER,
        /// and UserId maps to the header's INCHARGEID.
        /// </summary>
        public String ApplyGetSupplementaryInvoicePicklist(String Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    String[,] FieldDefination = { 
                                                { "BizTransactionId","F.BIZTransactionId"},
                                                { "BIZTransactionTypeId","A.BIZTRANSACTIONTYPEID"},
                                                { "BIZTransactionClassId","F.BIZTRANSACTIONCLASSID"},
                                                { "BIZTransactionSubClassId","F.BIZTRANSACTIONSUBCLASSID"},
                                                { "OUId","a.OUId"},
                                                {"PartyId","A.PARTYID"},
                                                { "PeriodId","A.PERIODID"},
                                                { "PeriodFromDate","A.DOCUMENTDATE"},
                                                { "PeriodToDate","A.DOCUMENTDATE"},
                                                { "FromDocumentNumber","A.DOCUMENTNUMBER"},
                                                { "ToDocumentNumber","A.DOCUMENTNUMBER"},
                                                { "ItemId","B.ITEMID"},
                                                { "UserId","A.INCHARGEID"}                                                                                           
                                                };
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, FieldDefination, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns one page of pending allocations, grouped per document or per document and item.
        /// Control values read from the criteria shape the query text. Three placeholders are
        /// filled, then filters are appended to the inner subquery, the subquery is closed as x,
        /// and the grouping chosen by ItemWiseTag is added. The page is read with FirstNumber and
        /// MaxResult and then committed.
        /// </summary>
        public List<AllocationNewDTO> LoadFromAllocationPicklist(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            List<AllocationNewDTO> AllocationNewDTOList = new List<AllocationNewDTO>();


            try
            {
                // Defaults mean "no filter": OUId -1 skips the OU condition, empty HeaderName and
                // ItemCode skip the LIKE searches, and LoadForBizTypeId 0 uses the plain
                // pending-quantity test. ItemWiseTag 1 groups per document.
                int OUId = -1;
                int ItemWiseTag = 1;

                string HeaderName = "";

                string ItemCode = "";


                string ItemString = "";

                int ShowOnlyAvailbleToWork = 0;
                int LoadForBizTypeId = 0;

                if (CriteriaDTO != null)
                {
                    for (int SectionLoop = 0; SectionLoop < CriteriaDTO.SectionCriteriaList.Count; SectionLoop++)
                    {
                        for (int AttributeLoop = 0; AttributeLoop < CriteriaDTO.SectionCriteriaList[SectionLoop].AttributesCriteriaList.Count; AttributeLoop++)
                        {
                            // Every attribute is checked against each control name. A later
                            // attribute with the same name overwrites an earlier value.
                            if (CriteriaDTO.SectionCriteriaList[SectionLoop].AttributesCriteriaList[AttributeLoop].FieldName.ToLower() == "ouid")
                            {
                                OUId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SectionLoop].AttributesCriteriaList[AttributeLoop].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[SectionLoop].AttributesCriteriaList[AttributeLoop].FieldName.ToLower() == "itemwisetag")
                            {
                                ItemWiseTag = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SectionLoop].AttributesCriteriaList[AttributeLoop].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[SectionLoop].AttributesCriteriaList[AttributeLoop].FieldName.ToLower() == "headername")
                            {
                                HeaderName = Convert.ToString(CriteriaDTO.SectionCriteriaList[SectionLoop].AttributesCriteriaList[AttributeLoop].FieldValue);
                            }

                            if (CriteriaDTO.SectionCriteriaList[SectionLoop].AttributesCriteriaList[AttributeLoop].FieldName.ToLower() == "itemcode")
                            {
                                ItemCode = Convert.ToString(CriteriaDTO.SectionCriteriaList[SectionLoop].AttributesCriteriaList[AttributeLoop].FieldValue);
                            }

                            // The itemname value goes into ItemCode as well, so whichever of
                            // itemcode or itemname comes last becomes the search text. The LIKE
                            // filter below then matches it against both item code and item name.
                            if (CriteriaDTO.SectionCriteriaList[SectionLoop].AttributesCriteriaList[AttributeLoop].FieldName.ToLower() == "itemname")
                            {
                                ItemCode = Convert.ToString(CriteriaDTO.SectionCriteriaList[SectionLoop].AttributesCriteriaList[AttributeLoop].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[SectionLoop].AttributesCriteriaList[AttributeLoop].FieldName.ToLower() == "showonlyavailbletowork")
                            {
                                ShowOnlyAvailbleToWork = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SectionLoop].AttributesCriteriaList[AttributeLoop].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[SectionLoop].AttributesCriteriaList[AttributeLoop].FieldName.ToLower() == "loadforbiztypeid")
                            {
                                LoadForBizTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SectionLoop].AttributesCriteriaList[AttributeLoop].FieldValue);
                            }
                        }
                    }
                }


                // ItemWiseTag 0 adds the item and SKU columns to the outer select, with each row's
                // own quantity as AllocationQuantity. These columns pair with the item-level group
                // by below.
                if (ItemWiseTag == 0)
                {
                    ItemString = ",ItemId,ItemCode,ItemName,SKUId,SKUCode,SKUName,AllocationTotalQuantity as AllocationQuantity";
                }


                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The inner query reads tPendingallocation. TMMHEAD is joined only for rows of one
                // fixed header type. pdtl picks one posted indent detail per indent header whose
                // indent detail does not have RELEASESTATUS 5, and pdtlmin takes the lowest
                // routing serial in that combined indent. The availability test applies only to
                // the one transaction class named by id; other classes pass it. The inner query is
                // left open so filters can be appended before " ) x ".
                string Hql = @"Select  
                HeaderName,AllocationObjectHeaderId,HeaderDate,DocumentAllocationId,
                DocumentAllocationName,isnull(RefNumber,'') as RefNumber,RefDate,sum(AllocationTotalQuantity) as AllocationTotalQuantity,
                PartyId,PartyName,PartyBranchId, PartyBranchName,ModifiedBy :replacestring 
                from
                (
                Select    
                a.DOCUMENTNUMBER as HeaderName, 
                a.OBJECTHEADERID as AllocationObjectHeaderId,  
                a.DOCUMENTDATE as HeaderDate, 
                a.headerallocationid as DocumentAllocationId, 
                mal.ALLOCATIONNAME as DocumentAllocationName,  
                a.PARTYREFERENCENUMBER as RefNumber, 
                a.PARTYREFERENCEDATE as RefDate, 
                a.QUANTITY     as AllocationTotalQuantity,
                party.PARTYID as PartyId,
                party.PARTYNAME as PartyName, 
                partybranch.PARTYBRANCHID as PartyBranchId,
                partybranch.PARTYBRANCHNAME as PartyBranchName,
                mod.USERNAME as ModifiedBy,a.ItemId,item.ItemCode,item.ITEMNAME,a.SKUID,sku.SKUCODE,sku.SKUNAME,isnull(mmhead.StoreId,-1) as StoreId
                from      
                tPendingallocation a 
                left outer join TMMHEAD mmhead on( a.OBJECTHEADERTYPEID	=-1899997952 and a.OBJECTHEADERID=mmhead.DocumentId)

                --Added by Jordan for Redmine  Bug #35796 on 07th July 2022
                --outer apply(select pdtl.* from TPOSTEDINDENTDETAIL pdtl WHERE pdtl.INDENTDETAILID=a.OBJECTID and a.OBJECTTYPEID=-1899997529) pdtl,  
                -- OUTER apply(SELECT pdtl.*  
                --                  FROM   TPOSTEDINDENTDETAIL pdtl,  
                --                         TINDENTDETAIL inddtl  
                --                  WHERE  pdtl.INDENTDETAILID = a.OBJECTID  
                --                         AND a.OBJECTTYPEID = -1899997529  
                --                         AND pdtl.INDENTDETAILID = inddtl.INDENTDETAILID and inddtl.RELEASESTATUS<>5) pdtl,  

                 --Done by Jordan Since Now we get Indent Id and Find IndentDetail ..In Old From IndentDetail We get but in Pending Allocation some time output is posted sonme time not
                 --Done by Jordan on 26-Aug-2023

                     OUTER apply(SELECT top(1) pdtl.*   
                          FROM TPOSTEDINDENTDETAIL pdtl, 
                                 TINDENTDETAIL inddtl 
                          WHERE pdtl.Indentid = a.Objectheaderid 
                                 AND a.OBJECTHEADERTYPEID = -1899997569 
                                 AND pdtl.indentid = inddtl.indentid 
                                 and inddtl.RELEASESTATUS<>5) pdtl   

                   OUTER apply(SELECT min(pdtlmin.ROUTINGDETAILSLNO) ROUTINGDETAILSLNO
                    FROM TPOSTEDINDENTDETAIL pdtlmin
                       where pdtlmin.COMBINEINDENTID= pdtl.COMBINEINDENTID) pdtlmin,   

                MBIZTRANSACTIONTYPE c,
                MBIZTRANSACTIONCLASS d,
                MBIZTRANSACTION biz, 
                MPARTY party,
                MPARTYBRANCH partybranch,
                MALLOCATION mal,
                MUSER mod,
                MITEM item,MSKU sku
                :loadfrombiztype  
                where 1=1   
                and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID  and
                c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID  and 
                c.BIZTRANSACTIONID=biz.BIZTRANSACTIONID  
                and a.PARTYBRANCHID = partybranch.PARTYBRANCHID 
                and a.ITEMID = item.ITEMID 
                and a.SKUID = sku.SKUID 
                and partybranch.PARTYID=party.PARTYID
                and mal.ALLOCATIONID=a.HEADERALLOCATIONID
                and mod.USERID=a.CREATEDBYID    
               
                --Added by Jordan for Redmine  Bug #35796 on 07th July 2022
                 and  ( (d.BIZTRANSACTIONCLASSID<>-1399999908) or (d.BIZTRANSACTIONCLASSID=-1399999908 and  ( (pdtl.INDENTID=pdtl.COMBINEINDENTID) OR  ((ISNULL(pdtl.AVAILABLETOWORK,0)>0 ) or :showonlyavailbletowork=1  OR ISNULL(pdtlmin.ROUTINGDETAILSLNO,1)=pdtl.ROUTINGDETAILSLNO)))  or (pdtl.AVAILABLETOWORK is null)     )
                -- and     ISNULL( pdtl.INDENTID,-1)  <>-1--Closed Bug #37274 closed workorder not to be issued + \r\n;
                 and - 1 <> CASE WHEN d.BIZTRANSACTIONCLASSID<>-1399999908 THEN -2100000000 ELSE ISNULL(pdtl.INDENTID,-1) END--Closed Bug #37274 closed workorder not to be issued
";




                // An empty ItemString removes the placeholder and leaves a select at document
                // level only.
                Hql = Hql.Replace(":replacestring", ItemString);
                // A value of 1 turns ":showonlyavailbletowork=1" into "1=1", so rows of the class
                // named by id pass whatever their available quantity. A value of 0 gives "0=1" and
                // leaves only the other branches.
                Hql = Hql.Replace(":showonlyavailbletowork", ShowOnlyAvailbleToWork.ToString());
                // With a target type set, MBIZTRANSACTIONTYPE joins the FROM list as loadtotype. A
                // row is then kept if any pending bucket (good, rejected, rework or other) is
                // above 0 while the matching flag on loadtotype is 0. Without a target, only
                // pendingquantity above 0 is required.
                if (LoadForBizTypeId != 0)
                {
                    Hql = Hql.Replace(":loadfrombiztype", ",MBIZTRANSACTIONTYPE Loadtotype");
                    Hql = Hql + @"
and((loadtotype.isgoodquantity = 0  and a.pendingquantity > 0)
                                            or(loadtotype.isrejectedquantity = 0 and a.pendingrejectedquantity > 0)
                                            or(loadtotype.isreworkquantity = 0 and a.pendingreworkquantity > 0)
                                            or(loadtotype.isotherquantity = 0 and a.pendingotherquantity > 0)) 
";
                }
                else
                {
                    Hql = Hql.Replace(":loadfrombiztype", "");
                    Hql = Hql + @"
 and a.pendingquantity > 0
";
                }

                // For example, OUId 12 appends " and (a.OUID =12)".
                if (OUId != -1)
                {
                    Hql = Hql + " and (a.OUID =" + OUId.ToString() + ")";
                }

                // Only the caller's criteria are mapped here, and they are added inside the
                // subquery, ahead of the closing " ) x ".
                Hql = ApplyLoadFromAllocationPicklist(Hql, CriteriaDTO, LoginDTO);

                if (HeaderName != "")
                {
                    // Each single quote is doubled so the value stays inside the quoted pattern.
                    // For example, A'B becomes '%A''B%'.
                    string SafeHeaderName = HeaderName.Replace("'", "''");
                    Hql = Hql + " and (a.DOCUMENTNUMBER like '%" + SafeHeaderName + "%' or a.PARTYREFERENCENUMBER like '%" + SafeHeaderName + "%')";
                }

                if (ItemCode != "")
                {
                    string SafeItemCode = ItemCode.Replace("'", "''");
                    Hql = Hql + " and (item.ItemCode like '%" + SafeItemCode + "%' or item.ItemName like '%" + SafeItemCode + "%')";
                }


                // Closes the inner subquery as x. Any row filter added after this line would fall
                // outside it.
                Hql = Hql + " ) x ";
                // For example, a document with item rows of quantity 5 and 3 gives one row with
                // AllocationTotalQuantity 8 when ItemWiseTag is 1. Item-wise grouping also
                // includes AllocationTotalQuantity, so it returns two rows, with
                // AllocationQuantity 5 and 3.
                if (ItemWiseTag == 1)
                {
                    Hql = Hql + @"group by 
        HeaderName,AllocationObjectHeaderId,HeaderDate,DocumentAllocationId,
        DocumentAllocationName,RefNumber,RefDate,
        partyid,partyname,partybranchid, partybranchname,modifiedby 
        order by  x.HeaderName
";
                }
                else
                {
                    Hql = Hql + @"group by 
         HeaderName,AllocationObjectHeaderId,HeaderDate,DocumentAllocationId,
         DocumentAllocationName,RefNumber,RefDate,
         partyid,partyname,partybranchid, partybranchname,modifiedby,ItemId,ItemCode,ItemName,SKUId,SKUCode,SKUName,AllocationTotalQuantity 
          order by  x.HeaderName
";
                }

                // FirstNumber and MaxResult select the page. Commit runs only after a successful
                // read; a failure goes to Rollback in the catch.
                AllocationNewDTOList = GenericDAL.ExceuteSelectQuery<AllocationNewDTO>(Hql, LoginDTO, FirstNumber, MaxResult);
                GenericDAL.Commit();
                return AllocationNewDTOList;
            }
            catch (Exception Ex)
            {
                if (GenericDAL != null)
                {
                    GenericDAL.Rollback();
                }

                throw Ex;
            }
            finally
            {
                AllocationNewDTOList = null;
                GenericDAL = null;
            }
        }

        /// <summary>
        /// Maps criteria names to this query's aliases. StoreId uses the same
        /// isnull(mmhead.StoreId,-1) expression as the inner select, so rows without a matching
        /// head are tested as -1. loadforbiztypeid targets the loadtotype alias, which exists only
        /// when LoadForBizTypeId is non-zero. ObjectTypeId and indentobjecttypeid both map to
        /// a.ObjectTypeId.
        /// </summary>
        public String ApplyLoadFromAllocationPicklist(String Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    String[,] FieldDefination = { 
                                                  { "BizTransactionClassId","d.BIZTRANSACTIONCLASSID"},
                                                  { "BizTransactionSubClassId","c.BIZTRANSACTIONSUBCLASSID"},
                                                  { "HeaderIndentName","a.DOCUMENTNUMBER"},
                                                  { "Nature","a.ALLOCATIONNATURE"},
                                                  { "BizTransactionTypeId","a.BizTransactionTypeId"},
                                                  { "ObjectHeaderTypeId","a.ObjectHeaderTypeId"},
                                                  { "ObjectHeaderId","a.ObjectHeaderId"},
                                                  { "ObjectTypeId","a.ObjectTypeId"},
                                                  { "indentobjecttypeid","a.ObjectTypeId"},
                                                  { "ObjectId","a.ObjectId"},
                                                  { "ProcessId","a.ProcessId"},
                                                  { "ItemId","a.ItemId"},
                                                  { "PartyId","party.PARTYID"},
                                                  { "DocumentId","a.OBJECTHEADERID"},
                                                  { "BizTransactionId","biz.BIZTRANSACTIONID"},
                                                  { "loadforbiztypeid","loadtotype.BIZTRANSACTIONTYPEID"},
                                                  { "IndentId","ind.INDENTID"},
                                                  { "PeriodFromDate","a.DOCUMENTDATE"},
                                                  { "PeriodToDate","a.DOCUMENTDATE"},
                                                  { "StoreId","isnull(mmhead.StoreId,-1)"}
                                                  
                                                };
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, FieldDefination, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }


    }
}

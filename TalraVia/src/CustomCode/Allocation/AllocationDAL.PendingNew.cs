/*
 * Builds and runs the SQL that lists pending allocations a new transaction can draw on, and
 * returns the rows as AllocationNewDTO objects. Oracle logins are handed to GetPendingNewOracle at
 * once; for any other database, the criteria fields are read into local filter values, keeping the
 * first value for most keys. One of several query texts is then chosen, by object header type and
 * by the needall and ismultiple/combineindent flags. Placeholders and appended conditions are
 * filled in from those values, and the text passes through CommonDAL and ApplyGetPendingNewSource
 * before GenericDAL runs it. EscapeSqlText and SanitizeIdList clean user text and id lists before
 * they are spliced into the SQL.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ORM = Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia;
using TalraVia.DTO.Allocation;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;


namespace TalraVia.CustomCode.Allocation
{
    public partial class AllocationDAL : IAllocationDAL
    {
        /// <summary>
        /// Summary/Purpose : for getting the Pending Allocation for New Transaction
        /// 
        /// </summary>
        /// <param name="CriteriaDTO">All about WHERE Condition</param>
        /// <param name="LoginDTO">All about login for COMPANY/BRANCH detail and USER detail and Database Type </param>
        /// <returns>if Any kind of error comes then exception is thrown </returns>
        public List<AllocationNewDTO> GetPendingNew(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // GenericDAL runs the finished query at the end, and CommonDAL substitutes the named
            // parameters. Both are created before the try block, so the finally block can clear
            // them on every path, the Oracle return included.
            IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            // Stays null on the Oracle path, because the lazy-loading DAL is only built after the
            // database type check below.
            IGenericLazyLoadingFrameDAL GenericLazyDAL = null;

            try
            {
               

                
                // Oracle logins return here with the result of the separate Oracle method, so none
                // of the query building below, nor the transaction flag set next, applies to them.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    return GetPendingNewOracle(CriteriaDTO, LoginDTO);
                }
                string strQuery = " ";
               
                // The flag is set on LoginDTO before the lazy-loading DAL is built from it, so the
                // constructor already sees the value 1.
                LoginDTO.IsTransactionBeginRequired = 1;
                GenericLazyDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

         // Default query over TALLOCATION with pending rows from TPENDINGALLOCATION. Both the
         // MMHead and the Indent branches below overwrite it, so it reaches execution unchanged
         // only when the object header type matches neither. Its PreDocumentNumber and
         // PreDocumentModifiedBy columns come from the indpre subquery for three SelectionClassId
         // values and from PRE for every other value.
         strQuery = " Select\r\n                distinct a.ALLOCATIONID as AllocationId,a.ALLOCATIONNATURE as AllocationNature,\r\n                a.BIZTRANSACTIONTYPEID as BizTransactionTypeId,a.OBJECTHEADERID as AllocationObjectHeaderId,\r\n                a.OBJECTHEADERTYPEID as ObjectHeaderTypeId ,a.OBJECTID as AllocationObjectId,\r\n                a.OBJECTTYPEID as ObjectTypeId ,a.ALLOTEDALLOCATIONID as AllotedAllocationId,\r\n                a.OTHERQUANTITY as AllocationOtherQuantity,a.PROCESSID as ProcessId,\r\n                e.PENDINGQUANTITY as AllocationQuantity,e.PENDINGREJECTEDQUANTITY as AllocationRejectedQuantity,\r\n                e.PENDINGREWORKQUANTITY as AllocationReworkQuantity,e.PENDINGOTHERQUANTITY as AllocationOtherQuantity,a.ALLOCATIONTYPE as AllocationType\r\n                ,CASE WHEN(C.SelectionClassId = -1399999916) then isnull(indpre.DocumentNumber,'') else case when(c.SelectionClassId = -1399999908) then isnull(indpre.DocumentNumber,'') else case when(c.SelectionClassId = -1499999995) then isnull(indpre.DocumentNumber,'') else isnull(PRE.DocumentNumber,'') end end end as PreDocumentNumber\r\n                ,CASE WHEN(C.SelectionClassId = -1399999916) then isnull(indpre.DocumentModifiedBy,'') else case when(c.SelectionClassId = -1399999908) then isnull(indpre.DocumentModifiedBy,'') else case when(c.SelectionClassId = -1499999995) then isnull(indpre.DocumentModifiedBy,'') else isnull(PRE.DocumentModifiedBy,'') end end end as PreDocumentModifiedBy,\r\n                ISNULL(b.AMENDMENTSLNO,0) as AmendmentSlNo, isnull(stkpp.QUANTITY,0) as StockPositionQuantity\r\n                :HeaderReplacePart \r\n                from \r\n                TALLOCATION a \r\n                left outer join  TMMHEAD b on (a.OBJECTHEADERID=b.DOCUMENTID \r\n                and a.OBJECTHEADERTYPEID=:objectheadertypeid and a.OBJECTTYPEID=:objecttypeid) \r\n                left outer join  TMMDETAIL dtl on (b.DOCUMENTID=dtl.DOCUMENTID) \r\n                left outer join tstockposition stkpp on(dtl.ItemId=stkpp.itemid and  dtl.skuid=stkpp.skuid and  dtl.storeid=stkpp.storeid)\r\n\r\n               --  #region PRE\r\n\r\n                LEFT OUTER JOIN ( Select \r\n                mmhead.DOCUMENTID as DocumentId,\r\n                mmhead.DOCUMENTDATE as DocumentDate,\r\n                mmhead.DOCUMENTNUMBER as DocumentNumber,\r\n                mmhead.REFERENCENUMBER as DocumentReferenceNumber,\r\n                mmhead.REFERENCEDATE as DocumentReferenceDate,\r\n                mmhead.PARTYREFERENCENUMBER as DocumentPartyReferenceNumber,\r\n                mmhead.PARTYREFERENCEDATE as DocumentPartyReferenceDate,\r\n                allocation1.ObjectHeaderId as ObjectHeaderId,\r\n                allocation1.ObjectId as ObjectId,\r\n                muser.USERNAME as DocumentModifiedBy\r\n                from \r\n                TMMHead mmhead,TAllocation allocation, TAllocation allocation1,\r\n                TMMDetail tmmd,MUSER muser \r\n                where 1=1 \r\n                and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n                and mmhead.DOCUMENTID = allocation.ObjectHeaderId\r\n                and tmmd.DocumentId = mmhead.DOCUMENTID\r\n                and tmmd.DOCUMENTDETAILID = allocation.ObjectId\r\n                and allocation.ALLOCATIONID = allocation1.AllotedAllocationId\r\n                and allocation1.ObjectHeaderTypeId = -1899997952\r\n                and allocation1.ObjectTypeId = -1899997854\r\n                and allocation1.ALLOCATIONTYPE = 1\r\n                and allocation.ALLOCATIONTYPE = 0 and mmhead.MODIFIEDBYID=muser.USERID) PRE ON ( PRE.ObjectHeaderId = dtl.DocumentId and PRE.ObjectId = dtl.DocumentDetailId )\r\n\r\n                LEFT OUTER JOIN(Select\r\n                indent.IndentId as DocumentId,\r\n                indent.INDENTDATE as DocumentDate,\r\n                indent.IndentNumber as DocumentNumber,\r\n                indent.REFERENCENUMBER as DocumentReferenceNumber,\r\n                indent.REFERENCEDATE as DocumentReferenceDate,\r\n                allocation1.ObjectHeaderId as ObjectHeaderId,\r\n                allocation1.ObjectId as ObjectId,\r\n                muser.USERNAME as DocumentModifiedBy\r\n                from\r\n                TIndent indent, TAllocation allocation, TAllocation allocation1, Muser muser\r\n                where 1=1 \r\n                and indent.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n                and indent.IndentId = allocation.ObjectHeaderId\r\n                and allocation.AllocationId = allocation1.AllotedAllocationId\r\n                and allocation1.ObjectHeaderTypeId = -1899997952\r\n                and allocation1.ObjectTypeId = -1899997854\r\n                and allocation1.AllocationType = 1\r\n                and allocation.AllocationType = 0   and indent.MODIFIEDBYID= muser.USERID) indpre ON(indpre.ObjectHeaderId = dtl.DocumentId and indpre.ObjectId = dtl.DocumentDetailId)\r\n   \r\n                 --#endregion\r\n\r\n                left outer join  TINDENT ind   on (a.OBJECTHEADERID=ind.INDENTID\r\n                and a.OBJECTHEADERTYPEID=:objectheadertypeid and a.OBJECTTYPEID=:objecttypeid)\r\n                left outer join  TINDENTDETAIL inddtl on (  ind.INDENTID=inddtl.INDENTID)  \r\n                left outer join  TINDENTMATERIAL indmtl on (  inddtl.INDENTDETAILID=indmtl.INDENTDETAILID) \r\n\r\n                 , MBIZTRANSACTIONTYPE c, MBIZTRANSACTIONCLASS d,MBIZTRANSACTION biz, TPENDINGALLOCATION e :HeaderTablePart\r\n                where 1=1   \r\n                 and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID\r\n                 and c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID\r\n                 and c.BIZTRANSACTIONID=biz.BIZTRANSACTIONID\r\n                 and e.ALLOTEDALLOCATIONID =a.ALLOCATIONID            \r\n                 --and a.OBJECTID=dtl.DOCUMENTDETAILID                                    \r\n                 and e.PENDINGQUANTITY>0\r\n";

#region Variable Declaration
                // Each filter starts at a sentinel (empty string, 0 or -1) that the loop below
                // treats as "not yet read". Most keys are therefore taken from their first
                // occurrence, and a later one only if the earlier value happened to equal the
                // sentinel.
                string strBizTransactionClassId = "";
                int ObjectHeaderTypeId = 0;
                int ObjectTypeId = 0;
                int ItemWiseTagSectionApplicableYN = -1;
                string strHeaderSearch = "";
                int HeaderProcessId = 0;

                int WorkCenterId = 0;

                int Machinetypeid = 0;

                int Machineid = 0;
                int FabricId = 0;
                int MerchandiserId = 0;

                int ProcGroupCondition = 0;
                int NeedAll = 0;
                int Priority = 0;
                int PriorityActive = 0;
                int PartyBranchId = 0;
                int OrderId = 0;

                int Storeid = 0;

                int BeamTypetag = 0;
                int Beamtypeid = 0;
                string strPartyIdsearch = "";
                int Ouidid = 0;
                string strItemIds = "";
                string strIndentObjectTypeIds = "";
                // A fixed sentinel date. Day and month are both 1, so the same value results
                // whichever culture's day/month order Convert.ToDateTime applies.
                DateTime dtToDate = Convert.ToDateTime("1/1/1880");
                int Indentnature = 0;
                int IndentnatureActive = 0;
                int InchargeId = 0;
                int LoadForBizTypeId = 0;
                int ItemPartyTag = -1;
                int IsMultiple = 0;
                int IsCombineIndent = -1;
                string strItemCodeSearch = "";
                int FilterOnlyRemainingPackQty = 1;
                int searchAllocationId = -1;
                int FilterOuId = -1;
#endregion

#region Getting Values

                // A null CriteriaDTO skips the loop and leaves every filter at its sentinel. A
                // non-null one must carry a non-null SectionCriteriaList, with non-null
                // AttributesCriteriaList entries and FieldName values, or the loops throw.
                if (CriteriaDTO != null)
                {
                    // Every attribute of every section is visited in order. Field names are
                    // compared in lower case, so "ObjectHeaderTypeId" and "objectheadertypeid"
                    // both match the same branch.
                    for (int k = 0; k < CriteriaDTO.SectionCriteriaList.Count; k++)
                    {
                        for (int l = 0; l < CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList.Count; l++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "biztransactionclassid")
                            {
                                if (strBizTransactionClassId == "")
                                {
                                    // The first non-empty class id is kept. It is compared later
                                    // as an exact string, so its text form matters, not just its
                                    // numeric value.
                                    strBizTransactionClassId = Convert.ToString(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                                }
                             
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "objectheadertypeid")
                            {
                                if (ObjectHeaderTypeId == 0)
                                {
                                    // Guarded by the 0 sentinel. A first value of "0" followed by
                                    // "5" therefore ends as 5, while "5" followed by "7" stays 5.
                                    // Convert.ToInt32 throws on text that is not a number.
                                    ObjectHeaderTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "objecttypeid")
                            {
                                if (ObjectTypeId == 0)
                                {
                                    ObjectTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "itemwisetag")
                            {
                                if (ItemWiseTagSectionApplicableYN == -1)
                                {
                                    // -1 marks the key as absent. Any value read here, 0 included,
                                    // switches the MMHead header query to the item-wise column set
                                    // further down.
                                    ItemWiseTagSectionApplicableYN = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "headername")
                            {
                                if (strHeaderSearch == "")
                                {
                                    strHeaderSearch = Convert.ToString(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "headerprocessid")
                            {
                                if (HeaderProcessId == 0)
                                {
                                    HeaderProcessId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "workcenterid")
                            {
                                if (WorkCenterId == 0)
                                {
                                    WorkCenterId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                                }

                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "fabricid")
                            {
                                if (FabricId == 0)
                                {
                                    FabricId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                                }

                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "merchandiserid")
                            {
                                if (MerchandiserId == 0)
                                {
                                    MerchandiserId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                                }

                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "procgroupcondition")
                            {
                                if (ProcGroupCondition == 0)
                                {
                                    // Presence of the key alone sets the flag. The field value is
                                    // never read, so even a value of 0 turns the condition on.
                                    ProcGroupCondition = 1;
                                }
                            }

                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "needall")
                            {
                                if (NeedAll == 0)
                                {
                                    // Like procgroupcondition, needall is a presence flag. It
                                    // selects the detailed MMHead query instead of the grouped
                                    // header query.
                                    NeedAll = 1;
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "priority")
                            {
                                if (Priority == 0)
                                {
                                    // Priority records that the key was seen, while PriorityActive
                                    // holds the field value itself. Only the first priority entry
                                    // is used.
                                    Priority = 1;
                                    PriorityActive = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "partybranchid")
                            {
                                if (PartyBranchId == 0)
                                {
                                    PartyBranchId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "orderid")
                            {
                                if (OrderId == 0)
                                {
                                    OrderId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "machinetypeid")
                            {
                                if (Machinetypeid == 0)
                                {
                                    Machinetypeid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "machineid")
                            {
                                if (Machineid == 0)
                                {
                                    Machineid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "storeid")
                            {
                                if (Storeid == 0)
                                {
                                    Storeid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "beamtypetag")
                            {
                                if (BeamTypetag == 0)
                                {
                                    BeamTypetag = 1;
                                    Beamtypeid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "partyid")
                            {
                                // The partyid key and the partybranchparty.id key below share
                                // strPartyIdsearch, so whichever of the two appears first supplies
                                // the party filter.
                                if (strPartyIdsearch == "")
                                {
                                    strPartyIdsearch = Convert.ToString(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "partybranchparty.id")
                            {
                                if (strPartyIdsearch == "")
                                {
                                    strPartyIdsearch = Convert.ToString(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "ouid")
                            {
                                if (Ouidid == 0)
                                {
                                    Ouidid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "itemids")
                            {
                                if (strItemIds == "")
                                {
                                    strItemIds = CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue.ToString();
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "indentobjecttypeid")
                            {
                                if (strIndentObjectTypeIds == "")
                                {
                                    strIndentObjectTypeIds = CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue.ToString();
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "todate")
                            {
                                // Only replaced while the sentinel date is still in place, so the
                                // first todate entry wins.
                                if (dtToDate == Convert.ToDateTime("1/1/1880"))
                                {
                                    dtToDate = Convert.ToDateTime(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);

                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "indentnature")
                            {
                                // A separate active flag is used because 0 is a meaningful nature
                                // value. A first entry of 0 is kept and later entries are ignored.
                                if (IndentnatureActive == 0)
                                {
                                    Indentnature = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                                    IndentnatureActive = 1;
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "incharge")
                            {
                                if (InchargeId == 0)
                                {
                                    InchargeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "loadforbiztypeid")
                            {
                                if (LoadForBizTypeId == 0)
                                {
                                    LoadForBizTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "itempartytag")
                            {
                                if (ItemPartyTag == -1)
                                {
                                    ItemPartyTag = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "ismultiple")
                            {
                                // Unlike most keys there is no sentinel guard, so the last
                                // ismultiple entry wins. The Indent branch accepts only 0 or 1
                                // here.
                                IsMultiple = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "combineindent")
                            {
                                // Also last-one-wins. Only the value 0 changes the Indent query;
                                // the default -1 and any other value leave it alone.
                                IsCombineIndent = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "itemcode")
                            {
                                if (strItemCodeSearch == "")
                                {
                                    strItemCodeSearch = Convert.ToString(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "onlyremainingpackqty")
                            {
                                // Defaults to 1. Only an explicit 0 adds the good-quantity minus
                                // packed-quantity check to the grouped MMHead query.
                                FilterOnlyRemainingPackQty = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "allocationid")
                            {
                                // -1 means no allocation filter. The last allocationid entry wins.
                                searchAllocationId  = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldName.ToLower() == "filterouid")
                            {
                                 // Last-one-wins as well. Its value is applied to Ouidid after the
                                 // loop.
                                 FilterOuId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[l].FieldValue);
                                
                            }
                        }
                    }
                }

                // filterouid takes precedence over ouid. For example, ouid 10 with filterouid 20
                // leaves Ouidid at 20, while filterouid absent (-1) keeps 10.
                if (FilterOuId != -1)
                {
                    Ouidid = FilterOuId;
                }

#endregion End of Getting Values From Criteria

                // MMHead documents get one of two query shapes, chosen by NeedAll. Each fully
                // replaces the default text assigned above.
                if (ObjectHeaderTypeId == EntityConstant.ObjectMMHead)
                {
                    if (NeedAll == 0)
                    {
                        strQuery = "";
                        // Grouped header query with the pending table aliased as a, so later
                        // conditions must use a.PENDINGQUANTITY and not e.PENDINGQUANTITY. Header
                        // type and object type are fixed literals here, and the :loadfrombiztype
                        // placeholder in the FROM list is filled in below.
                        strQuery = "Select\r\n               :HeaderReplacePart \r\n            FROM   tpendingallocation a\r\n        LEFT OUTER JOIN tmmhead b\r\n                     ON(a.objectheaderid = b.documentid\r\n                          AND a.objectheadertypeid = -1899997952 \r\n                          AND a.objecttypeid = -1899997854) \r\n         left outer join TMMDETAIL dtl on(b.DOCUMENTID= dtl.DOCUMENTID) \r\n         left outer join mparty party on(B.PARTYID= party.PARTYID) \r\n\r\n         left outer join MITEM ITEM on(dtl.itemid= ITEM.itemid) \r\n         left outer join muom UOM on(ITEM.STOCKUOMID= UOM.uomid) \r\n\r\n        outer apply(select SUM(packdtl.GOODQUANTITY) GOODQUANTITY from TPACKDETAIL packdtl \r\n        where packdtl.documentdetailid = dtl.documentdetailid)packdtl \r\n\r\n         left outer join  TINDENT ind   on(a.OBJECTHEADERID= ind.INDENTID   and \r\n         a.OBJECTHEADERTYPEID= -1899997952 and a.OBJECTTYPEID= -1899997854) ,\r\n\r\n        mbiztransactiontype c, \r\n        mbiztransactionclass d, \r\n        mbiztransaction biz, \r\n        --mparty party, \r\n        mpartybranch partybranch, \r\n        mallocation mal, \r\n        muser mod\r\n       :loadfrombiztype\r\n         WHERE  1 = 1 \r\n        AND a.biztransactiontypeid = c.biztransactiontypeid \r\n        AND c.biztransactionclassid = d.biztransactionclassid \r\n        AND c.biztransactionid = biz.biztransactionid \r\n        --and a.ALLOTEDALLOCATIONID = a.ALLOCATIONID \r\n        --AND partybranch.partyid = party.partyid \r\n        AND partybranch.partybranchid = a.partybranchid \r\n        AND mal.allocationid = b.allocationid \r\n        --AND (a.ouid = -1500000000) --or dtl.INTEROUID=-1500000000) \r\n        AND mod.userid = b.createdbyid -- createdbyid \r\n       -- AND d.biztransactionclassid IN( -1799999905 ) \r\n       -- AND a.objectheadertypeid IN( -1899997952 ) \r\n       -- AND a.objecttypeid IN( -1899997854 ) \r\n        -- and biz.BIZTRANSACTIONID IN(-1899999951) \r\n        AND a.allocationnature IN( 1 )  \r\n        and a.OBJECTID=dtl.DOCUMENTDETAILID \r\n";
						
						// The outer apply sums packed good quantity per detail row. A row passes
						// only if its own good quantity exceeds that sum; for example 100 good
						// with 60 packed leaves 40 and passes, and 100 with 100 packed is dropped.
						if(FilterOnlyRemainingPackQty == 0)
							{
								strQuery += "\r\n  and Isnull(dtl.GOODQUANTITY,0)- isnull(packdtl.GOODQUANTITY,0)>0\r\n";
							}

                        if (strPartyIdsearch != "")
                        {
                            // SanitizeIdList strips everything except digits, commas, minus signs
                            // and spaces before the list is spliced into IN(...). Header rows
                            // whose PARTYID is -1 are kept alongside the listed parties.
                            strQuery = strQuery + "  and (b.PARTYID in (" + SanitizeIdList(strPartyIdsearch) + ") or b.PARTYID=-1)";
                        }

                        if (Ouidid != 0)
                        {
                            // A row matches when either the header's OUID or the detail's
                            // INTEROUID equals the operating unit. Ouidid is an int, so its text
                            // is only digits and a minus sign.
                            strQuery = strQuery + "  and (b.OUID =" + Ouidid.ToString() + " or dtl.INTEROUID=" + Ouidid.ToString() + ")";
                        }
                    if (searchAllocationId != -1)
                    {
                        // Filters on the allocation of either the header or the detail row.
                        strQuery += "  and (b.AllocationId =" + searchAllocationId.ToString() + " or dtl.AllocationId=" + searchAllocationId.ToString() + ")";
                    }
                        // Select list for :HeaderReplacePart. It has no leading comma because the
                        // placeholder is the first item after Select in this query.
                        string strHeaderQuery = "distinct b.DOCUMENTNUMBER as HeaderName,a.OBJECTHEADERID as AllocationObjectHeaderId,b.DOCUMENTDATE as HeaderDate,b.ALLOCATIONID as DocumentAllocationId,mal.ALLOCATIONNAME as DocumentAllocationName, ISNULL(b.AMENDMENTSLNO,0) as AmendmentSlNo, ";

                        strHeaderQuery += " b.PARTYREFERENCENUMBER as RefNumber,b.PARTYREFERENCEDATE as RefDate,b.TOTALQUANTITY as AllocationTotalQuantity,b.REFERENCENUMBER as HeadReferenceNumber,";

                        // -1 means the itemwisetag key was absent. When the key is present,
                        // pending-quantity and UOM columns are added through alias a.
                        if (ItemWiseTagSectionApplicableYN == -1)
                        {
                            strHeaderQuery += " ISNULL(party.PARTYID,-1) as PartyId,ISNULL(party.PARTYNAME,'') as PartyName,";
                        }
                        else
                        {
                            strHeaderQuery += " ISNULL(party.PARTYID,-1) as PartyId,ISNULL(party.PARTYNAME,'NONE') as PartyName,a.PENDINGQUANTITY as AllocationQuantity,a.PENDINGREJECTEDQUANTITY as AllocationRejectedQuantity,a.PENDINGREWORKQUANTITY as AllocationReworkQuantity,a.PENDINGOTHERQUANTITY as AllocationOtherQuantity,ISNULL(UOM.UOMNAME,'') as StockUOMName,";
                        }
                        // Ends without a trailing comma, since the FROM keyword follows the
                        // placeholder directly.
                        strHeaderQuery += " partybranch.PARTYBRANCHID as PartyBranchId,partybranch.PARTYBRANCHNAME as PartyBranchName,mod.USERNAME as ModifiedBy ";

                        // Placeholder replacement must run before any later step that searches the
                        // text, otherwise those steps see the raw placeholder.
                        strQuery = strQuery.Replace(":HeaderReplacePart", strHeaderQuery);


                        // The replacement keeps :loadfrombiztype at its end, so the next step
                        // still finds and fills it. With ItemPartyTag 0 and LoadForBizTypeId 7,
                        // the FROM list gains ",mitemparty itp,MITEMPARTYDETAIL itpd
                        // ,MBIZTRANSACTIONTYPE Loadtotype".
                        if (ItemPartyTag == 0)
                        {
                            strQuery = strQuery.Replace(":loadfrombiztype", ",mitemparty itp,MITEMPARTYDETAIL itpd :loadfrombiztype");
                        }
                        // Exactly one of these two replacements runs, so the placeholder is
                        // removed from the query in every case. The Loadtotype alias added here is
                        // the one the quantity block near the end refers to.
                        if (LoadForBizTypeId != 0)
                        {
                            strQuery = strQuery.Replace(":loadfrombiztype", ",MBIZTRANSACTIONTYPE Loadtotype");
                        }
                        else
                        {
                            strQuery = strQuery.Replace(":loadfrombiztype", "");
                        }

                    }
                    else
                    {
                        strQuery = "";
                        // Detailed query: TALLOCATION is aliased a and the pending rows e, with
                        // :HeaderReplacePart after the fixed columns and :HeaderTablePart at the
                        // end of the FROM list.
                        strQuery = " Select\r\n                distinct a.ALLOCATIONID as AllocationId,a.ALLOCATIONNATURE as AllocationNature,\r\n                a.BIZTRANSACTIONTYPEID as BizTransactionTypeId,a.OBJECTHEADERID as AllocationObjectHeaderId,\r\n                a.OBJECTHEADERTYPEID as ObjectHeaderTypeId ,a.OBJECTID as AllocationObjectId,\r\n                a.OBJECTTYPEID as ObjectTypeId ,a.ALLOTEDALLOCATIONID as AllotedAllocationId,\r\n                a.OTHERQUANTITY as AllocationOtherQuantity,a.PROCESSID as ProcessId,\r\n                e.PENDINGQUANTITY as AllocationQuantity,e.PENDINGREJECTEDQUANTITY as AllocationRejectedQuantity,\r\n                e.PENDINGREWORKQUANTITY as AllocationReworkQuantity,e.PENDINGOTHERQUANTITY as AllocationOtherQuantity,a.ALLOCATIONTYPE as AllocationType\r\n                ,CASE WHEN(C.SelectionClassId = -1399999916) then isnull(indpre.DocumentNumber,'') else case when(c.SelectionClassId = -1399999908) then isnull(indpre.DocumentNumber,'') else case when(c.SelectionClassId = -1499999995) then isnull(indpre.DocumentNumber,'') else isnull(PRE.DocumentNumber,'') end end end as PreDocumentNumber\r\n                ,CASE WHEN(C.SelectionClassId = -1399999916) then isnull(indpre.DocumentModifiedBy,'') else case when(c.SelectionClassId = -1399999908) then isnull(indpre.DocumentModifiedBy,'') else case when(c.SelectionClassId = -1499999995) then isnull(indpre.DocumentModifiedBy,'') else isnull(PRE.DocumentModifiedBy,'') end end end as PreDocumentModifiedBy,\r\n                ISNULL(b.AMENDMENTSLNO,0) as AmendmentSlNo, isnull(stkpp.QUANTITY,0) as StockPositionQuantity\r\n                :HeaderReplacePart \r\n                from \r\n                TALLOCATION a \r\n                left outer join  TMMHEAD b on (a.OBJECTHEADERID=b.DOCUMENTID \r\n                and a.OBJECTHEADERTYPEID=:objectheadertypeid and a.OBJECTTYPEID=:objecttypeid) \r\n                left outer join  TMMDETAIL dtl on (b.DOCUMENTID=dtl.DOCUMENTID) \r\n                left outer join tstockposition stkpp on(dtl.ItemId=stkpp.itemid and  dtl.skuid=stkpp.skuid and  dtl.storeid=stkpp.storeid)\r\n\r\n               --  #region PRE\r\n\r\n                LEFT OUTER JOIN ( Select \r\n                mmhead.DOCUMENTID as DocumentId,\r\n                mmhead.DOCUMENTDATE as DocumentDate,\r\n                mmhead.DOCUMENTNUMBER as DocumentNumber,\r\n                mmhead.REFERENCENUMBER as DocumentReferenceNumber,\r\n                mmhead.REFERENCEDATE as DocumentReferenceDate,\r\n                mmhead.PARTYREFERENCENUMBER as DocumentPartyReferenceNumber,\r\n                mmhead.PARTYREFERENCEDATE as DocumentPartyReferenceDate,\r\n                allocation1.ObjectHeaderId as ObjectHeaderId,\r\n                allocation1.ObjectId as ObjectId,\r\n                muser.USERNAME as DocumentModifiedBy\r\n                from \r\n                TMMHead mmhead,TAllocation allocation, TAllocation allocation1,\r\n                TMMDetail tmmd,MUSER muser \r\n                where 1=1 \r\n                and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n                and mmhead.DOCUMENTID = allocation.ObjectHeaderId\r\n                and tmmd.DocumentId = mmhead.DOCUMENTID\r\n                and tmmd.DOCUMENTDETAILID = allocation.ObjectId\r\n                and allocation.ALLOCATIONID = allocation1.AllotedAllocationId\r\n                and allocation1.ObjectHeaderTypeId = -1899997952\r\n                and allocation1.ObjectTypeId = -1899997854\r\n                and allocation1.ALLOCATIONTYPE = 1\r\n                and allocation.ALLOCATIONTYPE = 0 and mmhead.MODIFIEDBYID=muser.USERID) PRE ON ( PRE.ObjectHeaderId = dtl.DocumentId and PRE.ObjectId = dtl.DocumentDetailId )\r\n\r\n                LEFT OUTER JOIN(Select\r\n                indent.IndentId as DocumentId,\r\n                indent.INDENTDATE as DocumentDate,\r\n                indent.IndentNumber as DocumentNumber,\r\n                indent.REFERENCENUMBER as DocumentReferenceNumber,\r\n                indent.REFERENCEDATE as DocumentReferenceDate,\r\n                allocation1.ObjectHeaderId as ObjectHeaderId,\r\n                allocation1.ObjectId as ObjectId,\r\n                muser.USERNAME as DocumentModifiedBy\r\n                from\r\n                TIndent indent, TAllocation allocation, TAllocation allocation1, Muser muser\r\n                where 1=1 \r\n                and indent.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n                and indent.IndentId = allocation.ObjectHeaderId\r\n                and allocation.AllocationId = allocation1.AllotedAllocationId\r\n                and allocation1.ObjectHeaderTypeId = -1899997952\r\n                and allocation1.ObjectTypeId = -1899997854\r\n                and allocation1.AllocationType = 1\r\n                and allocation.AllocationType = 0   and indent.MODIFIEDBYID= muser.USERID) indpre ON(indpre.ObjectHeaderId = dtl.DocumentId and indpre.ObjectId = dtl.DocumentDetailId)\r\n   \r\n                 --#endregion\r\n\r\n                left outer join  TINDENT ind   on (a.OBJECTHEADERID=ind.INDENTID\r\n                and a.OBJECTHEADERTYPEID=:objectheadertypeid and a.OBJECTTYPEID=:objecttypeid)\r\n                left outer join  TINDENTDETAIL inddtl on (  ind.INDENTID=inddtl.INDENTID)  \r\n                left outer join  TINDENTMATERIAL indmtl on (  inddtl.INDENTDETAILID=indmtl.INDENTDETAILID) \r\n\r\n                 , MBIZTRANSACTIONTYPE c, MBIZTRANSACTIONCLASS d,MBIZTRANSACTION biz, TPENDINGALLOCATION e :HeaderTablePart\r\n                where 1=1   \r\n                 and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID\r\n                 and c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID\r\n                 and c.BIZTRANSACTIONID=biz.BIZTRANSACTIONID\r\n                 and e.ALLOTEDALLOCATIONID =a.ALLOCATIONID            \r\n                 --and a.OBJECTID=dtl.DOCUMENTDETAILID                                    \r\n                 and e.PENDINGQUANTITY>0\r\n";

                        // Extra comma-joined tables for the detailed select list. Their join
                        // conditions are appended right after, in the WHERE clause.
                        string apr = ",MPARTY party,MPARTYBRANCH partybranch,MSKU sku,MITEM item,MALLOCATION mal,MUSER mod,MUOM stkuom,MUOM puruom";
                        if (LoadForBizTypeId != 0)
                        {
                            apr += ",MBIZTRANSACTIONTYPE Loadtotype";
                        }
                        // Adds the item-party tables. Their join conditions are appended near the
                        // end of the method, when ItemPartyTag is 0.
                        if (ItemPartyTag == 0)
                        {
                            apr += ",mitemparty itp,MITEMPARTYDETAIL itpd";
                        }
                        // Filled before the WHERE clause is extended, so the aliases party, sku,
                        // item, mal, mod and the two UOM tables exist for the conditions that
                        // follow.
                        strQuery = strQuery.Replace(":HeaderTablePart", apr);

                        // Inner joins through b and dtl. A pending allocation with no matching
                        // MMHead or detail row is therefore dropped here, even though b and dtl
                        // were joined as outer.
                        strQuery += " and b.PARTYID=party.PARTYID and partybranch.PARTYBRANCHID= b.PARTYBRANCHID and dtl.ITEMID=item.ITEMID and dtl.SKUID=sku.SKUID and mal.ALLOCATIONID=b.ALLOCATIONID and item.STOCKUOMID = stkuom.UOMID and item.PURCHASEUOMID = puruom.UOMID";

                        if (strPartyIdsearch != "")
                        {
                            // Unlike the grouped query, this filter does not also admit PARTYID
                            // -1.
                            strQuery = strQuery + "  and b.PARTYID in (" + SanitizeIdList(strPartyIdsearch) + ")";
                        }

                        if (Ouidid != 0)
                        {
                            strQuery = strQuery + "  and (b.OUID =" + Ouidid.ToString() + " or dtl.INTEROUID=" + Ouidid.ToString() + ")";
                        }
                                            
                        // Joins the creating user, whose name becomes ModifiedBy in the select
                        // list.
                        strQuery += " and mod.USERID=b.CREATEDBYID ";
                        // Starts with a comma because the placeholder follows AmendmentSlNo and
                        // StockPositionQuantity in the fixed column list.
                        string aps = ",b.DOCUMENTNUMBER as HeaderName,b.DOCUMENTDATE as HeaderDate, b.ALLOCATIONID as DocumentAllocationId,mal.ALLOCATIONNAME as DocumentAllocationName,";
                        aps += " b.PARTYREFERENCENUMBER as RefNumber,b.PARTYREFERENCEDATE as RefDate,";
                        aps += " party.PARTYID as PartyId,party.PARTYNAME as PartyName,";
                        aps += " partybranch.PARTYBRANCHID as PartyBranchId,partybranch.PARTYBRANCHNAME as PartyBranchName,";

                        aps += " item.ITEMID as ItemId,item.ITEMCODE as ItemCode,item.ITEMNAME as ItemName,";
                        aps += " sku.SKUID as SKUId,sku.SKUCODE as SKUCode,sku.SKUNAME as SKUName,";
                        // Actual quantity comes from the detail row, while pending quantities come
                        // from e in the fixed columns.
                        aps += " dtl.SLNO as SlNo,dtl.TRANSACTIONACTUALQUANTITY as ActualQuantity, ";
                        aps += " mod.USERNAME as ModifiedBy,";

                        aps += " item.STOCKUOMID as StockUOMId,stkuom.UOMCODE as StockUOMCode,stkuom.UOMNAME as StockUOMName,item.PURCHASEUOMID as PurchaseUOMId,puruom.UOMCODE as PurchaseUOMCode,puruom.UOMNAME as PurchaseUOMName";
                        // Replaced last in this branch. Nothing before it searches for the
                        // placeholder.
                        strQuery = strQuery.Replace(":HeaderReplacePart", aps);
                    }
                }
                else if (ObjectHeaderTypeId == EntityConstant.ObjectIndent)
                {
                    // Indent documents pick their base text from IsMultiple, and IsCombineIndent
                    // may then replace it again.
                    strQuery = "";
                    if (IsMultiple == 1)
                    {
                        // Grouped indent query. Only indent rows with STATUS 1 join, release
                        // status must be 0, 3 or 6, and planned quantity minus summed production
                        // good quantity must be positive. For example planned 50 with produced 50
                        // gives 0 and the row is dropped. The pending source here is
                        // VPENDINGALLOCATION.
                        strQuery = " Select\r\n                distinct \r\n                --a.ALLOCATIONID as AllocationId,a.ALLOCATIONNATURE as AllocationNature,\r\n                a.BIZTRANSACTIONTYPEID as BizTransactionTypeId,\r\n                a.OBJECTHEADERID as AllocationObjectHeaderId,\r\n                a.OBJECTHEADERTYPEID as ObjectHeaderTypeId \r\n                --a.OBJECTID as AllocationObjectId,\r\n                --a.OBJECTTYPEID as ObjectTypeId, \r\n                --a.ALLOTEDALLOCATIONID as AllotedAllocationId,\r\n                --a.OTHERQUANTITY as AllocationOtherQuantity,a.PROCESSID as ProcessId,\r\n                -- e.PENDINGQUANTITY as AllocationQuantity,a.REJECTEDQUANTITY as AllocationRejectedQuantity,\r\n                --a.REWORKQUANTITY as AllocationReworkQuantity,a.ALLOCATIONTYPE as AllocationType \r\n                :HeaderReplacePart \r\n                from \r\n                TALLOCATION a \r\n\r\n                left outer join  TINDENT ind   on (a.OBJECTHEADERID=ind.INDENTID\r\n                and a.OBJECTHEADERTYPEID=:objectheadertypeid and ind.STATUS =1)\r\n                --Added by Alex on 22 Jan 2021 for Redmine  CR #31009\r\n                outer apply (  \r\n                 select \r\n                 COUNT(indmat.INDENTDETAILID) Indmatcount\r\n                 from \r\n                 TPOSTEDINDENTDETAIL  pdtl, TINDENTMATERIAL indmat\r\n                 where pdtl.INDENTDETAILID=indmat.INDENTDETAILID\r\n                 and indmat.TYPEOFDATA=0\r\n                 and      pdtl.INDENTID   =ind.INDENTID   \r\n                )bomitemsection\r\n                left outer join TPOSTEDINDENTDETAIL posteddtl on(ind.INDENTID=posteddtl.INDENTID)\r\n                 --Till This \r\n\r\n                left outer join  TINDENTDETAIL inddtl on (  ind.INDENTID=inddtl.INDENTID )  \r\n                left outer join  TINDENTMATERIAL indmtl on (  inddtl.INDENTDETAILID=indmtl.INDENTDETAILID )  \r\n                cross apply(SELECT Sum(Goodquantity) Goodquantity \r\n                                  FROM   Tproductiondetail \r\n                                  WHERE  indentdetailid = inddtl.indentdetailid \r\n                    )vv \r\n\r\n\r\n                , MBIZTRANSACTIONTYPE c, MBIZTRANSACTIONCLASS d,MBIZTRANSACTION biz, VPENDINGALLOCATION e :HeaderTablePart\r\n                where 1=1   \r\n                and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID\r\n                and c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID\r\n                and c.BIZTRANSACTIONID=biz.BIZTRANSACTIONID\r\n                and e.ALLOTEDALLOCATIONID =a.ALLOCATIONID\r\n                --and a.OBJECTID=dtl.DOCUMENTDETAILID                                    \r\n                and e.PENDINGQUANTITY>0\r\n                and inddtl.RELEASESTATUS in(0,3,6)--Planned,Released,Processing            \r\n                AND isnull(inddtl.plannedquantity,0) -isnull(vv.Goodquantity,0) > 0\r\n";
                        // Exact string comparison against the class id read from the criteria. The
                        // extra condition keeps only rows whose posted detail has routing serial 1
                        // or whose BOM section has more than one material entry.
                        if( strBizTransactionClassId == "-1399999916")
                        {
                            strQuery += "\r\n and (posteddtl.ROUTINGDETAILSLNO=1 or  ISNULL(bomitemsection.Indmatcount,0)>1)\r\n";
                        }

                    }
                    else if (IsMultiple == 0)
                    {

                        // Per-allocation indent query. It keeps the allocation columns and takes
                        // rejected and rework quantities from a rather than from the pending view.
                        strQuery = " Select\r\n                    distinct a.ALLOCATIONID as AllocationId,a.ALLOCATIONNATURE as AllocationNature,\r\n                    a.BIZTRANSACTIONTYPEID as BizTransactionTypeId,a.OBJECTHEADERID as AllocationObjectHeaderId,\r\n                    a.OBJECTHEADERTYPEID as ObjectHeaderTypeId ,a.OBJECTID as AllocationObjectId,\r\n                    a.OBJECTTYPEID as ObjectTypeId ,a.ALLOTEDALLOCATIONID as AllotedAllocationId,\r\n                    a.OTHERQUANTITY as AllocationOtherQuantity,a.PROCESSID as ProcessId,\r\n                    e.PENDINGQUANTITY as AllocationQuantity,a.REJECTEDQUANTITY as AllocationRejectedQuantity,\r\n                    a.REWORKQUANTITY as AllocationReworkQuantity,a.ALLOCATIONTYPE as AllocationType \r\n                    :HeaderReplacePart \r\n                    from \r\n                    TALLOCATION a \r\n\r\n                    left outer join  TINDENT ind   on (a.OBJECTHEADERID=ind.INDENTID\r\n                    and a.OBJECTHEADERTYPEID=:objectheadertypeid and ind.STATUS =1)\r\n                    left outer join  TINDENTDETAIL inddtl on (  ind.INDENTID=inddtl.INDENTID )  \r\n                    left outer join  TINDENTMATERIAL indmtl on (  inddtl.INDENTDETAILID=indmtl.INDENTDETAILID )  \r\n\r\n                    , MBIZTRANSACTIONTYPE c, MBIZTRANSACTIONCLASS d,MBIZTRANSACTION biz, VPENDINGALLOCATION e :HeaderTablePart\r\n                    where 1=1   \r\n                    and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID\r\n                    and c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID\r\n                    and c.BIZTRANSACTIONID=biz.BIZTRANSACTIONID\r\n                    and e.ALLOTEDALLOCATIONID =a.ALLOCATIONID\r\n                    --and a.OBJECTID=dtl.DOCUMENTDETAILID                                    \r\n                    and e.PENDINGQUANTITY>0\r\n";
                    }
                    else
                    {

                        // Any IsMultiple value other than 0 or 1 stops the method here; the catch
                        // block rethrows the exception to the caller.
                        throw new MethodNotAllowedException("IsMultiple Type can be 0,1,2");
                    }

                    // When set to 0 this replaces whichever query IsMultiple chose. It lists the
                    // combined parent indent (through COMBINEINDENTID) instead of the indent
                    // itself.
                    if (IsCombineIndent == 0)
                    {
                        // Its select list is fixed, so the :HeaderReplacePart replacement below
                        // finds nothing to replace in this text. The tables and conditions
                        // appended next still apply.
                        strQuery = " Select\r\n                distinct \r\n                combind.IndentId as   AllocationObjectHeaderId, combind.IndentNumber as HeaderName,combind.IndentDate as HeaderDate,  combind.ReferenceNumber as RefNumber,combind.ReferenceDate as RefDate, combind.PartyBranchId as PartyBranchId,partybranch.PartyBranchName as PartyBranchName\r\n                from \r\n                TALLOCATION a \r\n\r\n                left outer join  TINDENT ind   on (a.OBJECTHEADERID=ind.INDENTID\r\n                and a.OBJECTHEADERTYPEID=:objectheadertypeid and ind.STATUS =1)\r\n                left outer join  TINDENT combind   on (ind.COMBINEINDENTID=combind.INDENTID)\r\n                left outer join  TINDENTDETAIL inddtl on (  ind.INDENTID=inddtl.INDENTID )  \r\n                left outer join  TINDENTMATERIAL indmtl on (  inddtl.INDENTDETAILID=indmtl.INDENTDETAILID )  \r\n\r\n                , MBIZTRANSACTIONTYPE c, MBIZTRANSACTIONCLASS d,MBIZTRANSACTION biz, VPENDINGALLOCATION e :HeaderTablePart\r\n                where 1=1   \r\n                and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID\r\n                and c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID\r\n                and c.BIZTRANSACTIONID=biz.BIZTRANSACTIONID\r\n                and e.ALLOTEDALLOCATIONID =a.ALLOCATIONID\r\n                --and a.OBJECTID=dtl.DOCUMENTDETAILID                                    \r\n                and e.PENDINGQUANTITY>0\r\n";
                    }

                    // Added to every indent variant, since each one ends its FROM list with
                    // :HeaderTablePart.
                    string apt = ",MPARTYBRANCH partybranch,MSKU sku,MITEM item";
                    strQuery = strQuery.Replace(":HeaderTablePart", apt);

                    // Joins party branch, item and sku through the indent header and detail.
                    // Indent rows without a detail item are excluded.
                    strQuery += " and partybranch.PARTYBRANCHID= ind.PARTYBRANCHID and inddtl.ITEMID=item.ITEMID and inddtl.SKUID=sku.SKUID ";

                    if (PartyBranchId != 0)
                    {
                        // PartyBranchId is an int, so the appended text is only digits and
                        // possibly a minus sign.
                        strQuery = strQuery + "  and ind.PARTYBRANCHID =" + PartyBranchId.ToString();
                    }

                    if (Ouidid != 0)
                    {
                        strQuery = strQuery + "  and ind.OUID =" + Ouidid.ToString();
                    }

                    // The leading comma continues the fixed column list of the IsMultiple
                    // variants.
                    string apu = ",ind.IndentNumber as HeaderName,ind.IndentDate as HeaderDate, ";

                    apu += " ind.ReferenceNumber as RefNumber,ind.ReferenceDate as RefDate,";

                    apu += " ind.PartyBranchId as PartyBranchId,partybranch.PartyBranchName as PartyBranchName, ";

                    apu += " item.ITEMID as ItemId,item.ITEMCODE as ItemCode,item.ITEMNAME as ItemName ";

                    strQuery = strQuery.Replace(":HeaderReplacePart", apu);

                }                
                // These names match the :objectheadertypeid and :objecttypeid placeholders in the
                // query texts. The values are the ones read from the criteria, 0 when absent.
                string[] ParameterName = { "objectheadertypeid", "objecttypeid" };

                object[] InputValue = { ObjectHeaderTypeId, ObjectTypeId };

                // Must run after the branch has settled the final base text, so the placeholders
                // of that text are the ones substituted.
                strQuery = CommonDAL.ChangedByNamedParam(strQuery, ParameterName, InputValue);


                //Check Condition
                strQuery = ApplyGetPendingNewSource(strQuery, CriteriaDTO, LoginDTO);
                // A second pass with the login's own user criteria. Its result is again assigned
                // back, so both passes accumulate on the same text.
                strQuery = ApplyGetPendingNewSource(strQuery, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Indent queries have no b alias, so any "and b.DOCUMENTID" text present at this
                // point is redirected to the indent id.
                if (ObjectHeaderTypeId == EntityConstant.ObjectIndent)
                {
                    strQuery = strQuery.Replace("and b.DOCUMENTID", "and ind.INDENTID");
                }

                if (ObjectHeaderTypeId == EntityConstant.ObjectMMHead)
                {

                    // Appended after the criteria passes, so the allocation is tied to its MMHead
                    // detail row in both NeedAll variants.
                    strQuery += " and a.OBJECTID=dtl.DOCUMENTDETAILID ";


                    // NeedAll 0 means the grouped query, whose pending table is a. NeedAll 1 means
                    // the detailed query, whose pending table is e. The quantity checks follow
                    // that split.
                    if (NeedAll == 0)
                    {
                        if (LoadForBizTypeId != 0)
                        {
                            // Removes any plain pending-quantity condition of exactly this text,
                            // so the block below is the one that decides which quantities count.
                            strQuery = strQuery.Replace("and a.PENDINGQUANTITY>0", "");
                            strQuery = strQuery + " and  Loadtotype .BIZTRANSACTIONTYPEID=" + LoadForBizTypeId.ToString() + "\r\n";
                            strQuery += "and (\r\n";
                            // A row is kept if any quantity kind the target type does not flag as
                            // 1 still has a pending amount. For example, isgoodquantity 1 and
                            // isrejectedquantity 0 with pending rejected 5 keeps the row even when
                            // pending good quantity is 0.
                            strQuery += "(loadtotype.isgoodquantity=0 and a.pendingquantity>0)  or\r\n";
                            strQuery += "(loadtotype.isrejectedquantity=0 and a.pendingrejectedquantity>0)  or\r\n";
                            strQuery += "(loadtotype.isreworkquantity=0 and a.pendingreworkquantity>0) or\r\n";
                            strQuery += "(loadtotype.isotherquantity=0 and a.pendingotherquantity>0)\r\n";
                            strQuery += ")";
                        }
                        else
                        {
                            // Without a target type, only a positive pending good quantity
                            // qualifies.
                            strQuery += " and a.PENDINGQUANTITY>0 \r\n";
                        }
                        // Only MMHead headers with STATUS 1 are listed.
                        strQuery += " AND B.STATUS IN (1) \r\n";

                    }
                    else
                    {
                        if (LoadForBizTypeId != 0)
                        {
                            // This exact text is part of the detailed base query, so the
                            // replacement removes the built-in check and lets the OR block below
                            // decide.
                            strQuery = strQuery.Replace("and e.PENDINGQUANTITY>0", "");
                            strQuery = strQuery + " and  Loadtotype .BIZTRANSACTIONTYPEID=" + LoadForBizTypeId.ToString() + "\r\n";
                            strQuery += "and (";
                            strQuery += "(loadtotype.isgoodquantity=0 and e.pendingquantity>0)  or";
                            strQuery += "(loadtotype.isrejectedquantity=0 and e.pendingrejectedquantity>0)  or";
                            strQuery += "(loadtotype.isreworkquantity=0 and e.pendingreworkquantity>0) or";
                            strQuery += "(loadtotype.isotherquantity=0 and e.pendingotherquantity>0)";
                            strQuery += ")";
                        }
                        else
                        {
                            strQuery += " and e.PENDINGQUANTITY>0 ";
                        }


                        strQuery += " AND B.STATUS IN (1) ";

                    }
                    // The item code search needs the item alias, which only the detailed query
                    // (NeedAll 1) joins.
                    if (NeedAll == 1)
                    {

                        if (strItemCodeSearch != "")
                        {
                            // Matches either code or name as a substring. EscapeSqlText doubles
                            // quotes, so a value such as O'Neil stays inside the literal.
                            strQuery = strQuery + " AND (item.ItemCode LIKE ( '%" + EscapeSqlText(strItemCodeSearch) + "%' ) or item.ItemName LIKE ( '%" + EscapeSqlText(strItemCodeSearch) + "%' ) ) ";
                        }
                    }
                    if (ItemPartyTag == 0)
                    {
                        // Requires an item-party link between the header's party and the detail
                        // item. The tables were added to FROM earlier under the same ItemPartyTag
                        // 0 test.
                        strQuery = strQuery + "and itp.ITEMPARTYID=itpd.ITEMPARTYID and itp.PARTYID=b.PARTYID and itp.ITEMID=dtl.ITEMID ";
                    }

                    if (strHeaderSearch != "")
                    {
                        // Searches document number or party reference as a substring.
                        strQuery = strQuery + "AND (b.DOCUMENTNUMBER like '%" + EscapeSqlText(strHeaderSearch) + "%' or b.partyreferencenumber like '%" + EscapeSqlText(strHeaderSearch) + "%')";
                    }
                    // ORDER BY must stay the last text appended for MMHead, because any condition
                    // added after it would produce invalid SQL.
                    strQuery += " order by b.DOCUMENTNUMBER ";
                }
                if (ObjectHeaderTypeId == EntityConstant.ObjectIndent)
                {

                    // An allocation matches when its object is either the indent detail or one of
                    // that detail's material rows.
                    strQuery += " and (a.OBJECTID=inddtl.INDENTDETAILID or a.OBJECTID=indmtl.INDENTMATERIALID) ";
                    // Appended whether or not an item code was given. An empty search yields LIKE
                    // '%%', which matches every non-null code or name.
                    strQuery = strQuery + " AND (item.ItemCode LIKE ( '%" + EscapeSqlText(strItemCodeSearch) + "%' ) or item.ItemName LIKE ( '%" + EscapeSqlText(strItemCodeSearch) + "%' ) ) ";

                }

                List<AllocationNewDTO> newList = new List<AllocationNewDTO>();

                // The finished text and the login go to GenericDAL, and its list is returned
                // unchanged.
                newList = GenericDAL.ExceuteSelectQuery<AllocationNewDTO>(strQuery, LoginDTO, -1, -1, null);
                return newList;
            }
            catch (Exception Ex)
            {
                // Every failure, the IsMultiple check included, reaches the caller as an exception
                // rather than an empty list.
                throw Ex;
            }
            finally
            {
                // Runs on every exit, the early Oracle return and the rethrow included.
                GenericDAL = null;
                CommonDAL = null;
                GenericLazyDAL = null;
            }
        }

        /// <summary>
        /// Doubles single quotes so the text can sit inside a SQL string literal; for example ab'c
        /// becomes ab''c. A null value gives an empty string, which inside LIKE '%%' matches
        /// everything.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            if (value == null)
            {
                return "";
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Keeps only characters that can form a comma-separated list of signed integers.
        /// </summary>
        private static string SanitizeIdList(string value)
        {
            if (value == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                // For example "12, -3;x" becomes "12, -3", since the semicolon and letter are
                // dropped. Input made only of other characters yields an empty string.
                if (char.IsDigit(c) || c == ',' || c == '-' || c == ' ')
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}

/*
 * Builds and runs one SQL query that lists allocations with a pending quantity, in a shape chosen
 * from the filter criteria. GetPendingNewOracle first reads the criteria into typed locals. It
 * then picks a query template by object header type (MM document headers or indents) and by the
 * NeedAll, IsMultiple and CombineIndent values. Each template carries the markers :HeaderTablePart
 * and :HeaderReplacePart, which are filled with extra FROM tables and SELECT columns; the named
 * parameters are then substituted and the text goes through ApplyGetPendingNewSource for the
 * request criteria and then for the login's user criteria. Type-specific filters and ordering are
 * appended last, and the finished text is executed, with rows returned as AllocationNewDTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using TalraVia.DTO.Allocation;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.DTO.Event;
using System.Data;
using TalraVia.Constant;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.CustomCode.Allocation
{
    public partial class AllocationDAL : IAllocationDAL
    {
        /// <summary>
        /// Returns the matching rows as a list. A null CriteriaDTO leaves every filter at its
        /// default, so the header type stays 0 and the first template is the one kept. LoginDTO
        /// must not be null: it is written to, it supplies UserCriteriaDTO, and it is passed to
        /// execution. A non-numeric value for an integer criterion can make Convert.ToInt32 throw
        /// FormatException, which the catch passes on to the caller.
        /// </summary>
        public List<AllocationNewDTO> GetPendingNewOracle(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            // CommonNhibernateDAL runs the finished query at the end, and objCommonFunctionDAL
            // substitutes the named parameters. Both are created on each call and cleared in
            // finally, so nothing is kept between calls.
            IGenericFrameDAL CommonNhibernateDAL = new GenericNhibernateFrameDAL();
            CommonFunctionFrameDAL objCommonFunctionDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL objGenericLazyLoading = null;
            try
            {

                String Query = " ";
                // The flag is set on the caller's own LoginDTO object before the lazy-loading DAL
                // is built from it, so the caller still sees IsTransactionBeginRequired = 1 after
                // this method returns.
                LoginDTO.IsTransactionBeginRequired = 1;
                objGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Detail-level template, kept only when the header type criterion matches neither
                // MM header nor indent. It joins MM head, detail, stock position and indent tables
                // to TALLOCATION and takes pending quantities from TPENDINGALLOCATION e, keeping
                // rows where e.PENDINGQUANTITY > 0. PRE and indpre find the earlier MM document or
                // indent whose type-0 allocation was allotted to the type-1 allocation on this
                // detail line. The CASE takes the indent number and modifier for the three listed
                // selection class ids and the MM ones otherwise, giving '' when nothing matches.
                Query = @" Select
                distinct a.ALLOCATIONID as AllocationId,a.ALLOCATIONNATURE as AllocationNature,
                a.BIZTRANSACTIONTYPEID as BizTransactionTypeId,a.OBJECTHEADERID as AllocationObjectHeaderId,
                a.OBJECTHEADERTYPEID as ObjectHeaderTypeId ,a.OBJECTID as AllocationObjectId,
                a.OBJECTTYPEID as ObjectTypeId ,a.ALLOTEDALLOCATIONID as AllotedAllocationId,
                a.OTHERQUANTITY as AllocationOtherQuantity,a.PROCESSID as ProcessId,
                e.PENDINGQUANTITY as AllocationQuantity,e.PENDINGREJECTEDQUANTITY as AllocationRejectedQuantity,
                e.PENDINGREWORKQUANTITY as AllocationReworkQuantity,e.PENDINGOTHERQUANTITY as AllocationOtherQuantity,a.ALLOCATIONTYPE as AllocationType
                ,CASE WHEN(C.SelectionClassId = -1399999916) then isnull(indpre.DocumentNumber,'') else case when(c.SelectionClassId = -1399999908) then isnull(indpre.DocumentNumber,'') else case when(c.SelectionClassId = -1499999995) then isnull(indpre.DocumentNumber,'') else isnull(PRE.DocumentNumber,'') end end end as PreDocumentNumber
                ,CASE WHEN(C.SelectionClassId = -1399999916) then isnull(indpre.DocumentModifiedBy,'') else case when(c.SelectionClassId = -1399999908) then isnull(indpre.DocumentModifiedBy,'') else case when(c.SelectionClassId = -1499999995) then isnull(indpre.DocumentModifiedBy,'') else isnull(PRE.DocumentModifiedBy,'') end end end as PreDocumentModifiedBy,
                ISNULL(b.AMENDMENTSLNO,0) as AmendmentSlNo, isnull(stkpp.QUANTITY,0) as StockPositionQuantity
                :HeaderReplacePart 
                from 
                TALLOCATION a 
                left outer join  TMMHEAD b on (a.OBJECTHEADERID=b.DOCUMENTID 
                and a.OBJECTHEADERTYPEID=:objectheadertypeid and a.OBJECTTYPEID=:objecttypeid) 
                left outer join  TMMDETAIL dtl on (b.DOCUMENTID=dtl.DOCUMENTID) 
                left outer join tstockposition stkpp on(dtl.ItemId=stkpp.itemid and  dtl.skuid=stkpp.skuid and  dtl.storeid=stkpp.storeid)

               --  #region PRE

                LEFT OUTER JOIN ( Select 
                mmhead.DOCUMENTID as DocumentId,
                mmhead.DOCUMENTDATE as DocumentDate,
                mmhead.DOCUMENTNUMBER as DocumentNumber,
                mmhead.REFERENCENUMBER as DocumentReferenceNumber,
                mmhead.REFERENCEDATE as DocumentReferenceDate,
                mmhead.PARTYREFERENCENUMBER as DocumentPartyReferenceNumber,
                mmhead.PARTYREFERENCEDATE as DocumentPartyReferenceDate,
                allocation1.ObjectHeaderId as ObjectHeaderId,
                allocation1.ObjectId as ObjectId,
                muser.USERNAME as DocumentModifiedBy
                from 
                TMMHead mmhead,TAllocation allocation, TAllocation allocation1,
                TMMDetail tmmd,MUSER muser 
                where 1=1 
                and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId
                and mmhead.DOCUMENTID = allocation.ObjectHeaderId
                and tmmd.DocumentId = mmhead.DOCUMENTID
                and tmmd.DOCUMENTDETAILID = allocation.ObjectId
                and allocation.ALLOCATIONID = allocation1.AllotedAllocationId
                and allocation1.ObjectHeaderTypeId = " + Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectMMHead + @"
                and allocation1.ObjectTypeId = " + Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectMMDetail + @"
                and allocation1.ALLOCATIONTYPE = 1
                and allocation.ALLOCATIONTYPE = 0 and mmhead.MODIFIEDBYID=muser.USERID) PRE ON ( PRE.ObjectHeaderId = dtl.DocumentId and PRE.ObjectId = dtl.DocumentDetailId )

                LEFT OUTER JOIN(Select
                indent.IndentId as DocumentId,
                indent.INDENTDATE as DocumentDate,
                indent.IndentNumber as DocumentNumber,
                indent.REFERENCENUMBER as DocumentReferenceNumber,
                indent.REFERENCEDATE as DocumentReferenceDate,
                allocation1.ObjectHeaderId as ObjectHeaderId,
                allocation1.ObjectId as ObjectId,
                muser.USERNAME as DocumentModifiedBy
                from
                TIndent indent, TAllocation allocation, TAllocation allocation1, Muser muser
                where 1=1 
                and indent.BizTransactionTypeId = allocation.BizTransactionTypeId
                and indent.IndentId = allocation.ObjectHeaderId
                and allocation.AllocationId = allocation1.AllotedAllocationId
                and allocation1.ObjectHeaderTypeId = " + Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectMMHead + @"
                and allocation1.ObjectTypeId = " + Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectMMDetail + @"
                and allocation1.AllocationType = 1
                and allocation.AllocationType = 0   and indent.MODIFIEDBYID= muser.USERID) indpre ON(indpre.ObjectHeaderId = dtl.DocumentId and indpre.ObjectId = dtl.DocumentDetailId)
   
                 --#endregion

                left outer join  TINDENT ind   on (a.OBJECTHEADERID=ind.INDENTID
                and a.OBJECTHEADERTYPEID=:objectheadertypeid and a.OBJECTTYPEID=:objecttypeid)
                left outer join  TINDENTDETAIL inddtl on (  ind.INDENTID=inddtl.INDENTID)  
                left outer join  TINDENTMATERIAL indmtl on (  inddtl.INDENTDETAILID=indmtl.INDENTDETAILID) 

                 , MBIZTRANSACTIONTYPE c, MBIZTRANSACTIONCLASS d,MBIZTRANSACTION biz, TPENDINGALLOCATION e :HeaderTablePart
                where 1=1   
                 and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID
                 and c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID
                 and c.BIZTRANSACTIONID=biz.BIZTRANSACTIONID
                 and e.ALLOTEDALLOCATIONID =a.ALLOCATIONID            
                 --and a.OBJECTID=dtl.DOCUMENTDETAILID                                    
                 and e.PENDINGQUANTITY>0
";



                // Each criterion goes into a local whose starting value also means "not supplied":
                // 0 for most integers, -1 for lItemWiseTag, lCombineIndent and lItemPartyTag, an
                // empty string for text, and the 1880 date for lToDate. Later code tests against
                // these same values, so changing a default changes which branches run. For
                // example, lItemPartyTag left at -1 adds no item-party join, lIsMultiple left at 0
                // picks the detail-level indent template, and lOnlyRemainingPackQty left at 1
                // keeps the pack filter off.
                Int32 lBizTransactionClassId = 0;
                Int32 lObjectHeaderTypeId = 0;
                Int32 lObjectTypeId = 0;
                Int32 lItemWiseTag = -1;
                Int32 lHeaderProcessId = 0;
                Int32 lWorkCenterId = 0;
                Int32 lFabricId = 0;
                Int32 lMerchandiserId = 0;
                Int32 lProcGroupCondition = 0;
                Int32 lNeedAll = 0;
                Int32 lPriority = 0;
                Int32 lPriorityVal = 0;
                Int32 lPartyBranchId = 0;
                Int32 lOrderId = 0;
                Int32 lMachineTypeId = 0;
                Int32 lMachineId = 0;
                Int32 lStoreId = 0;
                Int32 OuId = 0;
                Int32 lBeamTypeTag = 0;
                Int32 lBeamTypeTagVal = 0;
                int lIndentNatureTag = 0;
                int lIndentNature = 0;
                string lHeaderName = "";

                string lPartyId = "";
                string lItemIds = "";
                string lIndentObjectTypeId = "";
                Int32 lIsMultiple = 0;
                Int32 lCombineIndent = -1;
                string lItemCode = "";
                // The same sentinel is compared again when todate is parsed. Day and month are
                // both 01, so the parse gives the same date under day-first and month-first
                // cultures.
                DateTime lToDate = Convert.ToDateTime("01/01/1880");
                Int32 lInCharge = 0;
                Int32 lLoadForBizTypeId = 0;
                Int32 lItemPartyTag = -1;
                Int32 lOnlyRemainingPackQty = 1;


                // With no criteria object both loops are skipped and every local keeps its
                // default.
                if (CriteriaDTO != null)
                {
                    // Each attribute of each section is tested against every field name below, so
                    // a criterion may appear in any section. Matching ignores case because the
                    // name is lowered before each comparison.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {

                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // The transaction class is read later only to decide whether
                            // header-level indent queries get the extra routing filter.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactionclassid")
                            {
                                // Only the first non-zero value is kept, because the guard passes
                                // only while the local is still 0. Entries 0 then 5 give 5;
                                // entries 5 then 9 give 5. Most criteria below follow this
                                // first-wins rule.
                                if (lBizTransactionClassId == 0)
                                {
                                    lBizTransactionClassId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }

                            // The header type chooses the whole query shape below and is also the
                            // value for :objectheadertypeid; 0 keeps the first template.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "objectheadertypeid")
                            {
                                if (lObjectHeaderTypeId == 0)
                                {
                                    lObjectHeaderTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }

                            // The object type is used only as the value for :objecttypeid.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "objecttypeid")
                            {
                                if (lObjectTypeId == 0)
                                {
                                    lObjectTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }
                            // ItemWiseTag starts at -1, so any supplied value, 0 included, is
                            // taken once. It makes header-level MM queries return the pending
                            // quantity columns.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemwisetag")
                            {
                                if (lItemWiseTag == -1)
                                {
                                    lItemWiseTag = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }
                            // The header name is matched later as a substring of the document
                            // number or the party reference number for MM headers.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "headername")
                            {
                                if (lHeaderName == "")
                                {
                                    lHeaderName = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "headerprocessid")
                            {
                                if (lHeaderProcessId == 0)
                                {
                                    lHeaderProcessId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "workcenterid")
                            {
                                if (lWorkCenterId == 0)
                                {
                                    lWorkCenterId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "fabricid")
                            {
                                if (lFabricId == 0)
                                {
                                    lFabricId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "merchandiserid")
                            {
                                if (lMerchandiserId == 0)
                                {
                                    lMerchandiserId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }
                            // The value is not read: the field's presence alone sets the flag to
                            // 1.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "procgroupcondition")
                            {
                                if (lProcGroupCondition == 0)
                                {
                                    lProcGroupCondition = 1;
                                }
                            }
                            // NeedAll works the same way, so even a supplied value of 0 switches
                            // MM header queries to the detail-level template.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "needall")
                            {
                                if (lNeedAll == 0)
                                {
                                    lNeedAll = 1;
                                }
                            }
                            // lPriority records that a priority was given, so a supplied 0 is
                            // still stored in lPriorityVal and blocks later entries.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "priority")
                            {
                                if (lPriority == 0)
                                {
                                    lPriority = 1;
                                    lPriorityVal = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }
                            // The party branch filter is used only by indent queries.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "partybranchid")
                            {
                                if (lPartyBranchId == 0)
                                {
                                    lPartyBranchId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "orderid")
                            {
                                if (lOrderId == 0)
                                {
                                    lOrderId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "machinetypeid")
                            {
                                if (lMachineTypeId == 0)
                                {
                                    lMachineTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "machineid")
                            {
                                if (lMachineId == 0)
                                {
                                    lMachineId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "storeid")
                            {
                                if (lStoreId == 0)
                                {
                                    lStoreId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }
                            // Same pairing as priority: a flag that blocks later entries, plus the
                            // value itself.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "beamtypetag")
                            {
                                if (lBeamTypeTag == 0)
                                {
                                    lBeamTypeTag = 1;
                                    lBeamTypeTagVal = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }
                            // partyid and partybranchparty.id fill the same local, so whichever
                            // comes first in section and attribute order wins. The text may hold
                            // several comma-separated ids and is filtered before use.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "partyid")
                            {
                                if (lPartyId == "")
                                {
                                    lPartyId = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "partybranchparty.id")
                            {
                                if (lPartyId == "")
                                {
                                    lPartyId = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }
                            // Operating unit filter; 0 means no filter in either query family.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ouid")
                            {
                                if (OuId == 0)
                                {
                                    OuId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemids")
                            {
                                if (lItemIds == "")
                                {
                                    lItemIds = CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue.ToString();
                                }
                            }


                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "indentobjecttypeid")
                            {
                                if (lIndentObjectTypeId == "")
                                {
                                    lIndentObjectTypeId = CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue.ToString();
                                }
                            }

                            // Parsed with Convert.ToDateTime, so a text value is read with the
                            // current culture's date format.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "todate")
                            {
                                if (lToDate == Convert.ToDateTime("01/01/1880"))
                                {
                                    lToDate = Convert.ToDateTime(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }


                            // lIndentNatureTag marks that a value was taken, so 0 is a valid
                            // indent nature and still blocks later entries.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "indentnature")
                            {
                                if (lIndentNatureTag == 0)
                                {
                                    lIndentNature = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                    lIndentNatureTag = 1;
                                }
                            }


                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "incharge")
                            {
                                if (lInCharge == 0)
                                {
                                    lInCharge = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }

                            // A non-zero load-for type adds the Loadtotype table and replaces the
                            // plain pending-quantity test for MM headers.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "loadforbiztypeid")
                            {
                                if (lLoadForBizTypeId == 0)
                                {
                                    lLoadForBizTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }


                            // Only 0 changes the query, by adding the item-party tables and joins
                            // on MM headers. A value of -1 or any other value leaves them out.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itempartytag")
                            {
                                if (lItemPartyTag == -1)
                                {
                                    lItemPartyTag = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }

                            // Unlike the criteria above, ismultiple has no guard, so the last
                            // entry wins: entries 1 then 0 leave 0.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ismultiple")
                            {

                                lIsMultiple = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }

                            // Also last-wins. Only 0 switches indents to the combined-indent
                            // template, and the default -1 leaves the chosen template in place.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "combineindent")
                            {

                                lCombineIndent = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }
                            // First-wins text, used by the NeedAll MM query and by every indent
                            // query.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemcode")
                            {
                                if (lItemCode == "")
                                {
                                    lItemCode = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }
                            // Last-wins. The default 1 leaves the pack-quantity filter off, and 0
                            // turns it on for header-level MM queries.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "onlyremainingpackqty")
                            {
                                lOnlyRemainingPackQty = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }

                        }
                    }
                }



                // MM document headers. NeedAll 0 builds a header-level list from
                // VPENDINGALLOCATION. NeedAll 1 builds a detail-level list with item, SKU and
                // earlier-document columns.
                if (lObjectHeaderTypeId == Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectMMHead)
                {

                    if (lNeedAll == 0)
                    {


                        Query = "";
                        // This template has nothing between Select and the marker, so
                        // lHeaderReplacePart must supply the whole column list, DISTINCT included.
                        // The outer apply sums GOODQUANTITY over all TPACKDETAIL rows for each MM
                        // detail. With no pack rows the sum is NULL, which the pack filter below
                        // reads as 0.
                        Query = @" Select          
                    :HeaderReplacePart 
                    from 
                    TALLOCATION a 
                    left outer join  TMMHEAD b on (a.OBJECTHEADERID=b.DOCUMENTID 
                    and a.OBJECTHEADERTYPEID=:objectheadertypeid and a.OBJECTTYPEID=:objecttypeid) 
                    left outer join  TMMDETAIL dtl on (b.DOCUMENTID=dtl.DOCUMENTID) 

                    --Added by Devan on 28 APR 2023 for Redmine  Selvolia - Bug #38762
                     outer apply(select SUM(packdtl.GOODQUANTITY) GOODQUANTITY from TPACKDETAIL packdtl where packdtl.documentdetailid = dtl.documentdetailid)packdtl


                    left outer join  TINDENT ind   on (a.OBJECTHEADERID=ind.INDENTID
                    and a.OBJECTHEADERTYPEID=:objectheadertypeid and a.OBJECTTYPEID=:objecttypeid)

                    , MBIZTRANSACTIONTYPE c, MBIZTRANSACTIONCLASS d,MBIZTRANSACTION biz, VPENDINGALLOCATION e :HeaderTablePart
                    where 1=1   
                    and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID
                    and c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID
                    and c.BIZTRANSACTIONID=biz.BIZTRANSACTIONID
                    and e.ALLOTEDALLOCATIONID =a.ALLOCATIONID                        
                    and e.PENDINGQUANTITY>0
";

                        // Keeps only details that still have unpacked good quantity. Detail good
                        // quantity 100 with 60 packed gives 40 and is kept; with 100 packed it
                        // gives 0 and is dropped.
                        if (lOnlyRemainingPackQty == 0)
                        {
                            Query = Query + @"
  and Isnull(dtl.GOODQUANTITY,0)- isnull(packdtl.GOODQUANTITY,0)>0
";
                        }

                        // Extra FROM entries, each starting with a comma, because the marker
                        // follows the last table of the template's comma-separated list and is
                        // joined in WHERE style.
                        String lHeaderTablePart = ",MPARTY party,MPARTYBRANCH partybranch,MALLOCATION mal,MUSER mod";
                        // Loadtotype is listed only when a load-for type was given. Its quantity
                        // flags drive the pending test built after the source passes.
                        if (lLoadForBizTypeId != 0)
                        {
                            lHeaderTablePart = lHeaderTablePart + ",MBIZTRANSACTIONTYPE Loadtotype";
                        }

                        // Here 0 means the item-party restriction is wanted. Its join conditions
                        // are appended later with the other MM header filters.
                        if (lItemPartyTag == 0)
                        {
                            lHeaderTablePart = lHeaderTablePart + @",mitemparty itp,MITEMPARTYDETAIL itpd ";
                        }

                        Query = Query.Replace(":HeaderTablePart", lHeaderTablePart);

                        // These conditions tie the added tables to the MM head b and must stay in
                        // step with the aliases listed in lHeaderTablePart.
                        Query = Query + @" and b.PARTYID=party.PARTYID and partybranch.PARTYBRANCHID= b.PARTYBRANCHID and mal.ALLOCATIONID=b.ALLOCATIONID ";
                        if (lPartyId != "")
                        {
                            // Each comma-separated token is kept only if long.TryParse accepts it,
                            // and the kept tokens are joined again: "12,x,7" gives "in (12,7)".
                            // The ?? covers a null coming from Convert.ToString.
                            Query = Query + "  and b.PARTYID in (" + string.Join(",", (lPartyId ?? "").Split(',').Where(lPart => long.TryParse(lPart, out _))) + ")";
                        }
                        if (OuId != 0)
                        {
                            // A row passes when the operating unit matches either the header's
                            // OUID or the detail's INTEROUID. A value of 3 adds "(b.OUID =3 or
                            // dtl.INTEROUID=3)".
                            Query = Query + @"  and (b.OUID =" + OuId.ToString() + @" or dtl.INTEROUID=" + OuId.ToString() + ")";
                        }

                        // Starts with distinct because this template's Select has no columns of
                        // its own. Each fragment ends with a comma to chain to the next, and the
                        // last one ends without a comma so FROM follows directly.
                        String lHeaderReplacePart = @"distinct b.DOCUMENTNUMBER as HeaderName,a.OBJECTHEADERID as AllocationObjectHeaderId,b.DOCUMENTDATE as HeaderDate,b.ALLOCATIONID as DocumentAllocationId,mal.ALLOCATIONNAME as DocumentAllocationName, ";
                        lHeaderReplacePart += @" b.PARTYREFERENCENUMBER as RefNumber,b.PARTYREFERENCEDATE as RefDate,b.TOTALQUANTITY as AllocationTotalQuantity,b.REFERENCENUMBER as HeadReferenceNumber,";
                        // With no itemwisetag criterion only header columns come back. Any
                        // supplied value adds the four pending quantity columns from e, which can
                        // split one header into several rows under DISTINCT.
                        if (lItemWiseTag == -1)
                        {
                            lHeaderReplacePart += @" party.PARTYID as PartyId,party.PARTYNAME as PartyName,";
                        }
                        else
                        {
                            lHeaderReplacePart += @" party.PARTYID as PartyId,party.PARTYNAME as PartyName,e.PENDINGQUANTITY as AllocationQuantity,e.PENDINGREJECTEDQUANTITY as AllocationRejectedQuantity,e.PENDINGREWORKQUANTITY as AllocationReworkQuantity,e.PENDINGOTHERQUANTITY as AllocationOtherQuantity, ";
                        }

                        lHeaderReplacePart += @" partybranch.PARTYBRANCHID as PartyBranchId,partybranch.PARTYBRANCHNAME as PartyBranchName,mod.USERNAME as ModifiedBy ";

                        Query = Query.Replace(":HeaderReplacePart", lHeaderReplacePart);
                        // Joins the user alias mod to the header's creator, so ModifiedBy holds
                        // the name of the user who created the header.
                        Query = Query + @" and mod.USERID=b.CREATEDBYID ";
                    }
                    else
                    {
                        Query = "";
                        // Same detail-level template as the first one. Its Select already lists
                        // allocation, pending quantity and earlier-document columns, so the column
                        // fragment for this path starts with a comma.
                        Query = @" Select
                distinct a.ALLOCATIONID as AllocationId,a.ALLOCATIONNATURE as AllocationNature,
                a.BIZTRANSACTIONTYPEID as BizTransactionTypeId,a.OBJECTHEADERID as AllocationObjectHeaderId,
                a.OBJECTHEADERTYPEID as ObjectHeaderTypeId ,a.OBJECTID as AllocationObjectId,
                a.OBJECTTYPEID as ObjectTypeId ,a.ALLOTEDALLOCATIONID as AllotedAllocationId,
                a.OTHERQUANTITY as AllocationOtherQuantity,a.PROCESSID as ProcessId,
                e.PENDINGQUANTITY as AllocationQuantity,e.PENDINGREJECTEDQUANTITY as AllocationRejectedQuantity,
                e.PENDINGREWORKQUANTITY as AllocationReworkQuantity,e.PENDINGOTHERQUANTITY as AllocationOtherQuantity,a.ALLOCATIONTYPE as AllocationType
                ,CASE WHEN(C.SelectionClassId = -1399999916) then isnull(indpre.DocumentNumber,'') else case when(c.SelectionClassId = -1399999908) then isnull(indpre.DocumentNumber,'') else case when(c.SelectionClassId = -1499999995) then isnull(indpre.DocumentNumber,'') else isnull(PRE.DocumentNumber,'') end end end as PreDocumentNumber
                ,CASE WHEN(C.SelectionClassId = -1399999916) then isnull(indpre.DocumentModifiedBy,'') else case when(c.SelectionClassId = -1399999908) then isnull(indpre.DocumentModifiedBy,'') else case when(c.SelectionClassId = -1499999995) then isnull(indpre.DocumentModifiedBy,'') else isnull(PRE.DocumentModifiedBy,'') end end end as PreDocumentModifiedBy,
                ISNULL(b.AMENDMENTSLNO,0) as AmendmentSlNo, isnull(stkpp.QUANTITY,0) as StockPositionQuantity
                :HeaderReplacePart 
                from 
                TALLOCATION a 
                left outer join  TMMHEAD b on (a.OBJECTHEADERID=b.DOCUMENTID 
                and a.OBJECTHEADERTYPEID=:objectheadertypeid and a.OBJECTTYPEID=:objecttypeid) 
                left outer join  TMMDETAIL dtl on (b.DOCUMENTID=dtl.DOCUMENTID) 
                left outer join tstockposition stkpp on(dtl.ItemId=stkpp.itemid and  dtl.skuid=stkpp.skuid and  dtl.storeid=stkpp.storeid)

               --  #region PRE

                LEFT OUTER JOIN ( Select 
                mmhead.DOCUMENTID as DocumentId,
                mmhead.DOCUMENTDATE as DocumentDate,
                mmhead.DOCUMENTNUMBER as DocumentNumber,
                mmhead.REFERENCENUMBER as DocumentReferenceNumber,
                mmhead.REFERENCEDATE as DocumentReferenceDate,
                mmhead.PARTYREFERENCENUMBER as DocumentPartyReferenceNumber,
                mmhead.PARTYREFERENCEDATE as DocumentPartyReferenceDate,
                allocation1.ObjectHeaderId as ObjectHeaderId,
                allocation1.ObjectId as ObjectId,
                muser.USERNAME as DocumentModifiedBy
                from 
                TMMHead mmhead,TAllocation allocation, TAllocation allocation1,
                TMMDetail tmmd,MUSER muser 
                where 1=1 
                and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId
                and mmhead.DOCUMENTID = allocation.ObjectHeaderId
                and tmmd.DocumentId = mmhead.DOCUMENTID
                and tmmd.DOCUMENTDETAILID = allocation.ObjectId
                and allocation.ALLOCATIONID = allocation1.AllotedAllocationId
                and allocation1.ObjectHeaderTypeId = " + Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectMMHead + @"
                and allocation1.ObjectTypeId = " + Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectMMDetail + @"
                and allocation1.ALLOCATIONTYPE = 1
                and allocation.ALLOCATIONTYPE = 0 and mmhead.MODIFIEDBYID=muser.USERID) PRE ON ( PRE.ObjectHeaderId = dtl.DocumentId and PRE.ObjectId = dtl.DocumentDetailId )

                LEFT OUTER JOIN(Select
                indent.IndentId as DocumentId,
                indent.INDENTDATE as DocumentDate,
                indent.IndentNumber as DocumentNumber,
                indent.REFERENCENUMBER as DocumentReferenceNumber,
                indent.REFERENCEDATE as DocumentReferenceDate,
                allocation1.ObjectHeaderId as ObjectHeaderId,
                allocation1.ObjectId as ObjectId,
                muser.USERNAME as DocumentModifiedBy
                from
                TIndent indent, TAllocation allocation, TAllocation allocation1, Muser muser
                where 1=1 
                and indent.BizTransactionTypeId = allocation.BizTransactionTypeId
                and indent.IndentId = allocation.ObjectHeaderId
                and allocation.AllocationId = allocation1.AllotedAllocationId
                and allocation1.ObjectHeaderTypeId = " + Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectMMHead + @"
                and allocation1.ObjectTypeId = " + Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectMMDetail + @"
                and allocation1.AllocationType = 1
                and allocation.AllocationType = 0   and indent.MODIFIEDBYID= muser.USERID) indpre ON(indpre.ObjectHeaderId = dtl.DocumentId and indpre.ObjectId = dtl.DocumentDetailId)
   
                 --#endregion

                left outer join  TINDENT ind   on (a.OBJECTHEADERID=ind.INDENTID
                and a.OBJECTHEADERTYPEID=:objectheadertypeid and a.OBJECTTYPEID=:objecttypeid)
                left outer join  TINDENTDETAIL inddtl on (  ind.INDENTID=inddtl.INDENTID)  
                left outer join  TINDENTMATERIAL indmtl on (  inddtl.INDENTDETAILID=indmtl.INDENTDETAILID) 

                 , MBIZTRANSACTIONTYPE c, MBIZTRANSACTIONCLASS d,MBIZTRANSACTION biz, TPENDINGALLOCATION e :HeaderTablePart
                where 1=1   
                 and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID
                 and c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID
                 and c.BIZTRANSACTIONID=biz.BIZTRANSACTIONID
                 and e.ALLOTEDALLOCATIONID =a.ALLOCATIONID            
                 --and a.OBJECTID=dtl.DOCUMENTDETAILID                                    
                 and e.PENDINGQUANTITY>0
";

                        // Adds the SKU and item tables to the header-level list. They are needed
                        // for the item and SKU columns and for the item-code filter applied later
                        // in this path.
                        String lHeaderTablePart = ",MPARTY party,MPARTYBRANCH partybranch,MSKU sku,MITEM item,MALLOCATION mal,MUSER mod";


                        if (lLoadForBizTypeId != 0)
                        {
                            lHeaderTablePart = lHeaderTablePart + ",MBIZTRANSACTIONTYPE Loadtotype";
                        }

                        if (lItemPartyTag == 0)
                        {
                            lHeaderTablePart = lHeaderTablePart + @",mitemparty itp,MITEMPARTYDETAIL itpd ";
                        }

                        Query = Query.Replace(":HeaderTablePart", lHeaderTablePart);

                        // Item and SKU rows come from the MM detail dtl, so each result row
                        // describes one detail line of the header.
                        Query = Query + @" and b.PARTYID=party.PARTYID and partybranch.PARTYBRANCHID= b.PARTYBRANCHID and dtl.ITEMID=item.ITEMID and dtl.SKUID=sku.SKUID and mal.ALLOCATIONID=b.ALLOCATIONID ";
                        if (lPartyId != "")
                        {
                            // The same party-id filtering as the header-level path: non-numeric
                            // tokens are dropped before the ids are joined into the IN list.
                            Query = Query + "  and b.PARTYID in (" + string.Join(",", (lPartyId ?? "").Split(',').Where(lPart => long.TryParse(lPart, out _))) + ")";
                        }
                        if (OuId != 0)
                        {
                            Query = Query + @"  and (b.OUID =" + OuId.ToString() + @" or dtl.INTEROUID=" + OuId.ToString() + ")";
                        }

                        // As in the header-level path, ModifiedBy is the user who created the
                        // header.
                        Query = Query + @" and mod.USERID=b.CREATEDBYID ";


                        // Adds header, party, branch, item, SKU and detail serial and
                        // actual-quantity columns. The last fragment has no trailing comma because
                        // FROM follows the marker.
                        String lHeaderReplacePart = @",b.DOCUMENTNUMBER as HeaderName,b.DOCUMENTDATE as HeaderDate, b.ALLOCATIONID as DocumentAllocationId,mal.ALLOCATIONNAME as DocumentAllocationName,";
                        lHeaderReplacePart += @" b.PARTYREFERENCENUMBER as RefNumber,b.PARTYREFERENCEDATE as RefDate,";
                        lHeaderReplacePart += @" party.PARTYID as PartyId,party.PARTYNAME as PartyName,";
                        lHeaderReplacePart += @" partybranch.PARTYBRANCHID as PartyBranchId,partybranch.PARTYBRANCHNAME as PartyBranchName,";
                        lHeaderReplacePart += @" item.ITEMID as ItemId,item.ITEMCODE as ItemCode,item.ITEMNAME as ItemName,";
                        lHeaderReplacePart += @" sku.SKUID as SKUId,sku.SKUCODE as SKUCode,sku.SKUNAME as SKUName,";
                        lHeaderReplacePart += @" dtl.SLNO as SlNo,dtl.TRANSACTIONACTUALQUANTITY as ActualQuantity, ";
                        lHeaderReplacePart += @" mod.USERNAME as ModifiedBy ";


                        Query = Query.Replace(":HeaderReplacePart", lHeaderReplacePart);

                    }

                }
                else if (lObjectHeaderTypeId == Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectIndent)
                {
                    // Indents. IsMultiple picks the template (1 for header-level with production
                    // progress, 0 for detail-level), and CombineIndent 0 can then replace it with
                    // a combined-indent list.
                    Query = "";
                    if (lIsMultiple == 1)
                    {
                        // Header-level indent template limited to indents with STATUS 1.
                        // bomitemsection counts posted detail materials with TYPEOFDATA 0 per
                        // indent, and vv sums production GOODQUANTITY per indent detail, treated
                        // as 0 when there are no rows. Only details with RELEASESTATUS 0, 3 or 6
                        // and planned quantity left pass: planned 500 with 480 produced leaves 20
                        // and is kept; with 500 produced it leaves 0 and is dropped.
                        Query = @" Select
                distinct 
                --a.ALLOCATIONID as AllocationId,a.ALLOCATIONNATURE as AllocationNature,
                a.BIZTRANSACTIONTYPEID as BizTransactionTypeId,
                a.OBJECTHEADERID as AllocationObjectHeaderId,
                a.OBJECTHEADERTYPEID as ObjectHeaderTypeId 
                --a.OBJECTID as AllocationObjectId,
                --a.OBJECTTYPEID as ObjectTypeId, 
                --a.ALLOTEDALLOCATIONID as AllotedAllocationId,
                --a.OTHERQUANTITY as AllocationOtherQuantity,a.PROCESSID as ProcessId,
                -- e.PENDINGQUANTITY as AllocationQuantity,a.REJECTEDQUANTITY as AllocationRejectedQuantity,
                --a.REWORKQUANTITY as AllocationReworkQuantity,a.ALLOCATIONTYPE as AllocationType 
                :HeaderReplacePart 
                from 
                TALLOCATION a 

                left outer join  TINDENT ind   on (a.OBJECTHEADERID=ind.INDENTID
                and a.OBJECTHEADERTYPEID=:objectheadertypeid and ind.STATUS =1)
                --Added by Devan on 22 Jan 2021 for Redmine  CR #31009
                outer apply (  
                 select 
                 COUNT(indmat.INDENTDETAILID) Indmatcount
                 from 
                 TPOSTEDINDENTDETAIL  pdtl, TINDENTMATERIAL indmat
                 where pdtl.INDENTDETAILID=indmat.INDENTDETAILID
                 and indmat.TYPEOFDATA=0
                 and      pdtl.INDENTID   =ind.INDENTID   
                )bomitemsection
                left outer join TPOSTEDINDENTDETAIL posteddtl on(ind.INDENTID=posteddtl.INDENTID)
                 --Till This 

                left outer join  TINDENTDETAIL inddtl on (  ind.INDENTID=inddtl.INDENTID )  
                left outer join  TINDENTMATERIAL indmtl on (  inddtl.INDENTDETAILID=indmtl.INDENTDETAILID )  
                cross apply(SELECT Sum(Goodquantity) Goodquantity 
                                  FROM   Tproductiondetail 
                                  WHERE  indentdetailid = inddtl.indentdetailid 
                    )vv 


                , MBIZTRANSACTIONTYPE c, MBIZTRANSACTIONCLASS d,MBIZTRANSACTION biz, VPENDINGALLOCATION e :HeaderTablePart
                where 1=1   
                and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID
                and c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID
                and c.BIZTRANSACTIONID=biz.BIZTRANSACTIONID
                and e.ALLOTEDALLOCATIONID =a.ALLOCATIONID
                --and a.OBJECTID=dtl.DOCUMENTDETAILID                                    
                and e.PENDINGQUANTITY>0
                and inddtl.RELEASESTATUS in(0,3,6)--Planned,Released,Processing            
                AND isnull(inddtl.plannedquantity,0) -isnull(vv.Goodquantity,0) > 0
";
                        // For this one transaction class, an indent also needs a posted detail row
                        // at routing serial 1 or more than one counted material row. An indent
                        // with exactly one such material row and no routing serial 1 is left out.
                        if (lBizTransactionClassId == -1399999916)
                        {
                            Query = Query + @"
 and (posteddtl.ROUTINGDETAILSLNO=1 or  ISNULL(bomitemsection.Indmatcount,0)>1)
";
                        }
                    }
                    else if (lIsMultiple == 0)
                    {
                        // Detail-level indent template with one row per allocation. The pending
                        // quantity comes from the view, and the rejected and rework quantities
                        // come from TALLOCATION itself.
                        Query = @" Select
                    distinct a.ALLOCATIONID as AllocationId,a.ALLOCATIONNATURE as AllocationNature,
                    a.BIZTRANSACTIONTYPEID as BizTransactionTypeId,a.OBJECTHEADERID as AllocationObjectHeaderId,
                    a.OBJECTHEADERTYPEID as ObjectHeaderTypeId ,a.OBJECTID as AllocationObjectId,
                    a.OBJECTTYPEID as ObjectTypeId ,a.ALLOTEDALLOCATIONID as AllotedAllocationId,
                    a.OTHERQUANTITY as AllocationOtherQuantity,a.PROCESSID as ProcessId,
                    e.PENDINGQUANTITY as AllocationQuantity,a.REJECTEDQUANTITY as AllocationRejectedQuantity,
                    a.REWORKQUANTITY as AllocationReworkQuantity,a.ALLOCATIONTYPE as AllocationType 
                    :HeaderReplacePart 
                    from 
                    TALLOCATION a 

                    left outer join  TINDENT ind   on (a.OBJECTHEADERID=ind.INDENTID
                    and a.OBJECTHEADERTYPEID=:objectheadertypeid and ind.STATUS =1)
                    left outer join  TINDENTDETAIL inddtl on (  ind.INDENTID=inddtl.INDENTID )  
                    left outer join  TINDENTMATERIAL indmtl on (  inddtl.INDENTDETAILID=indmtl.INDENTDETAILID )  

                    , MBIZTRANSACTIONTYPE c, MBIZTRANSACTIONCLASS d,MBIZTRANSACTION biz, VPENDINGALLOCATION e :HeaderTablePart
                    where 1=1   
                    and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID
                    and c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID
                    and c.BIZTRANSACTIONID=biz.BIZTRANSACTIONID
                    and e.ALLOTEDALLOCATIONID =a.ALLOCATIONID
                    --and a.OBJECTID=dtl.DOCUMENTDETAILID                                    
                    and e.PENDINGQUANTITY>0
";
                    }
                    else
                    {
                        // Any IsMultiple value other than 0 or 1 stops the build here with
                        // MethodNotAllowedException, which the catch passes on.
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("IsMultiple Type can be 0,1,2");
                    }



                    // CombineIndent 0 discards the template chosen above and lists the combined
                    // indents that matching indents point to through COMBINEINDENTID. This
                    // template has no :HeaderReplacePart marker, so the column fragment built
                    // below is not inserted and only the columns listed here come back.
                    if (lCombineIndent == 0)
                    {
                        Query = @" Select
                distinct 
                combind.IndentId as   AllocationObjectHeaderId, combind.IndentNumber as HeaderName,combind.IndentDate as HeaderDate,  combind.ReferenceNumber as RefNumber,combind.ReferenceDate as RefDate, combind.PartyBranchId as PartyBranchId,partybranch.PartyBranchName as PartyBranchName
                from 
                TALLOCATION a 

                left outer join  TINDENT ind   on (a.OBJECTHEADERID=ind.INDENTID
                and a.OBJECTHEADERTYPEID=:objectheadertypeid and ind.STATUS =1)
                left outer join  TINDENT combind   on (ind.COMBINEINDENTID=combind.INDENTID)
                left outer join  TINDENTDETAIL inddtl on (  ind.INDENTID=inddtl.INDENTID )  
                left outer join  TINDENTMATERIAL indmtl on (  inddtl.INDENTDETAILID=indmtl.INDENTDETAILID )  

                , MBIZTRANSACTIONTYPE c, MBIZTRANSACTIONCLASS d,MBIZTRANSACTION biz, VPENDINGALLOCATION e :HeaderTablePart
                where 1=1   
                and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID
                and c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID
                and c.BIZTRANSACTIONID=biz.BIZTRANSACTIONID
                and e.ALLOTEDALLOCATIONID =a.ALLOCATIONID
                --and a.OBJECTID=dtl.DOCUMENTDETAILID                                    
                and e.PENDINGQUANTITY>0
";
                    }


                    // Indent queries add party branch, SKU and item. Unlike the MM templates, they
                    // have no MM head alias b.
                    String lHeaderTablePart = ",MPARTYBRANCH partybranch,MSKU sku,MITEM item";

                    // Fills the table marker in whichever indent template is current, the
                    // combined-indent one included.
                    Query = Query.Replace(":HeaderTablePart", lHeaderTablePart);

                    // Joins use the indent header ind and the indent detail inddtl, and the party
                    // branch comes from the indent header.
                    Query = Query + @" and partybranch.PARTYBRANCHID= ind.PARTYBRANCHID and inddtl.ITEMID=item.ITEMID and inddtl.SKUID=sku.SKUID ";


                    // The party branch and operating unit filters are added only when the criteria
                    // gave a non-zero value. Both test the indent header, not the combined indent.
                    if (lPartyBranchId != 0)
                    {
                        Query = Query + @"  and ind.PARTYBRANCHID =" + lPartyBranchId.ToString();
                    }
                    if (OuId != 0)
                    {
                        Query = Query + @"  and ind.OUID =" + OuId.ToString();
                    }


                    // Starts with a comma because both IsMultiple templates list columns before
                    // the marker.
                    String lHeaderReplacePart = @",ind.IndentNumber as HeaderName,ind.IndentDate as HeaderDate, ";


                    lHeaderReplacePart += @" ind.ReferenceNumber as RefNumber,ind.ReferenceDate as RefDate,";
                    lHeaderReplacePart += @" ind.PartyBranchId as PartyBranchId,partybranch.PartyBranchName as PartyBranchName, ";
                    lHeaderReplacePart += @" item.ITEMID as ItemId,item.ITEMCODE as ItemCode,item.ITEMNAME as ItemName ";


                    Query = Query.Replace(":HeaderReplacePart", lHeaderReplacePart);




                }

                // The two arrays are paired by position: objectheadertypeid with
                // lObjectHeaderTypeId and objecttypeid with lObjectTypeId, so their order must
                // match.
                string[] myArray = new string[2] { "objectheadertypeid", "objecttypeid" };
                object[] myParamarray = new object[2] { lObjectHeaderTypeId, lObjectTypeId };
                // Runs after all marker replacements, so the text handed over already holds every
                // occurrence of the two parameter names from the chosen template, including those
                // inside join conditions.
                Query = objCommonFunctionDAL.ChangedByNamedParam(Query, myArray, myParamarray);

                // The request criteria are applied first and the login's UserCriteriaDTO second,
                // with each pass taking the text returned by the one before.
                Query = ApplyGetPendingNewSource(Query, CriteriaDTO, LoginDTO);
                Query = ApplyGetPendingNewSource(Query, LoginDTO.UserCriteriaDTO, LoginDTO);

                if (lObjectHeaderTypeId == Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectIndent)
                {
                    // Indent templates have no b alias, so any "and b.DOCUMENTID" text present
                    // after the source passes is pointed at the indent id. This step must come
                    // after those passes.
                    Query = Query.Replace("and b.DOCUMENTID", "and ind.INDENTID");
                }
                if (lObjectHeaderTypeId == Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectMMHead)
                {
                    // Ties each allocation to its own MM detail line. Without it, the detail join
                    // by DOCUMENTID would repeat the allocation for every line of the document.
                    Query += @" and a.OBJECTID=dtl.DOCUMENTDETAILID ";
                    if (lLoadForBizTypeId != 0)
                    {
                        // With a load-for type, every "and e.PENDINGQUANTITY>0" in the text is
                        // removed and replaced by a test across four quantity kinds: a row passes
                        // if any kind whose loadtotype flag is 0 still has a pending amount. For
                        // example, pending good 0 and pending rejected 5 with isrejectedquantity 0
                        // keeps the row.
                        Query = Query.Replace("and e.PENDINGQUANTITY>0", "");
                        Query += @"and (";
                        Query += "(loadtotype.isgoodquantity=0 and e.pendingquantity>0)  or";
                        Query += "(loadtotype.isrejectedquantity=0 and e.pendingrejectedquantity>0)  or";
                        Query += "(loadtotype.isreworkquantity=0 and e.pendingreworkquantity>0) or";
                        Query += "(loadtotype.isotherquantity=0 and e.pendingotherquantity>0)";
                        Query += @")";
                    }
                    else
                    {
                        // Without a load-for type the good-quantity test stays, added again here
                        // after the source passes.
                        Query += " and e.PENDINGQUANTITY>0 ";
                    }
                    // Only MM headers with STATUS 1 are listed.
                    Query += " AND B.STATUS IN (1) ";

                    if (lNeedAll == 1)
                    {
                        // The item-code search is applied only in the NeedAll path, the only MM
                        // path that joins item. Single quotes are doubled, so AB'C becomes
                        // '%AB''C%', which is matched against the item code or name.
                        if (lItemCode != "")
                        {
                            Query = Query + @" AND (item.ItemCode LIKE ( '%" + (lItemCode ?? "").Replace("'", "''") + @"%' ) or item.ItemName LIKE ( '%" + (lItemCode ?? "").Replace("'", "''") + @"%' ) ) ";
                        }
                    }

                    if (lItemPartyTag == 0)  //0 represents yes
                    {
                        // Restricts results to items registered for the header's party in
                        // mitemparty. The aliases itp and itpd exist only when lItemPartyTag is 0,
                        // matching the tables added earlier.
                        Query += @" and itp.ITEMPARTYID=itpd.ITEMPARTYID and itp.PARTYID=b.PARTYID and itp.ITEMID=dtl.ITEMID ";
                    }

                    if (lHeaderName != "")
                    {
                        // Matches the text anywhere in the document number or the party reference
                        // number, with quotes doubled as above.
                        Query = Query + @"AND (b.DOCUMENTNUMBER like '%" + (lHeaderName ?? "").Replace("'", "''") + @"%' or b.partyreferencenumber like '%" + (lHeaderName ?? "").Replace("'", "''") + @"%')";
                    }

                    // ORDER BY must be the last text added for MM headers. The indent additions
                    // below do not run for this type.
                    Query += " order by b.DOCUMENTNUMBER ";
                }

                if (lObjectHeaderTypeId == Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectIndent)
                {
                    // An indent allocation may point at an indent detail or at one of its material
                    // rows, and a match on either id keeps the row.
                    Query += " and (a.OBJECTID=inddtl.INDENTDETAILID or a.OBJECTID=indmtl.INDENTMATERIALID) ";
                    // Applied to every indent query. With no itemcode criterion the pattern is
                    // '%%', which matches any non-null item code or name.
                    Query = Query + @" AND (item.ItemCode LIKE ( '%" + (lItemCode ?? "").Replace("'", "''") + @"%' ) or item.ItemName LIKE ( '%" + (lItemCode ?? "").Replace("'", "''") + @"%' ) ) ";
                }



                // Runs the finished text with LoginDTO through the NHibernate-based DAL and
                // returns the typed list directly.
                return CommonNhibernateDAL.ExceuteSelectQuery<AllocationNewDTO>(Query, LoginDTO, -1, -1, null);
            }
            catch (Exception e)
            {
                // Any failure, from parsing the criteria to running the query, leaves the method
                // here and reaches the caller.
                throw e;
            }
            finally
            {
                // References are dropped whether the call succeeds or throws.
                CommonNhibernateDAL = null; objCommonFunctionDAL = null; objGenericLazyLoading = null;
            }
        }
    }
}

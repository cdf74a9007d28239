/*
 * Builds one SQL select that lists allocations whose pending quantity is above zero, runs it, and
 * returns the rows as AllocationNewDTO objects. GetPendingNewListForProductionPlan first walks
 * every section and attribute of the CriteriaDTO and keeps the first value it sees for each field
 * name it knows. It then picks one of several query templates from the object header type: a
 * TMMHEAD summary, a fuller TMMHEAD listing, or a TIndent listing. Next it fills the
 * :HeaderReplacePart and :HeaderTablePart placeholders, appends literal filters, substitutes the
 * two named parameters and passes the text through ApplyGetPendingNewSources twice. Only after
 * that does it append the closing join conditions and ordering, and it runs the text through a
 * lazy loading repository that is rolled back if any step throws.
 */
using System;
using System.Collections.Generic;
using TalraVia.DTO.Allocation;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.CustomCode.Allocation
{

    #region IAllocationDAL

    /// <summary>
    /// Provides the methods for Allocation
    /// </summary>
    public partial class AllocationDAL : IAllocationDAL
    {
        /// <summary>
        /// Provides the methods for Allocation
        /// </summary>
        /// <param name="criteriaDTO">>Criteria Collection object</param>
        /// <param name="loginDTO">Login Credentials</param>
        /// <returns>AllocationNewDTO</returns>
        public List<AllocationNewDTO> GetPendingNewListForProductionPlan(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // This helper is used only at the named-parameter substitution step, after a template
            // has been chosen and filled.
            ICommonFunctionFrameDAL lobjCommonFunction = new CommonFunctionFrameDAL();
            // Declared outside the try and set to null, so the catch block can tell whether the
            // repository was created before the failure and roll it back only then.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL lobjDataRepository = null;
            try
            {
                // The single space is a placeholder value that is replaced at once; every path
                // assigns a full template below.
                string SqlQuery = " ";
                // The repository is built from the caller's login with both flags false. If this
                // constructor throws, lobjDataRepository stays null and the catch block skips
                // Rollback.
                lobjDataRepository = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Fallback template, kept when the header type matches neither constant below; the
                // fuller TMMHEAD branch reuses the same text. Joining e on e.ALLOTEDALLOCATIONID
                // pairs each allocation with its pending record, and e.PENDINGQUANTITY>0 drops
                // settled ones. The two CASE columns take the previous document number and
                // modifying user from the indpre (TIndent) subquery for three listed selection
                // class ids, and from the PRE (TMMHead) subquery otherwise; isnull turns a missing
                // match into an empty string.
                SqlQuery = " Select\r\n                distinct a.ALLOCATIONID as AllocationId,a.ALLOCATIONNATURE as AllocationNature,\r\n  a.BIZTRANSACTIONTYPEID as BizTransactionTypeId,a.OBJECTHEADERID as AllocationObjectHeaderId,\r\n                a.OBJECTHEADERTYPEID as ObjectHeaderTypeId ,a.OBJECTID as AllocationObjectId,\r\n                a.OBJECTTYPEID as ObjectTypeId ,a.ALLOTEDALLOCATIONID as AllotedAllocationId,\r\n                a.OTHERQUANTITY as AllocationOtherQuantity,a.PROCESSID as ProcessId,\r\n                e.PENDINGQUANTITY as AllocationQuantity,e.PENDINGREJECTEDQUANTITY as AllocationRejectedQuantity,\r\n                e.PENDINGREWORKQUANTITY as AllocationReworkQuantity,e.PENDINGOTHERQUANTITY as AllocationOtherQuantity,a.ALLOCATIONTYPE as AllocationType\r\n                ,CASE WHEN(C.SelectionClassId = -1399999916) then isnull(indpre.DocumentNumber,'') else case when(c.SelectionClassId = -1399999908) then isnull(indpre.DocumentNumber,'') else case when(c.SelectionClassId = -1499999995) then isnull(indpre.DocumentNumber,'') else isnull(PRE.DocumentNumber,'') end end end as PreDocumentNumber\r\n                ,CASE WHEN(C.SelectionClassId = -1399999916) then isnull(indpre.DocumentModifiedBy,'') else case when(c.SelectionClassId = -1399999908) then isnull(indpre.DocumentModifiedBy,'') else case when(c.SelectionClassId = -1499999995) then isnull(indpre.DocumentModifiedBy,'') else isnull(PRE.DocumentModifiedBy,'') end end end as PreDocumentModifiedBy,\r\n                ISNULL(b.AMENDMENTSLNO,0) as AmendmentSlNo, isnull(stkpp.QUANTITY,0) as StockPositionQuantity\r\n                :HeaderReplacePart \r\n                 from \r\n                TALLOCATION a \r\n                left outer join  TMMHEAD b on (a.OBJECTHEADERID=b.DOCUMENTID \r\n                and a.OBJECTHEADERTYPEID=:objectheadertypeid and a.OBJECTTYPEID=:objecttypeid) \r\n                left outer join  TMMDETAIL dtl on (b.DOCUMENTID=dtl.DOCUMENTID) \r\n                left outer join tstockposition stkpp on(dtl.ItemId=stkpp.itemid and  dtl.skuid=stkpp.skuid and  dtl.storeid=stkpp.storeid)\r\n\r\n               --  #region PRE\r\n\r\n                LEFT OUTER JOIN ( Select \r\n                mmhead.DOCUMENTID as DocumentId,\r\n                mmhead.DOCUMENTDATE as DocumentDate,\r\n                mmhead.DOCUMENTNUMBER as DocumentNumber,\r\n                mmhead.REFERENCENUMBER as DocumentReferenceNumber,\r\n                mmhead.REFERENCEDATE as DocumentReferenceDate,\r\n                mmhead.PARTYREFERENCENUMBER as DocumentPartyReferenceNumber,\r\n                mmhead.PARTYREFERENCEDATE as DocumentPartyReferenceDate,\r\n                allocation1.ObjectHeaderId as ObjectHeaderId,\r\n                allocation1.ObjectId as ObjectId,\r\n                muser.USERNAME as DocumentModifiedBy\r\n      from \r\n                TMMHead mmhead,TAllocation allocation, TAllocation allocation1,\r\n                TMMDetail tmmd,MUSER muser \r\n                where 1=1 \r\n                and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n                and mmhead.DOCUMENTID = allocation.ObjectHeaderId\r\n                and tmmd.DocumentId = mmhead.DOCUMENTID\r\n                and tmmd.DOCUMENTDETAILID = allocation.ObjectId\r\n                and allocation.ALLOCATIONID = allocation1.AllotedAllocationId\r\n                and allocation1.ObjectHeaderTypeId = -1899997952\r\n                and allocation1.ObjectTypeId = -1899997854\r\n                and allocation1.ALLOCATIONTYPE = 1\r\n                and allocation.ALLOCATIONTYPE = 0 and mmhead.MODIFIEDBYID=muser.USERID) PRE ON ( PRE.ObjectHeaderId = dtl.DocumentId and PRE.ObjectId = dtl.DocumentDetailId )\r\n\r\n                LEFT OUTER JOIN(Select\r\n                indent.IndentId as DocumentId,\r\n                indent.INDENTDATE as DocumentDate,\r\n                indent.IndentNumber as DocumentNumber,\r\n                indent.REFERENCENUMBER as DocumentReferenceNumber,\r\n                indent.REFERENCEDATE as DocumentReferenceDate,\r\n                allocation1.ObjectHeaderId as ObjectHeaderId,\r\n                allocation1.ObjectId as ObjectId,\r\n                muser.USERNAME as DocumentModifiedBy\r\n                from\r\n      TIndent indent, TAllocation allocation, TAllocation allocation1, Muser muser\r\n                where 1=1 \r\n                and indent.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n                and indent.IndentId = allocation.ObjectHeaderId\r\n                and allocation.AllocationId = allocation1.AllotedAllocationId\r\n                and allocation1.ObjectHeaderTypeId = -1899997952\r\n                and allocation1.ObjectTypeId = -1899997854\r\n                and allocation1.AllocationType = 1\r\n                and allocation.AllocationType = 0   and indent.MODIFIEDBYID= muser.USERID) indpre ON(indpre.ObjectHeaderId = dtl.DocumentId and indpre.ObjectId = dtl.DocumentDetailId)\r\n   \r\n                 --#endregion\r\n\r\n                left outer join  TINDENT ind   on (a.OBJECTHEADERID=ind.INDENTID\r\n                and a.OBJECTHEADERTYPEID=:objectheadertypeid and a.OBJECTTYPEID=:objecttypeid)\r\n                left outer join  TINDENTDETAIL inddtl on (  ind.INDENTID=inddtl.INDENTID)  \r\n                left outer join  TINDENTMATERIAL indmtl on (  inddtl.INDENTDETAILID=indmtl.INDENTDETAILID) \r\n              \r\n                 , MBIZTRANSACTIONTYPE c, MBIZTRANSACTIONCLASS d,MBIZTRANSACTION biz, TPENDINGALLOCATION e :HeaderTablePart\r\n                where 1=1   \r\n                 and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID\r\n                 and c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID\r\n                 and c.BIZTRANSACTIONID=biz.BIZTRANSACTIONID\r\n                 and e.ALLOTEDALLOCATIONID =a.ALLOCATIONID            \r\n                 --and a.OBJECTID=dtl.DOCUMENTDETAILID                                    \r\n                 and e.PENDINGQUANTITY>0\r\n";
                // Each criterion variable starts at a default (0, an empty string or the 1880
                // date), and that same default marks it as not yet set. The loop writes a variable
                // only while it still holds its default.
                int BIZTRANSACTIONCLASSID = 0;
                int OBJECTHEADERTYPEID = 0;
                int OBJECTTYPEID = 0;
                // Compared with "" in its guard, so only an empty value leaves the field open for
                // a later headername attribute.
                string HEADERname = "";
                int HEADERPROCESSID = 0;
                int WORKCENTERID = 0;
                int FABRICID = 0;
                int MERCHANDISERID = 0;
                int Priority = 0;
                int PriorityOrderId = 0;
                int PARTYBRANCHID = 0;
                int WARPTYPEID = 0;
                int CITYID = 0;
                int ORDERID = 0;
                int MACHINETYPEID = 0;
                int MACHINEID = 0;
                int STOREID = 0;
                int BEAMTYPETAG = 0;
                int BeamTypeId = 0;
                int PARTYID = 0;
                int OUID = 0;
                // Holds the itemids value exactly as supplied, as one string.
                string ITEMID = "";
                // Sentinel date meaning no todate criterion has been seen. The guard in the loop
                // parses the same string again, so both parses use the same culture and compare
                // equal.
                DateTime ProdToDate = Convert.ToDateTime("01/01/1880");
                int ProcGroupCondition = 0;
                // NeedAll is read after the loop, where it chooses between the two TMMHEAD
                // templates.
                int NeedAll = 0;
                int IsAutomatic = 0;
                int Indentnature = 0;
                int InchargeId = 0;

                // With a null CriteriaDTO the loop is skipped and every variable keeps its
                // default. OBJECTHEADERTYPEID then stays 0, and a header type matching neither
                // constant keeps the fallback template.
                if (CriteriaDTO != null)
                {
                    // Every section and every attribute inside it is visited in order; a field
                    // name that matches none of the branches is ignored.
                    for (int I = 0; I < CriteriaDTO.SectionCriteriaList.Count; I++)
                    {
                        for (int J = 0; J < CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList.Count; J++)
                        {

                            // Field names are lowercased before comparison, so
                            // "BizTransactionClassId" and "biztransactionclassid" reach the same
                            // branch. A null FieldName throws here and ends in the catch block.
                            if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldName.ToLower() == "biztransactionclassid")
                            {
                                // The first occurrence wins, and later attributes with the same
                                // name are ignored once the variable is nonzero. Because zero also
                                // means unset, an explicit 0 does not block a later value: values
                                // 0 then 25 give 25, while 12 then 25 give 12.
                                if (BIZTRANSACTIONCLASSID == 0)
                                {
                                    // Convert.ToInt32 accepts numbers and numeric strings. A
                                    // non-numeric string throws FormatException, which reaches the
                                    // catch block, triggers rollback and is rethrown.
                                    BIZTRANSACTIONCLASSID = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldName.ToLower() == "objectheadertypeid")
                            {
                                if (OBJECTHEADERTYPEID == 0)
                                {
                                    // The header type chosen here decides the template below and
                                    // is also the value later substituted for :objectheadertypeid.
                                    OBJECTHEADERTYPEID = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldName.ToLower() == "objecttypeid")
                            {
                                if (OBJECTTYPEID == 0)
                                {
                                    // Only substituted for :objecttypeid; it plays no part in
                                    // choosing a template.
                                    OBJECTTYPEID = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldValue);
                                }
                            }

                            else if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldName.ToLower() == "headername")
                            {
                                if (HEADERname == "")
                                {
                                    // Convert.ToString turns a null FieldValue into an empty
                                    // string, so the guard stays open and a later headername
                                    // attribute can still set the value.
                                    HEADERname = Convert.ToString(CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldValue);
                                }

                            }
                            else if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldName.ToLower() == "headerprocessid")
                            {
                                if (HEADERPROCESSID == 0)
                                {
                                    HEADERPROCESSID = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldName.ToLower() == "workcenterid")
                            {
                                if (WORKCENTERID == 0)
                                {
                                    WORKCENTERID = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldName.ToLower() == "fabricid")
                            {
                                if (FABRICID == 0)
                                {
                                    FABRICID = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldName.ToLower() == "merchandiserid")
                            {
                                if (MERCHANDISERID == 0)
                                {
                                    MERCHANDISERID = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldName.ToLower() == "procgroupcondition")
                            {
                                if (ProcGroupCondition == 0)
                                {
                                    // The attribute's value is never read; the presence of
                                    // procgroupcondition alone sets the flag to 1.
                                    ProcGroupCondition = 1;
                                }
                            }

                            else if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldName.ToLower() == "needall")
                            {
                                if (NeedAll == 0)
                                {
                                    // Only the presence of needall matters. Any value, even 0,
                                    // sets NeedAll to 1 and selects the fuller TMMHEAD template.
                                    NeedAll = 1;
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldName.ToLower() == "priority")
                            {
                                if (Priority == 0)
                                {
                                    // Priority records that the attribute appeared, and its value
                                    // goes to PriorityOrderId. Because the guard tests the flag,
                                    // the first priority attribute wins even when its value is 0.
                                    Priority = 1;
                                    PriorityOrderId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldName.ToLower() == "partybranchid")
                            {
                                if (PARTYBRANCHID == 0)
                                {
                                    PARTYBRANCHID = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldName.ToLower() == "warptypeid")
                            {
                                if (WARPTYPEID == 0)
                                {
                                    WARPTYPEID = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldName.ToLower() == "cityid")
                            {
                                if (CITYID == 0)
                                {
                                    CITYID = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldName.ToLower() == "orderid")
                            {
                                if (ORDERID == 0)
                                {
                                    ORDERID = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldName.ToLower() == "machinetypeid")
                            {
                                if (MACHINETYPEID == 0)
                                {
                                    MACHINETYPEID = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldName.ToLower() == "machineid")
                            {
                                if (MACHINEID == 0)
                                {
                                    MACHINEID = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldName.ToLower() == "storeid")
                            {
                                if (STOREID == 0)
                                {
                                    STOREID = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldName.ToLower() == "beamtypetag")
                            {
                                if (BEAMTYPETAG == 0)
                                {
                                    // Same pattern as priority: BEAMTYPETAG is the guard and
                                    // BeamTypeId holds the value, so a first value of 0 still
                                    // locks the field.
                                    BEAMTYPETAG = 1;
                                    BeamTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldName.ToLower() == "partyid")
                            {
                                if (PARTYID == 0)
                                {
                                    PARTYID = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldName.ToLower() == "ouid")
                            {
                                if (OUID == 0)
                                {
                                    OUID = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldName.ToLower() == "itemids")
                            {
                                // The guard checks only for the empty string, so the first
                                // non-empty itemids value is kept.
                                if (ITEMID == "")
                                {
                                    // ToString is called on FieldValue directly, so a null value
                                    // here raises NullReferenceException, which is caught, rolled
                                    // back and rethrown.
                                    ITEMID = CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldValue.ToString();
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldName.ToLower() == "todate")
                            {
                                // The guard compares against a freshly parsed sentinel. A todate
                                // value equal to the sentinel itself would leave the guard open
                                // for a later attribute.
                                if (ProdToDate == Convert.ToDateTime("01/01/1880"))
                                {
                                    ProdToDate = Convert.ToDateTime(CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldName.ToLower() == "indentnature")
                            {
                                // The guard tests IsAutomatic rather than Indentnature, so the
                                // first indentnature attribute wins even when its value is 0.
                                if (IsAutomatic == 0)
                                {
                                    Indentnature = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldValue);
                                    IsAutomatic = 1;
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldName.ToLower() == "incharge")
                            {
                                 // Follows the usual rule: the first nonzero value wins.
                                 if (InchargeId == 0)
                                {
                                    InchargeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[J].FieldValue);
                                }
                            }
                            
                        }
                    }
                }

                // Only the parsed header type selects the branch; a value matching neither
                // constant leaves the fallback template unchanged.
                if (OBJECTHEADERTYPEID == EntityConstant.ObjectMMHead)
                {


                    // With NeedAll at 0 (no needall attribute) the query is a per-detail summary
                    // with item, SKU, label, party and city data. With NeedAll at 1 it is the
                    // fuller allocation listing.
                    if (NeedAll == 0)
                    {
                        SqlQuery = "";
                        // The select list of this template is only :HeaderReplacePart, so the
                        // replacement must supply the whole column list. WHERE equalities on dtl,
                        // item, msku, label and gcm drop rows whose left-joined TMMDETAIL found
                        // nothing. Here e is VPENDINGALLOCATION rather than TPENDINGALLOCATION.
                        SqlQuery = " Select\r\n                :HeaderReplacePart \r\n                from \r\n                TALLOCATION a \r\n                left outer join  TMMHEAD b on (a.OBJECTHEADERID=b.DOCUMENTID \r\n                and a.OBJECTHEADERTYPEID=:objectheadertypeid and a.OBJECTTYPEID=:objecttypeid) \r\n                left outer join  TMMDETAIL dtl on (b.DOCUMENTID=dtl.DOCUMENTID) \r\n              \r\n                left outer join  TINDENT ind   on (a.OBJECTHEADERID=ind.INDENTID\r\n                and a.OBJECTHEADERTYPEID=:objectheadertypeid and a.OBJECTTYPEID=:objecttypeid)\r\n                \r\n                , MBIZTRANSACTIONTYPE c, MBIZTRANSACTIONCLASS d,MBIZTRANSACTION biz,MITEM item,MSKU msku,MLABEL label,MGCM gcm, VPENDINGALLOCATION e :HeaderTablePart\r\n                where 1=1   \r\n                and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID\r\n                and c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID\r\n                and c.BIZTRANSACTIONID=biz.BIZTRANSACTIONID\r\n                and e.ALLOTEDALLOCATIONID =a.ALLOCATIONID\r\n                and dtl.ITEMID=item.ITEMID\r\n                 and dtl.SKUID=msku.SKUID\r\n                and label.LABELID =item.ITEMID \r\n                and label.WARPTYPEID =gcm.GCMID      \r\n                and e.PENDINGQUANTITY>0\r\n";

                        // These tables are added to the FROM list through the placeholder, and
                        // their join conditions come in the next append, so the two must be
                        // changed together.
                        string HeaderTablePart = ",MPARTY party,MPARTYBRANCH partybranch,MADDRESS address,MCITY city";
                        SqlQuery = SqlQuery.Replace(":HeaderTablePart", HeaderTablePart);
                        // These equalities join party, branch, default address and city to the
                        // TMMHEAD row b. Since b is reached through a left join, rows with no
                        // TMMHEAD match are removed here.
                        SqlQuery = SqlQuery + " and b.PARTYID=party.PARTYID and partybranch.PARTYBRANCHID= b.PARTYBRANCHID and partybranch.DEFAULTADDRESSID=address.ADDRESSID and address.CITYID=city.CITYID ";
                        // Zero means no filter. A nonzero PARTYID is written into the SQL as a
                        // literal integer, so PARTYID 42 appends "and b.PARTYID =42".
                        if (PARTYID != 0)
                        {
                            SqlQuery = SqlQuery + "  and b.PARTYID =" + PARTYID;
                        }
                        // OUID works the same way: 0 skips the filter, and any other value is
                        // appended as a literal compared with b.OUID.
                        if (OUID != 0)
                        {
                            SqlQuery = SqlQuery + "  and b.OUID =" + OUID;
                        }
                        // This list begins with distinct and has no leading comma, because nothing
                        // comes before :HeaderReplacePart in this template. Its aliases are the
                        // column names the result rows carry.
                        string HeaderReplace = "distinct b.DOCUMENTNUMBER as HeaderName,dtl.REQUIREDDELIVERYDATE as DeliveryDate,dtl.ACTUALQUANTITY as ActualQuantity,dtl.DOCUMENTDETAILID as MMDetailId,a.OBJECTHEADERID as AllocationObjectHeaderId,b.DOCUMENTDATE as HeaderDate, ";
                        HeaderReplace = HeaderReplace + " b.REFERENCENUMBER as RefNumber,b.REFERENCEDATE as RefDate,";
                        HeaderReplace = HeaderReplace + " party.PARTYID as PartyId,party.PARTYNAME as PartyName,e.PENDINGQUANTITY as AllocationQuantity,label.DESIGNNO as DesignNo,item.ITEMID as ItemId,item.ITEMNAME as ItemName,item.ITEMCODE as ItemCode,msku.SKUID as SKUId,msku.SKUCODE as SKUCode,msku.SKUNAME as SKUName,";
                        HeaderReplace = HeaderReplace + " partybranch.PARTYBRANCHID as PartyBranchId,partybranch.PARTYBRANCHNAME as PartyBranchName ,  label.WARPTYPEID as WarpTypeId, gcm.GCMCODE as WarpTypeCode,gcm.GCMNAME as WarpTypeName,label.LABELID as LabelId, label.LABELCODE as LabelCode,   label.LABELNAME as LabelName,     label.NOOFREPEATS as Repeats";
                        // Once replaced, the column list is part of the query text that the later
                        // steps keep extending.
                        SqlQuery = SqlQuery.Replace(":HeaderReplacePart", HeaderReplace);
                    }
                    else
                    {
                        SqlQuery = "";
                        // Same text as the fallback template. Here :HeaderReplacePart follows the
                        // StockPositionQuantity column, so its replacement has to start with a
                        // comma.
                        SqlQuery = " Select\r\n                distinct a.ALLOCATIONID as AllocationId,a.ALLOCATIONNATURE as AllocationNature,\r\n  a.BIZTRANSACTIONTYPEID as BizTransactionTypeId,a.OBJECTHEADERID as AllocationObjectHeaderId,\r\n                a.OBJECTHEADERTYPEID as ObjectHeaderTypeId ,a.OBJECTID as AllocationObjectId,\r\n                a.OBJECTTYPEID as ObjectTypeId ,a.ALLOTEDALLOCATIONID as AllotedAllocationId,\r\n                a.OTHERQUANTITY as AllocationOtherQuantity,a.PROCESSID as ProcessId,\r\n                e.PENDINGQUANTITY as AllocationQuantity,e.PENDINGREJECTEDQUANTITY as AllocationRejectedQuantity,\r\n                e.PENDINGREWORKQUANTITY as AllocationReworkQuantity,e.PENDINGOTHERQUANTITY as AllocationOtherQuantity,a.ALLOCATIONTYPE as AllocationType\r\n                ,CASE WHEN(C.SelectionClassId = -1399999916) then isnull(indpre.DocumentNumber,'') else case when(c.SelectionClassId = -1399999908) then isnull(indpre.DocumentNumber,'') else case when(c.SelectionClassId = -1499999995) then isnull(indpre.DocumentNumber,'') else isnull(PRE.DocumentNumber,'') end end end as PreDocumentNumber\r\n                ,CASE WHEN(C.SelectionClassId = -1399999916) then isnull(indpre.DocumentModifiedBy,'') else case when(c.SelectionClassId = -1399999908) then isnull(indpre.DocumentModifiedBy,'') else case when(c.SelectionClassId = -1499999995) then isnull(indpre.DocumentModifiedBy,'') else isnull(PRE.DocumentModifiedBy,'') end end end as PreDocumentModifiedBy,\r\n                ISNULL(b.AMENDMENTSLNO,0) as AmendmentSlNo, isnull(stkpp.QUANTITY,0) as StockPositionQuantity\r\n                :HeaderReplacePart \r\n                 from \r\n                TALLOCATION a \r\n                left outer join  TMMHEAD b on (a.OBJECTHEADERID=b.DOCUMENTID \r\n                and a.OBJECTHEADERTYPEID=:objectheadertypeid and a.OBJECTTYPEID=:objecttypeid) \r\n                left outer join  TMMDETAIL dtl on (b.DOCUMENTID=dtl.DOCUMENTID) \r\n                left outer join tstockposition stkpp on(dtl.ItemId=stkpp.itemid and  dtl.skuid=stkpp.skuid and  dtl.storeid=stkpp.storeid)\r\n\r\n               --  #region PRE\r\n\r\n                LEFT OUTER JOIN ( Select \r\n                mmhead.DOCUMENTID as DocumentId,\r\n                mmhead.DOCUMENTDATE as DocumentDate,\r\n                mmhead.DOCUMENTNUMBER as DocumentNumber,\r\n                mmhead.REFERENCENUMBER as DocumentReferenceNumber,\r\n                mmhead.REFERENCEDATE as DocumentReferenceDate,\r\n                mmhead.PARTYREFERENCENUMBER as DocumentPartyReferenceNumber,\r\n                mmhead.PARTYREFERENCEDATE as DocumentPartyReferenceDate,\r\n                allocation1.ObjectHeaderId as ObjectHeaderId,\r\n                allocation1.ObjectId as ObjectId,\r\n                muser.USERNAME as DocumentModifiedBy\r\n      from \r\n                TMMHead mmhead,TAllocation allocation, TAllocation allocation1,\r\n                TMMDetail tmmd,MUSER muser \r\n                where 1=1 \r\n                and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n                and mmhead.DOCUMENTID = allocation.ObjectHeaderId\r\n                and tmmd.DocumentId = mmhead.DOCUMENTID\r\n                and tmmd.DOCUMENTDETAILID = allocation.ObjectId\r\n                and allocation.ALLOCATIONID = allocation1.AllotedAllocationId\r\n                and allocation1.ObjectHeaderTypeId = -1899997952\r\n                and allocation1.ObjectTypeId = -1899997854\r\n                and allocation1.ALLOCATIONTYPE = 1\r\n                and allocation.ALLOCATIONTYPE = 0 and mmhead.MODIFIEDBYID=muser.USERID) PRE ON ( PRE.ObjectHeaderId = dtl.DocumentId and PRE.ObjectId = dtl.DocumentDetailId )\r\n\r\n                LEFT OUTER JOIN(Select\r\n                indent.IndentId as DocumentId,\r\n                indent.INDENTDATE as DocumentDate,\r\n                indent.IndentNumber as DocumentNumber,\r\n                indent.REFERENCENUMBER as DocumentReferenceNumber,\r\n                indent.REFERENCEDATE as DocumentReferenceDate,\r\n                allocation1.ObjectHeaderId as ObjectHeaderId,\r\n                allocation1.ObjectId as ObjectId,\r\n                muser.USERNAME as DocumentModifiedBy\r\n                from\r\n      TIndent indent, TAllocation allocation, TAllocation allocation1, Muser muser\r\n                where 1=1 \r\n                and indent.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n                and indent.IndentId = allocation.ObjectHeaderId\r\n                and allocation.AllocationId = allocation1.AllotedAllocationId\r\n                and allocation1.ObjectHeaderTypeId = -1899997952\r\n                and allocation1.ObjectTypeId = -1899997854\r\n                and allocation1.AllocationType = 1\r\n                and allocation.AllocationType = 0   and indent.MODIFIEDBYID= muser.USERID) indpre ON(indpre.ObjectHeaderId = dtl.DocumentId and indpre.ObjectId = dtl.DocumentDetailId)\r\n   \r\n                 --#endregion\r\n\r\n                left outer join  TINDENT ind   on (a.OBJECTHEADERID=ind.INDENTID\r\n                and a.OBJECTHEADERTYPEID=:objectheadertypeid and a.OBJECTTYPEID=:objecttypeid)\r\n                left outer join  TINDENTDETAIL inddtl on (  ind.INDENTID=inddtl.INDENTID)  \r\n                left outer join  TINDENTMATERIAL indmtl on (  inddtl.INDENTDETAILID=indmtl.INDENTDETAILID) \r\n              \r\n                 , MBIZTRANSACTIONTYPE c, MBIZTRANSACTIONCLASS d,MBIZTRANSACTION biz, TPENDINGALLOCATION e :HeaderTablePart\r\n                where 1=1   \r\n                 and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID\r\n                 and c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID\r\n                 and c.BIZTRANSACTIONID=biz.BIZTRANSACTIONID\r\n                 and e.ALLOTEDALLOCATIONID =a.ALLOCATIONID            \r\n                 --and a.OBJECTID=dtl.DOCUMENTDETAILID                                    \r\n                 and e.PENDINGQUANTITY>0\r\n";
                        // Adds party, branch, SKU and item tables only; unlike the summary, no
                        // label, GCM, address or city tables are joined.
                        string HeaderTablePart = ",MPARTY party,MPARTYBRANCH partybranch,MSKU sku,MITEM item";
                        SqlQuery = SqlQuery.Replace(":HeaderTablePart", HeaderTablePart);
                        // The WHERE equalities on b and dtl drop rows whose left joins to TMMHEAD
                        // or TMMDETAIL found no match.
                        SqlQuery = SqlQuery + " and b.PARTYID=party.PARTYID and partybranch.PARTYBRANCHID= b.PARTYBRANCHID and dtl.ITEMID=item.ITEMID and dtl.SKUID=sku.SKUID ";
                        // The literal party filter is applied the same way as in the summary
                        // branch.
                        if (PARTYID != 0)
                        {
                            SqlQuery = SqlQuery + "  and b.PARTYID =" + PARTYID;
                        }
                        if (OUID != 0)
                        {
                            SqlQuery = SqlQuery + "  and b.OUID =" + OUID;
                        }
                        // The leading comma continues the select list after StockPositionQuantity;
                        // without it the generated SQL would not parse.
                        string HeaderReplace = ",b.DOCUMENTNUMBER as HeaderName,b.DOCUMENTDATE as HeaderDate, ";
                        HeaderReplace = HeaderReplace + " b.REFERENCENUMBER as RefNumber,b.REFERENCEDATE as RefDate,";
                        HeaderReplace = HeaderReplace + " party.PARTYID as PartyId,party.PARTYNAME as PartyName,";
                        HeaderReplace = HeaderReplace + " partybranch.PARTYBRANCHID as PartyBranchId,partybranch.PARTYBRANCHNAME as PartyBranchName,";
                        HeaderReplace = HeaderReplace + " item.ITEMID as ItemId,item.ITEMCODE as ItemCode,item.ITEMNAME as ItemName,";
                        HeaderReplace = HeaderReplace + " sku.SKUID as SKUId,sku.SKUCODE as SKUCode,sku.SKUNAME as SKUName,";
                        // ActualQuantity comes from dtl.TRANSACTIONACTUALQUANTITY here, while the
                        // summary fills the same alias from dtl.ACTUALQUANTITY.
                        HeaderReplace = HeaderReplace + " dtl.TRANSACTIONACTUALQUANTITY as ActualQuantity ";
                        SqlQuery = SqlQuery.Replace(":HeaderReplacePart", HeaderReplace);

                    }

                }
                else if (OBJECTHEADERTYPEID == EntityConstant.ObjectIndent)
                {
                    // This template is built only from TIndent tables and never joins TMMHEAD, so
                    // the TMMHEAD filters and ordering below do not apply.
                    SqlQuery = "";
                    // The TINDENT join requires ind.STATUS = 1 and matches only the header type,
                    // not the object type. Rejected and rework quantities come from the allocation
                    // row a, while the pending quantity comes from e (VPENDINGALLOCATION).
                    SqlQuery = " Select\r\n                    distinct a.ALLOCATIONID as AllocationId,a.ALLOCATIONNATURE as AllocationNature,\r\n          a.BIZTRANSACTIONTYPEID as BizTransactionTypeId,a.OBJECTHEADERID as AllocationObjectHeaderId,\r\n                    a.OBJECTHEADERTYPEID as ObjectHeaderTypeId ,a.OBJECTID as AllocationObjectId,\r\n                    a.OBJECTTYPEID as ObjectTypeId ,a.ALLOTEDALLOCATIONID as AllotedAllocationId,\r\n                    a.OTHERQUANTITY as AllocationOtherQuantity,a.PROCESSID as ProcessId,\r\n                    e.PENDINGQUANTITY as AllocationQuantity,a.REJECTEDQUANTITY as AllocationRejectedQuantity,\r\n                    a.REWORKQUANTITY as AllocationReworkQuantity,a.ALLOCATIONTYPE as AllocationType \r\n                    :HeaderReplacePart \r\n                    from \r\n                    TALLOCATION a \r\n              \r\n                    left outer join  TINDENT ind   on (a.OBJECTHEADERID=ind.INDENTID\r\n                    and a.OBJECTHEADERTYPEID=:objectheadertypeid and ind.STATUS =1)\r\n                    left outer join  TINDENTDETAIL inddtl on (  ind.INDENTID=inddtl.INDENTID )  \r\n                    left outer join  TINDENTMATERIAL indmtl on (  inddtl.INDENTDETAILID=indmtl.INDENTDETAILID )  \r\n                    \r\n                    , MBIZTRANSACTIONTYPE c, MBIZTRANSACTIONCLASS d,MBIZTRANSACTION biz, VPENDINGALLOCATION e :HeaderTablePart\r\n                    where 1=1   \r\n                    and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID\r\n                    and c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID\r\n                    and c.BIZTRANSACTIONID=biz.BIZTRANSACTIONID\r\n                    and e.ALLOTEDALLOCATIONID =a.ALLOCATIONID\r\n                    --and a.OBJECTID=dtl.DOCUMENTDETAILID                                    \r\n                    and e.PENDINGQUANTITY>0\r\n";
                    // There is no MPARTY join, so party filtering in this branch goes through
                    // PARTYBRANCHID and never uses PARTYID.
                    string HeaderTablePart = ",MPARTYBRANCH partybranch,MSKU sku,MITEM item";
                    SqlQuery = SqlQuery.Replace(":HeaderTablePart", HeaderTablePart);
                    // These WHERE equalities go through ind and inddtl, so allocations without an
                    // indent of status 1 and a detail row drop out despite the left joins.
                    SqlQuery = SqlQuery + " and partybranch.PARTYBRANCHID= ind.PARTYBRANCHID and inddtl.ITEMID=item.ITEMID and inddtl.SKUID=sku.SKUID ";
                    // A nonzero PARTYBRANCHID becomes a literal filter; for example, 7 appends
                    // "and ind.PARTYBRANCHID =7".
                    if (PARTYBRANCHID != 0)
                    {
                        SqlQuery = SqlQuery + "  and ind.PARTYBRANCHID =" + PARTYBRANCHID;
                    }
                    // The OUID filter is applied against the indent header, in the same way as the
                    // TMMHEAD branches do against b.
                    if (OUID != 0)
                    {
                        SqlQuery = SqlQuery + "  and ind.OUID =" + OUID;
                    }
                    // The leading comma continues the select list after the AllocationType column.
                    string HeaderReplace = ",ind.IndentNumber as HeaderName,ind.IndentDate as HeaderDate, ";
                    HeaderReplace = HeaderReplace + " ind.ReferenceNumber as RefNumber,ind.ReferenceDate as RefDate,";
                    HeaderReplace = HeaderReplace + " ind.PartyBranchId as PartyBranchId,partybranch.PartyBranchName as PartyBranchName ";
                    SqlQuery = SqlQuery.Replace(":HeaderReplacePart", HeaderReplace);
                }
                // Hands the objectheadertypeid and objecttypeid names, with their parsed values,
                // to the helper and continues with the text it returns. This runs after the
                // placeholders are filled, so the tokens inside the templates are already in
                // place.
                SqlQuery = lobjCommonFunction.ChangedByNamedParam(SqlQuery, new string[] {"objectheadertypeid",
                 "objecttypeid" }, new object[] { OBJECTHEADERTYPEID,
                OBJECTTYPEID });
                // Runs the query text through ApplyGetPendingNewSources with the request criteria
                // first.
                SqlQuery = ApplyGetPendingNewSources(SqlQuery, CriteriaDTO, LoginDTO);
                // A second pass then uses the user criteria carried on the login. Both passes run
                // before the closing conditions below, so the text they return is extended further
                // before execution.
                SqlQuery = ApplyGetPendingNewSources(SqlQuery, LoginDTO.UserCriteriaDTO, LoginDTO);
          
                // These conditions are appended last. For TMMHEAD they tie each allocation to its
                // own detail row, the same condition that appears commented out inside the
                // templates.
                if (OBJECTHEADERTYPEID == EntityConstant.ObjectMMHead)
                {
                    SqlQuery = SqlQuery + " and a.OBJECTID=dtl.DOCUMENTDETAILID ";
                    // ORDER BY must stay the final clause, which is why it comes after both
                    // ApplyGetPendingNewSources passes.
                    SqlQuery = SqlQuery + " order by b.DOCUMENTNUMBER ";
                }
                if (OBJECTHEADERTYPEID == EntityConstant.ObjectIndent)
                {
                    // For indents, each allocation is tied to its TINDENTMATERIAL row and only
                    // ALLOCATIONNATURE 1 is kept; no ordering is added.
                    SqlQuery = SqlQuery + " and a.OBJECTID=indmtl.INDENTMATERIALID and  a.ALLOCATIONNATURE=1 ";
                }
                // The finished text runs through the repository, and the typed list it returns
                // goes straight back to the caller.
                return lobjDataRepository.ExceuteSelectQuery<AllocationNewDTO>(SqlQuery, LoginDTO, -1, -1);
            }

            catch (Exception lobjEx)
            {
                // A failure inside the constructor leaves the reference null. Any failure after
                // it, including criteria parsing errors, leads to Rollback.
                if (lobjDataRepository != null)
                {
                    lobjDataRepository.Rollback();
                }
                // After the rollback, the caught exception is passed on to the caller.
                throw lobjEx;
            }


            finally
            {
                // The finally block clears both locals; it runs after a normal return and after
                // the rethrow alike.
                lobjCommonFunction = null;
                lobjDataRepository = null;
            }

        }

        #endregion

    }

}

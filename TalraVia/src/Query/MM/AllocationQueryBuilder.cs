/*
 * Holds query text as constants only, with no methods or state: HQL over the mapped Allocation
 * entity for lookups by document, and SQL over allocation, pending, MM, indent and master tables
 * for pending loads, stage limits, negative-balance checks and allocation repair. Several pieces
 * are combined by the caller before execution. A pending-load body takes a select fragment and a
 * table fragment. GET_NEWALLOCATION_BASED_DOCNO leaves its inner select open, so the caller closes
 * it with alias x and then appends one of the two GROUPBY constants. The material-return repair
 * runs in one session in a fixed order: dump into #TEMPWITHOUTPROCESS, delete the replaced type 0
 * rows, insert, then drop the temp table.
 */
using System;
using System.Linq;

namespace TalraVia.Query.MM
{
    /// <summary>
    /// Holds the query text for allocation lookups, pending-quantity loads, negative-balance checks
    /// and allocation repair. The HQL constants name the mapped entity Allocation and its
    /// properties. The SQL constants name the tables directly (TALLOCATION, TPENDINGALLOCATION and
    /// so on). Tokens such as :HeaderReplacePart, :HeaderTablePart, :replacestring,
    /// :loadfrombiztype and :replacetag are replaced as text before execution. The other colon
    /// names are bound as parameters.
    /// </summary>
    public class AllocationQueryBuilder
    {

        /// <summary>
        /// Returns every allocation drawn against one of the type 1 allocations of the given
        /// document. The document is identified by transaction type, header type and header id.
        /// </summary>
        public const string GET_ALLOCATION_BASED = " Select  \r\n" +
            "            allocation  \r\n" +
            "            from   \r\n" +
            "                Allocation allocation\r\n" +
            "            where  \r\n" +
            "            1=1  \r\n" +
            "            and allocation.AllotedAllocation.Id in  \r\n" +
            "            (  \r\n" +
            "            Select  \r\n" +
            "                allocation.Id  \r\n" +
            "            from   \r\n" +
            "                Allocation allocation\r\n" +
            "            where  \r\n" +
            "                1=1  \r\n" +
            "                and allocation.Type = 1 \r\n" +
            "                    and allocation.BizTransactionType.Id=:biztransactiontypeid \r\n" +
            "                    and allocation.ObjectHeaderType.Id=:objectheadertypeid  \r\n" +
            "                    and allocation.ObjectHeaderId=:objectheaderid  \r\n" +
            "             )  \r\n";


        /// <summary>
        /// No WHERE clause is included. The caller appends the filters. :headername is spliced in
        /// after the last column, so it must start with a comma.
        /// </summary>
        public const string GET_SOURCE_DATAS = "Select  \r\n" +
           "            distinct \r\n" +
           "            allocation.Id as AllocationId, \r\n" +
           "            allocation.BizTransactionType.Id as BizTransactionTypeId, \r\n" +
           "            allocation.ObjectHeaderType.Id as ObjectHeaderTypeId, \r\n" +
           "            allocation.ObjectHeaderId as AllocationObjectHeaderId, \r\n" +
           "            allocation.ObjectType.Id as ObjectTypeId, \r\n" +
           "            allocation.ObjectId as AllocationObjectId, \r\n" +
           "            allocation.Type as AllocationType, \r\n" +
           "            allocation.Nature as AllocationNature, \r\n" +
           "            allocation.Quantity as AllocationQuantity, \r\n" +
           "            allocation.RejectedQuantity as AllocationRejectedQuantity, \r\n" +
           "            allocation.ReworkQuantity as AllocationReworkQuantity, \r\n" +
           "            allocation.OtherQuantity as AllocationOtherQuantity, \r\n" +
           "            allocation.Process.Id as ProcessId, \r\n" +
           "            allocation.AllotedAllocation.Id as AllotedAllocationId \r\n" +
           "            :headername   \r\n" +
           "        from   \r\n" +
           "            Allocation allocation \r\n";


        /// <summary>
        /// Ends with "Where 1=1", so every appended filter must begin with "and".
        /// </summary>
        public const string GET_ALL_SOURCE_DATAS = "Select  \r\n" +
          "            distinct \r\n" +
          "            allocation.Id as AllocationId, \r\n" +
          "            allocation.BizTransactionType.Id as BizTransactionTypeId, \r\n" +
          "            allocation.ObjectHeaderType.Id as ObjectHeaderTypeId, \r\n" +
          "            allocation.ObjectHeaderId as AllocationObjectHeaderId, \r\n" +
          "            allocation.ObjectType.Id as ObjectTypeId, \r\n" +
          "            allocation.ObjectId as AllocationObjectId, \r\n" +
          "            allocation.Type as AllocationType, \r\n" +
          "            allocation.Nature as AllocationNature, \r\n" +
          "            allocation.Quantity as AllocationQuantity, \r\n" +
          "            allocation.RejectedQuantity as AllocationRejectedQuantity, \r\n" +
          "            allocation.ReworkQuantity as AllocationReworkQuantity, \r\n" +
          "            allocation.OtherQuantity as AllocationOtherQuantity, \r\n" +
          "            allocation.Process.Id as ProcessId, \r\n" +
          "            allocation.AllotedAllocation.Id as AllotedAllocationId \r\n" +
          "            from   \r\n" +
          "            Allocation allocation \r\n" +
          "            Where 1=1 \r\n";



        /// <summary>
        /// Also returns the keys of the alloted allocation, so a row can be traced to the row it
        /// draws from. No WHERE clause is included.
        /// </summary>
        public const string GET_USED_DATAS = "Select  \r\n" +
               "                 distinct \r\n" +
               "                 allocation.Id as AllocationId, \r\n" +
               "                 allocation.BizTransactionType.Id as BizTransactionTypeId, \r\n" +
               "                 allocation.ObjectHeaderType.Id as ObjectHeaderTypeId, \r\n" +
               "                 allocation.ObjectHeaderId as AllocationObjectHeaderId, \r\n" +
               "                 allocation.ObjectType.Id as ObjectTypeId, \r\n" +
               "                 allocation.ObjectId as AllocationObjectId, \r\n" +
               "                 allocation.Type as AllocationType, \r\n" +
               "                 allocation.Nature as AllocationNature, \r\n" +
               "                 allocation.AllotedAllocation.Id as AllotedAllocationId, \r\n" +
               "                 allocation.AllotedAllocation.BizTransactionType.Id as AllotedBizTransactionTypeId, \r\n" +
               "                 allocation.AllotedAllocation.ObjectHeaderType.Id as AllotedHeaderTypeId, \r\n" +
               "                 allocation.AllotedAllocation.ObjectHeaderId as AllocationAllotedHeaderId, \r\n" +
               "                 allocation.AllotedAllocation.ObjectType.Id as AllotedObjectTypeId, \r\n" +
               "                 allocation.AllotedAllocation.ObjectId as AllocationAllotedObjectId, \r\n" +
               "                 allocation.Quantity as AllocationQuantity, \r\n" +
               "                 allocation.RejectedQuantity as AllocationRejectedQuantity, \r\n" +
               "                 allocation.ReworkQuantity as AllocationReworkQuantity, \r\n" +
               "                 allocation.OtherQuantity as AllocationOtherQuantity, \r\n" +
               "                 allocation.Process.Id as ProcessId \r\n" +
               "                 from   \r\n" +
               "                 Allocation allocation\r\n";

        /// <summary>
        /// Adds codes and names for every reference. The alloted-allocation path is a property
        /// path, so whether a row without an alloted allocation is kept depends on how the query
        /// layer joins that path.
        /// </summary>
        public const string GET_ALLOCATION_LIST = "Select  \r\n" +
           "            allocation.Id as AllocationId, \r\n" +
           "            allocation.BizTransactionType.Id as BizTransactionTypeId, \r\n" +
           "            allocation.BizTransactionType.Code as BizTransactionTypeCode, \r\n" +
           "            allocation.BizTransactionType.Name as BizTransactionTypeName,         \r\n" +
           "            allocation.ObjectHeaderType.Id as ObjectHeaderTypeId, \r\n" +
           "            allocation.ObjectHeaderType.Code as ObjectHeaderTypeCode, \r\n" +
           "            allocation.ObjectHeaderType.Name as ObjectHeaderTypeName, \r\n" +
           "            allocation.ObjectHeaderId as AllocationObjectHeaderId, \r\n" +
           "            allocation.ObjectType.Id as ObjectTypeId, \r\n" +
           "            allocation.ObjectType.Code as ObjectTypeCode, \r\n" +
           "            allocation.ObjectType.Name as ObjectTypeName, \r\n" +
           "            allocation.ObjectId as AllocationObjectId, \r\n" +
           "            allocation.Type as AllocationType, \r\n" +
           "            allocation.Nature as AllocationNature, \r\n" +
           "    \r\n" +
           "            allocation.AllotedAllocation.Id as AllotedAllocationId, \r\n" +
           "            allocation.AllotedAllocation.BizTransactionType.Id as AllotedBizTransactionTypeId, \r\n" +
           "            allocation.AllotedAllocation.BizTransactionType.Code as AllotedBizTransactionTypeCode, \r\n" +
           "            allocation.AllotedAllocation.BizTransactionType.Name as AllotedBizTransactionTypeName, \r\n" +
           "            allocation.AllotedAllocation.BizTransactionType.BIZTransactionTypeClassId as AllotedBizTransactionClassId, \r\n" +
           "            allocation.AllotedAllocation.ObjectHeaderType.Id as AllotedHeaderTypeId, \r\n" +
           "            allocation.AllotedAllocation.ObjectHeaderType.Code as AllotedHeaderTypeCode, \r\n" +
           "            allocation.AllotedAllocation.ObjectHeaderType.Name as AllotedHeaderTypeName, \r\n" +
           "            allocation.AllotedAllocation.ObjectHeaderId as AllocationAllotedHeaderId, \r\n" +
           "            allocation.AllotedAllocation.ObjectType.Id as AllotedObjectTypeId, \r\n" +
           "            allocation.AllotedAllocation.ObjectType.Code as AllotedObjectTypeCode, \r\n" +
           "            allocation.AllotedAllocation.ObjectType.Name as AllotedObjectTypeName, \r\n" +
           "            allocation.AllotedAllocation.ObjectId as AllocationAllotedObjectId, \r\n" +
           "            allocation.Quantity as AllocationQuantity, \r\n" +
           "            allocation.RejectedQuantity as AllocationRejectedQuantity, \r\n" +
           "            allocation.ReworkQuantity as AllocationReworkQuantity, \r\n" +
           "            allocation.OtherQuantity as AllocationOtherQuantity, \r\n" +
           "            allocation.Process.Id as ProcessId, \r\n" +
           "            allocation.Process.Code as ProcessCode, \r\n" +
           "            allocation.Process.Name as ProcessName \r\n" +
           "        from   \r\n" +
           "            Allocation allocation\r\n" +
           "        where  \r\n" +
           "            1=1  \r\n";

        /// <summary>
        /// Finds the type 0 (source) allocation for a single nature, header, object and process.
        /// </summary>
        public const string GET_ALLOCATION_FOR_FINDING_AGAINEST = "Select  \r\n" +
            "                allocation  \r\n" +
            "                from\r\n" +
            "                Allocation allocation\r\n" +
            "                where  \r\n" +
            "                1=1  \r\n" +
            "                and allocation.Type = 0 \r\n" +
            "                and allocation.Nature = :nature                \r\n" +
            "                and allocation.ObjectHeaderType.Id = :objectheadertypeid\r\n" +
            "                and allocation.ObjectHeaderId = :objectheaderid\r\n" +
            "                and allocation.ObjectType.Id = :objecttypeid\r\n" +
            "                and allocation.ObjectId = :objectid\r\n" +
            "                and allocation.Process.Id = :processid  \r\n";


        /// <summary>
        /// List form of the previous lookup. Each parameter may take several values, and the
        /// conditions are applied one at a time, not as matched tuples.
        /// </summary>
        public const string GET_ALLOCATION_FOR_FINDING_AGAINEST_NEW = "Select \r\n" +
             "                allocation \r\n" +
             "                from  \r\n" +
             "                Allocation allocation\r\n" +
             "                where \r\n" +
             "                1=1 \r\n" +
             "                and allocation.Type = 0\r\n" +
             "                and allocation.Nature in ( :nature)              \r\n" +
             "                and allocation.ObjectHeaderType.Id in (:objectheadertypeid)\r\n" +
             "                and allocation.ObjectHeaderId in ( :objectheaderid)\r\n" +
             "                and allocation.ObjectType.Id in ( :objecttypeid)\r\n" +
             "                and allocation.ObjectId in ( :objectid)\r\n" +
             "                and allocation.Process.Id in ( :processid)  \r\n";




        /// <summary>
        /// Returns allocations that still have a positive pending quantity. The left joins to MM
        /// heads and indents only match when the header and object type equal the bound parameters.
        /// :HeaderReplacePart adds select columns and :HeaderTablePart adds FROM tables. Each needs
        /// its leading comma. The detail and stock-position joins can repeat a row once per line,
        /// and DISTINCT folds identical repeats.
        /// </summary>
        public const string GET_PENDING_ALLOCATION_FORALL = " Select\r\n" +
            "                distinct a.ALLOCATIONID as AllocationId,a.ALLOCATIONNATURE as AllocationNature,\r\n" +
            "                a.BIZTRANSACTIONTYPEID as BizTransactionTypeId,a.OBJECTHEADERID as AllocationObjectHeaderId,\r\n" +
            "                a.OBJECTHEADERTYPEID as ObjectHeaderTypeId ,a.OBJECTID as AllocationObjectId,\r\n" +
            "                a.OBJECTTYPEID as ObjectTypeId ,a.ALLOTEDALLOCATIONID as AllotedAllocationId,\r\n" +
            "                a.OTHERQUANTITY as AllocationOtherQuantity,a.PROCESSID as ProcessId,\r\n" +
            "                e.PENDINGQUANTITY as AllocationQuantity,e.PENDINGREJECTEDQUANTITY as AllocationRejectedQuantity,\r\n" +
            "                e.PENDINGREWORKQUANTITY as AllocationReworkQuantity,e.PENDINGOTHERQUANTITY as AllocationOtherQuantity,a.ALLOCATIONTYPE as AllocationType\r\n" +
            "                ,CASE WHEN(C.SelectionClassId = -1399999916) then isnull(indpre.DocumentNumber,'') else case when(c.SelectionClassId = -1399999908) then isnull(indpre.DocumentNumber,'') else case when(c.SelectionClassId = -1499999995) then isnull(indpre.DocumentNumber,'') else isnull(PRE.DocumentNumber,'') end end end as PreDocumentNumber\r\n" +
            "                ,CASE WHEN(C.SelectionClassId = -1399999916) then isnull(indpre.DocumentModifiedBy,'') else case when(c.SelectionClassId = -1399999908) then isnull(indpre.DocumentModifiedBy,'') else case when(c.SelectionClassId = -1499999995) then isnull(indpre.DocumentModifiedBy,'') else isnull(PRE.DocumentModifiedBy,'') end end end as PreDocumentModifiedBy,\r\n" +
            "                ISNULL(b.AMENDMENTSLNO,0) as AmendmentSlNo, isnull(stkpp.QUANTITY,0) as StockPositionQuantity\r\n" +
            "                :HeaderReplacePart \r\n" +
            "                from \r\n" +
            "                TALLOCATION a \r\n" +
            "                left outer join  TMMHEAD b on (a.OBJECTHEADERID=b.DOCUMENTID \r\n" +
            "                and a.OBJECTHEADERTYPEID=:objectheadertypeid and a.OBJECTTYPEID=:objecttypeid) \r\n" +
            "                left outer join  TMMDETAIL dtl on (b.DOCUMENTID=dtl.DOCUMENTID) \r\n" +
            "                left outer join tstockposition stkpp on(dtl.ItemId=stkpp.itemid and  dtl.skuid=stkpp.skuid and  dtl.storeid=stkpp.storeid)\r\n" +
            "\r\n" +
            "               --  #region PRE\r\n" +
            "\r\n" +
            "                LEFT OUTER JOIN ( Select \r\n" +
            "                mmhead.DOCUMENTID as DocumentId,\r\n" +
            "                mmhead.DOCUMENTDATE as DocumentDate,\r\n" +
            "                mmhead.DOCUMENTNUMBER as DocumentNumber,\r\n" +
            "                mmhead.REFERENCENUMBER as DocumentReferenceNumber,\r\n" +
            "                mmhead.REFERENCEDATE as DocumentReferenceDate,\r\n" +
            "                mmhead.PARTYREFERENCENUMBER as DocumentPartyReferenceNumber,\r\n" +
            "                mmhead.PARTYREFERENCEDATE as DocumentPartyReferenceDate,\r\n" +
            "                allocation1.ObjectHeaderId as ObjectHeaderId,\r\n" +
            "                allocation1.ObjectId as ObjectId,\r\n" +
            "                muser.USERNAME as DocumentModifiedBy\r\n" +
            "                from \r\n" +
            "                TMMHead mmhead,TAllocation allocation, TAllocation allocation1,\r\n" +
            "                TMMDetail tmmd,MUSER muser \r\n" +
            "                where 1=1 \r\n" +
            "                and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n" +
            "                and mmhead.DOCUMENTID = allocation.ObjectHeaderId\r\n" +
            "                and tmmd.DocumentId = mmhead.DOCUMENTID\r\n" +
            "                and tmmd.DOCUMENTDETAILID = allocation.ObjectId\r\n" +
            "                and allocation.ALLOCATIONID = allocation1.AllotedAllocationId\r\n" +
            "                and allocation1.ObjectHeaderTypeId = -1899997952\r\n" +
            "                and allocation1.ObjectTypeId = -1899997854\r\n" +
            "                and allocation1.ALLOCATIONTYPE = 1\r\n" +
            "                and allocation.ALLOCATIONTYPE = 0 and mmhead.MODIFIEDBYID=muser.USERID) PRE ON ( PRE.ObjectHeaderId = dtl.DocumentId and PRE.ObjectId = dtl.DocumentDetailId )\r\n" +
            "\r\n" +
            "                LEFT OUTER JOIN(Select\r\n" +
            "                indent.IndentId as DocumentId,\r\n" +
            "                indent.INDENTDATE as DocumentDate,\r\n" +
            "                indent.IndentNumber as DocumentNumber,\r\n" +
            "                indent.REFERENCENUMBER as DocumentReferenceNumber,\r\n" +
            "                indent.REFERENCEDATE as DocumentReferenceDate,\r\n" +
            "                allocation1.ObjectHeaderId as ObjectHeaderId,\r\n" +
            "                allocation1.ObjectId as ObjectId,\r\n" +
            "                muser.USERNAME as DocumentModifiedBy\r\n" +
            "                from\r\n" +
            "                TIndent indent, TAllocation allocation, TAllocation allocation1, Muser muser\r\n" +
            "                where 1=1 \r\n" +
            "                and indent.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n" +
            "                and indent.IndentId = allocation.ObjectHeaderId\r\n" +
            "                and allocation.AllocationId = allocation1.AllotedAllocationId\r\n" +
            "                and allocation1.ObjectHeaderTypeId = -1899997952\r\n" +
            "                and allocation1.ObjectTypeId = -1899997854\r\n" +
            "                and allocation1.AllocationType = 1\r\n" +
            "                and allocation.AllocationType = 0   and indent.MODIFIEDBYID= muser.USERID) indpre ON(indpre.ObjectHeaderId = dtl.DocumentId and indpre.ObjectId = dtl.DocumentDetailId)\r\n" +
            "   \r\n" +
            "                 --#endregion\r\n" +
            "\r\n" +
            "                left outer join  TINDENT ind   on (a.OBJECTHEADERID=ind.INDENTID\r\n" +
            "                and a.OBJECTHEADERTYPEID=:objectheadertypeid and a.OBJECTTYPEID=:objecttypeid)\r\n" +
            "                left outer join  TINDENTDETAIL inddtl on (  ind.INDENTID=inddtl.INDENTID)  \r\n" +
            "                left outer join  TINDENTMATERIAL indmtl on (  inddtl.INDENTDETAILID=indmtl.INDENTDETAILID) \r\n" +
            "\r\n" +
            "                 , MBIZTRANSACTIONTYPE c, MBIZTRANSACTIONCLASS d,MBIZTRANSACTION biz, TPENDINGALLOCATION e :HeaderTablePart\r\n" +
            "                where 1=1   \r\n" +
            "                 and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID\r\n" +
            "                 and c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID\r\n" +
            "                 and c.BIZTRANSACTIONID=biz.BIZTRANSACTIONID\r\n" +
            "                 and e.ALLOTEDALLOCATIONID =a.ALLOCATIONID            \r\n" +
            "                 --and a.OBJECTID=dtl.DOCUMENTDETAILID                                    \r\n" +
            "                 and e.PENDINGQUANTITY>0\r\n";


        /// <summary>
        /// Only the pieces that pick pending rows are fixed here. The whole select list comes from
        /// :HeaderReplacePart. Pack quantities are summed per document detail, so a detail with no
        /// pack rows yields a null GOODQUANTITY.
        /// </summary>
        public const string GET_PENDING_ALLOCATION_DOCUMENT = " Select          \r\n" +
                    "                    :HeaderReplacePart \r\n" +
                    "                    from \r\n" +
                    "                    TALLOCATION a \r\n" +
                    "                    left outer join  TMMHEAD b on (a.OBJECTHEADERID=b.DOCUMENTID \r\n" +
                    "                    and a.OBJECTHEADERTYPEID=:objectheadertypeid and a.OBJECTTYPEID=:objecttypeid) \r\n" +
                    "                    left outer join  TMMDETAIL dtl on (b.DOCUMENTID=dtl.DOCUMENTID) \r\n" +
                    "\r\n" +
                    "                    --Added by Kiran on 28 APR 2023 for Redmine  Selvolia - Bug #38762\r\n" +
                    "                     outer apply(select SUM(packdtl.GOODQUANTITY) GOODQUANTITY from TPACKDETAIL packdtl where packdtl.documentdetailid = dtl.documentdetailid)packdtl\r\n" +
                    "\r\n" +
                    "\r\n" +
                    "                    left outer join  TINDENT ind   on (a.OBJECTHEADERID=ind.INDENTID\r\n" +
                    "                    and a.OBJECTHEADERTYPEID=:objectheadertypeid and a.OBJECTTYPEID=:objecttypeid)\r\n" +
                    "\r\n" +
                    "                    , MBIZTRANSACTIONTYPE c, MBIZTRANSACTIONCLASS d,MBIZTRANSACTION biz, VPENDINGALLOCATION e :HeaderTablePart\r\n" +
                    "                    where 1=1   \r\n" +
                    "                    and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID\r\n" +
                    "                    and c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID\r\n" +
                    "                    and c.BIZTRANSACTIONID=biz.BIZTRANSACTIONID\r\n" +
                    "                    and e.ALLOTEDALLOCATIONID =a.ALLOCATIONID                        \r\n" +
                    "                    and e.PENDINGQUANTITY>0\r\n";

        /// <summary>
        /// Only active indents (STATUS 1) take part in the indent join. The rejected and rework
        /// quantities here are read from the allocation row, not from the pending view.
        /// </summary>
        public const string GET_PENDING_ALLOCATION_FORINDENT = " Select\r\n" +
                    "                    distinct a.ALLOCATIONID as AllocationId,a.ALLOCATIONNATURE as AllocationNature,\r\n" +
                    "                    a.BIZTRANSACTIONTYPEID as BizTransactionTypeId,a.OBJECTHEADERID as AllocationObjectHeaderId,\r\n" +
                    "                    a.OBJECTHEADERTYPEID as ObjectHeaderTypeId ,a.OBJECTID as AllocationObjectId,\r\n" +
                    "                    a.OBJECTTYPEID as ObjectTypeId ,a.ALLOTEDALLOCATIONID as AllotedAllocationId,\r\n" +
                    "                    a.OTHERQUANTITY as AllocationOtherQuantity,a.PROCESSID as ProcessId,\r\n" +
                    "                    e.PENDINGQUANTITY as AllocationQuantity,a.REJECTEDQUANTITY as AllocationRejectedQuantity,\r\n" +
                    "                    a.REWORKQUANTITY as AllocationReworkQuantity,a.ALLOCATIONTYPE as AllocationType \r\n" +
                    "                    :HeaderReplacePart \r\n" +
                    "                    from \r\n" +
                    "                    TALLOCATION a \r\n" +
                    "\r\n" +
                    "                    left outer join  TINDENT ind   on (a.OBJECTHEADERID=ind.INDENTID\r\n" +
                    "                    and a.OBJECTHEADERTYPEID=:objectheadertypeid and ind.STATUS =1)\r\n" +
                    "                    left outer join  TINDENTDETAIL inddtl on (  ind.INDENTID=inddtl.INDENTID )  \r\n" +
                    "                    left outer join  TINDENTMATERIAL indmtl on (  inddtl.INDENTDETAILID=indmtl.INDENTDETAILID )  \r\n" +
                    "\r\n" +
                    "                    , MBIZTRANSACTIONTYPE c, MBIZTRANSACTIONCLASS d,MBIZTRANSACTION biz, VPENDINGALLOCATION e :HeaderTablePart\r\n" +
                    "                    where 1=1   \r\n" +
                    "                    and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID\r\n" +
                    "                    and c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID\r\n" +
                    "                    and c.BIZTRANSACTIONID=biz.BIZTRANSACTIONID\r\n" +
                    "                    and e.ALLOTEDALLOCATIONID =a.ALLOCATIONID\r\n" +
                    "                    --and a.OBJECTID=dtl.DOCUMENTDETAILID                                    \r\n" +
                    "                    and e.PENDINGQUANTITY>0\r\n";





        /// <summary>
        /// Keeps indent details in release status 0, 3 or 6 that still have planned quantity left
        /// over what production reported. A plan of 100 with 100 good is dropped. A plan of 100
        /// with 60 good stays. An aggregate always returns one row, so vv exists even with no
        /// production rows. Isnull then treats the missing sum as 0.
        /// </summary>
        public const string GET_PENDING_ALLOCATION_FORINDENT_NEW = " Select\r\n" +
                   "                distinct \r\n" +
                   "                --a.ALLOCATIONID as AllocationId,a.ALLOCATIONNATURE as AllocationNature,\r\n" +
                   "                a.BIZTRANSACTIONTYPEID as BizTransactionTypeId,\r\n" +
                   "                a.OBJECTHEADERID as AllocationObjectHeaderId,\r\n" +
                   "                a.OBJECTHEADERTYPEID as ObjectHeaderTypeId \r\n" +
                   "                --a.OBJECTID as AllocationObjectId,\r\n" +
                   "                --a.OBJECTTYPEID as ObjectTypeId, \r\n" +
                   "                --a.ALLOTEDALLOCATIONID as AllotedAllocationId,\r\n" +
                   "                --a.OTHERQUANTITY as AllocationOtherQuantity,a.PROCESSID as ProcessId,\r\n" +
                   "                -- e.PENDINGQUANTITY as AllocationQuantity,a.REJECTEDQUANTITY as AllocationRejectedQuantity,\r\n" +
                   "                --a.REWORKQUANTITY as AllocationReworkQuantity,a.ALLOCATIONTYPE as AllocationType \r\n" +
                   "                :HeaderReplacePart \r\n" +
                   "                from \r\n" +
                   "                TALLOCATION a \r\n" +
                   "\r\n" +
                   "                left outer join  TINDENT ind   on (a.OBJECTHEADERID=ind.INDENTID\r\n" +
                   "                and a.OBJECTHEADERTYPEID=:objectheadertypeid and ind.STATUS =1)\r\n" +
                   "                --Added by Kiran on 22 Jan 2021 for Redmine  CR #31009\r\n" +
                   "                outer apply (  \r\n" +
                   "                 select \r\n" +
                   "                 COUNT(indmat.INDENTDETAILID) Indmatcount\r\n" +
                   "                 from \r\n" +
                   "                 TPOSTEDINDENTDETAIL  pdtl, TINDENTMATERIAL indmat\r\n" +
                   "                 where pdtl.INDENTDETAILID=indmat.INDENTDETAILID\r\n" +
                   "                 and indmat.TYPEOFDATA=0\r\n" +
                   "                 and      pdtl.INDENTID   =ind.INDENTID   \r\n" +
                   "                )bomitemsection\r\n" +
                   "                left outer join TPOSTEDINDENTDETAIL posteddtl on(ind.INDENTID=posteddtl.INDENTID)\r\n" +
                   "                 --Till This \r\n" +
                   "\r\n" +
                   "                left outer join  TINDENTDETAIL inddtl on (  ind.INDENTID=inddtl.INDENTID )  \r\n" +
                   "                left outer join  TINDENTMATERIAL indmtl on (  inddtl.INDENTDETAILID=indmtl.INDENTDETAILID )  \r\n" +
                   "                cross apply(SELECT Sum(Goodquantity) Goodquantity \r\n" +
                   "                                  FROM   Tproductiondetail \r\n" +
                   "                                  WHERE  indentdetailid = inddtl.indentdetailid \r\n" +
                   "                    )vv \r\n" +
                   "\r\n" +
                   "\r\n" +
                   "                , MBIZTRANSACTIONTYPE c, MBIZTRANSACTIONCLASS d,MBIZTRANSACTION biz, VPENDINGALLOCATION e :HeaderTablePart\r\n" +
                   "                where 1=1   \r\n" +
                   "                and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID\r\n" +
                   "                and c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID\r\n" +
                   "                and c.BIZTRANSACTIONID=biz.BIZTRANSACTIONID\r\n" +
                   "                and e.ALLOTEDALLOCATIONID =a.ALLOCATIONID\r\n" +
                   "                --and a.OBJECTID=dtl.DOCUMENTDETAILID                                    \r\n" +
                   "                and e.PENDINGQUANTITY>0\r\n" +
                   "                and inddtl.RELEASESTATUS in(0,3,6)--Planned,Released,Processing            \r\n" +
             "                AND isnull(inddtl.plannedquantity,0) -isnull(vv.Goodquantity,0) > 0\r\n";


        /// <summary>
        /// Pending rows are shown under their combined indent. Indents sharing one combined indent
        /// collapse to a single line through DISTINCT.
        /// </summary>
        public const string GET_PENDING_ALLOCATION_FORINDENT_BASED_ON_COMBINE_INDENT_BASED = " Select\r\n" +
                  "                distinct \r\n" +
                  "                combind.IndentId as   AllocationObjectHeaderId, combind.IndentNumber as HeaderName,combind.IndentDate as HeaderDate,  combind.ReferenceNumber as RefNumber,combind.ReferenceDate as RefDate, combind.PartyBranchId as PartyBranchId,partybranch.PartyBranchName as PartyBranchName\r\n" +
                  "                from \r\n" +
                  "                TALLOCATION a \r\n" +
                  "\r\n" +
                  "                left outer join  TINDENT ind   on (a.OBJECTHEADERID=ind.INDENTID\r\n" +
                  "                and a.OBJECTHEADERTYPEID=:objectheadertypeid and ind.STATUS =1)\r\n" +
                  "                left outer join  TINDENT combind   on (ind.COMBINEINDENTID=combind.INDENTID)\r\n" +
                  "                left outer join  TINDENTDETAIL inddtl on (  ind.INDENTID=inddtl.INDENTID )  \r\n" +
                  "                left outer join  TINDENTMATERIAL indmtl on (  inddtl.INDENTDETAILID=indmtl.INDENTDETAILID )  \r\n" +
                  "\r\n" +
                  "                , MBIZTRANSACTIONTYPE c, MBIZTRANSACTIONCLASS d,MBIZTRANSACTION biz, VPENDINGALLOCATION e :HeaderTablePart\r\n" +
                  "                where 1=1   \r\n" +
                  "                and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID\r\n" +
                  "                and c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID\r\n" +
                  "                and c.BIZTRANSACTIONID=biz.BIZTRANSACTIONID\r\n" +
                  "                and e.ALLOTEDALLOCATIONID =a.ALLOCATIONID\r\n" +
                  "                --and a.OBJECTID=dtl.DOCUMENTDETAILID                                    \r\n" +
                  "                and e.PENDINGQUANTITY>0\r\n";


        /// <summary>
        /// Returns the type 1 allocations drawn against any allocation of the given transaction
        /// type and header.
        /// </summary>
        public const string GET_ALLOCATION_FORINDENT = " select aa from Allocation aa where aa.AllotedAllocation.Id  in(select bb.Id  from Allocation bb where bb.BizTransactionType.Id =:biztransactiontypeid and bb.ObjectHeaderId =:headerid) and aa.Type =1\r\n";



        /// <summary>
        /// These are inner-style joins through the WHERE clause on dtl. A pending row with no MM
        /// detail, item, SKU, label or GCM match is therefore dropped, even though dtl comes from a
        /// left join.
        /// </summary>
        public const string GET_PENDING_ALLOCATION_DOCUMENT_PRODUCTIONPLAN = " Select\r\n" +
                   "                :HeaderReplacePart \r\n" +
                   "                from \r\n" +
                   "                TALLOCATION a \r\n" +
                   "                left outer join  TMMHEAD b on (a.OBJECTHEADERID=b.DOCUMENTID \r\n" +
                   "                and a.OBJECTHEADERTYPEID=:objectheadertypeid and a.OBJECTTYPEID=:objecttypeid) \r\n" +
                   "                left outer join  TMMDETAIL dtl on (b.DOCUMENTID=dtl.DOCUMENTID) \r\n" +
                   "\r\n" +
                   "                left outer join  TINDENT ind   on (a.OBJECTHEADERID=ind.INDENTID\r\n" +
                   "                and a.OBJECTHEADERTYPEID=:objectheadertypeid and a.OBJECTTYPEID=:objecttypeid)\r\n" +
                   "\r\n" +
                   "                , MBIZTRANSACTIONTYPE c, MBIZTRANSACTIONCLASS d,MBIZTRANSACTION biz,MITEM item,MSKU msku,MLABEL label,MGCM gcm, VPENDINGALLOCATION e :HeaderTablePart\r\n" +
                   "                where 1=1   \r\n" +
                   "                and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID\r\n" +
                   "                and c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID\r\n" +
                   "                and c.BIZTRANSACTIONID=biz.BIZTRANSACTIONID\r\n" +
                   "                and e.ALLOTEDALLOCATIONID =a.ALLOCATIONID\r\n" +
                   "                and dtl.ITEMID=item.ITEMID\r\n" +
                   "                 and dtl.SKUID=msku.SKUID\r\n" +
                   "                and label.LABELID =item.ITEMID \r\n" +
                   "                and label.WARPTYPEID =gcm.GCMID    \r\n" +
                   "                and e.PENDINGQUANTITY>0\r\n";

        /// <summary>
        /// Matches on all five keys with no type filter, so both type 0 and type 1 rows are
        /// returned.
        /// </summary>
        public const string GET_ALLOCATION_FOR_WORKORDER_AMENDMENT_AGAINEST = "Select  \r\n" +
          "                allocation  \r\n" +
          "                from   \r\n" +
          "                Allocation allocation\r\n" +
          "                where  \r\n" +
          "                1=1  \r\n" +
          "                and allocation.BizTransactionType.Id = :biztransactiontypeid \r\n" +
          "                and allocation.ObjectHeaderType.Id = :objectheadertypeid  \r\n" +
          "                and allocation.ObjectHeaderId = :objectheaderid  \r\n" +
          "                and allocation.ObjectType.Id = :objecttypeid  \r\n" +
          "                and allocation.ObjectId = :objectid \r\n";

        /// <summary>
        /// Returns the type 1 rows of the given document itself, matched on transaction type,
        /// header type and header id. GET_ALLOCATION_BASED uses the same three keys but returns the
        /// rows drawn against these rows. No object filter is applied, so every type 1 line of the
        /// header comes back. Type 0 rows of that header are left out. For example, a header with
        /// one type 0 row and two type 1 rows yields just the two type 1 rows.
        /// </summary>
        public const string GET_ALLOCATION_BASED_FOR_NEW = "Select\r\n" +
             "                allocation\r\n" +
             "                from \r\n" +
             "                Allocation allocation\r\n" +
             "                where\r\n" +
             "                1=1\r\n" +
             "                and allocation.Type = 1\r\n" +
             "                and allocation.BizTransactionType.Id=:biztransactiontypeid\r\n" +
             "                and allocation.ObjectHeaderType.Id=:objectheadertypeid\r\n" +
             "                and allocation.ObjectHeaderId=:objectheaderid \r\n";
        /// <summary>
        /// Pairs each pending item line with every other pending line of the same item and SKU,
        /// including itself. The two sides of a pair come from different documents or from the same
        /// one. Both sides need a positive pending quantity.
        /// </summary>
        public const string GET_ALLOCATION_FOR_CONTRACT = "SELECT\r\n" +
                    "                    a.DOCUMENTNUMBER AS HeaderName,\r\n" +
                    "                    a.HeaderDate AS HeaderDate,\r\n" +
                    "                    a.RefNumber AS RefNumber,\r\n" +
                    "                    a.RefDate AS RefDate,\r\n" +
                    "                    a.AllocationObjectHeaderId AS AllocationObjectHeaderId, \r\n" +
                    "                    a.itemid as ItemId,\r\n" +
                    "                    ITT.itemcode as ItemCode,\r\n" +
                    "                    ITT.itemname as ItemName,\r\n" +
                    "                    a.skuid as SKUId,\r\n" +
                    "                    skk.skucode as SKUCode,\r\n" +
                    "                    skk.SKUNAME as SKUName,\r\n" +
                    "                    a.PENDINGQUANTITY as AllocationQuantity,\r\n" +
                    "                    sa.AllocationObjectHeaderId as BDocumentId,        \r\n" +
                    "                    sa.ObjectId as BDocumentDetailId,\r\n" +
                    "                    sa.documentnumber\t\t\t\tas BDocumentNumber,\r\n" +
                    "                    sa.HeaderDate\t\t\t\t\tas BDocumentDate,\r\n" +
                    "                    sa.pendingquantity\t\t\t\tas BPendingQuantity\r\n" +



                    "                    FROM\r\n" +
                    "                    VPendingALLOCATIONitemDETAIL a,\r\n" +
                    "                    VPendingALLOCATIONitemDETAIL sa,\r\n" +
                    "                    MITEM ITT, MSKU SKK, MBIZTRANSACTIONTYPE mbizTYP\r\n" +
                    "                    WHERE  1 = 1\r\n" +
                    "                    and(a.itemid= sa.itemid and a.skuid= sa.skuid and a.itemid= ITT.ITEMID and SKK.SKUID= a.skuid)\r\n" +
                    "                    and mbizTYP.BIZTRANSACTIONTYPEID=a.biztransactiontypeid\r\n" +
                    "                    AND A.PENDINGQUANTITY > 0   \r\n" +
                    "                    AND sA.PENDINGQUANTITY > 0    \r\n";


        /// <summary>
        /// :replacetag appears twice, in the MITEMPARTY join and after the last WHERE condition.
        /// Whatever text is spliced in must make sense in both places. Difference sums the party
        /// rate minus the document rate across the grouped lines. The rate only counts when the
        /// document date falls within EFFECTIVEFROM to EFFECTIVETO.
        /// </summary>
        public const string GET_SUPPLEMENTARY_INVOICE = "SELECT                \r\n" +
            "                    B.ITEMID as ItemId,   \r\n" +
            "                    G.ITEMCODE as ItemCode,\r\n" +
            "                    G.ITEMNAME as ItemName,\r\n" +
            "                    sum(B.TRANSACTIONACTUALQUANTITY) as Quantity, \r\n" +
            "                    H.UOMCODE as UOM,\r\n" +
            "                    G.MATERIALACCOUNTID as MaterialAccountId,   \r\n" +
            "                    I.CURRENCYCODE as CurrencyCode,           \r\n" +
            "                    sum(D.RATE-B.RATE) as Difference   \r\n" +
            "                    from \r\n" +
            "                      TMMHEAD A    left outer join TMMDETAIL B ON (A.DOCUMENTID = B.DOCUMENTID)\r\n" +
            "                    left outer join MITEMPARTY C ON ( A.PARTYID=C.PARTYID AND B.ITEMID = C.ITEMID :replacetag )\r\n" +
            "                    left outer join MITEMPARTYDETAIL D ON (C.ITEMPARTYID = D.ITEMPARTYID AND D.EFFECTIVEFROM <= A.DOCUMENTDATE AND D.EFFECTIVETO >= A.DOCUMENTDATE)\r\n" +
            "                    left outer join TMMDETAIL pd on (D.DOCUMENTDETAILID =pd.DOCUMENTDETAILID )\r\n" +
            "                    left outer join TMMHEAD pm on (pm.DOCUMENTID =pd.DOCUMENTID ),\r\n" +
            "                    MACCOUNT E,MBIZTRANSACTIONTYPE F,MITEM G,MUOM H,MCURRENCY I,MUSER J ,MBIZTRANSACTIONCLASS bclass\r\n" +
            "                    WHERE \r\n" +
            "                    A.BIZTRANSACTIONTYPEID = F.BIZTRANSACTIONTYPEID\r\n" +
            "                    and bclass.BIZTRANSACTIONCLASSID=f.BIZTRANSACTIONCLASSID\r\n" +
            "                    AND A.PARTYID = E.ACCOUNTID\r\n" +
            "                    AND B.ITEMID = G.ITEMID \r\n" +
            "                    AND B.TRANSACTIONRATEUOMID = H.UOMID \r\n" +
            "                    AND B.TRANSACTIONCURRENCYID = I.CURRENCYID \r\n" +
            "                    AND A.INCHARGEID = J.USERID         :replacetag \r\n";



        /// <summary>
        /// Sums only the negative quantities linked to the indent detail's allocation, then returns
        /// their absolute value. Quantities of -30 and -20 give 50. With no negative rows the sum
        /// is null, so the result is null rather than 0.
        /// </summary>
        public const string CHECK_TALLOCATION_NEGATIVEQTY_DETAIL = "select ABS (sum(QUANTITY)) AllocationQtyForChecking from TALLOCATION where ALLOTEDALLOCATIONID in\r\n" +
        "                (select ALLOCATIONID from TALLOCATION where\r\n" +
        "                OBJECTHEADERID=:indentid\r\n" +
        "                and OBJECTID=:indentdetailid\r\n" +
        "                and OBJECTHEADERTYPEID=-1899997569\r\n" +
        "                and OBJECTTYPEID=-1899997529) and QUANTITY<0\r\n";

        /// <summary>
        /// Same check as the detail version, but keyed on an indent material id and its object
        /// type.
        /// </summary>
        public const string CHECK_TALLOCATION_NEGATIVEQTY_MATERIAL = "select ABS (sum(QUANTITY)) AllocationQtyForChecking from TALLOCATION where ALLOTEDALLOCATIONID in\r\n" +
        "                (select ALLOCATIONID from TALLOCATION where\r\n" +
        "                OBJECTHEADERID=:indentid\r\n" +
        "                and OBJECTID=:indentmaterialid\r\n" +
        "                and OBJECTHEADERTYPEID=-1899997569\r\n" +
        "                and OBJECTTYPEID=-1899997494) and QUANTITY<0\r\n";

        /// <summary>
        /// Unlike the older check, this one limits the parent rows to allocation type 1 and sums
        /// all linked quantities, positive and negative. It then takes the absolute value of the
        /// net. Rows of 40 and -70 give 30.
        /// </summary>
        public const string CHECK_TALLOCATION_NEGATIVEQTY_DETAIL_NEW = "select  ABS(sum(QUANTITY)) AllocationQtyForChecking from TALLOCATION where ALLOTEDALLOCATIONID in\r\n" +
        "                (select ALLOCATIONID from TALLOCATION where\r\n" +
        "                OBJECTHEADERID=:indentid\r\n" +
        "                and OBJECTID=:indentdetailid\r\n" +
        "                and OBJECTHEADERTYPEID=-1899997569\r\n" +
        "                and OBJECTTYPEID=-1899997529 and allocationtype=1)\r\n";

        /// <summary>
        /// Material counterpart of the newer detail check. It carries the same type 1 filter and
        /// the same net-sum rule.
        /// </summary>
        public const string CHECK_TALLOCATION_NEGATIVEQTY_MATERIAL_NEW = "select  ABS(sum(QUANTITY)) AllocationQtyForChecking from TALLOCATION where ALLOTEDALLOCATIONID in\r\n" +
            "                (select ALLOCATIONID from TALLOCATION where\r\n" +
            "                OBJECTHEADERID=:indentid\r\n" +
            "                and OBJECTID=:indentmaterialid\r\n" +
            "                and OBJECTHEADERTYPEID=-1899997569\r\n" +
            "                and OBJECTTYPEID=-1899997494 and allocationtype=1)\r\n";





        /// <summary>
        /// Nesting quantity is the plan-line quantity times the indent detail's planned quantity,
        /// so 2 per unit at 50 planned gives 100. Details with NESTINGPLANID -1 are left out.
        /// </summary>
        public const string GET_NESTING_WORKORDER_ITEMS = "SELECT d.ITEMID as  ItemId,\r\n" +
                    "                e.ItemCode as ItemCode,\r\n" +
                    "                e.ItemName as ItemName,\r\n" +
                  "\r\n" +
                  "                e.STOCKUOMID as ItemStockUOMId,\r\n" +
                  "                g.UOMCODE as ItemStockUOMCode,\r\n" +
                  "                g.UOMName as ItemStockUOMName,\r\n" +
                  "\r\n" +
                  "                e.LeadTime as IndentDetailItemLeadTime,        \r\n" +
                  "                d.SKUID   as SKUId, \r\n" +
                    "                f.SKUName as SKUName,\r\n" +
                    "                d.QUANTITY* b.PLANNEDQUANTITY as IndentDetailNestingQunatity\r\n" +
                    "                FROM   TINDENT a,\r\n" +
                    "                TINDENTDETAIL b,\r\n" +
                    "                TNESTINGPLAN C,\r\n" +
                    "                TNESTINGPLANDETAIL d,\r\n" +
                    "                MITEM e,\r\n" +
                    "                MSKU f,\r\n" +
                    "                MUOM g\r\n" +
                    "                WHERE  a.INDENTID = b.INDENTID\r\n" +
                    "                AND b.NESTINGPLANID = c.NESTINGPLANID\r\n" +
                    "                AND c.NESTINGPLANID = d.NESTINGPLANID\r\n" +
                    "                AND b.NESTINGPLANID<> -1\r\n" +
                    "                AND d.ITEMID= e.ITEMID\r\n" +
                    "                AND d.skuid= f.skuid\r\n" +
                    "                AND e.STOCKUOMID= g.UOMID\r\n" +
                    "                AND a.INDENTID =:indentid \r\n";


        /// <summary>
        /// Fnindentwip is called with 9999-12-31 as its date, so no real date falls after it. Only
        /// rows whose PROCESS is 'PP' are returned.
        /// </summary>
        public const string GET_PREVIOUS_PROCESS_ITEM_AND_SKU = "SELECT previnddtl.ITEMID as ItemId,\r\n" +
              "                previnddtl.SKUID as SKUId\r\n" +
              "\r\n" +
              "                FROM   Fnindentwip(:ouid, '9999-12-31') a,\r\n" +
              "                TINDENT b,\r\n" +
              "                MBIZTRANSACTIONTYPE c,\r\n" +
              "                TINDENT prev,\r\n" +
              "                TINDENTDETAIL previnddtl\r\n" +
              "                WHERE  a.INDENTID =:indentid ---Loaded Indent Id\r\n" +
              "                AND a.INDENTID = b.INDENTID\r\n" +
              "                AND b.BIZTRANSACTIONTYPEID = c.BIZTRANSACTIONTYPEID\r\n" +
              "                AND c.PREVIOUSPROCESS = 0--only yes\r\n" +
              "                AND a.PREVIOUSINDENTID = prev.INDENTID\r\n" +
              "                AND prev.INDENTID = previnddtl.INDENTID\r\n" +
              "                AND a.PROCESS = 'PP' \r\n";


        /// <summary>
        /// The maximum issue for this stage is AVAILABLETOWORK alone. AlreadyIssueForCurrentStage
        /// is pending minus itself, so it is always 0. The rejection total from the outer apply is
        /// not part of any output column here.
        /// </summary>
        public const string GET_CURRENT_STAGE_ALLOCATION_AND_PENDING_FOR_DETAIL = "SELECT a.QUANTITY as TotalQuantity,\r\n" +
                    "                    a.PENDINGQUANTITY as PendingQuantity,\r\n" +
                    "            -- (b.PRODUCED + b.AVAILABLETOWORK +b.MMSENT )   TotalAvailabletoWork,\r\n" +
                    "                   -- (b.PRODUCED + b.AVAILABLETOWORK )   TotalAvailabletoWork,\r\n" +
                    "                   (  b.AVAILABLETOWORK )   TotalAvailabletoWork,\r\n" +
                    "  -- PRODUCED SHOULD NOT BE CONSIDERED DONE BY KIRAN ON 13 APR 2024 \r\n" +
                    "\t\t            -- MMSENT SHOULD NOT BE CONSIDERED DONE BY KIRAN ON 03 AUG 2023 \r\n" +
                    "\r\n" +
                    "\r\n" +
                    "                    -- (b.PRODUCED + b.AVAILABLETOWORK+b.MMSENT+isnull(rej.REJECTEDQUANTITY,0) ) *1  MaxIssueForCurrentStage,\r\n" +
                    "\t\t            --Changed by Kiran on 11th Oct 2021 for Avoiding To load negligable difference in BRAVEREN\r\n" +
                    "                  --  (b.PRODUCED + b.AVAILABLETOWORK+isnull(0,0) ) *1  MaxIssueForCurrentStage,\r\n" +
                    "                    (0+ b.AVAILABLETOWORK+isnull(0,0) ) *1  MaxIssueForCurrentStage,  -- MMSENT SHOULD NOT BE CONSIDERED DONE BY KIRAN ON 03 AUG 2023 \r\n" +
                    "\t\t            --Changed by Kiran on  25 July 2023 Since Rej Qty should not be Used\r\n" +
                    "\r\n" +
                    "\r\n" +
                    "\r\n" +
                    "                    (a.PENDINGQUANTITY - a.PENDINGQUANTITY )                         AS AlreadyIssueForCurrentStage\r\n" +
                    "\t\t            --Changed by Kiran on  26 July 2023 Since AlreadyIssueForCurrentStage should be 0 Issue based on AVAILABLETOWORK\r\n" +
                    "            FROM TPENDINGALLOCATION a,\r\n" +
                    "            TPOSTEDINDENTDETAIL b\r\n" +
                    "            outer apply(Select sum(rejqty.REJECTEDQUANTITY) as REJECTEDQUANTITY from TPOSTEDINDENTDETAIL rejqty where rejqty.COMBINEINDENTID= b.COMBINEINDENTID and rejqty.ROUTINGDETAILSLNO<b.ROUTINGDETAILSLNO)rej\r\n" +
                    "\r\n" +
                    "            WHERE  a.ALLOTEDALLOCATIONID = :allotedallocationid\r\n" +
                    "            AND b.INDENTID = :indentid\r\n";

        /// <summary>
        /// Same rule as the detail form, but scaled per material. With 40 available, FINALQUANTITY
        /// 200 and PLANNEDQUANTITY 100, the maximum is 40 * 2 = 80. AlreadyIssueForCurrentStage is
        /// always 0 here too.
        /// </summary>
        public const string GET_CURRENT_STAGE_ALLOCATION_AND_PENDING_FOR_ITEMS = "SELECT a.QUANTITY as TotalQuantity,\r\n" +
                   "                   a.PENDINGQUANTITY as PendingQuantity,\r\n" +
                   "                  -- ( b.PRODUCED + b.AVAILABLETOWORK +b.MMSENT )   TotalAvailabletoWork,\r\n" +
                   "                 ( b.AVAILABLETOWORK  )   TotalAvailabletoWork, \r\n" +
                   "\r\n" +
                   "                  --( b.PRODUCED + b.AVAILABLETOWORK+b.MMSENT+isnull(rej.REJECTEDQUANTITY,0) ) *(mat.FINALQUANTITY/DTL.PLANNEDQUANTITY)  MaxIssueForCurrentStage,//Changed by Kiran on 11th Oct 2021 for Avoiding To load negligable difference in BRAVEREN\r\n" +
                   "                  (b.AVAILABLETOWORK+isnull(0,0) ) *(mat.FINALQUANTITY/DTL.PLANNEDQUANTITY)  MaxIssueForCurrentStage,\r\n" +
                    "                  -- a.PENDINGQUANTITY as  MaxIssueForCurrentStage,\r\n" +
                    "\t              --Changed by Kiran on  25 July 2023 Since Rej Qty should not be Used\r\n\r\n\r\n\r\n" +
                    "                   ( a.PENDINGQUANTITY - a.PENDINGQUANTITY )                         AS AlreadyIssueForCurrentStage\r\n" +
                    "\t               --Changed by Kiran on  26 July 2023 Since AlreadyIssueForCurrentStage should be 0 Issue based on AVAILABLETOWORK \r\n" +
                    "            FROM   TPENDINGALLOCATION a,\r\n" +
                    "            TPOSTEDINDENTDETAIL b\r\n" +
                    "            outer apply(Select sum(rejqty.REJECTEDQUANTITY) as REJECTEDQUANTITY  from TPOSTEDINDENTDETAIL rejqty where rejqty.COMBINEINDENTID=b.COMBINEINDENTID and rejqty.ROUTINGDETAILSLNO<b.ROUTINGDETAILSLNO)rej,TINDENTMATERIAL MAT,TINDENTDETAIL DTL\r\n" +
                    "\r\n" +
                    "            WHERE  a.ALLOTEDALLOCATIONID = :allotedallocationid AND B.INDENTDETAILID=MAT.INDENTDETAILID AND  B.INDENTDETAILID=DTL.INDENTDETAILID AND MAT.INDENTMATERIALID=:indentmaterialid\r\n" +
                    "            AND b.INDENTID = :indentid\r\n";

        /// <summary>
        /// Maximum issue is produced plus available plus sent plus earlier-stage rejections, scaled
        /// by material per planned unit. With 10 + 30 + 0 + 5 = 45 and 200 required over 100
        /// planned, the maximum is 90. Already issued is quantity less pending, so 100 total with
        /// 70 pending gives 30.
        /// </summary>
        public const string GET_CURRENT_STAGE_ALLOCATION_AND_PENDING = "SELECT a.QUANTITY as TotalQuantity,\r\n" +
                       "                       a.PENDINGQUANTITY as PendingQuantity,\r\n" +
                       "                       ( b.PRODUCED + b.AVAILABLETOWORK +b.MMSENT )   TotalAvailabletoWork,\r\n" +
                       "                       c.MATERIALREQUIREDPER as MaterialRequiredPer,\r\n" +
                       "                      -- ( b.PRODUCED + b.AVAILABLETOWORK+b.MMSENT+isnull(rej.REJECTEDQUANTITY,0) ) * c.MATERIALREQUIREDPER MaxIssueForCurrentStage,\r\n" +
                       "                       ( b.PRODUCED + b.AVAILABLETOWORK+b.MMSENT+isnull(rej.REJECTEDQUANTITY,0) ) *  (c.REQUIREDQUANTITY/b.PLANNED)  MaxIssueForCurrentStage,--Changed by Kiran on 11th Oct 2021 for Avoiding To load negligable difference in BRAVEREN\r\n" +
                       "       \r\n" +
                       "\r\n" +
                       "                               ( a.QUANTITY - a.PENDINGQUANTITY )                         AS AlreadyIssueForCurrentStage              \r\n" +
                       "                        FROM   TPENDINGALLOCATION a,\r\n" +
                       "                               TPOSTEDINDENTDETAIL b\r\n" +
                       "                               outer apply(Select sum(rejqty.REJECTEDQUANTITY) as REJECTEDQUANTITY  from TPOSTEDINDENTDETAIL rejqty where rejqty.COMBINEINDENTID=b.COMBINEINDENTID and rejqty.ROUTINGDETAILSLNO<b.ROUTINGDETAILSLNO)rej,\r\n" +
                       "                              TINDENTMATERIAL c\r\n" +
                       "                        WHERE  a.ALLOTEDALLOCATIONID = :allotedallocationid\r\n" +
                       "                               AND b.INDENTID = :indentid\r\n" +
                       "                               AND c.INDENTMATERIALID = :indentmaterialid \r\n";





        /// <summary>
        /// This is the inner select of a grouped query. The caller adds the closing text with alias
        /// x and then one of the GROUPBY constants, which refer to x.HeaderName. The outer column
        /// list must stay consistent with the group-by columns. :replacestring adds extra outer
        /// columns, so those must also be grouped. :loadfrombiztype is spliced in after MSKU sku
        /// and before WHERE.
        /// </summary>
        public const string GET_NEWALLOCATION_BASED_DOCNO = "Select  \r\n" +
            "                HeaderName,AllocationObjectHeaderId,HeaderDate,DocumentAllocationId,\r\n" +
            "                DocumentAllocationName,isnull(RefNumber,'') as RefNumber,RefDate,sum(AllocationTotalQuantity) as AllocationTotalQuantity,\r\n" +
            "                PartyId,PartyName,PartyBranchId, PartyBranchName,ModifiedBy :replacestring \r\n" +
            "                from\r\n" +
            "                (\r\n" +
            "                Select    \r\n" +
            "                a.DOCUMENTNUMBER as HeaderName, \r\n" +
            "                a.OBJECTHEADERID as AllocationObjectHeaderId,  \r\n" +
            "                a.DOCUMENTDATE as HeaderDate, \r\n" +
            "                a.headerallocationid as DocumentAllocationId, \r\n" +
            "                mal.ALLOCATIONNAME as DocumentAllocationName,  \r\n" +
            "                a.PARTYREFERENCENUMBER as RefNumber, \r\n" +
            "                a.PARTYREFERENCEDATE as RefDate, \r\n" +
            "                a.QUANTITY     as AllocationTotalQuantity,\r\n" +
            "                party.PARTYID as PartyId,\r\n" +
            "                party.PARTYNAME as PartyName, \r\n" +
            "                partybranch.PARTYBRANCHID as PartyBranchId,\r\n" +
            "                partybranch.PARTYBRANCHNAME as PartyBranchName,\r\n" +
            "                mod.USERNAME as ModifiedBy,a.ItemId,item.ItemCode,item.ITEMNAME,a.SKUID,sku.SKUCODE,sku.SKUNAME,isnull(mmhead.StoreId,-1) as StoreId\r\n" +
            "                from      \r\n" +
            "                tPendingallocation a \r\n" +
            "                left outer join TMMHEAD mmhead on( a.OBJECTHEADERTYPEID\t=-1899997952 and a.OBJECTHEADERID=mmhead.DocumentId)\r\n" +
            "\r\n" +
            "                --Added by Kiran for Redmine  Bug #35796 on 07th July 2022\r\n" +
            "                --outer apply(select pdtl.* from TPOSTEDINDENTDETAIL pdtl WHERE pdtl.INDENTDETAILID=a.OBJECTID and a.OBJECTTYPEID=-1899997529) pdtl,  \r\n" +
            "                -- OUTER apply(SELECT pdtl.*  \r\n" +
            "                --                  FROM   TPOSTEDINDENTDETAIL pdtl,  \r\n" +
            "                --                         TINDENTDETAIL inddtl  \r\n" +
            "                --                  WHERE  pdtl.INDENTDETAILID = a.OBJECTID  \r\n" +
            "                --                         AND a.OBJECTTYPEID = -1899997529  \r\n" +
            "                --                         AND pdtl.INDENTDETAILID = inddtl.INDENTDETAILID and inddtl.RELEASESTATUS<>5) pdtl,  \r\n" +
            "\r\n" +
            "                 --Done by Kiran Since Now we get Indent Id and Find IndentDetail ..In Old From IndentDetail We get but in Pending Allocation some time output is posted sonme time not\r\n" +
            "                 --Done by Kiran on 26-Aug-2023\r\n" +
            "\r\n" +
            "                     OUTER apply(SELECT top(1) pdtl.*   \r\n" +
            "                          FROM TPOSTEDINDENTDETAIL pdtl, \r\n" +
            "                                 TINDENTDETAIL inddtl \r\n" +
            "                          WHERE pdtl.Indentid = a.Objectheaderid \r\n" +
            "                                 AND a.OBJECTHEADERTYPEID = -1899997569 \r\n" +
            "                                 AND pdtl.indentid = inddtl.indentid \r\n" +
            "                                 and inddtl.RELEASESTATUS<>5) pdtl   \r\n" +
            "\r\n" +
            "                   OUTER apply(SELECT min(pdtlmin.ROUTINGDETAILSLNO) ROUTINGDETAILSLNO\r\n" +
            "                    FROM TPOSTEDINDENTDETAIL pdtlmin\r\n" +
            "                       where pdtlmin.COMBINEINDENTID= pdtl.COMBINEINDENTID) pdtlmin,   \r\n" +
            "\r\n" +
            "                MBIZTRANSACTIONTYPE c,\r\n" +
            "                MBIZTRANSACTIONCLASS d,\r\n" +
            "                MBIZTRANSACTION biz, \r\n" +
            "                MPARTY party,\r\n" +
            "                MPARTYBRANCH partybranch,\r\n" +
            "                MALLOCATION mal,\r\n" +
            "                MUSER mod,\r\n" +
            "                MITEM item,MSKU sku\r\n" +
            "                :loadfrombiztype  \r\n" +
            "                where 1=1   \r\n" +
            "                and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID  and\r\n" +
            "                c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID  and \r\n" +
            "                c.BIZTRANSACTIONID=biz.BIZTRANSACTIONID  \r\n" +
            "                and a.PARTYBRANCHID = partybranch.PARTYBRANCHID \r\n" +
            "                and a.ITEMID = item.ITEMID \r\n" +
            "                and a.SKUID = sku.SKUID \r\n" +
            "                and partybranch.PARTYID=party.PARTYID\r\n" +
            "                and mal.ALLOCATIONID=a.HEADERALLOCATIONID\r\n" +
            "                and mod.USERID=a.CREATEDBYID    \r\n" +
            "               \r\n" +
            "                --Added by Kiran for Redmine  Bug #35796 on 07th July 2022\r\n" +
            "                 and  ( (d.BIZTRANSACTIONCLASSID<>-1399999908) or (d.BIZTRANSACTIONCLASSID=-1399999908 and  ( (pdtl.INDENTID=pdtl.COMBINEINDENTID) OR  ((ISNULL(pdtl.AVAILABLETOWORK,0)>0 ) or :showonlyavailbletowork=1  OR ISNULL(pdtlmin.ROUTINGDETAILSLNO,1)=pdtl.ROUTINGDETAILSLNO)))  or (pdtl.AVAILABLETOWORK is null)     )\r\n" +
            "                -- and     ISNULL( pdtl.INDENTID,-1)  <>-1--Closed Bug #37274 closed workorder not to be issued + \\r\\n;\r\n" +
            "                 and - 1 <> CASE WHEN d.BIZTRANSACTIONCLASSID<>-1399999908 THEN -2100000000 ELSE ISNULL(pdtl.INDENTID,-1) END--Closed Bug #37274 closed workorder not to be issued\r\n";

        /// <summary>
        /// Grouping also on AllocationTotalQuantity means rows that differ only in quantity stay
        /// separate.
        /// </summary>
        public const string GROUPBY_NEWALLOCATION_BASED_DOCNO_ITEM = "group by \r\n" +
            "         HeaderName,AllocationObjectHeaderId,HeaderDate,DocumentAllocationId,\r\n" +
            "         DocumentAllocationName,RefNumber,RefDate,\r\n" +
            "         partyid,partyname,partybranchid, partybranchname,modifiedby,ItemId,ItemCode,ItemName,SKUId,SKUCode,SKUName,AllocationTotalQuantity \r\n" +
            "          order by  x.HeaderName\r\n";


        /// <summary>
        /// Groups by header only, so the quantities of all items are summed into one line per
        /// document.
        /// </summary>
        public const string GROUPBY_NEWALLOCATION_BASED_DOCNO = "group by \r\n" +
        "        HeaderName,AllocationObjectHeaderId,HeaderDate,DocumentAllocationId,\r\n" +
        "        DocumentAllocationName,RefNumber,RefDate,\r\n" +
        "        partyid,partyname,partybranchid, partybranchname,modifiedby \r\n" +
        "        order by  x.HeaderName\r\n";





        /// <summary>
        /// Returns the stages of one combined indent whose ids fall within the given range,
        /// including both ends. They come back in routing order, not in id order.
        /// </summary>
        public const string GET_SEQUANTIAL_INDENT_TO_LOAD = "select \r\n" +
                          "              INDENTID as IndentId \r\n" +
                          "              from \r\n" +
                          "              TPOSTEDINDENTDETAIL \r\n" +
                          "              where COMBINEINDENTID = :combineindentid \r\n" +
                          "              and INDENTID>=:fromindentid \r\n" +
                          "              and INDENTID<=:toindentid order by ROUTINGDETAILSLNO\r\n";



        /// <summary>
        /// Only nature 1 rows are returned, and only those whose object is an MM detail line. Each
        /// row must also have a party branch, a header allocation and a creator. :loadfrombiztype
        /// is spliced in before WHERE.
        /// </summary>
        public const string GET_PENDING_ALLOCATION_DOCUMENT_NEW = "Select\r\n" +
               "               :HeaderReplacePart \r\n" +
               "            FROM   tpendingallocation a\r\n" +
               "        LEFT OUTER JOIN tmmhead b\r\n" +
               "                     ON(a.objectheaderid = b.documentid\r\n" +
               "                          AND a.objectheadertypeid = -1899997952 \r\n" +
               "                          AND a.objecttypeid = -1899997854) \r\n" +
               "         left outer join TMMDETAIL dtl on(b.DOCUMENTID= dtl.DOCUMENTID) \r\n" +
               "         left outer join mparty party on(B.PARTYID= party.PARTYID) \r\n" +
               "\r\n" +
               "         left outer join MITEM ITEM on(dtl.itemid= ITEM.itemid) \r\n" +
               "         left outer join muom UOM on(ITEM.STOCKUOMID= UOM.uomid) \r\n" +
               "\r\n" +
               "        outer apply(select SUM(packdtl.GOODQUANTITY) GOODQUANTITY from TPACKDETAIL packdtl \r\n" +
               "        where packdtl.documentdetailid = dtl.documentdetailid)packdtl \r\n" +
               "\r\n" +
               "         left outer join  TINDENT ind   on(a.OBJECTHEADERID= ind.INDENTID   and \r\n" +
               "         a.OBJECTHEADERTYPEID= -1899997952 and a.OBJECTTYPEID= -1899997854) ,\r\n" +
               "\r\n" +
               "        mbiztransactiontype c, \r\n" +
               "        mbiztransactionclass d, \r\n" +
               "        mbiztransaction biz, \r\n" +
               "        --mparty party, \r\n" +
               "        mpartybranch partybranch, \r\n" +
               "        mallocation mal, \r\n" +
               "        muser mod\r\n" +
               "       :loadfrombiztype\r\n" +
               "         WHERE  1 = 1 \r\n" +
               "        AND a.biztransactiontypeid = c.biztransactiontypeid \r\n" +
               "        AND c.biztransactionclassid = d.biztransactionclassid \r\n" +
               "        AND c.biztransactionid = biz.biztransactionid \r\n" +
               "        --and a.ALLOTEDALLOCATIONID = a.ALLOCATIONID \r\n" +
               "        --AND partybranch.partyid = party.partyid \r\n" +
               "        AND partybranch.partybranchid = a.partybranchid \r\n" +
               "        AND mal.allocationid = b.allocationid \r\n" +
               "        --AND (a.ouid = -1500000000) --or dtl.INTEROUID=-1500000000) \r\n" +
               "        AND mod.userid = b.createdbyid -- createdbyid \r\n" +
               "       -- AND d.biztransactionclassid IN( -1799999905 ) \r\n" +
               "       -- AND a.objectheadertypeid IN( -1899997952 ) \r\n" +
               "       -- AND a.objecttypeid IN( -1899997854 ) \r\n" +
               "        -- and biz.BIZTRANSACTIONID IN(-1899999951) \r\n" +
               "        AND a.allocationnature IN( 1 )  \r\n" +
               "        and a.OBJECTID=dtl.DOCUMENTDETAILID \r\n";



        /// <summary>
        /// Must run once the dump, delete and insert are done. Otherwise the next SELECT INTO in
        /// the same session fails.
        /// </summary>
        public const string DROP_TABLE_TEMP_WITHOUT_PROCESS = "DROP TABLE #TEMPWITHOUTPROCESS";
        /// <summary>
        /// Builds the replacement type 0 allocations in #TEMPWITHOUTPROCESS with SELECT INTO. That
        /// statement fails if the table already exists in the session, so
        /// DROP_TABLE_TEMP_WITHOUT_PROCESS must run after each use. New ids are :autoid plus the
        /// row number, so with autoid 5000 the rows get 5001, 5002 and so on. The caller must pass
        /// a base that no existing ALLOCATIONID can reach. Ordering by A.ALLOCATIONID makes the
        /// numbering repeatable for the same input.
        /// </summary>
        public const string DUMP_TALLOCATION_DURING_MATERIAL_RETURN_WITHOUT_PROCESS_IF_SUBCONTRACT_INDENT_FOUND
            = "SELECT\r\n" +
            "            :autoid + ROW_NUMBER() OVER(ORDER BY A.ALLOCATIONID) AS ALLOCATIONID,\r\n" +
            "            F.BIZTRANSACTIONTYPEID,\r\n" +
            "            -1899997569 AS OBJECTHEADERTYPEID,\r\n" +
            "            F.INDENTID AS OBJECTHEADERID,\r\n" +
            "            CASE WHEN C.STOCKPOSTTYPE=2 THEN -1899997529 ELSE -1899997494 END AS OBJECTTYPEID,\r\n" +
            "            CASE WHEN C.STOCKPOSTTYPE=2 THEN D.INDENTDETAILID ELSE E.INDENTMATERIALID END AS OBJECTID,\r\n" +
            "            0 AS ALLOCATIONTYPE,\r\n" +
            "            1 AS ALLOCATIONNATURE,\r\n" +
            "            A.QUANTITY,\r\n" +
            "            -1 AS PROCESSID,\r\n" +
            "            CASE WHEN C.STOCKPOSTTYPE=2 THEN  INDDTLALLOC.ALLOCATIONID ELSE INDMATALLOC.ALLOCATIONID END AS ALLOTEDALLOCATIONID,\r\n" +
            "            0 AS REJECTEDQUANTITY,\r\n" +
            "            0 AS REWORKQUANTITY,\r\n" +
            "            0 AS OTHERQUANTITY,\r\n" +
            "            0 AS EXCESSQUANTITY,\r\n" +
            "            :modifiedon AS MODIFIEDON,\r\n" +
            "            0 AS FREEQUANTITY\r\n" +
            "\r\n" +
            "            INTO #TEMPWITHOUTPROCESS\r\n" +
            "            FROM\r\n" +
            "            TALLOCATION  A, MBIZTRANSACTIONTYPE B, TMMDETAIL C,\r\n" +
            "            TINDENTDETAIL D\r\n" +
            "            LEFT OUTER JOIN TALLOCATION INDDTLALLOC ON (D.INDENTDETAILID=INDDTLALLOC.OBJECTID AND INDDTLALLOC.ALLOCATIONTYPE=0 AND INDDTLALLOC.OBJECTTYPEID=-1899997529)--DETAIL\r\n" +
            "            ,TINDENTMATERIAL E\r\n" +
            "             LEFT OUTER JOIN TALLOCATION INDMATALLOC ON (E.INDENTMATERIALID=INDMATALLOC.OBJECTID AND INDMATALLOC.ALLOCATIONTYPE=0 AND INDMATALLOC.OBJECTTYPEID=-1899997494)--MATERIAL\r\n" +
            "            ,TINDENT F\r\n" +
            "            WHERE  1=1\r\n" +
            "            AND A.BIZTRANSACTIONTYPEID=B.BIZTRANSACTIONTYPEID\r\n" +
            "            AND A.OBJECTID= C.DOCUMENTDETAILID\r\n" +
            "            AND C.GENERATEDALLOCATIONID= D.GENERATEALLOCATIONID\r\n" +
            "            AND D.INDENTDETAILID= E.INDENTDETAILID\r\n" +
            "            AND D.INDENTID= F.INDENTID\r\n" +
            "            AND E.TYPEOFDATA= 0\r\n" +
            "            AND (\r\n" +
            "\r\n" +
            "               (C.ITEMID = E.ITEMID AND C.SKUID= E.SKUID AND C.STOCKPOSTTYPE= 1)--O NONE,  1 I/P,     2 O/P  ,  3 WASTTE\r\n" +
            "               OR\r\n" +
            "               C.STOCKPOSTTYPE=2--0/P\r\n" +
            "   \r\n" +
            "               )\r\n" +
            "            AND D.GENERATEALLOCATIONID<>-1\r\n" +
            "            AND B.BIZTRANSACTIONCLASSID= -1399999875--Material Return(Without Process)\r\n" +
            "            AND A.ALLOCATIONTYPE= 0\r\n" +
            "            AND A.OBJECTHEADERTYPEID= -1899997952\r\n" +
            "            AND A.OBJECTHEADERID= :documentid";

        /// <summary>
        /// The column list and the SELECT list must stay in the same order as each other. Columns
        /// left out here are not copied from the temp table.
        /// </summary>
        public const string INSERT_TALLOCATION_DURING_MATERIAL_RETURN_WITHOUT_PROCESS_IF_SUBCONTRACT_INDENT_FOUND = "INSERT INTO  TALLOCATION(ALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID,\r\n" +
             "            OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ALLOCATIONTYPE, ALLOCATIONNATURE, QUANTITY,\r\n" +
             "            PROCESSID, ALLOTEDALLOCATIONID, REJECTEDQUANTITY, REWORKQUANTITY, OTHERQUANTITY,\r\n" +
             "            EXCESSQUANTITY, MODIFIEDON, FREEQUANTITY)\r\n" +
             "\r\n" +
             "            SELECT ALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID,\r\n" +
            "            OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ALLOCATIONTYPE, ALLOCATIONNATURE, QUANTITY,\r\n" +
            "            PROCESSID, ALLOTEDALLOCATIONID, REJECTEDQUANTITY, REWORKQUANTITY, OTHERQUANTITY,\r\n" +
            "            EXCESSQUANTITY, MODIFIEDON, FREEQUANTITY FROM #TEMPWITHOUTPROCESS";

        /// <summary>
        /// Removes the existing type 0 rows that the temp rows replace. A row is removed when it
        /// matches a temp row on header type, header, object type, object and alloted allocation.
        /// This must run before the INSERT. Afterwards the freshly inserted rows would match the
        /// same keys and be deleted too. Rows whose ALLOCATIONID equals their own
        /// ALLOTEDALLOCATIONID are kept.
        /// </summary>
        public const string DELETE_TALLOCATION_DURING_MATERIAL_RETURN_WITHOUT_PROCESS_IF_SUBCONTRACT_INDENT_FOUND = "DELETE FROM TALLOCATION WHERE ALLOCATIONID IN (\r\n" +
            "            SELECT B.ALLOCATIONID FROM #TEMPWITHOUTPROCESS A,TALLOCATION B \r\n" +
            "            WHERE A.OBJECTHEADERTYPEID=B.OBJECTHEADERTYPEID\r\n" +
            "            AND A.OBJECTHEADERID= B.OBJECTHEADERID\r\n" +
            "            AND A.OBJECTTYPEID= B.OBJECTTYPEID\r\n" +
            "            AND A.OBJECTID= B.OBJECTID\r\n" +
            "            AND A.ALLOTEDALLOCATIONID= B.ALLOTEDALLOCATIONID\r\n" +
            "            AND B.ALLOCATIONID<> B.ALLOTEDALLOCATIONID\r\n" +
            "            AND B.ALLOCATIONTYPE= 0\r\n" +
            "            )";

        /// <summary>
        /// Reads the checking type configured for one transaction type under one fixed checking id.
        /// An empty result means that setting is not configured for the type.
        /// </summary>
        public const string GET_BIZTYPE_BASED_CHECKING_SETTING_FOR_PREVIOUS_PROCESS = "\r\n" +
           "           select b.CheckingType\r\n" +
           "          from Tcheckingsetting a,\r\n" +
           "               Tcheckingsettingdetail b,\r\n" +
           "               Mchecking c \r\n" +
           "         where BiztransactionTypeid=:biztransactiontypeid\r\n" +
           "            and a.Checkingsettingid=b.Checkingsettingid\r\n" +
           "            and b.CHECKINGID=c.CHECKINGID\r\n" +
           "            and c.Checkingid=-1499999955";

        /// <summary>
        /// Adds :diff to the quantity of every type 0 allocation that matches all five keys. A
        /// negative diff lowers the quantity: 100 with diff -5 becomes 95. Rows of any other
        /// allocation type are left alone. If several type 0 rows share the keys, each one is
        /// shifted by the same diff.
        /// </summary>
        public const string UPDATE_QUANTITY_FOR_PREVIOUS_DOC_IF_VARIANCE_IS_FOUND = "update tallocation set quantity=quantity+:diff\r\n" +
            "                                            where BIZTRANSACTIONTYPEID=:biztransactiontypeid \r\n" +
            "                                            and OBJECTHEADERTYPEID=:objectheadertypeid\r\n" +
            "                                            and OBJECTHEADERID=:objectheaderid\r\n" +
            "                                            and OBJECTTYPEID=:objecttypeid\r\n" +
            "                                            and objectid=:objectid\r\n" +
            "                                            and allocationType=0";



        /// <summary>
        /// Returns each alloted allocation whose linked rows sum to less than zero. The sum counts
        /// every row that shares the alloted id, not only the rows of this document. For example,
        /// 100 from the source row, -60 from an earlier document and -50 from this one give -10, so
        /// that id is returned. An empty result means no balance went negative. The check assumes
        /// the new rows are already inserted.
        /// </summary>
        public const string GET_NEGATIVE_ALLOCATION_AFTER_ALLOCATION_INSERT = " select \r\n" +
                  "              b.ALLOTEDALLOCATIONID\r\n" +
                  "             --,sum(b.quantity) \r\n" +
                  "              from \r\n" +
                  "              TALLOCATION a,TALLOCATION b\r\n" +
                  "             where 1=1\r\n" +
                  "              and a.BIZTRANSACTIONTYPEID=:biztransactiontypeid\r\n" +
                  "              and a.OBJECTHEADERID=:objectheaderid\r\n" +
                  "             and a.ALLOCATIONTYPE=1\r\n" +
                  "             and A.ALLOTEDALLOCATIONID=b.ALLOTEDALLOCATIONID\r\n" +
                  "             group by b.ALLOTEDALLOCATIONID\r\n" +
                  "             having sum(b.quantity)<0";






    }
}

namespace TalraVia.Query.MM
{
    /// <summary>
    /// Statements the document amendment uses to retire the versions and follow-on documents an
    /// amended quotation replaces. :documentid is filled in by the caller.
    /// </summary>
    public class MMHeadQueryBuilder
    {
        public MMHeadQueryBuilder()
        {
        }

        /// <summary>
        /// Marks inactive (status 3) every document whose lines were loaded from the lines of the
        /// given document, following the allocation links of its pending allocations.
        /// </summary>
        public const string UPDATE_NEXT_DOCUMENT_INACTIVE_IF_QUOTATION_IS_AMENDED = @"UPDATE TMMHEAD SET STATUS=3
                WHERE STATUS<>3
                and DOCUMENTID IN (SELECT nxt.OBJECTHEADERID
                    FROM TPENDINGALLOCATION cur, TPENDINGALLOCATION nxt
                    WHERE cur.OBJECTHEADERTYPEID=-1899997952
                    and cur.OBJECTHEADERID=:documentid
                    and nxt.PREALLOTEDALLOCATIONID=cur.ALLOTEDALLOCATIONID
                    and nxt.OBJECTHEADERTYPEID=-1899997952
                    and nxt.OBJECTHEADERID<>:documentid)
";

        /// <summary>
        /// Marks the given document inactive (status 3).
        /// </summary>
        public const string UPDATE_DOCUMENT_INACTIVE_IN_CASE_OF_COSTING_QUOTATION = @"UPDATE TMMHEAD SET STATUS=3
                WHERE DOCUMENTID=:documentid
";

        /// <summary>
        /// Collects, for a document made from a costing, the other active documents made from the
        /// same costing, leaving out the document itself and the amendments made from it. The
        /// rows are kept for the transaction and read by CHECK_DOC_ENQUIRY_TYPE_COMING_FROM_COSTING_2.
        /// </summary>
        public const string CHECK_DOC_ENQUIRY_TYPE_COMING_FROM_COSTING_1 = @"DROP TABLE IF EXISTS TMPCOSTINGDOCUMENT;
                CREATE TEMP TABLE TMPCOSTINGDOCUMENT ON COMMIT DROP AS
                SELECT q.DOCUMENTID
                From
                TMMHEAD d, TMMHEAD q
                where d.DOCUMENTID=:documentid
                and d.OBJECTTYPEID=-1390135001
                and q.OBJECTTYPEID=d.OBJECTTYPEID
                and q.OBJECTID=d.OBJECTID
                and q.DOCUMENTID<>d.DOCUMENTID
                and q.PRIMARYDOCUMENTID<>d.DOCUMENTID
                and q.STATUS<>3
";

        /// <summary>
        /// Reads the document ids collected by CHECK_DOC_ENQUIRY_TYPE_COMING_FROM_COSTING_1 in the
        /// same transaction.
        /// </summary>
        public const string CHECK_DOC_ENQUIRY_TYPE_COMING_FROM_COSTING_2 = @"SELECT DOCUMENTID From TMPCOSTINGDOCUMENT";
    }
}

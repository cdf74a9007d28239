namespace TalraVia.Query.MM
{
    /// <summary>
    /// SQL of the work order (indent) amendment.
    /// </summary>
    public class IndentQueryBuilder
    {
        /// <summary>
        /// Gathers, into the temporary table tempworkorderissue (dropped when the transaction
        /// ends), what has been issued against each material of the work order :indentid (final
        /// quantity less what is still pending on its allocation), with the material's final
        /// quantity and the planned quantity of its line.
        /// </summary>
        public const string TO_FIND_ISSUE_FOR_WORK_ORDER_1 =
            @"CREATE TEMPORARY TABLE tempworkorderissue ON COMMIT DROP AS
            SELECT cc.INDENTMATERIALID                 AS INDENTMATERIALID,
                d.PLANNEDQUANTITY                        AS PLANNEDQUANTITY,
                cc.FINALQUANTITY                         AS FINALQUANTITY,
                cc.FINALQUANTITY - SUM(a.QUANTITY)       AS ISSUEDQUANTITY
            FROM TALLOCATION a, TALLOCATION b, TINDENTDETAIL d, TINDENTMATERIAL cc
            WHERE a.ALLOTEDALLOCATIONID = b.ALLOCATIONID
                AND b.OBJECTHEADERTYPEID = -1899997569 --Indent
                AND b.OBJECTTYPEID = -1899997494 --Material
                AND b.OBJECTHEADERID = :indentid
                AND b.OBJECTID = cc.INDENTMATERIALID
                AND cc.INDENTDETAILID = d.INDENTDETAILID
                AND cc.TYPEOFDATA = 0
            GROUP BY cc.INDENTMATERIALID, d.PLANNEDQUANTITY, cc.FINALQUANTITY";

        /// <summary>
        /// The work order quantity each issued material already covers, largest first; no rows
        /// where nothing has been issued.
        /// </summary>
        public const string TO_FIND_ISSUE_FOR_WORK_ORDER_2 =
            @"SELECT ISSUEDQUANTITY * PLANNEDQUANTITY / FINALQUANTITY AS MINIMUMQUANTITY
            FROM tempworkorderissue
            WHERE ISSUEDQUANTITY > 0 AND FINALQUANTITY <> 0
            ORDER BY 1 DESC";
    }
}

/*
 * Keeps, as string constants, the SQL Server statements that create, recalculate, read and report
 * order costings stored in TCOSTING and its TCOSTINGDETAIL, TCOSTINGMATERIAL, TCOSTINGPROCESS and
 * TCOSTINGEXPENSE child tables. A costing header is tied to a TMMHEAD document by copying
 * DOCUMENTNUMBER into COSTINGNUMBER, and the count and delete statements find it again through
 * that number. Building runs in order: header first, then detail lines, then material and process
 * rows for each detail. The update statements then push material, process and expense amounts up
 * into TCOSTINGDETAIL in a fixed sequence. Inputs are colon-prefixed names such as :documentid,
 * and new keys come from an :autoid seed plus ROW_NUMBER.
 */
using System;
using System.Linq;
using Omu.ValueInjecter;

namespace TalraVia.Query.MM
{
    /// <summary>
    /// The class has no fields or methods beyond public const String members, so it holds no state
    /// and each statement is read through the class name. C# copies const values into every
    /// assembly that references them at compile time, so an edited statement reaches code in
    /// another assembly only after that assembly is rebuilt. The INSERTs that name no columns
    /// depend on the exact column layout of their target tables. A column added to or reordered in
    /// those tables must be matched in the select lists here.
    /// </summary>
    public class CostingQueryBuilder
    {
        #region Delete the OrderCosting

        /// <summary>
        /// Counts the costing headers for :ouid and :type whose CostanalysisType is 0 and whose
        /// COSTINGNUMBER equals the DOCUMENTNUMBER of document :documentid. INSERT_ORDER_TCOSTING
        /// writes COSTINGNUMBER from that same DOCUMENTNUMBER, so a non-zero count shows a costing
        /// built with costanalysistype 0 already exists. The link goes through IN on the number, so
        /// every header sharing the number is counted: two headers carrying the same number give 2.
        /// A document id with no TMMHEAD row gives 0.
        /// </summary>
        public const String SELECT_ORDER_TCOSTING = @"Select Count(*) FROM TCOSTING
            WHERE OUID =:ouid and CostingType=:type and CostanalysisType=0
            and COSTINGNUMBER IN(select DOCUMENTNUMBER from TMMHEAD WHERE DOCUMENTID =:documentid)
";
        /// <summary>
        /// Returns the CostingDetailId of every detail under the headers that SELECT_ORDER_TCOSTING
        /// counts, using the same conditions on :ouid, :type, CostanalysisType 0 and the document
        /// number of :documentid. Each returned id is the kind of value that the per-detail
        /// statements below take as :costingdetailid: the material and process inserts, the
        /// quantity update and the roll-up updates. The result has one row per detail, in no
        /// defined order. It is empty when no header matches or the matched headers have no
        /// details.
        /// </summary>
        public const String SELECT_ORDER_TCOSTINGDETAIL = @"Select CostingDetailId FROM TCOSTINGDETAIL WHERE COSTINGID in(  SELECT COSTINGID FROM TCOSTING 
            WHERE OUID=:ouid and CostingType=:type and CostanalysisType=0
            and COSTINGNUMBER IN (select DOCUMENTNUMBER from TMMHEAD WHERE DOCUMENTID=:documentid))
";


        /// <summary>
        /// Removes the costing headers matched by :ouid, :type, CostanalysisType 0 and the document
        /// number of :documentid. The detail, material, process and expense deletes in this region
        /// all find their rows by walking down from TCOSTING, so this statement has to run last. If
        /// it ran earlier, their subqueries would find no header, and the child rows would stay
        /// behind with no parent. A document whose number matches no header deletes zero rows
        /// without error.
        /// </summary>
        public const String DELETE_ORDER_TCOSTING = @"DELETE FROM TCOSTING 
            WHERE OUID=:ouid and CostingType=:type and CostanalysisType=0
            and COSTINGNUMBER IN (select DOCUMENTNUMBER from TMMHEAD WHERE DOCUMENTID=:documentid)
";


        /// <summary>
        /// Removes the detail rows of the matched headers, finding their COSTINGID through the same
        /// header conditions. It must run after DELETE_ORDER_TCOSTINGMATRIAL,
        /// DELETE_ORDER_TCOSTINGROCESS and DELETE_ORDER_TCOSTINGEXANCES, because those locate their
        /// rows through the COSTINGDETAILID values this statement removes. It must run before
        /// DELETE_ORDER_TCOSTING, because its own subquery needs the header rows still present.
        /// With a :type or :ouid different from the values the costing was built with, nothing
        /// matches and nothing is removed.
        /// </summary>
        public const String DELETE_ORDER_TCOSTINGDETAIL = @"DELETE FROM TCOSTINGDETAIL WHERE COSTINGID in(  SELECT COSTINGID FROM TCOSTING 
            WHERE OUID=:ouid and CostingType=:type and CostanalysisType=0
            and COSTINGNUMBER IN (select DOCUMENTNUMBER from TMMHEAD WHERE DOCUMENTID=:documentid))
";


        /// <summary>
        /// Removes every TCOSTINGMATERIAL row whose COSTINGDETAILID belongs to a detail of a
        /// matched header, nesting three IN subqueries from TCOSTING through TCOSTINGDETAIL down to
        /// the material rows. Both parents must still exist when it runs, so it comes before the
        /// detail and header deletes. The header conditions are written out in full in each
        /// statement rather than shared. A change to how headers are matched, such as a different
        /// CostanalysisType, therefore has to be repeated in all six statements of this region to
        /// keep them deleting the same costing.
        /// </summary>
        public const String DELETE_ORDER_TCOSTINGMATRIAL = @"DELETE FROM TCOSTINGMATERIAL where COSTINGDETAILID in(Select COSTINGDETAILID FROM TCOSTINGDETAIL WHERE COSTINGID in(  Select CostingId FROM TCOSTING 
            WHERE OUID=:ouid and CostingType=:type and CostanalysisType=0
            and COSTINGNUMBER IN (select DOCUMENTNUMBER from TMMHEAD WHERE DOCUMENTID=:documentid)))
";

        /// <summary>
        /// Removes the TCOSTINGPROCESS rows of the matched costing's details by the same
        /// three-level walk used for materials. Only COSTINGDETAILID is compared, so process rows
        /// go whatever their COSTINGMATERIALID. Like the material delete, it needs the
        /// TCOSTINGDETAIL and TCOSTING rows in place, so it runs before DELETE_ORDER_TCOSTINGDETAIL
        /// and DELETE_ORDER_TCOSTING. If the header was already removed, the nested subqueries
        /// return nothing and the process rows remain.
        /// </summary>
        public const String DELETE_ORDER_TCOSTINGROCESS = @"DELETE FROM TCOSTINGPROCESS where COSTINGDETAILID in(Select COSTINGDETAILID FROM TCOSTINGDETAIL WHERE COSTINGID in(  Select CostingId FROM TCOSTING 
            WHERE OUID=:ouid and CostingType=:type and CostanalysisType=0
            and COSTINGNUMBER IN (select DOCUMENTNUMBER from TMMHEAD WHERE DOCUMENTID=:documentid)))
";

        /// <summary>
        /// Removes the TCOSTINGEXPENSE rows of the matched costing's details, again reaching them
        /// through TCOSTING and TCOSTINGDETAIL, so it too must run before those two parents are
        /// deleted. Only COSTINGDETAILID is tested, so expense rows of every TYPE and EXPENSETYPE
        /// are removed. DELETE_ORDER_TCOSTINGEXPANSES, further down, removes expenses for detail
        /// ids given directly instead. That statement does not need the header or the document
        /// number to still match.
        /// </summary>
        public const String DELETE_ORDER_TCOSTINGEXANCES = @"DELETE FROM TCOSTINGEXPENSE where COSTINGDETAILID in(Select COSTINGDETAILID FROM TCOSTINGDETAIL WHERE COSTINGID in(  Select CostingId FROM TCOSTING 
            WHERE OUID=:ouid and CostingType=:type and CostanalysisType=0
            and COSTINGNUMBER IN (select DOCUMENTNUMBER from TMMHEAD WHERE DOCUMENTID=:documentid)))
";


        #endregion


        #region  Insert The OrderCosting

        /// <summary>
        /// Creates one costing header for each TMMHEAD row with DOCUMENTID :documentid and uses
        /// :autoid itself as COSTINGID, so the seed must be an unused id. A missing document
        /// inserts nothing. COSTINGNUMBER, COSTINGDATE and the reference fields come from the
        /// document, which is what lets the delete and count statements find the header again.
        /// FROMDATE and TODATE span the current month. If the current month is n months after SQL
        /// Server's day 0, FROMDATE is day 0 plus n months, the first day of this month. TODATE is
        /// day -1 plus n+1 months, which DATEADD clamps to the month's last day.
        /// </summary>
        public const String INSERT_ORDER_TCOSTING = @"INSERT INTO TCOSTING (COSTINGID,OUID,COSTINGTYPE,COSTANALYSISTYPE,COSTINGNUMBER,COSTINGDATE,
                                     REFERENCENUMBER,REFERENCEDATE,REMARKS,FROMDATE,TODATE,STATUS,VERSION,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)
             SELECT 
             :autoid AS COSTINGID,
             :ouid AS OUID,
             :type  AS COSTINGTYPE,
             :costanalysistype  AS COSTANALYSISTYPE,
             A.DOCUMENTNUMBER  AS COSTINGNUMBER,
             A.DOCUMENTDATE  AS COSTINGDATE,
             A.REFERENCENUMBER AS REFERENCENUMBER,
             A.REFERENCEDATE AS REFERENCEDATE,
             '' AS REMARKS,
             DATEADD(MONTH, DATEDIFF(MONTH, 0, GETDATE()), 0)AS FROMDATE,
             DATEADD(MONTH,1+DATEDIFF(MONTH,0,GETDATE()),-1) AS TODATE,          
             1 AS STATUS,
             1 AS VERSION,
             :userid AS CREATEDBYID,
             GETDATE()  AS CREATEDON,
             :userid AS MODIFIEDBYID,
             GETDATE() AS  MODIFIEDON
             FROM
                 TMMHEAD A
                 WHERE A.DOCUMENTID=:documentid
";
        public const String INSERT_ORDER_TCOSTINGDETAIL = @"insert into TCOSTINGDETAIL
            select
            ( :autoid + Row_number () OVER(ORDER BY b.DOCUMENTDETAILID ) - 1 )  as  COSTINGDETAILID,
            :costingid as COSTINGID,
            -1899997854 as OBJECTTYPEID,
            b.DOCUMENTDETAILID as OBJECTID,
            b.ItemId as ITEMID,
            b.skuid as SKUID,
            b.GOODQUANTITY as QUANTITY,
            b.TRANSACTIONUOMID as UOMID,
            c.PURCHASERATE as MATERIALCOST,
            c.PURCHASERATE*b.GOODQUANTITY MATERIALVALUE,
            0 as MATERIALPROJECTEDCOST,
            0 as MATERIALPROJECTEDVALUE,
            0 as MATERIALPROCESSCOST,
            0 as MATERIALPROCESSVALUE,
            0 as MATERIALPROJECTEDPROCESSCOST,
            0 as MATERIALPROJECTEDPROCESSVALUE,          
            0 as MATERIALCHARGESCOST,
            0 as MATERIALCHARGESVALUE,
            0 as MATERIALEXPENSECOST,
            0 as MATERIALEXPENSEVALUE,
            0 as MATERIALREVENUE,
            0 as MATERIALTOTALREVENUE,
            0 as MATERIALTOTALCOST,
            0 as MATERIALTOTALVALUE,
            0 as MATERIALPROJECTEDTOTALCOST,
            0 as MATERIALPROJECTEDTOTALVALUE,
            0 as BASERATE,
            0 as BASERATEINCLUSIVE,
            a.CURRENCYID as CURRENCYID,
            a.CURRENCYCONVERSION as CURRENCYCONVERSION,
            -1 as BUYUOMID,
            1 as UOMCONVERSION,
            0 as PROCESSCOST,
            0 as PROCESSVALUE,
            0 as PROJECTEDPROCESSCOST,
            0 as PROJECTEDPROCESSVALUE,   
            0 as CHARGESCOST,
            0 as CHARGESVALUE,
            0 as EXPENSECOST,
            0 as EXPENSEVALUE,
            0 as REVENUE,
            0 as TOTALREVENUE,
            0 as TOTALCOST,
            0 as TOTALVALUE,
            0 as ProjectedTOTALCOST,
            0 as ProjectedTOTALVALUE,
            '' as PARAMETERDETAIL,
            -1 as BUYCHARGEID,
            -1 as SELLCHARGEID,
            0 as SELLRATE,
            0 as SELLCHARGES,
            0 as SELLRATEINCLUSIVE,
            0 as TOTALSALE,
            0 as MRP,
            0 as REALISATION,
            0 as TOTALREALISATIONVALUE
            From
            Tmmhead a,Tmmdetail b , Mitem c
            where a.documentid=b.documentid
            and b.itemid=c.itemid
            and a.documentid=:documentid
";
        /// <summary>
        /// Writes material rows for document :documentid, all under the single detail
        /// :costingdetailid, with STAGECODE 'WARP' for CONSTRUCTIONTYPE 0 and 'WEFT' otherwise. D
        /// lists fabric construction rows with count, colour, SKU and waste percentage; its GROUP
        /// BY over every column drops duplicates. sub reads indent material under class
        /// -1499999995. When INDENTDETAILDOCUMENTID is not -1, the SKU comes from the indent detail
        /// and the item test compares the line item with itself. A row survives only if its indent
        /// PROCESSID equals MDBLEVELSETTING's warp or weft process id, so that table must hold
        /// exactly one row. Ids are :autoid + ROW_NUMBER, so seed 500 gives 501 and 502.
        /// </summary>
        public const String INSERT_ORDER_TCOSTINGMATERAIL = @" insert into TCOSTINGMATERIAL
            SELECT ( :autoid + Row_number () OVER(ORDER BY d.CONSTRUCTIONTYPE ) ) AS COSTINGMATERIALID,
                    :costingdetailid                                              AS COSTINGDETAILID,
                   ( 0 + Row_number () OVER(ORDER BY d.CONSTRUCTIONTYPE ) ) AS SLNO,
                   CASE D.CONSTRUCTIONTYPE
                     WHEN 0 THEN 'WARP'
                     ELSE 'WEFT'
                   END                                                      AS STAGECODE,
                   D.COUNTID                                                AS ITEMID,
                   D.SKUID                                                  AS SKUID,
                   sub.ENDS                                                 QUANTITY,
                   -1                                                       AS UOMID,
                   -1                                                       AS PARENTLINEID,
                   0                                                        AS LEVEL,
                   0                                                        AS IOTYPE,
                   f.ISMAKEORBUY                                            AS MAKEORBUY,
                   SUB.MATERIALREQUIREDPER                                  AS PERPRODUCTIONQUANTITY,
                   -1                                                       AS PERPRODUCTIONUOMID,
                   sub.REQUIREDQUANTITY                                     AS REQUIREDPRODUCTIONQUANTITY,
                   sub.CalculatedQuantity                                   AS CALCULATEDQUANTITY,
                   D.PROCUREMENTWASTEPERCENTAGE                             AS WASTEPERCENTAGE,
                   sub.CalculatedQuantity                                   AS NETQUANTITY,
                   sub.AdjustQuantity                                       AS ADJUSTQUANTITY,
                   sub.FinalQuantity                                        AS FINALQUANTITY,
                   F.PURCHASERATE                                           AS AVAILABLERATE,
                   F.PURCHASERATE                                           AS PROJECTEDRATE,
                   F.PURCHASERATE                                           AS RATEFC,
                  -1                                                        AS CURRENCYID,
                   1                                                        AS CURRENCYCONVERSION,
                   F.PURCHASERATE                                           AS RATE,
                   -1                                                       AS RATEPERUOM,
                   0                                                        AS RATECONVERSIONTYPE,
                   0                                                        AS RATECONVERSION,
                   f.PURCHASERATE                                           AS MATERIALCOST,
                   f.PURCHASERATE * sub.REQUIREDQUANTITY                    AS MATERIALVALUE,

                   f.PURCHASERATE                                           AS MATERIALPROJECTEDCOST,
                   f.PURCHASERATE * sub.REQUIREDQUANTITY                    AS MATERIALPROJECTEDVALUE,

                   0                                                        AS MATERIALPROCESSCOST,
                   0                                                        AS MATERIALPROCESSVALUE,

                   0                                                        AS MATERIALPROJECTEDPROCESSCOST,
                   0                                                        AS MATERIALPROJECTEDPROCESSVALUE,

                   0                                                        AS MaterialChargesCOST,
                   0                                                        AS MATERIALChargesVALUE,
                   0                                                        AS MATERIALExpenseCOST,
                   0                                                        AS MATERIALExenseVALUE,

                   0                                                        AS MaterialRevenue,
                   0                                                        AS MaterialTOTalRevenue,

                   0                                                        AS MATERIALTOTALCOST,
                   0                                                        AS MATERIALTOTALVALUE,

                   0                                                        AS MATERIALPROJECTEDTOTALCOST,
                   0                                                        AS MATERIALPROJECTEDTOTALVALUE,

                   color.DYEINGRATE                                         AS PROCESSCOST,
                   color.DYEINGRATE * sub.REQUIREDQUANTITY                  AS PROCESSVALUE,

                   color.DYEINGRATE                                         AS PROJECTEDPROCESSCOST,
                   color.DYEINGRATE * sub.REQUIREDQUANTITY                  AS PROJECTEDPROCESSVALUE,

                   0                                                        AS CHARGESCOST,
                   0                                                        AS CHARGESVALUE,
                   0                                                        AS ExpenseCOST,
                   0                                                        AS ExenseVALUE,
                   0                                                        AS REVENUE,
                   0                                                        AS TOTALREVENUE,
                   0                                                        AS TOTALCOST,
                   0                                                        AS TOTALVALUE,

                   0                                                        AS ProjectedTOTALCOST,
                   0                                                        AS ProjectedTOTALVALUE,

                   0                                                        AS PROJECTIONREFENCEID,
                   0                                                        AS REMARKS,
                   -1                                                       AS PROJECTEDBY,
                   ''                                                       PARAMETERDETAIL
            FROM   Tmmhead a,
                   Tmmdetail b,
                   Mitem c,
                   (SELECT d.FABRICID,
                           e.CONSTRUCTIONTYPE,
                           e.COUNTID,
                           e.COLORID,
                           C.SKUID,
                           D.PROCUREMENTWASTEPERCENTAGE
                    FROM   MFABRIC d,
                           MFABRICCONSTRUCTION e,
                           MSKU C
                    WHERE  1 = 1
                           AND d.fabricid = e.fabricid
                           --AND D.FABRICID=-1499999100
                           AND E.COLORID = C.COLORID
                           AND E.COUNTID = C.ITEMID
                    GROUP  BY d.FABRICID,
                              e.COUNTID,
                              e.COLORID,
                              e.CONSTRUCTIONTYPE,
                              C.SKUID,
                              D.PROCUREMENTWASTEPERCENTAGE

                   )D,
                   MITEM f,
                   MCOLOR color,
                   (SELECT A.DOCUMENTID,
                           C.ITEMID,

                           case when B.INDENTDETAILDOCUMENTID<>-1  then b.SKUID else c.SKUID end as SKUID,

                           C.PROCESSID,
                           C.TOTALQUANTITY as RequiredQuantity,
                           C.NETQUANTITY AS CalculatedQuantity,
                           C.ADJUSTQUANTITY AS AdjustQuantity,
                           C.FINALQUANTITY AS FinalQuantity,

                           C.MaterialRequiredper,
                           C.ENDS
                    FROM   TMMDETAIL A,
                           TINDENTDETAIL B,
                           TINDENTMATERIAL C,
                           TINDENT D
                    WHERE A.DOCUMENTDETAILID = B.MMDETAILDOCUMENTDETAILID

                             AND A.ITEMID = case when B.INDENTDETAILDOCUMENTID<>-1  then a.ITEMID else B.ITEMID end

                           AND B.INDENTDETAILID = C.INDENTDETAILID
                           AND B.INDENTID= D.INDENTID

                            and d.BIZTRANSACTIONTYPEID in(select BIZTRANSACTIONTYPEID from MBIZTRANSACTIONTYPE where BIZTRANSACTIONCLASSID=-1499999995)--Warp class

            )sub
            WHERE  a.documentid = b.documentid
                   AND b.itemid = c.itemid
                   AND b.itemid = d.fabricid
                   AND D.COUNTID = f.ITEMID
                   AND d.COLORID = color.COLORID
                   AND D.FABRICID = B.ITEMID
                   AND sub.DOCUMENTID = a.DOCUMENTID
                   AND sub.ITEMID = d.COUNTID
                   AND sub.SKUID = d.SKUID
                   AND SUB.PROCESSID = CASE
                                         WHEN D.CONSTRUCTIONTYPE = 0 THEN(SELECT WARPPROCESSID
                                                                           FROM MDBLEVELSETTING)
                                         ELSE(SELECT WEFTPROCESSID
                                               FROM MDBLEVELSETTING)
                                       END
                   AND a.documentid =:documentid
            ORDER  BY d.CONSTRUCTIONTYPE
";




        /// <summary>
        /// Counts the rows of a join for document :documentid over its lines, each fabric's
        /// construction rows with a matching SKU, the count item, its colour, and indent material
        /// whose process equals MDBLEVELSETTING's warp or weft process id. Its indent subquery
        /// compares the indent detail item directly with the order line item and takes the SKU from
        /// indent material. It has no TINDENT or transaction-class condition, so the count reflects
        /// exactly these conditions. Zero means no line passes all of them, and a document with no
        /// fabric lines gives 0.
        /// </summary>
        public const String COUNT_ORDER_TCOSTINGMATERAIL = @"SELECT Count(b.documentdetailid)
            FROM Tmmhead a, 
                   Tmmdetail b,
                   Mitem c, 
                   (SELECT d.FABRICID, 
                           e.CONSTRUCTIONTYPE, 
                           e.COUNTID, 
                           e.COLORID, 
                           C.SKUID, 
                           D.PROCUREMENTWASTEPERCENTAGE
                    FROM   MFABRIC d,
                           MFABRICCONSTRUCTION e, 
                           MSKU C
                    WHERE  1 = 1 
                           AND d.fabricid = e.fabricid
 
                           AND E.COLORID = C.COLORID
                           AND E.COUNTID = C.ITEMID
                    GROUP BY d.FABRICID,
                              e.COUNTID,
                              e.COLORID,
                              e.CONSTRUCTIONTYPE,
                              C.SKUID,
                              D.PROCUREMENTWASTEPERCENTAGE

                   )D, 
                   MITEM f,
                   MCOLOR color, 
                   (SELECT A.DOCUMENTID, 
                           C.ITEMID, 
                           c.SKUID, 
                           C.PROCESSID, 
                           C.RequiredQuantity, 
                           C.MaterialRequiredper
                    FROM   TMMDETAIL A,
                           TINDENTDETAIL B, 
                           TINDENTMATERIAL C
                    WHERE A.DOCUMENTDETAILID = B.MMDETAILDOCUMENTDETAILID
                           AND A.ITEMID = B.ITEMID
                           AND B.INDENTDETAILID = C.INDENTDETAILID

            )sub
            WHERE  a.documentid = b.documentid
                   AND b.itemid = c.itemid
                   AND b.itemid = d.fabricid
                   AND D.COUNTID = f.ITEMID
                   AND d.COLORID = color.COLORID
                   AND D.FABRICID = B.ITEMID
                   AND sub.DOCUMENTID = a.DOCUMENTID
                   AND sub.ITEMID = d.COUNTID
                   AND sub.SKUID = d.SKUID
                   AND SUB.PROCESSID = CASE
                                         WHEN D.CONSTRUCTIONTYPE = 0 THEN(SELECT WARPPROCESSID
                                                                           FROM MDBLEVELSETTING)
                                         ELSE(SELECT WEFTPROCESSID
                                               FROM MDBLEVELSETTING)
                                       END
                   AND a.documentid =:documentid 
";



        /// <summary>
        /// Writes process rows for each fabric process of document :documentid under
        /// :costingdetailid and :costingmaterialid, with ids :autoid + ROW_NUMBER in PROCESSID
        /// order. Every join after Tmmdetail is a left join, so a line keeps its row even when no
        /// fabric or process matches. A process with calctype 1 or 2 joins the fabric's distinct
        /// count and colour pairs and then MSKU, giving one row per SKU with that colour's
        /// DYEINGRATE as cost. Other processes get -1 for ITEMID and SKUID and use PROCESSCHARGES.
        /// QUANTITY takes SUB's FinalQuantity, else PROCESS's weave width or pick, else
        /// TRANSACTIONACTUALQUANTITY: NULL, NULL and 1000 give 1000.
        /// </summary>
        public const String INSERT_ORDER_TCOSTINGPROCESS = @"INSERT INTO TCOSTINGPROCESS
            SELECT(:autoid   + Row_number () OVER(ORDER BY d.processid ) )  AS COSTINGPROCESSID,
                0                                                 AS PROCESSTYPE,
               :costingmaterialid AS COSTINGMATERIALID,
               :costingdetailid AS COSTINGDETAILID,
                0                                                 AS TYPE,
                ''                                                AS STAGE,
                ''                                                AS STEP,
                ( 0 + Row_number() OVER(ORDER BY d.processid) ) SLNO,
                d.PROCESSID AS PROCESSID,
                -1                                                AS ACTIVITYID,
                 CASE WHEN SUB.FinalQuantity IS NOT NULL THEN  SUB.FinalQuantity ELSE   CASE WHEN PROCESS.QUANTITY IS NOT NULL THEN PROCESS.QUANTITY ELSE B.TRANSACTIONACTUALQUANTITY END  END AS QUANTITY,
                -1                                                AS UOMID,
                0                                                 AS LOTSIZE,
                0                                                 AS SETUPTIME,
                0                                                 AS CYCLETIME,
                0                                                 AS MANUFACTURINGLEADTIME,
                isnull(clrs.DYEINGRATE, e.PROCESSCHARGES) AS AVAILABLECOST,
                isnull(clrs.DYEINGRATE, e.PROCESSCHARGES) AS PROJECTEDCOST,
                -1                                                AS RATEPERUOMID,
                1                                                 AS RATECONVERSION,
                isnull(clrs.DYEINGRATE, e.PROCESSCHARGES) AS COST,
                0                                                 AS WASTEPERCENTAGE,
                isnull(clrs.DYEINGRATE, e.PROCESSCHARGES) AS TOTALCOST,
                0                                                 AS REMARKS,
                isnull(s.itemid,-1)                               AS ITEMID,
                isnull(s.skuid, -1)                                AS SKUID
            FROM Tmmhead a,
                Tmmdetail b
                left outer join Mfabric c on(b.itemid= c.fabricid)
                left outer join MFABRICPROCESS d on(c.fabricid= d.fabricid)
                left outer join mprocess e on(d.Processid = e.processid)
                left outer join(select distinct fabricid, countid, colorid from  Mfabricconstruction ) Co on
                 (c.fabricid= co.fabricid and e.calctype in (1,2))   --input,output item based
                left outer join msku s on(co.countid= s.countid and co.colorid= s.colorid)
                left outer join MCOLOR clrs on(s.COLORID= clrs.COLORID)

                 left outer join
                  (SELECT A.DOCUMENTID,
                             C.ITEMID,
       
                     case when B.INDENTDETAILDOCUMENTID<>-1  then b.SKUID else c.SKUID end as SKUID,
                     SUM(C.FINALQUANTITY) AS FinalQuantity
                FROM   TMMDETAIL A,
                     TINDENTDETAIL B,
                     TINDENTMATERIAL C,
                     TINDENT D


            WHERE A.DOCUMENTDETAILID = B.MMDETAILDOCUMENTDETAILID

                  AND A.ITEMID = case when B.INDENTDETAILDOCUMENTID<>-1  then a.ITEMID else B.ITEMID end
                 AND B.INDENTDETAILID = C.INDENTDETAILID
                 AND C.PROCESSID= -1

                  AND B.INDENTID= D.INDENTID
                  and d.BIZTRANSACTIONTYPEID in (select BIZTRANSACTIONTYPEID from MBIZTRANSACTIONTYPE where BIZTRANSACTIONCLASSID= -1499999995)--Warp class

                 GROUP BY A.documentid , C.ITEMID,case when B.INDENTDETAILDOCUMENTID<>-1  then b.SKUID else c.SKUID end, B.INDENTDETAILDOCUMENTID   )SUB ON(SUB.DOCUMENTID= B.DOCUMENTID AND SUB.ITEMID= S.ITEMID AND SUB.SKUID= S.SKUID)

                LEFT OUTER JOIN
                 (SELECT A.DOCUMENTID, B.WEAVEWIDTH AS QUANTITY, DBLEVEL.WARPPROCESSID AS PROCESSID
            FROM   TMMDETAIL A,
                 TINDENTDETAIL B,
                 MDBLEVELSETTING DBLEVEL,
                 TINDENT D
            WHERE A.DOCUMENTDETAILID = B.MMDETAILDOCUMENTDETAILID
             AND A.ITEMID = B.ITEMID
               AND B.INDENTID= d.INDENTID
               AND d.BIZTRANSACTIONTYPEID in (select BIZTRANSACTIONTYPEID from MBIZTRANSACTIONTYPE where BIZTRANSACTIONCLASSID= -1499999997)
          
            UNION ALL
            SELECT A.DOCUMENTID, B.WEAVEPICK AS QUANTITY, DBLEVEL.WEFTPROCESSID AS PROCESSID
            FROM   TMMDETAIL A,
                 TINDENTDETAIL B,
                 MDBLEVELSETTING DBLEVEL,
                 TINDENT D
            WHERE A.DOCUMENTDETAILID = B.MMDETAILDOCUMENTDETAILID
                     AND A.ITEMID = B.ITEMID
                       AND B.INDENTID= d.INDENTID
                       AND d.BIZTRANSACTIONTYPEID in (select BIZTRANSACTIONTYPEID from MBIZTRANSACTIONTYPE where BIZTRANSACTIONCLASSID= -1499999997)
                              
                  )PROCESS ON(PROCESS.DOCUMENTID= B.DOCUMENTID  AND D.PROCESSID= PROCESS.PROCESSID)

            WHERE a.documentId = b.documentid
                AND a.DocumentId = :documentid
";


        /// <summary>
        /// Counts fabric-process pairs for document :documentid by joining its lines to MFABRIC,
        /// MFABRICPROCESS and MPROCESS, using inner joins only. A line whose item is not in MFABRIC
        /// adds nothing, and neither does a fabric process without an MPROCESS row. Each process is
        /// counted once per line, and the count does not include rows split out per SKU. For
        /// example, one fabric line with four processes gives 4, and a document with two such lines
        /// gives 8.
        /// </summary>
        public const String COUNT_ORDER_TCOSTINGPROCESS = @"SELECT COUNT(d.ProcessId) 
            FROM Tmmhead a,
                   Tmmdetail b,
                   Mfabric c,
                   MFABRICPROCESS d,
                   Mprocess e
            WHERE  a.documentId = b.documentid
                   AND b.itemid = c.FABRICId
                   AND c.FABRICID = d.FABRICID
                   AND d.Processid = e.processid
                   AND a.DocumentId =:documentid 
";


        /// <summary>
        /// Within detail :costingdetailid, sub sums QUANTITY separately over the process rows
        /// -1499999999 and -1499999998. The update then sets QUANTITY on rows of process
        /// -1499999997 to the first sum and on rows of -1499999995 to the second, leaving every
        /// other row unchanged. sub is an aggregate without GROUP BY, so it always yields exactly
        /// one row. When neither source process has rows, its sums are NULL and the target rows get
        /// a NULL QUANTITY. For example, source rows of 40 and 60 give 100. Run it after the
        /// process insert and before UPDATE_PROCESSCOST_TCOSTINGDETAIL, which multiplies cost by
        /// QUANTITY.
        /// </summary>
        public const String PROCESS_UPDTAE_WARPTOSIZE_WEAVINGTOFABRICROCESS = @" update 
                TCOSTINGPROCESS 
            set
                QUANTITY=case when  PROCESSID=-1499999997 then WarpingQunatity else case when PROCESSID=-1499999995 then WeavingQunatity else     QUANTITY  end end
            from
                (
                Select
                SUM( case when PROCESSID= -1499999999  then  QUANTITY else 0 end)  as WarpingQunatity,
                SUM( case when PROCESSID= -1499999998  then  QUANTITY else 0 end)  as WeavingQunatity
            from 
	             TCOSTINGPROCESS where PROCESSID in(-1499999999,-1499999998) and COSTINGDETAILID =:costingdetailid
                )sub
            where 1=1
                and TCOSTINGPROCESS.COSTINGDETAILID=:costingdetailid
";

        /// <summary>
        /// Recomputes every value column of the material rows of :costingdetailid from
        /// FINALQUANTITY, replacing the REQUIREDQUANTITY-based values the insert wrote. In a single
        /// UPDATE, SQL Server evaluates each right-hand side from the row as it was before the
        /// update. That is why the total formulas spell out their components instead of reading
        /// MATERIALVALUE or MATERIALTOTALCOST as newly set. Example: FINALQUANTITY 150,
        /// MATERIALCOST 2 and PROCESSCOST 0.5, with other costs 0, give MATERIALVALUE 300,
        /// PROCESSVALUE 75, MATERIALTOTALCOST 2, TOTALCOST 2.5 and TOTALVALUE 375. A NULL
        /// FINALQUANTITY makes every value NULL.
        /// </summary>
        public const String UPDATE_ORDER_TCOSTINGMATERIAL = @"update TCOSTINGMATERIAL 
            set 
                MATERIALVALUE=FINALQUANTITY*MATERIALCOST,
                MATERIALPROJECTEDVALUE=FINALQUANTITY*MATERIALPROJECTEDCOST,
                MATERIALPROCESSVALUE=FINALQUANTITY*MATERIALPROCESSCOST,
                MATERIALPROJECTEDPROCESSVALUE=FINALQUANTITY*MATERIALPROJECTEDPROCESSCOST,
                MATERIALChargesVALUE=FINALQUANTITY*MaterialChargesCOST,
                MATERIALExpenseVALUE=FINALQUANTITY*MATERIALExpenseCOST,
                MaterialTOTalRevenue=FINALQUANTITY*MaterialRevenue,

                MATERIALTOTALCOST=MATERIALCOST+MATERIALPROCESSCOST+MaterialChargesCOST+MATERIALExpenseCOST-MaterialRevenue,
                MATERIALTOTALVALUE=MATERIALCOST*FINALQUANTITY+MATERIALPROCESSCOST*FINALQUANTITY+MaterialChargesCOST*FINALQUANTITY+MATERIALExpenseCOST*FINALQUANTITY-MaterialRevenue*FINALQUANTITY,

                MATERIALPROJECTEDTOTALCOST=MATERIALPROJECTEDCOST+MATERIALPROJECTEDPROCESSCOST+MaterialChargesCOST+MATERIALExpenseCOST-MaterialRevenue,
                MATERIALPROJECTEDTOTALVALUE=MATERIALPROJECTEDCOST*FINALQUANTITY+MATERIALPROJECTEDPROCESSCOST*FINALQUANTITY+MaterialChargesCOST*FINALQUANTITY+MATERIALExpenseCOST*FINALQUANTITY-MaterialRevenue*FINALQUANTITY,

                PROCESSVALUE=FINALQUANTITY*PROCESSCOST,
                PROJECTEDPROCESSVALUE=FINALQUANTITY*PROJECTEDPROCESSCOST,
                CHARGESVALUE=FINALQUANTITY*CHARGESCOST,
                ExpenseVALUE=FINALQUANTITY*ExpenseCOST,
                TOTALREVENUE=FINALQUANTITY*REVENUE,
                TOTALCOST=(MATERIALCOST+MATERIALPROCESSCOST+MaterialChargesCOST+MATERIALExpenseCOST-MaterialRevenue)+PROCESSCOST+CHARGESCOST+ExpenseCOST-REVENUE,
                TOTALVALUE=(MATERIALCOST*FINALQUANTITY+MATERIALPROCESSCOST*FINALQUANTITY+MaterialChargesCOST*FINALQUANTITY+MATERIALExpenseCOST*FINALQUANTITY-MaterialRevenue*FINALQUANTITY)+PROCESSCOST*FINALQUANTITY+CHARGESCOST*FINALQUANTITY+ExpenseCOST*FINALQUANTITY-REVENUE*FINALQUANTITY,

                ProjectedTOTALCOST=(MATERIALPROJECTEDCOST+MATERIALPROJECTEDPROCESSCOST+MaterialChargesCOST+MATERIALExpenseCOST-MaterialRevenue)+PROJECTEDPROCESSCOST+CHARGESCOST+ExpenseCOST-REVENUE,
                ProjectedTOTALVALUE=(MATERIALPROJECTEDCOST*FINALQUANTITY+MATERIALPROJECTEDPROCESSCOST*FINALQUANTITY+MaterialChargesCOST*FINALQUANTITY+MATERIALExpenseCOST*FINALQUANTITY-MaterialRevenue*FINALQUANTITY)+PROJECTEDPROCESSCOST*FINALQUANTITY+CHARGESCOST*FINALQUANTITY+ExpenseCOST*FINALQUANTITY-REVENUE*FINALQUANTITY
            where 1=1 and costingDETAILID=:costingdetailid
";

        /// <summary>
        /// Sums the material rows of :costingdetailid in sub but writes back only MATERIALCOST,
        /// MATERIALVALUE and their projected pair. Every other amount column of the detail is reset
        /// to 0, even though sub sums it too. The process, expense and total figures therefore come
        /// from UPDATE_PROCESSCOST_TCOSTINGDETAIL, UPDATE_EXPENSE_TCOSTINGDETAIL and
        /// UPDATE_PROCESSCOST_TOTALVALUE, which must run after this statement. MATERIALCOST becomes
        /// a plain sum of per-unit rates: rows at 2 and 1.5 with values 300 and 120 give
        /// MATERIALCOST 3.5 and MATERIALVALUE 420. A detail without material rows is not matched
        /// and is left untouched.
        /// </summary>
        public const String UPDATE_ORDER_TCOSTINGDETAIL = @" Update 
                TCOSTINGDETAIL
                set

                MATERIALCOST=sub.MATERIALCOST,
                MATERIALVALUE=sub.MATERIALVALUE,

                MATERIALPROJECTEDCOST=sub.MATERIALPROJECTEDCOST,
                MATERIALPROJECTEDVALUE=sub.MATERIALPROJECTEDVALUE,



                MATERIALPROCESSCOST=0,
                MATERIALPROCESSVALUE=0,

                MATERIALPROJECTEDPROCESSCOST=0,
                 MATERIALPROJECTEDPROCESSVALUE=0,


                MATERIALCHARGESCOST=0,
                 MATERIALCHARGESVALUE=0,

                MATERIALEXPENSECOST=0,
                 MATERIALEXPENSEVALUE=0,  

                MATERIALREVENUE=0,
                 MATERIALTOTALREVENUE=0,

                MATERIALTOTALCOST=0,
                 MATERIALTOTALVALUE=0,

                MATERIALPROJECTEDTOTALCOST=0,
                 MATERIALPROJECTEDTOTALVALUE=0,


                 PROCESSCOST=0,
                 PROCESSVALUE=0,

                PROJECTEDPROCESSCOST=0,
                PROJECTEDPROCESSVALUE=0,

                CHARGESCOST=0,
                 CHARGESVALUE=0,

                EXPENSECOST=0,
                 EXPENSEVALUE=0,

                REVENUE=0,
                 TOTALREVENUE=0,

                TOTALCOST=0,
                 TOTALVALUE=0,

                ProjectedTOTALCOST=0,
                 ProjectedTOTALVALUE=0

        
             from 
                (
                Select 
                    costingDETAILID,

			         Sum(MATERIALCOST) as MATERIALCOST,
                    Sum(MATERIALVALUE) as MATERIALVALUE,

			         Sum(MATERIALPROJECTEDCOST) as MATERIALPROJECTEDCOST,
                    Sum(MATERIALPROJECTEDVALUE) as MATERIALPROJECTEDVALUE,


                    Sum(MATERIALPROCESSCOST) as MATERIALPROCESSCOST,
                    Sum(MATERIALPROCESSVALUE) as MATERIALPROCESSVALUE,

			         Sum(MATERIALPROJECTEDPROCESSCOST) as MATERIALPROJECTEDPROCESSCOST,
                    Sum(MATERIALPROJECTEDPROCESSVALUE) as MATERIALPROJECTEDPROCESSVALUE,


                    Sum(MaterialChargesCOST) as MaterialChargesCOST,
                    Sum(MATERIALChargesVALUE) as MATERIALChargesVALUE,  
          
                    Sum(MATERIALExpenseCOST) as MATERIALExpenseCOST,
                    Sum(MATERIALExpenseVALUE) as MATERIALExpenseVALUE,

                    Sum(MaterialRevenue) as MaterialRevenue,
                    Sum(MaterialTOTalRevenue) as MaterialTOTalRevenue,

                    Sum(MATERIALTOTALCOST) as MATERIALTOTALCOST,
                    Sum(MATERIALTOTALVALUE) as MATERIALTOTALVALUE,

                    Sum(MATERIALPROJECTEDTOTALCOST) as MATERIALPROJECTEDTOTALCOST,
                    Sum(MATERIALPROJECTEDTOTALVALUE) as MATERIALPROJECTEDTOTALVALUE,   
         

                    Sum(PROCESSCOST) as PROCESSCOST,
                    Sum(PROCESSVALUE) as PROCESSVALUE,


                    Sum(PROJECTEDPROCESSCOST) as PROJECTEDPROCESSCOST,
                    Sum(PROJECTEDPROCESSVALUE) as PROJECTEDPROCESSVALUE,

                    Sum(CHARGESCOST) as CHARGESCOST,
                    Sum(CHARGESVALUE) as CHARGESVALUE,    
        
                    Sum(ExpenseCOST) as ExpenseCOST,
                    Sum(ExpenseVALUE) as ExpenseVALUE,     
       
                    Sum(REVENUE) as REVENUE,
                    Sum(TOTALREVENUE) as TOTALREVENUE,

                    Sum(TOTALCOST) as TOTALCOST,
                    Sum(TOTALVALUE) as TOTALVALUE,

                    Sum(ProjectedTOTALCOST) as ProjectedTOTALCOST,
                    Sum(ProjectedTOTALVALUE) as ProjectedTOTALVALUE



             from
                TCOSTINGMATERIAL    
             where 1=1 
                and costingDETAILID=:costingdetailid
                group by costingDETAILID)sub            
             where sub.costingDETAILID=TCOSTINGDETAIL.costingDETAILID
                and TCOSTINGDETAIL.costingDETAILID=:costingdetailid
";


        /// <summary>
        /// Sets PROCESSCOST and PROCESSVALUE of :costingdetailid to the sum of AVAILABLECOST ×
        /// QUANTITY over its process rows. Both projected columns get the sum of PROJECTEDCOST ×
        /// QUANTITY, so cost and value hold the same total. Rows at 0.4 for 1000 and 1.2 for 100
        /// give 400 + 120 = 520 in each. SUM skips rows whose product is NULL, such as a NULL
        /// QUANTITY left by the quantity update. sub groups the whole TCOSTINGPROCESS table before
        /// the outer condition picks one detail. Run it after UPDATE_ORDER_TCOSTINGDETAIL, which
        /// zeroes these columns; a detail with no process rows keeps that zero.
        /// </summary>
        public const String UPDATE_PROCESSCOST_TCOSTINGDETAIL = @" UPDATE TCOSTINGDETAIL
            SET    PROCESSCOST = AVAILABLECOST,
                   PROCESSVALUE = AVAILABLECOST,
                   PROJECTEDPROCESSCOST = PROJECTEDCOST,
                   PROJECTEDPROCESSValue = PROJECTEDCOST
            FROM   (SELECT COSTINGDETAILID,
                           Sum(AVAILABLECOST*Quantity) AS AVAILABLECOST,
                           Sum(PROJECTEDCOST*Quantity) AS PROJECTEDCOST
                    FROM   TCOSTINGPROCESS
                    GROUP  BY COSTINGDETAILID)sub
            WHERE  TCOSTINGDETAIL.COSTINGDETAILID = sub.COSTINGDETAILID 
                    and TCOSTINGDETAIL.costingDETAILID=:costingdetailid
";



        /// <summary>
        /// Sets EXPENSECOST and EXPENSEVALUE of :costingdetailid to the total Cost of its
        /// TCOSTINGEXPENSE rows with TYPE 0, so both columns carry the same amount: rows of 50 and
        /// 30 give 80 in each. Expense rows of any other TYPE are ignored. A detail without TYPE 0
        /// rows is not matched by sub and keeps its previous figures, which are 0 when
        /// UPDATE_ORDER_TCOSTINGDETAIL has just run. As in the process update, sub aggregates every
        /// detail before the outer condition selects one.
        /// </summary>
        public const String UPDATE_EXPENSE_TCOSTINGDETAIL = @"  UPDATE TCOSTINGDETAIL
            SET    ExpenseCOST = sub.ExpenseCost,
                   ExpenseVALUE = sub.ExpenseCost 
            FROM   (SELECT Sum(Cost) AS ExpenseCost,
                           COSTINGDETAILID
                    FROM   TCOSTINGEXPENSE
                    WHERE  TYPE = 0--Detail
                    GROUP  BY COSTINGDETAILID)sub
            WHERE  TCOSTINGDETAIL.COSTINGDETAILID = sub.COSTINGDETAILID 
            and TCOSTINGDETAIL.costingDETAILID=:costingdetailid
";


        /// <summary>
        /// Rebuilds the four total value columns of :costingdetailid from the component values
        /// already on the row. The material totals are material value plus material process,
        /// charges and expense values, minus material revenue. The full totals add the outer
        /// process, charges and expense values and subtract TOTALREVENUE. It reads what
        /// UPDATE_ORDER_TCOSTINGDETAIL, UPDATE_PROCESSCOST_TCOSTINGDETAIL and
        /// UPDATE_EXPENSE_TCOSTINGDETAIL wrote, so it runs after all three. Example: MATERIALVALUE
        /// 420, PROCESSVALUE 520 and EXPENSEVALUE 80, with the rest 0, give TOTALVALUE 1020. The
        /// total cost columns are not changed here.
        /// </summary>
        public const String UPDATE_PROCESSCOST_TOTALVALUE = @"update 
             TCOSTINGDETAIL Set
             MATERIALTOTALVALUE=MATERIALVALUE+MATERIALPROCESSVALUE+MATERIALChargesVALUE+MATERIALExpenseVALUE-MaterialTOTalRevenue,
             MATERIALPROJECTEDTOTALVALUE=MATERIALPROJECTEDVALUE+MATERIALPROJECTEDPROCESSVALUE+MATERIALChargesVALUE+MATERIALExpenseVALUE-MaterialTOTalRevenue,

             TOTALVALUE=MATERIALVALUE+MATERIALPROCESSVALUE+MATERIALChargesVALUE+MATERIALExpenseVALUE-MaterialTOTalRevenue+PROCESSVALUE+CHARGESVALUE+ExpenseVALUE-TOTALREVENUE,
             ProjectedTOTALVALUE=MATERIALPROJECTEDVALUE+MATERIALPROJECTEDPROCESSVALUE+MATERIALChargesVALUE+MATERIALExpenseVALUE-MaterialTOTalRevenue+PROJECTEDPROCESSVALUE+CHARGESVALUE+ExpenseVALUE-TOTALREVENUE
            where COSTINGDETAILID=:costingdetailid
";


        /// <summary>
        /// Writes detail rows for document :documentid with the same ids as
        /// INSERT_ORDER_TCOSTINGDETAIL, :autoid + ROW_NUMBER - 1 in DOCUMENTDETAILID order. It
        /// fills the current material, process and total columns from the projected columns of
        /// standard costing :standardcostingid, matched on item and SKU. The item's PURCHASERATE
        /// goes to MATERIALPROJECTEDCOST, and its product with GOODQUANTITY to
        /// MATERIALPROJECTEDVALUE, for example 12.5 × 40 = 500. With no standard match, the copied
        /// columns are NULL. With two standard details for the same item and SKU, the line is
        /// inserted twice with consecutive ids.
        /// </summary>
        public const String INSERT_ORDER_ACTUAL_TCOSTINGDETAIL = @"   insert into TCOSTINGDETAIL
           select
           ( :autoid + Row_number () OVER(ORDER BY b.DOCUMENTDETAILID ) - 1 )  as  COSTINGDETAILID,
           :costingid as COSTINGID,
           -1899997854 as OBJECTTYPEID,
           b.DOCUMENTDETAILID as OBJECTID,
           b.ItemId as ITEMID,
           b.skuid as SKUID,
           b.GOODQUANTITY as QUANTITY,
           b.TRANSACTIONUOMID as UOMID,

           costingdetail.MATERIALPROJECTEDCOST as MATERIALCOST, 
           costingdetail.MATERIALPROJECTEDVALUE as  MATERIALVALUE,

           c.PURCHASERATE as MATERIALPROJECTEDCOST,
           c.PURCHASERATE*b.GOODQUANTITY as MATERIALPROJECTEDVALUE,

           costingdetail.MATERIALPROJECTEDPROCESSCOST  as MATERIALPROCESSCOST,
           costingdetail.MATERIALPROJECTEDPROCESSVALUE as MATERIALPROCESSVALUE,

           0 as MATERIALPROJECTEDPROCESSCOST,
           0 as MATERIALPROJECTEDPROCESSVALUE,

           0 as MATERIALCHARGESCOST,
           0 as MATERIALCHARGESVALUE,

           0 as MATERIALEXPENSECOST,
           0 as MATERIALEXPENSEVALUE,

           0 as MATERIALREVENUE,
           0 as MATERIALTOTALREVENUE,

           costingdetail.MATERIALPROJECTEDTOTALCOST as MATERIALTOTALCOST,
           costingdetail.MATERIALPROJECTEDTOTALVALUE as MATERIALTOTALVALUE,

           0 as MATERIALPROJECTEDTOTALCOST,
           0 as MATERIALPROJECTEDTOTALVALUE,

           0 as BASERATE,
           0 as BASERATEINCLUSIVE,
           a.CURRENCYID as CURRENCYID,
           a.CURRENCYCONVERSION as CURRENCYCONVERSION,
           -1 as BUYUOMID,
           1 as UOMCONVERSION,

           costingdetail.PROJECTEDPROCESSCOST as PROCESSCOST,
           costingdetail.PROJECTEDPROCESSVALUE as PROCESSVALUE,

           0 as PROJECTEDPROCESSCOST,
           0 as PROJECTEDPROCESSVALUE,

           0 as CHARGESCOST,
           0 as CHARGESVALUE,

           0 as EXPENSECOST,
           0 as EXPENSEVALUE,

           0 as REVENUE,
           0 as TOTALREVENUE,

           costingdetail.PROJECTEDTOTALCOST as TOTALCOST,
           costingdetail.PROJECTEDTOTALVALUE as TOTALVALUE,

           0 as ProjectedTOTALCOST,
           0 as ProjectedTOTALVALUE,

           '' as PARAMETERDETAIL,
           -1 as BUYCHARGEID,
           -1 as SELLCHARGEID,
           0 as SELLRATE,
           0 as SELLCHARGES,
           0 as SELLRATEINCLUSIVE,
           0 as TOTALSALE,
           0 as MRP,
           0 as REALISATION,
           0 as TOTALREALISATIONVALUE
           From
           Tmmhead a,Tmmdetail b 
           left outer join TCostingDetail costingdetail on (b.itemid=costingdetail.itemid and b.skuid=costingdetail.skuid and costingdetail.costingid=:standardcostingid)            
           , Mitem c 
           where a.documentid=b.documentid
           and b.itemid=c.itemid
           and a.documentid=:documentid
";


        /// <summary>
        /// Writes material rows for :documentid under :costingdetailid, using the same fabric,
        /// indent and process-setting joins as INSERT_ORDER_TCOSTINGMATERAIL, then adds standard
        /// costing and stock postings. costingmaterial matches the standard's materials on count,
        /// SKU and the 'WARP'/'WEFT' stage, and its projected figures become the current ones.
        /// stkledger follows documents sharing the order's ALLOCATIONID through lots to
        /// stock-ledger rows and takes MAX(POSTEDCOST) per item and SKU. ISNULL turns a missing
        /// posting into rate 0. PostedCost 3.2 and REQUIREDQUANTITY 150 give MATERIALPROJECTEDVALUE
        /// 480. The CALCULATEDQUANTITY test drops rows without a standard match, since NULL never
        /// compares equal.
        /// </summary>
        public const String INSERT_ORDER_ACTUAL_TCOSTINGMATERAIL = @" insert into TCOSTINGMATERIAL
            SELECT distinct ( :autoid + Row_number () OVER(ORDER BY d.CONSTRUCTIONTYPE ) ) AS COSTINGMATERIALID,
                    :costingdetailid                                              AS COSTINGDETAILID,
                   ( 0 + Row_number () OVER(ORDER BY d.CONSTRUCTIONTYPE ) ) AS SLNO,
                   CASE D.CONSTRUCTIONTYPE
                     WHEN 0 THEN 'WARP'
                     ELSE 'WEFT'
                   END                                                      AS STAGECODE,
                   D.COUNTID                                                AS ITEMID,
                   D.SKUID                                                  AS SKUID,
                   sub.ENDS                                                 QUANTITY,
                   -1                                                       AS UOMID,
                   -1                                                       AS PARENTLINEID,
                   0                                                        AS LEVEL,
                   0                                                        AS IOTYPE,
                   f.ISMAKEORBUY                                            AS MAKEORBUY,
                   SUB.MATERIALREQUIREDPER                                  AS PERPRODUCTIONQUANTITY,
                   -1                                                       AS PERPRODUCTIONUOMID,
                   sub.REQUIREDQUANTITY                                     AS REQUIREDPRODUCTIONQUANTITY,
                   sub.CalculatedQuantity                                   AS CALCULATEDQUANTITY,
                   D.PROCUREMENTWASTEPERCENTAGE                             AS WASTEPERCENTAGE,
                   sub.CalculatedQuantity                                   AS NETQUANTITY,
                   sub.AdjustQuantity                                       AS ADJUSTQUANTITY,
                   sub.FinalQuantity                                        AS FINALQUANTITY,
                   costingmaterial.PROJECTEDRATE                            AS AVAILABLERATE,
                   isnull(stkledger.PostedCost,0)                           AS PROJECTEDRATE,
                   isnull(stkledger.PostedCost,0)                           AS RATEFC,
                  -1                                                        AS CURRENCYID,
                   1                                                        AS CURRENCYCONVERSION,
                  isnull(stkledger.PostedCost,0)                            AS RATE,
                   -1                                                       AS RATEPERUOM,
                   0                                                        AS RATECONVERSIONTYPE,
                   0                                                        AS RATECONVERSION,

                   costingmaterial.MATERIALPROJECTEDCOST                    AS MATERIALCOST,
                   costingmaterial.MATERIALPROJECTEDVALUE                   AS MATERIALVALUE,

                   isnull(stkledger.PostedCost,0)                           AS MATERIALPROJECTEDCOST,
                   isnull(stkledger.PostedCost,0)    * sub.REQUIREDQUANTITY AS MATERIALPROJECTEDVALUE,

                   costingmaterial.MATERIALPROJECTEDPROCESSCOST            AS MATERIALPROCESSCOST, 
                   costingmaterial.MATERIALPROJECTEDPROCESSVALUE           AS MATERIALPROCESSVALUE,

                   0                                                        AS MATERIALPROJECTEDPROCESSCOST,
                   0                                                        AS MATERIALPROJECTEDPROCESSVALUE,

                   0                                                        AS MaterialChargesCOST,
                   0                                                        AS MATERIALChargesVALUE,

                   0                                                        AS MATERIALExpenseCOST,
                   0                                                        AS MATERIALExenseVALUE,

                   0                                                        AS MaterialRevenue,
                   0                                                        AS MaterialTOTalRevenue,

                   costingmaterial.MATERIALPROJECTEDTOTALCOST               AS MATERIALTOTALCOST,
                   costingmaterial.MATERIALPROJECTEDTOTALVALUE              AS MATERIALTOTALVALUE, 

                   0                                                        AS MATERIALPROJECTEDTOTALCOST,
                   0                                                        AS MATERIALPROJECTEDTOTALVALUE,

                   costingmaterial.PROJECTEDPROCESSCOST                     AS PROCESSCOST, 
                   costingmaterial.PROJECTEDPROCESSVALUE                    AS PROCESSVALUE,

                   color.DYEINGRATE                                         AS PROJECTEDPROCESSCOST,
                   color.DYEINGRATE * sub.REQUIREDQUANTITY                  AS PROJECTEDPROCESSVALUE,

                   0                                                        AS CHARGESCOST,
                   0                                                        AS CHARGESVALUE,

                   0                                                        AS ExpenseCOST,
                   0                                                        AS ExenseVALUE,

                   0                                                        AS REVENUE,
                   0                                                        AS TOTALREVENUE,

                  costingmaterial. PROJECTEDTOTALCOST                       AS TOTALCOST,
                  costingmaterial.PROJECTEDTOTALVALUE                       AS TOTALVALUE,

                   0                                                        AS ProjectedTOTALCOST,
                   0                                                        AS ProjectedTOTALVALUE,

                   0                                                        AS PROJECTIONREFENCEID,
                   0                                                        AS REMARKS,
                   -1                                                       AS PROJECTEDBY,
                   ''                                                       PARAMETERDETAIL
            FROM   Tmmhead a,
                   Tmmdetail b,
                   Mitem c,
                   (SELECT d.FABRICID,
                           e.CONSTRUCTIONTYPE,
                           e.COUNTID,
                           e.COLORID,
                           C.SKUID,
                           D.PROCUREMENTWASTEPERCENTAGE
                    FROM   MFABRIC d,
                           MFABRICCONSTRUCTION e,
                           MSKU C
                    WHERE  1 = 1
                           AND d.fabricid = e.fabricid
  
                           AND E.COLORID = C.COLORID
                           AND E.COUNTID = C.ITEMID
                    GROUP  BY d.FABRICID,
                              e.COUNTID,
                              e.COLORID,
                              e.CONSTRUCTIONTYPE,
                              C.SKUID,
                              D.PROCUREMENTWASTEPERCENTAGE
                   )D

            left outer join  (Select  c.* from TCostingDetail a,TcostingMaterial c where a.costingDetailId=c.CostingDetailId and a.costingid=:standardcostingid) costingmaterial
            on (d.countid=costingmaterial.itemid and d.skuid=costingmaterial.skuid and CASE D.CONSTRUCTIONTYPE         WHEN 0 THEN 'WARP'         ELSE 'WEFT'       END   = costingmaterial.STAGECODE)  
 
            left outer join 
           

            (
            select

	             distinct a.DOCUMENTID, max(stkmin.POSTEDCOST) POSTEDCOST,stkmin.ITEMID,outdetail.SKUID,sum(detail.GOODQUANTITY) GOODQUANTITY --Commnted and added on 28th Sep 2015 the top line for bug pint 10235 after discussion with Arun Sir

            from
            TMMHEAD a
             left outer join TMMHEAD b on(A.ALLOCATIONID=b.ALLOCATIONID)
             left outer join MBIZTRANSACTIONTYPE biztype on(b.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID )
             left outer join TMMDETAIL detail on(b.DOCUMENTID=detail.DOCUMENTID )
             left outer join TLOTDETAIL lotdetail on(lotdetail.OBJECTID=detail.DOCUMENTDETAILID and lotdetail.OBJECTTYPEID =-1899997854  and lotdetail.OBJECTHEADERTYPEID=-1899997952)
             left outer join Tlot lot on(lot.LOTID=lotdetail.LOTID and lot.ITEMID=detail.ITEMID and lot.SKUID=detail.SKUID )
            
             left outer join TLOTDETAIL lotdetailmin on(lotdetailmin.BIZTRANSACTIONTYPEID in (select BIZTRANSACTIONTYPEID from Mbiztransactiontype where biztransactionclassId=-1499999974 and OUID=:ouid) and lotdetailmin.LOTID=lot.LOTID     and lotdetailmin.OBJECTTYPEID =-1899997854  and lotdetailmin.OBJECTHEADERTYPEID=-1899997952)
             left outer join TSTOCKLEDGER stkmin on( stkmin.OBJECTTYPEID =lotdetailmin.OBJECTHeaderTYPEID AND stkmin.OBJECTID=lotdetailmin.OBJECTHEADERID )
             left outer join TMMDETAIL outdetail on( detail.DOCUMENTID=outdetail.DOCUMENTID and outdetail.STOCKPOSTTYPE=2 and  detail.SLNO-1=outdetail.SLNO  )
	 
            where

            a.DOCUMENTID=:documentid 
            and  biztype.BIZTRANSACTIONCLASSID=-1399999944
            and lot.LOTID is not null
            group by  a.DOCUMENTID,stkmin.ITEMID,outdetail.SKUID
	            )stkledger on(stkledger.ITEMID=d.COUNTID  and stkledger.SKUID=d.SKUID),

                   MITEM f,
                   MCOLOR color,

             --#region Commneted and Added By Manoj same like Budget as per the Bug point 9620
                

                          (SELECT A.DOCUMENTID,
                                  C.ITEMID,
                         
                                  case when B.INDENTDETAILDOCUMENTID<>-1  then b.SKUID else c.SKUID end as SKUID,
                         
                                  C.PROCESSID,
                        
                                  C.TOTALQUANTITY as RequiredQuantity,
                                  C.NETQUANTITY   AS CalculatedQuantity,
                                  C.ADJUSTQUANTITY   AS AdjustQuantity,
                                  C.FINALQUANTITY  AS FinalQuantity,

                                  C.MaterialRequiredper,
                                  C.ENDS               
                           FROM   TMMDETAIL A,
                                  TINDENTDETAIL B,
                                  TINDENTMATERIAL C,
                                  TINDENT D
                           WHERE  A.DOCUMENTDETAILID = B.MMDETAILDOCUMENTDETAILID
                         
                                    AND A.ITEMID = case when B.INDENTDETAILDOCUMENTID<>-1  then a.ITEMID else B.ITEMID end

                                  AND B.INDENTDETAILID = C.INDENTDETAILID
                                  AND B.INDENTID=D.INDENTID
                        
                                  and d.BIZTRANSACTIONTYPEID in(select BIZTRANSACTIONTYPEID from MBIZTRANSACTIONTYPE where BIZTRANSACTIONCLASSID=-1499999995)

                   )sub

                    --#endregion
            WHERE  a.documentid = b.documentid
                   AND b.itemid = c.itemid
                   AND b.itemid = d.fabricid
                   AND D.COUNTID = f.ITEMID
                   AND d.COLORID = color.COLORID
                   AND D.FABRICID = B.ITEMID
                   AND sub.DOCUMENTID = a.DOCUMENTID
                   AND sub.ITEMID = d.COUNTID
                   AND sub.SKUID = d.SKUID
                   AND SUB.PROCESSID = CASE
                                         WHEN D.CONSTRUCTIONTYPE = 0 THEN (SELECT WARPPROCESSID
                                                                           FROM   MDBLEVELSETTING)
                                         ELSE (SELECT WEFTPROCESSID
                                               FROM   MDBLEVELSETTING)
                                       END
                   AND a.documentid =:documentid
                   AND   SUB.CALCULATEDQUANTITY=COSTINGMATERIAL.CALCULATEDQUANTITY
            ORDER  BY CASE D.CONSTRUCTIONTYPE         WHEN 0 THEN 'WARP'         ELSE 'WEFT'       END   
";

        /// <summary>
        /// Writes actual process rows for :documentid, grouped per fabric process and, for process
        /// -1500000000, also per dyed item. For the five process ids in the CASEs, it finds
        /// documents sharing the order's ALLOCATIONID whose transaction type carries that
        /// PROCESSID, class -1399999936 and :ouid. Their GOODQUANTITY sums into QUANTITY, and their
        /// ITEMNETVALUE into PROJECTEDCOST, COST and TOTALCOST: lines of 40 and 60 worth 400 and
        /// 660 give 100 and 1060. The WHERE CASEs are NULL for any other process, and for
        /// -1500000000 when no dyeing line exists, so those rows are dropped. AVAILABLECOST comes
        /// from standard costing :standardcostingid.
        /// </summary>
        public const String INSERT_ORDER_TCOSTINGPROCESS_ACTUAL = @"INSERT INTO TCOSTINGPROCESS
             SELECT   (:autoid   + Row_number () OVER(ORDER BY d.processid ) )  AS COSTINGPROCESSID,
              0                                                           AS PROCESSTYPE,
             :costingmaterialid                                           AS COSTINGMATERIALID,
             :costingdetailid                                             AS COSTINGDETAILID,
              0                                                           AS TYPE,
              ''                                                          AS STAGE,
              ''                                                          AS STEP,
              ( 0 + Row_number () OVER(ORDER BY d.processid ) )           SLNO,
              d.PROCESSID                                                 AS PROCESSID,
              -1                                                          AS ACTIVITYID,
              sum(Isnull(CASE d.PROCESSID
                       WHEN -1500000000 THEN dyeingdetail.GOODQUANTITY
                       WHEN -1499999999 THEN warpingdetail.GOODQUANTITY
                       WHEN -1499999998 THEN weavingdetail.GOODQUANTITY
                       WHEN -1499999997 THEN sizingdetail.GOODQUANTITY
                       WHEN -1499999995 THEN fabricprocessingdetail.GOODQUANTITY
                     END, 0)  )                                            AS QUANTITY,
              -1                                                          AS UOMID,
              0                                                           AS LOTSIZE,
              0                                                           AS SETUPTIME,
              0                                                           AS CYCLETIME,
              0                                                           AS MANUFACTURINGLEADTIME,
             

             case when d.PROCESSID=-1500000000 then max(Isnull(standardprocessDyeing.dyeing,0)) else   max(Isnull(standardprocess.Others, 0)) end                                 AS AVAILABLECOST,
              sum(Isnull(CASE d.PROCESSID
                       WHEN -1500000000 THEN dyeingdetail.ITEMNETVALUE
                       WHEN -1499999999 THEN warpingdetail.ITEMNETVALUE
                       WHEN -1499999998 THEN weavingdetail.ITEMNETVALUE
                       WHEN -1499999997 THEN sizingdetail.ITEMNETVALUE
                       WHEN -1499999995 THEN fabricprocessingdetail.ITEMNETVALUE
                     END, 0) )                                             AS PROJECTEDCOST,
              -1                                                          AS RATEPERUOMID,
              1                                                           AS RATECONVERSION,
              sum(Isnull(CASE d.PROCESSID
                       WHEN -1500000000 THEN dyeingdetail.ITEMNETVALUE
                       WHEN -1499999999 THEN warpingdetail.ITEMNETVALUE
                       WHEN -1499999998 THEN weavingdetail.ITEMNETVALUE
                       WHEN -1499999997 THEN sizingdetail.ITEMNETVALUE
                       WHEN -1499999995 THEN fabricprocessingdetail.ITEMNETVALUE
                     END, 0)    )                                          AS COST,
              0                                                           AS WASTEPERCENTAGE,
              sum(Isnull(CASE d.PROCESSID
                       WHEN -1500000000 THEN dyeingdetail.ITEMNETVALUE
                       WHEN -1499999999 THEN warpingdetail.ITEMNETVALUE
                       WHEN -1499999998 THEN weavingdetail.ITEMNETVALUE
                       WHEN -1499999997 THEN sizingdetail.ITEMNETVALUE
                       WHEN -1499999995 THEN fabricprocessingdetail.ITEMNETVALUE
                     END, 0))                                              AS TotalCOST,
              0                                                           AS REMARKS,


              CASE  when d.processId=-1500000000 then dyeingdetail.itemid else -1 end  as    ITEMID,

                -1 as SKUID     

               FROM   Tmmhead a
                      LEFT OUTER JOIN Tmmdetail b
                        ON( a.DOCUMENTID = b.DOCUMENTID )
                      LEFT OUTER JOIN Mfabric c
                        ON ( b.itemid = c.fabricid )
                      LEFT OUTER JOIN MFABRICPROCESS d
                        ON ( c.fabricid = d.fabricid )
                      LEFT OUTER JOIN mprocess e
                        ON ( d.Processid = e.processid )

              





                 --=================================================Dyeing=====================================
                      LEFT OUTER JOIN MBIZTRANSACTIONTYPE dyeing
                        ON( dyeing.PROCESSID = d.PROCESSID
                            AND d.PROCESSID = -1500000000
                            AND dyeing.BIZTRANSACTIONCLASSID = -1399999936
                            AND dyeing.OUID =:ouid
                            --AND dyeing.PERIODID =:periodid
                            )
                      LEFT OUTER JOIN TMMHEAD dyeinghead
                        ON( a.allocationid = dyeinghead.ALLOCATIONID
                            AND dyeinghead.BIZTRANSACTIONTYPEID = dyeing.BIZTRANSACTIONTYPEID )
          
                   LEFT OUTER JOIN (select DOCUMENTID,itemid,  sum( GOODQUANTITY)GOODQUANTITY,sum(ITEMNETVALUE) ITEMNETVALUE from  TMMDETAIL  group by DOCUMENTID,ITEMID)dyeingdetail
                        ON( 
                             dyeinghead.DOCUMENTID = dyeingdetail.DOCUMENTID

               )
                 --=================================================warping=====================================
                      LEFT OUTER JOIN MBIZTRANSACTIONTYPE warping
                        ON( warping.PROCESSID = d.PROCESSID
                            AND d.PROCESSID = -1499999999
                            AND warping.BIZTRANSACTIONCLASSID = -1399999936
                            AND warping.OUID =:ouid
          
                )
                     LEFT OUTER JOIN TMMHEAD warpinghead
                        ON( a.allocationid = warpinghead.ALLOCATIONID
                            AND warping.BIZTRANSACTIONTYPEID = warpinghead.BIZTRANSACTIONTYPEID )
                      LEFT OUTER JOIN TMMDETAIL warpingdetail
                        ON( warpinghead.DOCUMENTID = warpingdetail.DOCUMENTID
                            AND b.itemid = warpingdetail.ITEMID

               )
                --=================================================Weaving=====================================
                      LEFT OUTER JOIN MBIZTRANSACTIONTYPE weaving
                        ON( weaving.PROCESSID = d.PROCESSID
                            AND d.PROCESSID = -1499999998
                            AND weaving.BIZTRANSACTIONCLASSID = -1399999936
                            AND weaving.OUID =:ouid

                        )
                      LEFT OUTER JOIN TMMHEAD weavinghead
                        ON( a.allocationid = weavinghead.ALLOCATIONID
                            AND weaving.BIZTRANSACTIONTYPEID = weavinghead.BIZTRANSACTIONTYPEID )
                      LEFT OUTER JOIN TMMDETAIL weavingdetail
                        ON( weavinghead.DOCUMENTID = weavingdetail.DOCUMENTID
                            AND b.itemid = weavingdetail.ITEMID

               )
                 --=================================================sizing=====================================
                      LEFT OUTER JOIN MBIZTRANSACTIONTYPE sizing
                        ON( sizing.PROCESSID = d.PROCESSID
                            AND d.PROCESSID = -1499999997
                            AND sizing.BIZTRANSACTIONCLASSID = -1399999936
                            AND sizing.OUID =:ouid

                          )
                      LEFT OUTER JOIN TMMHEAD sizinghead
                        ON( a.allocationid = sizinghead.ALLOCATIONID
                            AND sizing.BIZTRANSACTIONTYPEID = sizinghead.BIZTRANSACTIONTYPEID )
                      LEFT OUTER JOIN TMMDETAIL sizingdetail
                        ON( sizinghead.DOCUMENTID = sizingdetail.DOCUMENTID
                            AND b.itemid = sizingdetail.ITEMID

               )
                 --=================================================fabricprocessing=====================================
                      LEFT OUTER JOIN MBIZTRANSACTIONTYPE fabricprocessing
                        ON( fabricprocessing.PROCESSID = d.PROCESSID
                            AND d.PROCESSID = -1499999995
                            AND fabricprocessing.BIZTRANSACTIONCLASSID = -1399999936
                           AND fabricprocessing.OUID =:ouid
          
                           )
                      LEFT OUTER JOIN TMMHEAD fabricprocessinghead
                        ON( a.allocationid = fabricprocessinghead.ALLOCATIONID
                            AND fabricprocessing.BIZTRANSACTIONTYPEID = fabricprocessinghead.BIZTRANSACTIONTYPEID )
                      LEFT OUTER JOIN TMMDETAIL fabricprocessingdetail
                        ON( fabricprocessinghead.DOCUMENTID = fabricprocessingdetail.DOCUMENTID
                            AND b.itemid = fabricprocessingdetail.ITEMID

               )


               --=================================================Warp/size processing=====================================
                      LEFT OUTER JOIN MBIZTRANSACTIONTYPE warpsizeprocessing
                        ON( warpsizeprocessing.PROCESSID = d.PROCESSID
                            AND d.PROCESSID = -1499999993
                            AND warpsizeprocessing.BIZTRANSACTIONCLASSID = -1399999936
                            AND warpsizeprocessing.OUID =:ouid

                         )
                      LEFT OUTER JOIN TMMHEAD warpsizehead
                        ON( a.allocationid = warpsizehead.ALLOCATIONID
                            AND warpsizeprocessing.BIZTRANSACTIONTYPEID = warpsizehead.BIZTRANSACTIONTYPEID )
                      LEFT OUTER JOIN TMMDETAIL warpsizeprocessingdetail
                        ON( warpsizehead.DOCUMENTID = warpsizeprocessingdetail.DOCUMENTID
                            AND b.itemid = warpsizeprocessingdetail.ITEMID

               )


                 --=================================================Standard Processing=====================================
               
                left outer join(SELECT sum(c.PROJECTEDCOST*c.QUANTITY) Others,c.PROCESSID,c.ITEMID
                FROM   TCOSTING a,
                TCOSTINGDETAIL b,
                TCOSTINGPROCESS c
                WHERE  a.COSTINGID = b.COSTINGID
                AND b.COSTINGDETAILID = c.COSTINGDETAILID
                AND a.COSTINGID = :standardcostingid  and c.PROCESSID<>-1500000000  group by  c.ITEMID,c.PROCESSID ) standardprocess  on(standardprocess.PROCESSID=d.PROCESSID and  standardprocess.ITEMID=Case when d.processId=-1500000000 then dyeingdetail.itemid else -1 end )
       

                 left outer join(SELECT sum(c.PROJECTEDCOST*c.QUANTITY) dyeing,c.PROCESSID,c.ITEMID
               FROM   TCOSTING a,
               TCOSTINGDETAIL b,
               TCOSTINGPROCESS c
               WHERE  a.COSTINGID = b.COSTINGID
               AND b.COSTINGDETAILID = c.COSTINGDETAILID
               AND a.COSTINGID = :standardcostingid and c.PROCESSID=-1500000000 group by  c.ITEMID,c.PROCESSID ) standardprocessDyeing on(standardprocessDyeing.PROCESSID=d.PROCESSID and  standardprocessDyeing.ITEMID= Case when d.processId=-1500000000 then dyeingdetail.itemid else -1 end)


               WHERE  1 = 1
                      AND a.DOCUMENTID =:documentid  
               and      
              CASE d.PROCESSID
                 WHEN -1500000000 THEN dyeingdetail.ITEMID
                 WHEN -1499999999 THEN -1
                 WHEN -1499999998 THEN -1
                 WHEN -1499999997 THEN -1
                 WHEN -1499999995 THEN -1
               END  is not null            
                and      
                 CASE d.PROCESSID
                 WHEN -1500000000 THEN -1
                 WHEN -1499999999 THEN -1
                 WHEN -1499999998 THEN -1
                 WHEN -1499999997 THEN -1
                 WHEN -1499999995 THEN -1
               END  is not null group by d.processid,Case when d.processId=-1500000000 then dyeingdetail.itemid else -1 end
";


        /// <summary>
        /// Recalculates the material rows of :costingdetailid after the actual material insert. It
        /// leaves MATERIALVALUE, MATERIALPROCESSVALUE and PROCESSVALUE as inserted, which hold
        /// values copied from the standard costing. MATERIALTOTALVALUE and TOTALVALUE are built by
        /// adding those stored values to the quantity-based charge, expense and revenue terms. The
        /// projected side is still recomputed from FINALQUANTITY: MATERIALPROJECTEDCOST 3.2 and
        /// FINALQUANTITY 150 give MATERIALPROJECTEDVALUE 480. Right-hand sides read the row as it
        /// was before the update, so each total spells out its parts rather than reading freshly
        /// set columns.
        /// </summary>
        public const String UPDATE_ORDER_ACTUAL_TCOSTINGMATERIAL = @"update TCOSTINGMATERIAL 
            set            
            MATERIALPROJECTEDVALUE=FINALQUANTITY*MATERIALPROJECTEDCOST,         
            MATERIALPROJECTEDPROCESSVALUE=FINALQUANTITY*MATERIALPROJECTEDPROCESSCOST,
            MATERIALChargesVALUE=FINALQUANTITY*MaterialChargesCOST,
            MATERIALExpenseVALUE=FINALQUANTITY*MATERIALExpenseCOST,
            MaterialTOTalRevenue=FINALQUANTITY*MaterialRevenue,

            MATERIALTOTALCOST=MATERIALCOST+MATERIALPROCESSCOST+MaterialChargesCOST+MATERIALExpenseCOST-MaterialRevenue,
            MATERIALTOTALVALUE=MATERIALVALUE+MATERIALPROCESSVALUE+MaterialChargesCOST*FINALQUANTITY+MATERIALExpenseCOST*FINALQUANTITY-MaterialRevenue*FINALQUANTITY,
     
            MATERIALPROJECTEDTOTALCOST=MATERIALPROJECTEDCOST+MATERIALPROJECTEDPROCESSCOST+MaterialChargesCOST+MATERIALExpenseCOST-MaterialRevenue,
            MATERIALPROJECTEDTOTALVALUE=MATERIALPROJECTEDCOST*FINALQUANTITY+MATERIALPROJECTEDPROCESSCOST*FINALQUANTITY+MaterialChargesCOST*FINALQUANTITY+MATERIALExpenseCOST*FINALQUANTITY-MaterialRevenue*FINALQUANTITY,

    
            PROJECTEDPROCESSVALUE=FINALQUANTITY*PROJECTEDPROCESSCOST,
            CHARGESVALUE=FINALQUANTITY*CHARGESCOST,
            ExpenseVALUE=FINALQUANTITY*ExpenseCOST,
            TOTALREVENUE=FINALQUANTITY*REVENUE,

            TOTALCOST=(MATERIALCOST+MATERIALPROCESSCOST+MaterialChargesCOST+MATERIALExpenseCOST-MaterialRevenue)+PROCESSCOST+CHARGESCOST+ExpenseCOST-REVENUE,
            TOTALVALUE=(MATERIALVALUE+MATERIALPROCESSVALUE+MaterialChargesCOST*FINALQUANTITY+MATERIALExpenseCOST*FINALQUANTITY-MaterialRevenue*FINALQUANTITY)+PROCESSValue+CHARGESCOST*FINALQUANTITY+ExpenseCOST*FINALQUANTITY-REVENUE*FINALQUANTITY,

            ProjectedTOTALCOST=(MATERIALPROJECTEDCOST+MATERIALPROJECTEDPROCESSCOST+MaterialChargesCOST+MATERIALExpenseCOST-MaterialRevenue)+PROJECTEDPROCESSCOST+CHARGESCOST+ExpenseCOST-REVENUE,
            ProjectedTOTALVALUE=(MATERIALPROJECTEDCOST*FINALQUANTITY+MATERIALPROJECTEDPROCESSCOST*FINALQUANTITY+MaterialChargesCOST*FINALQUANTITY+MATERIALExpenseCOST*FINALQUANTITY-MaterialRevenue*FINALQUANTITY)+PROJECTEDPROCESSCOST*FINALQUANTITY+CHARGESCOST*FINALQUANTITY+ExpenseCOST*FINALQUANTITY-REVENUE*FINALQUANTITY
            where 1=1 and costingDETAILID=:costingdetailid
";


        /// <summary>
        /// Sums the material rows of :costingdetailid into the detail like
        /// UPDATE_ORDER_TCOSTINGDETAIL. It writes MATERIALCOST, MATERIALVALUE, their projected
        /// pair, and also MATERIALPROCESSCOST and MATERIALPROCESSVALUE, and zeroes the other listed
        /// columns. PROCESSCOST and PROCESSVALUE are not in the SET list, so they keep the standard
        /// figures copied in by INSERT_ORDER_ACTUAL_TCOSTINGDETAIL. The projected process pair is
        /// zeroed so that UPDATE_PROCESSCOST_ACTUAL_TCOSTINGDETAIL can fill it. Two material rows
        /// with MATERIALVALUE 300 and 120 give 420. A detail without material rows is not matched
        /// and keeps all its values.
        /// </summary>
        public const String UPDATE_ORDER_ACTUAL_TCOSTINGDETAIL = @" Update 
            TCOSTINGDETAIL
            set

            MATERIALCOST=sub.MATERIALCOST,
            MATERIALVALUE=sub.MATERIALVALUE,

            MATERIALPROJECTEDCOST=sub.MATERIALPROJECTEDCOST,
            MATERIALPROJECTEDVALUE=sub.MATERIALPROJECTEDVALUE,

            MATERIALPROCESSCOST=sub.MATERIALPROCESSCOST,
            MATERIALPROCESSVALUE=sub.MATERIALPROCESSVALUE,

            MATERIALPROJECTEDPROCESSCOST=0,
             MATERIALPROJECTEDPROCESSVALUE=0,


            MATERIALCHARGESCOST=0,
             MATERIALCHARGESVALUE=0,

            MATERIALEXPENSECOST=0,
             MATERIALEXPENSEVALUE=0,  

            MATERIALREVENUE=0,
             MATERIALTOTALREVENUE=0,

            MATERIALTOTALCOST=0,
             MATERIALTOTALVALUE=0,

            MATERIALPROJECTEDTOTALCOST=0,
             MATERIALPROJECTEDTOTALVALUE=0,



            PROJECTEDPROCESSCOST=0,
            PROJECTEDPROCESSVALUE=0,

            CHARGESCOST=0,
             CHARGESVALUE=0,

            EXPENSECOST=0,
             EXPENSEVALUE=0,

            REVENUE=0,
             TOTALREVENUE=0,

            TOTALCOST=0,
             TOTALVALUE=0,

            ProjectedTOTALCOST=0,
             ProjectedTOTALVALUE=0


            from 
            (
            Select 
                costingDETAILID,

    			 Sum(MATERIALCOST) as MATERIALCOST,
                Sum(MATERIALVALUE) as MATERIALVALUE,

    			 Sum(MATERIALPROJECTEDCOST) as MATERIALPROJECTEDCOST,
                Sum(MATERIALPROJECTEDVALUE) as MATERIALPROJECTEDVALUE,


                Sum(MATERIALPROCESSCOST) as MATERIALPROCESSCOST,
                Sum(MATERIALPROCESSVALUE) as MATERIALPROCESSVALUE,

   			 Sum(MATERIALPROJECTEDPROCESSCOST) as MATERIALPROJECTEDPROCESSCOST,
                Sum(MATERIALPROJECTEDPROCESSVALUE) as MATERIALPROJECTEDPROCESSVALUE,


                Sum(MaterialChargesCOST) as MaterialChargesCOST,
                Sum(MATERIALChargesVALUE) as MATERIALChargesVALUE,

                Sum(MATERIALExpenseCOST) as MATERIALExpenseCOST,
                Sum(MATERIALExpenseVALUE) as MATERIALExpenseVALUE,

                Sum(MaterialRevenue) as MaterialRevenue,
                Sum(MaterialTOTalRevenue) as MaterialTOTalRevenue,

                Sum(MATERIALTOTALCOST) as MATERIALTOTALCOST,
                Sum(MATERIALTOTALVALUE) as MATERIALTOTALVALUE,

                Sum(MATERIALPROJECTEDTOTALCOST) as MATERIALPROJECTEDTOTALCOST,
                Sum(MATERIALPROJECTEDTOTALVALUE) as MATERIALPROJECTEDTOTALVALUE,


                Sum(PROCESSCOST) as PROCESSCOST,
                Sum(PROCESSVALUE) as PROCESSVALUE,


                Sum(PROJECTEDPROCESSCOST) as PROJECTEDPROCESSCOST,
                Sum(PROJECTEDPROCESSVALUE) as PROJECTEDPROCESSVALUE,

                Sum(CHARGESCOST) as CHARGESCOST,
                Sum(CHARGESVALUE) as CHARGESVALUE,

                Sum(ExpenseCOST) as ExpenseCOST,
                Sum(ExpenseVALUE) as ExpenseVALUE,

                Sum(REVENUE) as REVENUE,
                Sum(TOTALREVENUE) as TOTALREVENUE,

                Sum(TOTALCOST) as TOTALCOST,
                Sum(TOTALVALUE) as TOTALVALUE,

                Sum(ProjectedTOTALCOST) as ProjectedTOTALCOST,
                Sum(ProjectedTOTALVALUE) as ProjectedTOTALVALUE



                from
                TCOSTINGMATERIAL    
                where 1=1 
                and costingDETAILID=:costingdetailid
                group by costingDETAILID)sub
                where sub.costingDETAILID=TCOSTINGDETAIL.costingDETAILID
                and TCOSTINGDETAIL.costingDETAILID=:costingdetailid
";



        /// <summary>
        /// Fills only the projected process pair of :costingdetailid, using the sum of
        /// PROJECTEDCOST over its process rows. The factor is 1, so each row's PROJECTEDCOST counts
        /// as an amount; INSERT_ORDER_TCOSTINGPROCESS_ACTUAL writes summed ITEMNETVALUE totals
        /// there. Rows of 1060 and 300 give 1360 in both PROJECTEDPROCESSCOST and
        /// PROJECTEDPROCESSVALUE. PROCESSCOST and PROCESSVALUE stay at the standard figures. Run it
        /// after UPDATE_ORDER_ACTUAL_TCOSTINGDETAIL, which zeroes this pair; a detail with no
        /// process rows keeps that zero.
        /// </summary>
        public const String UPDATE_PROCESSCOST_ACTUAL_TCOSTINGDETAIL = @" UPDATE TCOSTINGDETAIL
              SET                
                     PROJECTEDPROCESSCOST = PROJECTEDCOST,
                     PROJECTEDPROCESSValue = PROJECTEDCOST
              FROM   (SELECT COSTINGDETAILID,
                             Sum(AVAILABLECOST*1) AS AVAILABLECOST,
                             Sum(PROJECTEDCOST*1) AS PROJECTEDCOST
                      FROM   TCOSTINGPROCESS
                      GROUP  BY COSTINGDETAILID)sub
              WHERE  TCOSTINGDETAIL.COSTINGDETAILID = sub.COSTINGDETAILID 
               and TCOSTINGDETAIL.costingDETAILID=:costingdetailid
";


        #endregion
        #region Get The Above Inserted The OrderCosting

        /// <summary>
        /// Returns the costing number and date of costing :costingid for :ouid, together with the
        /// id, code and name of item :itemid, read through the detail rows that carry that item. It
        /// yields one row per such detail, so an item on three detail lines returns three identical
        /// rows. It returns no row when the costing has no detail for the item or belongs to
        /// another :ouid.
        /// </summary>
        public const String GET_COSTING_FIELDS = @"SELECT a.COSTINGNUMBER AS CostingNumber,
a.COSTINGDATE   AS CostingDate,
C.ITEMID        AS ItemId,
C.ITEMCode      AS ItemCode,
C.ITEMName      AS ItemName
FROM   TCOSTING a,
       TCOSTINGDETAIL b,
       MITEM c
WHERE  a.costingid = b.costingid
       AND c.ITEMID = b.ITEMID
       AND b.itemid =:itemid
       and a.costingid=:costingid
        and a.Ouid=:ouid
";

        /// <summary>
        /// Returns each detail of costing :costingid for item :itemid and :ouid with per-unit
        /// figures, joined back to its order line and head through OBJECTID. Most Current and All
        /// columns divide the detail's total values by QUANTITY, so QUANTITY must be non-zero; the
        /// Previous columns are fixed at 0.0000. sub finds sales-invoice lines reached from the
        /// order through allocation links and computes a weighted rate: 10 at 5 and 30 at 7 give
        /// (50 + 210) / 40 = 6.5. Act sums the expense costs of the type-0 costing that shares this
        /// costing's number and :ouid. It is joined on 1=1, so every row repeats that sum.
        /// </summary>
        public const String GET_COSTING_DETAIL = @" SELECT          Item.ITEMID                                            AS ItemId,
  Item.ITEMCODE                                          AS ItemCode,
  Item.ITEMNAME                                          AS ItemName,   
  CASE When  sku.SKUID is null then -1 else sku.SKUID  end              AS SkuId,
  CASE When  sku.SKUID is null then 'None' else sku.SKUCODE end          AS SkuCode,
  CASE When  sku.SKUID is null then 'None' else sku.SKUNAME end         AS SkuName,
  b.QUANTITY                                              AS Quantity,
b.COSTINGDETAILID                                         AS CostingDetailId,
d.DOCUMENTID                                              AS DocumentId,
d.DOCUMENTNUMBER                                          AS DocumentNumber,
  b.MaterialCost                                          AS CurrentMaterailCost,
  b.MATERIALPROJECTEDCOST                                 AS CurrentMaterailProjectedCost,
  b.MATERIALTOTALVALUE /  b.QUANTITY                      AS CurrentMaterialTotalCost,
  b.MATERIALPROJECTEDTOTALVALUE /  b.QUANTITY             AS CurrentMaterialProjectedTotalCost,
  b.PROCESSVALUE / b.QUANTITY                             AS CurrentProcessCost,
  b.PROJECTEDPROCESSVALUE /  b.QUANTITY                   AS CurrentProjectedProcessCost,
  b.CHARGESVALUE /  b.QUANTITY                            AS CurrentChargeCost,
  b.ExpenseVALUE /  b.QUANTITY                            AS CurrentExpenseCost,
  b.TotalREVENUE /  b.QUANTITY                            AS CurrentTotalRevenue,
  b.TOTALVALUE /  b.QUANTITY                              AS CurrentTotalCost,
  b.ProjectedTOTALVALUE / b.QUANTITY                      AS CurrentProjectTotalCost,
   0.0000                                                  AS PreviousMaterailCost,
   0.0000                                                  AS PreviousMaterailProjectedCost,
   0.0000                                                  AS PreviousMaterialTotalCost,
   0.0000                                                  AS PreviousMaterialProjectedTotalCost,
   0.0000                                                  AS PreviousProcessCost,
   0.0000                                                  AS PreviousProjectProessCost,
   0.0000                                                  AS PreviousChargeCost,
   0.0000                                                  AS PreviousExpenseCost,
   0.0000                                                  AS PreviousTotalRevenue,
   0.0000                                                  AS PreviousTotalCost,
   0.0000                                                  AS PreviousProjectTotalCost,
  b.MaterialCost                                          AS AllMaterailCost,
  b.MATERIALPROJECTEDCOST                                 AS AllMaterailProjectedCost,
  b.MATERIALTOTALVALUE / b.QUANTITY                       AS AllMaterialTotalCost,
  b.MATERIALPROJECTEDTOTALVALUE / b.QUANTITY              as AllMaterialProjectedTotalCost,
  b.PROCESSVALUE / b.QUANTITY                             AS AllProcessCost,
  b.PROJECTEDPROCESSVALUE / b.QUANTITY                    AS AllProjectedProcessCost,
  b.CHARGESVALUE / b.QUANTITY                             AS AllChargeCost,
  b.ExpenseVALUE / b.QUANTITY                             AS AllExpenseCost,
  b.TotalREVENUE / b.QUANTITY                             AS AllTotalRevenue,
  b.TOTALVALUE / b.QUANTITY                               AS AllTotalCost,
  b.ProjectedTOTALVALUE /b.QUANTITY                       AS AllProjectedTotalCost,
  b.MATERIALTOTALVALUE               as MaterialTotalValue,
  b.MATERIALPROJECTEDTOTALVALUE      as MaterialProjectedTotalValue,
  b.PROCESSVALUE                     as ProcessValue,
  b.PROJECTEDPROCESSVALUE            as ProjectedProcessValue,
  b.ExpenseVALUE                     as ExpenseValue,
  ISNULL(Act.Actualcost,0)           as ActualExpenseValue,
  isnull( c.TRANSACTIONRATE,0)       as TransactionRate,
  isnull( sub.TRANSACTIONRATE,0)     as ActualTransactionRate,
  isnull( sub.ActualTransactionValue,0)     as ActualTransactionValue,
 sub.transactionactualquantity as InvQuantity,
 sub.rate as InvRate
 FROM   
        TCOSTING a,
        TCOSTINGDETAIL b
        left outer join          MSKU sku on(b.SKUID=sku.SKUID and b.ITEMID=sku.ITEMID),  
         Mitem Item,
         TMMDETAIL c,
         TMMHEAD d
 left outer join (select 
sum(saldetail.goodquantity * saldetail.TRANSACTIONRATE)/sum(saldetail.goodquantity) as TRANSACTIONRATE,a.documentId,sum(saldetail.goodquantity * saldetail.TRANSACTIONRATE) as ActualTransactionValue,
MAX( saldetail.transactionactualquantity) transactionactualquantity,MAX( saldetail.rate) rate 
from 
TMMHEAD a 
left outer join TALLOCATION b on ( a.DOCUMENTID=b.OBJECTHEADERID and b.OBJECTTYPEID=-1899997854)
left outer join TALLOCATION do on ( do.ALLOTEDALLOCATIONID=b.ALLOCATIONID and   b.OBJECTTYPEID=-1899997854 and do.ALLOCATIONTYPE=1 and do.OBJECTTYPEID=-1899997854)
left outer join TALLOCATION saleAllocation on ( do.OBJECTHEADERID=saleAllocation.OBJECTHEADERID and b.OBJECTTYPEID=-1899997854)
left outer join TALLOCATION Salesinvoice on ( Salesinvoice.ALLOTEDALLOCATIONID=saleAllocation.ALLOCATIONID and   saleAllocation.OBJECTTYPEID=-1899997854 and Salesinvoice.ALLOCATIONTYPE=1 and Salesinvoice.OBJECTTYPEID=-1899997854)
left outer join TMMHEAD sal on(sal.DOCUMENTID=Salesinvoice.OBJECTHEADERID)
left outer join TMMDETAIL  saldetail on(sal.DOCUMENTID=saldetail.DOCUMENTID)
where a.DOCUMENTID in (select a.documentid from TMMHEad a,TCosting b where a.documentnumber=b.COSTINGNUMBER and b.costingid=:costingid)
and Salesinvoice.ALLOCATIONID is not null group by a.documentid) sub on ( sub.documentId=d.documentId)
left outer join (Select
sum(d.COST) Actualcost,a.COSTINGID
from 
TCOSTING a
left outer join TCOSTING b on(a.COSTINGNUMBER=b.COSTINGNUMBER and b.COSTINGTYPE=0 and a.OUID=b.OUID),
TcostingDetail c ,TcostingExpense d
where a.COSTINGID=:costingid 
and a.OUID=:ouid
and   b.COSTINGID=c.costingid
 and c.COSTINGDETAILID=d.COSTINGDETAILID
 group by a.COSTINGID
)Act on(1=1 )
 WHERE  a.costingid = b.costingid
        and b.ITEMID=Item.ITEMID    
        and b.OBJECTID=c.DOCUMENTDETAILID 
        and d.DOCUMENTID=c.DOCUMENTID 
        AND b.itemid =:itemid
       and a.costingid=:costingid
        AND a.ouid =:ouid 
";

        /// <summary>
        /// Returns the material rows of costing :costingid for item :itemid and :ouid, with count,
        /// colour, SKU and unit names. The per-unit columns divide each material row's values by
        /// the detail's QUANTITY, not by the material's own quantity. MaterialCost and the
        /// projected cost stay as stored rates, and the Previous columns are fixed at 0.0000.
        /// Availablevalue is AvailableRate × FinalQuantity, for example 2 × 150 = 300. Every join
        /// is inner, so a row appears only when MUOM holds its UOMID; the material inserts write
        /// that value as -1.
        /// </summary>
        public const String GET_COSTING_MATERIAL = @"  SELECT  b.ITEMID                                        AS FilterItemId,
  b.SKUID                                                 AS FilterSkuId,
  Count.ITEMID                                            AS CountId,
  Count.ITEMCODE                                          AS CountCode,
  Count.ITEMNAME                                          AS CountName,
  color.COLORID                                           AS ColorId,
  color.COLORCODE                                         AS ColorCode,
  color.COLORNAME                                         AS ColorName,
  sku.SKUID                                               AS SkuId,
  sku.SKUCODE                                             AS SkuCode,
  sku.SKUNAME                                             AS SkuName,
  c.QUANTITY                                              AS Ends,
  c.StageCode                                             as StageCode,
  c.uomid                                                 as UOMId,
  uom.uomcode                                             as UOMCode,
  C.MaterialCost                                          AS CurrentMaterailCost,
  c.MATERIALPROJECTEDCOST                                 AS CurrentMaterailProjectedCost,
  C.MATERIALTOTALVALUE /  b.QUANTITY                      AS CurrentMaterialTotalCost,
  C.MATERIALPROJECTEDTOTALVALUE /  b.QUANTITY             AS CurrentMaterialProjectedTotalCost,
  C.PROCESSVALUE /  b.QUANTITY                            AS CurrentProcessCost,
  C.PROJECTEDPROCESSVALUE /  b.QUANTITY                   AS CurrentProjectedProcessCost,
  c.CHARGESVALUE /  b.QUANTITY                            AS CurrentChargeCost,
  c.ExpenseVALUE /  b.QUANTITY                            AS CurrentExpenseCost,
  c.TotalREVENUE /  b.QUANTITY                            AS CurrentTotalRevenue,
  c.TOTALVALUE /  b.QUANTITY                              AS CurrentTotalCost,
  c.ProjectedTOTALVALUE / b.QUANTITY                      AS CurrentProjectTotalCost,
   0.0000                                                  AS PreviousMaterailCost,
   0.0000                                                  AS PreviousMaterailProjectedCost,
   0.0000                                                  AS PreviousMaterialTotalCost,
   0.0000                                                  AS PreviousMaterialProjectedTotalCost,
   0.0000                                                  AS PreviousProcessCost,
   0.0000                                                  AS PreviousProjectProessCost,
   0.0000                                                  AS PreviousChargeCost,
   0.0000                                                  AS PreviousExpenseCost,
   0.0000                                                  AS PreviousTotalRevenue,
   0.0000                                                  AS PreviousTotalCost,
   0.0000                                                  AS PreviousProjectTotalCost,
  C.MaterialCost                                          AS AllMaterailCost,
  c.MATERIALPROJECTEDCOST                                 AS AllMaterailProjectedCost,
  C.MATERIALTOTALVALUE / b.QUANTITY                       AS AllMaterialTotalCost,
  C.MATERIALPROJECTEDTOTALVALUE / b.QUANTITY              as AllMaterialProjectedTotalCost,
  C.PROCESSVALUE / b.QUANTITY                             AS AllProcessCost,
  C.PROJECTEDPROCESSVALUE / b.QUANTITY                    AS AllProjectedProcessCost,
  c.CHARGESVALUE / b.QUANTITY                             AS AllChargeCost,
  c.ExpenseVALUE / b.QUANTITY                             AS AllExpenseCost,
  c.TotalREVENUE / b.QUANTITY                             AS AllTotalRevenue,
  c.TOTALVALUE / b.QUANTITY                               AS AllTotalCost,
  c.ProjectedTOTALVALUE /b.QUANTITY                       AS AllProjectedTotalCost,
  c.PERPRODUCTIONQUANTITY                                 AS PerProductionQuantity,
  c.WASTEPERCENTAGE                                       AS WastePercentage,
  c.REQUIREDPRODUCTIONQUANTITY                            as RequiredPerProductionQuantity,
  c.NetQuantity                                           as NetQuantity,
  c.AdjustQuantity                                        as AdjustQuantity,
  c.FinalQuantity                                         as FinalQuantity,
  c.AvailableRate                                         as AvailableRate,
  c.AvailableRate * c.FinalQuantity          as Availablevalue,
  c.MATERIALPROJECTEDCOST* c.FinalQuantity     as ProjectedValue,
  c.ProjectedRate                                         as ProjectedRate
FROM   TCOSTING a,
       TCOSTINGDETAIL b,
       TCOSTINGMATERIAL c,
       MITEM Count,
       MSKU sku,
       MCOLOR color,
       MUOM uom
WHERE  a.costingid = b.costingid
       AND b.COSTINGDETAILID = c.COSTINGDETAILID
       AND c.ITEMID = Count.ITEMID
       AND c.SKUID = sku.SKUID
       AND c.ITEMID = sku.ITEMID
       AND sku.COLORID = color.COLORID
       AND b.itemid = :itemid 
       and c.uomid=uom.uomid 
       and a.costingid=:costingid
       AND a.ouid = :ouid 
";

        /// <summary>
        /// For costing :costingid, item :itemid and :ouid, returns each material row with count,
        /// colour and SKU names and its value columns divided by the detail's QUANTITY. That
        /// QUANTITY is also returned as TotalProducedQuantity. MaterialTotalCost and MaterialCost
        /// are returned as stored, undivided. ProcessCost is read from the colour's DYEINGRATE in
        /// MCOLOR, not from the costing rows, so it follows later changes to the colour master.
        /// Example: MATERIALTOTALVALUE 420 with QUANTITY 40 gives MaterialTotalValue 10.5. A zero
        /// QUANTITY cannot give these ratios.
        /// </summary>
        public const String GET_COSTING_MATERIAL_DETAIL = @" SELECT c.ITEMID                               AS FilterItemId,
c.SKUID                                        AS FilterSkuId,
d.ITEMID                                       AS CountId,
d.ITEMCODE                                     AS CountCode,
d.ITEMNAME                                     AS CountName,
f.COLORID                                      AS ColorId,
f.COLORCODE                                    AS ColorCode,
f.COLORNAME                                    AS ColorName,
e.SkuId                                        AS SkuId,
e.SkuCode                                      AS SkuCode,
e.SkuName                                      AS SkuName,
c.StageCode                                    as StageCode,
c.PERPRODUCTIONQUANTITY                        AS PerProductionQuantity,
C.REQUIREDPRODUCTIONQUANTITY                   AS RequiredProductionQuantity,
B.QUANTITY                                     AS TotalProducedQuantity,
C.MaterialTotalCost                            AS MaterialTotalCost,
( C.MATERIALTOTALVALUE ) / b.QUANTITY          AS MaterialTotalValue,
( C.MATERIALPROJECTEDTOTALVALUE ) / b.QUANTITY AS MaterialProjectedTotalValue,
( C.PROCESSVALUE ) / b.QUANTITY                 AS ProcessValue,
( C.ProjectedPROCESSVALUE ) / b.QUANTITY        AS ProjectedProcessValue,
( C.CHARGESVALUE ) / b.QUANTITY                 AS ChargesValue,
( C.ExpenseVALUE ) / b.QUANTITY                 AS ExpenseValue,
( C.TotalREVENUE ) / b.QUANTITY                 AS TotalRevenue,
 C.MaterialCost                                AS MaterialCost,
 f.DYEINGRATE                                  AS ProcessCost
FROM   TCOSTING a,
       TCOSTINGDETAIL b,
       TCOSTINGMATERIAL c,
       MITEM d,
       MSKU e,
       MCOLOR f
WHERE  a.COSTINGID = b.COSTINGID
       AND c.ITEMID = d.ITEMID
       AND c.SKUID = e.SKUID
       AND c.ITEMID = e.ITEMID
       AND e.COLORID = f.COLORID
       AND b.ITEMID =:itemid
       AND a.ouid = :ouid
       and a.costingid=:costingid
       AND b.COSTINGDETAILID = c.COSTINGDETAILID 
";

        /// <summary>
        /// Returns the process rows of costing :costingid for item :itemid and :ouid whose
        /// COSTINGMATERIALID is -1, with process, item, SKU and unit names for both the process row
        /// and its detail. Type is 0 when the row's ITEMID is -1 and 1 otherwise. AvailableValue
        /// and ProjectedValue multiply the stored rates by QUANTITY, for example 0.4 × 1000 = 400.
        /// sub totals cost and quantity for processes -1499999999 and -1499999998 across the whole
        /// costing. It is joined without a condition, so its single row repeats on every result
        /// row. Item-less rows appear only if MITEM and MSKU hold rows with id -1.
        /// </summary>
        public const String GET_COSTING_PROCESS_CONSOLIDATION = @"SELECT process.PROCESSID   AS ProcessId,
process.PROCESSCODE AS ProcessCode,
process.PROCESSNAME AS ProcessName,
d.AVAILABLECOST     AS Availablecost,
d.PROJECTEDCOST     AS ProjectedCost,
item.ITEMID     AS ItemId,
item.ITEMCODE     AS ItemCode,
item.ITEMNAME     AS ItemName,
uom.UOMID     AS UOMId,
uom.UOMCODE     AS UOMCode,
uom.UOMNAME     AS UOMName,
sku.SKUID as SKUId,
sku.SKUCODE as SKUCode,
sku.SKUNAME as SKUName,            
detailitem.ITEMID as DetailItemId,
detailitem.ITEMCODE  as DetailItemCode,
detailitem.ITEMNAME  as DetailItemName,
detailsku .SKUID as DetailSKUId,
detailsku.SKUCODE  as DetailSKUCode,
detailsku.SKUNAME  as DetailSKUName,
detailuom.UOMID     AS DetailUOMId,
detailuom.UOMCODE     AS DetailUOMCode,
detailuom.UOMNAME     AS DetailUOMName,
case when item.ITEMID=-1 then 0 else 1 end as Type,
d.quantity as Quantity,
d.quantity * d.AVAILABLECOST as AvailableValue,
d.quantity * d.PROJECTEDCOST as ProjectedValue
,sub.WarpAvailableCost as WarpAvailableCost,
sub.WeavingAvailableCost as WeavingAvailableCost,
sub.WarpProjectedCost as WarpProjectedCost,
sub.WeavingProjectedCost as WeavingProjectedCost,
sub.WarpQuantity as WarpQuantity,
sub.WeavingQuantity as WeavingQuantity 
FROM   TCOSTING a,
TCOSTINGDETAIL b,
TCOSTINGPROCESS d,
MPROCESS process,
MITEM item,
MUOM uom, MSKU sku,    
MITEM detailitem, 
MSKU detailsku, 
MUOM detailuom      
,(select SUM( case when a.PROCESSID=-1499999999 then a.AVAILABLECOST else 0 end) as WarpAvailableCost, 
  sum(case when a.PROCESSID=-1499999998 then a.AVAILABLECOST else 0 end) as WeavingAvailableCost, 
SUM( case when a.PROCESSID=-1499999999 then a.PROJECTEDCOST else 0 end) as WarpProjectedCost, 
  sum(case when a.PROCESSID=-1499999998 then a.PROJECTEDCOST else 0 end) as WeavingProjectedCost, 
 SUM( case when a.PROCESSID=-1499999999 then a.QUANTITY else 0 end) as WarpQuantity, 
 SUM( case when a.PROCESSID=-1499999998 then a.QUANTITY else 0 end) as WeavingQuantity 
from 
TCOSTINGPROCESS a, TCOSTINGDETAIL b  
 where a.COSTINGDETAILID=b.COSTINGDETAILID 
 and b.COSTINGID=:costingid 
 and a.PROCESSID in(-1499999999,-1499999998))sub 
WHERE  a.costingid = b.costingid
AND b.COSTINGDETAILID = b.COSTINGDETAILID
AND b.COSTINGDETAILID = d.COSTINGDETAILID
AND d.COSTINGMATERIALID = -1
AND d.PROCESSID = process.PROCESSID
AND d.ITEMID = item.ITEMID
AND d.SKUID = sku.SKUID
AND uom.UOMID = item.STOCKUOMID    
AND b.ITEMID = detailitem.ITEMID
AND b.SKUID = detailsku.SKUID
AND detailuom.UOMID = detailitem.STOCKUOMID
and a.costingid=:costingid
AND b.itemid =:itemid 
and a.OUID=:ouid
";

        /// <summary>
        /// Returns the detail-level expense lines of costing :costingid for item :itemid and :ouid:
        /// only rows whose COSTINGMATERIALID and COSTINGPROCESSID are both -1 and whose EXPENSETYPE
        /// is 0, each with its cost head and currency. PARTICULARS is returned as ExpenseName. The
        /// cost head name appears twice, as CostHeadName and as Particulars. The inner joins drop
        /// expense rows whose COSTHEADID or CURRENCYID has no master row. There is no ORDER BY, so
        /// rows come back in no defined order.
        /// </summary>
        public const String GET_COSTING_EXPENSE_DETAIL_CONSOLIDATION = @"SELECT d.PARTICULARS         AS ExpenseName,
       d.COST                AS ExpeseCost,
       d.COSTHEADID          AS CostHeadId,
       e.COSTHEADNAME        AS CostHeadName,
       d.CURRENCYCONVERSION  AS CurrencyConversion,
       d.CURRENCYID          AS CurrencyId,
       f.CURRENCYNAME        AS CurrencyName,
       f.CURRENCYCODE        AS CurrencyCode,
       d.RATEFC              AS Rate,
       d.NUMBER              AS Quantity,
       e.COSTHEADNAME        AS Particulars
FROM   TCOSTING a,
       TCOSTINGDETAIL b,
       TCOSTINGEXPENSE d,
       MCOSTHEAD e,
       MCURRENCY f
WHERE  a.costingid = b.costingid
       AND b.COSTINGDETAILID = d.COSTINGDETAILID
       AND d.COSTHEADID = e.COSTHEADID
       AND d.CURRENCYID = f.CURRENCYID
       AND d.COSTINGMATERIALID = -1
       AND d.COSTINGPROCESSID = -1
       AND d.EXPENSETYPE = 0
       AND b.itemid =:itemid 
       and a.costingid=:costingid
       and a.OUID=:ouid
";


        /// <summary>
        /// Pairs the item and SKU of costing material rows with the item's codes and stock unit,
        /// and applies MAX to AVAILABLERATE and PROJECTEDRATE. Only items whose ISMAKEORBUY is 0 or
        /// 1 are included. The text has no costing, item or :ouid parameter and ends on a
        /// condition, so it spans every costing in TCOSTING unless further AND conditions are
        /// appended. The inner join to MUOM on STOCKUOMID drops items whose stock unit has no MUOM
        /// row.
        /// </summary>
        public const String GET_PURCHASE_COST_FOR_COSTING = @"select  distinct 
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
        #endregion

        #region Get the ListView
        /// <summary>
        /// Lists costings for the list view, with DISTINCT collapsing repeats from costings that
        /// have several lines. Each detail is followed to its order head d, to a document e created
        /// from the costing (OBJECTID equal to COSTINGID, OBJECTTYPEID -1390135001), and through
        /// two TPENDINGALLOCATION steps to f. Status numbers 0 to 5 map to words; a missing status
        /// maps to 6 and then to ''. CostingVersionCount counts the headers sharing COSTINGNUMBER.
        /// The :replacefilter token sits between 'where 1=1' and the join conditions, so text
        /// placed there must be empty or start with AND. Costing id -1 is always excluded.
        /// </summary>
        public const String COSTING_SELECTLIST = @"select distinct  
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

        /// <summary>
        /// Returns the item id, code and name of every detail of costing :costingid for a pick
        /// list. There is no DISTINCT, so an item on three detail lines appears three times. A
        /// detail whose item has no MITEM row is dropped by the inner join, and an unknown
        /// :costingid returns no rows.
        /// </summary>
        public const String COSTING_ITEM_SELECTLIST = @"select a.ITEMID as ItemPicklistId, b.ITEMCODE as ItemPicklistCode, b.ITEMNAME as ItemPicklistName  
            from TCOSTINGDETAIL a, MITEM b
            where 
                a.ITEMID =b.ITEMID 
            and a.COSTINGID =:costingid
";

        /// <summary>
        /// Returns the id, code and name of every cost head set in MCOSTHEADSET, aliased as Id,
        /// Code and Name. The text stops after 'where 1=1', so further conditions can be appended
        /// as AND clauses without checking whether a WHERE already exists. With nothing appended,
        /// every set is listed, in no defined order.
        /// </summary>
        public const String COST_HEAD_SET_SELECTLIST = @"select a.COSTHEADSETID as Id, a.COSTHEADSETCODE as Code, a.COSTHEADSETNAME as Name from MCOSTHEADSET a where 1=1
";
        #endregion



        /// <summary>
        /// Returns the cost heads of set :costheadsetid, one row per MCOSTHEADSETDETAIL entry. The
        /// set's id, code and name repeat on every row, and the head's code and name come from
        /// MCOSTHEAD. All joins are inner, so a set with no detail rows returns nothing, and
        /// entries whose head is missing from MCOSTHEAD are skipped. SlNo is returned, but there is
        /// no ORDER BY, so rows must be sorted on SlNo if their order matters.
        /// </summary>
        public const String GET_COST_HEAD_SET = @"select 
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

        /// <summary>
        /// Removes every TCOSTINGEXPENSE row of the given detail ids, whatever its TYPE or
        /// EXPENSETYPE. The id sits inside IN( ), so one id, or a comma-separated list written in
        /// that place, both work. An id with no expenses deletes nothing. Running this before
        /// INSERT_ORDER_TCOSTINGEXPANSES for the same detail replaces the detail's expense lines
        /// rather than adding to them.
        /// </summary>
        public const String DELETE_ORDER_TCOSTINGEXPANSES = @"DELETE FROM TCOSTINGEXPENSE where COSTINGDETAILID in(:costingdetailid)
";

        /// <summary>
        /// Inserts one expense line from fifteen positional values with no column list, so the
        /// values must stay in TCOSTINGEXPENSE column order. That order decides which of the fixed
        /// -1 and 0 values land in the columns that GET_COSTING_EXPENSE_DETAIL_CONSOLIDATION and
        /// UPDATE_EXPENSE_TCOSTINGDETAIL filter on. :particulars is written inside quotes, unlike
        /// the numeric values, so it enters as a string literal. The key is :autoid itself, so each
        /// line needs its own unused id.
        /// </summary>
        public const String INSERT_ORDER_TCOSTINGEXPANSES = @"INSERT INTO TCOSTINGEXPENSE VALUES( :autoid,-1,:costingdetailid,-1,0,0,':particulars',:number,:rate,-1,0,:currency,:conversion,:cost,:headid)
";


        #region Update Propose Cost
        /// <summary>
        /// For the material rows of :costingdetailid with item :itemid and SKU :skuid, sets
        /// PROJECTEDRATE and MATERIALPROJECTEDCOST to :projectedrate. MATERIALPROJECTEDVALUE
        /// becomes that rate times FINALQUANTITY: 2.4 on a FINALQUANTITY of 150 gives 360. Every
        /// row with that item and SKU changes, whatever its STAGECODE. The projected totals on the
        /// row and on TCOSTINGDETAIL are not touched here. They keep their older figures until
        /// UPDATE_ORDER_TCOSTINGMATERIAL and the detail roll-ups run again.
        /// </summary>
        public const String UPDATE_PROPOSEDCOST_TCOSTINGMATERIAL = @"update TCOSTINGMATERIAL 
            set 
                PROJECTEDRATE=:projectedrate,MATERIALPROJECTEDCOST=:projectedrate,MATERIALPROJECTEDVALUE=:projectedrate*Finalquantity
            WHERE COSTINGDETAILID=:costingdetailid
                AND  ITEMID=:itemid
                AND  SKUID=:skuid
";

        /// <summary>
        /// Sets PROJECTEDCOST to :projectedrate on the process rows of :costingdetailid that match
        /// :processid, :itemid and :skuid. Rows written without an item carry -1 in ITEMID and
        /// SKUID, so -1 must be passed for both to reach them. QUANTITY is left unchanged. The new
        /// rate reaches the detail only when UPDATE_PROCESSCOST_TCOSTINGDETAIL recomputes
        /// PROJECTEDCOST × QUANTITY: 1.5 on 1000 then gives 1500.
        /// </summary>
        public const String UPDATE_PROPOSEDCOST_TCOSTINGPROCESS = @"update TCOSTINGPROCESS 
                set 
                    PROJECTEDCOST=:projectedrate
                WHERE COSTINGDETAILID=:costingdetailid
                    AND  PROCESSID=:processid
                    AND  ITEMID=:itemid
                    AND  SKUID=:skuid
";
        #endregion



        /// <summary>
        /// Reports stored product costs from MPRODUCTCOST with item, SKU, cost analysis, unit and
        /// category details. ProcessInhouse carries PROCESSCOST when the matching routing's
        /// LOCATIONTYPE is 0, and ProcessSubcontract carries it when LOCATIONTYPE is 1. Both are 0
        /// for any other type or when no routing matches. Routing and BOM are left-joined only
        /// where their date range encloses the cost's FROMDATE to TODATE, so two such BOM rows
        /// repeat the cost row. The text has no parameters and ends on a condition, so filters
        /// follow as AND clauses.
        /// </summary>
        public const String COST_REGISTER_DETAIL_REPORT = @"select 
               a.ITEMID as ItemId,
               b.ITEMCODE as ItemCode,
               b.ITEMNAME as ItemName,
               a.SKUID as SKUId,
               c.SKUCODE as SKUCode,
               c.SKUNAME as SKUName,
               a.MATERIALCOST as MaterialCost,
               a.MATERIALPROCESSCOST as MaterialProcessCost,
               a.MATERIALCHARGESCOST as MaterialChargesCost,
               a.MATERIALREVENUE as MaterialRevenue,
               a.MATERIALTOTALCOST as MaterialTotalCost,
               a.TOTALCOST as TotalCost,
               a.PROCESSCOST as ProcessCost,
          case when routing.LOCATIONTYPE=0 then a.PROCESSCOST else 0 end as ProcessInhouse,
          case when routing.LOCATIONTYPE= 1 then a.PROCESSCOST else 0 end as ProcessSubcontract,
               a.CHARGESCOST as ChargesCost,
               a.REVENUE as Revenue,
               d.COSTANALYSISCODE as CostAnalysisCode,
               d.COSTANALYSISId as CostAnalysisId,
               uom.uomcode as UOMCode
               , bom.PRODUCTIONQTY as ProductionQty
               , b.CATEGORYID as CategoryId
               , category.ITEMCATEGORYCODE as ItemCategoryCode -- Category added by priya on 19 dec 2018
               , category.ITEMCATEGORYNAME as ItemCategoryName
          from
               MPRODUCTCOST a
            left outer join VWRouting routing on (a.SKUID= routing.OUTPUTSKUID and a.ITEMID= routing.ITEMID  and routing.FROMDATE<=a.FROMDATE and routing.TODATE>=a.TODATE)
            left outer join MBOM bom on(bom.PRODUCTIONITEMID= a.ITEMID and bom.FROMDATE<=a.FROMDATE and bom.TODATE>=a.TODATE)
            ,mitem b, msku c,MCOSTANALYSIS d, muom uom
            ,MITEMCATEGORY category
          where 1=1
               and a.ITEMID =b.ITEMID
               and a.SKUID = c.SKUID
               and a.COSTANALYSISID = d.COSTANALYSISID
               and b.CATEGORYID= category.ITEMCATEGORYID
               and a.uomid= uom.uomid
";



        /// <summary>
        /// Holds the same statement as COST_REGISTER_DETAIL_REPORT apart from whitespace. It
        /// returns one row per MPRODUCTCOST entry, with the same split of PROCESSCOST into in-house
        /// and subcontract by routing LOCATIONTYPE. The two constants are separate strings, so an
        /// edit to one report's columns or joins does not carry over to the other. As there, rows
        /// lacking a category, SKU, unit or cost analysis master row are dropped by the inner
        /// joins.
        /// </summary>
        public const String COST_REGISTER_DETAIL_REPORT_TOTAL = @"select 
               a.ITEMID as ItemId,
               b.ITEMCODE as ItemCode,
               b.ITEMNAME as ItemName,
               a.SKUID as SKUId,
               c.SKUCODE as SKUCode,
               c.SKUNAME as SKUName,
               a.MATERIALCOST as MaterialCost,
               a.MATERIALPROCESSCOST as MaterialProcessCost,
               a.MATERIALCHARGESCOST as MaterialChargesCost,
               a.MATERIALREVENUE as MaterialRevenue,
               a.MATERIALTOTALCOST as MaterialTotalCost,
               a.TOTALCOST as TotalCost,
               a.PROCESSCOST as ProcessCost,
              case when routing.LOCATIONTYPE=0 then a.PROCESSCOST else 0 end as ProcessInhouse,
              case when routing.LOCATIONTYPE= 1 then a.PROCESSCOST else 0 end as ProcessSubcontract,
               a.CHARGESCOST as ChargesCost,
               a.REVENUE as Revenue,
               d.COSTANALYSISCODE as CostAnalysisCode,
               d.COSTANALYSISId as CostAnalysisId,
               uom.uomcode as UOMCode
               , bom.PRODUCTIONQTY as ProductionQty
               , b.CATEGORYID as CategoryId
               , category.ITEMCATEGORYCODE as ItemCategoryCode -- Category added by priya on 19 dec 2018
               , category.ITEMCATEGORYNAME as ItemCategoryName
            from
               MPRODUCTCOST a
            left outer join VWRouting routing on (a.SKUID= routing.OUTPUTSKUID and a.ITEMID= routing.ITEMID  and routing.FROMDATE<=a.FROMDATE and routing.TODATE>=a.TODATE)
            left outer join MBOM bom on(bom.PRODUCTIONITEMID= a.ITEMID and bom.FROMDATE<=a.FROMDATE and bom.TODATE>=a.TODATE)
            ,mitem b, msku c,MCOSTANALYSIS d, muom uom
            ,MITEMCATEGORY category
            where 1=1
               and a.ITEMID =b.ITEMID
               and a.SKUID = c.SKUID
               and a.COSTANALYSISID = d.COSTANALYSISID
               and b.CATEGORYID= category.ITEMCATEGORYID
               and a.uomid= uom.uomid
";
        /// <summary>
        /// Reads the MPRODUCTCOST rows whose FromDate is on or after ':periodfromdate' and whose
        /// todate is on or before ':periodtodate'. Only costs lying wholly inside the period count,
        /// so a cost running from mid-period past its end is left out. Both dates sit inside
        /// quotes, so they arrive as string literals that SQL Server converts when comparing them
        /// with the date columns. TotalCost applies SUM to totalcost alongside the item, SKU, cost
        /// analysis and FromDate columns.
        /// </summary>
        public const String COST_SUMMARY_REPORT = @"select 
              a.ITEMID as ItemId,
              b.ITEMCODE as ItemCode,
              b.ITEMNAME as ItemName,
              a.SKUID as SKUId,
              c.SKUCODE as SKUCode,
              c.SKUNAME as SKUName,
              SUM (a.totalcost) as TotalCost,
              d.COSTANALYSISCODE as CostAnalysisCode,
              d.COSTANALYSISId as CostAnalysisId,
              a.FROMDATE  as FromDate
           from 
              MPRODUCTCOST a,mitem b,msku c,MCOSTANALYSIS d
          where 1=1
              and a.ITEMID =b.ITEMID 
              and a.SKUID =c.SKUID 
              and a.COSTANALYSISID =d.COSTANALYSISID 
             and a.FromDate>=':periodfromdate'
             and a.todate<=':periodtodate'
";


        /// <summary>
        /// Sums totalcost over the same MPRODUCTCOST rows, with the same period test and joins as
        /// COST_SUMMARY_REPORT, giving a single grand-total row. When no row falls inside the
        /// period, SUM returns NULL rather than 0. The joins to mitem, msku and MCOSTANALYSIS keep
        /// only rows that have those master records.
        /// </summary>
        public const String COST_SUMMARY_REPORT_TOTAL = @"select 

                 SUM (a.totalcost) as TotalSumCost
 
             from 
                 MPRODUCTCOST a,mitem b,msku c,MCOSTANALYSIS d
             where 1=1
                 and a.ITEMID =b.ITEMID 
                 and a.SKUID =c.SKUID 
                 and a.COSTANALYSISID =d.COSTANALYSISID 
                and a.FromDate>=':periodfromdate'
                and a.todate<=':periodtodate'
";




        public const String ITEM_COST_REGISTER_REPORT_FIRST_QUERY = @"CREATE TABLE #tempproductcost(ITEMID INT ,SKUID INT,MATERIALCOST NUMERIC(18,4),MATERIALINHOUSEPROCESSCOST NUMERIC(18,4) ,MATERIALSUBCONTRACTPROCESSCOST  NUMERIC(18,4))          
                    DECLARE @Counter INT 
                    Select 
                         @COUNTER = max(bomlevel) 
                       from 
                         mbomdetail WHILE (@Counter >-1) BEGIN;
                       WITH postcost AS (
                         SELECT 
                           i.itemid, 
                           i.itemcode, 
                           i.itemname, 
                           Isnull(c.SLNO, 1) AS slno, 
                           Isnull(c.outputskuid, -1) AS SkuId, 
                           Isnull(c.Materialcost, 0) Materialcost, 
                           Isnull(c.MaterialProcesscost, 0) MaterialProcesscost, 
                           Isnull(c.MATERIALINHOUSEPROCESSCOST, 0) MATERIALINHOUSEPROCESSCOST, 
                           Isnull(
                             c.MATERIALSUBCONTRACTPROCESSCOST, 
                             0
                           ) MATERIALSUBCONTRACTPROCESSCOST, 
                           Isnull(c.MATERIALCHARGESCOST, 0) MATERIALCHARGESCOST, 
                           Isnull(c.MATERIALREVENUE, 0) MATERIALREVENUE, 
                           ISNULL(PROCESSCOST, 0) as PROCESSCOST, 
                           ISNULL(INHOUSEPROCESSCOST, 0) as INHOUSEPROCESSCOST, 
                           ISNULL(SUBCONTRACTPROCESSCOST, 0) as SUBCONTRACTPROCESSCOST 
                         FROM 
                           mitem i 
                           JOIN (
                             SELECT 
                               a.sLNO, 
                               a.OUTPUTITEMID, 
                               a.OUTPUTSKUID, 
                               Sum(
                                 Isnull(b.Materialcost, 0) * Isnull(a.childfINALQUANTITY, 0)
                               ) AS Materialcost, 
                               Sum(
                                 (
                                   (
                                     Isnull(b.MATERIALPROCESSCOST, 0)+(
                                       case when a.OUTPUTITEMID = A.CHILDITEMID then 0 else ISNULL(b.PROCESSCOST, 0) end
                                     )
                                   ) * Isnull(a.childfINALQUANTITY, 1)
                                 )
                               ) AS MaterialProcesscost, 
                               Sum(
                                 (
                                   (
                                     Isnull(b.MATERIALINHOUSEPROCESSCOST, 0)+(
                                       case when a.OUTPUTITEMID = A.CHILDITEMID then 0 else ISNULL(b.INHOUSEPROCESSCOST, 0) end
                                     )
                                   ) * Isnull(a.childfINALQUANTITY, 1)
                                 )
                               ) AS MATERIALINHOUSEPROCESSCOST, 
                               Sum(
                                 (
                                   (
                                     Isnull(
                                       b.MATERIALSUBCONTRACTPROCESSCOST, 
                                       0
                                     )+(
                                       case when a.OUTPUTITEMID = A.CHILDITEMID then 0 else ISNULL(b.SUBCONTRACTPROCESSCOST, 0) end
                                     )
                                   ) * Isnull(a.childfINALQUANTITY, 1)
                                 )
                               ) AS MATERIALSUBCONTRACTPROCESSCOST, 
                               Sum(
                                 (
                                   Isnull(b.MATERIALCHARGESCOST, 0) + Isnull(b.CHARGESCOST, 0)
                                 ) * Isnull(a.childfINALQUANTITY, 1)
                               ) AS MATERIALCHARGESCOST, 
                               Sum(
                                 (
                                   Isnull(b.MATERIALREVENUE, 0) + Isnull(b.REVENUE, 0)
                                 ) * Isnull(a.childfINALQUANTITY, 1)
                               ) AS MATERIALREVENUE, 
                               SUM(
                                 Isnull(b.PROCESSCOST, 0)
                               ) as PROCESSCOST, 
                               SUM(
                                 Isnull(b.INHOUSEPROCESSCOST, 0)
                               ) as INHOUSEPROCESSCOST, 
                               SUM(
                                 Isnull(b.SUBCONTRACTPROCESSCOST, 0)
                               ) as SUBCONTRACTPROCESSCOST 
                             FROM 
                               FNROUTINGWITHBOMDETAIL(':periodfromdate', ':periodtodate') a 
                               JOIN MPRODUCTCOST b ON (
                                 a.childITEMID = b.ITEMID 
                                 AND a.childskuid = b.skuid 
                                 AND b.costanalysisid = :costanalysisid
                                 and b.TYPE = 0 
                                 and b.OUID =:ouid
                               ) 
                             WHERE 
                               1 = 1 
                               AND a.todate >= ':periodtodate' 
                               AND a.fromdate <= ':periodtodate' --check      and  a.outputitemid=:costanalysisid   
                             GROUP BY 
                               a.sLNO, 
                               a.OUTPUTITEMID, 
                               a.OUTPUTSKUID
                           ) c ON (i.itemid = c.OUTPUTITEMID) 
                         WHERE 
                           1 = 1 
                           AND i.LOWESTLEVELINBOM = @Counter --(select maX(LOWESTLEVELINBOM) from mitem  where BOMTYPE in (1,2,3) and ismakeorbuy=0)   
                           AND i.BOMTYPE IN (1, 2, 3) -- Standard and Non Standard  
                           AND i.ISMAKEORBUY IN (0)  
                           :itemreplace
   
                           ) insert into #tempproductcost(ItemId,SKUID,Materialcost,MATERIALINHOUSEPROCESSCOST,MATERIALSUBCONTRACTPROCESSCOST) 
                       SELECT 
                         b.itemid,
                         b.skuid, 
                         Sum(c.materialcost) Materialcost, 

                         Sum(c.MATERIALINHOUSEPROCESSCOST) + SUM(
                           CASE WHEN C.SLNO <>(B.SLNO) THEN this.INHOUSEPROCESSCOST ELSE 0 END
                         ) MATERIALINHOUSEPROCESSCOST, 
                         Sum(
                           c.MATERIALSUBCONTRACTPROCESSCOST
                         ) + SUM(
                           CASE WHEN C.SLNO <>(B.SLNO) THEN this.SUBCONTRACTPROCESSCOST ELSE 0 END
                         )         
                        
                       FROM 
                         postcost b, 
                         postcost c, 
                         MPRODUCTCOST this 
                       WHERE 
                         b.itemid = c.itemid 
                         AND (c.slno <= b.slno)  
                         and c.ITEMID = this.ITEMID 
                         and c.SkuId = this.SKUID 
                         and this.COSTANALYSISID = :costanalysisid
                         and this.TYPE = 0 
                         and this.OUID =:ouid 
                       GROUP BY 
                         b.itemid,
                         b.skuid 
                       set 
                         @COUNTER = @COUNTER -1 END
";


        /// <summary>
        /// Copies #tempproductcost into a new #temp table, numbering rows within each item by SKU
        /// as SLno, so an item with SKUs 11, 12 and 15 gets 1, 2 and 3. SELECT INTO creates #temp,
        /// so running it twice in one session fails while the first #temp still exists. The ORDER
        /// BY does not fix the stored row order; the next step relies on SLno instead.
        /// </summary>
        public const String ITEM_COST_REGISTER_REPORT_SECOND_QUERY = @"select ROW_NUMBER() over(partition by ItemId order by itemid ,skuid) as SLno,* into #temp   from #tempproductcost 		
            where 1=1
                order by itemid,SKUID
";


        /// <summary>
        /// Turns the running per-SKU figures in #temp into step amounts. For each row, it subtracts
        /// the row of the same item with the next lower SLno, picked by OUTER APPLY with TOP(1) in
        /// descending SLno order. The first row has no predecessor, so ISNULL subtracts 0 and the
        /// row keeps its figures: running material costs of 100, 140 and 165 become 100, 40 and 25.
        /// The result goes into a new #temp1, which must not already exist in the session.
        /// </summary>
        public const String ITEM_COST_REGISTER_REPORT_THIRD_QUERY = @"select  a.Itemid,a.SKUID,  a.MATERIALCOST-isnull(b.MATERIALCOST,0) MATERIALCOST,a.MATERIALINHOUSEPROCESSCOST-isnull(b.MATERIALINHOUSEPROCESSCOST,0) MATERIALINHOUSEPROCESSCOST,a.MATERIALSUBCONTRACTPROCESSCOST-isnull(b.MATERIALSUBCONTRACTPROCESSCOST,0) MATERIALSUBCONTRACTPROCESSCOST	
            into #temp1					
            from
             #temp a					
            outer apply(select top(1) * from #temp b where a.ITEMID=b.ITEMID   and b.SLno<a.SLno order by b.SLno desc) b					
            where 1=1		
";


        public const String ITEM_COST_REGISTER_REPORT_FINAL_QUERY = @"declare @fromdate datetime					
            declare @todate datetime					
            declare @Costanalaysisid INT					
						
            set @fromDate= ':periodfromdate'					
            set @todate= ':periodtodate'					
            select @Costanalaysisid=Costanalysisid  from MCOSTANALYSIS where  PERIODFROM=@fromDate and PERIODTO=@todate 					
            and COSTINGTYPE=0					
							
                select 
            a.ITEMID as ItemId,
            b.ITEMCODE as ItemCode,
            b.ITEMNAME as ItemName,
            i.ITEMgroupid as ItemGroupId,
            i.ITEMgroupCODE as ItemGroupCode,
            i.ITEMgroupNAME as ItemGroupName,
            c.SKUID as SKUId,
            c.SKUCODE as SKUCode,
            c.SKUNAME as SKUName,
                    case when b.ISMAKEORBUY =0 then 'M' else 'B' end as MakeOrBuy,	
            u.uomcode as UOMCode,	
            a.MATERIALCOST	as MaterialCost				
            ,a.MATERIALINHOUSEPROCESSCOST+   INHOUSEPROCESSCOST as ProcessInhouse					
            ,a.MATERIALSUBCONTRACTPROCESSCOST+SUBCONTRACTPROCESSCOST  as  ProcessSubcontract,					
            a.MATERIALCOST+a.MATERIALINHOUSEPROCESSCOST+   INHOUSEPROCESSCOST+a.MATERIALSUBCONTRACTPROCESSCOST+SUBCONTRACTPROCESSCOST as TotalCost
            from MPRODUCTCOST  a					
            , MITEM b , Msku c	,MITEMGROUP i,muom u 				
                where a.ITEMID=b.ITEMID					
                and a.SKUID=c.SKUID
                and b.ITEMGROUPID =i.ITEMGROUPID 	
            and b.stockuomid=u.uomid				

                and a.Type=0
                and a.costanalysisId=@Costanalaysisid
";

        /// <summary>
        /// For the five listed menu ids, returns the menu name and the second character of ALLOW
        /// from role :roleid's MROLEVSMENU row. When the role has no row for a menu, the left join
        /// yields NULL and ISNULL returns '1'. When ALLOW is shorter than two characters, SUBSTRING
        /// returns an empty string, which ISNULL leaves unchanged. For ALLOW '1011', the result is
        /// '0'.
        /// </summary>
        public const String GET_ROLE_VS_MENU_FOR_PARTICULAR_MENU=@"select
            a.MENUID as RoleVsMenuMenuId,
            a.MENUNAME as RoleVsMenuMenuName,
            ISNULL(SUBSTRING (c.ALLOW,2,1),'1') as RoleVsMenuAllow
            from

            MMENU a
            left Outer join MROLEVSMENU c on(a.MENUID= c.MENUID and c.ROLEID=:roleid)
            where 1=1
            and a.MENUID  in(-1899999956,-1899999878,-1899999879,-1899999880,-1899999910)";


        /// <summary>
        /// Returns costing, detail and material ids with DESCRIPTION, REMARKS and ITEMTYPE for the
        /// material rows of the given costings. Only rows whose REMARKS compares unequal to the
        /// empty literal are kept. A NULL REMARKS drops out as well, because the comparison is
        /// unknown rather than true. The id sits inside IN( ), so one id, or a comma-separated list
        /// written in that place, both work.
        /// </summary>
        public const String GET_COSTING_FOR_MATERIAL_WITHOUT_REMARKS = @"	
select 
a.COSTINGID as CostingId,
b.COSTINGDETAILID as CostingDetailId,
c.COSTINGMATERIALID as CostingMaterialId,
c.DESCRIPTION as CostingMaterialDescription,
c.REMARKS as CostingMaterialRemarks,
c.ITEMTYPE as ItemType

from tcosting a,TCOSTINGDETAIL b,TCOSTINGMATERIAL c
where 1=1
and a.COSTINGID =b.COSTINGID 
and b.COSTINGDETAILID =c.COSTINGDETAILID 
and c.remarks<>''
and a.costingid in (:costingid)
";


        /// <summary>
        /// Lists the terms of the term set attached to the order behind costing :costingid. It
        /// walks from costing to detail, to order line (OBJECTID with OBJECTTYPEID -1899997854), to
        /// order head, term set, set details and terms. DISTINCT removes repeats when several
        /// detail lines lead to the same head. DocumentDate uses CONVERT style 103, dd/mm/yyyy. The
        /// WHERE condition a.COSTINGID=b.COSTINGID makes the first left join a requirement, so a
        /// costing without detail rows returns nothing. A missing document or term set gives the ''
        /// and -1 defaults.
        /// </summary>
        public const String GET_COSTING_FOR_TERM_SET_DOCUMENT_PRINTING = @"
                               select
                distinct
a.COSTINGID,
                a.COSTINGNUMBER,
                ISNULL(HEAD.DOCUMENTNUMBER,'') AS DocumentNumber,
                ISNULL(Replace(CONVERT(VARCHAR(20),HEAD.DOCUMENTDATE,103),' ','-'),'') AS DocumentDate,
 ISNULL(TERMSET.TERMSSETID,-1) AS TermSetId,
 ISNULL(TERMSET.TERMSSETNAME,'') AS TermSetName,
TERMSETDETAIL.TERMSSETDETAILID as TermsSetDetailId,
TERMSETDETAIL.referenceno as ReferenceNo,
TERMSETDETAIL.slno as TermSetDetailSlNo,
                ISNULL(TERMSETDETAIL.TERMSID,-1) AS TermSetDetailTermsId,
                ISNULL(TERMS.termssection,'') AS TermsSection,
                ISNULL(TERMS.termsdescription,'') AS TermsDescription

                

from
                Tcosting a
                LEFT OUTER JOIN TCOSTINGDETAIL b ON(A.COSTINGID=B.COSTINGID)
                left outer join TMMDETAIL DTL ON(DTL.DOCUMENTDETAILID=B.OBJECTID AND B.OBJECTTYPEID=-1899997854 )
        left outer join TMMHEAD HEAD ON(DTL.DOCUMENTID=HEAD.DOCUMENTID )
                left outer join MTERMSSET TERMSET ON(HEAD.TERMSETID=TERMSET.TERMSSETID )
 left outer join MTERMSSETdetail TERMSETDETAIL ON(TERMSET.TERMSSETID=TERMSETDETAIL.TERMSSETID )
left outer join MTERMS TERMS ON(TERMS.TERMSID=TERMSETDETAIL.TERMSID )
   where 1=1
                and a.COSTINGID=b.COSTINGID
                and a.COSTINGID =:costingid
";


        /// <summary>
        /// Gathers print fields for costing :costingid. The head, term set, incharge employee, and
        /// the party, branch, contact and address columns come from the order behind the detail
        /// lines, even where they are aliased Next. NextNumber, NextDate, RevsionNumber and
        /// NextModifiedByName come from nxt, the document created from the costing, and
        /// NextNextNumber comes from nxt's allocation successor. charge sums each detail's
        /// CALCULATEDVALUE for formula codes 'FREIGHT' and 'P&amp;F' and takes the largest 'GST'
        /// INPUTVALUE: freight charges of 120 and 80 give 200. Details with different charges
        /// produce separate rows despite DISTINCT.
        /// </summary>
        public const String GET_COSTING_FOR_DOCUMENT_PRINTING = @"
                select
                distinct
                a.COSTINGID,
                a.COSTINGNUMBER,
                ISNULL(HEAD.DOCUMENTNUMBER,'') AS DocumentNumber,
                ISNULL(Replace(CONVERT(VARCHAR(20),HEAD.DOCUMENTDATE,103),' ','-'),'') AS DocumentDate,
                ISNULL(HEAD.REFERENCENUMBER,'') as ReferenceNumber,
                ISNULL(Replace(CONVERT(VARCHAR(20),HEAD.REFERENCEDATE,103),' ','-'),'') as ReferenceDate,
                ISNULL(HEAD.PARTYREFERENCENUMBER,'') as PartyReferenceNumber,
                ISNULL(Replace(CONVERT(VARCHAR(20),HEAD.PARTYREFERENCEDATE,103),' ','-'),'') as PartyReferenceDate,
                ISNULL(TERMSET.TERMSSETNAME,'') AS TermSetName,



                ISNULL(nxt.DOCUMENTNUMBER,'') as NextNumber,
                ISNULL(Replace(CONVERT(VARCHAR(20),nxt.DOCUMENTDATE,103),' ','-'),'') AS NextDate,
                ISNULL(nxt.AMENDMENTSLNO,0) as RevsionNumber,
                ISNULL(nxt.PARTYID,-1) as NextPartyId,
                ISNULL(nxtPARTY.PARTYCODE,'') as NextPartyCode,
                ISNULL(nxtPARTY.PARTYNAME,'') as NextPartyName,

                ISNULL(nxt.PARTYREFERENCENUMBER,'') as NextPartyReferenceNumber,
                ISNULL(Replace(CONVERT(VARCHAR(20),nxt.PARTYREFERENCEDATE,103),' ','-'),'') as NextPartyReferenceDate,

                ISNULL(nxtadd.ADDRESSLINE1,'') as NextAddressLine1,
                ISNULL(nxtadd.ADDRESSLINE2,'') as NextAddressLine2,
                ISNULL(nxtadd.ADDRESSLINE3,'') as NextAddressLine3,
 ISNULL(nxtadd.phone,'') as NextAddressPhone,
 ISNULL(nxtadd.mobile,'') as NextAddressMobile,
                ISNULL(nxtcity.CITYNAME,'') as NextCityName,
                ISNULL(nxtstate.STATENAME,'')  as NextStateName,
                ISNULL(nextmod.USERNAME,'') as NextModifiedByName,

                ISNULL(NEXTCONTACT.NAME,'') AS NextPartyContactPersonName,
                ISNULL(NEXTCONTACT.SALUTATION,'') AS NextPartyContactPersonSalutation,
                ISNULL(NEXTCONTACT.PHONENO,'') AS NextPartyContactPersonPhoneNo,
                ISNULL(NEXTCONTACT.MOBILENO,'') AS NextPartyContactPersonMobileNo,
                ISNULL(NEXTCONTACT.DESIGNATION,'') AS NextPartyContactPersonDesignation,
                ISNULL(NEXTCONTACT.mailid,'') AS NextPartyContactPersonMailId,


                ISNULL(nxtnxt.DOCUMENTNUMBER,'') as NextNextNumber,
                ISNULL(Replace(CONVERT(VARCHAR(20),nxtnxt.DOCUMENTDATE,103),' ','-'),'') AS NextNextDate,
incharge.employeecode as InChargeCode,
incharge.employeename as InChargeName,
incharge.PRIMARYMOBILE as InChargeMobile,
md.departmentname as InChargeDepartment,
desg.gcmname as InChargeDesignation,
head.PAYMENTTERMSREMARKS as PaymentTermsRemarks,
head.DELIVERYINSTRUCTIONS as DeliveryInstructions,
head.SPECIALINSTRUCTION as SpecialInstruction,
head.FreightRemarks as FreightRemarks,
head.DeliveryTerms as DeliveryTerms,
head.PreCarriage as PreCarriage,
head.insurancetype as InsuranceType,
head.DeliveryTermType as DeliveryTermType,
head.FREIGHTTYPE as FreightType,
country.countryname as CountryName,
	charge.Freight,
				charge.Packing,
				charge.GST ,
nxtPb.partybranchname as NextPartyBranchName
				,NEXTCONTACT.company as NextPartyBranchShortName
,head.CONTAINERNO as ContainerNo


 

                from
                Tcosting a
                LEFT OUTER JOIN TCOSTINGDETAIL b ON(A.COSTINGID=B.COSTINGID)
                left outer join TMMDETAIL DTL ON(DTL.DOCUMENTDETAILID=B.OBJECTID AND B.OBJECTTYPEID=-1899997854 )
left outer join (select 
				m.COSTINGDETAILID as CostingDetailId,
				sum(case when e.FORMULACODE ='FREIGHT' then c.CALCULATEDVALUE else 0 end ) as Freight,
				sum(case when e.FORMULACODE ='P&F' then c.CALCULATEDVALUE else 0 end ) as Packing,
				max(case when e.FORMULACODE ='GST' then c.INPUTVALUE else 0 end ) as GST
				from TCOSTINGMATERIAL m,TCOSTINGCHARGES c,MCHARGEDETAIL d,MFORMULA e
				where 1=1
				and m.COSTINGMATERIALID =c.COSTINGMATERIALID 
				and c.CHARGEDETAILID =d.CHARGEDETAILID 
				and d.FORMULAID =e.FORMULAID 
				group by m.COSTINGDETAILID
				)charge on (charge.CostingDetailId =b.COSTINGDETAILID )
                left outer join TMMHEAD HEAD ON(DTL.DOCUMENTID=HEAD.DOCUMENTID )
                left outer join MTERMSSET TERMSET ON(HEAD.TERMSETID=TERMSET.TERMSSETID )

                LEFT outer join TMMHEAD nxt on( b.COSTINGID=nxt.OBJECTID and nxt.OBJECTTYPEID=-1390135001 )
                LEFT outer join MUSER nextmod on( nxt.MODIFIEDBYID=nextmod.USERID )
                left outer join memployee incharge on (incharge.employeeid=head.inchargeid)
left outer join mdepartment md on (md.departmentid=incharge.departmentid)
left outer join mgcm desg on (desg.gcmid=incharge.designationid)
                LEFT outer join MCONTACT NEXTCONTACT on( HEAD.PARTYCONTACTPERSONID=NEXTCONTACT.CONTACTID )
                LEFT outer join MPARTY nxtPARTY on( head.PARTYID=nxtPARTY.PARTYID )
LEFT outer join MPARTYBRANCH nxtPb on( nxtPb.PARTYBRANCHID =HEAD.PARTYBRANCHID )
                LEFT outer join MADDRESS nxtadd on( nxtPARTY.DEFAULTADDRESSID=nxtadd.ADDRESSID )
                LEFT outer join MCITY nxtcity on( nxtadd.CITYID=nxtcity.CITYID )
LEFT outer join mcountry country on( nxtadd.countryid=country.countryid )
                LEFT outer join MSTATE nxtstate on( nxtadd.STATEID=nxtstate.STATEID )
                left outer join TALLOCATION alloc ON(nxt.DOCUMENTID=alloc.OBJECTHEADERID and alloc.objectheadertypeid =-1899997952 and alloc.ALLOCATIONTYPE=0)
                left outer join TPENDINGALLOCATION nxtnxt ON(alloc.ALLOCATIONID=nxtnxt.PREALLOTEDALLOCATIONID )
                where 1=1
                and a.COSTINGID=b.COSTINGID
                and a.COSTINGID =:costingid";


        /// <summary>
        /// Counts the documents whose transaction type is in class -1799999906 and whose
        /// DOCUMENTNUMBER equals that of document :documentid, provided :documentid is itself in
        /// that class. The document matches itself, so an existing document of that class gives at
        /// least 1. A count of 2 or more means other documents share its number: the document plus
        /// two others with the same number give 3. A document in any other class gives 0.
        /// </summary>
        public const String GET_QUOTATION_IS_REVSIED = @"select 
            count(b.DOCUMENTID)
            from 
            TMMHEAD a,TMMHEAD b, MBIZTRANSACTIONTYPE c, MBIZTRANSACTIONTYPE d
            where 1=1
            and a.DOCUMENTID =:documentid
            and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID
            and b.BIZTRANSACTIONTYPEID=d.BIZTRANSACTIONTYPEID
            and c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID
            and c.BIZTRANSACTIONCLASSID=-1799999906
            and a.DOCUMENTNUMBER=b.DOCUMENTNUMBER   ";

        /// <summary>
        /// Returns the distinct numbers of class -1799999905 documents reached from document
        /// :documentid in one allocation step. That step is a TPENDINGALLOCATION row for the
        /// document, with OBJECTHEADERTYPEID -1899997952, whose ALLOTEDALLOCATIONID equals another
        /// row's PREALLOTEDALLOCATIONID. DISTINCT collapses several allocation rows that lead to
        /// the same number. No row means no document of that class follows the given one.
        /// </summary>
        public const String GET_ORDER_GENERATED_FOR_QUOTATION = @"select
         distinct b.DOCUMENTNUMBER as MMHeadNumber            
        from
        TPENDINGALLOCATION a, TPENDINGALLOCATION b,MBIZTRANSACTIONTYPE c
        where 1=1
        and a.OBJECTHEADERTYPEID=-1899997952
        and a.OBJECTHEADERID=:documentid
        and a.ALLOTEDALLOCATIONID= b.PREALLOTEDALLOCATIONID
        and b.BIZTRANSACTIONTYPEID= c.BIZTRANSACTIONTYPEID
        and c.BIZTRANSACTIONCLASSID= -1799999905";


        /// <summary>
        /// Returns the id and SELECTIONTYPE of each transaction type in class -1799999905 for :ouid
        /// and :periodid. It is an ordinary one-line string, not a verbatim one, and nothing limits
        /// the result to a single row. Zero, one or several types may therefore come back.
        /// </summary>
        public const String GET_BIZTYPE_FOR_ORDER = "select BIZTransactionTypeId,SELECTIONTYPE as BIZTransactionTypeSelectionType from MBIZTRANSACTIONTYPE  where BIZTRANSACTIONCLASSID=-1799999905 and OUID=:ouid and PERIODID=:periodid";


        /// <summary>
        /// For document :documentid, finds the other documents with the same transaction class and
        /// number (b, excluding :documentid itself). It then follows each through one
        /// TPENDINGALLOCATION step to class -1799999905 documents (final). Rows are ordered by
        /// final's AmendmentSlno descending, so the first row holds the highest amendment:
        /// amendments 0, 2 and 1 put 2 first. With DISTINCT, SQL Server requires ORDER BY items to
        /// appear in the select list. final.AmendmentSlno does appear, as MMHeadAmendmentSlNo, so
        /// removing that column makes the statement fail.
        /// </summary>
        public const String GET_LAST_ORDER_NUMBER_FOR_QUOTATION = @"select 
            distinct final.DOCUMENTNUMBER as MMHeadNumber ,
            final.DOCUMENTID  MMHeadId,
            final.VERSION  TempVersion,
            final.BIZTRANSACTIONTYPEID as  BizTransactionTypeId,
            final.OUID as OUId,
            final.PERIODID as MMHeadPeriodId,
            final.AmendmentSlno as MMHeadAmendmentSlNo
            from 
            TMMHEAD a,TMMHEAD b, MBIZTRANSACTIONTYPE c, MBIZTRANSACTIONTYPE d,
            TPENDINGALLOCATION e, TPENDINGALLOCATION f,MBIZTRANSACTIONTYPE g,TMMHEAD final
            where 1=1
            and a.DOCUMENTID=:documentid
            and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID
            and b.BIZTRANSACTIONTYPEID=d.BIZTRANSACTIONTYPEID
            and c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID
            and a.DOCUMENTNUMBER=b.DOCUMENTNUMBER
             and e.OBJECTHEADERTYPEID=-1899997952
                    and e.OBJECTHEADERID=b.DOCUMENTID
                    and e.ALLOTEDALLOCATIONID= f.PREALLOTEDALLOCATIONID
                    and f.BIZTRANSACTIONTYPEID= g.BIZTRANSACTIONTYPEID
                    and g.BIZTRANSACTIONCLASSID= -1799999905
                    and f.OBJECTHEADERID=final.DOCUMENTID
                    and b.DOCUMENTID<>:documentid
            order by final.AmendmentSlno desc ";


        /// <summary>
        /// Builds the MIS report over every order line. Each TMMDETAIL line and its head join to
        /// allocation, transaction type, party and item, and left-join to the costing whose detail
        /// points at the line. From there it follows the costing's next document through two
        /// pending-allocation steps, and pr, the OBJECTTYPEID -1390124936 document pointing at the
        /// costing. It also follows class -1499999975 purchase documents based on pr, and through
        /// each purchase allocation to sales invoices, vouchers and h2 to h5. h2 requires
        /// PENDINGQUANTITY 0. Each OUTER APPLY returns every match, so several material, purchase
        /// or invoice lines repeat an order line.
        /// </summary>
        public const String GET_MIS_REPORT = @"select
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
    }
}

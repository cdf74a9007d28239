/*
 * Builds, recalculates and reports cost sheets for a document held in TMMHEAD/TMMDETAIL. It writes
 * a TCOSTING header, TCOSTINGDETAIL rows for the document lines, and TCOSTINGMATERIAL,
 * TCOSTINGPROCESS and TCOSTINGEXPENSE child rows, all through raw SQL run by
 * GenericNhibernateLazyLoadingFrameDAL. Costing hands off to BudgetPosting. For CostingType 0 that
 * method prices lines from item and colour masters; for CostingType 2 it compares against a
 * standard costing and against postings linked through the document's ALLOCATIONID. Either way it
 * may first delete and reinsert rows, then runs a fixed chain of roll-up updates, each of which
 * reads what the previous one wrote and commits on a fresh DAL instance. BudgetUpdating stores
 * user-edited expenses and projected rates and reruns BudgetPosting in recalculate-only mode, and
 * GetBudgetReport reads the stored rows back as a nested JSON tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia;
using TalraVia.CustomCode.Costing;
using TalraVia.DTO.Costing;
using TalraVia.DTO.Item;
namespace Evrenia.MMBLL.Costing
{
    using CostingDAL = TalraVia.CustomCode.Costing.CostingDAL;
    /// <summary>
    /// Has no fields, and every method creates its own DAL and helper objects for the call. Nothing
    /// carries over from one call to the next, and the methods only share data through the database
    /// tables they read and write.
    /// </summary>
    public class CostingBLL : ICostingBLL
    {
        #region Methods Implementations
        /// <summary>
        /// Only CostAnalysisType 0 triggers any work. Any other value skips the switch, writes
        /// nothing, and still returns true. The result is true whenever no exception escapes, so a
        /// caller learns of failure only through the rethrown exception. StandardCostingId is read
        /// only by BudgetPosting's CostingType 2 branch.
        /// </summary>
        public bool Costing(int ObjectId, int StandardCostingId, int CostAnalysisType, int CostingType, int OverwriteMethod, LoginDTO LoginDTO)
        {
            try
            {
                switch (CostAnalysisType)
                {
                    case 0: //Budget
                        // StandardCostingId is passed last to match BudgetPosting's optional
                        // parameter. That parameter defaults to -1 when BudgetUpdating calls
                        // BudgetPosting without it.
                        BudgetPosting(ObjectId, CostingType, OverwriteMethod, LoginDTO, StandardCostingId);
                        break;
                }
                return true;
            }
            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
        }
        /// <summary>
        /// Creates or recalculates the cost sheet of document ObjectId in the user's work OU.
        /// CostingType 0 and 2 each select an independent branch; any other value runs neither and
        /// returns without touching the database. OverwriteMethod 0 deletes any existing costing
        /// for that document and type, then rebuilds it. Any other OverwriteMethod keeps the stored
        /// rows and only reruns the roll-ups, and it throws if no costing exists yet. Each branch
        /// commits in several separate steps, one DAL instance per step.
        /// </summary>
        private void BudgetPosting(int ObjectId, int CostingType, int OverwriteMethod, LoginDTO LoginDTO, int StandardCostingId = -1)
        {
            // Replaced by a new instance after every Commit. The catch block rolls back only
            // whichever instance is current when an error is raised.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            // Used only to substitute named parameters into SQL text and, elsewhere in this class,
            // to serialize JSON. It takes no part in the transaction.
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                
                string SQL = "";
                // CostingType 0 branch. Prices come from the count item's PURCHASERATE and the
                // colour's DYEINGRATE, with no reference costing involved.
                if (CostingType == 0) //Only Budget Posting will be done
                {
                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                     // The names pair by index with InputValues. This pair of arrays serves the
                     // existence check, all five deletes and the existing-detail lookup, so the
                     // order of names and values must stay aligned.
                     string[] Attributes = { "ouid", "type", "documentid" };
                    object[] InputValues = { LoginDTO.WorkOUId, CostingType, ObjectId };
                    // A costing is tied to the document by COSTINGNUMBER equal to the document's
                    // DOCUMENTNUMBER, plus OU, CostingType and a fixed CostanalysisType of 0.
                    // Every delete and lookup in this method uses the same four conditions, so
                    // they all see the same set of costings.
                    SQL = @"Select Count(*) FROM TCOSTING
            WHERE OUID =:ouid and CostingType=:type and CostanalysisType=0
            and COSTINGNUMBER IN(select DOCUMENTNUMBER from TMMHEAD WHERE DOCUMENTID =:documentid)
";

              // Fills :ouid, :type and :documentid from the arrays and returns the finished SQL
              // text, which the DAL then runs.
              SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes, InputValues);
              // TotalCountSql returns the single count value as an int. Only whether it is zero
              // matters below.
              int count = GenericLazyLoadingFrameDAL.TotalCountSql(SQL, LoginDTO);

              // Flag decides whether rows are rebuilt. With count 2 and OverwriteMethod 0, Flag is
              // true: delete, then rebuild. With count 2 and OverwriteMethod 1, Flag is false:
              // keep rows and only recalculate. With count 0 and OverwriteMethod 0, Flag is true:
              // first build. With count 0 and any other OverwriteMethod, the code throws.
              bool Flag = false;
              if (count > 0) 
              {
                if (OverwriteMethod == 0) 
                {
                  Flag = true;
                }
                else 
                {
                  Flag = false;
                }
              }
              else 
              {
                if (OverwriteMethod == 0) 
                {
                  Flag = true;
                }
                else 
                {
                  // Recalculation needs stored rows, so this throws before any delete or insert
                  // has run. The catch then rolls back the current instance and rethrows.
                  throw new NotFoundException("Posting is not done first do posting");
                }
              }
              // Deletes run from the deepest tables up to TCOSTING. Expense, process and material
              // rows are found through TCOSTINGDETAIL, which is found through TCOSTING, so
              // deleting a parent first would leave the later child deletes unable to find their
              // rows.
              if (Flag) {
                SQL = @"DELETE FROM TCOSTINGEXPENSE where COSTINGDETAILID in(Select COSTINGDETAILID FROM TCOSTINGDETAIL WHERE COSTINGID in(  Select CostingId FROM TCOSTING 
            WHERE OUID=:ouid and CostingType=:type and CostanalysisType=0
            and COSTINGNUMBER IN (select DOCUMENTNUMBER from TMMHEAD WHERE DOCUMENTID=:documentid)))
";

                SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes, InputValues);
                // ExceuteQuery runs the statement on this instance. Commit is not called until the
                // end of the build step, after the inserts.
                GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);

                SQL = @"DELETE FROM TCOSTINGPROCESS where COSTINGDETAILID in(Select COSTINGDETAILID FROM TCOSTINGDETAIL WHERE COSTINGID in(  Select CostingId FROM TCOSTING 
            WHERE OUID=:ouid and CostingType=:type and CostanalysisType=0
            and COSTINGNUMBER IN (select DOCUMENTNUMBER from TMMHEAD WHERE DOCUMENTID=:documentid)))
";

                SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes, InputValues);
                GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);

                SQL = @"DELETE FROM TCOSTINGMATERIAL where COSTINGDETAILID in(Select COSTINGDETAILID FROM TCOSTINGDETAIL WHERE COSTINGID in(  Select CostingId FROM TCOSTING 
            WHERE OUID=:ouid and CostingType=:type and CostanalysisType=0
            and COSTINGNUMBER IN (select DOCUMENTNUMBER from TMMHEAD WHERE DOCUMENTID=:documentid)))
";
                SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes, InputValues);
                GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);

                // Details are deleted only after all three child tables, because each of those
                // deletes located its rows through TCOSTINGDETAIL.
                SQL = @"DELETE FROM TCOSTINGDETAIL WHERE COSTINGID in(  SELECT COSTINGID FROM TCOSTING 
            WHERE OUID=:ouid and CostingType=:type and CostanalysisType=0
            and COSTINGNUMBER IN (select DOCUMENTNUMBER from TMMHEAD WHERE DOCUMENTID=:documentid))
";
                SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes, InputValues);
                GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);

                // The header goes last, because the detail delete located its rows through these
                // TCOSTING rows.
                SQL = @"DELETE FROM TCOSTING 
            WHERE OUID=:ouid and CostingType=:type and CostanalysisType=0
            and COSTINGNUMBER IN (select DOCUMENTNUMBER from TMMHEAD WHERE DOCUMENTID=:documentid)
";

                SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes, InputValues);
              GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);
              }
                // Set in either branch below. Every later roll-up uses it as the COSTINGDETAILID
                // to update, not as a TCOSTING id.
                int CostingId = 0;
                if (Flag) {
                  // Takes one id from the TCOSTING number series for the new header. The header,
                  // detail, material and process id blocks in this method are all drawn from that
                  // same series.
                  AutoNumberDTO TCostingAutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(1, "TCOSTING", LoginDTO);
                // StartNumber keeps the header id after TCostingAutoNumberDTO is reused for the
                // next reservation. The detail insert needs it as COSTINGID.
                int StartNumber = TCostingAutoNumberDTO.StartNumber;
                // Copies number, date and reference from the document head into a new header.
                // FROMDATE and TODATE span the current month. DATEDIFF(MONTH, 0, GETDATE()) counts
                // whole months from the base date, so adding that many months gives day 1. Adding
                // one more month with a day offset of -1 gives the month's last day, so a 30-day
                // month yields day 1 to day 30. If the document id matches no head row, no header
                // is written.
                SQL = @"INSERT INTO TCOSTING (COSTINGID,OUID,COSTINGTYPE,COSTANALYSISTYPE,COSTINGNUMBER,COSTINGDATE,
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
                 // costanalysistype is passed as 0 to match the filter used by the existence check
                 // and the deletes, so a later run finds this header again.
                 string[] Attributes1 = { "autoid", "ouid", "type", "costanalysistype", "userid", "documentid" };
                // The values pair by index with Attributes1. The header id comes from the first
                // reservation, and userid fills both CREATEDBYID and MODIFIEDBYID.
                object[] InputValues1 = { TCostingAutoNumberDTO.StartNumber, LoginDTO.WorkOUId, CostingType, 0, LoginDTO.UserId, ObjectId };
                  SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes1, InputValues1);
                  GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);


                // Reserves one id per TMMDETAIL line of the document, with the count query reusing
                // the first parameter pair. For example, with 3 lines and a start of 500, ids 500
                // to 502 are reserved and CostingId becomes 500.
                TCostingAutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(GenericLazyLoadingFrameDAL.TotalCountSql(CommonFunctionDAL.ChangedByNamedParam("Select Count(*) FROM TMMDETAIL WHERE DOCUMENTID=:documentid", Attributes, InputValues), LoginDTO), "TCOSTING",LoginDTO);
                 CostingId = TCostingAutoNumberDTO.StartNumber;

                // Inserts one detail per document line that has an MITEM row; inner joins drop
                // lines without one. Ids are :autoid plus ROW_NUMBER minus one, in
                // DOCUMENTDETAILID order, so the lowest line gets exactly the first reserved id
                // (500, 501, 502 in the example) and is the row CostingId points at. Material cost
                // is the item's PURCHASERATE, and material value is that rate times GOODQUANTITY.
                // All other cost columns start at 0. With no column list, the select order must
                // follow the table's column order.
                SQL = @"insert into TCOSTINGDETAIL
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
                   string[] Attributes11 = { "autoid", "costingid", "documentid" };
                  // costingid receives StartNumber, the header id. The detail id block now sits in
                  // TCostingAutoNumberDTO and fills autoid.
                  object[] InputValues11 = { TCostingAutoNumberDTO.StartNumber, StartNumber, ObjectId };
                  SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes11, InputValues11);
                  // After this insert the document's details exist. The roll-ups below still touch
                  // only the detail whose id equals CostingId.
                  GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);




                  // This count only sizes the id reservation for the material insert; no rows come
                  // from it. The CASE subqueries read MDBLEVELSETTING as a one-row settings table.
                  // SQL Server raises an error for a scalar subquery that returns more than one
                  // row.
                  SQL = @"SELECT Count(b.documentdetailid)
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

string[] Attributes2 = { "autoid", "costingid", "documentid" };
object[] InputValues2 = { TCostingAutoNumberDTO.StartNumber, StartNumber, ObjectId };
SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes2, InputValues2);
int RecordCount = GenericLazyLoadingFrameDAL.TotalCountSql(SQL, LoginDTO);
// Reserves RecordCount plus 5 ids. Material ids are :autoid plus ROW_NUMBER, starting one above
// the block start. For example, with RecordCount 4 and a start of 700, ids 700 to 708 are reserved
// and the rows receive 701 to 704.
TCostingAutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(RecordCount + 5, "TCOSTING", LoginDTO);

// Builds one material line per yarn of each line's fabric. MFABRICCONSTRUCTION expands a fabric
// into count item, colour and SKU. Each yarn is matched to indent material lines of the same
// document, count and SKU whose indent type is in class -1499999995, and whose PROCESSID is
// MDBLEVELSETTING's WARPPROCESSID for CONSTRUCTIONTYPE 0 or WEFTPROCESSID otherwise. STAGECODE
// splits on the same test into 'WARP' or 'WEFT'. Rates take the count's PURCHASERATE and process
// cost the colour's DYEINGRATE. Values here use REQUIREDQUANTITY and are recomputed from
// FINALQUANTITY during the roll-ups.
SQL = @" insert into TCOSTINGMATERIAL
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
// Every material row gets COSTINGDETAILID = CostingId, so all yarns of the document hang from that
// one detail. Inside the indent subquery, lines with INDENTDETAILDOCUMENTID not -1 take their SKU
// from the indent detail and skip the item match. Other lines take the SKU from the material line
// and need the items to match.
string[] Attributes3 = { "autoid", "costingdetailid", "documentid" };
                  object[] InputValues3 = { TCostingAutoNumberDTO.StartNumber, CostingId, ObjectId };
                  SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes3, InputValues3);
                  GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);
                  

                  // Counts fabric process rows for the document's fabrics. As with the earlier
                  // count, the result only sizes the next id block.
                  SQL = @"SELECT COUNT(d.ProcessId) 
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
                  string[] Attributes5 = { "documentid" };
                  object[] InputValues5 = { ObjectId  };
                  SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes5, InputValues5);
                  RecordCount = GenericLazyLoadingFrameDAL.TotalCountSql(SQL, LoginDTO);
                  // Process ids are likewise :autoid plus ROW_NUMBER over processid, starting one
                  // above this block's start.
                  TCostingAutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(RecordCount + 5, "TCOSTING", LoginDTO);

                // Writes process rows per document line and fabric process; the outer joins keep a
                // line even when a later join finds nothing. A process whose MPROCESS.calctype is
                // 1 or 2 expands through the fabric's distinct count/colour pairs to SKUs, giving
                // one row per yarn SKU costed at that colour's DYEINGRATE. Other processes keep
                // ITEMID and SKUID -1 and take PROCESSCHARGES. QUANTITY falls back in three steps.
                // First comes the summed FINALQUANTITY of matching indent material lines with
                // PROCESSID -1. Next comes the indent's WEAVEWIDTH for the warp process or
                // WEAVEPICK for the weft process. Last comes the line's TRANSACTIONACTUALQUANTITY.
                SQL = @"INSERT INTO TCOSTINGPROCESS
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
// costingmaterialid is -1 for every process row, so these rows attach to the detail and not to a
// material line. The report queries select process and expense rows by exactly this -1.
string[] Attributes4 = { "autoid", "costingmaterialid", "costingdetailid", "documentid" };
object[] InputValues4 = { TCostingAutoNumberDTO.StartNumber, -1, CostingId, ObjectId };
                  SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes4, InputValues4);
                  GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);




                    }
                    else {
            // Recalculate-only path: reuses the stored detail id. The query has no ORDER BY, so
            // with several details the one used is whichever the database returns first. Result[0]
            // assumes at least one row.
            SQL = @"Select CostingDetailId FROM TCOSTINGDETAIL WHERE COSTINGID in(  SELECT COSTINGID FROM TCOSTING 
            WHERE OUID=:ouid and CostingType=:type and CostanalysisType=0
            and COSTINGNUMBER IN (select DOCUMENTNUMBER from TMMHEAD WHERE DOCUMENTID=:documentid))
";
            SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes, InputValues);
            IList Result = GenericLazyLoadingFrameDAL.ExceuteSelectQuery(SQL, LoginDTO);
            // Converts the first value of the single-column result to the int id used by all
            // roll-ups.
            CostingId = Convert.ToInt32(Result[0]);
                    }
                    // Commits the deletes and inserts made through this instance. The roll-ups
                    // that follow each run on their own new instance with their own Commit.
                    GenericLazyLoadingFrameDAL.Commit();


                    // The roll-up order matters because each step reads what the last wrote. The
                    // order is: process quantities, material values, material sums into the
                    // detail, process cost into the detail, expenses into the detail, and finally
                    // the detail totals.
                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                    // Within this detail's process rows, rows with PROCESSID -1499999997 take the
                    // summed QUANTITY of its -1499999999 rows, and rows with -1499999995 take the
                    // summed QUANTITY of its -1499999998 rows. All other rows keep their own
                    // quantity. For example, -1499999999 rows of 40 and 60 set each -1499999997
                    // row to 100. If neither source process exists, both sums are NULL and the
                    // target quantities become NULL. If only one kind exists, the other sum is 0.
                    SQL = @" update 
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
         string[] Attribute6 = { "costingdetailid" };
          object[] InputValue6 = { CostingId };
          // Only the detail id is substituted here. The later roll-ups put the same integer into
          // the text with string Replace instead.
          SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attribute6, InputValue6);
          GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);
                    GenericLazyLoadingFrameDAL.Commit();

                     GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // Recomputes each material line of the detail from FINALQUANTITY, replacing the
                // REQUIREDQUANTITY-based values from the insert. For example, FINALQUANTITY 10,
                // MATERIALCOST 2.5 and MATERIALPROCESSCOST 1 (others 0) give MATERIALVALUE 25,
                // MATERIALPROCESSVALUE 10, MATERIALTOTALCOST 3.5 and MATERIALTOTALVALUE 35. SQL
                // Server evaluates every SET expression against the row as it was before the
                // update, so no assignment here sees another's new value.
                SQL = @"update TCOSTINGMATERIAL 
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
                TOTALVALUE=(MATERIALCOST*FINALQUANTITY+MaterialChargesCOST*FINALQUANTITY+MaterialChargesCOST*FINALQUANTITY+MATERIALExpenseCOST*FINALQUANTITY-MaterialRevenue*FINALQUANTITY)+PROCESSCOST*FINALQUANTITY+CHARGESCOST*FINALQUANTITY+ExpenseCOST*FINALQUANTITY-REVENUE*FINALQUANTITY,

                ProjectedTOTALCOST=(MATERIALPROJECTEDCOST+MATERIALPROJECTEDPROCESSCOST+MaterialChargesCOST+MATERIALExpenseCOST-MaterialRevenue)+PROJECTEDPROCESSCOST+CHARGESCOST+ExpenseCOST-REVENUE,
                ProjectedTOTALVALUE=(MATERIALPROJECTEDCOST*FINALQUANTITY+MATERIALPROJECTEDPROCESSCOST*FINALQUANTITY+MaterialChargesCOST*FINALQUANTITY+MATERIALExpenseCOST*FINALQUANTITY-MaterialRevenue*FINALQUANTITY)+PROJECTEDPROCESSCOST*FINALQUANTITY+CHARGESCOST*FINALQUANTITY+ExpenseCOST*FINALQUANTITY-REVENUE*FINALQUANTITY
            where 1=1 and costingDETAILID=:costingdetailid
";

              // Replaces every :costingdetailid in the text with the integer id. The value is a
              // plain number, so it needs no quoting.
              SQL = SQL.Replace(":costingdetailid", CostingId.ToString());
              GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);
                    GenericLazyLoadingFrameDAL.Commit();




               GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
              // Sets the detail's current and projected material cost and value to the sums over
              // its material lines, and zeroes every other cost column. This clears any result of
              // an earlier run, so the later steps start from 0. For example, lines with
              // MATERIALVALUE 35 and 15 give 50. Because of the join to the grouped subquery, a
              // detail with no material lines is not updated and keeps its insert-time values.
              SQL = @" Update 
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
              SQL = SQL.Replace(":costingdetailid", CostingId.ToString());
              GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);
                    GenericLazyLoadingFrameDAL.Commit();



                     GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                    // PROCESSCOST and PROCESSVALUE both become the sum of AVAILABLECOST × QUANTITY
                    // over the detail's process rows, and the projected pair likewise uses
                    // PROJECTEDCOST. PROCESSCOST therefore holds a total, not a rate. For example,
                    // rows 3 × 100 and 2 × 50 give 400. The subquery groups every detail in the
                    // table; the outer filter limits the update to this one.
                    SQL = @" UPDATE TCOSTINGDETAIL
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
              SQL = SQL.Replace(":costingdetailid", CostingId.ToString());
              GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);
                    GenericLazyLoadingFrameDAL.Commit();





                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                    // Expense cost and value both become the summed Cost of the detail's TYPE 0
                    // expense rows. A rebuild has just deleted those rows, so rows are only found
                    // in recalculate-only mode, such as after BudgetUpdating has inserted them.
                    // With no rows, the inner join skips the detail and the zeroes from the
                    // material roll-up stay.
                    SQL = @"  UPDATE TCOSTINGDETAIL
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
              SQL = SQL.Replace(":costingdetailid", CostingId.ToString());
              GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);
                    GenericLazyLoadingFrameDAL.Commit();




                     GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                 // Final totals from the value columns set above. For example, MATERIALVALUE 50,
                 // PROCESSVALUE 400 and ExpenseVALUE 30, with all others 0, give
                 // MATERIALTOTALVALUE 50 and TOTALVALUE 480. The cost-side total columns are not
                 // touched here and keep the 0 from the material roll-up.
                 SQL = @"update 
             TCOSTINGDETAIL Set
             MATERIALTOTALVALUE=MATERIALVALUE+MATERIALPROCESSVALUE+MATERIALChargesVALUE+MATERIALExpenseVALUE-MaterialTOTalRevenue,
             MATERIALPROJECTEDTOTALVALUE=MATERIALPROJECTEDVALUE+MATERIALPROJECTEDPROCESSVALUE+MATERIALChargesVALUE+MATERIALExpenseVALUE-MaterialTOTalRevenue,

             TOTALVALUE=MATERIALVALUE+MATERIALPROCESSVALUE+MATERIALChargesVALUE+MATERIALExpenseVALUE-MaterialTOTalRevenue+PROCESSVALUE+CHARGESVALUE+ExpenseVALUE-TOTALREVENUE,
             ProjectedTOTALVALUE=MATERIALPROJECTEDVALUE+MATERIALPROJECTEDPROCESSVALUE+MATERIALChargesVALUE+MATERIALExpenseVALUE-MaterialTOTalRevenue+PROJECTEDPROCESSVALUE+CHARGESVALUE+ExpenseVALUE-TOTALREVENUE
            where COSTINGDETAILID=:costingdetailid
";
              SQL = SQL.Replace(":costingdetailid", CostingId.ToString());
              GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);
                    GenericLazyLoadingFrameDAL.Commit();

                }//Current If is complete


                 
                // CostingType 2 branch. It follows the same delete, insert and roll-up pattern as
                // type 0. Prices come from the costing given by StandardCostingId and from
                // transactions sharing the document's ALLOCATIONID.
                if (CostingType == 2)
                {
                  GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                     // Same parameter pairing, existence check and Flag rules as the type 0
                     // branch, here keyed on CostingType 2.
                     string[] Attributes = { "ouid", "type", "documentid" };
                    object[] InputValues = { LoginDTO.WorkOUId, CostingType, ObjectId };
                    SQL = @"Select Count(*) FROM TCOSTING
            WHERE OUID =:ouid and CostingType=:type and CostanalysisType=0
            and COSTINGNUMBER IN(select DOCUMENTNUMBER from TMMHEAD WHERE DOCUMENTID =:documentid)
";

              SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes, InputValues);
              int count = GenericLazyLoadingFrameDAL.TotalCountSql(SQL, LoginDTO);

              bool Flag = false;
              if (count > 0) 
              {
                if (OverwriteMethod == 0) 
                {
                  Flag = true;
                }
                else 
                {
                  Flag = false;
                }
              }
              else 
              {
                if (OverwriteMethod == 0) 
                {
                  Flag = true;
                }
                else 
                {
                  throw new NotFoundException("Posting is not done first do posting");
                }
              }
              // Deletes in the same child-first order as in the type 0 branch, for the same
              // reason.
              if (Flag) {
                SQL = @"DELETE FROM TCOSTINGEXPENSE where COSTINGDETAILID in(Select COSTINGDETAILID FROM TCOSTINGDETAIL WHERE COSTINGID in(  Select CostingId FROM TCOSTING 
            WHERE OUID=:ouid and CostingType=:type and CostanalysisType=0
            and COSTINGNUMBER IN (select DOCUMENTNUMBER from TMMHEAD WHERE DOCUMENTID=:documentid)))
";

                SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes, InputValues);
                GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);

                SQL = @"DELETE FROM TCOSTINGPROCESS where COSTINGDETAILID in(Select COSTINGDETAILID FROM TCOSTINGDETAIL WHERE COSTINGID in(  Select CostingId FROM TCOSTING 
            WHERE OUID=:ouid and CostingType=:type and CostanalysisType=0
            and COSTINGNUMBER IN (select DOCUMENTNUMBER from TMMHEAD WHERE DOCUMENTID=:documentid)))
";

                SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes, InputValues);
                GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);

                SQL = @"DELETE FROM TCOSTINGMATERIAL where COSTINGDETAILID in(Select COSTINGDETAILID FROM TCOSTINGDETAIL WHERE COSTINGID in(  Select CostingId FROM TCOSTING 
            WHERE OUID=:ouid and CostingType=:type and CostanalysisType=0
            and COSTINGNUMBER IN (select DOCUMENTNUMBER from TMMHEAD WHERE DOCUMENTID=:documentid)))
";
                SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes, InputValues);
                GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);

                SQL = @"DELETE FROM TCOSTINGDETAIL WHERE COSTINGID in(  SELECT COSTINGID FROM TCOSTING 
            WHERE OUID=:ouid and CostingType=:type and CostanalysisType=0
            and COSTINGNUMBER IN (select DOCUMENTNUMBER from TMMHEAD WHERE DOCUMENTID=:documentid))
";
                SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes, InputValues);
                GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);

                SQL = @"DELETE FROM TCOSTING 
            WHERE OUID=:ouid and CostingType=:type and CostanalysisType=0
            and COSTINGNUMBER IN (select DOCUMENTNUMBER from TMMHEAD WHERE DOCUMENTID=:documentid)
";

                SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes, InputValues);
              GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);
              }
                int CostingId = 0;
                if (Flag) {
                  // The header id and header insert are the same as for type 0; only the :type
                  // value differs.
                  AutoNumberDTO TCostingAutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(1, "TCOSTING", LoginDTO);
                int StartNumber = TCostingAutoNumberDTO.StartNumber;
                SQL = @"INSERT INTO TCOSTING (COSTINGID,OUID,COSTINGTYPE,COSTANALYSISTYPE,COSTINGNUMBER,COSTINGDATE,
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
                 string[] Attributes1 = { "autoid", "ouid", "type", "costanalysistype", "userid", "documentid" };
                object[] InputValues1 = { TCostingAutoNumberDTO.StartNumber, LoginDTO.WorkOUId, CostingType, 0, LoginDTO.UserId, ObjectId };
                  SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes1, InputValues1);
                  GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);


                // Same one-id-per-line reservation as type 0. CostingId again becomes the first
                // detail id, which the lowest DOCUMENTDETAILID receives.
                TCostingAutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(GenericLazyLoadingFrameDAL.TotalCountSql(CommonFunctionDAL.ChangedByNamedParam("Select Count(*) FROM TMMDETAIL WHERE DOCUMENTID=:documentid", Attributes, InputValues), LoginDTO), "TCOSTING",LoginDTO);
                 CostingId = TCostingAutoNumberDTO.StartNumber;

                     // Each detail carries two pricings side by side. The 'current' columns
                     // (MATERIALCOST, the MATERIALPROCESS, MATERIALTOTAL and PROCESS pairs, and
                     // TOTALCOST/TOTALVALUE) are copied from the projected columns of the standard
                     // costing's detail with the same item and SKU. MATERIALPROJECTEDCOST takes
                     // today's PURCHASERATE. When no standard detail matches, the outer join
                     // leaves the copied columns NULL.
                     SQL = @"   insert into TCOSTINGDETAIL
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

                  string[] Attributes11 = { "autoid", "costingid", "documentid","standardcostingid" };
                  // standardcostingid is the extra pair compared with type 0, and it is what the
                  // outer join above filters on.
                  object[] InputValues11 = { TCostingAutoNumberDTO.StartNumber, StartNumber, ObjectId ,StandardCostingId};
                  SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes11, InputValues11);
                  GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);




                  SQL = @"SELECT Count(b.documentdetailid)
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

string[] Attributes2 = { "autoid", "costingid", "documentid" };
object[] InputValues2 = { TCostingAutoNumberDTO.StartNumber, StartNumber, ObjectId };
SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes2, InputValues2);
int RecordCount = GenericLazyLoadingFrameDAL.TotalCountSql(SQL, LoginDTO);
// Material id block sized and offset as in type 0.
TCostingAutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(RecordCount + 5, "TCOSTING", LoginDTO);

// The yarn expansion and indent matching follow the type 0 insert, but prices come from two
// outside sources. costingmaterial is the standard costing's material line with the same count,
// SKU and stage code, and its projected figures fill the 'current' columns. stkledger supplies the
// highest POSTEDCOST per item and SKU, found through lots of documents sharing this document's
// ALLOCATIONID, and fills the projected rates, defaulting to 0. The closing WHERE compares
// CALCULATEDQUANTITY with the standard line's value, so a yarn without a matching standard line
// yields no row.
SQL = @" insert into TCOSTINGMATERIAL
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

	             distinct a.DOCUMENTID, max(stkmin.POSTEDCOST) POSTEDCOST,stkmin.ITEMID,outdetail.SKUID,sum(detail.GOODQUANTITY) GOODQUANTITY --Commnted and added on 28th Sep 2015 the top line for bug pint 10235 after discussion with Ravi Sir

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

             --#region Commneted and Added By Arun same like Budget as per the Bug point 9620
                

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
// ouid restricts the lot-detail transaction types inside stkledger to the user's OU.
string[] Attributes3 = { "autoid", "costingdetailid", "documentid" ,"standardcostingid","ouid","periodid"};
                  object[] InputValues3 = { TCostingAutoNumberDTO.StartNumber, CostingId, ObjectId,StandardCostingId,LoginDTO.WorkOUId,LoginDTO.WorkPeriodId};
                  SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes3, InputValues3);
                  GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);
                  

                  SQL = @"SELECT COUNT(d.ProcessId) 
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
                  string[] Attributes5 = { "documentid" };
                  object[] InputValues5 = { ObjectId  };
                  SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes5, InputValues5);
                  RecordCount = GenericLazyLoadingFrameDAL.TotalCountSql(SQL, LoginDTO);
                  // Process id block sized and offset as in type 0.
                  TCostingAutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(RecordCount + 5, "TCOSTING", LoginDTO);

                // One row per fabric process, grouped by process and, for -1500000000, also by the
                // item of the linked detail. Each of the five process ids has its own join chain.
                // The chain finds documents with the same ALLOCATIONID whose transaction type
                // carries that PROCESSID, class -1399999936 and the user's OU. Their GOODQUANTITY
                // sums into QUANTITY, and their ITEMNETVALUE sums into PROJECTEDCOST, COST and
                // TotalCOST. AVAILABLECOST is the standard costing's summed PROJECTEDCOST ×
                // QUANTITY for the same process, with -1500000000 kept separate from the rest.
                SQL = @"INSERT INTO TCOSTINGPROCESS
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

        // The two CASE tests at the end of the statement keep only the five listed process ids,
        // since any other PROCESSID yields NULL and is dropped. For -1500000000, they also require
        // a linked detail with an ITEMID. For example, a fabric with processes -1500000000 and
        // -1499999993 and one linked item gives a single row, for -1500000000 carrying that
        // ITEMID.
        string[] Attributes4 = { "autoid", "costingmaterialid", "costingdetailid", "documentid","ouid","periodid","standardcostingid"};

         // costingmaterialid is again -1, so these rows attach only to the detail.
         object[] InputValues4 = { TCostingAutoNumberDTO.StartNumber, -1,  CostingId, ObjectId,LoginDTO.WorkOUId,LoginDTO.WorkPeriodId,StandardCostingId };

                  SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes4, InputValues4);
                  GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);

                }
                else 
                {
                  SQL = @"Select CostingDetailId FROM TCOSTINGDETAIL WHERE COSTINGID in(  SELECT COSTINGID FROM TCOSTING 
            WHERE OUID=:ouid and CostingType=:type and CostanalysisType=0
            and COSTINGNUMBER IN (select DOCUMENTNUMBER from TMMHEAD WHERE DOCUMENTID=:documentid))
";
                  // Recalculate-only lookup, same query and first-row rule as in type 0.
                  SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes, InputValues);
                  IList Result = GenericLazyLoadingFrameDAL.ExceuteSelectQuery(SQL, LoginDTO);
                  CostingId = Convert.ToInt32(Result[0]);
                }
                GenericLazyLoadingFrameDAL.Commit();


                     GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                     // Same quantity carry-over between process rows as in type 0. Here the source
                     // quantities are summed GOODQUANTITY from the linked transactions.
                     SQL = @" update 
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
         string[] Attribute6 = { "costingdetailid" };
          object[] InputValue6 = { CostingId };
          SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attribute6, InputValue6);
          GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);
                    GenericLazyLoadingFrameDAL.Commit();


                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // The type 2 recompute leaves MATERIALVALUE, MATERIALPROCESSVALUE and PROCESSVALUE
                // as copied from the standard costing. It recomputes only the projected and
                // remaining values from FINALQUANTITY. For example, FINALQUANTITY 10 and
                // MATERIALPROJECTEDCOST 3 give MATERIALPROJECTEDVALUE 30, while MATERIALVALUE
                // keeps whatever the standard line held.
                SQL = @"update TCOSTINGMATERIAL 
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

              SQL = SQL.Replace(":costingdetailid", CostingId.ToString());
              GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);
                    GenericLazyLoadingFrameDAL.Commit();




               GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
              // Sums material lines into the detail as in type 0, also carrying
              // MATERIALPROCESSCOST and MATERIALPROCESSVALUE. PROCESSCOST and PROCESSVALUE are not
              // assigned, so the detail keeps the values copied from the standard costing at
              // insert.
              SQL = @" Update 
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
              SQL = SQL.Replace(":costingdetailid", CostingId.ToString());
              GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);
                    GenericLazyLoadingFrameDAL.Commit();



                     GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                    // Only the projected process pair is set, from the detail's summed
                    // PROJECTEDCOST with no quantity factor. In this branch that column already
                    // holds summed ITEMNETVALUE, a value rather than a rate. For example, rows of
                    // 1200 and 800 give 2000.
                    SQL = @" UPDATE TCOSTINGDETAIL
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
              SQL = SQL.Replace(":costingdetailid", CostingId.ToString());
              GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);
                    GenericLazyLoadingFrameDAL.Commit();





                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                    // Expense roll-up identical to type 0.
                    SQL = @"  UPDATE TCOSTINGDETAIL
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
              SQL = SQL.Replace(":costingdetailid", CostingId.ToString());
              GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);
                    GenericLazyLoadingFrameDAL.Commit();




                     GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                 // Same total formulas as type 0. Here the current side draws on standard-costing
                 // values and the projected side on posted transaction values, so TOTALVALUE and
                 // ProjectedTOTALVALUE are built from those two sources.
                 SQL = @"update 
             TCOSTINGDETAIL Set
             MATERIALTOTALVALUE=MATERIALVALUE+MATERIALPROCESSVALUE+MATERIALChargesVALUE+MATERIALExpenseVALUE-MaterialTOTalRevenue,
             MATERIALPROJECTEDTOTALVALUE=MATERIALPROJECTEDVALUE+MATERIALPROJECTEDPROCESSVALUE+MATERIALChargesVALUE+MATERIALExpenseVALUE-MaterialTOTalRevenue,

             TOTALVALUE=MATERIALVALUE+MATERIALPROCESSVALUE+MATERIALChargesVALUE+MATERIALExpenseVALUE-MaterialTOTalRevenue+PROCESSVALUE+CHARGESVALUE+ExpenseVALUE-TOTALREVENUE,
             ProjectedTOTALVALUE=MATERIALPROJECTEDVALUE+MATERIALPROJECTEDPROCESSVALUE+MATERIALChargesVALUE+MATERIALExpenseVALUE-MaterialTOTalRevenue+PROJECTEDPROCESSVALUE+CHARGESVALUE+ExpenseVALUE-TOTALREVENUE
            where COSTINGDETAILID=:costingdetailid
";
              SQL = SQL.Replace(":costingdetailid", CostingId.ToString());
              GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);
                    GenericLazyLoadingFrameDAL.Commit();

                }

            }
          catch (Exception ExceptionObj) 
            {
                // Only the instance in use at the failure is rolled back. Earlier instances have
                // already had Commit called.
                if (GenericLazyLoadingFrameDAL != null) 
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ExceptionObj;
           }
            finally 
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Reads one stored costing back as JSON. The result is header rows, with the first header
        /// carrying detail lines for one item, each with its material lines and their material
        /// detail lines, plus process and expense lists. A costing id must be supplied, and the
        /// item is taken from that costing. FirstNumber and MaxResult go to every query, so each
        /// list, child lists included, is paged independently.
        /// </summary>
        public string GetBudgetReport(CriteriaDTO CriteriaDTO, int FirstNumber, int MaxResult, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // Starting values: item -1 and costing 0. A costing value that is still 0 after
                // the scan means none was supplied.
                int TempRecordId = -1; // Like Item
                int LotRecordid = 0;
                if (CriteriaDTO != null)
                {
                    // Scans every section and attribute. Names match case-insensitively on
                    // 'itemid' and 'costingid', and a later match overwrites an earlier one.
                    // FieldValue must convert to an int, or Convert.ToInt32 throws.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemid")
                            {
                                TempRecordId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "costingid")
                            {
                                LotRecordid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }
                else
                {
                    // A null criteria object is rejected before anything is queried.
                    throw new NotFoundException(ExceptionMessages.UNIB0077);
                }

                // Any item id from the criteria is always replaced here. The item becomes the
                // first one CostingDAL.CostingItem returns for the costing, or -1 when it returns
                // none. With -1, the item-filtered queries below return no rows.
                if (LotRecordid != 0)
                {
                    // Resolves through the alias declared for
                    // TalraVia.CustomCode.Costing.CostingDAL.
                    ICostingDAL CostingDAL = new CostingDAL();
                    List<ItemPicklistDTO> Item = CostingDAL.CostingItem(LotRecordid, LoginDTO);
                    if (Item.Count > 0)
                    {
                        TempRecordId = Item[0].ItemPicklistId;
                    }
                    else
                    {
                        TempRecordId = -1;
                    }
                }
                else
                {
                    throw new NotFoundException("CostingId must be supplied..");
                }

                // Created only after the checks, so a missing costing id throws with no DAL to
                // roll back.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // These three pairs serve all six report queries, whether or not a given query
                // uses every name.
                string[] Attributes = { "itemid", "ouid", "costingid" };
                object[] InputValues = { TempRecordId, LoginDTO.WorkOUId, LotRecordid };


                // One header row per detail of the costing for that item. CostingReportDTOs can
                // therefore hold several rows, though only the first receives the nested lists.
                string SQL = @"SELECT a.COSTINGNUMBER AS CostingNumber,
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

                SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes, InputValues);
                IList<TCostingReportDTO> CostingReportDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<TCostingReportDTO>(SQL, LoginDTO, FirstNumber, MaxResult);
                string JsonData = "";
                // With no header rows, the empty list is serialized and none of the child queries
                // run.
                if (CostingReportDTOs.Count > 0)
                {


                    // One row per detail line for the item. Per-unit figures divide stored values
                    // by the detail QUANTITY, so TOTALVALUE 1450 over QUANTITY 100 gives 14.5. The
                    // All columns repeat the Current ones, and the Previous columns are fixed at
                    // 0. sub follows chained TALLOCATION rows to sales invoice lines and gives a
                    // quantity-weighted rate: 10 at 5 plus 30 at 7 gives (50 + 210) / 40 = 6.5.
                    // Act is joined on 1=1 and adds, to every row, the expense total of the
                    // same-numbered COSTINGTYPE 0 costing in the OU.
                    SQL = @" SELECT          Item.ITEMID                                            AS ItemId,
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

                    SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes, InputValues);
                    IList<TCostingDetailReportDTO> TCostingDetailReportDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<TCostingDetailReportDTO>(SQL, LoginDTO, FirstNumber, MaxResult);



                    // Material lines of the costing's details for the item. Each carries
                    // FilterItemId and FilterSkuId from its detail so it can be attached in
                    // memory. Values are again divided by the detail QUANTITY. The inner joins to
                    // MSKU, MCOLOR and MUOM drop any line whose SKU, colour or UOM has no master
                    // row, including lines stored with UOMID -1 unless MUOM has a row with that
                    // id.
                    SQL = @"  SELECT  b.ITEMID                                        AS FilterItemId,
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

                    SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes, InputValues);
                    List<TCostingMaterialReportDTO> TCostingMaterialReportDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<TCostingMaterialReportDTO>(SQL, LoginDTO, FirstNumber, MaxResult);






                    // Material detail rows per count, with the colour's DYEINGRATE as ProcessCost.
                    // There is no UOM join here, and rows are later attached to materials by
                    // count, SKU and stage code.
                    SQL = @" SELECT c.ITEMID                               AS FilterItemId,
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
                    SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes, InputValues);
                    List<TCostingMaterialDetailReportDTO> TCostingMaterialDetailReportDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<TCostingMaterialDetailReportDTO>(SQL, LoginDTO, FirstNumber, MaxResult);

                    // Process rows tied to details (COSTINGMATERIALID -1). The inner joins to
                    // MITEM and MSKU need master rows for whatever ITEMID and SKUID hold, -1
                    // included. Type is 0 for ITEMID -1 and 1 otherwise. sub totals the
                    // -1499999999 and -1499999998 rows across all details of the costing, and as a
                    // one-row cross join it repeats those six totals on every row.
                    SQL = @"SELECT process.PROCESSID   AS ProcessId,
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


                    SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes, InputValues);
                    IList<TCostingProcessReportDTO> TCostingProcessReportDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<TCostingProcessReportDTO>(SQL, LoginDTO, FirstNumber, MaxResult);


                    // Expense rows at detail level only: no material or process link, and
                    // EXPENSETYPE 0. Cost head and currency names are joined in, so rows without
                    // those master rows drop out.
                    SQL = @"SELECT d.PARTICULARS         AS ExpenseName,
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

                    SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes, InputValues);
                    IList<TCostingExpenseReportDTO> TCostingExpenseReportDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<TCostingExpenseReportDTO>(SQL, LoginDTO, FirstNumber, MaxResult);

                    // Attaches to each detail the material lines whose FilterItemId and
                    // FilterSkuId equal its ItemId and SkuId. A detail whose SKU has no MSKU row
                    // reports SkuId -1, so it matches only materials with FilterSkuId -1.
                    for (int i = 0; i < TCostingDetailReportDTOs.Count; i++)
                    {
                        List<TCostingMaterialReportDTO> CostingMaterialArray = TCostingMaterialReportDTOs.FindAll(delegate(TCostingMaterialReportDTO DTO)
                        {
                            return DTO.FilterItemId == TCostingDetailReportDTOs[i].ItemId && DTO.FilterSkuId == TCostingDetailReportDTOs[i].SkuId;
                        });
                        TCostingDetailReportDTOs[i].CostingMaterialArray = CostingMaterialArray;
                    }

                    // Second pass: attaches material detail rows to each material line by count
                    // id, SKU id and stage code, the last compared case-insensitively. A null
                    // StageCode on either side makes ToLower throw.
                    for (int i = 0; i < TCostingDetailReportDTOs.Count; i++)
                    {
                        for (int j = 0; j < TCostingDetailReportDTOs[i].CostingMaterialArray.Count; j++)
                        {
                            List<TCostingMaterialDetailReportDTO> CostingMaterialDetailArray = TCostingMaterialDetailReportDTOs.FindAll(delegate(TCostingMaterialDetailReportDTO DTO)
                            {
                                return DTO.FilterItemId == TCostingDetailReportDTOs[i].CostingMaterialArray[j].CountId && DTO.FilterSkuId == TCostingDetailReportDTOs[i].CostingMaterialArray[j].SkuId && DTO.StageCode.ToLower() == TCostingDetailReportDTOs[i].CostingMaterialArray[j].StageCode.ToLower();
                            });
                            TCostingDetailReportDTOs[i].CostingMaterialArray[j].CostingMaterialDetailArray = CostingMaterialDetailArray;
                        }
                    }

                    // Only the first header row gets the nested lists; any further header rows are
                    // serialized without them.
                    CostingReportDTOs[0].CostingDetailArray = TCostingDetailReportDTOs;
                    CostingReportDTOs[0].CostingProcessArray = TCostingProcessReportDTOs;
                    CostingReportDTOs[0].CostingExpenseArray = TCostingExpenseReportDTOs;


                    // Both branches call Commit after their reads, before the JSON is returned.
                    JsonData = CommonFunctionDAL.SerializeJosn(CostingReportDTOs);
                    GenericLazyLoadingFrameDAL.Commit();
                }
                else
                {
                    JsonData = CommonFunctionDAL.SerializeJosn(CostingReportDTOs);
                    GenericLazyLoadingFrameDAL.Commit();

                }
                return JsonData;


            }
            catch (Exception ExceptionObj)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ExceptionObj;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Forwards to CostingDAL.PurchaseCost and returns its list as JSON. No DAL transaction is
        /// opened here, and errors are rethrown.
        /// </summary>
        public string PurchaseCost(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {

                ICostingDAL CostingDAL = new CostingDAL();
                List<PurchaseCostDTO> PurchaseCostDTO = CostingDAL.PurchaseCost(CriteriaDTO, LoginDTO);
                return CommonFunctionDAL.SerializeJson(PurchaseCostDTO);

            }
            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Costing picklist from CostingDAL, serialized to JSON. CostingDAL is constructed before
        /// the try, outside its catch.
        /// </summary>
        public string CostingSelectlist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            ICostingDAL CostingDAL = new CostingDAL();
            try
            {
                IEnumerable<CostingPicklistDTO> CostingPicklistDTO = CostingDAL.CostingSelectlist(CriteriaDTO, LoginDTO);
                return CommonFunctionDAL.SerializeJson(CostingPicklistDTO);

            }
            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
            finally
            {
                CommonFunctionDAL = null;
                CostingDAL = null;
            }
        }
        /// <summary>
        /// Cost head set picklist forwarded to CostingDAL and serialized, with no transaction of
        /// its own.
        /// </summary>
        public string CostHeadSetSelectlist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                ICostingDAL CostingDAL = new CostingDAL();
                List<CostHeadSetPicklistDTO> CostHeadSetPicklistDTO = CostingDAL.CostHeadSetPicklist(CriteriaDTO, LoginDTO);
                return CommonFunctionDAL.SerializeJson(CostHeadSetPicklistDTO);

            }
            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Loads the cost head set with the given id through CostingDAL and returns the list as
        /// JSON.
        /// </summary>
        public string GetCostHeadSet(int CostHeadSetId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                ICostingDAL CostingDAL = new CostingDAL();
                List<CostHeadSetDTO> CostHeadSetDTO = CostingDAL.GetCostHeadSet(CostHeadSetId, LoginDTO);
                return CommonFunctionDAL.SerializeJson(CostHeadSetDTO);

            }
            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Saves edits to one costing detail, then recalculates. It deletes the detail's expenses,
        /// inserts the supplied ones with fresh ids, and sets projected rates on matching material
        /// and process rows. It then calls BudgetPosting with OverwriteMethod 1, which keeps stored
        /// rows and reruns only the roll-ups. Every statement commits on its own instance, so the
        /// rollback in the catch reaches only the current one. Returns 'Details Updated' on
        /// success.
        /// </summary>
        public string BudgetUpdating(CostingDTO CostingDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Result = "Details Updated";
                string SQL = "";

                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);
               //Expense Part

                string[] Attributes = { "costingdetailid"};
                  object[] InputValues = { CostingDTO.CostingDetailId };
                  // Clears all expenses of the detail first, so the supplied list replaces the
                  // stored one instead of adding to it. An empty CostExpancesDTO list leaves the
                  // detail with no expenses.
                  SQL = @"DELETE FROM TCOSTINGEXPENSE where COSTINGDETAILID in(:costingdetailid)
";
                  SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attributes, InputValues);
                  GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);
                  GenericLazyLoadingFrameDAL.Commit();
                  GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                  // Reserves list size plus 5 ids. Row i uses StartNumber + i, so 3 expenses with
                  // a start of 900 get 900, 901 and 902.
                  int size = CostingDTO.CostExpancesDTO.Count;
                  AutoNumberDTO TCostingAutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(size + 5, "TCOSTING", LoginDTO);

                  for (int i = 0; i < CostingDTO.CostExpancesDTO.Count; i++)
                  {
                      GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                      // Uses positional VALUES with no column list, so the order must follow
                      // TCOSTINGEXPENSE's columns. :particulars sits inside quotes in the SQL
                      // text, which is why single quotes in Particulars are doubled before
                      // substitution: it's becomes it''s.
                      SQL = @"INSERT INTO TCOSTINGEXPENSE VALUES( :autoid,-1,:costingdetailid,-1,0,0,':particulars',:number,:rate,-1,0,:currency,:conversion,:cost,:headid)
";
                      string[] Attribute = { "autoid", "costingdetailid", "particulars", "number", "rate", "currency", "conversion", "cost", "headid" };
                      // Values pair by index with Attribute. A null Particulars stays null instead
                      // of calling Replace.
                      object[] InputValue = { TCostingAutoNumberDTO.StartNumber+i, CostingDTO.CostingDetailId, CostingDTO.CostExpancesDTO[i].Particulars == null ? null : CostingDTO.CostExpancesDTO[i].Particulars.Replace("'", "''"), CostingDTO.CostExpancesDTO[i].Number, CostingDTO.CostExpancesDTO[i].Rate, CostingDTO.CostExpancesDTO[i].CurrencyId, CostingDTO.CostExpancesDTO[i].CurrencyConversion, CostingDTO.CostExpancesDTO[i].Cost, CostingDTO.CostExpancesDTO[i].CostHeadId};
                      SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attribute, InputValue);
                      GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);
                      GenericLazyLoadingFrameDAL.Commit();
                  }


                  // Sets the projected rate on the detail's material lines with the given item and
                  // SKU. MATERIALPROJECTEDVALUE uses each row's own Finalquantity, so rate 4 × 25
                  // gives 100. A pair with no matching line updates nothing and raises no error.
                  for (int i = 0; i < CostingDTO.CostPurchaseDTO.Count; i++)
                  {
                      GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                      SQL = @"update TCOSTINGMATERIAL 
            set 
                PROJECTEDRATE=:projectedrate,MATERIALPROJECTEDCOST=:projectedrate,MATERIALPROJECTEDVALUE=:projectedrate*Finalquantity
            WHERE COSTINGDETAILID=:costingdetailid
                AND  ITEMID=:itemid
                AND  SKUID=:skuid
";

                      string[] Attribute = { "costingdetailid", "projectedrate", "itemid", "skuid" };
                      object[] InputValue = { CostingDTO.CostingDetailId, CostingDTO.CostPurchaseDTO[i].ProjectedCost, CostingDTO.CostPurchaseDTO[i].ItemId, CostingDTO.CostPurchaseDTO[i].SKUId };
                      SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attribute, InputValue);
                      GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);
                      GenericLazyLoadingFrameDAL.Commit();

                  }

                  // Sets PROJECTEDCOST on process rows matching detail, process, item and SKU.
                  // Rows stored with ITEMID and SKUID -1 match only when -1 is passed for both.
                  for (int i = 0; i < CostingDTO.CostProcessDTO.Count; i++)
                  {
                      GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                      SQL = @"update TCOSTINGPROCESS 
                set 
                    PROJECTEDCOST=:projectedrate
                WHERE COSTINGDETAILID=:costingdetailid
                    AND  PROCESSID=:processid
                    AND  ITEMID=:itemid
                    AND  SKUID=:skuid
";

                      string[] Attribute = { "costingdetailid", "projectedrate", "itemid", "skuid", "processid" };
                      object[] InputValue = { CostingDTO.CostingDetailId, CostingDTO.CostProcessDTO[i].ProjectedCost, CostingDTO.CostProcessDTO[i].ItemId, CostingDTO.CostProcessDTO[i].SKUId, CostingDTO.CostProcessDTO[i].ProcessId };
                      SQL = CommonFunctionDAL.ChangedByNamedParam(SQL, Attribute, InputValue);
                      GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO);
                      GenericLazyLoadingFrameDAL.Commit();

                  }

                  // OverwriteMethod 1 keeps the edited rows and reruns the roll-ups, so the new
                  // rates and expenses reach the detail totals. It throws if the document has no
                  // costing of this type. The roll-ups target the detail id BudgetPosting looks up
                  // for the document, not CostingDTO.CostingDetailId directly. The default
                  // StandardCostingId of -1 is never read on this path.
                  BudgetPosting(CostingDTO.DocumentId, CostingDTO.CostingType, 1, LoginDTO);
     


                return Result;
            }
            catch (Exception ExceptionObj)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();

                }

                throw ExceptionObj;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionDAL = null;
            }

            
        }
        /// <summary>
        /// With Count false, returns the report page as JSON. With Count true, makes the same DAL
        /// call and returns only the first row's NumberOfRecords as text, for example "42". The
        /// Count path needs at least one row, because an empty list makes the indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public string GetMISReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
           
            ICostingDAL CostingDAL = new CostingDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();

            try
            {
                string JSON = "";
                if (Count == false)
                {
                    List<MISReportDTO> MISReportDTO = CostingDAL.GetMISReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    JSON = CommonFunctionDAL.SerializeJson(MISReportDTO);
                }
                else
                {
                    List<MISReportDTO> MISReportDTO = CostingDAL.GetMISReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    JSON = MISReportDTO[0].NumberOfRecords.ToString();
                }

                return JSON;

            }
            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
            finally
            {
                CostingDAL = null;
                CommonFunctionDAL = null;
            }
        }
        #endregion
    }
}

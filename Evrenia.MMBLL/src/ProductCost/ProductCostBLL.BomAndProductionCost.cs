/*
 * Recomputes rolled-up material, process, charges and revenue costs in MPRODUCTCOST for one cost
 * analysis and operating unit by walking bill-of-materials levels from the highest level number
 * down, so each parent reads costs its components already received. The single private method
 * first refreshes statistics and zeroes the material columns of make items, then runs one
 * set-based UPDATE per level, each through a fresh data-access instance committed on its own. When
 * the material cost type is 2 it then runs one T-SQL script that derives actual in-house and
 * subcontract process costs from production and stock ledger records and rolls actual material
 * costs level by level through production details. Values reach the SQL by text substitution of
 * :name markers.
 */
using System;
using System.Linq;
using TalraVia;
using System.Data.Odbc;
using System.Data.SqlClient;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode;

using System.ServiceModel;
using System.Transactions;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
namespace Evrenia.MMBLL.ProductCost
{
  public partial class ProductCostBLL : IProductCostBLL
  {
    /// <summary>
    /// CostingType filters MPRODUCTCOST.TYPE, while CostAnalysisId and LoginDTO.WorkOUId select the
    /// rows touched. GenericLazy is only used to read the maximum BOM level; every write goes
    /// through instances created inside this method. Exceptions reach the caller after the current
    /// instance is rolled back.
    /// </summary>
    private void UpdateMaterialCostBOMAndProductionChanged(int MaterialCostType, int CostingType, string FromDate, string ToDate, int CostAnalysisId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy)
    {
      // GenericLazyLoadingFrameDAL always holds the most recently created unit of work; the catch
      // block rolls back only that one, so steps committed earlier are kept.
      IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null; ICommonFunctionFrameDAL ObjCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
      try
      {
        
        // Both dates are reformatted as a two-digit day, abbreviated month name and four-digit
        // year under the current culture, because the level rollup places them inside quoted
        // string literals. An unparsable input throws here, before any instance exists, so nothing
        // is rolled back.
        string FromDateStr = string.Format("{0:dd-MMM-yyyy}", DateTime.Parse(FromDate));
        string ToDateStr = string.Format("{0:dd-MMM-yyyy}", DateTime.Parse(ToDate));
        string sqlCommString = "";
        // Values 0, 1 and 2 all run the same level rollup; any other value skips it. The check
        // further down makes 2 the only value that also runs the actual production costing.
        switch (MaterialCostType)
        {
          
          case 0:
          case 1:
          case 2:
            {
              #region
              // Read through the caller's instance; the int returned bounds the level loop below.
              sqlCommString = @"select max(bomlevel) from mbomdetail";
              int maxlevel = GenericLazy.FindSingleFieldValueFromSqlQuery(sqlCommString, LoginDTO);
              
              // Each step gets its own instance built with the same arguments, and each is
              // committed before the next one is created.
              GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
              // Refreshes SQL Server optimizer statistics on MPRODUCTCOST and commits that on its
              // own, ahead of the large joined updates that follow.
              string IndexQuery = @"UPDATE STATISTICS MPRODUCTCOST";
              GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(IndexQuery, LoginDTO, null);
              GenericLazyLoadingFrameDAL.Commit();
              GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
              // Zeroes the material columns of make items (ISMAKEORBUY 0) with BOMTYPE 1, 2 or 3
              // for this analysis and unit. The level updates only touch items that find matching
              // routing and cost rows, so without this reset such an item would keep values from
              // an earlier run.
              string QuickUpdateQ = @"update MPRODUCTCOST set materialcost=0,materialprocesscost=0,MATERIALCHARGESCOST=0,MATERIALREVENUE=0,MATERIALTOTALCOST=0 where costanalysisid = :costanalysisid and ouid=:ouid and
             itemid in (select ITEMID from MITEM i where i.BOMTYPE IN ( 1, 2, 3 ) AND i.ISMAKEORBUY IN ( 0 ))
";
              // Plain text substitution; the numeric ids end up unquoted in the SQL.
              QuickUpdateQ = QuickUpdateQ.Replace(":costanalysisid", CostAnalysisId.ToString());
              QuickUpdateQ = QuickUpdateQ.Replace(":ouid", LoginDTO.WorkOUId.ToString());
              GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(QuickUpdateQ, LoginDTO, null);
              // Committed before the loop, so a make-item component that receives no rollup
              // contributes zero material cost to its parents instead of an earlier value.
              GenericLazyLoadingFrameDAL.Commit();

              // Runs from the highest level down: i goes from maxlevel-1 to 0 and the query
              // receives i+1, so with maxlevel 3 the levels 3, 2 and 1 are processed in that
              // order. Each pass reads component costs in MPRODUCTCOST written by earlier passes,
              // so reversing the order would price parents before their components. A maxlevel of
              // 0 or less runs no pass.
              for (int i = maxlevel - 1; i > -1; i--)
              {

                // Set to 2 before each per-level instance is built and reset to 0 after its
                // commit; if a level throws, the shared LoginDTO is left holding 2 when the
                // exception propagates.
                LoginDTO.IsTransactionBeginRequired = 2;
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                sqlCommString = "";
                // postcost gives, per item at this level and routing step SLNO, the components'
                // MPRODUCTCOST costs from FNROUTINGWITHBOMDETAIL rows valid on the to-date, each
                // multiplied by the component's final quantity; a null quantity counts as 0 for
                // material cost and 1 for the other columns. A component's own process cost is
                // added unless it is the output item itself. The UPDATE pairs each step b with
                // every step c of the same item at or before it, adding c's own PROCESSCOST only
                // when c is strictly earlier: steps 1 and 2 give pairs (1,1), (2,1), (2,2), and
                // only (2,1) adds it.
                sqlCommString = @"WITH postcost
         AS (SELECT i.itemid,
                    i.itemcode,
                    i.itemname,
                    Isnull(c.SLNO, 1)                AS slno,
                    Isnull(c.outputskuid, -1)        AS SkuId,
                    Isnull(c.Materialcost, 0)        Materialcost,
                    Isnull(c.MaterialProcesscost, 0) MaterialProcesscost,
                    Isnull(c.MATERIALINHOUSEPROCESSCOST, 0) MATERIALINHOUSEPROCESSCOST,
                    Isnull(c.MATERIALSUBCONTRACTPROCESSCOST, 0) MATERIALSUBCONTRACTPROCESSCOST,
                    Isnull(c.MATERIALCHARGESCOST, 0) MATERIALCHARGESCOST,
                    Isnull(c.MATERIALREVENUE, 0)     MATERIALREVENUE
                    ,ISNULL(PROCESSCOST,0) as PROCESSCOST
                    ,ISNULL(INHOUSEPROCESSCOST,0) as INHOUSEPROCESSCOST
                    ,ISNULL(SUBCONTRACTPROCESSCOST,0) as SUBCONTRACTPROCESSCOST
             FROM   mitem i
                    JOIN (SELECT a.sLNO,
                                 a.OUTPUTITEMID,
                                 a.OUTPUTSKUID,
                                 Sum(Isnull(b.Materialcost, 0) * Isnull(a.childfINALQUANTITY, 0))                                       AS Materialcost,
         
                                 Sum((( Isnull(b.MATERIALPROCESSCOST, 0)+(case when a.OUTPUTITEMID=A.CHILDITEMID then 0 else ISNULL(b.PROCESSCOST,0) end)) * Isnull(a.childfINALQUANTITY, 1)))  AS MaterialProcesscost,

                                  Sum((( Isnull(b.MATERIALINHOUSEPROCESSCOST, 0)+(case when a.OUTPUTITEMID=A.CHILDITEMID then 0 else ISNULL(b.INHOUSEPROCESSCOST,0) end)) * Isnull(a.childfINALQUANTITY, 1)))  AS MATERIALINHOUSEPROCESSCOST,
                                  Sum((( Isnull(b.MATERIALSUBCONTRACTPROCESSCOST, 0)+(case when a.OUTPUTITEMID=A.CHILDITEMID then 0 else ISNULL(b.SUBCONTRACTPROCESSCOST,0) end)) * Isnull(a.childfINALQUANTITY, 1)))  AS MATERIALSUBCONTRACTPROCESSCOST,


                                 Sum(( Isnull(b.MATERIALCHARGESCOST, 0) + Isnull(b.CHARGESCOST, 0) ) * Isnull(a.childfINALQUANTITY, 1)) AS MATERIALCHARGESCOST,
                                 Sum(( Isnull(b.MATERIALREVENUE, 0) + Isnull(b.REVENUE, 0) ) * Isnull(a.childfINALQUANTITY, 1))         AS MATERIALREVENUE
                                ,SUM( Isnull(b.PROCESSCOST,0)) as PROCESSCOST
                                ,SUM( Isnull(b.INHOUSEPROCESSCOST,0)) as INHOUSEPROCESSCOST
                                ,SUM( Isnull(b.SUBCONTRACTPROCESSCOST,0)) as SUBCONTRACTPROCESSCOST
                          FROM   FNROUTINGWITHBOMDETAIL(':fromdate',':todate') a
                                 JOIN MPRODUCTCOST b
                                   ON ( a.childITEMID = b.ITEMID
                                        AND a.childskuid = b.skuid
                                        AND b.costanalysisid = :costanalysisid and b.TYPE=:type and b.OUID=:ouid)
                          WHERE  1 = 1
                                 AND a.todate >= ':todate'
                                 AND a.fromdate <= ':todate'
                          --check      and  a.outputitemid=:costanalysisid
                          GROUP  BY a.sLNO,
                                    a.OUTPUTITEMID,
                                    a.OUTPUTSKUID) c
                      ON ( i.itemid = c.OUTPUTITEMID )
             WHERE  1 = 1
                    AND i.LOWESTLEVELINBOM = :level--(select maX(LOWESTLEVELINBOM) from mitem  where BOMTYPE in (1,2,3) and ismakeorbuy=0)
                    AND i.BOMTYPE IN ( 1, 2, 3 ) -- Standard and Non Standard  
                    AND i.ISMAKEORBUY IN ( 0 )
            -- check     and i.itemid=-1499998378
            )
       UPDATE mproductcost
       SET    materialcost = ( c.mc ),
              materialprocesscost = ( c.pc ),

              MATERIALINHOUSEPROCESSCOST = ( c.INHPC ),
              MATERIALSUBCONTRACTPROCESSCOST = ( c.SUBPC ),

              MATERIALCHARGESCOST = ( c.MCH ),
              MATERIALREVENUE = ( c.MR )
       FROM   mproductcost a,
              (SELECT b.itemid,
                      b.skuid,
                      Sum(c.materialcost)        MC,
                      --Sum(c.materialprocesscost+isnull(c.processcost,0)) PC, 
                      
                       Sum(c.materialprocesscost) + SUM(CASE WHEN C.SLNO<>(B.SLNO) THEN this.PROCESSCOST ELSE 0 END) PC,
                       Sum(c.MATERIALINHOUSEPROCESSCOST) + SUM(CASE WHEN C.SLNO<>(B.SLNO) THEN this.INHOUSEPROCESSCOST ELSE 0 END) INHPC,
                       Sum(c.MATERIALSUBCONTRACTPROCESSCOST) + SUM(CASE WHEN C.SLNO<>(B.SLNO) THEN this.SUBCONTRACTPROCESSCOST ELSE 0 END) SUBPC,
                      --Sum(c.materialprocesscost)  PC,

                      Sum(c.MATERIALCHARGESCOST) MCH,
                      Sum(c.MATERIALREVENUE)     MR
               FROM   postcost b,
                      postcost c
                      ,MPRODUCTCOST this
               WHERE  b.itemid = c.itemid
                      AND ( c.slno <= b.slno ) -- or c.slno=(b.slno-1))
                      and c.ITEMID=this.ITEMID and c.SkuId=this.SKUID and this.COSTANALYSISID = :costanalysisid and this.TYPE=:type and this.OUID=:ouid
               GROUP  BY b.itemid,
                         b.skuid) c
       WHERE  a.costanalysisid = :costanalysisid
              AND a.TYPE = :type AND a.OUID = :ouid
              AND a.itemid = c.itemid
              AND a.skuid = c.skuid  
";
                // Names and values pair by position; level receives i+1, mapping the zero-based
                // counter to levels starting at 1, and the dates are the reformatted strings,
                // which the query already wraps in quotes.
                string[] names = { "fromdate", "todate", "type", "level", "ouid", "costanalysisid" }; object[] values = { FromDateStr, ToDateStr, CostingType, i + 1, LoginDTO.WorkOUId, CostAnalysisId };
                // Produces the final SQL text with each :name marker filled from the arrays above;
                // the rollup query uses exactly these six markers.
                sqlCommString = ObjCommonFunctionFrameDAL.ChangedByNamedParam(sqlCommString, names, values);
                GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(sqlCommString, LoginDTO, null);
                // Each level commits separately, so a failure at a later level leaves every
                // earlier level's updates in place.
                GenericLazyLoadingFrameDAL.Commit();
                // Reset only after a successful commit, so the next iteration starts from 0 before
                // setting 2 again.
                LoginDTO.IsTransactionBeginRequired = 0;

              }

              #endregion
            }
            break;
          
        }
        // Runs after the rollup has committed.
        if (MaterialCostType == 2)
        {
          
          // Created after the loop, so IsTransactionBeginRequired holds whatever the loop left,
          // which is 0 when at least one level ran.
          GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
          
            // The script takes its period, process cost type and resource cost type from
            // MCOSTANALYSIS, so the FromDate and ToDate arguments do not reach it. In-house cost
            // per indent detail sums resource duration times the rate valid on the production
            // date, divided by 60.0. Per-unit figures are quantity-weighted averages that fall
            // back to 0 when the quantity sum is not positive: subcontract receipts of 10 units at
            // 5 and 30 at 9 give (50+270)/40 = 8. The closing WHILE loop steps LOWESTLEVELINBOM
            // from its maximum down to 0, writing each level's per-unit costs to MPRODUCTCOST
            // before the next level reads them.
            sqlCommString = @"DECLARE @COSTANALYSISID  INT
             DECLARE @OUID INT
             DECLARE @FROMDATE DATE
             DECLARE @TODATE DATE
             --DECLARE @ITEMID INT
             DECLARE @ITEMLEVEL INT 
             DECLARE @MAXLEVEL TINYINT
             
             DECLARE @PROCESSCOSTTYPE TINYINT  --STD  ,  ROUTING,   ACTUAL
             DECLARE @RESTYPECOST TINYINT 
             
             
             
             -----------------------SET  @COSTTYPE = 2 --ACTUAL
             SET  @COSTANALYSISID = :costanalysisid   --OCT22
             SET  @OUID = :ouid 
             SET  @ITEMLEVEL = 0
             ----------------------------SET  @RESCOSTTYPE = 2  -- ACTUAL
              
              
             -- 1.POST THE ACTUAL PROCESS COST IN TPRODUCTIONDETAIL AS PER THE RESOURCE USAGE FOR IN HOUSE
             --  (BASED ON SETTING )
             -- 2.UPDATE THIS IN MPRODUCTCOST INHOUSEPROCESSCOST
             -- 3.UPDATE IN MPRODUCTCOST THE SUBCONTRACTPROCESSCOST FROM INWARD RECEIVED
             -- 4 UPDATE IN MPRODUCTCOST - THE  PROCESSCOST (INHOUSEPROCESSCOST+ SUBCONTRACTPROCESSCOST)
             -- 5. POST THE MATERIALCOST IN THE TPRODUCTIONITEMS FOR THE BOUGHTOUT ITEMS
             
             SELECT @FROMDATE=PERIODFROM, @TODATE=PERIODTO,@PROCESSCOSTTYPE=PROCESSCOSTTYPE,@RESTYPECOST=CASE RESOURCECOSTTYPE -- 0 STD 1 RESOURC 2 ACTUAL
                WHEN 0 THEN  0
                WHEN 1 THEN COSTINGTYPE
                WHEN 2 THEN 2 END  FROM MCOSTANALYSIS WHERE COSTANALYSISID=@COSTANALYSISID
             
             IF(@PROCESSCOSTTYPE=2 )--ACTUAL
             PRINT 'ACTUAL PROCESS COST UPDATION AND RESOURCE COST TYPE '+  CAST(@RESTYPECOST AS VARCHAR(10))
             
             BEGIN
              UPDATE TPRODUCTIONDETAIL
             SET    TPRODUCTIONDETAIL.INHOUSEPROCESSCOST = PC.PROCESSCOST
             FROM   TPRODUCTIONDETAIL,
                    TPRODUCTION,
                    (SELECT PD.INDENTDETAILID,
                            ROUND(SUM(PDR.DURATION * MRTC.COST / 60.0), 4) RESOURCEVALUE,
                            ROUND(SUM(PD.PRODUCTIONQUANTITY), 4)           PRODUCTIONQUANTITY
                            ,
                            CASE
                              WHEN ROUND(SUM(PD.PRODUCTIONQUANTITY), 4) > 0 THEN ROUND(
                              ROUND(SUM(PDR.DURATION *
                                        MRTC.COST /
                                        60.0), 4) / ROUND(
             
                              1, 4), 4)
                              ELSE 0
                            END                                            PROCESSCOST
                     FROM   TPRODUCTION P,
                            TPRODUCTIONDETAIL PD,
                            TPRODUCTIONPROCESS PDP,
                            TPRODUCTIONRESOURCE PDR,
                            MRESOURCETYPECOST MRTC
                     WHERE  P.PRODUCTIONID = PD.PRODUCTIONID
                            AND PD.PRODUCTIONDETAILID = PDP.PRODUCTIONDETAILID
                            AND PDP.PRODUCTIONPROCESSID = PDR.PRODUCTIONPROCESSID
                            AND PDR.RESOURCETYPEID = MRTC.RESOURCETYPEID
                            AND MRTC.PERIODFROM <= P.PRODUCTIONDATE
                            AND MRTC.PERIODTO >= P.PRODUCTIONDATE
                            AND MRTC.TYPE = @RESTYPECOST
                            AND P.PRODUCTIONDATE >= @FROMDATE
                            AND P.PRODUCTIONDATE <= @TODATE
                            AND P.OUID = @OUID
                     GROUP  BY PD.INDENTDETAILID) PC
             WHERE  TPRODUCTIONDETAIL.INDENTDETAILID = PC.INDENTDETAILID
                    AND TPRODUCTIONDETAIL.PRODUCTIONID = TPRODUCTION.PRODUCTIONID
                    AND TPRODUCTION.PRODUCTIONDATE >= @FROMDATE
                    AND TPRODUCTION.PRODUCTIONDATE <= @TODATE
                    AND TPRODUCTION.OUID = @OUID
             
             UPDATE MPRODUCTCOST
             SET    INHOUSEPROCESSCOST = PC.INHOUSEPROCESSCOST
             FROM   MPRODUCTCOST,
                    (SELECT PD.ITEMID,
                            PD.SKUID,
                            ROUND(CASE
                                    WHEN SUM(PD.PRODUCTIONQUANTITY) > 0 THEN
                                    SUM(
           
                                    PD.INHOUSEPROCESSCOST * 1) /
                                    SUM(PD.PRODUCTIONQUANTITY)
                                    ELSE 0
                                  END, 4) INHOUSEPROCESSCOST
                     FROM   TPRODUCTION P,
                            TPRODUCTIONDETAIL PD
                     WHERE  P.PRODUCTIONID = PD.PRODUCTIONID
                            AND P.PRODUCTIONDATE >= @FROMDATE
                            AND P.PRODUCTIONDATE <= @TODATE
                     GROUP  BY PD.ITEMID,
                               PD.SKUID) PC
             WHERE  MPRODUCTCOST.COSTANALYSISID = @COSTANALYSISID
                    AND MPRODUCTCOST.ITEMID = PC.ITEMID
                    AND MPRODUCTCOST.SKUID = PC.SKUID
             
             -- 2. SAME WAY  SUBCONTRACTPROCESSCOST ALSO NEED TO BE FOUND
             UPDATE MPRODUCTCOST
             SET    SUBCONTRACTPROCESSCOST = PC.SUBCONTRACTPROCESSCOST
             FROM   MPRODUCTCOST,
                    (SELECT A.ITEMID,
                            A.SKUID,
                            ROUND(CASE
                                    WHEN SUM(A.ACTUALQUANTITY) > 0 THEN
                                    SUM(A.PROCESSCOST * A.ACTUALQUANTITY) /
                                    SUM(A.ACTUALQUANTITY)         
                                    ELSE 0
                                  END, 4) SUBCONTRACTPROCESSCOST
                     FROM   TSTOCKLEDGER A,
                            MBIZTRANSACTIONTYPE B
                     WHERE  A.BIZTRANSACTIONTYPEID = B.BIZTRANSACTIONTYPEID
                            AND B.BIZTRANSACTIONCLASSID IN (
                                -1399999943, -1399999942, -1399999941 )
                            ---SCMIN,SC-MININSP,SC-INSP
                            AND A.STOCKLEDGERDATE >= @FROMDATE
                            AND A.STOCKLEDGERDATE <= @TODATE
                     GROUP  BY A.ITEMID,
                               A.SKUID) PC
             WHERE  MPRODUCTCOST.COSTANALYSISID = @COSTANALYSISID
                    AND MPRODUCTCOST.ITEMID = PC.ITEMID
                    AND MPRODUCTCOST.SKUID = PC.SKUID
             
             -- BASED ON THESE TWO, PROCESSCOST TO BE UPDATED IN MPRODUCTCOST
             UPDATE MPRODUCTCOST
             SET    PROCESSCOST = INHOUSEPROCESSCOST + SUBCONTRACTPROCESSCOST
             --OTHER FIELDS ,IF REQUIRED
             WHERE  COSTANALYSISID = @COSTANALYSISID  
             -------------------------------------------------------------------
             -- ASSUMES  ALREADY THE BO ITEMS MATERIALCOST ARE POSTED IN MPRODUCTCOST
             
             	
             -------------------------------------------------------------------
             
             END
             
             --  FOR BO ITEM POST THE COST TO TPRODUCTIONITEMS FOR THE PERIOD AFTER FINDING IN MPRODUCTCOST
             --     FIFO/LIFO/BATCH/PROJECT BASED OPTIONS TO DO
              UPDATE TPRODUCTIONITEMS SET
               TPRODUCTIONITEMS.MATERIALCOST = PC.MATERIALCOST,
               TPRODUCTIONITEMS.MATERIALTOTALCOST = PC.MATERIALTOTALCOST ,
               TPRODUCTIONITEMS.TOTALCOST = PC.TOTALCOST  
             FROM 
               TPRODUCTION ,
               TPRODUCTIONDETAIL,
               TPRODUCTIONITEMS ,
               MPRODUCTCOST PC,
               MITEM I
             WHERE
               TPRODUCTION.PRODUCTIONID = TPRODUCTIONDETAIL.PRODUCTIONID 
             AND TPRODUCTIONDETAIL.PRODUCTIONDETAILID = TPRODUCTIONITEMS.PRODUCTIONDETAILID 
             AND TPRODUCTIONITEMS.ITEMID = PC.ITEMID
             AND TPRODUCTIONITEMS.SKUID  = PC.SKUID
             AND PC.ITEMID = I.ITEMID
             AND I.ISMAKEORBUY = 1   -- BUY ITEMS
             AND PC.COSTANALYSISID  =  @COSTANALYSISID 
             AND TPRODUCTION.PRODUCTIONDATE >= @FROMDATE
             AND TPRODUCTION.PRODUCTIONDATE >= @TODATE
             AND TPRODUCTION.OUID  = @OUID 
             --  AND ALLOCATIONID  = CONDITION FOR PROJECTBASED COSTING 
             
             
             ----------------------------------------------------------------- 
             ----------------------------------------------------------------- 
             --  FOR EACH LEVEL OF LOWESTBOMLEVEL -- REVERSE LOOP   FOR PRODUCTIONDETAIL  ITEM
             
             SELECT  @MAXLEVEL = MAX(LOWESTLEVELINBOM)  FROM MITEM 
             SET @ITEMLEVEL = @MAXLEVEL 
             WHILE @ITEMLEVEL >=0 
             BEGIN
             PRINT 'LEVEL ' + CAST( @ITEMLEVEL AS VARCHAR(10))
               ;WITH POSTCOST
               AS (
             		SELECT 
             			PD.INDENTDETAILID ,
             			PD.ITEMID,
                         PD.SKUID,
             			--+REJ+REW+OTH?
                         SUM(ISNULL(B.MATERIALCOST, 0) * ISNULL(PDI.GOODQUANTITY, 0))   AS MATERIALCOST,
                         SUM((ISNULL(B.MATERIALPROCESSCOST, 0)+ISNULL(B.PROCESSCOST, 0))*ISNULL(PDI.GOODQUANTITY, 0)) 
             				--(CASE WHEN PD.ITEMID=PDI.ITEMID THEN 0 ELSE 
             						--ISNULL(B.PROCESSCOST,0) END)) * ISNULL(A.CHILDFINALQUANTITY, 1)))  
             			AS MATERIALPROCESSCOST,
                         SUM((ISNULL(B.MATERIALINHOUSEPROCESSCOST, 0)+ ISNULL(B.INHOUSEPROCESSCOST, 0))* ISNULL(PDI.GOODQUANTITY , 0))  AS MATERIALINHOUSEPROCESSCOST,
                         SUM((ISNULL(B.MATERIALSUBCONTRACTPROCESSCOST, 0) +ISNULL(B.SUBCONTRACTPROCESSCOST, 0))* ISNULL(PDI.GOODQUANTITY, 0))  AS MATERIALSUBCONTRACTPROCESSCOST,
                         SUM(ISNULL(B.MATERIALCHARGESCOST, 0)*ISNULL(PDI.GOODQUANTITY, 0)) AS MATERIALCHARGESCOST,
                         SUM(ISNULL(B.MATERIALREVENUE, 0) * ISNULL(PDI.GOODQUANTITY , 0))         AS MATERIALREVENUE,
             			SUM(ISNULL(B.MATERIALTOTALCOST, 0) * ISNULL(PDI.GOODQUANTITY, 0))   AS MATERIALTOTALCOST
             	      FROM  
             			TPRODUCTION P,
             			TPRODUCTIONDETAIL PD,
             			TPRODUCTIONITEMS PDI 
                         JOIN MPRODUCTCOST B
                                       ON ( PDI.ITEMID = B.ITEMID
                                            AND PDI.SKUID = B.SKUID
                                            AND B.COSTANALYSISID = @COSTANALYSISID  
             							   --AND B.TYPE=@COSTTYPE 
             							   AND B.OUID=@OUID) 
             				,MITEM I
                          WHERE  1 = 1
             				 AND P.PRODUCTIONID = PD.PRODUCTIONID
             				 AND PD.PRODUCTIONDETAILID = PDI.PRODUCTIONDETAILID 
             				 AND PD.ITEMID= I.ITEMID 
             				 AND I.LOWESTLEVELINBOM = @ITEMLEVEL    --  FOR SELECTED LEVEL ITEM ONLY
                              AND P.PRODUCTIONDATE >= @FROMDATE
                              AND P.PRODUCTIONDATE <= @TODATE
                  GROUP  BY PD.INDENTDETAILID , PD.ITEMID,PD.SKUID
             )
             						   
              
                
             UPDATE TPRODUCTIONDETAIL SET	
                MATERIALCOST = POSTCOST.MATERIALCOST,
                MATERIALINHOUSEPROCESSCOST= POSTCOST.MATERIALINHOUSEPROCESSCOST,
                MATERIALSUBCONTRACTPROCESSCOST=POSTCOST.MATERIALSUBCONTRACTPROCESSCOST,
                MATERIALPROCESSCOST =  POSTCOST.MATERIALPROCESSCOST,
                MATERIALTOTALCOST= POSTCOST.MATERIALTOTALCOST  
             FROM
             	TPRODUCTIONDETAIL,
             	TPRODUCTION ,
             	POSTCOST
             WHERE
             	TPRODUCTIONDETAIL.PRODUCTIONID = TPRODUCTION.PRODUCTIONID
             AND TPRODUCTIONDETAIL.INDENTDETAILID =  POSTCOST.INDENTDETAILID
             AND TPRODUCTIONDETAIL.ITEMID = POSTCOST.ITEMID 
             AND TPRODUCTIONDETAIL.SKUID = POSTCOST.SKUID 
             AND TPRODUCTION.PRODUCTIONDATE >=@FROMDATE 
             AND TPRODUCTION.PRODUCTIONDATE <=@TODATE
             AND TPRODUCTION.OUID = @OUID 
             
             
             
             --- UPDATE THIS LEVEL COSTS TO MPRODUCTCOST TO USE FOR NEXT LEVEL ITEMS 
              UPDATE MPRODUCTCOST SET 
                 MATERIALINHOUSEPROCESSCOST  = PC.MATERIALINHOUSEPROCESSCOST,
             	MATERIALSUBCONTRACTPROCESSCOST = PC.MATERIALSUBCONTRACTPROCESSCOST ,
             	MATERIALPROCESSCOST = PC.MATERIALPROCESSCOST ,
             	MATERIALCOST = PC.MATERIALCOST ,
             	MATERIALTOTALCOST = PC.MATERIALTOTALCOST 
               FROM 
                 MPRODUCTCOST,
             	(SELECT 
             	    PD.ITEMID,PD.SKUID,
             		ROUND(CASE WHEN SUM(PD.PRODUCTIONQUANTITY) >0 THEN 
             			SUM(PD.MATERIALCOST) / SUM(PD.PRODUCTIONQUANTITY)
             			ELSE 0 END,4) MATERIALCOST,
             		ROUND(CASE WHEN SUM(PD.PRODUCTIONQUANTITY) >0 THEN 
             			SUM(PD.MATERIALINHOUSEPROCESSCOST) / SUM(PD.PRODUCTIONQUANTITY)
             		 ELSE 0 END,4) MATERIALINHOUSEPROCESSCOST,
             	
             		ROUND(CASE WHEN SUM(PD.PRODUCTIONQUANTITY) >0 THEN 
             			SUM(PD.MATERIALSUBCONTRACTPROCESSCOST) / SUM(PD.PRODUCTIONQUANTITY)
             		 ELSE 0 END,4) MATERIALSUBCONTRACTPROCESSCOST,
             	 
             		ROUND(CASE WHEN SUM(PD.PRODUCTIONQUANTITY) >0 THEN 
             			SUM(PD.MATERIALPROCESSCOST) / SUM(PD.PRODUCTIONQUANTITY)
             		 ELSE 0 END,4) MATERIALPROCESSCOST,
             	 	ROUND(CASE WHEN SUM(PD.PRODUCTIONQUANTITY) >0 THEN 
             			SUM(PD.MATERIALPROCESSCOST) / SUM(PD.PRODUCTIONQUANTITY)
             		 ELSE 0 END,4) MATERIALTOTALCOST 
                  FROM  
             	   TPRODUCTION P,
             	   TPRODUCTIONDETAIL PD
                  WHERE
             	   P.PRODUCTIONID=PD.PRODUCTIONID
             	   AND P.PRODUCTIONDATE >= @FROMDATE
             	   AND P.PRODUCTIONDATE <= @TODATE
                  GROUP BY 
             	   PD.ITEMID,PD.SKUID
                  ) PC,MITEM CC 
               WHERE
                    MPRODUCTCOST.COSTANALYSISID = @COSTANALYSISID 
                AND MPRODUCTCOST.ITEMID = PC.ITEMID
                AND MPRODUCTCOST.SKUID  = PC.SKUID 
                AND MPRODUCTCOST.ITEMID  = CC.ITEMID 
                AND CC.LOWESTLEVELINBOM  = @ITEMLEVEL 
               
                SET @ITEMLEVEL = @ITEMLEVEL -1
             END  
";

            // Only the unit and analysis ids are substituted; every other value in the script is a
            // T-SQL variable assigned inside the script itself.
            string[] names1 = { "ouid", "costanalysisid" }; object[] values1 = { LoginDTO.WorkOUId, CostAnalysisId };
            sqlCommString = ObjCommonFunctionFrameDAL.ChangedByNamedParam(sqlCommString, names1, values1);
            // The whole script is sent as one command and committed once through this instance.
            GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(sqlCommString, LoginDTO, null);
            GenericLazyLoadingFrameDAL.Commit();
        }
      }
      catch (System.Exception ex)
      {
        // Null when the failure happens before the first instance is created, such as a date parse
        // error or a failed maximum-level read; otherwise only the latest instance's uncommitted
        // work is rolled back.
        if (GenericLazyLoadingFrameDAL != null)

          GenericLazyLoadingFrameDAL.Rollback();

        // The caller receives the same exception object once the rollback has run.
        throw ex;
      }
      finally
      {
        // Only clears the local references; no close or dispose call is made on the instances
        // here.
        GenericLazyLoadingFrameDAL = null;
        ObjCommonFunctionFrameDAL = null;
      }
    }
  }
}

/*
 * Rebuilds the exploded bill-of-materials lines of all BOMs in one SQL batch, and runs under a
 * Monitor lock on MTempBatchBomDetailLock. It recreates the scratch table MTEMPBATCHBOMDETAIL with
 * MBOMDETAIL's columns and seeds one top row per BOM. A recursive CTE then fills the table from
 * level-0 detail lines, child BOMs and raw-material items, and a block of line IDs is reserved
 * through GetNumber. Next it runs the delete statement supplied by BOMDAL, copies the scratch rows
 * into MBOMDETAIL under the new IDs and drops the scratch table. Each step uses a new DAL instance
 * and commits on its own, so the steps must run in this order and a later failure does not undo
 * earlier ones.
 */
using System;
using System.Linq;

using System.Diagnostics.CodeAnalysis;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.UnitOfWork;

using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Event;

using TalraVia.CustomCode.BOM;
using Evrenia.FrameworkDAL;





namespace Evrenia.MMBLL.BOM
{
    public partial class BOMBLL : IBOMBLL
    {
        /// <summary>
        /// Takes only the login context, which every DAL constructor and query call receives. It
        /// returns nothing and reports failure only by rethrowing, after it rolls back the DAL
        /// instance of the step that was running.
        /// </summary>
        public void GetBOMExplosionDetailsBatchPosting(LoginDTO LoginDTO)
        {
            // Used only to put the reserved start number into the final insert statement.
            ICommonFunctionFrameDAL objICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL objIGenericLazyLoadingFrameDAL = null;
            // Used only to get the delete statement that is issued just before the final insert
            // into MBOMDETAIL.
            IBOMDAL objBOMDAL = new BOMDAL();
            IUnitOfWork objUnitOfWork = null;

            // Holds the DAL instance of the step in progress. It is replaced before each step, and
            // the catch blocks roll back whichever instance it holds when a step throws.
            IGenericLazyLoadingFrameDAL objMBOMDAL = null; 
            // Monitor.Enter sets this to true only once the lock is held, so the finally block can
            // tell whether there is a lock to release.
            bool scratchLockTaken = false;

            try
            {
                // Enter sits inside the try, so the finally block still runs if acquiring the lock
                // fails partway. Only callers in this process that use the same lock object wait
                // here. Monitor does not coordinate with other processes that touch the same
                // scratch table.
                System.Threading.Monitor.Enter(MTempBatchBomDetailLock, ref scratchLockTaken);
                string strQuery = "";
                 objMBOMDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // Removes a scratch table left by an earlier run that failed before its final
                // drop. The empty catch lets the run go on when the table does not exist, which is
                // the usual case. If the drop fails for some other reason, the table stays and the
                // SELECT INTO below raises the error instead.
                try
                {
                    strQuery = "DROP TABLE MTEMPBATCHBOMDETAIL";
                    objMBOMDAL.ExceuteQuery(strQuery, LoginDTO);
                    objMBOMDAL.Commit();
                }

            catch(Exception e) { }


                // The previous instance has already committed, so every step opens a fresh DAL
                // instance. objMBOMDAL always refers to the instance of the current step, and that
                // is the one the catch blocks roll back.
                objMBOMDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // SELECT INTO with the always-false condition 1<>1 creates the scratch table with
                // MBOMDETAIL's column names and types but no rows. This keeps the two tables
                // column-compatible without listing the columns here.
                strQuery = "Select * into MTEMPBATCHBOMDETAIL from MBOMDETAIL where 1<>1";
                objMBOMDAL.ExceuteQuery(strQuery, LoginDTO);
                objMBOMDAL.Commit();



                // Seeds one level-1 row per BOM, leaving out BOMID -1, by joining MBOM to MITEM on
                // the production item. A BOM whose production item has no MITEM row gets no seed
                // row. The seed row stands for the finished item itself. QUANTITY,
                // CALCULATEDQUANTITY, NETQUANTITY and FINALQUANTITY are 1, LevelCode is '001', and
                // MakeorBuy and the category fields come from MITEM. The other columns hold fixed
                // placeholders such as -1, 0 or an empty string.
                objMBOMDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // The INSERT has no column list, so SQL Server matches this SELECT to the scratch
                // table by position. Its expressions must follow exactly MBOMDETAIL's column order
                // and count, and any column added to MBOMDETAIL needs a matching expression at the
                // same position.
                strQuery = "Insert into MTEMPBATCHBOMDETAIL  \r\n " +
                            "\r\n " +
                         "             SELECT 0                AS BomLineId,\r\n" +
                     "               a.Bomid,\r\n" +
                     "               Cast(1 AS INT)         SLNO,\r\n" +
                     "               ''                     AS PRODUCTIONSTAGE,\r\n" +
                     "               -1                     AS PRODUCTIONPROCESSID,\r\n" +
                     "               Cast(0 AS TINYINT)     AS MATERIALTYPE,\r\n" +
                     "               Cast(0 AS TINYINT)     AS INCLUDEEXCLUDETYPE,\r\n" +
                     "               a.PRODUCTIONITEMID     AS ItemId,\r\n" +
                     "               -1                     AS SUBITEMID,\r\n" +
                     "               -1                     AS PROCESSID,\r\n" +
                     "               1                      AS QUANTITY,\r\n" +
                     "               0                      PERCENTAGE,\r\n" +
                     "              -1                     AS uomId,\r\n" +
                     "               Cast(0 AS TINYINT)     AS ISCHANGEABLE,\r\n" +
                     "               -1                     AS PARENTBOMLINEID,\r\n" +
                     "               1                      AS BOMLEVEL,\r\n" +
                     "               Cast(0 AS NVARCHAR)    AS PRODUCTIONSTEP,\r\n" +
                     "               Cast(0 AS TINYINT)     AS IOType,\r\n" +
                     "               b.ISMAKEORBUY          AS MakeorBuy,\r\n" +
                     "               -1                     AS skuid,\r\n" +
                     "               Cast(0 AS TINYINT)     AS calculationType,\r\n" +
                     "               0                      AS UNITQUANTITYFORMULAID,\r\n" +
                     "               0                      AS PERPRODUCTIONQUANTITYFORMULAID,\r\n" +
                     "              0                       AS PERPRODUCTIONQUANTITY,\r\n" +
                     "               -1                       AS PRODUCTIONUOMID,\r\n" +
                     "               1                      AS REQUIREDPRODUCTIONQUANTITY,\r\n" +
                     "               1                      AS CALCULATEDQUANTITY,\r\n" +
                     "               0                      AS WASTEPERCENTAGE,\r\n" +
                     "               1                      AS NETQUANTITY,\r\n" +
                     "               0                      AS ADJUSTQUANTITY,\r\n" +
                     "               1                      AS FINALQUANTITY,\r\n" +
                     "               -1                     AS PARAMETERSETID,\r\n" +
                     "               b.CATEGORYID           AS CATEGORYID,\r\n" +
                     "               b.SUBCATEGORYID        AS SUBCATEGORYID,\r\n" +
                     "                b.ITEMGROUPID          AS ITEMGROUPID,\r\n" +
                     "               0                      AS ISSUEDQUANTITY,\r\n" +
                     "               Cast('001' AS VARCHAR) AS LevelCode,\r\n" +
                     "              0                       AS DEFAULTLOCATIONTYPE,\r\n" +
                     "              -1                       AS PREVIOUSPARENTBOMLINEID,\r\n" +
                     "              0                         as D1,\r\n" +
                     "              0                         as D2,\r\n" +
                     "              0                         as D3,\r\n" +
                     "              0                         as D4,\r\n" +
                     "              0                         as D5,\r\n" +
                     "             ''                         as PARTNUMBER,\r\n" +
                     "             ''                         as PARTNAME ,             \r\n" +
                     "             ''                         as PARTICULARS,\r\n" +
                     "             ''                         as PARTDRAWINGNUMBER,\r\n" +
                     "             -1                         as PARTMAINITEMID,\r\n" +
                     "             -1                         as  PARTMAINSKUID\r\n" +
                     "             -- 0 DEFAULTMAKEORBUY\r\n" +
                     "\r\n" +
                     "               FROM   MBOM a,\r\n" +
                     "                    MITEM b\r\n" +
                     "                WHERE  1 = 1\r\n" +
                     "                    --AND a.BOMID = -1499993990\r\n" +
                     "                    AND a.BOMID <>-1\r\n" +
                     "                    AND a.PRODUCTIONITEMID = b.itemid\r\n" 
                     ;

                // Once this commit runs, the seed rows stay in the scratch table even if the
                // explosion below fails. The drop at the start of the next run clears them.
                objMBOMDAL.ExceuteQuery(strQuery, LoginDTO);
                objMBOMDAL.Commit();


                // The explosion is a single recursive CTE with an anchor and two recursive members
                // joined by UNION ALL, and all of its rows are inserted into the scratch table.
                // ACTUALBOMLINEID, ChildBOMID, PRODUCTIONQTY and AsonDate exist only inside the
                // CTE to drive the recursion and are not inserted. SQL Server requires each
                // recursive column to have the anchor's type, so the casts to Numeric(18,4) and
                // VARCHAR(200) must be changed together with the anchor columns.
                objMBOMDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Anchor: every level-0 line of every BOM except -1 becomes a level-2 row with
                // BomLineId 1 and SLNO 2. Each row carries the root BOM's PRODUCTIONQTY and its
                // ToDate as AsonDate, which deeper levels use to choose the child BOM. In
                // LevelCode, '000' + ROW_NUMBER() is integer addition in SQL Server, so the fifth
                // line by slno gives 5, which becomes '0000000005', is cut to '005' and ends as
                // '001-005'. RIGHT(..., 3) keeps three digits, so codes stay distinct only up to
                // 999 lines per partition.
                strQuery = "WITH cte\r\n" +
                           @"              AS (

                        select  1    AS BomLineId,
                               b.BOMLINEID  as ACTUALBOMLINEID,
                                a.Bomid,
                                a.BOMID AS ChildBOMID,
                                a.PRODUCTIONQTY ,--added by Jordan on 26 APR 2023 after KP Query Received from KP Sir

                                2  AS SLNO,
                                b.PRODUCTIONSTAGE,
                                b.PRODUCTIONPROCESSID,
                                b.MATERIALTYPE,
                                b.INCLUDEEXCLUDETYPE,
                                b.itemid,
                                b.SUBITEMID,
                                b.PROCESSID,
                                b.QUANTITY,
                                b.PERCENTAGE,
                                b.uomId,
                                b.ISCHANGEABLE,
                                b.BOMLINEID as PARENTBOMLINEID,
                                2  as BOMLevel,
                                b.PRODUCTIONSTEP,
                                b.IOType,
                                b.MakeorBuy,
                                b.skuid,
                                b.calculationType,
                                b.UNITQUANTITYFORMULAID,
                                b.PERPRODUCTIONQUANTITYFORMULAID,
                                b.PERPRODUCTIONQUANTITY,
                                b.PRODUCTIONUOMID,
                                b.REQUIREDPRODUCTIONQUANTITY,
                                b.CALCULATEDQUANTITY,
                                b.WASTEPERCENTAGE,
                                b.NETQUANTITY,
                                b.ADJUSTQUANTITY,
                                b.FINALQUANTITY,
                                b.PARAMETERSETID,
                                b.CATEGORYID,
                                b.SUBCATEGORYID,
                                b.ITEMGROUPID,
                                b.ISSUEDQUANTITY,
                                Cast ('001' + '-' + Cast(RIGHT('000000000' + CONVERT(VARCHAR(8), '000' + Row_number() OVER(partition by b.bomid  ORDER BY b.slno ASC)), 3) AS VARCHAR(200)) AS VARCHAR(200)) LevelCode,
                                a.ToDate    as AsonDate,
                                b.DEFAULTLOCATIONTYPE    as DEFAULTLOCATIONTYPE,
                                -1                       AS PREVIOUSPARENTBOMLINEID,
                                b.D1                      as D1,
                                b.D2                      as D2,
                                b.D3                      as D3,
                                b.D4                      as D4,
                                b.D5                      as D5,
                                b.PARTNUMBER              as PARTNUMBER,
                                b.PARTNAME                as PARTNAME ,             
                                b.PARTICULARS             as PARTICULARS,
                                b.PARTDRAWINGNUMBER       as PARTDRAWINGNUMBER,
                                b.PARTMAINITEMID          as PARTMAINITEMID,
                                b.PARTMAINSKUID           as  PARTMAINSKUID
                                    --            b.DEFAULTMAKEORBUY    as DEFAULTMAKEORBUY

                         FROM   MBOM a,
                               MBOMDETAil b
                         WHERE  1 = 1
                                AND a.bomid = b.bomid
                                AND b.bomlevel = 0
                               -- AND a.BOMID = -1499993990
                                 AND a.BOMID<>-1
                                 :replacefields
                         UNION ALL
                         SELECT p.BomLineId + 1                                                                                                                          AS BomLineId,  
                                b.BOMLINEID  as ACTUALBOMLINEID,
                                p.Bomid,  
                                b.BOMID AS ChildBOMID,
                                a.PRODUCTIONQTY ,--added by Jordan on 26 APR 2023 after KP Query Received from KP Sir
                                cast(p.slno +1 as INT)    AS SLNO,  
                                b.PRODUCTIONSTAGE,  
                                b.PRODUCTIONPROCESSID,  
                                b.MATERIALTYPE,  
                                b.INCLUDEEXCLUDETYPE,  
                                b.itemid,  
                                b.SUBITEMID,  
                                b.PROCESSID,  
                                cast (b.QUANTITY*p.QUANTITY as Numeric(18,4)),  
                                b.PERCENTAGE,  
                                b.uomId,  
                                b.ISCHANGEABLE,  
                                b.BOMLINEID as PARENTBOMLINEID,  
                                p.bomLevel + 1                                                                                                                                        AS Level,  
                                b.PRODUCTIONSTEP,  
                                b.IOType,  
                                b.MakeorBuy,  
                                b.skuid,  
                                b.calculationType,  
                                b.UNITQUANTITYFORMULAID,  
                                b.PERPRODUCTIONQUANTITYFORMULAID,  
                    --  Commented and added by Jordan on 26 APR 2023 after KP Query Received from KP Sir
                               -- cast (b.PERPRODUCTIONQUANTITY*p.PERPRODUCTIONQUANTITY as Numeric(18,4)),  
                                cast (b.PERPRODUCTIONQUANTITY as Numeric(18,4)),  
                                b.PRODUCTIONUOMID,  

                    --  Commented and added by Jordan on 26 APR 2023 after KP Query Received from KP Sir
                    --            cast ( b.REQUIREDPRODUCTIONQUANTITY*p.REQUIREDPRODUCTIONQUANTITY as Numeric(18,4)),  
                                cast(b.REQUIREDPRODUCTIONQUANTITY as Numeric(18, 4)), 


                     --  Commented and added by Jordan on 26 APR 2023 after KP Query Received from KP Sir

                     --            cast ((b.CALCULATEDQUANTITY/a.REQUIREDPRODUCTIONQUANTITY)*p.CALCULATEDQUANTITY as Numeric(18,4)),  
                     --            b.WASTEPERCENTAGE,  
                     --            cast ( (b.NETQUANTITY/a.REQUIREDPRODUCTIONQUANTITY)*p.FINALQUANTITY as Numeric(18,4)),  
                     --            cast ((b.ADJUSTQUANTITY/a.REQUIREDPRODUCTIONQUANTITY) *p.FINALQUANTITY as Numeric(18,4)), 
                     --            cast ( ( b.FINALQUANTITY/a.REQUIREDPRODUCTIONQUANTITY)*p.FINALQUANTITY as Numeric(18,4)),  

                                 cast(b.CALCULATEDQUANTITY * p.CALCULATEDQUANTITY as Numeric(18, 4))  CALCULATEDQUANTITY,   
                                 b.WASTEPERCENTAGE,   
                                 cast(b.NETQUANTITY* p.FINALQUANTITY  /a.PRODUCTIONQTY    as Numeric(18,4))  NETQUANTITY,     --div producitonqty 26/4/23 
                                 cast(b.ADJUSTQUANTITY* p.FINALQUANTITY  /a.PRODUCTIONQTY as Numeric(18,4)) ADJUSTQUANTITY,  --div producitonqty 26/4/23 
                                 cast(b.FINALQUANTITY* p.FINALQUANTITY/ a.PRODUCTIONQTY  as Numeric(18,4)) FINALQUANTITY,  --div producitonqty 26/4/23 


                                b.PARAMETERSETID,  
                                b.CATEGORYID,  
                                b.SUBCATEGORYID,  
                                b.ITEMGROUPID,  
                                b.ISSUEDQUANTITY,  
                                Cast (p.LevelCode + '-' + Cast(RIGHT('000000000' + CONVERT(VARCHAR(8), '000' + Row_number() OVER(partition by b.bomid  ORDER BY b.slno ASC)), 3) AS VARCHAR(200)) AS VARCHAR(200)) LevelCode , 
                                p.AsonDate    as AsonDate,
                                b.DEFAULTLOCATIONTYPE    as DEFAULTLOCATIONTYPE,
                                p.ACTUALBOMLINEID        AS PREVIOUSPARENTBOMLINEID,
                                
                                b.D1                      as D1,
                                b.D2                      as D2,
                                b.D3                      as D3,
                                b.D4                      as D4,
                                b.D5                      as D5,
                                b.PARTNUMBER              as PARTNUMBER,
                                b.PARTNAME                as PARTNAME ,             
                                b.PARTICULARS             as PARTICULARS,
                                b.PARTDRAWINGNUMBER       as PARTDRAWINGNUMBER,
                                b.PARTMAINITEMID          as PARTMAINITEMID,
                                b.PARTMAINSKUID           as  PARTMAINSKUID


                    --            b.DEFAULTMAKEORBUY    as DEFAULTMAKEORBUY
                         FROM   cte p  
                                JOIN MBOM a  
                                  ON ( a.productionitemid = p.itemid  and a.fromdate<=p.AsonDate and a.todate>=p.AsonDate ),  
                                MBOMDETAil b ,Mitem item
                         WHERE  a.bomid = b.bomid  
                                AND b.bomlevel = 0 and item.ITEMID=p.ITEMID and item.DEFAULTBOMID=a.DEFAULTBOMID
                
             UNION ALL 
              SELECT p.BomLineId + 1 AS BomLineId, 
              b.BOMLINEID  as ACTUALBOMLINEID,
              p.Bomid,
              p.ChildBOMID AS ChildBOMID,
              p.PRODUCTIONQTY ,--added by Jordan on 26 APR 2023 after KP Query Received from KP Sir
              Cast(p.slno + 1 AS INT)            AS SLNO,          
              p.PRODUCTIONSTAGE,
              p.PRODUCTIONPROCESSID,
              p.MATERIALTYPE,
              p.INCLUDEEXCLUDETYPE,
              item.RAWMATERIALITEMID   ITEMID,          
              p.SUBITEMID,
              p.PROCESSID,
              Cast (p.QUANTITY * item.RAWMATERIALQUANTITY AS NUMERIC(18, 4)),
              p.PERCENTAGE,
              p.uomId,
              p.ISCHANGEABLE,
              b.BOMLINEID       AS PARENTBOMLINEID,          
              p.bomLevel + 1   AS Level,          
              p.PRODUCTIONSTEP,
              p.IOType,
              p.MakeorBuy,
              p.skuid,
              p.calculationType,
              p.UNITQUANTITYFORMULAID,
              p.PERPRODUCTIONQUANTITYFORMULAID,
              Cast (p.PERPRODUCTIONQUANTITY * 1 AS NUMERIC(18, 4)),
              p.PRODUCTIONUOMID,
              Cast (p.REQUIREDPRODUCTIONQUANTITY * item.RAWMATERIALQUANTITY AS NUMERIC(18, 4)),
              Cast (p.CALCULATEDQUANTITY * item.RAWMATERIALQUANTITY AS NUMERIC(18, 4)),
              p.WASTEPERCENTAGE,
              Cast (p.NETQUANTITY * item.RAWMATERIALQUANTITY AS NUMERIC(18, 4)),
              Cast (p.ADJUSTQUANTITY * item.RAWMATERIALQUANTITY AS NUMERIC(18, 4)),
              Cast (p.FINALQUANTITY * item.RAWMATERIALQUANTITY AS NUMERIC(18, 4)),
              p.PARAMETERSETID,
              p.CATEGORYID,
              p.SUBCATEGORYID,
              p.ITEMGROUPID,
              p.ISSUEDQUANTITY,
              Cast (p.LevelCode + '-' + Cast(RIGHT('000000000' + CONVERT(VARCHAR(8), '000' + Row_number() OVER(partition BY p.bomid ORDER BY p.slno ASC)), 3) AS VARCHAR(200)) AS VARCHAR(200)) LevelCode,
              p.AsonDate      AS AsonDate,
              p.DEFAULTLOCATIONTYPE  AS DEFAULTLOCATIONTYPE,
                p.ACTUALBOMLINEID      AS PREVIOUSPARENTBOMLINEID,


                p.D1                      as D1,
                p.D2                      as D2,
                p.D3                      as D3,
                p.D4                      as D4,
                p.D5                      as D5,
                p.PARTNUMBER              as PARTNUMBER,
                p.PARTNAME                as PARTNAME ,             
                p.PARTICULARS             as PARTICULARS,
                p.PARTDRAWINGNUMBER       as PARTDRAWINGNUMBER,
                p.PARTMAINITEMID          as PARTMAINITEMID,
                p.PARTMAINSKUID           as  PARTMAINSKUID
             FROM   cte p,
                    Mitem item,MBOMDETAIL b 
               WHERE  p.ITEMID = item.ITEMID
                   and p.ChildBOMID=b.BOMID
                    and p.ITEMID=b.ITEMID
                    and b.BOMLevel=0 
                    AND item.RAWMATERIALITEMID <> -1
                    AND item.BOMTYPE = 4 
       
           )  

                       insert into MTEMPBATCHBOMDETAIL  (  
                              BomLineId,  
                        Bomid,  
                        SLNO,  
                       PRODUCTIONSTAGE,  
                       PRODUCTIONPROCESSID,  
                       MATERIALTYPE,  
                       INCLUDEEXCLUDETYPE,  
                       itemid,  
                       SUBITEMID,  
                       PROCESSID,  
                       QUANTITY,  
                       PERCENTAGE,  
                       uomId,  
                       ISCHANGEABLE,  
                       PARENTBOMLINEID,  
                       BOMLevel   ,       
                       PRODUCTIONSTEP,  
                       IOType,  
                       MakeorBuy,  
                       skuid,  
                       calculationType,  
                       UNITQUANTITYFORMULAID,  
                       PERPRODUCTIONQUANTITYFORMULAID,  
                       PERPRODUCTIONQUANTITY,  
                       PRODUCTIONUOMID,  
                       REQUIREDPRODUCTIONQUANTITY,  
                       CALCULATEDQUANTITY,  
                       WASTEPERCENTAGE,  
                       NETQUANTITY,  
                       ADJUSTQUANTITY,  
                       FINALQUANTITY,  
                       PARAMETERSETID,  
                       CATEGORYID,  
                       SUBCATEGORYID,  
                       ITEMGROUPID,  
                       ISSUEDQUANTITY,  
                       LevelCode,   
                       DEFAULTLOCATIONTYPE,   
                       PREVIOUSPARENTBOMLINEID,
                       D1,
                       D2,
                       D3,
                       D4,
                       D5,
                       PARTNUMBER,
                       PARTNAME,
                       PARTICULARS,
                       PARTDRAWINGNUMBER,
                       PARTMAINITEMID,
                       PARTMAINSKUID
                        )  

           Select       BomLineId,  
                          Bomid,  
                          SLNO,  
                         PRODUCTIONSTAGE,  
                         PRODUCTIONPROCESSID,  
                         MATERIALTYPE,  
                         INCLUDEEXCLUDETYPE,  
                         itemid,  
                         SUBITEMID,  
                         PROCESSID,  
                         QUANTITY,  
                         PERCENTAGE,  
                         uomId,  
                         ISCHANGEABLE,  
                         PARENTBOMLINEID,  
                         BOMLevel   ,       
                         PRODUCTIONSTEP,  
                         IOType,  
                         MakeorBuy,  
                         skuid,  
                         calculationType,  
                         UNITQUANTITYFORMULAID,  
                         PERPRODUCTIONQUANTITYFORMULAID,  
                         PERPRODUCTIONQUANTITY,  
                         PRODUCTIONUOMID,  
                         REQUIREDPRODUCTIONQUANTITY,  
                         CALCULATEDQUANTITY,  
                         WASTEPERCENTAGE,  
                         NETQUANTITY,  
                         ADJUSTQUANTITY,  
                         FINALQUANTITY,  
                         PARAMETERSETID,  
                         CATEGORYID,  
                         SUBCATEGORYID,  
                         ITEMGROUPID,  
                         ISSUEDQUANTITY,  
                         LevelCode,   
                         DEFAULTLOCATIONTYPE,  
                         PREVIOUSPARENTBOMLINEID ,
                         D1,
                         D2,
                         D3,
                         D4,
                         D5,
                         PARTNUMBER,
                         PARTNAME,
                         PARTICULARS,
                         PARTDRAWINGNUMBER,
                         PARTMAINITEMID,
                         PARTMAINSKUID
             --            DEFAULTMAKEORBUY   
 
              FROM   cte   
             ORDER  BY  LevelCode asc" + "\r\n";
                     // The :replacefields placeholder sits in the anchor's WHERE clause and must
                     // be replaced before the query runs, because it is not SQL. Replacing it with
                     // an empty string adds no filter, so every BOM except -1 is exploded. The
                     // query sets no MAXRECURSION option, so SQL Server's default limit of 100
                     // recursion levels applies, and a deeper or cyclic BOM structure makes the
                     // whole statement fail.
                     strQuery = strQuery.Replace(":replacefields", "");
                // Second member: a CTE row gets children when its item has an MBOM valid on
                // AsonDate whose DEFAULTBOMID equals the item's. That BOM's level-0 lines are
                // added one level deeper under the same root Bomid, with ChildBOMID set to that
                // BOM. If several MBOM rows qualify, each adds its lines. QUANTITY and
                // CALCULATEDQUANTITY are multiplied by the parent's values. NET, ADJUST and
                // FINALQUANTITY become child value × parent FINALQUANTITY ÷ that BOM's
                // PRODUCTIONQTY. For example, 4 × 3 ÷ 2 = 6. PERPRODUCTIONQUANTITY and
                // REQUIREDPRODUCTIONQUANTITY are copied without scaling.
                objMBOMDAL.ExceuteQuery(strQuery, LoginDTO);
                // Third member of the statement just run: it applies to a CTE row whose item has
                // BOMTYPE 4 and a RAWMATERIALITEMID other than -1. Each level-0 line of its
                // ChildBOMID with the same item yields a row for the raw-material item, one level
                // deeper. Every quantity column except PERPRODUCTIONQUANTITY is multiplied by
                // RAWMATERIALQUANTITY, so QUANTITY 6 with RAWMATERIALQUANTITY 0.5 gives 3. The
                // other attributes are copied from the parent row.
                objMBOMDAL.Commit();


                // The row count covers the seed rows and all exploded rows in the scratch table,
                // and it sizes the block of line IDs reserved next.
                objMBOMDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                AutoNumberDTO objAutoNumberDTO = new AutoNumberDTO();
                strQuery = "select COUNT(*) from MTEMPBATCHBOMDETAIL";
                int RecordCount = objMBOMDAL.TotalCountSql(strQuery, LoginDTO, false);
                // GetNumber is asked for RecordCount + 10 numbers of the "BOM" series, and its
                // StartNumber becomes the base of the new BomLineIds. The final insert writes
                // StartNumber + 1 through StartNumber + RecordCount. For example, 500 rows with
                // StartNumber 9000 get IDs 9001 to 9500. The ten extra numbers leave a margin
                // above the highest ID written.
                objAutoNumberDTO = objMBOMDAL.GetNumber(RecordCount + 10, "BOM", LoginDTO);
                objMBOMDAL.Commit();


             // The delete statement and the insert below share this DAL instance, and the single
             // Commit after the insert commits both. If the insert throws, the catch blocks call
             // Rollback on this same instance, which covers the delete as well.
             objMBOMDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // BOMDAL only supplies the statement text. It runs through the HQL execution call,
                // not through ExceuteQuery, which the SQL steps in this method use.
                string str = objBOMDAL.DeleteBOMDetailsForExpanded();
                    objMBOMDAL.ExceuteUpdateHqlQuery(str, LoginDTO);

                // Copies every scratch row into MBOMDETAIL with a new BomLineId of :autoid plus a
                // ROW_NUMBER ordered by bomid and productionstage. This replaces the depth
                // counters that the CTE wrote as BomLineId. SLNO restarts at 1 for each bomid and
                // productionstage, so three lines in one stage and two in another get 1, 2, 3 and
                // 1, 2. That ordering has ties, so the query does not fix which line in a stage
                // gets which number. PARENTBOMLINEID and PREVIOUSPARENTBOMLINEID keep the source
                // lines' BOMLINEIDs.
                strQuery = "insert into MBOMDETAIL (\r\n" +
                         "                         BomLineId,  \r\n" +
                         "                         Bomid,  \r\n" +
                         "                         SLNO,  \r\n" +
                         "                         PRODUCTIONSTAGE,  \r\n" +
                         "                         PRODUCTIONPROCESSID,  \r\n" +
                         "                         MATERIALTYPE,  \r\n" +
                         "                         INCLUDEEXCLUDETYPE,  \r\n" +
                         "                         itemid,  \r\n" +
                         "                         SUBITEMID,  \r\n" +
                         "                         PROCESSID,  \r\n" +
                         "                         QUANTITY,  \r\n" +
                         "                         PERCENTAGE,  \r\n" +
                         "                         uomId,  \r\n" +
                         "                         ISCHANGEABLE,  \r\n" +
                         "                         PARENTBOMLINEID,  \r\n" +
                         "                         BOMLevel   ,       \r\n" +
                         "                         PRODUCTIONSTEP,  \r\n" +
                         "                         IOType,  \r\n" +
                         "                         MakeorBuy,  \r\n" +
                         "                         skuid,  \r\n" +
                         "                         calculationType,  \r\n" +
                         "                         UNITQUANTITYFORMULAID,  \r\n" +
                         "                         PERPRODUCTIONQUANTITYFORMULAID,  \r\n" +
                         "                         PERPRODUCTIONQUANTITY,  \r\n" +
                         "                         PRODUCTIONUOMID,  \r\n" +
                         "                         REQUIREDPRODUCTIONQUANTITY,  \r\n" +
                         "                         CALCULATEDQUANTITY,  \r\n" +
                         "                         WASTEPERCENTAGE,  \r\n" +
                         "                         NETQUANTITY,  \r\n" +
                         "                         ADJUSTQUANTITY,  \r\n" +
                         "                         FINALQUANTITY,  \r\n" +
                         "                         PARAMETERSETID,  \r\n" +
                         "                         CATEGORYID,  \r\n" +
                         "                         SUBCATEGORYID,  \r\n" +
                         "                         ITEMGROUPID,  \r\n" +
                         "                         ISSUEDQUANTITY,  \r\n" +
                         "                         LevelCode,   \r\n" +
                         "                         DEFAULTLOCATIONTYPE,   \r\n" +
                         "                         PREVIOUSPARENTBOMLINEID,  \r\n" +
                         "                         D1,  \r\n" +
                         "                        D2,  \r\n" +
                         "                         D3,  \r\n" +
                         "                         D4,  \r\n" +
                         "                         D5,  \r\n" +
                         "                         PARTNUMBER,  \r\n" +
                         "                         PARTNAME,  \r\n" +
                         "                         PARTICULARS, \r\n" +
                         "                        PARTDRAWINGNUMBER,  \r\n" +
                         "                         PARTMAINITEMID,  \r\n" +
                         "                         PARTMAINSKUID)\r\n" +
                         "                 Select                         \r\n" +
                         "\r\n" +
                         "                  (:autoid+ROW_NUMBER() OVER (ORDER BY  bomid,productionstage)) as  BomLineId, \r\n" +
                         "                  Bomid,\r\n" +
                         "                 ROW_NUMBER() OVER (partition by bomid,productionstage ORDER BY  bomid,productionstage  ) as  SLNO,\r\n" +
                         "                 PRODUCTIONSTAGE,\r\n" +
                         "                 PRODUCTIONPROCESSID,\r\n" +
                         "                 MATERIALTYPE,\r\n" +
                         "                 INCLUDEEXCLUDETYPE,\r\n" +
                         "                 itemid,\r\n" +
                         "                 SUBITEMID,\r\n" +
                         "                 PROCESSID,\r\n" +
                         "                 QUANTITY,\r\n" +
                         "                 PERCENTAGE,\r\n" +
                         "                 uomId,\r\n" +
                         "                 ISCHANGEABLE,\r\n" +
                         "                 PARENTBOMLINEID,\r\n" +
                         "                 BOMLevel   ,          \r\n" +
                         "                 PRODUCTIONSTEP,\r\n" +
                         "                 IOType,\r\n" +
                         "                 MakeorBuy,\r\n" +
                         "                 skuid,\r\n" +
                         "                 calculationType,\r\n" +
                         "                 UNITQUANTITYFORMULAID,\r\n" +
                         "                 PERPRODUCTIONQUANTITYFORMULAID,\r\n" +
                         "                 PERPRODUCTIONQUANTITY,\r\n" +
                         "                 PRODUCTIONUOMID,\r\n" +
                         "                 REQUIREDPRODUCTIONQUANTITY,\r\n" +
                         "                 CALCULATEDQUANTITY,\r\n" +
                         "                 WASTEPERCENTAGE,\r\n" +
                         "                 NETQUANTITY,\r\n" +
                         "                 ADJUSTQUANTITY,\r\n" +
                         "                 FINALQUANTITY,\r\n" +
                         "                 PARAMETERSETID,\r\n" +
                         "                 CATEGORYID,\r\n" +
                         "                 SUBCATEGORYID,\r\n" +
                         "                 ITEMGROUPID,\r\n" +
                         "                 ISSUEDQUANTITY,\r\n" +
                         "                 LevelCode, \r\n" +
                         "                 DEFAULTLOCATIONTYPE,  \r\n" +
                         "                 PREVIOUSPARENTBOMLINEID,\r\n" +
                         "                 D1,\r\n" +
                         "                 D2,\r\n" +
                         "                 D3,\r\n" +
                         "                 D4,\r\n" +
                         "                 D5,\r\n" +
                         "                 PARTNUMBER,\r\n" +
                         "                 PARTNAME,\r\n" +
                         "                 PARTICULARS,\r\n" +
                         "                 PARTDRAWINGNUMBER,\r\n" +
                         "                 PARTMAINITEMID,\r\n" +
                         "                 PARTMAINSKUID\r\n" +
                         "                -- DEFAULTMAKEORBUY   \r\n" +
                         "                 from MTEMPBATCHBOMDETAIL\r\n" 
                         ;
                         // Names and values are matched by position in these two arrays. The
                         // single name autoid receives the StartNumber reserved above, and
                         // ChangedByNamedParam applies it to the query text before it is executed.
                         string[] SplitNamedParam = new string[] { "autoid"};
                        object[] SplitReplacementObj = new object[] { objAutoNumberDTO.StartNumber };

                        strQuery = objICommonFunctionFrameDAL.ChangedByNamedParam(strQuery, SplitNamedParam, SplitReplacementObj);
                        objMBOMDAL.ExceuteQuery(strQuery, LoginDTO);
                        objMBOMDAL.Commit();


                  
                        // This point is reached only when every earlier step succeeded. After a
                        // failure the scratch table stays in the database until the drop at the
                        // start of the next run removes it.
                        objMBOMDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                        strQuery = "DROP TABLE MTEMPBATCHBOMDETAIL";
                        objMBOMDAL.ExceuteQuery(strQuery, LoginDTO);
                        objMBOMDAL.Commit();



            }
            catch (OverflowException eoverflow)
            {
                // An OverflowException rolls back only the DAL instance of the current step and
                // then reaches the caller. Steps committed before it stay committed.
                if (objMBOMDAL != null)
                {
                    objMBOMDAL.Rollback();
                }

                throw eoverflow;
            }

            catch (Exception exception)
            {
                // These handles are never assigned above, so these rollbacks do nothing. The DAL
                // instance of the step that failed is rolled back here as well.
                if (objMBOMDAL != null)
                {
                    objMBOMDAL.Rollback();
                }

                if (objIGenericLazyLoadingFrameDAL != null)
                {
                    objIGenericLazyLoadingFrameDAL.Rollback();
                }

                if (objUnitOfWork != null)
                {
                    objUnitOfWork.Rollback();
                }

                // The exception reaches the caller once the rollbacks have run. The finally block
                // still releases the lock, so a failed run does not block later calls.
                throw exception;
            }
            finally
            {
                objICommonFunctionFrameDAL = null;
                objIGenericLazyLoadingFrameDAL = null;
                objBOMDAL = null;
                objUnitOfWork = null;
                objMBOMDAL = null;
                // Exit is called only when Enter actually took the lock, because Monitor.Exit
                // throws SynchronizationLockException for a lock the thread does not hold. The
                // lock is released only after the scratch table has been dropped or the run has
                // failed, so no other caller in this process can recreate or refill the table
                // while this run is using it.
                if (scratchLockTaken)
                {
                    System.Threading.Monitor.Exit(MTempBatchBomDetailLock);
                }

            }
        }
        }
}

/*
 * Expands one bill of materials into a flat, multi-level detail list stored back in MBOMDETAIL. It
 * first checks that every make line reachable from the BOM leads to a BOM valid today. If any make
 * line does not, it mails the list of those items and stops without changing anything. Otherwise,
 * under a lock, it rebuilds a scratch table shaped like MBOMDETAIL and fills it with a root row
 * plus every level found by following make items into their own current BOMs. It then deletes the
 * rows chosen by the BOM DAL's expanded-detail HQL and copies the scratch rows in under newly
 * reserved line ids. A child BOM is matched by the parent's link id when a BOM of the child item
 * carries it, and otherwise by the item's default BOM id.
 */
using System;
using System.Linq;

using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.CustomCode.BOM;
using TalraVia.DTO.BOM;
using TalraVia.DTO.Item;
using TalraVia.Poco;

using Evrenia.FrameworkDAL.Poco.Event;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.BOM
{
    public partial class BOMBLL : IBOMBLL
    {

     
        /// <summary>
        /// Never returns false: it returns true both after a finished expansion and after stopping
        /// early over items without a BOM, and any failure is rethrown once rollback and reporting
        /// are done.
        /// </summary>
        private bool AsynchBomIdPostNewLinkObjectBased(BOMAysncExpadeDTO BOMAysncExpadeDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL _GenericDal = null;
            IFillFrameDLLEventLogDTO _fillEventLog = new FillFrameDLLEventLogDTO();
            IBOMDAL _BOMDAL = new BOMDAL();
            // code and Name stay empty until the BOM is loaded after the expansion, so any failure
            // before that point reports them blank.
            string code = "";
            string Name = "";

            // Reassigned to a new instance after each Commit below; the general catch rolls back
            // whichever instance it holds at the moment of failure.
            IGenericLazyLoadingFrameDAL lazyGenDAL = null;

            try
            {
                var loginDto = BOMAysncExpadeDTO.LoginDTO;
                String Query;
                lazyGenDAL = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO, true, false);
                // Recursive check query. The anchor takes the BOM's level-0 make lines (MAKEORBUY
                // 0). Each step looks up a BOM for the child item that is valid today and matches
                // by link id or default BOM id, then takes that BOM's level-0 lines. When no BOM
                // is found, a.BomId is null, so the row keeps the parent's BOMLINEID and recursion
                // stops there. The final select keeps only these dead ends whose own detail line
                // is a make line and whose item has BOMTYPE 1, 2 or 3 in the user's work OU.
                Query = @"WITH cte
                AS (SELECT a.BomId,a.LINKID,
                           a.DEFAULTBOMID,
                           b.ItemId AS ChildItemId,
                           a.FROMDATE,
                           a.TODATE,
                           b.MAKEORBUY,
                           b.BOMLINEID
                    FROM   MBOM a,
                           MBOMDETAil b
                    WHERE  1 = 1
                           AND a.bomid = b.bomid
                           AND b.bomlevel = 0
                           -- AND a.BOMID = -1499993990
                           AND a.BOMID <> -1
                           AND a.Bomid =:bomid
                           AND B.MAKEORBUY = 0
                    UNION ALL
                    SELECT a.BomId,p.LINKID,
                           a.DEFAULTBOMID,
                           b.ITEMID                        AS ChildItemId,
                           a.FROMDATE,
                           a.TODATE,
                          isnull(b.MAKEORBUY,1) as MAKEORBUY ,
                           Isnull(B.BOMLINEID, P.BOMLINEID)AS BOMLINEID
                    FROM   cte p
                           outer apply (select  Linkid from MBOM where PRODUCTIONITEMID=p.ChildItemId and LINKID=p.LINKID)vv
                           OUTER apply (SELECT a.*
                                        FROM   MBOM a,MITEM b
                                        WHERE  1 = 1
                                               and a.PRODUCTIONITEMID=b.ITEMID
                                               AND PRODUCTIONITEMID = p.ChildItemId
                                               AND FROMDATE <=cast(getdate() as date)
                                               AND TODATE >= cast(getdate() as date) and CASE when vv.LINKID IS null then b.DEFAULTBOMID else vv.LINKID end= CASE when vv.LINKID IS null then a.DEFAULTBOMID else a.LINKID  end)a
                           OUTER apply (SELECT*
                                        FROM   MBOMDETAIL
                                        WHERE  BOMID = a.bomid
                                               AND BOMLEVEL = 0) b
                    WHERE  1 = 1
                           -- and B.MAKEORBUY=0
                           AND Isnull(p.BOMID, -1) <> -1)
            --SELECT *FROM cte where  MAKEORBUY=0
            SELECT DISTINCT c.ITEMID as BOMDetailItemId,
                            c.ITEMCODE as BOMDetailItemCode,
                            c.ITEMNAME as BOMDetailItemName
            ,b.BOMLINEID  as BOMDetailLineId
            FROM   cte a,
                   MBOMDETAIL b,
                   MITEM c,
                   MITEMou d
            WHERE  a.BOMID IS NULL
                   AND b.ITEMID = c.ITEMID
                   AND a.BOMLINEID = b.BOMLINEID
                   and b.MAKEORBUY=0
                   and c.ITEMID=d.ITEMID
                   and d.OUID=:ouid
                   and d.BOMTYPE in(1,2,3)
";
                // Both placeholders are filled by plain text substitution, so the BOM id and work
                // OU id end up written into the SQL as numeric literals.
                Query = Query.Replace(":bomid", BOMAysncExpadeDTO.BOMId.ToString());
                Query = Query.Replace(":ouid", BOMAysncExpadeDTO.LoginDTO.WorkOUId.ToString());
                // Each returned row names a make item with no current BOM and the detail line that
                // uses it; DISTINCT keeps one row per item and line pair.
                var lnDupicates = lazyGenDAL.ExceuteSelectQuery<BOMDetailDTO>(Query, loginDto, -1, -1);
                lazyGenDAL.Commit();

                // Any hit aborts the expansion. MBOMDETAIL and the scratch table are left
                // untouched, and the only output is the mail.
                if (lnDupicates.Count > 0)
                {
                    String MsgDuplicates = "";
                    for (int i=0;i< lnDupicates.Count; i++)
                    {
                        // Builds one message line per missing item, giving its code, name and
                        // detail line id, with lines separated by CRLF.
                        MsgDuplicates  = MsgDuplicates   + "Make Item does not have bom..Item Code>>" + lnDupicates[i].BOMDetailItemCode + "  Name>>" + lnDupicates[i].BOMDetailItemName +" ..... .. Bom Detail Line Id>>"+ lnDupicates[i].BOMDetailLineId+ "\r\n";
                    }
                    commonFunctionFrameDAL.GenerateMail(loginDto, "Bom Expansion Duplicate", -1399999830, null, MsgDuplicates, "", "");
                    return true;
                }
                // Always reached with a zero count, because the branch above returns whenever rows
                // were found.
                if (lnDupicates.Count == 0)
                lock (MTempBatchBomDetailLock)
                {
                    Query = "";
                    String lsQuery;

                    // Clears out a work table left behind by an earlier run. The error is
                    // swallowed because the table is normally absent and DROP fails then. Since
                    // the name is fixed and shared, expansions in this process run this block one
                    // at a time under a lock.
                    try
                    {
                        lsQuery = "DROP TABLE MTEMPBATCHBOMDETAIL";
                        lazyGenDAL.ExceuteQuery(lsQuery, BOMAysncExpadeDTO.LoginDTO);
                        lazyGenDAL.Commit();
                    }
                    catch (Exception)
                    {
                    }
                    // A fresh instance replaces the one used by the DROP attempt, including when
                    // that DROP failed and its error was swallowed.
                    lazyGenDAL = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO, true, false);

                    // The condition 1<>1 matches no rows, so SELECT INTO creates an empty table
                    // with MBOMDETAIL's column layout and copies no data.
                    lsQuery = "Select * into MTEMPBATCHBOMDETAIL from MBOMDETAIL where 1<>1";
                    lazyGenDAL.ExceuteQuery(lsQuery, BOMAysncExpadeDTO.LoginDTO);
                    lazyGenDAL.Commit();
                    lazyGenDAL = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO, true, false);

                    // Root row of the expansion: the BOM's own production item at level 1, with
                    // LevelCode '001' and all quantities set to 1. MakeorBuy comes from the item's
                    // ISMAKEORBUY, and other ids and flags get fixed -1 or 0 values. BomLineId 0
                    // is a placeholder that is replaced at the final insert. The INSERT lists no
                    // columns, so values are matched by position, and this select must keep the
                    // same column count and order as MBOMDETAIL.
                    Query = @"Insert into MTEMPBATCHBOMDETAIL  
 
             SELECT 0                AS BomLineId,
               a.Bomid,
               Cast(1 AS INT)         SLNO,
               ''                     AS PRODUCTIONSTAGE,
               -1                     AS PRODUCTIONPROCESSID,
               Cast(0 AS TINYINT)     AS MATERIALTYPE,
               Cast(0 AS TINYINT)     AS INCLUDEEXCLUDETYPE,
               a.PRODUCTIONITEMID     AS ItemId,
               -1                     AS SUBITEMID,
               -1                     AS PROCESSID,
               1                      AS QUANTITY,
               0                      PERCENTAGE,
              -1                     AS uomId,
               Cast(0 AS TINYINT)     AS ISCHANGEABLE,
               -1                     AS PARENTBOMLINEID,
               1                      AS BOMLEVEL,
               Cast(0 AS NVARCHAR)    AS PRODUCTIONSTEP,
               Cast(0 AS TINYINT)     AS IOType,
               b.ISMAKEORBUY          AS MakeorBuy,
               -1                     AS skuid,
               Cast(0 AS TINYINT)     AS calculationType,
               0                      AS UNITQUANTITYFORMULAID,
               0                      AS PERPRODUCTIONQUANTITYFORMULAID,
              0                       AS PERPRODUCTIONQUANTITY,
               -1                       AS PRODUCTIONUOMID,
               1                      AS REQUIREDPRODUCTIONQUANTITY,
               1                      AS CALCULATEDQUANTITY,
               0                      AS WASTEPERCENTAGE,
               1                      AS NETQUANTITY,
               0                      AS ADJUSTQUANTITY,
               1                      AS FINALQUANTITY,
               -1                     AS PARAMETERSETID,
               b.CATEGORYID           AS CATEGORYID,
               b.SUBCATEGORYID        AS SUBCATEGORYID,
                b.ITEMGROUPID          AS ITEMGROUPID,
               0                      AS ISSUEDQUANTITY,
               Cast('001' AS VARCHAR) AS LevelCode,
              0                       AS DEFAULTLOCATIONTYPE,
              -1                       AS PREVIOUSPARENTBOMLINEID,
              0                         as D1,
              0                         as D2,
              0                         as D3,
              0                         as D4,
              0                         as D5,
             ''                         as PARTNUMBER,
             ''                         as PARTNAME ,             
             ''                         as PARTICULARS,
             ''                         as PARTDRAWINGNUMBER,
             -1                         as PARTMAINITEMID,
             -1                         as  PARTMAINSKUID
             -- 0 DEFAULTMAKEORBUY

               FROM   MBOM a,
                    MITEM b
                WHERE  1 = 1
                    --AND a.BOMID = -1499993990
                    AND a.BOMID <>-1
                    AND a.PRODUCTIONITEMID = b.itemid
";
                    // Restricts the root row to the requested BOM. Without this filter, every BOM
                    // except -1 would get a root row.
                    Query = Query + " and a.Bomid=" + BOMAysncExpadeDTO.BOMId.ToString() + "";
                    lazyGenDAL.ExceuteQuery(Query, BOMAysncExpadeDTO.LoginDTO);
                    lazyGenDAL.Commit();
                    lazyGenDAL = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO, true, false);



                    // Expansion query. The anchor takes this BOM's level-0 lines as level 2, with
                    // LevelCode '001-NNN' numbered by slno. When the line's item has BOMTYPE 4,
                    // its net, adjust and final quantities are multiplied by that item's
                    // RAWMATERIALQUANTITY. Each recursive step expands only make rows (MAKEORBUY
                    // 0) into the level-0 lines of the item's BOM valid today, matched by link id
                    // or default BOM id. It multiplies the quantities by the parent's, rounded to
                    // numeric(18,4), and appends '-NNN' to the parent's LevelCode. PARENTBOMLINEID
                    // holds each row's own source BOMLINEID.
                    Query = @"WITH cte
              AS (

                        select  a.DEFAULTBOMID,a.LINKID,
                          1    AS BomLineId,
                         a.Bomid,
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
                         cast(case when  rawmat.BOMTYPE<>4 then b.NETQUANTITY else  rawmat.RAWMATERIALQUANTITY*b.NETQUANTITY end  as numeric(18,4)) as NETQUANTITY,
                         cast(case when  rawmat.BOMTYPE<>4 then b.ADJUSTQUANTITY else  rawmat.RAWMATERIALQUANTITY*b.ADJUSTQUANTITY end  as numeric(18,4)) as ADJUSTQUANTITY,
                         cast(case when  rawmat.BOMTYPE<>4 then b.FINALQUANTITY else  rawmat.RAWMATERIALQUANTITY*b.FINALQUANTITY end  as numeric(18,4)) as FINALQUANTITY,
                         b.PARAMETERSETID,
                         b.CATEGORYID,
                         b.SUBCATEGORYID,
                         b.ITEMGROUPID,
                         b.ISSUEDQUANTITY,
                         Cast ('001' + '-' + Cast(RIGHT('000000000' + CONVERT(VARCHAR(8), '000' + Row_number() OVER(partition by b.bomid  ORDER BY b.slno ASC)), 3) AS VARCHAR(200)) AS VARCHAR(200)) LevelCode,
                         a.ToDate    as AsonDate,
                         b.DEFAULTLOCATIONTYPE    as DEFAULTLOCATIONTYPE
                  --            b.DEFAULTMAKEORBUY    as DEFAULTMAKEORBUY

                  FROM   MBOM a,
                        MBOMDETAil b,
                        Mitem rawmat
                  WHERE  1 = 1
                         AND a.bomid = b.bomid
                         AND b.bomlevel = 0
                         and b.itemid=rawmat.ITEMID
                        -- AND a.BOMID = -1499993990
                          AND a.BOMID<>-1     
                          :replacefields
                  UNION ALL
                  SELECT p.DEFAULTBOMID,p.LINKID,
                         p.BomLineId + 1                                                                                                                          AS BomLineId,  
                         p.Bomid,  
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
                         cast (b.PERPRODUCTIONQUANTITY*p.PERPRODUCTIONQUANTITY as Numeric(18,4)),  
                         b.PRODUCTIONUOMID,  
                         cast ( b.REQUIREDPRODUCTIONQUANTITY*p.REQUIREDPRODUCTIONQUANTITY as Numeric(18,4)),  
                         cast ( b.CALCULATEDQUANTITY*p.CALCULATEDQUANTITY as Numeric(18,4)),  
                         b.WASTEPERCENTAGE,  
                         cast ( b.NETQUANTITY*p.NETQUANTITY as Numeric(18,4)),  
                         cast ( b.ADJUSTQUANTITY*p.ADJUSTQUANTITY as Numeric(18,4)) as ADJUSTQUANTITY,  
                         cast (  b.FINALQUANTITY*p.FINALQUANTITY as Numeric(18,4)),  
                         b.PARAMETERSETID,  
                         b.CATEGORYID,  
                         b.SUBCATEGORYID,  
                         b.ITEMGROUPID,  
                         b.ISSUEDQUANTITY,  
                         Cast (p.LevelCode + '-' + Cast(RIGHT('000000000' + CONVERT(VARCHAR(8), '000' + Row_number() OVER(partition by b.bomid  ORDER BY b.slno ASC)), 3) AS VARCHAR(200)) AS VARCHAR(200)) LevelCode , 
                         p.AsonDate    as AsonDate,
                         b.DEFAULTLOCATIONTYPE    as DEFAULTLOCATIONTYPE
                  --            b.DEFAULTMAKEORBUY    as DEFAULTMAKEORBUY
                  FROM   cte p  
                         outer apply (select  Linkid from MBOM where PRODUCTIONITEMID=p.ITEMID and LINKID=p.LINKID)vv
                         JOIN MBOM a  
                           ON ( a.productionitemid = p.itemid  and a.fromdate<= cast(getdate() as date) and a.todate>=cast(getdate() as date)  and p.MAKEORBUY=0 ),  
                         MBOMDETAil b,MITEM item 
                  WHERE  a.bomid = b.bomid  
                         AND b.bomlevel = 0  and item.ITEMID=p.ITEMID and CASE when vv.LINKID IS null then item.DEFAULTBOMID else vv.LINKID end= CASE when vv.LINKID IS null then a.DEFAULTBOMID else a.LINKID  end )  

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
                         DEFAULTLOCATIONTYPE   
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
                         DEFAULTLOCATIONTYPE  
                  --	 DEFAULTMAKEORBUY   

              FROM   cte   
             ORDER  BY  LevelCode asc
";
                    // The filter goes into the anchor only, which limits the start of the walk to
                    // this BOM; the recursion then reaches child BOMs through their items.
                    Query = Query.Replace(":replacefields", " and a.Bomid=" + BOMAysncExpadeDTO.BOMId.ToString() + "");

                    // Worked example: a top-level make line with quantity 2, whose item's BOM has
                    // a line with quantity 3 of another item, yields that item at level 3 with
                    // quantity 6. If that row is the fifth line by slno within its BOM and its
                    // parent's LevelCode is '001-002', its LevelCode is '001-002-005'. BomLineId
                    // and SLNO values computed in this query are overwritten at the final insert.
                    lazyGenDAL.ExceuteQuery(Query, BOMAysncExpadeDTO.LoginDTO);
                    lazyGenDAL.Commit();
                    lazyGenDAL = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO, true, false);



                    // The row count sizes the block of line numbers reserved below.
                    int lnTotalCount = 0;
                    AutoNumberDTO autoNumberDTO = new AutoNumberDTO();
                    lsQuery = "select COUNT(*) from MTEMPBATCHBOMDETAIL";
                    lnTotalCount = lazyGenDAL.TotalCountSql(lsQuery, BOMAysncExpadeDTO.LoginDTO, false);
                    // Requests ten more numbers than there are scratch rows. Only StartNumber is
                    // used afterwards, as the base for the new line ids.
                    autoNumberDTO = lazyGenDAL.GetNumber(lnTotalCount + 10, "BOM", BOMAysncExpadeDTO.LoginDTO);
                    lazyGenDAL.Commit();









                    lazyGenDAL = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO, true, false);
                    // The delete is followed by the insert on the same instance, with no Commit
                    // between them. Both therefore go through this instance's next Commit
                    // together.
                    String hq = _BOMDAL.DeleteBOMDetailsForExpandedHql(BOMAysncExpadeDTO.BOMId);
                    lazyGenDAL.ExceuteUpdateHqlQuery(hq, BOMAysncExpadeDTO.LoginDTO);

                    // BomLineId becomes autoid plus a row number ordered by bomid and
                    // productionstage, so 40 rows with a start number of 9000 get ids 9001 to
                    // 9040. SLNO restarts at 1 for each productionstage. Rows that share a stage
                    // are numbered in no set order, since the ORDER BY goes no further than the
                    // stage.
                    Query = @"insert into MBOMDETAIL (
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
                         PARTMAINSKUID)
                 Select 


                  (:autoid+ROW_NUMBER() OVER (ORDER BY  bomid,productionstage)) as  BomLineId, 
                  Bomid,
                 ROW_NUMBER() OVER (partition by bomid,productionstage ORDER BY  bomid,productionstage  ) as  SLNO,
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
                -- DEFAULTMAKEORBUY   
                 from MTEMPBATCHBOMDETAIL
";
                    String[] lsKeyYY = { "autoid" };
                    Object[] lsValueYY = { autoNumberDTO.StartNumber};
                    // The shared helper fills :autoid with the reserved start number before the
                    // statement runs.
                    Query = commonFunctionFrameDAL.ChangedByNamedParam(Query, lsKeyYY, lsValueYY);
                    lazyGenDAL.ExceuteQuery(Query, BOMAysncExpadeDTO.LoginDTO);
                    lazyGenDAL.Commit();
                    lazyGenDAL = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO, true, false);
                  
                    // Drops the scratch table once its rows are copied. A table left behind by a
                    // run that fails before this point is removed by the DROP at the start of the
                    // next run.
                    Query = "DROP TABLE MTEMPBATCHBOMDETAIL";
                    lazyGenDAL.ExceuteQuery(Query, BOMAysncExpadeDTO.LoginDTO);
                    lazyGenDAL.Commit();

                    // Loads the BOM only to read its production item's code and name, which are
                    // used in the completion and failure messages.
                    _GenericDal = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO, false, false);
                    var _NBOM = _GenericDal.Get<TalraVia.Poco.BOM>(BOMAysncExpadeDTO.BOMId, BOMAysncExpadeDTO.LoginDTO);
                    code = _NBOM.BOMProductionItem.Code;
                    Name = _NBOM.BOMProductionItem.Name;
                    _GenericDal.Commit();

                    // Only requests without an ECR id get an event log entry and a mail; requests
                    // with an ECR id finish without either.
                    if (BOMAysncExpadeDTO.ECRId == 0)
                    {
                        _GenericDal = new GenericNhibernateLazyLoadingFrameDAL(loginDto, false, false);
                        // This completion entry references the BOM id and the work OU, while the
                        // failure entry below passes -1 in those places.
                        EventLogDTO _eventLogDTO = _fillEventLog.FillEventLog("BOM Post Done For Code " + code + " Name  " + Name, "", -1, loginDto.UserId, "", "", "Bom Post Completed for BomId>>" + BOMAysncExpadeDTO.BOMId.ToString(), loginDto.MachineIP, -1399999823, -1, -1, BOMAysncExpadeDTO.BOMId, -1, loginDto.WorkOUId, loginDto);
                        EventLog _eventLog = commonFunctionFrameDAL.GenericConversionDToToPoco<EventLog>(_eventLogDTO);
                        _GenericDal.SaveWithoutEvent(_eventLog, loginDto);
                        _GenericDal.Commit();
                        commonFunctionFrameDAL.GenerateMail(BOMAysncExpadeDTO.LoginDTO, "Bom expansion completed. Code " + code + " Name  " + Name + " ", -1399999823, null, "", "", "");

                    }
                }
                return true;
            }
            catch (OverflowException exe)
            {
                if (_GenericDal != null)
                {
                    _GenericDal.Rollback();

                }
                if (BOMAysncExpadeDTO.ECRId == 0)
                {
                    commonFunctionFrameDAL.GenerateMail(BOMAysncExpadeDTO.LoginDTO, "Bom expansion NOT completed due to errors. Code " + code + " Name  " + Name + " ", -1399999823, null, "", "", "");
                }
                throw exe;
            }

            catch (Exception exe)
            {
                if (lazyGenDAL != null)
                {
                    lazyGenDAL.Rollback();

                }
                if (_GenericDal != null)
                {
                    _GenericDal.Rollback();

                }
                if (BOMAysncExpadeDTO.ECRId == 0)
                {
                    var ls = BOMAysncExpadeDTO.LoginDTO;
                    // A new instance is opened for the log entry after the rollbacks above,
                    // instead of reusing either rolled-back instance.
                    _GenericDal = new GenericNhibernateLazyLoadingFrameDAL(ls, false, false);

                    EventLogDTO _eventLogDTO = new EventLogDTO();
                    // The inner exception's message is used when there is one, since it usually
                    // carries the database error; otherwise the exception's own message is used.
                    if (exe.InnerException != null)
                    {
                        _eventLogDTO = _fillEventLog.FillEventLog("Bom expansion NOT completed completed due to errors.Code " + code + " Name  " + Name + "  due to " + exe.InnerException.Message, "", -1, ls.UserId, "", "", "", ls.MachineIP, -1399999823, -1, -1, -1, -1, -1, ls);
                    }
                    else
                    {
                        _eventLogDTO = _fillEventLog.FillEventLog("Bom expansion NOT completed completed due to errors.Code " + code + " Name  " + Name + "  due to " + exe.Message, "", -1, ls.UserId, "", "", "", ls.MachineIP, -1399999823, -1, -1, -1, -1, -1, ls);
                    }


                    EventLog _eventLog = commonFunctionFrameDAL.GenericConversionDToToPoco<EventLog>(_eventLogDTO);
                    _GenericDal.SaveWithoutEvent(_eventLog, ls);
                    _GenericDal.Commit();
                    // Unlike the completion mail, this mail passes the exception object itself.
                    commonFunctionFrameDAL.GenerateMail(BOMAysncExpadeDTO.LoginDTO, "Bom expansion NOT completed completed due to errors.Code " + code + " Name  " + Name + " ", -1399999823, exe, "", "", "");
                }


                // Rethrown after reporting, so callers see the failure and never get a result from
                // a failed run.
                throw exe;
            }

            finally
            {
                // The return value has already been set or an exception is already propagating
                // when this runs, so clearing these locals changes nothing that was reported.
                commonFunctionFrameDAL = null;
                _GenericDal = null;
                _fillEventLog = null;
                _BOMDAL = null;
                code = "";
                Name = "";
                lazyGenDAL = null;

            }
        }




    }
}

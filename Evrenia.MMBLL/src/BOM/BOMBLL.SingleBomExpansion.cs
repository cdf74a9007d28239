/*
 * Expands one bill of materials into a flat, multi-level list of lines and stores it back in
 * MBOMDETAIL. AsynchBomIdPostNew first reads the BOM and hands any linked BOM (LinkId other than
 * -1) to AsynchBomIdPostNewLinkObjectBased. For the rest it takes a static lock and rebuilds the
 * shared scratch table MTEMPBATCHBOMDETAIL. It seeds that table with the BOM's own production
 * item, then fills it through a recursive SQL query that walks sub-BOMs and raw-material items. It
 * then reserves line numbers, swaps the BOM's expanded lines for the scratch rows and drops the
 * scratch table; each step commits on its own DAL instance. When ECRId is 0, success and failure
 * are written to the event log and mailed, and failures are rethrown in every case.
 */
using System;
using System.ServiceModel;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Event;
using TalraVia.CustomCode.BOM;
using TalraVia.CustomCode.Item;
using TalraVia.DTO;
using TalraVia.DTO.BOM;
using TalraVia.DTO.Item;
using TalraVia.Poco;
using Evrenia.CRMDAL.Poco;
using Evrenia.FAMDAL.Poco;
using Evrenia.MMBLL.BOM;
using Omu.ValueInjecter;
using Oracle.DataAccess.Client;
using Evrenia.AdminDAL.Poco;
using System.Net.Mail;
using System.Security;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Newtonsoft.Json.Linq;
using System.Data.SqlClient;
using ProtoBuf;
using Evrenia.AccountsDAL.Poco;

namespace Evrenia.MMBLL.BOM
{
    public partial class BOMBLL : IBOMBLL
    {
        /// <summary>
        /// Guards MTEMPBATCHBOMDETAIL, one table name that every run shares. Because the field is
        /// static, expansions on any BOMBLL instance in this process run one at a time, from the
        /// first scratch drop to the last. This stops one run from dropping or refilling the table
        /// while another is still reading it.
        /// </summary>
        private static readonly object MTempBatchBomDetailLock = new object();
        /// <summary>
        /// Returns true once the expansion is stored, or whatever AsynchBomIdPostNewLinkObjectBased
        /// returns for a linked BOM. It never returns false itself, because every failure ends in a
        /// rethrow. The DTO supplies BOMId, LoginDTO and ECRId, and an ECRId of 0 turns on the
        /// event-log entries and mail notices.
        /// </summary>
        public bool AsynchBomIdPostNew(BOMAysncExpadeDTO BOMAysncExpadeDTO)
        {
            ICommonFunctionFrameDAL
                       _icommonfunctiondal = new CommonFunctionFrameDAL();
            // Stays null until the BOM is read again after the copy, so both catch blocks test it
            // before rolling back; any failure in an earlier step finds it null.
            IGenericLazyLoadingFrameDAL _IGenericLazyLoadingFrameDAL = null;

            IFillFrameDLLEventLogDTO fillFrameDLLEventLogDTO
                 = new FillFrameDLLEventLogDTO();
            IBOMDAL _BOMDAL = new BOMDAL();
            // BillNo and ItemName start empty and are filled only after the copy succeeds, so a
            // failure in any earlier step produces notices with a blank code and name.
            string BillNo = "";
            string ItemName = "";
            // Monitor.Enter sets this to true only once the lock is actually held. The finally
            // block checks it, so the early return for linked BOMs, or a failure before the lock
            // is taken, does not release a lock this call never acquired.
            bool scratchLockTaken = false;
            IGenericLazyLoadingFrameDAL
                            _IGenericLazyLoadingFrameDAL3 = null;
            try
            {

                // The first unit of work only reads the BOM header to choose a path, and it is
                // committed on both branches before anything else happens.
                _IGenericLazyLoadingFrameDAL3 = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO, true, false);
                var dected = _IGenericLazyLoadingFrameDAL3.Get<TalraVia.Poco.BOM>(BOMAysncExpadeDTO.BOMId, BOMAysncExpadeDTO.LoginDTO, null);
                // Any LinkId other than -1 is handed off before the lock is taken, so this method
                // does not hold the lock during that call; the delegate's result is returned
                // unchanged.
                if (dected.LinkId != -1)
                {
                    _IGenericLazyLoadingFrameDAL3.Commit();
                    return AsynchBomIdPostNewLinkObjectBased(BOMAysncExpadeDTO);
                }

                _IGenericLazyLoadingFrameDAL3.Commit();

                // From here to the finally block, only one expansion at a time in this process
                // touches the scratch table. Every later step opens a fresh DAL and commits on its
                // own, so the lock, not a single transaction, keeps the steps of two runs from
                // interleaving.
                System.Threading.Monitor.Enter(MTempBatchBomDetailLock, ref scratchLockTaken);

                string Hql3 = "";


                _IGenericLazyLoadingFrameDAL3 = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO, true, false);

                try
                {
                    // Removes a scratch table left behind by a run that failed before its own
                    // drop. Any exception here is ignored, so a table that does not exist does not
                    // stop the run, and the next statement recreates it.
                    Hql3 = "DROP TABLE MTEMPBATCHBOMDETAIL";
                    _IGenericLazyLoadingFrameDAL3.ExceuteQuery(Hql3, BOMAysncExpadeDTO.LoginDTO, null);
                    _IGenericLazyLoadingFrameDAL3.Commit();


                }
                catch (Exception EXTT)
                {
                }

                // Creates the empty scratch table. Unlike the drop above, a failure here is not
                // ignored and ends in the general catch block.
                _IGenericLazyLoadingFrameDAL3 = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO, true, false);//insert temp
                // SELECT INTO with the always-false filter 1<>1 copies MBOMDETAIL's columns, in
                // their order, into a new empty table. The inserts that follow rely on that order,
                // and the root-row insert gives no column list, so it fills columns by position.
                Hql3 = @"Select * into MTEMPBATCHBOMDETAIL from MBOMDETAIL where 1<>1";
                _IGenericLazyLoadingFrameDAL3.ExceuteQuery(Hql3,
                BOMAysncExpadeDTO.LoginDTO, null);
                _IGenericLazyLoadingFrameDAL3.Commit();


                



                _IGenericLazyLoadingFrameDAL3 = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO, true, false);//insert temp
                // Seeds the scratch table with one row for the BOM's production item itself: level
                // 1, LevelCode '001', quantities 1 and most ids -1. Make-or-buy, category,
                // subcategory and item group come from MITEM. The select list must keep
                // MBOMDETAIL's column order, because no column list is given.
                Hql3 = @"Insert into MTEMPBATCHBOMDETAIL  
 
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
                // Limits the seed to the requested BOM, with the id appended as text. If no MBOM
                // row matches, including a BOMId of -1, which the earlier filter excludes, no root
                // row is written.
                Hql3 += " and a.Bomid=" + BOMAysncExpadeDTO.BOMId;
                _IGenericLazyLoadingFrameDAL3.ExceuteQuery(Hql3,
                BOMAysncExpadeDTO.LoginDTO, null);
                _IGenericLazyLoadingFrameDAL3.Commit();


                // In the sub-BOM member, QUANTITY and CALCULATEDQUANTITY are multiplied by the
                // parent row's values. NET, ADJUST and FINAL quantities are scaled by the parent's
                // FINALQUANTITY divided by the sub-BOM's PRODUCTIONQTY. PERPRODUCTIONQUANTITY and
                // REQUIREDPRODUCTIONQUANTITY are copied as they are. Example: parent FINALQUANTITY
                // 4, sub-BOM PRODUCTIONQTY 2 and child line FINALQUANTITY 3 give 3 * 4 / 2 = 6.
                // The raw-material member multiplies by RAWMATERIALQUANTITY, so 6 with 0.5 gives
                // 3.
                _IGenericLazyLoadingFrameDAL3 = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO, true, false);//insert temp
                // A recursive CTE flattens the BOM tree. The anchor takes the BOM's own level-0
                // detail lines as BOMLevel 2, with AsonDate set to the BOM's ToDate. The first
                // recursive member expands each row whose item is the production item of an MBOM
                // valid on AsonDate, with matching DEFAULTBOMID, into that BOM's level-0 lines.
                // The second adds a raw-material row for items with RAWMATERIALITEMID other than
                // -1 and BOMTYPE 4. Every row keeps the root Bomid, so all output belongs to the
                // requested BOM.
                Hql3 = @"WITH cte
              AS (

                        select  1    AS BomLineId,
                        b.BOMLINEID  as ACTUALBOMLINEID,
                         a.Bomid,
                         a.BOMID AS ChildBOMID,
                         a.PRODUCTIONQTY ,--added by Aaron on 26 APR 2023 after KT Query Received from KT Sir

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
                         a.PRODUCTIONQTY ,--added by Aaron on 26 APR 2023 after KT Query Received from KT Sir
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
             --  Commented and added by Aaron on 26 APR 2023 after KT Query Received from KT Sir
                        -- cast (b.PERPRODUCTIONQUANTITY*p.PERPRODUCTIONQUANTITY as Numeric(18,4)),  
                         cast (b.PERPRODUCTIONQUANTITY as Numeric(18,4)),  
                         b.PRODUCTIONUOMID,  

             --  Commented and added by Aaron on 26 APR 2023 after KT Query Received from KT Sir
             --            cast ( b.REQUIREDPRODUCTIONQUANTITY*p.REQUIREDPRODUCTIONQUANTITY as Numeric(18,4)),  
                         cast(b.REQUIREDPRODUCTIONQUANTITY as Numeric(18, 4)), 


              --  Commented and added by Aaron on 26 APR 2023 after KT Query Received from KT Sir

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
                p.PRODUCTIONQTY ,--added by Aaron on 26 APR 2023 after KT Query Received from KT Sir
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
             ORDER  BY  LevelCode asc
";


                // Fills the :replacefields placeholder, which sits only in the anchor member, so
                // the recursion starts from the requested BOM's lines. The recursive members reach
                // other BOMs through item and date joins, not through this filter.
                Hql3 = Hql3.Replace(":replacefields"," and a.Bomid="+BOMAysncExpadeDTO.BOMId);


                // LevelCode extends the parent's code with a three-digit, zero-padded row number,
                // taken in SLNO order within each source BOM. A row ranked 3 under a parent coded
                // '001-002' therefore becomes '001-002-003'. PARENTBOMLINEID holds the BOMLINEID
                // of the source MBOMDETAIL line. PREVIOUSPARENTBOMLINEID holds the parent row's
                // source line, or -1 at the first level. Both keep these source ids when copied
                // below.
                _IGenericLazyLoadingFrameDAL3.ExceuteQuery(Hql3,
                BOMAysncExpadeDTO.LoginDTO, null);
                _IGenericLazyLoadingFrameDAL3.Commit();



                _IGenericLazyLoadingFrameDAL3 = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO, true, false);
                var autonumberdto = new AutoNumberDTO();


                // The row count of the scratch table, root row included, sets the size of the
                // block of line numbers reserved from the BOM series.
                Hql3 = "select COUNT(*) from MTEMPBATCHBOMDETAIL";

                int TotalNumber = _IGenericLazyLoadingFrameDAL3.TotalCountSql(Hql3, BOMAysncExpadeDTO.LoginDTO, false);


                // Requests ten more numbers than the rows counted. ROW_NUMBER starts at 1, so the
                // insert below uses StartNumber + 1 through StartNumber + TotalNumber. With 25
                // rows, 35 numbers are requested and ids StartNumber + 1 to StartNumber + 25 are
                // assigned.
                autonumberdto = _IGenericLazyLoadingFrameDAL3.GetNumber(TotalNumber + 10, "BOM", BOMAysncExpadeDTO.LoginDTO);

                _IGenericLazyLoadingFrameDAL3.Commit();



                // The delete and the insert after it run on this one DAL instance and share a
                // single Commit, so the old expanded lines are removed in the same unit of work
                // that adds the new ones.
                _IGenericLazyLoadingFrameDAL3 = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO, true, false);
                // DELETE  EXPANDED RECORDS

                string Hql = _BOMDAL.DeleteBOMDetailsForExpandedHql(BOMAysncExpadeDTO.BOMId);
                // The delete is HQL built by BOMDAL for this BOMId and goes through the HQL update
                // call, while the scratch-table statements are SQL text run through ExceuteQuery.
                _IGenericLazyLoadingFrameDAL3.ExceuteUpdateHqlQuery(Hql,
                BOMAysncExpadeDTO.LoginDTO, null);


                // Copies every scratch row into MBOMDETAIL. BomLineId becomes :autoid plus a row
                // number ordered by bomid and productionstage. SLNO restarts at 1 for each bomid
                // and productionstage pair. All scratch rows carry the root Bomid, so SLNO in
                // effect counts lines per production stage, with the root row under stage ''. All
                // other columns are copied unchanged.
                Hql3 = @"insert into MBOMDETAIL (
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

                // fieldNames and fieldValues pair up by position, so :autoid receives the reserved
                // StartNumber before the statement runs.
                string[] fieldNames = { "autoid" };
                object[] fieldValues = { autonumberdto.StartNumber };
                Hql3 =
                    _icommonfunctiondal.ChangedByNamedParam(Hql3,
                    fieldNames, fieldValues);

                _IGenericLazyLoadingFrameDAL3.ExceuteQuery(Hql3,
                BOMAysncExpadeDTO.LoginDTO, null);

                _IGenericLazyLoadingFrameDAL3.Commit();



                _IGenericLazyLoadingFrameDAL3 = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO, true, false);
                // Drops the scratch table once its rows are in MBOMDETAIL. If an earlier step
                // fails, the table remains, and the drop at the start of the next run removes it.
                Hql3 = "DROP TABLE MTEMPBATCHBOMDETAIL";

                _IGenericLazyLoadingFrameDAL3.ExceuteQuery(Hql3,
            BOMAysncExpadeDTO.LoginDTO, null);
                _IGenericLazyLoadingFrameDAL3.Commit();


                // Reads the BOM again on a separate DAL only to get the production item's Code and
                // Name for the notices. This is the first point where _IGenericLazyLoadingFrameDAL
                // is non-null.
                _IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO, false, false);
                var bomdto = _IGenericLazyLoadingFrameDAL.Get<TalraVia.Poco.BOM>(BOMAysncExpadeDTO.BOMId, BOMAysncExpadeDTO.LoginDTO, null);
                BillNo = bomdto.BOMProductionItem.Code;
                ItemName = bomdto.BOMProductionItem.Name;
                _IGenericLazyLoadingFrameDAL.Commit();


                // Notices are written only when ECRId is 0. With any other ECRId, success returns
                // true with no event log or mail, and failure only rolls back and rethrows.
                if (BOMAysncExpadeDTO.ECRId == 0)
                {

                
                _IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO,
                false, false);
                // The entry is tagged with the BOM_Expansion menu id plus the user, machine IP and
                // work OU from LoginDTO. BOMId is passed both among the numeric arguments and in
                // the detail text.
                EventLogDTO eventlogjqdto = fillFrameDLLEventLogDTO.FillEventLog("BOM Post Done For Code " + BillNo + " Name  " + ItemName, "", -1, BOMAysncExpadeDTO.LoginDTO.UserId, "", "", "Bom Post Completed for BomId>>" + BOMAysncExpadeDTO.BOMId,
                BOMAysncExpadeDTO.LoginDTO.MachineIP, (int)MenuName.BOM_Expansion, -1, -1, BOMAysncExpadeDTO.BOMId, -1, BOMAysncExpadeDTO.LoginDTO.WorkOUId, BOMAysncExpadeDTO.LoginDTO);

                var eventlog = _icommonfunctiondal.GenericConversionDToToPoco<EventLog>(eventlogjqdto);
                _IGenericLazyLoadingFrameDAL.SaveWithoutEvent<EventLog>(eventlog, BOMAysncExpadeDTO.LoginDTO);
                _IGenericLazyLoadingFrameDAL.Commit();



                // Sent last, after the event-log entry is committed, using the item code and name
                // read above.
                _icommonfunctiondal.GenerateMail(BOMAysncExpadeDTO.LoginDTO,
                "Bom expansion completed. Code " + BillNo + " Name  " + ItemName + " ", (int)MenuName.BOM_Expansion, null);

                }
                // The finally block still runs after this return and releases the lock.
                return true;

            }
            catch (OverflowException EX)
            {
                // Only the DAL opened for the final BOM read is rolled back here, and it is null
                // when the overflow comes from an earlier step.
                if (_IGenericLazyLoadingFrameDAL != null)
                {
                    _IGenericLazyLoadingFrameDAL.Rollback();

                }
                // An overflow sends only a mail, and only when ECRId is 0. It writes no event-log
                // entry and passes no exception to GenerateMail.
                if (BOMAysncExpadeDTO.ECRId == 0)
                {
                    _icommonfunctiondal.GenerateMail(BOMAysncExpadeDTO.LoginDTO,
        "Bom expansion NOT completed due to errors. Code " + BillNo + " Name  " + ItemName + " ", (int)MenuName.BOM_Expansion, null);
                }

                // Rethrown to the caller after the notice; the finally block still runs and
                // releases the lock if it was taken.
                throw EX;
            }
            catch (Exception EX)
            {
                // Rolls back whichever DAL instances exist. Steps already committed on earlier
                // instances stay in place.
                if (_IGenericLazyLoadingFrameDAL3 != null)
                {
                    _IGenericLazyLoadingFrameDAL3.Rollback();
                }
                if (_IGenericLazyLoadingFrameDAL != null)
                {
                    _IGenericLazyLoadingFrameDAL.Rollback();
                }
                if (BOMAysncExpadeDTO.ECRId == 0)
                {
                    // A fresh DAL instance carries the failure entry, so it is separate from the
                    // rollbacks above.
                    IGenericLazyLoadingFrameDAL _IGenericLazyLoadingFrameDAL5 =
                                   new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO, false, false);
                    EventLogDTO eventlogjqdto = new EventLogDTO();
                    // Uses the inner exception's message when there is one, otherwise the outer
                    // message. Unlike the success entry, the slots that carried BOMId and WorkOUId
                    // are passed as -1.
                    if (EX.InnerException != null)
                    {
                        eventlogjqdto = fillFrameDLLEventLogDTO.FillEventLog("Bom expansion NOT completed completed due to errors." + "Code " + BillNo + " Name  " + ItemName + "  due to " + EX.InnerException.Message, "", -1, BOMAysncExpadeDTO.LoginDTO.UserId, "", "", "",
                          BOMAysncExpadeDTO.LoginDTO.MachineIP, (int)MenuName.BOM_Expansion, -1, -1, -1, -1, -1, BOMAysncExpadeDTO.LoginDTO);
                    }
                    else
                    {
                        eventlogjqdto = fillFrameDLLEventLogDTO.FillEventLog("Bom expansion NOT completed completed due to errors." + "Code " + BillNo + " Name  " + ItemName + "  due to " + EX.Message, "", -1, BOMAysncExpadeDTO.LoginDTO.UserId, "", "", "",
                          BOMAysncExpadeDTO.LoginDTO.MachineIP, (int)MenuName.BOM_Expansion, -1, -1, -1, -1, -1, BOMAysncExpadeDTO.LoginDTO);
                    }

                    var eventlog = _icommonfunctiondal.GenericConversionDToToPoco<EventLog>(eventlogjqdto);
                    _IGenericLazyLoadingFrameDAL5.SaveWithoutEvent<EventLog>(eventlog, BOMAysncExpadeDTO.LoginDTO);
                    _IGenericLazyLoadingFrameDAL5.Commit();



                    // Unlike the overflow branch, this mail passes the exception itself to
                    // GenerateMail.
                    _icommonfunctiondal.GenerateMail(BOMAysncExpadeDTO.LoginDTO,
      "Bom expansion NOT completed completed due to errors.Code " + BillNo + " Name  " + ItemName + " "
      , (int)MenuName.BOM_Expansion, EX);

                }

                // Rethrown after the rollback and any notices, for every exception type except
                // OverflowException, which the first catch handles.
                throw EX;
            }
            finally
            {
                // Clears the locals on every exit path, including the early return for linked
                // BOMs.
                _icommonfunctiondal = null;
                _IGenericLazyLoadingFrameDAL = null;
                fillFrameDLLEventLogDTO = null;
                _BOMDAL = null;
                BillNo = "";
                ItemName = "";
                _IGenericLazyLoadingFrameDAL3 = null;
                // Releases the lock only if this call acquired it. It did not on the linked path,
                // nor when a failure happens before Monitor.Enter.
                if (scratchLockTaken)
                {
                    System.Threading.Monitor.Exit(MTempBatchBomDetailLock);
                }


            }

        }

    }
}

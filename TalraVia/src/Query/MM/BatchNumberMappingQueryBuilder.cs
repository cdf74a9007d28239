/*
 * Holds SQL texts, as string constants with :name tokens, for linking production input lots to
 * output lots and for entering lot numbers against stock documents. The mapping path runs in three
 * steps. A first statement creates the session temp table #workoutin from stock ledger and lot
 * detail rows. A second fills its input lot columns, and a third reads it back with item, SKU and
 * lot names. They must run in that order on one SQL Server session, because a # table exists only
 * within its session. Picklist texts supply candidate lots and items, and the UPDATE texts write
 * chosen lots back to TLOTDETAIL and TLOT.
 */
namespace TalraVia.Query.MM
{
    public class BatchNumberMappingQueryBuilder
    {
        /// <summary>
        /// Pairs each output ledger row (STOCKPOSTTYPE 0) with every input ledger row
        /// (STOCKPOSTTYPE 1) of the same object and transaction type, so a production with two
        /// outputs and three inputs gives six pairings before the lot detail join multiplies them
        /// further. Both items need ISBATCHSTOCK 0. Because usedinlot is an inner join, a lot
        /// detail appears only when its USEDINLOTID matches a TLOT row. The 1=1 lets any appended
        /// condition begin with and.
        /// </summary>
        public const string GET_BATCHNUMBER_MAPPING_DATA = @"select 
        ao.OBJECTID as ProductionId,
        ao.OBJECTDETAILID as ProductionDetailId,
        ao.SKUID as OutputSkuId,
        outputsku.SKUCODE as OutputSkuCode,
        outputsku.SKUNAME as OutputSkuName,
        old.LOTDETAILID as LotDetailId,
        old.SLNO as Slno,
        old.LOTID as LotId,
        ol.LOTNUMBER as LotNumber,
        ai.SKUID as InputSkuId,
        inputsku.SKUCODE as InputSkuCode,
        inputsku.SKUNAME as InputSkuName,
        ai.ITEMID as InputItemId,
        i.ITEMCODE as InputItemCode,
        i.ITEMNAME as InputItemName,
        ao.OUID as OUId,
        ou.ORGANIZATIONUNITCODE as OUCode,
        ou.ORGANIZATIONUNITNAME as OUName,
        old.USEDINLOTID as UsedInLotId,
        usedinlot.LOTNUMBER as UsedInLotNumber, 
        ao.itemid as OutputItemId,
        o.ITEMCODE as OutputItemCode,
        o.ITEMNAME as OutputItemName,
        ao.QUANTITY as Quantity 
        
        from 
        TSTOCKLEDGER ao,
        TSTOCKLEDGER ai,
        TLOTDETAIL old,
        TLOT ol,
        MITEM o,
        MITEM i,
        MORGANIZATIONUNIT ou,
        TLOT  usedinlot,
        MSKU inputsku,
        MSKU outputsku
       
        where
         1=1
        and inputsku.SKUID=ai.SKUID
        and outputsku.SKUID=ao.SKUID
        and usedinlot.LOTID=old.USEDINLOTID
        and ou.OUID=ao.OUID
        and ao.STOCKPOSTTYPE = 0
        and ao.ITEMID= o.itemid
        and o.ISBATCHSTOCK=0
      
        and ao.OBJECTID=old.OBJECTHEADERID
        and ao.OBJECTTYPEID = old.OBJECTHEADERTYPEID 
        and old.LOTID = ol.LOTID
      
        and ao.OBJECTID=ai.OBJECTID
        and ao.BIZTRANSACTIONTYPEID = ai.BIZTRANSACTIONTYPEID
        and ai.STOCKPOSTTYPE =1
        and ai.ITEMID= i.itemid
        and i.ISBATCHSTOCK=0
";

        /// <summary>
        /// Creates #workoutin with SELECT INTO, which fails if the table already exists in the
        /// session. Each output lot detail row is expanded into one row per NumberTally N not above
        /// PerQty, the input ledger quantity divided by the output ledger quantity. inputrunslno
        /// numbers input serials consecutively across outputs: with PerQty 2, output slno 3 and N
        /// of 1 and 2 give (3-1)*2+1 = 5 and (3-1)*2+2 = 6. Input lot columns start at -1 for
        /// UPDATE_TEMPTABLE_WORKOUTIN to fill. Only input items with ISBATCHSTOCK 0 in the :ouid
        /// are expanded.
        /// </summary>
        public const string GET_BATCHNUMBER_MAPPING_DATA_TO_WORKOUTIN = @"select
            old.biztransactiontypeid,old.objectheaderid,old.lotdetailid outputlotdetailid,
            OLd.slno outputslno,old.lotid outputlotid,old.itemid outputitemid,old.skuid outputskuid ,old.quantity,
            ist.ITEMID inputitemid,ist.SKUID inputskuid , 
            (ist.QUANTITY/ost.QUANTITY) PerQty ,
            n.n inputslno,
            -1 as inputlotdetailid,
            -1 as inputlotid,
            ((old.slno-1) * (ist.QUANTITY/ost.QUANTITY) ) +n.n inputrunslno
            into 
            #workoutin   
            from 
            vlotdetail old,
            TSTOCKLEDGER ost,
            TSTOCKLEDGER ist,
            NumberTally n,
            MBIZTRANSACTIONTYPE biztype 
            ,MITEMOU iou
            where
            ost.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID --newly added
            and ost.BIZTRANSACTIONTYPEID = ist.BIZTRANSACTIONTYPEID 
            and  ost.OBJECTID = ist.OBJECTID 
            and ost.STOCKPOSTTYPE =0
            and ist.STOCKPOSTTYPE =1    
            and old.BIZTRANSACTIONTYPEID = ost.BIZTRANSACTIONTYPEID 
            and  old.OBJECTheaderID = ost.OBJECTID 
            and old.STOCKPOSTTYPE =0  
            and n.N <= (ist.QUANTITY/ost.QUANTITY)
            and ost.OBJECTID in (:objectid)	-- filter
            and ost.BIZTRANSACTIONTYPEID in (:biztransactiontypeid)   -- filter 
            and biztype.BIZTRANSACTIONID in (:biztransactionid)   -- filter 
            and ist.ITEMID=iou.ITEMID  and iou.ouid =  :ouid  and iou.ISBATCHSTOCK in (0)
";

        /// <summary>
        /// Replaces the -1 values by matching each #workoutin row to the input lot detail
        /// (STOCKPOSTTYPE 1) of the same header, transaction type, item and SKU whose SLNO equals
        /// inputrunslno; run serial 5 links to the input lot detail with SLNO 5. Rows with no such
        /// serial keep -1.
        /// </summary>
        public const string UPDATE_TEMPTABLE_WORKOUTIN = @"update 
            #workoutin  set inputlotdetailid= inp.LOTDETAILID,inputlotid=inp.LOTID
            from 
            #workoutin a, vLOTDETAIL inp 
            where     inp.OBJECTheaderID  = a.objectheaderid 
            and inp.BIZTRANSACTIONTYPEID = a.BIZTRANSACTIONTYPEID 
            and STOCKPOSTTYPE in (1)
            and  inp.SLNO = a.inputrunslno 
            and inp.itemid=A.inputitemid
            and inp.skuid=A.inputskuid
";

        /// <summary>
        /// Reads #workoutin after the update and adds codes, names and lot numbers. All joins are
        /// inner, so a row whose inputlotid is still -1 appears only if TLOT holds a lot with that
        /// id.
        /// </summary>
        public const string GET_BATCHMAPPINGDATA_FROM_WORKOUTIN = @"select 
            old.OBJECTheaderID as ProductionId,
            old.outputITEMID as OutputItemId,o.ITEMCODE as OutputItemCode, o.ITEMNAME as OutputItemName,
            old.outputSKUID as OutputSkuId,outputsku.SKUCODE as OutputSkuCode,outputsku.SKUNAME as OutputSkuName,
            old.outputLOTDETAILID as OutputLotDetailId,
            old.outputSLNO as Slno,
            old.quantity as Quantity,
            old.outputLOTID as LotId,
            ol.LOTNUMBER as LotNumber,

            old.inputITEMID as InputItemId,i.ITEMCODE as InputItemCode,i.ITEMNAME as InputItemName,
            old.inputSKUID as InputSkuId,inputsku.SKUCODE as InputSkuCode,inputsku.SKUNAME as InputSkuName,
            --(old.perqty ) requiredinputquantity, 
            old.inputLOTID as InputLotId,
            il.LOTNUMBER as InputLotNumber,
            old.inputlotdetailid as InputLotDetailId


            from 
            #workoutin old  ,
            TLOT ol,
            MITEM o,
            MSKU outputsku, 
            TLOT il,
            MITEM i,
            MSKU inputsku
            where
            1=1  
            and old.outputLOTID = ol.LOTID 
            and old.outputITEMID = o.ITEMID
            and old.outputskuid = outputsku.SKUID  

            and old.inputITEMID = i.ITEMID
            and old.inputskuid =  inputsku.SKUID 
            and old.inputlotid = il.LOTID
";

        /// <summary>
        /// Lists input lot details (STOCKPOSTTYPE 1) whose USEDINLOTID is -1 or equals
        /// :outputlotid. Once SAVE_BATCHNUMBER_MAPPING sets a row's USEDINLOTID to output lot 7,
        /// that row still appears when picking for lot 7 but not for any other output lot.
        /// </summary>
        public const string LOT_NUMBER_PICKLIST_FOR_BATCH_MAPPING = @"Select
            A.lotid as Id,A.lotdetailid as LotDetailId,b.lotnumber as LotNumber
            from
            vLOTDETAIL a, TLOT b
            where 
            a.LOTID=b.LOTID
            and a.STOCKPOSTTYPE in (1)
            and (A.usedinlotid=-1 or A.usedinlotid = :outputlotid)
";

        /// <summary>
        /// Adds GoodQuantity for stockposttype 0 rows and subtracts it for all others, keeping
        /// groups whose result is above zero. The grouping includes b.lotdetailid, so the sum is
        /// taken per lot detail id rather than per lot: a type 0 row of 10 stays, while a type 1
        /// row of 4 becomes -4 and is dropped. The :replacefields text is spliced directly after
        /// the join condition, so it must be empty or begin with a connective such as and.
        /// </summary>
        public const string NORMAL_LOT_NUMBER_PICKLIST_FOR_BATCH_MAPPING = @"Select  
            a.LOTID as Id ,a.LOTNUMBER as LotNumber,b.packid as LotPicklistPackId,b.lotdetailid as LotDetailId,a.skuid as SkuId,a.ITEMID as ItemId,
            sum(case when B.stockposttype=0 then GoodQuantity else GoodQuantity * -1 end ) as GoodQuantity
            from TLOT a , TLOTDETAIL b
            where
            a.lotid=b.lotid 
             :replacefields 
            group by a.LOTID,itemid,skuid,b.packid,b.lotdetailid,a.LOTNUMBER 
            having sum(case when B.stockposttype=0 then GoodQuantity else GoodQuantity * -1 end ) > 0
";

        /// <summary>
        /// Items and SKUs on production detail lines whose item has ISBATCHSTOCK 0 and
        /// ISUNIQUEBATCH 0. With no DISTINCT, an item repeats once per qualifying production detail
        /// line.
        /// </summary>
        public const string OUTPUT_ITEM_PICKLIST_IN_BATCH_MAPPING = @"select a.ITEMID as ItemId,a.ITEMCODE as ItemCode,a.ITEMNAME as ItemName,d.SKUID as SKUId,d.SKUCODE as SKUCode,d.SKUNAME as SKUName 
            from MITEM a,TPRODUCTIONDETAIL b ,TPRODUCTION c,MSKU d 
            where 1=1 and a.ITEMID=b.ITEMID 
            and c.PRODUCTIONID=b.PRODUCTIONID 
            and d.SKUID=b.SKUID 
            and a.ISBATCHSTOCK=0 and a.ISUNIQUEBATCH=0
";

        /// <summary>
        /// Applies the same item filter to the input items stored in TPRODUCTIONITEMS under each
        /// production detail line, reaching the item through d instead of b.
        /// </summary>
        public const string INPUT_ITEM_PICKLIST_IN_BATCH_MAPPING = @"select a.ITEMID as ItemId,a.ITEMCODE as ItemCode,a.ITEMNAME as ItemName,e.SKUID as SKUId,e.SKUCODE as SKUCode,e.SKUNAME as SKUName  
            from MITEM a,TPRODUCTIONDETAIL b ,TPRODUCTION c,TPRODUCTIONITEMS d, 
            MSKU e 
            where 1=1 and a.ITEMID=d.ITEMID 
            and c.PRODUCTIONID=b.PRODUCTIONID 
            and d.PRODUCTIONDETAILID=b.PRODUCTIONDETAILID 
            and e.SKUID=d.SKUID 
            and a.ISBATCHSTOCK=0 and a.ISUNIQUEBATCH=0
";

        /// <summary>
        /// Lot rows are left-joined with their filters in the ON clause, so every TMMDETAIL line
        /// appears even without a lot. Unmatched lines get quantity 1, lot id and lot detail id -1,
        /// and lot number 'None'. Only lot rows with absolute quantity of at least 1 match, so 0.5
        /// and -0.5 are ignored while -2 matches. The header type fallback repeats the constant
        /// used in the ON clause, and DISTINCT removes duplicate rows.
        /// </summary>
        public const string LOAD_SEPARATE_BATCHNUMBER_ENTRY_MMHEAD = @"select distinct  e.ITEMCODE as ItemCode,
            e.ITEMNAME as ItemName,e.ITEMID as ItemId,
            f.SKUCODE as SkuCode,
            f.SKUNAME as SkuName,
            f.SKUID as SkuId,
            isnull(d.QUANTITY,1) as Quantity,
            isnull(d.LOTID, -1)as LotId,
            isnull(d.LOTNUMBER,'None') as LotNumber,
            isnull(d.LOTDETAILID,-1) as LotDetailId,
            isnull(d.STOCKPOSTTYPE,0) as StockPosttype,
            isnull(d.OBJECTHEADERID,-1) as ObjectHeaderId,
            isnull(d.OBJECTHEADERTYPEID,-1899997952) as ObjectHeaderTypeId,
            isnull(d.OBJECTTYPEID,-1899997854) as ObjectTypeId,
            isnull(d.OBJECTID,-1) as ObjectId,
            b.DOCUMENTDETAILID as DocumentDetailId,
            a.DOCUMENTID as DocumentId
            from 
            TMMHEAD a,
            TMMDETAIL b
            left outer join (select d.*,c.LOTNUMBER from tlot c,tlotdetail d where  c.LOTID =d.LOTID) d on 
            ( d.OBJECTHEADERID=b.DOCUMENTID and abs(d.QUANTITY)>=1 and d.OBJECTHEADERTYPEID=-1899997952  and d.OBJECTID= b.DOCUMENTDETAILID),
            MITEM e,
            MSKU f
            where 1=1
            and e.ITEMID=b.ITEMID
            and f.SKUID=b.SKUID
            and b.DOCUMENTID=a.DOCUMENTID
";

        /// <summary>
        /// Uses inner joins throughout, so only productions with lot details of header type
        /// :objectheadertypeid and absolute quantity of at least 1 appear. Lot details are matched
        /// to the production header only, so each one is paired with every detail line of that
        /// production and reports that line's item and SKU.
        /// </summary>
        public const string LOAD_SEPARATE_BATCHNUMBER_ENTRY_PRODUCTION = @"select  e.ITEMCODE as ItemCode,e.ITEMNAME as ItemName,e.ITEMID as ItemId,
            f.SKUCODE as SkuCode,f.SKUNAME as SkuName,f.SKUID as SkuId,
            d.QUANTITY as Quantity,c.LOTID as LotId,c.LOTNUMBER as LotNumber,d.LOTDETAILID as LotDetailId,
            d.STOCKPOSTTYPE as StockPosttype,d.OBJECTHEADERID as ObjectHeaderId,d.OBJECTHEADERTYPEID as ObjectHeaderTypeId,
            d.OBJECTTYPEID as ObjectTypeId,d.OBJECTID as ObjectId
            from 
            TPRODUCTION a,
            TPRODUCTIONDETAIL b,
            TLOT c, 
            TLOTDETAIL d,
            MITEM e,
            MSKU f
            where c.LOTID =d.LOTID 
            and e.ITEMID=b.ITEMID
            and f.SKUID=b.SKUID
            and b.PRODUCTIONID=a.PRODUCTIONID
            and d.OBJECTHEADERID=a.PRODUCTIONID
            and abs(d.QUANTITY)>=1
            and d.OBJECTHEADERTYPEID=:objectheadertypeid
";

        /// <summary>
        /// Repeats the production query over TINDENT and TINDENTDETAIL, with the same header-level
        /// lot matching and quantity filter.
        /// </summary>
        public const string LOAD_SEPARATE_BATCHNUMBER_ENTRY_INDENT = @"select  e.ITEMCODE as ItemCode,e.ITEMNAME as ItemName,e.ITEMID as ItemId,
            f.SKUCODE as SkuCode,f.SKUNAME as SkuName,f.SKUID as SkuId,
            d.QUANTITY as Quantity,c.LOTID as LotId,c.LOTNUMBER as LotNumber,d.LOTDETAILID as LotDetailId,
            d.STOCKPOSTTYPE as StockPosttype,d.OBJECTHEADERID as ObjectHeaderId,d.OBJECTHEADERTYPEID as ObjectHeaderTypeId,
            d.OBJECTTYPEID as ObjectTypeId,d.OBJECTID as ObjectId
            from 
            TINDENT a,
            TINDENTDETAIL b,
            TLOT c, 
            TLOTDETAIL d,
            MITEM e,
            MSKU f
            where c.LOTID =d.LOTID 
            and e.ITEMID=b.ITEMID
            and f.SKUID=b.SKUID
            and b.INDENTID=a.INDENTID
            and d.OBJECTHEADERID=a.INDENTID
            and abs(d.QUANTITY)>=1
            and d.OBJECTHEADERTYPEID=:objectheadertypeid
";

        /// <summary>
        /// Points one lot detail at :outputlotid through USEDINLOTID, the column that
        /// LOT_NUMBER_PICKLIST_FOR_BATCH_MAPPING and GET_BATCHNUMBER_MAPPING_DATA read.
        /// </summary>
        public const string SAVE_BATCHNUMBER_MAPPING = @"UPDATE TLOTDETAIL SET USEDINLOTID=:outputlotid 
             where LOTDETAILID=:selectedlotdetailid
";

        /// <summary>
        /// Moves one lot detail row to another lot by rewriting its LOTID.
        /// </summary>
        public const string SAVE_BATCHNUMBER_INPUT_MAPPING = @"UPDATE TLOTDETAIL SET LOTID=:inputlotid
            where LOTDETAILID=:inputlotdetailid
";

        /// <summary>
        /// Has the same shape as SAVE_BATCHNUMBER_INPUT_MAPPING, with different token names.
        /// </summary>
        public const string SAVE_SEPARATE_BATCH_NUMBER_ENTRY = @"UPDATE TLOTDETAIL SET LOTID=:lotid 
            where LOTDETAILID=:lotdetailid
";

        /// <summary>
        /// Renames a lot by id. The :lotnumber token sits inside quotes, so its substitute becomes
        /// the body of a string literal.
        /// </summary>
        public const string UPDATE_SEPARATE_LOT_NUMBER_ENTRY = @"UPDATE TLOT SET LOTNUMBER=':lotnumber'
            where LOTID=:lotid
";
        /// <summary>
        /// Starts from the bookings of one quoted delivery run number and left-joins their details,
        /// lot rows of fixed header and object types, items and documents. A booking with no detail
        /// therefore still yields one row, with the detail-based columns null. Values prefer the
        /// lot side and fall back to the MM or booking detail: ItemCode is the item code when a lot
        /// row matched, else bd.partnumber, and Quantity falls back to deliveryqty. A missing lot
        /// gives LotId and LotDetailId 0 here, not the -1 used by
        /// LOAD_SEPARATE_BATCHNUMBER_ENTRY_MMHEAD.
        /// </summary>
        public const string LOAD_SEPARATE_BATCHNUMBER_ENTRY_FROM_DELIVERYRUNNUMBER = @"select 
            isnull(lotdetail.itemid,mmdetail.itemid)as ItemId,
            isnull(item.itemcode,bd.partnumber)as ItemCode,
            isnull(item.itemname,bd.description)as ItemName,
            isnull(lotdetail.skuid,mmdetail.skuid)as SkuId,
            isnull(sku.skucode,mmdetailsku.skucode)as SkuCode,
            isnull(sku.skuname,mmdetailsku.skuname)as SkuName,
            isnull(lotdetail.lotnumber,'') as LotNumber,
            isnull(lotdetail.lotid,0) as LotId,
            isnull(lotdetail.lotdetailid,0) as LotDetailId,
            isnull(lotdetail.quantity,mmdetail.deliveryqty) as Quantity,
            mmdetail.documentdetailid as ObjectId,
            mmdetail.documentid as ObjectHeaderId,
            mmhead.partybranchid as PartyBranchId,
            mmhead.documentnumber as DocumentNumber,
            mmhead.documentdate as DocumentDate,
            mmhead.referencenumber as ReferenceNumber,
            mmhead.biztransactiontypeid as BizTransactionTypeId,
            b.deliveryrunnumber as DeliveryRunNumber
            from tbooking b
            LEFT OUTER JOIN TBOOKINGDETAIL bd on b.bookingid=bd.bookingid
            LEFT outer join (select a.LOTID,b.LOTDETAILID,a.LOTNUMBER,b.OBJECTHEADERID,b.OBJECTHEADERTYPEID,b.OBJECTID,b.OBJECTTYPEID,
                                a.itemid,a.skuid,b.Quantity
                                from TLOT a ,TLOTDETAIL b where a.LOTID=b.LOTID) lotdetail
                                on ( lotdetail.OBJECTHEADERID=bd.DOCUMENTID and lotdetail.OBJECTID=bd.DOCUMENTDETAILID
                                and lotdetail.OBJECTHEADERTYPEID=-1899997952 and  lotdetail.OBJECTTYPEID=-1899997854)
            LEFT OUTER JOIN MITEM item on lotdetail.itemid=item.itemid
            LEFT OUTER JOIN MSKU sku   on lotdetail.skuid=sku.skuid
            left outer join TMMDETAIL mmdetail on bd.documentdetailid=mmdetail.documentdetailid
            left outer join MSKU mmdetailsku on mmdetail.skuid=mmdetailsku.skuid 
            left outer join TMMHEAD mmhead on bd.documentid=mmhead.documentid
            where
            b.deliveryrunnumber=':deliveryrunnumber'
";
    }
}

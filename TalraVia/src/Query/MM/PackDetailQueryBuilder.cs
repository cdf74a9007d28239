/*
 * Holds the query texts, and nothing else, used to read and update pack numbers, pack details,
 * put-away lists, bin ledger rows and sale order packing reports. Some strings are object queries
 * that walk mapped properties such as packnumber.OU.Id. Others are native T-SQL over tables such
 * as TPACKNUMBER and use ISNULL and OUTER APPLY. The class keeps no state and has no methods, so
 * callers take a constant, bind its colon-prefixed named parameters and run it. Several strings
 * stop at an open where clause or leave out a GROUP BY, so callers must append that text before
 * the query can run.
 */
using Omu.ValueInjecter;
using System.Linq;

namespace TalraVia.Query.MM
{
	/// <summary>
	/// Every member is a public const string, so its value is compiled into each caller, and
	/// changing a query means rebuilding those callers as well.
	/// </summary>
	public class PackDetailQueryBuilder
	{
		#region SelectQuery
		#region GetPackNumberList
		/// <summary>
		/// Flattens each pack number into one row of scalar columns, with the code and name of its
		/// OU, store, work center, party branch, item, SKU (with color and count), lot and pack
		/// beside its quantities, weights, dates and status. Aliases carry prefixes such as
		/// PackNumberQuantity or SKUColorName so that names from different related entities stay
		/// distinct. The text ends at "where 1=1", so any filter a caller adds after it can start
		/// with "and".
		/// </summary>
		public const string GET_PACKNUMBER_LIST = @"Select 
              packnumber.Id as PackNumberId, 
              packnumber.OU.Id as OUId, 
              packnumber.OU.Code as OUCode, packnumber.OU.Name as OUName, 
              packnumber.Store.Id as StoreId, packnumber.Store.Code as StoreCode, packnumber.Store.Name as StoreName, 
              packnumber.WorkCenter.Id as WorkCenterId, packnumber.WorkCenter.Code as WorkCenterCode, packnumber.WorkCenter.Name as WorkCenterName, 
              packnumber.PartyBranch.Id as PartyBranchId, packnumber.PartyBranch.Code as PartyBranchCode, packnumber.PartyBranch.Name as PartyBranchName, 
              packnumber.Item.Id as ItemId, packnumber.Item.Code as ItemCode, packnumber.Item.Name as ItemName, 
              packnumber.SKU.Id as SKUId, packnumber.SKU.Name as SKUName, 
              packnumber.SKU.Color.Id as SKUColorId, packnumber.SKU.Color.Name as SKUColorName, 
              packnumber.SKU.Count.Id as SKUCountId, packnumber.SKU.Count.Name as SKUCountName, 
              packnumber.Lot.Id as LotId, packnumber.Lot.LotNumber as LotLotNumber, 
              packnumber.Pack.Id as PackId, packnumber.Pack.Code as PackCode, packnumber.Pack.Name as PackName, 
              packnumber.Number as PackNumberNumber, 
              packnumber.PackType as PackNumberPackType, 
              packnumber.Quantity as PackNumberQuantity, 
              packnumber.ShadowQuantity as PackNumberShadowQuantity, 
              packnumber.Shortage as PackNumberShortage, 
              packnumber.Excess as PackNumberExcess, 
              packnumber.NetQuantity as PackNumberNetQuantity, 
              packnumber.GoodQuantity as PackNumberGoodQuantity, 
              packnumber.RejectedQuantity as PackNumberRejectedQuantity, 
              packnumber.ReworkQuantity as PackNumberReworkQuantity, 
              packnumber.OtherQuantity as PackNumberOtherQuantity, 
              packnumber.GrossWeight as PackNumberGrossWeight, 
              packnumber.NetWeight as PackNumberNetWeight, 
              packnumber.StartDate as PackNumberStartDate, 
              packnumber.ExpiryDate as PackNumberExpiryDate, 
              packnumber.Points as PackNumberPoints, 
              packnumber.Shade as PackNumberShade, 
              packnumber.Status as PackNumberStatus, 
              packnumber.Pick as PackNumberPick  
           from 
              PackNumber packnumber 
           where 
              1=1    
";
		#endregion
		#region GetPackNumber

		/// <summary>
		/// Loads whole pack number entities that match all seven ids at once: OU, store, work
		/// center, party branch, item, SKU and lot. Every parameter must be bound, because each
		/// appears in an equality test. A row with any of those references unset will not match a
		/// bound value.
		/// </summary>
		public const string GET_PACK_NUMBER = @"Select  
               packnumber  
            from  
               PackNumber packnumber 
            where 
               1=1  
               and packnumber.OU.Id = :ouid 
               and packnumber.Store.Id = :storeid 
               and packnumber.WorkCenter.Id = :workcenterid 
               and packnumber.PartyBranch.Id = :partybranchid 
               and packnumber.Item.Id = :itemid 
               and packnumber.SKU.Id = :skuid 
               and packnumber.Lot.Id = :lotid 
";
		#endregion
		#region GetPackNumberIdBasedOnParameters
		/// <summary>
		/// Despite the Id in its name, this selects whole pack number entities. Unlike
		/// GET_PACK_NUMBER it does not filter on party branch, and instead it narrows by the pack
		/// number text. That token is written inside quotes, unlike the numeric ids, so it is
		/// compared as a string literal.
		/// </summary>
		public const string GET_PACK_NUMBER_ID_BASED_ON_PARAMETERS = @"Select   
           packnumber
        from 
           PackNumber packnumber
        where 
           1=1 
           and packnumber.OU.Id = :ouid  
           and packnumber.Store.Id = :storeid  
           and packnumber.WorkCenter.Id = :workcenterid  
       
           and packnumber.Item.Id = :itemid 
           and packnumber.SKU.Id = :skuid  
           and packnumber.Lot.Id = :lotid  
           and packnumber.Number = ':packnumber'  
";
		#endregion
		#region GetPackNumberIdBasedOnParametersPack
		/// <summary>
		/// Carries the same filters and projection as GET_PACK_NUMBER_ID_BASED_ON_PARAMETERS: OU,
		/// store, work center, item, SKU, lot and the quoted pack number, with no party branch
		/// test. It is kept as a separate constant, so a change to one of the two does not reach
		/// the other.
		/// </summary>
		public const string GET_PACK_NUMBER_ID_BASED_ON_PARAMETERS_FOR_PACKAGING = @"Select   
           packnumber
        from 
           PackNumber packnumber
        where 
           1=1 
           and packnumber.OU.Id = :ouid  
           and packnumber.Store.Id = :storeid  
           and packnumber.WorkCenter.Id = :workcenterid  
           and packnumber.Item.Id = :itemid 
           and packnumber.SKU.Id = :skuid  
           and packnumber.Lot.Id = :lotid  
           and packnumber.Number = ':packnumber'  
";

		#endregion

		#region GetPackNumberIdBasedOnParametersPack
		/// <summary>
		/// Native-SQL form of the packaging lookup. It reads the TPackNumber table directly and
		/// returns only PACKNUMBERID, aliased Id, rather than a mapped entity. The column names
		/// (OUId, StoreId, PACKNumber and so on) are table columns, so this text follows the table
		/// layout and not the entity mapping.
		/// </summary>
		public const string GET_PACK_NUMBER_ID_BASED_ON_PARAMETERS_FOR_PACKAGING_NEW = @"Select   
           PACKNUMBERID as Id
        from 
           TPackNumber packnumber
        where 
           1=1 
           and packnumber.OUId = :ouid  
           and packnumber.StoreId = :storeid  
           and packnumber.WorkCenterId = :workcenterid  
           and packnumber.ItemId = :itemid 
           and packnumber.SKUId = :skuid  
           and packnumber.LotId = :lotid  
           and packnumber.PACKNumber = ':packnumber'   
";

		#endregion
		#region GetPackNumberSelectList
		/// <summary>
		/// Picklist projection that returns id, pack number text, lot number, status and
		/// GoodQuantity, aliased Quantity. The where clause holds only 1=1, so with nothing
		/// appended it returns every pack number.
		/// </summary>
		public const string GET_PACK_NUMBER_SELECTLIST = @"Select   
            packnumber.Id as PackNumberPicklistId,packnumber.Number as PackNumberPicklistNumber,packnumber.Lot.LotNumber as LotNumber,packnumber.GoodQuantity as Quantity,packnumber.Status as PackNumberStatus 
         from 
            PackNumber packnumber
         where 1=1  
";
		#endregion
		#region GetPackDetails
		/// <summary>
		/// Joins each pack detail to its pack number through packdetail.PackNumberId =
		/// packnumber.Id. Each result row therefore has a pack number, and detail rows without one
		/// are dropped. It filters on the four document-context ids: biz transaction type, object
		/// header type, object header id and object type. The column aliased PackNumberGoodQuantity
		/// is read from packnumber.NetQuantity, and PackDetailPackPick comes from the pack number's
		/// Pick.
		/// </summary>
		public const string GET_PACK_DETAILS = @"Select 
                   packdetail.Id as PackDetailId, 
                   packdetail.SlNo as PackDetailSlNo , 
                   packdetail.PackNumberId as PackDetailPackNumberId , 
                   packnumber.Number as PackNumberNumber , 
                   packnumber.InspectedStatus as PackNumberInspectedStatus , 
                   packnumber.NetQuantity as PackNumberGoodQuantity , 
                   packnumber.Pick as PackDetailPackPick , 
                   packnumber.Lot.Id as LotId , 
                   packnumber.Lot.LotNumber as LotNumber , 
                   packnumber.Pack.Id as PackId , 
                   packdetail.BizTransactionType.Id as BizTransactionTypeId , 
                   packdetail.BizTransactionType.Code as BizTransactionTypeCode , 
                   packdetail.BizTransactionType.Name as BizTransactionTypeName , 
                   packdetail.ObjectHeaderType.Id as ObjectHeaderTypeId , 
                   packdetail.ObjectHeaderType.Code as ObjectHeaderTypeCode , 
                   packdetail.ObjectHeaderType.Name as ObjectHeaderTypeName , 
                   packdetail.ObjectHeaderId as PackDetailObjectHeaderId , 
                   packdetail.ObjectType.Id as ObjectTypeId , 
                   packdetail.ObjectType.Code as ObjectTypeCode , 
                   packdetail.ObjectType.Name as ObjectTypeName , 
                   packdetail.ObjectId as PackDetailObjectId , 
                   packdetail.Item.Id as ItemId , 
                   packdetail.Item.Code as ItemCode , 
                   packdetail.Item.Name as ItemName , 
                   packdetail.SKU.Id as SKUId , 
                   packdetail.SKU.Code as SKUCode , 
                   packdetail.SKU.Name as SKUName , 
                   packdetail.SKU.Color.Id as SKUColorId , 
                   packdetail.SKU.Color.Name as SKUColorName , 
                   packdetail.SKU.Count.Id as SKUCountId , 
                   packdetail.SKU.Count.Name as SKUCountName , 
                   packdetail.Quantity as PackDetailQuantity , 
                   packdetail.Shortage as PackDetailShortage , 
                   packdetail.Excess as PackDetailExcess , 
                   packdetail.NetQuantity as PackDetailNetQuantity , 
                   packdetail.GoodQuantity as PackDetailGoodQuantity , 
                   packdetail.RejectedQuantity as PackDetailRejectedQuantity , 
                   packdetail.ReworkQuantity as PackDetailReworkQuantity , 
                   packdetail.OtherQuantity as PackDetailOtherQuantity , 
                   packdetail.GrossWeight as PackDetailGrossWeight , 
                   packdetail.NetWeight as PackDetailNetWeight , 
                   packdetail.Remarks as  PackDetailRemarks, 
                   packdetail.ExciseSlno as PackDetailExciseSlno,
                   packdetail.DocumentDetail.Id as DocumentDetailId
             from 
                   PackDetail packdetail, PackNumber packnumber 
             where 
                   1=1 
                   and packdetail.PackNumberId = packnumber.Id 
                   and packdetail.BizTransactionType.Id = :biztransactiontypeid 
                   and packdetail.ObjectHeaderType.Id = :objectheadertypeid 
                   and packdetail.ObjectHeaderId = :objectheaderid 
                   and packdetail.ObjectType.Id = :objecttypeid 
";

		#endregion
		#region GetPackNumberBasedOnPackNumber
		/// <summary>
		/// Loads pack number entities by the quoted pack number text together with lot id and item
		/// id. If the same number exists under another lot or item, it is not returned.
		/// </summary>
		public const string GET_PACK_NUMBER_BASED_ON_PACKNUMBER = @"Select   
                   packnumber 
         from 
                   PackNumber packnumber
         where 1=1 
                   and packnumber.Number = ':packnumber' and packnumber.Lot.Id=:lotid and packnumber.Item.Id=:itemid 
";

		#endregion

		#region GetPackNuberListFromFabric
		/// <summary>
		/// Same projection as GET_PACKNUMBER_LIST except PackNumberPick, which here comes from
		/// fabric.OnTablePick and not from the pack number. The join fabric.Id = packnumber.Item.Id
		/// is an inner join, so only pack numbers whose item id also exists as a Fabric row appear.
		/// </summary>
		public const string GET_PACKNUMBER_LIST_FROM_FARBRIC = @"Select 
              packnumber.Id as PackNumberId, 
              packnumber.OU.Id as OUId, 
              packnumber.OU.Code as OUCode, packnumber.OU.Name as OUName, 
              packnumber.Store.Id as StoreId, packnumber.Store.Code as StoreCode, packnumber.Store.Name as StoreName, 
              packnumber.WorkCenter.Id as WorkCenterId, packnumber.WorkCenter.Code as WorkCenterCode, packnumber.WorkCenter.Name as WorkCenterName, 
              packnumber.PartyBranch.Id as PartyBranchId, packnumber.PartyBranch.Code as PartyBranchCode, packnumber.PartyBranch.Name as PartyBranchName, 
              packnumber.Item.Id as ItemId, packnumber.Item.Code as ItemCode, packnumber.Item.Name as ItemName, 
              packnumber.SKU.Id as SKUId, packnumber.SKU.Name as SKUName, 
              packnumber.SKU.Color.Id as SKUColorId, packnumber.SKU.Color.Name as SKUColorName, 
              packnumber.SKU.Count.Id as SKUCountId, packnumber.SKU.Count.Name as SKUCountName, 
              packnumber.Lot.Id as LotId, packnumber.Lot.LotNumber as LotLotNumber, 
              packnumber.Pack.Id as PackId, packnumber.Pack.Code as PackCode, packnumber.Pack.Name as PackName, 
              packnumber.Number as PackNumberNumber, 
              packnumber.PackType as PackNumberPackType, 
              packnumber.Quantity as PackNumberQuantity, 
              packnumber.ShadowQuantity as PackNumberShadowQuantity, 
              packnumber.Shortage as PackNumberShortage, 
              packnumber.Excess as PackNumberExcess, 
              packnumber.NetQuantity as PackNumberNetQuantity, 
              packnumber.GoodQuantity as PackNumberGoodQuantity, 
              packnumber.RejectedQuantity as PackNumberRejectedQuantity, 
              packnumber.ReworkQuantity as PackNumberReworkQuantity, 
              packnumber.OtherQuantity as PackNumberOtherQuantity, 
              packnumber.GrossWeight as PackNumberGrossWeight, 
              packnumber.NetWeight as PackNumberNetWeight, 
              packnumber.StartDate as PackNumberStartDate, 
              packnumber.ExpiryDate as PackNumberExpiryDate, 
              packnumber.Points as PackNumberPoints, 
              packnumber.Shade as PackNumberShade, 
              packnumber.Status as PackNumberStatus, 
              fabric.OnTablePick as PackNumberPick  
           from 
              PackNumber packnumber,Fabric fabric 
           where 
              1=1  and fabric.Id=packnumber.Item.Id  
";
		#endregion

		#region GetPackDetailsFOrInspection

		/// <summary>
		/// Reads quantity and weight columns of pack details for one pack number, in place of the
		/// object header id used in GET_PACK_DETAILS. The biz transaction type is a fixed literal,
		/// and only the object header type, pack number id and object type are bound. No pack
		/// number or lot columns are joined in.
		/// </summary>
		public const string GET_PACK_DETAILS_FOR_INSPECTION = @"Select
                  packdetail.Id as PackDetailId,
                  packdetail.SlNo as PackDetailSlNo ,
                  packdetail.PackNumberId as PackDetailPackNumberId ,
                  packdetail.Quantity as PackDetailQuantity ,
                  packdetail.Shortage as PackDetailShortage ,
                  packdetail.Excess as PackDetailExcess ,
                  packdetail.NetQuantity as PackDetailNetQuantity ,
                  packdetail.GoodQuantity as PackDetailGoodQuantity ,
                  packdetail.RejectedQuantity as PackDetailRejectedQuantity ,
                  packdetail.ReworkQuantity as PackDetailReworkQuantity ,
                  packdetail.OtherQuantity as PackDetailOtherQuantity ,
                  packdetail.GrossWeight as PackDetailGrossWeight ,
                  packdetail.NetWeight as PackDetailNetWeight ,
                  packdetail.Remarks as  PackDetailRemarks
            from
                  PackDetail packdetail
            where
                  1=1 and packdetail.BizTransactionType.Id=-1499989962
                  and packdetail.ObjectHeaderType.Id = :objectheadertypeid
                  and packdetail.PackNumberId = :packnumberid
                  and packdetail.ObjectType.Id = :objecttypeid   
";
		#endregion

		#region GetItemLotNo
		/// <summary>
		/// Nets each pack's stock from its detail rows. A row with stockposttype 0 adds its
		/// quantity and weights, and a row with type 1 subtracts them. For example, details of 10
		/// (type 0) and 4 (type 1) give Quantity 6. Only pack numbers with INSPECTEDSTATUS 0 count,
		/// and detail rows must share the pack number's OUID. The SELECT mixes SUM columns with
		/// plain ones (ids, numbers, remarks, SKU), so a GROUP BY over those plain columns has to
		/// be appended before it can run.
		/// </summary>
		public const string GET_PACK_DETAILS_FOR_LOT = @"Select 
         pckn.PACKNUMBERID as PackNumberId,
         pckn.PACKNUMBER as PackNumber,
         pckn.LOTID as LotId,
         lot.LOTNUMBER as LotNumber,
         Sum(CASE WHEN tpkd.stockposttype = 0 THEN tpkd.goodquantity ELSE tpkd.goodquantity * -1 END) as Quantity,
         Sum(CASE WHEN tpkd.stockposttype = 0 THEN tpkd.NetWeight ELSE tpkd.NetWeight * -1 END) as NetWeight,
         Sum(CASE WHEN tpkd.stockposttype = 0 THEN tpkd.GrossWeight ELSE tpkd.GrossWeight * -1 END) as GrossWeight,
         Sum(CASE WHEN tpkd.stockposttype = 0 THEN tpkd.TareWeight ELSE tpkd.TareWeight * -1 END) as TareWeight,
         tpkd.REMARKS as Remarks,
         tpkd.SKUID as SKUId,
         sku.SKUNAME as SKUName
         from 
         TPACKNUMBER pckn,TLOT lot,TPACKDETAIL tpkd,MSKU sku
         where 
         pckn.LOTID=lot.LOTID
         and tpkd.PACKNUMBERID=pckn.PACKNUMBERID
         and tpkd.SKUID=sku.SKUID
       
         and tpkd.OUID=pckn.OUID
         and pckn.INSPECTEDSTATUS=0 and tpkd.STOCKPOSTTYPE in (0,1)  
";
		#endregion

		#region GetPackDetailsAll
		/// <summary>
		/// Returns whole PackDetail entities with only "1=1" as the condition, so it returns every
		/// pack detail unless filters are appended.
		/// </summary>
		public const string GET_PACKDETAILS_ALL = @"Select 
            packdetail 
            from 
            PackDetail packdetail 
            where 1=1   
";

		#endregion

		#endregion
		#region PuttAway
		/// <summary>
		/// Lists pack numbers for put-away with their bin, lot, item and SKU. Every join is an
		/// inner join, so a pack number appears only if it has a bin, a lot and a lot detail row
		/// with the two fixed object header and object type ids. It also needs a document detail
		/// for the same item. DISTINCT collapses the repeats that arise when one pack matches
		/// several lot detail or document detail rows.
		/// </summary>
		public const string GET_LOAD_PUT_AWAY_LIST = @"Select DISTINCT 
               pn.PACKNUMBERID as PackNumberId,
               pn.PACKNUMBER as PackNumber,
               pn.GOODQUANTITY as GoodQuantity,
               pn.PACKSTATUS as PackStatus,
               pn.BINID as BinId,
               bin.BINNUMBER as BinNumber,
               pn.REMARKS as Remarks,
               pn.LOTID as LotId,
               lt.LOTNUMBER as LotNumber,
               pn.ITEMID as ItemId,
               it.ITEMCODE as ItemCode,
               it.ITEMNAME as ItemName,
               pn.SKUID as SKUId,
               sk.SKUCODE as SKUCode,      
               sk.SKUNAME as SKUName 
             FROM 
               TPACKNUMBER pn,
               MBIN bin,
               TLOT lt,
               TLOTDETAIL ltd,
               TMMHEAD head,
               TMMDETAIL tail,
               MITEM it,
               MSKU sk
               
             WHERE 
               pn.BINID = bin.BINID 
               AND pn.LOTID = lt.LOTID 
               AND lt.LOTID = ltd.LOTID 
               AND lt.LOTID = ltd.LOTID 
               AND ltd.OBJECTHEADERTYPEID = -1899997952 
               AND ltd.OBJECTTYPEID = -1899997854 
               AND ltd.OBJECTHEADERID = head.DOCUMENTID 
               AND ltd.OBJECTID = tail.DOCUMENTDETAILID 
               AND head.DOCUMENTID = tail.DOCUMENTID 
               AND pn.ITEMID = it.ITEMID 
               AND pn.ITEMID = tail.ITEMID 
               AND pn.SKUID = sk.SKUID   
";

		/// <summary>
		/// Builds one put-away row per document detail and stock ledger match. Missing pack, bin or
		/// lot values are replaced by -1, 'NONE' or 0 through the CASE columns. The outer apply
		/// yields a row only when the bin ledger total for the chosen quantity type equals the
		/// detail's quantity. In that case PutAwayStatus is 'Completed', otherwise 'Pending'. With
		/// :qtyloadtype 0, a good quantity of 50 and ledger rows of 20 and 30 give Completed, while
		/// 20 alone gives Pending. Any other :qtyloadtype value compares 1 with 1, so any ledger
		/// row gives Completed.
		/// </summary>
		public const string GET_LOAD_PUT_AWAY_MOBILE = @"Select 
               CASE WHEN  pn.PACKNUMBERID IS NULL THEN -1 ELSE  pn.PACKNUMBERID  END as PackNumberId,
               CASE WHEN  pn.PACKNUMBER IS NULL THEN 'NONE' ELSE pn.PACKNUMBER END  as PackNumber,
               CASE WHEN  pn.GOODQUANTITY IS NULL THEN 0 ELSE pn.GOODQUANTITY END as  GoodQuantity,
               pn.PACKSTATUS as PackStatus,
               CASE WHEN  pn.BINID IS NULL THEN -1 ELSE pn.BINID END as BinId,
               CASE WHEN  bin.BINNUMBER IS NULL THEN 'NONE' ELSE bin.BINNUMBER END as BinNumber,
               pn.REMARKS as Remarks,
               CASE WHEN  pn.LOTID IS NULL THEN -1 ELSE pn.LOTID END as LotId,
               lt.LOTNUMBER as LotNumber,
               tail.ITEMID as ItemId,
               it.ITEMCODE as ItemCode,
               it.ITEMNAME as ItemName,
               tail.SKUID as SKUId,
               sk.SKUCODE as SKUCode,      
               sk.SKUNAME as SKUName ,
               head.OUId as OUId,
               head.PeriodId as PeriodId,
               head.BizTransactionTypeId as BizTransactionTypeId,
               head.DocumentId as DocumentId,
               head.DocumentNumber as DocumentNumber,      
               head.DocumentDate as DocumentDate,
               head.REFERENCENUMBER AS ReferenceNumber,
               head.REFERENCEDATE as ReferenceDate,
               head.PARTYID as PartyId,
               party.PARTYCODE as PartyCode,
               party.PARTYNAME as PartyName,
               head.PARTYREFERENCENUMBER as PartyReferenceNumber,
               head.PARTYREFERENCEDATE as PartyReferenceDate,
               tail.TRANSACTIONUOMID as UOMId,
               uom.UOMCODE as UOMCode,
               uom.UOMNAME as UOMName,
               tail.DocumentDetailId as DocumentDetailId,
               tail.slno as SlNo,
               D.STOCKPOSTTYPE as StockPostType,

               tail.GOODQUANTITY as DocumentDetailItemQuantity,
               tail.REJECTEDQUANTITY AS DocumentDetailItemRejectedQuantity,
			   tail.REWORKQUANTITY as DocumentDetailItemReWorkQuantity,
			   tail.OTHERQUANTITY as DocumentDetailItemOtherQuantity,
               ISNULL(tbn.TotalBinQty,0) as ExistingTotalBinQty,
               case when ISNULL(tbn.TotalBinQty,0) = 0 then ISNULL(tail.GOODQUANTITY,0) else ISNULL(tail.GOODQUANTITY,0) - ISNULL(tbn.TotalBinQty,0) end as PendingBinQty,

               case when isnull(aaa.Objecttypeid,-1)=-1 then 'Pending' else 'Completed' end as   PutAwayStatus,
               store.storeId as StoreId,
               store.storecode as StoreCode,
               store.storename as StoreName,
               head.DocumentNumber+','+it.ItemCode+','+sk.SKUCODE+','+cast(tail.GOODQUANTITY  as varchar(20))+','+ cast(tail.DocumentDetailId  as varchar(20)) as QrCode,
              -1899997952   as ObjectHeaderTypeId,
              -1899997854   as  ObjectTypeId
 


             FROM 
               TMMHEAD head,
               TMMDETAIL tail

                outer apply (select binled.objecttypeid   ,sum(binled.GOODQUANTITY) HH
			          from tbinledger binled where tail.documentdetailid=binled.objectid and binled.ObjectTypeid=-1899997854 
			                   group by binled.objecttypeid
			                      having
			                        case :qtyloadtype when 0 then tail.GOODQUANTITY when 1 then tail.REJECTEDQUANTITY when 2 then tail.REWORKQUANTITY else 1 end =  case :qtyloadtype when 0 then sum(binled.GOODQUANTITY) when 1 then sum(binled.REJECTEDQUANTITY) when 2 then sum(binled.REWORKQUANTITY) else 1 end   )aaa


               left outer join Tbinledger binled on(tail.documentdetailid=binled.objectid and binled.ObjectTypeid=-1899997854 and case :qtyloadtype when 0 then tail.GOODQUANTITY when 1 then tail.REJECTEDQUANTITY when 2 then tail.REWORKQUANTITY else 1 end =  case :qtyloadtype when 0 then binled.GOODQUANTITY when 1 then binled.REJECTEDQUANTITY when 2 then binled.REWORKQUANTITY else 1 end)
			        left outer join TLOT lt on ( tail.LOTID = lt.LOTID )
			        left outer join TLOTDETAIL ltd on (tail.LOTID = ltd.LOTID and ltd.OBJECTHEADERTYPEID = -1899997952 
                                                     AND ltd.OBJECTTYPEID = -1899997854   AND ltd.OBJECTID = tail.DOCUMENTDETAILID)
			        left outer join MPACK pk on (tail.PACKID = pk.PACKID )
			        left outer join TPACKNUMBER  pn on (pk.PACKID = pn.PACKID and pn.lotid = lt.lotid and pn.itemid =  tail.itemid and pn.ouid=0  :replaceouid)
			        left outer join mbin bin on ( tail.binid  = bin.binid )
                    left outer join (select OBJECTHEADERID,OBJECTID,ITEMID,SKUID,sum(GOODQUANTITY) as TotalBinQty from TBINLEDGER a  where a.OBJECTHEADERTYPEID = -1899997952 and a.OBJECTTYPEID = -1899997854 group by OBJECTHEADERID,OBJECTID,ITEMID,SKUID having sum(GOODQUANTITY)>0 ) tbn on ( tbn.OBJECTHEADERID = tail.DOCUMENTID and tbn.OBJECTID = tail.DOCUMENTDETAILID and tbn.ITEMID = tail.ITEMID and tbn.SKUID = tail.SKUID)
               ,TSTOCKLEDGER D
               ,MITEM it,
               MSKU sk,
               MPARTY party,
               MUOM uom,
               MITEMOU ITEMOU,
               MBIZTRANSACTIONTYPE btt,MSTORE store
             WHERE  1=1
               AND head.DOCUMENTID = tail.DOCUMENTID 
               AND tail.ITEMID = it.ITEMID 
               AND tail.SKUID = sk.SKUID  
               AND head.PARTYID = party.PARTYID 
               AND tail.TRANSACTIONUOMID = uom.UOMID
               AND tail.DOCUMENTDETAILID=D.OBJECTDETAILID
			   AND D.OBJECTDETAILTYPEID=-1899997854
               
              AND head.OUID = ITEMOU.OUID 
              AND tail.ITEMID = ITEMOU.ITEMID 
              AND ITEMOU.ISBINTRACKINGREQUIRED = 0
              AND head.BIZTRANSACTIONTYPEID= btt.BIZTRANSACTIONTYPEID
              AND CASE WHEN TAIL.STOREID=-1 THEN HEAD.STOREID ELSE TAIL.STOREID END = store.STOREID
              AND D.STOCKPOSTTYPE IN ( 0, 1 )
";
		/// <summary>
		/// Inspection variant of GET_LOAD_PUT_AWAY_MOBILE. It reads TINSPECTION and its details in
		/// place of document heads and details, and returns its own fixed ObjectHeaderTypeId and
		/// ObjectTypeId, which the ledger joins also use. Pack and bin are joined on the constant
		/// -1 and party is fixed to PARTYID -1, UOM comes from the item's stock UOM, and the store
		/// comes from the head's FROMSTOREID. No StockPostType column is returned, and the QR code
		/// uses INSPECTEDQUANTITY. PendingBinQty is still good quantity minus the positive ledger
		/// total, for example 40 - 15 = 25.
		/// </summary>
		public const string GET_LOAD_PUT_SEPARATE_INSPECTION_MOBILE = @"Select 
               CASE WHEN  pn.PACKNUMBERID IS NULL THEN -1 ELSE  pn.PACKNUMBERID  END as PackNumberId,
               CASE WHEN  pn.PACKNUMBER IS NULL THEN 'NONE' ELSE pn.PACKNUMBER END  as PackNumber,
               CASE WHEN  pn.GOODQUANTITY IS NULL THEN 0 ELSE pn.GOODQUANTITY END as  GoodQuantity,
               pn.PACKSTATUS as PackStatus,
               CASE WHEN  pn.BINID IS NULL THEN -1 ELSE pn.BINID END as BinId,
               CASE WHEN  bin.BINNUMBER IS NULL THEN 'NONE' ELSE bin.BINNUMBER END as BinNumber,
               pn.REMARKS as Remarks,
               CASE WHEN  pn.LOTID IS NULL THEN -1 ELSE pn.LOTID END as LotId,
               lt.LOTNUMBER as LotNumber,
               tail.ITEMID as ItemId,
               it.ITEMCODE as ItemCode,
               it.ITEMNAME as ItemName,
               tail.SKUID as SKUId,
               sk.SKUCODE as SKUCode,      
               sk.SKUNAME as SKUName ,
               head.OUId as OUId,
               head.PeriodId as PeriodId,
               head.BizTransactionTypeId as BizTransactionTypeId,
               head.INSPECTIONID as DocumentId,
               head.INSPECTIONNUMBER as DocumentNumber,      
               head.INSPECTIONDATE as DocumentDate,
               head.REFERENCENUMBER AS ReferenceNumber,
               head.REFERENCEDATE as ReferenceDate,
               party.PARTYID as PartyId,
               party.PARTYCODE as PartyCode,
               party.PARTYNAME as PartyName,
               '' as PartyReferenceNumber,
               head.INSPECTIONDATE as PartyReferenceDate,
               uom.UOMID as UOMId,
               uom.UOMCODE as UOMCode,
               uom.UOMNAME as UOMName,
               tail.INSPECTIONDETAILID as DocumentDetailId,
               tail.slno as SlNo,
               --0  as StockPostType,

               tail.GOODQUANTITY as DocumentDetailItemQuantity,
               tail.REJECTEDQUANTITY AS DocumentDetailItemRejectedQuantity,
			   tail.REWORKQUANTITY as DocumentDetailItemReWorkQuantity,
			   tail.OTHERQUANTITY as DocumentDetailItemOtherQuantity,
               ISNULL(tbn.TotalBinQty,0) as ExistingTotalBinQty,
               case when ISNULL(tbn.TotalBinQty,0) = 0 then ISNULL(tail.GOODQUANTITY,0) else ISNULL(tail.GOODQUANTITY,0) - ISNULL(tbn.TotalBinQty,0) end as PendingBinQty,

               case when isnull(aaa.Objecttypeid,-1)=-1 then 'Pending' else 'Completed' end as   PutAwayStatus,
               store.storeId as StoreId,
               store.storecode as StoreCode,
               store.storename as StoreName,
               head.INSPECTIONNUMBER+','+it.ItemCode+','+sk.SKUCODE+','+cast(tail.INSPECTEDQUANTITY  as varchar(20))+','+ cast(tail.INSPECTIONDETAILID  as varchar(20)) as QrCode,
               -1899996101   as ObjectHeaderTypeId,
               -1899996098   as  ObjectTypeId
 
 


             FROM 
               TINSPECtion head,
               TINSPECtionDetail tail

              outer apply (select binled.objecttypeid   ,sum(binled.GOODQUANTITY) HH
			          from tbinledger binled where tail.INSPECTIONDETAILID=binled.objectid and binled.ObjectTypeid=-1899996098 
			                   group by binled.objecttypeid
			                      having
			                        case :qtyloadtype when 0 then tail.GOODQUANTITY when 1 then tail.REJECTEDQUANTITY when 2 then tail.REWORKQUANTITY else 1 end =  case :qtyloadtype when 0 then sum(binled.GOODQUANTITY) when 1 then sum(binled.REJECTEDQUANTITY) when 2 then sum(binled.REWORKQUANTITY) else 1 end   )aaa


               left outer join Tbinledger binled on(tail.INSPECTIONDETAILID=binled.objectid and binled.ObjectTypeid=-1899996098 and case :qtyloadtype when 0 then tail.GOODQUANTITY when 1 then tail.REJECTEDQUANTITY when 2 then tail.REWORKQUANTITY else 1 end =  case :qtyloadtype when 0 then binled.GOODQUANTITY when 1 then binled.REJECTEDQUANTITY when 2 then binled.REWORKQUANTITY else 1 end)
			        left outer join TLOT lt on ( tail.LOTID = lt.LOTID )
			        left outer join TLOTDETAIL ltd on (tail.LOTID = ltd.LOTID and ltd.OBJECTHEADERTYPEID = -1899996101
                                                     AND ltd.OBJECTTYPEID = -1899996098   AND ltd.OBJECTID = tail.INSPECTIONDETAILID )
			        left outer join MPACK pk on (-1 = pk.PACKID )
			        left outer join TPACKNUMBER  pn on (pk.PACKID = pn.PACKID and pn.lotid = lt.lotid and pn.itemid =  tail.itemid and pn.ouid=0   )
			        left outer join mbin bin on ( -1  = bin.binid )
                    left outer join (select OBJECTHEADERID,OBJECTID,ITEMID,SKUID,sum(GOODQUANTITY) as TotalBinQty
                     from TBINLEDGER a  where 1=1
                     and a.OBJECTHEADERTYPEID = -1899996101
                     and a.OBJECTTYPEID = -1899996098 
                     group by OBJECTHEADERID,OBJECTID,ITEMID,SKUID 
                        having sum(GOODQUANTITY)>0 ) tbn on ( tbn.OBJECTHEADERID = tail.INSPECTIONID and tbn.OBJECTID = tail.INSPECTIONDETAILID and tbn.ITEMID = tail.ITEMID and tbn.SKUID = tail.SKUID)
              
               ,MITEM it,
               MSKU sk,
               MPARTY party,
               MUOM uom,
               MITEMOU ITEMOU,
               MBIZTRANSACTIONTYPE btt,MSTORE store
             WHERE  1=1
               AND head.INSPECTIONID = tail.INSPECTIONID 
               AND tail.ITEMID = it.ITEMID 
               AND tail.SKUID = sk.SKUID  
               AND -1= party.PARTYID 
               AND it.stockuomid = uom.UOMID
              AND head.OUID = ITEMOU.OUID 
              AND tail.ITEMID = ITEMOU.ITEMID 
              --AND ITEMOU.ISBINTRACKINGREQUIRED = 0
              AND head.BIZTRANSACTIONTYPEID= btt.BIZTRANSACTIONTYPEID
              AND HEAD.FROMSTOREID = store.STOREID  
";
		#endregion


		#region GetCustomizedLotNo
		/// <summary>
		/// Calls the scalar database function FN_CUSTOMIZED_LOT_NUMBER_GENERATION with the object
		/// header type, object header id, item id and SKU id. It returns a single value aliased
		/// LotLotNumber. All four parameters must be bound, and the lot number rule itself lives in
		/// that function.
		/// </summary>
		public const string GET_CUSTOMIZED_LOT_NUMBER =@"select [dbo].FN_CUSTOMIZED_LOT_NUMBER_GENERATION(:objectheadertypeid,:objectheaderid,:itemid,:skuid) AS LotLotNumber
";
		#endregion

		#region PackingReport

		/// <summary>
		/// Lists sale order allocation lines that still need packing. OUTER APPLY sums the good
		/// quantity already packed against each allocation's object id. PendingtoPack is the
		/// allocation quantity minus that sum, with ISNULL turning "nothing packed" into 0. For
		/// example, 100 ordered and 60 packed gives 40. Lines reaching 0 or less are excluded, as
		/// are lines whose PENDINGQUANTITY is not positive or whose status is not 0 or 1. The biz
		/// transaction class and the object header and object type ids are fixed literals.
		/// </summary>
		public const string GET_PENDING_SALEORDER_PACKING_DETAIL = @"SELECT 
            a.DOCUMENTNUMBER AS DocumentNumber,
            a.OBJECTHEADERID            AS AllocationObjectHeaderId,    
            a.DOCUMENTDATE              AS DocumentDate,
            party.PARTYID               AS PartyId,
            party.PARTYNAME             AS PartyName,
            partybranch.PARTYBRANCHID   AS PartyBranchId,
            partybranch.PARTYBRANCHNAME AS PartyBranchName,
            a.itemid as ItemId,         
            i.itemcode as ItemCode,
            i.itemname as ItemName,
            a.skuid as SKUId,
            s.skucode as SKUCode,
            s.skuname as SKUName,
            a.quantity as Quantity, 
            a.PENDINGQUANTITY as PendingQty,
            Isnull(a.QUANTITY, 0) - Isnull(packdtl.GOODQUANTITY, 0) as PendingtoPack
        FROM TPENDINGALLOCATION a
            OUTER apply(SELECT Sum(packdtl.GOODQUANTITY) GOODQUANTITY
            FROM   TPACKDETAIL packdtl
        WHERE  packdtl.documentdetailid = a.objectid  )packdtl,
            MBIZTRANSACTIONTYPE c,
            MPARTY party,
            MPARTYBRANCH partybranch ,
            mitem i,
            msku s
        WHERE  
        1 = 1
            AND a.BIZTRANSACTIONTYPEID = c.BIZTRANSACTIONTYPEID
            AND a.PENDINGQUANTITY >0

            AND Isnull(a.QUANTITY, 0) - Isnull(packdtl.GOODQUANTITY, 0) > 0
            AND partybranch.PARTYID = party.PARTYID
            AND partybranch.PARTYBRANCHID = a.PARTYBRANCHID
            and a.itemid=i.itemid
            and a.skuid = s.skuid
            AND c.BIZTRANSACTIONCLASSID IN( -1799999905 )
            AND a.ObjectHeaderTypeId IN( -1899997952 )
            AND a.ObjectTypeId IN( -1899997854 )
            AND a.STATUS IN ( 0,1 ) 
";

		#endregion

		#region PackingSummaryReport

		/// <summary>
		/// Summary form of the pending packing detail, with the same filters and PendingtoPack
		/// rule. It also joins tmmhead on document number to report the order's total quantity and
		/// net value. SUM columns sit beside plain document, party and branch columns, so a GROUP
		/// BY over those plain columns must be appended before it runs. The order totals come from
		/// one head row, whereas Quantity and PendingQty add up every matching allocation line.
		/// </summary>
		public const string GET_PENDING_SALEORDER_PACKING_SUMMARY = @"SELECT  
                a.DOCUMENTNUMBER            AS DocumentNumber,
                a.OBJECTHEADERID            AS AllocationObjectHeaderId,
                a.DOCUMENTDATE              AS DocumentDate,
                party.PARTYID               AS PartyId,
                party.PARTYNAME             AS PartyName,
                partybranch.PARTYBRANCHID   AS PartyBranchId,
                partybranch.PARTYBRANCHNAME AS PartyBranchName,
                sum(a.quantity) as Quantity,
                tmm.TOTALQUANTITY as OrderQty,
                tmm.TOTALNETVALUE as OrderValue,
                sum(a.PENDINGQUANTITY ) as PendingQty,
                sum(Isnull(a.QUANTITY, 0) - Isnull(packdtl.GOODQUANTITY, 0)) PendingtoPack
            FROM   TPENDINGALLOCATION a 
                OUTER apply(SELECT Sum(packdtl.GOODQUANTITY) GOODQUANTITY
                FROM   TPACKDETAIL packdtl
             WHERE  packdtl.documentdetailid = a.objectid  )packdtl,
                MBIZTRANSACTIONTYPE c,
                MPARTY party,
                MPARTYBRANCH partybranch,
                mitem i,
                msku s,
                tmmhead tmm
             WHERE  1 = 1
                AND a.BIZTRANSACTIONTYPEID = c.BIZTRANSACTIONTYPEID
                AND a.PENDINGQUANTITY > 0
                AND Isnull(a.QUANTITY, 0) - Isnull(packdtl.GOODQUANTITY, 0) > 0
                AND partybranch.PARTYID = party.PARTYID
                AND partybranch.PARTYBRANCHID = a.PARTYBRANCHID
                and a.itemid=i.itemid
                and tmm.documentnumber=a.DOCUMENTNUMBER
                and a.skuid = s.skuid 
                AND c.BIZTRANSACTIONCLASSID IN( -1799999905 )
                AND a.ObjectHeaderTypeId IN( -1899997952 )
                AND a.ObjectTypeId IN( -1899997854 )
                AND a.STATUS IN ( 0,1 ) 
";


		/// <summary>
		/// Lists packed lines whose pack number status is not 'invoiced'. It starts from the
		/// packing, goes through its pack details and back to the sale document detail, head and
		/// party. Rows with PACKINGID -1 are excluded. The status test is a text comparison against
		/// the literal 'invoiced'. The MGCM left join matches status codes to a fixed GCM type, but
		/// it does not remove rows.
		/// </summary>
		public const string GET_SALEORDER_PACKED_AND_NOT_INVOICED_DETAIL = @"select 
                a.PACKINGID as PackingId,
                a.packingnumber as PackingNumber,
                a.packingdate as PackingDate,
                a.REFERENCENUMBER as PackingReferenceNumber,
                a.REFERENCEDATE as PackingReferenceDate,
                h.PARTYID as PartyId,
                h.PARTYCODE as PartyCode,
                h.PARTYNAME as PartyName,
                g.DOCUMENTID as DocumentId,
                g.DOCUMENTNUMBER as DocumentNumber,
                g.DOCUMENTDATE as DocumentDate, 
                g.REFERENCENUMBER as HeadReferenceNumber,
                g.REFERENCEDATE as HeadReferenceDate,
                g.PARTYREFERENCENUMBER as PartyReferenceNumber,
                g.PARTYREFERENCEDATE as PartyReferenceDate,
                c.packnumber as PackNumber,
                c.STATUS as PackNumberStatus,
                c.PACKSTATUS as PackStatus,
                b.SLNO as SlNo,
                b.itemid as ItemId,
                d.itemcode as ItemCode,
                d.itemname as ItemName,
                b.skuid as SKUId,
                e.skucode as SKUCode,
                e.skuname as SKUName,
                b.GOODQUANTITY as GoodQty,
                b.NETQUANTITY as NetQty,
                b.NETWEIGHT as NetWeight
            from
                tpacking a,
                tpackdetail b,
                TPACKNUMBER c
                left outer join MGCM gcm on(c.STATUS = gcm.GCMCODE and gcm.GCMTYPEID= -1399999997),
                mitem d,
                msku e,
                TMMDETAIL f,
                tmmhead g,
                mparty h
            where
                a.packingid = b.OBJECTHEADERID
                and a.BIZTRANSACTIONTYPEID  = b.BIZTRANSACTIONTYPEID
                and b.PACKNUMBERID = c.PACKNUMBERID
                and b.itemid=d.itemid
                and b.skuid = e.skuid
                and b.DOCUMENTDETAILID = f.DOCUMENTDETAILID
                and f.DOCUMENTID = g.DOCUMENTID
                and g.PARTYID = h.PARTYid
                and a.packingid <>-1 
                and c.status not in ('invoiced') 
";

		/// <summary>
		/// Per-packing summary of the same joins and filters as the detail query. Noofitems counts
		/// distinct "itemid-skuid" strings, so item 5 with SKU 9 becomes "5-9", and two lines with
		/// that pair count once. Noofpacks counts joined detail rows that have a pack number id, so
		/// a pack number appearing on two detail rows adds two. The aggregates sit beside plain
		/// packing, party and document columns, so a GROUP BY must be appended.
		/// </summary>
		public const string GET_SALEORDER_PACKED_AND_NOT_INVOICED_SUMMARY = @"select 
                a.PACKINGID as PackingId,
                a.packingnumber as PackingNumber,
                a.packingdate as PackingDate,
                a.REFERENCENUMBER as PackingReferenceNumber,
                a.REFERENCEDATE as PackingReferenceDate,
                c.status as PackNumberStatus,
                
                h.PARTYID as PartyId,
                h.PARTYCODE as PartyCode,
                h.PARTYNAME as PartyName,
                
                g.DOCUMENTID as DocumentId,
                g.DOCUMENTNUMBER as DocumentNumber,
                g.DOCUMENTDATE as DocumentDate,
                g.REFERENCENUMBER as HeadReferenceNumber,
                g.REFERENCEDATE as HeadReferenceDate,
                count(distinct convert(varchar ,b.itemid)+'-'+convert(varchar ,b.skuid)) as Noofitems,
                count(c.PACKNUMBERID) as Noofpacks,
                sum(b.GOODQUANTITY ) as GoodQty,
                sum(b.NETQUANTITY ) as NetQty,  
                sum(b.NETWEIGHT ) as NetWeight 
  
            from
                tpacking a,
                tpackdetail b,
                TPACKNUMBER c
                left outer join MGCM gcm on(c.STATUS = gcm.GCMCODE and gcm.GCMTYPEID= -1399999997),
                TMMDETAIL f,
                tmmhead g,
                mparty h
            where
                a.packingid = b.OBJECTHEADERID
                and a.BIZTRANSACTIONTYPEID  = b.BIZTRANSACTIONTYPEID
                and b.PACKNUMBERID = c.PACKNUMBERID
                and b.DOCUMENTDETAILID = f.DOCUMENTDETAILID 
                and f.DOCUMENTID = g.DOCUMENTID 
                and g.PARTYID = h.PARTYid
                and c.status not in ('invoiced')  
                and a.packingid <>-1
";
		#endregion
	


		/// <summary>
		/// Recalculates the four quantity columns of the listed pack numbers from their TPACKDETAIL
		/// rows. Type 0 rows add and type 1 rows subtract, so for example good 30 (type 0) and 12
		/// (type 1) set GOODQUANTITY to 18. Only pack numbers with at least one type 0 or 1 detail
		/// row are in SUB, and any others in :packnumberids are left unchanged. It overwrites the
		/// stored values, so it should run after the detail rows for the movement have been
		/// written.
		/// </summary>
		public const string PACK_NUMBER_UPDATE_QTY_DURING_MATERIAL_MOVEMENT = @"UPDATE TPACKNUMBER
        SET    GOODQUANTITY = SUB.GOODQUANTITY,
               REJECTEDQUANTITY = SUB.REJECTEDQUANTITY,
               REWORKQUANTITY = SUB.REWORKQUANTITY,
               OTHERQUANTITY = SUB.OTHERQUANTITY
        FROM(SELECT PACKNUMBERID,
                       SUM(CASE
                             WHEN STOCKPOSTTYPE = 0 THEN GOODQUANTITY
                             ELSE -1 * GOODQUANTITY
                           END) GOODQUANTITY,
                       SUM(CASE
                             WHEN STOCKPOSTTYPE = 0 THEN REJECTEDQUANTITY
                             ELSE -1 * REJECTEDQUANTITY
                           END) REJECTEDQUANTITY,
                       SUM(CASE
                             WHEN STOCKPOSTTYPE = 0 THEN REWORKQUANTITY
                             ELSE -1 * REWORKQUANTITY
                           END) REWORKQUANTITY,
                       SUM(CASE
                             WHEN STOCKPOSTTYPE = 0 THEN OTHERQUANTITY
                             ELSE -1 * OTHERQUANTITY
                           END) OTHERQUANTITY
                FROM TPACKDETAIL
                WHERE  PACKNUMBERID IN( :packnumberids )
                       AND STOCKPOSTTYPE IN( 0, 1 )
                GROUP BY PACKNUMBERID) SUB
        WHERE  1 = 1
               AND TPACKNUMBER.PACKNUMBERID = SUB.PACKNUMBERID 
";

		#region Save Binledger

		/// <summary>
		/// Inserts one bin ledger row, with each listed column taking the same-named parameter in
		/// the same order. BINLEDGERID is not in the column list. OBJECTTYPEID, OBJECTID and the
		/// quantity columns written here are what the put-away list queries sum through TBINLEDGER
		/// to decide Pending or Completed. They also feed ExistingTotalBinQty, so a wrong object id
		/// leaves a line pending.
		/// </summary>
		public const string SAVE_PUT_AWAY_BINLEDGER = @"INSERT INTO TBINLEDGER
                (OUID,PERIODID,BIZTRANSACTIONTYPEID,BINLEDGERNUMBER,BINLEDGERDATE,REFERENCENUMBER,REFERENCEDATE,SLNO,OBJECTHEADERTYPEID,OBJECTHEADERID,OBJECTTYPEID,OBJECTID,ITEMID,SKUID,LOTID,PACKID,PACKNUMBERID,BINSLNO,BINID,STOCKPOSTTYPE,QUANTITY,GOODQUANTITY,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,REMARKS,STATUS,VERSION,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)
            VALUES
            (:ouid,
            :periodid,
            :biztransactiontypeid,
            :binledgernumber,
            :binledgerdate,
            :referencenumber,
            :referencedate,
            :slno,
            :objectheadertypeid ,
            :objectheaderid,
            :objecttypeid,
            :objectid,
            :itemid,
            :skuid,
            :lotid,
            :packid,
            :packnumberid,
            :binslno,
            :binid,
            :stockposttype,
            :quantity,
            :goodquantity,
            :rejectedquantity,
            :reworkquantity,
            :otherquantity,
            :remarks,
            :status,
            :version,
            :createdbyid,
            :createdon,
            :modifiedbyid,
            :modifiedon) 
";
		#endregion

		/// <summary>
		/// Returns the biz transaction type ids that belong to one fixed biz transaction class
		/// within the given OU and period. More than one row can come back if several types share
		/// that class.
		/// </summary>
		public const string GET_BIZTYPE_FROM_BIZCLASS_DURING_STOCK_TRANSFER = @" select BIZTRANSACTIONTYPEID from  MbiztransactionType where BiztransactionClassId=-1799999913 and ouid=:ouid and periodid=:periodid";

		/// <summary>
		/// Removes exactly one bin ledger row by id. Pack number quantities are not recalculated by
		/// this statement.
		/// </summary>
		public const string DELETE_FROM_BINLDGER = @"DELETE FROM TBINLEDGER WHERE BINLEDGERID=:binledgerid";

		/// <summary>
		/// Reads the rows of one bin ledger number for one biz transaction type, with item, SKU,
		/// lot, pack, pack number and bin codes. All joins are inner joins, so a ledger row whose
		/// lot, pack, pack number or bin has no matching master row is left out. The ledger number
		/// is compared as quoted text. Unlike most queries here, the text ends after the type
		/// filter rather than at 1=1.
		/// </summary>
		public const string GET_FROM_BINLDGER = @"select
        a.BINLEDGERID as  BinLedgerId,
        a.BINLEDGERNUMBER as  BinLedgerNumber,
        a.BINLEDGERDATE as  BinLedgerDate,
        a.REFERENCENUMBER as  ReferenceNumber,
        a.REFERENCEDATE as  ReferenceDate,
        a.OUID as  OUId,
        a.PERIODID as  PeriodId,
        a.BIZTRANSACTIONTYPEID as  BizTransactionTypeId,
        a.ITEMID as  ItemId,
        b.ItemCOde as  ItemCode,
        b.ItemName as  ItemName,
        a.SKUID as  SKUId,
        c.SKUCODE as  SKUCode,
        c.SKUNAME as  SKUName,
        a.LOTID as  LotId,
        d.LotNUMBER as  LotNumber,
        a.PACKID as  PackId, 
        e.PackCode as  PackCode,
        e.PackName as  PackName,
        a.PACKNUMBERID as  PackNumberId,
        f.PACKNUMBER  as PackNumber,
        a.QUANTITY    as  DocQuantity,
        a.GOODQUANTITY    as  GoodQuantity,
        a.REJECTEDQUANTITY    as  RejectedQuantity,
        a.REWORKQUANTITY    as  ReWorkQuantity, 
        a.OTHERQUANTITY    as  OtherQuantity, 
        a.BinId    as  SourceBinId,
        g.BINNUMBER    as  SourceBinNumber,
        a.STOCKPOSTTYPE as StockPostType

        from
        TBINLEDGER a, Mitem b ,Msku c, tlot d,mpack e, TPackNumber f,MBIN g
        where 1=1
        and a.ItemId=b.ItemId
        and a.SkuId= c.SkuId
        and a.SkuId= c.SkuId
        and a.LotId= d.LOtId
        and a.PackId= e.PackId
        and a.PackNumberId= f.PackNumberId
        and a.binid= g.binid
        and a.BINLEDGERNUMBER= ':binledgernumber'
        and a.BIZTRANSACTIONTYPEID=:biztransactiontypeid";


		/// <summary>
		/// Picklist of bin ledger ids, biz transaction types and ledger numbers. The join to
		/// MbiztransactionType only keeps rows whose type exists. There is no DISTINCT, so a ledger
		/// number stored on several rows is listed once per row. The condition ends at the join, so
		/// filters can be appended with "and".
		/// </summary>
		public const string GET_BIN_LEDGER_PICLKLIST = @"select
             a.BINLEDGERID as Id ,
             a.BIZTRANSACTIONTYPEID as BizTypeId,
             a.BINLEDGERNUMBER as BinLedgerNumber
            from
              TBinledger  a, MbiztransactionType b
             where 1=1
             and a.BIZTRANSACTIONTYPEID=b.BIZTRANSACTIONTYPEID
";
	}
}

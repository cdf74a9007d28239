/*
 * Keeps the report SQL as string constants that a data layer runs after appending its own filters.
 * Most MM reports share one skeleton. TMMHEAD is comma-joined to its master tables in WHERE. The
 * line, pre allocation subquery, pack and lot tables hang off TMMHEAD through a chain of outer
 * joins written before the comma, so the ON clauses of that chain can only name TMMHEAD and tables
 * earlier in the chain. The type values -1899997952 and -1899997854 appear in the pre subquery and
 * in the main pack and lot joins of every MM report, so changing one query's filter on them means
 * changing the others too.
 */
using System.Linq;

namespace TalraVia.Query.MM
{
    /// <summary>
    /// Holds fixed SQL texts for packing slip printing and reporting. Each constant ends inside an
    /// open WHERE clause with no ORDER BY or GROUP BY, so callers append extra filters that must
    /// begin with "and". Column aliases are the names the result rows are read by, so renaming an
    /// alias breaks whatever maps these rows. Several reports exist in pairs: a row query and a
    /// count query. Their FROM and WHERE parts must be changed together, or page counts will
    /// disagree with the rows returned.
    /// </summary>
    public class PackingSlipQueryBuilder
    {
        /// <summary>
        /// Row per document line per pack, built with entity-style names such as
        /// mmhead.BIZTransactionType.Id rather than table columns. The text is therefore meant for
        /// a query layer that maps report entities, not for raw SQL. All joins are inner joins. A
        /// line without a pack detail, or a head whose party branch has no address of object type
        /// -1899999839, or whose address lacks a city or country, does not appear. Pack details are
        /// matched on header type -1899997952 and object type -1899997854 plus the head and line
        /// ids. Those are the same two type values the reports below use for their pack and lot
        /// joins. A branch with more than one matching address repeats every row once per address.
        /// </summary>
        public const string GET_PACKING_SLIP = @"Select 
               mmhead.Id as DocumentId,
               mmhead.BIZTransactionType.Id as BIZTransactionTypeId,
               biztransactiontype.Code as BIZTransactionTypeCode,
               biztransactiontype.Name as BIZTransactionTypeName,
               mmhead.OrganizationUnit.Id as OrganizationUnitId,
               ou.Code as OrganizationUnitCode,
               ou.Name as OrganizationUnitName,
               mmhead.PeriodId as PeriodId,
               period.Code as PeriodCode,
               period.Name as PeriodName,
               mmhead.DocumentDate as DocumentDate,
               mmhead.DocumentNumber as DocumentNumber,
               mmhead.ReferenceNumber as ReferenceNumber,
               mmhead.ReferenceDate as ReferenceDate,
               mmhead.Party.Id as PartyId,
               account.Code as AccountCode,
               account.Name as AccountName,
               mmhead.PartyBranch.Id as PartyBranchId,
               partybranch.Code as PartyBranchCode,
               partybranch.Name as PartyBranchName,
               partybranch.ShortName as PartyBranchShortName,
               address.Id as AddressId,
               address.Line1 as AddressLine1,
               address.Line2 as AddressLine2,
               address.Line3 as AddressLine3,
               address.Line4 as AddressLine4,
               address.Line5 as AddressLine5,
               address.City.Id as CityId,
               city.Code as CityCode,
               city.Name as CityName,
               address.Country.Id as CountryId,
               country.Code as CountryCode,
               country.Name as CountryName,
               address.Phone as Phone,
               address.Mobile as Mobile,
               address.Fax as Fax,
               address.Web as Web,
               address.Mail as Mail,
               address.VATTINNumber as VATTINNumber,
               address.VATCSTNumber as VATCSTNumber,
               address.PAN as PAN,
               address.TAN as TAN,
               address.ServiceTaxNumber as ServiceTaxNumber,
               mmhead.PartyReferenceNumber as PartyReferenceNumber,
               mmhead.PartyReferenceDate as PartyReferenceDate,
               mmhead.Vehicle.Id as VehicleId,
               mmhead.Vehicle.Number as VehicleNumber,
               mmhead.SpecialInstruction as SpecialInstruction,
               mmhead.DeliveryInstructions as DeliveryInstructions,
               mmdetail.Item.Id as ItemId,
               item.Code as ItemCode,
               item.Name as ItemName,
               item.ItemGroup.Id as ItemGroupId,
               itemgroup.Code as ItemGroupCode,
               itemgroup.Name as ItemGroupName,
               packdetail.PackNumberId as PackNumberId,
               packnumber.Number as PackNumber,
               packnumber.GrossWeight as GrossWeight,
               packnumber.NetWeight as NetWeight,
               packdetail.GrossWeight as PackDetailGrossWeight,
               packdetail.NetWeight as PackDetailNetWeight,
               packdetail.ExciseSlno as PackDetailExciseSlno
             from 
               MMHeadReport mmhead,MMDetailReport mmdetail,
               BIZTransactionTypeReport biztransactiontype,
               OrganizationUnitReport ou,PeriodReport period,
               AccountReport account,PartyBranchReport partybranch,
               AddressReport address,CityReport city,CountryReport country,
               ItemReport item,ItemGroupReport itemgroup,PackDetailReport packdetail,
               PackNumberReport packnumber
             where 1=1 
               and mmhead.Id = mmdetail.DocumentId
               and mmhead.BIZTransactionType.Id = biztransactiontype.Id
            
               and mmhead.OrganizationUnit.Id = ou.Id
               and mmhead.PeriodId = period.Id
               and mmhead.Party.Id = account.Id
               and mmhead.PartyBranch.Id = partybranch.Id
               and address.ObjectTypeId = -1899999839 
               and address.ObjectId = mmhead.PartyBranch.Id
               and address.City.Id = city.Id
               and address.Country.Id = country.Id
               and mmdetail.Item.Id = item.Id
               and item.ItemGroup.Id = itemgroup.Id
               and packdetail.ObjectHeaderType.Id = -1899997952 
               and packdetail.ObjectType.Id = -1899997854
               and packdetail.ObjectHeaderId = mmhead.Id
               and packdetail.ObjectId = mmdetail.Id
               and packdetail.PackNumberId = packnumber.Id
";

        /// <summary>
        /// Raw table SQL with one row per packing pack detail of header type -1399999916, joined to
        /// its packing through OBJECTID. The lot detail join matches only document line and header,
        /// with no type filter, and the stock join matches item, SKU and store. Several matches in
        /// either one repeat the pack row. The address comes from the branch's DEFAULTADDRESSID and
        /// must resolve region, state, city and country. The item needs a GST tariff, and the pack
        /// number needs both a SKU and a bin. SKUSlNo numbers the rows within each SKU. For
        /// example, three rows of SKU 7 get 1, 2 and 3, but since the window is ordered by SKU
        /// alone, which row gets which number is not fixed.
        /// </summary>
        public const string GET_PACKING_SLIP_DETAIL = @"select 
            packing.PACKINGID as PackingId, 
            packing.PACKINGNUMBER  as PackingPackingNumber, 
            packing.PACKINGDATE as PackingPackingDate, 
            packing.REFERENCENUMBER as PackingReferenceNumber, 
            packing.REFERENCEDATE  as PackingReferenceDate, 
            packing.PACKDIMENSION as PackDimension, 
            packing.TOTALNETWEIGHT as PackingTotalNetWeight, 
            packing.TOTALGROSSWEIGHT as PackingTotalGrossWeight, 
            packing.TAREWEIGHT as TareWeight, 
            packing.Remarks as Remarks, 
            packdetail.PARTYBRANCHID as PartyBranchId, 
            pb.PARTYBRANCHCODE as PartyBranchCode, 
            pb.PARTYBRANCHNAME as PartyBranchName, 
            pb.PARTYBRANCHSHORTNAME as PartyBranchShortName, 
            pb.PARTYID as PartyId, 
            pbadd.ADDRESSLINE1 as AddressLine1, 
            pbadd.ADDRESSLINE2 as AddressLine2, 
            pbadd.ADDRESSLINE3 as AddressLine3, 
            pbadd.ADDRESSLINE4 as AddressLine4, 
            pbadd.ADDRESSLINE5 as AddressLine5, 
            pbadd.PHONE as Phone, 
            pbadd.MOBILE as Mobile, 
            pbadd.FAX as Fax, 
            pbadd.WEB as Web, 
            pbadd.MAIL as Mail, 
            pbadd.GSTIN as GSTIN, 
            pbadd.ZIPCODE as ZipCode, 
            region.REGIONCODE as RegionCode,
            region.REGIONNAME as RegionName, 
            city.CITYCODE as CityCode, 
            city.CITYNAME as CityName, 
            s.STATECODE as StateCode,
            s.STATENAME as StateName,
            country.COUNTRYCODE as CountryCode, 
            country.COUNTRYNAME as CountryName, 
            pbadd.VATTINNUMBER as VATTINNumber, 
            pbadd.VATCSTNUMBER as VATCSTNumber, 
            biztype.BIZTRANSACTIONTYPEID as BIZTransactionTypeId, 
            biztype.BIZTRANSACTIONTYPECODE as BIZTransactionTypeCode, 
            biztype.BIZTRANSACTIONTYPENAME as BIZTransactionTypeName, 
            biztype.DISPLAYNAME as BIZTransactionDisplayName,
            packdetail.ITEMID as ItemId, 
            item.ITEMCODE as ItemCode, 
            item.ITEMNAME as ItemName, 
            item.ITEMDESCRIPTION as ItemDescription, 
            packdetail.SLNO as PackDetailSlNo, 
            packnumber.PACKNUMBER as PackNumberNumber, 
            packnumber.QUANTITY as PackNumberQuantity, 
            packnumber.NETQUANTITY as PackNumberNetQuantity, 
            packnumber.GROSSWEIGHT as PackNumberGrossWeight, 
            packnumber.NETWEIGHT as PackNumberNetWeight, 
            packdetail.QUANTITY as PackDetailQuantity, 
            packdetail.GROSSWEIGHT as PackDetailGrossWeight, 
            packdetail.NETWEIGHT as PackDetailNetWeight, 
            mmhead.DocumentId as DocumentId, 
            mmhead.DOCUMENTNUMBER as Number, 
            mmhead.DocumentDate as DocumentDate,
            mmhead.ReferenceNumber as ReferenceNumber,
            mmhead.ReferenceDate as ReferenceDate,
            mmhead.PartyReferenceNumber as PartyReferenceNumber,
            mmhead.PartyReferenceDate as PartyReferenceDate,
            mmhead.TOTALPACKS as TotalPacks, 
            mmdetail.TRANSACTIONACTUALQUANTITY as Quantity, 
            mmdetail.RATEFC as RateFC,
            mmdetail.ITEMBASICVALUEFC as ItemBasicValueFC,
            itemalias.ITEMALIASID as AliasId, 
            itemalias.ALIASITEMNAME as AliasName, 
            itemalias.ALIASITEMDESCRIPTION as AliasDescription, 
            itemalias.ALIASCATALOGUENUMBER as AliasCatalogueNo, 
            itemalias.ALIASDRAWINGNUMBER as AliasDrawingNo, 
            itemalias.QUANTITYPER as AliasQtyPer, 
            itemgroup.ITEMGROUPCODE as AliasGroupCode, 
            itemgroup.ITEMGROUPNAME as AliasGroupName, 
            uom.UOMID as UOMId, 
            uom.UOMCODE as UOMCode,
            uom.UOMNAME as UOMName,
            lot.LOTNUMBER as LotNumber,
            lot.LOTEXPIRYDATE as LotExpiryDate,
            lotdetail.Quantity as LotQuantity,
        
            stock.binnumber as BinNumber,
            packing.Status as PackingStatus,
            ROW_NUMBER() OVER(PARTITION BY packnumber.skuid order by packnumber.skuid) AS SKUSlNo,
            packnumber.SKUID AS SKUId,
            sku.SKUCODE as SKUCode,
            sku.skuname as SKUName,
            packnumber.BINID as PackNumberBinId,
            bn.BINNUMBER as PackNumberBinNumber,
            bn.WAREHOUSEID as WareHouseId,
            solvofen.DUTYTARIFFCODE as SOLVOFENCode,
            solvofen.DUTYTARIFFNAME as SOLVOFENName

            from 
            TPACKING packing, 
            TPACKDETAIL packdetail
            left outer join TLOTDETAIL lotdetail on (lotdetail.objectid=packdetail.documentdetailid and lotdetail.OBJECTHEADERID = packdetail.OBJECTHEADERID )
            left outer join TLOT lot on (lot.lotid=lotdetail.lotid), 
            MPARTYBRANCH pb, MITEM item, 
            MADDRESS pbadd, MREGION region, 
            MCOUNTRY country, MCITY city, 
            TPACKNUMBER packnumber, 
            MBIZTRANSACTIONTYPE biztype, 
            TMMDETAIL mmdetail
            left outer join MITEMSTOCK stock on (stock.itemid=mmdetail.itemid and stock.skuid=mmdetail.skuid and mmdetail.storeid=stock.storeid),
            TMMHEAD mmhead, 
            MITEMALIAS itemalias, 
            MITEMGROUP itemgroup, 
            MUOM uom ,MState s,
            MSKU sku,MBIN bn,MDUTYTARIFF solvofen
             where 1=1 
            and packing.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID 
            and packdetail.OBJECTHEADERTYPEID=-1399999916 
            
            and  packing.PACKINGID = packdetail.objectid 
             -- packing.PACKNUMBERID = case when :packtype=0 then packdetail.objectid else packdetail.PACKNUMBERID end 
            and case when packdetail.DOCUMENTDETAILID=-1 then packdetail.PARTYBRANCHID else mmhead.PARTYBRANCHID end=pb.PARTYBRANCHID 
            and pb.PARTYBRANCHID=mmhead.PARTYBRANCHID 
            and pb.DEFAULTADDRESSID=pbadd.ADDRESSID 
            and pbadd.STANDARDREGIONID=region.REGIONID 
            and pbadd.COUNTRYID=country.COUNTRYID 
            and pbadd.CITYID=city.CITYID 
            and pbadd.STATEID=s.STATEID
            and packdetail.ITEMID=item.ITEMID 
            and packnumber.PACKNUMBERID=packdetail.PACKNUMBERID 
            and packdetail.DOCUMENTDETAILID=mmdetail.DOCUMENTDETAILID 
            and mmdetail.DOCUMENTID=mmhead.DOCUMENTID 
            and mmdetail.ITEMALIASID=itemalias.ITEMALIASID 
            and itemalias.ALIASITEMGROUPID=itemgroup.ITEMGROUPID 
            and mmdetail.TRANSACTIONUOMID=uom.UOMID 
             and packnumber.SKUID = sku.skuid 
             and packnumber.BINID = bn.BINID 
            and item.GSTTARIFFID=solvofen.DUTYTARIFFID 
";

        /// <summary>
        /// Row query whose count partner is GET_MM_PACKINGSLIP_DETAIL_REPORT_COUNT. It has no
        /// DISTINCT. A line yields one row per pack detail, lot detail, pre allocation and matching
        /// predoc or predet row, so 2 packs and 2 lot details give 4 rows. The pack join is not
        /// retested in WHERE, so lines without packs stay, with null pack columns. The item test in
        /// WHERE still drops heads that have no lines. PreRate comes from line SLNO 1 of the
        /// earlier document. PreGrossWeight comes from that document's pack detail with the same
        /// pack number. BasicAfterDisc is basic value less ITEMminus, so 1000 and 50 give 950, and
        /// a null in either gives null.
        /// </summary>
        public const string GET_MM_PACKINGSLIP_DETAIL_REPORT = @"SELECT 
                    mmheadrepo0_.DOCUMENTID             AS DocumentId,
                    mmheadrepo0_.BIZTRANSACTIONTYPEID   AS BIZTransactionTypeId,
                    biztransac2_.BIZTRANSACTIONTYPECODE AS BIZTransactionTypeCode,
                     biztransac2_.BIZTRANSACTIONTYPENAME AS BIZTransactionTypeName,
                     mmheadrepo0_.OUID                   AS OrganizationUnitId,
                   
                     mmheadrepo0_.PERIODID               AS PeriodId,
                    
                     mmheadrepo0_.DOCUMENTDATE           AS DocumentDate,
                     mmheadrepo0_.DOCUMENTNUMBER         AS DocumentNumber,
                     mmheadrepo0_.REFERENCENUMBER        AS ReferenceNumber,
                     mmheadrepo0_.REFERENCEDATE            AS ReferenceDate,
                     mmheadrepo0_.DUTYPAIDBILLNUMBER as DutyPaidBillNumber,
                     mmheadrepo0_.DUTYPAIDBILLDATE AS DutyPaidBillDate,
                   predet.RateFc as PreRate,
                    predoc.GROSSWEIGHT as PreGrossWeight,
                     pre.DocumentNumber AS PreDocumentNumber,
                     pre.DocumentDate as PreDocumentDate,
                     mmheadrepo0_.REFERENCEDATE          AS ReferenceDate,
                     mmheadrepo0_.PARTYID                AS PartyId,
                     accountrep5_.ACCOUNTCODE            AS AccountCode,
                     accountrep5_.ACCOUNTNAME            AS AccountName,
                     mmheadrepo0_.PARTYBRANCHID          AS PartyBranchId,
                     partybranc6_.PARTYBRANCHCODE        AS PartyBranchCode,
                     partybranc6_.PARTYBRANCHNAME        AS PartyBranchName,
                     partybranc6_.PARTYBRANCHSHORTNAME   AS PartyBranchShortName,
                     addressrep7_.ADDRESSID              AS AddressId,
                     addressrep7_.ADDRESSLINE1           AS AddressLine1,
                     addressrep7_.ADDRESSLINE2           AS AddressLine2,
                     addressrep7_.ADDRESSLINE3           AS AddressLine3,
                     addressrep7_.ADDRESSLINE4           AS AddressLine4,
                     addressrep7_.ADDRESSLINE5           AS AddressLine5,
                     addressrep7_.CITYID                 AS CityId,
                     cityreport8_.CITYCODE               AS CityCode,
                     cityreport8_.CITYNAME               AS CityName,
                     addressrep7_.COUNTRYID              AS CountryId,
                     countryrep9_.COUNTRYCODE            AS CountryCode,
                     countryrep9_.COUNTRYNAME            AS CountryName,
                     addressrep7_.PHONE                  AS Phone,
                     addressrep7_.MOBILE                 AS Mobile,
                     addressrep7_.FAX                    AS Fax,
                     addressrep7_.WEB                    AS Web,
                     addressrep7_.MAIL                   AS Mail,
                     addressrep7_.VATTINNUMBER           AS VATTINNumber,
                     addressrep7_.VATCSTNUMBER           AS VATCSTNumber,
                     addressrep7_.PAN                    AS PAN,
                     addressrep7_.TAN                    AS TAN,
                      addressrep7_.SERVICETAXNUMBER       AS ServiceTaxNumber,
                     mmheadrepo0_.PARTYREFERENCENUMBER   AS PartyReferenceNumber,
                     mmheadrepo0_.PARTYREFERENCEDATE     AS PartyReferenceDate,
                     mmheadrepo0_.CONTAINERNO     AS ContainerNo,
                     mmheadrepo0_.VEHICLEID              AS VehicleId,
                     vehiclerep14_.VEHICLENUMBER         AS VehicleNumber,
                     mmheadrepo0_.SPECIALINSTRUCTION     AS SpecialInstruction,
                     mmheadrepo0_.DELIVERYINSTRUCTIONS   AS DeliveryInstructions,
                     mmdetailre1_.RateFC                  AS Rate,
                     mmdetailre1_.itembasicvalue                  AS ItemBasicValue,
                     mmdetailre1_.itemnetvalue                  AS ItemNetValue,
                     mmdetailre1_.TRANSACTIONACTUALQUANTITY                  AS Quantity,
                   mmheadrepo0_.totalitembasicvalue   as TotalItemBasicValue,
                   mmheadrepo0_.totalnetvalue         as TotalNetValue,
                     mmdetailre1_.ITEMID                 AS ItemId,
                     itemreport10_.ITEMCODE              AS ItemCode,
                     itemreport10_.ITEMNAME              AS ItemName,
                     itemreport10_.ITEMGROUPID           AS ItemGroupId,
                     itemgroupr11_.ITEMGROUPCODE         AS ItemGroupCode,
                     itemgroupr11_.ITEMGROUPNAME         AS ItemGroupName,
                     packdetail12_.PACKNUMBERID          AS PackNumberId,
                     packnumber13_.PACKNUMBER            AS PackNumber,
                     packnumber13_.GROSSWEIGHT           AS GrossWeight,
                     packnumber13_.NETWEIGHT             AS NetWeight,
                     packdetail12_.GROSSWEIGHT           AS PackDetailGrossWeight,
                     packdetail12_.NETWEIGHT             AS PackDetailNetWeight,
                     packdetail12_.EXCISESLNO            AS PackDetailExciseSlno,
                     packdetail12_.GoodQuantity           as GoodQuantity,
                     packdetail12_.NetQuantity           as NetQuantity,
                     packnumber13_.PICK as Pick,
                   lot.LOTNUMBER as LotNumber,
                   packlot.LOTNUMBER as PackLotNumber,
                   transporter.PARTYCODE as TransporterCode,
                  transporter.PARTYNAME  as TransporterName,
                  mmheadrepo0_.LRNUMBER as LRNumber,
                   mmheadrepo0_.TOTALPACKS as TotalPacks,
                   mmdetailre1_.ITEMAMOUNTPLUSFC as ItemAmountPlusFc,
                  mmdetailre1_.ITEMAMOUNTminusFC as ItemAmountMinusFc,
                  mmdetailre1_.ITEMOTHERAMOUNTMINUSFC   as ItemOtherAmountMinusFc,
                  mmdetailre1_.ITEMOTHERAMOUNTPLUSFC   as ItemOtherAmountPlusFc,
                  mmdetailre1_.ITEMOTHERMINUS  as ItemOtherMinus,
                  mmdetailre1_.ITEMOTHERPLUS  as ItemOtherPlus,
                  mmdetailre1_.ITEMPLUS as ItemPlus,
                 mmdetailre1_.ITEMminus as ItemMinus,
                 (mmdetailre1_.itembasicvalue - mmdetailre1_.ITEMminus) as BasicAfterDisc,
                 driver.DRIVERNAME as DriverName,
fs.storecode as FromStoreCode,
fs.storename as FromStoreName,
ts.storecode as ToStoreCode,
ts.storename as ToStoreName,
st.storecode as StoreCode,
st.storename as StoreName
                    FROM 
                     MVEHICLE vehiclerep14_,
                     TMMHEAD mmheadrepo0_
                     left outer join  TMMDETAIL mmdetailre1_ on(  mmheadrepo0_.DOCUMENTID = mmdetailre1_.DOCUMENTID)

                             LEFT OUTER JOIN (Select mmhead.DOCUMENTID as DocumentId,mmhead.DOCUMENTDATE as DocumentDate,
                                    mmhead.DOCUMENTNUMBER as DocumentNumber,
                                     mmhead.ReferenceNumber as DocumentReferenceNumber,
                                     mmhead.ReferenceDate as DocumentReferenceDate,
                                     allocation.ObjectId as DocumentDetailId,
                                     allocation1.ObjectHeaderId as ObjectHeaderId,
                                     allocation1.ObjectId as ObjectId
                                  from TMMHead mmhead,TAllocation allocation,TAllocation allocation1
                                  where 1=1 
                                     and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId
                                     and mmhead.DOCUMENTID = allocation.ObjectHeaderId 
                                     and allocation.ALLOCATIONID = allocation1.AllotedAllocationId 
                                     and allocation1.ObjectHeaderTypeId = -1899997952 
                                     and allocation1.ObjectTypeId = -1899997854 
                                     and allocation1.ALLOCATIONTYPE = 1 
                                    and allocation.ALLOCATIONTYPE = 0 ) pre ON ( pre.ObjectHeaderId = mmdetailre1_.DOCUMENTID and pre.OBJECTID = mmdetailre1_.DOCUMENTDETAILID)
                                     left outer join TPACKDETAIL packdetail12_ on(packdetail12_.OBJECTHEADERTYPEID in(-1899997952) and  packdetail12_.OBJECTTYPEID in( -1899997854) AND packdetail12_.OBJECTHEADERID = mmheadrepo0_.DOCUMENTID  AND packdetail12_.OBJECTID = mmdetailre1_.DOCUMENTDETAILID)
                                     LEFT outer join TPACKDETAIL predoc on(predoc.OBJECTHEADERID=pre.DOCUMENTID and predoc.PACKNUMBERID=packdetail12_.PACKNUMBERID)
                                     left outer join TMMDETAIL predet on(predet.documentid=pre.DOCUMENTID and predet.SLNO =1)
                                      left outer join   TPACKNUMBER packnumber13_ on(    packdetail12_.PACKNUMBERID = packnumber13_.PACKNUMBERID)
                                     left outer join TLOT packlot on(packlot.LOTID =packnumber13_.LOTID )
                   left outer join TLOTDETAIL lotdetail on(lotdetail.objectheaderid=mmheadrepo0_.documentid and lotdetail.objectid=mmdetailre1_.documentdetailid and lotdetail.OBJECTHEADERTYPEID in(-1899997952) and  lotdetail.OBJECTTYPEID in( -1899997854))
                   left outer join TLOT lot on(lot.LOTID =lotdetail.lotid),

                    MBIZTRANSACTIONTYPE biztransac2_,
                   
                      MACCOUNT accountrep5_,
                      MPARTYBRANCH partybranc6_,
                      MADDRESS addressrep7_,
                      MCITY cityreport8_,
                      MCOUNTRY countryrep9_,
                      MITEM itemreport10_,
                      MITEMGROUP itemgroupr11_,
                    MPARTY transporter,
                   MDRIVER driver,
                    mstore fs,
mstore ts,
mstore st
        
                    WHERE 
                      mmheadrepo0_.VEHICLEID = vehiclerep14_.VEHICLEID
                      and mmheadrepo0_.DRIVERID =driver.DRIVERID 
                     AND 1 = 1
                      AND mmheadrepo0_.BIZTRANSACTIONTYPEID = biztransac2_.BIZTRANSACTIONTYPEID
                 
                    and mmheadrepo0_.TRANSPORTERID =Transporter.PARTYID 
                      AND mmheadrepo0_.PARTYID = accountrep5_.ACCOUNTID
                      AND mmheadrepo0_.PARTYBRANCHID = partybranc6_.PARTYBRANCHID
                      AND addressrep7_.OBJECTTYPEID = -1899999839
                      AND addressrep7_.OBJECTID = mmheadrepo0_.PARTYBRANCHID
                      AND addressrep7_.CITYID = cityreport8_.CITYID
                      AND addressrep7_.COUNTRYID = countryrep9_.COUNTRYID
                      AND mmdetailre1_.ITEMID = itemreport10_.ITEMID
and mmheadrepo0_.fromstoreid=fs.storeid
and mmheadrepo0_.tostoreid=ts.storeid
and mmheadrepo0_.storeid=st.storeid
                      AND itemreport10_.ITEMGROUPID = itemgroupr11_.ITEMGROUPID
";
        /// <summary>
        /// Lot report with one row per document line per lot. There are no pack joins, so pack
        /// counts do not multiply rows. LotQuantity is the lot detail's GoodQuantity. lotinfo is
        /// outer joined on lot, item and SKU together, so lots without a lotinfo row show null
        /// vehicle data. A lot with several matching lotinfo rows repeats the line. VehicleStatus
        /// reads 'IN-TRANSIT' only when the stored value is 0. Any other value, and also null,
        /// reads 'RECEIVED'. LogicalStatus maps 0 and 1 to 'UNALLOTED' and 'ALLOTED', and
        /// everything else, null included, to 'INVOICED'. The item's EWVENDORID must match an
        /// MPARTY row, so items without one are dropped. The head must resolve a vehicle, driver,
        /// transporter and all three stores. predet is joined but none of its columns are selected,
        /// though a second line 1 on the earlier document would still repeat rows. Only the lot
        /// chain and pre come from the outer join chain, so new ON conditions can only use those
        /// tables and mmheadrepo0_ or mmdetailre1_.
        /// </summary>
        public const string GET_MM_LOT_DETAIL_REPORT = @"SELECT 
                    mmheadrepo0_.DOCUMENTID             AS DocumentId,
                    mmheadrepo0_.BIZTRANSACTIONTYPEID   AS BIZTransactionTypeId,
                    biztransac2_.BIZTRANSACTIONTYPECODE AS BIZTransactionTypeCode,
                     biztransac2_.BIZTRANSACTIONTYPENAME AS BIZTransactionTypeName,
                     mmheadrepo0_.OUID                   AS OrganizationUnitId,
           
                     mmheadrepo0_.PERIODID               AS PeriodId,
            
                     mmheadrepo0_.DOCUMENTDATE           AS DocumentDate,
                     mmheadrepo0_.DOCUMENTNUMBER         AS DocumentNumber,
                     mmheadrepo0_.REFERENCENUMBER        AS ReferenceNumber,
                    
                     mmheadrepo0_.DUTYPAIDBILLNUMBER as DutyPaidBillNumber,
                     mmheadrepo0_.DUTYPAIDBILLDATE AS DutyPaidBillDate,
                   
                     pre.DocumentNumber AS PreDocumentNumber,
                     pre.DocumentDate as PreDocumentDate,
                     mmheadrepo0_.REFERENCEDATE          AS ReferenceDate,
                     mmheadrepo0_.PARTYID                AS PartyId,
                     accountrep5_.ACCOUNTCODE            AS AccountCode,
                     accountrep5_.ACCOUNTNAME            AS AccountName,
                     mmheadrepo0_.PARTYBRANCHID          AS PartyBranchId,
                     partybranc6_.PARTYBRANCHCODE        AS PartyBranchCode,
                     partybranc6_.PARTYBRANCHNAME        AS PartyBranchName,
                     partybranc6_.PARTYBRANCHSHORTNAME   AS PartyBranchShortName,
                     addressrep7_.ADDRESSID              AS AddressId,
                     addressrep7_.ADDRESSLINE1           AS AddressLine1,
                     addressrep7_.ADDRESSLINE2           AS AddressLine2,
                     addressrep7_.ADDRESSLINE3           AS AddressLine3,
                     addressrep7_.ADDRESSLINE4           AS AddressLine4,
                     addressrep7_.ADDRESSLINE5           AS AddressLine5,
                     addressrep7_.CITYID                 AS CityId,
                     cityreport8_.CITYCODE               AS CityCode,
                     cityreport8_.CITYNAME               AS CityName,
                     addressrep7_.COUNTRYID              AS CountryId,
                     countryrep9_.COUNTRYCODE            AS CountryCode,
                     countryrep9_.COUNTRYNAME            AS CountryName,
                     addressrep7_.PHONE                  AS Phone,
                     addressrep7_.MOBILE                 AS Mobile,
                     addressrep7_.FAX                    AS Fax,
                     addressrep7_.WEB                    AS Web,
                     addressrep7_.MAIL                   AS Mail,
                     addressrep7_.VATTINNUMBER           AS VATTINNumber,
                     addressrep7_.VATCSTNUMBER           AS VATCSTNumber,
                     addressrep7_.PAN                    AS PAN,
                     addressrep7_.TAN                    AS TAN,
                      addressrep7_.SERVICETAXNUMBER       AS ServiceTaxNumber,
                     mmheadrepo0_.PARTYREFERENCENUMBER   AS PartyReferenceNumber,
                     mmheadrepo0_.PARTYREFERENCEDATE     AS PartyReferenceDate,
                     mmheadrepo0_.CONTAINERNO     AS ContainerNo,
                     mmheadrepo0_.VEHICLEID              AS VehicleId,
                     vehiclerep14_.VEHICLENUMBER         AS VehicleNumber,
                     mmheadrepo0_.SPECIALINSTRUCTION     AS SpecialInstruction,
                     mmheadrepo0_.DELIVERYINSTRUCTIONS   AS DeliveryInstructions,
                     mmdetailre1_.RateFC                  AS Rate,
                     mmdetailre1_.itembasicvalue                  AS ItemBasicValue,
                     mmdetailre1_.itemnetvalue                  AS ItemNetValue,
                     mmdetailre1_.TRANSACTIONACTUALQUANTITY                  AS Quantity,
                   mmheadrepo0_.totalitembasicvalue   as TotalItemBasicValue,
                   mmheadrepo0_.totalnetvalue         as TotalNetValue,
                     mmdetailre1_.ITEMID                 AS ItemId,
                     itemreport10_.ITEMCODE              AS ItemCode,
                     itemreport10_.ITEMNAME              AS ItemName,
                     itemreport10_.ITEMGROUPID           AS ItemGroupId,
                     itemgroupr11_.ITEMGROUPCODE         AS ItemGroupCode,
                     itemgroupr11_.ITEMGROUPNAME         AS ItemGroupName,
                   
                   lot.LOTNUMBER as LotNumber,
                   lotdetail.GoodQuantity as LotQuantity,
                   
                   transporter.PARTYCODE as TransporterCode,
                  transporter.PARTYNAME  as TransporterName,
                  mmheadrepo0_.LRNUMBER as LRNumber,
                   mmheadrepo0_.TOTALPACKS as TotalPacks,
                   mmdetailre1_.ITEMAMOUNTPLUSFC as ItemAmountPlusFc,
                  mmdetailre1_.ITEMAMOUNTminusFC as ItemAmountMinusFc,
                  mmdetailre1_.ITEMOTHERAMOUNTMINUSFC   as ItemOtherAmountMinusFc,
                  mmdetailre1_.ITEMOTHERAMOUNTPLUSFC   as ItemOtherAmountPlusFc,
                  mmdetailre1_.ITEMOTHERMINUS  as ItemOtherMinus,
                  mmdetailre1_.ITEMOTHERPLUS  as ItemOtherPlus,
                  mmdetailre1_.ITEMPLUS as ItemPlus,
                 mmdetailre1_.ITEMminus as ItemMinus,
                 driver.DRIVERNAME as DriverName,
                 mmdetailre1_.MRPRATE AS MRPRate,
                 mmdetailre1_.ITEMPOSTEDCOST AS ItemPostedCost,
                 party.PARTYCODE as PartyCode,
                 party.PARTYNAME AS PartyName,
                 party.PARTYSHORTNAME as PartyShortName,
                 (mmdetailre1_.itembasicvalue - mmdetailre1_.ITEMminus) as BasicAfterDisc
,fs.storecode as FromStoreCode,
fs.storename as FromStoreName,
ts.storecode as ToStoreCode,
ts.storename as ToStoreName,
st.storecode as StoreCode,
st.storename as StoreName,


mmheadrepo0_.BLNUMBER as BLNumber,
mmheadrepo0_.SBNUMBER as SBNumber,
mmheadrepo0_.VESSELNO as VesselNO,
mmheadrepo0_.CEXCISESEALNO as CexciseSealNo,
mmdetailre1_.QUALITYREMARKS as QualityRemarks,
lotinfo.EngineNumber as EngineNumber,
lotinfo.ChassisNumber as ChassisNumber,
lotinfo.CustomerId,
lotinfo.MODELGROUP,
lotinfo.ModelVariant,
lotinfo.Seating,
lotinfo.Color,
lotinfo.OEMModelCode,
lotinfo.SOLVOFENCode,
case when lotinfo.VehicleStatus=0 then 'IN-TRANSIT' else 'RECEIVED' end VehicleStatus,
case when lotinfo.LogicalStatus=0 then 'UNALLOTED' when lotinfo.LogicalStatus=1 then 'ALLOTED' else 'INVOICED' end LogicalStatus,
lotinfo.AllotedtoOTFID,
lotinfo.VehicleInvoiceID,
lotinfo.VEHICLEInvoiceDate,
lotinfo.GRNNUMBER,
lotinfo.GRNDATE,
lotinfo.NETDEALERPRICE,
lotinfo.VIN


                    FROM 
                     MVEHICLE vehiclerep14_,
                     TMMHEAD mmheadrepo0_
                     left outer join  TMMDETAIL mmdetailre1_ on(  mmheadrepo0_.DOCUMENTID = mmdetailre1_.DOCUMENTID)

                             LEFT OUTER JOIN (Select mmhead.DOCUMENTID as DocumentId,mmhead.DOCUMENTDATE as DocumentDate,
                                    mmhead.DOCUMENTNUMBER as DocumentNumber,
                                     mmhead.ReferenceNumber as DocumentReferenceNumber,
                                     mmhead.ReferenceDate as DocumentReferenceDate,
                                     allocation.ObjectId as DocumentDetailId,
                                     allocation1.ObjectHeaderId as ObjectHeaderId,
                                     allocation1.ObjectId as ObjectId
                                  from TMMHead mmhead,TAllocation allocation,TAllocation allocation1
                                  where 1=1 
                                     and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId
                                     and mmhead.DOCUMENTID = allocation.ObjectHeaderId 
                                     and allocation.ALLOCATIONID = allocation1.AllotedAllocationId 
                                     and allocation1.ObjectHeaderTypeId = -1899997952 
                                     and allocation1.ObjectTypeId = -1899997854 
                                     and allocation1.ALLOCATIONTYPE = 1 
                                    and allocation.ALLOCATIONTYPE = 0 ) pre ON ( pre.ObjectHeaderId = mmdetailre1_.DOCUMENTID and pre.OBJECTID = mmdetailre1_.DOCUMENTDETAILID)
                  
                                    left outer join TMMDETAIL predet on(predet.documentid=pre.DOCUMENTID and predet.SLNO =1)
                  
                   left outer join TLOTDETAIL lotdetail on(lotdetail.objectheaderid=mmheadrepo0_.documentid and lotdetail.objectid=mmdetailre1_.documentdetailid and lotdetail.OBJECTHEADERTYPEID in(-1899997952) and  lotdetail.OBJECTTYPEID in( -1899997854))
                   left outer join TLOT lot on(lot.LOTID =lotdetail.lotid)
left outer join tlotinfo lotinfo on (lotinfo.lotid=lot.lotid and lotinfo.itemid=lot.itemid and lotinfo.skuid=lot.skuid),

                    MBIZTRANSACTIONTYPE biztransac2_,
           
                      MACCOUNT accountrep5_,
                      MPARTYBRANCH partybranc6_,
                      MADDRESS addressrep7_,
                      MCITY cityreport8_,
                      MCOUNTRY countryrep9_,
                      MITEM itemreport10_,
                      MITEMGROUP itemgroupr11_,
                    MPARTY transporter,
                   MDRIVER driver,MPARTY party
                   ,mstore fs,
mstore ts,
mstore st
            
                    WHERE 
                      mmheadrepo0_.VEHICLEID = vehiclerep14_.VEHICLEID
                      and mmheadrepo0_.DRIVERID =driver.DRIVERID 
                     AND 1 = 1
                     and itemreport10_.EWVENDORID =party.PARTYID
                      AND mmheadrepo0_.BIZTRANSACTIONTYPEID = biztransac2_.BIZTRANSACTIONTYPEID
            
                    and mmheadrepo0_.TRANSPORTERID =Transporter.PARTYID 
                      AND mmheadrepo0_.PARTYID = accountrep5_.ACCOUNTID
                      AND mmheadrepo0_.PARTYBRANCHID = partybranc6_.PARTYBRANCHID
                      AND addressrep7_.OBJECTTYPEID = -1899999839
                      AND addressrep7_.OBJECTID = mmheadrepo0_.PARTYBRANCHID
                      AND addressrep7_.CITYID = cityreport8_.CITYID
                      AND addressrep7_.COUNTRYID = countryrep9_.COUNTRYID
                      AND mmdetailre1_.ITEMID = itemreport10_.ITEMID
and mmheadrepo0_.fromstoreid=fs.storeid
and mmheadrepo0_.tostoreid=ts.storeid
and mmheadrepo0_.storeid=st.storeid
                      AND itemreport10_.ITEMGROUPID = itemgroupr11_.ITEMGROUPID 
";
        /// <summary>
        /// Pack report with one row per document line per pack number. DISTINCT removes exact
        /// duplicates created by predoc and predet, since neither adds a selected column. Rows that
        /// differ only by PreDocumentNumber are still kept apart. The final condition tests
        /// packdetail12_.PACKNUMBERID in WHERE, which makes the pack join act as an inner join, so
        /// lines with no pack detail are left out. The item's EWVENDORID must match an MPARTY row.
        /// No store tables are joined, so unlike the detail report, documents are not dropped for
        /// missing stores.
        /// </summary>
        public const string GET_MM_PACK_DETAIL_REPORT = @"SELECT distinct
                    mmheadrepo0_.DOCUMENTID             AS DocumentId,
                    mmheadrepo0_.BIZTRANSACTIONTYPEID   AS BIZTransactionTypeId,
                    biztransac2_.BIZTRANSACTIONTYPECODE AS BIZTransactionTypeCode,
                     biztransac2_.BIZTRANSACTIONTYPENAME AS BIZTransactionTypeName,
                     mmheadrepo0_.OUID                   AS OrganizationUnitId,
                     mmheadrepo0_.PERIODID               AS PeriodId,
                     mmheadrepo0_.DOCUMENTDATE           AS DocumentDate,
                     mmheadrepo0_.DOCUMENTNUMBER         AS DocumentNumber,
                     mmheadrepo0_.REFERENCENUMBER        AS ReferenceNumber,
                     mmheadrepo0_.REFERENCEDATE            AS ReferenceDate,
                     mmheadrepo0_.DUTYPAIDBILLNUMBER as DutyPaidBillNumber,
                     mmheadrepo0_.DUTYPAIDBILLDATE AS DutyPaidBillDate,
                     pre.DocumentNumber AS PreDocumentNumber,
                     pre.DocumentDate as PreDocumentDate,
                     mmheadrepo0_.REFERENCEDATE          AS ReferenceDate,
                     mmheadrepo0_.PARTYID                AS PartyId,
                     accountrep5_.ACCOUNTCODE            AS AccountCode,
                     accountrep5_.ACCOUNTNAME            AS AccountName,
                     mmheadrepo0_.PARTYBRANCHID          AS PartyBranchId,
                     partybranc6_.PARTYBRANCHCODE        AS PartyBranchCode,
                     partybranc6_.PARTYBRANCHNAME        AS PartyBranchName,
                     partybranc6_.PARTYBRANCHSHORTNAME   AS PartyBranchShortName,
                     addressrep7_.ADDRESSID              AS AddressId,
                     addressrep7_.ADDRESSLINE1           AS AddressLine1,
                     addressrep7_.ADDRESSLINE2           AS AddressLine2,
                     addressrep7_.ADDRESSLINE3           AS AddressLine3,
                     addressrep7_.ADDRESSLINE4           AS AddressLine4,
                     addressrep7_.ADDRESSLINE5           AS AddressLine5,
                     addressrep7_.CITYID                 AS CityId,
                     cityreport8_.CITYCODE               AS CityCode,
                     cityreport8_.CITYNAME               AS CityName,
                     addressrep7_.COUNTRYID              AS CountryId,
                     countryrep9_.COUNTRYCODE            AS CountryCode,
                     countryrep9_.COUNTRYNAME            AS CountryName,
                     addressrep7_.PHONE                  AS Phone,
                     addressrep7_.MOBILE                 AS Mobile,
                     addressrep7_.FAX                    AS Fax,
                     addressrep7_.WEB                    AS Web,
                     addressrep7_.MAIL                   AS Mail,
                     addressrep7_.VATTINNUMBER           AS VATTINNumber,
                     addressrep7_.VATCSTNUMBER           AS VATCSTNumber,
                     addressrep7_.PAN                    AS PAN,
                     addressrep7_.TAN                    AS TAN,
                      addressrep7_.SERVICETAXNUMBER       AS ServiceTaxNumber,
                     mmheadrepo0_.PARTYREFERENCENUMBER   AS PartyReferenceNumber,
                     mmheadrepo0_.PARTYREFERENCEDATE     AS PartyReferenceDate,
                     mmheadrepo0_.CONTAINERNO     AS ContainerNo,
                     mmheadrepo0_.VEHICLEID              AS VehicleId,
                     vehiclerep14_.VEHICLENUMBER         AS VehicleNumber,
                     mmheadrepo0_.SPECIALINSTRUCTION     AS SpecialInstruction,
                     mmheadrepo0_.DELIVERYINSTRUCTIONS   AS DeliveryInstructions,
                     mmdetailre1_.RateFC                  AS Rate,
                     mmdetailre1_.itembasicvalue                  AS ItemBasicValue,
                     mmdetailre1_.itemnetvalue                  AS ItemNetValue,
                     mmdetailre1_.TRANSACTIONACTUALQUANTITY                  AS Quantity,
                    mmheadrepo0_.totalitembasicvalue   as TotalItemBasicValue,
                    mmheadrepo0_.totalnetvalue         as TotalNetValue,
                     mmdetailre1_.ITEMID                 AS ItemId,
                     itemreport10_.ITEMCODE              AS ItemCode,
                     itemreport10_.ITEMNAME              AS ItemName,
                     itemreport10_.ITEMGROUPID           AS ItemGroupId,
                     itemgroupr11_.ITEMGROUPCODE         AS ItemGroupCode,
                     itemgroupr11_.ITEMGROUPNAME         AS ItemGroupName,
                      packdetail12_.PACKNUMBERID          AS PackNumberId,
                      packnumber13_.PACKNUMBER            AS PackNumber,
                      packnumber13_.GROSSWEIGHT           AS GrossWeight,
                      packnumber13_.NETWEIGHT             AS NetWeight,
                      packdetail12_.GROSSWEIGHT           AS PackDetailGrossWeight,
                      packdetail12_.NETWEIGHT             AS PackDetailNetWeight,
                      packdetail12_.EXCISESLNO            AS PackDetailExciseSlno,
                      packdetail12_.GoodQuantity           as GoodQuantity,
                      packdetail12_.NetQuantity           as NetQuantity,
                      packnumber13_.PICK as Pick,
                    
                   transporter.PARTYCODE as TransporterCode,
                  transporter.PARTYNAME  as TransporterName,
                  mmheadrepo0_.LRNUMBER as LRNumber,
                   mmheadrepo0_.TOTALPACKS as TotalPacks,
                   mmdetailre1_.ITEMAMOUNTPLUSFC as ItemAmountPlusFc,
                  mmdetailre1_.ITEMAMOUNTminusFC as ItemAmountMinusFc,
                  mmdetailre1_.ITEMOTHERAMOUNTMINUSFC   as ItemOtherAmountMinusFc,
                  mmdetailre1_.ITEMOTHERAMOUNTPLUSFC   as ItemOtherAmountPlusFc,
                  mmdetailre1_.ITEMOTHERMINUS  as ItemOtherMinus,
                  mmdetailre1_.ITEMOTHERPLUS  as ItemOtherPlus,
                  mmdetailre1_.ITEMPLUS as ItemPlus,
                 mmdetailre1_.ITEMminus as ItemMinus,
                 driver.DRIVERNAME as DriverName,
                 mmdetailre1_.MRPRATE AS MRPRate,
                 mmdetailre1_.ITEMPOSTEDCOST AS ItemPostedCost,
                 party.PARTYCODE as PartyCode,
                 party.PARTYNAME AS PartyName,
                 party.PARTYSHORTNAME as PartyShortName
                    FROM 
                     MVEHICLE vehiclerep14_,
                     TMMHEAD mmheadrepo0_
                     left outer join  TMMDETAIL mmdetailre1_ on(  mmheadrepo0_.DOCUMENTID = mmdetailre1_.DOCUMENTID)
                             LEFT OUTER JOIN (Select mmhead.DOCUMENTID as DocumentId,mmhead.DOCUMENTDATE as DocumentDate,
                                    mmhead.DOCUMENTNUMBER as DocumentNumber,
                                     mmhead.ReferenceNumber as DocumentReferenceNumber,
                                     mmhead.ReferenceDate as DocumentReferenceDate,
                                     allocation.ObjectId as DocumentDetailId,
                                     allocation1.ObjectHeaderId as ObjectHeaderId,
                                     allocation1.ObjectId as ObjectId
                                  from TMMHead mmhead,TAllocation allocation,TAllocation allocation1
                                  where 1=1 
                                     and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId
                                     and mmhead.DOCUMENTID = allocation.ObjectHeaderId 
                                     and allocation.ALLOCATIONID = allocation1.AllotedAllocationId 
                                     and allocation1.ObjectHeaderTypeId = -1899997952 
                                     and allocation1.ObjectTypeId = -1899997854 
                                     and allocation1.ALLOCATIONTYPE = 1 
                                    and allocation.ALLOCATIONTYPE = 0 ) pre ON ( pre.ObjectHeaderId = mmdetailre1_.DOCUMENTID and pre.OBJECTID = mmdetailre1_.DOCUMENTDETAILID)
                            left outer join TPACKDETAIL packdetail12_ on(packdetail12_.OBJECTHEADERTYPEID in(-1899997952) and  packdetail12_.OBJECTTYPEID in( -1899997854) AND packdetail12_.OBJECTHEADERID = mmheadrepo0_.DOCUMENTID  AND packdetail12_.OBJECTID = mmdetailre1_.DOCUMENTDETAILID)
                            LEFT outer join TPACKDETAIL predoc on(predoc.OBJECTHEADERID=pre.DOCUMENTID and predoc.PACKNUMBERID=packdetail12_.PACKNUMBERID)
                                    left outer join TMMDETAIL predet on(predet.documentid=pre.DOCUMENTID and predet.SLNO =1)
                           left outer join   TPACKNUMBER packnumber13_ on(    packdetail12_.PACKNUMBERID = packnumber13_.PACKNUMBERID),

                    MBIZTRANSACTIONTYPE biztransac2_,
                      MACCOUNT accountrep5_,
                      MPARTYBRANCH partybranc6_,
                      MADDRESS addressrep7_,
                      MCITY cityreport8_,
                      MCOUNTRY countryrep9_,
                      MITEM itemreport10_,
                      MITEMGROUP itemgroupr11_,
                    MPARTY transporter,
                   MDRIVER driver,MPARTY party
                    WHERE 
                      mmheadrepo0_.VEHICLEID = vehiclerep14_.VEHICLEID
                      and mmheadrepo0_.DRIVERID =driver.DRIVERID 
                     AND 1 = 1
                     and itemreport10_.EWVENDORID =party.PARTYID
                      AND mmheadrepo0_.BIZTRANSACTIONTYPEID = biztransac2_.BIZTRANSACTIONTYPEID
                      and mmheadrepo0_.TRANSPORTERID =Transporter.PARTYID 
                      AND mmheadrepo0_.PARTYID = accountrep5_.ACCOUNTID
                      AND mmheadrepo0_.PARTYBRANCHID = partybranc6_.PARTYBRANCHID
                      AND addressrep7_.OBJECTTYPEID = -1899999839
                      AND addressrep7_.OBJECTID = mmheadrepo0_.PARTYBRANCHID
                      AND addressrep7_.CITYID = cityreport8_.CITYID
                      AND addressrep7_.COUNTRYID = countryrep9_.COUNTRYID
                      AND mmdetailre1_.ITEMID = itemreport10_.ITEMID
                      AND itemreport10_.ITEMGROUPID = itemgroupr11_.ITEMGROUPID
                      AND packdetail12_.PACKNUMBERID = packnumber13_.PACKNUMBERID
";
        /// <summary>
        /// Combines GET_MM_PACK_DETAIL_REPORT with the lot columns, giving one row per line per
        /// pack per lot. A line with 3 packs and 2 lots yields 6 rows, each pack row paired with
        /// each lot. Its per-row quantities and weights therefore repeat and cannot be summed
        /// directly. DISTINCT only removes rows that are identical in every selected column. The
        /// packlot join adds no selected column, and DISTINCT folds away its duplicates. As in the
        /// pack report, the WHERE test on PACKNUMBERID drops lines that have no pack.
        /// </summary>
        public const string GET_MM_LOT_AND_PACK_DETAIL_REPORT = @"SELECT distinct
                 mmheadrepo0_.DOCUMENTID             AS DocumentId,
                 mmheadrepo0_.BIZTRANSACTIONTYPEID   AS BIZTransactionTypeId,
                 biztransac2_.BIZTRANSACTIONTYPECODE AS BIZTransactionTypeCode,
                  biztransac2_.BIZTRANSACTIONTYPENAME AS BIZTransactionTypeName,
                  mmheadrepo0_.OUID                   AS OrganizationUnitId,
                  mmheadrepo0_.PERIODID               AS PeriodId,
                  mmheadrepo0_.DOCUMENTDATE           AS DocumentDate,
                  mmheadrepo0_.DOCUMENTNUMBER         AS DocumentNumber,
                  mmheadrepo0_.REFERENCENUMBER        AS ReferenceNumber,
                  mmheadrepo0_.REFERENCEDATE            AS ReferenceDate,
                  mmheadrepo0_.DUTYPAIDBILLNUMBER as DutyPaidBillNumber,
                  mmheadrepo0_.DUTYPAIDBILLDATE AS DutyPaidBillDate,
                  pre.DocumentNumber AS PreDocumentNumber,
                  pre.DocumentDate as PreDocumentDate,
                  mmheadrepo0_.REFERENCEDATE          AS ReferenceDate,
                  mmheadrepo0_.PARTYID                AS PartyId,
                  accountrep5_.ACCOUNTCODE            AS AccountCode,
                  accountrep5_.ACCOUNTNAME            AS AccountName,
                  mmheadrepo0_.PARTYBRANCHID          AS PartyBranchId,
                  partybranc6_.PARTYBRANCHCODE        AS PartyBranchCode,
                  partybranc6_.PARTYBRANCHNAME        AS PartyBranchName,
                  partybranc6_.PARTYBRANCHSHORTNAME   AS PartyBranchShortName,
                  addressrep7_.ADDRESSID              AS AddressId,
                  addressrep7_.ADDRESSLINE1           AS AddressLine1,
                  addressrep7_.ADDRESSLINE2           AS AddressLine2,
                  addressrep7_.ADDRESSLINE3           AS AddressLine3,
                  addressrep7_.ADDRESSLINE4           AS AddressLine4,
                  addressrep7_.ADDRESSLINE5           AS AddressLine5,
                  addressrep7_.CITYID                 AS CityId,
                  cityreport8_.CITYCODE               AS CityCode,
                  cityreport8_.CITYNAME               AS CityName,
                  addressrep7_.COUNTRYID              AS CountryId,
                  countryrep9_.COUNTRYCODE            AS CountryCode,
                  countryrep9_.COUNTRYNAME            AS CountryName,
                  addressrep7_.PHONE                  AS Phone,
                  addressrep7_.MOBILE                 AS Mobile,
                  addressrep7_.FAX                    AS Fax,
                  addressrep7_.WEB                    AS Web,
                  addressrep7_.MAIL                   AS Mail,
                  addressrep7_.VATTINNUMBER           AS VATTINNumber,
                  addressrep7_.VATCSTNUMBER           AS VATCSTNumber,
                  addressrep7_.PAN                    AS PAN,
                  addressrep7_.TAN                    AS TAN,
                   addressrep7_.SERVICETAXNUMBER       AS ServiceTaxNumber,
                  mmheadrepo0_.PARTYREFERENCENUMBER   AS PartyReferenceNumber,
                  mmheadrepo0_.PARTYREFERENCEDATE     AS PartyReferenceDate,
                  mmheadrepo0_.CONTAINERNO     AS ContainerNo,
                  mmheadrepo0_.VEHICLEID              AS VehicleId,
                  vehiclerep14_.VEHICLENUMBER         AS VehicleNumber,
                  mmheadrepo0_.SPECIALINSTRUCTION     AS SpecialInstruction,
                  mmheadrepo0_.DELIVERYINSTRUCTIONS   AS DeliveryInstructions,
                  mmdetailre1_.RateFC                  AS Rate,
                  mmdetailre1_.itembasicvalue                  AS ItemBasicValue,
                  mmdetailre1_.itemnetvalue                  AS ItemNetValue,
                  mmdetailre1_.TRANSACTIONACTUALQUANTITY                  AS Quantity,
                mmheadrepo0_.totalitembasicvalue   as TotalItemBasicValue,
                mmheadrepo0_.totalnetvalue         as TotalNetValue,
                  mmdetailre1_.ITEMID                 AS ItemId,
                  itemreport10_.ITEMCODE              AS ItemCode,
                  itemreport10_.ITEMNAME              AS ItemName,
                  itemreport10_.ITEMGROUPID           AS ItemGroupId,
                  itemgroupr11_.ITEMGROUPCODE         AS ItemGroupCode,
                  itemgroupr11_.ITEMGROUPNAME         AS ItemGroupName,
                  packdetail12_.PACKNUMBERID          AS PackNumberId,
                  packnumber13_.PACKNUMBER            AS PackNumber,
                  packnumber13_.GROSSWEIGHT           AS GrossWeight,
                  packnumber13_.NETWEIGHT             AS NetWeight,
                  packdetail12_.GROSSWEIGHT           AS PackDetailGrossWeight,
                  packdetail12_.NETWEIGHT             AS PackDetailNetWeight,
                  packdetail12_.EXCISESLNO            AS PackDetailExciseSlno,
                  packdetail12_.GoodQuantity           as GoodQuantity,
                  packdetail12_.NetQuantity           as NetQuantity,
                  packnumber13_.PICK as Pick,
                lot.LOTNUMBER as LotNumber,
                lotdetail.GoodQuantity as LotQuantity,
                
                transporter.PARTYCODE as TransporterCode,
               transporter.PARTYNAME  as TransporterName,
               mmheadrepo0_.LRNUMBER as LRNumber,
                mmheadrepo0_.TOTALPACKS as TotalPacks,
                mmdetailre1_.ITEMAMOUNTPLUSFC as ItemAmountPlusFc,
               mmdetailre1_.ITEMAMOUNTminusFC as ItemAmountMinusFc,
               mmdetailre1_.ITEMOTHERAMOUNTMINUSFC   as ItemOtherAmountMinusFc,
               mmdetailre1_.ITEMOTHERAMOUNTPLUSFC   as ItemOtherAmountPlusFc,
               mmdetailre1_.ITEMOTHERMINUS  as ItemOtherMinus,
               mmdetailre1_.ITEMOTHERPLUS  as ItemOtherPlus,
               mmdetailre1_.ITEMPLUS as ItemPlus,
              mmdetailre1_.ITEMminus as ItemMinus,
              driver.DRIVERNAME as DriverName,
              mmdetailre1_.MRPRATE AS MRPRate,
              mmdetailre1_.ITEMPOSTEDCOST AS ItemPostedCost,
              party.PARTYCODE as PartyCode,
              party.PARTYNAME AS PartyName,
              party.PARTYSHORTNAME as PartyShortName
                 FROM 
                  MVEHICLE vehiclerep14_,
                  TMMHEAD mmheadrepo0_
                  left outer join  TMMDETAIL mmdetailre1_ on(  mmheadrepo0_.DOCUMENTID = mmdetailre1_.DOCUMENTID)
                          LEFT OUTER JOIN (Select mmhead.DOCUMENTID as DocumentId,mmhead.DOCUMENTDATE as DocumentDate,
                                 mmhead.DOCUMENTNUMBER as DocumentNumber,
                                  mmhead.ReferenceNumber as DocumentReferenceNumber,
                                  mmhead.ReferenceDate as DocumentReferenceDate,
                                  allocation.ObjectId as DocumentDetailId,
                                  allocation1.ObjectHeaderId as ObjectHeaderId,
                                  allocation1.ObjectId as ObjectId
                               from TMMHead mmhead,TAllocation allocation,TAllocation allocation1
                               where 1=1 
                                  and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId
                                  and mmhead.DOCUMENTID = allocation.ObjectHeaderId 
                                  and allocation.ALLOCATIONID = allocation1.AllotedAllocationId 
                                  and allocation1.ObjectHeaderTypeId = -1899997952 
                                  and allocation1.ObjectTypeId = -1899997854 
                                  and allocation1.ALLOCATIONTYPE = 1 
                                 and allocation.ALLOCATIONTYPE = 0 ) pre ON ( pre.ObjectHeaderId = mmdetailre1_.DOCUMENTID and pre.OBJECTID = mmdetailre1_.DOCUMENTDETAILID)
                              left outer join TPACKDETAIL packdetail12_ on(packdetail12_.OBJECTHEADERTYPEID in(-1899997952) and  packdetail12_.OBJECTTYPEID in( -1899997854) AND packdetail12_.OBJECTHEADERID = mmheadrepo0_.DOCUMENTID  AND packdetail12_.OBJECTID = mmdetailre1_.DOCUMENTDETAILID)
                              LEFT outer join TPACKDETAIL predoc on(predoc.OBJECTHEADERID=pre.DOCUMENTID and predoc.PACKNUMBERID=packdetail12_.PACKNUMBERID)
                                 left outer join TMMDETAIL predet on(predet.documentid=pre.DOCUMENTID and predet.SLNO =1)
                               left outer join   TPACKNUMBER packnumber13_ on(    packdetail12_.PACKNUMBERID = packnumber13_.PACKNUMBERID)
                               left outer join TLOT packlot on(packlot.LOTID =packnumber13_.LOTID )
                left outer join TLOTDETAIL lotdetail on(lotdetail.objectheaderid=mmheadrepo0_.documentid and lotdetail.objectid=mmdetailre1_.documentdetailid and lotdetail.OBJECTHEADERTYPEID in(-1899997952) and  lotdetail.OBJECTTYPEID in( -1899997854))
                left outer join TLOT lot on(lot.LOTID =lotdetail.lotid),

                 MBIZTRANSACTIONTYPE biztransac2_,
                   MACCOUNT accountrep5_,
                   MPARTYBRANCH partybranc6_,
                   MADDRESS addressrep7_,
                   MCITY cityreport8_,
                   MCOUNTRY countryrep9_,
                   MITEM itemreport10_,
                   MITEMGROUP itemgroupr11_,
                 MPARTY transporter,
                MDRIVER driver,MPARTY party
              
                 WHERE 
                   mmheadrepo0_.VEHICLEID = vehiclerep14_.VEHICLEID
                   and mmheadrepo0_.DRIVERID =driver.DRIVERID 
                  AND 1 = 1
                  and itemreport10_.EWVENDORID =party.PARTYID
                   AND mmheadrepo0_.BIZTRANSACTIONTYPEID = biztransac2_.BIZTRANSACTIONTYPEID
                 and mmheadrepo0_.TRANSPORTERID =Transporter.PARTYID 
                   AND mmheadrepo0_.PARTYID = accountrep5_.ACCOUNTID
                   AND mmheadrepo0_.PARTYBRANCHID = partybranc6_.PARTYBRANCHID
                   AND addressrep7_.OBJECTTYPEID = -1899999839
                   AND addressrep7_.OBJECTID = mmheadrepo0_.PARTYBRANCHID
                   AND addressrep7_.CITYID = cityreport8_.CITYID
                   AND addressrep7_.COUNTRYID = countryrep9_.COUNTRYID
                   AND mmdetailre1_.ITEMID = itemreport10_.ITEMID
                   AND itemreport10_.ITEMGROUPID = itemgroupr11_.ITEMGROUPID 
                   AND packdetail12_.PACKNUMBERID = packnumber13_.PACKNUMBERID 
";
        /// <summary>
        /// Row count paired with GET_MM_PACKINGSLIP_DETAIL_REPORT. It repeats that report's outer
        /// join chain and its pre allocation subquery, so the fan-out from lots, packs and
        /// allocations is counted the same way. Its comma-joined tables include the vehicle, driver,
        /// transporter and the three store tables the detail report also requires. A head whose
        /// store ids find no store is therefore neither counted here nor returned there. Filters
        /// a caller appends to the detail report must be appended here with the same aliases,
        /// because both queries use mmheadrepo0_, mmdetailre1_ and the other names alike.
        /// </summary>
        public const string GET_MM_PACKINGSLIP_DETAIL_REPORT_COUNT = @"select 
                count(*) 
                 from 
                     MVEHICLE vehiclerep14_,
                     TMMHEAD mmheadrepo0_
                     left outer join  TMMDETAIL mmdetailre1_ on(  mmheadrepo0_.DOCUMENTID = mmdetailre1_.DOCUMENTID)

                             LEFT OUTER JOIN (Select mmhead.DOCUMENTID as DocumentId,mmhead.DOCUMENTDATE as DocumentDate,
                                    mmhead.DOCUMENTNUMBER as DocumentNumber,
                                     mmhead.ReferenceNumber as DocumentReferenceNumber,
                                     mmhead.ReferenceDate as DocumentReferenceDate,
                                     allocation.ObjectId as DocumentDetailId,
                                     allocation1.ObjectHeaderId as ObjectHeaderId,
                                     allocation1.ObjectId as ObjectId
                                  from TMMHead mmhead,TAllocation allocation,TAllocation allocation1
                                  where 1=1 
                                     and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId
                                     and mmhead.DOCUMENTID = allocation.ObjectHeaderId 
                                     and allocation.ALLOCATIONID = allocation1.AllotedAllocationId 
                                     and allocation1.ObjectHeaderTypeId = -1899997952 
                                     and allocation1.ObjectTypeId = -1899997854 
                                     and allocation1.ALLOCATIONTYPE = 1 
                                    and allocation.ALLOCATIONTYPE = 0 ) pre ON ( pre.ObjectHeaderId = mmdetailre1_.DOCUMENTID and pre.OBJECTID = mmdetailre1_.DOCUMENTDETAILID)
                                     left outer join TPACKDETAIL packdetail12_ on(packdetail12_.OBJECTHEADERTYPEID in(-1899997952) and  packdetail12_.OBJECTTYPEID in( -1899997854) AND packdetail12_.OBJECTHEADERID = mmheadrepo0_.DOCUMENTID  AND packdetail12_.OBJECTID = mmdetailre1_.DOCUMENTDETAILID)
                                     LEFT outer join TPACKDETAIL predoc on(predoc.OBJECTHEADERID=pre.DOCUMENTID and predoc.PACKNUMBERID=packdetail12_.PACKNUMBERID)
                                     left outer join TMMDETAIL predet on(predet.documentid=pre.DOCUMENTID and predet.SLNO =1)
                                      left outer join   TPACKNUMBER packnumber13_ on(    packdetail12_.PACKNUMBERID = packnumber13_.PACKNUMBERID)
                                     left outer join TLOT packlot on(packlot.LOTID =packnumber13_.LOTID )
                   left outer join TLOTDETAIL lotdetail on(lotdetail.objectheaderid=mmheadrepo0_.documentid and lotdetail.objectid=mmdetailre1_.documentdetailid and lotdetail.OBJECTHEADERTYPEID in(-1899997952) and  lotdetail.OBJECTTYPEID in( -1899997854))
                   left outer join TLOT lot on(lot.LOTID =lotdetail.lotid),

                    MBIZTRANSACTIONTYPE biztransac2_,
                    MDRIVER driver,
                    mstore fs,
                    mstore ts,
                    mstore st,
                  
                      MACCOUNT accountrep5_,
                      MPARTYBRANCH partybranc6_,
                      MADDRESS addressrep7_,
                      MCITY cityreport8_,
                      MCOUNTRY countryrep9_,
                      MITEM itemreport10_,
                      MITEMGROUP itemgroupr11_,
                    MPARTY transporter
          
                    where 
                      mmheadrepo0_.VEHICLEID = vehiclerep14_.VEHICLEID
                      and mmheadrepo0_.DRIVERID =driver.DRIVERID 
                     AND 1 = 1
                      AND mmheadrepo0_.BIZTRANSACTIONTYPEID = biztransac2_.BIZTRANSACTIONTYPEID
                 
                    and mmheadrepo0_.TRANSPORTERID =Transporter.PARTYID 
                      AND mmheadrepo0_.PARTYID = accountrep5_.ACCOUNTID
                      AND mmheadrepo0_.PARTYBRANCHID = partybranc6_.PARTYBRANCHID
                      AND addressrep7_.OBJECTTYPEID = -1899999839
                      AND addressrep7_.OBJECTID = mmheadrepo0_.PARTYBRANCHID
                      AND addressrep7_.CITYID = cityreport8_.CITYID
                      AND addressrep7_.COUNTRYID = countryrep9_.COUNTRYID
                      AND mmdetailre1_.ITEMID = itemreport10_.ITEMID
and mmheadrepo0_.fromstoreid=fs.storeid
and mmheadrepo0_.tostoreid=ts.storeid
and mmheadrepo0_.storeid=st.storeid
                      AND itemreport10_.ITEMGROUPID = itemgroupr11_.ITEMGROUPID 
";
        /// <summary>
        /// Row query whose count partner is GET_MM_PACKINGSLIP_SUMMARY_REPORT_COUNT. Pack figures
        /// come from a subquery grouped only by document, so every line of a document shows the
        /// same document-wide totals. With pack gross weights of 10 and 15, each of 3 lines shows
        /// 25, and summing GrossWeight over the lines gives 75, not 25. The lot join keeps only lot
        /// detail SLNO 1. PackLotNumber is the highest lot number among the packs. PREPRE goes one
        /// allocation step behind pre, and its match needs the earlier head's modifying user in
        /// MUSER. No driver is joined, but currency, store and rate UOM are required.
        /// </summary>
        public const string GET_MM_PACKINGSLIP_SUMMARY_REPORT = @"select mmheadrepo0_.DOCUMENTID                  AS DocumentId,
                  mmheadrepo0_.BIZTRANSACTIONTYPEID        AS BIZTransactionTypeId,
                  biztransac2_.BIZTRANSACTIONTYPECODE      AS BIZTransactionTypeCode,
                  biztransac2_.BIZTRANSACTIONTYPENAME      AS BIZTransactionTypeName,
                  mmheadrepo0_.OUID                        AS OrganizationUnitId,
                  mmheadrepo0_.DOCUMENTDATE                AS DocumentDate,
                  mmheadrepo0_.DOCUMENTNUMBER              AS DocumentNumber,
                  mmheadrepo0_.REFERENCENUMBER             AS ReferenceNumber,
                  mmheadrepo0_.REFERENCEDATE               AS ReferenceDate,
                  mmheadrepo0_.DUTYPAIDBILLNUMBER          AS DutyPaidBillNumber,
                  mmheadrepo0_.DUTYPAIDBILLDATE            AS DutyPaidBillDate,
                  pre.DocumentNumber                       AS PreDocumentNumber,
                  pre.DocumentDate                         AS PreDocumentDate,
                   prepre.DocumentNumber                       AS PrePreDocumentNumber,
                  prepre.DocumentDate                         AS PrePreDocumentDate,
            
                  mmheadrepo0_.PARTYID                     AS PartyId,
                  accountrep5_.ACCOUNTCODE                 AS AccountCode,
                  accountrep5_.ACCOUNTNAME                 AS AccountName,
                  mmheadrepo0_.PARTYBRANCHID               AS PartyBranchId,
                  partybranc6_.PARTYBRANCHCODE             AS PartyBranchCode,
                  partybranc6_.PARTYBRANCHNAME             AS PartyBranchName,
                  partybranc6_.PARTYBRANCHSHORTNAME        AS PartyBranchShortName,
                  addressrep7_.ADDRESSID                   AS AddressId,
                  addressrep7_.ADDRESSLINE1                AS AddressLine1,
                  addressrep7_.ADDRESSLINE2                AS AddressLine2,
                  addressrep7_.ADDRESSLINE3                AS AddressLine3,
                  addressrep7_.ADDRESSLINE4                AS AddressLine4,
                  addressrep7_.ADDRESSLINE5                AS AddressLine5,
                  addressrep7_.CITYID                      AS CityId,
                  cityreport8_.CITYCODE                    AS CityCode,
                  cityreport8_.CITYNAME                    AS CityName,
                  addressrep7_.COUNTRYID                   AS CountryId,
                  countryrep9_.COUNTRYCODE                 AS CountryCode,
                  countryrep9_.COUNTRYNAME                 AS CountryName,
                  addressrep7_.PHONE                       AS Phone,
                  addressrep7_.MOBILE                      AS Mobile,
                  addressrep7_.FAX                         AS Fax,
                  addressrep7_.WEB                         AS Web,
                  addressrep7_.MAIL                        AS Mail,
                  addressrep7_.VATTINNUMBER                AS VATTINNumber,
                  addressrep7_.VATCSTNUMBER                AS VATCSTNumber,
                  addressrep7_.PAN                         AS PAN,
                  addressrep7_.TAN                         AS TAN,
                  addressrep7_.SERVICETAXNUMBER            AS ServiceTaxNumber,
                  mmheadrepo0_.PARTYREFERENCENUMBER        AS PartyReferenceNumber,
                  mmheadrepo0_.PARTYREFERENCEDATE          AS PartyReferenceDate,
                  mmheadrepo0_.VEHICLEID                   AS VehicleId,
                  vehiclerep14_.VEHICLENUMBER              AS VehicleNumber,
                  mmheadrepo0_.SPECIALINSTRUCTION          AS SpecialInstruction,
                  mmheadrepo0_.DELIVERYINSTRUCTIONS        AS DeliveryInstructions,
                  mmdetailre1_.RateFC                      AS Rate,
                  mmdetailre1_.itembasicvalue              AS ItemBasicValue,
                  mmdetailre1_.itemnetvalue                AS ItemNetValue,
                  mmdetailre1_.TRANSACTIONACTUALQUANTITY   AS Quantity,
                  mmheadrepo0_.totalitembasicvalue         AS TotalItemBasicValue,
                  mmheadrepo0_.totalnetvalue               AS TotalNetValue,
                  mmdetailre1_.ITEMID                      AS ItemId,
                  itemreport10_.ITEMCODE                   AS ItemCode,
                  itemreport10_.ITEMNAME                   AS ItemName,
                  itemreport10_.itemdescription                   AS ItemDescription,
                  itemreport10_.ITEMGROUPID                AS ItemGroupId,
                  itemgroupr11_.ITEMGROUPCODE              AS ItemGroupCode,
                  itemgroupr11_.ITEMGROUPNAME              AS ItemGroupName,
                  packdetail12_.PackDetailTotalGrossWeight AS GrossWeight,
                  packdetail12_.PackDetailTotalNetWeight   AS NetWeight,
                  packdetail12_.CEXMinNumber               AS CEXMinNumber,
                  packdetail12_.CEXMaxNumber               AS CEXMaxNumber,
                  packdetail12_.MAXPackNumber              AS MAXPackNumber,
                  packdetail12_.MINPackNumber              AS MINPackNumber,
                  lot.LOTNUMBER                            AS LotNumber,
                  transporter.PARTYCODE                    AS TransporterCode,
                  transporter.PARTYNAME                    AS TransporterName,
                  mmheadrepo0_.LRNUMBER                    AS LRNumber,
                   mmheadrepo0_.LRDate                    AS LRDate,
                  mmheadrepo0_.TOTALPACKS                  AS TotalPacks,
                  mmdetailre1_.ITEMAMOUNTPLUSFC            AS ItemAmountPlusFc,
                  mmdetailre1_.ITEMAMOUNTminusFC           AS ItemAmountMinusFc,
                  mmdetailre1_.ITEMOTHERAMOUNTMINUSFC      AS ItemOtherAmountMinusFc,
                  mmdetailre1_.ITEMOTHERAMOUNTPLUSFC       AS ItemOtherAmountPlusFc,
                  mmdetailre1_.ITEMOTHERMINUS              AS ItemOtherMinus,
                  mmdetailre1_.ITEMOTHERPLUS               AS ItemOtherPlus,
                  mmdetailre1_.ITEMPLUS                    AS ItemPlus,
                  mmdetailre1_.ITEMminus                   AS ItemMinus,
                  packdetail12_.Lot as PackLotNumber
             
             ,currency.currencycode as CurrencyCode
             ,st.storecode as StoreCode,
             st.storename as StoreName,
             mmheadrepo0_.billvalue as BillValue,
             mmdetailre1_.billvaluedetail as BillValueDetail,
             uom.uomcode as UOMCode,
             mmheadrepo0_.remarks as HeadRemarks
           from   MVEHICLE vehiclerep14_,
              TMMHEAD mmheadrepo0_
              LEFT OUTER JOIN TMMDETAIL mmdetailre1_
                ON( mmheadrepo0_.DOCUMENTID = mmdetailre1_.DOCUMENTID )
              LEFT OUTER JOIN (SELECT mmhead.DOCUMENTID          AS DocumentId,
                                      mmhead.DOCUMENTDATE        AS DocumentDate,
                                      mmhead.DOCUMENTNUMBER      AS DocumentNumber,
                                      mmhead.ReferenceNumber     AS DocumentReferenceNumber,
                                      mmhead.ReferenceDate       AS DocumentReferenceDate,
                                      allocation.ObjectId        AS DocumentDetailId,
                                      allocation1.ObjectHeaderId AS ObjectHeaderId,
                                      allocation1.ObjectId       AS ObjectId
                               FROM   TMMHead mmhead,
                                      TAllocation allocation,
                                      TAllocation allocation1
                               WHERE  1 = 1
                                      AND mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId
                                      AND mmhead.DOCUMENTID = allocation.ObjectHeaderId
                                      AND allocation.ALLOCATIONID = allocation1.AllotedAllocationId
                                      AND allocation1.ObjectHeaderTypeId = -1899997952
                                      AND allocation1.ObjectTypeId = -1899997854
                                      AND allocation1.ALLOCATIONTYPE = 1
                                      AND allocation.ALLOCATIONTYPE = 0) pre
                ON ( pre.ObjectHeaderId = mmdetailre1_.DOCUMENTID
                     AND pre.OBJECTID = mmdetailre1_.DOCUMENTDETAILID )
             LEFT OUTER JOIN ( Select
                    mmhead.DOCUMENTID as DocumentId,
                    mmhead.DOCUMENTDATE as DocumentDate,
                    mmhead.DOCUMENTNUMBER as DocumentNumber,
                    mmhead.REFERENCENUMBER as DocumentReferenceNumber,
                    mmhead.REFERENCEDATE as DocumentReferenceDate,
                    mmhead.PARTYREFERENCENUMBER as DocumentPartyReferenceNumber,
                    mmhead.PARTYREFERENCEDATE as DocumentPartyReferenceDate,
                    muser.USERNAME as DocumentModifiedBy,
                    mmhead.MODIFIEDON as DocumentModifiedOn,
                    tmmd.DOCUMENTDETAILID AS DocumentDetailId,
                    allocation1.ObjectHeaderId as ObjectHeaderId,
                    allocation1.ObjectId as ObjectId,
                    allocation.Quantity as AllocationQuantity,
                    tmmd.TransactionQuantity as TransactionQuantity,
                    tmmd.TransactionActualQuantity as TransactionActualQuantity,
                    tmmd.ActualQuantity as ActualQuantity,
                    tmmd.SlNo as DocumentDetailSlNo
                from 
                    TMMHead mmhead,TAllocation allocation, TAllocation allocation1,
                    TMMDetail tmmd,MUSER muser 
                where 1=1 
                    and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId
                    and mmhead.DOCUMENTID = allocation.ObjectHeaderId
                    and tmmd.DocumentId = mmhead.DOCUMENTID
                    and tmmd.DOCUMENTDETAILID = allocation.ObjectId
                    and allocation.ALLOCATIONID = allocation1.AllotedAllocationId
                    and allocation1.ObjectHeaderTypeId = -1899997952
                    and allocation1.ObjectTypeId = -1899997854
                    and allocation1.ALLOCATIONTYPE = 1
                    and allocation.ALLOCATIONTYPE = 0  and mmhead.MODIFIEDBYID=muser.USERID) PREPRE ON ( PREPRE.ObjectHeaderId = PRE.DocumentId and PREPRE.ObjectId = PRE.DocumentDetailId )
              LEFT OUTER JOIN (SELECT packdetail.objectheaderid   AS ObjectHederId,
                                      Sum(packdetail.GROSSWEIGHT) AS PackDetailTotalGrossWeight,
                                      Sum(packdetail.NetWeight)   AS PackDetailTotalNetWeight,
                                      Min(packdetail.EXCISESLNO)  AS CEXMinNumber,
                                      Max(packdetail.ExciseSlno)  AS CEXMaxNumber,
                                      Min(packnumber.PACKNUMBER)  AS MINPackNumber,
                                      Max(packnumber.PACKNUMBER)  AS MAXPackNumber,
                                      MAX(packlot.LOTNUMBER ) as Lot
                               FROM   tpackdetail packdetail,
                                      tpacknumber packnumber
                                      LEFT OUTER JOIN TLOT packlot
                                        ON ( packlot.LOTID = packnumber.LOTID )
                               WHERE  packdetail.PACKNUMBERID = packnumber.PACKNUMBERID
                                      AND packdetail.OBJECTHEADERTYPEID IN( -1899997952 )
                                      AND packdetail.OBJECTTYPEID IN( -1899997854 )
                               GROUP  BY packdetail.objectheaderid)packdetail12_
                ON ( packdetail12_.ObjectHederId = mmheadrepo0_.documentid )

              LEFT OUTER JOIN TLOTDETAIL lotdetail
                ON( lotdetail.objectheaderid = mmheadrepo0_.documentid
                    AND lotdetail.objectid = mmdetailre1_.documentdetailid
                    AND lotdetail.OBJECTHEADERTYPEID IN( -1899997952 )
                    AND lotdetail.OBJECTTYPEID IN( -1899997854 )
                    AND lotdetail.SLNO = 1 )
              LEFT OUTER JOIN TLOT lot
                ON( lot.LOTID = lotdetail.lotid ),
              MBIZTRANSACTIONTYPE biztransac2_,
              MACCOUNT accountrep5_,
              MPARTYBRANCH partybranc6_,
              MADDRESS addressrep7_,
              MCITY cityreport8_,
              MCOUNTRY countryrep9_,
              MITEM itemreport10_,
              MITEMGROUP itemgroupr11_,
              MPARTY transporter,
            mcurrency currency,
            mstore st,
            muom uom 
           where  mmheadrepo0_.VEHICLEID = vehiclerep14_.VEHICLEID
                  AND 1 = 1
                  AND mmheadrepo0_.BIZTRANSACTIONTYPEID = biztransac2_.BIZTRANSACTIONTYPEID
                  AND mmheadrepo0_.TRANSPORTERID = Transporter.PARTYID
                  AND mmheadrepo0_.PARTYID = accountrep5_.ACCOUNTID
                  AND mmheadrepo0_.PARTYBRANCHID = partybranc6_.PARTYBRANCHID
                  AND addressrep7_.OBJECTTYPEID = -1899999839
                  AND addressrep7_.OBJECTID = mmheadrepo0_.PARTYBRANCHID
                  AND addressrep7_.CITYID = cityreport8_.CITYID
                  AND addressrep7_.COUNTRYID = countryrep9_.COUNTRYID
                  AND mmdetailre1_.ITEMID = itemreport10_.ITEMID
                  AND itemreport10_.ITEMGROUPID = itemgroupr11_.ITEMGROUPID
                  and mmheadrepo0_.currencyid=currency.currencyid
                  and mmheadrepo0_.storeid=st.storeid
                  and mmdetailre1_.TRANSACTIONRATEUOMID=uom.uomid 
";
        /// <summary>
        /// Row count paired with GET_MM_PACKINGSLIP_SUMMARY_REPORT. It carries the pre subquery,
        /// the PREPRE subquery, the grouped pack subquery, the SLNO 1 lot join and the currency,
        /// store and UOM tables. Rows the summary fans out through PREPRE, or drops for lack of
        /// currency, store or rate UOM, are counted the same way here. Appended filters must
        /// be identical in both queries.
        /// </summary>
        public const string GET_MM_PACKINGSLIP_SUMMARY_REPORT_COUNT = @" select
             count(*)
              from   MVEHICLE vehiclerep14_,
             TMMHEAD mmheadrepo0_
             LEFT OUTER JOIN TMMDETAIL mmdetailre1_
               ON( mmheadrepo0_.DOCUMENTID = mmdetailre1_.DOCUMENTID )
             LEFT OUTER JOIN (SELECT mmhead.DOCUMENTID          AS DocumentId,
                                     mmhead.DOCUMENTDATE        AS DocumentDate,
                                     mmhead.DOCUMENTNUMBER      AS DocumentNumber,
                                     mmhead.ReferenceNumber     AS DocumentReferenceNumber,
                                     mmhead.ReferenceDate       AS DocumentReferenceDate,
                                     allocation.ObjectId        AS DocumentDetailId,
                                     allocation1.ObjectHeaderId AS ObjectHeaderId,
                                     allocation1.ObjectId       AS ObjectId
                              FROM   TMMHead mmhead,
                                     TAllocation allocation,
                                     TAllocation allocation1
                              WHERE  1 = 1
                                     AND mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId
                                     AND mmhead.DOCUMENTID = allocation.ObjectHeaderId
                                     AND allocation.ALLOCATIONID = allocation1.AllotedAllocationId
                                     AND allocation1.ObjectHeaderTypeId = -1899997952
                                     AND allocation1.ObjectTypeId = -1899997854
                                     AND allocation1.ALLOCATIONTYPE = 1
                                     AND allocation.ALLOCATIONTYPE = 0) pre
               ON ( pre.ObjectHeaderId = mmdetailre1_.DOCUMENTID
                    AND pre.OBJECTID = mmdetailre1_.DOCUMENTDETAILID )
             LEFT OUTER JOIN ( Select
                    mmhead.DOCUMENTID as DocumentId,
                    mmhead.DOCUMENTDATE as DocumentDate,
                    mmhead.DOCUMENTNUMBER as DocumentNumber,
                    mmhead.REFERENCENUMBER as DocumentReferenceNumber,
                    mmhead.REFERENCEDATE as DocumentReferenceDate,
                    mmhead.PARTYREFERENCENUMBER as DocumentPartyReferenceNumber,
                    mmhead.PARTYREFERENCEDATE as DocumentPartyReferenceDate,
                    muser.USERNAME as DocumentModifiedBy,
                    mmhead.MODIFIEDON as DocumentModifiedOn,
                    tmmd.DOCUMENTDETAILID AS DocumentDetailId,
                    allocation1.ObjectHeaderId as ObjectHeaderId,
                    allocation1.ObjectId as ObjectId,
                    allocation.Quantity as AllocationQuantity,
                    tmmd.TransactionQuantity as TransactionQuantity,
                    tmmd.TransactionActualQuantity as TransactionActualQuantity,
                    tmmd.ActualQuantity as ActualQuantity,
                    tmmd.SlNo as DocumentDetailSlNo
                from 
                    TMMHead mmhead,TAllocation allocation, TAllocation allocation1,
                    TMMDetail tmmd,MUSER muser 
                where 1=1 
                    and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId
                    and mmhead.DOCUMENTID = allocation.ObjectHeaderId
                    and tmmd.DocumentId = mmhead.DOCUMENTID
                    and tmmd.DOCUMENTDETAILID = allocation.ObjectId
                    and allocation.ALLOCATIONID = allocation1.AllotedAllocationId
                    and allocation1.ObjectHeaderTypeId = -1899997952
                    and allocation1.ObjectTypeId = -1899997854
                    and allocation1.ALLOCATIONTYPE = 1
                    and allocation.ALLOCATIONTYPE = 0  and mmhead.MODIFIEDBYID=muser.USERID) PREPRE ON ( PREPRE.ObjectHeaderId = PRE.DocumentId and PREPRE.ObjectId = PRE.DocumentDetailId )
             LEFT OUTER JOIN (SELECT packdetail.objectheaderid   AS ObjectHederId,
                                     Sum(packdetail.GROSSWEIGHT) AS PackDetailTotalGrossWeight,
                                     Sum(packdetail.NetWeight)   AS PackDetailTotalNetWeight,
                                     Min(packdetail.EXCISESLNO)  AS CEXMinNumber,
                                     Max(packdetail.ExciseSlno)  AS CEXMaxNumber,
                                     Min(packnumber.PACKNUMBER)  AS MINPackNumber,
                                     Max(packnumber.PACKNUMBER)  AS MAXPackNumber,
                                     MAX(packlot.LOTNUMBER ) as Lot
                              FROM   tpackdetail packdetail,
                                     tpacknumber packnumber
                                     LEFT OUTER JOIN TLOT packlot
                                       ON ( packlot.LOTID = packnumber.LOTID )
                              WHERE  packdetail.PACKNUMBERID = packnumber.PACKNUMBERID
                                     AND packdetail.OBJECTHEADERTYPEID IN( -1899997952 )
                                     AND packdetail.OBJECTTYPEID IN( -1899997854 )
                              GROUP  BY packdetail.objectheaderid)packdetail12_
               ON ( packdetail12_.ObjectHederId = mmheadrepo0_.documentid )

             LEFT OUTER JOIN TLOTDETAIL lotdetail
               ON( lotdetail.objectheaderid = mmheadrepo0_.documentid
                   AND lotdetail.objectid = mmdetailre1_.documentdetailid
                   AND lotdetail.OBJECTHEADERTYPEID IN( -1899997952 )
                   AND lotdetail.OBJECTTYPEID IN( -1899997854 )
                   AND lotdetail.SLNO = 1 )
             LEFT OUTER JOIN TLOT lot
               ON( lot.LOTID = lotdetail.lotid ),
             MBIZTRANSACTIONTYPE biztransac2_,
             MACCOUNT accountrep5_,
             MPARTYBRANCH partybranc6_,
             MADDRESS addressrep7_,
             MCITY cityreport8_,
             MCOUNTRY countryrep9_,
             MITEM itemreport10_,
             MITEMGROUP itemgroupr11_,
             MPARTY transporter,
             mcurrency currency,
             mstore st,
             muom uom
          where  mmheadrepo0_.VEHICLEID = vehiclerep14_.VEHICLEID
                 AND 1 = 1
                 AND mmheadrepo0_.BIZTRANSACTIONTYPEID = biztransac2_.BIZTRANSACTIONTYPEID
                 AND mmheadrepo0_.TRANSPORTERID = Transporter.PARTYID
                 AND mmheadrepo0_.PARTYID = accountrep5_.ACCOUNTID
                 AND mmheadrepo0_.PARTYBRANCHID = partybranc6_.PARTYBRANCHID
                 AND addressrep7_.OBJECTTYPEID = -1899999839
                 AND addressrep7_.OBJECTID = mmheadrepo0_.PARTYBRANCHID
                 AND addressrep7_.CITYID = cityreport8_.CITYID
                 AND addressrep7_.COUNTRYID = countryrep9_.COUNTRYID
                 AND mmdetailre1_.ITEMID = itemreport10_.ITEMID
                 AND itemreport10_.ITEMGROUPID = itemgroupr11_.ITEMGROUPID
                 and mmheadrepo0_.currencyid=currency.currencyid
                 and mmheadrepo0_.storeid=st.storeid
                 and mmdetailre1_.TRANSACTIONRATEUOMID=uom.uomid 
";
        /// <summary>
        /// Returns the charge rows of each document from TMMCHARGES, with the charge detail's
        /// nature and print flag and the formula's names. Each charge must match a charge detail
        /// and a formula, or it is left out. The transaction type table is joined only as a
        /// condition and adds no column, so a head whose type id finds no MBIZTRANSACTIONTYPE row
        /// returns no charges. DocumentDetailId comes from the charge row, which lets callers keep
        /// charges at line level apart from charges at head level. Appended filters can use
        /// mmheadrepo0_ and biztransac2_ in the same way as the other reports.
        /// </summary>
        public const string GET_MM_PACKINGSLIP_DETAIL_CHARGES_REPORT = @"select 
                mmheadrepo0_.DOCUMENTID as DocumentId,
                b.DocumentDetailId as DocumentDetailId,
                b.CALCULATEDVALUE as CalculatedValue,
                b.INPUTVALUE as InputValue,
                b.FORMULAID as FormulaId,
                c.CHARGENATURE as ChargeNature,
                
                d.FORMULANAME as FormulaName,
                d.PRINTINGNAME as PrintingName ,
                c.PRINTREQUIRED as PrintRequired 
              from  
                TMMHEAD mmheadrepo0_,TMMCHARGES b,MCHARGEDETAIL c,MFORMULA d,MBIZTRANSACTIONTYPE biztransac2_
              where 1=1
                and mmheadrepo0_.documentid=b.documentid
                and b.CHARGEDETAILID =c.CHARGEDETAILID 
                and biztransac2_.BIZTRANSACTIONTYPEID =mmheadrepo0_.BIZTRANSACTIONTYPEID 
                and b.FORMULAID =d.FORMULAID  
";
        /// <summary>
        /// One row per sales order line, for document heads whose transaction type has class
        /// -1799999905. The OUTER APPLY sums PLANNEDQUANTITY and counts pack numbers over the
        /// line's pack details of header type -1399999916. When a line has no pack detail, the
        /// aggregate returns nulls, and ISNULL turns them into 0. COUNT skips null PACKNUMBERID
        /// values, so Packs counts only details that name a pack. BalanceOrder is the ordered
        /// quantity less the planned quantity. For example, an order of 100 with 60 planned gives
        /// 40, and the same order with no packing gives 100. Over-packing gives a negative balance.
        /// OUTER APPLY and ISNULL are SQL Server syntax, so this query and the next one only run
        /// there. Line, item, SKU, party and party branch are inner joins, so a line missing any of
        /// them is not listed.
        /// </summary>
        public const string GET_SALE_ORDER_PACKINGSLIP_SUMMARY = @"select 
              A.DOCUMENTID as DocumentId,
              A.DOCUMENTNUMBER as DocumentNumber,
              A.DOCUMENTDATE as DocumentDate,
              F.PARTYID as PartyId,
              F.PARTYCODE as PartyCode,
              F.PARTYNAME as PartyName,
              G.PARTYBRANCHID as PartyBranchId,
              G.PARTYBRANCHCODE as PartyBranchCode,
              G.PARTYBRANCHNAME as PartyBranchName,
              B.SLNO as SlNo,
              D.ITEMID as ItemId,
              D.ITEMCODE as ItemCode,
              D.ITEMNAME as ItemName,
              E.SKUID as SKUId,
              E.SKUCODE as SKUCode,
              E.SKUNAME as SKUName,
              B.ACTUALQUANTITY as OrderQty,
              ISNULL(P.PLANNEDQUANTITY, 0) as PlannedPickQty,
              ISNULL(P.PACKS ,0) as Packs,
              B.ACTUALQUANTITY - ISNULL(P.PLANNEDQUANTITY,0) as BalanceOrder 
             FROM 
              TMMHEAD A,
              TMMDETAIL B
                   OUTER APPLY(SELECT SUM(PLANNEDQUANTITY) PLANNEDQUANTITY,
                                      COUNT(PACKNUMBERID ) PACKS FROM TPACKDETAIL IA WHERE DOCUMENTDETAILID= B.DOCUMENTDETAILID and IA.OBJECTHEADERTYPEID = -1399999916) P,  --Packing
              MBIZTRANSACTIONTYPE C,
              MITEM D,
              MSKU E,
              MPARTY F,
              MPARTYBRANCH G
             WHERE
              A.DOCUMENTID = B.DOCUMENTID
              AND A.BIZTRANSACTIONTYPEID = C.BIZTRANSACTIONTYPEID
              AND C.BIZTRANSACTIONCLASSID IN (-1799999905) 
              AND B.ITEMID = D.ITEMID
              AND B.SKUID = E.SKUID
              AND A.PARTYID = F.PARTYID
              AND A.PARTYBRANCHID = G.PARTYBRANCHID 
";
        /// <summary>
        /// Expands each sales order line from GET_SALE_ORDER_PACKINGSLIP_SUMMARY into one row per
        /// pack detail. The order totals from P (PlannedPickQty, Packs, BalanceOrder) are repeated
        /// on every pack row of a line. The PKD join is not restricted to a header type, but the
        /// TPACKING join is. A pack detail of another header type that shares the DOCUMENTDETAILID
        /// still makes a row, with null packing columns. The sinumber OUTER APPLY looks for the
        /// same pack number on a document whose transaction type has class -1799999904 and header
        /// type -1899997952. It returns every such row, so a pack found on two such documents
        /// repeats the line. When none is found, InvoiceNumber becomes an empty string. The apply
        /// names PKD, so it must stay after the PKD join in the chain. The lot comes from the pack
        /// number's LOTID, and packs without a lot show null LotNumber.
        /// </summary>
        public const string GET_SALE_ORDER_PACKINGSLIP_DETAIL = @"select 
              A.DOCUMENTID as DocumentId,
              A.DOCUMENTNUMBER as DocumentNumber,
              A.DOCUMENTDATE as DocumentDate,
              F.PARTYID as PartyId,
              F.PARTYCODE as PartyCode,
              F.PARTYNAME as PartyName,
              G.PARTYBRANCHID as PartyBranchId,
              G.PARTYBRANCHCODE as PartyBranchCode,
              G.PARTYBRANCHNAME as PartyBranchName,
              B.SLNO as SlNo,
              D.ITEMID as ItemId,
              D.ITEMCODE as ItemCode,
              D.ITEMNAME as ItemName,
              E.SKUID as SKUId,
              E.SKUCODE as SKUCode,
              E.SKUNAME as SKUName,
              B.ACTUALQUANTITY as OrderQty,
              ISNULL(P.PLANNEDQUANTITY, 0) as PlannedPickQty,
              ISNULL(P.PACKS ,0) as Packs,
              B.ACTUALQUANTITY - ISNULL(P.PLANNEDQUANTITY,0) as BalanceOrder,

              PK.PACKNUMBER as PackingNumber,
              PK.PACKINGDATE as PackingDate ,
              L.LOTNUMBER as LotNumber,
              PN.PACKNUMBER as PackNumber ,
              PN.STATUS as Status,
              PKD.PLANNEDQUANTITY as PlannedQuantity,
              PKD.REMARKS as Remarks,
             Isnull(sinumber.DocumentNumber, '') as InvoiceNumber
             FROM 
              TMMHEAD A,
              TMMDETAIL B
              OUTER APPLY(SELECT SUM(PLANNEDQUANTITY) PLANNEDQUANTITY, COUNT(PACKNUMBERID ) PACKS
                           FROM TPACKDETAIL IA WHERE DOCUMENTDETAILID= B.DOCUMENTDETAILID and IA.OBJECTHEADERTYPEID = -1399999916) P 
              LEFT OUTER JOIN TPACKDETAIL PKD ON(PKD.DOCUMENTDETAILID= B.DOCUMENTDETAILID)
              LEFT OUTER JOIN TPACKING PK ON(PKD.OBJECTID= PK.PACKINGID AND PKD.OBJECTHEADERTYPEID= -1399999916) 
              LEFT OUTER JOIN TPACKNUMBER PN ON(PKD.PACKNUMBERID= PN.PACKNUMBERID)
              outer apply(
              SELECT b.documentnumber ,
              a.*
              FROM   tpackdetail a,
              tmmhead b,
              mbiztransactiontype c
              WHERE a.packnumberid= PKD.PACKNUMBERID
              and b.biztransactiontypeid= c.biztransactiontypeid
              and c.biztransactionclassid= -1799999904
              and a.objectheadertypeid= -1899997952
              and a.objectheaderid= b.documentid) sinumber
              LEFT OUTER JOIN TLOT L ON(PN.LOTID= L.LOTID),
              MBIZTRANSACTIONTYPE C,
              MITEM D,
              MSKU E,
              MPARTY F,
              MPARTYBRANCH G
             WHERE
              A.DOCUMENTID = B.DOCUMENTID
              AND A.BIZTRANSACTIONTYPEID = C.BIZTRANSACTIONTYPEID
              AND C.BIZTRANSACTIONCLASSID IN (-1799999905) 
              AND B.ITEMID = D.ITEMID
              AND B.SKUID = E.SKUID
              AND A.PARTYID = F.PARTYID
              AND A.PARTYBRANCHID = G.PARTYBRANCHID
";
    }
}

/*
 * Holds, as string constants with no behaviour of their own, the SQL Server text that feeds
 * barcode labels. One label query starts from a document and the other from a packing, and both
 * yield one row per label that carries barcode, item, unit, organization unit, address, party and
 * document fields. Two shorter queries stand on their own: one lists the add-on field names for a
 * fixed entity id, and the other reads chosen add-on columns for one organization unit.
 */
using System.Data.SqlClient;
using TalraVia;
using System.Windows;



namespace TalraVia.Query.MM
{
   /// <summary>
   /// Holds only SQL text for barcode labels. Each ":name" token has to be replaced with a value
   /// before the text is sent to SQL Server, because SQL Server does not understand that
   /// placeholder form. The column aliases are the same in both label queries, so a reader can
   /// handle either result in the same way.
   /// </summary>
   public class BarCodeQueryBuilder
    {
       /// <summary>
       /// Returns label rows for one document, whose id must fill every :documentid token. The flag
       /// tokens feed tinyint variables, so they should be 0 or 1. A flag set to 1 drops its column
       /// from the mbarcode match; for example, with barcodeissku=1 a barcode for any SKU of the
       /// item matches. When no barcode row matches, BarCodeId falls back to -1 and the code and
       /// description to '*****' if any flag is 0. Otherwise it falls back to the item's own id,
       /// code and name. NumberTally repeats each line: for a line with an empty lot number whose
       /// item is neither batch stock nor unique batch, ACTUALQUANTITY 3 keeps n = 1, 2, 3, giving
       /// three labels.
       /// </summary>
       public const string LOAD_BARCODE_DATA =
           "--------------------- for checking purpose\r\n" +
           "declare @BarcodeisLot  as tinyint\r\n" +
           "declare @BarcodeisSKU  as tinyint\r\n" +
           "declare @BarcodeisBatch  as tinyint\r\n" +
           "declare @BarcodeisPack  as tinyint\r\n" +
           "declare @BarcodeisPacknumber  as tinyint\r\n" +
           "---these will be set in  DB level  -- (do we need category level? )\r\n" +
           "set @barcodeisLot =:barcodeislot\r\n" +
           "set @barcodeissku =:barcodeissku\r\n" +
           "set @barcodeispack =:barcodeispack\r\n" +
           "set @barcodeisPacknumber =:ispackknumber\r\n" +
           "select\r\n" +
            "isnull(bar.barcodeid,  case when @barcodeisLot =0 or @barcodeissku = 0 or @barcodeispack = 0  or @barcodeisPacknumber = 0 then -1 else item.itemid end )    BarCodeId,\r\n" +
            "isnull(bar.barcode,  case when @barcodeisLot =0 or @barcodeissku = 0 or @barcodeispack = 0  or @barcodeisPacknumber = 0 then '*****' else item.itemcode end )    BarCodeCode,\r\n" +
            "isnull(bar.description, case when @barcodeisLot =0 or @barcodeissku = 0 or @barcodeispack = 0  or @barcodeisPacknumber = 0 then '*****' else item.itemname end)    BarCodeDescription,\r\n" +

          "item.ITEMCODE as ItemCode,\r\n" +
          "item.ITEMNAME as ItemName,\r\n" +
          "item.ITEMID as ItemId,\r\n" +
          "item.ITEMSHORTNAME as ItemShortName,\r\n" +
          "item.ITEMDESCRIPTION as ItemDescription,\r\n" +
          "item.CATALOGUENUMBER as ItemCatalogueNumber,\r\n" +
          "case when (mmdetail.MRPRATE=0) then item.MRPRATE else mmdetail.MRPRATE end as ItemMRPRate,\r\n" +
          "sku.skuid as SKUId,\r\n" +
          "sku.SKUCODE as SKUCode,\r\n" +
          "sku.SKUNAME as SKUName,\r\n" +
          "CASE when  ((pa.packnumber IS NULL AND lotdetail.LOTNUMBER IS null) or lotdetail.lotnumber='NoBatch') and item.ISBATCHSTOCK=1 and item.ISUNIQUEBATCH=1 then mmdetail.ACTUALQUANTITY else\r\n" +
          "      CASE when  (pa.packnumber IS NULL AND lotdetail.LOTNUMBER IS not null ) and item.ISBATCHSTOCK=0 and item.ISUNIQUEBATCH=1 then lotdetail.GOODQUANTITY else\r\n" +
          "           CASE when  (pa.packnumber IS NOT NULL) then pa.QUANTITY else 1\r\n" +
          " end  end  end as Quantity,\r\n" +
          
          "itemgroup.ITEMGROUPCODE as ItemGroupCode,\r\n" +
          "itemgroup.ITEMGROUPNAME as ItemGroupName,\r\n" +
          "model.MODELCODE as ItemModelCode,\r\n" +
          "model.MODELNAME as ItemModelName,\r\n" +
          "color.COLORCODE as ItemColorCode,\r\n" +
          "color.COLORNAME as ItemColorName,\r\n" +
          "sizesetdetail.SIZEVALUE as ItemSizesetSize,\r\n" +
          "itembrand.ITEMBRANDCODE as ItemBrandCode,\r\n" +
          "itembrand.ITEMBRANDNAME as ItemBrandName,\r\n" +
          "pack.PACKCODE as PackCode,\r\n" +
          "pack.PACKCODE as PackName,\r\n" +
          "packdet.CONVERSIONFACTOR  as ConversionFactor,   --pcsperpack   ---changed\r\n" +
          "lotdetail.lotnumber as LotLotNumber,\r\n" +
          "lotdetail.LOTEXPIRYDATE as ExpiryDate,\r\n" +
          "mmdetail.PRODUCTDESCRIPTION as ProductDescription,\r\n" +
          "uom.UOMCODE as UOMCode,\r\n" +
          "uom.UOMNAME as UOMName,\r\n" +
          "uom.UOMID as UOMId,\r\n" +
          "mmhead.DOCUMENTDATE as DocumentDate,\r\n" +
          "item.LIFEINDAYS as LifeInDays,\r\n" +
          "company.COMPANYNAME as  CompanyName,  --newly added\r\n" +
          "addr.ADDRESSLINE1 as AddressLine1,  --newly added\r\n" +
          "addr.ADDRESSLINE2 as AddressLine2,  --newly added\r\n" +
          "cast(item.WEIGHT as double precision) as NetWeight , --newly added\r\n" +
          "OU.ORGANIZATIONUNITNAME as OUName,\r\n" +
          "OU.ORGANIZATIONUNITSHORTNAME as OUShortName,\r\n" +
          "mmhead.DOCUMENTNUMBER as DocumentNumber,\r\n" +
          "party.PartyName as PartyName,\r\n" +
          "mmhead.PARTYREFERENCENUMBER as PartyReferenceNumber,\r\n" +
          "mmhead.REFERENCENUMBER as ReferenceNumber,\r\n" +
          "cast(mmdetail.SLno as int) as SlNo,\r\n" +
          "mmhead.REMARKS as MMHeadRemarks,\r\n" +
          "mmdetail.REMARKS as MMDetailRemarks,\r\n" +

          "italias.ALIASITEMNAME as AliasItemName,\r\n" +
          "italias.ALIASITEMDESCRIPTION as AliasItemDescription,\r\n" +
          "italias.ALIASDRAWINGNUMBER as AliasItemDrawingNumber,\r\n" +
          "italias.ALIASCATALOGUENUMBER as AliasItemCataLogNumber,\r\n" +
          "italias.ALIASITEMGROUPID as AliasItemGroupId,\r\n" +
          "italiasgp.ITEMGROUPCODE as AliasItemGroupCode,\r\n" +
          "italiasgp.ITEMGROUPNAME as AliasItemGroupName,\r\n" +

          "pa.packnumber as PackNumberNumber,\r\n" +
          "cast(0 as int) as PackDetailSlNo,\r\n" +
          "cast(0 as decimal) as NumberOfPacks\r\n" +

          " from\r\n" +
          "TMMHEAD mmhead,\r\n" +
          "MPARTY party,\r\n" +
          "TMMDETAIL mmdetail\r\n" +
          "outer apply (\r\n" +
          "select  \r\n" +
          "    a.LOTID,a.LOTEXPIRYDATE,b.LOTDETAILID,a.LOTNUMBER,b.OBJECTHEADERID,b.OBJECTHEADERTYPEID,b.OBJECTID,b.OBJECTTYPEID,b.GOODQUANTITY\r\n" +
          " from\r\n" +
          "    TLOT a ,TLOTDETAIL b\r\n" +
          " where\r\n" +
          "    a.LOTID=b.LOTID\r\n" +
          " and b.OBJECTHEADERTYPEID=-1899997952\r\n" +
          " and b.OBJECTTYPEID=-1899997854\r\n" +
          "    and b.OBJECTHEADERID=mmdetail.DOCUMENTID\r\n" +
          " and b.OBJECTID=mmdetail.DOCUMENTDETAILID\r\n" +
          " and b.OBJECTHEADERID=mmdetail.DOCUMENTID\r\n" +
          " and b.OBJECTHEADERID= :documentid\r\n" +
          ") lotdetail\r\n" +
          " left outer join  tpacknumber pa on ( pa.lotid = lotdetail.lotid and pa.Quantity <> 0 and pa.packtype in ( 1,0) and pa.packnumber not like 'PAK%' )\r\n" +
          
           " Left outer join mbarcode bar on (\r\n" +
           " mmdetail.itemid=bar.itemid\r\n" +
            "  and (@barcodeissku=1 or mmdetail.skuid=bar.skuid)\r\n"+
            "  and (@barcodeispack=1 or mmdetail.packid=bar.packid)    \r\n" +
             "  and (@barcodeislot=1 or lotdetail.lotid=bar.lotid) \r\n" +
                 "        -- packnumber\r\n" +
          ")\r\n" +

          "LEFT OUTER JOIN MITEM item on( mmdetail.ITEMID=item.ITEMID)\r\n" +
          "LEFT OUTER JOIN MSKU sku on ( mmdetail.SKUID = sku.skuid)\r\n" +
          
          "LEFT OUTER JOIN MPACKSETDETAIL packdet on (mmdetail.PACKID=packdet.PACKID)\r\n" +
          "LEFT OUTER JOIN MPACKSET packset on (packset.PACKSETID=packdet.PACKSETID and  packset.PACKSETID=item.PACKSETID )\r\n" +
          "LEFT OUTER JOIN MPACK pack on (packdet.PACKID=pack.PACKID)\r\n" +

          "LEFT OUTER JOIN MITEMALIAS italias on (mmdetail.ITEMALIASID = italias.ITEMALIASID)\r\n" +
          "LEFT OUTER JOIN MITEMGROUP italiasgp on (italias.ALIASITEMGROUPID = italiasgp.ITEMGROUPID),\r\n" +

          "MUOM uom,\r\n" +
          "MITEMGROUP itemgroup,\r\n" +
          "MMODEL model,\r\n" +
          "MCOLOR color,\r\n" +
          "MSIZESETDETAIL sizesetdetail,\r\n" +
          "MITEMBRAND itembrand,\r\n" +
          "NumberTally num,\r\n" +
          "MCOMPANY company,  --newly added\r\n" +
          "MORGANIZATIONUNIT ou, --newly added\r\n" +
          "MADDRESS addr,--newly added\r\n" +
          "MORGANIZATIONUNITADDON ouaddon  --newly added\r\n" +
           "where 1=1\r\n" +

           "and mmhead.DOCUMENTID=mmdetail.DOCUMENTID\r\n" +
           "and mmhead.PARTYID=party.PARTYID\r\n" +
           "and mmdetail.ITEMID=item.ITEMID\r\n" +
           "and mmdetail.TRANSACTIONUOMID=uom.UOMID\r\n" +
           "and item.ITEMGROUPID=itemgroup.ITEMGROUPID\r\n" +
           "and item.MODELID=model.MODELID\r\n" +
           "and item.COLORID=color.COLORID\r\n" +
           "and item.SIZESETDETAILID=sizesetdetail.SIZESETDETAILID\r\n" +
           "and item.ITEMBRANDID=itembrand.ITEMBRANDID\r\n" +
          "and mmhead.OUID=ou.OUID  --newly added\r\n" +
          "and company.COMPANYID=ou.COMPANYID --newly added\r\n" +
          "and addr.OBJECTTYPEID=-1899999977 --(Organization Unit Entity Id) newly added\r\n" +
          "and addr.OBJECTID=mmhead.OUID  --newly added\r\n" +
          "and ouaddon.ORGANIZATIONUNITID=mmhead.OUID  --newly added\r\n" +
    
           "and num.n>=1\r\n" +

           "and \r\n"+
           "(\r\n" +
           "(num.n<=CASE when lotdetail.lotnumber = '' and item.ISBATCHSTOCK=0 and item.ISUNIQUEBATCH=0  then mmdetail.ACTUALQUANTITY  else 1  end)\r\n" +
           "or\r\n" +
           "(  (num.n<=CASE when  pa.packnumber = '' and ((item.ISBATCHSTOCK=1) OR (item.ISBATCHSTOCK=0 and item.ISUNIQUEBATCH<>0 )) then  ceiling(mmdetail.ACTUALQUANTITY/dbo.fnzerodiv(packdet.CONVERSIONFACTOR))   else 1  end))\r\n"+
           ") \r\n" +
           "--filter\r\n"+
           "and mmhead.documentid = :documentid\r\n";

       /// <summary>
       /// Lists the add-on field names stored for one fixed entity id. The result is a single
       /// column named DBObjectFieldsName.
       /// </summary>
       public const string GET_OU_ADDON_FIELDS = " SELECT FieldName as DBObjectFieldsName FROM  MADDONFIELDS where Entityid=-1398920702";
       /// <summary>
       /// :fields is replaced as plain text, not bound as a value. It must therefore be a
       /// comma-separated list of column names that exist in MORGANIZATIONUNITADDON, and it must
       /// not be empty, because the SELECT would then end in a stray comma. ORGANIZATIONUNITID is
       /// always returned first.
       /// </summary>
       public const string GET_OU_ADDON_BASED_ON_ID = "SELECT ORGANIZATIONUNITID,:fields from MORGANIZATIONUNITADDON WHERE ORGANIZATIONUNITID=:ouid\r\n";

       /// <summary>
       /// Returns label rows for one packing, chosen by :packingid, with the same flag tokens. Only
       /// the SKU and pack flags narrow the mbarcode match here, but all four still decide the
       /// '*****' or item fallback. Quantity comes straight from the pack detail row. The lot, pack
       /// code and conversion columns are NULL and ExpiryDate is the server's current time, so the
       /// row shape matches LOAD_BARCODE_DATA. PackDetailSlNo is the part of PACKNUMBER after the
       /// packing number and one separator character: packing 'P12' with pack 'P12-3' starts at 5
       /// for length 1, giving 3. Alias columns use the alias when ITEMALIASID isn't -1, else the
       /// pack detail item.
       /// </summary>
       public const string LOAD_BARCODE_DATA_BASED_PACKING =
          "--------------------- for checking purpose\r\n" +
          "declare @BarcodeisLot  as tinyint\r\n" +
          "declare @BarcodeisSKU  as tinyint\r\n" +
          "declare @BarcodeisBatch  as tinyint\r\n" +
          "declare @BarcodeisPack  as tinyint\r\n" +
          "declare @BarcodeisPacknumber  as tinyint\r\n" +
          "---these will be set in  DB level  -- (do we need category level? )\r\n" +
          "set @barcodeisLot =:barcodeislot\r\n" +
          "set @barcodeissku =:barcodeissku\r\n" +
          "set @barcodeispack =:barcodeispack\r\n" +
          "set @barcodeisPacknumber =:ispackknumber\r\n" +
          "select\r\n" +
           " isnull(bar.barcodeid,  case when @barcodeisLot = 0 or @barcodeissku = 0 or @barcodeispack = 0  or @barcodeisPacknumber = 0 then - 1 else item.itemid end)    as BarCodeId,\r\n" +
           " isnull(bar.barcode,  case when @barcodeisLot = 0 or @barcodeissku = 0 or @barcodeispack = 0  or @barcodeisPacknumber = 0 then '*****' else item.itemcode end)    BarCodeCode,\r\n" +
           " isnull(bar.description, case when @barcodeisLot = 0 or @barcodeissku = 0 or @barcodeispack = 0  or @barcodeisPacknumber = 0 then '*****' else item.itemname end)    BarCodeDescription,\r\n" +

         " item.ITEMCODE as ItemCode,\r\n" +
         " item.ITEMNAME as ItemName,\r\n" +
         " item.ITEMID as ItemId,\r\n" +
         " item.ITEMSHORTNAME as ItemShortName,\r\n" +
         " item.ITEMDESCRIPTION as ItemDescription,\r\n" +
         " item.CATALOGUENUMBER as ItemCatalogueNumber,\r\n" +
         " case when(mmdetail.MRPRATE= 0) then item.MRPRATE else mmdetail.MRPRATE end as ItemMRPRate,\r\n" +

         " pad.Quantity as Quantity,\r\n" +
         " itemgroup.ITEMGROUPCODE as ItemGroupCode,\r\n" +
         " itemgroup.ITEMGROUPNAME as ItemGroupName,\r\n" +
         " model.MODELCODE as ItemModelCode,\r\n" +
         " model.MODELNAME as ItemModelName,\r\n" +
         " color.COLORCODE as ItemColorCode,\r\n" +
         " color.COLORNAME as ItemColorName,\r\n" +
         " sizesetdetail.SIZEVALUE as ItemSizesetSize,\r\n" +
         " itembrand.ITEMBRANDCODE as ItemBrandCode,\r\n" +
         " itembrand.ITEMBRANDNAME as ItemBrandName,\r\n" +
         " NULL as PackCode,\r\n" +
         " NULL as PackName,\r\n" +
         " NULL as ConversionFactor,\r\n" +
         " NULL as LotLotNumber,\r\n" +
         " getdate() as ExpiryDate,\r\n" +
         " mmdetail.PRODUCTDESCRIPTION as ProductDescription,\r\n" +
         " uom.UOMCODE as UOMCode,\r\n" +
         " uom.UOMNAME as UOMName,\r\n" +
         " uom.UOMID as UOMId,\r\n" +
         " mmhead.DOCUMENTDATE as DocumentDate,\r\n" +
         " item.LIFEINDAYS as LifeInDays,\r\n" +
         " company.COMPANYNAME as  CompanyName,\r\n" +
         " addr.ADDRESSLINE1 as AddressLine1,\r\n" +
         " addr.ADDRESSLINE2 as AddressLine2,\r\n" +
         " cast(pa.NETWEIGHT as double precision) as NetWeight,\r\n" +
         " OU.ORGANIZATIONUNITNAME as OUName,\r\n" +
         " OU.ORGANIZATIONUNITSHORTNAME as OUShortName,\r\n" +
         " mmhead.DOCUMENTNUMBER as DocumentNumber,\r\n" +
         " party.PartyName as PartyName,\r\n" +
         " mmhead.PARTYREFERENCENUMBER as PartyReferenceNumber,\r\n" +
         " mmhead.REFERENCENUMBER as ReferenceNumber,\r\n" +
         " cast(mmdetail.SLno as int) as SlNo,\r\n" +
         " mmhead.REMARKS as MMHeadRemarks,\r\n" +
         " mmdetail.REMARKS as MMDetailRemarks,\r\n" +

         " case when mmdetail.ITEMALIASID<>-1 then ital.ALIASDRAWINGNUMBER else pakdtlitem.DRAWINGNUMBER end as  AliasItemDrawingNumber,\r\n" +
         " Case when mmdetail.ITEMALIASID<>-1 then ital.ALIASCATALOGUENUMBER else pakdtlitem.CATALOGUENUMBER end as AliasItemCataLogNumber,\r\n" +
         " case when mmdetail.ITEMALIASID<>-1 then ital.ALIASITEMNAME else pakdtlitem.ITEMNAME end as AliasItemName,\r\n" +
         " case when mmdetail.ITEMALIASID<>-1 then ital.ALIASITEMDESCRIPTION else pakdtlitem.ITEMDESCRIPTION end  as AliasItemDescription,\r\n" +
         " case when mmdetail.ITEMALIASID<>-1 then ital.ALIASITEMGROUPID else pakdtitemgroup.ITEMGROUPID end as AliasItemGroupId,\r\n" +
         " case when mmdetail.ITEMALIASID<>-1 then itemgroup.ITEMGROUPCODE else pakdtitemgroup.ITEMGROUPCODE end\tas AliasItemGroupCode,\r\n" +
         " case when mmdetail.ITEMALIASID<>-1 then itemgroup.ITEMGROUPNAME else pakdtitemgroup.ITEMGROUPNAME end\tas AliasItemGroupName,\r\n" +

         " pa.packnumber as PackNumberNumber,\r\n" +
         " cast( SUBSTRING (pk.PACKNUMBER,len(pk.packingnumber)+2,( len(pk.PACKNUMBER) - (len(pk.packingnumber)+1) ) ) as int) as PackDetailSlNo,\r\n" +
         " pk.numberofpacks as NumberOfPacks\r\n" +

          "  from\r\n" +
          " TPACKING pk,\r\n" +
          " TPACKNUMBER pa,\r\n" +
          " TPACKDETAIL pad,\r\n" +
          " TMMDETAIL mmdetail\r\n" +
        " left outer join mbarcode bar on( mmdetail.itemid= bar.itemid                                   and (@barcodeissku= 1 or mmdetail.skuid= bar.skuid)\r\n" +
                                       "                                  and(@barcodeispack= 1 or mmdetail.packid= bar.packid)\r\n" +
                                      "                               -- and(@barcodeislot= 1 or lotdetail.lotid= bar.lotid)\r\n" +
                                       "                               -- packnumber\r\n" +
        " ),\r\n" +
          " TMMHEAD mmhead,\r\n" +
          " MITEMALIAS ital,\r\n" +
          " MITEM item,\r\n" +
          " mitem pakdtlitem,\r\n" +
          " MITEMGROUP itemgroup,\r\n" +
          " mitemgroup pakdtitemgroup,\r\n" +
          " MMODEL model,\r\n" +
          " MCOLOR color,\r\n" +
          " MSIZESETDETAIL sizesetdetail,\r\n" +
          " MITEMBRAND itembrand,\r\n" +
          " MUOM uom,\r\n" +
          " MCOMPANY company,\r\n" +
          " MORGANIZATIONUNIT ou,\r\n" +
          " MADDRESS addr,\r\n" +
          " MORGANIZATIONUNITADDON ouaddon,\r\n" +
          " MPARTY party\r\n" +
           "  where\r\n" +
          " pk.PACKINGID = :packingid\r\n" +
          " and pk.PACKNUMBERID = pa.PACKNUMBERID\r\n" +
          " and pad.OBJECTHEADERTYPEID=-1399999916\r\n" +
          " and pad.OBJECTID = pk.packingid\r\n" +
          " and pad.itemid = pakdtlitem.itemid\r\n" +
          " and pakdtlitem.ITEMGROUPID = pakdtitemgroup.ITEMGROUPID\r\n" +
          " and pad.DOCUMENTDETAILID = mmdetail.DOCUMENTDETAILID\r\n" +
          " and mmdetail.DOCUMENTID = mmhead.DOCUMENTID\r\n" +
          " and mmdetail.TRANSACTIONUOMID= uom.UOMID\r\n" +
          " and mmdetail.DOCUMENTDETAILID <> -1\r\n" +
          " and mmdetail.ITEMALIASID = ital.ITEMALIASID\r\n" +
          " and ital.ITEMID = item.ITEMID\r\n" +
          " and ital.ALIASITEMGROUPID = itemgroup.ITEMGROUPID\r\n" +
          " and item.MODELID= model.MODELID\r\n" +
          " and item.COLORID= color.COLORID\r\n" +
          " and item.SIZESETDETAILID= sizesetdetail.SIZESETDETAILID\r\n" +
          " and item.ITEMBRANDID= itembrand.ITEMBRANDID\r\n" +
          " and mmhead.OUID= ou.OUID\r\n" +
          " and company.COMPANYID= ou.COMPANYID\r\n" +
          " and addr.OBJECTTYPEID= -1899999977 --(Organization Unit Entity Id)\r\n" +
          " and addr.OBJECTID= mmhead.OUID\r\n" +
          " and ouaddon.ORGANIZATIONUNITID= mmhead.OUID\r\n" +
          " and mmhead.PARTYID= party.PARTYID\r\n";


    }
}

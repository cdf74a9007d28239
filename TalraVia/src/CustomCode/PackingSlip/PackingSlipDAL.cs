/*
 * Builds report queries over movement documents, their lines, pack details, pack numbers, lots,
 * charges and sale orders, runs them through the generic frame DALs and returns lists of report
 * DTOs. Most report methods read their own option attributes out of the criteria and assemble a
 * fixed query string. Each then passes that string through a paired mapping method twice, first
 * with the screen criteria and then with LoginDTO.UserCriteriaDTO. The mapping methods hold only a
 * field-to-column table and hand the text to ApplyCriteria, so the query string is the only state
 * carried between calls. Where a method adds an ORDER BY or substitutes named parameters, it does
 * so after all filtering, and execution comes last.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.PackingSlip;
namespace TalraVia.CustomCode.PackingSlip
{
/// <summary>
/// Lists dispatch packing slips. Movement lines are joined to their pack details and pack numbers,
/// with party branch address and item group.
/// </summary>
public class PackingSlipDAL:IPackingSlipDAL{  public List<PackingSlipDTO>GetPackingSlip(CriteriaDTO CriteriaDTO,LoginDTO LoginDTO){IGenericFrameDAL GenericDAO=new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
// Hql is rebuilt in full on the next line. The try wraps query building, both criteria passes and
// execution. The finally drops the local DAL reference on every exit, whether the method returns
// or rethrows. GetPackingSlip only reads, through GetDistinctFieldsFromEachTableQuery, and issues
// no Commit or Rollback of its own.
try{string Hql=" ";
// The query is written against entity names such as MMHeadReport and PackDetailReport and their
// property paths, for example mmhead.BIZTransactionType.Id, rather than against table columns.
// Every pairing is a WHERE equality, so each one acts as an inner join. A line with no pack
// detail, or a branch with no address row of the fixed ObjectTypeId, gives no row. A line packed
// into three pack numbers gives three rows, so a document with two such lines gives six. The
// leading 1=1 lets every condition, fixed or appended later, begin with "and".
Hql="Select \r\n"+
                "   mmhead.Id as DocumentId,\r\n"+
                "   mmhead.BIZTransactionType.Id as BIZTransactionTypeId,\r\n"+
                "   biztransactiontype.Code as BIZTransactionTypeCode,\r\n"+
                "   biztransactiontype.Name as BIZTransactionTypeName,\r\n"+
                "   mmhead.OrganizationUnit.Id as OrganizationUnitId,\r\n"+
                "   ou.Code as OrganizationUnitCode,\r\n"+
                "   ou.Name as OrganizationUnitName,\r\n"+
                "   mmhead.PeriodId as PeriodId,\r\n"+
                "   period.Code as PeriodCode,\r\n"+
                "   period.Name as PeriodName,\r\n"+
                "   mmhead.DocumentDate as DocumentDate,\r\n"+
                "   mmhead.DocumentNumber as DocumentNumber,\r\n"+
                "   mmhead.ReferenceNumber as ReferenceNumber,\r\n"+
                "   mmhead.ReferenceDate as ReferenceDate,\r\n"+
                "   mmhead.Party.Id as PartyId,\r\n"+
                "   account.Code as AccountCode,\r\n"+
                "   account.Name as AccountName,\r\n"+
                "   mmhead.PartyBranch.Id as PartyBranchId,\r\n"+
                "   partybranch.Code as PartyBranchCode,\r\n"+
                "   partybranch.Name as PartyBranchName,\r\n"+
                "   partybranch.ShortName as PartyBranchShortName,\r\n"+
                "   address.Id as AddressId,\r\n"+
                "   address.Line1 as AddressLine1,\r\n"+
                "   address.Line2 as AddressLine2,\r\n"+
                "   address.Line3 as AddressLine3,\r\n"+
                "   address.Line4 as AddressLine4,\r\n"+
                "   address.Line5 as AddressLine5,\r\n"+
                "   address.City.Id as CityId,\r\n"+
                "   city.Code as CityCode,\r\n"+
                "   city.Name as CityName,\r\n"+
                "   address.Country.Id as CountryId,\r\n"+
                "   country.Code as CountryCode,\r\n"+
                "   country.Name as CountryName,\r\n"+
                "   address.Phone as Phone,\r\n"+
                "   address.Mobile as Mobile,\r\n"+
                "   address.Fax as Fax,\r\n"+
                "   address.Web as Web,\r\n"+
                "   address.Mail as Mail,\r\n"+
                "   address.VATTINNumber as VATTINNumber,\r\n"+
                "   address.VATCSTNumber as VATCSTNumber,\r\n"+
                "   address.PAN as PAN,\r\n"+
                "   address.TAN as TAN,\r\n"+
                "   address.ServiceTaxNumber as ServiceTaxNumber,\r\n"+
                "   mmhead.PartyReferenceNumber as PartyReferenceNumber,\r\n"+
                "   mmhead.PartyReferenceDate as PartyReferenceDate,\r\n"+
                "   mmhead.Vehicle.Id as VehicleId,\r\n"+
                "   mmhead.Vehicle.Number as VehicleNumber,\r\n"+
                "   mmhead.SpecialInstruction as SpecialInstruction,\r\n"+
                "   mmhead.DeliveryInstructions as DeliveryInstructions,\r\n"+
                "   mmdetail.Item.Id as ItemId,\r\n"+
                "   item.Code as ItemCode,\r\n"+
                "   item.Name as ItemName,\r\n"+
                "   item.ItemGroup.Id as ItemGroupId,\r\n"+
                "   itemgroup.Code as ItemGroupCode,\r\n"+
                "   itemgroup.Name as ItemGroupName,\r\n"+
                "   packdetail.PackNumberId as PackNumberId,\r\n"+
                "   packnumber.Number as PackNumber,\r\n"+
                "   packnumber.GrossWeight as GrossWeight,\r\n"+
                "   packnumber.NetWeight as NetWeight,\r\n"+
                "   packdetail.GrossWeight as PackDetailGrossWeight,\r\n"+
                "   packdetail.NetWeight as PackDetailNetWeight,\r\n"+
                "   packdetail.ExciseSlno as PackDetailExciseSlno\r\n"+
                " from \r\n"+
                "   MMHeadReport mmhead,MMDetailReport mmdetail,\r\n"+
                "   BIZTransactionTypeReport biztransactiontype,\r\n"+
                "   OrganizationUnitReport ou,PeriodReport period,\r\n"+
                "   AccountReport account,PartyBranchReport partybranch,\r\n"+
                "   AddressReport address,CityReport city,CountryReport country,\r\n"+
                "   ItemReport item,ItemGroupReport itemgroup,PackDetailReport packdetail,\r\n"+
                "   PackNumberReport packnumber\r\n"+ 
                " where 1=1 \r\n"+
                "   and mmhead.Id = mmdetail.DocumentId\r\n"+                 
                "   and mmhead.BIZTransactionType.Id = biztransactiontype.Id\r\n"+
                "   " +
                "   and mmhead.OrganizationUnit.Id = ou.Id\r\n"+
                "   and mmhead.PeriodId = period.Id\r\n"+
                "   and mmhead.Party.Id = account.Id\r\n"+
                "   and mmhead.PartyBranch.Id = partybranch.Id\r\n"+
                "   and address.ObjectTypeId = -1899999839 \r\n"+
                "   and address.ObjectId = mmhead.PartyBranch.Id\r\n"+
                "   and address.City.Id = city.Id\r\n"+
                "   and address.Country.Id = country.Id\r\n"+
                "   and mmdetail.Item.Id = item.Id\r\n"+
                "   and item.ItemGroup.Id = itemgroup.Id\r\n"+
                "   and packdetail.ObjectHeaderType.Id = -1899997952 \r\n"+
                "   and packdetail.ObjectType.Id = -1899997854\r\n"+
                "   and packdetail.ObjectHeaderId = mmhead.Id\r\n"+
                "   and packdetail.ObjectId = mmdetail.Id\r\n"+
                "   and packdetail.PackNumberId = packnumber.Id\r\n";
// The screen criteria are applied first, then the user's own criteria. Both end up as extra AND
// conditions.
Hql=ApplyGetPackingSlip(Hql,CriteriaDTO,LoginDTO);
// LoginDTO must be non-null because its UserCriteriaDTO property is read directly. This second
// pass reuses the map in ApplyGetPackingSlip, so the user's standing filters use the same field
// names as the screen, and both sets of conditions apply together.
Hql=ApplyGetPackingSlip(Hql,LoginDTO.UserCriteriaDTO,LoginDTO);
// A paging value of -1 in both arguments asks for all rows. Distinct rows are returned.
List<PackingSlipDTO>PackingSlipDTOList=GenericDAO.GetDistinctFieldsFromEachTableQuery<PackingSlipDTO>(Hql,LoginDTO,-1,-1,null);
// The list is returned as GetDistinctFieldsFromEachTableQuery built it. An exception from any step
// above reaches the caller through the catch, and the finally runs either way.
return PackingSlipDTOList;}catch(Exception Ex){throw Ex;}finally{GenericDAO=null;}}
/// <summary>
/// Turns criteria into conditions on GetPackingSlip's entity query by pairing each criteria field
/// name with a property path there, such as mmhead.BIZTransactionType.BIZTransaction.Id or
/// item.ItemGroup.Id. These paths use the aliases mmhead, mmdetail, biztransactiontype, item and
/// packnumber from that query, so the map fits that query alone and not the raw-SQL statements
/// elsewhere in the class. The helper is created per call and cleared in the finally, so nothing
/// carries over between the screen pass and the user pass.
/// </summary>
public string ApplyGetPackingSlip(string Hql,CriteriaDTO CriteriaDTO,LoginDTO LoginDTO){ICommonFunctionFrameDAL ObjCommonDAL=new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
// With null criteria the query text is returned unchanged. Each pair maps a criteria field name to
// the query column it filters.
try{if(CriteriaDTO!=null){string[,] FieldAndColumnArray =new string[,]
{
               {"BizTransactionId","mmhead.BIZTransactionType.BIZTransaction.Id"},
               {"BIZTransactionTypeId","mmhead.BIZTransactionType.Id"},
               {"BIZTransactionClassId","biztransactiontype.BIZTransactionTypeClass.Id"},
               {"BIZTransactionSubClassId","biztransactiontype.BIZTransactionTypeSubClass.Id"},
               {"OUId","mmhead.OrganizationUnit.Id"},
               {"PartyId","mmhead.Party.Id"},
               {"PartyBranchId","mmhead.PartyBranch.Id"},
               {"PeriodId","mmhead.PeriodId"},
               {"PeriodFromDate","mmhead.DocumentDate"},
               {"PeriodToDate","mmhead.DocumentDate"},
               {"ItemId","mmdetail.Item.Id"},
               {"ItemGroupId","item.ItemGroup.Id"},
               {"PackNumber","packnumber.Number"},
               {"FromDocumentNumber","mmhead.DocumentNumber"},
               {"ToDocumentNumber","mmhead.DocumentNumber"}
}; 
// Both From and To entries map to the same column, so a range filter becomes two bounds on that
// column.
Hql=ObjCommonDAL.ApplyCriteria(Hql,FieldAndColumnArray,CriteriaDTO,LoginDTO); }
return Hql;}catch(Exception Ex){throw Ex;}finally{ObjCommonDAL=null;}}


/// <summary>
/// Builds the packing detail report from raw SQL. FirstNumber and MaxResult are accepted, but the
/// query is run for all rows.
/// </summary>
public List<PackingSlipReportDTO>GetPackingSlipDetail( int FirstNumber, int MaxResult,CriteriaDTO CriteriaDTO,LoginDTO LoginDTO,bool Count=false)
{IGenericLazyLoadingFrameDAL GenericDAL =null;
// The DAL is created inside the try. If the constructor itself fails, GenericDAL is still null and
// the catch skips Rollback. Any later failure finds it assigned and rolls it back before
// rethrowing.
try{GenericDAL=new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);

// This helper serves only the named-parameter step further down. ApplyGetPackingSlipDetail creates
// its own helper for the criteria passes.
ICommonFunctionFrameDAL ObjCommonDAL=new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
string Sql = "";
// PackType defaults to 1 when the criteria carry no "packtype" attribute. The value is bound to
// :packtype only after the criteria have been applied.
int PackType=1;

// When criteria are present, every section's AttributesCriteriaList must be non-null, and every
// attribute needs a FieldName, because ToLower is called on it. Example: PackType "0" in section 0
// and PACKTYPE "2" in section 1 leave PackType at 2. A value of "x" makes Convert.ToInt32 throw a
// FormatException. Because the DAL already exists at this point, the catch rolls it back before
// rethrowing.
if(CriteriaDTO!=null){
    // Every section is scanned, and a later "packtype" attribute overrides an earlier one. The
    // name match ignores case.
    for(int i=0;i<CriteriaDTO.SectionCriteriaList.Count;i++)
    {for(int j=0;j<CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count;j++)
    {if(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower()=="packtype".ToLower()){
    // Convert.ToInt32 throws if the value is non-numeric. It returns 0 for a null value.
    PackType=Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);}}}}

// Only lot detail, lot and item stock are outer-joined. A pack row without lots or stock still
// appears, with null lot and bin columns, and one pack detail with two lot detail rows appears
// twice. Every other table is matched through WHERE equalities and acts as an inner join, so a
// pack number with no bin row, or an item with no duty tariff row, drops out. When
// packdetail.DOCUMENTDETAILID is -1, the CASE takes the party branch from the pack detail;
// otherwise it takes it from the movement head. The next condition also ties that branch to the
// head.
Sql =

    "select \r\n"+
    "    packing.PACKINGID as PackingId, \r\n"+
    "    packing.PACKINGNUMBER  as PackingPackingNumber, \r\n"+
    "    packing.PACKINGDATE as PackingPackingDate, \r\n"+
    "    packing.REFERENCENUMBER as PackingReferenceNumber, \r\n"+
    "    packing.REFERENCEDATE  as PackingReferenceDate, \r\n"+
    "    packing.PACKDIMENSION as PackDimension, \r\n"+
    "    packing.TOTALNETWEIGHT as PackingTotalNetWeight, \r\n"+
    "    packing.TOTALGROSSWEIGHT as PackingTotalGrossWeight, \r\n"+
    "    packing.TAREWEIGHT as TareWeight, \r\n"+
    "    packing.Remarks as Remarks, \r\n"+
    "    packdetail.PARTYBRANCHID as PartyBranchId, \r\n"+
    "    pb.PARTYBRANCHCODE as PartyBranchCode, \r\n"+
    "    pb.PARTYBRANCHNAME as PartyBranchName, \r\n"+
    "    pb.PARTYBRANCHSHORTNAME as PartyBranchShortName, \r\n"+
    "    pb.PARTYID as PartyId, \r\n"+
    "    pbadd.ADDRESSLINE1 as AddressLine1, \r\n"+
    "    pbadd.ADDRESSLINE2 as AddressLine2, \r\n"+
    "    pbadd.ADDRESSLINE3 as AddressLine3, \r\n"+
    "    pbadd.ADDRESSLINE4 as AddressLine4, \r\n"+
    "    pbadd.ADDRESSLINE5 as AddressLine5, \r\n"+
    "    pbadd.PHONE as Phone, \r\n"+
    "    pbadd.MOBILE as Mobile, \r\n"+
    "    pbadd.FAX as Fax, \r\n"+
    "    pbadd.WEB as Web, \r\n"+
    "    pbadd.MAIL as Mail, \r\n"+
    "    pbadd.GSTIN as GSTIN, \r\n"+
    "    pbadd.ZIPCODE as ZipCode, \r\n"+
    "    region.REGIONCODE as RegionCode,\r\n"+
    "    region.REGIONNAME as RegionName, \r\n"+
    "    city.CITYCODE as CityCode, \r\n"+
    "    city.CITYNAME as CityName, \r\n"+
    "    s.STATECODE as StateCode,\r\n"+
    "    s.STATENAME as StateName,\r\n"+
    "    country.COUNTRYCODE as CountryCode, \r\n"+
    "    country.COUNTRYNAME as CountryName, \r\n"+
    "    pbadd.VATTINNUMBER as VATTINNumber, \r\n"+
    "    pbadd.VATCSTNUMBER as VATCSTNumber, \r\n"+
    "    biztype.BIZTRANSACTIONTYPEID as BIZTransactionTypeId, \r\n"+
    "    biztype.BIZTRANSACTIONTYPECODE as BIZTransactionTypeCode, \r\n"+
    "    biztype.BIZTRANSACTIONTYPENAME as BIZTransactionTypeName, \r\n"+
    "    biztype.DISPLAYNAME as BIZTransactionDisplayName,\r\n"+
    "    packdetail.ITEMID as ItemId, \r\n"+
    "    item.ITEMCODE as ItemCode, \r\n"+
    "    item.ITEMNAME as ItemName, \r\n"+
    "    item.ITEMDESCRIPTION as ItemDescription, \r\n"+
    "    packdetail.SLNO as PackDetailSlNo, \r\n"+
    "    packnumber.PACKNUMBER as PackNumberNumber, \r\n"+
    "    packnumber.QUANTITY as PackNumberQuantity, \r\n"+
    "    packnumber.NETQUANTITY as PackNumberNetQuantity, \r\n"+
    "    packnumber.GROSSWEIGHT as PackNumberGrossWeight, \r\n"+
    "    packnumber.NETWEIGHT as PackNumberNetWeight, \r\n"+
    "    packdetail.QUANTITY as PackDetailQuantity, \r\n"+
    "    packdetail.GROSSWEIGHT as PackDetailGrossWeight, \r\n"+
    "    packdetail.NETWEIGHT as PackDetailNetWeight, \r\n"+
    "    mmhead.DocumentId as DocumentId, \r\n"+
    "    mmhead.DOCUMENTNUMBER as Number, \r\n"+
    "    mmhead.DocumentDate as DocumentDate,\r\n"+
    "    mmhead.ReferenceNumber as ReferenceNumber,\r\n"+
    "    mmhead.ReferenceDate as ReferenceDate,\r\n"+
    "    mmhead.PartyReferenceNumber as PartyReferenceNumber,\r\n"+
    "    mmhead.PartyReferenceDate as PartyReferenceDate,\r\n"+
    "    mmhead.TOTALPACKS as TotalPacks, \r\n"+
    "    mmdetail.TRANSACTIONACTUALQUANTITY as Quantity, \r\n"+
    "    mmdetail.RATEFC as RateFC,\r\n"+
    "    mmdetail.ITEMBASICVALUEFC as ItemBasicValueFC,\r\n"+
    "    itemalias.ITEMALIASID as AliasId, \r\n"+
    "    itemalias.ALIASITEMNAME as AliasName, \r\n"+
    "    itemalias.ALIASITEMDESCRIPTION as AliasDescription, \r\n"+
    "    itemalias.ALIASCATALOGUENUMBER as AliasCatalogueNo, \r\n"+
    "    itemalias.ALIASDRAWINGNUMBER as AliasDrawingNo, \r\n"+
    "    itemalias.QUANTITYPER as AliasQtyPer, \r\n"+
    "    itemgroup.ITEMGROUPCODE as AliasGroupCode, \r\n"+
    "    itemgroup.ITEMGROUPNAME as AliasGroupName, \r\n"+
    "    uom.UOMID as UOMId, \r\n"+
    "    uom.UOMCODE as UOMCode,\r\n"+
    "    uom.UOMNAME as UOMName,\r\n"+
    "    lot.LOTNUMBER as LotNumber,\r\n"+
    "    lot.LOTEXPIRYDATE as LotExpiryDate,\r\n"+
    "    lotdetail.Quantity as LotQuantity,\r\n"+
    "    \r\n"+
    "    stock.binnumber as BinNumber,\r\n"+
    "    packing.Status as PackingStatus,\r\n"+
    "    ROW_NUMBER() OVER(PARTITION BY packnumber.skuid order by packnumber.skuid) AS SKUSlNo,\r\n"+
    "    packnumber.SKUID AS SKUId,\r\n"+
    "    sku.SKUCODE as SKUCode,\r\n"+
    "    sku.skuname as SKUName,\r\n"+
    "    packnumber.BINID as PackNumberBinId,\r\n"+
    "    bn.BINNUMBER as PackNumberBinNumber,\r\n"+
    "    bn.WAREHOUSEID as WareHouseId,\r\n"+
    "    solvofen.DUTYTARIFFCODE as SOLVOFENCode,\r\n"+
    "    solvofen.DUTYTARIFFNAME as SOLVOFENName\r\n"+

    "    from \r\n"+
    "    TPACKING packing, \r\n"+
    "    TPACKDETAIL packdetail\r\n"+
    "    left outer join TLOTDETAIL lotdetail on (lotdetail.objectid=packdetail.documentdetailid and lotdetail.OBJECTHEADERID = packdetail.OBJECTHEADERID )\r\n"+
    "    left outer join TLOT lot on (lot.lotid=lotdetail.lotid), \r\n"+
    "    MPARTYBRANCH pb, MITEM item, \r\n"+
    "    MADDRESS pbadd, MREGION region, \r\n"+
    "    MCOUNTRY country, MCITY city, \r\n"+
    "    TPACKNUMBER packnumber, \r\n"+
    "    MBIZTRANSACTIONTYPE biztype, \r\n"+
    "    TMMDETAIL mmdetail\r\n"+
    "    left outer join MITEMSTOCK stock on (stock.itemid=mmdetail.itemid and stock.skuid=mmdetail.skuid and mmdetail.storeid=stock.storeid),\r\n"+
    "    TMMHEAD mmhead, \r\n"+
    "    MITEMALIAS itemalias, \r\n"+
    "    MITEMGROUP itemgroup, \r\n"+
    "    MUOM uom ,MState s,\r\n"+
    "    MSKU sku,MBIN bn,MDUTYTARIFF solvofen\r\n"+
     " where 1=1 \r\n" +
    "    and packing.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID \r\n"+                
                  
    "    and packdetail.OBJECTHEADERTYPEID=-1399999916 \r\n"+
            
    "    and  packing.PACKINGID = packdetail.objectid \r\n"+
     "     -- packing.PACKNUMBERID = case when :packtype=0 then packdetail.objectid else packdetail.PACKNUMBERID end \r\n"+

    "    and case when packdetail.DOCUMENTDETAILID=-1 then packdetail.PARTYBRANCHID else mmhead.PARTYBRANCHID end=pb.PARTYBRANCHID \r\n"+
    "    and pb.PARTYBRANCHID=mmhead.PARTYBRANCHID \r\n"+
    "    and pb.DEFAULTADDRESSID=pbadd.ADDRESSID \r\n"+
    "    and pbadd.STANDARDREGIONID=region.REGIONID \r\n"+
    "    and pbadd.COUNTRYID=country.COUNTRYID \r\n"+
    "    and pbadd.CITYID=city.CITYID \r\n"+
    "    and pbadd.STATEID=s.STATEID\r\n"+
    "    and packdetail.ITEMID=item.ITEMID \r\n"+

    "    and packnumber.PACKNUMBERID=packdetail.PACKNUMBERID \r\n"+
    "    and packdetail.DOCUMENTDETAILID=mmdetail.DOCUMENTDETAILID \r\n"+
    "    and mmdetail.DOCUMENTID=mmhead.DOCUMENTID \r\n"+
    "    and mmdetail.ITEMALIASID=itemalias.ITEMALIASID \r\n"+
    "    and itemalias.ALIASITEMGROUPID=itemgroup.ITEMGROUPID \r\n"+
    "    and mmdetail.TRANSACTIONUOMID=uom.UOMID \r\n"+
     "    and packnumber.SKUID = sku.skuid \r\n" +
    "     and packnumber.BINID = bn.BINID \r\n"+
    "    and item.GSTTARIFFID=solvofen.DUTYTARIFFID \r\n";

// Screen criteria are applied first, then the user's own criteria. Both are appended as further
// AND conditions to the same WHERE.
Sql=ApplyGetPackingSlipDetail(Sql,CriteriaDTO,LoginDTO);
// Reading UserCriteriaDTO here needs a non-null LoginDTO. ApplyGetPackingSlipDetail's map is
// written for this raw-SQL statement and its aliases, not for GetPackingSlip's entity query.
Sql=ApplyGetPackingSlipDetail(Sql,LoginDTO.UserCriteriaDTO,LoginDTO);                                                           
// The named parameter is substituted after the criteria are applied, so a ":packtype" token from
// either source is also replaced.
string[]ArrayVariableName=new string[]{"packtype"};
object[]ArrayValue=new object[]{PackType};
    Sql = ObjCommonDAL.ChangedByNamedParam(Sql,ArrayVariableName,ArrayValue);

// Rows are ordered by the bin of each pack number. The SKU serial is computed separately per SKU
// inside the statement.
Sql+=" order by bn.BINNUMBER";
List<PackingSlipReportDTO>PackingSlipReportDTOList;

// The connection is committed on success and rolled back by the catch if the query throws.
if(Count==false){PackingSlipReportDTOList=GenericDAL.ExceuteSelectQuery<PackingSlipReportDTO>(Sql,LoginDTO,-1,-1,null);
GenericDAL.Commit();
return PackingSlipReportDTOList;}else{List<PackingSlipReportDTO>PackingSlipReportDTOList1=new List<PackingSlipReportDTO>();
PackingSlipReportDTO grid = new PackingSlipReportDTO();     
int num = 0;                 

grid.NumberOfRecords=num;       
PackingSlipReportDTOList1.Add(grid); 
GenericDAL.Commit();                       
        return PackingSlipReportDTOList1; }
        }catch(Exception ex){if(GenericDAL!=null){GenericDAL.Rollback();}throw ex;}finally{GenericDAL =null;}}



/// <summary>
/// This map is used only for the packing detail SQL. Its column names match the aliases in that
/// statement (packing, packdetail, mmdetail, mmhead, biztype).
/// </summary>
public string ApplyGetPackingSlipDetail(string Sql,CriteriaDTO CriteriaDTO,LoginDTO LoginDTO)
{ICommonFunctionFrameDAL ObjCommonDAL=new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
// When CriteriaDTO is null the map is never built and the text is returned as given. This makes
// the user-criteria pass in GetPackingSlipDetail a no-op for users without standing filters.
try{if(CriteriaDTO!=null){
string[,] FieldAndColumnArray =new string[,]
{
               {"FromDocumentId","packing.packingId"},
               {"ToDocumentId","packing.packingId"},
               {"BizTransactionId","packing.BizTransactionId"},
               {"BIZTransactionTypeId","packing.BIZTransactionTypeId"},
               {"BIZTransactionClassId","biztype.BIZTransactionClassId"},
               {"BIZTransactionSubClassId","biztype.BIZTransactionSubClassId"},
               {"PeriodFromDate","packing.PackingDate"},
               {"PeriodToDate","packing.PackingDate"},
               {"ToDocumentNumber","packing.PackingNumber"},
               {"FromDocumentNumber","packing.PackingNumber"},
               {"StockPostType","mmdetail.StockPostType"},
               {"ItemId","packdetail.ItemId"},
               {"DocumentId","mmhead.DocumentId"},
};         
Sql=ObjCommonDAL.ApplyCriteria(Sql,FieldAndColumnArray,CriteriaDTO,LoginDTO); }return Sql;}catch(Exception ex){throw ex;}finally{ObjCommonDAL=null;}}


/// <summary>
/// Options are read from the first criteria section. The report shape and query text depend on
/// ReportType and GrpType, and Count selects the count(*) form.
/// </summary>
public List<MMPackingSlipReportDTO>GetMMWithPackingDetails( int FirstNumber, int MaxResult,CriteriaDTO CriteriaDTO,LoginDTO LoginDTO,bool Count=false)
{ICommonFunctionFrameDAL ObjCommonDAL=new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
IGenericLazyLoadingFrameDAL GenericDAL =null;
try{

string Hql = " ";
// ReportType starts at 1, so a request without a reporttype attribute takes the non-zero path.
// That path uses the default lot-info statement unless GrpType is 3 or 4, filters through
// GetMMWithPackingWODetails and runs no charge query.
int ReportType = 1;
// GrpType starts at 0. Under report type 0 this picks the per-pack-detail statement. Under other
// report types 0 is neither 3 nor 4, so the default lot-info statement stays in place.
int GrpType = 0;
// ItemSelection starts at 1, and only an explicit itemselection of 0 makes ItemId mandatory in the
// check after the loop. Apart from that check, its value only goes to the named-parameter step.
int ItemSelection = 1;
// ItemId is read for validation and for the named-parameter step. The item filter on the rows
// themselves comes from the ItemId entry in the criteria maps, not from this variable.
string ItemId="";
// OUGroupId holds the comma-separated group list as it was sent. It is reduced to its numeric
// entries only when the organization-unit subquery is appended.
string OUGroupId="";
// LotNumber is used as a substring pattern in a LIKE condition on the lot alias, not as an exact
// match.
string LotNumber ="";
// LotTracking starts as "1". Only the exact text "0" turns on the item-or-lot requirement, the
// not-null lot condition and lot-first ordering. Values such as " 0" or "false" leave all three
// off.
string LotTracking="1";


// Criteria are required here, unlike the other report methods. Only the first section's attributes
// are read below, so options placed in later sections are ignored.
if(CriteriaDTO==null){throw new NotFoundException(ExceptionMessages.UNID0077);}
    // An empty SectionCriteriaList makes the [0] index throw before any option is read, and the
    // first section's attribute list must be non-null. Each attribute is tested against all seven
    // names in turn. If a name appears twice in that section, the later attribute's value is the
    // one kept.
    for(int j=0;j<CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count;j++)
    {
    // Names match regardless of case, so ReportType, REPORTTYPE and reporttype all set the report
    // type.
    if(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower()=="reporttype".ToLower()){
    // Convert.ToInt16 narrows to the range -32768 to 32767. "0" gives 0, "40000" throws an
    // OverflowException, and non-numeric text throws a FormatException. Only 0 is tested later,
    // and any other value takes the default path.
    ReportType=Convert.ToInt16(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue);}
    
    // grouptype chooses among the statement variants: 0 or 1 under report type 0, and 3 or 4 as
    // overrides under any other report type.
    if(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower()=="grouptype".ToLower()){
    // Converted the same way as ReportType, with the same range and failure cases. When Count is
    // true, the value also picks which count(*) text is built.
    GrpType=Convert.ToInt16(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue);}
    
    // itemselection is read only for the item check after the loop. It narrows no rows by itself.
    if(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower()=="itemselection".ToLower()){
    // Example: itemselection "0" with no itemid attribute in the first section throws
    // NotFoundException with UNID0182 once the loop ends.
    ItemSelection=Convert.ToInt16(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue);}
    
    // An itemid placed in a later section is not seen here. The item check can therefore fail even
    // when an item filter is present in another section and would reach the query through the
    // maps.
    if(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower()=="itemid".ToLower()){
    // Convert.ToString keeps the text form. The checks after the loop only need to know whether a
    // value was supplied.
    ItemId=Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue);}
                                        
    // ougroupid carries one id or a comma-separated list of ids, matching the splitting done
    // further down.
    if(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower()=="ougroupid".ToLower()){
    // Kept unparsed here. The raw text is passed to the named-parameter step, while only its
    // numeric entries reach the IN list.
    OUGroupId=Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue);}

    // lotnumber is separate from the LotId criteria field. It filters by lot text through LIKE,
    // while LotId in the maps filters lot detail by id.
    if(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower()=="lotnumber".ToLower()){
    // Example: lotnumber "B12" later adds: and lot.lotnumber like '%B12%'. This matches B12, AB123
    // and any other lot number containing B12.
    LotNumber=Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue);}

    // lottracking "0" drives three later steps: the item-or-lot check right after this loop, the
    // lot.lotnumber is not null condition, and the lot-first ORDER BY.
    if(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower()=="lottracking".ToLower()){
    // After the loop, lottracking "0" with both itemid and lotnumber empty throws
    // NotFoundException, while supplying either one, for example lotnumber "B12", passes. The
    // itemselection check runs first, so a request that fails both checks reports UNID0182.
    LotTracking=Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue);}
}if(ItemSelection==0){if(ItemId==""){ throw new NotFoundException(ExceptionMessages.UNID0182);}}if(LotTracking=="0"){if(ItemId=="" && LotNumber==""){throw new NotFoundException("please select Item or Lot from filter");}}

// The DAL is created only after validation, so a rejected request never opens a session.
GenericDAL=new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);

// The Count path builds count(*) statements. GrpType 0 has its own count text, and every other
// GrpType reuses the grouped pack-summary count text.
if(Count==false){
    // Both report type 0 statements reach their master tables through WHERE equalities. A row
    // appears only when its vehicle, transporter, account, party branch, branch address of the
    // fixed ObjectTypeId, city, country, item and item group all match. GrpType 0 also needs the
    // driver and the from, to and own stores. GrpType 1 also needs the currency, the store and the
    // line's rate UOM.
    if(ReportType==0){
        // GrpType 0 produces one row per pack detail of each document line, with the previous
        // document's pack gross weight and the rate of its first line.
        if(GrpType==0){
            // pre ties each line to the document it was allocated from. That document's
            // ALLOCATIONTYPE 0 row must have an ALLOCATIONID equal to the AllotedAllocationId of
            // an ALLOCATIONTYPE 1 row pointing at this head and line. predoc finds the earlier
            // document's pack detail with the same pack number, and predet finds that document's
            // line with SLNO 1. All three are outer-joined, so a line without such an allocation
            // keeps its row with null Pre columns. A line allocated from two documents appears
            // once for each.
            Hql=
                "SELECT \r\n"+
                "    mmheadrepo0_.DOCUMENTID             AS DocumentId,\r\n"+
                "    mmheadrepo0_.BIZTRANSACTIONTYPEID   AS BIZTransactionTypeId,\r\n"+
                "    biztransac2_.BIZTRANSACTIONTYPECODE AS BIZTransactionTypeCode,\r\n"+
                "     biztransac2_.BIZTRANSACTIONTYPENAME AS BIZTransactionTypeName,\r\n"+
                "     mmheadrepo0_.OUID                   AS OrganizationUnitId,\r\n"+
                "   \r\n"+
                "     mmheadrepo0_.PERIODID               AS PeriodId,\r\n"+
                "    \r\n"+
                "     mmheadrepo0_.DOCUMENTDATE           AS DocumentDate,\r\n"+
                "     mmheadrepo0_.DOCUMENTNUMBER         AS DocumentNumber,\r\n"+
                "     mmheadrepo0_.REFERENCENUMBER        AS ReferenceNumber,\r\n"+
                "     mmheadrepo0_.REFERENCEDATE            AS ReferenceDate,\r\n"+
                "     mmheadrepo0_.DUTYPAIDBILLNUMBER as DutyPaidBillNumber,\r\n"+
                "     mmheadrepo0_.DUTYPAIDBILLDATE AS DutyPaidBillDate,\r\n"+
                "   predet.RateFc as PreRate,\r\n"+
                "    predoc.GROSSWEIGHT as PreGrossWeight,\r\n"+
                "     pre.DocumentNumber AS PreDocumentNumber,\r\n"+
                "     pre.DocumentDate as PreDocumentDate,\r\n"+
                "     mmheadrepo0_.REFERENCEDATE          AS ReferenceDate,\r\n"+
                "     mmheadrepo0_.PARTYID                AS PartyId,\r\n"+
                "     accountrep5_.ACCOUNTCODE            AS AccountCode,\r\n"+
                "     accountrep5_.ACCOUNTNAME            AS AccountName,\r\n"+
                "     mmheadrepo0_.PARTYBRANCHID          AS PartyBranchId,\r\n"+
                "     partybranc6_.PARTYBRANCHCODE        AS PartyBranchCode,\r\n"+
                "     partybranc6_.PARTYBRANCHNAME        AS PartyBranchName,\r\n"+
                "     partybranc6_.PARTYBRANCHSHORTNAME   AS PartyBranchShortName,\r\n"+
                "     addressrep7_.ADDRESSID              AS AddressId,\r\n"+
                "     addressrep7_.ADDRESSLINE1           AS AddressLine1,\r\n"+
                "     addressrep7_.ADDRESSLINE2           AS AddressLine2,\r\n"+
                "     addressrep7_.ADDRESSLINE3           AS AddressLine3,\r\n"+
                "     addressrep7_.ADDRESSLINE4           AS AddressLine4,\r\n"+
                "     addressrep7_.ADDRESSLINE5           AS AddressLine5,\r\n"+
                "     addressrep7_.CITYID                 AS CityId,\r\n"+
                "     cityreport8_.CITYCODE               AS CityCode,\r\n"+
                "     cityreport8_.CITYNAME               AS CityName,\r\n"+
                "     addressrep7_.COUNTRYID              AS CountryId,\r\n"+
                "     countryrep9_.COUNTRYCODE            AS CountryCode,\r\n"+
                "     countryrep9_.COUNTRYNAME            AS CountryName,\r\n"+
                "     addressrep7_.PHONE                  AS Phone,\r\n"+
                "     addressrep7_.MOBILE                 AS Mobile,\r\n"+
                "     addressrep7_.FAX                    AS Fax,\r\n"+
                "     addressrep7_.WEB                    AS Web,\r\n"+
                "     addressrep7_.MAIL                   AS Mail,\r\n"+
                "     addressrep7_.VATTINNUMBER           AS VATTINNumber,\r\n"+
                "     addressrep7_.VATCSTNUMBER           AS VATCSTNumber,\r\n"+
                "     addressrep7_.PAN                    AS PAN,\r\n"+
                "     addressrep7_.TAN                    AS TAN,\r\n"+
                "      addressrep7_.SERVICETAXNUMBER       AS ServiceTaxNumber,\r\n"+
                "     mmheadrepo0_.PARTYREFERENCENUMBER   AS PartyReferenceNumber,\r\n"+
                "     mmheadrepo0_.PARTYREFERENCEDATE     AS PartyReferenceDate,\r\n"+
                "     mmheadrepo0_.CONTAINERNO     AS ContainerNo,\r\n"+
                "     mmheadrepo0_.VEHICLEID              AS VehicleId,\r\n"+
                "     vehiclerep14_.VEHICLENUMBER         AS VehicleNumber,\r\n"+
                "     mmheadrepo0_.SPECIALINSTRUCTION     AS SpecialInstruction,\r\n"+
                "     mmheadrepo0_.DELIVERYINSTRUCTIONS   AS DeliveryInstructions,\r\n"+
                "     mmdetailre1_.RateFC                  AS Rate,\r\n"+
                "     mmdetailre1_.itembasicvalue                  AS ItemBasicValue,\r\n"+
                "     mmdetailre1_.itemnetvalue                  AS ItemNetValue,\r\n"+
                "     mmdetailre1_.TRANSACTIONACTUALQUANTITY                  AS Quantity,\r\n"+
                "   mmheadrepo0_.totalitembasicvalue   as TotalItemBasicValue,\r\n"+
                "   mmheadrepo0_.totalnetvalue         as TotalNetValue,\r\n"+
                "     mmdetailre1_.ITEMID                 AS ItemId,\r\n"+
                "     itemreport10_.ITEMCODE              AS ItemCode,\r\n"+
                "     itemreport10_.ITEMNAME              AS ItemName,\r\n"+
                "     itemreport10_.ITEMGROUPID           AS ItemGroupId,\r\n"+
                "     itemgroupr11_.ITEMGROUPCODE         AS ItemGroupCode,\r\n"+
                "     itemgroupr11_.ITEMGROUPNAME         AS ItemGroupName,\r\n"+
                "     packdetail12_.PACKNUMBERID          AS PackNumberId,\r\n"+
                "     packnumber13_.PACKNUMBER            AS PackNumber,\r\n"+
                "     packnumber13_.GROSSWEIGHT           AS GrossWeight,\r\n"+
                "     packnumber13_.NETWEIGHT             AS NetWeight,\r\n"+
                "     packdetail12_.GROSSWEIGHT           AS PackDetailGrossWeight,\r\n"+
                "     packdetail12_.NETWEIGHT             AS PackDetailNetWeight,\r\n"+
                "     packdetail12_.EXCISESLNO            AS PackDetailExciseSlno,\r\n"+
                "     packdetail12_.GoodQuantity           as GoodQuantity,\r\n"+
                "     packdetail12_.NetQuantity           as NetQuantity,\r\n"+
                "     packnumber13_.PICK as Pick,\r\n"+
                "   lot.LOTNUMBER as LotNumber,\r\n"+
                "   packlot.LOTNUMBER as PackLotNumber,\r\n"+
                "   transporter.PARTYCODE as TransporterCode,\r\n"+
                "  transporter.PARTYNAME  as TransporterName,\r\n"+
                "  mmheadrepo0_.LRNUMBER as LRNumber,\r\n"+
                "   mmheadrepo0_.TOTALPACKS as TotalPacks,\r\n"+
                "   mmdetailre1_.ITEMAMOUNTPLUSFC as ItemAmountPlusFc,\r\n"+
                "  mmdetailre1_.ITEMAMOUNTminusFC as ItemAmountMinusFc,\r\n"+
                "  mmdetailre1_.ITEMOTHERAMOUNTMINUSFC   as ItemOtherAmountMinusFc,\r\n"+
                "  mmdetailre1_.ITEMOTHERAMOUNTPLUSFC   as ItemOtherAmountPlusFc,\r\n"+
                "  mmdetailre1_.ITEMOTHERMINUS  as ItemOtherMinus,\r\n"+
                "  mmdetailre1_.ITEMOTHERPLUS  as ItemOtherPlus,\r\n"+
                "  mmdetailre1_.ITEMPLUS as ItemPlus,\r\n"+
                " mmdetailre1_.ITEMminus as ItemMinus,\r\n"+
                " (mmdetailre1_.itembasicvalue - mmdetailre1_.ITEMminus) as BasicAfterDisc,\r\n"+
                " driver.DRIVERNAME as DriverName,\r\n"+
"fs.storecode as FromStoreCode,\r\n"+
"fs.storename as FromStoreName,\r\n" +
"ts.storecode as ToStoreCode,\r\n" +
"ts.storename as ToStoreName,\r\n" +
"st.storecode as StoreCode,\r\n" +
"st.storename as StoreName\r\n"+
                "    FROM \r\n"+
                 " MVEHICLE vehiclerep14_,\r\n"+
                 " TMMHEAD mmheadrepo0_\r\n"+
                " left outer join  TMMDETAIL mmdetailre1_ on(  mmheadrepo0_.DOCUMENTID = mmdetailre1_.DOCUMENTID)\r\n"+
                "                         LEFT OUTER JOIN (Select \r\n"+
                "                                mmhead.DOCUMENTID as DocumentId,\r\n"+
                "                                mmhead.DOCUMENTDATE as DocumentDate,\r\n"+
                "                                mmhead.DOCUMENTNUMBER as DocumentNumber,\r\n"+
                "                                 mmhead.ReferenceNumber as DocumentReferenceNumber,\r\n"+
                "                                 mmhead.ReferenceDate as DocumentReferenceDate,\r\n"+
                "                                 allocation.ObjectId as DocumentDetailId,\r\n"+
                "                                 allocation1.ObjectHeaderId as ObjectHeaderId,\r\n"+
                "                                 allocation1.ObjectId as ObjectId\r\n"+
                "                              from TMMHead mmhead,TAllocation allocation,TAllocation allocation1\r\n"+
                "                              where 1=1 \r\n"+
                "                                 and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n"+
                "                                 and mmhead.DOCUMENTID = allocation.ObjectHeaderId \r\n" +
                "                                 and allocation.ALLOCATIONID = allocation1.AllotedAllocationId \r\n" +
                "                                 and allocation1.ObjectHeaderTypeId = -1899997952 \r\n" +
                "                                 and allocation1.ObjectTypeId = -1899997854 \r\n" +
                "                                 and allocation1.ALLOCATIONTYPE = 1 \r\n" +
                "                                and allocation.ALLOCATIONTYPE = 0 ) pre ON ( pre.ObjectHeaderId = mmdetailre1_.DOCUMENTID and pre.OBJECTID = mmdetailre1_.DOCUMENTDETAILID)\r\n" +
                "                                 left outer join TPACKDETAIL packdetail12_ on(packdetail12_.OBJECTHEADERTYPEID in(-1899997952) and  packdetail12_.OBJECTTYPEID in( -1899997854) AND packdetail12_.OBJECTHEADERID = mmheadrepo0_.DOCUMENTID  AND packdetail12_.OBJECTID = mmdetailre1_.DOCUMENTDETAILID)\r\n" +
                "                                 LEFT outer join TPACKDETAIL predoc on(predoc.OBJECTHEADERID=pre.DOCUMENTID and predoc.PACKNUMBERID=packdetail12_.PACKNUMBERID)\r\n" +
                "                                 left outer join TMMDETAIL predet on(predet.documentid=pre.DOCUMENTID and predet.SLNO =1)\r\n" +
                "                                  left outer join   TPACKNUMBER packnumber13_ on(    packdetail12_.PACKNUMBERID = packnumber13_.PACKNUMBERID)\r\n" +
                "                                 left outer join TLOT packlot on(packlot.LOTID =packnumber13_.LOTID )\r\n"+
                "               left outer join TLOTDETAIL lotdetail on(lotdetail.objectheaderid=mmheadrepo0_.documentid and lotdetail.objectid=mmdetailre1_.documentdetailid and lotdetail.OBJECTHEADERTYPEID in(-1899997952) and  lotdetail.OBJECTTYPEID in( -1899997854))\r\n" +
                "               left outer join TLOT lot on(lot.LOTID =lotdetail.lotid),\r\n" +
                "\r\n"+
                "\r\n"+
                "                MBIZTRANSACTIONTYPE biztransac2_,\r\n"+
               
                "                  MACCOUNT accountrep5_,\r\n" +
                "                  MPARTYBRANCH partybranc6_,\r\n" +
                "                  MADDRESS addressrep7_,\r\n" +
                "                  MCITY cityreport8_,\r\n" +
                "                  MCOUNTRY countryrep9_,\r\n" +
                "                  MITEM itemreport10_,\r\n" +
                "                  MITEMGROUP itemgroupr11_,\r\n"+
                "                MPARTY transporter,\r\n"+
                "               MDRIVER driver,\r\n" +
                "mstore fs,\r\n" +
"mstore ts,\r\n" +
"mstore st\r\n" +
    
                "                WHERE \r\n"+
                "                  mmheadrepo0_.VEHICLEID = vehiclerep14_.VEHICLEID\r\n"+
                "                  and mmheadrepo0_.DRIVERID =driver.DRIVERID \r\n"+
                 " AND 1 = 1\r\n"+
                "                  AND mmheadrepo0_.BIZTRANSACTIONTYPEID = biztransac2_.BIZTRANSACTIONTYPEID\r\n"+
             
                "                and mmheadrepo0_.TRANSPORTERID =Transporter.PARTYID \r\n"+
                "                  AND mmheadrepo0_.PARTYID = accountrep5_.ACCOUNTID\r\n" +
                    "                  AND mmheadrepo0_.PARTYBRANCHID = partybranc6_.PARTYBRANCHID\r\n" +
                    "                  AND addressrep7_.OBJECTTYPEID = -1899999839\r\n" +
                    "                  AND addressrep7_.OBJECTID = mmheadrepo0_.PARTYBRANCHID\r\n" +
                    "                  AND addressrep7_.CITYID = cityreport8_.CITYID\r\n" +
                    "                  AND addressrep7_.COUNTRYID = countryrep9_.COUNTRYID\r\n" +
                    "                  AND mmdetailre1_.ITEMID = itemreport10_.ITEMID\r\n" +
"and mmheadrepo0_.fromstoreid=fs.storeid\r\n" +
"and mmheadrepo0_.tostoreid=ts.storeid\r\n" +
"and mmheadrepo0_.storeid=st.storeid\r\n" +
                    "                  AND itemreport10_.ITEMGROUPID = itemgroupr11_.ITEMGROUPID \r\n"; }

else if(GrpType==1)
{
    // GrpType 1 yields one row per document line. Pack weights, excise serial numbers and pack
    // numbers are aggregated per document header, and only the first lot detail (SLNO = 1) is
    // joined, so lots do not multiply the rows.
    Hql=
              "select mmheadrepo0_.DOCUMENTID                  AS DocumentId,\r\n"+
              "      mmheadrepo0_.BIZTRANSACTIONTYPEID        AS BIZTransactionTypeId,\r\n"+
              "      biztransac2_.BIZTRANSACTIONTYPECODE      AS BIZTransactionTypeCode,\r\n"+
              "      biztransac2_.BIZTRANSACTIONTYPENAME      AS BIZTransactionTypeName,\r\n"+
              "      mmheadrepo0_.OUID                        AS OrganizationUnitId,\r\n"+
              "      mmheadrepo0_.DOCUMENTDATE                AS DocumentDate,\r\n"+
              "      mmheadrepo0_.DOCUMENTNUMBER              AS DocumentNumber,\r\n"+
              "      mmheadrepo0_.REFERENCENUMBER             AS ReferenceNumber,\r\n"+
              "      mmheadrepo0_.REFERENCEDATE               AS ReferenceDate,\r\n"+
              "      mmheadrepo0_.DUTYPAIDBILLNUMBER          AS DutyPaidBillNumber,\r\n"+
              "      mmheadrepo0_.DUTYPAIDBILLDATE            AS DutyPaidBillDate,\r\n"+
              "      pre.DocumentNumber                       AS PreDocumentNumber,\r\n"+
              "      pre.DocumentDate                         AS PreDocumentDate,\r\n"+
              "       prepre.DocumentNumber                       AS PrePreDocumentNumber,\r\n"+
              "      prepre.DocumentDate                         AS PrePreDocumentDate,\r\n"+
              "\r\n"+
              "      mmheadrepo0_.PARTYID                     AS PartyId,\r\n"+
              "      accountrep5_.ACCOUNTCODE                 AS AccountCode,\r\n"+
              "      accountrep5_.ACCOUNTNAME                 AS AccountName,\r\n"+
              "      mmheadrepo0_.PARTYBRANCHID               AS PartyBranchId,\r\n"+
              "      partybranc6_.PARTYBRANCHCODE             AS PartyBranchCode,\r\n"+
              "      partybranc6_.PARTYBRANCHNAME             AS PartyBranchName,\r\n"+
              "      partybranc6_.PARTYBRANCHSHORTNAME        AS PartyBranchShortName,\r\n"+
              "      addressrep7_.ADDRESSID                   AS AddressId,\r\n"+
              "      addressrep7_.ADDRESSLINE1                AS AddressLine1,\r\n"+
              "      addressrep7_.ADDRESSLINE2                AS AddressLine2,\r\n"+
              "      addressrep7_.ADDRESSLINE3                AS AddressLine3,\r\n"+
              "      addressrep7_.ADDRESSLINE4                AS AddressLine4,\r\n"+
              "      addressrep7_.ADDRESSLINE5                AS AddressLine5,\r\n"+
              "      addressrep7_.CITYID                      AS CityId,\r\n"+
              "      cityreport8_.CITYCODE                    AS CityCode,\r\n"+
              "      cityreport8_.CITYNAME                    AS CityName,\r\n"+
              "      addressrep7_.COUNTRYID                   AS CountryId,\r\n"+
              "      countryrep9_.COUNTRYCODE                 AS CountryCode,\r\n"+
              "      countryrep9_.COUNTRYNAME                 AS CountryName,\r\n"+
              "      addressrep7_.PHONE                       AS Phone,\r\n"+
              "      addressrep7_.MOBILE                      AS Mobile,\r\n"+
              "      addressrep7_.FAX                         AS Fax,\r\n"+
              "      addressrep7_.WEB                         AS Web,\r\n"+
              "      addressrep7_.MAIL                        AS Mail,\r\n"+
              "      addressrep7_.VATTINNUMBER                AS VATTINNumber,\r\n"+
              "      addressrep7_.VATCSTNUMBER                AS VATCSTNumber,\r\n"+
              "      addressrep7_.PAN                         AS PAN,\r\n"+
              "      addressrep7_.TAN                         AS TAN,\r\n"+
              "      addressrep7_.SERVICETAXNUMBER            AS ServiceTaxNumber,\r\n"+
              "      mmheadrepo0_.PARTYREFERENCENUMBER        AS PartyReferenceNumber,\r\n"+
              "      mmheadrepo0_.PARTYREFERENCEDATE          AS PartyReferenceDate,\r\n"+
              "      mmheadrepo0_.VEHICLEID                   AS VehicleId,\r\n"+
              "      vehiclerep14_.VEHICLENUMBER              AS VehicleNumber,\r\n"+
              "      mmheadrepo0_.SPECIALINSTRUCTION          AS SpecialInstruction,\r\n"+
              "      mmheadrepo0_.DELIVERYINSTRUCTIONS        AS DeliveryInstructions,\r\n"+
              "      mmdetailre1_.RateFC                      AS Rate,\r\n"+
              "      mmdetailre1_.itembasicvalue              AS ItemBasicValue,\r\n"+
              "      mmdetailre1_.itemnetvalue                AS ItemNetValue,\r\n"+
              "      mmdetailre1_.TRANSACTIONACTUALQUANTITY   AS Quantity,\r\n"+
              "      mmheadrepo0_.totalitembasicvalue         AS TotalItemBasicValue,\r\n"+
              "      mmheadrepo0_.totalnetvalue               AS TotalNetValue,\r\n"+
              "      mmdetailre1_.ITEMID                      AS ItemId,\r\n"+
              "      itemreport10_.ITEMCODE                   AS ItemCode,\r\n"+
              "      itemreport10_.ITEMNAME                   AS ItemName,\r\n"+
              "      itemreport10_.itemdescription                   AS ItemDescription,\r\n"+
              "      itemreport10_.ITEMGROUPID                AS ItemGroupId,\r\n"+
              "      itemgroupr11_.ITEMGROUPCODE              AS ItemGroupCode,\r\n"+
              "      itemgroupr11_.ITEMGROUPNAME              AS ItemGroupName,\r\n"+
              "      packdetail12_.PackDetailTotalGrossWeight AS GrossWeight,\r\n"+
              "      packdetail12_.PackDetailTotalNetWeight   AS NetWeight,\r\n"+
              "      packdetail12_.CEXMinNumber               AS CEXMinNumber,\r\n"+
              "      packdetail12_.CEXMaxNumber               AS CEXMaxNumber,\r\n"+
              "      packdetail12_.MAXPackNumber              AS MAXPackNumber,\r\n"+
              "      packdetail12_.MINPackNumber              AS MINPackNumber,\r\n"+
              "      lot.LOTNUMBER                            AS LotNumber,\r\n"+
              "      transporter.PARTYCODE                    AS TransporterCode,\r\n"+
              "      transporter.PARTYNAME                    AS TransporterName,\r\n"+
              "      mmheadrepo0_.LRNUMBER                    AS LRNumber,\r\n"+
              "       mmheadrepo0_.LRDate                    AS LRDate,\r\n"+
              "      mmheadrepo0_.TOTALPACKS                  AS TotalPacks,\r\n"+
              "      mmdetailre1_.ITEMAMOUNTPLUSFC            AS ItemAmountPlusFc,\r\n"+
              "      mmdetailre1_.ITEMAMOUNTminusFC           AS ItemAmountMinusFc,\r\n"+
              "      mmdetailre1_.ITEMOTHERAMOUNTMINUSFC      AS ItemOtherAmountMinusFc,\r\n"+
              "      mmdetailre1_.ITEMOTHERAMOUNTPLUSFC       AS ItemOtherAmountPlusFc,\r\n"+
              "      mmdetailre1_.ITEMOTHERMINUS              AS ItemOtherMinus,\r\n"+
              "      mmdetailre1_.ITEMOTHERPLUS               AS ItemOtherPlus,\r\n"+
              "      mmdetailre1_.ITEMPLUS                    AS ItemPlus,\r\n"+
              "      mmdetailre1_.ITEMminus                   AS ItemMinus,\r\n"+
              "      packdetail12_.Lot as PackLotNumber\r\n"+
" ,currency.currencycode as CurrencyCode\r\n"+
" ,st.storecode as StoreCode,\r\n" +
"st.storename as StoreName,\r\n" +
" mmheadrepo0_.billvalue as BillValue,\r\n"+
" mmdetailre1_.billvaluedetail as BillValueDetail,\r\n"+
" uom.uomcode as UOMCode,\r\n"+
" mmheadrepo0_.remarks as HeadRemarks\r\n"+
"           from   MVEHICLE vehiclerep14_,\r\n" +
"              TMMHEAD mmheadrepo0_\r\n" +
"              LEFT OUTER JOIN TMMDETAIL mmdetailre1_\r\n" +
"                ON( mmheadrepo0_.DOCUMENTID = mmdetailre1_.DOCUMENTID )\r\n" +
"              LEFT OUTER JOIN (SELECT mmhead.DOCUMENTID          AS DocumentId,\r\n" +
"                                      mmhead.DOCUMENTDATE        AS DocumentDate,\r\n" +
"                                      mmhead.DOCUMENTNUMBER      AS DocumentNumber,\r\n" +
"                                      mmhead.ReferenceNumber     AS DocumentReferenceNumber,\r\n" +
"                                      mmhead.ReferenceDate       AS DocumentReferenceDate,\r\n" +
"                                      allocation.ObjectId        AS DocumentDetailId,\r\n" +
"                                      allocation1.ObjectHeaderId AS ObjectHeaderId,\r\n" +
"                                      allocation1.ObjectId       AS ObjectId\r\n" +
"                               FROM   TMMHead mmhead,\r\n" +
"                                      TAllocation allocation,\r\n" +
"                                      TAllocation allocation1\r\n" +
"                               WHERE  1 = 1\r\n" +
"                                      AND mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n" +
"                                      AND mmhead.DOCUMENTID = allocation.ObjectHeaderId\r\n" +
"                                      AND allocation.ALLOCATIONID = allocation1.AllotedAllocationId\r\n" +
"                                      AND allocation1.ObjectHeaderTypeId = -1899997952\r\n" +
"                                      AND allocation1.ObjectTypeId = -1899997854\r\n" +
"                                      AND allocation1.ALLOCATIONTYPE = 1\r\n" +
"                                      AND allocation.ALLOCATIONTYPE = 0) pre\r\n" +
"                ON ( pre.ObjectHeaderId = mmdetailre1_.DOCUMENTID\r\n" +
"                     AND pre.OBJECTID = mmdetailre1_.DOCUMENTDETAILID )\r\n" +
"             LEFT OUTER JOIN ( Select\r\n" +
"                    mmhead.DOCUMENTID as DocumentId,\r\n" +
"                    mmhead.DOCUMENTDATE as DocumentDate,\r\n" +
"                    mmhead.DOCUMENTNUMBER as DocumentNumber,\r\n" +
"                    mmhead.REFERENCENUMBER as DocumentReferenceNumber,\r\n" +
"                    mmhead.REFERENCEDATE as DocumentReferenceDate,\r\n" +
"                    mmhead.PARTYREFERENCENUMBER as DocumentPartyReferenceNumber,\r\n" +
"                    mmhead.PARTYREFERENCEDATE as DocumentPartyReferenceDate,\r\n" +
"                    muser.USERNAME as DocumentModifiedBy,\r\n" +
"                    mmhead.MODIFIEDON as DocumentModifiedOn,\r\n" +
"                    tmmd.DOCUMENTDETAILID AS DocumentDetailId,\r\n" +
"                    allocation1.ObjectHeaderId as ObjectHeaderId,\r\n" +
"                    allocation1.ObjectId as ObjectId,\r\n" +
"                    allocation.Quantity as AllocationQuantity,\r\n" +
"                    tmmd.TransactionQuantity as TransactionQuantity,\r\n" +
"                    tmmd.TransactionActualQuantity as TransactionActualQuantity,\r\n" +
"                    tmmd.ActualQuantity as ActualQuantity,\r\n" +
"                    tmmd.SlNo as DocumentDetailSlNo\r\n" +
"                from \r\n" +
"                    TMMHead mmhead,TAllocation allocation, TAllocation allocation1,\r\n" +
"                    TMMDetail tmmd,MUSER muser \r\n" +
"                where 1=1 \r\n" +
"                    and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n" +
"                    and mmhead.DOCUMENTID = allocation.ObjectHeaderId\r\n" +
"                    and tmmd.DocumentId = mmhead.DOCUMENTID\r\n" +
"                    and tmmd.DOCUMENTDETAILID = allocation.ObjectId\r\n" +
"                    and allocation.ALLOCATIONID = allocation1.AllotedAllocationId\r\n" +
"                    and allocation1.ObjectHeaderTypeId = -1899997952\r\n" +
"                    and allocation1.ObjectTypeId = -1899997854\r\n" +
"                    and allocation1.ALLOCATIONTYPE = 1\r\n" +
"                    and allocation.ALLOCATIONTYPE = 0  and mmhead.MODIFIEDBYID=muser.USERID) PREPRE ON ( PREPRE.ObjectHeaderId = PRE.DocumentId and PREPRE.ObjectId = PRE.DocumentDetailId )\r\n" +
"              LEFT OUTER JOIN (SELECT packdetail.objectheaderid   AS ObjectHederId,\r\n" +
"                                      Sum(packdetail.GROSSWEIGHT) AS PackDetailTotalGrossWeight,\r\n" +
"                                      Sum(packdetail.NetWeight)   AS PackDetailTotalNetWeight,\r\n" +
"                                      Min(packdetail.EXCISESLNO)  AS CEXMinNumber,\r\n" +
"                                      Max(packdetail.ExciseSlno)  AS CEXMaxNumber,\r\n" +
"                                      Min(packnumber.PACKNUMBER)  AS MINPackNumber,\r\n" +
"                                      Max(packnumber.PACKNUMBER)  AS MAXPackNumber,\r\n" +
"                                      MAX(packlot.LOTNUMBER ) as Lot\r\n" +
"                               FROM   tpackdetail packdetail,\r\n" +
"                                      tpacknumber packnumber\r\n" +
"                                      LEFT OUTER JOIN TLOT packlot\r\n" +
"                                        ON ( packlot.LOTID = packnumber.LOTID )\r\n" +
"                               WHERE  packdetail.PACKNUMBERID = packnumber.PACKNUMBERID\r\n" +
"                                      AND packdetail.OBJECTHEADERTYPEID IN( -1899997952 )\r\n" +
"                                      AND packdetail.OBJECTTYPEID IN( -1899997854 )\r\n" +
"                               GROUP  BY packdetail.objectheaderid)packdetail12_\r\n" +
"                ON ( packdetail12_.ObjectHederId = mmheadrepo0_.documentid )\r\n" +
"\r\n" +
"              LEFT OUTER JOIN TLOTDETAIL lotdetail\r\n" +
"                ON( lotdetail.objectheaderid = mmheadrepo0_.documentid\r\n" +
"                    AND lotdetail.objectid = mmdetailre1_.documentdetailid\r\n" +
"                    AND lotdetail.OBJECTHEADERTYPEID IN( -1899997952 )\r\n" +
"                    AND lotdetail.OBJECTTYPEID IN( -1899997854 )\r\n" +
"                    AND lotdetail.SLNO = 1 )\r\n" +
"              LEFT OUTER JOIN TLOT lot\r\n" +
"                ON( lot.LOTID = lotdetail.lotid ),\r\n" +
"              MBIZTRANSACTIONTYPE biztransac2_,\r\n" +
"              MACCOUNT accountrep5_,\r\n" +
"              MPARTYBRANCH partybranc6_,\r\n" +
"              MADDRESS addressrep7_,\r\n" +
"              MCITY cityreport8_,\r\n" +
"              MCOUNTRY countryrep9_,\r\n" +
"              MITEM itemreport10_,\r\n" +
"              MITEMGROUP itemgroupr11_,\r\n" +
"              MPARTY transporter,\r\n" +
"            mcurrency currency,\r\n" +
"            mstore st,\r\n" +
"            muom uom \r\n" +
"           where  mmheadrepo0_.VEHICLEID = vehiclerep14_.VEHICLEID\r\n" +
"                  AND 1 = 1\r\n" +
"                  AND mmheadrepo0_.BIZTRANSACTIONTYPEID = biztransac2_.BIZTRANSACTIONTYPEID\r\n" +
"                  AND mmheadrepo0_.TRANSPORTERID = Transporter.PARTYID\r\n" +
"                  AND mmheadrepo0_.PARTYID = accountrep5_.ACCOUNTID\r\n" +
"                  AND mmheadrepo0_.PARTYBRANCHID = partybranc6_.PARTYBRANCHID\r\n" +
"                  AND addressrep7_.OBJECTTYPEID = -1899999839\r\n" +
"                  AND addressrep7_.OBJECTID = mmheadrepo0_.PARTYBRANCHID\r\n" +
"                  AND addressrep7_.CITYID = cityreport8_.CITYID\r\n" +
"                  AND addressrep7_.COUNTRYID = countryrep9_.COUNTRYID\r\n" +
"                  AND mmdetailre1_.ITEMID = itemreport10_.ITEMID\r\n" +
"                  AND itemreport10_.ITEMGROUPID = itemgroupr11_.ITEMGROUPID\r\n" +
"                  and mmheadrepo0_.currencyid=currency.currencyid\r\n" +
"                  and mmheadrepo0_.storeid=st.storeid\r\n" +
"                  and mmdetailre1_.TRANSACTIONRATEUOMID=uom.uomid \r\n";}
// Appended to the GrpType 0 or 1 text, both of which join TLOT as lot. In GrpType 1, lot comes
// only from the SLNO 1 lot detail of each line, so only that first lot is tested. Example:
// LotNumber AB'7 becomes: and lot.lotnumber like '%AB''7%'. A % or _ in the input still acts as a
// LIKE wildcard. The fragment ends without a line break, and the next append starts with spaces,
// which keeps the words apart.
if(LotNumber!="")
{Hql+="and lot.lotnumber like '%"+LotNumber.Replace("'","''")+"%'";}
// lot comes from an outer join, so this is not null test is what turns the lot join into a
// requirement. In GrpType 0 every matching lot detail row of a line is kept. In GrpType 1 a line
// stays only if its SLNO 1 lot detail has a lot with a number.
if(LotTracking=="0")
{Hql+="  and lot.lotnumber is not null\r\n";}
}
else
{
// The default report lists each line with its lot and lot-info fields. Status codes are turned
// into text: vehicle status 0 becomes IN-TRANSIT and anything else RECEIVED; logical status 0
// becomes UNALLOTED, 1 becomes ALLOTED, and anything else INVOICED.
Hql=
                "SELECT \r\n"+
                "    mmheadrepo0_.DOCUMENTID             AS DocumentId,\r\n"+
                "    mmheadrepo0_.BIZTRANSACTIONTYPEID   AS BIZTransactionTypeId,\r\n"+
                "    biztransac2_.BIZTRANSACTIONTYPECODE AS BIZTransactionTypeCode,\r\n"+
                "     biztransac2_.BIZTRANSACTIONTYPENAME AS BIZTransactionTypeName,\r\n"+
                "     mmheadrepo0_.OUID                   AS OrganizationUnitId,\r\n"+
                "     \r\n"+
                "     mmheadrepo0_.PERIODID               AS PeriodId,\r\n"+
                "    \r\n"+
                "     mmheadrepo0_.DOCUMENTDATE           AS DocumentDate,\r\n"+
                "     mmheadrepo0_.DOCUMENTNUMBER         AS DocumentNumber,\r\n"+
                "     mmheadrepo0_.REFERENCENUMBER        AS ReferenceNumber,\r\n"+
                "    \r\n"+
                "     mmheadrepo0_.DUTYPAIDBILLNUMBER as DutyPaidBillNumber,\r\n"+
                "     mmheadrepo0_.DUTYPAIDBILLDATE AS DutyPaidBillDate,\r\n"+
                "   \r\n"+
                "     pre.DocumentNumber AS PreDocumentNumber,\r\n"+
                "     pre.DocumentDate as PreDocumentDate,\r\n"+
                "     mmheadrepo0_.REFERENCEDATE          AS ReferenceDate,\r\n"+
                "     mmheadrepo0_.PARTYID                AS PartyId,\r\n"+
                "     accountrep5_.ACCOUNTCODE            AS AccountCode,\r\n"+
                "     accountrep5_.ACCOUNTNAME            AS AccountName,\r\n"+
                "     mmheadrepo0_.PARTYBRANCHID          AS PartyBranchId,\r\n"+
                "     partybranc6_.PARTYBRANCHCODE        AS PartyBranchCode,\r\n"+
                "     partybranc6_.PARTYBRANCHNAME        AS PartyBranchName,\r\n"+
                "     partybranc6_.PARTYBRANCHSHORTNAME   AS PartyBranchShortName,\r\n"+
                "     addressrep7_.ADDRESSID              AS AddressId,\r\n"+
                "     addressrep7_.ADDRESSLINE1           AS AddressLine1,\r\n"+
                "     addressrep7_.ADDRESSLINE2           AS AddressLine2,\r\n"+
                "     addressrep7_.ADDRESSLINE3           AS AddressLine3,\r\n"+
                "     addressrep7_.ADDRESSLINE4           AS AddressLine4,\r\n"+
                "     addressrep7_.ADDRESSLINE5           AS AddressLine5,\r\n"+
                "     addressrep7_.CITYID                 AS CityId,\r\n"+
                "     cityreport8_.CITYCODE               AS CityCode,\r\n"+
                "     cityreport8_.CITYNAME               AS CityName,\r\n"+
                "     addressrep7_.COUNTRYID              AS CountryId,\r\n"+
                "     countryrep9_.COUNTRYCODE            AS CountryCode,\r\n"+
                "     countryrep9_.COUNTRYNAME            AS CountryName,\r\n"+
                "     addressrep7_.PHONE                  AS Phone,\r\n"+
                "     addressrep7_.MOBILE                 AS Mobile,\r\n"+
                "     addressrep7_.FAX                    AS Fax,\r\n"+
                "     addressrep7_.WEB                    AS Web,\r\n"+
                "     addressrep7_.MAIL                   AS Mail,\r\n"+
                "     addressrep7_.VATTINNUMBER           AS VATTINNumber,\r\n"+
                "     addressrep7_.VATCSTNUMBER           AS VATCSTNumber,\r\n"+
                "     addressrep7_.PAN                    AS PAN,\r\n"+
                "     addressrep7_.TAN                    AS TAN,\r\n"+
                "      addressrep7_.SERVICETAXNUMBER       AS ServiceTaxNumber,\r\n"+
                "     mmheadrepo0_.PARTYREFERENCENUMBER   AS PartyReferenceNumber,\r\n"+
                "     mmheadrepo0_.PARTYREFERENCEDATE     AS PartyReferenceDate,\r\n"+
                "     mmheadrepo0_.CONTAINERNO     AS ContainerNo,\r\n"+
                "     mmheadrepo0_.VEHICLEID              AS VehicleId,\r\n"+
                "     vehiclerep14_.VEHICLENUMBER         AS VehicleNumber,\r\n"+
                "     mmheadrepo0_.SPECIALINSTRUCTION     AS SpecialInstruction,\r\n"+
                "     mmheadrepo0_.DELIVERYINSTRUCTIONS   AS DeliveryInstructions,\r\n"+
                "     mmdetailre1_.RateFC                  AS Rate,\r\n"+
                "     mmdetailre1_.itembasicvalue                  AS ItemBasicValue,\r\n"+
                "     mmdetailre1_.itemnetvalue                  AS ItemNetValue,\r\n"+
                "     mmdetailre1_.TRANSACTIONACTUALQUANTITY                  AS Quantity,\r\n"+
                "   mmheadrepo0_.totalitembasicvalue   as TotalItemBasicValue,\r\n"+
                "   mmheadrepo0_.totalnetvalue         as TotalNetValue,\r\n"+
                "     mmdetailre1_.ITEMID                 AS ItemId,\r\n"+
                "     itemreport10_.ITEMCODE              AS ItemCode,\r\n"+
                "     itemreport10_.ITEMNAME              AS ItemName,\r\n"+
                "     itemreport10_.ITEMGROUPID           AS ItemGroupId,\r\n"+
                "     itemgroupr11_.ITEMGROUPCODE         AS ItemGroupCode,\r\n"+
                "     itemgroupr11_.ITEMGROUPNAME         AS ItemGroupName,\r\n"+
                "   \r\n"+
                "   lot.LOTNUMBER as LotNumber,\r\n"+
                "   lotdetail.GoodQuantity as LotQuantity,\r\n"+
                "   \r\n"+
                "   transporter.PARTYCODE as TransporterCode,\r\n"+
                "  transporter.PARTYNAME  as TransporterName,\r\n"+
                "  mmheadrepo0_.LRNUMBER as LRNumber,\r\n"+
                "   mmheadrepo0_.TOTALPACKS as TotalPacks,\r\n"+
                "   mmdetailre1_.ITEMAMOUNTPLUSFC as ItemAmountPlusFc,\r\n"+
                "  mmdetailre1_.ITEMAMOUNTminusFC as ItemAmountMinusFc,\r\n"+
                "  mmdetailre1_.ITEMOTHERAMOUNTMINUSFC   as ItemOtherAmountMinusFc,\r\n"+
                "  mmdetailre1_.ITEMOTHERAMOUNTPLUSFC   as ItemOtherAmountPlusFc,\r\n"+
                "  mmdetailre1_.ITEMOTHERMINUS  as ItemOtherMinus,\r\n"+
                "  mmdetailre1_.ITEMOTHERPLUS  as ItemOtherPlus,\r\n"+
                "  mmdetailre1_.ITEMPLUS as ItemPlus,\r\n"+
                " mmdetailre1_.ITEMminus as ItemMinus,\r\n"+
                " driver.DRIVERNAME as DriverName,\r\n" +
"mmdetailre1_.MRPRATE AS MRPRate,\r\n" +
"mmdetailre1_.ITEMPOSTEDCOST AS ItemPostedCost,\r\n" +
"party.PARTYCODE as PartyCode,\r\n" +
"party.PARTYNAME AS PartyName,\r\n" +
"party.PARTYSHORTNAME as PartyShortName\r\n" +
" ,(mmdetailre1_.itembasicvalue - mmdetailre1_.ITEMminus) as BasicAfterDisc\r\n" +
" ,fs.storecode as FromStoreCode,\r\n" +
"fs.storename as FromStoreName,\r\n" +
"ts.storecode as ToStoreCode,\r\n" +
"ts.storename as ToStoreName,\r\n" +
"st.storecode as StoreCode,\r\n" +
"st.storename as StoreName,\r\n" +
" \r\n" +
" mmheadrepo0_.BLNUMBER as BLNumber,\r\n" +
"mmheadrepo0_.SBNUMBER as SBNumber,\r\n" +
"mmheadrepo0_.VESSELNO as VesselNO,\r\n" +
"mmheadrepo0_.CEXCISESEALNO as CexciseSealNo,\r\n" +
"mmdetailre1_.QUALITYREMARKS as QualityRemarks,\r\n" +
"lotinfo.EngineNumber as EngineNumber,\r\n" +
"lotinfo.ChassisNumber as ChassisNumber,\r\n" +
"lotinfo.CustomerId,\r\n" +
"lotinfo.MODELGROUP,\r\n" +
"lotinfo.ModelVariant,\r\n" +
"lotinfo.Seating,\r\n" +
"lotinfo.Color,\r\n" +
"lotinfo.OEMModelCode,\r\n" +
"lotinfo.SOLVOFENCode,\r\n" +
"case when lotinfo.VehicleStatus=0 then 'IN-TRANSIT' else 'RECEIVED' end VehicleStatus,\r\n" +
"case when lotinfo.LogicalStatus=0 then 'UNALLOTED' when lotinfo.LogicalStatus=1 then 'ALLOTED' else 'INVOICED' end LogicalStatus,\r\n" +
"lotinfo.AllotedtoOTFID,\r\n" +
"lotinfo.VehicleInvoiceID,\r\n" +
"lotinfo.VEHICLEInvoiceDate,\r\n" +
"lotinfo.GRNNUMBER,\r\n" +
"lotinfo.GRNDATE,\r\n" +
"lotinfo.NETDEALERPRICE,\r\n" +
"lotinfo.VIN\r\n" +
                "    FROM \r\n"+
                 " MVEHICLE vehiclerep14_,\r\n"+
                 " TMMHEAD mmheadrepo0_\r\n"+
                " left outer join  TMMDETAIL mmdetailre1_ on(  mmheadrepo0_.DOCUMENTID = mmdetailre1_.DOCUMENTID)\r\n"+
                "                         LEFT OUTER JOIN (Select \r\n"+
                "                                mmhead.DOCUMENTID as DocumentId,\r\n"+
                "                                mmhead.DOCUMENTDATE as DocumentDate,\r\n"+
                "                                mmhead.DOCUMENTNUMBER as DocumentNumber,\r\n"+
                "                                 mmhead.ReferenceNumber as DocumentReferenceNumber,\r\n"+
                "                                 mmhead.ReferenceDate as DocumentReferenceDate,\r\n"+
                "                                 allocation.ObjectId as DocumentDetailId,\r\n"+
                "                                 allocation1.ObjectHeaderId as ObjectHeaderId,\r\n"+
                "                                 allocation1.ObjectId as ObjectId\r\n"+
                "                              from TMMHead mmhead,TAllocation allocation,TAllocation allocation1\r\n"+
                "                              where 1=1 \r\n"+
                "                                 and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n"+
                "                                 and mmhead.DOCUMENTID = allocation.ObjectHeaderId \r\n" +
                "                                 and allocation.ALLOCATIONID = allocation1.AllotedAllocationId \r\n" +
                "                                 and allocation1.ObjectHeaderTypeId = -1899997952 \r\n" +
                "                                 and allocation1.ObjectTypeId = -1899997854 \r\n" +
                "                                 and allocation1.ALLOCATIONTYPE = 1 \r\n" +
                "                                and allocation.ALLOCATIONTYPE = 0 ) pre ON ( pre.ObjectHeaderId = mmdetailre1_.DOCUMENTID and pre.OBJECTID = mmdetailre1_.DOCUMENTDETAILID)\r\n" +
                "\r\n"+
                "                                    left outer join TMMDETAIL predet on(predet.documentid=pre.DOCUMENTID and predet.SLNO =1)\r\n" +
                "\r\n"+
                "                 left outer join TLOTDETAIL lotdetail on(lotdetail.objectheaderid=mmheadrepo0_.documentid and lotdetail.objectid=mmdetailre1_.documentdetailid and lotdetail.OBJECTHEADERTYPEID in(-1899997952) and  lotdetail.OBJECTTYPEID in( -1899997854))\r\n" +
                "                 left outer join TLOT lot on(lot.LOTID =lotdetail.lotid)\r\n"+
"left outer join tlotinfo lotinfo on (lotinfo.lotid=lot.lotid and lotinfo.itemid=lot.itemid and lotinfo.skuid=lot.skuid),\r\n"+
"\r\n" +
                "                MBIZTRANSACTIONTYPE biztransac2_,\r\n"+
           
                "                  MACCOUNT accountrep5_,\r\n" +
                "                  MPARTYBRANCH partybranc6_,\r\n" +
                "                  MADDRESS addressrep7_,\r\n" +
                "                  MCITY cityreport8_,\r\n" +
                "                  MCOUNTRY countryrep9_,\r\n" +
                "                  MITEM itemreport10_,\r\n" +
                "                  MITEMGROUP itemgroupr11_,\r\n"+
                "                MPARTY transporter,\r\n"+
                "               MDRIVER driver,MPARTY party\r\n" +
"                   ,mstore fs,\r\n" +
"mstore ts,\r\n" +
"mstore st\r\n" +
            
                "                WHERE \r\n"+
                "                  mmheadrepo0_.VEHICLEID = vehiclerep14_.VEHICLEID\r\n"+
                "                  and mmheadrepo0_.DRIVERID =driver.DRIVERID \r\n"+
                 " AND 1 = 1\r\n"+
"and itemreport10_.EWVENDORID =party.PARTYID\r\n"+
                "                  AND mmheadrepo0_.BIZTRANSACTIONTYPEID = biztransac2_.BIZTRANSACTIONTYPEID\r\n"+
            
                "                and mmheadrepo0_.TRANSPORTERID =Transporter.PARTYID \r\n"+
                "                  AND mmheadrepo0_.PARTYID = accountrep5_.ACCOUNTID\r\n" +
                    "                  AND mmheadrepo0_.PARTYBRANCHID = partybranc6_.PARTYBRANCHID\r\n" +
                    "                  AND addressrep7_.OBJECTTYPEID = -1899999839\r\n" +
                    "                  AND addressrep7_.OBJECTID = mmheadrepo0_.PARTYBRANCHID\r\n" +
                    "                  AND addressrep7_.CITYID = cityreport8_.CITYID\r\n" +
                    "                  AND addressrep7_.COUNTRYID = countryrep9_.COUNTRYID\r\n" +
                    "                  AND mmdetailre1_.ITEMID = itemreport10_.ITEMID\r\n" +
"and mmheadrepo0_.fromstoreid=fs.storeid\r\n" +
"and mmheadrepo0_.tostoreid=ts.storeid\r\n" +
"and mmheadrepo0_.storeid=st.storeid\r\n" +
                    "                  AND itemreport10_.ITEMGROUPID = itemgroupr11_.ITEMGROUPID \r\n";

// GrpType 3 and 4 overwrite the default statement built just above. Any other non-zero GrpType
// keeps the lot-info variant.
if(GrpType==3)
{Hql=
                "SELECT distinct\r\n"+
                "    mmheadrepo0_.DOCUMENTID             AS DocumentId,\r\n"+
                "    mmheadrepo0_.BIZTRANSACTIONTYPEID   AS BIZTransactionTypeId,\r\n"+
                "    biztransac2_.BIZTRANSACTIONTYPECODE AS BIZTransactionTypeCode,\r\n"+
                "     biztransac2_.BIZTRANSACTIONTYPENAME AS BIZTransactionTypeName,\r\n"+
                "     mmheadrepo0_.OUID                   AS OrganizationUnitId,\r\n"+
                "     mmheadrepo0_.PERIODID               AS PeriodId,\r\n"+
                "     mmheadrepo0_.DOCUMENTDATE           AS DocumentDate,\r\n"+
                "     mmheadrepo0_.DOCUMENTNUMBER         AS DocumentNumber,\r\n"+
                "     mmheadrepo0_.REFERENCENUMBER        AS ReferenceNumber,\r\n"+
                "     mmheadrepo0_.REFERENCEDATE            AS ReferenceDate,\r\n"+
                "     mmheadrepo0_.DUTYPAIDBILLNUMBER as DutyPaidBillNumber,\r\n"+
                "     mmheadrepo0_.DUTYPAIDBILLDATE AS DutyPaidBillDate,\r\n"+
                "     pre.DocumentNumber AS PreDocumentNumber,\r\n"+
                "     pre.DocumentDate as PreDocumentDate,\r\n"+
                "     mmheadrepo0_.REFERENCEDATE          AS ReferenceDate,\r\n"+
                "     mmheadrepo0_.PARTYID                AS PartyId,\r\n"+
                "     accountrep5_.ACCOUNTCODE            AS AccountCode,\r\n"+
                "     accountrep5_.ACCOUNTNAME            AS AccountName,\r\n"+
                "     mmheadrepo0_.PARTYBRANCHID          AS PartyBranchId,\r\n"+
                "     partybranc6_.PARTYBRANCHCODE        AS PartyBranchCode,\r\n"+
                "     partybranc6_.PARTYBRANCHNAME        AS PartyBranchName,\r\n"+
                "     partybranc6_.PARTYBRANCHSHORTNAME   AS PartyBranchShortName,\r\n"+
                "     addressrep7_.ADDRESSID              AS AddressId,\r\n"+
                "     addressrep7_.ADDRESSLINE1           AS AddressLine1,\r\n"+
                "     addressrep7_.ADDRESSLINE2           AS AddressLine2,\r\n"+
                "     addressrep7_.ADDRESSLINE3           AS AddressLine3,\r\n"+
                "     addressrep7_.ADDRESSLINE4           AS AddressLine4,\r\n"+
                "     addressrep7_.ADDRESSLINE5           AS AddressLine5,\r\n"+
                "     addressrep7_.CITYID                 AS CityId,\r\n"+
                "     cityreport8_.CITYCODE               AS CityCode,\r\n"+
                "     cityreport8_.CITYNAME               AS CityName,\r\n"+
                "     addressrep7_.COUNTRYID              AS CountryId,\r\n"+
                "     countryrep9_.COUNTRYCODE            AS CountryCode,\r\n"+
                "     countryrep9_.COUNTRYNAME            AS CountryName,\r\n"+
                "     addressrep7_.PHONE                  AS Phone,\r\n"+
                "     addressrep7_.MOBILE                 AS Mobile,\r\n"+
                "     addressrep7_.FAX                    AS Fax,\r\n"+
                "     addressrep7_.WEB                    AS Web,\r\n"+
                "     addressrep7_.MAIL                   AS Mail,\r\n"+
                "     addressrep7_.VATTINNUMBER           AS VATTINNumber,\r\n"+
                "     addressrep7_.VATCSTNUMBER           AS VATCSTNumber,\r\n"+
                "     addressrep7_.PAN                    AS PAN,\r\n"+
                "     addressrep7_.TAN                    AS TAN,\r\n"+
                "      addressrep7_.SERVICETAXNUMBER       AS ServiceTaxNumber,\r\n"+
                "     mmheadrepo0_.PARTYREFERENCENUMBER   AS PartyReferenceNumber,\r\n"+
                "     mmheadrepo0_.PARTYREFERENCEDATE     AS PartyReferenceDate,\r\n"+
                "     mmheadrepo0_.CONTAINERNO     AS ContainerNo,\r\n"+
                "     mmheadrepo0_.VEHICLEID              AS VehicleId,\r\n"+
                "     vehiclerep14_.VEHICLENUMBER         AS VehicleNumber,\r\n"+
                "     mmheadrepo0_.SPECIALINSTRUCTION     AS SpecialInstruction,\r\n"+
                "     mmheadrepo0_.DELIVERYINSTRUCTIONS   AS DeliveryInstructions,\r\n"+
                "     mmdetailre1_.RateFC                  AS Rate,\r\n"+
                "     mmdetailre1_.itembasicvalue                  AS ItemBasicValue,\r\n"+
                "     mmdetailre1_.itemnetvalue                  AS ItemNetValue,\r\n"+
                "     mmdetailre1_.TRANSACTIONACTUALQUANTITY                  AS Quantity,\r\n"+
                "    mmheadrepo0_.totalitembasicvalue   as TotalItemBasicValue,\r\n"+
                "    mmheadrepo0_.totalnetvalue         as TotalNetValue,\r\n"+
                "     mmdetailre1_.ITEMID                 AS ItemId,\r\n"+
                "     itemreport10_.ITEMCODE              AS ItemCode,\r\n"+
                "     itemreport10_.ITEMNAME              AS ItemName,\r\n"+
                "     itemreport10_.ITEMGROUPID           AS ItemGroupId,\r\n"+
                "     itemgroupr11_.ITEMGROUPCODE         AS ItemGroupCode,\r\n"+
                "     itemgroupr11_.ITEMGROUPNAME         AS ItemGroupName,\r\n"+
                "      packdetail12_.PACKNUMBERID          AS PackNumberId,\r\n"+
                "      packnumber13_.PACKNUMBER            AS PackNumber,\r\n"+
                "      packnumber13_.GROSSWEIGHT           AS GrossWeight,\r\n"+
                "      packnumber13_.NETWEIGHT             AS NetWeight,\r\n"+
                "      packdetail12_.GROSSWEIGHT           AS PackDetailGrossWeight,\r\n"+
                "      packdetail12_.NETWEIGHT             AS PackDetailNetWeight,\r\n"+
                "      packdetail12_.EXCISESLNO            AS PackDetailExciseSlno,\r\n"+
                "      packdetail12_.GoodQuantity           as GoodQuantity,\r\n"+
                "      packdetail12_.NetQuantity           as NetQuantity,\r\n"+
                "      packnumber13_.PICK as Pick,\r\n"+
                "    \r\n"+
                "   transporter.PARTYCODE as TransporterCode,\r\n"+
                "  transporter.PARTYNAME  as TransporterName,\r\n"+
                "  mmheadrepo0_.LRNUMBER as LRNumber,\r\n"+
                "   mmheadrepo0_.TOTALPACKS as TotalPacks,\r\n"+
                "   mmdetailre1_.ITEMAMOUNTPLUSFC as ItemAmountPlusFc,\r\n"+
                "  mmdetailre1_.ITEMAMOUNTminusFC as ItemAmountMinusFc,\r\n"+
                "  mmdetailre1_.ITEMOTHERAMOUNTMINUSFC   as ItemOtherAmountMinusFc,\r\n"+
                "  mmdetailre1_.ITEMOTHERAMOUNTPLUSFC   as ItemOtherAmountPlusFc,\r\n"+
                "  mmdetailre1_.ITEMOTHERMINUS  as ItemOtherMinus,\r\n"+
                "  mmdetailre1_.ITEMOTHERPLUS  as ItemOtherPlus,\r\n"+
                "  mmdetailre1_.ITEMPLUS as ItemPlus,\r\n"+
                " mmdetailre1_.ITEMminus as ItemMinus,\r\n"+
                " driver.DRIVERNAME as DriverName,\r\n" +
"mmdetailre1_.MRPRATE AS MRPRate,\r\n" +
"mmdetailre1_.ITEMPOSTEDCOST AS ItemPostedCost,\r\n" +
"party.PARTYCODE as PartyCode,\r\n" +
"party.PARTYNAME AS PartyName,\r\n" +
"party.PARTYSHORTNAME as PartyShortName\r\n" +
    "    FROM \r\n"+
                 " MVEHICLE vehiclerep14_,\r\n" +
                 " TMMHEAD mmheadrepo0_\r\n"+
                " left outer join  TMMDETAIL mmdetailre1_ on(  mmheadrepo0_.DOCUMENTID = mmdetailre1_.DOCUMENTID)\r\n"+
                "                         LEFT OUTER JOIN (Select \r\n"+
                "                                mmhead.DOCUMENTID as DocumentId,\r\n"+
                "                                mmhead.DOCUMENTDATE as DocumentDate,\r\n"+
                "                                mmhead.DOCUMENTNUMBER as DocumentNumber,\r\n"+
                "                                 mmhead.ReferenceNumber as DocumentReferenceNumber,\r\n"+
                "                                 mmhead.ReferenceDate as DocumentReferenceDate,\r\n"+
                "                                 allocation.ObjectId as DocumentDetailId,\r\n"+
                "                                 allocation1.ObjectHeaderId as ObjectHeaderId,\r\n"+
                "                                 allocation1.ObjectId as ObjectId\r\n"+
                "                              from TMMHead mmhead,TAllocation allocation,TAllocation allocation1\r\n"+
                "                              where 1=1 \r\n"+
                "                                 and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n"+
                "                                 and mmhead.DOCUMENTID = allocation.ObjectHeaderId \r\n" +
                "                                 and allocation.ALLOCATIONID = allocation1.AllotedAllocationId \r\n" +
                "                                 and allocation1.ObjectHeaderTypeId = -1899997952 \r\n" +
                "                                 and allocation1.ObjectTypeId = -1899997854 \r\n" +
                "                                 and allocation1.ALLOCATIONTYPE = 1 \r\n" +
                "                                and allocation.ALLOCATIONTYPE = 0 ) pre ON ( pre.ObjectHeaderId = mmdetailre1_.DOCUMENTID and pre.OBJECTID = mmdetailre1_.DOCUMENTDETAILID)\r\n" +
                "                            left outer join TPACKDETAIL packdetail12_ on(packdetail12_.OBJECTHEADERTYPEID in(-1899997952) and  packdetail12_.OBJECTTYPEID in( -1899997854) AND packdetail12_.OBJECTHEADERID = mmheadrepo0_.DOCUMENTID  AND packdetail12_.OBJECTID = mmdetailre1_.DOCUMENTDETAILID)\r\n" +
                "                            LEFT outer join TPACKDETAIL predoc on(predoc.OBJECTHEADERID=pre.DOCUMENTID and predoc.PACKNUMBERID=packdetail12_.PACKNUMBERID)\r\n" +
                "                                    left outer join TMMDETAIL predet on(predet.documentid=pre.DOCUMENTID and predet.SLNO =1)\r\n" +
                "                           left outer join   TPACKNUMBER packnumber13_ on(    packdetail12_.PACKNUMBERID = packnumber13_.PACKNUMBERID),\r\n" +
                "\r\n"+
                "                MBIZTRANSACTIONTYPE biztransac2_,\r\n"+
                "                  MACCOUNT accountrep5_,\r\n" +
                "                  MPARTYBRANCH partybranc6_,\r\n" +
                "                  MADDRESS addressrep7_,\r\n" +
                "                  MCITY cityreport8_,\r\n" +
                "                  MCOUNTRY countryrep9_,\r\n" +
                "                  MITEM itemreport10_,\r\n" +
                "                  MITEMGROUP itemgroupr11_,\r\n"+
                "                MPARTY transporter,\r\n"+
                "               MDRIVER driver,MPARTY party\r\n" +
                    "                WHERE \r\n"+
                "                  mmheadrepo0_.VEHICLEID = vehiclerep14_.VEHICLEID\r\n"+
                "                  and mmheadrepo0_.DRIVERID =driver.DRIVERID \r\n"+
                 " AND 1 = 1\r\n"+
"and itemreport10_.EWVENDORID =party.PARTYID\r\n"+
                "                  AND mmheadrepo0_.BIZTRANSACTIONTYPEID = biztransac2_.BIZTRANSACTIONTYPEID\r\n"+
                "                  and mmheadrepo0_.TRANSPORTERID =Transporter.PARTYID \r\n"+
                "                  AND mmheadrepo0_.PARTYID = accountrep5_.ACCOUNTID\r\n" +
                    "                  AND mmheadrepo0_.PARTYBRANCHID = partybranc6_.PARTYBRANCHID\r\n" +
                    "                  AND addressrep7_.OBJECTTYPEID = -1899999839\r\n" +
                    "                  AND addressrep7_.OBJECTID = mmheadrepo0_.PARTYBRANCHID\r\n" +
                    "                  AND addressrep7_.CITYID = cityreport8_.CITYID\r\n" +
                    "                  AND addressrep7_.COUNTRYID = countryrep9_.COUNTRYID\r\n" +
                    "                  AND mmdetailre1_.ITEMID = itemreport10_.ITEMID\r\n" +
                    "                  AND itemreport10_.ITEMGROUPID = itemgroupr11_.ITEMGROUPID\r\n" +
                    "                  AND packdetail12_.PACKNUMBERID = packnumber13_.PACKNUMBERID\r\n";}
else if(GrpType==4)
{Hql="SELECT distinct\r\n"+
                 "mmheadrepo0_.DOCUMENTID             AS DocumentId,\r\n"+
                 "mmheadrepo0_.BIZTRANSACTIONTYPEID   AS BIZTransactionTypeId,\r\n"+
                 "biztransac2_.BIZTRANSACTIONTYPECODE AS BIZTransactionTypeCode,\r\n"+
                  "biztransac2_.BIZTRANSACTIONTYPENAME AS BIZTransactionTypeName,\r\n"+
                  "mmheadrepo0_.OUID                   AS OrganizationUnitId,\r\n"+
                  "mmheadrepo0_.PERIODID               AS PeriodId,\r\n"+
                  "mmheadrepo0_.DOCUMENTDATE           AS DocumentDate,\r\n"+
                  "mmheadrepo0_.DOCUMENTNUMBER         AS DocumentNumber,\r\n"+
                  "mmheadrepo0_.REFERENCENUMBER        AS ReferenceNumber,\r\n"+
                  "mmheadrepo0_.REFERENCEDATE            AS ReferenceDate,\r\n"+
                  "mmheadrepo0_.DUTYPAIDBILLNUMBER as DutyPaidBillNumber,\r\n"+
                  "mmheadrepo0_.DUTYPAIDBILLDATE AS DutyPaidBillDate,\r\n"+
                  "pre.DocumentNumber AS PreDocumentNumber,\r\n"+
                  "pre.DocumentDate as PreDocumentDate,\r\n"+
                  "mmheadrepo0_.REFERENCEDATE          AS ReferenceDate,\r\n"+
                  "mmheadrepo0_.PARTYID                AS PartyId,\r\n"+
                  "accountrep5_.ACCOUNTCODE            AS AccountCode,\r\n"+
                  "accountrep5_.ACCOUNTNAME            AS AccountName,\r\n"+
                  "mmheadrepo0_.PARTYBRANCHID          AS PartyBranchId,\r\n"+
                  "partybranc6_.PARTYBRANCHCODE        AS PartyBranchCode,\r\n"+
                  "partybranc6_.PARTYBRANCHNAME        AS PartyBranchName,\r\n"+
                  "partybranc6_.PARTYBRANCHSHORTNAME   AS PartyBranchShortName,\r\n"+
                  "addressrep7_.ADDRESSID              AS AddressId,\r\n"+
                  "addressrep7_.ADDRESSLINE1           AS AddressLine1,\r\n"+
                  "addressrep7_.ADDRESSLINE2           AS AddressLine2,\r\n"+
                  "addressrep7_.ADDRESSLINE3           AS AddressLine3,\r\n"+
                  "addressrep7_.ADDRESSLINE4           AS AddressLine4,\r\n"+
                  "addressrep7_.ADDRESSLINE5           AS AddressLine5,\r\n"+
                  "addressrep7_.CITYID                 AS CityId,\r\n"+
                  "cityreport8_.CITYCODE               AS CityCode,\r\n"+
                  "cityreport8_.CITYNAME               AS CityName,\r\n"+
                  "addressrep7_.COUNTRYID              AS CountryId,\r\n"+
                  "countryrep9_.COUNTRYCODE            AS CountryCode,\r\n"+
                  "countryrep9_.COUNTRYNAME            AS CountryName,\r\n"+
                  "addressrep7_.PHONE                  AS Phone,\r\n"+
                  "addressrep7_.MOBILE                 AS Mobile,\r\n"+
                  "addressrep7_.FAX                    AS Fax,\r\n"+
                  "addressrep7_.WEB                    AS Web,\r\n"+
                  "addressrep7_.MAIL                   AS Mail,\r\n"+
                  "addressrep7_.VATTINNUMBER           AS VATTINNumber,\r\n"+
                  "addressrep7_.VATCSTNUMBER           AS VATCSTNumber,\r\n"+
                  "addressrep7_.PAN                    AS PAN,\r\n"+
                  "addressrep7_.TAN                    AS TAN,\r\n"+
                   "addressrep7_.SERVICETAXNUMBER       AS ServiceTaxNumber,\r\n"+
                  "mmheadrepo0_.PARTYREFERENCENUMBER   AS PartyReferenceNumber,\r\n"+
                  "mmheadrepo0_.PARTYREFERENCEDATE     AS PartyReferenceDate,\r\n"+
                  "mmheadrepo0_.CONTAINERNO     AS ContainerNo,\r\n"+
                  "mmheadrepo0_.VEHICLEID              AS VehicleId,\r\n"+
                  "vehiclerep14_.VEHICLENUMBER         AS VehicleNumber,\r\n"+
                  "mmheadrepo0_.SPECIALINSTRUCTION     AS SpecialInstruction,\r\n"+
                  "mmheadrepo0_.DELIVERYINSTRUCTIONS   AS DeliveryInstructions,\r\n"+
                  "mmdetailre1_.RateFC                  AS Rate,\r\n"+
                  "mmdetailre1_.itembasicvalue                  AS ItemBasicValue,\r\n"+
                  "mmdetailre1_.itemnetvalue                  AS ItemNetValue,\r\n"+
                  "mmdetailre1_.TRANSACTIONACTUALQUANTITY                  AS Quantity,\r\n"+
                "mmheadrepo0_.totalitembasicvalue   as TotalItemBasicValue,\r\n"+
                "mmheadrepo0_.totalnetvalue         as TotalNetValue,\r\n"+
                  "mmdetailre1_.ITEMID                 AS ItemId,\r\n"+
                  "itemreport10_.ITEMCODE              AS ItemCode,\r\n"+
                  "itemreport10_.ITEMNAME              AS ItemName,\r\n"+
                  "itemreport10_.ITEMGROUPID           AS ItemGroupId,\r\n"+
                  "itemgroupr11_.ITEMGROUPCODE         AS ItemGroupCode,\r\n"+
                  "itemgroupr11_.ITEMGROUPNAME         AS ItemGroupName,\r\n"+
                  "packdetail12_.PACKNUMBERID          AS PackNumberId,\r\n"+
                  "packnumber13_.PACKNUMBER            AS PackNumber,\r\n"+
                  "packnumber13_.GROSSWEIGHT           AS GrossWeight,\r\n"+
                  "packnumber13_.NETWEIGHT             AS NetWeight,\r\n"+
                  "packdetail12_.GROSSWEIGHT           AS PackDetailGrossWeight,\r\n"+
                  "packdetail12_.NETWEIGHT             AS PackDetailNetWeight,\r\n"+
                  "packdetail12_.EXCISESLNO            AS PackDetailExciseSlno,\r\n"+
                  "packdetail12_.GoodQuantity           as GoodQuantity,\r\n"+
                  "packdetail12_.NetQuantity           as NetQuantity,\r\n"+
                  "packnumber13_.PICK as Pick,\r\n"+
                "lot.LOTNUMBER as LotNumber,\r\n"+
                "lotdetail.GoodQuantity as LotQuantity,\r\n"+
                "\r\n"+
                "transporter.PARTYCODE as TransporterCode,\r\n"+
               "transporter.PARTYNAME  as TransporterName,\r\n"+
               "mmheadrepo0_.LRNUMBER as LRNumber,\r\n"+
                "mmheadrepo0_.TOTALPACKS as TotalPacks,\r\n"+
                "mmdetailre1_.ITEMAMOUNTPLUSFC as ItemAmountPlusFc,\r\n"+
               "mmdetailre1_.ITEMAMOUNTminusFC as ItemAmountMinusFc,\r\n"+
               "mmdetailre1_.ITEMOTHERAMOUNTMINUSFC   as ItemOtherAmountMinusFc,\r\n"+
               "mmdetailre1_.ITEMOTHERAMOUNTPLUSFC   as ItemOtherAmountPlusFc,\r\n"+
               "mmdetailre1_.ITEMOTHERMINUS  as ItemOtherMinus,\r\n"+
               "mmdetailre1_.ITEMOTHERPLUS  as ItemOtherPlus,\r\n"+
               "mmdetailre1_.ITEMPLUS as ItemPlus,\r\n"+
              "mmdetailre1_.ITEMminus as ItemMinus,\r\n" +
              "driver.DRIVERNAME as DriverName,\r\n" +
              "mmdetailre1_.MRPRATE AS MRPRate,\r\n" +
              "mmdetailre1_.ITEMPOSTEDCOST AS ItemPostedCost,\r\n" +
              "party.PARTYCODE as PartyCode,\r\n" +
              "party.PARTYNAME AS PartyName,\r\n" +
              "party.PARTYSHORTNAME as PartyShortName\r\n" +
                 "FROM \r\n"+
                  " MVEHICLE vehiclerep14_,\r\n" +
                  " TMMHEAD mmheadrepo0_\r\n"+
                " left outer join  TMMDETAIL mmdetailre1_ on(  mmheadrepo0_.DOCUMENTID = mmdetailre1_.DOCUMENTID)\r\n"+
                "                         LEFT OUTER JOIN (Select \r\n"+
                "                                mmhead.DOCUMENTID as DocumentId,\r\n"+
                "                                mmhead.DOCUMENTDATE as DocumentDate,\r\n"+
                "                                mmhead.DOCUMENTNUMBER as DocumentNumber,\r\n"+
                "                                 mmhead.ReferenceNumber as DocumentReferenceNumber,\r\n"+
                "                                 mmhead.ReferenceDate as DocumentReferenceDate,\r\n"+
                "                                 allocation.ObjectId as DocumentDetailId,\r\n"+
                "                                 allocation1.ObjectHeaderId as ObjectHeaderId,\r\n"+
                "                                 allocation1.ObjectId as ObjectId\r\n"+
                "                              from TMMHead mmhead,TAllocation allocation,TAllocation allocation1\r\n"+
                "                              where 1=1 \r\n"+
                "                                 and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n"+
                "                                 and mmhead.DOCUMENTID = allocation.ObjectHeaderId \r\n" +
                "                                 and allocation.ALLOCATIONID = allocation1.AllotedAllocationId \r\n" +
                "                                 and allocation1.ObjectHeaderTypeId = -1899997952 \r\n" +
                "                                 and allocation1.ObjectTypeId = -1899997854 \r\n" +
                "                                 and allocation1.ALLOCATIONTYPE = 1 \r\n" +
                "                                and allocation.ALLOCATIONTYPE = 0 ) pre ON ( pre.ObjectHeaderId = mmdetailre1_.DOCUMENTID and pre.OBJECTID = mmdetailre1_.DOCUMENTDETAILID)\r\n" +
                "                              left outer join TPACKDETAIL packdetail12_ on(packdetail12_.OBJECTHEADERTYPEID in(-1899997952) and  packdetail12_.OBJECTTYPEID in( -1899997854) AND packdetail12_.OBJECTHEADERID = mmheadrepo0_.DOCUMENTID  AND packdetail12_.OBJECTID = mmdetailre1_.DOCUMENTDETAILID)\r\n" +
                "                              LEFT outer join TPACKDETAIL predoc on(predoc.OBJECTHEADERID=pre.DOCUMENTID and predoc.PACKNUMBERID=packdetail12_.PACKNUMBERID)\r\n" +
                "                                 left outer join TMMDETAIL predet on(predet.documentid=pre.DOCUMENTID and predet.SLNO =1)\r\n" +
                "                               left outer join   TPACKNUMBER packnumber13_ on(    packdetail12_.PACKNUMBERID = packnumber13_.PACKNUMBERID)\r\n" +
                "                               left outer join TLOT packlot on(packlot.LOTID =packnumber13_.LOTID )\r\n"+
                "                left outer join TLOTDETAIL lotdetail on(lotdetail.objectheaderid=mmheadrepo0_.documentid and lotdetail.objectid=mmdetailre1_.documentdetailid and lotdetail.OBJECTHEADERTYPEID in(-1899997952) and  lotdetail.OBJECTTYPEID in( -1899997854))\r\n" +
                "                left outer join TLOT lot on(lot.LOTID =lotdetail.lotid),\r\n" +
                "\r\n"+
                "                 MBIZTRANSACTIONTYPE biztransac2_,\r\n"+
                "                   MACCOUNT accountrep5_,\r\n" +
                "                   MPARTYBRANCH partybranc6_,\r\n" +
                "                   MADDRESS addressrep7_,\r\n" +
                "                   MCITY cityreport8_,\r\n" +
                "                   MCOUNTRY countryrep9_,\r\n" +
                "                   MITEM itemreport10_,\r\n" +
                "                   MITEMGROUP itemgroupr11_,\r\n"+
                "                 MPARTY transporter,\r\n"+
                "                MDRIVER driver,MPARTY party\r\n" +
                "              \r\n" +
                "                 WHERE \r\n" +
                "                   mmheadrepo0_.VEHICLEID = vehiclerep14_.VEHICLEID\r\n" +
                "                   and mmheadrepo0_.DRIVERID =driver.DRIVERID \r\n" +
                 " AND 1 = 1\r\n" +
                  "and itemreport10_.EWVENDORID =party.PARTYID\r\n"+
                   " AND mmheadrepo0_.BIZTRANSACTIONTYPEID = biztransac2_.BIZTRANSACTIONTYPEID\r\n"+
                 "and mmheadrepo0_.TRANSPORTERID =Transporter.PARTYID \r\n" +
                   " AND mmheadrepo0_.PARTYID = accountrep5_.ACCOUNTID\r\n" +
                   "                   AND mmheadrepo0_.PARTYBRANCHID = partybranc6_.PARTYBRANCHID\r\n" +
                   "                   AND addressrep7_.OBJECTTYPEID = -1899999839\r\n" +
                   "                   AND addressrep7_.OBJECTID = mmheadrepo0_.PARTYBRANCHID\r\n" +
                   "                   AND addressrep7_.CITYID = cityreport8_.CITYID\r\n" +
                   "                   AND addressrep7_.COUNTRYID = countryrep9_.COUNTRYID\r\n" +
                   "                   AND mmdetailre1_.ITEMID = itemreport10_.ITEMID\r\n" +
                   "                   AND itemreport10_.ITEMGROUPID = itemgroupr11_.ITEMGROUPID \r\n" +
                   "                   AND packdetail12_.PACKNUMBERID = packnumber13_.PACKNUMBERID \r\n";}
// The lot number is matched as a substring, and single quotes are doubled before it is embedded in
// the literal. This filter references the alias "lot", so it is appended only to the GrpType 4
// variant that still joins TLOT as "lot", and to the default variant.
if(LotNumber!="" && GrpType!=3)
{Hql+="and lot.lotnumber like '%"+LotNumber.Replace("'","''")+"%'";}
// When lot tracking is "0", rows without a lot are dropped. This is why the earlier check insists
// on an item or lot filter in that mode.
if(LotTracking=="0" && GrpType!=3)
{Hql+="  and lot.lotnumber is not null\r\n";}}

}
else
{if(GrpType==0)
{Hql=
                "select \r\n"+
                "count(*) \r\n"+
                 " from \r\n"+
                 "     MVEHICLE vehiclerep14_,\r\n"+
                 "     TMMHEAD mmheadrepo0_\r\n"+
                " left outer join  TMMDETAIL mmdetailre1_ on(  mmheadrepo0_.DOCUMENTID = mmdetailre1_.DOCUMENTID)\r\n"+
                "                         LEFT OUTER JOIN (Select \r\n"+
                "                                mmhead.DOCUMENTID as DocumentId,\r\n"+
                "                                mmhead.DOCUMENTDATE as DocumentDate,\r\n"+
                "                                mmhead.DOCUMENTNUMBER as DocumentNumber,\r\n"+
                "                                 mmhead.ReferenceNumber as DocumentReferenceNumber,\r\n"+
                "                                 mmhead.ReferenceDate as DocumentReferenceDate,\r\n"+
                "                                 allocation.ObjectId as DocumentDetailId,\r\n"+
                "                                 allocation1.ObjectHeaderId as ObjectHeaderId,\r\n"+
                "                                 allocation1.ObjectId as ObjectId\r\n"+
                "                              from TMMHead mmhead,TAllocation allocation,TAllocation allocation1\r\n"+
                "                              where 1=1 \r\n"+
                "                                 and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n"+
                "                                 and mmhead.DOCUMENTID = allocation.ObjectHeaderId \r\n" +
                "                                 and allocation.ALLOCATIONID = allocation1.AllotedAllocationId \r\n" +
                "                                 and allocation1.ObjectHeaderTypeId = -1899997952 \r\n" +
                "                                 and allocation1.ObjectTypeId = -1899997854 \r\n" +
                "                                 and allocation1.ALLOCATIONTYPE = 1 \r\n" +
                "                                and allocation.ALLOCATIONTYPE = 0 ) pre ON ( pre.ObjectHeaderId = mmdetailre1_.DOCUMENTID and pre.OBJECTID = mmdetailre1_.DOCUMENTDETAILID)\r\n" +
                "                                 left outer join TPACKDETAIL packdetail12_ on(packdetail12_.OBJECTHEADERTYPEID in(-1899997952) and  packdetail12_.OBJECTTYPEID in( -1899997854) AND packdetail12_.OBJECTHEADERID = mmheadrepo0_.DOCUMENTID  AND packdetail12_.OBJECTID = mmdetailre1_.DOCUMENTDETAILID)\r\n" +
                "                                 LEFT outer join TPACKDETAIL predoc on(predoc.OBJECTHEADERID=pre.DOCUMENTID and predoc.PACKNUMBERID=packdetail12_.PACKNUMBERID)\r\n" +
                "                                 left outer join TMMDETAIL predet on(predet.documentid=pre.DOCUMENTID and predet.SLNO =1)\r\n" +
                "                                  left outer join   TPACKNUMBER packnumber13_ on(    packdetail12_.PACKNUMBERID = packnumber13_.PACKNUMBERID)\r\n" +
                "                                 left outer join TLOT packlot on(packlot.LOTID =packnumber13_.LOTID )\r\n"+
                "               left outer join TLOTDETAIL lotdetail on(lotdetail.objectheaderid=mmheadrepo0_.documentid and lotdetail.objectid=mmdetailre1_.documentdetailid and lotdetail.OBJECTHEADERTYPEID in(-1899997952) and  lotdetail.OBJECTTYPEID in( -1899997854))\r\n" +
                "               left outer join TLOT lot on(lot.LOTID =lotdetail.lotid),\r\n" +
                "\r\n"+
                "                MBIZTRANSACTIONTYPE biztransac2_,\r\n"+
                "                MDRIVER driver,\r\n"+
            
                "                  MACCOUNT accountrep5_,\r\n" +
                "                  MPARTYBRANCH partybranc6_,\r\n" +
                "                  MADDRESS addressrep7_,\r\n" +
                "                  MCITY cityreport8_,\r\n" +
                "                  MCOUNTRY countryrep9_,\r\n" +
                "                  MITEM itemreport10_,\r\n" +
                "                  MITEMGROUP itemgroupr11_,\r\n"+
                "                MPARTY transporter\r\n"+
          
                "                where \r\n"+
                "                  mmheadrepo0_.VEHICLEID = vehiclerep14_.VEHICLEID\r\n"+
                "                  and mmheadrepo0_.DRIVERID =driver.DRIVERID \r\n"+
                 " AND 1 = 1\r\n"+
                "                  AND mmheadrepo0_.BIZTRANSACTIONTYPEID = biztransac2_.BIZTRANSACTIONTYPEID\r\n"+
                 
                "                and mmheadrepo0_.TRANSPORTERID =Transporter.PARTYID \r\n"+
                "                  AND mmheadrepo0_.PARTYID = accountrep5_.ACCOUNTID\r\n" +
                    "                  AND mmheadrepo0_.PARTYBRANCHID = partybranc6_.PARTYBRANCHID\r\n" +
                    "                  AND addressrep7_.OBJECTTYPEID = -1899999839\r\n" +
                    "                  AND addressrep7_.OBJECTID = mmheadrepo0_.PARTYBRANCHID\r\n" +
                    "                  AND addressrep7_.CITYID = cityreport8_.CITYID\r\n" +
                    "                  AND addressrep7_.COUNTRYID = countryrep9_.COUNTRYID\r\n" +
                    "                  AND mmdetailre1_.ITEMID = itemreport10_.ITEMID\r\n"+
                    "                  AND itemreport10_.ITEMGROUPID = itemgroupr11_.ITEMGROUPID \r\n";
// These lot conditions match the ones appended to the GrpType 0 row statement, so the count text
// carries the same lot filters and the same lot alias.
if(LotNumber!="")
{Hql+="and lot.lotnumber like '%"+LotNumber.Replace("'","''")+"%'";}
// As in the row statement, lottracking "0" excludes lines whose lot number is null, including
// lines where the outer join found no lot detail.
if(LotTracking=="0")
{Hql+="  and lot.lotnumber is not null\r\n";}}else{Hql=" select\r\n"+
                    "     count(*)\r\n"+
                    "      from   MVEHICLE vehiclerep14_,\r\n" +
                    "     TMMHEAD mmheadrepo0_\r\n"+
                    "     LEFT OUTER JOIN TMMDETAIL mmdetailre1_\r\n"+
                    "       ON( mmheadrepo0_.DOCUMENTID = mmdetailre1_.DOCUMENTID )\r\n"+
                    "     LEFT OUTER JOIN (SELECT mmhead.DOCUMENTID          AS DocumentId,\r\n"+
                    "                             mmhead.DOCUMENTDATE        AS DocumentDate,\r\n"+
                    "                             mmhead.DOCUMENTNUMBER      AS DocumentNumber,\r\n"+
                    "                             mmhead.ReferenceNumber     AS DocumentReferenceNumber,\r\n"+
                    "                             mmhead.ReferenceDate       AS DocumentReferenceDate,\r\n"+
                    "                             allocation.ObjectId        AS DocumentDetailId,\r\n"+
                    "                             allocation1.ObjectHeaderId AS ObjectHeaderId,\r\n"+
                    "                             allocation1.ObjectId       AS ObjectId\r\n"+
                    "                      FROM   TMMHead mmhead,\r\n"+
                    "                             TAllocation allocation,\r\n"+
                    "                             TAllocation allocation1\r\n"+
                    "                      WHERE  1 = 1\r\n"+
                    "                             AND mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n" +
                    "                             AND mmhead.DOCUMENTID = allocation.ObjectHeaderId\r\n" +
                    "                             AND allocation.ALLOCATIONID = allocation1.AllotedAllocationId\r\n" +
                    "                             AND allocation1.ObjectHeaderTypeId = -1899997952\r\n" +
                    "                             AND allocation1.ObjectTypeId = -1899997854\r\n" +
                    "                             AND allocation1.ALLOCATIONTYPE = 1\r\n" +
                    "                             AND allocation.ALLOCATIONTYPE = 0) pre\r\n" +
                    "       ON ( pre.ObjectHeaderId = mmdetailre1_.DOCUMENTID\r\n" +
                    "            AND pre.OBJECTID = mmdetailre1_.DOCUMENTDETAILID )\r\n" +
                    "     LEFT OUTER JOIN (SELECT packdetail.objectheaderid   AS ObjectHederId,\r\n" +
                    "                             Sum(packdetail.GROSSWEIGHT) AS PackDetailTotalGrossWeight,\r\n" +
                    "                             Sum(packdetail.NetWeight)   AS PackDetailTotalNetWeight,\r\n" +
                    "                             Min(packdetail.EXCISESLNO)  AS CEXMinNumber,\r\n" +
                    "                             Max(packdetail.ExciseSlno)  AS CEXMaxNumber,\r\n" +
                    "                             Min(packnumber.PACKNUMBER)  AS MINPackNumber,\r\n" +
                    "                             Max(packnumber.PACKNUMBER)  AS MAXPackNumber,\r\n"+
                    "                             MAX(packlot.LOTNUMBER ) as Lot\r\n"+
                    "                      FROM   tpackdetail packdetail,\r\n" +
                    "                             tpacknumber packnumber,\r\n" +
                    "                             TLOT packlot\r\n" +
                    "                      WHERE  packdetail.PACKNUMBERID = packnumber.PACKNUMBERID\r\n" +
                    "                             AND packdetail.OBJECTHEADERTYPEID IN( -1899997952 )\r\n" +
                    "                             AND packdetail.OBJECTTYPEID IN( -1899997854 )\r\n" +
                    "                             and packlot.LOTID =packnumber.LOTID \r\n"+
                    "                      GROUP  BY packdetail.objectheaderid)packdetail12_\r\n"+
                    "       ON ( packdetail12_.ObjectHederId = mmheadrepo0_.documentid )\r\n"+
                    "\r\n" +
                    "     LEFT OUTER JOIN TLOTDETAIL lotdetail\r\n"+
                    "       ON( lotdetail.objectheaderid = mmheadrepo0_.documentid\r\n" +
                    "           AND lotdetail.objectid = mmdetailre1_.documentdetailid\r\n" +
                    "           AND lotdetail.OBJECTHEADERTYPEID IN( -1899997952 )\r\n" +
                    "           AND lotdetail.OBJECTTYPEID IN( -1899997854 )\r\n" +
                    "           AND lotdetail.SLNO = 1 )\r\n" +
                    "     LEFT OUTER JOIN TLOT lot\r\n"+
                    "       ON( lot.LOTID = lotdetail.lotid ),\r\n" +
                    "     MBIZTRANSACTIONTYPE biztransac2_,\r\n" +
                    "     MACCOUNT accountrep5_,\r\n" +
                    "     MPARTYBRANCH partybranc6_,\r\n" +
                    "     MADDRESS addressrep7_,\r\n" +
                    "     MCITY cityreport8_,\r\n" +
                    "     MCOUNTRY countryrep9_,\r\n" +
                    "     MITEM itemreport10_,\r\n" +
                    "     MITEMGROUP itemgroupr11_,\r\n" +
                    "     MPARTY transporter\r\n"+
 
                    "  where  mmheadrepo0_.VEHICLEID = vehiclerep14_.VEHICLEID\r\n" +
                    "         AND 1 = 1\r\n" +
                    "         AND mmheadrepo0_.BIZTRANSACTIONTYPEID = biztransac2_.BIZTRANSACTIONTYPEID\r\n" +
                    "         AND mmheadrepo0_.TRANSPORTERID = Transporter.PARTYID\r\n" +
                    "         AND mmheadrepo0_.PARTYID = accountrep5_.ACCOUNTID\r\n" +
                    "         AND mmheadrepo0_.PARTYBRANCHID = partybranc6_.PARTYBRANCHID\r\n" +
                    "         AND addressrep7_.OBJECTTYPEID = -1899999839\r\n" +
                    "         AND addressrep7_.OBJECTID = mmheadrepo0_.PARTYBRANCHID\r\n" +
                    "         AND addressrep7_.CITYID = cityreport8_.CITYID\r\n" +
                    "         AND addressrep7_.COUNTRYID = countryrep9_.COUNTRYID\r\n" +
                    "         AND mmdetailre1_.ITEMID = itemreport10_.ITEMID\r\n" +
                    "         AND itemreport10_.ITEMGROUPID = itemgroupr11_.ITEMGROUPID\r\n"; }}

// Report type 0 uses a filter map that also knows PackNumberId. Other report types use the map
// with store, category, brand and SKU columns. Each map is applied twice: once with the screen
// criteria, then with the user's standing criteria.
if(ReportType==0)
{Hql=GetMMWithPackingDetails(Hql,CriteriaDTO,LoginDTO);
// Despite the shared name, this call binds to the three-argument overload that takes the query
// string. It applies the report type 0 filter map and does not re-enter this method.
Hql=GetMMWithPackingDetails(Hql,LoginDTO.UserCriteriaDTO,LoginDTO);}
else
{Hql= GetMMWithPackingWODetails(Hql,CriteriaDTO,LoginDTO);
Hql= GetMMWithPackingWODetails(Hql,LoginDTO.UserCriteriaDTO,LoginDTO);}

// Only the comma-separated entries that parse as a long are kept, and they are re-joined with
// commas before being spliced into the IN list. For example, "12, 7,x" becomes "12,7". If no entry
// parses, the IN list is empty.
if(OUGroupId!=""){string SafeOUGroupId=string.Join(",",OUGroupId.Split(',').Select(Id=>Id.Trim()).Where(Id=>{long Value;return long.TryParse(Id,out Value);}));
// Restricts rows to organization units in the chosen groups that the logged-in user has access
// rights of type 0 for. This subquery is appended after criteria filtering and before the ORDER
// BY, so it must stay ahead of the ORDER BY append below.
Hql=Hql+" and mmheadrepo0_.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in ("+SafeOUGroupId+")\r\n"+
"and a.ouid = b.ouid\r\n"+
"and b.userid in ("+LoginDTO.UserId+")    -- login userid\r\n"+
"and b.type=0\r\n)\r\n";}

// The ORDER BY is appended last because every earlier step adds further AND clauses to the WHERE.
// With lot tracking "0", rows are grouped by lot number first, except in the GrpType 3 variant,
// which has no lot join.
if(LotTracking=="0" && !(Count==false && ReportType!=0 && GrpType==3))
{Hql+= "order by lot.lotnumber, mmheadrepo0_.DOCUMENTDATE,mmheadrepo0_.DOCUMENTNUMBER \r\n";}
else
{Hql+= "order by mmheadrepo0_.DOCUMENTDATE,mmheadrepo0_.DOCUMENTNUMBER \r\n";}

// Named parameters are substituted after all text has been assembled, so any ":name" token that
// criteria or fragments introduced is resolved in one pass. The names and values are matched by
// position in the two arrays.
Hql=ObjCommonDAL.ChangedByNamedParam(Hql,new[]{"reporttype", 
                                                "grouptype", 
                                                "itemselection", 
                                                "itemid", 
                                                "ougroupid",
                                                "lotnumber",
                                                "lottracking"
                                                },
new object[]{ReportType,GrpType,ItemSelection,ItemId,OUGroupId, LotNumber,LotTracking});

// Both the criteria passes and the named-parameter substitution have already run on Hql when this
// branch is chosen, whichever way Count is set.
if(Count==false){
// FirstNumber and MaxResult are passed through here, so the caller's page bounds limit the rows
// returned. Pages follow the ORDER BY on lot number, document date and document number appended
// earlier.
var PackingSlipReportDTOList =GenericDAL.ExceuteSelectQuery<MMPackingSlipReportDTO>(Hql ,LoginDTO,FirstNumber,MaxResult, null);
// Charges are fetched only for report type 0. They come from a separate query through a second DAL
// instance and are attached to each report row by DocumentId.
if(ReportType==0){
    string Hql1="";
    // The charge query runs on its own lazy-loading DAL, built from the same LoginDTO with the
    // same two false flags as the main one.
    IGenericLazyLoadingFrameDAL GenericDAL1 =new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                
        // The charge query uses the same alias names (mmheadrepo0_, biztransac2_) as the main
        // query, so the shared filter column names resolve against it unchanged.
        Hql1= 
        "select \r\n"+
        "mmheadrepo0_.DOCUMENTID as DocumentId,\r\n"+
        "b.DocumentDetailId as DocumentDetailId,\r\n"+
        "b.CALCULATEDVALUE as CalculatedValue,\r\n"+
        "b.INPUTVALUE as InputValue,\r\n"+
        "b.FORMULAID as FormulaId,\r\n"+
        "c.CHARGENATURE as ChargeNature,\r\n"+
        
        "d.FORMULANAME as FormulaName,\r\n" +
        "d.PRINTINGNAME as PrintingName ,\r\n"+
        "c.PRINTREQUIRED as PrintRequired \r\n" +
        "  from  \r\n"+
        "  TMMHEAD mmheadrepo0_,TMMCHARGES b,MCHARGEDETAIL c,MFORMULA d,MBIZTRANSACTIONTYPE biztransac2_\r\n" +
          "where 1=1\r\n"+
            "and mmheadrepo0_.documentid=b.documentid\r\n"+
            "and b.CHARGEDETAILID =c.CHARGEDETAILID \r\n"+
            "and biztransac2_.BIZTRANSACTIONTYPEID =mmheadrepo0_.BIZTRANSACTIONTYPEID \r\n"+
            "and b.FORMULAID =d.FORMULAID  \r\n";

// The charge query has its own narrower filter map because it joins only the head, charges, charge
// detail, formula and transaction type. A filter naming any other alias would not resolve there.
Hql1=GetMMWithPackingDetailsCharges(Hql1,CriteriaDTO,LoginDTO);
Hql1=GetMMWithPackingDetailsCharges(Hql1,LoginDTO.UserCriteriaDTO,LoginDTO);
        // The charge query is not paged. Every charge row that passes its filters is loaded, and
        // the loop below keeps only those whose DocumentId matches a row on the current page.
        var MMPackingSlipChargesArrayDTOList =GenericDAL1.ExceuteSelectQuery<MMPackingSlipChargesDTO>(Hql1 ,LoginDTO,-1,-1, null);

// Each report row receives every charge row for its document. Detail rows of the same document
// therefore carry the same list. If a document has no charges, the list is empty rather than null.
for(int i = 0;i < PackingSlipReportDTOList.Count;i++)
{var SelectedMMPackingSlipChargesArray = MMPackingSlipChargesArrayDTOList.FindAll(DTO => DTO .DocumentId == PackingSlipReportDTOList[i].DocumentId);
// FindAll returns a new list on each call, so rows get separate list objects with the same
// contents. Example: page rows for documents 10, 10 and 11, with charge rows 10a, 10b and 11a, get
// [10a, 10b], [10a, 10b] and [11a]. Each row scans the whole charge list, so the work grows with
// rows times charges.
PackingSlipReportDTOList[i].MMPackingSlipChargesArray=SelectedMMPackingSlipChargesArray;
}}

// Commit is reached only after the main query finishes without throwing. For report type 0, the
// charge query and the attachment loop must also have finished without throwing.
GenericDAL.Commit();

return PackingSlipReportDTOList; }else{List<MMPackingSlipReportDTO>grdList = new 
List<MMPackingSlipReportDTO>();
MMPackingSlipReportDTO grd = new 
MMPackingSlipReportDTO();     
int num = 0;                 
grd.NumberOfRecords=num;       
grdList.Add(grd); 
GenericDAL.Commit();                       
return grdList; } }catch(Exception ex){throw ex;}finally{ObjCommonDAL=null;GenericDAL=null;}}



/// <summary>
/// This map serves the report types other than 0. The document number bounds compare against
/// DocumentId.
/// </summary>
public string GetMMWithPackingWODetails(string Hql,CriteriaDTO CriteriaDTO,LoginDTO LoginDTO)
{ICommonFunctionFrameDAL ObjCommonDAL=new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
try{
// A null CriteriaDTO, as when the user has no standing criteria, returns the text unchanged.
if(CriteriaDTO!=null){
// Each column is written with the alias it needs, so an entry works only with a statement that
// joins that alias. lotdetail and lot are joined by the default statement and by GrpType 4, but
// not by GrpType 3. packnumber13_ is joined by GrpType 3 and 4, but not by the default. The store,
// category, brand and stock-post entries use mmheadrepo0_, itemreport10_ and mmdetailre1_, which
// every variant has.
string[,] FieldAndColumnArray =new string[,]
{
               {"BizTransactionId","biztransac2_.BIZTransactionId"}, 
               {"BIZTransactionTypeId","biztransac2_.BIZTransactionTypeId"},
               {"BIZTransactionClassId","biztransac2_.BIZTransactionClassId"},
               {"BIZTransactionSubClassId","biztransac2_.BIZTransactionSubClassId"},
               {"OUId","mmheadrepo0_.OUID"},
               {"PartyId","mmheadrepo0_.PARTYID"},
               {"PartyBranchId","mmheadrepo0_.PARTYBRANCHID"},
               {"PeriodId","mmheadrepo0_.PERIODID"},
               {"PeriodFromDate","mmheadrepo0_.DocumentDate"},
               {"PeriodToDate","mmheadrepo0_.DocumentDate"},
               {"ItemId","mmdetailre1_.ITEMID"},
               {"ItemGroupId","itemreport10_.ITEMGROUPID"},
               {"PackNumber","packnumber13_.PACKNUMBER"},
               {"FromDocumentNumber","mmheadrepo0_.DocumentId"},
               {"ToDocumentNumber","mmheadrepo0_.DocumentId"},
               {"LotId","lotdetail.lotid"},
               {"StoreId","mmheadrepo0_.StoreId"},
               {"FromStoreId","mmheadrepo0_.FromStoreId"},
               {"ToStoreId","mmheadrepo0_.ToStoreId"},
               {"CategoryId","itemreport10_.CategoryId"},
               {"SubCategoryId","itemreport10_.SubCategoryId"},
               {"ItemBrandId","itemreport10_.ItemBrandId"},
               {"SKUId","lot.SKUId"},
               {"StockPostType","mmdetailre1_.StockPostType"},
};
Hql=ObjCommonDAL.ApplyCriteria(Hql,FieldAndColumnArray,CriteriaDTO,LoginDTO); }
return Hql;}catch(Exception ex)
{throw ex;}finally{ObjCommonDAL=null;} }

/// <summary>
/// This map serves report type 0. It adds a PackNumberId filter on the pack detail alias used by
/// the grouped variants.
/// </summary>
public string GetMMWithPackingDetails(string Hql,CriteriaDTO CriteriaDTO,LoginDTO LoginDTO){ICommonFunctionFrameDAL ObjCommonDAL=new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
// packdetail12_.PACKNUMBERID and packnumber13_.PACKNUMBER are plain columns only in the GrpType 0
// statement. In GrpType 1, packdetail12_ is the grouped subquery, exposing only ObjectHederId, the
// weight sums, the min and max numbers and Lot, and packnumber13_ is not joined. lotdetail, with
// its lotid, is joined in both.
try{if(CriteriaDTO!=null){string[,] FieldAndColumnArray =new string[,]
{
               {"BizTransactionId","biztransac2_.BIZTransactionId"},
               {"BIZTransactionTypeId","biztransac2_.BIZTransactionTypeId"},
               {"BIZTransactionClassId","biztransac2_.BIZTransactionClassId"},
               {"BIZTransactionSubClassId","biztransac2_.BIZTransactionSubClassId"},
               {"OUId","mmheadrepo0_.OUID"},
               {"PartyId","mmheadrepo0_.PARTYID"},
               {"PartyBranchId","mmheadrepo0_.PARTYBRANCHID"},
               {"PeriodId","mmheadrepo0_.PERIODID"},
               {"PeriodFromDate","mmheadrepo0_.DocumentDate"},
               {"PeriodToDate","mmheadrepo0_.DocumentDate"},
               {"ItemId","mmdetailre1_.ITEMID"},
               {"ItemGroupId","itemreport10_.ITEMGROUPID"},
               {"PackNumber","packnumber13_.PACKNUMBER"},
               {"FromDocumentNumber","mmheadrepo0_.DocumentId"},
               {"ToDocumentNumber","mmheadrepo0_.DocumentId"},
               {"LotId","lotdetail.lotid"},
               {"PackNumberId","packdetail12_.PACKNUMBERID"},
               {"StoreId","mmheadrepo0_.StoreId"},
               {"FromStoreId","mmheadrepo0_.FromStoreId"},
               {"ToStoreId","mmheadrepo0_.ToStoreId"},
}; 
Hql=ObjCommonDAL.ApplyCriteria(Hql,FieldAndColumnArray,CriteriaDTO,LoginDTO); }return Hql;}catch(Exception ex)
{throw ex;}finally{ObjCommonDAL=null;}}

/// <summary>
/// This is the map for the charge query. It uses mmheadrepo0_ and biztransac2_, the head and
/// transaction type aliases the charge query shares with the main statements, and lists no party,
/// item, store, lot or pack columns. Charge rows are later attached only to report rows with the
/// same DocumentId, so charges of documents outside the report never reach the result.
/// BIZTransactionTypeId points at the head's column, which the charge query equates with
/// biztransac2_.
/// </summary>
public string GetMMWithPackingDetailsCharges(string Hql,CriteriaDTO CriteriaDTO,LoginDTO LoginDTO){ICommonFunctionFrameDAL ObjCommonDAL=new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
try{if(CriteriaDTO!=null){string[,] FieldAndColumnArray =new string[,]
{
               {"BizTransactionId","biztransac2_.BIZTransactionId"},
               {"BIZTransactionTypeId","mmheadrepo0_.BIZTransactionTypeId"},
               {"BIZTransactionClassId","biztransac2_.BIZTransactionClassId"},
               {"BIZTransactionSubClassId","biztransac2_.BIZTransactionSubClassId"},
               {"OUId","mmheadrepo0_.OUID"},
               {"PeriodFromDate","mmheadrepo0_.DocumentDate"},
               {"PeriodToDate","mmheadrepo0_.DocumentDate"},
               {"FromDocumentNumber","mmheadrepo0_.DocumentNumber"},
               {"ToDocumentNumber","mmheadrepo0_.DocumentNumber"},
}; 
Hql=ObjCommonDAL.ApplyCriteria(Hql,FieldAndColumnArray,CriteriaDTO,LoginDTO); }return Hql;}catch(Exception ex)
{throw ex;}finally{ObjCommonDAL=null;}}


/// <summary>
/// The summary returns one row per sale order line with ordered, planned and outstanding quantity,
/// and the pack count from the packing details.
/// </summary>
public List<SaleOrderPackingSlipSummaryDTO>GetSaleOrderPackingSlipSummary( int FirstNumber, int MaxResult,CriteriaDTO CriteriaDTO,LoginDTO LoginDTO,bool Count=false){ICommonFunctionFrameDAL ObjCommonDAL=new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();IGenericFrameDAL GenericDAO=new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
// The text assembled below names database tables such as TMMHEAD and TPACKDETAIL rather than
// report entities. It is run with ExceuteSelectQuery, like the other raw-SQL reports in this
// class.
try{string Hql = "";string DocumentStatus="0";
// Every section is scanned for "documentstatus", and the last match wins. Only "1" and "2" change
// the result.
if(CriteriaDTO!=null){
    // When criteria are present, each section, its attribute list and each FieldName must be
    // non-null, since ToLower is called on the name. The literal is compared as written, so
    // "DocumentStatus" matches while "Document Status" does not.
    for(int i=0;i<CriteriaDTO.SectionCriteriaList.Count;i++)
    {for(int j=0;j<CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count;j++)
    {if(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower()=="documentstatus"){
    // Kept as text for the string tests below. A value with spaces, such as " 1", matches neither
    // "1" nor "2" and adds no balance condition.
    DocumentStatus=Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);}}}}

// P is an OUTER APPLY evaluated once per order line. With aggregates and no GROUP BY it yields
// exactly one row, so it never removes or repeats lines. SUM is null when the line has no pack
// detail of header type -1399999916, and ISNULL turns that into 0. COUNT counts non-null
// PACKNUMBERID values. Example: a line of 10 with pack details planning 3 and 4 gives
// PlannedPickQty 7, Packs 2 and BalanceOrder 3. Only heads whose transaction type has class
// -1799999905 pass.
Hql = "select \r\n" +
"              A.DOCUMENTID as DocumentId,\r\n" +
"              A.DOCUMENTNUMBER as DocumentNumber,\r\n" +
"              A.DOCUMENTDATE as DocumentDate,\r\n" +
"              F.PARTYID as PartyId,\r\n" +
"              F.PARTYCODE as PartyCode,\r\n" +
"              F.PARTYNAME as PartyName,\r\n" +
"              G.PARTYBRANCHID as PartyBranchId,\r\n" +
"              G.PARTYBRANCHCODE as PartyBranchCode,\r\n" +
"              G.PARTYBRANCHNAME as PartyBranchName,\r\n" +
"              B.SLNO as SlNo,\r\n" +
"              D.ITEMID as ItemId,\r\n" +
"              D.ITEMCODE as ItemCode,\r\n" +
"              D.ITEMNAME as ItemName,\r\n" +
"              E.SKUID as SKUId,\r\n" +
"              E.SKUCODE as SKUCode,\r\n" +
"              E.SKUNAME as SKUName,\r\n" +
"              B.ACTUALQUANTITY as OrderQty,\r\n" +
"              ISNULL(P.PLANNEDQUANTITY, 0) as PlannedPickQty,\r\n" +
"              ISNULL(P.PACKS ,0) as Packs,\r\n" +
"              B.ACTUALQUANTITY - ISNULL(P.PLANNEDQUANTITY,0) as BalanceOrder \r\n" +
"             FROM \r\n" +
"              TMMHEAD A,\r\n" +
"              TMMDETAIL B\r\n" +
"                   OUTER APPLY(SELECT SUM(PLANNEDQUANTITY) PLANNEDQUANTITY,\r\n" +
"                                      COUNT(PACKNUMBERID ) PACKS FROM TPACKDETAIL IA WHERE DOCUMENTDETAILID= B.DOCUMENTDETAILID and IA.OBJECTHEADERTYPEID = -1399999916) P,  --Packing\r\n" +
"              MBIZTRANSACTIONTYPE C,\r\n" +
"              MITEM D,\r\n" +
"              MSKU E,\r\n" +
"              MPARTY F,\r\n" +
"              MPARTYBRANCH G\r\n" +
"             WHERE\r\n" +
"              A.DOCUMENTID = B.DOCUMENTID\r\n" +
"              AND A.BIZTRANSACTIONTYPEID = C.BIZTRANSACTIONTYPEID\r\n" +
"              AND C.BIZTRANSACTIONCLASSID IN (-1799999905) \r\n" +
"              AND B.ITEMID = D.ITEMID\r\n" +
"              AND B.SKUID = E.SKUID\r\n" +
"              AND A.PARTYID = F.PARTYID\r\n" +
"              AND A.PARTYBRANCHID = G.PARTYBRANCHID \r\n";
// Criteria go in before the status condition. Both only add AND conditions, so the order does not
// change the result.
Hql = ApplySaleOrderPackingSlipSummary(Hql, CriteriaDTO, LoginDTO);
// LoginDTO must be non-null, as its UserCriteriaDTO is read here. A null UserCriteriaDTO leaves
// the text as the first pass produced it.
Hql = ApplySaleOrderPackingSlipSummary(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
// Status "1" keeps fully planned lines. For example, an order of 10 with 10 planned gives a
// balance of 0, which is kept. Status "2" keeps lines with a positive balance, so an order of 10
// with 4 planned gives 6, which is kept. Lines with no packing count their planned quantity as 0.
if(DocumentStatus=="1"){Hql=Hql+" and ( B.ACTUALQUANTITY - ISNULL(P.PLANNEDQUANTITY,0) )  <= 0";}
if(DocumentStatus=="2"){Hql=Hql+" and ( B.ACTUALQUANTITY - ISNULL(P.PLANNEDQUANTITY,0) )  > 0";}
List<SaleOrderPackingSlipSummaryDTO>SaleOrderPackingSlipSummaryDTOList;
// FirstNumber and MaxResult are passed through for paging.
if(Count==false){SaleOrderPackingSlipSummaryDTOList=GenericDAO.ExceuteSelectQuery<SaleOrderPackingSlipSummaryDTO>(Hql,LoginDTO,FirstNumber,MaxResult,null);
return SaleOrderPackingSlipSummaryDTOList;
}else{List<SaleOrderPackingSlipSummaryDTO>SaleOrderPackingSlipSummaryDTOList1=new List<SaleOrderPackingSlipSummaryDTO>();
SaleOrderPackingSlipSummaryDTO grid = new SaleOrderPackingSlipSummaryDTO();     
int num = 0;                 
grid.NumberOfRecords=num; 
SaleOrderPackingSlipSummaryDTOList1.Add(grid);                        
        return SaleOrderPackingSlipSummaryDTOList1; }}catch(Exception Ex){throw Ex;}finally{GenericDAO=null;}}
        /// <summary>
        /// Adds filters to the sale order summary text using that statement's aliases. A, D, E and
        /// F are the TMMHEAD, MITEM, MSKU and MPARTY aliases there, and the detail statement
        /// defines the same four aliases, which is why the two maps can be identical. Both period
        /// bounds map to A.DOCUMENTDATE, so a range becomes two bounds on the head's date.
        /// </summary>
        public string ApplySaleOrderPackingSlipSummary(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
{ ICommonFunctionFrameDAL ObjCommonDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
try{

// A null CriteriaDTO skips the map entirely and returns the text unchanged.
if (CriteriaDTO != null)
{
 // The period bounds are named PeriodFrom and PeriodTo here, not PeriodFromDate and PeriodToDate
 // as in the other maps. Criteria must use these names to take effect.
 string[,] FieldAndColumnArray =new string[,]
{
                 { "DocumentId", "A.DOCUMENTID" }
                ,{ "PartyId", "F.PARTYID" }
                ,{ "ItemId", "D.ITEMID" }
                ,{ "SKUId", "E.SKUID" }
                ,{ "PeriodFrom", "A.DOCUMENTDATE" }
                ,{ "PeriodTo", "A.DOCUMENTDATE" }
};
    Sql = ObjCommonDAL.ApplyCriteria(Sql, FieldAndColumnArray, CriteriaDTO, LoginDTO);
}
return Sql;
}
catch (Exception Ex)
{
    throw Ex;
}
finally
{
    ObjCommonDAL = null;
}
}
/// <summary>
/// The detail report extends the summary rows with packing, pack number, lot and invoice columns.
/// </summary>
public List<SaleOrderPackingSlipDetailDTO>GetSaleOrderPackingSlipDetail( int FirstNumber, int MaxResult,CriteriaDTO CriteriaDTO,LoginDTO LoginDTO,bool Count=false){ICommonFunctionFrameDAL ObjCommonDAL=new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();IGenericFrameDAL GenericDAO=new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
try{string Hql = "";string DocumentStatus="0";
// Same status scan as in the summary. The default "0" applies no balance filter.
if(CriteriaDTO!=null){
    for(int i=0;i<CriteriaDTO.SectionCriteriaList.Count;i++)
    {for(int j=0;j<CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count;j++)
    {if(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower()=="documentstatus"){
    DocumentStatus=Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);}}}}

// Adds one row per packing detail of each order line. Planned totals and balance are still
// computed per line, so they repeat on every packing row of that line. The invoice number comes
// from another document sharing the same pack number.
Hql = "select \r\n" +
" A.DOCUMENTID as DocumentId,\r\n" +
"              A.DOCUMENTNUMBER as DocumentNumber,\r\n" +
"              A.DOCUMENTDATE as DocumentDate,\r\n" +
"              F.PARTYID as PartyId,\r\n" +
"              F.PARTYCODE as PartyCode,\r\n" +
"              F.PARTYNAME as PartyName,\r\n" +
"              G.PARTYBRANCHID as PartyBranchId,\r\n" +
"              G.PARTYBRANCHCODE as PartyBranchCode,\r\n" +
"              G.PARTYBRANCHNAME as PartyBranchName,\r\n" +
"              B.SLNO as SlNo,\r\n" +
"              D.ITEMID as ItemId,\r\n" +
"              D.ITEMCODE as ItemCode,\r\n" +
"              D.ITEMNAME as ItemName,\r\n" +
"              E.SKUID as SKUId,\r\n" +
"              E.SKUCODE as SKUCode,\r\n" +
"              E.SKUNAME as SKUName,\r\n" +
"              B.ACTUALQUANTITY as OrderQty,\r\n" +
"              ISNULL(P.PLANNEDQUANTITY, 0) as PlannedPickQty,\r\n" +
"              ISNULL(P.PACKS ,0) as Packs,\r\n" +
"              B.ACTUALQUANTITY - ISNULL(P.PLANNEDQUANTITY,0) as BalanceOrder,\r\n" +
"\r\n" +
"              PK.PACKNUMBER as PackingNumber,\r\n" +
"              PK.PACKINGDATE as PackingDate ,\r\n" +
"              L.LOTNUMBER as LotNumber,\r\n" +
"              PN.PACKNUMBER as PackNumber ,\r\n" +
"              PN.STATUS as Status,\r\n" +
"              PKD.PLANNEDQUANTITY as PlannedQuantity,\r\n" +
"              PKD.REMARKS as Remarks,\r\n" +
"             Isnull(sinumber.DocumentNumber, '') as InvoiceNumber\r\n" +
"             FROM \r\n" +
"              TMMHEAD A,\r\n" +
"              TMMDETAIL B\r\n" +
"              OUTER APPLY(SELECT SUM(PLANNEDQUANTITY) PLANNEDQUANTITY, COUNT(PACKNUMBERID ) PACKS\r\n" +
"                           FROM TPACKDETAIL IA WHERE DOCUMENTDETAILID= B.DOCUMENTDETAILID and IA.OBJECTHEADERTYPEID = -1399999916) P \r\n" +
"              LEFT OUTER JOIN TPACKDETAIL PKD ON(PKD.DOCUMENTDETAILID= B.DOCUMENTDETAILID)\r\n" +
"              LEFT OUTER JOIN TPACKING PK ON(PKD.OBJECTID= PK.PACKINGID AND PKD.OBJECTHEADERTYPEID= -1399999916) \r\n" +
"              LEFT OUTER JOIN TPACKNUMBER PN ON(PKD.PACKNUMBERID= PN.PACKNUMBERID)\r\n" +
"              outer apply(\r\n" +
"              SELECT b.documentnumber ,\r\n" +
"              a.*\r\n" +
"              FROM   tpackdetail a,\r\n" +
"              tmmhead b,\r\n" +
"              mbiztransactiontype c\r\n" +
"              WHERE a.packnumberid= PKD.PACKNUMBERID\r\n" +
"              and b.biztransactiontypeid= c.biztransactiontypeid\r\n" +
"              and c.biztransactionclassid= -1799999904\r\n" +
"              and a.objectheadertypeid= -1899997952\r\n" +
"              and a.objectheaderid= b.documentid) sinumber\r\n" +
"              LEFT OUTER JOIN TLOT L ON(PN.LOTID= L.LOTID),\r\n" +
"              MBIZTRANSACTIONTYPE C,\r\n" +
"              MITEM D,\r\n" +
"              MSKU E,\r\n" +
"              MPARTY F,\r\n" +
"              MPARTYBRANCH G\r\n" +
"             WHERE\r\n" +
"              A.DOCUMENTID = B.DOCUMENTID\r\n" +
"              AND A.BIZTRANSACTIONTYPEID = C.BIZTRANSACTIONTYPEID\r\n" +
"              AND C.BIZTRANSACTIONCLASSID IN (-1799999905) \r\n" +
"              AND B.ITEMID = D.ITEMID\r\n" +
"              AND B.SKUID = E.SKUID\r\n" +
"              AND A.PARTYID = F.PARTYID\r\n" +
"              AND A.PARTYBRANCHID = G.PARTYBRANCHID\r\n";
// In the detail statement, PKD joins pack details by order line alone, while PK matches only pack
// details of header type -1399999916, the same type P sums. Pack details of another header type on
// the line still add rows, with null packing number and date. Filters added here land in the outer
// WHERE, where A, D, E and F are the outer aliases.
Hql = ApplySaleOrderPackingSlipDetail(Hql, CriteriaDTO, LoginDTO);
// The sinumber OUTER APPLY returns one row per pack detail that shares the pack number and whose
// header is a document of class -1799999904 with header type -1899997952. If two such documents
// share one pack, the packing row repeats once per invoice number. If there are none,
// InvoiceNumber comes back as ''. Inside that apply, the lowercase a, b and c name its own tables.
Hql = ApplySaleOrderPackingSlipDetail(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
// Same balance rule as the summary: "1" keeps lines with a balance of zero or less, and "2" keeps
// lines with a balance above zero.
if(DocumentStatus=="1"){Hql=Hql+" and ( B.ACTUALQUANTITY - ISNULL(P.PLANNEDQUANTITY,0) )  <= 0";}
if(DocumentStatus=="2"){Hql=Hql+" and ( B.ACTUALQUANTITY - ISNULL(P.PLANNEDQUANTITY,0) )  > 0";}
List<SaleOrderPackingSlipDetailDTO>SaleOrderPackingSlipDetailDTOList;
// Page bounds are passed through. Each order line can expand into several packing rows, so a page
// boundary may fall between rows of the same line.
if(Count==false){SaleOrderPackingSlipDetailDTOList=GenericDAO.ExceuteSelectQuery<SaleOrderPackingSlipDetailDTO>(Hql,LoginDTO,FirstNumber,MaxResult,null);
return SaleOrderPackingSlipDetailDTOList;
}else{List<SaleOrderPackingSlipDetailDTO>SaleOrderPackingSlipDetailDTOList1=new List<SaleOrderPackingSlipDetailDTO>();
SaleOrderPackingSlipDetailDTO grid = new SaleOrderPackingSlipDetailDTO();     
int num = 0;                 
grid.NumberOfRecords=num; 
SaleOrderPackingSlipDetailDTOList1.Add(grid);                        
        return SaleOrderPackingSlipDetailDTOList1; }}catch(Exception Ex){throw Ex;}finally{GenericDAO=null;}}
        /// <summary>
        /// GetSaleOrderPackingSlipDetail calls this twice, first with the screen criteria and then
        /// with the user's standing criteria. Each call starts from the text the previous one
        /// returned.
        /// </summary>
        public string ApplySaleOrderPackingSlipDetail(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
{ ICommonFunctionFrameDAL ObjCommonDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
try{

// A null CriteriaDTO skips the map and returns the text unchanged, so a user without standing
// criteria leaves the detail query as the screen criteria shaped it.
if (CriteriaDTO != null)
{
 // Same field map as the summary, so both reports accept identical filter names.
 string[,] FieldAndColumnArray =new string[,]
{
                 { "DocumentId", "A.DOCUMENTID" }
                ,{ "PartyId", "F.PARTYID" }
                ,{ "ItemId", "D.ITEMID" }
                ,{ "SKUId", "E.SKUID" }
                ,{ "PeriodFrom", "A.DOCUMENTDATE" }
                ,{ "PeriodTo", "A.DOCUMENTDATE" }
};
    Sql = ObjCommonDAL.ApplyCriteria(Sql, FieldAndColumnArray, CriteriaDTO, LoginDTO);
}
return Sql;
}
catch (Exception Ex)
{
    throw Ex;
}
finally
{
    ObjCommonDAL = null;
}
}

}
}

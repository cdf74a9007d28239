/*
 * Builds raw SQL item queries for two pick lists, a report of lots nearing expiry and a where-used
 * report for one item, and runs each query through its own GenericNhibernateLazyLoadingFrameDAL
 * session. Each public method opens the session, finishes the SQL from a CriteriaDTO, runs it,
 * commits and returns the rows; on an exception it rolls the session back if one exists and
 * rethrows. The pick lists pass both the caller's criteria and LoginDTO.UserCriteriaDTO through a
 * helper that maps field names to column expressions and calls ApplyCriteria. The two reports pull
 * values out of the criteria, normalise id lists with ToIdList and fill named placeholders with
 * ChangedByNamedParam; with Count set, they return one DTO that holds only NumberOfRecords.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.DTO.Item;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using NHibernate.Criterion;
using NHibernate.Linq;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;

namespace TalraVia.CustomCode.Item
{
    public partial class ItemDAL : IItemDAL
    {
        /// <summary>
        /// Lists items from MM detail lines joined to their MM head and the item master, with one
        /// row per detail line. An item therefore appears once for each line that holds it,
        /// together with that line's detail id, serial number and transaction quantity.
        /// </summary>
        public List<ItemPickListDTONew> GetItemsFromMMDetail(CriteriaDTO CriteriaDTO,LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL _genericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                String _Query = "";
                _genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                _Query = @"select 
                    b.ITEMID as Id,
                    c.ITEMCODE as Code,
                    c.ITEMNAME as Name,
                    b.DOCUMENTDETAILID as  DocumentDetailId,  
                    b.SLNO as Slno,
                    b.TRANSACTIONQUANTITY  as Quantity
                from
                    TMMHEAD a,
                    TMMDETAIL b,
                    MITEM c
                where 
                    1=1
                    and a.DOCUMENTID=b.DOCUMENTID
                    and b.ITEMID=c.ITEMID 
";
                // The caller's criteria are applied first and LoginDTO.UserCriteriaDTO second, so
                // both sets of conditions end up in the one query; a null set leaves the SQL as it
                // is.
                _Query = ApplyGetItemsFromMMDetail(_Query, CriteriaDTO, LoginDTO);
                _Query = ApplyGetItemsFromMMDetail(_Query, LoginDTO.UserCriteriaDTO, LoginDTO);
                List<ItemPickListDTONew> OUPickList = _genericLazyLoadingFrameDAL.ExceuteSelectQuery<ItemPickListDTONew>(_Query, LoginDTO);
                // Commit ends the session's work on success even though the query only reads.
                _genericLazyLoadingFrameDAL.Commit();
                return OUPickList;
            }
            catch (Exception ex)
            {
                // The session is null only if its constructor threw, so this check keeps the catch
                // block from failing with a NullReferenceException before the original exception
                // is rethrown.
                if (_genericLazyLoadingFrameDAL != null)
                    _genericLazyLoadingFrameDAL.Rollback();
                throw ex;
            }
            finally
            {
                _genericLazyLoadingFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Maps the criteria field names Code, Name and DocumentId to column expressions and lets
        /// ApplyCriteria add the matching conditions; with null criteria the SQL comes back
        /// unchanged.
        /// </summary>
        public string ApplyGetItemsFromMMDetail(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // The column prefixes must match the aliases in GetItemsFromMMDetail's query,
                    // where c is MITEM and a is TMMHEAD, so renaming an alias there means changing
                    // it here too.
                    String[,] _Criteria = { 
                                          {"Code","c.ITEMCODE"},
                                          {"Name","c.ITEMNAME"},
                                          {"DocumentId","a.DOCUMENTID"},
                                          };
                    sql = _ICommonFunctionFrameDAL.ApplyCriteria(sql, _Criteria, CriteriaDTO, LoginDTO);
                }

                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Lists the items that appear on MM detail lines linked to booking detail lines and
        /// reduces each result row to item id, code and name; caller and user criteria are applied
        /// in the same order as in GetItemsFromMMDetail.
        /// </summary>
        public List<ItemPickListDTONew> GetItemsFromManifestItem(CriteriaDTO CriteriaDTO,LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL _genericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                String _Query = "";
                _genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // One item can sit on many MM detail lines and bookings, so the joins repeat it;
                // distinct collapses those repeats to one row per item.
                _Query = @"select distinct
            a.ITEMID as Id,
            a.ITEMCODE as Code,
            a.ITEMNAME as Name
            from
            MITEM a,
            TMMDETAIL b,
            TBOOKING c,
            TBOOKINGDETAIL d
            where 
            a.ITEMID=b.ITEMID
            and b.DOCUMENTDETAILID=d.DOCUMENTDETAILID
            and c.BOOKINGID=d.BOOKINGID 
";
                _Query = ApplyGetItemsFromManifestItem(_Query, CriteriaDTO, LoginDTO);
                _Query = ApplyGetItemsFromManifestItem(_Query, LoginDTO.UserCriteriaDTO, LoginDTO);
                List<ItemPickListDTONew> OUPickList = _genericLazyLoadingFrameDAL.ExceuteSelectQuery<ItemPickListDTONew>(_Query, LoginDTO);
                _genericLazyLoadingFrameDAL.Commit();
                return OUPickList;
            }
            catch (Exception ex)
            {
                if (_genericLazyLoadingFrameDAL != null)
                    _genericLazyLoadingFrameDAL.Rollback();
                throw ex;
            }
            finally
            {
                _genericLazyLoadingFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Follows the same pattern as ApplyGetItemsFromMMDetail but for the manifest query, where
        /// a is MITEM and c is TBOOKING, so a BookingNumber criterion filters on c.BOOKINGNUMBER.
        /// </summary>
        public string ApplyGetItemsFromManifestItem(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    String[,] _Criteria = { 
                                          {"Code","a.ITEMCODE"},
                                          {"Name","a.ITEMNAME"},
                                          {"BookingNumber","c.BOOKINGNUMBER"},
                                          };
                    sql = _ICommonFunctionFrameDAL.ApplyCriteria(sql, _Criteria, CriteriaDTO, LoginDTO);
                }

                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Returns per-OU stock of lots whose expiry falls within a number of days from today,
        /// joined to the item, its category, the party in the item's EWVENDORID and the
        /// organisation unit. FirstNumber and MaxResult page the rows; with Count true, only the
        /// total row count is returned.
        /// </summary>
        public List<ItemsNearingExpiryDTO> GetItemNearingExpiry(Int32 FirstNumber, Int32 MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            IGenericLazyLoadingFrameDAL _genericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                String _Query = "";
                _genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                String _OuId = "";
                String _ItemCategoryId = "";
                String _PartyId = "";
                String _ItemId = "";
                // This value is used when the criteria hold no expierydays field, so by default
                // lots that expire within 90 days are listed.
                String _ExpierayDays = "90";
                String _OuGroupId = "";
                if (CriteriaDTO != null)
                {
                    // Every section and attribute is scanned, and names are matched
                    // case-insensitively by lowering both sides; if a field occurs more than once,
                    // the last occurrence wins.
                    for (int k = 0; k < CriteriaDTO.SectionCriteriaList.Count; k++)
                    {
                        for (int i = 0; i < CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList.Count; i++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldName.ToLower() == "ouid".ToLower())
                            {
                                _OuId = Convert.ToString(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldName.ToLower() == "itemcategoryid".ToLower())
                            {
                                _ItemCategoryId = Convert.ToString(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldName.ToLower() == "partyid".ToLower())
                            {
                                _PartyId = Convert.ToString(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldName.ToLower() == "itemid".ToLower())
                            {
                                _ItemId = Convert.ToString(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldName.ToLower() == "expierydays".ToLower())
                            {
                                _ExpierayDays = Convert.ToString(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldName.ToLower() == "ougroupid".ToLower())
                            {
                                _OuGroupId = Convert.ToString(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[i].FieldValue);
                            }
                        }
                    }
                }
                // ToIdList turns each value into a comma-separated list of integers, so " 4, 07"
                // becomes "4,7"; a piece that is not a whole number throws, which lands in the
                // catch and rolls the session back.
                _OuId = ToIdList(_OuId);
                _ItemCategoryId = ToIdList(_ItemCategoryId);
                _PartyId = ToIdList(_PartyId);
                _ItemId = ToIdList(_ItemId);
                _ExpierayDays = ToIdList(_ExpierayDays);
                // The derived table nets each lot's stock per OU from tlotdetail: post type 0 adds
                // goodquantity, type 1 subtracts it and other types are left out, so rows of 10 in
                // and 4 out give a LotStock of 6. Because the where clause tests d.ouid and
                // d.lOTSTOCK, lots with no matching detail rows drop out despite the left outer
                // join, and only lots with positive net stock remain. Days counts day boundaries
                // from today to the expiry date.
                _Query = @"Select 
            e.ouid as OUId,
            e.ORGANIZATIONUNITCODE as OUCode,
            e.ORGANIZATIONUNITNAME as OUName,
            f.PartyId as PartyId,
            f.PARTYCODE as PartyCode,
            f.PARTYNAME as PartyName,
            b.ItemCategoryId as ItemCategoryId,
            b.ITEMCATEGORYCODE as ItemCategoryCode,
            b.ITEMCATEGORYNAME as ItemCategoryName,
            a.ItemId as ItemId,
            a.ITEMCODE as ItemCode,
            a.itemname as ItemName,
            c.LOTNUMBER as LotNumber,
            c.LOTDATE as LotDate,
            c.LOTEXPIRYDATE as LotExpiryDate,
            d.LOTSTOCK as LotStock,
            DATEDIFF (d,getdate(),c.lotexpirydate) as Days
            from 
            mitem a,
            mitemcategory b,
            tlot c 
                LEFT OUTER JOIN 
                    (Select lotid,ouid,sum(CASE WHEN STOCKPOSTTYPE=0 THEN goodquantity ELSE GOODQUANTITY * -1 END ) lOTSTOCK
                    from  tlotdetail d where d.stockposttype in (0,1) GROUP BY ouid,LOTID) d ON (C.LOTID= d.LOTID ),
            MORGANIZATIONUNIT e,
            mparty f
            where  
            a.CATEGORYID = b.ITEMCATEGORYID
            and a.itemid = c.itemid
            and d.ouid =  e.ouid
            and a.EWVENDORID  = f.partyid
            and d.lOTSTOCK > 0 
";
                if (_OuGroupId != "")
                {
                    // OU group ids skip ToIdList; instead, pieces that do not parse as Int64 are
                    // dropped, so "3, x, 5" becomes "3,5". The subquery keeps only OUs in those
                    // groups for which museraccessrights has a type 0 row for the logged-in user.
                    String _SafeOuGroupId = String.Join(",", _OuGroupId.Split(',').Select(x => x.Trim()).Where(x => { Int64 _Value; return Int64.TryParse(x, out _Value); }));
                    _Query = _Query + @" and e.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" + _SafeOuGroupId + @")
and a.ouid = b.ouid
and b.userid  in (" + LoginDTO.UserId.ToString() + @")
and b.type=0
)
";
                }
                // Each condition is added only when its value is non-empty, and
                // ChangedByNamedParam later fills its :name placeholder from the arrays below.
                if (_ItemCategoryId != "")
                {
                    _Query = _Query + "and b.ItemCategoryId =:itemcategoryid\r\n";
                }
                if (_PartyId != "")
                {
                    _Query = _Query + "and f.partyid =:partyid\r\n";
                }
                if (_ItemId != "")
                {
                    _Query = _Query + "and a.ItemId =:itemid\r\n";
                }
                // Lots that have already expired have a negative day count, so they also pass this
                // test: a lot that expired 10 days ago gives -10, which is less than 90.
                if (_ExpierayDays != "")
                {
                    _Query = _Query + "and DATEDIFF (d,getdate(),c.lotexpirydate) <=:expierydays\r\n";
                }
                if (_OuId != "")
                {
                    // This condition uses in, so a comma-separated list such as "1,2" from
                    // ToIdList selects several OUs.
                    _Query = _Query + "and e.ouid in (:ouid)\r\n";
                }
                // The names and values are paired by position, so the two arrays must stay in the
                // same order.
                String[] _paramUserArray = { "ouid", "itemcategoryid", "partyid", "itemid", "expierydays", "ougroupid" };
                object[] _ObjectArray = { _OuId, _ItemCategoryId, _PartyId, _ItemId, _ExpierayDays, _OuGroupId };
                _Query = _ICommonFunctionFrameDAL.ChangedByNamedParam(_Query, _paramUserArray, _ObjectArray);

                // In count mode, FirstNumber and MaxResult are not used; TotalCountSql counts over
                // the same filtered query, and the result is a one-element list whose DTO carries
                // only NumberOfRecords.
                if (Count == false)
                {
                    List<ItemsNearingExpiryDTO> _Data = _genericLazyLoadingFrameDAL.ExceuteSelectQuery<ItemsNearingExpiryDTO>(_Query, LoginDTO, FirstNumber, MaxResult);
                    _genericLazyLoadingFrameDAL.Commit();
                    return _Data;
                }
                else
                {
                    List<ItemsNearingExpiryDTO> _Data = new List<ItemsNearingExpiryDTO>();
                    ItemsNearingExpiryDTO _ItemsNearingExpiryDTO = new ItemsNearingExpiryDTO();
                    Int32 _numberOfRecords = _genericLazyLoadingFrameDAL.TotalCountSql(_Query, LoginDTO);
                    _ItemsNearingExpiryDTO.NumberOfRecords = _numberOfRecords;
                    _Data.Add(_ItemsNearingExpiryDTO);
                    _genericLazyLoadingFrameDAL.Commit();
                    return _Data;
                }
            }
            catch (Exception ex)
            {
                if (_genericLazyLoadingFrameDAL != null)
                    _genericLazyLoadingFrameDAL.Rollback();
                throw ex;
            }
            finally
            {
                _genericLazyLoadingFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }

        }

        /// <summary>
        /// Lists records in several tables that reference one item: SKUs, features, details, stock
        /// per store, item parties, counts, assets, lots, machines, lot types, price lists,
        /// resources, and bills of material in which it is a level-0 component. Paging and count
        /// mode work as in GetItemNearingExpiry.
        /// </summary>
        public List<WhereUsedItemDetailReportDTD> GetWhereUsedItemDetailReport(Int32 FirstNumber, Int32 MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            IGenericLazyLoadingFrameDAL _genericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                String _Query = "";
                _genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                String _itemId = "";

                if (CriteriaDTO != null)
                {

                    // Only the first section is read here, unlike GetItemNearingExpiry, which
                    // scans all sections.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemid".ToLower())
                        {
                            _itemId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                    }
                }
                _itemId = ToIdList(_itemId);
                // An empty item id means no item was chosen; the NotFoundException goes to the
                // catch, which rolls back the first session and rethrows.
                if (_itemId == "")
                {
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException("Please Select Item from filter");
                }

                // This ends the session opened at the start of the method and creates a second
                // session for the report query in its place.
                _genericLazyLoadingFrameDAL.Rollback();
                _genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Each union branch labels its rows with an EntityName and returns a readable
                // Particulars text plus that table's row id as ObjectId, so every branch must keep
                // the same three columns in the same order. The BOM branch lists BOMs whose
                // level-0 details use the item and describes each by version, production item code
                // and name, quantity and level, for example "V1 - P100 - Pump_ Quantity 2_Level
                // 0".
                _Query = @"select 'SKU' as EntityName,sku.SKUNAME as Particulars,sku.SKUID as ObjectId from MSKU sku where ITEMID=:itemid union all 
             select 'ITEMFEATURE' as EntityName,itemfeature.FEATUREDESCRIPTION as Particulars,itemfeature.ITEMFEATUREID as ObjectId from MITEMFEATURE itemfeature where ITEMID=:itemid union all 
             select 'ITEMDETAIL' as EntityName,itemdetail.INPUTTEXT as Particulars,itemdetail.ITEMDETAILID as ObjectId from MITEMDETAIL itemdetail where ITEMID=:itemid union all 
             select 'ITEMSTOCK' as EntityName,store.STORENAME+' has stock on hand '+CONVERT(NVARCHAR,ITEMSTOCK.STOCKONHAND) as Particulars,ITEMSTOCK.ITEMSTOCKID as ObjectId from MITEMSTOCK ITEMSTOCK,MSTORE store where store.STOREID=ITEMSTOCK.STOREID and ITEMID=:itemid union all 
             select 'ITEMPARTY' as EntityName,itemparty.ITEMPARTYNAME as Particulars,itemparty.ITEMPARTYID as ObjectId from MITEMPARTY itemparty where ITEMID=:itemid union all
             select 'COUNT' as EntityName,COUNT.COUNTCODE as Particulars,COUNT.COUNTID as ObjectId from MCOUNT COUNT where ITEMID=:itemid union all
             select 'ASSET' as EntityName,ASSET.ASSETNAME as Particulars,ASSET.ASSETID as ObjectId from MASSET ASSET where ITEMID=:itemid union all
             select 'LOT' as EntityName,LOT.LOTNUMBER as Particulars,LOT.LOTID as ObjectId from TLOT LOT where ITEMID=:itemid union all
             select 'MACHINE' as EntityName,MACHINE.MACHINENAME as Particulars,MACHINE.MACHINEID as ObjectId from MMACHINE MACHINE where ITEMID=:itemid union all
             select 'LOTTYPE' as EntityName,LOTTYPE.LOTTYPE as Particulars,LOTTYPE.LOTTYPEID as ObjectId from MLOTTYPE LOTTYPE where ITEMID=:itemid union all
             select 'PRICELIST' as EntityName,PRICELIST.REMARKS as Particulars,PRICELIST.PRICELISTID as ObjectId from MPRICELIST PRICELIST where ITEMID=:itemid union all
             select 'RESOURCE' as EntityName,RESOURCE.RESOURCENAME as Particulars,RESOURCE.RESOURCEID as ObjectId from MRESOURCE RESOURCE where ITEMID=:itemid union all 
             select 'BOM' as EntityName,bom.VERSIONNAME +' - '+ item.itemcode +' - ' + item.ITEMNAME +'_ '+'Quantity'+' '+ cast ( bomdetail.FINALQUANTITY as varchar) +'_'+'Level'+' '+CAST(bomdetail.BOMLEVEL AS VARCHAR) as Particulars, bom.BOMID as ObjectId  from MBOM bom,MBOMDETAIL bomdetail,MITEM item  where bom.BOMID=bomdetail.BOMID  and bomdetail.ITEMID=:itemid  and item.ITEMID=bom.PRODUCTIONITEMID and bomdetail.BOMLEVEL=0 
";
                String[] _paramUserArray = { "itemid"};
                object[] _ObjectArray = { _itemId };
                // The normalised _itemId fills the :itemid placeholders in the union before the
                // query runs.
                _Query = _ICommonFunctionFrameDAL.ChangedByNamedParam(_Query, _paramUserArray, _ObjectArray);
                if (Count == false)
                {
                    List<WhereUsedItemDetailReportDTD> _Data = _genericLazyLoadingFrameDAL.ExceuteSelectQuery<WhereUsedItemDetailReportDTD>(_Query, LoginDTO, FirstNumber, MaxResult);
                    _genericLazyLoadingFrameDAL.Commit();
                    return _Data;
                }
                else
                {
                    List<WhereUsedItemDetailReportDTD> _Data = new List<WhereUsedItemDetailReportDTD>();
                    WhereUsedItemDetailReportDTD _WhereUsedItemDetailReportDTD = new WhereUsedItemDetailReportDTD();
                    Int32 _numberOfRecords = _genericLazyLoadingFrameDAL.TotalCountSql(_Query, LoginDTO);
                    _WhereUsedItemDetailReportDTD.NumberOfRecords = _numberOfRecords;
                    _Data.Add(_WhereUsedItemDetailReportDTD);
                    _genericLazyLoadingFrameDAL.Commit();
                    return _Data;
                }
            }
            catch (Exception ex)
            {
                if (_genericLazyLoadingFrameDAL != null)
                    _genericLazyLoadingFrameDAL.Rollback();
                throw ex;
            }
            finally
            {
                _genericLazyLoadingFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }

        }

        /// <summary>
        /// Normalises a comma-separated id string by parsing each trimmed piece as Int64 and
        /// joining the results with commas, so " 12, 007 " becomes "12,7". Null, empty or
        /// whitespace input comes back unchanged. A piece that is empty, not numeric or outside the
        /// Int64 range makes Int64.Parse throw a FormatException or an OverflowException.
        /// </summary>
        private static String ToIdList(String value)
        {
            if (String.IsNullOrWhiteSpace(value))
                return value;
            return String.Join(",", value.Split(',').Select(x => Int64.Parse(x.Trim()).ToString()));
        }
    }
}

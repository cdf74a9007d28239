/*
 * Builds raw SQL for bill-of-material reads and one update, runs it through NHibernate-based frame
 * DAL objects and returns DTOs. Each query method starts from a base SELECT. It passes the
 * request's CriteriaDTO and then the login's UserCriteriaDTO through an Apply method, which pairs
 * criteria field names with aliased columns for ApplyCriteria. It then appends tenant, search or
 * version conditions and fills :name markers with ChangedByNamedParam before execution. List
 * methods take FirstNumber and MaxResult for paging, and a Count flag switches them to a record
 * count. Every method creates its own DAL objects per call.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;
using NHibernate.Criterion;
using TalraVia.CustomCode.Item;
using TalraVia.DTO.Item;
using ProtoBuf;
using Evrenia.FrameworkDAL.DTO.Event;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Schema;
using System.Net.Http;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using Omu.ValueInjecter;
using System.Collections;
using TalraVia.CustomCode.BOM;
using TalraVia.DTO.BOM;

namespace TalraVia.CustomCode.BOM
{
    public partial class BOMDAL : IBOMDAL
    {
        /// <summary>
        /// Returns the expanded detail lines of bills with BOMTYPE 1 that are linked to order
        /// documents. Each line carries its parent bill, process, item, SKU, category, item group,
        /// UOM, current product cost and the order's party. Request and login criteria narrow the
        /// rows, and quantityforbom scales the required quantities. FirstNumber and MaxResult page
        /// the result.
        /// </summary>
        List<BOMItemDetailDTO> GetBOMDetailDataswithSalesOrder(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL _GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // The query below joins every lookup table through WHERE equalities, so a detail line
            // comes back only when its process, item, SKU, category, subcategory, item group, UOM,
            // bill, production item, purchase UOM, order head and party all exist. Only the
            // product cost is a left outer join: a line with no cost row valid today (type 0, the
            // user's OU, same item and SKU, FROMDATE <= getdate() <= TODATE) still appears, with
            // null BomCost and BomValue. Lines with BOMLEVEL 0 are excluded.
            try
            {
                // Object Declaration
                _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);

                //
                // Create Select Query To Restore Data From BOM Details
                //

                string SelectQuery = @"SELECT
                bom.BOMID as BOMId, 
                bom.VERSIONNAME  as BOMVersionName, 
                bom.FROMDATE as FromDate, 
                bom.TODATE  as ToDate, 
                bom.PRODUCTIONITEMID as ItemId, 
                item3.ITEMCODE   as ItemCode, 
                item3.ITEMNAME    as ItemName, 
                item3.PURCHASEUOMID    as ItemUOMId, 
                uom1.UOMNAME   as ItemUOMName, 
                bomdetail.SLNO   as SlNo, 
                bomdetail.PRODUCTIONSTAGE  as ProductionStage, 
                bomdetail.PRODUCTIONSTEP   as ProductionStep, 
                bomdetail.PROCESSID  as ProcessId, 
                process.PROCESSNAME   as ProcessName, 
                bomdetail.ITEMID as DetailItemId, 
                item.ITEMCODE  as DetailItemCode, 
                item.ITEMNAME  as DetailItemName, 
                item.TOLLERANCETYPE    as DetailItemTolleranceType, 
                item.TOLLERANCEVALUE   as DetailItemTolleranceValue, 
                item.ISFREEAPPLICABLE  as DetailItemIsFreeApplicable, 
                item.LOWESTLEVELINBOM    as DetailItemLowLevelCode, 
                bomdetail.MAKEORBUY   as DetailItemMakeOrBuy,  
                bomdetail.SKUID  as SKUId, 
                sku.SKUCODE    as SKUCode, 
                sku.SKUNAME  as SKUName, 
                bomdetail.BOMLEVEL  as Stage,  
                bomdetail.LEVELCODE       as Code,  
                CASE bomdetail.MATERIALTYPE 
                     WHEN 0 THEN 'ITEM' 
                     WHEN 1 THEN 'CATEGORY' 
                     WHEN 2 THEN 'SUBCATEGORY' 
                     WHEN 3 THEN 'ITEMGROUP' 
                 END                as MaterialType, 
                bomdetail.CATEGORYID    as CategoryId, 
                itemcategory.ITEMCATEGORYCODE    as CategoryCode, 
                itemcategory.ITEMCATEGORYNAME    as CategoryName, 
                bomdetail.SUBCATEGORYID  as SubCategoryId, 
                itemsubcategory.ITEMSUBCATEGORYCODE  as SubCategoryCode, 
                itemsubcategory.ITEMSUBCATEGORYNAME  as SubCategoryName, 
                bomdetail.ITEMGROUPID      as ItemGroupId, 
                itemgroup.ITEMGROUPCODE    as ItemGroupCode, 
                itemgroup.ITEMGROUPNAME    as ItemGroupName, 
                bomdetail.UOMID    as UOMId, 
                uom.UOMNAME        as UOMName, 
                uom.NOOFDECIMALS     as UOMDecimals, 
                bomdetail.BOMLINEID  as BOMDetailId, 
                CASE bomdetail.IOTYPE  
                     WHEN 0 THEN 'OUTPUT'  
                     WHEN 1 THEN 'INPUT' 
                    WHEN 2 THEN 'WASTE' 
                END            as IOTypeName, 
                bom.REQUIREDPRODUCTIONQUANTITY   as BOMQuantity, 
                bomdetail.FINALQUANTITY      as BOMDetailItemQuantity, 
                (bomdetail.FINALQUANTITY / bom.REQUIREDPRODUCTIONQUANTITY * :quantityforbom)   as RequiredQuantity, 
                CASE
                WHEN bomdetail.MAKEORBUY = 0 THEN 'M'
                   ELSE 
                  CASE 
                    WHEN bomdetail.MAKEORBUY = 1 THEN 'B' 
                   ELSE 'Buy-SpecificDWG' 
                                END 
                            END    as MakeOrBuy,   
                 CASE 
                    WHEN item1.ITEMORTEMPLATE = 0 THEN 'I' 
                    ELSE 'T' 
                END  as ItemOrTemplate  ,
                 pc.totalcost    as   BomCost ,
                (bomdetail.FINALQUANTITY / bom.REQUIREDPRODUCTIONQUANTITY * 1)  * pc.totalcost  as BomValue, 
                CASE bomdetail.DEFAULTLOCATIONTYPE  
                     WHEN 0 THEN 'INHOUSE'  
                     WHEN 1 THEN 'ON SITE' 
                    WHEN 2 THEN 'ANY' 
                       else '*' end AS Location, 
                   MMhead.DOCUMENTNUMBER as SalesOrder 
                   ,party.PARTYCODE as PartyCode 
                   ,party.PARTYNAME as PartyName 
                   ,MMhead.REFERENCENUMBER as ReferenceNumber

                FROM 

                 MBOMDETAIL bomdetail left outer join MPRODUCTCOST PC  on (     PC.TYPE = 0  AND  pc.ouid= :ouid  AND  bomdetail.ITEMID = PC.ITEMID AND  bomdetail.SKUID = PC.SKUID AND  PC.TODATE >= getdate() AND  PC.FROMDATE <= getdate()),
                 MPROCESS process,
                  MITEM item,
                  MSKU sku,
                  MITEMCATEGORY itemcategory,
                  MITEMSUBCATEGORY itemsubcategory,
                   MITEMGROUP itemgroup,
                   MUOM uom,
                   MITEM item1,
                   MBOM bom,
                   MITEM item3,
                   MUOM uom1, 
                   TMMHEAD MMhead
                   ,MPARTY party
                  where     
                bomdetail.PROCESSID = process.PROCESSID 
            AND bomdetail.ITEMID = item.ITEMID 
            AND bomdetail.SKUID = sku.SKUID 
            AND bomdetail.CATEGORYID = itemcategory.ITEMCATEGORYID
            AND bomdetail.SUBCATEGORYID = itemsubcategory.ITEMSUBCATEGORYID
            AND bomdetail.ITEMGROUPID = itemgroup.ITEMGROUPID
            AND bomdetail.UOMID = uom.UOMID
            AND bom.PRODUCTIONITEMID = item3.ITEMID
            AND item3.PURCHASEUOMID = uom1.UOMID
            AND 1 = 1
            AND bomdetail.BOMLEVEL > 0
            AND bomdetail.ITEMID = item1.ITEMID
            AND bom.BOMID = bomdetail.BOMID 
            And bom.BOMTYPE=1
            And bom.LINKID = MMhead.DOCUMENTID 
            and MMhead.PARTYID=party.PARTYID
" + @"";
                // Request criteria are appended first, then the criteria stored on the login. Both
                // pass through the same column map, and a null CriteriaDTO leaves the text
                // unchanged.
                SelectQuery = ApplyForGetBOMExpDetailsWithSaleOrder(SelectQuery, CriteriaDTO, LoginDTO);
                SelectQuery = ApplyForGetBOMExpDetailsWithSaleOrder(SelectQuery, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Apply BOM Specific Criteria
                double Quantity = 0;
                int BOMId = 0;
                string VersionName = "";

                // Every attribute of every section is scanned, with names compared in lower case;
                // when a name repeats, the last value wins. Convert throws on values that are not
                // numeric. The version name is used in this method only to decide whether the
                // default-version filter is added.
                if (CriteriaDTO != null)
                {
                    for (int Section = 0; Section < CriteriaDTO.SectionCriteriaList.Count; Section++)
                    {
                        for (int Index = 0; Index < CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList.Count; Index++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Index].FieldName.ToLower() == "quantityforbom")
                            {
                                Quantity = Convert.ToDouble(CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Index].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Index].FieldName.ToLower() == "versionname")
                            {
                                VersionName = CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Index].FieldValue.ToString();
                            }
                            else if (CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Index].FieldName.ToLower() == "bomid")
                            {
                                BOMId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Index].FieldValue);
                            }
                        }
                    }
                }

                // Set the quantity to 1 if it has not come from the client
                if (Quantity == 0)
                {
                    // A missing or zero quantity becomes 1, so RequiredQuantity is then the plain
                    // ratio FINALQUANTITY / REQUIREDPRODUCTIONQUANTITY. Negative values are kept
                    // as given.
                    Quantity = 1;
                }

                // If Version name and bom id are not available, look for the active version alone
                if (VersionName.Length == 0 && BOMId == 0)
                {
                    // Only when neither a version name nor a bill id was given are rows limited to
                    // bills with IsDefaultVersion = 0. The condition is appended at the end of the
                    // text, which works because this query has no ORDER BY.
                    SelectQuery += " and bom.IsDefaultVersion = 0 ";
                }

                //
                // Set the params for the above query and process the query
                //
                string[] ReplaceWithParamNameList = { "quantityforbom", "ouid" };
                // Names and values pair by position: quantityforbom fills the scaling factor, and
                // ouid limits product cost rows to the user's work OU.
                object[] ReplaceWithParamValueList = { Quantity, LoginDTO.WorkOUId };
                SelectQuery = _ICommonFunctionFrameDAL.ChangedByNamedParam(SelectQuery, ReplaceWithParamNameList, ReplaceWithParamValueList);

                // Execute query and fill the list
                if (!Count)
                {
                    // Read the data from the query
                    List<BOMItemDetailDTO> BOMDetailDTOList = new List<BOMItemDetailDTO>();
                    // FirstNumber and MaxResult page the rows. The text columns come from CASE
                    // expressions in the query: MakeOrBuy maps 0 to M, 1 to B and any other value
                    // to Buy-SpecificDWG. MaterialType and IOTypeName give null for codes outside
                    // their lists, while Location falls back to '*'.
                    IList<BOMItemDetailExpandedDTO> BOMItemDetailExpandedDTOList = _GenericLazyLoadingFrameDAL.ExceuteSelectQuery<BOMItemDetailExpandedDTO>(SelectQuery, LoginDTO, FirstNumber, MaxResult);

                    for (int i = 0; i < BOMItemDetailExpandedDTOList.Count; i++)
                    {
                        BOMItemDetailDTO BOMItemDetailDTO = new BOMItemDetailDTO();
                        BOMItemDetailDTO = (BOMItemDetailDTO)BOMItemDetailDTO.InjectFrom(BOMItemDetailExpandedDTOList[i]);
                        BOMItemDetailDTO.BOMDetailItemQuantity = Convert.ToDouble(BOMItemDetailExpandedDTOList[i].BOMDetailItemQuantity);
                        // RequiredQuantity is FINALQUANTITY / REQUIREDPRODUCTIONQUANTITY *
                        // quantityforbom: a line using 4 units in a bill built for 2, asked for 5,
                        // gives 4 / 2 * 5 = 10. BomValue uses the same ratio with a factor of 1
                        // times the cost, so with a cost of 3 it is 6 whatever quantityforbom is.
                        BOMItemDetailDTO.RequiredQuantity = Convert.ToDouble(BOMItemDetailExpandedDTOList[i].RequiredQuantity);
                        BOMDetailDTOList.Add(BOMItemDetailDTO);
                    }

                    return BOMDetailDTOList;
                }
                else
                {
                    List<BOMItemDetailDTO> BOMDetailDTOList = new List<BOMItemDetailDTO>();
                    BOMItemDetailDTO BOMItemDetailDTO = new BOMItemDetailDTO();
                    BOMItemDetailDTO.NumberOfReocrds = 0;
                    BOMDetailDTOList.Add(BOMItemDetailDTO);
                    return BOMDetailDTOList;
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                _GenericLazyLoadingFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns one page of bills linked to order documents, with their production item's
        /// category, item group, UOM, order number and party. When Count is true it instead returns
        /// a single BOMListDTO whose NumberOfRecords holds the total.
        /// </summary>
        public List<BOMListDTO> GetBOMList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericFrameDAL _IGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                string SelectQuery = "";

                if (!Count)
                {
                    // The list query joins its seven tables by inner equalities, so a bill without
                    // a category, item group, UOM, order head or party is not listed.
                    SelectQuery = @"" + @"select 
            c.itemcategorycode as ItemCategoryCode,
            c.itemcategoryname as ItemCategoryName,
            d.itemgroupcode as ItemGroupCode,
            d.itemgroupname as ItemGroupName,
            a.bomid as BOMId,
            b.itemid as ItemId,
            b.itemcode as ItemCode,
            b.itemname as ItemName,
            a.productionqty as ProductionQty,
            e.uomcode as UOMCode,
            a.versionname as VersionName,
            a.fromdate as FromDate,
             a.todate as ToDate,
            a.BOMCODE as BOMCode,
            a.BOMNAME as BOMName,
            a.BOMTYPE as BOMType,
            MMhead.DOCUMENTNUMBER as OrderNumber,
            MMhead.REFERENCENUMBER as OrderReferenceNumber,
            party.PARTYCODE as PartyCode,
            party.PARTYNAME as PartyName,
            a.DEFAULTBOMID as DefaultBOMId
            From
            Mbom a, Mitem b,mitemcategory c, Mitemgroup d,muom e, TMMHEAD MMhead,MPARTY party
            where 1=1
            and a.productionitemid = b.itemid
            and b.categoryid = c.itemcategoryid
            and b.itemgroupid = d.itemgroupid
            and a.uomid= e.uomid
            and a.LINKID = MMhead.DOCUMENTID
            and MMhead.PARTYID= party.PARTYID
" + @"";

                }
                else
                {
                    // The count query joins TMMHEAD and MPARTY like the list query, so it counts
                    // the same bills that are listed. Criteria are applied the same way to both
                    // queries.
                    SelectQuery = @"" + @"select 
            count(*)
            from
            Mbom a,Mitem b,mitemcategory c,Mitemgroup d,muom e, TMMHEAD MMhead,MPARTY party
            where 1=1
            and a.productionitemid = b.itemid
            and b.categoryid = c.itemcategoryid
            and b.itemgroupid = d.itemgroupid
            and a.uomid=e.uomid
            and a.LINKID = MMhead.DOCUMENTID
            and MMhead.PARTYID= party.PARTYID
" + @"";
                }

                // Request criteria, then the login's stored criteria, add conditions to whichever
                // query was chosen. The map uses aliases a for the bill and b for the production
                // item, so both query texts must keep those aliases.
                SelectQuery = ApplyBOMList(SelectQuery, CriteriaDTO, LoginDTO);
                SelectQuery = ApplyBOMList(SelectQuery, LoginDTO.UserCriteriaDTO, LoginDTO);

                if (!Count)
                {
                    // The ordering goes on only after every condition has been appended, since a
                    // condition added after ORDER BY would make invalid SQL. The count query gets
                    // none, as its select list holds only count(*) and cannot be ordered by the
                    // listed columns.
                    SelectQuery += " order by c.itemcategorycode,d.itemgroupcode ,b.itemcode, a.fromdate  ";
                }

                if (!Count)
                {
                    // FirstNumber and MaxResult are handed to the generic DAL for paging.
                    return _IGenericFrameDAL.ExceuteSelectQuery<BOMListDTO>(SelectQuery, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    List<BOMListDTO> BOMListDG = new List<BOMListDTO>();

                    BOMListDTO BOMListDTO = new BOMListDTO();

                    // TotalCountSql runs the count(*) text. The number is wrapped in a one-element
                    // list so both modes return the same type.
                    int NumberOfRecords = _IGenericFrameDAL.TotalCountSql(SelectQuery, LoginDTO, false);
                    BOMListDTO.NumberOfRecords = NumberOfRecords;
                    BOMListDG.Add(BOMListDTO);
                    return BOMListDG;
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Translates criteria field names into the aliased columns of the sales-order detail query
        /// and lets ApplyCriteria append the matching conditions; a null CriteriaDTO returns Sql
        /// untouched. The aliases bom, bomdetail, item, item3 and MMhead must match that query, so
        /// renaming an alias there needs the same change here.
        /// </summary>
        public string ApplyForGetBOMExpDetailsWithSaleOrder(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with a column. DetailMakeorBuy and
                    // MakeorBuy filter on the item master's IsMakeOrBuy of the detail item and the
                    // production item, not on the detail line's MAKEORBUY. OrderId and SaleOrderId
                    // reach the same order, through bom.LinkId and MMhead.DOCUMENTID respectively.
                    string[,] ObjCriteria = new string[,] {{"BOMId", "bom.bomId"},
                                                          { "ItemId", "bom.ProductionItemId"},
                                                          { "DetailItemId", "bomdetail.ItemId"},
                                                          { "DetailSKUId", "bomdetail.SKUId"},                                                          
                                                          { "ProductionStage", "bomdetail.ProductionStage"},
                                                          { "ProductionStep", "bomdetail.ProductionStep"},
                                                          { "ProcessId", "bomdetail.PROCESSID"},
                                                          { "OrderId", "bom.LinkId"},
                                                          { "DetailMakeorBuy", "item.IsMakeOrBuy"},
                                                          { "MakeorBuy", "item3.IsMakeOrBuy"},
                                                          { "ItemCategoryId", "bomdetail.CategoryId"},
                                                          { "SaleOrderId", "MMhead.DOCUMENTID"},                                                          
                                                };

                    Sql = _ICommonFunctionFrameDAL.ApplyCriteria(Sql, ObjCriteria, CriteriaDTO, LoginDTO);
                }

                return Sql;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Column map for GetBOMList: CategoryId and ItemGroupId filter on the production item b,
        /// and the rest filter on the bill a. A null CriteriaDTO leaves sql as it was.
        /// </summary>
        public string ApplyBOMList(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] ObjCriteria = new string[,] {
                                                    {"CategoryId", "b.categoryid"}, 
                                                    {"ItemGroupId", "b.itemgroupid"}, 
                                                    { "ProductionItemId", "a.productionitemid"},
                                                    { "BOMId", "a.BOMId"},
                                                    { "BOMCode", "a.BOMCode"},
                                                    { "BOMName", "a.BOMName"},
                                                    { "VersionName", "a.VersionName"},                                                    
                                                };

                    sql = _ICommonFunctionFrameDAL.ApplyCriteria(sql, ObjCriteria, CriteriaDTO, LoginDTO);
                }

                return sql;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Sets the default bill of item ItemId to BOMId in MITEM and commits at once. The returned
        /// string is the update text after both values were placed into it.
        /// </summary>
        public string UpdateDefaultBOMToItem(int BOMId, int ItemId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL _GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // Object Declaration
                _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                #region Build Update Query

                // The bomid and itemid markers are filled by position from the two arrays before
                // execution.
                string SelectQuery = " UPDATE MITEM SET DEFAULTBOMID=:bomid where ITEMID=:itemid";
                string[] ReplaceWithParamNameList = { "bomid", "itemid" };
                object[] ReplaceWithParamValueList = { BOMId, ItemId };
                SelectQuery = _ICommonFunctionFrameDAL.ChangedByNamedParam(SelectQuery, ReplaceWithParamNameList, ReplaceWithParamValueList);

                #endregion
                _GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(SelectQuery, LoginDTO);

                // Commit makes the update permanent before the text is returned.
                _GenericLazyLoadingFrameDAL.Commit();
                return SelectQuery;

            }
            catch (Exception)
            {
                if (_GenericLazyLoadingFrameDAL != null)
                {
                    _GenericLazyLoadingFrameDAL.Commit();
                }
                throw;
            }
            finally
            {
                _GenericLazyLoadingFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Builds the bill picklist, with the production item of each bill. The first criteria
        /// section decides the mode: ItemCall 0 gives a free-text search on code or name, while any
        /// other value (default 1) applies mapped criteria from the request and the login. In both
        /// modes the list is limited to the caller's tenant plus rows with TENANTID -1.
        /// </summary>
        public IEnumerable<BOMPicklistDTO> GetSelectListBOMNew(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL _GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                int IsItemCall = 1;
                string Code = "";
                string Name = "";

                #region PickList Search
                // Only section 0 is read, so CriteriaDTO must be non-null and hold at least one
                // section. Names compare case-insensitively, a repeated name keeps its last value,
                // and ItemCall must convert to an integer.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ItemCall".ToLower())
                    {
                        IsItemCall = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "Code".ToLower())
                    {
                        Code = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "Name".ToLower())
                    {
                        Name = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }
                #endregion

                #region  BUILD SELECT QUERY

                // Object Declaration
                _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);


                string SelectQuery = @"select distinct
                    a.BOMCODE as Code,
                    a.BOMNAME as Name,
                    a.DEFAULTBOMID as DefaultBOMId,
                    b.ItemId as ProductionItemId,
                    b.ItemCode as ProductionItemCode,
                    b.ItemName as ProductionItemName
                from 
                    MBOM a,MITEM B 
                where
                    1=1 
                and a.ProductionItemId=B.ItemId
                   " + @"";

                // Single quotes are doubled, so a value such as A'B becomes A''B inside the
                // literal. An empty Code or Name gives the pattern '%%', which matches every
                // non-null value, so that side of the OR accepts such rows.
                if (IsItemCall == 0)
                {
                    SelectQuery += @"and (a.BOMCODE like '%" + (Code ?? "").Replace("'", "''") + "%' or a.BOMNAME like '%" + (Name ?? "").Replace("'", "''") + "%')";
                }
                else
                {
                    // In this mode Code and Name become column conditions through the map instead
                    // of the LIKE search. Request criteria go first, then the login's criteria.
                    SelectQuery = ApplyBOMSelectListNaw(SelectQuery, CriteriaDTO, LoginDTO);
                    SelectQuery = ApplyBOMSelectListNaw(SelectQuery, LoginDTO.UserCriteriaDTO, LoginDTO);
                }

                // Added last, so it applies in both modes. ClientId is numeric, and rows with
                // TENANTID -1 are returned for every client.
                SelectQuery += " and a.TENANTID in(" + LoginDTO.ClientId.ToString() + ",-1)";
                #endregion

                // select distinct drops rows that repeat the same bill code, name, default bill
                // and production item.
                return _GenericLazyLoadingFrameDAL.ExceuteSelectQueryEnum<BOMPicklistDTO>(SelectQuery, LoginDTO);

            }
            catch (Exception)
            {
                if (_GenericLazyLoadingFrameDAL != null)
                {
                    _GenericLazyLoadingFrameDAL.Commit();
                }
                throw;
            }
            finally
            {
                _GenericLazyLoadingFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Column map for the picklist criteria: Code and Name match the bill's code and name, and
        /// ItemId matches its production item. A null CriteriaDTO returns sql unchanged.
        /// </summary>
        public string ApplyBOMSelectListNaw(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] ObjCriteria = new string[,] {
                                                    {"Code", "a.BOMCODE"}, 
                                                    {"Name", "a.BOMNAME"},                                                     
                                                    {"ItemId", "a.PRODUCTIONITEMID"}                                                   
                                                    
                                                };

                    sql = _ICommonFunctionFrameDAL.ApplyCriteria(sql, ObjCriteria, CriteriaDTO, LoginDTO);
                }

                return sql;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Picklist of bills for order screens. The type criterion picks one of three queries. Type
        /// 0 lists the tenant's bills, filtered by criteria, production items and a text search.
        /// Type 1 chooses between order-specific and general bills of one production item. Type 2
        /// lists bills with BOMTYPE 2. Any other type raises MethodNotAllowedException, and a null
        /// CriteriaDTO raises NotFoundException before any query is built.
        /// </summary>
        public IEnumerable<BOMPicklistDTO> GetSelectListBOMOrderSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            IGenericLazyLoadingFrameDAL _GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // The value -1 means not given. For bomItemIds it skips the production item
                // filter; linkId and linkDetailId keep -1 in the type 1 query when absent.
                string bomItemIds = "-1";
                var type = "0";
                string invsearch = "";
                int linkId = -1;
                int linkDetailId = -1;
                string defaultbomid = "-1";


                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }

                #region PickList Search
                // Every section is scanned. bomproductionitemid and bomproductionitem.id both fill
                // bomItemIds, so whichever comes later wins. linkid and linkdetailid must convert
                // to integers.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                {
                    for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "bomproductionitemid")
                        {
                            bomItemIds = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "linkid")
                        {
                            linkId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "linkdetailid")
                        {
                            linkDetailId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "type")
                        {
                            type = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "defaultbomid")
                        {
                            defaultbomid = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "bomproductionitem.id")
                        {
                            bomItemIds = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "invsearch")
                        {
                            invsearch = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                    }
                }
                #endregion

                // Object Declaration
                _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                #region build query
                string query = "";

                if (type == "0")
                {
                    query = @"select
                        a.BOMID	as Id,
                        a.VERSIONNAME	as VersionName,
                        a.BOMCODE	as Code,
                        a.BOMNAME	as Name	
                from
                        MBOM a
                where 
                        1=1 
" + @"";


                    // Criteria mapping comes before the tenant, production item and search
                    // conditions, all of which are appended with and.
                    query = ApplySelectListBOMOrderSelectList(query, CriteriaDTO, LoginDTO);
                    query = query + " and a.TENANTID in (-1," + LoginDTO.ClientId.ToString() + ")"; ;



                    if (bomItemIds != "-1")
                    {
                        // bomItemIds is a comma-separated list. Every character other than digits,
                        // commas, minus signs and whitespace is removed before it goes into IN, so
                        // 12, 15 stays 12, 15 and 12;x becomes 12.
                        query = query + " and a.PRODUCTIONITEMID in(" + Regex.Replace(bomItemIds ?? "", @"[^0-9,\-\s]", "") + ")";
                    }

                    // The term is matched as a substring of code, name or version name, with
                    // single quotes doubled.
                    if (invsearch != "")
                    {
                        string SafeSearch = (invsearch ?? "").Replace("'", "''");
                        query = query + " and (a.BOMCODE like '%" + SafeSearch + "%' or a.BOMNAME like '%" + SafeSearch + "%' or a.VERSIONNAME like '%" + SafeSearch + "%')";
                    }
                }
                else if (type == "1")
                {
                    query = @"select
                a.BOMID	as Id,
                a.VERSIONNAME	as VersionName,
                a.BOMCODE	as Code,
                a.BOMNAME	as Name	
            from
                MBOM a
                outer apply (select COUNT(*) SaleNum from MBOM where PRODUCTIONITEMID= a.productionitemid and BOMTYPE=:type and linkid=:linkid and LINKDETAILID=:linkdetailid)b
            where 1=1
                and case when isnull(b.SaleNum,0)=0 then 0 else 1 end=a.BOMTYPE
                and a.PRODUCTIONITEMID=:bomproductionitemid " + @"";
                    // The outer apply counts bills of the same production item with BOMTYPE equal
                    // to type (here 1) and the given linkid and linkdetailid. If that count is 0
                    // the CASE yields 0, and only the item's BOMTYPE 0 bills are returned;
                    // otherwise only its BOMTYPE 1 bills are returned. Example: item 50, link 7,
                    // detail 3 with one matching order bill gives SaleNum 1. This branch adds no
                    // tenant or mapped criteria and uses bomItemIds as a single value.
                    string[] ReplaceWithParamNameList = { "bomproductionitemid", "linkid", "linkdetailid", "type" };
                    object[] ReplaceWithParamValueList = { bomItemIds, linkId, linkDetailId, type };
                    query = _ICommonFunctionFrameDAL.ChangedByNamedParam(query, ReplaceWithParamNameList, ReplaceWithParamValueList);
                }
                else if (type == "2")
                {
                    query = @"select
                        a.BOMID	as Id,
                        a.VERSIONNAME	as VersionName,
                        a.BOMCODE	as Code,
                        a.BOMNAME	as Name	
                from
                        MBOM a
                where 
                        1=1 
" + @"";
                    query = ApplySelectListBOMOrderSelectList(query, CriteriaDTO, LoginDTO);
                    // Type 2 adds the same criteria, tenant and production item filters as type 0,
                    // but no text search.
                    query += " and a.BOMTYPE=2";
                    query = query + " and a.TENANTID in (-1," + LoginDTO.ClientId.ToString() + ")"; ;
                    if (bomItemIds != "-1")
                    {
                        query = query + " and a.PRODUCTIONITEMID in(" + Regex.Replace(bomItemIds ?? "", @"[^0-9,\-\s]", "") + ")";
                    }
                }
                else
                {
                    throw new MethodNotAllowedException("Type Not supported..");
                }

                #endregion

                // The query from whichever branch ran is executed, and its rows are returned as
                // picklist entries.
                return _GenericLazyLoadingFrameDAL.ExceuteSelectQueryEnum<BOMPicklistDTO>(query, LoginDTO);

            }
            catch (Exception)
            {
                if (_GenericLazyLoadingFrameDAL != null)
                {
                    _GenericLazyLoadingFrameDAL.Commit();
                }
                throw;
            }
            finally
            {
                _GenericLazyLoadingFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }
    }
}

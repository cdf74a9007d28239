/*
 * Builds the SQL and HQL text for bill-of-materials reports, runs it through the framework's
 * generic data-access classes, and returns rows as BOMItemDetailDTO lists. Each query method
 * follows the same order. It reads known field names from the request's CriteriaDTO into local
 * values and picks a fixed query text. It appends filters through an Apply helper, first for the
 * request criteria and then for LoginDTO.UserCriteriaDTO. It adds any closing clauses, passes the
 * named values to ChangedByNamedParam, and then runs either a paged select or a count. The two
 * Delete methods run nothing; they return DELETE statement text for the caller to execute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.DTO.BOM;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.CustomCode.BOM;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Omu.ValueInjecter;

namespace TalraVia.CustomCode.BOM
{
    public partial class BOMDAL : IBOMDAL
    {
        /// <summary>
        /// Returns per-BOM totals of detail-line quantities, or a single row holding a record count
        /// when Count is true. FirstNumber and MaxResult are passed to the paged select and are
        /// ignored in count mode. LoginDTO must be non-null, because its UserCriteriaDTO and
        /// WorkOUId are read.
        /// </summary>
        public List<BOMItemDetailDTO> GetBOMDetailsSummary(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL iCommon = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL m_iGenericDAL = null;
            IGenericFrameDAL m_iGenericOtherDAL = new GenericNhibernateFrameDAL();
            try
            {
                string sqlquerry = "";
                double QuantityForBOM = 0;
                string versionname = "";
                int storeId = 0;
                string idtype = "";
                string Item = "";
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower().Equals("quantityforbom"))
                            {
                                QuantityForBOM = Convert.ToDouble(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower().Equals("versionname"))
                            {
                                versionname = CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue.ToString();
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower().Equals("bomid"))
                            {
                                idtype = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower().Equals("storeid"))
                            {
                                storeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower().Equals("bomleveltype"))
                            {
                                // bomleveltype is recognised but stores nothing here; continue
                                // just moves on to the next attribute.
                                continue;
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower().Equals("itemid"))
                            {
                                Item = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }

                    }
                }

                m_iGenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Splitting an empty string yields one empty element, so a missing itemid or bomid
                // passes both checks below. A value such as "12,15" splits into two parts and is
                // rejected, because this report accepts at most one item and one BOM.
                string[] itemdetailid = Item.Split(',');
                string[] bomid = idtype.Split(',');

                if (itemdetailid.Length > 1)
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0192);
                if (bomid.Length > 1)
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0193);

                // The detail query groups by every non-aggregated column and sums each line's
                // quantity per produced unit, rounded to the detail UOM's decimals. Example:
                // finalquantity 7, requiredproductionquantity 3 and noofdecimals 2 give 2.33 per
                // row, added up across rows in the same group. IOTypeName turns iotype 0, 1 and 2
                // into OUTPUT, INPUT and WASTE. Lines with bomlevel 0 are left out.
                if (Count == false)
                {
                    sqlquerry = "select\r\nbom.bomid AS BOMId,\r\nbom.versionname AS BOMVersionName,\r\nbom.fromdate AS FromDate,\r\nbom.todate AS ToDate,\r\nbom.productionitemid AS ItemId,\r\nPItem.itemcode AS ItemCode,\r\nPItem.itemname AS ItemName,\r\nPItem.purchaseuomid AS ItemUOMId,\r\nuom.uomname AS ItemUOMName,\r\nCASE bddetail.iotype\r\n                         WHEN 0 THEN 'OUTPUT'\r\n                         WHEN 1 THEN 'INPUT'\r\n                         WHEN 2 THEN 'WASTE'\r\nEND AS IOTypeName,\r\nbddetail.itemid AS DetailItemId,\r\ncitem.itemcode AS DetailItemCode,\r\ncitem.itemname AS DetailItemName,\r\nSum(Round(bddetail.finalquantity / bom.requiredproductionquantity* 1,\r\n        duom.noofdecimals)) AS BOMDetailProductionQuantity,\r\nbddetail.uomid AS UOMId,\r\nduom.uomname AS UOMName,\r\ncitem.lowestlevelinbom AS DetailItemLowLevelCode,\r\nbom.productionqty AS BOMProductionQuantity,\r\nbddetail.d1 as D1,\r\nbddetail.d2 as D2,\r\nbddetail.d3 as D3,\r\nbddetail.d4 as D4,\r\nbddetail.d5 as D5,\r\nbddetail.partnumber as PartNumber,\r\nbddetail.PartName as PartName,\r\nbom.bomcode as BOMCode,\r\nbom.bomname as BOMName\r\nfrom   mbom bom,\r\n       mitem PItem,\r\n       muom uom,\r\n       mbomdetail bddetail,\r\n       mitem citem,\r\n       muom duom\r\nwhere  bom.productionitemid = PItem.itemid\r\n       AND PItem.purchaseuomid = uom.uomid\r\n       AND bddetail.itemid = citem.itemid\r\n       AND bddetail.uomid = duom.uomid\r\n       AND 1 = 1\r\n       AND bddetail.bomid = bom.bomid\r\n       AND bddetail.bomlevel<> 0\r\n       AND bom.isdefaultversion = 0\r\n\r\n";

                }

                else
                {
                    // The count variant has the same FROM and WHERE clauses as the detail query,
                    // so both variants filter the same rows.
                    sqlquerry = "select\r\ncount (bom.bomid) AS BOMId\r\nfrom   mbom bom,\r\n       mitem PItem,\r\n       muom uom,\r\n       mbomdetail bddetail,\r\n       mitem citem,\r\n       muom duom\r\nwhere  bom.productionitemid = PItem.itemid\r\n       AND PItem.purchaseuomid = uom.uomid\r\n       AND bddetail.itemid = citem.itemid\r\n       AND bddetail.uomid = duom.uomid\r\n       AND 1 = 1\r\n       AND bddetail.bomid = bom.bomid\r\n       AND bddetail.bomlevel<> 0\r\n       AND bom.isdefaultversion = 0\r\n\r\n";
                }

                // Criteria filters must be appended while the text still ends inside the WHERE
                // clause. They go before the GROUP BY added below; if they came after it, the SQL
                // would be invalid.
                sqlquerry = ApplyForGetBOMDetailsReport(sqlquerry, CriteriaDTO, LoginDTO);
                sqlquerry = ApplyForGetBOMDetailsReport(sqlquerry, LoginDTO.UserCriteriaDTO, LoginDTO);
                // A missing or zero quantity is treated as 1, so the value bound to quantityforbom
                // is never 0.
                if (QuantityForBOM == 0) QuantityForBOM = 1;
                // The default-version condition is added only when neither a version name nor a
                // BOM id was supplied.
                if (versionname.Length == 0 && idtype == "")
                {
                    sqlquerry += " AND bom.isdefaultversion = 0 ";
                }

                // GROUP BY is appended last and only for the detail query; the aggregate count
                // needs no grouping. Its columns must stay in step with the select list, since
                // every non-summed column appears here.
                if (Count == false)
                {
                    sqlquerry += "group by bom.bomid, bom.versionname,bom.fromdate,bom.todate,bom.productionitemid,PItem.itemcode,PItem.itemname,PItem.purchaseuomid,uom.uomname,bom.BOMCode,bom.bomname";
                    sqlquerry += ",bddetail.iotype,bddetail.itemid,citem.itemcode,citem.itemname,bddetail.uomid,duom.uomname,citem.lowestlevelinbom,bom.productionqty,bddetail.d1,bddetail.d2,bddetail.d3 ,bddetail.d4 ,bddetail.d5 ,bddetail.partnumber ,bddetail.PartName  ";
                }
                // Names and values are matched by position: quantityforbom gets the defaulted
                // quantity, storeid gets the parsed store (0 if absent), and ouid gets the login's
                // working OU.
                string[] namedParam = { "quantityforbom", "storeid", "ouid" };
                object[] values = { QuantityForBOM, storeId, LoginDTO.WorkOUId };
                sqlquerry = iCommon.ChangedByNamedParam(sqlquerry, namedParam, values);
                if (Count == false)
                {
                    return m_iGenericDAL.ExceuteSelectQuery<BOMItemDetailDTO>(sqlquerry, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    // Count mode wraps the total in one otherwise empty DTO, so callers read
                    // NumberOfReocrds from the first element.
                    List<BOMItemDetailDTO> dtolist = new List<BOMItemDetailDTO>();
                    BOMItemDetailDTO dto = new BOMItemDetailDTO();
                    int totalcount = m_iGenericDAL.TotalCountSql(sqlquerry, LoginDTO, true);
                    dto.NumberOfReocrds = totalcount;
                    dtolist.Add(dto);

                    return dtolist;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                m_iGenericOtherDAL = null;
                iCommon = null;
            }
        }

        /// <summary>
        /// Returns header rows for BOMs: one row per BOM and produced item, where the produced item
        /// also fills the detail-item and UOM columns. The query is HQL written against entity
        /// properties such as bom.BOMProductionItem.Id, not table columns. It uses the non-lazy
        /// GenericNhibernateFrameDAL.
        /// </summary>
        private List<BOMItemDetailDTO> GetBOMHeadDatas(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL m_iGenericDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL iCommon = new CommonFunctionFrameDAL();
            try
            {
                string sqlquerry = " ";
                // "1=1" lets every appended filter start with "and" without checking whether a
                // condition already exists.
                sqlquerry = @"Select distinct 
            bom.Id as BOMId, 
            bom.VersionName as BOMVersionName, 
            bom.FromDate as FromDate, 
            bom.ToDate as ToDate, 
            item.Id as ItemId, 
            item.Code as ItemCode, 
            item.Name as ItemName, 
            item.Id as DetailItemId, 
            item.Code as DetailItemCode, 
            item.Name as DetailItemName, 
            item.LowestLevelInBOM as DetailItemLowLevelCode, 
            item.IsMakeOrBuy as DetailItemMakeOrBuy,  
            item.PurchaseUOM.Id as UOMId, 
            item.PurchaseUOM.Name as UOMName, 
            item.PurchaseUOM.Id as ItemUOMId, 
            item.PurchaseUOM.Name as ItemUOMName, 
            item.PurchaseUOM.NoOfDecimals as UOMDecimals, 
            (bom.RequiredProductionQuantity) as BOMQuantity 
            from
            BOM bom, Item item 
            where     
            1=1     
            and bom.BOMProductionItem.Id = item.Id 
";
                // Filters are applied before the criteria are parsed, because appending clauses
                // does not depend on the parsed values. The request criteria go first, then the
                // login's user criteria.
                sqlquerry = ApplyForGetBOMDetails(sqlquerry, CriteriaDTO, LoginDTO);
                sqlquerry = ApplyForGetBOMDetails(sqlquerry, LoginDTO.UserCriteriaDTO, LoginDTO);
                double QuantityForBOM = 0;
                int bomid = 0;
                string versionname = "";
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower().Equals("quantityforbom"))
                            {
                                QuantityForBOM = Convert.ToDouble(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower().Equals("versionname"))
                            {
                                versionname = CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue.ToString();
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower().Equals("bomid"))
                            {
                                // Unlike the summary method, bomid is parsed as an integer here,
                                // so a comma-separated list would throw a FormatException.
                                bomid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }

                    }


                }


                if (QuantityForBOM == 0) QuantityForBOM = 1;
                // When neither a version name nor a BOM id (0 means absent) is given, the query is
                // limited to rows whose IsDefaultVersion is 0.
                if (versionname.Length == 0 && bomid == 0)
                {
                    sqlquerry += " and bom.IsDefaultVersion = 0 ";

                }
                string[] namedParam = { "quantityforbom" };
                object[] values = { QuantityForBOM };
                sqlquerry = iCommon.ChangedByNamedParam(sqlquerry, namedParam, values);
                // All rows are requested with -1 for both paging arguments.
                return m_iGenericDAL.GetDistinctFieldsFromEachTableQuery<BOMItemDetailDTO>(sqlquerry, LoginDTO, -1, -1);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                m_iGenericDAL = null;
                iCommon = null;
            }

        }
        /// <summary>
        /// Entry point for the exploded BOM listing. A null CriteriaDTO is rejected with a
        /// NotFoundException (UNID0202) before any query is built. The attribute scan sets
        /// show_item when an itemid criterion exists and captures itemcategoryid. The call below
        /// passes only the paging values, the criteria, the login and Count.
        /// </summary>
        public List<BOMItemDetailDTO> GetBOMExplosionDetails(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool noitem = true, bool Count = false)
        {
            try
            {
                bool show_item = false;
                string itemcategoryid = "";

                if (noitem == false) show_item = true;

                if (CriteriaDTO == null)
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0202);
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                {
                    for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower().Equals("itemid"))
                        {
                            show_item = true;
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower().Equals("itemcategoryid"))
                        {
                            itemcategoryid = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }

                    }
                }

                return GetBOMDetailDatas(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds the full exploded BOM query. Each detail line is joined to its item, SKU,
        /// category, subcategory, item group, UOM, process, the produced item and its parent BOM
        /// line. It adds stock on hand and a cost figure, then maps the rows to BOMItemDetailDTO.
        /// Lines whose ParentBOMLINEID has no matching detail row drop out, because that join is an
        /// inner join.
        /// </summary>
        private List<BOMItemDetailDTO> GetBOMDetailDatas(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL m_iGenericDAL = null;
            ICommonFunctionFrameDAL iCommon = new CommonFunctionFrameDAL();

            try
            {
                m_iGenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                string sqlquerry = " ";

                double QuantityForBOM = 0;
                int bomid = 0;
                string versionname = "";
                int productcosttype = 0;
                string costreplace = "";
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower().Equals("quantityforbom"))
                            {
                                QuantityForBOM = Convert.ToDouble(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower().Equals("versionname"))
                            {
                                versionname = CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue.ToString();
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower().Equals("bomid"))
                            {
                                bomid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower().Equals("productcosttype"))
                            {
                                productcosttype = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower().Equals("costreplace"))
                            {
                                costreplace = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }

                        }

                    }
                }

                // Normalises the cost selector to 0 to 3. Values 0, 1 and 2 filter product costs
                // to that TYPE. Any other value, such as 5, keeps the TYPE 0 filter but becomes 3,
                // which makes the query use item.LASTPURCHASERATE as the cost. Any costreplace
                // value read from the criteria is always replaced here.
                if (productcosttype == 0)
                { costreplace = "and PC.TYPE =0"; productcosttype = 0; }
                else if (productcosttype == 1)
                { costreplace = "and PC.TYPE = 1"; productcosttype = 1; }
                else if (productcosttype == 2)
                { costreplace = "and PC.TYPE = 2"; productcosttype = 2; }
                else
                { costreplace = "and PC.TYPE =0"; productcosttype = 3; }

                // RequiredQuantity is FINALQUANTITY divided by the parent BOM's PRODUCTIONQTY for
                // lines deeper than level 2 (otherwise by 1), then multiplied by :quantityforbom.
                // Example: level 3, FINALQUANTITY 10, parent PRODUCTIONQTY 4 and quantity 2 give
                // 10/4*2 = 5; the same line at level 2 gives 20. The PC subquery keeps each
                // item/SKU/OU/type's row with the latest TODATE, and SOH is stock summed per item
                // and SKU over :ouid.
                sqlquerry = "SELECT\r\n                       bom.BOMID as BOMId, \r\nbom.BOMcode as BOMCode, \r\nbom.BOMName as BOMName, \r\n                       bom.VERSIONNAME  as BOMVersionName, \r\n                       bom.FROMDATE as FromDate, \r\n                       bom.TODATE  as ToDate, \r\n                       bom.PRODUCTIONQTY as BOMProductionQty, \r\n\r\n                       bom.PRODUCTIONITEMID as ItemId, \r\n                       item3.ITEMCODE   as ItemCode, \r\n                       item3.ITEMNAME    as ItemName, \r\n                       item3.PURCHASEUOMID    as ItemUOMId, \r\n                       parent.ITEMCODE   as ParentItemCode, \r\n                       parent.ITEMNAME    as ParentItemName, \r\n                       parent.DRAWINGNUMBER                        as ParentItemDrawingNumber,\r\n                       parent.DRAWINGREVISIONNUMBER as ParentItemRevisionNumber,\r\n                       uom1.UOMNAME   as ItemUOMName, \r\n                       bomdetail.SLNO   as SlNo, \r\n                       bomdetail.PRODUCTIONSTAGE  as ProductionStage, \r\n                       bomdetail.PRODUCTIONSTEP   as ProductionStep, \r\n                       bomdetail.PROCESSID  as ProcessId, \r\n                       process.PROCESSNAME   as ProcessName, \r\n                       bomdetail.ITEMID as DetailItemId, \r\n                       item.ITEMCODE  as DetailItemCode, \r\n                       item.ITEMNAME  as DetailItemName, \r\n                       item.DRAWINGNUMBER                        as DetailItemDrawingNumber,\r\n                       item.DRAWINGREVISIONNUMBER as DetailItemRevisionNumber,\r\n                       item.TOLLERANCETYPE    as DetailItemTolleranceType, \r\n                       item.TOLLERANCEVALUE   as DetailItemTolleranceValue, \r\n                       item.ISFREEAPPLICABLE  as DetailItemIsFreeApplicable, \r\n                       item.LOWESTLEVELINBOM    as DetailItemLowLevelCode, \r\n                       item.ISMAKEORBUY   as DetailItemMakeOrBuy,  \r\n                       bomdetail.SKUID  as SKUId, \r\n                       sku.SKUCODE    as SKUCode, \r\n                       sku.SKUNAME  as SKUName, \r\n                       bomdetail.BOMLEVEL  as Stage,  \r\n                       bomdetail.LEVELCODE       as Code,  \r\n                       CASE bomdetail.MATERIALTYPE \r\n                            WHEN 0 THEN 'ITEM' \r\n                            WHEN 1 THEN 'CATEGORY' \r\n                            WHEN 2 THEN 'SUBCATEGORY' \r\n                            WHEN 3 THEN 'ITEMGROUP' \r\n                        END                as MaterialType, \r\n                       bomdetail.CATEGORYID    as CategoryId, \r\n                       itemcategory.ITEMCATEGORYCODE    as CategoryCode, \r\n                       itemcategory.ITEMCATEGORYNAME    as CategoryName, \r\n                       bomdetail.SUBCATEGORYID  as SubCategoryId, \r\n                       itemsubcategory.ITEMSUBCATEGORYCODE  as SubCategoryCode, \r\n                       itemsubcategory.ITEMSUBCATEGORYNAME  as SubCategoryName, \r\n                       bomdetail.ITEMGROUPID      as ItemGroupId, \r\n                       itemgroup.ITEMGROUPCODE    as ItemGroupCode, \r\n                       itemgroup.ITEMGROUPNAME    as ItemGroupName, \r\n                       bomdetail.UOMID    as UOMId, \r\n                       uom.UOMNAME        as UOMName, \r\n                       uom.NOOFDECIMALS     as UOMDecimals, \r\n                       bomdetail.BOMLINEID  as BOMDetailId, \r\n                       CASE bomdetail.IOTYPE  \r\n                            WHEN 0 THEN 'OUTPUT'  \r\n                            WHEN 1 THEN 'INPUT' \r\n                           WHEN 2 THEN 'WASTE' \r\n                       END            as IOTypeName, \r\n                       bom.REQUIREDPRODUCTIONQUANTITY   as BOMQuantity, \r\n                       --bomdetail.FINALQUANTITY      as BOMDetailItemQuantity,          \r\n                       --(bomdetail.FINALQUANTITY / bom.REQUIREDPRODUCTIONQUANTITY * :quantityforbom)   as RequiredQuantity, \r\n                        (bomdetail.FINALQUANTITY / case when bomdetail.BOMLEVEL>2 then parentbom.PRODUCTIONQTY else 1 end * :quantityforbom)   as RequiredQuantity, \r\n                       CASE\r\n                       WHEN item1.ISMAKEORBUY = 0 THEN 'Make'\r\n                          ELSE \r\n                         CASE \r\n                           WHEN item1.ISMAKEORBUY = 1 THEN 'Buy' \r\n                          ELSE 'Buy-SpecificDWG' \r\n                                       END \r\n                                   END    as MakeOrBuy,   \r\n                        CASE \r\n                           WHEN item1.ITEMORTEMPLATE = 0 THEN 'Item' \r\n                           ELSE 'Template' \r\n                       END  as ItemOrTemplate  ,\r\ncase when :productcosttype=3 then item.LASTPURCHASERATE else \r\n                        pc.totalcost  end   as   BomCost ,\r\n                       (bomdetail.FINALQUANTITY / bom.REQUIREDPRODUCTIONQUANTITY * 1)  * case when :productcosttype=3 then item.LASTPURCHASERATE else \r\n                        pc.totalcost  end  as BomValue, \r\n                       (bomdetail.FINALQUANTITY)  * case when :productcosttype=3 then item.LASTPURCHASERATE else \r\n                        pc.totalcost  end  as BomProductionValue, \r\nst.quantity as SOH,\r\n                       CASE bomdetail.DEFAULTLOCATIONTYPE  \r\n                            WHEN 0 THEN 'INHOUSE'  \r\n                            WHEN 1 THEN 'ON SITE' \r\n                           WHEN 2 THEN 'ANY' \r\n                              else '*' end AS Location \r\n                             -- MMhead.DOCUMENTNUMBER as SalesOrder\r\n\r\n                       FROM\r\n\r\n                        MBOMDETAIL bomdetail \r\n                              --left outer join MPRODUCTCOST PC on(PC.TYPE = :productcosttype AND  pc.ouid= :ouid AND  bomdetail.ITEMID = PC.ITEMID AND bomdetail.SKUID = PC.SKUID AND PC.TODATE >= cast(getdate() as date) AND PC.FROMDATE <= cast(getdate() as date)),\r\n                               left outer join (\r\n                             select \r\n                             st.itemid as ItemId,\r\n                             st.skuid as SKUId,\r\n                             sum(st.QUANTITY ) as Quantity\r\n                             FROM TSTOCKPOSITION  st\r\n                             where 1=1\r\n                             and st.OUID in (:ouid)\r\n                             group by st.itemid ,st.skuid\r\n                             ) st on (st.ItemId =bomdetail.ITEMID and st.SKUId =bomdetail.SKUID )\r\n                       \r\n\r\nLEFT OUTER JOIN (\r\n               SELECT a.*\r\nFROM   mproductcost A,\r\n  (SELECT pc.itemid,\r\n  pc.skuid,\r\n  pc.ouid,\r\n  pc.type,\r\n  Max(todate) AS tODATE\r\nFROM   mproductcost pc\r\nWHERE  pc.ouid IN( :ouid )\r\n:costreplace\r\nGROUP  BY pc.itemid,\r\n pc.skuid,pc.ouid,pc.type) B\r\nWHERE  1 = 1\r\n  AND A.itemid = B.itemid\r\n  AND A.skuid = B.skuid\r\n  AND A.ouid = B.ouid\r\n  AND A.type = B.type\r\n  AND A.todate = B.todate  \r\n            )PC ON (PC.ITEMID=bomdetail.ITEMID AND PC.SKUID=bomdetail.SKUID AND PC.OUID in (:ouid)),\r\n\r\n                        MPROCESS process,\r\n                         MITEM item,\r\n                         MSKU sku,\r\n                         MITEMCATEGORY itemcategory,\r\n                         MITEMSUBCATEGORY itemsubcategory,\r\n                          MITEMGROUP itemgroup,\r\n                          MUOM uom,\r\n                          MITEM item1,\r\n                          MBOM bom,\r\n                          MITEM item3,\r\n                          MUOM uom1\r\n                        , MITEM  parent\r\n                        ,Mbomdetail parentbomdetail, mbom parentbom\r\n                               --  TMMHEAD MMhead\r\n                         where\r\n                       bomdetail.PROCESSID = process.PROCESSID\r\n                    AND bomdetail.ITEMID = item.ITEMID\r\n                    AND bomdetail.SKUID = sku.SKUID\r\n                    AND bomdetail.CATEGORYID = itemcategory.ITEMCATEGORYID\r\n                    AND bomdetail.SUBCATEGORYID = itemsubcategory.ITEMSUBCATEGORYID\r\n                    AND bomdetail.ITEMGROUPID = itemgroup.ITEMGROUPID\r\n                    AND bomdetail.UOMID = uom.UOMID\r\n                    AND bom.PRODUCTIONITEMID = item3.ITEMID\r\n                    AND item3.PURCHASEUOMID = uom1.UOMID\r\n                    AND 1 = 1\r\n                    AND bomdetail.BOMLEVEL > 0\r\n                    AND bomdetail.ITEMID = item1.ITEMID\r\n                    AND bom.BOMID = bomdetail.BOMID\r\n                    and parent.ITEMID= bom.PRODUCTIONITEMID\r\n                    and parent.DEFAULTBOMID= bom.DEFAULTBOMID\r\n                    and bomdetail.ParentBOMLINEID= parentbomdetail.BOMLINEID\r\n                    and parentbomdetail.bomid= parentbom.bomid\r\n";

                // :productcosttype is replaced by plain text before the other substitutions, so
                // the three CASE expressions become, for example, "case when 3=3 then
                // item.LASTPURCHASERATE else pc.totalcost end".
                sqlquerry = sqlquerry.Replace(":productcosttype", productcosttype.ToString());

                // Filters are appended while the text still ends in the WHERE clause, before the
                // ORDER BY below. The request criteria go first, then the login's user criteria.
                sqlquerry = ApplyForGetBOMExpDetails(sqlquerry, CriteriaDTO, LoginDTO);
                sqlquerry = ApplyForGetBOMExpDetails(sqlquerry, LoginDTO.UserCriteriaDTO, LoginDTO);
                if (QuantityForBOM == 0) QuantityForBOM = 1;
                if (versionname.Length == 0 && bomid == 0)
                {

                    sqlquerry += " and bom.IsDefaultVersion = 0 ";

                }
                // Rows are sorted by produced item code, BOM, level and line number, so the lines
                // of each BOM come out together in level order. The count path skips sorting.
                if (Count == false)
                {
                    sqlquerry += "order by item3.itemcode,bom.bomid,bomdetail.BOMLEVEL,bomdetail.SLNO\r\n";
                }
                // :costreplace sits alone on a line inside the PC subquery, so the substituted
                // text, for example "and PC.TYPE = 1", becomes an extra condition after "pc.ouid
                // IN(...)". ouid is the login's WorkOUId and is used for both the stock and the
                // cost subqueries.
                string[] namedParam = { "quantityforbom", "ouid", "productcosttype", "costreplace" };
                object[] values = { QuantityForBOM, LoginDTO.WorkOUId, productcosttype, costreplace };
                sqlquerry = iCommon.ChangedByNamedParam(sqlquerry, namedParam, values);
                sqlquerry = iCommon.ChangedByNamedParam(sqlquerry, namedParam, values);
                if (Count == false)
                {
                    List<BOMItemDetailDTO> bomitemdetaildtolist = new List<BOMItemDetailDTO>();
                    IList<BOMItemDetailExpandedDTO> dtos = m_iGenericDAL.ExceuteSelectQuery<BOMItemDetailExpandedDTO>(sqlquerry, LoginDTO, FirstNumber, MaxResult);
                    for (int i = 0; i < dtos.Count; i++)
                    {
                        BOMItemDetailDTO dto = new BOMItemDetailDTO();
                        dto = (BOMItemDetailDTO)dto.InjectFrom(dtos[i]);
                        dto.BOMDetailItemQuantity = Convert.ToDouble(dtos[i].BOMDetailItemQuantity);
                        dto.RequiredQuantity = Convert.ToDouble(dtos[i].RequiredQuantity);
                        bomitemdetaildtolist.Add(dto);


                    }
                    return bomitemdetaildtolist;
                }
                else
                {
                    // In count mode no query is run, and the single returned DTO carries a
                    // NumberOfReocrds of 0.
                    List<BOMItemDetailDTO> dtolist = new List<BOMItemDetailDTO>();
                    BOMItemDetailDTO dto = new BOMItemDetailDTO();
                    int totalcount = 0;
                    dto.NumberOfReocrds = totalcount;
                    dtolist.Add(dto);

                    return dtolist;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                m_iGenericDAL = null;
                iCommon = null;
            }

        }

        /// <summary>
        /// Returns, without running, a SQL DELETE for every detail line of the given BOM except
        /// level 0. BOMId is an int, so the text contains only digits; for 42 the condition reads
        /// "BOMID=42 AND BOMLEVEL &lt;&gt; 0 AND BOMID&lt;&gt;-1". For -1 the last condition
        /// matches no rows.
        /// </summary>
        public string DeleteBOMDetailsForExpanded(int BOMId)
        {
            try
            {
                return "DELETE FROM MBOMDETAIL WHERE BOMID=" + BOMId.ToString() + " AND BOMLEVEL <> 0 AND BOMID<>-1";

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// HQL counterpart of the SQL delete text. It uses entity property names (Level and
        /// BOMDetailBOM.Id) in place of columns and keeps the same level-0 and -1 exclusions, with
        /// the BOM id appended last.
        /// </summary>
        public string DeleteBOMDetailsForExpandedHql(int BOMId)
        {
            try
            {
                return @"DELETE FROM BOMDetail bomdetail WHERE bomdetail.Level <> 0 and bomdetail.BOMDetailBOM.Id <> -1 and bomdetail.BOMDetailBOM.Id=" + BOMId.ToString();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

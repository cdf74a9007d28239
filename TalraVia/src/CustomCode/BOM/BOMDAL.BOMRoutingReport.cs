/*
 * Builds and runs a raw SQL report that lists each bill-of-materials detail line with its
 * production item, parent line, material classification, planner, process group and current
 * routing steps. GetBOMRoutingReport validates the criteria, takes a fixed query, lets
 * ApplyBOMRoutingReport append filters first from the request criteria and then from the logged-in
 * user's criteria, binds the operating-unit placeholder from LoginDTO.WorkOUId and either returns
 * one page of rows or a single count holder. ApplyPOItemWithoutActiveQuotationReport is a separate
 * filter helper that maps criteria field names onto columns aliased a and ou.
 */
#region

using System;
using System.Collections.Generic;

using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;



using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;

using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

using TalraVia.DTO.BOM;

#endregion

namespace TalraVia.CustomCode.BOM
{
    public partial class BOMDAL : IBOMDAL
    {
        /// <summary>
        /// Returns one page of report rows, or when Count is true a one-element list used only to
        /// carry NumberOfRecords. The caller must supply a non-null CriteriaDTO whose first section
        /// exists, and a LoginDTO that has UserCriteriaDTO and WorkOUId.
        /// </summary>
        public List<BOMRoutingReportDTO> GetBOMRoutingReport(int FirstNumber, int MaxResult, 
                              CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            // Declared null here and created only after the criteria check, so a rejected request
            // never builds the lazy-loading data access object.
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;

            try
            {
                string strSQL = "";
                string strOUId = "";
                Int16 i;


                //OUId

                if (CriteriaDTO == null)
                {
                    // A null criteria object is rejected before any SQL is built or run.
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }

                // Scans only the first criteria section and compares field names without regard to
                // case; if several entries are named ouid, the last one read is kept.
                for (i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid".ToLower())
                    {
                        strOUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }

                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Comma-separated tables are inner-joined through the WHERE clause, so a detail
                // line is dropped unless it has a matching SKU, category, subcategory, item group,
                // UOM, parent line, parent BOM, planner and process group. The routing tables are
                // left-joined on the detail item and limited to the version whose date range
                // covers the server's current date. This keeps items with no routing, whose
                // routing columns come back null, and gives one row per routing step for items
                // that have several. A :ouid of -1 takes make-or-buy and item-or-template flags
                // from the item master; any other value takes them from the operating-unit row
                // matched on item id. Parent strips the last four characters of LevelCode when it
                // is longer than three, e.g. '001.002' (length 7) gives Substring(..., 1, 3) =
                // '001'; shorter codes fall back to '001'.
                strSQL = @"
select
            bom.bomId AS BOMId, 
            bom.VersionName AS BOMVersionName,
            bom.FromDate AS FromDate,
            bom.ToDate AS ToDate,
            bom.ProductionItemid as ItemId,
            BOMProductionItem.itemCode AS ItemCode,
            BOMProductionItem.ITemName AS ItemName,
            BOMProductionItem.THUMBNAIL as ThumbNail,
            BOMProductionItem.Stockuomid AS ItemUOMId,
            BOMUOM.uomName AS ItemUOMName,
            bomdetail.SlNo AS SlNo,
            bomdetail.ProductionStage AS ProductionStage,
            bomdetail.ProductionStep AS ProductionStep,
            BOMDetailItem.ItemId AS DetailItemId,
            BOMDetailItem.ITEmCode AS DetailItemCode,
            BOMDetailItem.ItemName AS DetailItemName,
            BOMDetailItem.THUMBNAIL as DetailThumbNail,
            BOMDetailItem.TolleranceType AS DetailItemTolleranceType,
            BOMDetailItem.BOMTolleranceValue AS DetailItemTolleranceValue,
            BOMDetailItem.IsFreeApplicable AS DetailItemIsFreeApplicable,
		    BOMDetailItem.LowestLevelInBOM AS DetailItemLowLevelCode,

            CASE
              WHEN :ouid = -1 THEN BOMDetailItem.ISMAKEORBUY
              ELSE bomdetailitemou.IsMakeOrBuy
            END                                                                   AS DetailItemMakeOrBuy,
            CASE
              WHEN :ouid = -1 THEN BOMDetailItem.ITEMORTEMPLATE
              ELSE bomdetailitemou.ItemOrTemplate
            END   AS DetailItemOrTemplate,


            bomdetail.ProductionStage AS BomDetailProductionStage,
            bomdetailSKU.SKUId AS BomDetailSKUId,

            bomdetailSKU.SkuCode AS BomDetailSKUCode,
            bomdetailSku.SKUName AS BomDetailSKUName,
            bomdetail.BOMLEVEL AS Stage,

            bomdetail.LevelCode AS Code,
            CASE bomdetail.MaterialType
              WHEN 0 THEN 'ITEM'
              WHEN 1 THEN 'CATEGORY'
              WHEN 2 THEN 'SUBCATEGORY'
              WHEN 3 THEN 'ITEMGROUP'
            END AS MaterialType,
            bomdetailCategory.ITEMCATEGORYID AS CategoryId,
            bomdetailCategory.ITEMCATEGORYCODE AS CategoryCode,
            bomdetailCategory.ITEMCATEGORYNAME AS CategoryName,
            bomdetailSubCategory.ITEMSUBCATEGORYID AS SubCategoryId,
            bomdetailSubCategory.ITEMSUBCATEGORYCODE AS SubCategoryCode,
            bomdetailSubCategory.itemsubcategoryname AS SubCategoryName,
            bomdetailGroup.ITEMGROUPID AS ItemGroupId,
            bomdetailGroup.ITEMGROUPCode AS ItemGroupCode,
            bomdetailGroup.ITEMGROUPName AS ItemGroupName,
            bomdetailuom.UOMId AS UOMId,
            bomdetailuom.UOMName AS UOMName,
            bomdetailuom.NoOfDecimals AS UOMDecimals,
            bomdetail.BOMLINEID AS BOMDetailId,
            CASE bomdetail.IOType
              WHEN 0 THEN 'OUTPUT'
              WHEN 1 THEN 'INPUT'
              WHEN 2 THEN 'WASTE'
            END AS IOTypeName,
            bom.RequiredProductionQuantity AS BOMQuantity,
            bomdetail.FinalQuantity AS BOMDetailItemQuantity,

            ((bomdetail.Finalquantity / bom.productionqty ) * 0 ) AS RequiredQuantity,
            CASE
              WHEN Len(bomdetail.LevelCode) > 3 THEN Substring(bomdetail.LevelCode, 1, (Len(bomdetail.LevelCode) - 4 ))
              ELSE '001'
            END AS Parent,
            parentitem.ItemId AS ParentItemId,
            parentitem.itemCode AS ParentItemCode,
            parentitem.itemName AS ParentItemName,
            parentitem.THUMBNAIL as ParentThumbNail,

            CASE
              WHEN bomdetailparent.bomid = -1 THEN 0
              ELSE bomparentversion.productionqty
            END                                                                   AS BOMDetailParentItemQuantity,
            bomdetailparent.ProductionStage AS BomDetailParentProductionStage,
            -1                                                                    AS SKUId,
            'NONE'                                                                AS SKUCode,
            'NONE'                                                                AS SKUName,

            CASE
              WHEN :ouid = -1 THEN
                CASE
                  WHEN parentitem.IsMakeOrBuy = 0 THEN 'M'
                  ELSE 'B'
                END
              ELSE
                CASE
                  WHEN bomdetailparentitemou.IsMakeOrBuy = 0 THEN 'M'
                  ELSE 'B'
                END
            END                                                                   AS MakeOrBuy,
            CASE
              WHEN :ouid = -1 THEN
                CASE
                  WHEN parentitem.ItemOrTemplate = 0 THEN 'I'
                  ELSE 'T'
                END
              ELSE
                CASE
                  WHEN bomdetailparentitemou.ItemOrTemplate = 0 THEN 'I'
                  ELSE 'T'
                END
            END                                                                   AS ItemOrTemplate,
            Parentuom.UOMName AS ParentUomName,
            bom.ProductionQty AS ProductionQuantity,
            BOMDetailItem.drawingnumber as DrawingNumber,
            BOMDetailItem.drawingrevisionnumber as DrawingRevisionNumber,
            p.processname as ProcessName,
            w.workcentername as WorkCenterName,
            case when BOMDetailItem.IsMakeOrBuy=0 then 'M' else 'B' end as BOMDetailItemMakeOrBuy,
            rvd.processingleadtime as ProcessLeadTime,
            rv.version as RoutingVersion,
            planner.EmployeeCode as PlannerCode,
            planner.EmployeeName as PlannerName,
            pg.ProcessGroupName as ProcessGroupName
            FROM   
            Mbom bom,
            mbomdetail bomdetail,
            Mitem BOMProductionItem,
            muom BOMUOM,
            Mitem BOMDetailItem
            left outer join mrouting r on (r.itemid=BOMDetailItem.itemid)
            left outer join MROUTINGVERSION rv on (rv.routingid=r.routingid and rv.fromdate<=getdate() and rv.todate>=getdate())
            left outer join mroutingversiondetail rvd on (rv.routingversionid=rvd.routingversionid)
            left outer join mprocess p on (p.processid=rvd.processid)
            left outer join mworkcenter w on (w.workcenterid=rvd.workcenterid),
            
            Msku BOMDetailSku,
            mitemcategory BOMDetailCategory,
            mitemsubcategory BOMDetailSubcategory,
            mitemgroup BOMDetailgroup,
            muom bomdetailuom,
            mItemOU bomdetailitemou,
            mBOMDetail bomdetailparent,
            mBOM bomparentversion,
            mItem parentitem,
            MUOM PARENTUOM,
            mItemOU bomdetailparentitemou,memployee planner,mprocessgroup pg
            WHERE  1 = 1
            AND bom.bomid = bomdetail.bomid
            AND bom.productionitemid = BOMProductionItem.itemid
            AND BOMProductionItem.stockuomid = bomuom.uomid
            AND BomdetailItem.itemid = bomdetail.itemid
            AND BomdetailSKU.skuid = bomdetail.skuid
            AND Bomdetailcategory.itemcategoryid = bomdetail.categoryid
            AND Bomdetailsubcategory.itemsubcategoryid = bomdetail.subcategoryid
            AND Bomdetailgroup.itemgroupid = bomdetail.ITEMGROUPID
            AND bomdetailuom.uomid = bomdetail.UOMID 
            AND bomdetailparent.BOMLINEID = bomdetail.PARENTBOMLINEID
            AND bomdetailparent.bomid = bomparentversion.bomid
            AND bomparentversion.PRODUCTIONITEMID = parentitem.itemid
            AND PARENTITEM.STOCKUOMID = PARENTUOM.UOMID
and BomdetailItem.plannerid=planner.employeeid
and pg.processgroupid=BomdetailItem.processgroupid
            AND bomdetailitemou.ouid = :ouid
            AND ((:ouid<> -1
                    AND bomdetailitemou.itemid = bomdetail.itemid)
                   OR(:ouid = -1) )
            AND bomdetailparentitemou.ouid = :ouid
            AND ((:ouid<> -1
                    AND bomdetailparentitemou.itemid = parentitem.itemid)
                   OR(:ouid = -1) )
";
                // Filters are appended in two passes: first from the request criteria, then from
                // the user's own criteria. Both run before parameter binding, so any :ouid text
                // they add is also bound.
                strSQL = ApplyBOMRoutingReport(strSQL, CriteriaDTO, LoginDTO);
                strSQL = ApplyBOMRoutingReport(strSQL, LoginDTO.UserCriteriaDTO, LoginDTO);

                //OUId
                String[] paramName = { "ouid" };
                // The bound value comes from the login's work operating unit, not from the ouid
                // entry read out of the criteria above.
                Object[] objects = { LoginDTO.WorkOUId };

                // Receives the name ouid paired with WorkOUId so that each :ouid occurrence in the
                // finished SQL, including those in the CASE expressions and the WHERE clause, gets
                // the same value.
                strSQL = CommonFunctionDAL.ChangedByNamedParam(strSQL, paramName, objects);

                if (Count == false)
                {
                    // FirstNumber and MaxResult are passed through for paging, and the query runs
                    // in the same session held by the lazy-loading object created above.
                    return IGenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<BOMRoutingReportDTO>(strSQL, LoginDTO, FirstNumber, MaxResult, null);
                }
                else
                {
                    // In count mode the SQL is built but not executed. The result is a single DTO
                    // carrying RecordCount, which is set to 0 here.
                    List<BOMRoutingReportDTO> BOMRoutingReportDTOList = new List<BOMRoutingReportDTO>();
                    BOMRoutingReportDTO BOMRoutingReportDTOobj = new BOMRoutingReportDTO();
                    int RecordCount = 0;
                    BOMRoutingReportDTOobj.NumberOfRecords = RecordCount;
                    BOMRoutingReportDTOList.Add(BOMRoutingReportDTOobj);
                    return BOMRoutingReportDTOList;
                }
            }
            catch (Exception exc)
            {
                // Any failure, including the NotFoundException for null criteria, is rethrown to
                // the caller.
                throw exc;
            }
            finally
            {
                // Runs on both return and throw and clears only the common-function reference.
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Appends filter conditions for ItemId, CategoryId and OUId to the given SQL, mapped to
        /// a.itemid, a.categoryid and ou.OUId. The SQL passed in must therefore define table
        /// aliases a and ou.
        /// </summary>
        public string ApplyPOItemWithoutActiveQuotationReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();

            try
            {
                // With null criteria the SQL is returned unchanged and no filter is applied.
                if (CriteriaDTO != null)
                {

                    // Each row pairs a criteria field name with the SQL column it filters; a
                    // criteria field not listed here has no column to map to.
                    String[,] QueryFields = { { "ItemId", "a.itemid" }, { "CategoryId", "a.categoryid" }, { "OUId", "ou.OUId" } };
                    Sql = CommonFunctionDAL.ApplyCriteria(Sql, QueryFields, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
    }
}

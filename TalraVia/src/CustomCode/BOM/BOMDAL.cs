/*
 * Builds and runs the queries behind bill-of-materials (BOM) lookups. GetBOMDetails reads the
 * criteria, filters the top-level BOM lines and scales each line's quantity to a requested
 * production quantity. It can also add a finished-item row, per-line stock figures and the store's
 * dimension values, or return only a row count. The ApplyFor* methods each pair criteria field
 * names with query expressions written against one query's aliases and hand that table to the
 * shared ApplyCriteria helper. DeleteBOMDetails only returns delete text for the caller to run,
 * and GetBOMExplosionSummary passes its arguments straight to GetBOMDetailsSummary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Omu.ValueInjecter;
using System.Data.SqlClient;


using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.BOM;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Stock;
using TalraVia.DTO.Store;
namespace TalraVia.CustomCode.BOM
{
    public partial class BOMDAL
        : IBOMDAL
    {
        /// <summary>
        /// Returns two DELETE statements joined into one string and executes nothing itself, so the
        /// caller decides when they run and inside which transaction. BOMId is written into the
        /// text as a quoted literal rather than bound as a parameter.
        /// </summary>
        public string DeleteBOMDetails(int BOMId)
        {
            try
            {
                string Sql = "";
                // Parameter rows go first because they are found through a subquery on MBOMDETAIL.
                // If the detail rows were deleted first, the subquery would find no BOMLINEID
                // values and the parameter rows would remain.
                Sql = "DELETE FROM MBOMDETAILPARAMETER WHERE BOMLINEID IN(SELECT DISTINCT BOMLINEID FROM MBOMDETAIL WHERE BOMID='" + BOMId.ToString() + "') ";
                // The second statement is appended with a leading space, so both statements go out
                // as one batch string.
                Sql = Sql + " DELETE FROM MBOMDETAIL WHERE BOMID= '" + BOMId.ToString() + "'";
                return Sql;
            }
            catch (Exception e)
            {
                // Rethrows to the caller. Since the method only builds text, a failure here has
                // not touched any data.
                throw e;
            }
        }
   


        /// <summary>
        /// Returns the top-level detail lines of the matching BOMs, with RequiredQuantity scaled to
        /// the requested quantity. When Count is true it instead returns a single DTO that carries
        /// only the total row count. FirstNumber and MaxResult page the detail query.
        /// </summary>
        public List<BOMItemDetailDTO> GetBOMDetails(int FirstNumber,
               int MaxResult,
               CriteriaDTO CriteriaDTO,
            LoginDTO LoginDTO,
         bool Count = false)
        {
            // Both helpers are created for each call and their references are dropped in the
            // finally block.
            IGenericFrameDAL GenericNHibernateFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // Type stays 0 unless a "type" criterion sets it. Only the value 1 changes
                // behaviour below.
                var Type = 0;
                var Hql = " ";
                // Joins BOM, its detail lines and both items through where-clause equalities, and
                // keeps only Level 0 lines. RequiredQuantity is FinalQuantity divided by the BOM's
                // RequiredProductionQuantity, times :quantityforbom. For example, a line of 4 on a
                // BOM made for 2, requested for 10, gives 4/2*10 = 20. MaterialType and IOType
                // codes are turned into text in the query itself.
                Hql = @"Select distinct                 
                bom.Id as BOMId, 
                bom.VersionName as BOMVersionName, 
                bom.FromDate as FromDate, 
                bom.ToDate as ToDate, 
                bom.BOMProductionItem.Id as ItemId, 
                bom.BOMProductionItem.Code as ItemCode, 
                bom.BOMProductionItem.Name as ItemName, 
                bom.BOMProductionItem.PurchaseUOM.Id as ItemUOMId, 
                bom.BOMProductionItem.PurchaseUOM.Name as ItemUOMName, 
                bomdetail.SlNo as SlNo, 
                bomdetail.ProductionStage as ProductionStage, 
                bomdetail.ProductionStep as ProductionStep, 
                bomdetail.BOMDetailProcess.Id as ProcessId, 
                bomdetail.BOMDetailProcess.Name as ProcessName, 
                bomdetail.BOMDetailItem.Id as DetailItemId, 
                bomdetail.BOMDetailItem.Code as DetailItemCode, 
                bomdetail.BOMDetailItem.Name as DetailItemName, 
                bomdetail.BOMDetailItem.IsBatchStock as ItemIsBatchStock, 
                bomdetail.BOMDetailItem.TolleranceType as DetailItemTolleranceType, 
                bomdetail.BOMDetailItem.BOMTolleranceValue as DetailItemTolleranceValue, 
                bomdetail.BOMDetailItem.IsFreeApplicable as DetailItemIsFreeApplicable, 
                bomdetail.BOMDetailItem.LowestLevelInBOM as DetailItemLowLevelCode, 
                bomdetail.BOMDetailItem.IsMakeOrBuy as DetailItemMakeOrBuy,  
                bomdetail.BOMDetailItem.Weight as DetailItemWeight,  
                bomdetail.SKU.Id as SKUId, 
                bomdetail.SKU.Name as SKUName, 
                case bomdetail.MaterialType when 0 then 'ITEM'  
                                      when 1 then 'CATEGORY'   
                                      when 2 then 'SUBCATEGORY'   
                                      when 3 then 'ITEMGROUP' End as MaterialType, 
                bomdetail.Category.Id as CategoryId, 
                bomdetail.Category.Code as CategoryCode, 
                bomdetail.Category.Name as CategoryName, 
                bomdetail.SubCategory.Id as SubCategoryId, 
                bomdetail.SubCategory.Code as SubCategoryCode, 
                bomdetail.SubCategory.Name as SubCategoryName, 
                bomdetail.ItemGroup.Id as ItemGroupId, 
                bomdetail.ItemGroup.Code as ItemGroupCode, 
                bomdetail.ItemGroup.Name as ItemGroupName, 

                bomdetail.BOMDetailItem.DefaultPack.Id   as ItemPackId, 
                bomdetail.BOMDetailItem.DefaultPack.Code as ItemPackCode, 
                bomdetail.BOMDetailItem.DefaultPack.Name as ItemPackName, 


                bomdetail.BOMDetailUOM.Id as UOMId, 
                bomdetail.BOMDetailUOM.Name as UOMName, 
                bomdetail.BOMDetailUOM.NoOfDecimals as UOMDecimals, 
                bomdetail.LineId as BOMDetailId, 
                case bomdetail.IOType when 0 then 'OUTPUT'  
                                      when 1 then 'INPUT'   
                                      when 2 then 'WASTE' End as IOTypeName, 
                bom.RequiredProductionQuantity as BOMQuantity, 
                bomdetail.FinalQuantity as BOMDetailItemQuantity, 
                ((bomdetail.FinalQuantity/bom.RequiredProductionQuantity) * :quantityforbom) as RequiredQuantity 
                from
                BOM bom, BOMDetail bomdetail, Item item, Item detailitem 
	            where     
                1=1     
                and bomdetail.BOMDetailBOM.Id = bom.Id 
                and bomdetail.BOMDetailItem.Id = detailitem.Id 
                and bom.BOMProductionItem.Id = item.Id 
                and bomdetail.Level=0 
";
                // Filters from the request go on first, and then the user's own criteria from
                // LoginDTO. Both must be added before the default-version filter and the order by
                // clause are appended.
                Hql = ApplyForGetBOMDetails(Hql, CriteriaDTO, LoginDTO);
                // LoginDTO must not be null here, because its UserCriteriaDTO is read. A null
                // UserCriteriaDTO leaves the query unchanged.
                Hql = ApplyForGetBOMDetails(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // These defaults stand whenever CriteriaDTO is null or lacks the matching field.
                double QuantityforBOM = 0;
                int BOMId = 0, StoreId = 0;
                var VersionName = "";

                // Every attribute of every section is scanned. A field name that appears more than
                // once keeps the value of its last occurrence.
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // Field names are lowered before they are compared, so
                            // "QuantityForBOM" and "quantityforbom" match alike. The literals on
                            // the right must stay lowercase.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() ==
                                "quantityforbom")
                            {
                                QuantityforBOM =
                                    Convert.ToDouble(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "versionname")
                            {
                                // VersionName is used only to decide below whether the
                                // default-version filter is added.
                                VersionName = CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue.ToString();
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "bomid")
                            {
                                // BOMId serves three purposes: it is the Type 1 precondition, it
                                // suppresses the default-version filter, and it is the filter for
                                // the finished-item query.
                                BOMId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "storeid")
                            {
                                // A nonzero StoreId turns on the stock and store-dimension lookups
                                // after the main query.
                                StoreId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "bomleveltype")
                            {

                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "type")
                            {
                                // Convert.ToInt32 throws if the value is not an integer, so a bad
                                // "type" value fails the whole call.
                                Type = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }


                // Type 1 adds the finished item as an extra row, and that query filters on BOMId
                // alone. The check therefore runs before any query executes.
                if (Type == 1)
                {
                    if (BOMId == 0)
                    {
                        throw new MethodNotAllowedException("Bom filter is required to load data..");
                    }
                }

                // A missing or zero quantity becomes 1. For example, FinalQuantity 4 on a BOM made
                // for 2 then gives a RequiredQuantity of 2, the amount needed for one unit.
                if (QuantityforBOM == 0)
                {
                    QuantityforBOM = 1;
                }

                // Only when neither a version name nor a BOM id was supplied is the query narrowed
                // by the IsDefaultVersion condition.
                if (VersionName.Length == 0 && BOMId == 0)
                {
                    Hql = Hql + @" and bom.IsDefaultVersion = 0 ";
                }

                // Ordering is appended last, after all filters, and keeps lines in BOM order and
                // then in serial-number order.
                Hql = Hql + @"
order by bom.Id,bomdetail.SlNo";



                // NamedParams and ParamsValues are matched by index, so both arrays must keep the
                // same order and length.
                var NamedParams = new String[] { 
                    "quantityforbom"
            };

                var ParamsValues = new Object[]{
                    QuantityforBOM
            };

                // The named-parameter step runs after ordering is appended. The Count branch then
                // passes this same text to TotalCount.
                Hql = CommonFunctionDAL.ChangedByNamedParam(Hql, NamedParams, ParamsValues);

                if (Count == false)
                {
                    // FirstNumber and MaxResult page the detail query. The Type 1 query receives the
                    // same paging values; each stock query starts at its first row.
                    List<BOMItemDetailDTO> BOMDetailItemList = GenericNHibernateFrameDAL.GetDistinctFieldsFromEachTableQuery<BOMItemDetailDTO>(
                 Hql, LoginDTO, FirstNumber, MaxResult, null);

                    // Rounds each line to the decimals of its own UOM. For example, 2.34567 with
                    // UOMDecimals 2 becomes 2.35.
                    for (int i = 0; i < BOMDetailItemList.Count; i++)
                    {
                        BOMDetailItemList[i].RequiredQuantity =
                              Math.Round(BOMDetailItemList[i].RequiredQuantity,
                                         BOMDetailItemList[i].UOMDecimals);
                    }


                    // Adds rows for the BOM's production item itself, marked OUTPUT. They follow
                    // the detail lines.
                    if (Type == 1)
                    {
                        // Reads from BOM and Item only, so detail-only columns are filled with
                        // empty text, -1 or 0. BOMDetailItemQuantity and RequiredQuantity both
                        // equal :quantityforbom, and the UOM comes from the item's StockUOM.
                        Hql = @"Select distinct               
                bom.Id as BOMId, 
                bom.VersionName as BOMVersionName, 
                bom.FromDate as FromDate, 
                bom.ToDate as ToDate, 
                bom.BOMProductionItem.Id as ItemId, 
                bom.BOMProductionItem.Code as ItemCode, 
                bom.BOMProductionItem.Name as ItemName, 
                bom.BOMProductionItem.PurchaseUOM.Id as ItemUOMId, 
                bom.BOMProductionItem.PurchaseUOM.Name as ItemUOMName, 
             
                '' as ProductionStage, 
                '' as ProductionStep, 
                -1 as ProcessId, 
                '' as ProcessName, 
                bom.BOMProductionItem.Id  as DetailItemId, 
                bom.BOMProductionItem.Code as DetailItemCode, 
                bom.BOMProductionItem.Name as DetailItemName, 
                bom.BOMProductionItem.IsBatchStock as ItemIsBatchStock, 
                bom.BOMProductionItem.TolleranceType as DetailItemTolleranceType, 
                bom.BOMProductionItem.BOMTolleranceValue as DetailItemTolleranceValue, 
                bom.BOMProductionItem.IsFreeApplicable as DetailItemIsFreeApplicable, 
                bom.BOMProductionItem.LowestLevelInBOM as DetailItemLowLevelCode, 
                bom.BOMProductionItem.IsMakeOrBuy as DetailItemMakeOrBuy,  
                bom.BOMProductionItem.Weight as DetailItemWeight,  
                -1 as SKUId, 
                ''   as SKUName, 
               'ITEM' as MaterialType, 
                item.Category.Id as CategoryId, 
                item.Category.Code as CategoryCode, 
                item.Category.Name as CategoryName, 
                item.SubCategory.Id as SubCategoryId, 
                item.SubCategory.Code as SubCategoryCode, 
                item.SubCategory.Name as SubCategoryName, 
                item.ItemGroup.Id as ItemGroupId, 
                item.ItemGroup.Code as ItemGroupCode, 
                item.ItemGroup.Name as ItemGroupName, 

                bom.BOMProductionItem.DefaultPack.Id   as ItemPackId, 
                bom.BOMProductionItem.DefaultPack.Code as ItemPackCode, 
                bom.BOMProductionItem.DefaultPack.Name as ItemPackName, 


                item.StockUOM.Id as UOMId, 
                item.StockUOM.Name as UOMName, 
                item.StockUOM.NoOfDecimals as UOMDecimals, 
                0  as BOMDetailId, 
                'OUTPUT' as IOTypeName, 
                bom.RequiredProductionQuantity as BOMQuantity, 
                :quantityforbom as BOMDetailItemQuantity, 
                ((1) * :quantityforbom) as RequiredQuantity 
                from
                BOM bom, Item item 
	            where     
                1=1             
                and bom.BOMProductionItem.Id = item.Id
";

                        // The same named parameter and value are reused. The bom.Id filter is
                        // appended after this step, as plain concatenated text.
                        Hql = CommonFunctionDAL.ChangedByNamedParam(Hql, NamedParams, ParamsValues);

                        Hql = Hql + @"
 and bom.Id=" + BOMId.ToString();

                        // This query receives the same FirstNumber and MaxResult as the detail
                        // query, as the comment above notes.
                        List<BOMItemDetailDTO> _lBOMFGItemDetailList = GenericNHibernateFrameDAL.GetDistinctFieldsFromEachTableQuery<BOMItemDetailDTO>(Hql  ,LoginDTO, FirstNumber, MaxResult, null);

                        for (int i = 0; i < _lBOMFGItemDetailList.Count; i++)
                        {
                            // Serial numbers continue after the detail rows. With 5 detail rows,
                            // the first appended row gets SlNo 6. Convert.ToInt16 throws if the
                            // number exceeds 32767.
                            _lBOMFGItemDetailList[i].SlNo = Convert.ToInt16(BOMDetailItemList.Count + i + 1);
                            _lBOMFGItemDetailList[i].RequiredQuantity =
                                  Math.Round(_lBOMFGItemDetailList[i].RequiredQuantity,
                                             _lBOMFGItemDetailList[i].UOMDecimals);
                            // Rows are rounded before they are appended, so every row in the final
                            // list has been rounded.
                            BOMDetailItemList.Add(_lBOMFGItemDetailList[i]);
                        }

                    }


                    // This runs after the Type 1 block, so appended finished-item rows also
                    // receive stock quantities and dimension values.
                    if (StoreId != 0)
                    {
                        for (int i = 0; i < BOMDetailItemList.Count; i++)
                        {
                            // One stock query is issued per row, keyed by store, item, SKU and the
                            // user's working OU. For rows whose SKUId is -1, the query matches SKU
                            // id -1.
                            var Hql2 = "";
                            Hql2 = @"Select  
               stockposition.Quantity as StockPositionQuantity 
         from 
               StockPosition stockposition 
         where 
              stockposition.Store.Id=:storeid and 
              stockposition.Item.Id=:itemid and 
              stockposition.OU.Id=:ouid and 
        
              stockposition.SKU.Id=:skuid 
";
                            // These names are matched by position to ParamsValues2 below, so both
                            // arrays must list itemid, skuid, storeid and ouid in the same order.
                            var NamedParams2 = new String[] {
              "itemid",
              "skuid",
              "storeid",
              "ouid"               
            };

                            // The OU comes from LoginDTO.WorkOUId rather than from the criteria.
                            var ParamsValues2 = new Object[]{
              BOMDetailItemList[i].DetailItemId,
              BOMDetailItemList[i].SKUId,
              StoreId,
              LoginDTO.WorkOUId              
            };

                            Hql2 = CommonFunctionDAL.ChangedByNamedParam(Hql2, NamedParams2, ParamsValues2);

                            // Each stock query starts at row 0 with MaxResult as its limit,
                            // whatever page the main query used.
                            List<StockPositionDTO> _lStockPositionDTOList = GenericNHibernateFrameDAL.GetDistinctFieldsFromEachTableQuery<StockPositionDTO>(Hql2,LoginDTO,  0, MaxResult, null);
                            
                            // Only the first matching position is used. When nothing matches,
                            // StockQuantity keeps whatever value the DTO already had.
                            if (_lStockPositionDTOList.Count > 0)
                            {
                                BOMDetailItemList[i].StockQuantity = _lStockPositionDTOList[0].StockPositionQuantity;
                            }
                        }



                        // A plain SQL query, not HQL. It joins the store's default dimension value
                        // set to five value rows. Because every join is an inner join, a set with
                        // any of V1 to V5 unmatched returns no row, and the dimension copy is then
                        // skipped.
                        Hql =
                           @"    select a.STOREID as StoreId,
            v1.BIZDIMENSIONVALUEID as L1Id,v1.BIZDIMENSIONVALUENAME as L1Name,
            v2.BIZDIMENSIONVALUEID as L2Id,v2.BIZDIMENSIONVALUENAME as L2Name,
            v3.BIZDIMENSIONVALUEID as L3Id,v3.BIZDIMENSIONVALUENAME as L3Name,
            v4.BIZDIMENSIONVALUEID as L4Id,v4.BIZDIMENSIONVALUENAME as L4Name,
            v5.BIZDIMENSIONVALUEID as L5Id,v5.BIZDIMENSIONVALUENAME as L5Name

            from MSTORE a, MBIZDIMENSIONVALUESET b, MBIZDIMENSIONVALUE v1,
            MBIZDIMENSIONVALUE v2,MBIZDIMENSIONVALUE v3, MBIZDIMENSIONVALUE v4,MBIZDIMENSIONVALUE v5
            where 1=1
            and a.DEFAULTBIZDIMENSIONVALUESETID=b.BIZDIMENSIONVALUESETID
            and b.V1= v1.BIZDIMENSIONVALUEID
            and b.V2= v2.BIZDIMENSIONVALUEID
            and b.V3= v3.BIZDIMENSIONVALUEID
            and b.V4= v4.BIZDIMENSIONVALUEID
            and b.V5= v5.BIZDIMENSIONVALUEID
            and a.STOREID= :storeid";

                        // StoreId is written into the text by string replacement rather than
                        // through ChangedByNamedParam.
                        Hql = Hql.Replace(":storeid", StoreId.ToString());


                        // This runs through ExceuteSelectQuery rather than the HQL helper, with -1
                        // for both paging arguments.
                        IList<StoreDTO> _lST = GenericNHibernateFrameDAL.ExceuteSelectQuery<StoreDTO>(Hql, LoginDTO, -1, -1, null);
                        // The values from the first store row are copied onto every line, so all
                        // lines carry the same L1 to L5 values.
                        if (_lST.Count > 0)
                        {
                            for (int i = 0; i < BOMDetailItemList.Count; i++)
                            {
                                BOMDetailItemList[i].L1Id = _lST[0].L1Id;
                                BOMDetailItemList[i].L1Name = _lST[0].L1Name;
                                BOMDetailItemList[i].L2Id = _lST[0].L2Id;
                                BOMDetailItemList[i].L2Name = _lST[0].L2Name;
                                BOMDetailItemList[i].L3Id = _lST[0].L3Id;
                                BOMDetailItemList[i].L3Name = _lST[0].L3Name;
                                BOMDetailItemList[i].L4Id = _lST[0].L4Id;
                                BOMDetailItemList[i].L4Name = _lST[0].L4Name;
                                BOMDetailItemList[i].L5Id = _lST[0].L5Id;
                                BOMDetailItemList[i].L5Name = _lST[0].L5Name;
                            }
                        }

                    }

                    return BOMDetailItemList;
                }
                else
                {
                    // In the count path, the list holds one empty DTO whose NumberOfReocrds
                    // carries the total.
                    var lSizeListDTO = new List<BOMItemDetailDTO>();
                    var SG = new BOMItemDetailDTO();

                    // The count covers only the detail query with its filters. Rows added by the
                    // Type 1 block are not included.
                    var NoOfRecords = GenericNHibernateFrameDAL.TotalCount(Hql, LoginDTO, false);
                    SG.NumberOfReocrds = NoOfRecords;
                    lSizeListDTO.Add(SG);
                    return lSizeListDTO;
                }
            }

            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Drops the helper references whether the method returns or throws.
                GenericNHibernateFrameDAL = null;
                CommonFunctionDAL = null;
            }
        }


        /// <summary>
        /// Maps report criteria onto the aliases bom, bddetail, citem and item. Most targets are
        /// column names rather than entity property paths.
        /// </summary>
        public string ApplyForGetBOMDetailsReport(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // A null CriteriaDTO returns the query text unchanged.
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the query expression it filters,
                    // so every expression must match an alias in the query text passed in.
                    String[,] SearchCriterias =
                    {
                        {
                            "BOMId",
                            "bom.bomId"
          },

                        {
                            "ItemId",
                            "bom.productionitemid"
          },
                        {
                            "DetailItemId",
                            "bddetail.itemid"
          },
                        {
                            "DetailSKUId",
                            "bddetail.skuid"
          },
                        
                        {
                            "ProductionStage",
                            "bddetail.ProductionStage"
          },
                        	{
                            "OrderId",
                            "bom.LinkId"
                        },
                        	{
                            "ParentItemId",
                            "bddetail.ParentMainId"
                        },
           {
                            "DetailMakeorBuy",
                            "citem.IsMakeOrBuy"
                        },

                        	{
                            "MakeorBuy",
                            "item.IsMakeOrBuy"
                        },
                       {
                            "ItemCategoryId",
                            "citem.categoryId"
                        }
                                            

                    };

                    // ApplyCriteria receives the query, this table and both DTOs, and its result
                    // replaces the query text.
                    Hql = CommonFunctionDAL.ApplyCriteria(Hql, SearchCriterias, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Used by GetBOMDetails. Its expressions are entity property paths on the bom, bomdetail
        /// and item aliases of that HQL.
        /// </summary>
        public string ApplyForGetBOMDetails(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Parent filters navigate through ParentBOMLine, and ItemCategoryId filters
                    // the line's own Category rather than the item's category.
                    String[,] SearchCriterias =
                    {
                        {
                            "BOMId",
                            "bom.Id"
          },

                        {
                            "ItemId",
                            "bom.BOMProductionItem.Id"
          },
                        {
                            "DetailItemId",
                            "bomdetail.BOMDetailItem.Id"
          },
                        {
                            "DetailSKUId",
                            "bomdetail.SKU.Id"
          },
                        
                        {
                            "ProductionStage",
                            "bomdetail.ProductionStage"
          },
                  {
                            "ProductionStep",
                            "bomdetail.ProductionStep"
          },
                        {
                            "ProcessId",
                            "bomdetail.BOMDetailProcess.Id"
          },
                        	{
                            "OrderId",
                            "bom.LinkId"
                        },
                        	{
                            "ParentItemId",
                            "bomdetail.ParentBOMLine.BOMDetailItem.Id"
                        },
                        	{
                            "ParentBOMItemId",
                            "bomdetail.ParentBOMLine.BOMDetailBOM.BOMProductionItem.Id"
                        },
           {
                            "DetailMakeorBuy",
                            "bomdetail.BOMDetailItem.IsMakeOrBuy"
                        },

                        	{
                            "MakeorBuy",
                            "item.IsMakeOrBuy"
                        },
                       {
                            "ItemCategoryId",
                            "bomdetail.Category.Id"
                        }

                    };

                    // It is called twice by GetBOMDetails, once for the request criteria and once
                    // for the user criteria, so both sets use this same table.
                    Hql = CommonFunctionDAL.ApplyCriteria(Hql, SearchCriterias, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Same field names as ApplyForGetBOMDetails plus "Version". Most targets here are column
        /// names, but the parent, make-or-buy and category entries keep the property paths.
        /// </summary>
        public string ApplyForGetBOMDetailsNew(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Every alias used here (bom, bomdetail and item) must exist in the caller's
                    // query text.
                    String[,] SearchCriterias =
                    {
                        {
                            "BOMId",
                            "bom.bomid"
          },

                        {
                            "ItemId",
                            "bom.PRODUCTIONITEMID"
          },
                        {
                            "DetailItemId",
                            "bomdetail.ITEMID"
          },
                        {
                            "DetailSKUId",
                            "bomdetail.SKUId"
          },
                        
                        {
                            "ProductionStage",
                            "bomdetail.PRODUCTIONSTAGE"
          },
                  {
                            "ProductionStep",
                            "bomdetail.PRODUCTIONSTEP"
          },
                        {
                            "ProcessId",
                            "bomdetail.ProcessId"
          },
                        	{
                            "OrderId",
                            "bom.LINKID"
                        },
                        	{
                            "ParentItemId",
                            "bomdetail.ParentBOMLine.BOMDetailItem.Id"
                        },
                        	{
                            "ParentBOMItemId",
                            "bomdetail.ParentBOMLine.BOMDetailBOM.BOMProductionItem.Id"
                        },
           {
                            "DetailMakeorBuy",
                            "bomdetail.BOMDetailItem.IsMakeOrBuy"
                        },

                        	{
                            "MakeorBuy",
                            "item.IsMakeOrBuy"
                        },
                       {
                            "ItemCategoryId",
                            "bomdetail.Category.Id"
                        },
                       {
                            "Version",
                            "bom.Version"
                        }

                    };

                    // A null CriteriaDTO skips this call and returns Hql as it was given.
                    Hql = CommonFunctionDAL.ApplyCriteria(Hql, SearchCriterias, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Maps explosion criteria onto the bom, bomdetail, item and item3 aliases. DetailMakeorBuy
        /// targets item, while MakeorBuy and ItemCategoryId target item3.
        /// </summary>
        public string ApplyForGetBOMExpDetails(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // This table has no parent-item entries, and ProcessId targets the
                    // PRODUCTIONPROCESSID column.
                    String[,] SearchCriterias =
                    {
                        {
                            "BOMId",
                            "bom.bomId"
          },

                        {
                            "ItemId",
                            "bom.ProductionItemId"
          },
                        {
                            "DetailItemId",
                            "bomdetail.ItemId"
          },
                        {
                            "DetailSKUId",
                            "bomdetail.SKUId"
          },
                        
                        {
                            "ProductionStage",
                            "bomdetail.ProductionStage"
          },
           {
                            "ProductionStep",
                            "bomdetail.ProductionStep"
          },
                        {
                            "ProcessId",
                            "bomdetail.PRODUCTIONPROCESSID"
          },
                        {
                            "OrderId",
                            "bom.LinkId"
                        },
                       {
                            "DetailMakeorBuy",
                            "item.IsMakeOrBuy"
                        },

                        	{
                            "MakeorBuy",
                            "item3.IsMakeOrBuy"
                        },
                       {
                            "ItemCategoryId",
                            "item3.CategoryId"
                        }
                                               };

                    // The rewritten Sql is returned to the caller, which runs it.
                    Sql = CommonFunctionDAL.ApplyCriteria(Sql, SearchCriterias, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Accepts only two filters, ProductionStage and Level, both on alias a of the caller's
        /// query.
        /// </summary>
        public string ApplyForGetBOMDetailsAssemblyAndStores(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Any other criteria field has no row in this table to pair it with a query
                    // expression.
                    String[,] SearchCriterias =
                    {
                        {
                            "ProductionStage",
                            "a.BomDetailProductionStage"
          },
                        {
                            "Level",
                            "a.Level"
          }

                    };

                    // A null CriteriaDTO skips this call and returns Hql as it was given.
                    Hql = CommonFunctionDAL.ApplyCriteria(Hql, SearchCriterias, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Maps stock-report criteria onto bom, bomdetail, bomdetail2, bom2, detailitem and
        /// parentitem. The caller's query must define all of these aliases.
        /// </summary>
        public string ApplyForGetBOMDetailsStock(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Parent filters use the second BOM and detail aliases here, not ParentBOMLine
                    // paths.
                    String[,] SearchCriterias =
                    {
                        {
                            "BOMId",
                            "bom.bomId"
          },

                        {
                            "ItemId",
                            "bom.ProductionItemId"
          },
                        {
                            "DetailItemId",
                            "bomdetail.ITEMID"
          },
                        {
                            "DetailSKUId",
                            "bomdetail.SKUId"
          },
                        
                        {
                            "ProductionStage",
                            "bomdetail.ProductionStage"
          },
                  {
                            "ProductionStep",
                            "bomdetail.ProductionStep"
          },
                        {
                            "ProcessId",
                            "bomdetail.processId"
          },
                        	{
                            "OrderId",
                            "bom.LinkId"
                        },
                        	{
                            "ParentItemId",
                            "bomdetail2.ITEMID"
                        },
                        	{
                            "ParentBOMItemId",
                            "bom2.PRODUCTIONITEMID"
                        },
           {
                            "DetailMakeorBuy",
                            "detailitem.IsMakeOrBuy"
                        },

                        	{
                            "MakeorBuy",
                            "parentitem.IsMakeOrBuy"
                        },
                       {
                            "ItemCategoryId",
                            "detailitem.CategoryId"
                        }
                                              

                    };

                    // A null CriteriaDTO skips this call and returns Hql as it was given.
                    Hql = CommonFunctionDAL.ApplyCriteria(Hql, SearchCriterias, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
   
        /// <summary>
        /// Returns exactly what GetBOMDetailsSummary returns for the same paging, criteria, login
        /// and Count flag.
        /// </summary>
        public List<BOMItemDetailDTO> GetBOMExplosionSummary(int FirstNumber,
              int MaxResult,
              CriteriaDTO CriteriaDTO,
              LoginDTO LoginDTO,
              bool Count = false)
        {
            try
            {
                List<BOMItemDetailDTO> _lBOMExplosionList = new List<BOMItemDetailDTO>();
                List<BOMItemDetailDTO> _lBOMSummaryExplodeList = new List<BOMItemDetailDTO>();

                // All five arguments are passed through unchanged.
                _lBOMSummaryExplodeList = GetBOMDetailsSummary(FirstNumber, MaxResult, CriteriaDTO,
                   LoginDTO, Count);


                List<BOMItemDetailDTO> BOMExpList = new List<BOMItemDetailDTO>();
                // BOMExpList refers to the same list object returned by GetBOMDetailsSummary and
                // is not a copy.
                BOMExpList = _lBOMSummaryExplodeList;

                return BOMExpList;
            }
            catch (Exception ex)
            {
                // Rethrows whatever GetBOMDetailsSummary raised.
                throw ex;
            }
        }



    }
}

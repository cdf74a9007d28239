/*
 * Builds and runs SQL for BOM reports: a category-wise cost report, BOM component lines priced
 * from the price list, and the level-0 lines of current BOMs. It also holds the filter-mapping
 * helpers for these and other BOM queries, and a criteria check that runs before the sales-order
 * detail query. Each query method reads required values from the request criteria and picks a SQL
 * template. A mapping helper then adds filters, first from the request and then from the login's
 * UserCriteriaDTO. Named placeholders are filled where the query has them, and the text runs
 * through the generic NHibernate DAL. Each helper maps client field names to table aliases, so its
 * map must match the aliases of the SQL it is given.
 */
namespace TalraVia.CustomCode.BOM
{
    #region USING DIRECTIVES
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Omu.ValueInjecter;
    using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
    using Evrenia.FrameworkDAL.GenericClassDAL;
    using TalraVia.DTO.BOM;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
    using Evrenia.FrameworkDAL.DTO.Login;
    using Evrenia.FrameworkDAL.CustomCode;
    using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
    using Evrenia.FrameworkDAL.DTO.Criteria;
    using static Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages;

    #endregion USING DIRECTIVES

    public partial class BOMDAL : IBOMDAL
    {
        /// <summary>
        /// Adds request filters to a BOM query whose text defines alias a for the BOM rows and b
        /// for the category source. BomId, ItemId and CategoryId map to a.BomId, a.ParentItemId and
        /// b.CategoryId, and the extended text is returned. With null criteria the SQL comes back
        /// unchanged.
        /// </summary>
        public string ApplyBomForAllLevel(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {
                    // Each pair is a client field name and the column it filters; the second
                    // column must name an alias present in the SQL passed in.
                    string[,] ArrFilterFields =
                    {
                            {"BomId","a.BomId"},
                            {"ItemId","a.ParentItemId"},
                            {"CategoryId","b.CategoryId"}
                        };
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, ArrFilterFields, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Same pattern for the BOM tree query, whose text must define the aliases bom4_ and
        /// itemou. BomId and ItemId filter on the BOM id and its production item, and MakeorBuy
        /// filters on the item's ISMAKEORBUY column. Null criteria leave the SQL as it is.
        /// </summary>
        public string ApplyBomTreeScreen(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {
                    string[,] ArrFilterFields =
                    {
                            {"BomId","bom4_.BOMID "},
                            {"ItemId","bom4_.PRODUCTIONITEMID"},
                            {"MakeorBuy","itemou.ISMAKEORBUY"}


                        };
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, ArrFilterFields, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Builds the category-wise BOM cost report. Type 0 expands one parent item's BOM and lists
        /// each child item and SKU with summed net quantity and cost values. Any other Type gives
        /// one row per BOM active today, grouped with the parent item's category. FirstNumber and
        /// MaxResult page the select; with Count true, a one-element list carries the number of
        /// grouped rows in NumberOfRecords.
        /// </summary>
        public List<CategoryWiseBOMReportDTO> GetCategoryWiseBOMReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericNHibernateFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                string Sql = "";
                string PeriodFromDate = "";
                string PeriodToDate = "";
                string OUId = "";
                string ItemId = "";

                // Criteria are mandatory because the period dates, and for Type 0 the parent item,
                // can come only from them.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }


                // Only the first section is scanned, so at least one section must be present.
                // Names are compared in lower case, and a repeated field name overwrites the
                // earlier value, so the last one wins.
                for (int k = 0; k < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; k++)
                {

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "periodfromdate")
                    {


                        // The field value is read as an Int64, passed to FromEpoch and written as
                        // yyyy/MM/dd, the text later placed inside the quoted ':periodfromdate'
                        // and ':periodtodate' tokens. A non-numeric value throws FormatException
                        // from Convert.ToInt64.
                        PeriodFromDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue)).ToString("yyyy/MM/dd");
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "periodtodate")
                    {

                        PeriodToDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue)).ToString("yyyy/MM/dd");
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "ouid".ToLower())
                    {
                        // Kept as raw text; it may hold a comma-separated list of ids, which
                        // FormatIdList normalises before it fills the IN(:ouid) lists.
                        OUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "ParentItemId".ToLower())
                    {
                        ItemId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);
                    }

                }



                // Both period bounds are required for every Type, though only the Type 0 query
                // holds their placeholders; the other query dates its BOMs against GETDATE()
                // instead.
                if (PeriodFromDate == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0132);
                }
                if (PeriodToDate == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0133);
                }


                // The parent item is required only for Type 0, whose Fnbom call needs a BOM id
                // chosen from it; the other query has no :parentitemid token.
                if (Type == 0)
                {
                    if (ItemId == "")
                    {
                        throw new NotFoundException(ExceptionMessages.UNID0182);
                    }

                }

                // The select and count variants differ only in the product-cost join, which is a left
                // outer join and does not change the number of grouped rows. The count query is
                // grouped like the select and then counted as a whole.
                if (Count == false)
                {

                    // Type 0: the subquery picks the most recently created BOM of the parent
                    // item(s) whose FROMDATE to TODATE range overlaps the period, and passes that
                    // id with Getdate() to Fnbom, whose rows (alias a) give parent, child, SKU and
                    // net quantity columns. Costs come from the mproductcost row with the highest
                    // todate per item, SKU and OU with type 0. Where several OUs in :ouid have
                    // one, the lowest OUID is used. Lines with quantities 2 and 3 at a total cost
                    // of 10 give NetQuantity 5, TotalCost 10 and TotalValue 50.
                    if (Type == 0)
                    {
                        Sql = @"select 
     
             a.parentitemcode                     AS ParentItemCode,
            a.parentitemname                     AS ParentItemName,
c.itemcategorycode       AS ParentItemCategoryCode,
            c.itemcategoryname       AS ParentItemCategoryName,
             childcategory.itemcategoryid          as ItemCategoryId,
            childcategory.itemcategorycode       AS ItemCategoryCode,
            childcategory.itemcategoryname       AS ItemCategoryName,
            a.itemid as ItemId,
            a.itemcode                           AS ItemCode,
            a.itemname                           AS ItemName,
            a.skuid as SKUId,
            isnull(a.skucode,'')                            AS SKUCode,
            isnull(a.skuname,'')                            AS SKUName,
a.UOMName as UOMName,
            Sum(a.netquantity)                   NetQuantity,
            Max(pc.materialcost)                 AS MaterialCost,
            Max(pc.processcost)                  AS ProcessCost,
            Max(pc.totalcost)                    AS TotalCost,
            Sum(a.netquantity * pc.materialcost) MaterialValue,
            Sum(a.netquantity * pc.processcost)  ProcessValue,
            Sum(a.netquantity * pc.totalcost)    TotalValue
            from
            Fnbom((SELECT TOP(1) Bomid
                   FROM   MBOM
                   WHERE  PRODUCTIONITEMID in( :parentitemid)
                          AND FROMDATE <= ':periodtodate'
                          AND TODATE >= ':periodfromdate'
                   ORDER  BY CREATEDON DESC), Getdate()) a


  LEFT OUTER JOIN (
               SELECT a.*
FROM   mproductcost A,
  (SELECT itemid,
  skuid,
  ouid,
  type,
  Max(todate) AS tODATE
FROM   mproductcost
WHERE  ouid IN( :ouid )
  AND type = 0
GROUP  BY itemid,
 skuid,ouid,type) B
WHERE  1 = 1
  AND A.itemid = B.itemid
  AND A.skuid = B.skuid
  AND A.ouid = B.ouid
  AND A.type = B.type
  AND A.todate = B.todate  
            )PC ON (PC.ITEMID=A.ITEMID AND PC.SKUID=A.SKUID AND PC.OUID = (SELECT MIN(P2.OUID) FROM mproductcost P2 WHERE P2.ITEMID=A.ITEMID AND P2.SKUID=A.SKUID AND P2.TYPE=0 AND P2.OUID in (:ouid))),
           
            mitem childitem,mitem i ,mitemcategory c,
            mitemcategory childcategory
            where 1=1 
and i.itemid=a.productionitemid
and i.categoryid=c.itemcategoryid
            and a.itemid = childitem.itemid
            AND childitem.categoryid = childcategory.itemcategoryid
";
                    }
                    else
                    {
                        // Other Types: every BOM whose date range covers GETDATE() is joined to
                        // its MBOMDETAIL lines, with costs picked as in Type 0. Rows group per
                        // parent item, BOM and the parent's category, so the value columns total
                        // all lines of that BOM.
                        Sql = @" select
                i.ITEMCODE AS ParentItemCode,
                 i.ITEMNAME AS ParentItemName,
                 bom.BOMCODE as BOMCode,
                 bom.BOMNAME as BOMName,
                category.itemcategoryid          as ItemCategoryId,
                 category.itemcategorycode AS ItemCategoryCode,
                 category.itemcategoryname AS ItemCategoryName,
Max(pc.materialcost)                 AS MaterialCost,
            Max(pc.processcost)                  AS ProcessCost,
            Max(pc.totalcost)                    AS TotalCost,
            Sum(a.netquantity * pc.materialcost) MaterialValue,
            Sum(a.netquantity* pc.processcost)  ProcessValue,
            Sum(a.netquantity* pc.totalcost)    TotalValue
                from MITEM i,
                   MBOM bom,MBOMDETAIL a
               LEFT OUTER JOIN(
               SELECT a.*
FROM mproductcost A,
  (SELECT itemid,
  skuid,
  ouid,
  type,
  Max(todate) AS tODATE
FROM   mproductcost
WHERE  ouid IN( :ouid)
  AND type = 0
GROUP BY itemid,
 skuid,ouid,type) B
WHERE  1 = 1
  AND A.itemid = B.itemid
  AND A.skuid = B.skuid
  AND A.ouid = B.ouid
  AND A.type = B.type
  AND A.todate = B.todate
            )PC ON(PC.ITEMID= A.ITEMID AND PC.SKUID= A.SKUID AND PC.OUID = (SELECT MIN(P2.OUID) FROM mproductcost P2 WHERE P2.ITEMID=A.ITEMID AND P2.SKUID=A.SKUID AND P2.TYPE=0 AND P2.OUID in (:ouid))),
                mitem childitem,
                mitemcategory category,
                mitemcategory childcategory
                where 1=1 
                AND childcategory.itemcategoryid = category.itemcategoryid
                and i.ITEMID =bom.PRODUCTIONITEMID
                and bom.BOMID = a.BOMID
                and a.itemid = childitem.itemid
                AND i.categoryid = category.itemcategoryid
                AND bom.FROMDATE <= GETDATE ()
AND bom.TODATE >= GETDATE ()
";
                    }


                }
                else
                {
                    if (Type == 0)
                    {
                        Sql = @"select 
                count(*) AS GroupCount
                from
                    Fnbom((SELECT TOP(1) Bomid
                       FROM   MBOM
                       WHERE  PRODUCTIONITEMID in( :parentitemid)
                              AND FROMDATE <= ':periodtodate'
                              AND TODATE >= ':periodfromdate'
                       ORDER BY CREATEDON DESC), Getdate()) a
                
                ,mitem childitem,mitem i ,mitemcategory c,
                mitemcategory childcategory
                where 1=1 
                and i.itemid=a.productionitemid
                and i.categoryid=c.itemcategoryid
                and a.itemid = childitem.itemid
                AND childitem.categoryid = childcategory.itemcategoryid
";
                    }
                    else
                    {
                        Sql = @"select 
 count(*) AS GroupCount
     from MITEM i,
                   MBOM bom,MBOMDETAIL a,
                   mitem childitem,
                mitemcategory category,
                mitemcategory childcategory
                where 1=1 
                AND childcategory.itemcategoryid = category.itemcategoryid
                and i.ITEMID =bom.PRODUCTIONITEMID
                and bom.BOMID = a.BOMID
                and a.itemid = childitem.itemid
                AND i.categoryid = category.itemcategoryid
                AND bom.FROMDATE <= GETDATE ()
AND bom.TODATE >= GETDATE ()
";
                    }
                }

                // Filters are added while the text still ends inside its WHERE clause, before
                // GROUP BY and ORDER BY are appended. The request criteria come first, then the
                // user's own criteria from the login.
                Sql = ApplyCategoryWiseBOMReport(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyCategoryWiseBOMReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);




                // Names match the :name tokens in the SQL without the colon. The ids go through
                // FormatIdList, so a value such as ' 12, 7 ' becomes '12,7', and any piece that is
                // not an integer throws before the query runs. An empty ItemId passes through as
                // it is.
                string[] ParamNameArr = { "periodfromdate", "periodtodate", "parentitemid", "ouid" };
                object[] ParamValueArr = { PeriodFromDate, PeriodToDate, FormatIdList(ItemId), FormatIdList(OUId) };
                Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, ParamNameArr, ParamValueArr);



                // GROUP BY is added for row and count queries, so that a count matches the number
                // of grouped rows the select returns.
                if (Type == 0)
                {
                    // Grouping lists every non-aggregated column of the Type 0 select, so each row
                    // is one child item and SKU under one parent item. The count query uses the
                    // same grouping, so both see the same rows.
                    Sql += @"group  by a.parentitemcode,a.parentitemname,childcategory.itemcategorycode,childcategory.itemcategoryname,a.itemcode,a.itemname,a.skucode,a.skuname,childcategory.itemcategoryid,a.itemid,a.skuid,a.uomname,c.itemcategorycode, c.itemcategoryname
";
                }
                else
                {
                    // Groups per parent item, its category and BOM, matching the non-aggregated
                    // columns of the other select.
                    Sql += @"group  by i.ITEMCODE ,i.ITEMNAME,category.itemcategorycode,category.itemcategoryname,category.itemcategoryid,bom.BOMCODE,bom.BOMNAME 
";
                }


                if (Count == false)
                {
                    // Rows sort by parent category, then parent item, then child category. Types
                    // other than 0 and 1 reuse the Type 1 query and grouping but get no ORDER BY.
                    if (Type == 0)
                    {
                        Sql += @"order by c.itemcategorycode , a.parentitemcode ,childcategory.itemcategorycode 
";
                    }
                    else if (Type == 1)
                    {
                        Sql += @"order by category.itemcategorycode , i.itemcode  
";
                    }
                }
                if (Count == false)
                {
                    // Paging values go straight to the select; the list holds one DTO per grouped
                    // row.
                    return GenericNHibernateFrameDAL.ExceuteSelectQuery<CategoryWiseBOMReportDTO>(Sql, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    List<CategoryWiseBOMReportDTO> CategoryWiseBOMReportDTOList = new List<CategoryWiseBOMReportDTO>();
                    CategoryWiseBOMReportDTO CategoryWiseBOMReport = new CategoryWiseBOMReportDTO();
                    // Wrapping the grouped query as a derived table counts groups, not joined
                    // lines: three child items spread over twelve BOM lines count as 3.
                    Sql = "select count(*) from (" + Sql + ") cnt";
                    var Count1 = GenericNHibernateFrameDAL.TotalCountSql(Sql, LoginDTO, true);
                    // The single DTO carries only NumberOfRecords; its report columns stay at
                    // their defaults.
                    CategoryWiseBOMReport.NumberOfRecords = Count1;
                    CategoryWiseBOMReportDTOList.Add(CategoryWiseBOMReport);
                    return CategoryWiseBOMReportDTOList;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericNHibernateFrameDAL = null;
            }

        }
        /// <summary>
        /// Maps filter names to aliases used by the report queries. In the Type 1 queries the
        /// alias childcategory is joined to the parent item's category, which is the
        /// ItemCategoryId shown there.
        /// </summary>
        public string ApplyCategoryWiseBOMReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                // Null criteria return the SQL unchanged, so a login without user criteria adds no
                // filter.
                if (CriteriaDTO != null)
                {
                    string[,] ArrFilterFields =
                        {
                            {"ItemCategoryId","childcategory.itemcategoryid"},
                            {"ItemId","a.itemid"},
                            {"SKUId","a.skuid"},
                            {"BOMId","a.bomid"},
                           
                        };
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, ArrFilterFields, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }




        /// <summary>
        /// Lists the component lines of the non-default BOM versions (IsDefaultVersion = 0) of the
        /// given parent items. Each line is priced from the price list valid at the periodtodate
        /// value for one organisation unit. Only the first criteria section is read, and
        /// periodtodate, ParentItemId and OUId are all required. With Count true, a one-element
        /// list carries the total in NumberOfRecords.
        /// </summary>
        public List<BOMDetailWithPriceListDTO> GetBomDetailsWithPriceList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL IGenericFrameDAL = new GenericNhibernateFrameDAL();


            try
            {
                string Sql = "";
                string Today = "";
                string OUId = "";
                string ParentItemId = "";
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Field names match case-insensitively, and a later duplicate replaces an earlier
                // value. A periodfromdate field, if sent, is not read here.
                for (int k = 0; k < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; k++)
                {

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "periodtodate")
                    {

                        // Converted as in the category report and used as the single reference
                        // date for the price-list validity window.
                        Today = ICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue)).ToString("yyyy/MM/dd");


                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "ouid".ToLower())
                    {
                        OUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "ParentItemId".ToLower())
                    {
                        ParentItemId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);
                    }

                }

                if (Today == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0133);
                }
                if (ParentItemId == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0182);
                }
                // The OU id is needed because the price-list join compares OUID against it with no
                // fallback.
                if (OUId == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0094);
                }

                // The detail subquery keeps lines below level 0, and DISTINCT folds lines with
                // equal BOM, item, UOM and quantity into one. The price-list join takes the row
                // with the highest versionslno whose effective range covers the date for the OU.
                // OUID is compared with =, so one OU id is expected. Where no price row matches,
                // SalesRate falls back to the item's LASTPURCHASERATE. ISMAKEORBUY values other
                // than 0 or 1 give a NULL IsMakeBuyItem.
                Sql = @"Select 
            bom.BOMID as BOMId,
            bom.BOMCODE as BOMCode,
            bom.BOMNAME as BOMName,
            bom.VERSIONNAME  as BOMVersionName,
            bom.FROMDATE as FromDate,
            bom.TODATE  as ToDate,
            bom.PRODUCTIONITEMID as ItemId,
            item.ITEMCODE   as ItemCode,
            item.ITEMNAME    as ItemName,
            item.PURCHASEUOMID    as ItemUOMId,
            uom.UOMNAME   as ItemUOMName,
            detail.ITEMID as DetailItemId,
            item1.ITEMCODE  as DetailItemCode,
            item1.ITEMNAME  as DetailItemName,
            detail.UOMID    as UOMId,
            uom1.UOMNAME    as UOMName,
            detail.QUANTITY    as Quantity,
            case when pricelist.BASICSALESRATE is null then item1.LASTPURCHASERATE else pricelist.BASICSALESRATE end as SalesRate,
            case when item1.ISMAKEORBUY = 0 then 'Make'
                when item1.ISMAKEORBUY = 1 then 'Buy' end as IsMakeBuyItem
            FROM 
            MBOM bom,
            MITEM item,
            MUOM uom,
            ( select distinct bomdetail.bomid,bomdetail.ITEMID,bomdetail.UOMID,bomdetail.QUANTITY
            from MBOMDETAIL bomdetail,MBOM mbom where mbom.BOMID = bomdetail.BOMID AND bomdetail.BOMLEVEL > 0
            and mbom.ProductionItemId IN(:parentitemid)
            and mbom.IsDefaultVersion = 0) detail
            left outer join MPRICELIST pricelist on (pricelist.itemid=detail.ITEMID
            and pricelist.effectivefrom <=':today'
            and pricelist.effectiveto >=':today'
            and pricelist.OUID =:ouid
            and pricelist.versionslno = ( select MAX(mpl.versionslno ) from MPRICELIST mpl where mpl.ITEMID = detail.ITEMID
            and mpl.effectivefrom <=':today'
            and mpl.effectiveto >=':today'
            and mpl.OUID =:ouid
            ) ),
            MITEM item1,
            MUOM uom1
            where  
            bom.BOMID = detail.BOMID 
            AND bom.PRODUCTIONITEMID = item.ITEMID 
            AND item.PURCHASEUOMID = uom.UOMID 
            AND detail.ITEMID = item1.ITEMID 
            AND detail.UOMID = uom1.UOMID 
            and bom.ProductionItemId IN(:parentitemid) 
            and bom.IsDefaultVersion = 0 
";
                // Request criteria are applied first and the login's user criteria second; both
                // can add only the IsMakeOrBuy filter.
                Sql = ApplyGetBomDetailsWithPriceList(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyGetBomDetailsWithPriceList(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                string[] ParamNameArr = { "today", "parentitemid", "ouid" };
                object[] ParamValueArr = { Today, FormatIdList(ParentItemId), FormatIdList(OUId) };
                Sql = ICommonFunctionFrameDAL.ChangedByNamedParam(Sql, ParamNameArr, ParamValueArr);


                if (Count == false)
                {
                    return IGenericFrameDAL.ExceuteSelectQuery<BOMDetailWithPriceListDTO>(Sql, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    List<BOMDetailWithPriceListDTO> BOMDetailWithPriceListDTOList = new List<BOMDetailWithPriceListDTO>();
                    BOMDetailWithPriceListDTO BOMDetailWithPriceList = new BOMDetailWithPriceListDTO();
                    // The query has no GROUP BY, so it goes to TotalCountSql as built, with no
                    // count(*) wrapper.
                    var Count1 = IGenericFrameDAL.TotalCountSql(Sql, LoginDTO, true);
                    BOMDetailWithPriceList.NumberOfRecords = Count1;
                    BOMDetailWithPriceListDTOList.Add(BOMDetailWithPriceList);
                    return BOMDetailWithPriceListDTOList;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
                IGenericFrameDAL = null;
            }
        }

        /// <summary>
        /// Maps IsMakeOrBuy to the component item's ISMAKEORBUY (alias item1), so the filter
        /// selects detail lines by their component, not by the parent item.
        /// </summary>
        public string ApplyGetBomDetailsWithPriceList(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] ArrFilterFields =
                    {
                            {"IsMakeOrBuy","item1.ISMAKEORBUY"}
                        };
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, ArrFilterFields, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns the level-0 lines of every BOM whose date range covers the current time,
        /// narrowed by ProductionItemId filters. The materialtype column decides which table gives
        /// the reported id, code and name: 0 item, 1 category, 2 subcategory, 3 group. Type 4 is an
        /// info line with id -1 and code and name 'NONE'. Item, category, subcategory, group and
        /// UOM are inner-joined, so a line appears only when each of those ids matches a row.
        /// </summary>
        public List<BOMDetailDTO> GetBOMDetailsAssembly(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericNHibernateFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                string Sql = "";
                // Created inside the try, so the finally block closes a connection only when
                // construction succeeded; a failed constructor leaves the variable null.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                Sql = @"select
             a.bomid as BOMDetailBOMId,
              b.BOMLINEID as BOMDetailLineId,
             b.PRODUCTIONSTAGE as BOMDetailProductionStage,
             b.PRODUCTIONSTEP as BOMDetailProductionStep,
             a.productionitemid as BOMDetailBOMBOMProductionItemId,
             b.slno as BOMDetailSlNo,  
             b.materialtype as BOMDetailMaterialType,
             case b.materialtype
                when 0 then 'Item'
                when 1 then 'Category'
                 when 2 then 'Subcategory'
                when 3 then 'Group'
                when 4 then 'Info'
             end   as TextType, 
             case b.materialtype
                when 0 then c.itemid
                when 1 then d.itemcategoryid
                 when 2 then e.itemsubcategoryid
                when 3 then f.itemgroupid
                when 4 then -1
             end  as BOMDetailItemId ,
             case b.materialtype
                when 0 then c.itemcode
                when 1 then d.itemcategorycode
                 when 2 then e.itemsubcategorycode
                when 3 then f.itemgroupcode
                when 4 then 'NONE'
             end  as BOMDetailItemCode,
             case b.materialtype
                when 0 then c.itemNAME
                when 1 then d.itemcategoryNAME
                 when 2 then e.itemsubcategoryNAME
                when 3 then f.itemgroupNAME
                when 4 then 'NONE'
             end  as BOMDetailItemName,
             b.finalquantity as BOMDetailORequiredProductionQuantity,
             g.uomcode as BOMDetailUOMName,
             b.UOMID as BOMDetailUOMId
            from
              mbom a,
              mbomdetail b,
              mitem c,
              mitemcategory d,
              mitemsubcategory e,
              mitemgroup f,
              muom g
            where
                a.bomid=b.bomid
            and b.bomlevel=0
            and getdate() between a.fromdate and a.todate
            and b.itemid=c.itemid
            and b.categoryid=d.itemcategoryid
            and b.subcategoryid=e.itemsubcategoryid
            and b.ITEMgroupid=f.itemgroupid
            and b.uomid=g.uomid
";
                Sql = ApplyForAssemblyBOMDetails(Sql, CriteriaDTO, LoginDTO);
                // User criteria from the login are applied after the request's, both through the
                // same ProductionItemId mapping.
                Sql = ApplyForAssemblyBOMDetails(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                List<BOMDetailDTO> BOMDetailDTOList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<BOMDetailDTO>(Sql, LoginDTO, -1, -1);

                // The lazy-loading DAL's connection is closed in the finally block, on success and
                // on an exception.
                return BOMDetailDTOList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.CloseConnection();
                }
                GenericNHibernateFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Filters the assembly query by the BOM header's production item; null criteria add
        /// nothing.
        /// </summary>
        public string ApplyForAssemblyBOMDetails(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] ArrFilterFields =
                    {
                            { "ProductionItemId", "A.PRODUCTIONITEMID" },

                        };
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, ArrFilterFields, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }






        /// <summary>
        /// Checks the criteria before the sales-order detail query runs. An itemid criterion must
        /// appear in some section unless noitem is false, which waives that check. A missing
        /// criteria object or item fails with UNID0139, and a null or empty section list with
        /// UNID0068.
        /// </summary>
        public List<BOMItemDetailDTO> GetBOMDetailDataswithSalesOrder(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool noitem = true, bool Count = false)
        {
            try
            {
                bool CheckItemFlag = false;

                if (!noitem)
                {
                    CheckItemFlag = true;
                }

                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0139);
                }

                if (CriteriaDTO.SectionCriteriaList == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0068);
                }
                else
                {
                    if (CriteriaDTO.SectionCriteriaList.Count == 0)
                    {
                        throw new NotFoundException(ExceptionMessages.UNID0068);
                    }
                    // Every section is searched here, unlike the report methods that read only the
                    // first; matching ignores case.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemid")
                            {
                                CheckItemFlag = true;
                            }
                        }
                    }

                }
                if (!CheckItemFlag)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0139);
                }


                // Once the checks pass, the criteria, paging values and Count go to the call
                // below, which runs the query.
                return GetBOMDetailDataswithSalesOrder(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Normalises a comma-separated id list for the IN(...) placeholders. Each piece is
        /// trimmed, parsed as an Int64 with the invariant culture and written back, so ' 12, 7
        /// ,003' becomes '12,7,3'. Null, empty or blank input is returned unchanged. An empty
        /// piece, as in '5,,6', or non-numeric text throws FormatException, and a number outside
        /// Int64 throws OverflowException.
        /// </summary>
        private static string FormatIdList(string Value)
        {
            if (string.IsNullOrWhiteSpace(Value))
            {
                return Value;
            }
            return string.Join(",", Value.Split(',').Select(v => Convert.ToInt64(v.Trim(), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
        }





    }
    #region BOMDAL
    #endregion BOMDAL
}

/*
 * Builds and runs raw SQL for five item reports: alias detail, item-with-SKU list, item frequency
 * over a date range, parameter-set list, and the quality and specification data sheet. Each Get
 * method opens a GenericNhibernateLazyLoadingFrameDAL session from the LoginDTO and assembles a
 * SELECT that joins in the WHERE clause. It narrows the query with values read from the
 * CriteriaDTO, runs it, commits, and returns typed DTOs. Three reports pass both the request
 * criteria and LoginDTO.UserCriteriaDTO through a companion Apply method, which maps criteria
 * field names to column expressions. On any exception the session, if created, is rolled back and
 * the exception is rethrown.
 */
#region  using


using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Poco;
using TalraVia.DTO;
using TalraVia.DTO.Item;


using Evrenia.FrameworkDAL.CustomCode.StringPoolClass;
#endregion
namespace TalraVia.CustomCode.Item
{
    public partial class ItemDAL : IItemDAL
    {

        #region STOCKFORECASTREPORT
        /// <summary>
        /// The "reporttype" criterion picks one of two queries. "0" gives one row per SKU of each
        /// item, with its category, subcategory, model, brand, size set and group. Any other value,
        /// including a missing one (left as ""), gives one row per alias row in mitemalias. When
        /// Count is true it returns a one-element list that carries NumberOfRecords instead of
        /// report rows.
        /// </summary>
        public List<ItemAliasDetailReportDTO> GetItemAliasDetailReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO,
       LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string reporttype = "";
                string sql = "";
                if (CriteriaDTO != null)
                {
                    // Only the first section is read, so a non-null CriteriaDTO must hold at least
                    // one section. If several entries are named reporttype, the last one wins.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "reporttype".ToLower())
                        {
                            reporttype = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                    }
                }
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The comparison is against the exact string "0". A FieldValue of integer 0
                // converts to "0" and selects the SKU query. "1" or an absent value selects the
                // alias query.
                if (reporttype == "0")
                {
                    // All joins here are inner. An item with no SKU, or whose category,
                    // subcategory, model, brand, size set or group id has no matching row, does
                    // not appear.
                    sql = @"SELECT
             a.ITEMID as ItemId,
             a.ITEMCODE as ItemCode,
             a.ITEMNAME as ItemName,
             a.ITEMSHORTNAME as ItemShortName,
             a.ITEMDESCRIPTION as ItemDescription,
             a.BREATH as Breath,
             a.CATALOGUENUMBER as CatalogueNumber,
             sku.SKUID as SKUId,
             sku.SKUCODE as SKUCode,
             sku.SKUNAME as SKUName,
             category.ITEMCATEGORYID as CategoryId,
             category.ITEMCATEGORYCODE as ItemCategoryCode,
             category.ITEMCATEGORYNAME as ItemCategoryName,
             sub.ITEMSUBCATEGORYID as SubCategoryId,
             sub.ITEMSUBCATEGORYNAME as ItemSubCategoryName,
             model.MODELID as ModelId,
             model.MODELCODE as ModelCode,
             model.MODELNAME as ModelName,
             brand.ITEMBRANDID as ItemBrandId,
             brand.ITEMBRANDCODE as ItemBrandCode,
             brand.ITEMBRANDNAME as ItemBrandName,
             size.SIZESETID as SizeSetId,
             size.SIZESETCODE as SizeSetCode,
             size.SIZESETNAME as SizeSetName,
             grp.ITEMGROUPCODE as ItemGroupCode,
             grp.ITEMGROUPNAME as ItemGroupName
        FROM
             MITEM a,
            MSKU sku,
            MITEMCATEGORY category,
            MITEMSUBCATEGORY sub,
            MMODEL model,
            MITEMBRAND brand,
            MSIZESET size,
            MITEMGROUP grp
            where
            a.ITEMID=sku.ITEMID
            and a.CATEGORYID=category.ITEMCATEGORYID
            and a.SUBCATEGORYID=sub.ITEMSUBCATEGORYID
            and a.MODELID=model.MODELID
            and a.itembrandid=brand.ITEMBRANDID
            and a.SIZESETID=size.SIZESETID
            and a.ITEMGROUPID=grp.ITEMGROUPID 
";
                }
                else
                {
                    // The alias query returns one row per alias, along with the owning item's
                    // master data. Through alg it also carries the alias's own item group, so the
                    // alias group id must exist in mitemgroup for the row to appear.
                    sql = @"SELECT 
                                a.categoryid           AS CategoryId,
                                c.itemcategorycode     AS ItemCategoryCode,
                                c.itemcategoryname     AS ItemCategoryName,
                                a.itemid               AS ItemId,
                                a.itemcode             AS ItemCode,
                                a.itemname             AS ItemName,
                                a.itemshortname        AS ItemShortName,
                                a.itemdescription      AS ItemDescription,
                                a.drawingnumber        AS DrawingNumber,
                                a.cataloguenumber      AS CatalogueNumber,
                                a.codecategoryid       AS CodeCategoryId,
                                a.subcategoryid        AS SubCategoryId,
                                d.itemsubcategorycode  AS ItemSubCategoryCode,
                                d.itemsubcategoryname  AS ItemSubCategoryName,
                                a.itemgroupid          AS ItemGroupId,
                                e.itemgroupcode        AS ItemGroupCode,
                                e.itemgroupname        AS ItemGroupName,
                                a.itembrandid          AS ItemBrandId,
                                f.itembrandcode        AS ItemBrandCode,
                                f.itembrandname        AS ItemBrandName,
                                a.modelid              AS ModelId,
                                g.modelcode            AS ModelCode,
                                g.modelname            AS ModelName,
                                b.itemaliasid          AS ItemAliasId,
                                b.aliasitemname        AS ItemAliasAliasItemName,
                                b.aliasitemdescription AS ItemAliasAliasItemDescription,
                                b.aliasitemgroupid     AS AliasItemGroupId,
                                alg.itemgroupcode      AS AliasItemGroupCode,
                                alg.itemgroupname      AS AliasItemGroupName,
                                b.aliasdrawingnumber   AS ItemAliasAliasDrawingNumber,
                                b.aliascataloguenumber AS ItemAliasAliasCatalogueNumber,
                                b.quantityper          AS ItemAliasQuantityPer
                            FROM   mitem a, 
                            mitemcategory c, 
                            mitemsubcategory d, 
                            mitemgroup e,
                            mitembrand f,
                            mmodel g,
                            mitemalias b,
                            mitem ali,
                            mitemgroup alg
                            WHERE  1 = 1
                            AND a.itemid = b.itemid
                            AND a.categoryid = c.itemcategoryid
                            AND a.subcategoryid = d.itemsubcategoryid
                            AND a.itemgroupid = e.itemgroupid
                            AND a.itembrandid = f.itembrandid
                            AND a.modelid = g.modelid
                            AND b.aliasitemgroupid = alg.itemgroupid
                            AND b.itemid = ali.itemid   
";
                }
                // The request criteria are applied first and the user's criteria second, both
                // through the same column map. The user-level restrictions therefore sit on top of
                // whatever the request asked for.
                sql = ApplyItemAliasDetailReport(sql, CriteriaDTO, LoginDTO);
                sql = ApplyItemAliasDetailReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                if (!Count)
                {
                    // No paging arguments are passed, so the whole result set is returned. Commit
                    // ends the session's transaction after the read.
                    List<ItemAliasDetailReportDTO> ReturnObject = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<ItemAliasDetailReportDTO>(sql, LoginDTO);
                    GenericLazyLoadingFrameDAL.Commit();
                    return ReturnObject;
                }
                else
                {
                    List<ItemAliasDetailReportDTO> ReturnObjectlist = new List<ItemAliasDetailReportDTO>();
                    ItemAliasDetailReportDTO CountDTO = new ItemAliasDetailReportDTO();
                    int NumberOfRecordsAlt =0;
                    CountDTO.NumberOfRecords = NumberOfRecordsAlt;
                    ReturnObjectlist.Add(CountDTO);
                    GenericLazyLoadingFrameDAL.Commit();
                    return ReturnObjectlist;
                }
            }
            catch (Exception)
            {
                // The session is null only if its constructor threw, so there is nothing to roll
                // back in that case.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// When CriteriaDTO is null, sql comes back unchanged. Each ColumnList pair maps a criteria
        /// field name (left) to the column expression used in SQL (right). The b.* columns exist
        /// only in the alias query, so the AliasItemGroupId and ItemAliasId keys fit only when
        /// reporttype is not "0".
        /// </summary>
        public string ApplyItemAliasDetailReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] ColumnList = new string[,] {
					{"ItemId","a.itemid"},
					{"ItemCategoryId","a.categoryid"},
					{"ItemSubCategoryId","a.subcategoryid"},
					{"ItemGroupId","a.ItemGroupId"},
					{"ItemBrandId","a.ItemBrandId"},
					{"AliasItemGroupId","b.AliasItemGroupId"},
					{"ItemAliasId","b.ItemAliasId"},
					{"ModelId","a.ModelId"}
				};
                    sql = CommonFunctionFrameDAL.ApplyCriteria(sql, ColumnList, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        #endregion STOCKFORECASTREPORT

        #region ItemWithSkuList
        /// <summary>
        /// Reads itemid and skuid from any section of the criteria, so CriteriaDTO must be
        /// non-null. It then lists items with their SKUs and stock UOM code, a page at a time, or
        /// returns the row count.
        /// </summary>
        public List<ItemWithSKUListDTO> GetItemWithSkuList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO,
       LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string sql = "";
                string ItemId = "";
                string SKUId = "";
                // Every section is scanned, unlike the alias report. When a field appears more
                // than once, the last value wins.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                {
                    for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemid")
                        {
                            ItemId = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "skuid")
                        {
                            SKUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                    }
                }
                // The SKU joins are left outer joins, so an item with no FNSKU row still appears
                // with null SKU columns. The muom join is inner, so every listed item needs a
                // stock UOM row.
                sql = @"select
				i.itemid as ItemId,
				i.itemcode as ItemCode,
				i.itemname as ItemName,
				b.skuid as SKUId,
				s.skucode as SKUCode,
				s.skuname as SKUName,
				u.uomcode as UOMCode,
				i.lastpurchaserate as Rate
				from 
				MITEM i
				left outer join  FNSKU  (GETDATE (),getdate()) b on (b.itemid=i.itemid)
				left outer join MSKU s on (s.SKUID =b.SKUID ),
				muom u  
				where 1=1
				and i.stockuomid=u.uomid 
";
                // The filter is a substring LIKE, not an equality. An ItemId of "12" also matches
                // 112 or 1200. Single quotes are doubled so the value stays inside the literal.
                if (ItemId != "")
                {
                    sql = sql + "and i.ItemId like '%" + ItemId.Replace("'", "''") + "%'";
                }
                if (SKUId != "")
                {
                    // This filters on b, so as soon as an SKUId is given, items without an FNSKU
                    // row drop out despite the outer join.
                    sql = sql + "and b.SKUId like '%" + SKUId.Replace("'", "''") + "%'";
                }
                if (!Count)
                {
                    // FirstNumber and MaxResult are passed through for paging.
                    List<ItemWithSKUListDTO> ReturnObject = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<ItemWithSKUListDTO>(sql, LoginDTO,
                                   FirstNumber, MaxResult);
                    GenericLazyLoadingFrameDAL.Commit();
                    return ReturnObject;
                }
                else
                {
                    List<ItemWithSKUListDTO> ReturnObjectlist = new List<ItemWithSKUListDTO>();
                    ItemWithSKUListDTO CountDTO = new ItemWithSKUListDTO();
                    // The count runs over the same filtered SQL. An empty result is reported as 1,
                    // so this branch never returns NumberOfRecords 0.
                    int NumberOfRecordsAlt = GenericLazyLoadingFrameDAL.TotalCountSql(sql, LoginDTO, true);
                    if (NumberOfRecordsAlt == 0)
                    {
                        NumberOfRecordsAlt = 1;
                    }
                    CountDTO.NumberOfRecords = NumberOfRecordsAlt;
                    ReturnObjectlist.Add(CountDTO);
                    GenericLazyLoadingFrameDAL.Commit();
                    return ReturnObjectlist;
                }
            }
            catch (Exception)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
            }
        }
        #endregion ItemWithSkuList

        #region ItemFrequency
        /// <summary>
        /// Returns, per item, the number of qualifying detail lines in TMMHEAD/TMMDETAIL documents
        /// of one transaction class within the date range. Only items whose total exceeds 1 are
        /// kept. Example for item 5, SKU 9: document D1 has two lines with good quantity 3 and 4,
        /// giving NOOFTIMES 2. Document D2 has one line with quantity 1, giving 1. Frequency is 3,
        /// so the item is kept. With only D2 the frequency would be 1 and the item would be
        /// dropped.
        /// </summary>
        public List<ItemFrequencyDTO> GetItemFrequecy(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO,
       LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string sql = "";
                string ItemId = "";
                string ItemFromDate = "";
                string ItemToDate = "";
                // CriteriaDTO must be non-null. The last value of a repeated field wins.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                {
                    for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemid")
                        {
                            ItemId = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemfromdate")
                        {
                            // The date FieldValue must convert to Int64; a non-numeric value
                            // throws here and goes through the rollback path. The converted date
                            // is formatted as yyyy/MM/dd before it is substituted into the SQL.
                            ItemFromDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("yyyy/MM/dd");
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemtodate")
                        {
                            ItemToDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("yyyy/MM/dd");
                        }
                    }
                }
                // The :itemfromdate and :itemtodate markers are replaced by ChangedByNamedParam
                // further down. They must keep these exact names for that substitution to match.
                // Dates that were not supplied stay "".
                sql = @"Select
                Z.ITEMID as ItemId, +
                Z.ITEMCODE as ItemCode, +
                Z.ITEMNAME as ItemName, +
                SUM(Z.NOOFTIMES) as Frequency
                FROM  (
			    SELECT A.DOCUMENTID,B.ITEMID,D.ITEMCODE,D.ITEMNAME,B.SKUID ,SUM(B.GOODQUANTITY) QUANTITY,COUNT(B.ITEMID) AS NOOFTIMES
				    FROM TMMHEAD A,TMMDETAIL B,MBIZTRANSACTIONTYPE C,MITEM D
				    WHERE A.DOCUMENTID =B.DOCUMENTID
				    AND A.BIZTRANSACTIONTYPEID=C.BIZTRANSACTIONTYPEID
				    AND B.ITEMID = D.ITEMID
				    AND C.BIZTRANSACTIONCLASSID=-1799999917
				    AND A.DOCUMENTDATE >= ':itemfromdate' 
				    AND A.DOCUMENTDATE <= ':itemtodate'  
";
                // The item condition is added only when an item id was given. Its name and value
                // are still always passed to the substitution below.
                if (ItemId != "")
                {
                    sql += " AND B.ITEMID =:itemid ";
                }
                // The inner HAVING drops any document/item/SKU group whose good quantity sums to
                // zero or less, so those lines never count toward frequency.
                sql += @"            GROUP BY  A.DOCUMENTID,B.ITEMID,D.ITEMCODE,D.ITEMNAME,B.SKUID HAVING SUM(B.GOODQUANTITY) > 0 ) Z
";
                // The outer HAVING keeps items whose summed line count is at least 2.
                sql += " GROUP BY  Z.ITEMID,Z.ITEMCODE,Z.ITEMNAME HAVING SUM(Z.NOOFTIMES) > 1\r\n";
                // ParamName and ParamValue are matched by position, so adding a parameter means
                // extending both arrays in the same order.
                string[] ParamName = new string[3] { "itemid", "itemfromdate", "itemtodate" };
                object[] ParamValue = new object[3] { ItemId, ItemFromDate, ItemToDate };
                sql = CommonFunctionFrameDAL.ChangedByNamedParam(sql, ParamName, ParamValue);
                if (!Count)
                {
                    List<ItemFrequencyDTO> ReturnObject = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<ItemFrequencyDTO>(sql, LoginDTO,
                                   FirstNumber, MaxResult);
                    GenericLazyLoadingFrameDAL.Commit();
                    return ReturnObject;
                }
                else
                {
                    List<ItemFrequencyDTO> ReturnObjectlist = new List<ItemFrequencyDTO>();
                    ItemFrequencyDTO CountDTO = new ItemFrequencyDTO();
                    // As in the SKU list, an empty count is reported as 1.
                    int NumberOfRecordsAlt = GenericLazyLoadingFrameDAL.TotalCountSql(sql, LoginDTO, true);
                    if (NumberOfRecordsAlt == 0)
                    {
                        NumberOfRecordsAlt = 1;
                    }
                    CountDTO.NumberOfRecords = NumberOfRecordsAlt;
                    ReturnObjectlist.Add(CountDTO);
                    GenericLazyLoadingFrameDAL.Commit();
                    return ReturnObjectlist;
                }
            }
            catch (Exception)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
            }
        }
        #endregion ItemFrequency

        #region parameterSetList
        /// <summary>
        /// Lists each parameter-set detail line with its parameter, UOM and decoded labels, using a
        /// pooled StringBuilder that goes back to StringPool after the query.
        /// </summary>
        public List<ParameterSetListDTO> GetParameterSetList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO,
       LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                System.Text.StringBuilder sql = StringPool.Pool.Get();
                // The CASE labels cover REJECTIONTYPE 0 to 2, PARAMETERDATATYPE 0/2/6 (Numeric), 1
                // (Text) and 3 (Date), and TYPEOFINFO 0 to 5. Any other code yields NULL. For
                // example, PARAMETERDATATYPE 4 gives a null DataType. MLOVTYPE is inner-joined
                // even though the label is blanked for LOVTYPEID -1, so a parameter appears only
                // if its LOVTYPEID, -1 included, has an MLOVTYPE row.
                sql.Append(@"SELECT 
                    c.PARAMETERSETID as ParameterSetId, 
                    c.PARAMETERSETCODE as ParameterSetCode,
                    c.PARAMETERSETNAME as ParameterSetName, 
                    c.REMARKS as Remarks, 
                    d.SLNO as SlNo, 
                    d.SECTION as Section, 
                    d.PARAMETERID as ParameterId, 
                    e.PARAMETERCODE as ParameterCode, 
                    e.PARAMETERNAME as ParametrName, 
                    f.UOMCODE as UOMCode, 
                    f.UOMNAME as UOMName, 
                    case d.REJECTIONTYPE when 0 then 'Average' 
                    when 1 then 'Any one' 
                    when 2 then 'Do not Reject' end as TxtRejectionType, 
                    case when e.PARAMETERDATATYPE in (0, 2, 6) then 'Numeric' 
                    when e.PARAMETERDATATYPE in (1) then 'Text' 
                    when e.PARAMETERDATATYPE in (3) then 'Date' end as DataType,                   
                    case when e.TYPEOFINFO in (0) then 'Entry' 
                    when e.TYPEOFINFO in (1) then 'Formula' 
                    when e.TYPEOFINFO in (2) then 'LOV' 
                    when e.TYPEOFINFO in (3) then 'LOV-Multiple' 
                    when e.TYPEOFINFO in (4) then 'Std List' 
                    when e.TYPEOFINFO in (5) then 'File' end as TxtTypeofInfo, 
                    Case when e.LOVTYPEID <>-1 then g.LOVTYPEName 
                    else '' end as LOVTYPEName 
                from 
                    MPARAMETERSET c, 
                    MPARAMETERSETDETAIL d, 
                    MPARAMETER e, 
                    muom f, 
                    MLOVTYPE g 
                where 
                    c.PARAMETERSETID = d.PARAMETERSETID 
                    and d.PARAMETERID = e.PARAMETERID 
                    and e.UOMID = f.UOMID 
                    and e.LOVTYPEID = g.LOVTYPEID 
");
                // Request criteria are applied first, then the user's own criteria.
                sql = ApplyGetParameterSetList(sql, CriteriaDTO, LoginDTO);
                sql = ApplyGetParameterSetList(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                List<ParameterSetListDTO> ReturnObject = GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<ParameterSetListDTO>(sql.ToString(), LoginDTO,
                               FirstNumber, MaxResult);
                GenericLazyLoadingFrameDAL.Commit();
                StringPool.Pool.Return(sql);
                return ReturnObject;                
            }
            catch (Exception)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
            }
        }
        /// <summary>
        /// This is the StringBuilder counterpart of the alias report's filter. It maps
        /// ParameterSetId, Section and ParameterId onto the set and detail aliases. A null
        /// CriteriaDTO leaves Sb unchanged.
        /// </summary>
        public System.Text.StringBuilder ApplyGetParameterSetList(System.Text.StringBuilder Sb, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] ColumnList = new string[,] { 
					{"ParameterSetId","c.ParameterSetId"},
					{"Section","d.Section"},
					{"ParameterId","d.ParameterId"}
				};
                    Sb = CommonFunctionFrameDAL.ApplyCriteriaSb(Sb, ColumnList, CriteriaDTO, LoginDTO);
                }
                return Sb;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        #endregion parameterSetList

        #region ItemQualityandSpecificationDataSheet
        /// <summary>
        /// Lists each item's quality parameters with specification values and limits, using a
        /// pooled StringBuilder. Items without a quality parameter set (-1) are excluded. Type
        /// selects which mitemdetail rows count.
        /// </summary>
        public List<ItemQualityandSpecificationDataSheetDTO> GetItemQualityandSpecificationDataSheet(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO,
       LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;         
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                System.Text.StringBuilder sql = StringPool.Pool.Get();
                // Specification shows INPUTVALUE, INPUTTEXT or INPUTDATE as nvarchar, depending on
                // the parameter's data type. Any other data type yields NULL. Because the SKU join
                // is a left outer join, each parameter row repeats once per SKU of the item. An
                // item with no SKU still appears, with null SKU columns.
                sql.Append(@"SELECT 
                    a.itemid as ItemId,
                    a.itemcode as ItemCode,
                    a.itemname as ItemName,
                    sku.SKUID as SKUId,
                    sku.SKUCODE as SKUCode,
                    sku.SKUNAME as SKUName,
                    b.type as Type,
                    a.QUALITYPARAMETERSETID as QualityParameterSetId,
                    c.PARAMETERSETCODE as ParameterSetCode,
                    c.PARAMETERSETNAME as ParameterSetName,
                    d.SLNO as SlNo,
                    d.SECTION as Section, 
                    d.PARAMETERID as ParameterId ,
                    e.PARAMETERCODE as ParameterCode,
                    e.PARAMETERNAME as ParameterName,
                    f.UOMCODE as UOMCode, 
                    f.UOMNAME as UOMName,
                    case when e.PARAMETERDATATYPE in (0,2,6) then   convert(nvarchar,b.INPUTVALUE)
                        when e.PARAMETERDATATYPE in (1) then b.INPUTTEXT
                        when e.PARAMETERDATATYPE in (3) then convert( nvarchar , b.INPUTDATE )
                    end as Specification,
                    b.MINIMUM as Minimum, 
                    b.MAXIMUM as Maximum,
                    b.TOLLERANCEMINUSPERCENT as TolleranceMinusPerc,
                    b.TOLLERANCEPLUSPERCENT as TollerancePlusPerc,
                    case when e.TYPEOFINFO in (0) then 'Entry'
                        when e.TYPEOFINFO in (1) then 'Formula'
                        when e.TYPEOFINFO in (2) then 'LOV'
                        when e.TYPEOFINFO in (3) then 'LOV-Multiple'
                        when e.TYPEOFINFO in (4) then 'Std List'
                        when e.TYPEOFINFO in (5) then 'File'
                    end as TxtTypeofInfo ,
                case d.REJECTIONTYPE when 0 then 'Average' 
                    when 1 then 'Any one' 
                    when 2 then 'Do not Reject' end as TxtRejectionType,
                e.Remarks as Remarks

                from
                mitem a
                left outer join MSKU sku on (a.itemid=sku.itemid),
                mitemdetail b,
                MPARAMETERSET c,
                MPARAMETERSETDETAIL d ,
                MPARAMETER e,
                muom f,
                MLOVTYPE g
                where
                    a.QualityPARAMETERSETID = c.PARAMETERSETID
                    and a.itemid = b.itemid                 
                    and b.PARAMETERID = d.PARAMETERID
                    and c.PARAMETERSETID = d.PARAMETERSETID
                    and d.PARAMETERID = e.PARAMETERID
                    and e.UOMID = f.UOMID
                    and e.LOVTYPEID  = g.LOVTYPEID
                    and a.qualityPARAMETERSETID <> -1 
");
                // Type matching QualitySpecification keeps b.type 0, and ItemDetailSpecification
                // keeps b.type 1. Any other Type adds no condition, so both kinds are returned.
                if (Type == (int)TalraVia.DTO.Item.QualityandSpecificationForListDTO.QualitySpecification)
                {
                    // The newline keeps the appended condition from running into the last line of
                    // the base query.
                    sql.Append("\r\n"); sql.Append(" and b.type in(0)");
                }
                if (Type == (int)TalraVia.DTO.Item.QualityandSpecificationForListDTO.ItemDetailSpecification)
                {
                    sql.Append("\r\n"); sql.Append(" and b.type in(1)");
                }
                sql = ApplyGetItemQualityandSpecificationDataSheet(sql, CriteriaDTO, LoginDTO);
                sql = ApplyGetItemQualityandSpecificationDataSheet(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // No paging arguments are passed, so all matching rows are returned.
                List<ItemQualityandSpecificationDataSheetDTO> ReturnObject = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<ItemQualityandSpecificationDataSheetDTO>(sql.ToString(), LoginDTO);
                GenericLazyLoadingFrameDAL.Commit();
                StringPool.Pool.Return(sql);
                return ReturnObject;
            }
            catch (Exception)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;              
            }
        }
        /// <summary>
        /// The left-hand names are the field names criteria must use for this report. They differ
        /// from the alias report's map, for example CategoryId here versus ItemCategoryId there.
        /// Here ParameterId maps to e.ParameterId, while the parameter-set list maps it to
        /// d.ParameterId. A null CriteriaDTO leaves Sb unchanged.
        /// </summary>
        public System.Text.StringBuilder ApplyGetItemQualityandSpecificationDataSheet(System.Text.StringBuilder Sb, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] ColumnList = new string[,] { 
					{"ParameterSetId","c.ParameterSetId"},
					{"Section","d.Section"},
					{"ParameterId","e.ParameterId"},
					{"ItemId","a.ItemId"},
					{"CategoryId","a.CategoryId"},
					{"SubCategoryId","a.SubCategoryId"},
					{"ItemGroupId","a.ItemGroupId"},
					{"ItemBrandId","a.ItemBrandId"},
					{"ItemTypeId","a.ItemTypeId"},
					{"ModelId","a.ModelId"}
				};
                    Sb = CommonFunctionFrameDAL.ApplyCriteriaSb(Sb, ColumnList, CriteriaDTO, LoginDTO);
                }
                return Sb;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        #endregion ItemQualityandSpecificationDataSheet

    }
}

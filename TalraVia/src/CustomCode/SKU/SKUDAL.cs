/*
 * Reads SKU records for lookups and pick lists by building HQL or native SQL text, extending it
 * with criteria, and running it through a lazy-loading NHibernate data-access object that each
 * call creates for itself. Every public query method follows the same order: open the data-access
 * object with the caller's LoginDTO, build a base select whose where clause starts with 1=1,
 * append the request's CriteriaDTO and then LoginDTO.UserCriteriaDTO through a matching Apply
 * helper, append free-text filters, execute, and Commit. Each Apply helper holds a table of
 * criteria field names and query columns and hands it to CommonFunctionFrameDAL.ApplyCriteria.
 * Caller text goes through EscapeSqlLiteral before it is placed inside quoted literals, and no
 * state is kept between calls.
 */
using System;
using System.Collections.Generic;
using TalraVia.DTO.Item;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.CustomCode.SKU;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using NHibernate;
using NHibernate.Connection;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO;
using Evrenia.FrameworkDAL.GenericClassDAL;

namespace TalraVia.CustomCode.SKU
{
    /// <summary>
    /// Implements ISKUDAL and declares no fields, so every method works only from its arguments and
    /// the helpers it creates locally.
    /// </summary>
    public class SKUDAL : ISKUDAL
    {

        #region Get SKU List

        /// <summary>
        /// Returns SKUs with their item, count, colour, process, brand and style details, filtered
        /// first by the request criteria and then by the user's own criteria from LoginDTO.
        /// </summary>
        public List<SKUDTO> GetSKUList(CriteriaDTO CriteriaDTO,
                                                    LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                // The data-access object is built from the caller's LoginDTO, and the same
                // instance runs the query and the Commit or Rollback below.
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                string Hql = " ";
                // HQL over mapped entities, not table names: paths such as sku.Item.Code follow
                // associations, and the Gcm entity is joined in the where clause on StyleId, so a
                // SKU whose StyleId matches no Gcm row is left out. The 1=1 lets every later
                // condition be appended with a leading AND.
                Hql = "Select   \r\n               sku.Id as SKUId,  \r\n               sku.Code as SKUCode,  \r\n               sku.Name as SKUName,  \r\n               sku.Item.Id as ItemId,  \r\n               sku.Item.Code as ItemCode,  \r\n               sku.Item.Name as ItemName,  \r\n               sku.Count.Id as CountId,  \r\n               sku.Count.Code as CountCode,  \r\n               sku.Count.Name as CountName,  \r\n               sku.Color.Id as ColorId,  \r\n               sku.Color.Code as ColorCode,  \r\n               sku.Color.Name as ColorName,  \r\n               sku.Process.Id as ProcessId,  \r\n               sku.Process.Code as ProcessCode,  \r\n               sku.Process.Name as ProcessName,  \r\n               sku.Brand.Id as BrandId,  \r\n               sku.Brand.Code as BrandCode,  \r\n               sku.Brand.Name as BrandName,  \r\n               sku.StyleId as SKUStyleId,  \r\n               gcm.Code as SKUStyleName,  \r\n               sku.SizeId as SKUSizeId,  \r\n               sku.PricePoint as SKUPricePoint,  \r\n               sku.Grade as SKUGrade,  \r\n               sku.Season as SKUSeason,  \r\n               sku.Specs as SKUSpecs,  \r\n               sku.Reed as SKUReed,  \r\n               sku.Pick as SKUPick,  \r\n               sku.Ends as SKUEnds,  \r\n               sku.Width as SKUWidth,  \r\n               sku.Height as SKUHeight,  \r\n               sku.SKULength as SKUSKULength,  \r\n               sku.SKUWeight as SKUSKUWeight,  \r\n               sku.Thickness as SKUThickness  \r\n        from  \r\n               SKU sku, Gcm gcm  \r\n        where  \r\n               1=1 and sku.StyleId=gcm.Id\r\n";


                // Request criteria are applied first; the user criteria are applied to the already
                // extended text, so both sets of conditions end up in one where clause.
                Hql = ApplyGetSKUList(Hql, CriteriaDTO, LoginDTO);

                Hql = ApplyGetSKUList(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Passes -1 for both paging arguments where the paged methods pass FirstNumber and
                // MaxResult; the column aliases in the select name the SKUDTO properties the rows
                // are read into.
                List<SKUDTO> SKUDTOList = GenericNhibernateLazyLoadingFrameDAL.GetDistinctFieldsFromEachTableQuery<SKUDTO>(Hql, LoginDTO, -1, -1, null);
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return SKUDTOList;
            }
            catch (Exception CommonDataAreaException)
            {
                // The null check covers a failure inside the constructor above, when there is no
                // object yet to roll back.
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw CommonDataAreaException;
            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
            }
        }


        /// <summary>
        /// Leaves the query text unchanged when CriteriaDTO is null, which lets callers pass
        /// LoginDTO.UserCriteriaDTO without checking it first.
        /// </summary>
        public string ApplyGetSKUList(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a field name as it may appear in the criteria with the HQL
                    // path it is compared against; the paths use the sku alias, so this table only
                    // fits queries that declare that alias.
                    string[,] Columns ={
                                       {"CountId","sku.Count.Id"},
                                       {"ColorId","sku.Color.Id"},
                                       {"ItemId","sku.Item.Id"},
                                       {"StyleId","sku.StyleId"},
                                       {"SizeId","sku.SizeId"},
                                       {"ProcessId","sku.Process.Id"},
                                       {"BrandId","sku.Brand.Id"},
                                       {"ProicePoint","sku.PricePoint"},
                                       {"Grade","sku.Grade"},
                                       {"Season","sku.Season"},
                                       {"Specs","sku.Specs"},
                                       {"Code","sku.Code"},
                                       {"Name","sku.Name"}
                    };
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, Columns, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception CommonDataAreaException)
            {
                throw CommonDataAreaException;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        #endregion



        /// <summary>
        /// Looks up the SKUs that already carry one exact combination of item, colour, count,
        /// process, style, size, price point, grade and brand taken from SKUGenerationDTO.
        /// </summary>
        public List<SKUDTO> SKUGenerate(SKUGenerationDTO SKUGenerationDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                string Hql = " ";
                // Unlike GetSKUList, this select reads size through the Size association and joins
                // no Gcm entity, so no style name comes back. The :name markers are placeholders
                // for the values below; pricepoint and grade sit inside single quotes because they
                // are compared as text.
                Hql = "Select   \r\n                 sku.Id as SKUId,  \r\n                 sku.Code as SKUCode,  \r\n                 sku.Name as SKUName,  \r\n                 sku.Item.Id as ItemId,  \r\n                 sku.Item.Code as ItemCode,  \r\n                 sku.Item.Name as ItemName,  \r\n                 sku.Count.Id as CountId,  \r\n                 sku.Count.Code as CountCode,  \r\n                 sku.Count.Name as CountName,  \r\n                 sku.Color.Id as ColorId,  \r\n                 sku.Color.Code as ColorCode,  \r\n                 sku.Color.Name as ColorName,  \r\n                 sku.Process.Id as ProcessId,  \r\n                 sku.Process.Code as ProcessCode,  \r\n                 sku.Process.Name as ProcessName,  \r\n                 sku.Brand.Id as BrandId,  \r\n                 sku.Brand.Code as BrandCode,  \r\n                 sku.Brand.Name as BrandName,  \r\n                 sku.StyleId as SKUStyleId,  \r\n                 sku.Size.Id as SKUSizeId,  \r\n                 sku.Size.Name as SKUSizeName,  \r\n                 sku.PricePoint as SKUPricePoint,  \r\n                 sku.Grade as SKUGrade,  \r\n                 sku.Season as SKUSeason,  \r\n                 sku.Specs as SKUSpecs,  \r\n                 sku.Reed as SKUReed,  \r\n                 sku.Pick as SKUPick,  \r\n                 sku.Ends as SKUEnds,  \r\n                 sku.Width as SKUWidth,  \r\n                 sku.Height as SKUHeight,  \r\n                 sku.SKULength as SKUSKULength,  \r\n                 sku.SKUWeight as SKUSKUWeight,  \r\n                 sku.Thickness as SKUThickness  \r\n          from  \r\n                 SKU sku \r\n          where  \r\n                 1=1  \r\n\r\n          and sku.Item.Id=:itemid   \r\n          and sku.Color.Id=:colorid   \r\n          and sku.Count.Id=:countid   \r\n          and sku.Process.Id=:processid   \r\n          and sku.StyleId=:styleid   \r\n          and sku.SizeId=:sizeid   \r\n          and sku.PricePoint=':pricepoint'   \r\n          and sku.Grade=':grade'   \r\n          and sku.Brand.Id=:brandid\r\n";

                // Params and Values are matched by position, so an entry added to one array must
                // be added at the same index in the other.
                String[] Params = new string[] { "itemid", "colorid", "countid", "brandid", "processid", "styleid", "sizeid", "grade", "season", "pricepoint" };

                // The three text values are passed through EscapeSqlLiteral, so a quote inside
                // them is doubled before it can land inside a quoted placeholder; the id values go
                // in as they are.
                Object[] Values = new Object[] { SKUGenerationDTO.ItemId, SKUGenerationDTO.ColorId, SKUGenerationDTO.CountId, SKUGenerationDTO.BrandId, SKUGenerationDTO.ProcessId, SKUGenerationDTO.SKUStyleId, SKUGenerationDTO.SKUSizeId, EscapeSqlLiteral(Convert.ToString(SKUGenerationDTO.SKUGrade)), EscapeSqlLiteral(Convert.ToString(SKUGenerationDTO.SKUSeason)), EscapeSqlLiteral(Convert.ToString(SKUGenerationDTO.SKUPricePoint)) };

                // The string returned by ChangedByNamedParam replaces the query text, and that
                // result is what gets executed below.
                Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, Params, Values);


                List<SKUDTO> SKUDTOList = GenericNhibernateLazyLoadingFrameDAL.GetDistinctFieldsFromEachTableQuery<SKUDTO>(Hql, LoginDTO, -1, -1, null);
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return SKUDTOList;
            }
            catch (Exception CommonDataAreaException)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw CommonDataAreaException;
            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }


        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil; a null value is returned as null, not as an empty string.
        /// </summary>
        private static string EscapeSqlLiteral(string Value)
        {
            return Value == null ? Value : Value.Replace("'", "''");
        }


        #region "Get SKU Based On Stock Position"

        /// <summary>
        /// Returns SKU pick-list rows from native SQL, either only SKUs with stock in the user's
        /// working unit or every SKU with its stock quantity, narrowed by criteria and a free-text
        /// search.
        /// </summary>
        public List<SKUPicklistDTO> GetSKUBasedOnStock(CriteriaDTO CriteriaDTO,
                                                 LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericNhibernateFrameDAL =
             new GenericNhibernateFrameDAL();

            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;

            try
            {
                // Defaults used when the criteria do not supply them: stock-based listing and the
                // combined name-or-code search.
                int StockBased = 1;
                int ExtSearch = 1;
                string Code = "";


                // Scans every attribute of every section for control values; when a name appears
                // more than once, the last one read wins.
                if (CriteriaDTO != null)
                {
                    for (int iLoop = 0; iLoop < CriteriaDTO.SectionCriteriaList.Count; iLoop++)
                    {
                        for (int jLoop = 0; jLoop < CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList.Count; jLoop++)
                        {
                            // Field names are compared in lower case, so StockBased and stockbased
                            // both match; FieldValue must convert to an integer, or
                            // Convert.ToInt32 throws and the exception is rethrown to the caller.
                            if (CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldName.ToLower() == "stockbased")
                            {
                                StockBased = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldValue);
                            }

                            if (CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldName.ToLower() == "extsearchenabled")
                            {
                                ExtSearch = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldValue);
                            }

                            // Both name and code feed the same Code variable, so a criteria set
                            // holding both searches only by whichever comes later.
                            if (CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldName.ToLower() == "name")
                            {
                                Code = Convert.ToString(CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldName.ToLower() == "code")
                            {
                                Code = Convert.ToString(CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldValue);
                            }
                        }
                    }
                }



                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string Sql;
                Sql = "";

                // Stock-based mode inner-joins the stock position table and keeps only rows whose
                // four quantities add up to more than zero; for example 0 good, 0 rejected, 2
                // other and 0 rework still qualifies.
                if (StockBased == 1)
                {
                    Sql = "select  \r\n                sku.SKUID as Id,sku.SKUCODE as Code,sku.SKUNAME as Name,sku.NETWEIGHT as SKUNetWeight from MSKU sku,TSTOCKPOSITION stk \r\n                where \r\n                1=1 \r\n                and stk.SKUID=sku.SKUID \r\n                and (stk.QUANTITY+stk.REJECTEDQUANTITY+stk.OTHERQUANTITY+stk.REWORKQUANTITY )>0\r\n";
                }
                else if (StockBased == 0)
                {
                    // Non-stock mode left-joins stock and puts the unit filter in the ON clause,
                    // so SKUs with no stock row in that unit still appear, with isnull turning
                    // their missing quantity into a Stock of 0.
                    Sql = "select  \r\n                sku.SKUID as Id,sku.SKUCODE as Code,sku.SKUNAME as Name,sku.NETWEIGHT as SKUNetWeight,isnull(stk.QUANTITY,0) as Stock from MSKU sku left outer join TSTOCKPOSITION stk on(stk.SKUID=sku.SKUID and stk.OUID=" + LoginDTO.WorkOUId.ToString() + ")  \r\n                where \r\n                1=1\r\n";
                }
                Sql = ApplyGetSKUBasedOnStock(Sql, CriteriaDTO, LoginDTO);

                Sql = ApplyGetSKUBasedOnStock(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The unit filter goes into the where clause only for the inner join; for
                // StockBased 0 it is already in the ON clause, and repeating it in the where
                // clause would drop the SKUs that have no stock row.
                if (StockBased != 0)
                {
                    Sql = Sql + " and stk.OUID=" + LoginDTO.WorkOUId.ToString();
                }

                // With ExtSearch 1 the whole text is matched as one substring of either the name
                // or the code.
                if (ExtSearch == 1)
                {
                    if (Code != "")
                    {
                        Sql = Sql + " AND (sku.SKUNAME like '%" + EscapeSqlLiteral(Code) + "%' or sku.SKUCODE like '%" + EscapeSqlLiteral(Code) + "%')";
                    }
                }
                else if (ExtSearch == 0)
                {
                    if (Code != "")
                    {
                        // With ExtSearch 0 the text is split on single spaces and every word must
                        // occur somewhere in the name: "blue yarn" adds LIKE '%blue%' and LIKE
                        // '%yarn%'. Two spaces in a row give an empty word, which adds LIKE '%%'.
                        string[] splitcode = Code.Split(' ');
                        for (int i = 0; i < splitcode.Length; i++)
                        {
                            Sql = Sql + " AND (sku.SKUNAME like '%" + EscapeSqlLiteral(splitcode[i]) + "%')";
                        }
                    }
                }


                // Native SQL is run through ExceuteSelectQuery, and the column aliases Id, Code,
                // Name, SKUNetWeight and, in non-stock mode, Stock name the SKUPicklistDTO fields
                // to fill.
                List<SKUPicklistDTO> SKUPicklistDTOList =
                    GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<SKUPicklistDTO>(Sql,
                                                                            LoginDTO,
                                                                            -1,
                                                                            -1, null);
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return SKUPicklistDTOList;
            }
            catch (Exception CommonDataAreaException)
            {
                throw CommonDataAreaException;
            }
            finally
            {
                GenericNhibernateFrameDAL = null;
                GenericNhibernateLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Same query building as GetSKUBasedOnStock, including its defaults, criteria scan and
        /// unit filter rules; only FirstNumber and MaxResult are passed on to the query for paging.
        /// </summary>
        public List<SKUPicklistDTO> GetSKUBasedOnStockPagination(int FirstNumber,
                                                int MaxResult,
                                                CriteriaDTO CriteriaDTO,
                                                LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericNhibernateFrameDAL =
             new GenericNhibernateFrameDAL();

            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;

            try
            {
                int StockBased = 1;
                int ExtSearch = 1;
                string Code = "";


                if (CriteriaDTO != null)
                {
                    for (int iLoop = 0; iLoop < CriteriaDTO.SectionCriteriaList.Count; iLoop++)
                    {
                        for (int jLoop = 0; jLoop < CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList.Count; jLoop++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldName.ToLower() == "stockbased")
                            {
                                StockBased = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldValue);
                            }

                            if (CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldName.ToLower() == "extsearchenabled")
                            {
                                ExtSearch = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldValue);
                            }

                            if (CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldName.ToLower() == "name")
                            {
                                Code = Convert.ToString(CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldName.ToLower() == "code")
                            {
                                Code = Convert.ToString(CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldValue);
                            }
                        }
                    }
                }



                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string Sql;
                Sql = "";

                if (StockBased == 1)
                {
                    Sql = "select  \r\n                sku.SKUID as Id,sku.SKUCODE as Code,sku.SKUNAME as Name,sku.NETWEIGHT as SKUNetWeight from MSKU sku,TSTOCKPOSITION stk \r\n                where \r\n                1=1 \r\n                and stk.SKUID=sku.SKUID \r\n                and (stk.QUANTITY+stk.REJECTEDQUANTITY+stk.OTHERQUANTITY+stk.REWORKQUANTITY )>0\r\n";
                }
                else if (StockBased == 0)
                {
                    Sql = "select  \r\n                sku.SKUID as Id,sku.SKUCODE as Code,sku.SKUNAME as Name,sku.NETWEIGHT as SKUNetWeight,isnull(stk.QUANTITY,0) as Stock from MSKU sku left outer join TSTOCKPOSITION stk on(stk.SKUID=sku.SKUID and stk.OUID=" + LoginDTO.WorkOUId.ToString() + ")  \r\n                where \r\n                1=1\r\n";
                }
                Sql = ApplyGetSKUBasedOnStock(Sql, CriteriaDTO, LoginDTO);

                Sql = ApplyGetSKUBasedOnStock(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                if (StockBased != 0)
                {
                    Sql = Sql + " and stk.OUID=" + LoginDTO.WorkOUId.ToString();
                }

                if (ExtSearch == 1)
                {
                    if (Code != "")
                    {
                        Sql = Sql + " AND (sku.SKUNAME like '%" + EscapeSqlLiteral(Code) + "%' or sku.SKUCODE like '%" + EscapeSqlLiteral(Code) + "%')";
                    }
                }
                else if (ExtSearch == 0)
                {
                    if (Code != "")
                    {
                        string[] splitcode = Code.Split(' ');
                        for (int i = 0; i < splitcode.Length; i++)
                        {
                            Sql = Sql + " AND (sku.SKUNAME like '%" + EscapeSqlLiteral(splitcode[i]) + "%')";
                        }
                    }
                }


                // FirstNumber and MaxResult go straight to ExceuteSelectQuery, so any paging
                // arithmetic is the caller's job.
                List<SKUPicklistDTO> SKUPicklistDTOList =
                    GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<SKUPicklistDTO>(Sql,
                                                                            LoginDTO,
                                                                            FirstNumber,
                                                                            MaxResult, null);
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return SKUPicklistDTOList;
            }
            catch (Exception CommonDataAreaException)
            {
                throw CommonDataAreaException;
            }
            finally
            {
                GenericNhibernateFrameDAL = null;
                GenericNhibernateLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Maps criteria fields onto the stock query; StoreId and ItemId point at the stk alias,
        /// which only the two stock query texts above declare.
        /// </summary>
        public string ApplyGetSKUBasedOnStock(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // ItemId and Item.Id both map to the same column, so criteria using either
                    // spelling filter the same way.
                    string[,] Columns ={
                                       {"StoreId", "stk.STOREID"},
                                        {"ItemId", "stk.ITEMID"},
                                        {"Item.Id", "stk.ITEMID"},
                                        {"Status", "sku.Status"}
             
                    };
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, Columns, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception CommonDataAreaException)
            {
                throw CommonDataAreaException;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        #endregion




        #region "Get SKU Based On Routing"



        /// <summary>
        /// Lists SKUs straight from the SKU table with no stock join, filtered by item, process or
        /// status criteria and the free-text search, with paging passed through.
        /// </summary>
        public List<SKUPicklistDTO> GetSKUPicklistSQL(int FirstNumber,
                                       int MaxResult,
                                       CriteriaDTO CriteriaDTO,
                                       LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericNhibernateFrameDAL =
            new GenericNhibernateFrameDAL();

            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;

            try
            {
                // This method reads only ExtSearch, name and code from the criteria; there is no
                // stock mode here.
                int ExtSearch = 1;
                string Code = "";


                if (CriteriaDTO != null)
                {
                    for (int iLoop = 0; iLoop < CriteriaDTO.SectionCriteriaList.Count; iLoop++)
                    {
                        for (int jLoop = 0; jLoop < CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList.Count; jLoop++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldName.ToLower() == "extsearchenabled")
                            {
                                ExtSearch = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldValue);
                            }

                            if (CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldName.ToLower() == "name")
                            {
                                Code = Convert.ToString(CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldName.ToLower() == "code")
                            {
                                Code = Convert.ToString(CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldValue);
                            }
                        }
                    }
                }


                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string Sql;
                Sql = "";

                // Without a stock join there is no unit filter, so every SKU that passes the
                // criteria and the text search is returned whatever its stock.
                Sql = "select  \r\n                sku.SKUID as Id,sku.SKUCODE as Code,sku.SKUNAME as Name,sku.NETWEIGHT as SKUNetWeight from MSKU sku \r\n                where \r\n                1=1\r\n";



                Sql = ApplyGetSKUSQL(Sql, CriteriaDTO, LoginDTO);

                Sql = ApplyGetSKUSQL(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);




                if (ExtSearch == 1)
                {
                    if (Code != "")
                    {
                        Sql = Sql + " AND (sku.SKUNAME like '%" + EscapeSqlLiteral(Code) + "%' or sku.SKUCODE like '%" + EscapeSqlLiteral(Code) + "%')";
                    }
                }
                else if (ExtSearch == 0)
                {
                    if (Code != "")
                    {
                        string[] splitcode = Code.Split(' ');
                        for (int i = 0; i < splitcode.Length; i++)
                        {
                            Sql = Sql + " AND (sku.SKUNAME like '%" + EscapeSqlLiteral(splitcode[i]) + "%')";
                        }
                    }
                }


                List<SKUPicklistDTO> SKUPicklistDTOList =
                    GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<SKUPicklistDTO>(Sql,
                                                                            LoginDTO,
                                                                            FirstNumber,
                                                                            MaxResult, null);
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return SKUPicklistDTOList;
            }
            catch (Exception CommonDataAreaException)
            {
                throw CommonDataAreaException;
            }
            finally
            {
                GenericNhibernateFrameDAL = null;
                GenericNhibernateLazyLoadingFrameDAL = null;
            }
        }


        /// <summary>
        /// Maps criteria onto columns of the SKU table itself, so item and process are matched
        /// against the SKU's own ITEMID and PROCESSID.
        /// </summary>
        public string ApplyGetSKUSQL(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // ItemId and Item.Id are accepted as two spellings of the same filter, as in
                    // the stock mapping.
                    string[,] Columns = {

                                        {"ItemId", "sku.ITEMID"},
                                        {"Item.Id", "sku.ITEMID"},
                                        {"ProcessId", "sku.PROCESSID"},
                                        {"Status", "sku.Status"}


                };
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, Columns, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception CommonDataAreaException)
            {
                throw CommonDataAreaException;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }



        /// <summary>
        /// Lists SKUs that a routing version valid today names as output, filtered by criteria and
        /// by name or code text, with paging passed through.
        /// </summary>
        public List<SKUPicklistDTO> GetSkuFromRouting(int FirstNumber,
                                                int MaxResult,
                                                CriteriaDTO CriteriaDTO,
                                                LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericNhibernateFrameDAL =
            new GenericNhibernateFrameDAL();

            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;

            try
            {
                int ExtSearch = 1;
                string Code = "";


                // Only name and code are read from the criteria here, and Code again takes
                // whichever of the two comes last.
                if (CriteriaDTO != null)
                {
                    for (int iLoop = 0; iLoop < CriteriaDTO.SectionCriteriaList.Count; iLoop++)
                    {
                        for (int jLoop = 0; jLoop < CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList.Count; jLoop++)
                        {

                            if (CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldName.ToLower() == "name")
                            {
                                Code = Convert.ToString(CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldName.ToLower() == "code")
                            {
                                Code = Convert.ToString(CriteriaDTO.SectionCriteriaList[iLoop].AttributesCriteriaList[jLoop].FieldValue);
                            }
                        }
                    }
                }

                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string Sql;
                Sql = "";

                // Each SKU is joined to routing detail rows on their output SKU and those rows to
                // their version, and GETDATE limits the result to versions whose date range
                // includes the current server date and time.
                Sql = "select\r\n                sku.SKUID as Id,sku.SKUCODE as Code,sku.SKUNAME as Name,sku.NETWEIGHT as SKUNetWeight\r\n                from MSKU sku, MROUTINGVERSIONDETAIL b, MROUTINGVERSION C\r\n                where\r\n                1=1  \r\n                and sku.SKUID=b.outputskuid\r\n                and b.ROUTINGVERSIONID= c.ROUTINGVERSIONID\r\n                and c.FROMDATE<=GETDATE()\r\n                and c.TODATE>=GETDATE()\r\n";



                Sql = ApplyGetSKURoutingSQL(Sql, CriteriaDTO, LoginDTO);

                Sql = ApplyGetSKURoutingSQL(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);




                // ExtSearch is never set from the criteria in this method, so a non-empty Code
                // always takes this branch: one substring match against name or code.
                if (ExtSearch == 1)
                {
                    if (Code != "")
                    {
                        Sql = Sql + " AND (sku.SKUNAME like '%" + EscapeSqlLiteral(Code) + "%' or sku.SKUCODE like '%" + EscapeSqlLiteral(Code) + "%')";
                    }
                }
                else if (ExtSearch == 0)
                {
                    if (Code != "")
                    {
                        string[] splitcode = Code.Split(' ');
                        for (int i = 0; i < splitcode.Length; i++)
                        {
                            Sql = Sql + " AND (sku.SKUNAME like '%" + EscapeSqlLiteral(splitcode[i]) + "%')";
                        }
                    }
                }


                List<SKUPicklistDTO> SKUPicklistDTOList =
                    GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<SKUPicklistDTO>(Sql,
                                                                            LoginDTO,
                                                                            FirstNumber,
                                                                            MaxResult, null);
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return SKUPicklistDTOList;
            }
            catch (Exception CommonDataAreaException)
            {
                throw CommonDataAreaException;
            }
            finally
            {
                GenericNhibernateFrameDAL = null;
                GenericNhibernateLazyLoadingFrameDAL = null;
            }

        }

        /// <summary>
        /// Routing mapping: item and process filters are applied to the routing detail row, alias
        /// b, not to the SKU, so they select SKUs by the item and process recorded as routing
        /// output.
        /// </summary>
        public string ApplyGetSKURoutingSQL(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Column names here use the b and sku aliases declared in the routing query,
                    // so this table only fits GetSkuFromRouting.
                    string[,] Columns = {

                                        {"ItemId", "b.OUTPUTITEMID"},
                                        {"Item.Id", "b.OUTPUTITEMID"},
                                        {"ProcessId", "b.PROCESSID"},
                                        {"Status", "sku.Status"}


                };
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, Columns, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception CommonDataAreaException)
            {
                throw CommonDataAreaException;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        #endregion
    }
}

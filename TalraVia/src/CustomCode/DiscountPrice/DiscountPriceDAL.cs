/*
 * Reads and writes discount-price rows for one organisational unit by building an HQL string and
 * running it through the NHibernate lazy-loading DAL. GetDiscount picks a query by database type.
 * On MySQL it takes the two category ids out of the criteria and binds them into the query. On any
 * other database it binds only OuId and then hands the request criteria and the user's criteria to
 * GetDiscountCriterias, which maps field names onto query columns. Every run commits the DAL after
 * the select, or rolls it back and rethrows on failure.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.DiscountPrice;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

namespace TalraVia.CustomCode.DiscountPrice
{
    public class DiscountPriceDAL : IDiscountPriceDAL
    {
        /// <summary>
        /// Returns one row for every pairing of price category and party price category, with the
        /// discount stored for OuId or defaults where none is stored.
        /// </summary>
        public List<DiscountPriceFilterDTO> GetDiscount(int OuId, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL cGenericLazyLoading = null;
            ICommonFunctionFrameDAL cCommonFunction = new CommonFunctionFrameDAL();
            try
            {
                string Hql = "";
                // -1 means "no filter"; it stays -1 when CriteriaDTO is null or lacks the field.
                int id_PriceCategoryId = -1;
                int id_PartyPriceCategoryId = -1;
                cGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MySql)
                {
                    if (CriteriaDTO != null)
                    {
                        // Field names are compared in lower case, so "PriceCategoryId" and
                        // "pricecategoryid" both match; if a field repeats, the last value wins,
                        // and a non-numeric value makes Convert.ToInt32 throw into the rollback
                        // path.
                        for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                        {
                            for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                            {
                                if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "pricecategoryid")
                                {
                                    id_PriceCategoryId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                                if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "partypricecategoryid")
                                {
                                    id_PartyPriceCategoryId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }
                        }
                    }

                    // The join on (1=1) pairs every price category with every party price
                    // category, and the left join keeps pairs with no discount for this OuId,
                    // which then read as id -1, 0 percent, version 1. The nullif/coalesce filter
                    // makes -1 match every row: pricecategoryid 5 gives nullif(5,-1)=5, so only
                    // category 5; -1 gives null, so the column is compared with itself.
                    Hql = @"select
                a.pricecategoryid as PriceCategoryId,a.pricecategoryname as PriceCategoryName,
                b.partypricecategoryid as PartyPriceCategoryId,b.partypricecategoryname as PartyPriceCategoryName,
                coalesce(c.discountpriceid,-1) DiscountPriceId ,
                coalesce(c.discountpercentage,0)  DiscountPriceDiscountPercentage,
                coalesce(c.version,1)  DiscountPriceVersion
           from 
                mpricecategory  a
                left outer join mpartypricecategory b on (1=1)
                left outer join mdiscountprice c on (a.pricecategoryid=c.productpricecategoryid and b.partypricecategoryid=c.partypricecategoryid and c.OuId = :OuId) 

           where
                a.pricecategoryid <>-1 

                and b.partypricecategoryid<>-1  
                and a.PRICECATEGORYID = coalesce(nullif(:pricecategoryid,-1), a.PRICECATEGORYID) 
                and b.PARTYPRICECATEGORYID = coalesce(nullif(:partypricecategoryid,-1), b.PARTYPRICECATEGORYID)
";
                    string[] ParameterNameList = { "OuId", "pricecategoryid", "partypricecategoryid" };
                    object[] ParameterValueList = { OuId, id_PriceCategoryId, id_PartyPriceCategoryId };
                    // The parameter names and values are matched by position, so the two arrays
                    // must stay in the same order.
                    Hql = cCommonFunction.ChangedByNamedParam(Hql, ParameterNameList, ParameterValueList);
                }
                else
                {
                    // Same columns and defaults as the MySQL query, using isnull, but with no
                    // category filters in the text; those come from ApplyCriteria below.
                    Hql = @" select
                 a.pricecategoryid as PriceCategoryId,a.pricecategoryname as PriceCategoryName,
                 b.partypricecategoryid as PartyPriceCategoryId,b.partypricecategoryname as PartyPriceCategoryName,
                isnull(c.discountpriceid,-1) DiscountPriceId ,
                 isnull(c.discountpercentage,0)  DiscountPriceDiscountPercentage,
                 isnull(c.version,1)  DiscountPriceVersion
           from 
                mpricecategory  a
                left outer join mpartypricecategory b on (1=1)
                left outer join mdiscountprice c on (a.pricecategoryid=c.productpricecategoryid and b.partypricecategoryid=c.partypricecategoryid and c.OuId = :OuId) 
 
           where
              a.pricecategoryid <>-1 
   
            and b.partypricecategoryid<>-1
";
                    String[] TemParameterNameList = { "OuId" };
                    Object[] TemParameterValueList = { OuId };
                    Hql = cCommonFunction.ChangedByNamedParam(Hql, TemParameterNameList, TemParameterValueList);
                    // The request criteria are applied first and the login's UserCriteriaDTO
                    // second, each appending to the Hql built so far.
                    Hql = GetDiscountCriterias(Hql, CriteriaDTO, LoginDTO);
                    Hql = GetDiscountCriterias(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                // -1, -1 is passed where GetDocumentPegging passes FirstNumber and MaxResult.
                List<DiscountPriceFilterDTO> DiscountPriceList = cGenericLazyLoading.ExceuteSelectQuery<DiscountPriceFilterDTO>(Hql, LoginDTO, -1, -1, null);
                cGenericLazyLoading.Commit();
                return DiscountPriceList;
            }
            catch (Exception cException)
            {
                // The null check covers a failure in the DAL constructor, before there is anything
                // to roll back.
                if (cGenericLazyLoading != null)
                    cGenericLazyLoading.Rollback();
                throw cException;
            }
            finally
            {
                cGenericLazyLoading = null;
                cCommonFunction = null;
            }
        }
        /// <summary>
        /// Returns Hql unchanged when CriteriaDTO is null; otherwise ApplyCriteria rewrites it
        /// using the mapping below.
        /// </summary>
        public String GetDiscountCriterias(String Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL cCommonFunction = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each pair maps a criteria field name to the aliased column it filters: c for
                    // the discount, a for the price category, b for the party price category.
                    String[,] cMappingSet = {
                                          { "OuId", "c.OuId" },
                                          { "PriceCategoryId", "a.PRICECATEGORYID" },
                                          { "PartyPriceCategoryId", "b.PARTYPRICECATEGORYID" }                                      
                                  };
                    Hql = cCommonFunction.ApplyCriteria(Hql, cMappingSet, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception cException)
            {

                throw cException;
            }
            finally
            {
                cCommonFunction = null;
            }
        }
    }
}

/*
 * Builds store JSON for lookups and the store form. GetSelectListStore either loads every store's
 * Id, Code and Name through a criteria query, or, when a business transaction type id is given,
 * runs raw SQL that splits that type's comma list of applicable store ids and passes it through
 * ApplyStoreCriteria for organization unit and name filters. GetStore reads one store in a
 * lazy-loading session, then uses its default dimension value set id to query the five level names
 * and ids in that same session, commits, and serializes the result. Each call creates its own DAL
 * objects, so no state is kept between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia;
using TalraVia.Constant;
using TalraVia.Poco;
using TalraVia.DTO.Store;
using TalraVia.DTO.MMHead;
using System.Linq;
using System.Collections.Generic;

namespace Evrenia.MMBLL.Store
{
    /// <summary>
    /// Summary description class 'Store'.
    /// Business Logic Layer.
    /// </summary>
    public class StoreBLL : IStoreBLL
    {
        /// <summary>
        /// Lists stores as picklist JSON. Without a biztransactiontypeid criterion all stores are
        /// listed; with one, only the stores that transaction type allows.
        /// </summary>
        public string GetSelectListStore(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctions = new CommonFunctionFrameDAL();
            IGenericFrameDAL genericNhibernateDAL = new GenericNhibernateFrameDAL();
            IEnumerable<StorePicklistDTO> picklistInformation = null;
            // -1 marks that no transaction type was given. A criterion whose value is -1 is
            // treated the same as no criterion, so all stores are listed.
            int BizTransactionTypeId = -1;
            string Hql = "";
            IGenericLazyLoadingFrameDAL LazyNhibernateDAL = null;

            try
            {
                // With null criteria the loop is skipped and BizTransactionTypeId stays -1.
                if (CriteriaDTO != null)
                {
                    for (int x = 0; x < CriteriaDTO.SectionCriteriaList.Count; x++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[x].AttributesCriteriaList.Count; j++)
                        {
                            // The field name is matched in any case. If it appears more than once,
                            // the last value wins.
                            if (CriteriaDTO.SectionCriteriaList[x].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactiontypeid")
                            {
                                // A value that is not an integer makes Convert.ToInt32 throw, and
                                // the catch below rethrows it.
                                BizTransactionTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[x].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }

                // This branch builds no SQL text. Only the generic criteria loader chooses the
                // rows.
                if (BizTransactionTypeId == -1)
                {
                    List<TalraVia.Poco.Store> StoreList = new List<TalraVia.Poco.Store>();


                    // Only Id, Code and Name are loaded, which are the fields the picklist needs.
                    // -1 is passed for both paging arguments, as the SQL branch does below.
                    StoreList = genericNhibernateDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.Store>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO);
                    picklistInformation = commonFunctions.GenericConversionPocoListToPicklist<StorePicklistDTO>(StoreList);

                }
                else
                {
                    // The lazy-loading DAL is created only in this branch because only the raw SQL
                    // path uses it. Commit is called on it after the query.
                    LazyNhibernateDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);




                    // The two query texts differ only in how the comma list of store ids is split
                    // into rows for each database type.
                    if (LoginDTO.DatabaseType == Evrenia.FrameworkDAL.Constant.DatabaseTypeConstant.Oracle)
                    {
                        // When APPLICABLESTOREIDS is '-1', the case compares storeid with itself,
                        // so every store matches. Otherwise a store matches only when its id
                        // equals one of the split values. For example, '3,7' yields stores 3 and
                        // 7. Here c.data is cast to Number(10) before the comparison.
                        Hql = @"  select
           a.STOREID as Id,a.STORECODE as Code,a.STORENAME as Name
          from
         MSTORE a, MBIZTRANSACTIONTYPE b
         cross apply( Select* FROM  table(COMMA2ROW_PKG.COMMA2ROW(b.APPLICABLESTOREIDS))) c
         where 1=1
         and b.BIZTRANSACTIONTYPEID=:biztransactiontypeid
         and a.storeid=   case when b.APPLICABLESTOREIDS= '-1' then a.storeid  else  cast(c.data as Number(10)) end
";
                    }
                    else
                    {
                        // Same join and same '-1' rule as the Oracle text, but c.data is compared
                        // with storeid without a cast.
                        Hql = @"  select
           a.STOREID as Id,a.STORECODE as Code,a.STORENAME as Name
          from
         MSTORE a, MBIZTRANSACTIONTYPE b
         cross apply(select* from comma2row(b.APPLICABLESTOREIDS))c
         where 1=1
         and b.BIZTRANSACTIONTYPEID=:biztransactiontypeid
         and a.storeid=   case when b.APPLICABLESTOREIDS= '-1' then a.storeid  else c.data end
";

                    }


                    // The value is an int from Convert.ToInt32, so only digits are put into the
                    // query text.
                    Hql = Hql.Replace(":biztransactiontypeid", BizTransactionTypeId.ToString());
                    // Extra filters on organization unit and store name are then added to the SQL
                    // text.
                    Hql = ApplyStoreCriteria(Hql, CriteriaDTO, LoginDTO);

                    // The Id, Code and Name aliases match the fields loaded in the other branch,
                    // so both branches give the same picklist shape.
                    picklistInformation = LazyNhibernateDAL.ExceuteSelectQuery<StorePicklistDTO>(Hql, LoginDTO, -1, -1);


                    LazyNhibernateDAL.Commit();


                }
                // Both branches end here, so callers get the same JSON shape whether or not a
                // transaction type was given.
                return commonFunctions.SerializeJson(picklistInformation);


            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                commonFunctions = null;
                genericNhibernateDAL = null;
                picklistInformation = null;
            }
        }


        /// <summary>
        /// Returns the query text unchanged when CriteriaDTO is null. Otherwise the criteria are
        /// turned into extra conditions on the columns mapped in priorityGroup. The text must
        /// already contain the a alias for MSTORE, because the mapped columns use it.
        /// </summary>
        public string ApplyStoreCriteria(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctions = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each pair maps a criteria field name to the column used in the query.
                    string[,] priorityGroup = new string[,] { { "OrganizationUnit.Id", "a.OUID" }, { "Name", "a.StoreName" } };
                    // The mapping decides which criteria fields become column filters.
                    Hql = commonFunctions.ApplyCriteria(Hql, priorityGroup, CriteriaDTO, LoginDTO);

                }

                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctions = null;
            }
        }

        /// <summary>
        /// Loads a store and fills in the names and ids of the five levels of its default dimension
        /// value set, then returns it as JSON.
        /// </summary>
        public string GetStore(int StoreId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL genericNhibernateDAL = null;
            ICommonFunctionFrameDAL commonFunctions = new CommonFunctionFrameDAL();
            // Starts as an empty DTO but is replaced by the converted store below.
            StoreDTO StoreDTO = new StoreDTO();
            String JsonString = "";
            string Hql = "";
            IList<BizDimensionValueSetPicklistDTO> BizDimensionValueSetpicklistInformation = new List<BizDimensionValueSetPicklistDTO>();

            try
            {
                // Get, the dimension query and Commit all run through this one object, so they
                // share its session.
                genericNhibernateDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // The store is read first because the query below needs its
                // DefaultBizdimensionValueSetid.
                TalraVia.Poco.Store StorePoco = genericNhibernateDAL.Get<TalraVia.Poco.Store>(StoreId, LoginDTO);
                // The dimension fields L1 to L5 are not set by this conversion. They are copied in
                // from the query result below.
                StoreDTO = commonFunctions.GenericConversionPocoToDTo<StoreDTO>(StorePoco);



                // Every level is an inner join. If any of v1 to v5 in the set has no matching
                // dimension value row, the query returns no row and the store keeps no dimension
                // values.
                Hql = @"select
          aa.BIZDIMENSIONVALUESETID as Id,    
          v1.BIZDIMENSIONVALUEID as L1Id,    
          v1.BIZDIMENSIONVALUENAME as L1Name,  
          v2.BIZDIMENSIONVALUEID as L2Id,   
          v2.BIZDIMENSIONVALUENAME as L2Name,   
          v3.BIZDIMENSIONVALUEID as L3Id,   
          v3.BIZDIMENSIONVALUENAME as L3Name,    
          v4.BIZDIMENSIONVALUEID as L4Id,   
          v4.BIZDIMENSIONVALUENAME as L4Name,    
          v5.BIZDIMENSIONVALUEID as L5Id,   
          v5.BIZDIMENSIONVALUENAME as L5Name

          from
            MBIZDIMENSIONVALUESET aa,
            MBIZDIMENSIONVALUE v1,
            MBIZDIMENSIONVALUE v2,
            MBIZDIMENSIONVALUE v3,
            MBIZDIMENSIONVALUE v4,
            MBIZDIMENSIONVALUE v5
          where 1=1
           and aa.v1 = v1.BIZDIMENSIONVALUEID
           and aa.v2 = v2.BIZDIMENSIONVALUEID
          and aa.v3 = v3.BIZDIMENSIONVALUEID
           and aa.v4 = v4.BIZDIMENSIONVALUEID
           and aa.v5 = v5.BIZDIMENSIONVALUEID
";
                // The set id filter is added after the joins. For example, a store whose default
                // set is 12 ends the query with "and aa.BIZDIMENSIONVALUESETID=12".
                Hql = Hql + "\r\n and aa.BIZDIMENSIONVALUESETID=" + StoreDTO.DefaultBizdimensionValueSetid.ToString();

                // Runs in the same session as the Get above, before Commit.
                BizDimensionValueSetpicklistInformation = genericNhibernateDAL.ExceuteSelectQuerySameSession<BizDimensionValueSetPicklistDTO>(Hql, LoginDTO, -1, -1);
                // Only the first row is used. When there is no row the store is still returned,
                // without dimension values.
                if (BizDimensionValueSetpicklistInformation.Count > 0)
                {
                    StoreDTO.L1Id = BizDimensionValueSetpicklistInformation[0].L1Id;
                    StoreDTO.L1Name = BizDimensionValueSetpicklistInformation[0].L1Name;
                    StoreDTO.L2Id = BizDimensionValueSetpicklistInformation[0].L2Id;
                    StoreDTO.L2Name = BizDimensionValueSetpicklistInformation[0].L2Name;
                    StoreDTO.L3Id = BizDimensionValueSetpicklistInformation[0].L3Id;
                    StoreDTO.L3Name = BizDimensionValueSetpicklistInformation[0].L3Name;
                    StoreDTO.L4Id = BizDimensionValueSetpicklistInformation[0].L4Id;
                    StoreDTO.L4Name = BizDimensionValueSetpicklistInformation[0].L4Name;
                    StoreDTO.L5Id = BizDimensionValueSetpicklistInformation[0].L5Id;
                    StoreDTO.L5Name = BizDimensionValueSetpicklistInformation[0].L5Name;

                }
                // Commit happens before serialization, so a failure in SerializeJosn does not undo
                // the read.
                genericNhibernateDAL.Commit();

                JsonString = commonFunctions.SerializeJosn(StoreDTO);
                return JsonString;
            }
            catch (Exception ex)
            {
                // If the constructor itself threw, the DAL is still null and there is nothing to
                // roll back.
                if (genericNhibernateDAL != null)
                {
                    genericNhibernateDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                genericNhibernateDAL = null;
                commonFunctions = null;
                StoreDTO = null;
                Hql = null;
                JsonString = null;
                BizDimensionValueSetpicklistInformation = null;
            }
        }
    }


}

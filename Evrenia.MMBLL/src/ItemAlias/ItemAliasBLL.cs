/*
 * Saves, deletes and lists item alias records through a generic NHibernate-backed data layer, and
 * returns the lists as JSON strings. Each public method opens its own data-layer session, except
 * that the save can join a session passed in by the caller. On success a method commits; on any
 * exception it rolls back and rethrows. Saving gives new rows ids from a block of numbers reserved
 * in one call. The list methods build SQL text and pass it to the data layer's select helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using TalraVia.DTO.ItemAlias;
using TalraVia.Poco;

namespace Evrenia.MMBLL.ItemAlias
{
    /// <summary>
    /// Has no fields, so each call builds its own data-layer session and helper objects.
    /// </summary>
    public class ItemAliasBLL : IItemAliasBLL
    {

        /// <summary>
        /// Writes each DTO as an ItemAlias row and returns true, or rolls back and throws. When
        /// GenericDal is supplied, the caller owns the transaction.
        /// </summary>
        public bool ItemAliasSave(List<ItemAliasDTO> ItemAliasDTOs, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL COMDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                // Stays 1 when the caller passed a session and becomes 0 only when a session is
                // created here. Only at 0 does this method commit.
                int Created_Dal = 1;
                if (GenericDal == null)
                {
                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    Created_Dal = 0;
                }

               
                AutoNumberDTO AutoNumberDTO = new AutoNumberDTO();

                // Reserves ItemAliasDTOs.Count numbers in one call under the ITEMALIAS key,
                // counting DTOs that already have ids as well. For example, 3 DTOs reserve
                // StartNumber through StartNumber+2.
                AutoNumberDTO = GenericDal.GetNumber(ItemAliasDTOs.Count, "ITEMALIAS", LoginDTO);

                for (int i = 0; i < ItemAliasDTOs.Count; i++)
                {
                    // The id is read from the DTO before conversion, and the branch below tests
                    // this value rather than the converted object.
                    int id = ItemAliasDTOs[i].ItemAliasId;
                    TalraVia.Poco.ItemAlias _ItemAlias = new TalraVia.Poco.ItemAlias();
            
                    _ItemAlias = COMDAL.GenericConversionDToToPoco<TalraVia.Poco.ItemAlias>(ItemAliasDTOs[i]);

                    // Lets the data layer fill its standard fields for the ITEMALIAS table, using
                    // the login, before the row is written.
                    _ItemAlias = GenericDal.StandardFieldAssiging<TalraVia.Poco.ItemAlias>("ITEMALIAS", _ItemAlias, LoginDTO, true);
                  
                    if (id == 0)
                    {
                        // A new row takes the reserved number at its own index. With StartNumber
                        // 100, the DTO at index 2 gets id 102, and numbers reserved for the
                        // indexes of existing rows go unused.
                        _ItemAlias.Id = AutoNumberDTO.StartNumber + i;
                        GenericDal.Save<TalraVia.Poco.ItemAlias>(_ItemAlias, LoginDTO, null);
                    }
                    else
                    {
                        // A row with a non-zero id goes through save-or-update with no workflow
                        // step and keeps its id.
                        GenericDal.SaveOrUpdateWithoutWorkFlow<TalraVia.Poco.ItemAlias>(_ItemAlias, LoginDTO, null);
                    }
                }

                // Only a session created here is committed. A session passed in is left open so
                // the caller can commit it along with its other work.
                if (Created_Dal == 0)
                {
                    GenericDal.Commit();
                }

                return true;
            }
            catch (Exception ex)
            {
                // Rollback also runs on a session passed in by the caller, so a failure here
                // undoes that caller's pending work too.
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw ex;
            }
            finally
            {
                COMDAL = null;
            }
        }

        /// <summary>
        /// Deletes the alias with the given id by a direct DELETE on MITEMALIAS in a new session,
        /// commits, and returns true once the statement has run.
        /// </summary>
        public bool DeleteItemAliasRowWise(int ItemAliasId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericDal = null;

            try
            {
                GenericDal = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                string sqlstr = "DELETE FROM MITEMALIAS WHERE ITEMALIASID=" + ItemAliasId.ToString();

                GenericDal.ExceuteUpdateQuery(sqlstr, LoginDTO, null);

                GenericDal.Commit();

                return true;

            }
            catch (Exception ex)
            {
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericDal = null;
            }
        }


        /// <summary>
        /// Returns JSON for every alias of one item. Each alias is joined to its item for the code
        /// and name, and to its alias item group for the group code and name.
        /// </summary>
        public string GetItemAliasList(int ItemId,Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericDal = null;
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL COMDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();

            try
            {
                GenericDal = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
              

                // The joins are inner joins, so an alias whose item or alias group row is missing
                // is left out. QUANTITYPER is cast to DOUBLE PRECISION in the select.
                string strsql = @"select 
              ita.ITEMALIASID as ItemAliasId,
              ita.ITEMID as ItemId,
              itm.ITEMCODE as ItemCode,
              itm.ITEMNAME as ItemName,
              ita.ALIASITEMNAME as ItemAliasAliasItemName,
              ita.ALIASITEMDESCRIPTION as ItemAliasAliasItemDescription,
              ita.ALIASITEMGROUPID as AliasItemGroupId,
              itg.ITEMGROUPCODE as AliasItemGroupCode,
              itg.ITEMGROUPNAME as AliasItemGroupName,
              ita.ALIASDRAWINGNUMBER as ItemAliasAliasDrawingNumber,
              ita.ALIASCATALOGUENUMBER as ItemAliasAliasCatalogueNumber,
              ita.STATUS as ItemAliasStatus,
              ita.VERSION as ItemAliasVersion,
              CAST(ita.QUANTITYPER as DOUBLE PRECISION) as ItemAliasQuantityPer 
              from mitemalias ita,MITEM itm,MITEMGROUP itg
              where
              1=1
              and itm.ITEMID=ita.itemid
              and itg.ITEMGROUPID=ita.ALIASITEMGROUPID
              and ita.ITEMID=:itemid  
";

                // The :itemid marker is replaced by the integer's text rather than bound as a
                // parameter. For example, ItemId 42 gives ita.ITEMID=42.
                strsql = strsql.Replace(":itemid", ItemId.ToString());
               
                // Passes -1 in both paging positions, where the paged list passes FirstNumber and
                // MaxResult.
                List<ItemAliasDTO> Result = GenericDal.ExceuteSelectQuery<ItemAliasDTO>(strsql, LoginDTO, -1, -1, null);

               
                // Commits the session before the rows are serialized.
                GenericDal.Commit();

                return COMDAL.SerializeJson<List<ItemAliasDTO>>(Result);

            }
            catch (Exception ex)
            {
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericDal = null;
            }
        }

        /// <summary>
        /// Returns one page of alias picklist rows as JSON. The rows are filtered by the request
        /// criteria, the user's stored criteria and an optional name search.
        /// </summary>
        public string ItemAliasSelectList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericDal = null;
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL COMDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                string Name = "";
                if (CriteriaDTO != null)
                {
                    // Only the first section is scanned for a field named name, in any letter
                    // case, and if several match, the last one wins. A non-null CriteriaDTO must
                    // hold at least one section.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "name")
                        {
                            Name = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }

                    }
                }

                GenericDal = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string sqlstr = @"select 
            ital.ITEMALIASID as Id,
            ital.ALIASITEMNAME as AliasItemName,
            ital.ALIASITEMDESCRIPTION as AliasItemDescription, 
            ital.ALIASDRAWINGNUMBER as DrawingNo, 
            ital.ALIASCATALOGUENUMBER as CatalogueNumber, 
            ITG.ITEMGROUPNAME as GroupName 
            from 
            MITEMALIAS ital,MITEMGROUP ITG
            where 1=1  
            and ITG.ITEMGROUPID=ital.ALIASITEMGROUPID 
";

                // The same helper runs twice: first with the request criteria, then with
                // LoginDTO.UserCriteriaDTO. Each run adds conditions only when its criteria are
                // non-null.
                sqlstr = ApplyItemAliasSelectList(sqlstr, CriteriaDTO, LoginDTO);

                //for the filter from UserSettings criteriadto
                sqlstr = ApplyItemAliasSelectList(sqlstr, LoginDTO.UserCriteriaDTO, LoginDTO);
                if (Name != "")
                {
                    // Single quotes are doubled so the text stays inside its SQL literal; for
                    // example, O'Neil becomes O''Neil. The search matches the text anywhere in
                    // either the alias name or the description.
                    string SafeName = Name.Replace("'", "''");
                    sqlstr = sqlstr + " and (ital.ALIASITEMNAME like '%" + SafeName + "%' or ital.ALIASITEMDESCRIPTION like '%" + SafeName + "%')";
                }
                // FirstNumber and MaxResult go to the data layer as the start and size of the
                // page.
                IEnumerable<ItemAliasPicklistDTO> enumResult = GenericDal.ExceuteSelectQueryEnum<ItemAliasPicklistDTO>(sqlstr, LoginDTO, FirstNumber, MaxResult, null);


                GenericDal.Commit();

                return COMDAL.SerializeJson<IEnumerable<ItemAliasPicklistDTO>>(enumResult);

            }
            catch (Exception ex)
            {
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericDal = null;
                COMDAL = null;
            }
        }

       

        #region "Apply Selectlist events"

        /// <summary>
        /// Maps criteria field names to columns of the ital alias and lets ApplyCriteria add the
        /// matching conditions. The SQL must name MITEMALIAS as ital, as ItemAliasSelectList does.
        /// When the criteria are null, the SQL is returned unchanged.
        /// </summary>
        private string ApplyItemAliasSelectList(string sql, CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL COMDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
           
            try
            {
                
                if (CriteriaDTO != null)
                {

                    // Each pair holds a criteria field name and the column it filters. Fields not
                    // listed here have no column mapped in this table.
                    string[,] condition = {{"ItemId", "ital.ITEMID" },
                                            {"ItemAliasId", "ital.ITEMALIASID" },
                                            {"ItemGroupId", "ital.ALIASITEMGROUPID" }};
                    sql = COMDAL.ApplyCriteria(sql, condition, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                COMDAL = null;
                
            }
        }
        #endregion
    }
}

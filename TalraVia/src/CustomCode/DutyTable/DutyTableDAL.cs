/*
 * Deletes a duty table's detail rows together with their add-on rows, and reads duty tariffs
 * joined to their versions, duty tables and drawback codes. DeleteDutyTableDetail loads the detail
 * entities first. On Oracle it then runs two deletes in one framework session and commits. On
 * other databases it only assembles the delete statements into a string that it returns.
 * GetDutyTariffDetails builds a fixed join and passes it through ApplyDutyTariffDetails before
 * running it.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.Poco;

using TalraVia.DTO.DutyTable;
using TalraVia.DTO.DutyTariff;
using TalraVia.DTO.GST;

namespace TalraVia.CustomCode.DutyTable
{
    public class DutyTableDAL : IDutyTableDAL
    {
        #region Define
        #region MsSQL
        #endregion MsSQL

        #region Oracle
        #endregion Oracle

        #endregion

        #region Method


        #region DeleteDutyTableDetail

        /// <summary>
        /// On databases other than Oracle this returns the assembled SQL text. On Oracle the
        /// statements are executed here and the return value is an empty string. In both paths the
        /// add-on rows keyed by DUTYTABLEDETAILID are removed before the detail rows of the table.
        /// </summary>
        public String DeleteDutyTableDetail(int DutyTableId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL objIGenericDAL = null;

            try
            {
                String Sql = "";

                objIGenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // On the non-Oracle path the loaded Ids drive one add-on delete each, and the
                // detail delete is appended even when the list is empty. On the Oracle path the
                // list only decides whether anything runs, so an empty list deletes nothing.
                IList<DutyTableDetail> list = objIGenericDAL.GetCondition<DutyTableDetail>("DutyTable.Id", DutyTableId, OperationType.Equal, LoginDTO);

                if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    if (list.Count != 0)
                    {
                        for (int intIndex = 0; intIndex < list.Count; intIndex++)
                        {
                            // There is one statement per detail, each ending in "; ". For details
                            // with Ids 7 and 9 the text holds two add-on deletes, followed by the
                            // table-level detail delete.
                            Sql = Sql + "Delete From MDUTYTABLEDETAILADDON where 1=1 " + "and DUTYTABLEDETAILID='" + list[intIndex].Id.ToString() + "'" + "; ";

                        }
                    }


                    Sql = Sql + "Delete From MDUTYTABLEDETAIL " + "where 1=1 " + "and DUTYTABLEID='" + DutyTableId.ToString() + "'" + "; ";
                }
                else
                {
                    if (list.Count != 0)
                    {
                        // One subquery delete covers every detail of the table, so the loaded list
                        // is not walked here.
                        string HQl1 = "DELETE FROM MDUTYTABLEDETAILADDON WHERE DUTYTABLEDETAILID IN (SELECT DUTYTABLEDETAILID FROM MDUTYTABLEDETAIL WHERE DUTYTABLEID='" + DutyTableId.ToString() + "')";
                        objIGenericDAL.ExceuteUpdateQuery(HQl1, LoginDTO);


                        string strdelete = "DELETE From MDUTYTABLEDETAIL where 1=1 " + "and DUTYTABLEID='" + DutyTableId.ToString() + "' ";
                        objIGenericDAL.ExceuteUpdateQuery(strdelete, LoginDTO);
                    }
                }

                // Commit is reached on both paths, but on the non-Oracle path this method has sent
                // no delete through the session, so only the returned text carries them.
                objIGenericDAL.Commit();

                return Sql;
            }
            catch (Exception ex)
            {

                // The session is still null if its constructor threw, so rollback is tried only
                // once it exists.
                if (objIGenericDAL != null)
                {
                    objIGenericDAL.Rollback();
                }

                throw ex;


            }
            finally
            {

                objIGenericDAL = null;
            }
        }



        #endregion

        #region GetDutyTariffDetails


        /// <summary>
        /// The five tables are joined by equality in the WHERE clause. A tariff therefore comes
        /// back only with a version detail row, a matching version, a duty table and a drawback
        /// code in MGCM. A tariff with several version detail rows yields one row per detail.
        /// </summary>
        public List<DutyTariffDetailsDTO> GetDutyTariffDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL objIGenericDAL = null;
            ICommonFunctionFrameDAL objCommonFuncDAL = new CommonFunctionFrameDAL();

            try
            {
                String Hql = "";


                objIGenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);

                Hql = @"select 
                dt.DUTYTARIFFID as DutyTariffId, 
                dt.DUTYTARIFFCODE as DutyTariffCode, 
                dt.DUTYTARIFFNAME as DutyTariffName, 
                dt.DUTYDRAWBACKID as DutyDrawBackId, 
                dt.REMARKS as DutyTariffRemarks, 
                dt.TARIFFTYPE as DutyTariffTariffType, 
                dt.SORTORDER as DutyTariffSortOrder, 
                dt.STATUS as DutyTariffStatus, 
                dt.VERSION as DutyTariffVersion, 
                dtv.DUTYTARIFFVERSIONID as DutyTariffVersionId, 
                dtv.WITHEFFECTFROM as DutyTariffVersionWithEffectFrom, 
                dtv.WITHEFFECTTO as DutyTariffVersionWithEffectTo, 
                dtv.STATUS as DutyTariffVersionStatus, 
                dtv.VERSION as DutyTariffVersionVersion, 
                dtvd.DUTYTABLEID as DutyTableId, 
                duty.DUTYTABLECODE as DutyTableCode, 
                duty.DUTYTABLENAME as DutyTableName, 
                gcm.GCMCODE as DutyDrawBackCode, 
                gcm.GCMNAME as DutyDrawBackName 
                from 
                MDUTYTARIFF dt, 
                MDUTYTARIFFVERSION dtv, 
                MDUTYTARIFFVERSIONDETAIL dtvd, 
                MDUTYTABLE duty, 
                MGCM gcm 
                where 
                1=1 and dtv.DUTYTARIFFVERSIONID=dtvd.DUTYTARIFFVERSIONID 
                and dt.DUTYTARIFFID=dtvd.DUTYTARIFFID 
                and duty.DUTYTABLEID=dtvd.DUTYTABLEID 
                and dt.DUTYDRAWBACKID=gcm.GCMID
";


                // The base text ends inside its WHERE clause, after the join conditions, and is
                // filtered before it is run.
                Hql = ApplyDutyTariffDetails(Hql, CriteriaDTO, LoginDTO);
                return objIGenericDAL.ExceuteSelectQuery<DutyTariffDetailsDTO>(Hql, LoginDTO);



            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objIGenericDAL = null;
                objCommonFuncDAL = null;
            }

        }

        /// <summary>
        /// Returns Hql unchanged when CriteriaDTO is null. Otherwise ApplyCriteria receives a table
        /// that pairs criterion field names with query columns; only DutyTariffId is listed, mapped
        /// to dt.DUTYTARIFFID.
        /// </summary>
        public string ApplyDutyTariffDetails(String Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL objCommonDAL = new CommonFunctionFrameDAL();

            try
            {

                if (CriteriaDTO != null)
                {



                    string[,] CriteriaArray = new string[,] {  


                   {"DutyTariffId","dt.DUTYTARIFFID" },                                          
                    
                   
                    };

                    Hql = objCommonDAL.ApplyCriteria(Hql, CriteriaArray, CriteriaDTO, LoginDTO);



                }

                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;


            }
            finally
            {
                objCommonDAL = null;
            }
        }
        #endregion


        #endregion Method
    }
}

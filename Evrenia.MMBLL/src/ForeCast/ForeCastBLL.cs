/*
 * Builds JSON pick-lists for forecast selection screens. One method reads forecasts through a
 * lazy-loading NHibernate DAL, converts them to picklist DTOs and serializes them. The other takes
 * the forecast id from the caller's criteria, runs a native SQL query for that forecast's distinct
 * versions and serializes the rows. Each call creates its own DAL objects, so no state is shared
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;

using TalraVia.DTO.ForeCast;
using TalraVia.Poco;

using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;

using TalraVia.DTO.Item;

namespace Evrenia.MMBLL.ForeCast
{
    /// <summary>
    /// To Manipulate the ForeCast
    /// </summary>
    public class ForeCastBLL : IForeCastBLL
    {

        /// <summary>
        /// To get ForeCast SelectList
        /// </summary>
        /// <param name="CriteriaDTO">CriteriaDTO</param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <returns>String</returns>
        public String GetSelectListForeCast(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Declared outside the try so the catch can roll back only when the DAL was actually
            // created; if its constructor fails, this stays null and Rollback is skipped.
            IGenericLazyLoadingFrameDAL GeneFrameDAL = null;

            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();

            IEnumerable<ForeCastPicklistDTO> ForeCastPicklistDTO = null;
            try
            {
                GeneFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                List<TalraVia.Poco.ForeCast> ForeCast = new List<TalraVia.Poco.ForeCast>();

                // Requests only the Id, Code and Name fields, filtered by the caller's criteria.
                ForeCast = GeneFrameDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.ForeCast>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO, null);


                // The POCO list becomes picklist DTOs first, and only those DTOs are serialized.
                ForeCastPicklistDTO = commonFunctionFrameDAL.GenericConversionPocoListToPicklist<ForeCastPicklistDTO>(ForeCast);

                String strSelectList = commonFunctionFrameDAL.SerializeJson<IEnumerable<ForeCastPicklistDTO>>(ForeCastPicklistDTO);

                // Commit comes after serialization, so every read of the loaded entities finishes
                // inside the open unit of work.
                GeneFrameDAL.Commit();

                return strSelectList;
            }
            catch (Exception ex)
            {
                if (GeneFrameDAL != null)
                {
                    GeneFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GeneFrameDAL = null;
                commonFunctionFrameDAL = null;
                ForeCastPicklistDTO = null;

            }
        }
        /// <summary>
        /// To get ForeCastVersion SelectList
        /// </summary>
        /// <param name="CriteriaDTO">CriteriaDTO</param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <returns>String</returns>
        public String GetSelectListForeCastVersion(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();

            IGenericFrameDAL GeneralFrameDAL = new GenericNhibernateFrameDAL();

            try
            {
                String ForeCastId = "";
                String FcVersion = "";
                if (CriteriaDTO == null)
                {
                    // A null criteria object and an empty section list are rejected with different
                    // not-found messages before any parsing.
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                if (CriteriaDTO.SectionCriteriaList.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0078);

                }
                // Every section and attribute is scanned with a case-insensitive name match. If a
                // field appears more than once, the last value found wins.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                {
                    for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "forecastid")
                        {
                            ForeCastId = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "fcversion")
                        {
                            FcVersion = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                    }
                }
                IList<ForeCastPicklistDTO> ForeCastPicklistDTO = new List<ForeCastPicklistDTO>();

                // Native SQL joins the forecast master to its data rows and returns each version
                // number once, in ascending order. For example, rows with versions 2, 1, 2, 3 give
                // 1, 2, 3.
                string strForecast = @"select
                    distinct b.FCVERSION  as FcVersion
            from 
                MFORECAST a ,TFORECASTDATA b 
            where a.FORECASTID=b.FORECASTID
                and b.ForecastId=:forecastid order by   b.FCVERSION asc 
";
                // The id is required and must parse as an int. An empty or non-numeric value such
                // as "abc" stops here with the same message, before any query text is changed.
                if (ForeCastId == "")
                {
                    throw new MethodNotAllowedException("Please select forecast");
                }
                int intForeCastId;
                if (!int.TryParse(ForeCastId, out intForeCastId))
                {
                    throw new MethodNotAllowedException("Please select forecast");
                }
                String[] strParam = { "forecastid" };
                Object[] objValue = { intForeCastId };

                // The parsed integer, not the raw criteria text, is passed as the value for the
                // :forecastid placeholder.
                strForecast = commonFunctionFrameDAL.ChangedByNamedParam(strForecast, strParam, objValue);

                // This path uses the non-lazy generic DAL and calls no Commit or Rollback itself.
                ForeCastPicklistDTO = GeneralFrameDAL.ExceuteSelectQuery<ForeCastPicklistDTO>(strForecast, LoginDTO, -1, -1, null);


                return commonFunctionFrameDAL.SerializeJson<IList<ForeCastPicklistDTO>>(ForeCastPicklistDTO);


            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionFrameDAL = null;
                GeneralFrameDAL = null;

            }

        }
    }
}

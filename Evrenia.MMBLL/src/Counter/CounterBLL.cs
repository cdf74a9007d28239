/*
 * Returns counters as JSON strings for selection lists. GetSelectListCounter loads only a few
 * columns through the generic NHibernate DAL, turns them into picklist DTOs and serializes them.
 * CounterSelectList passes the criteria straight to the counter DAL and serializes its rows. Each
 * call builds its own helpers, so the two methods share no state, and both rethrow any failure
 * after clearing their locals.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Counter;
using TalraVia.Poco;
using TalraVia.CustomCode.Counter;


namespace Evrenia.MMBLL.Counter
{
    public class CounterBLL : ICounterBLL
    {

        public string GetSelectListCounter(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericNHBME = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL1 = new CommonFunctionFrameDAL();
            IEnumerable<CounterPicklistDTO> CounterPicklistDTO = null;
            try
            {
                // This empty list is replaced by the query result on the next statement.
                List<TalraVia.Poco.Counter> CounterListPocoList = new List<TalraVia.Poco.Counter>();
                // Only Id, Code and Name are loaded, the fields a picklist needs; -1, -1 pass no
                // paging limits.
                CounterListPocoList = GenericNHBME.GetGenericCriteriaLoadFields<TalraVia.Poco.Counter>
                    ("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO, null);

                CounterPicklistDTO = CommonFunctionFrameDAL1.GenericConversionPocoListToPicklist
                    <CounterPicklistDTO>(CounterListPocoList);


                // The JSON string is computed before the finally block runs, so clearing the
                // locals there does not affect what is returned.
                return CommonFunctionFrameDAL1.SerializeJson<IEnumerable<CounterPicklistDTO>>
                    (CounterPicklistDTO);

            }
            catch (Exception Ex)
            {
                // Rethrowing with throw Ex resets the stack trace to this method.
                throw Ex;
            }
            finally
            {
                GenericNHBME = null;
                CommonFunctionFrameDAL1 = null;
                CounterPicklistDTO = null;
            }
        }


        /// <summary>
        /// Unlike GetSelectListCounter, this returns full counter rows from the counter DAL instead
        /// of a picklist.
        /// </summary>
        public string CounterSelectList(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CFD = new CommonFunctionFrameDAL();
            ICounterDAL CNTR = new CounterDAL();
            try
            {
                // Filtering and user scoping are left to the counter DAL, which receives both DTOs
                // unchanged.
                List<CounterDTO> List = CNTR.GetCounterSelectList(CriteriaDTO, LoginDTO);
                return CFD.SerializeJson<List<CounterDTO>>(List);
            }
            catch (Exception ex)
            {
                // As in GetSelectListCounter, no rollback is needed here because nothing is
                // written.
                throw ex;
            }
            finally
            {
                CFD = null;
                CNTR = null;
            }
        }
    }
}

/*
 * Serves pack pick lists as JSON strings. GetSelectListPack queries Pack records through the
 * generic NHibernate DAL and loads only the id, code, name and conversion factor. It then converts
 * those records to picklist DTOs and serializes them. GetSelectListPackFromPackSet leaves both the
 * query and the mapping to the pack-set DAL and only serializes the DTOs it gets back. Both
 * methods pass any failure back to the caller by rethrowing it.
 */
using System;
using System.Collections.Generic;
using TalraVia.DTO.Pack;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.Poco;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.CustomCode.PackSet;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.Constant;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace Evrenia.MMBLL.Pack
{
    public class PackBLL : IPackBLL
    {
        /// <summary>
        /// Criteria and login go straight to the DAL, so the filtering and scoping of the result
        /// are whatever the CriteriaDTO and LoginDTO carry.
        /// </summary>
        public string GetSelectListPack(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL objConvDTO = new CommonFunctionFrameDAL();
            IGenericFrameDAL objGenericFrameDAL = new GenericNhibernateFrameDAL();
            IEnumerable<PackPicklistDTO> objDTO = null;
            try
            {
                List<TalraVia.Poco.Pack> objPoco = new List<TalraVia.Poco.Pack>();
                // The load is limited to these four fields, so a picklist property outside this
                // list has nothing loaded to copy from; adding such a property means adding its
                // field name here too.
                objPoco = objGenericFrameDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.Pack>("Id,Code,Name,ConversionFactor", -1, -1, LoginDTO, CriteriaDTO, null);
                objDTO = objConvDTO.GenericConversionPocoListToPicklist<PackPicklistDTO>(objPoco);
                return objConvDTO.SerializeJson<IEnumerable<PackPicklistDTO>>(objDTO);
            }
            catch (Exception objExce)
            {
                throw objExce;
            }
            finally
            {
                objConvDTO = null;
                objGenericFrameDAL = null;
                objDTO = null;
            }
        }

        /// <summary>
        /// Unlike GetSelectListPack, this method does not query or convert Pocos. The pack-set DAL
        /// returns picklist DTOs built from the criteria, and the method only turns them into JSON.
        /// </summary>
        public string GetSelectListPackFromPackSet(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL objConvDTO = new CommonFunctionFrameDAL();
            IGenericFrameDAL objGenericFrameDAL = new GenericNhibernateFrameDAL();
            IPackSetDAL DAL = new TalraVia.CustomCode.PackSet.PackSetDAL();
            try
            {
                IEnumerable<PackPicklistDTO> objDTO = DAL.GetSelectListPackFromPackSet(CriteriaDTO, LoginDTO);
                return objConvDTO.SerializeJson<IEnumerable<PackPicklistDTO>>(objDTO);
            }
            catch (Exception objExce)
            {
                throw objExce;
            }
            finally
            {
                objConvDTO = null;
                objGenericFrameDAL = null;
            }
        }
    }
}

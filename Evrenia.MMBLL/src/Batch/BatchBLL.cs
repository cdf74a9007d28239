/*
 * Builds a JSON picklist of batch records. A generic NHibernate data-access object loads only the
 * Id, Date and Number fields of batches that match the caller's criteria. A common-function helper
 * converts those entities to picklist DTOs and serializes them. Any failure in loading, converting
 * or serializing reaches the caller, and the finally block clears the local references.
 */
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.Authentication;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using System;
using System.Collections.Generic;

using TalraVia.DTO.Batch;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;


namespace Evrenia.MMBLL.Batch
{
    public class BatchBLL: IBatchBLL
    {
        

        #region Custom Methods

        public string GetSelectListBatch(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL DAL = new GenericNhibernateFrameDAL();
            IEnumerable<BatchPicklistDTO> pickLists=null;
            try
            {
                List<TalraVia.Poco.Batch> BatchDTO = new List<TalraVia.Poco.Batch>();
                // The result replaces the empty list created above, so that placeholder is never
                // used. Only the three named fields are loaded, and these are the ones the
                // picklist conversion works from.
                BatchDTO = DAL.GetGenericCriteriaLoadFields<TalraVia.Poco.Batch>("Id,Date,Number", -1, -1, LoginDTO, CriteriaDTO);
                pickLists = CommonDAL.GenericConversionPocoListToPicklist<BatchPicklistDTO>(BatchDTO);
                return CommonDAL.SerializeJson(pickLists);
            }
            catch (Exception ex)
            {
				throw ex;
				
			}
            finally
            {
                CommonDAL = null;
                DAL = null;
                pickLists = null;
            }
        }
        #endregion Custom Methods
    }
}

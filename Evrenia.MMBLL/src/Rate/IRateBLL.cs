/*
 * Declares the WCF contract for rates: save one RateDTO, list rates by criteria, and fetch one by
 * int id, each with the caller's LoginDTO.
 */
using System.ServiceModel;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using System.Linq.Expressions;
using Oracle.DataAccess.Client;
using TalraVia.DTO.Rate;

namespace Evrenia.MMBLL.Rate
{
    [ServiceContract]
    public interface IRateBLL
    {
        [OperationContract]
        string SaveRate(RateDTO RateDTO, LoginDTO LoginDTO);

        /// <summary>
        /// IsCount, defaulting to false, ends the list because optional parameters must come last.
        /// </summary>
        [OperationContract]
        string GetSelectListRate(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);

        [OperationContract]
        string GetRate(int RateId, LoginDTO LoginDTO);
    }
}

using System.ServiceModel;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.LinqToEntityGen;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.HelpClass;
using System.Linq.Expressions;
using Evrenia.FrameworkDAL.CustomCode.DTO;
using Oracle.DataAccess.Client;
using Evrenia.FrameworkDAL.CustomCode.GenericMapper;
using Evrenia.MMBLL.MMHeadInsert;
using Evrenia.FrameworkDAL.CustomCode.Exceptions;
using Evrenia.FrameworkDAL.POCOSQL;
using TalraVia.DTO.Rate;

namespace Evrenia.MMBLL.Rate
{
    /// <summary>
    /// WCF contract for rates. Saving and single reads return strings.
    /// </summary>
    [ServiceContract]
    public interface IRateBLL
    {
        [OperationContract]
        string SaveRate(RateDTO RateDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Paged list. IsCount defaults to false.
        /// </summary>
        [OperationContract]
        string GetSelectListRate(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);

        [OperationContract]
        string GetRate(int RateId, LoginDTO LoginDTO);
    }
}

/*
 * Declares the WCF contract for vendor ratings. It covers saving and deleting a RatingDTO,
 * fetching ratings by an int Type, and three report queries. Each member is an [OperationContract]
 * and takes a LoginDTO.
 */
using System;
using System.ServiceModel;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using System.Linq.Expressions;
using Oracle.DataAccess.Client;
using TalraVia.DTO.Rating;
using Evrenia.MMBLL.Production;

namespace Evrenia.MMBLL.Rating
{
    [ServiceContract]
    public interface IRatingBLL
    {
        /// <summary>
        /// Uses the same FirstNumber, MaxResult, CriteriaDTO, LoginDTO and Count shape as the
        /// production reports.
        /// </summary>
        [OperationContract]
        string VendorRatingReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Returns an int, while DeleteRating below returns bool.
        /// </summary>
        [OperationContract]
        int SaveRating(RatingDTO RatingDTO, LoginDTO LoginDTO);

        [OperationContract]
        bool DeleteRating(int RatingId, LoginDTO LoginDTO);

        [OperationContract]
        string VendorRatingSummaryReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Takes only an int Type and the LoginDTO, with no criteria.
        /// </summary>
        [OperationContract]
        string GetRating(int Type, LoginDTO LoginDTO);

        [OperationContract]
        string GetScheduleVarianceReceiptedMaterialReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    }
}

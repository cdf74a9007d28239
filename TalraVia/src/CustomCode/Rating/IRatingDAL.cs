/*
 * Declares data-access members for vendor rating. They cover two vendor rating reports, a schedule
 * variance report that returns the same report DTO, a delete by rating id, and a lookup of Rating
 * objects by an int Type.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using TalraVia.DTO.Rating;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Poco;
using Omu.ValueInjecter;
using Microsoft.Extensions.ObjectPool;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace TalraVia.CustomCode.Rating
{
    public interface IRatingDAL
    {
        List<TalraVia.DTO.Rating.VendorRatingReportDTO> VendorRatingReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Rating.VendorRatingSummaryReportDTO> VendorRatingSummaryReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        string DeleteRatingDetail(int RatingId);
        /// <summary>
        /// Returns TalraVia.Poco.Rating objects as an IList rather than DTOs. It takes no
        /// CriteriaDTO, so Type and the login are its only inputs.
        /// </summary>
        IList<TalraVia.Poco.Rating> GetRating(int Type, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
        /// <summary>
        /// Shares both VendorRatingReportDTO and its full parameter list with VendorRatingReport,
        /// so the compiler cannot catch one being called for the other.
        /// </summary>
        List<TalraVia.DTO.Rating.VendorRatingReportDTO> GetScheduleVarianceReceiptedMaterialReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
    }
}

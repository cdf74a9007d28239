namespace TalraVia.CustomCode.NestingPlan
{
    #region USING DIRECTIVES

    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.SqlClient;

    using Evrenia.FrameworkDAL.DTO.Criteria;
    using Evrenia.FrameworkDAL.DTO.Login;
    using TalraVia.DTO.NestingPlan;

    #endregion

    /// <summary>
    /// Inteface for NestingPlan Master DAL.
    /// </summary>
    public interface INestingPlanDAL
    {
        /// <summary>
        /// Deletes The NestingPlanDetail
        /// </summary>
        /// <param name="NestingPlanId">Returns NestingPlanId.</param>
        string DeleteNestingPlanDetail(int NestingPlanId);

        /// <summary>
        /// Gets The NestingPlan Detail Picklist.
        /// </summary>
        /// <param name="CriteriaDTO">Returns Filters (Where Condition).</param>
        /// <param name="LoginDTO">Returns LoginDTO.</param>
        /// <returns>Returns List NestingPlanDetailPicklistDTO.</returns>
        List<NestingPlanDetailPicklistDTO> NestingPlanDetailPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}

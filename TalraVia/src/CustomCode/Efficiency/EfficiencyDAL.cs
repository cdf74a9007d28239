/*
 * Builds, without running it, the SQL that deletes every MEFFICIENCYDETAIL row of one efficiency
 * id, and returns it as a string for the caller to execute.
 */
using System;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using NHibernate.Mapping;


namespace TalraVia.CustomCode.Efficiency
{
    public class EfficiencyDAL : IEfficiencyDAL
    {
        #region DeleteEfficiencyDetail
        public string DeleteEfficiencyDetail(int EfficiencyId)
        {
            try
            {
                // The id is put in as a quoted literal, e.g. 42 gives EFFICIENCYID='42'; the 1=1
                // does not narrow the filter.
                return "DELETE FROM MEFFICIENCYDETAIL WHERE 1=1 and EFFICIENCYID='" + EfficiencyId.ToString() + "'";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion DeleteEfficiencyDetail
    }

}

/*
 * Builds, without running it, SQL that deletes a work plan's allocation rows and then its detail
 * rows. The allocations go first because they are found through TWORKPLANDETAIL.
 */
using System;

using Evrenia.FrameworkDAL.DTO.Login;

using TalraVia.DTO.WorkPlan;

namespace TalraVia.CustomCode.WorkPlan
{
    public class WorkPlanDAL : IWorkPlanDAL
    {

        public string DeleteWorkPlan(int WorkPlanId)
        {
            try
            {

                string rtnQry = "";
                rtnQry = "DELETE FROM TWORKPLANALLOCATION WHERE WORKPLANDETAILID IN (SELECT DISTINCT WORKPLANDETAILID FROM TWORKPLANDETAIL WHERE WORKPLANID=" + WorkPlanId.ToString() + ")";
              
                // There is no separator before this statement: with id 7 the text reads
                // "...WORKPLANID=7)DELETE FROM TWORKPLANDETAIL WHERE WORKPLANID=7".
                rtnQry = rtnQry + "DELETE FROM TWORKPLANDETAIL WHERE WORKPLANID=" + WorkPlanId.ToString();

                return rtnQry;
                 
            }
            catch (Exception Ex)
            {
                throw Ex;
            }

        }
    }
}

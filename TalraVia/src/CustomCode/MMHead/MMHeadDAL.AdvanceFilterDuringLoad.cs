/*
 * Builds the load query's advanced filter by handing the HQL string, a table of criteria keys and
 * their columns, and the criteria and login to the shared ApplyCriteria helper. When no criteria
 * are given, it returns the query unchanged.
 */
using System;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL
    {

        private string ApplyMMAdvanceFilterDuringLoad(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL com = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria key with the HQL column it filters. For example,
                    // PeriodToDate is matched against mmdetail.REQUIREDDELIVERYDATE.
                    string[,] PeriodToDate = new string[3, 2] { { "PeriodToDate" , "mmdetail.REQUIREDDELIVERYDATE"}, { "InchargeId",  "item.PROCUREMENTINCHARGEID"}, { "ItemGroupId" , "item.ITEMGROUPID" } };
                    Hql = com.ApplyCriteria(Hql, PeriodToDate, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                com = null;
            }
        }
    }
}

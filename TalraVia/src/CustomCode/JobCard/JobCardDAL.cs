/*
 * Builds query text for job cards. It produces a SQL batch that deletes one job card's materials,
 * details and process rows, and it builds an HQL picklist query. The picklist query is narrowed
 * first by the caller's criteria and then by the user's own criteria, and the generic NHibernate
 * layer runs it. GetSelectListJobCard writes the base query, passes it twice through
 * ApplySelectListForJobCard, appends the ordering and runs it. The delete method only returns
 * text; the caller executes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.Connection;
using Evrenia;
namespace TalraVia.CustomCode.JobCard
{
    public class JobCardDAL:TalraVia.CustomCode.JobCard.IJobCardDAL
    {
        #region procedures
        #region Delete

        /// <summary>
        /// Returns three statements in one string. Material rows go first because their subquery
        /// reads TJOBCARDDETAIL, which the second statement empties. For JobCardId 42, each
        /// statement filters on JOBCARDID='42'.
        /// </summary>
        public string DeleteJobCardDetails(Int32 JobCardId)
        {
            try
            {
                string Hql;
                Hql = "DELETE FROM TJOBCARDMATERIAL WHERE JOBCARDDETAILID IN" +
                    "(SELECT DISTINCT JOBCARDDETAILID FROM TJOBCARDDETAIL WHERE JOBCARDID='" + JobCardId.ToString() + "') ";
                Hql = Hql + "DELETE FROM TJOBCARDDETAIL WHERE JOBCARDID='" + JobCardId.ToString() + "' ";
                Hql = Hql + "DELETE FROM TJOBCARDPROCESS WHERE JOBCARDID='" + JobCardId.ToString() + "' ";
                return Hql;
            }
            catch (Exception ExceptionDelete)
            {
                throw ExceptionDelete;
            }
        }

       
        #endregion
        #endregion


        #region Icriteria SelectList GetMethods
        public List<TalraVia.DTO.JobCard.JobCardPicklistDTO> GetSelectListJobCard(CriteriaDTO  CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                 string Hql = " ";
                    // The join yields one row per job card detail, so distinct keeps each job card
                    // once. The 1=1 clause lets criteria be appended as further conditions. Rows
                    // with Id -1 are excluded.
                    Hql = @"Select distinct 
                jobcard.Id as JobCardPicklistId,jobcard.JobCardNumber as JobCardPicklistJobCardNumber, 
                jobcard.ReferenceNumber as JobCardPicklistReferenceNumber, 
                jobcard.JobCardDate as JobCardPicklistJobCardDate, jobcard.ReferenceDate as JobCardPicklistReferenceDate 
            from
                    JobCard jobcard,JobCardDetail jobcarddetail, BIZTransactionType biztransactiontype 
            where 1=1    
                and jobcarddetail.JobCard.Id = jobcard.Id
                and jobcard.BizTransactionType.Id = biztransactiontype.Id
                and jobcard.Id <> -1 
";

                //criteria
                Hql = ApplySelectListForJobCard(Hql, CriteriaDTO, LoginDTO);
                // The second pass applies the user's own criteria on top of the request's
                // criteria. Either criteria object may be null and is then skipped.
                Hql = ApplySelectListForJobCard(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                //order by
                Hql += " order by \r\n";
                Hql += "   jobcard.JobCardNumber\r\n";


                return GenericNhibernateFrameDAL.GetDistinctFieldsFromEachTableQuery<TalraVia.DTO.JobCard.JobCardPicklistDTO>(Hql, LoginDTO);

            }
            catch (Exception ExceptionCriteriaToGetList)
            {
                throw ExceptionCriteriaToGetList;
            }
            finally
            {
                GenericNhibernateFrameDAL = null;
            }
        }
         /// <summary>
         /// Adds conditions for any mapped fields in the criteria. The mapped paths use the aliases
         /// jobcard, jobcarddetail and biztransactiontype, so the query passed in must declare all
         /// three.
         /// </summary>
         public string ApplySelectListForJobCard(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // With null criteria, the query text comes back unchanged.
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the HQL path it filters.
                    string[,] FieldAndCriteria =
                {
                        {"JobCardNumber","jobcard.JobCardNumber"},
                        {"JobCardId","jobcard.Id"},
                        {"JobCardReferenceNumber","jobcard.ReferenceNumber"},
                        {"BizTransactionId","biztransactiontype.BIZTransaction.Id"},
                        {"BIZTransactionTypeId","biztransactiontype.Id"},
                        {"JobCardType","jobcard.Type"},
		                {"LotType","jobcard.LotType"},
                        {"WorkCenterId","jobcard.WorkCenter.Id"},
                        {"MachineId","jobcard.Machine.Id"},
                        {"StoreId","jobcard.Store.Id"},
                        {"LotId","jobcard.Lot.Id"},
                        {"InchargeId","jobcard.Incharge.Id"},
                        {"LinkType","jobcarddetail.LinkType"},
                        {"Status","jobcard.Status"}

                };
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, FieldAndCriteria, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }
            catch (Exception ExceptionCriteriaToGetList)
            {
                throw ExceptionCriteriaToGetList;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        #endregion
    }
}

/*
 * Builds query text for nesting plan detail data. One method returns a delete statement for the
 * detail rows of one plan id. Another builds an HQL select that joins detail rows to their plan.
 * It narrows that select with the caller's criteria and then the login's user criteria, both
 * through ApplyNestingPlan, and runs it through a generic NHibernate data access object.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.NestingPlan;

#endregion

namespace TalraVia.CustomCode.NestingPlan
{
    public class NestingPlanDAL : INestingPlanDAL
    {
        /// <summary>
        /// This fn builds the query to delete the records from NestingPlanDetail based on NestingPlanId
        /// </summary>
        /// <param name="NestingPlanId"></param>
        /// <returns></returns>
        public String DeleteNestingPlanDetail(int NestingPlanId)
        {
            try
            {
                // The statement is only returned, not executed, so the caller must run it; for id
                // 7 the text ends with NESTINGPLANID='7'.
                return "DELETE FROM TNESTINGPLANDETAIL WHERE 1=1 AND NESTINGPLANID='" + NestingPlanId + "'";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public List<NestingPlanDetailPicklistDTO> NestingPlanDetailPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
            try
            {                
                String Hql = "";
                // Distinct works on the whole Id, Code and Quantity tuple, so a plan whose details
                // have two different quantities yields two rows.
                Hql = @"Select distinct  
              nestingplan.Id as Id,
              nestingplan.Code as Code,
              nestingplandetail.Quantity as Quantity
         from NestingPlanDetail nestingplandetail, NestingPlan nestingplan
         where nestingplandetail.NestingPlan.Id =nestingplan.Id 
";

                // Both criteria sets go through the same Item mapping, first the request's and
                // then the login's user criteria.
                Hql = ApplyNestingPlan(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyNestingPlan(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                return GenericDAL.GetDistinctFieldsFromEachTableQuery<NestingPlanDetailPicklistDTO>(Hql, LoginDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericDAL = null;
            }            
        }

        /// <summary>
        /// This fn is used to apply criteria in the query.
        /// </summary>
        /// <param name="Hql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyNestingPlan(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criterion name with the HQL path it filters; the path
                    // relies on the nestingplandetail alias existing in the incoming query.
                    String[,] WhereClaus = { { "Item", "nestingplandetail.Item.Id" } };
                    Hql = CommonFunctionDAL.ApplyCriteria(Hql, WhereClaus, CriteriaDTO, LoginDTO);
                }
                // With null criteria the query comes back unchanged.
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
    }
}

/*
 * Deletes all process type detail rows of one process type and commits that deletion before
 * returning, inside the method itself.
 */
using System;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.CustomCode.Process
{
	public class ProcessTypeDAL : IProcessTypeDAL
	{

        public bool DeleteProcessTypeDetail(int ProcessTypeId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The integer id is placed inside quotes in the statement text, so for id 7 the
                // condition reads PROCESSTYPEID='7'.
                string Hql = @"DELETE FROM MPROCESSTYPEDETAIL WHERE PROCESSTYPEID='" + ProcessTypeId + "'";
                GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Hql, LoginDTO, null);
                GenericLazyLoadingFrameDAL.Commit();
                // Returns true only after the commit succeeds; any failure is rethrown, so false
                // is never returned.
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
            }
        }

    
   
}
}

/*
 * Builds, without running it, a DELETE statement that removes the TEXCISEDETAIL rows whose
 * EXCISEID equals the given id. The integer is written inside quotes, and running the returned
 * text is left to the caller.
 */
using System;
using FrameWorkDTO = Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.CustomCode.TExcise
{
    public class TExciseDAL : ITExciseDAL
   {

        public string DeleteExciseDetails(int ExciseId)
        {
            try
            {
                string Sql = "";
                Sql = " DELETE FROM TEXCISEDETAIL WHERE EXCISEID='" + ExciseId + "'";
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
    }
}

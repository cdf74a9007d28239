/*
 * Builds, without running it, a DELETE statement for the MTERMSSETDETAIL rows of one terms set.
 * The leading 1=1 is always true, so only the quoted TERMSSETID comparison filters rows.
 */
using System;
using FrameWorkDTO = Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.CustomCode.Terms
{
    public class TermsDAL :ITermsDAL
    {
        public string DeleteTermsSetDetail(int TermsSetId)
       {
           try
           {
               string Sql = "";
               Sql = "DELETE FROM MTERMSSETDETAIL WHERE 1=1 AND TERMSSETID='" + TermsSetId + "'";
               return Sql;
           }
           catch (Exception ex)
           {
               throw ex;
           }

       }	
    }
}

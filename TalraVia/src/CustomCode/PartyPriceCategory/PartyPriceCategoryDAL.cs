/*
 * Builds, without running it, the SQL text that deletes every MPARTYPRICECATEGORYDETAIL row of one
 * party price category, and returns that text as a string.
 */
using System;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;

using TalraVia;

namespace TalraVia.CustomCode.PartyPriceCategory
{
    public class PartyPriceCategoryDAL : IPartyPriceCategoryDAL 
    {
        public string DeletePartyPriceCategoryDetail(int PartyPriceCategoryId)
        {
            try
            {
                string SqlStatement;
                SqlStatement = "Delete From MPARTYPRICECATEGORYDETAIL where 1=1 " +
                                "and PARTYPRICECATEGORYID='" + PartyPriceCategoryId.ToString() + "'";

                // For example, an id of 7 ends the statement with PARTYPRICECATEGORYID='7'.
                return SqlStatement;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
       
    }
}

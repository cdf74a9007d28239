/*
 * Builds, without running, the SQL text that deletes every material account detail row for one
 * account id.
 */
using System;
using System.Data.SqlClient;
using TalraVia.DTO.MMHead;


namespace TalraVia.CustomCode.MaterialAccount
{
    public class MaterialAccountDAL: IMaterialAccountDAL
    {
        #region Functions

        public string DeleteMaterialAccountDetail(int MaterialAccountId)
        {
            try
            {
                // For id 7 the result ends in where 1=1 and MATERIALACCOUNTID='7', and the caller
                // must execute it.
                return "Delete From MMATERIALACCOUNTDETAIL where 1=1 and MATERIALACCOUNTID='" + MaterialAccountId.ToString() + "'";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion Functions        

      
    }
}
